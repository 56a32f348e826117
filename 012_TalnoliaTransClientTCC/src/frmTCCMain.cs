/*
 * Runs the main window of a translation client. It keeps a list of files to translate, bound to a
 * grid, and sends them through three background workers. For the selected rows, the user can set
 * source and target language, formality and dictionary profile from side combos or from the grid's
 * language column. The upload worker packs each file as XML, uploads it and records the returned
 * queue id as pending. A five-second timer polls the status service for pending ids, downloads
 * those reported as translated, and decrypts and saves the result before the row is finished.
 * Closing the window only hides it to the tray. A three-second timer picks up request files
 * dropped by an add-in and queues them for upload.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Net;
using System.Text;

using Talnolia.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.Common;
using Microsoft.Win32;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Summary description for frmTCCMain.
    /// </summary>
    public class frmTCCMain : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ImageList imglLogo;
        private System.Windows.Forms.Label lblDHLogo;
        private System.Windows.Forms.ImageList imglH2424;
        private System.Windows.Forms.Label lblDOHImage;
        private System.Windows.Forms.Label lblSHelp;
        private System.Windows.Forms.LinkLabel llblImgMD;
        private System.Windows.Forms.LinkLabel llblMD;
        private System.Windows.Forms.LinkLabel llblImgPref;
        private System.Windows.Forms.LinkLabel llblImgCB;
        private System.Windows.Forms.LinkLabel llblImgMail;
        private System.Windows.Forms.LinkLabel llblImgHome;
        private System.Windows.Forms.LinkLabel llblImgWeb;
        private System.Windows.Forms.LinkLabel llblPref;
        private System.Windows.Forms.LinkLabel llblCB;
        private System.Windows.Forms.LinkLabel llblMail;
        private System.Windows.Forms.LinkLabel llblHome;
        private System.Windows.Forms.LinkLabel llblWeb;
        private System.Windows.Forms.DataGridView dgvTCCMain;
        private System.Windows.Forms.ImageList imgLStatus;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Button btnTranslate;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.ImageList imglTCCButtons;
        private System.Windows.Forms.GroupBox grbOptions;
        private System.Windows.Forms.Label lblTL;
        private System.Windows.Forms.Label lblSLImage;
        private System.Windows.Forms.ComboBox cmbSL;
        private System.Windows.Forms.Label lblSL;
        private System.Windows.Forms.ComboBox cmbFormality;
        private System.Windows.Forms.Label lblFormality;
        private System.Windows.Forms.Label lblTLImage;
        private System.Windows.Forms.ComboBox cmbTL;
        private System.Windows.Forms.ComboBox cmbDP;
        private System.Windows.Forms.Label lblDP;
        private System.Windows.Forms.ImageList imgLFlags;
        private System.Windows.Forms.OpenFileDialog OFDTcc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileIndex;
        private System.Windows.Forms.DataGridViewComboBoxColumn colLang;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSize;
        private System.Windows.Forms.DataGridViewImageColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatusVal;
        private System.ComponentModel.BackgroundWorker bkJobWorker;
        private System.ComponentModel.BackgroundWorker bkJobDownloader;
        private System.Windows.Forms.Timer tmrStatus;
        private System.ComponentModel.BackgroundWorker bkJobStatus;
        private System.ComponentModel.BackgroundWorker bkWordApp;
        private System.Windows.Forms.Label lblCUser;
        private System.Windows.Forms.Label lblUserVal;
        private System.Windows.Forms.Button btnService;
        private System.Windows.Forms.Label lblIService;
        private System.Windows.Forms.CheckBox chkWizardMode;
        private System.ComponentModel.BackgroundWorker bkQueueSync;
        private System.Windows.Forms.NotifyIcon nicTCC;
        private System.Windows.Forms.ContextMenuStrip cmsTCC;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Timer tmrAddInJobs;
        /// <summary>
        /// Session-end query message; WndProc sets systemShutdown when it arrives so that OnClosing
        /// lets the window close instead of hiding it.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x011;
        private System.Windows.Forms.ToolTip ttpTCC;
        /// <summary>
        /// String handed to RegisterWindowMessage in Load; every process that registers the same
        /// string gets the same message id, which is how another instance can ask this window to
        /// reappear.
        /// </summary>
        private string msgstr = "1";
        /// <summary>
        /// Message id registered in Load; WndProc compares each incoming message against it.
        /// </summary>
        private uint msg;
        /// <summary>
        /// Loader dialog most recently shown by ShowFileLoader.
        /// </summary>
        private frmFileLoaderStatus objStatus = null;
        /// <summary>
        /// Appears in no method shown here.
        /// </summary>
        private System.Collections.ArrayList m_FileOptions = new ArrayList();
        /// <summary>
        /// Created in PrepareInitialGrid over m_BindFileList and used as the grid's DataSource; the
        /// grid handlers index it with a grid row index, so the two must stay in the same order.
        /// </summary>
        private System.Windows.Forms.BindingSource BindSource;
        /// <summary>
        /// Container the designer components are added to; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True once the session is ending or Exit was chosen; OnClosing then lets the close go
        /// through.
        /// </summary>
        private bool systemShutdown = false;
        /// <summary>
        /// The rows themselves; GetJob searches this list by FileIndex or CSQueueId, and rows are
        /// removed here once their download is handled.
        /// </summary>
        private BindingList<CTranslationOptions> m_BindFileList = new BindingList<CTranslationOptions>();
        /// <summary>
        /// True while a pick in the grid's language combo is being copied into cmbSL/cmbTL, so that
        /// their handlers don't write the pair back to every selected row.
        /// </summary>
        private bool m_DGComboChanged = false;
        /// <summary>
        /// True while LoadTargetLanguages refills cmbTL from cmbSL's handler, so that cmbTL's
        /// handler skips its write-back during the refill.
        /// </summary>
        private bool m_SLComboChanged = false;
        /// <summary>
        /// Editing ComboBox of the grid's language column, captured in EditingControlShowing.
        /// </summary>
        private System.Windows.Forms.ComboBox LangCB;
        private long m_CurrentFileIndex = 0;

        /// <summary>
        /// Queue ids uploaded and waiting for translation, stored with key equal to value;
        /// tmrStatus_Tick sends the keys to the status service. Hashtable.Add throws if the id is
        /// already a key.
        /// </summary>
        private Hashtable m_PendingQueueList = new Hashtable();
        /// <summary>
        /// Queue ids the status service reported as translated, waiting to be downloaded; an id is
        /// removed only when its download report says Completed.
        /// </summary>
        private Hashtable m_TCompletedQueueList = new Hashtable();
        
        /// <summary>
        /// Set in Load from TCCUser.IsWordInstalled and passed to the loader dialog.
        /// </summary>
        private bool m_WordAppAvailable = false;
        private Microsoft.Office.Interop.Word.ApplicationClass m_WordApplication=null;
        private System.Windows.Forms.Label lblSplash;
        private System.Windows.Forms.ImageList imgLTCC4848;

        /// <summary>
        /// Files collected by CreateFileListToLoad for one loader run; it is cleared at the start
        /// of each ShowFileLoader call.
        /// </summary>
        private System.Collections.ArrayList TransFileList = new System.Collections.ArrayList();
        /// <summary>
        /// Set by the constructor; when true, Load starts the window hidden with only the tray icon
        /// shown.
        /// </summary>
        private bool m_blnCalledByAddIn = false;
        /// <summary>
        /// Created in Load; gives each add-in request a FileIndex, so the first row GetJob finds
        /// with that index is the one that gets updated.
        /// </summary>
        private Random m_objRandom = null;

		/// <summary>
		/// Returns a message id that is unique to the given string across the system, the same one
		/// in every process that registers the string.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern uint RegisterWindowMessage(string lpString); 

		/// <summary>
		/// The flag decides only how Load first shows the window.
		/// </summary>
		public frmTCCMain(bool blnCalledByAddin)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_blnCalledByAddIn = blnCalledByAddin;
            // ServicePointManager is process-wide, so this callback then validates server
            // certificates for every HTTPS request the process makes, including the status,
            // download and upload calls below.
            if (TCCConfig.IsSecure)
            {
                CTransCertificate objCertificate = new CTransCertificate();
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(objCertificate.RemoteCertificateValidationCallback);
            }
        }

        /// <summary>
        /// Intercepts two messages before normal handling: the registered show message and the
        /// session-end query.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
			// Another process sent the registered message: bring the hidden tray window back and
			// swap which tray menu item is enabled.
			if(m.Msg == msg)
			{
				this.Visible = true;
                this.ShowInTaskbar = true;
                this.Show();
                this.Activate();
                closeToolStripMenuItem.Enabled = true;
                openToolStripMenuItem.Enabled = false;
				
			}

            // Only a flag is set here; the actual close decision is made later in OnClosing.
            if (m.Msg == WM_QUERYENDSESSION)
            {
                systemShutdown = true;
            }

            // Every message, including the two above, still goes to the default handler.
            base.WndProc(ref m);
        }

        /// <summary>
        /// The tray icon is hidden before being disposed so that no stale icon stays in the
        /// notification area after the form closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            nicTCC.Visible = false;
            nicTCC.Icon.Dispose();
            nicTCC.Dispose();
            base.OnClosed(e);
        }

        /// <summary>
        /// Turns a normal close into hide-to-tray: cancelling keeps the form, its timers and
        /// workers alive. The close goes through only after a session-end query or the Exit menu
        /// item has set systemShutdown.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                if (systemShutdown)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                    this.Visible = false;
                    this.ShowInTaskbar = false;
                    closeToolStripMenuItem.Enabled = false;
                    openToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Exiting...", "Exception thrown");
            }
            // The base call raises the Closing event with the Cancel value chosen above.
            base.OnClosing(e);
        }

        /// <summary>
        /// Once the native window exists, its handle is written to shared memory so that another
        /// process can locate this window; any error is ignored so handle creation never fails
        /// because of it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            //Get handle.
            IntPtr handle = this.Handle;

            // Register handle.
            try
            {
                if (CTCCUtils.sharedMemory != null)
                {
                    lock (this)
                    {
                        CTCCUtils.sharedMemory.WriteHandle(handle);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds one row; the BindingList notifies BindSource, so the grid shows it. BindingList
        /// raises its change event on the calling thread, so callers need to be on the UI thread.
        /// </summary>
        public void AddFile(CTranslationOptions objFileOptions)
        {
            this.m_BindFileList.Add(objFileOptions);
        }

        /// <summary>
        /// Startup sequence. PrepareInitialGrid creates BindSource, so the PositionChanged
        /// subscription further down has to come after it. The Load* calls select each combo's
        /// blank first item, which fires their handlers; EnableDisableTOptions(false) then leaves
        /// the options disabled until a row is chosen. The add-in timer starts last, so requests
        /// are processed only once the grid and combos are ready.
        /// </summary>
        private void frmTCCMain_Load(object sender, System.EventArgs e)
        {
            // Registered before anything else so that WndProc can recognise the show message from
            // this point on.
            msg = RegisterWindowMessage(msgstr);
            if (m_blnCalledByAddIn)
            {
                this.Visible = false;
                this.ShowInTaskbar = false;
                closeToolStripMenuItem.Enabled = false;
                openToolStripMenuItem.Enabled = true;
            }
            else
            {
                closeToolStripMenuItem.Enabled = true;
                openToolStripMenuItem.Enabled = false;
            }
            this.m_objRandom = new Random();
            nicTCC.Visible = true;
            // Must run before the PositionChanged subscription at the end, because it replaces
            // BindSource with a new instance.
            PrepareInitialGrid();
            CreateDataForLanguages();
            LoadSourceLanguages();
            LoadFormalities();
            LoadProfiles();
            EnableDisableTOptions(false);
            lblUserVal.Text = TCCUser.TransClientUser.EmailAddress;
            SetServiceStatus(TCCUser.TransClientUser.UseTranslationServiceForTCC);

            // The wizard checkbox is shown only while the stored wizard preference is false.
            chkWizardMode.Visible = !TCCUser.GetTCCWizardPref();

            // The three job workers get their handlers here; Load runs once per form, so each
            // handler is attached once.
            bkJobWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkJobWorker_DoWork);
            bkJobWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkJobWorker_ProgressChanged);
            bkJobWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkJobWorker_RunWorkerCompleted);

            bkJobDownloader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkJobDownloader_DoWork);
            bkJobDownloader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkJobDownloader_ProgressChanged);
            bkJobDownloader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkJobDownloader_RunWorkerCompleted);

            bkJobStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkJobStatus_DoWork);
            bkJobStatus.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkJobStatus_ProgressChanged);
            bkJobStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkJobStatus_RunWorkerCompleted);

            m_WordAppAvailable = TCCUser.IsWordInstalled();
            this.BindSource.PositionChanged += new EventHandler(BindSource_PositionChanged);
            
            // The interval of 3000 ms is set in InitializeComponent; the timer stays off until
            // this point.
            tmrAddInJobs.Enabled = true;
        }

        private void bkWordApp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_WordAppAvailable = (bool)e.Result;
        }

        private void bkWordApp_DoWork(object sender, DoWorkEventArgs e)
        {
            bool blnResult = false;
            Object m = System.Reflection.Missing.Value;
            Object o = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            try
            {
                m_WordApplication = new Microsoft.Office.Interop.Word.ApplicationClass();
                if (m_WordApplication != null)
                {
                    m_WordApplication.Quit(ref o, ref m, ref m);
                    if (System.Runtime.InteropServices.Marshal.IsComObject(m_WordApplication))
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_WordApplication);
                    m_WordApplication = null;
                    blnResult = true;
                }
                
            }
            catch
            {
                e.Result = blnResult;
            }
            e.Result = blnResult;
        }

        private void bkJobStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread for each status report. Queue id 0 with Error is the whole-request
        /// failure made in bkJobStatus_DoWork, so only its text is shown. Otherwise the row with
        /// that queue id is updated. A translated id moves from the pending table to the completed
        /// table, so the next tick downloads it instead of polling it. An id with Error is dropped
        /// from polling.
        /// </summary>
        private void bkJobStatus_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CJobStatus objJob = (CJobStatus)e.UserState;
            if (objJob.Status == CTCCUtils.FileStatus.Error && objJob.CSQueueId == 0)
            {
                MessageBox.Show(objJob.ErrorText);
            }
            else
            {
                UpdateJobStatus("CSQueueId", objJob);
                if (objJob.Status == CTCCUtils.FileStatus.TranslationCompleted)
                {
                    m_PendingQueueList.Remove(objJob.CSQueueId);
                    m_TCompletedQueueList.Add(objJob.CSQueueId, objJob.CSQueueId);
                }
                if (objJob.Status == CTCCUtils.FileStatus.Error && objJob.CSQueueId != 0)
                    m_PendingQueueList.Remove(objJob.CSQueueId);
            }

        }

        /// <summary>
        /// The argument is the ';'-joined id string built by tmrStatus_Tick, for example "101;102".
        /// Each child of the returned root element becomes one report, read from its QueueId and
        /// Status attributes. An exception thrown while parsing ends this run and is handed to
        /// RunWorkerCompleted in e.Error.
        /// </summary>
        private void bkJobStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            string strResult = e.Argument.ToString();
            string strRetXML = "";
            string ErrorText = "";

            BackgroundWorker w = (BackgroundWorker)sender;

            if (GetCSJobStatus(strResult, out strRetXML, out ErrorText))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(strRetXML);

                
                foreach (XmlNode x in xmldoc.DocumentElement.ChildNodes)
                {
                    CJobStatus objJob = new CJobStatus();
                    objJob.CSQueueId = Convert.ToInt64(x.Attributes["QueueId"].Value);
                    objJob.Status = ConvertCSQueueStatus(Convert.ToInt32(x.Attributes["Status"].Value));
                    w.ReportProgress(100, objJob);
                }

            }
            else
            {
                // One report with queue id 0 stands for the failure of the whole request, not of a
                // single job.
                CJobStatus objJob = new CJobStatus();
                objJob.CSQueueId = 0;
                objJob.Status = CTCCUtils.FileStatus.Error;
                objJob.ErrorText = ErrorText;
                w.ReportProgress(100, objJob);
            }
            e.Result = true;
        }

        /// <summary>
        /// Calls the status URL with the escaped e-mail, the localisation id, V=2 and Q set to the
        /// id list. It reads the reply as UTF-8 XML and returns its root element as text. Returns
        /// false with a message when the reply has no root element, on a WebException (mapped by
        /// GetWebExceptionStatusText), or on any other exception (its message).
        /// </summary>
        private bool GetCSJobStatus(string strQueues, out string strRetXML, out string ErrorText)
        {
            bool blnResult = true;
            ErrorText = "";
            strRetXML = "";
            XmlDocument doc = new XmlDocument();
            try
            {
                string strURL = TCCConfig.GetStatusURL + "?EMail=" + Uri.EscapeDataString(TCCUser.TransClientUser.EmailAddress) + "&LocalisationId=" + TCCUser.TransClientUser.LocalisationLanguageId.ToString();
                strURL += "&V=2&Q=" + strQueues;

                HttpWebRequest wrq = (HttpWebRequest)WebRequest.Create(strURL);
                IWebProxy proxyObject = wrq.Proxy;
                // Default credentials go to the proxy only when this URL actually passes through
                // it.
                if (proxyObject != null && !proxyObject.IsBypassed(new System.Uri(strURL)))
                {
                    proxyObject.Credentials = CredentialCache.DefaultCredentials;
                    wrq.Proxy = proxyObject;
                }

                wrq.UseDefaultCredentials = true;
                HttpWebResponse wrs = (HttpWebResponse)wrq.GetResponse();

                Stream str = wrs.GetResponseStream();
                Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
                StreamReader sreader = new StreamReader(str, enc);
                doc.Load(sreader);
                if (doc.DocumentElement != null)
                {
                    strRetXML = doc.DocumentElement.OuterXml;
                }
                else
                {
                    blnResult = false;
                    ErrorText = " Error in retreiving status";
                }
                sreader.Close();
                wrs.Close();
            }
            catch (WebException wex)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(wex.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }
            return blnResult;
        }

        private void bkJobDownloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread. Each id is reported twice: first Being_Downloaded, then the
        /// outcome. Only Completed removes the id from the completed table. With any other final
        /// status the id stays there, and the next timer tick downloads it again.
        /// </summary>
        private void bkJobDownloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CJobStatus objJob = (CJobStatus)e.UserState;
            UpdateJobStatus("CSQueueId", objJob);
            if (objJob.Status == CTCCUtils.FileStatus.Completed)
            {
                m_TCompletedQueueList.Remove(objJob.CSQueueId);
            }
        }

        /// <summary>
        /// Fetches the translated package for one queue id and saves it as XML. The document goes
        /// through a MemoryStream so that CTransXMLPacker can read its RequestType, FileName and
        /// Directory, and is then rewound and reloaded. A dictionary package goes next to its
        /// source as "T-&lt;name&gt;.xml"; for example, FileName "terms.txt" gives
        /// "&lt;Directory&gt;\T-terms.xml". Every other type except NONE is saved as
        /// "&lt;DownloadDirectory&gt;\&lt;queueId&gt;.xml".
        /// </summary>
        private bool DownloadJob(string strQueueId, out string TranslationFilePath, out Talnolia.Common.ERequestType ReqType, out string ErrorText)
        {
            bool blnResult = true;
            ErrorText = "";
            TranslationFilePath = "";
            ReqType = ERequestType.UNKNOWN;

            XmlDocument doc = new XmlDocument();
            try
            {
                string strURL = TCCConfig.DownloadURL + "?QueueId=" + strQueueId + "&V=2";
                HttpWebRequest wrq = (HttpWebRequest)WebRequest.Create(strURL);
                IWebProxy proxyObject = wrq.Proxy;
                if (proxyObject != null && !proxyObject.IsBypassed(new System.Uri(strURL)))
                {
                    proxyObject.Credentials = CredentialCache.DefaultCredentials;
                    wrq.Proxy = proxyObject;
                }

                wrq.UseDefaultCredentials = true;
                HttpWebResponse wrs = (HttpWebResponse)wrq.GetResponse();
                Stream str = wrs.GetResponseStream();
                Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
                StreamReader sreader = new StreamReader(str, enc);
                // The reply is read as UTF-8 XML; a reply that is not XML throws and the method
                // returns false.
                doc.Load(sreader);

                Stream sDoc = new MemoryStream();
                doc.Save(sDoc);
                CTransXMLPacker objPk = new CTransXMLPacker();
                sDoc.Position = 0;
                objPk.GetAttributeValue(sDoc);
                String outFileName = "";
                sDoc.Position = 0;
                doc.Load(sDoc);

                // The download directory is created on first use, whatever the request type.
                if (!Directory.Exists(TCCUser.DownloadDirectory))
                    Directory.CreateDirectory(TCCUser.DownloadDirectory);

                switch (objPk.RequestType)
                {
                    case ERequestType.DICTIONARY_DOWNLOAD:
                        string strDictFileName = Path.GetFileName(objPk.FileName);
                        outFileName = objPk.Directory + "\\T-";
                        // LastIndexOf returns -1 for a name with no dot, and Substring then
                        // throws, which the catch below turns into false.
                        outFileName += strDictFileName.Substring(0, strDictFileName.LastIndexOf(".")) + ".xml";
                        break;
                    case ERequestType.WEB_SITE:
                        outFileName = TCCUser.DownloadDirectory + "\\" + strQueueId + ".xml";
                        break;
                    case ERequestType.WORD_DOCUMENT:
                        outFileName = TCCUser.DownloadDirectory + "\\" + strQueueId + ".xml";
                        break;
                    // For NONE, outFileName stays empty; doc.Save("") then throws and the method
                    // returns false.
                    case ERequestType.NONE:
                        break;
                    default:
                        outFileName = TCCUser.DownloadDirectory + "\\" + strQueueId + ".xml";
                        break;
                }

                doc.Save(outFileName);
                sreader.Close();
                wrs.Close();
                ReqType = objPk.RequestType;
                TranslationFilePath = outFileName;
            }
            catch (WebException wex)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(wex.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }
            return blnResult;
        }

        /// <summary>
        /// Handles the ';'-joined completed ids one at a time. Dictionary packages are complete as
        /// saved; web-site results are complete with no local file. Every other type must also be
        /// decrypted, and only a successful decryption sets Completed. If decryption fails, the
        /// second report still says Being_Downloaded, so the id is retried on a later tick. A
        /// non-numeric id makes Convert.ToInt64 throw and ends the whole run.
        /// </summary>
        private void bkJobDownloader_DoWork(object sender, DoWorkEventArgs e)
        {
            string strResult = e.Argument.ToString();
            string TranslationFilePath;
            Talnolia.Common.ERequestType ReqType;
            string ErrorText;
            string DecryptFilePath;

            BackgroundWorker w = (BackgroundWorker)sender;

            string[] strRetLines = strResult.Split(';');
            if (strRetLines != null)
            {
                for (int i = 0; i < strRetLines.Length; i++)
                {
                    CJobStatus objJob = new CJobStatus();
                    objJob.CSQueueId = Convert.ToInt64(strRetLines[i]);
                    objJob.Status = CTCCUtils.FileStatus.Being_Downloaded;
                    w.ReportProgress(100, objJob);
                    if (DownloadJob(strRetLines[i], out TranslationFilePath, out ReqType, out ErrorText))
                    {
                        if (ReqType == ERequestType.DICTIONARY_DOWNLOAD)
                        {
                            objJob.ReqType = ReqType;
                            objJob.TranslationFilePath = TranslationFilePath;
                            objJob.Status = CTCCUtils.FileStatus.Completed;
                        }
                        else if (ReqType == ERequestType.WEB_SITE)
                        {
                            objJob.ReqType = ReqType;
                            objJob.TranslationFilePath = "";
                            objJob.Status = CTCCUtils.FileStatus.Completed;
                        }
                        else
                        {
                            if (DecryptDownloadFile(TranslationFilePath, strRetLines[i], out DecryptFilePath))
                            {
                                objJob.ReqType = ReqType;
                                objJob.TranslationFilePath = DecryptFilePath;
                                objJob.Status = CTCCUtils.FileStatus.Completed;
                            }
                        }
                    }
                    else
                    {
                        objJob.Status = CTCCUtils.FileStatus.Error;
                    }
                    w.ReportProgress(100, objJob);
                }
            }
            e.Result = true;
        }

        /// <summary>
        /// Decrypts the downloaded XML into the translated file's bytes and names it "&lt;base&gt;
        /// &lt;SL&gt;-&lt;TL&gt;.&lt;ext&gt;" using Get3LACode. A PDF source gets the extension
        /// mht. The file goes into the package's Directory when that exists, otherwise into the
        /// download directory. If that name is taken, "-&lt;queueId&gt;" is added: "report.pdf",
        /// "ENG", "FRA" and id 101 give "report ENG-FRA.mht", or "report ENG-FRA-101.mht". The
        /// downloaded XML is then deleted. A missing FilePath returns true with an empty path.
        /// </summary>
        private bool DecryptDownloadFile(string FilePath, string strQueueId, out string DecryptFilePath)
        {
            bool blnResult = true;
            DecryptFilePath = "";
            try
            {
                if (File.Exists(FilePath))
                {
                    string outFileName = "";
                    CTransXMLPacker objPk = new CTransXMLPacker();
                    byte[] buffer2 = objPk.DecryptInsertedFile(FilePath);
                    objPk.GetAttributeValue(FilePath);
                    string strMannualSL = Get3LACode(objPk.SourceLanguage.ToString());
                    string strMannualTL = Get3LACode(objPk.TargetLanguage.ToString());
                    string strPkFileName = Path.GetFileName(objPk.FileName);
                    // LastIndexOf searches backwards from the end, so only the last dot splits
                    // name from extension: "a.b.docx" gives "a.b" and "docx".
                    string strFileName = strPkFileName.Substring(0, strPkFileName.LastIndexOf(".", strPkFileName.Length));
                    string strFileExt = strPkFileName.Substring((strPkFileName.LastIndexOf(".", strPkFileName.Length)) + 1);
                    if (strFileExt.ToUpper() == "PDF")
                        strFileExt = "mht";
                    
                    if (!System.IO.Directory.Exists(objPk.Directory))
                        outFileName = TCCUser.DownloadDirectory + "\\" + strFileName + " " + strMannualSL + "-" + strMannualTL + "." + strFileExt;
                    else
                        outFileName = objPk.Directory + "\\" + strFileName + " " + strMannualSL + "-" + strMannualTL + "." + strFileExt;
                    //To Avoid the Overwrite
                    if (File.Exists(outFileName))
                    {
                        if (!System.IO.Directory.Exists(objPk.Directory))
                            outFileName = TCCUser.DownloadDirectory + "\\" + strFileName + " " + strMannualSL + "-" + strMannualTL + "-" + strQueueId + "." + strFileExt;
                        else
                            outFileName = objPk.Directory + "\\" + strFileName + " " + strMannualSL + "-" + strMannualTL + "-" + strQueueId + "." + strFileExt;
                    }

                    System.IO.FileStream stoutdest = new System.IO.FileStream(outFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                    BinaryWriter bwriter = new BinaryWriter(stoutdest);
                    // A write failure is swallowed so that the writer and stream are still closed
                    // and the path is still reported.
                    try
                    {
                        bwriter.Write(buffer2);
                    }
                    catch 
                    {
                    }
                    bwriter.Close();
                    stoutdest.Close();
                    DecryptFilePath = outFileName;
                    if (File.Exists(FilePath))
                        File.Delete(FilePath);
                }
            }
            catch
            {
                blnResult = false;
            }
            return blnResult;
        }
        
        /// <summary>
        /// Exact, case-sensitive lookup from the packer's language string to a three-letter code;
        /// any string not listed, including "0x0c0a" in lower case, returns "UNK".
        /// </summary>
        private string Get3LACode(string strLCID)
        {
            string str3LACode = "UNK";
            switch (strLCID)
            {
                case "0x0001":
                    str3LACode = "ARZ";
                    break;
                case "0x0004":
                    str3LACode = "ZHS";
                    break;
                case "0x7C04":
                    str3LACode = "ZHT";
                    break;
                case "0x0413":
                    str3LACode = "NLD";
                    break;
                case "0x0809":
                    str3LACode = "ENG";
                    break;
                case "0x040C":
                    str3LACode = "FRA";
                    break;
                case "0x0407":
                    str3LACode = "DEU";
                    break;
                case "0x0408":
                    str3LACode = "ELL";
                    break;
                case "0x0410":
                    str3LACode = "ITA";
                    break;
                case "0x0411":
                    str3LACode = "JAP";
                    break;
                case "0x0412":
                    str3LACode = "KOR";
                    break;
                case "0x0416":
                    str3LACode = "PTB";
                    break;
                case "0x0816":
                    str3LACode = "PTG";
                    break;
                case "0x0419":
                    str3LACode = "RUS";
                    break;
                case "0x0C0A":
                    str3LACode = "ESN";
                    break;
                case "0x041D":
                    str3LACode = "SVE";
                    break;
            }
            return str3LACode;
        }
       

        private void SetJobToCompletion(string strQueueId)
        {
            try
            {
                string strURL = TCCConfig.SetCompleteURL + "?QueueId=" + strQueueId;
                WebRequest wrq = WebRequest.Create(strURL);
                IWebProxy proxyObject = wrq.Proxy;
                if (proxyObject != null && !proxyObject.IsBypassed(new System.Uri(strURL)))
                {
                    proxyObject.Credentials = CredentialCache.DefaultCredentials;
                    wrq.Proxy = proxyObject;
                }

                wrq.UseDefaultCredentials = true;
                WebResponse wrs = wrq.GetResponse();
                Stream str = wrs.GetResponseStream();
                Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
            }
            catch (WebException)
            {
            }
            catch
            {
            }
        }       

        private void bkJobWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Finds the first row whose named property, converted to Int64, equals PropVal, or returns
        /// null. TypeDescriptor returns null for an unknown name, and the indexer call then throws.
        /// The only names used are "FileIndex" and "CSQueueId".
        /// </summary>
        private CTranslationOptions GetJob(string PropName, long PropVal)
        {
            CTranslationOptions result = null;
            PropertyDescriptorCollection filteredProperties = TypeDescriptor.GetProperties(typeof(CTranslationOptions));
            foreach (CTranslationOptions obj in m_BindFileList)
            {
                if (Convert.ToInt64(filteredProperties[PropName].GetValue(obj)) == PropVal)
                {
                    result = obj;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies one worker report to its row. Upload reports are matched by FileIndex; status
        /// and download reports by CSQueueId. A report with no matching row is ignored. Status,
        /// queue id and translation path are always copied, and error text only with Error. So the
        /// Being_Uploaded report resets CSQueueId to 0 until the Queuing report brings the real id.
        /// </summary>
        private void UpdateJobStatus(string PropName, CJobStatus JobStatus)
        {
            try
            {
                CTranslationOptions job = null;
                switch (PropName)
                {
                    case "FileIndex":
                        job = GetJob(PropName, JobStatus.FileIndex);
                        break;
                    case "CSQueueId":
                        job = GetJob(PropName, JobStatus.CSQueueId);
                        break;
                }

                if (job == null)
                    return;
                
                job.Status = JobStatus.Status;

                if (job.Status == CTCCUtils.FileStatus.Error)
                    job.ErrorText = JobStatus.ErrorText;
                
                job.CSQueueId = JobStatus.CSQueueId;
                job.TranslationFileName = JobStatus.TranslationFilePath;
                // The grid is refreshed because CTranslationOptions values change in place rather
                // than through the binding list.
                dgvTCCMain.Refresh();

                // What happens on completion depends on the request type. Web-site rows open a
                // browser and are removed. Dictionary rows are just removed. Word rows are removed
                // and a completion window opens. Every other type opens the completion window and
                // stays listed as Completed.
                if (job.Status == CTCCUtils.FileStatus.Completed)
                {
                    frmTranslationComplete objFTC = null;
                    switch (JobStatus.ReqType)
                    {                        
                        case ERequestType.WEB_SITE:
                            try
                            {
                                //Start Internet Explorer
                                string strFileName = job.FileName;
                                // Only the last path segment is kept, for example
                                // "C:\docs\page.htm" gives "page.htm", and it is appended to a
                                // fixed web path; browser start failures are ignored.
                                string[] strsplit = strFileName.Split(@"\".ToCharArray());
                                string strDocName = "";
                                if (strsplit != null)
                                {
                                    if (strsplit.Length > 0)
                                    {
                                        strDocName = strsplit[strsplit.Length - 1].ToString();
                                        if (strDocName.Length > 0)
                                        {
                                            string url = "http://www.talnolia.example/WebServices/" + strDocName;
                                            var psi = new ProcessStartInfo("IEXPLORE.exe");
                                            psi.Arguments = url;
                                            Process.Start(psi);
                                        }
                                    }
                                }
                                
                            }
                            catch (Exception)
                            {
                            }
                            // Removal from m_BindFileList also drops the row from the grid through
                            // BindSource.
                            m_BindFileList.Remove(job);
                            
                            break;
                        case ERequestType.DICTIONARY_DOWNLOAD:
                            m_BindFileList.Remove(job);
                            break;
                        case ERequestType.WORD_DOCUMENT:
                            m_BindFileList.Remove(job);
                            objFTC = new frmTranslationComplete(job.FileName, job.TranslationFileName, job.FileExt);
                            objFTC.Show();
                            break;
                        default:
                            {
                                objFTC = new frmTranslationComplete(job.FileName, job.TranslationFileName, job.FileExt);
                                objFTC.Show();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Runs on the UI thread. Only the Queuing report carries a non-zero queue id, and that is
        /// the point where the job starts being polled by tmrStatus_Tick.
        /// </summary>
        private void bkJobWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CJobStatus objJob = (CJobStatus)e.UserState;
            UpdateJobStatus("FileIndex", objJob);
            if (objJob.CSQueueId != 0)
            {
                m_PendingQueueList.Add(objJob.CSQueueId, objJob.CSQueueId);
            }
        }

        /// <summary>
        /// Uploads the rows passed by btnTranslate_Click or ProcessAddInJobs, in order. For each
        /// row it packs a temporary XML file and reports Being_Uploaded (15). It then uploads the
        /// file and reports Queuing with the queue id (30), or Error (0). The temporary file is
        /// always deleted, and for dictionary requests the source file is deleted too. An exception
        /// in one row becomes an Error report for that row, and the loop carries on with the next.
        /// </summary>
        private void bkJobWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool blnResult = false;
            try
            {
                string strOutFileName;
                CJobStatus objJob;
                CTranslationOptions JobOptions;
                BackgroundWorker w = (BackgroundWorker)sender;
                // The upload directory is created here on first use, before SaveJobXML writes into
                // it.
                if (!Directory.Exists(TCCUser.UploadDirectory))
                {
                    Directory.CreateDirectory(TCCUser.UploadDirectory);
                }
                ArrayList arrlJobSE = new ArrayList();
                string ErrorText = "";
                long CSQueueId = 0;
                ArrayList objTranslationOptions = (ArrayList)e.Argument;
                foreach (Object obj in objTranslationOptions)
                {

                    

                    objJob = new CJobStatus();
                    try
                    {

                        JobOptions = (CTranslationOptions)obj;
                       

                        this.m_CurrentFileIndex = JobOptions.FileIndex;
                        objJob.FileIndex = JobOptions.FileIndex;
                        objJob.FileName = JobOptions.FileName;

                        strOutFileName = SaveJobXML(JobOptions);
                       
                        objJob.Status = CTCCUtils.FileStatus.Being_Uploaded;
                        w.ReportProgress(15, objJob);
                        if (UploadFile(strOutFileName, out ErrorText, out CSQueueId))
                        {
                            objJob.Status = CTCCUtils.FileStatus.Queuing;
                            objJob.CSQueueId = CSQueueId;
                            w.ReportProgress(30, objJob);
                            
                        }
                        else
                        {
                            objJob.Status = CTCCUtils.FileStatus.Error;
                            objJob.ErrorText = ErrorText;
                            w.ReportProgress(0, objJob);
                        }
                        if (File.Exists(strOutFileName))
                        {
                            File.Delete(strOutFileName);
                        }
                        if (JobOptions.ReqType == ERequestType.DICTIONARY_DOWNLOAD)
                        {
                            //Delete the Original File
                            if (File.Exists(JobOptions.FileName))
                                File.Delete(JobOptions.FileName);
                        }
                    }
                    catch (Exception ex1)
                    {
                        objJob.Status = CTCCUtils.FileStatus.Error;
                        objJob.ErrorText = ex1.Message;
                        w.ReportProgress(0, objJob);
                    }
                }
                blnResult = true;
            }
            catch
            {
            }
            e.Result = blnResult;
        }

        /// <summary>
        /// Moves rows between Loaded and Warning by comparing WordCount with the user's limit; rows
        /// in any other state are left alone. With a limit of 5000, a Loaded row with 6000 words
        /// becomes Warning, and it returns to Loaded once the limit is raised to 6000 or more. The
        /// grid is rebound only if something changed.
        /// </summary>
        private void AssignDocStatusForFileSize()
        {
            bool blnChanged=false;
            if (m_BindFileList.Count > 0)
            {
                foreach (CTranslationOptions objCTO in m_BindFileList)
                {
                    if (objCTO.Status == CTCCUtils.FileStatus.Loaded)
                    {
                        if (objCTO.WordCount > TCCUser.TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC)
                        {
                            objCTO.Status = CTCCUtils.FileStatus.Warning;
                            blnChanged = true;
                        }
                    }
                    else if (objCTO.Status == CTCCUtils.FileStatus.Warning)
                    {
                        if (objCTO.WordCount <= TCCUser.TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC)
                        {
                            objCTO.Status = CTCCUtils.FileStatus.Loaded;
                            blnChanged = true;
                        }
                    }
                }
                if (blnChanged)
                    BindSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Maps the status service's numeric codes: 0 Error, 1 Queuing, 2 Being_Translated, 3
        /// TranslationCompleted, 6 Completed, 7 Being_Downloaded. Any other code, such as 5, also
        /// becomes Error, so bkJobStatus_ProgressChanged stops polling that id.
        /// </summary>
        private CTCCUtils.FileStatus ConvertCSQueueStatus(int CSStatus)
        {
            CTCCUtils.FileStatus objFStatus = CTCCUtils.FileStatus.Error;

            switch (CSStatus)
            {
                case 0:
                    objFStatus = CTCCUtils.FileStatus.Error;
                    break;
                case 1:
                    objFStatus = CTCCUtils.FileStatus.Queuing;
                    break;
                case 2:
                    objFStatus = CTCCUtils.FileStatus.Being_Translated;
                    break;
                case 3:
                    objFStatus = CTCCUtils.FileStatus.TranslationCompleted;
                    break;
                case 6:
                    objFStatus = CTCCUtils.FileStatus.Completed;
                    break;
                case 7:
                    objFStatus = CTCCUtils.FileStatus.Being_Downloaded;
                    break;
            }
            return objFStatus;
        }
        /// <summary>
        /// The translate button stays disabled whenever the service setting is off, whatever value
        /// is passed.
        /// </summary>
        private void EnableDisableTOptions(bool blnEnable)
        {
            cmbSL.Enabled = blnEnable;
            cmbTL.Enabled = blnEnable;
            cmbFormality.Enabled = blnEnable;
            cmbDP.Enabled = blnEnable;
            if(!TCCUser.TransClientUser.UseTranslationServiceForTCC)
            {
                btnTranslate.Enabled = false;
            }else
            {
                btnTranslate.Enabled = blnEnable;
            }
            btnRemove.Enabled = blnEnable;

        }

        /// <summary>
        /// "0" is the value of the blank first item that each Load* method adds. Setting cmbSL to
        /// it also clears cmbTL through cmbSL's handler.
        /// </summary>
        private void ApplyDefaultValues()
        {
            cmbSL.SelectedValue = "0";
            cmbTL.SelectedValue = "0";
            cmbFormality.SelectedValue = "0";
            cmbDP.SelectedValue = "0";
        }


        /// <summary>
        /// Builds the upload package for one row and saves it as "&lt;UploadDirectory&gt;\&lt;new
        /// guid&gt;.xml", returning that path. The packer method follows ReqType, and every
        /// unlisted type is packed as a batch package. Only Formality "1" sends the formal flag;
        /// "0" and "2" both send false. For WORD_2007_DOCX the switch is skipped and the empty
        /// MemoryStream is loaded, which XmlDocument rejects with an exception. That exception
        /// reaches the worker's per-file catch.
        /// </summary>
        private string SaveJobXML(CTranslationOptions objFileRow)
        {
            string strOutFileName = null;
            Stream _XmlStream;
            CTransXMLPacker objPacker;
            string strDictProfiles;
            XmlDocument doc;
            CDictionaryProfile objDP = new CDictionaryProfile();

            objPacker = new CTransXMLPacker();
            _XmlStream = new MemoryStream();
            try
            {
                // The profile's dictionaries are fetched for every row, though only the batch
                // branches use them; dictionary and Word packages take the row's DPDicts instead.
                strDictProfiles = objDP.GetProfileDictionaries(TCCUser.TransClientUser.EmailAddress, objFileRow.DP);
                if (objFileRow.FileExt != EFileType.WORD_2007_DOCX)
                {
                    switch (objFileRow.ReqType)
                    {
                        case ERequestType.AAT_DOCUMENT:
                            _XmlStream = objPacker.CreateBatchPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, objFileRow.FileExt, objFileRow.Formality == "1", objFileRow.AAT == true, strDictProfiles);
                            break;
                        case ERequestType.DICTIONARY_DOWNLOAD:
                            _XmlStream = objPacker.CreateTextPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, objFileRow.Formality == "1", objFileRow.AAT == true,objFileRow.DPDicts);
                            break;
                        case ERequestType.WEB_SITE:
                            _XmlStream = objPacker.CreateWebPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, "www.msn.com");
                            break;
                        case ERequestType.WORD_DOCUMENT:
                            _XmlStream = objPacker.CreateWordPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, objFileRow.Formality == "1", objFileRow.AAT == true, objFileRow.DPDicts);
                            break;
                        default:
                            _XmlStream = objPacker.CreateBatchPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, objFileRow.FileExt, objFileRow.Formality == "1", objFileRow.AAT == true, strDictProfiles);
                            break;
                    }
                }
                _XmlStream.Position = 0;
                doc = new XmlDocument();
                doc.Load(_XmlStream);

                Guid id = System.Guid.NewGuid();
                doc.Save(TCCUser.UploadDirectory + "\\" + id.ToString() + ".xml");
                strOutFileName = TCCUser.UploadDirectory + "\\" + id.ToString() + ".xml";
            }
            catch
            {
                throw;
            }
            return strOutFileName;
        }

        /// <summary>
        /// Turns a WebException status into the text shown for an Error row; every status not
        /// listed gets the general connection message.
        /// </summary>
        private string GetWebExceptionStatusText(WebExceptionStatus Status)
        {
            string strRetVal = "";
            switch (Status)
            {
                case WebExceptionStatus.ConnectFailure:
                    strRetVal = " Please check your connection to the internet";
                    break;
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    strRetVal = " Proxy problem";
                    break;
                case WebExceptionStatus.RequestProhibitedByProxy:
                    strRetVal = " Proxy problem";
                    break;
                case WebExceptionStatus.Timeout:
                    strRetVal = " Timeout";
                    break;
                case WebExceptionStatus.UnknownError:
                    strRetVal = " Unknown problem";
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    strRetVal = " Please check your connection to the internet";
                    break;
                default:
                    strRetVal = "There has been a problem in connecting to Talnolia Central. Please try again.";
                    break;

            }
            return strRetVal;
        }

        /// <summary>
        /// Uploads the package file as a multipart POST to the upload URL with v=2. The reply bytes
        /// are copied into a MemoryStream so they can be read twice. CTransXMLPacker.IsError checks
        /// whether the reply is an error, which is reported as "&lt;code&gt; &lt;info&gt;".
        /// Otherwise the queue id comes from the root's QueueId attribute: QueueId="101" gives
        /// CSQueueId 101.
        /// </summary>
        private bool UploadFile(string strFileName, out string ErrorText, out long CSQueueId)
        {
            bool blnResult = true;
            ErrorText = "";
            CSQueueId = 0;

            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                string url = TCCConfig.UploadURL;

                url += "?v=2";

                IWebProxy proxyObject = client.Proxy;
                if (proxyObject != null && !proxyObject.IsBypassed(new System.Uri(url)))
                {
                    proxyObject.Credentials = CredentialCache.DefaultCredentials;
                    client.Proxy = proxyObject;
                }

                client.UseDefaultCredentials = true;
                byte[] bufResult = client.UploadFile(url, strFileName);

                CTransXMLPacker objPk = new CTransXMLPacker();
                int ErrorCode = 0;
                string ErrorInfo = "";
                Stream str = new MemoryStream();
                str.Write(bufResult, 0, bufResult.Length);
                str.Position = 0;
                bool bError = objPk.IsError(str, ref ErrorCode, ref ErrorInfo);
                if (bError)
                {
                    blnResult = false;
                    ErrorText = ErrorCode + " " + ErrorInfo;
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    str.Position = 0;
                    doc.Load(str);
                    CSQueueId = (Convert.ToInt64(doc.DocumentElement.Attributes["QueueId"].Value));
                }
            }
            catch (WebException wex)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(wex.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }

            return blnResult;
        }

        private string GetLanguageHexVal(int LangId)
        {
            return "0x0" + string.Format("{0:x}", LangId).ToUpper();
        }

        /// <summary>
        /// When the service is off, the OFF image and a notice button are shown; when it is on,
        /// both are hidden.
        /// </summary>
        private void SetServiceStatus (bool blnServiceON)
        {
            if (!blnServiceON)
            {
                lblIService.ImageKey = "OFF.png";
                btnService.Text = "Talnolia service is turned $$T1$$".Replace("$$T1$$", "OFF");
                lblIService.Visible = true;
                btnService.Visible = true;
            }
            else
            {
                
                lblIService.Visible = false;
                btnService.Visible = false;
            }
        }

        private void LoadCurrentFileProperties(DataRowView drv)
        {
            DataRow dr = drv.Row;
            string strLang = dr["colDoc"].ToString();

            cmbSL.SelectedValue = strLang.Split(';')[0].ToString();
            cmbTL.SelectedValue = strLang.Split(';')[1].ToString();
        }
        
        /// <summary>
        /// Formality values stored on rows are "0" (blank), "1" (Formal) and "2" (Informal);
        /// ProcessAddInJobs uses the same "1"/"2" pair.
        /// </summary>
        private void LoadFormalities()
        {
            try
            {
                ArrayList arrList = new ArrayList();
                arrList.Add(new CTransComboItem("", "0"));
                arrList.Add(new CTransComboItem("Formal", "1"));
                arrList.Add(new CTransComboItem("Informal", "2"));

                // DataSource is cleared first because ComboBox.Items cannot be modified while a
                // DataSource is set.
                cmbFormality.DataSource = null;
                cmbFormality.Items.Clear();
                cmbFormality.DisplayMember = "DisplayData";
                cmbFormality.ValueMember = "ValueData";
                cmbFormality.DataSource = arrList;
                cmbFormality.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Lists the user's dictionary profiles with P_Name as the text and P_GUID as the value
        /// stored in a row's DP, after a blank "0" item; a failure only shows a message and leaves
        /// the combo unchanged.
        /// </summary>
        private void LoadProfiles()
        {
            try
            {
                int i;
                CDictionaryProfile objDP = new CDictionaryProfile();
                DataSet ds = objDP.GetProfiles(TCCUser.TransClientUser.EmailAddress);
                ArrayList arrList = new ArrayList();
                arrList.Add(new CTransComboItem("", "0"));
                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                    arrList.Add(new CTransComboItem(ds.Tables[0].Rows[i]["P_Name"].ToString(), ds.Tables[0].Rows[i]["P_GUID"].ToString()));
                cmbDP.DataSource = null;
                cmbDP.Items.Clear();
                cmbDP.DisplayMember = "DisplayData";
                cmbDP.ValueMember = "ValueData";
                cmbDP.DataSource = arrList;
                cmbDP.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills cmbSL with a blank "0" item followed by the source languages; selecting index 0
        /// fires cmbSL's handler, which clears the target list.
        /// </summary>
        private void LoadSourceLanguages()
        {
            try
            {
                int i;
                CTransLanguagePair objLP = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
                CTransCollection arrSource = objLP.GetSourceLanguages();
                ArrayList arrList = new ArrayList();
                arrList.Add(new CTransNameValuePair("0",""));
                for (i = 0; i < arrSource.Count; i++)
                {
                    arrList.Add(arrSource[i]);
                }
                // Keys double as flag image names: cmbSL's handler sets the image key to
                // "<key>.png", matching the names in imgLFlags.
                lblSLImage.ImageKey = "";
                cmbSL.DataSource = null;
                cmbSL.Items.Clear();
                cmbSL.DisplayMember = "Value";
                cmbSL.ValueMember = "Key";
                cmbSL.DataSource = arrList;
                cmbSL.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refills cmbTL with the targets for one source. If there are none, it returns after
        /// clearing the flag and leaves the previous list in place. Selecting index 0 fires cmbTL's
        /// handler while the caller holds m_SLComboChanged, so that handler does not write the pair
        /// to the rows.
        /// </summary>
        private void LoadTargetLanguages(string SLId)
        {
            try
            {
                lblTLImage.ImageKey = "";
                int i;
                CTransLanguagePair objLP = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
                CTransCollection arrTarget = objLP.GetTargetLanguages(SLId);
                if (arrTarget.Count == 0)
                {
                    return;
                }
                ArrayList arrList = new ArrayList();
                for (i = 0; i < arrTarget.Count; i++)
                {
                    arrList.Add(arrTarget[i]);
                }
                cmbTL.DataSource = null;
                cmbTL.Items.Clear();
                cmbTL.DisplayMember = "Value";
                cmbTL.ValueMember = "Key";
                cmbTL.DataSource = arrList;
                cmbTL.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills the grid's language column with every source and target pair, shown as
        /// "&lt;source&gt; to &lt;target&gt;" and stored as "&lt;sourceKey&gt;;&lt;targetKey&gt;".
        /// A row's Languages value has to match one of these values. A blank "0;0" item comes
        /// first, then the list is sorted with CTransComparer.
        /// </summary>
        private void CreateDataForLanguages()
        {
            CTransLanguagePair objLP = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
            CTransCollection arrSource = objLP.GetSourceLanguages();
            int i, j;
            CTransCollection arrTarget;
            ArrayList arrList = new ArrayList();
            arrList.Add(new CTransComboItem("", "0;0"));
            for (i = 0; i < arrSource.Count; i++)
            {
                arrTarget = objLP.GetTargetLanguages(arrSource[i].Key);
                for (j = 0; j < arrTarget.Count; j++)
                {
                    arrList.Add(new CTransComboItem(arrSource[i].Value + " to " + arrTarget[j].Value, arrSource[i].Key + ";" + arrTarget[j].Key));
                }
            }
            IComparer CTCompare = new CTransComparer();
            arrList.Sort(0, arrList.Count, CTCompare);
            DataGridViewComboBoxColumn cmbColumn = (DataGridViewComboBoxColumn)dgvTCCMain.Columns["colLang"];
            cmbColumn.DataSource = arrList;
            cmbColumn.DisplayMember = "DisplayData";
            cmbColumn.ValueMember = "ValueData";
        }

        private void PrepareInitialGrid()
        {
            try
            {
                BindSource = new BindingSource();

                this.dgvTCCMain.AutoGenerateColumns = false;

                this.dgvTCCMain.Columns["colDoc"].DataPropertyName = "FileName";
                this.dgvTCCMain.Columns["colFileIndex"].DataPropertyName = "FileIndex";
                this.dgvTCCMain.Columns["colLang"].DataPropertyName = "Languages";
                this.dgvTCCMain.Columns["colSize"].DataPropertyName = "WordCount";
                this.dgvTCCMain.Columns["colStatusVal"].DataPropertyName = "Status";
                this.dgvTCCMain.Columns["colStatus"].DefaultCellStyle.NullValue = null;


                
                BindSource.DataSource = m_BindFileList;
                dgvTCCMain.DataSource = BindSource;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Copies the pair picked in the grid combo into cmbSL and cmbTL by splitting "A;B" at ';'.
        /// The flag stops their handlers from writing the pair to every selected row, since the
        /// grid itself commits the edited cell. The empty catch covers a value without ';'.
        /// </summary>
        private void LangCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_DGComboChanged = true;
            try
            {
                
                if (LangCB.SelectedValue != null)
                {
                    
                    
                    cmbSL.SelectedValue = LangCB.SelectedValue.ToString().Split(';')[0];
                    cmbTL.SelectedValue = LangCB.SelectedValue.ToString().Split(';')[1];
                }
            }
            catch (Exception)
            { 
                
            }
            m_DGComboChanged = false;
        }

        /// <summary>
        /// When the current row changes, the options are enabled and filled from that row. SL is
        /// set before TL because setting cmbSL reloads the target list that TL is chosen from.
        /// </summary>
        private void BindSource_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                CTranslationOptions objTO = (CTranslationOptions)BindSource.Current;
                if (objTO == null)
                    return;
                EnableDisableTOptions(true);
                cmbSL.SelectedValue = objTO.SL;
                cmbTL.SelectedValue = objTO.TL;
                cmbDP.SelectedValue = objTO.DP;
                cmbFormality.SelectedValue = objTO.Formality;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A real source language sets its flag and reloads the targets. Unless the change came
        /// from the grid combo, it then writes this SL, and whatever target is now selected, to
        /// every selected row. The blank "0" clears both flags and the target list and leaves the
        /// rows alone.
        /// </summary>
        private void cmbSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbSL.SelectedValue == null)
                    return;
                string strSL = cmbSL.SelectedValue.ToString();
                if (strSL != "0")
                {
                    lblSLImage.ImageKey = strSL + ".png";
                    this.m_SLComboChanged = true;
                    LoadTargetLanguages(strSL);
                    this.m_SLComboChanged = false;
                    if (BindSource.Count > 0 && !m_DGComboChanged)
                    {
                        CTranslationOptions objTO;
                        foreach (DataGridViewRow dgr in dgvTCCMain.SelectedRows)
                        {
                            // Grid row indexes are used directly as BindSource indexes, which
                            // relies on the grid showing rows in list order.
                            objTO = (CTranslationOptions)BindSource[dgr.Index];
                            objTO.SL = strSL;
                            objTO.TL = cmbTL.SelectedValue.ToString();
                        }
                        dgvTCCMain.Refresh();
                    }
                }
                else
                {
                    lblSLImage.ImageKey = "";
                    lblTLImage.ImageKey = "";
                    cmbTL.DataSource = null;
                    cmbTL.Items.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the chosen target, with the current source, to every selected row. It skips this
        /// while the grid combo or a source reload is driving the change, but still updates the
        /// flag image.
        /// </summary>
        private void cmbTL_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbTL.SelectedValue == null)
                    return;
                
                if (cmbTL.Items.Count == 0)
                    return;

                string strTL = cmbTL.SelectedValue.ToString();
                if (BindSource.Count > 0 && !m_DGComboChanged && !m_SLComboChanged)
                {
                    CTranslationOptions objTO;
                    foreach (DataGridViewRow dgr in dgvTCCMain.SelectedRows)
                    {
                        objTO = (CTranslationOptions)BindSource[dgr.Index];
                        objTO.SL = cmbSL.SelectedValue.ToString();
                        objTO.TL = strTL;
                    }
                    dgvTCCMain.Refresh();
                }
                lblTLImage.ImageKey = strTL + ".png";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a real choice is written to the selected rows; picking the blank "0" leaves their
        /// formality as it was.
        /// </summary>
        private void cmbFormality_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbFormality.SelectedValue == null)
                    return;

                string strFormality = cmbFormality.SelectedValue.ToString();
                if(strFormality != "0" )
                {
                    if (BindSource.Count > 0)
                    {
                        CTranslationOptions objTO;
                        foreach (DataGridViewRow dgr in dgvTCCMain.SelectedRows)
                        {
                            objTO = (CTranslationOptions)BindSource[dgr.Index];
                            objTO.Formality = cmbFormality.SelectedValue.ToString();
                        }
                        dgvTCCMain.Refresh();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// As with formality, the blank "0" profile is never written, so the selected rows keep
        /// their current DP.
        /// </summary>
        private void cmbDP_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbDP.SelectedValue == null)
                    return;

                string strDP = cmbDP.SelectedValue.ToString();
                if(strDP!="0" )
                {
                    if (BindSource.Count > 0)
                    {
                        CTranslationOptions objTO;
                        foreach (DataGridViewRow dgr in dgvTCCMain.SelectedRows)
                        {
                            objTO = (CTranslationOptions)BindSource[dgr.Index];
                            objTO.DP = cmbDP.SelectedValue.ToString();
                        }
                        dgvTCCMain.Refresh();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every column except colLang is read-only, so the editing control here is colLang's
        /// ComboBox. The grid reuses that control, so the handler is removed before being added to
        /// keep exactly one subscription.
        /// </summary>
        private void dgvTCCMain_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            LangCB = (ComboBox)e.Control;
            if (LangCB != null)
            {
                LangCB.SelectedIndexChanged -= new EventHandler(LangCB_SelectedIndexChanged);

                LangCB.SelectedIndexChanged += new EventHandler(LangCB_SelectedIndexChanged);
            } 
        }

        /// <summary>
        /// Column 4 is colStatus in the order the columns are added. The switch picks an image by
        /// index from imgLStatus, whose keys run Loaded, Being_Uploaded, Queuing, Being_Translated,
        /// Being_Downloaded, Completed, Error and exclamation. TranslationCompleted reuses the
        /// Being_Translated image and tooltip. Reordering the columns or the image list breaks this
        /// mapping.
        /// </summary>
        private void dgvTCCMain_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            //Status column is specified
            if (e.ColumnIndex == 4)
            {
                switch (m_BindFileList[e.RowIndex].Status)
                {
                    case CTCCUtils.FileStatus.Loaded:
                        e.Value = imgLStatus.Images[0];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "File Loaded";
                        break;
                    case CTCCUtils.FileStatus.Being_Uploaded:
                        e.Value = imgLStatus.Images[1];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Being Uploaded";
                        break;
                    case CTCCUtils.FileStatus.Queuing:
                        e.Value = imgLStatus.Images[2];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Queuing";
                        break;
                    case CTCCUtils.FileStatus.Being_Translated:
                        e.Value = imgLStatus.Images[3];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Being Translated";
                        break;
                    case CTCCUtils.FileStatus.TranslationCompleted:
                        e.Value = imgLStatus.Images[3];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Being Translated";
                        break;
                    case CTCCUtils.FileStatus.Being_Downloaded:
                        e.Value = imgLStatus.Images[4];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Being Downloaded";
                        break;
                    case CTCCUtils.FileStatus.Completed:
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Translation completed.";
                        e.Value = imgLStatus.Images[5];
                        break;
                    case CTCCUtils.FileStatus.Error:
                        e.Value = imgLStatus.Images[6];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Error";
                        // Setting the cell's ErrorText makes the grid draw its error glyph with
                        // the row's message.
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = ((CTranslationOptions)BindSource[e.RowIndex]).ErrorText;
                        break;
                    case CTCCUtils.FileStatus.Warning:
                        e.Value = imgLStatus.Images[7];
                        dgvTCCMain.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Warning : The number of words in this document exceeds the limit set in your properties.";
                        break;
                }
            }
            
        }

        /// <summary>
        /// Column 2 is colLang; the combo handler is detached as the edit is committed.
        /// EditingControlShowing attaches it again for the next edit.
        /// </summary>
        private void dgvTCCMain_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex == 2 && LangCB != null)
            {
                LangCB.SelectedIndexChanged -= new EventHandler(LangCB_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Starts the upload worker with the selected rows' objects in grid order. If the worker is
        /// still busy, RunWorkerAsync throws InvalidOperationException and the catch drops the
        /// click.
        /// </summary>
        private void btnTranslate_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool blnCorpUser = TCCUser.TransClientUser.IsCorpUser;
                System.Collections.ArrayList arrRows = new ArrayList();
                int i;
                foreach (DataGridViewRow dgr in dgvTCCMain.SelectedRows)
                {
                    arrRows.Add(dgr.Index);
                }
                
                if (arrRows.Count > 0)
                {
                    ArrayList arrJobs = new ArrayList();
                    foreach (Object o in arrRows)
                    {
                        i=Convert.ToInt32(o);
                        arrJobs.Add((CTranslationOptions)BindSource[i]);
                    }
                    bkJobWorker.RunWorkerAsync(arrJobs);
                }

            }
            catch
            {
 
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (dgvTCCMain.SelectedRows.Count > 0)
                {
                    if (MessageBox.Show("Are you sure you want to remove the selected files?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                else
                {
                    MessageBox.Show("Please select the files you want to remove");
                    return;
                }

                // Walking from the last row up keeps the indexes of rows not yet visited valid
                // after each RemoveAt. With rows 1 and 3 selected out of 0 to 3, row 3 goes first
                // and then row 1.
                for (int i = dgvTCCMain.Rows.Count - 1; i >= 0; i--)
                {
                    if (dgvTCCMain.Rows[i].Selected)
                    {
                        BindSource.RemoveAt(dgvTCCMain.Rows[i].Index);
                    }
                }

                // With the list empty, the options go back to their blank items and are disabled.
                if (dgvTCCMain.Rows.Count == 0)
                {
                    ApplyDefaultValues();
                    EnableDisableTOptions(false);
                }

            }
            catch
            {
 
            }
        }

        private void btnSelectFile_Click(object sender, System.EventArgs e)
        {
            // Multiselect is on, so FileNames may hold several files.
            if (OFDTcc.ShowDialog() == DialogResult.OK)
            {
                ShowFileLoader(OFDTcc.FileNames);
            }
        }

        /// <summary>
        /// Every 5000 ms this starts a status poll for all pending ids and a download for all
        /// translated ids, each joined with ';' and without the trailing separator: keys 101 and
        /// 102 give "101;102". Each worker is started only when it is idle, so at most one poll and
        /// one download run at a time. Hashtable key order is unspecified.
        /// </summary>
        private void tmrStatus_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (m_PendingQueueList.Count > 0 && !bkJobStatus.IsBusy)
                {
                    StringBuilder objQSB = new StringBuilder();
                    foreach (Object objQ in m_PendingQueueList.Keys)
                    {
                        objQSB.Append(objQ.ToString() + ";");                        
                    }
                    if (objQSB.Length > 0)
                        bkJobStatus.RunWorkerAsync(objQSB.ToString().Substring(0, objQSB.Length - 1));
                    objQSB = null;
                }
                if (m_TCompletedQueueList.Count > 0 && !bkJobDownloader.IsBusy)
                {
                    StringBuilder objQSB = new StringBuilder();
                    foreach (Object objQ in m_TCompletedQueueList.Keys)
                    {
                        objQSB.Append(objQ.ToString() + ";");

                    }
                    if (objQSB.Length > 0)
                        bkJobDownloader.RunWorkerAsync(objQSB.ToString().Substring(0, objQSB.Length - 1));
                    objQSB = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Expands folders recursively and adds each existing file with its size in kilobytes.
        /// file.Length / 1024 is integer division, so 1500 bytes gives 1, and anything under 1024
        /// bytes gives 0, which is raised to 1. A file with no extension makes Substring(1) throw,
        /// and the exception leaves through ShowFileLoader.
        /// </summary>
        private void CreateFileListToLoad(string[] FileNames)
        {
            foreach (string FileName in FileNames)
            {
                System.IO.FileInfo file = new System.IO.FileInfo(FileName);

                if (System.IO.Directory.Exists(FileName))
                {
                    this.CreateFileListToLoad(Directory.GetFileSystemEntries(FileName));
                }
                else if (file.Exists)
                {
                    CTransFileInfo FileInfoItem = new CTransFileInfo();
                    FileInfoItem.FileName = file.Name;
                    FileInfoItem.FilePath = file.FullName;
                    decimal size = (decimal)(file.Length / 1024);
                    if (size == 0)
                    {
                        FileInfoItem.FileSize = 1;
                    }
                    else
                    {
                        FileInfoItem.FileSize = Convert.ToInt64(decimal.Ceiling(size));
                    }

                    FileInfoItem.FileExt = file.Extension.Substring(1);
                    TransFileList.Add(FileInfoItem);

                }


            }
        }
        /// <summary>
        /// Load Files to Translator
        /// </summary>
        /// <param name="FileNames"></param>
        private void ShowFileLoader(string[] FileNames)
        {
            // Collects the files and, if there are any, shows the loader dialog modally with the
            // list, the Word flag and a reference to this form. The status timer is paused while
            // the dialog is open and resumed after the grid is rebound.
            TransFileList.Clear();
            CreateFileListToLoad(FileNames);
            if (TransFileList.Count == 0)
            {
                return;
            }
            this.objStatus = new frmFileLoaderStatus();
            objStatus.FilesCount = TransFileList.Count;
            objStatus.TCCFileNames = TransFileList;
            objStatus.ParentObject = this;
            objStatus.WordAppAvailable = this.m_WordAppAvailable;
            this.tmrStatus.Enabled = false;
            objStatus.ShowDialog();
            lblSplash.Visible = false;
            lblSplash.Location = new Point(0, 0);
            BindSource.ResetBindings(false);
            this.tmrStatus.Enabled = true;
        }

        /// <summary>
        /// Selecting all rows enables the options and clearing the selection disables them; with no
        /// rows the box changes nothing.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.dgvTCCMain.Rows.Count == 0)
            {
                return;
            }
            if (chkSelectAll.Checked)
            {
                dgvTCCMain.SelectAll();
            }
            else
            {
                dgvTCCMain.ClearSelection();
            }
            EnableDisableTOptions(chkSelectAll.Checked);
        }
        /// <summary>
        /// Only file drops are accepted; the copy effect tells the shell that the files will not be
        /// moved.
        /// </summary>
        private void dgvTCCMain_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Dropped folders are expanded by CreateFileListToLoad like any picked file.
        /// </summary>
        private void dgvTCCMain_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] Files = (string[])e.Data.GetData(DataFormats.FileDrop);
                ShowFileLoader(Files);
            }
        }

        /// <summary>
        /// Dispatches on the link's Tag, set in InitializeComponent from "0" to "5". After the
        /// preferences dialog, the service status and word-limit warnings are reapplied, since
        /// those settings may have changed. Tags "2" to "5" name programs for
        /// CTCCUtils.StartApplication.
        /// </summary>
        private void TransLink_Click(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel llbl = (LinkLabel)sender;
                switch (llbl.Tag.ToString())
                {
                    case "0" :
                        frmTCCMD objMD = new frmTCCMD();
                        objMD.ShowDialog();
                        break;
                    case "1" :
                        frmTranslationProperties objPref = new frmTranslationProperties();
                        objPref.ShowDialog();
                        SetServiceStatus(TCCUser.TransClientUser.UseTranslationServiceForTCC);
                        AssignDocStatusForFileSize();
                        break;
                    case "2" :
                        CTCCUtils.StartApplication("Talnolia.TransClient.TCCCB",null);
                        break;
                    case "3":
                        CTCCUtils.StartApplication("Talnolia.TransClient.TSE",null);
                        break;
                    case "4":
                        CTCCUtils.StartApplication("ACT_HOME",null);
                        break;
                    case "5":
                        CTCCUtils.StartApplication("IEXPLORE",null);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The stored preference is the inverse of the checkbox.
        /// </summary>
        private void chkWizardMode_CheckedChanged(object sender, EventArgs e)
        {
            TCCUser.SetTCCWizardPref(!chkWizardMode.Checked);
        }

        private void bkQueueSync_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void bkQueueSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Restores the window from the tray, unminimised, and swaps which tray menu item is
        /// enabled.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            this.ShowInTaskbar = true;
            this.WindowState = FormWindowState.Normal;
            this.Show();
            this.Activate();
            closeToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// The flag has to be set before Application.Exit so that OnClosing does not cancel the
        /// close.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            systemShutdown = true;
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Hides to the tray the same way a cancelled close does.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            this.ShowInTaskbar = false;
            closeToolStripMenuItem.Enabled = false;
            openToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Runs every 3000 ms once Load enables it; errors go to the event log rather than a
        /// message box.
        /// </summary>
        private void tmrAddInJobs_Tick(object sender, EventArgs e)
        {
            try
            {
                this.ProcessAddInJobs();
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);

            }
        }

        /// <summary>
        /// Turns each request file in RequestDirectory into a Loaded row with a random FileIndex
        /// and a fixed WordCount of 100. Each request file is deleted once its row exists, so the
        /// next tick does not pick it up again. The new rows alone are then handed to the upload
        /// worker. Application.DoEvents keeps the window responsive while it waits for a running
        /// upload to finish.
        /// </summary>
        private void ProcessAddInJobs()
        {

            if (Directory.Exists(TCCUser.RequestDirectory))
            {
                CTransRequestAttributes objTRA;
                CTranslationOptions objCTO;

                ArrayList arrRequests = new ArrayList();
                CTransRequestSubmit objTRS = new CTransRequestSubmit();
                objTRS.GetXmlFiles(TCCUser.RequestDirectory);
                if (objTRS.XmlFiles.Count > 0)
                {
                    lblSplash.Visible = false;
                    lblSplash.Location = new Point(0, 0);
                }
                foreach (Object o in objTRS.XmlFiles)
                {
                    objTRA = (CTransRequestAttributes)o;
                    
                    objCTO=new CTranslationOptions();
                    objCTO.FileName = objTRA.SourceFilePath;
                    objCTO.FileIndex = m_objRandom.Next();
                    // The type code comes from the upper-cased extension without its dot:
                    // "C:\a\report.docx" gives "DOCX".
                    objCTO.FileExt = CTCCUtils.GetDocType(Path.GetExtension(objTRA.SourceFilePath).ToUpper().Substring(1));
                    objCTO.SL = objTRA.SourceLanguage;
                    objCTO.TL = objTRA.TargetLanguage;
                    objCTO.ReqType = objTRA.SubmitType;
                    objCTO.Formality = objTRA.Formality == true ? "1" : "2";
                    objCTO.AAT = objTRA.MultiModeTranslation == true ? true : false;
                    // Word and dictionary requests carry their profile as a dictionary list
                    // (DPDicts); other types keep it as a profile name.
                    if (objCTO.ReqType == ERequestType.WORD_DOCUMENT || objCTO.ReqType == ERequestType.DICTIONARY_DOWNLOAD)
                        objCTO.DPDicts = objTRA.DictionaryProfile;
                    else
                        objCTO.DPName = objTRA.DictionaryProfile;
                    objCTO.Status = CTCCUtils.FileStatus.Loaded;
                    objCTO.WordCount = 100;
                    m_BindFileList.Add(objCTO);
                    arrRequests.Add(objCTO);
                    File.Delete(TCCUser.RequestDirectory + @"\" + objTRA.GuidString);
                }

                if (arrRequests.Count > 0)
                {
                    while (bkJobWorker.IsBusy)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    if (!bkJobWorker.IsBusy)
                        bkJobWorker.RunWorkerAsync(arrRequests);
                }
            }
        }

        private void fswAddInRequests_Created(object sender, FileSystemEventArgs e)
        {
             this.ProcessAddInJobs();
        }

        /// <summary>
        /// Opens the help topic for this window.
        /// </summary>
        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCUtils.ShowHelp(this, "Talnolia_Control_Centre.htm");
        }

        /// <summary>
        /// Double-clicking the tray icon restores the window like the Open menu item, without
        /// resetting its WindowState.
        /// </summary>
        private void nicTCC_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Visible = true;
            this.ShowInTaskbar = true;
            this.Show();
            this.Activate();
            closeToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = false;

        }

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls. It sets VirtualMode on the grid, which makes
        /// CellValueNeeded supply colStatus, and gives the link labels the Tag values
        /// TransLink_Click switches on. The status timer starts enabled at 5000 ms, and the add-in
        /// timer is set to 3000 ms but left off until Load enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTCCMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imglLogo = new System.Windows.Forms.ImageList(this.components);
            this.lblDHLogo = new System.Windows.Forms.Label();
            this.imglH2424 = new System.Windows.Forms.ImageList(this.components);
            this.lblDOHImage = new System.Windows.Forms.Label();
            this.lblSHelp = new System.Windows.Forms.Label();
            this.llblImgMD = new System.Windows.Forms.LinkLabel();
            this.imgLTCC4848 = new System.Windows.Forms.ImageList(this.components);
            this.llblMD = new System.Windows.Forms.LinkLabel();
            this.llblImgPref = new System.Windows.Forms.LinkLabel();
            this.llblImgCB = new System.Windows.Forms.LinkLabel();
            this.llblImgMail = new System.Windows.Forms.LinkLabel();
            this.llblImgHome = new System.Windows.Forms.LinkLabel();
            this.llblImgWeb = new System.Windows.Forms.LinkLabel();
            this.llblPref = new System.Windows.Forms.LinkLabel();
            this.llblCB = new System.Windows.Forms.LinkLabel();
            this.llblMail = new System.Windows.Forms.LinkLabel();
            this.llblHome = new System.Windows.Forms.LinkLabel();
            this.llblWeb = new System.Windows.Forms.LinkLabel();
            this.dgvTCCMain = new System.Windows.Forms.DataGridView();
            this.colDoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLang = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.colStatusVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imgLStatus = new System.Windows.Forms.ImageList(this.components);
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnTranslate = new System.Windows.Forms.Button();
            this.imglTCCButtons = new System.Windows.Forms.ImageList(this.components);
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.grbOptions = new System.Windows.Forms.GroupBox();
            this.cmbDP = new System.Windows.Forms.ComboBox();
            this.lblDP = new System.Windows.Forms.Label();
            this.cmbFormality = new System.Windows.Forms.ComboBox();
            this.lblFormality = new System.Windows.Forms.Label();
            this.lblTLImage = new System.Windows.Forms.Label();
            this.imgLFlags = new System.Windows.Forms.ImageList(this.components);
            this.cmbTL = new System.Windows.Forms.ComboBox();
            this.lblTL = new System.Windows.Forms.Label();
            this.lblSLImage = new System.Windows.Forms.Label();
            this.cmbSL = new System.Windows.Forms.ComboBox();
            this.lblSL = new System.Windows.Forms.Label();
            this.OFDTcc = new System.Windows.Forms.OpenFileDialog();
            this.bkJobWorker = new System.ComponentModel.BackgroundWorker();
            this.bkJobDownloader = new System.ComponentModel.BackgroundWorker();
            this.tmrStatus = new System.Windows.Forms.Timer(this.components);
            this.bkJobStatus = new System.ComponentModel.BackgroundWorker();
            this.bkWordApp = new System.ComponentModel.BackgroundWorker();
            this.lblCUser = new System.Windows.Forms.Label();
            this.lblUserVal = new System.Windows.Forms.Label();
            this.btnService = new System.Windows.Forms.Button();
            this.lblIService = new System.Windows.Forms.Label();
            this.chkWizardMode = new System.Windows.Forms.CheckBox();
            this.bkQueueSync = new System.ComponentModel.BackgroundWorker();
            this.nicTCC = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsTCC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrAddInJobs = new System.Windows.Forms.Timer(this.components);
            this.ttpTCC = new System.Windows.Forms.ToolTip(this.components);
            this.lblSplash = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTCCMain)).BeginInit();
            this.grbOptions.SuspendLayout();
            this.cmsTCC.SuspendLayout();
            this.SuspendLayout();
            // 
            // imglLogo
            // 
            this.imglLogo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglLogo.ImageStream")));
            this.imglLogo.TransparentColor = System.Drawing.Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            // 
            // lblDHLogo
            // 
            resources.ApplyResources(this.lblDHLogo, "lblDHLogo");
            this.lblDHLogo.ImageList = this.imglLogo;
            this.lblDHLogo.Name = "lblDHLogo";
            // 
            // imglH2424
            // 
            this.imglH2424.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglH2424.ImageStream")));
            this.imglH2424.TransparentColor = System.Drawing.Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            this.imglH2424.Images.SetKeyName(1, "check2.png");
            this.imglH2424.Images.SetKeyName(2, "ON.png");
            this.imglH2424.Images.SetKeyName(3, "OFF.png");
            // 
            // lblDOHImage
            // 
            resources.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new System.EventHandler(this.lblDOHImage_Click);
            // 
            // lblSHelp
            // 
            resources.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            // 
            // llblImgMD
            // 
            resources.ApplyResources(this.llblImgMD, "llblImgMD");
            this.llblImgMD.ImageList = this.imgLTCC4848;
            this.llblImgMD.Name = "llblImgMD";
            // 
            // imgLTCC4848
            // 
            this.imgLTCC4848.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLTCC4848.ImageStream")));
            this.imgLTCC4848.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLTCC4848.Images.SetKeyName(0, "manage_dict.png");
            this.imgLTCC4848.Images.SetKeyName(1, "preferences.png");
            this.imgLTCC4848.Images.SetKeyName(2, "clipboard.png");
            this.imgLTCC4848.Images.SetKeyName(3, "mail.png");
            this.imgLTCC4848.Images.SetKeyName(4, "home.png");
            this.imgLTCC4848.Images.SetKeyName(5, "window_earth.png");
            // 
            // llblMD
            // 
            resources.ApplyResources(this.llblMD, "llblMD");
            this.llblMD.Name = "llblMD";
            this.llblMD.TabStop = true;
            this.llblMD.Tag = "0";
            this.llblMD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // llblImgPref
            // 
            resources.ApplyResources(this.llblImgPref, "llblImgPref");
            this.llblImgPref.ImageList = this.imgLTCC4848;
            this.llblImgPref.Name = "llblImgPref";
            // 
            // llblImgCB
            // 
            resources.ApplyResources(this.llblImgCB, "llblImgCB");
            this.llblImgCB.ImageList = this.imgLTCC4848;
            this.llblImgCB.Name = "llblImgCB";
            // 
            // llblImgMail
            // 
            resources.ApplyResources(this.llblImgMail, "llblImgMail");
            this.llblImgMail.ImageList = this.imgLTCC4848;
            this.llblImgMail.Name = "llblImgMail";
            // 
            // llblImgHome
            // 
            resources.ApplyResources(this.llblImgHome, "llblImgHome");
            this.llblImgHome.ImageList = this.imgLTCC4848;
            this.llblImgHome.Name = "llblImgHome";
            // 
            // llblImgWeb
            // 
            resources.ApplyResources(this.llblImgWeb, "llblImgWeb");
            this.llblImgWeb.ImageList = this.imgLTCC4848;
            this.llblImgWeb.Name = "llblImgWeb";
            // 
            // llblPref
            // 
            resources.ApplyResources(this.llblPref, "llblPref");
            this.llblPref.Name = "llblPref";
            this.llblPref.TabStop = true;
            this.llblPref.Tag = "1";
            this.ttpTCC.SetToolTip(this.llblPref, resources.GetString("llblPref.ToolTip"));
            this.llblPref.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // llblCB
            // 
            resources.ApplyResources(this.llblCB, "llblCB");
            this.llblCB.Name = "llblCB";
            this.llblCB.TabStop = true;
            this.llblCB.Tag = "2";
            this.llblCB.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // llblMail
            // 
            resources.ApplyResources(this.llblMail, "llblMail");
            this.llblMail.Name = "llblMail";
            this.llblMail.TabStop = true;
            this.llblMail.Tag = "3";
            this.llblMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // llblHome
            // 
            resources.ApplyResources(this.llblHome, "llblHome");
            this.llblHome.Name = "llblHome";
            this.llblHome.TabStop = true;
            this.llblHome.Tag = "4";
            this.llblHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // llblWeb
            // 
            resources.ApplyResources(this.llblWeb, "llblWeb");
            this.llblWeb.Name = "llblWeb";
            this.llblWeb.TabStop = true;
            this.llblWeb.Tag = "5";
            this.llblWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TransLink_Click);
            // 
            // dgvTCCMain
            // 
            this.dgvTCCMain.AllowDrop = true;
            this.dgvTCCMain.AllowUserToAddRows = false;
            this.dgvTCCMain.AllowUserToDeleteRows = false;
            this.dgvTCCMain.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTCCMain.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvTCCMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTCCMain.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTCCMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTCCMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTCCMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDoc,
            this.colFileIndex,
            this.colLang,
            this.colSize,
            this.colStatus,
            this.colStatusVal});
            resources.ApplyResources(this.dgvTCCMain, "dgvTCCMain");
            this.dgvTCCMain.Name = "dgvTCCMain";
            this.dgvTCCMain.RowHeadersVisible = false;
            this.dgvTCCMain.RowTemplate.Height = 25;
            this.dgvTCCMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTCCMain.VirtualMode = true;
            this.dgvTCCMain.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgvTCCMain_CellValueNeeded);
            this.dgvTCCMain.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvTCCMain_CellParsing);
            this.dgvTCCMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvTCCMain_DragEnter);
            this.dgvTCCMain.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvTCCMain_EditingControlShowing);
            this.dgvTCCMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvTCCMain_DragDrop);
            // 
            // colDoc
            // 
            this.colDoc.FillWeight = 50F;
            resources.ApplyResources(this.colDoc, "colDoc");
            this.colDoc.Name = "colDoc";
            this.colDoc.ReadOnly = true;
            // 
            // colFileIndex
            // 
            resources.ApplyResources(this.colFileIndex, "colFileIndex");
            this.colFileIndex.Name = "colFileIndex";
            this.colFileIndex.ReadOnly = true;
            // 
            // colLang
            // 
            this.colLang.FillWeight = 24F;
            resources.ApplyResources(this.colLang, "colLang");
            this.colLang.MaxDropDownItems = 50;
            this.colLang.Name = "colLang";
            // 
            // colSize
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSize.DefaultCellStyle = dataGridViewCellStyle2;
            this.colSize.FillWeight = 11F;
            resources.ApplyResources(this.colSize, "colSize");
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            // 
            // colStatus
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "System.Drawing.Bitmap";
            this.colStatus.DefaultCellStyle = dataGridViewCellStyle3;
            this.colStatus.FillWeight = 15F;
            resources.ApplyResources(this.colStatus, "colStatus");
            this.colStatus.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            // 
            // colStatusVal
            // 
            resources.ApplyResources(this.colStatusVal, "colStatusVal");
            this.colStatusVal.Name = "colStatusVal";
            this.colStatusVal.ReadOnly = true;
            // 
            // imgLStatus
            // 
            this.imgLStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLStatus.ImageStream")));
            this.imgLStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLStatus.Images.SetKeyName(0, "Loaded.png");
            this.imgLStatus.Images.SetKeyName(1, "Being_Uploaded.png");
            this.imgLStatus.Images.SetKeyName(2, "Queuing.png");
            this.imgLStatus.Images.SetKeyName(3, "Being_Translated.png");
            this.imgLStatus.Images.SetKeyName(4, "Being_Downloaded.png");
            this.imgLStatus.Images.SetKeyName(5, "Completed.png");
            this.imgLStatus.Images.SetKeyName(6, "Error.png");
            this.imgLStatus.Images.SetKeyName(7, "exclamation.png");
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // btnTranslate
            // 
            resources.ApplyResources(this.btnTranslate, "btnTranslate");
            this.btnTranslate.ImageList = this.imglTCCButtons;
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.UseVisualStyleBackColor = true;
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // imglTCCButtons
            // 
            this.imglTCCButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglTCCButtons.ImageStream")));
            this.imglTCCButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imglTCCButtons.Images.SetKeyName(0, "Translate.png");
            this.imglTCCButtons.Images.SetKeyName(1, "Remove.png");
            this.imglTCCButtons.Images.SetKeyName(2, "SelectFile.png");
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.ImageList = this.imglTCCButtons;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.ImageList = this.imglTCCButtons;
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // grbOptions
            // 
            this.grbOptions.Controls.Add(this.cmbDP);
            this.grbOptions.Controls.Add(this.lblDP);
            this.grbOptions.Controls.Add(this.cmbFormality);
            this.grbOptions.Controls.Add(this.lblFormality);
            this.grbOptions.Controls.Add(this.lblTLImage);
            this.grbOptions.Controls.Add(this.cmbTL);
            this.grbOptions.Controls.Add(this.lblTL);
            this.grbOptions.Controls.Add(this.lblSLImage);
            this.grbOptions.Controls.Add(this.cmbSL);
            this.grbOptions.Controls.Add(this.lblSL);
            resources.ApplyResources(this.grbOptions, "grbOptions");
            this.grbOptions.Name = "grbOptions";
            this.grbOptions.TabStop = false;
            // 
            // cmbDP
            // 
            this.cmbDP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDP.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDP, "cmbDP");
            this.cmbDP.Name = "cmbDP";
            this.cmbDP.SelectedIndexChanged += new System.EventHandler(this.cmbDP_SelectedIndexChanged);
            // 
            // lblDP
            // 
            resources.ApplyResources(this.lblDP, "lblDP");
            this.lblDP.Name = "lblDP";
            // 
            // cmbFormality
            // 
            this.cmbFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormality.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFormality, "cmbFormality");
            this.cmbFormality.Name = "cmbFormality";
            this.cmbFormality.SelectedIndexChanged += new System.EventHandler(this.cmbFormality_SelectedIndexChanged);
            // 
            // lblFormality
            // 
            resources.ApplyResources(this.lblFormality, "lblFormality");
            this.lblFormality.Name = "lblFormality";
            // 
            // lblTLImage
            // 
            resources.ApplyResources(this.lblTLImage, "lblTLImage");
            this.lblTLImage.ImageList = this.imgLFlags;
            this.lblTLImage.Name = "lblTLImage";
            // 
            // imgLFlags
            // 
            this.imgLFlags.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLFlags.ImageStream")));
            this.imgLFlags.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLFlags.Images.SetKeyName(0, "0x0809.png");
            this.imgLFlags.Images.SetKeyName(1, "0x0410.png");
            this.imgLFlags.Images.SetKeyName(2, "0x0C0A.png");
            this.imgLFlags.Images.SetKeyName(3, "0x040C.png");
            this.imgLFlags.Images.SetKeyName(4, "0x0407.png");
            this.imgLFlags.Images.SetKeyName(5, "0x0816.png");
            this.imgLFlags.Images.SetKeyName(6, "0x0413.png");
            this.imgLFlags.Images.SetKeyName(7, "0x041D.png");
            this.imgLFlags.Images.SetKeyName(8, "0x0408.png");
            this.imgLFlags.Images.SetKeyName(9, "0x0419.png");
            this.imgLFlags.Images.SetKeyName(10, "0x0001.png");
            this.imgLFlags.Images.SetKeyName(11, "0x0412.png");
            this.imgLFlags.Images.SetKeyName(12, "0x0411.png");
            this.imgLFlags.Images.SetKeyName(13, "0x0004.png");
            this.imgLFlags.Images.SetKeyName(14, "0x7C04.png");
            // 
            // cmbTL
            // 
            this.cmbTL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTL.FormattingEnabled = true;
            resources.ApplyResources(this.cmbTL, "cmbTL");
            this.cmbTL.Name = "cmbTL";
            this.cmbTL.SelectedIndexChanged += new System.EventHandler(this.cmbTL_SelectedIndexChanged);
            // 
            // lblTL
            // 
            resources.ApplyResources(this.lblTL, "lblTL");
            this.lblTL.Name = "lblTL";
            // 
            // lblSLImage
            // 
            resources.ApplyResources(this.lblSLImage, "lblSLImage");
            this.lblSLImage.ImageList = this.imgLFlags;
            this.lblSLImage.Name = "lblSLImage";
            // 
            // cmbSL
            // 
            this.cmbSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSL.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSL, "cmbSL");
            this.cmbSL.Name = "cmbSL";
            this.cmbSL.SelectedIndexChanged += new System.EventHandler(this.cmbSL_SelectedIndexChanged);
            // 
            // lblSL
            // 
            resources.ApplyResources(this.lblSL, "lblSL");
            this.lblSL.Name = "lblSL";
            // 
            // OFDTcc
            // 
            resources.ApplyResources(this.OFDTcc, "OFDTcc");
            this.OFDTcc.FilterIndex = 7;
            this.OFDTcc.Multiselect = true;
            this.OFDTcc.RestoreDirectory = true;
            // 
            // bkJobWorker
            // 
            this.bkJobWorker.WorkerReportsProgress = true;
            // 
            // bkJobDownloader
            // 
            this.bkJobDownloader.WorkerReportsProgress = true;
            // 
            // tmrStatus
            // 
            this.tmrStatus.Enabled = true;
            this.tmrStatus.Interval = 5000;
            this.tmrStatus.Tick += new System.EventHandler(this.tmrStatus_Tick);
            // 
            // bkJobStatus
            // 
            this.bkJobStatus.WorkerReportsProgress = true;
            // 
            // lblCUser
            // 
            resources.ApplyResources(this.lblCUser, "lblCUser");
            this.lblCUser.Name = "lblCUser";
            // 
            // lblUserVal
            // 
            resources.ApplyResources(this.lblUserVal, "lblUserVal");
            this.lblUserVal.Name = "lblUserVal";
            // 
            // btnService
            // 
            this.btnService.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnService, "btnService");
            this.btnService.Name = "btnService";
            this.btnService.UseVisualStyleBackColor = true;
            // 
            // lblIService
            // 
            this.lblIService.ImageList = this.imglH2424;
            resources.ApplyResources(this.lblIService, "lblIService");
            this.lblIService.Name = "lblIService";
            // 
            // chkWizardMode
            // 
            resources.ApplyResources(this.chkWizardMode, "chkWizardMode");
            this.chkWizardMode.Name = "chkWizardMode";
            this.chkWizardMode.UseVisualStyleBackColor = true;
            this.chkWizardMode.CheckedChanged += new System.EventHandler(this.chkWizardMode_CheckedChanged);
            // 
            // bkQueueSync
            // 
            this.bkQueueSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkQueueSync_DoWork);
            this.bkQueueSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkQueueSync_RunWorkerCompleted);
            // 
            // nicTCC
            // 
            this.nicTCC.ContextMenuStrip = this.cmsTCC;
            resources.ApplyResources(this.nicTCC, "nicTCC");
            this.nicTCC.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.nicTCC_MouseDoubleClick);
            // 
            // cmsTCC
            // 
            this.cmsTCC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.cmsTCC.Name = "cmsTCC";
            this.cmsTCC.ShowImageMargin = false;
            resources.ApplyResources(this.cmsTCC, "cmsTCC");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tmrAddInJobs
            // 
            this.tmrAddInJobs.Interval = 3000;
            this.tmrAddInJobs.Tick += new System.EventHandler(this.tmrAddInJobs_Tick);
            // 
            // ttpTCC
            // 
            this.ttpTCC.IsBalloon = true;
            // 
            // lblSplash
            // 
            this.lblSplash.BackColor = System.Drawing.Color.White;
            this.lblSplash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.lblSplash, "lblSplash");
            this.lblSplash.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lblSplash.Name = "lblSplash";
            // 
            // frmTCCMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lblSplash);
            this.Controls.Add(this.chkWizardMode);
            this.Controls.Add(this.btnService);
            this.Controls.Add(this.lblIService);
            this.Controls.Add(this.lblUserVal);
            this.Controls.Add(this.lblCUser);
            this.Controls.Add(this.grbOptions);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnTranslate);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.dgvTCCMain);
            this.Controls.Add(this.llblWeb);
            this.Controls.Add(this.llblHome);
            this.Controls.Add(this.llblMail);
            this.Controls.Add(this.llblCB);
            this.Controls.Add(this.llblPref);
            this.Controls.Add(this.llblImgWeb);
            this.Controls.Add(this.llblImgHome);
            this.Controls.Add(this.llblImgMail);
            this.Controls.Add(this.llblImgCB);
            this.Controls.Add(this.llblImgPref);
            this.Controls.Add(this.llblMD);
            this.Controls.Add(this.llblImgMD);
            this.Controls.Add(this.lblDOHImage);
            this.Controls.Add(this.lblSHelp);
            this.Controls.Add(this.lblDHLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmTCCMain";
            this.Load += new System.EventHandler(this.frmTCCMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTCCMain)).EndInit();
            this.grbOptions.ResumeLayout(false);
            this.grbOptions.PerformLayout();
            this.cmsTCC.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
