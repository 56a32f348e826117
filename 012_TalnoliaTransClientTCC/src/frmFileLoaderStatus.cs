using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Talnolia.Common;

using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Collections;
using System.Runtime.InteropServices;

namespace Talnolia.TransClient.TCC
{
    public partial class frmFileLoaderStatus : Form
    {
        /// <summary>
        /// Total number of files, set by the caller through FilesCount and used only in the text
        /// built by UpdateProgress.
        /// </summary>
        private int m_FilesCount;
        /// <summary>
        /// Nothing else in this form reads or writes this field; the loading loop keeps its own
        /// counter for the progress text.
        /// </summary>
        private int m_CurrentFileIndex;
        /// <summary>
        /// Path of the file being loaded, set by the loop in lblMainEvent_TextChanged before each
        /// dispatch. UpdateGridStatus uses it to find the row, so it must still name the file whose
        /// worker result is being handled; the loop's wait on bkFileLoader.IsBusy keeps that true.
        /// </summary>
        private string m_CurrentFileName;
        private int m_CurrentStatus;
        /// <summary>
        /// List supplied through TCCFileNames; LoadFiles, the loading loop and
        /// CalculateProgressFactor all cast each element to CTransFileInfo.
        /// </summary>
        private ArrayList m_FileNames;
        /// <summary>
        /// Form that receives each successfully loaded file through AddFile in the completion
        /// handler.
        /// </summary>
        private Talnolia.TransClient.TCC.frmTCCMain m_Parent;

        /// <summary>
        /// Table of file path and status image built by LoadFiles; objDS holds it as its only
        /// table, which UpdateGridStatus reads as Tables[0] and the grid binds to by the name
        /// tblTCC.
        /// </summary>
        private DataTable objTbl;
        private DataSet objDS;

        /// <summary>
        /// Set by the caller; when false, DOC, DOCX and RTF files are marked as load errors without
        /// starting the worker.
        /// </summary>
        private bool m_WordAppAvailable;
        /// <summary>
        /// Becomes true only after the loop has dispatched every file. It makes later TextChanged
        /// events do nothing, tells the completion handler that its result is the last one, and
        /// switches the timer to holding the bar full once the worker is idle.
        /// </summary>
        private bool m_FilesProcessed;
        /// <summary>
        /// Created on first use inside the worker and reused for every later Word file; DisposeWord
        /// quits it and sets it back to null, so a second call does nothing.
        /// </summary>
        private Microsoft.Office.Interop.Word.ApplicationClass m_WordApplication;
        /// <summary>
        /// Document most recently opened by the worker; its statistics and variables are read right
        /// after it is opened.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document m_WordDocument;

        /// <summary>
        /// Starts true and is cleared by any unsupported, unloadable or failed file; nothing sets
        /// it back to true, so a single failure keeps the form open with the OK button.
        /// </summary>
        private bool m_AllFilesLoadedSuccessfully = true;

