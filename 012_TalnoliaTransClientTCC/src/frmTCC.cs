/*
 * Builds the main tray window of a desktop translation client and decides, from the stored user
 * account, which tabs and settings it shows. The constructor reads the signed-in e-mail address
 * from the current user's registry, sorts the user into pro, corporate, activated or unrecognised,
 * and may show a welcome, registration or fallback dialog. If the user is accepted, it sets up
 * working folders, loads preferences through LoadProperties, fills the combos and grids, and
 * starts the timers. Corporate users get their preferences from a web service whose address is
 * read from the local-machine registry, while other users get theirs from the local user object.
 * Two file watchers then let other processes drive the form: a write to a marker file reopens the
 * window, and XML requests written to the Request folder are uploaded as jobs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCC.TalnoliaWS;
using _Word = Microsoft.Office.Interop.Word;
using System.Xml.Serialization;

using System.Net.Mail;
using System.Data.SqlClient;
using Talnolia.TransClient.TDM;
using mshtml;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.TCC;

namespace Talnolia.TransClient.TCC
{
	/// <summary>
	/// Summary description for frmTCC.
	/// </summary>
	public partial class frmTCC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Timer timerTCC;
		private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.TabPage tabJobStatus;
        private System.Windows.Forms.Button btnRemove;
        internal System.Windows.Forms.TabPage tabDownloadStatus;
        internal System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.DataGrid GrdJobStatus;
        private System.Windows.Forms.Label LblLogOnUserReadOnly;
        private System.Windows.Forms.Label LblLogOnUser;
        private System.Windows.Forms.Timer timerDictionaryDownloadInterval;
        internal System.Windows.Forms.TabPage tabDragAndDrop;
        internal System.Windows.Forms.TabPage tabProperty;
        private System.Windows.Forms.DataGrid GrdJobsToUpload;
        private System.Windows.Forms.Timer timerUploadAddInJobs;
        private System.Windows.Forms.DataGrid GrdDocument;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button BtnDelete;
        private System.Windows.Forms.Button BtnUploadToCS;
        private System.Windows.Forms.Button BtnBrowse;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown TxtJobStatusTimeInterval;
        private System.Windows.Forms.ComboBox cboHMS;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button BtnDictionaryDownload;
        private System.Windows.Forms.CheckBox ChkCSD;
        private System.Windows.Forms.CheckBox ChkDSD;
        private System.Windows.Forms.CheckBox ChkUSD;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label lblDestLang;
        private System.Windows.Forms.Label lblSrcLang;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox CboHDWInstallDictionary;
        private System.Windows.Forms.NumericUpDown TxtDictionaryDownloadInterval;
        private System.Windows.Forms.Button btnApplySettings;
        private System.Windows.Forms.Label LblDictionaryProfile;
        private System.Windows.Forms.Label LblFormality;
        private System.Windows.Forms.Label LblDocDictProfile;
        private System.Windows.Forms.Label LblDocFormality;
        private System.Windows.Forms.Label LblDocTarget;
        private System.Windows.Forms.Label LblDocSource;
        private string _FileExtn;
        private Talnolia.TransClient.Common.CTransLanguagePair _objLanguagePair;
        private DataGridTableStyle JobStatusTableStyle;
        private DataGridTextBoxColumn JobType;
	    private DataGridTextBoxColumn Date;
        private DataGridTextBoxColumn Time;
        private DataGridTextBoxColumn Document;
        private DataGridTextBoxColumn Status;
        private DataGrid.HitTestInfo hti;
        private System.Windows.Forms.Label lblConnectionStatus;
        private System.Windows.Forms.CheckBox ChkPropertyUseTranslationService;
        private System.Windows.Forms.NumericUpDown LstPropertyDocumentSize;
        private System.Windows.Forms.ComboBox CboPropertySourceLanguage;
        private System.Windows.Forms.ComboBox CboPropertyTargetLanguage;
        public System.Windows.Forms.ComboBox CboPropertyFormality;
        private System.Windows.Forms.ComboBox CboPropertyDictionaryProfile;
        private System.Windows.Forms.CheckBox ChkPropertyAllowAlternateTranslation;
        private System.Windows.Forms.Button BtnRestoreDefaults;
        private System.Windows.Forms.ComboBox CboDocumentSourceLanguage;
        private System.Windows.Forms.ComboBox CboDocumentTargetLanguage;
        private System.Windows.Forms.ComboBox CboDocumentDictionaryProfile;
        public System.Windows.Forms.ComboBox CboDocumentFormality;
        private System.Windows.Forms.CheckBox CboDocumentAllowAlternateTranalation;
        private System.Windows.Forms.Button btnPropertySave;
        private System.Windows.Forms.Button btnDocumentRestoreDefaults;
        private System.Data.DataSet DSSource;
        private System.Data.DataSet DSDropdownProfile;
        private System.Data.DataSet DSDropdownProfile1;
        private System.Windows.Forms.CheckBox chkPropertyNotifyMeImmediately;
        private System.Windows.Forms.CheckBox chkDetectLanguage;
        private System.Windows.Forms.CheckBox ChkCheckAll;
        private System.Data.DataTable m_dataTable;
        /// <summary>
        /// Web service client. In the code here it is created only for corporate users, once in the
        /// constructor and again in LoadProperties, and each time its Url is read from the
        /// local-machine registry.
        /// </summary>
        private Talnolia.TransClient.TCC.TalnoliaWS.CTransWebService _lws;
        private bool FetchAddInJobsRunning;
        private bool DownloadTranslatedFilesRunning;
        /// <summary>
        /// Re-entrancy guard around LoadJobStatus: it is set before the call and cleared
        /// afterwards, in the catch as well, so a caller that finds it true skips the load.
        /// </summary>
        private bool LoadJobStatusRunning;
        private bool _lIsTranslated;
        private int SelectedRowIndex;
        private System.Windows.Forms.Button BtnRefresh;
        private long _lcount;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItemOpen;
        private System.Windows.Forms.MenuItem menuItemClose;
        private System.Windows.Forms.MenuItem menuItemExit;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label lblMaximumSizeOfDocument;
        private System.Windows.Forms.MenuItem menuItemAboutUs;
        private System.Windows.Forms.Button btnTranslatedWebFilePath;
        private System.Windows.Forms.Label lblIETranslatedFilePath;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ProgressBar progressBarXofY;
        public System.Windows.Forms.Label XofY;
        public string myvar;
        private string strDirPath;

        /// <summary>
        /// Watches the Request folder for *.xml writes, while _FileWatcher_Open watches a single
        /// marker file. Both are set up only at the end of the constructor, so an early return
        /// leaves them idle.
        /// </summary>
        private FileSystemWatcher _FileWatcher = new FileSystemWatcher();
        private FileSystemWatcher _FileWatcher_Open = new FileSystemWatcher();
        protected DataSet JobStatusDS = new DataSet("authors");
        protected DataSet JobStatusDSTemp = new DataSet("authors");
        private bool _lAllowLoad = true;
        private int _HitRow = -1;
        /// <summary>
        /// Built from the install directory when fields are initialised, which happens before the
        /// constructor body runs.
        /// </summary>
        private string helpfile = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\TCCnew.chm";
        private _Word.ApplicationClass _WordApplication = null;
        private bool afterCurrentCellChanged = false;
        private int checkCol = 0;
        private CTransClientUser TransClientUser = new CTransClientUser();
        private CTransLocalization _TransLocalization = new CTransLocalization();
        private CTransConstants TransConstants = new CTransConstants();
        private CTransConfig _CTransConfig = new CTransConfig();
        /// <summary>
        /// Table style for the document grid. CustomizeDocumentGridView indexes its column styles 2
        /// through 6, so it needs at least seven column styles before that menu item is used.
        /// </summary>
        private DataGridTableStyle dgts = new DataGridTableStyle();
        private Talnolia.TransClient.TDM.CDictionaryProfile objDP = new Talnolia.TransClient.TDM.CDictionaryProfile();
        private string XMLFilePath = "";
        /// <summary>
        /// The working folders stay empty until the constructor fills them from the registry base
        /// folder, and only for an accepted user with a stored address.
        /// </summary>
        private string TempUploadDirectory = "";
        private string Talnolia_Request = "";
        private string Talnolia_Response = "";
        private string TempDownloadDirectory = "";
        private string TempPendingJobDirectory = "";
        private string Upload = "";
        private string UploadXMLRetValue = "";
        private string _EMailAddress = "";
        private string _TranslatedFileNames = "";
        private int _TranslatedFilesCount = 0;
        private string _BigFileNames = "";
        private int _BigFilesCount = 0;
        private string _lSourceLanguage = "";
        private string _lTargetLanguage = "";
        private string _lAllowAlternateTranslations = "";
        private string _lFormality = "";
        private string _lDictionaryProfile = "";
        private bool _IsFirstTime = true;
        private bool ClickStatus = false;
        private bool JobStatusClickStatus = false;
        private bool _DoNotTriggerEvent = false;
        private bool _lGetJobStatusFromCentralSite = false;
        /// <summary>
        /// Set when the user is unrecognised or rejected by the service. The constructor returns
        /// early as soon as it sees this set.
        /// </summary>
        private bool _Exit = false;
        /// <summary>
        /// True only when an activated user picks UpdateToPro in the registration dialog.
        /// </summary>
        private bool _UpdateToProORContinueAsLight = false;
        /// <summary>
        /// When true, the constructor skips the welcome, registration and fallback dialogs, so it
        /// never blocks on a modal window.
        /// </summary>
        private bool _OpenTCCByAddIn = false;

        /// <summary>
        /// Every early return leaves the form partly set up. The return for an unrecognised user
        /// comes before the tray icon and timer are enabled, and the return for a rejected
        /// corporate user turns them off again.
        /// </summary>
        public frmTCC(bool OpenTCCByAddIn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Stored before any branching, because each user-type branch checks it before showing
            // a modal dialog.
            _OpenTCCByAddIn = OpenTCCByAddIn;
            // Add ContextMenu for customize current view
            System.Windows.Forms.ContextMenu myContextMenu = new System.Windows.Forms.ContextMenu();
            // Right-clicking the document grid offers this single item, which runs
            // CustomizeDocumentGridView.
            System.Windows.Forms.MenuItem CustomizeMenuItem = new MenuItem("Customise Current View...");
            CustomizeMenuItem.Click += new System.EventHandler(this.CustomizeDocumentGridView);
            myContextMenu.MenuItems.Add(CustomizeMenuItem);
            GrdDocument.ContextMenu = myContextMenu;

            TransClientUser.GetFirstNonLightUser();
            _EMailAddress = GetRegistryCurrentUser();

            // Needs both a stored address and at least one known user. For example, an empty
            // registry value gives "" here, which takes the else branch: the fallback dialog
            // appears and _Exit is set.
            if (_EMailAddress != "" && TransClientUser.GetUsers().Length > 0)
            {
                TransClientUser.EmailAddress = _EMailAddress;

                if (TransClientUser.IsProUser)
                {
                    Talnolia.TransClient.Common.CTransUserRegistry transUserRegistry = new CTransUserRegistry();
                    string RetVal = "";
                    // Passing "True" as the default means a missing value still shows the welcome
                    // dialog. Only a value equal to "FALSE" without regard to case, such as
                    // "false" or "False", suppresses it.
                    transUserRegistry.GetRegistry(_EMailAddress, "WelcomeMSG", ref RetVal, "True");
                    if (RetVal.ToUpper() != "FALSE" && !_OpenTCCByAddIn)
                    {
                        frmPro f = new frmPro(_EMailAddress);
                        f.ShowDialog();
                    }
                    ChkDSD.Visible = false;
                    ChkCSD.Visible = false;
                    groupBox2.Visible = false;
                }
                else if (TransClientUser.IsCorpUser)
                {
                    // A failure to create the client or read its URL is only reported, and
                    // construction carries on. LoadProperties creates the client again later.
                    try
                    {
                        _lws = new TalnoliaWS.CTransWebService();
                        _lws.Url = _GetFromRegistry();
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage42"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Corporate users cannot change these settings, because LoadProperties takes
                    // them from the service.
                    ChkPropertyUseTranslationService.Enabled = false;
                    lblMaximumSizeOfDocument.Enabled = false;
                    LstPropertyDocumentSize.Enabled = false;
                    groupBox2.Visible = false;
                }
                else if (TransClientUser.IsActivatedUser)
                {
                    // Activated users cannot drop files onto the form.
                    this.AllowDrop = false;
                    if (!_OpenTCCByAddIn)
                    {
                        frmRegLight regLight = new frmRegLight();
                        regLight.ShowDialog();
                        if (regLight._RegLightResponseMode == RegLightResponseMode.UpdateToPro)
                        {
                            _UpdateToProORContinueAsLight = true;
                        }
                    }
                }
                else
                {
                    // Any user who is not pro, corporate or activated gets the fallback dialog,
                    // and construction stops here.
                    if (!_OpenTCCByAddIn)
                    {
                        frmOutlook f = new frmOutlook();
                        f.ShowDialog();
                    }
                    _Exit = true;
                    return;
                }

                // All three accepted user types reach this point, where these three tabs are
                // removed. The block below may add some of them back.
                TabControl.Controls.Remove(tabJobStatus);
                TabControl.Controls.Remove(tabDragAndDrop);
                TabControl.Controls.Remove(tabProperty);
                ChkDSD.Visible = false; ChkCSD.Visible = false;
                groupBox2.Visible = false;
            }
            else
            {
                if (!_OpenTCCByAddIn)
                {
                    frmOutlook f = new frmOutlook();
                    f.ShowDialog();
                }
                _Exit = true;
                return;
            }
            notifyIcon1.Visible = true;
            _TransLocalization.SetLocalizationLanguage(TransClientUser.LocalisationLanguageId.ToString());
            _TransLocalization.LoadResourceStrings("Talnolia.TransClient.TCC.TCCStrings");
            timerTCC.Enabled = true;

            // This reads the checkbox as it stands now, from the designer or the branches above,
            // because LoadProperties sets it only further down. Removing all four tabs and adding
            // them back fixes their order as job status, download status and properties. Light
            // users get only the download status tab.
            if (ChkPropertyUseTranslationService.Checked == false)
            {
                TabControl.Controls.Remove(tabDragAndDrop);
                TabControl.Controls.Remove(tabJobStatus);
                TabControl.Controls.Remove(tabDownloadStatus);
                TabControl.Controls.Remove(tabProperty);

                if (!(TransClientUser.IsLightUser == true))
                {
                    TabControl.Controls.Add(tabJobStatus);
                }
                TabControl.Controls.Add(tabDownloadStatus);
                if (!(TransClientUser.IsLightUser == true))
                {
                    TabControl.Controls.Add(tabProperty);
                }
            }
            // Rewinds the user object's shared stream to its start.
            TransClientUser.StreamGlobal.Position = 0;

            if (_EMailAddress.ToString() == "")
            {
                TabControl.Enabled = false;
                return;
            }
            else
            {
                TabControl.Enabled = true;
                LblLogOnUser.Text = _EMailAddress.ToString();
                // Derives the upload, request, response and download folders, plus the pending-job
                // folder, all under the registry base folder.
                string strBasePath = Talnolia.TransClient.Common.CTransRegistry.GetFolderPath();
                TempUploadDirectory = strBasePath + "\\Talnolia\\Uploaded";
                Talnolia_Request = strBasePath + "\\Talnolia\\Request";
                Talnolia_Response = strBasePath + "\\Talnolia\\Response";
                TempDownloadDirectory = strBasePath + "\\Talnolia\\Download";
                TempPendingJobDirectory = strBasePath + "\\Talnolia";

                // LoadProperties sets _Exit when the service rejects a corporate user. In that
                // case the timer stops, the tray icon is hidden and construction ends before the
                // watchers are set up.
                LoadProperties();
                if (_Exit)
                {
                    timerTCC.Enabled = false;
                    notifyIcon1.Visible = false;
                    return;
                }
                LoadCombobox();
                LoadDocumentDataGrid();
                _StartDictionaryDownloadTimer();
                // Job status is loaded at startup unless the GetStatusURL setting is an empty
                // string.
                if (System.Configuration.ConfigurationSettings.AppSettings["GetStatusURL"] != "")
                {
                    try
                    {
                        if (LoadJobStatusRunning != true)
                        {
                            LoadJobStatusRunning = true;
                            LoadJobStatus();
                            LoadJobStatusRunning = false;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Cleared here so that a failed load does not block later loads. The
                        // exception itself is discarded.
                        LoadJobStatusRunning = false;
                    }
                }
            }

            // A LastWrite change to this one marker file brings the window up through
            // _menuItemOpen_Click.
            _FileWatcher_Open.Filter = "TCCFileWatcherToOpen.txt";
            // The watchers take the folder as it is (MONO_IOMAP does not map it), so the
            // separators are made the system's own.
            _FileWatcher_Open.Path = (Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\TCC\\").Replace('\\', Path.DirectorySeparatorChar);
            _FileWatcher_Open.Changed += new FileSystemEventHandler(_menuItemOpen_Click);
            _FileWatcher_Open.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            _FileWatcher_Open.EnableRaisingEvents = true;

            // Any XML written to the Request folder starts an upload through
            // _FileWatcher_OnChange.
            _FileWatcher.Filter = "*.xml";
            _FileWatcher.Path = Talnolia_Request.Replace('\\', Path.DirectorySeparatorChar);
            _FileWatcher.Changed += new FileSystemEventHandler(_FileWatcher_OnChange);
            _FileWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            _FileWatcher.EnableRaisingEvents = true;
            string[] files;
            // Files that were already in the folder before the watcher was enabled raise no event,
            // so they are uploaded here once. Job status is then refreshed under the same guard as
            // above.
            files = Directory.GetFiles(Talnolia_Request, "*.xml");
            if (files.Length > 0)
            {
                UploadAddInJobs();
                try
                {
                    if (LoadJobStatusRunning != true)
                    {
                        LoadJobStatusRunning = true;
                        LoadJobStatus();
                        LoadJobStatusRunning = false;
                    }
                }
                catch (System.Exception ex)
                {
                    LoadJobStatusRunning = false;
                }
            }
		}

        /// <summary>
        /// Shows the column-choice dialog and, only when it closes with OK, applies the user's
        /// saved column flags to the document grid's table style.
        /// </summary>
        public void CustomizeDocumentGridView(object sender, System.EventArgs e)
        {
            CustomizeCurrentView customizeView = new CustomizeCurrentView(_EMailAddress);
            customizeView.ShowDialog();
            if (customizeView.ViewMode == CustomizeViewDialogMode.OK)
            {
                dgts.MappingName = "Task";
                // Reassigned so that the Display flags read below refer to the signed-in user.
                TransClientUser.EmailAddress = _EMailAddress;
                // A width of 0 hides a column. For example, if DisplaySourceColumnForTCC is false,
                // column 2 gets width 0; if it is true, the column gets width 100. Columns 2 to 6
                // are source, target, formality, alternate translations and size.
                dgts.GridColumnStyles[2].Width = TransClientUser.DisplaySourceColumnForTCC ? 100 : 0;
                dgts.GridColumnStyles[3].Width = TransClientUser.DisplayTargetColumnForTCC ? 100 : 0;
                dgts.GridColumnStyles[4].Width = TransClientUser.DisplayFormalityColumnForTCC ? 52 : 0;
                dgts.GridColumnStyles[5].Width = TransClientUser.DisplayAllowAlternateTranslationsColumnForTCC ? 150 : 0;
                dgts.GridColumnStyles[6].Width = TransClientUser.DisplaySizeColumnForTCC ? 50 : 0;
            }
        }

        /// <summary>
        /// Opens HKCU\Software\Talnolia for writing and creates the key if it is missing. The
        /// result is "" on any failure or missing value and is never null, which the constructor's
        /// != "" check relies on.
        /// </summary>
        private string GetRegistryCurrentUser()
        {
            string EMailAddress = "";
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                // Ensures the subkey exists, so the OpenSubKey on the next line finds it.
                key.CreateSubKey("Talnolia");
                Microsoft.Win32.RegistryKey key1 = key.OpenSubKey("Talnolia", true);
                try
                {
                    // A value that is not a string throws InvalidCastException, which the inner
                    // catch turns into "".
                    EMailAddress = (string)key1.GetValue("EMailAddress");
                    if (EMailAddress == null)
                    {
                        EMailAddress = "";
                    }
                }
                catch (System.Exception exp)
                {
                    return "";
                }

            }
            catch (System.Exception exp)
            {
                return "";
            }

            return EMailAddress;
        }

        /// <summary>
        /// Reads the URL value under HKLM\Software\Talnolia\WS. If the subkey is missing, key1 is
        /// null, and the resulting exception is caught, so this returns "" rather than null.
        /// </summary>
        private string _GetFromRegistry()
        {
            string URL = "";
            try
            {
                // Opened read-only, unlike the current-user key.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
                Microsoft.Win32.RegistryKey key1 = key.OpenSubKey("Talnolia\\WS");
                URL = (string)key1.GetValue("URL");
                if (URL == null)
                {
                    URL = "";
                }
            }
            catch (System.Exception exp)
            {
                return "";
            }
            return URL;
        }

        /// <summary>
        /// Fills the Properties tab from the web service for corporate users and from the local
        /// user object for everyone else, then binds the dictionary profile lists. The constructor
        /// checks _Exit right after this call.
        /// </summary>
        private void LoadProperties()
        {
            if (TransClientUser.IsCorpUser)
            {

                try
                {
                    _lws = new TalnoliaWS.CTransWebService();
                    _lws.Url = _GetFromRegistry();
                    // The service returns "" for an account it does not know, which ends the
                    // session.
                    if (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Use_Translation_Service_For_TCC) == "")
                    {
                        System.Windows.Forms.MessageBox.Show("The User : " + TransClientUser.EmailAddress + " is not valid. Please contact Administrator", "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _Exit = true;
                        return;
                    }
                    // "1" turns on the translation service. The preference is fetched again for
                    // each comparison, so this path calls the service up to three times for it.
                    if (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Use_Translation_Service_For_TCC) == "1")
                    {
                        ChkPropertyUseTranslationService.Checked = true;
                        LstPropertyDocumentSize.Enabled = false;
                    }
                    else
                    {
                        // The account is also rejected when translation is off and both
                        // difference-sending preferences are "0".
                        if (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Use_Translation_Service_For_TCC) == "0"
                            && _lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Send_Differences_Before_Start_Compositing) == "0"
                            && _lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Send_Differences_Before_Final_Download) == "0")
                        {
                            System.Windows.Forms.MessageBox.Show("The User : " + TransClientUser.EmailAddress + " is not valid. Please contact Administrator", "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _Exit = true;
                            return;
                        }

                        // Translation is off, so every control that configures it is disabled.
                        ChkPropertyUseTranslationService.Checked = false;
                        CboPropertySourceLanguage.Enabled = false;
                        CboPropertyTargetLanguage.Enabled = false;
                        LstPropertyDocumentSize.Enabled = false;
                        CboPropertyFormality.Enabled = false;
                        CboPropertyFormality.Enabled = false;
                        CboPropertyDictionaryProfile.Enabled = false;
                        ChkPropertyAllowAlternateTranslation.Enabled = false;
                        chkPropertyNotifyMeImmediately.Enabled = false;
                        chkDetectLanguage.Enabled = false;
                        BtnBrowse.Enabled = false;
                    }
                }
                catch
                {
                    // Any service failure above is reported, and the method returns without
                    // setting _Exit. The remaining settings keep their current values, and the
                    // constructor continues.
                    System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage42"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                // Non-corporate users take the setting from the local user object.
                if (TransClientUser.UseTranslationServiceForTCC == true)
                {
                    ChkPropertyUseTranslationService.Checked = true;
                }
                else
                {
                    ChkPropertyUseTranslationService.Checked = false;
                    CboPropertySourceLanguage.Enabled = false;
                    CboPropertyTargetLanguage.Enabled = false;
                    LstPropertyDocumentSize.Enabled = false;
                    CboPropertyFormality.Enabled = false;
                    CboPropertyFormality.Enabled = false;
                    CboPropertyDictionaryProfile.Enabled = false;
                    ChkPropertyAllowAlternateTranslation.Enabled = false;
                    chkPropertyNotifyMeImmediately.Enabled = false;
                    chkDetectLanguage.Enabled = false;
                    BtnBrowse.Enabled = false;
                }
            }
            if (TransClientUser.IsCorpUser == true)
            {
                try
                {
                    // The service value is rounded to a whole number: "12.6" becomes 13, and
                    // "12.5" becomes 12 under decimal.Round's default to-even rule. Text that is
                    // empty or not a number, or a value outside the control's range, throws. The
                    // empty catch swallows that and leaves the control's current value.
                    LstPropertyDocumentSize.Value = decimal.Round(Convert.ToDecimal(_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.MaximumSizeOfDocument)), 0);
                    LstPropertyDocumentSize.Enabled = false;
                }
                catch (System.Exception ex)
                {

                }
            }
            else
            {
                LstPropertyDocumentSize.Value = (decimal)TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC;
            }

            try
            {
                // Fetched twice to give two separate tables. Combos bound to the same table on one
                // form share a currency manager, so selecting in one would move the other.
                DSDropdownProfile = objDP.GetProfiles(TransClientUser.EmailAddress);
                DSDropdownProfile1 = objDP.GetProfiles(TransClientUser.EmailAddress);

                CboPropertyDictionaryProfile.DataSource = DSDropdownProfile.Tables[0];
                CboPropertyDictionaryProfile.DisplayMember = "P_Name";
                CboPropertyDictionaryProfile.ValueMember = "P_GUID";
                // Setting Text selects the item whose P_Name matches the saved profile name.
                CboPropertyDictionaryProfile.Text = TransClientUser.DictionaryProfileForTCC;

                CboDocumentDictionaryProfile.DataSource = DSDropdownProfile1.Tables[0];
                CboDocumentDictionaryProfile.DisplayMember = "P_Name";
                CboDocumentDictionaryProfile.ValueMember = "P_GUID";
            }
            catch (System.Exception ex)
            {

            }

            // These corporate calls are outside any try, so a service failure here propagates out
            // of LoadProperties.
            if (TransClientUser.IsCorpUser == true)
            {
                // A service value of "0" selects index 0, and anything else selects index 1. For
                // other users, FormalityForTCC true selects index 0.
                if (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Formality_For_TCC) == "0")
                {
                    CboPropertyFormality.SelectedIndex = 0;
                }
                else
                {
                    CboPropertyFormality.SelectedIndex = 1;
                }
                CboPropertyFormality.Enabled = false;
            }
            else if (TransClientUser.FormalityForTCC == true)
            {
                CboPropertyFormality.SelectedIndex = 0;
            }
            else
            {
                CboPropertyFormality.SelectedIndex = 1;
            }

            if (TransClientUser.IsCorpUser == true)
            {
                // Only the exact string "1" checks the box. Any other value, including "",
                // unchecks it.
                ChkPropertyAllowAlternateTranslation.Checked = (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.MultiMode_Translation_For_TCC).Equals("1"));
                ChkPropertyAllowAlternateTranslation.Enabled = false;
            }
            else if (TransClientUser.MultiModeTranslationForTCC == true)
            {
                ChkPropertyAllowAlternateTranslation.Checked = true;
            }
            else
            {
                ChkPropertyAllowAlternateTranslation.Checked = false;
            }

            // These two settings come from the local user object for every user type.
            if (TransClientUser.NotifyMeImmediately == true)
            {
                chkPropertyNotifyMeImmediately.Checked = true;
            }
            else
            {
                chkPropertyNotifyMeImmediately.Checked = false;
            }
            if (TransClientUser.DetectLanguageForTCC == true)
            {
                chkDetectLanguage.Checked = true;
            }
            else
            {
                chkDetectLanguage.Checked = false;
            }
        }

        /// <summary>
        /// Runs on a watcher thread, not the UI thread. The status flag is set only when
        /// UploadAddInJobs returns without throwing, and otherwise the exception message is shown.
        /// </summary>
        private void _FileWatcher_OnChange(object source, FileSystemEventArgs e)
        {
            try
            {
                UploadAddInJobs();
                _lGetJobStatusFromCentralSite = true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void _menuItemOpen_Click(object source, FileSystemEventArgs e)
        {
            // Watcher events arrive on another thread, so the call is posted to the UI thread.
            // There it re-enters this method, where InvokeRequired is false.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FileSystemEventHandler(_menuItemOpen_Click), new object[] { source, e });
                return;
            }
            try
            {
                // The file event arguments are passed on as the plain EventArgs the menu handler
                // takes.
                menuItemOpen_Click(source, e);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, while the base class
			// is always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
