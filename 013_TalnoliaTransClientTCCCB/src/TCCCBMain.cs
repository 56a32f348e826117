/*
 * Runs one text translation at a time: the source editor's HTML is saved to a file, packed,
 * uploaded, polled for status, downloaded, decrypted and shown in the translation editor.
 * btnTranslate_Click writes the source file and starts bkUploader, whose completion stores the
 * server queue id in objJob. From then on, tmrTCB_Tick (every 2000 ms, per the form setup) runs
 * bkStatusFinder while the job is Queuing or Being_Translated, and bkdownloader once it reaches
 * TranslationCompleted. Each worker's DoWork only builds a CJobStatus as its result. The
 * RunWorkerCompleted handlers, on the UI thread, copy that status into objJob, update the status
 * label, and call EnableTranslate. A job ends when objJob is set back to null or reaches Error or
 * Completed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using mshtml;
using System.Net;
using System.IO;
using System.Xml;
using Talnolia.TransClient.Common;
using Talnolia.Common;
using Talnolia.TransClient.TCCCommon;
using System.Collections;
using Talnolia.TransClient.TDM;
namespace Talnolia.TransClient.TCCCB
{
    public partial class TCCCBMain : Form
    {
        #region Properties
        /// <summary>
        /// The single job in progress, or null when there is none. The completion handlers move its
        /// Status along, and tmrTCB_Tick reads that Status to decide which worker to start next.
        /// </summary>
        private CTransJob objJob = null;
        #endregion

        # region _Constructor
        /// <summary>
        /// InitializeComponent must run first because the rest of the form's code uses the controls
        /// it creates.
        /// </summary>
        public TCCCBMain()
        {
            InitializeComponent();
            if (TCCConfig.IsSecure)
            {
                CTransCertificate cer = new CTransCertificate();
                // ServicePointManager is static, so this callback checks server certificates for
                // every HTTPS request the process makes, not only for this form's requests.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(cer.RemoteCertificateValidationCallback);
            }
        }
        #endregion

        #region Data methods
        /// <summary>
        /// Fills cmbSL with a blank entry followed by the source languages for the user's
        /// localisation language. Any exception is shown in a message box and leaves the combo as
        /// it was.
        /// </summary>
        private void LoadSourceLanguages()
        {
            try
            {

                CTransLanguagePair objTransLanguagePair = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
                CTransCollection slc = objTransLanguagePair.GetSourceLanguages();
                ArrayList alSL = new ArrayList();
                // The placeholder's key "0" is what ValidateForm and cmbSL_SelectedIndexChanged
                // treat as no source language chosen.
                alSL.Add(new CTransNameValuePair("0",""));
                for (int i = 0; i < slc.Count; i++)
                {
                    alSL.Add(slc[i]);
                }
                lblSLImage.ImageKey = "";
                // DataSource is cleared before Items.Clear because a WinForms ComboBox throws if
                // its Items are changed while a DataSource is bound.
                cmbSL.DataSource = null;
                cmbSL.Items.Clear();
                cmbSL.DisplayMember = "Value";
                cmbSL.ValueMember = "Key";
                cmbSL.DataSource = alSL;
                // Selecting the placeholder fires cmbSL_SelectedIndexChanged, which clears the
                // target list and both flag images.
                cmbSL.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebinds cmbTL to the target languages available for SLId. There is no blank placeholder
        /// here, so the first target is selected at once and its flag is shown through
        /// cmbTL_SelectedIndexChanged.
        /// </summary>
        private void LoadTargetLanguages(string SLId)
        {
            try
            {
                lblTLImage.ImageKey = "";
                
                CTransLanguagePair objTransLanguagePair = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
                CTransCollection tlc = objTransLanguagePair.GetTargetLanguages(SLId);
                // When the source has no targets, the method returns after clearing the flag, and
                // cmbTL keeps whatever items it had before.
                if (tlc.Count == 0)
                {
                    return;
                }
                ArrayList alTL = new ArrayList();
                for (int i = 0; i < tlc.Count; i++)
                {
                    alTL.Add(tlc[i]);
                }
                cmbTL.DataSource = null;
                cmbTL.Items.Clear();
                cmbTL.DisplayMember = "Value";
                cmbTL.ValueMember = "Key";
                cmbTL.DataSource = alTL;
                cmbTL.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Value "1" means formal and "2" means informal. SaveJobXML sends only the test Formality
        /// == "1" to the packer, and "0" is the blank entry that ValidateForm rejects.
        /// </summary>
        private void LoadFormalities()
        {
            try
            {
                ArrayList alEntires = new ArrayList();
                alEntires.Add(new CTransComboItem("", "0"));
                alEntires.Add(new CTransComboItem("Formal", "1"));
                alEntires.Add(new CTransComboItem("Informal", "2"));
                cmbFormality.DataSource = null;
                cmbFormality.Items.Clear();
                cmbFormality.DisplayMember = "DisplayData";
                cmbFormality.ValueMember = "ValueData";
                cmbFormality.DataSource = alEntires;
                cmbFormality.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Binds cmbDP to the user's dictionary profiles after a blank "0" entry. Each profile
        /// shows its name and carries its GUID as the value, and that GUID later goes into
        /// CTransJob.DP.
        /// </summary>
        private void LoadProfiles()
        {
            try
            {
                CDictionaryProfile objDP = new CDictionaryProfile();
                DataSet ds = objDP.GetProfiles(TCCUser.TransClientUser.EmailAddress);
                ArrayList alEntires = new ArrayList();
                alEntires.Add(new CTransComboItem("", "0"));
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // The columns P_Name and P_GUID must exist in the first table of the returned
                    // DataSet; GetProfileGuid relies on the same two columns.
                    alEntires.Add(new CTransComboItem(ds.Tables[0].Rows[i]["P_Name"].ToString(), ds.Tables[0].Rows[i]["P_GUID"].ToString()));
                }
                cmbDP.DataSource = null;
                cmbDP.Items.Clear();
                cmbDP.DisplayMember = "DisplayData";
                cmbDP.ValueMember = "ValueData";
                cmbDP.DataSource = alEntires;
                cmbDP.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }        
        /// <summary>
        /// Maps a language key string to the three-letter code used in output file names. For
        /// example, "0x040C" returns "FRA", and any key not listed returns "UNK".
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

        /// <summary>
        /// Decrypts a downloaded package and writes the result as a named file. It returns true
        /// with DecryptFilePath set, and then deletes the package. If FilePath does not exist,
        /// nothing is written and it still returns true with an empty path. Any exception makes it
        /// return false.
        /// </summary>
        private bool DecryptDownloadFile(string FilePath, string strQueueId, out string DecryptFilePath)
        {
            bool blnResult = true;
            DecryptFilePath = "";
            try
            {
                if (File.Exists(FilePath))
                {
                    string StrDestFile = "";
                    CTransXMLPacker objXMLPacker = new CTransXMLPacker();
                    // The decrypted bytes and the packed metadata (languages, original file name,
                    // directory) come from two separate reads of the same file.
                    byte[] bytTranFile = objXMLPacker.DecryptInsertedFile(FilePath);
                    objXMLPacker.GetAttributeValue(FilePath);

                    // get source language
                    string strSL = Get3LACode(objXMLPacker.SourceLanguage.ToString());
                    string strTL = Get3LACode(objXMLPacker.TargetLanguage.ToString());
                    string strPackedFileName = Path.GetFileName(objXMLPacker.FileName);
                    string strRootFileName = strPackedFileName.Substring(0,strPackedFileName.LastIndexOf(".", strPackedFileName.Length));
                    string strExtension = strPackedFileName.Substring(strPackedFileName.LastIndexOf(".", strPackedFileName.Length) + 1);

                    // The output goes next to the source file only when the packed directory is
                    // the folder btnTranslate_Click writes into. Otherwise it goes to the download
                    // directory. For example, a packed name "a1.htm" from ENG to FRA becomes "a1
                    // ENG-FRA.htm".
                    if (!IsSourceFileDirectory(objXMLPacker.Directory))
                    {
                        StrDestFile = TCCUser.DownloadDirectory + "\\" + strRootFileName + " " + strSL.ToString() + "-" + strTL.ToString() + "." + strExtension;//this variable stores destination file
                    }
                    else
                    {
                        StrDestFile = objXMLPacker.Directory + "\\" + strRootFileName + " " + strSL.ToString() + "-" + strTL.ToString() + "." + strExtension;//this variable stores destination file
                    }

                    // If that name is already taken, the queue id is added to keep it distinct.
                    // For example, queue 57 gives "a1 ENG-FRA-57.htm".
                    if (File.Exists(StrDestFile))
                    {
                        if (!IsSourceFileDirectory(objXMLPacker.Directory))
                        {
                            StrDestFile = TCCUser.DownloadDirectory + "\\" + strRootFileName + " " + strSL.ToString() + "-" + strTL.ToString() + "-" + strQueueId + "." + strExtension;//this variable stores destination file
                        }
                        else
                        {
                            StrDestFile = objXMLPacker.Directory + "\\" + strRootFileName + " " + strSL.ToString() + "-" + strTL.ToString() + "-" + strQueueId + "." + strExtension;//this variable stores destination file
                        }
                    }
                    FileStream fsSaved = new FileStream(StrDestFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    BinaryWriter bwSaved = new BinaryWriter(fsSaved);
                    try
                    {
                        bwSaved.Write(bytTranFile);
                    }
                    catch { }
                    bwSaved.Close();
                    fsSaved.Close();
                    DecryptFilePath = StrDestFile;

                    // The encrypted package is removed only after the decrypted copy has been
                    // written and closed.
                    if (File.Exists(FilePath))
                    {
                        File.Delete(FilePath);
                    }
                }
            }
            catch
            {
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Returns true only when strDirectory exists and is the same folder as the parent of
        /// Application.CommonAppDataPath, which is where btnTranslate_Click saves source files.
        /// Null, empty or missing directories return false.
        /// </summary>
        private bool IsSourceFileDirectory(string strDirectory)
        {
            if (string.IsNullOrEmpty(strDirectory) || !Directory.Exists(strDirectory))
            {
                return false;
            }
            string strSourceDirectory = Path.GetDirectoryName(Application.CommonAppDataPath);
            // Both paths are made full, trailing backslashes are trimmed, and case is ignored. So
            // "C:\Data\App\" and "c:\data\app" count as equal.
            return string.Equals(Path.GetFullPath(strDirectory).TrimEnd('\\'), Path.GetFullPath(strSourceDirectory).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fetches the translated package for one queue id and saves it as "&lt;queue id&gt;.xml"
        /// in the download directory. It reports the packed request type as well. Web errors become
        /// friendly text through GetWebExceptionStatusText, and other exceptions pass on their
        /// message. Either way it returns false.
        /// </summary>
        private bool DownloadJob(string strQueueId, out string TranslationFilePath, out ERequestType ReqType, out string ErrorText)
        {
            bool blnResult = true;
            ErrorText = "";
            TranslationFilePath = "";
            ReqType = ERequestType.Download;
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver keeps XmlDocument from fetching external DTDs or entities that
            // the server response refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                string strURL = TCCConfig.DownloadURL + "?QueueId=" + strQueueId+"&V=2";
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(strURL);
                IWebProxy iWP = httpRequest.Proxy;
                // When a default proxy applies to this URL, it is given the current Windows
                // credentials so that authenticating proxies accept the request.
                if ((iWP != null) && !iWP.IsBypassed(new Uri(strURL)))
                {
                    iWP.Credentials = CredentialCache.DefaultCredentials;
                    httpRequest.Proxy = iWP;
                }
                httpRequest.UseDefaultCredentials = true;
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream responseStream = httpResponse.GetResponseStream();
                Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                // Pipes the stream to a higher level stream reader with the required encoding format. 
                StreamReader readStream = new StreamReader(responseStream, encode);
                xmlDoc.Load(readStream);

                // The document is saved to memory so the packer can read its attributes from a
                // stream. It is then reloaded from the same stream, which is rewound each time,
                // before being saved to disk.
                Stream stream = new MemoryStream();
                xmlDoc.Save(stream);
                CTransXMLPacker objPacker = new CTransXMLPacker();
                stream.Position = 0;
                objPacker.GetAttributeValue(stream);

                string strTransFilePath = "";
                stream.Position = 0;
                xmlDoc.Load(stream);

                if (!Directory.Exists(TCCUser.DownloadDirectory))
                {
                    Directory.CreateDirectory(TCCUser.DownloadDirectory);
                }
                // The download directory is created on demand before the file is saved into it.
                strTransFilePath = TCCUser.DownloadDirectory + "\\" + strQueueId + ".xml";//this variable stores destination file
                xmlDoc.Save(strTransFilePath);

                readStream.Close();
                httpResponse.Close();

                ReqType = objPacker.RequestType;
                TranslationFilePath = strTransFilePath;

            }
            catch (WebException exWeb)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(exWeb.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }
            return blnResult;
        }

        /// <summary>
        /// Turns the server's numeric queue status into a FileStatus. For example, 2 gives
        /// Being_Translated and 6 gives Completed. Codes 4, 5 and any other unlisted value fall
        /// back to Error.
        /// </summary>
        private CTCCUtils.FileStatus ConvertCSQueueStatus(int CSStatus)
        {
            CTCCUtils.FileStatus stsRes = CTCCUtils.FileStatus.Error;

            switch (CSStatus)
            {
                case 0: // Error
                    {
                        stsRes = CTCCUtils.FileStatus.Error;
                    }
                    break;
                case 1: // Queuing
                    {
                        stsRes = CTCCUtils.FileStatus.Queuing;
                    }
                    break;
                case 2: // Being_Translated    
                    {
                        stsRes = CTCCUtils.FileStatus.Being_Translated;
                    }
                    break;
                case 3: // TranslationCompleted
                    {
                        stsRes = CTCCUtils.FileStatus.TranslationCompleted;
                    }
                    break;
                case 6: // Completed            
                    {
                        stsRes = CTCCUtils.FileStatus.Completed;
                    }
                    break;
                case 7: // Being_Downloaded    
                    {
                        stsRes = CTCCUtils.FileStatus.Being_Downloaded;
                    }
                    break;
            }
            return stsRes;
        }

        /// <summary>
        /// Turns a WebExceptionStatus into text for the user. Connect and name-resolution failures
        /// share one message, both proxy failures share another, and every other status gets the
        /// general connection message.
        /// </summary>
        private string GetWebExceptionStatusText(WebExceptionStatus Status)
        {
            string ErrText;
            switch (Status)
            {
                case WebExceptionStatus.ConnectFailure:
                    ErrText = " Please check your connection to the internet";
                    break;
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    ErrText = " Proxy problem";
                    break;
                case WebExceptionStatus.RequestProhibitedByProxy:
                    ErrText = " Proxy problem";
                    break;
                case WebExceptionStatus.Timeout:
                    ErrText = " Timeout";
                    break;
                case WebExceptionStatus.UnknownError:
                    ErrText = " Unknown problem";
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    ErrText = " Please check your connection to the internet";
                    break;
                default:
                    ErrText = "There has been a problem in connecting to Talnolia Central. Please try again.";
                    break;
            }

            return ErrText;

        }

        /// <summary>
        /// Posts the packed job file to the upload URL with "v=2". On success it returns the
        /// server's queue id. Any server-reported error, web failure or exception makes it return
        /// false with ErrorText set and CSQueueId left at 0.
        /// </summary>
        private bool UploadFile(string strFileName, out string ErrorText, out long CSQueueId)
        {
            bool blnResult = true;
            ErrorText = "";
            CSQueueId = 0;
            try
            {
                WebClient myUpload = new WebClient();
                string strURL = TCCConfig.UploadURL;
                strURL += "?v=2";

                IWebProxy iWP = myUpload.Proxy;
                #region For proxy
                if ((iWP != null) && !iWP.IsBypassed(new Uri(strURL)))
                {
                    iWP.Credentials = CredentialCache.DefaultCredentials;
                    myUpload.Proxy = iWP;
                }
                #endregion
                myUpload.UseDefaultCredentials = true;
                byte[] bytResult = myUpload.UploadFile(strURL, strFileName);

                CTransXMLPacker objPacker = new CTransXMLPacker();

                int ErrorNo = 0;
                string ErrorTxt = "";
                Stream streamResult = new MemoryStream();
                streamResult.Write(bytResult, 0, bytResult.Length);
                streamResult.Position = 0;
                // The reply is first checked for an error packet. Only when there is none is it
                // read again, from position 0, as the queue confirmation.
                bool blnIsError = objPacker.IsError(streamResult, ref ErrorNo, ref ErrorTxt);

                if (blnIsError)
                {
                    blnResult = false;
                    ErrorText = ErrorNo + " " + ErrorTxt;
                }
                else
                {
                    XmlDocument xdTransResult = new XmlDocument();
                    xdTransResult.XmlResolver = null;
                    streamResult.Position = 0;
                    xdTransResult.Load(streamResult);
                    // The queue id is read from the QueueId attribute on the root element; a
                    // missing or non-numeric attribute throws and is reported as an error.
                    CSQueueId = Convert.ToInt64(xdTransResult.DocumentElement.Attributes["QueueId"].Value);
                }
            }
            catch (WebException exWeb)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(exWeb.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }
            return blnResult;
        }

        /// <summary>
        /// Builds the upload package for a job and saves it under a new GUID name in the upload
        /// directory, returning that path. Any exception is swallowed and null is returned.
        /// </summary>
        private string SaveJobXML(CTransJob objFileRow)
        {
            string strUploadedFilePath = null;
            CDictionaryProfile objDP = new CDictionaryProfile();
            CTransXMLPacker objPacker = new CTransXMLPacker();
            Stream stream = new MemoryStream();
            try
            {

                string strProfileDictionaries = objDP.GetProfileDictionaries(TCCUser.TransClientUser.EmailAddress, objFileRow.DP);
                if (objFileRow.FileExt != EFileType.TEXT)
                {
                    // Only non-TEXT jobs are packed. btnTranslate_Click always creates HTML jobs,
                    // so this branch always runs for them. The formality flag is true only for
                    // value "1".
                    stream = objPacker.CreateBatchPackage(TCCUser.TransClientUser.EmailAddress, TCCUser.TransClientUser.ProductType, TCCUser.TransClientUser.ActivationCode, TCCUser.TransClientUser.MachineId.ToString(), TCCUser.TransClientUser.LocalisationLanguageId, objFileRow.SL, objFileRow.TL, objFileRow.FileName, objFileRow.FileExt, objFileRow.Formality == "1", objFileRow.AAT, strProfileDictionaries);
                }
                stream.Position = 0;
                XmlDocument myXmlDoc = new XmlDocument();
                myXmlDoc.Load(stream);

                // A fresh GUID per call keeps concurrent or leftover package files from sharing a
                // name; bkUploader_DoWork deletes the file after the upload.
                Guid objSessionId = Guid.NewGuid();
                myXmlDoc.Save(TCCUser.UploadDirectory + "\\" + objSessionId.ToString() + ".xml");
                strUploadedFilePath = TCCUser.UploadDirectory + "\\" + objSessionId.ToString() + ".xml";
            }
            catch
            {
            }
            return strUploadedFilePath;
        }

        /// <summary>
        /// Looks up a profile GUID by its display name. It returns "0", the blank entry's value,
        /// when no profile matches.
        /// </summary>
        private string GetProfileGuid(string strProfileName)
        {
            CDictionaryProfile objDP = new CDictionaryProfile();
            string strProfileId = "0";
            DataSet ds = objDP.GetProfiles(TCCUser.TransClientUser.EmailAddress);
            // Single quotes are doubled for the DataTable.Select filter. For example, "Legal's"
            // becomes P_Name='Legal''s', and a null name matches an empty name.
            DataRow[] rws = ds.Tables[0].Select("P_Name='" + (strProfileName ?? "").Replace("'", "''") + "'");
            if (rws != null && rws.Length > 0)
            {
                strProfileId = rws[0]["P_GUID"].ToString();
            }
            return strProfileId;
        }
        #endregion
        /// <summary>
        /// Switches all four option combos together. Only Load calls it, and it passes true.
        /// </summary>
        void EnableDisableTOptions(bool blnEnable)
        {
            cmbSL.Enabled = blnEnable;
            cmbTL.Enabled = blnEnable;
            cmbFormality.Enabled = blnEnable;
            cmbDP.Enabled = blnEnable;
        }


        #region Event handlers
        /// <summary>
        /// Loads the language, formality and profile lists, then applies the user's saved defaults,
        /// hooks up the worker events and starts the splash timer.
        /// </summary>
        private void TCCCBMain_Load(object sender, EventArgs e)
        {
            LoadSourceLanguages();
            LoadFormalities();
            LoadProfiles();
            EnableDisableTOptions(true);
            // The source languages must already be bound, so that setting this value selects a
            // real item. That selection also loads the matching target list through
            // cmbSL_SelectedIndexChanged.
            cmbSL.SelectedValue = TCCUser.TransClientUser.SourceLanguageForTCC;
            if (TCCUser.TransClientUser.FormalityForTCC)
            {
                // The saved setting is a bool, so it always selects "1" or "2", never the blank
                // entry.
                cmbFormality.SelectedValue = "1";
            }
            else
            {
                cmbFormality.SelectedValue = "2";
            }
            // If the saved profile name is not found, GetProfileGuid returns "0" and the blank
            // entry is selected.
            cmbDP.SelectedValue = GetProfileGuid( TCCUser.TransClientUser.DictionaryProfileForTCC);
            lblUserVal.Text = TCCUser.TransClientUser.EmailAddress;

            // The worker events are attached here rather than in the form setup, so Load must have
            // run before any worker is started.
            bkUploader.DoWork += new DoWorkEventHandler(bkUploader_DoWork);
            bkUploader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkUploader_RunWorkerCompleted);
            bkUploader.ProgressChanged += new ProgressChangedEventHandler(bkUploader_ProgressChanged);

            bkStatusFinder.DoWork += new DoWorkEventHandler(bkStatusFinder_DoWork);
            bkStatusFinder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkStatusFinder_RunWorkerCompleted);

            bkdownloader.DoWork += new DoWorkEventHandler(bkdownloader_DoWork);
            bkdownloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkdownloader_RunWorkerCompleted);
            bkdownloader.ProgressChanged += new ProgressChangedEventHandler(bkdownloader_ProgressChanged);
            SourceEditor.EditorType = TransEditor.TransEditorType.SOURCEEDITOR;
            TranslationEditor.EditorType = TransEditor.TransEditorType.TRANSEDITOR;
            // tmrSplash_Tick then hides the splash label once the source editor has content.
            tmrSplash.Enabled = true;
        }

        /// <summary>
        /// The UserState is the CJobStatus passed to ReportProgress in bkdownloader_DoWork. Other
        /// calls carry no state and are ignored.
        /// </summary>
        private void bkdownloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CJobStatus jobSts = (CJobStatus)e.UserState;
            if (jobSts == null)
            {
                return;
            }
            SetTranslationStatus(jobSts.Status, jobSts.ErrorText);
        }

        /// <summary>
        /// Runs on the UI thread after a download attempt. An error is shown to the user. A
        /// completed translation is read from its file into the translation editor, and the file is
        /// deleted. In both cases the job is cleared, so the Translate button comes back on.
        /// </summary>
        private void bkdownloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CJobStatus jobSts = (CJobStatus)e.Result;

            objJob.Status = jobSts.Status;
            switch (objJob.Status)
            {
                case CTCCUtils.FileStatus.Error:
                    MessageBox.Show(jobSts.ErrorText);
                    break;
                case CTCCUtils.FileStatus.Completed:
                    // The file path comes from DecryptDownloadFile through the worker's result.
                    objJob.TranslationFileName = jobSts.TranslationFilePath;
                    FileInfo fi = new FileInfo(objJob.TranslationFileName);
                    StreamReader sr = fi.OpenText();
                    string strLine = sr.ReadToEnd();
                    TranslationEditor.Document.Write(strLine);
                    sr.Close();
                    File.Delete(objJob.TranslationFileName);
                    break;
            }
            // The job is cleared in every case, so tmrTCB_Tick stops acting on it.
            objJob = null;
            SetTranslationStatus(jobSts.Status, jobSts.ErrorText);
            EnableTranslate();
        }

        /// <summary>
        /// Downloads and decrypts the translation for the queue id passed in. The final CJobStatus
        /// is placed in e.Result from the finally block, so bkdownloader_RunWorkerCompleted always
        /// receives a status, even after an exception.
        /// </summary>
        private void bkdownloader_DoWork(object sender, DoWorkEventArgs e)
        {
            string argBatch = e.Argument.ToString();
            string FilePath;
            ERequestType ReqType;
            string ErrorNotice;
            string DFilePath;
            CJobStatus sts = new CJobStatus();
            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            try
            {
                if (argBatch != null)
                {
                    sts.CSQueueId = Convert.ToInt64(argBatch);
                    sts.Status = CTCCUtils.FileStatus.Being_Downloaded;
                    // Reports Being_Downloaded before the network call so that the status label
                    // changes while the download runs.
                    bgWorker.ReportProgress(100, sts);
                    if (DownloadJob(argBatch, out FilePath, out ReqType, out ErrorNotice))
                    {
                        // The queue id is also passed to DecryptDownloadFile, which uses it to
                        // tell output files apart when a name is already taken.
                        if (DecryptDownloadFile(FilePath, argBatch, out DFilePath))
                        {
                            sts.ReqType = ReqType;
                            sts.TranslationFilePath = DFilePath;
                            sts.Status = CTCCUtils.FileStatus.Completed;
                        }
                        else
                        {
                            sts.Status = CTCCUtils.FileStatus.Error;
                            sts.ErrorText = "The translation could not be saved.";
                        }
                    }
                    else
                    {
                        sts.Status = CTCCUtils.FileStatus.Error;
                        sts.ErrorText = ErrorNotice;
                    }
                }
                else
                {
                    sts.Status = CTCCUtils.FileStatus.Error;
                    sts.ErrorText = "Invalid Job";
                }
            }
            catch (Exception ex)
            {
                sts.Status = CTCCUtils.FileStatus.Error;
                sts.ErrorText = ex.Message;
            }
            finally
            {
                e.Result = sts;
            }
        }

        /// <summary>
        /// Applies a polled status to the current job. If the job was cleared while the worker ran,
        /// the result is dropped.
        /// </summary>
        private void bkStatusFinder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (objJob == null)
            {
                return;
            }
            CJobStatus jobSts = (CJobStatus)e.Result;

            objJob.Status = jobSts.Status;

            SetTranslationStatus(jobSts.Status, jobSts.ErrorText);
            // CSQueueId 0 marks a failed status request, such as a network error or an empty
            // reply. That case is shown to the user and the job is dropped. An Error status
            // reported by the server keeps the job but stops polling, because tmrTCB_Tick does not
            // act on Error.
            if (jobSts.Status == CTCCUtils.FileStatus.Error && jobSts.CSQueueId == 0)
            {
                MessageBox.Show(jobSts.ErrorText);
                objJob = null;
            }
            EnableTranslate();
        }

        /// <summary>
        /// Asks the server for the status of one queue id and turns the reply into a CJobStatus for
        /// bkStatusFinder_RunWorkerCompleted.
        /// </summary>
        private void bkStatusFinder_DoWork(object sender, DoWorkEventArgs e)
        {
            CJobStatus sts = new CJobStatus();
            string strQueueId = e.Argument.ToString();
            string strRetXML;
            string ErrorNotice;
            try
            {
                if (this.GetCSJobStatus(strQueueId, out strRetXML, out ErrorNotice))
                {
                    XmlDocument objTranslatedXML = new XmlDocument();
                    objTranslatedXML.LoadXml(strRetXML);
                    // Each child element overwrites the previous one, so the last child decides
                    // the status. With no children, the status stays as a fresh CJobStatus.
                    foreach (XmlNode node in objTranslatedXML.DocumentElement.ChildNodes)
                    {
                        sts.CSQueueId = Convert.ToInt64(node.Attributes["QueueId"].Value);
                        sts.Status = this.ConvertCSQueueStatus(Convert.ToInt32(node.Attributes["Status"].Value));
                    }
                }
                else
                {
                    sts.CSQueueId = 0;
                    sts.Status = CTCCUtils.FileStatus.Error;
                    sts.ErrorText = ErrorNotice;
                }
            }
            catch (Exception ex)
            {
                sts.Status = CTCCUtils.FileStatus.Error;
                sts.ErrorText = ex.Message;
            }
            finally
            {
                e.Result = sts;
            }
        }

        /// <summary>
        /// Requests the status XML for the given queue ids and returns the root element's OuterXml.
        /// An empty document, a web failure or any other exception makes it return false with
        /// ErrorText set.
        /// </summary>
        private bool GetCSJobStatus(string strQueues, out string strRetXML, out string ErrorText)
        {
            bool blnResult = true;
            ErrorText = "";
            strRetXML = "";
            XmlDocument objTranslatedXML = new XmlDocument();
            objTranslatedXML.XmlResolver = null;
            try
            {
                string strURL = TCCConfig.GetStatusURL + "?EMail=" + Uri.EscapeDataString(TCCUser.TransClientUser.EmailAddress) + "&LocalisationId=" + TCCUser.TransClientUser.LocalisationLanguageId.ToString();

                // The e-mail address is escaped because it can contain characters such as "+" or
                // "@". The queue list is appended as it is given.
                strURL = strURL + "&V=2" + "&Q=" + strQueues;
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(strURL);
                IWebProxy iWP = httpRequest.Proxy;
                if ((iWP != null) && !iWP.IsBypassed(new Uri(strURL)))
                {
                    iWP.Credentials = CredentialCache.DefaultCredentials;
                    httpRequest.Proxy = iWP;
                }
                httpRequest.UseDefaultCredentials = true;
                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream responseStream = httpResponse.GetResponseStream();
                Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                // Pipes the stream to a higher level stream reader with the required encoding format. 
                StreamReader readStream = new StreamReader(responseStream, encode);
                objTranslatedXML.Load(readStream);

                // A reply with no root element is treated as a failed lookup, not as an empty
                // status list.
                if (objTranslatedXML.DocumentElement != null)
                {
                    strRetXML = objTranslatedXML.DocumentElement.OuterXml;
                }
                else
                {
                    blnResult = false;
                    ErrorText = " Error in retreiving status";
                }

                readStream.Close();
                httpResponse.Close();
            }
            catch (WebException exWeb)
            {
                blnResult = false;
                ErrorText = GetWebExceptionStatusText(exWeb.Status);
            }
            catch (Exception ex)
            {
                blnResult = false;
                ErrorText = ex.Message;
            }
            return blnResult;
        }

        /// <summary>
        /// Shows the Being_Uploaded state that bkUploader_DoWork reports before it starts the
        /// upload.
        /// </summary>
        private void bkUploader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CJobStatus jobSts = (CJobStatus)e.UserState;
            if (jobSts == null)
            {
                return;
            }
            SetTranslationStatus(jobSts.Status, jobSts.ErrorText);
        }

        /// <summary>
        /// Runs on the UI thread after an upload attempt. On error, the user is told and the job is
        /// dropped. Otherwise the server queue id is stored, and the job's status (Queuing) lets
        /// tmrTCB_Tick start polling.
        /// </summary>
        private void bkUploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CJobStatus jobSts = (CJobStatus)e.Result;
            objJob.Status = jobSts.Status;
            // The temporary .htm source file written by btnTranslate_Click is removed whether the
            // upload succeeded or not.
            File.Delete(objJob.FileName);
            if (objJob.Status == CTCCUtils.FileStatus.Error)
            {
                MessageBox.Show(jobSts.ErrorText);
                lblStatusVal.Text = "Error : " + jobSts.ErrorText;
                objJob = null;
            }
            else
            {
                // tmrTCB_Tick passes this id to bkStatusFinder and bkdownloader.
                objJob.CSQueueId = jobSts.CSQueueId;
            }
            SetTranslationStatus(jobSts.Status, jobSts.ErrorText);
            EnableTranslate();
        }

        /// <summary>
        /// Packs and uploads the job passed in from btnTranslate_Click. The result is always set in
        /// the finally block, so the completed handler gets a status even after an exception.
        /// </summary>
        private void bkUploader_DoWork(object sender, DoWorkEventArgs e)
        {
            CJobStatus sts = new CJobStatus();
            CTransJob jobRow = (CTransJob)e.Argument;
            string ErrorTxt = "";
            long CSQueueId = 0;
            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            try
            {
                if (jobRow == null)
                {
                    sts.Status = CTCCUtils.FileStatus.Error;
                    sts.ErrorText = "Invalid Job";
                }
                else
                {
                    // SaveJobXML returns null on failure. UploadFile then fails, and the error
                    // ends up in the status.
                    string strFileName = SaveJobXML(jobRow);

                    sts.Status = CTCCUtils.FileStatus.Being_Uploaded;
                    bgWorker.ReportProgress(100, sts);
                    if (!UploadFile(strFileName, out ErrorTxt, out CSQueueId))
                    {
                        sts.Status = CTCCUtils.FileStatus.Error;
                        sts.ErrorText = ErrorTxt;
                    }
                    else
                    {
                        sts.Status = CTCCUtils.FileStatus.Queuing;
                        sts.CSQueueId = CSQueueId;
                    }
                    // The package file is deleted whether or not the upload succeeded.
                    if (File.Exists(strFileName))
                    {
                        File.Delete(strFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                sts.Status = CTCCUtils.FileStatus.Error;
                sts.ErrorText = ex.Message;
            }
            finally
            {
                e.Result = sts;
            }
        }

        /// <summary>
        /// Shows the source flag and reloads targets for the chosen source. The blank "0" entry
        /// clears the target list and both flags instead.
        /// </summary>
        private void cmbSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSL.SelectedValue == null)
            {
                return;
            }
            string strSL = cmbSL.SelectedValue.ToString();
            if (strSL != "0")
            {
                // The flag image key is the language value plus ".png". For example, "0x040C"
                // selects "0x040C.png" from the flag image list.
                lblSLImage.ImageKey = strSL + ".png";
                LoadTargetLanguages(strSL);
            }
            else
            {
                lblSLImage.ImageKey = "";
                lblTLImage.ImageKey = "";
                cmbTL.DataSource = null;
                cmbTL.Items.Clear();
            }
        }

        /// <summary>
        /// Shows the flag for the chosen target, using the same value-plus-".png" key as the source
        /// flag.
        /// </summary>
        private void cmbTL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTL.SelectedValue == null)
            {
                return;
            }
           
            if (cmbTL.Items.Count == 0)
            {
                return;
            }
            string strTL = cmbTL.SelectedValue.ToString();
            lblTLImage.ImageKey = strTL + ".png";
        }

        private void cmbFormality_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the source editor's HTML with every anchor whose name starts with "talnolia"
        /// replaced by a marked span. It falls back to the editor's unchanged DocumentText if there
        /// are no anchors, the result is empty, or anything throws.
        /// </summary>
        private string ChangeSourceDNTMarkers()
        {
            try
            {
                HTMLDocumentClass objDoc = null;
                objDoc = new HTMLDocumentClass();
                IHTMLDocument2 doc = (IHTMLDocument2)objDoc;
                object[] str = { SourceEditor.DocumentText };
                // Writing an empty string and closing starts a fresh document; the real HTML is
                // then written into it.
                doc.write(new object[] { "" });
                doc.close();
                doc.write(str);
                int lStartTime = Environment.TickCount;
                // Pumps messages until the document finishes parsing. Every 500 ms, a document
                // still stuck in "interactive" is closed to push it to "complete"; otherwise the
                // clock restarts and the wait goes on.
                while (doc.readyState != "complete")
                {
                    Application.DoEvents();
                    if ((Environment.TickCount - lStartTime) > 500)
                    {
                        if (doc.readyState == "interactive")
                        {
                            doc.close();
                        }
                        else
                            lStartTime = Environment.TickCount;
                    }
                }

                IHTMLElementCollection anchorElements = doc.anchors;
                if (anchorElements == null)
                {
                    return SourceEditor.DocumentText;
                }

                // Anchors whose name starts with "talnolia" are replaced by a span carrying the
                // class and action attributes below. The span keeps the anchor's inner HTML.
                List<IHTMLElement> anchorList = new List<IHTMLElement>();
                // The anchors are copied to a list first, because replacing nodes changes the live
                // anchors collection while it is being looped over.
                foreach (IHTMLElement anchorItem in anchorElements)
                {
                    anchorList.Add(anchorItem);
                }
                foreach (IHTMLElement anchorElement in anchorList)
                {
                    if (anchorElement.getAttribute("name", 0) != null && anchorElement.getAttribute("name", 0).ToString().StartsWith("talnolia"))
                    {
                        IHTMLElement span = (IHTMLElement)doc.createElement("Span");
                        span.setAttribute("class", "systran_dnt_paragraph", 0);
                        span.setAttribute("action", "set", 0);
                        span.innerHTML = anchorElement.innerHTML;

                        IHTMLDOMNode nodeOld = (IHTMLDOMNode)anchorElement;
                        IHTMLDOMNode nodeNew = (IHTMLDOMNode)span;
                        // Replace it with the new element
                        nodeOld.replaceNode(nodeNew);
                    }
                }
                // The whole document element is returned, not just the body, so the saved file is
                // a complete HTML page.
                if (objDoc.documentElement.outerHTML.Length > 0)
                {
                    return objDoc.documentElement.outerHTML;
                }
                else
                {
                    return SourceEditor.DocumentText;
                }
            }
            catch
            {
                return SourceEditor.DocumentText;
            }
        }

        /// <summary>
        /// Updates the status icon and text. The icons are picked by index from the status image
        /// list (1 uploading, 2 queuing, 3 translating, 4 downloading, 5 completed, 6 error). Any
        /// status not listed, such as Loaded, clears both.
        /// </summary>
        private void SetTranslationStatus(CTCCUtils.FileStatus pStatus, string pErrorText)
        {
            switch (pStatus)
            {
                case CTCCUtils.FileStatus.Being_Uploaded:
                    lblStatusImage.Image = imgLStatus.Images[1];
                    lblStatusVal.Text = "Being Uploaded";
                    break;
                case CTCCUtils.FileStatus.Queuing:
                    lblStatusImage.Image = imgLStatus.Images[2];
                    lblStatusVal.Text = "Queuing";
                    break;
                case CTCCUtils.FileStatus.Being_Translated:
                    lblStatusImage.Image = imgLStatus.Images[3];
                    lblStatusVal.Text = "Being translated";
                    break;
                // TranslationCompleted still reads as "Being translated" because the result has
                // not been downloaded yet.
                case CTCCUtils.FileStatus.TranslationCompleted:
                    lblStatusImage.Image = imgLStatus.Images[3];
                    lblStatusVal.Text = "Being translated";
                    break;
                case CTCCUtils.FileStatus.Being_Downloaded:
                    lblStatusImage.Image = imgLStatus.Images[4];
                    lblStatusVal.Text = "Being downloaded";
                    break;
                case CTCCUtils.FileStatus.Completed:
                    lblStatusImage.Image = imgLStatus.Images[5];
                    lblStatusVal.Text = "Translation completed";
                    break;
                case CTCCUtils.FileStatus.Error:
                    lblStatusImage.Image = imgLStatus.Images[6];
                    lblStatusVal.Text = pErrorText;
                    break;
                default:
                    lblStatusImage.Image = null;
                    lblStatusVal.Text = "";
                    break;
            }
        }
        /// <summary>
        /// Checks, in this order, that the source editor has text, and that a source language,
        /// target language, formality and dictionary profile are chosen. On the first failure it
        /// shows a message, moves focus there and returns false.
        /// </summary>
        private bool ValidateForm()
        {
            if (SourceEditor.Document.Body.InnerHtml == null)
            {
                MessageBox.Show("Please enter the Source text");
                SourceEditor.Focus();
                return false;
            }
            if (SourceEditor.Document.Body.InnerText == null)
            {
                MessageBox.Show("Please enter the Source text");
                SourceEditor.Focus();
                return false;
            }
            if (SourceEditor.Document.Body.InnerText.Length == 0)
            {
                MessageBox.Show("Please enter the Source text");
                SourceEditor.Focus();
                return false;
            }
            // "0" is the value of the blank entry that each list loader puts first; the target
            // list has no such entry, so that check passes whenever a target is bound.
            if (cmbSL.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Please select the Source Language");
                cmbSL.Focus();
                return false;
            }
            if (cmbTL.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Please select the Target Language");
                cmbTL.Focus();
                return false;
            }
            if (cmbFormality.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Please select the Formality");
                cmbFormality.Focus();
                return false;
            }
            if (cmbDP.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Please select the Dictionary Profile");
                cmbDP.Focus();
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Starts a translation. It validates the form, writes the converted source HTML to a new
        /// .htm file, builds objJob from the selected options, and hands it to bkUploader. Any
        /// failure clears the job and shows a general message.
        /// </summary>
        private void btnTranslate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateForm())
                {
                    return;
                }

                // The button is turned off before the work starts, so a second click cannot start
                // another job while this one is being set up.
                btnTranslate.Enabled = false;
                SourceEditor.Document.Encoding = "UTF-8";
                TranslationEditor.Document.Encoding = "UTF-8";
                TranslationEditor.Document.Body.InnerHtml = "";
                // The converted HTML, with its marked spans, is what gets translated; the source
                // editor itself is not changed.
                string sourceText = ChangeSourceDNTMarkers();

                SetTranslationStatus(CTCCUtils.FileStatus.Loaded, "");
                // The file goes in the parent of CommonAppDataPath under a new GUID name.
                // IsSourceFileDirectory later recognises this same folder to put the translation
                // beside it.
                string filePath = Path.Combine(Path.GetDirectoryName(Application.CommonAppDataPath), Guid.NewGuid() + ".htm");

                FileInfo toSave = new FileInfo(filePath);
                FileStream fsSourceFile = toSave.Create();
                byte[] bytSBody = new UTF8Encoding().GetBytes(sourceText);
                fsSourceFile.Write(bytSBody, 0, bytSBody.Length);
                fsSourceFile.Close();

                // The job's SL, TL, DP and Formality are the selected combo values, and the
                // profile value is its GUID.
                objJob = new CTransJob();
                objJob.SL = cmbSL.SelectedValue.ToString();
                objJob.TL = cmbTL.SelectedValue.ToString();
                objJob.DP = cmbDP.SelectedValue.ToString();
                objJob.FileName = filePath;
                objJob.FileExt = EFileType.HTML;
                objJob.Formality = cmbFormality.SelectedValue.ToString();
                // Translate stays off until this job ends (EnableTranslate), so the uploader is free
                // here and no second job replaces this one.
                bkUploader.RunWorkerAsync(objJob);
            }
            catch
            {
                objJob = null;
                MessageBox.Show("There has been a problem in executing the action performed. Please try again or contact the administrator");
                return;
            }
            finally
            {
                // The button state is recomputed on every exit. After a failure objJob is null, so
                // the button comes back on.
                EnableTranslate();
            }             
        }

        /// <summary>
        /// Translate is on while no job is in flight: none is set, or the last one ended in Error or
        /// Completed.
        /// </summary>
        private void EnableTranslate()
        {
            btnTranslate.Enabled = objJob == null || objJob.Status == CTCCUtils.FileStatus.Error || objJob.Status == CTCCUtils.FileStatus.Completed;
        }

        /// <summary>
        /// Moves the job along on each tick by starting the worker its status calls for. Uploading,
        /// downloading, Error and Completed need no action here.
        /// </summary>
        private void tmrTCB_Tick(object sender, EventArgs e)
        {
            if (objJob == null)
            {
                return;
            }
            switch (objJob.Status)
            {
                case CTCCUtils.FileStatus.Queuing:
                    // The IsBusy check skips a tick while a poll is still running, because calling
                    // RunWorkerAsync on a busy BackgroundWorker throws.
                    if (!bkStatusFinder.IsBusy)
                    {

                        bkStatusFinder.RunWorkerAsync(objJob.CSQueueId);
                    }
                    break;
                case CTCCUtils.FileStatus.Being_Translated:
                    if (!bkStatusFinder.IsBusy)
                    {
                        bkStatusFinder.RunWorkerAsync(objJob.CSQueueId);
                    }
                    break;
                // The download starts from here once the server reports TranslationCompleted, and
                // it runs at most once at a time because of the IsBusy check.
                case CTCCUtils.FileStatus.TranslationCompleted:
                    if (!bkdownloader.IsBusy)
                    {
                        bkdownloader.RunWorkerAsync(objJob.CSQueueId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the source editor's raw HTML in a message box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(SourceEditor.DocumentText);
        }

        /// <summary>
        /// Shows the translation editor's raw HTML in a message box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            MessageBox.Show(TranslationEditor.DocumentText);
        }

        private void lblStatusImage_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empties both editors and the status display, but leaves objJob and the selected options
        /// as they are.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            SourceEditor.Document.Body.InnerHtml = "";
            TranslationEditor.Document.Body.InnerHtml = "";
            lblStatusImage.Image = null;
            lblStatusVal.Text = "";
        }

        /// <summary>
        /// Checks once a second until the source editor has body content, then hides the splash
        /// label and stops the timer.
        /// </summary>
        private void tmrSplash_Tick(object sender, EventArgs e)
        {
            if (SourceEditor.Document != null && SourceEditor.Document.Body != null && SourceEditor.Document.Body.InnerHtml != null && SourceEditor.Document.Body.InnerHtml.Length > 0)
            {
                lblSplash.Visible = false;
                lblSplash.Location = new Point(0, 0);
                tmrSplash.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the help page "Talnolia_Text_Translator.htm" with this form as its owner.
        /// </summary>
        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCUtils.ShowHelp(this, "Talnolia_Text_Translator.htm");
        }
    }
}