        /// <summary>
        /// Source of the random FileIndex given to each CTranslationOptions.
        /// </summary>
        private Random m_objRandom;
        public frmFileLoaderStatus()
        {
            this.InitializeComponent();

            // The worker handlers are attached here rather than in InitializeComponent, which only
            // sets WorkerReportsProgress on bkFileLoader.
            this.bkFileLoader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkFileLoader_DoWork);
            this.bkFileLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkFileLoader_RunWorkerCompleted);
            this.bkFileLoader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkFileLoader_ProgressChanged);
            this.bkCaller.DoWork +=new DoWorkEventHandler(bkCaller_DoWork);
            this.bkCaller.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bkCaller_RunWorkerCompleted);
            this.m_objRandom = new Random();
            // A null NullValue makes image cells with no status show empty instead of the image
            // column's default placeholder image; LoadFiles starts every row with a null status.
            this.dgvFileLoader.Columns["colStatus"].DefaultCellStyle.NullValue = null;
        }

        /// <summary>
        /// Runs on the UI thread after bkCaller finishes. Assigning lblMainEvent.Text raises its
        /// TextChanged handler, which runs the per-file loop; because this handler is posted back
        /// to the UI thread, the loop starts only after Load has returned.
        /// </summary>
        private void bkCaller_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((bool)e.Result)
            {
                this.lblMainEvent.Text = "Invoke";
            }
        }

        private void bkCaller_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = true;
        }

        #region "Background workers on DoWork,ProgressChanged,WorkComplete of each worker"
        private void bkFileLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Runs on the UI thread after each file's worker finishes, while m_CurrentFileName still
        /// names that file. A null result means the worker failed and marks the row as an error;
        /// otherwise the options go to the parent form and the row shows the completed icon.
        /// </summary>
        private void bkFileLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CTranslationOptions pTranslationOptions;

            try
            {
                if (e.Result == null)
                {
                    this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Error,false);
                    m_AllFilesLoadedSuccessfully = false;
                }
                else
                {
                    pTranslationOptions = (CTranslationOptions)e.Result;
                    // A file above the user's maximum size is still loaded, but reaches the parent
                    // flagged with a Warning status. Example: with a maximum of 5000, a 6000-word
                    // file is added as Warning, while one of exactly 5000 words is not.
                    if (pTranslationOptions.WordCount > TCCUser.TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC)
                    {
                        pTranslationOptions.Status = CTCCUtils.FileStatus.Warning;
                    }
                    this.m_Parent.AddFile(pTranslationOptions);
                    this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Completed,false);
                }

                // True only for the result of the last dispatched file, because the loop sets
                // m_FilesProcessed right after its last RunWorkerAsync call; earlier results
                // arrive during the loop's message pumping and skip this block.
                if (m_FilesProcessed)
                {
                    // Word is quit before closing; Close raises FormClosing, which calls
                    // DisposeWord again and finds the application already null.
                    DisposeWord();
                    if (m_AllFilesLoadedSuccessfully)
                    {
                        this.Close();
                    }
                    else
                    {
                        this.lblCData.Text = "As shown above, some of the files could not be loaded. Either the file type is not supported or there has been an error in loading the file. Please place the cursor on the error icon to see the error.";
                        this.btnOK.Visible = true;
                        this.Text = "Error in loading some files";
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception from AddFile or the grid update is shown in a message box and not
                // rethrown, so the form stays open.
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Counts tokens between spaces, tabs, newlines and ,;.:?(). Empty tokens from adjacent
        /// delimiters are skipped. Example: "Hi, there (you)." splits into "Hi", "", "there", "",
        /// "you", "", "" and counts 3. A carriage return is also a delimiter, so CRLF line endings
        /// add no words. Empty input gives 0.
        /// </summary>
        private long GetNumberOfWords(string pBody)
        {
            int iWorkCount = 0;
            string delimStr = " ,;.:?\t\r\n()";
            char[] delimiter = delimStr.ToCharArray();
            string[] word = null;
            word = pBody.Split(delimiter);
            foreach(string strWord in word)
            {
                if (strWord != "")
                {
                    iWorkCount += 1;
                }
            }
            return iWorkCount;
        }

        /// <summary>
        /// Reads the whole file as text and counts its words with GetNumberOfWords; for HTML the
        /// body's plain text from CTransHtmlParser is counted instead of the markup. Any error,
        /// such as a missing or locked file, returns 0, so the caller still reports the file as
        /// loaded, with a zero count.
        /// </summary>
        private long GetCustomAttachmentWordCount(string pFilePath, bool pIsHtmDoc)
        {
            try
            {
                string strFileContent = "";
                using (StreamReader sr = File.OpenText(pFilePath))
                {
                    strFileContent = sr.ReadToEnd();
                }
                if (pIsHtmDoc)
                {
                    CTransHtmlParser objParser = new CTransHtmlParser(strFileContent);
                    strFileContent = objParser.GetBodyPlainText();
                }

                return GetNumberOfWords(strFileContent);
            }
            catch
            {
                return 0;
            }
            
        } 

        /// <summary>
        /// Runs on a worker thread with the file path as its argument and sets e.Result to a
        /// CTranslationOptions, or to null when anything inside the try fails. The extension,
        /// upper-cased and without its dot, chooses the path: Report.Docx gives DOCX and goes
        /// through Word.
        /// </summary>
        private void bkFileLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            string strFileName;
            string inStrExtension;
            object MissingParam = Type.Missing;
            // Word's open arguments are passed as object refs; Type.Missing leaves a parameter at
            // Word's default, and ReadOnly is true so the source file is not changed.
            object ReadOnlyParam = true;
            object ConfirmConversionsParam = false;
            object AddToRecentFilesParam = true;
            object strFileParam;
            CTranslationOptions objTransOptions;
            strFileName = e.Argument.ToString();
            inStrExtension = Path.GetExtension(strFileName).ToUpper().Substring(1);
            strFileParam = strFileName;
            try
            {
                objTransOptions = new CTranslationOptions();
                objTransOptions.FileName = strFileName;
                // FileIndex is a random non-negative int, not the file's position in the list.
                objTransOptions.FileIndex = m_objRandom.Next();
                objTransOptions.FileExt = CTCCUtils.GetDocType(inStrExtension);
                objTransOptions.ReqType = ERequestType.TCC;

                // Non-Word types return early without starting Word: HTM, HTML and TXT get a
                // counted word total, PDF and XML a fixed count of 999.
                if (inStrExtension.ToString().ToUpper() == "HTM" || inStrExtension.ToString().ToUpper() == "HTML")
                {
                    objTransOptions.WordCount = GetCustomAttachmentWordCount(strFileName, true);
                    e.Result = objTransOptions;
                    return;
                }
                if (inStrExtension.ToString().ToUpper() == "TXT")
                {
                    objTransOptions.WordCount = GetCustomAttachmentWordCount(strFileName, false);
                    e.Result = objTransOptions;
                    return;
                }
                if (inStrExtension.ToString().ToUpper() == "PDF")
                {
                    objTransOptions.WordCount = 999;
                    e.Result = objTransOptions;
                    return;
                }
                if (inStrExtension.ToString().ToUpper() == "XML")
                {
                    objTransOptions.WordCount = 999;
                    e.Result = objTransOptions;
                    return;
                }
                // Word starts only when the first Word-handled file arrives and is then kept for
                // the rest of the list.
                if (m_WordApplication == null)
                {
                    m_WordApplication = new Microsoft.Office.Interop.Word.ApplicationClass();
                }

              

                // Word's dialogs are turned off so that opening a document cannot stop on a prompt
                // while no user is watching the worker.
                m_WordApplication.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                string Formality;

                // The Open variant is chosen by Word's version string. Versions above 9.0 also get
                // macros disabled in the documents they open. A version string not listed here
                // uses Open with macros disabled.
                switch (m_WordApplication.Version) 
                { 
                    case "12.0": 
                        m_WordApplication.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                        m_WordApplication.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                        // Under this version only DOCX goes through Open; DOC, RTF and any other
                        // extension use OpenOld, which takes fewer arguments.
                        if (inStrExtension == "DOCX")
                        {
                            m_WordDocument = m_WordApplication.Documents.Open(ref strFileParam,
                                                                            ref MissingParam,
                                                                            ref ReadOnlyParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam);
                        }
                        else
                        {
                            m_WordDocument = m_WordApplication.Documents.OpenOld(ref strFileParam,
                                                                            ref MissingParam,
                                                                            ref ReadOnlyParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam,
                                                                            ref MissingParam);
                        }
                        break;
 
                    case "11.0": 
                    default:
                        m_WordApplication.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                        m_WordApplication.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                        m_WordDocument = m_WordApplication.Documents.Open(ref strFileParam,
                                                                        ref MissingParam,
                                                                        ref ReadOnlyParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam);
                        break; 

                    // Uses Open2002 with macros disabled, the same read-only arguments as Open
                    // minus the last one.
                    case "10.0":
                        m_WordApplication.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                        m_WordApplication.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                        m_WordDocument = m_WordApplication.Documents.Open2002(ref strFileParam,
                                                                        ref MissingParam,
                                                                        ref ReadOnlyParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam);
                        break;

                    // This version gets no AutomationSecurity setting and opens through Open2000.
                    case "9.0":
                        m_WordApplication.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
                        m_WordDocument = m_WordApplication.Documents.Open2000(ref strFileParam,
                                                                        ref MissingParam,
                                                                        ref ReadOnlyParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref MissingParam,
                                                                        ref ConfirmConversionsParam,
                                                                        ref AddToRecentFilesParam);
                        break;

                }

                // The document is marked as already checked for spelling and grammar; the word
                // count then comes from Word's word statistic over the document's main text.
                m_WordDocument.SpellingChecked = true;
                m_WordDocument.GrammarChecked = true;
                objTransOptions.WordCount = m_WordDocument.Content.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticWords);

                // Only DOC and DOCX read the stored document variables; RTF and other Word-opened
                // types keep the option defaults.
                if (inStrExtension == "DOC" || inStrExtension == "DOCX")
                {
                    objTransOptions.SL = GetVariableValue("SourceLanguageForWord", m_WordDocument);
                    objTransOptions.TL = GetVariableValue("TargetLanguageForWord", m_WordDocument);

                    string strMulti = GetVariableValue("MultimodeTranslationForWord", m_WordDocument);
                    // A missing variable comes back as an empty string, which leaves AAT at its
                    // default; any value other than exactly True, such as true or False, sets it
                    // false.
                    if (strMulti != "" && strMulti != null)
                    {
                        if (strMulti == "True")
                        {
                            objTransOptions.AAT = true;
                        }
                        else
                        {
                            objTransOptions.AAT = false;
                        }
                    }

                    objTransOptions.DPName = GetVariableValue("DictionaryProfileForWord", m_WordDocument);

                    // Same rule as for AAT: exactly True gives Formality 1, any other non-empty
                    // value gives 2, and a missing variable leaves it unset.
                    Formality = GetVariableValue("FormalityForWord", m_WordDocument);
                    if (Formality != "" && Formality != null)
                    {
                        if (Formality == "True")
                        {
                            objTransOptions.Formality = "1";
                        }
                        else
                        {
                            objTransOptions.Formality = "2";
                        }
                    }
                }

                e.Result = objTransOptions;
            }
            catch
            {
                e.Result = null;
            }

        }

        #endregion

        #region Functions for Word Implementation

        /// <summary>
        /// Quits Word without saving and releases the COM object so the Word process can end;
        /// setting the field to null makes later calls, such as the one from FormClosing, do
        /// nothing.
        /// </summary>
        private void DisposeWord()
        {
            try
            {
                if (m_WordApplication != null)
                {
                    object SaveChanges = false;
                    object OriginalFormat = null;
                    object RoutteDocument = null;
                    m_WordApplication.Quit(ref SaveChanges, ref OriginalFormat, ref RoutteDocument);
                    if (Marshal.IsComObject(m_WordApplication))
                        Marshal.ReleaseComObject(m_WordApplication);
                    m_WordApplication = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wraps GetVariable so callers always get a string: the variable's value, or an empty
        /// string when it is missing or reading it fails.
        /// </summary>
        private string GetVariableValue(string pVariable, Microsoft.Office.Interop.Word.Document pDocument)
        {
            try
            {
                Microsoft.Office.Interop.Word.Variable objWordVar = GetVariable(pDocument, pVariable);
                if (objWordVar != null)
                {
                    return objWordVar.Value;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Marks the row for m_CurrentFileName in both places the form shows it: the status image
        /// in the bound DataTable, and, for errors only, a tooltip on the matching grid cells. Only
        /// the first row with that path is changed in each, so a path listed twice updates one row.
        /// </summary>
        private void UpdateGridStatus(CTCCUtils.FileLoadingStatus pStatus,bool FileNotSupported)
        {
            DataTable dtbBuild = this.objDS.Tables[0];
            // Single quotes are doubled so the path stays a valid string literal in the Select
            // filter; a file named it's.doc becomes colFileName='it''s.doc'.
            DataRow[] drBuild = dtbBuild.Select("colFileName='" + this.m_CurrentFileName.Replace("'", "''") + "'");
            if (drBuild != null)
            {
                if (drBuild.Length > 0)
                {
                    drBuild[0].BeginEdit();
                    if (pStatus == CTCCUtils.FileLoadingStatus.Completed)
                    {
                        drBuild[0]["colStatus"] = imgLStatus.Images["Completed.png"];
                    }
                    else
                    {
                        drBuild[0]["colStatus"] = imgLStatus.Images["Error.png"];
                    }
                    // AcceptChanges ends the edit begun by BeginEdit and commits the image,
                    // leaving the row Unchanged.
                    drBuild[0].AcceptChanges();
                }
            }

            // FileNotSupported chooses between the unsupported-type text and the load-error text;
            // a completed file gets no tooltip.
            if (pStatus == CTCCUtils.FileLoadingStatus.Error)
            {
                foreach (DataGridViewRow oData in this.dgvFileLoader.Rows)
                {
                    if (oData.Cells["colFileName"].Value.ToString() == this.m_CurrentFileName)
                    {
                        if (FileNotSupported)
                        {
                            oData.Cells["colFileName"].ToolTipText = "File Type not supported.";
                            oData.Cells["colStatus"].ToolTipText = "File Type not supported.";
                        }
                        else
                        {
                            oData.Cells["colFileName"].ToolTipText = "Error in loading the file.";
                            oData.Cells["colStatus"].ToolTipText = "Error in loading the file.";
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the extension, given without its dot, against the names of the CTCCUtils.DocType
        /// enum, ignoring case. An empty extension never matches, since enum names are never empty.
        /// </summary>
        private bool IsFileExtensionSupported(string strFileExt)
        {
            string[] strDocTypes;
            bool IsFileTypeSupported = false;

            strDocTypes = System.Enum.GetNames(typeof(CTCCUtils.DocType));
            foreach (string strType in strDocTypes)
            {
                if (strType.ToUpper() == strFileExt.ToUpper())
                {
                    IsFileTypeSupported = true;
                    break;
                }
            }

            return IsFileTypeSupported;
        }

        #endregion

        #region Routines

        /// <summary>
        /// Builds the tblTCC table with one row per entry in m_FileNames, keyed by FilePath with no
        /// status image yet, and binds the grid to it. It reads m_FileNames, so TCCFileNames must
        /// be set before the form loads.
        /// </summary>
        private void LoadFiles()
        {
            //Create a table
            objTbl = new DataTable("tblTCC");
            objTbl.Columns.Add("colFileName", typeof(String));
            objTbl.Columns.Add("colStatus", typeof(Image));

            for (int i = 0; i < m_FileNames.Count; i++)
            {
                DataRow dr = objTbl.NewRow();
                dr["colFileName"] = ((CTransFileInfo)m_FileNames[i]).FilePath;
                dr["colStatus"] = null;
                objTbl.Rows.Add(dr);
            }
            objTbl.AcceptChanges();

            objDS = new DataSet();
            objDS.Tables.Add(objTbl);

            // Column 0 is colFileName and column 1 is colStatus, in the order InitializeComponent
            // adds them; these names must match the table's columns for the binding to fill the
            // cells.
            this.dgvFileLoader.Columns[0].DataPropertyName = "colFileName";
            this.dgvFileLoader.Columns[1].DataPropertyName = "colStatus";
            this.dgvFileLoader.DataSource = objDS;
            this.dgvFileLoader.DataMember = "tblTCC";
        }

        #endregion


        #region Properties
        
        /// <summary>
        /// Must be set before any file finishes loading, because each successful result is passed
        /// to its AddFile.
        /// </summary>
        public Talnolia.TransClient.TCC.frmTCCMain ParentObject
        {
            get { return this.m_Parent; }
            set { this.m_Parent = value; }
        }        

        public int FilesCount
        {
            get { return this.m_FilesCount; }
            set { this.m_FilesCount = value; }
        }

        public ArrayList TCCFileNames
        {
            get { return this.m_FileNames; }
            set { this.m_FileNames = value; }
        }           

        public int CurrentFileIndex
        {
            get { return this.m_CurrentFileIndex; }
            set { this.m_CurrentFileIndex = value; }
        }

        /// <summary>
        /// Setting this from outside changes the path UpdateGridStatus searches for; the loading
        /// loop overwrites it for each file.
        /// </summary>
        public string CurrentFileName
        {
            get { return this.m_CurrentFileName; }
            set { this.m_CurrentFileName = value; }
        }

        /// <summary>
        /// Nothing else in this form reads or writes m_CurrentStatus.
        /// </summary>
        public int CurrentStatus
        {
            get { return this.m_CurrentStatus; }
            set { this.m_CurrentStatus = value; }
        }

        public bool WordAppAvailable
        {
            get { return this.m_WordAppAvailable; }
            set { this.m_WordAppAvailable = value; }
        }
        
        #endregion

        /// <summary>
        /// Example: file 2 named a.doc out of 5 shows "Loading 2 (a.doc ) of 5 files.".
        /// </summary>
        public void UpdateProgress(int iFileIndex, string FileName)
        {
            this.lblCData.Text = "Loading " + iFileIndex + " (" + FileName + " ) of " + this.m_FilesCount + " files.";
        }

        #region frmFileLoaderStatus:frmFileLoaderStatus|\event=Load
        /// <summary>
        /// Binds the file list, starts the timer-driven bar from 0 and clears the grid's default
        /// first-row selection, then starts bkCaller, whose completion triggers the actual loading.
        /// </summary>
        private void frmFileLoaderStatus_Load(object sender, EventArgs e)
        {
            LoadFiles();
            //Enabling the timer for Progress Bar display
            this.tmrPGB.Enabled = true;

            this.pgbStatus.Value = 0;
            this.dgvFileLoader.ClearSelection();

            this.bkCaller.RunWorkerAsync();

        }//frmFileLoaderStatus:frmFileLoaderStatus|\event=Load

        #endregion

        private void frmFileLoaderStatus_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Splits 100 progress points across m_FileNames: supported files share them in proportion
        /// to FileLoadingFactor times FileSize, and unsupported files get fixed shares.
        /// </summary>
        private void CalculateProgressFactor()
        {
            int NotSupportedFileCount = 0;
            int SupportedFileCount = 0;
            long Total_FileLoadingFactor = 0;
            foreach (CTransFileInfo objInfo in m_FileNames)
            {
                if (objInfo.FileSupported)
                {
                    SupportedFileCount += 1;
                    Total_FileLoadingFactor += (objInfo.FileLoadingFactor * objInfo.FileSize);
                }
                else
                {
                    NotSupportedFileCount += 1;
                }
            }
            // Case 1, no supported files: each file gets 100 divided by the count using integer
            // division, so 3 files get 33 each; an empty list assigns nothing and never divides by
            // zero.
            if (SupportedFileCount == 0)
            {
                if (NotSupportedFileCount > 0)
                {
                    foreach (CTransFileInfo objInfo in m_FileNames)
                    {
                        objInfo.FileProgressFactor = Convert.ToInt32(100 / NotSupportedFileCount);
                    }
                }
            }

            //Case 2 - all the files are supported for translation
            if (SupportedFileCount > 0)
            {
                if (NotSupportedFileCount == 0)
                {
                    foreach (CTransFileInfo objInfo in m_FileNames)
                    {
                        // Example: two files with weights 300 and 100 (factor times size) give a
                        // total of 400 and shares of 75 and 25.
                        objInfo.FileProgressFactor = Convert.ToInt32((objInfo.FileLoadingFactor * objInfo.FileSize * 100) / Total_FileLoadingFactor);
                    }
                }
            }

            // Case 3
            if (SupportedFileCount > 0 && NotSupportedFileCount > 0)
            {
                int iFactor = 0;
                // Each unsupported file takes 5 points and the supported files share the rest; 4
                // unsupported files leave 80, so supported weights of 3 and 1 get 60 and 20.
                iFactor = 100 - (NotSupportedFileCount * 5);
                foreach (CTransFileInfo objInfo in m_FileNames)
                {
                    if (objInfo.FileSupported)
                    {
                        objInfo.FileProgressFactor = Convert.ToInt32((objInfo.FileLoadingFactor * objInfo.FileSize * iFactor) / Total_FileLoadingFactor);
                    }
                    else
                    {
                        objInfo.FileProgressFactor = 5;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the whole loading loop on the UI thread, triggered by bkCaller's completion. Files
        /// are handled strictly in list order, and the flag check at the top makes any later text
        /// change do nothing once the loop has finished.
        /// </summary>
        private void lblMainEvent_TextChanged(object sender, EventArgs e)
        {
            if (this.m_FilesProcessed)
            {
                return;
            }
            this.lblCData.Text = "Please wait..";
            int iFileIndex = 1;
            foreach (CTransFileInfo objInfo in m_FileNames)
            {
                // Waits for the previous file's worker, pumping messages so its RunWorkerCompleted
                // handler can run and the grid and progress bar keep updating; m_CurrentFileName
                // is replaced only after this, so the handler marks the right row.
                while (this.bkFileLoader.IsBusy)
                {
                    Application.DoEvents();
                }
                this.UpdateProgress(iFileIndex, objInfo.FileName);
                m_CurrentFileName = objInfo.FilePath;

                // Unsupported files are marked at once with the unsupported-type tooltip and never
                // reach the worker.
                if (objInfo.FileSupported == false)
                {
                    m_AllFilesLoadedSuccessfully = false;
                    this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Error,true);
                }
                else
                {
                    // DOC, DOCX and RTF need Word, so they fail immediately when WordAppAvailable
                    // is false; HTML, HTM, TXT, PDF and XML always go to the worker. Any other
                    // extension starts nothing and leaves its row without an icon.
                    switch (objInfo.FileExt.ToUpper())
                    {
                        case "DOC":
                            if (this.m_WordAppAvailable)
                            {
                                this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);

                            }
                            else
                            {
                                m_AllFilesLoadedSuccessfully = false;
                                this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Error,false);
                            }
                            break;
                        case "DOCX":
                            if (this.m_WordAppAvailable)
                            {
                                this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            }
                            else
                            {
                                m_AllFilesLoadedSuccessfully = false;
                                this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Error,false);
                            }
                            break;
                        case "RTF":
                            if (this.m_WordAppAvailable)
                            {
                                this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);

                            }
                            else
                            {
                                m_AllFilesLoadedSuccessfully = false;
                                this.UpdateGridStatus(CTCCUtils.FileLoadingStatus.Error,false);
                            }
                            break;
                        case "HTML":
                            this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            break;
                        case "HTM":
                            this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            break;
                        case "TXT":
                            this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            break;
                        case "PDF":
                            this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            break;
                        case "XML":
                            this.bkFileLoader.RunWorkerAsync(objInfo.FilePath);
                            break;
                    }//end_switch
                }
                iFileIndex++;
            }

            // Set right after the last dispatch without waiting, so a still-running worker's
            // completion sees it and finishes the form.
            m_FilesProcessed = true;

            // Covers the case where no worker is left running, for example when the last file was
            // unsupported, so no completion handler will show the error; the btnOK.Visible check
            // keeps the message from being set a second time.
            if ((!this.bkFileLoader.IsBusy) && (!m_AllFilesLoadedSuccessfully) && (!this.btnOK.Visible))
            {
                this.lblCData.Text = "As shown above, some of the files could not be loaded. Either the file type is not supported or there has been an error in loading the file. Please place the cursor on the error icon to see the error.";
                this.btnOK.Visible = true;
                this.Text = "Error in loading some files";
            }
        }                

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Animates the bar rather than measuring progress: with Step 5 and a 500 ms interval it
        /// climbs from 0 to 100 in 20 ticks, about 10 seconds, then wraps to 0. Once all files are
        /// dispatched and the worker is idle, it is held at 100.
        /// </summary>
        private void tmrPGB_Tick(object sender, EventArgs e)
        {
            if (!this.m_FilesProcessed)
            {
                if (this.pgbStatus.Value == 100)
                {
                    this.pgbStatus.Value = 0;
                }
                this.pgbStatus.PerformStep();
            }
            else
            {
                if (!this.bkFileLoader.IsBusy)
                {
                    this.pgbStatus.Value = 100;
                }
                else
                {
                    if (this.pgbStatus.Value == 100)
                    {
                        this.pgbStatus.Value = 0;
                    }
                    this.pgbStatus.PerformStep();
                }
            }
        }

        /// <summary>
        /// Quits Word however the form closes, whether through the completion handler, the OK
        /// button or otherwise.
        /// </summary>
        private void frmFileLoaderStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.DisposeWord();
        }

        /// <summary>
        /// Returns the document variable named pObjReference, or null when the document has none.
        /// </summary>
        private Word.Variable GetVariable(Word.Document pDocument, object pObjReference)
        {
            try
            {
                return pDocument.Variables.Item(ref pObjReference);
            }
            catch
            {
                return null;
            }
        }
    }
}
