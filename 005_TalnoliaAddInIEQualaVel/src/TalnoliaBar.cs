/*
 * Hosts a horizontal browser toolbar that sends the page being viewed off for translation. On Load
 * it finds the first non-light user, localizes every caption and message from that user's
 * localisation id, fills the language-pair combo and enables controls from the user's settings;
 * corporate users refresh those settings from a web service before most actions. Translate checks
 * the page's word count, may auto-detect the source language, rewrites relative links in the live
 * page to absolute ones, saves the HTML to a uniquely named request file, starts the command
 * center if needed and submits. _breakURL must precede _ProcessInnerHTML, since _ChangeRef reads
 * the fields it sets.
 */
using System;
using System.Windows.Forms;

using System.Web;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.Data;
using BandObjectLib;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

using System.Collections;
using System.Security.Policy;
using System.Diagnostics;
using System.Security.Permissions;


using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;

using Microsoft.Win32;
using mshtml;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using TalnoliaWS = Talnolia.TransClient.TCC.TalnoliaWS;

namespace Talnolia.AddIn.IE.QualaVel
{
    /// <summary>
    /// BandObjectLib's attribute declares this control as a horizontal explorer toolbar band titled
    /// "Talnolia Bar", and the Guid attribute below gives the class its fixed COM identity.
    /// </summary>
    [BandObject( "Talnolia Bar", BandObjectStyle.ExplorerToolbar | BandObjectStyle.Horizontal, HelpText = "QualaVel" )]
    [Guid( "58102AAC-0F17-44e5-815B-27BCD726C90D" )]

    public class TalnoliaBar : BandObject
    {
        /// <summary>
        /// Combo value of the automatic-detection entry. Every other value built in _LoadComboBox
        /// joins two ids with ';', so a value equal to "0" can only come from this entry.
        /// </summary>
        private const string CONST_AUTOMATIC_DETECT = "0";

        /// <summary>
        /// Localized texts, null until _localizeOnLoad assigns them. If the user's localisation id
        /// matches none of its cases, they stay null, including the caption used by every message
        /// box.
        /// </summary>
        private string _Talnolia_Information , _Message1, _Message2, _Message3, _Message4, _Message4_1, _Message6_1, _Message6_2, _Message6_3, _Message6_3a;
        /// <summary>
        /// English default that each localization case replaces with its own text.
        /// </summary>
        private string _MessageLanguageNotDetected = "Language could not be detected";
        
        /// <summary>
        /// Besides being shown to the user, this text doubles as a sentinel: _AutoDetect returns it
        /// when no page source is available, and both click handlers compare the detection result
        /// against it by plain string equality.
        /// </summary>
        private string _Message5 = "";
        
        private Hashtable myHT = new Hashtable( );
        /// <summary>
        /// Replaced by a fresh instance in TalnoliaBar_Load; the handlers read the user's settings
        /// and limits from whichever instance is current.
        /// </summary>
        private Talnolia.TransClient.Common.CTransClientUser _objUser = new CTransClientUser( );
        /// <summary>
        /// Set from GetFirstNonLightUser in Load; while it is "", Load skips localization, combo
        /// filling and enabling, so the bar stays hidden.
        /// </summary>
        private string _UserEmailAddress = "";
        /// <summary>
        /// Separator placed between source and target names in combo texts and in the auto-detect
        /// confirmation message.
        /// </summary>
        private string _LocalizeTo = " To ";

        /// <summary>
        /// Display text of the automatic-detection entry that _LoadComboBox always adds.
        /// </summary>
        private string _LocalizeAutoDetect = "<Automatically Detect>";
        internal System.Windows.Forms.ToolTip toolTip1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label MainDisplay;
        private System.Windows.Forms.Button btnTranslate;
        private System.Windows.Forms.Button btnALI;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnProperty;
        private System.Windows.Forms.ComboBox cmbSourceLanguage;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private string _RootURL = "";
        /// <summary>
        /// Current page's URL up to and including its last '/', written by _breakURL and prefixed
        /// by _ChangeRef to relative references.
        /// </summary>
        private string _PathURL = "";

        /// <summary>
        /// Web service proxy, recreated with the registry URL on every _SetCorpData call.
        /// </summary>
        private TalnoliaWS.CTransWebService _TalnoliaWS;
        /// <summary>
        /// Created in Load with the user's localisation id; supplies localized language names, the
        /// available pairs and the ids that go into combo values.
        /// </summary>
        private CTransLanguagePair _objLanguagePair;
        /// <summary>
        /// Source language names from _objLanguagePair, kept from the last _LoadComboBox run.
        /// </summary>
        private string[] _SourceLanguages;

        /// <summary>
        /// Shown when the page text cannot be obtained or when translation fails with an
        /// InvalidCastException.
        /// </summary>
        private string _lMessage7 = "";
        /// <summary>
        /// Shown when a corporate user's translation service for the browser is switched off.
        /// </summary>
        private string _lMessage8TB = "";

        public TalnoliaBar()
        {
            
           // Only builds the controls; user-dependent setup happens in TalnoliaBar_Load once the
           // control is loaded.
           InitializeComponent();


        }

        // Implement BandObject
        protected override void Dispose( bool disposing )
        {
            // components owns imageList1 and toolTip1, which were constructed with it, so
            // disposing it releases both.
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Places every control at a fixed pixel offset on one row: label at 0, combo at 152,
        /// Translate at 320, Detect Language at 416, then the Properties, Help and About icon
        /// buttons at 536, 560 and 584. Each button takes its picture from imageList1 by
        /// ImageIndex, and the image strip is read from the embedded resources. The Load handler
        /// subscribed at the end does all setup that needs the user.
        /// </summary>
        private void InitializeComponent( )
        {
            this.components = new System.ComponentModel.Container( );
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TalnoliaBar ) );
            this.btnTranslate = new System.Windows.Forms.Button( );
            this.imageList1 = new System.Windows.Forms.ImageList( this.components );
            this.btnALI = new System.Windows.Forms.Button( );
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.btnHelp = new System.Windows.Forms.Button( );
            this.btnAbout = new System.Windows.Forms.Button( );
            this.btnProperty = new System.Windows.Forms.Button( );
            this.cmbSourceLanguage = new System.Windows.Forms.ComboBox( );
            this.MainDisplay = new System.Windows.Forms.Label( );
            this.helpProvider1 = new System.Windows.Forms.HelpProvider( );
            this.SuspendLayout( );
            // 
            // btnTranslate
            // 
            this.btnTranslate.BackColor = System.Drawing.Color.Transparent;
            this.btnTranslate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnTranslate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btnTranslate.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnTranslate.ImageIndex = 3;
            this.btnTranslate.ImageList = this.imageList1;
            this.btnTranslate.ImeMode = System.Windows.Forms.ImeMode.On;
            this.btnTranslate.Location = new System.Drawing.Point( 320, 0 );
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.Size = new System.Drawing.Size( 96, 21 );
            this.btnTranslate.TabIndex = 2;
            this.btnTranslate.Text = "Translate";
            this.btnTranslate.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip( this.btnTranslate, "Translate (Talnolia)" );
            this.btnTranslate.UseVisualStyleBackColor = false;
            this.btnTranslate.Click += new System.EventHandler( this.btnTranslate_Click );
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Red;
            this.imageList1.Images.SetKeyName( 0, "" );
            this.imageList1.Images.SetKeyName( 1, "" );
            this.imageList1.Images.SetKeyName( 2, "" );
            this.imageList1.Images.SetKeyName( 3, "" );
            this.imageList1.Images.SetKeyName( 4, "" );
            this.imageList1.Images.SetKeyName( 5, "" );
            this.imageList1.Images.SetKeyName( 6, "" );
            this.imageList1.Images.SetKeyName( 7, "" );
            // 
            // btnALI
            // 
            this.btnALI.BackColor = System.Drawing.SystemColors.Control;
            this.btnALI.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnALI.ForeColor = System.Drawing.Color.Black;
            this.btnALI.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnALI.ImageIndex = 4;
            this.btnALI.ImageList = this.imageList1;
            this.btnALI.ImeMode = System.Windows.Forms.ImeMode.On;
            this.btnALI.Location = new System.Drawing.Point( 416, 0 );
            this.btnALI.Name = "btnALI";
            this.btnALI.Size = new System.Drawing.Size( 120, 21 );
            this.btnALI.TabIndex = 3;
            this.btnALI.Text = "Detect Language";
            this.btnALI.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip( this.btnALI, "Detect Language" );
            this.btnALI.UseVisualStyleBackColor = false;
            this.btnALI.Click += new System.EventHandler( this.btnALI_Click );
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 200;
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnHelp.ForeColor = System.Drawing.Color.Black;
            this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnHelp.ImageIndex = 6;
            this.btnHelp.ImageList = this.imageList1;
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.On;
            this.btnHelp.Location = new System.Drawing.Point( 560, 0 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 21, 21 );
            this.btnHelp.TabIndex = 20;
            this.btnHelp.Tag = "HELP";
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip( this.btnHelp, "HELP" );
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler( this.btnHelp_Click );
            // 
            // btnAbout
            // 
            this.btnAbout.BackColor = System.Drawing.SystemColors.Control;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAbout.ForeColor = System.Drawing.Color.Black;
            this.btnAbout.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAbout.ImageIndex = 7;
            this.btnAbout.ImageList = this.imageList1;
            this.btnAbout.ImeMode = System.Windows.Forms.ImeMode.On;
            this.btnAbout.Location = new System.Drawing.Point( 584, 0 );
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size( 21, 21 );
            this.btnAbout.TabIndex = 21;
            this.btnAbout.Tag = "About Talnolia";
            this.btnAbout.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip( this.btnAbout, "About Talnolia" );
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler( this.btnAbout_Click );
            // 
            // btnProperty
            // 
            this.btnProperty.BackColor = System.Drawing.SystemColors.Control;
            this.btnProperty.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnProperty.ForeColor = System.Drawing.Color.Black;
            this.btnProperty.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnProperty.ImageIndex = 5;
            this.btnProperty.ImageList = this.imageList1;
            this.btnProperty.ImeMode = System.Windows.Forms.ImeMode.On;
            this.btnProperty.Location = new System.Drawing.Point( 536, 0 );
            this.btnProperty.Name = "btnProperty";
            this.btnProperty.Size = new System.Drawing.Size( 21, 21 );
            this.btnProperty.TabIndex = 19;
            this.btnProperty.Tag = "Property";
            this.btnProperty.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip( this.btnProperty, "Properties" );
            this.btnProperty.UseVisualStyleBackColor = false;
            this.btnProperty.Click += new System.EventHandler( this.btnProperty_Click );
            // 
            // cmbSourceLanguage
            // 
            this.cmbSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSourceLanguage.ItemHeight = 14;
            this.cmbSourceLanguage.Location = new System.Drawing.Point( 152, 0 );
            this.cmbSourceLanguage.MaxDropDownItems = 10;
            this.cmbSourceLanguage.Name = "cmbSourceLanguage";
            this.cmbSourceLanguage.Size = new System.Drawing.Size( 168, 22 );
            this.cmbSourceLanguage.TabIndex = 1;
            // 
            // MainDisplay
            // 
            this.MainDisplay.ForeColor = System.Drawing.Color.Black;
            this.MainDisplay.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MainDisplay.Location = new System.Drawing.Point( 0, 0 );
            this.MainDisplay.Name = "MainDisplay";
            this.MainDisplay.Size = new System.Drawing.Size( 152, 21 );
            this.MainDisplay.TabIndex = 8;
            this.MainDisplay.Text = "| Translate from:";
            this.MainDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "D:\\Talnolia\\IEnew.chm";
            // 
            // TalnoliaBar
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add( this.btnAbout );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnProperty );
            this.Controls.Add( this.MainDisplay );
            this.Controls.Add( this.cmbSourceLanguage );
            this.Controls.Add( this.btnALI );
            this.Controls.Add( this.btnTranslate );
            this.Font = new System.Drawing.Font( "Times New Roman", 8.25F );
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MaxSize = new System.Drawing.Size( 500, 24 );
            this.MinSize = new System.Drawing.Size( 150, 24 );
            this.Name = "TalnoliaBar";
            this.Size = new System.Drawing.Size( 664, 24 );
            this.Title = "Talnolia";
            this.toolTip1.SetToolTip( this, "Talnolia Tool Bar" );
            this.Load += new System.EventHandler( this.TalnoliaBar_Load );
            this.ResumeLayout( false );
        }

        #endregion

        #region my functions here

        /// <summary>
        /// Applies one flag to the combo, all five buttons and the bar's own visibility. Load calls
        /// it with false first, so the bar stays hidden and inert until a user is found.
        /// </summary>
        private void _EnableDisableAll( bool pEnableDisableFlag )
        {
            // Errors are logged and shown in a box captioned with _Talnolia_Information, the
            // pattern most handlers below follow.
            try
            {
                cmbSourceLanguage.Enabled = pEnableDisableFlag;
                btnTranslate.Enabled = pEnableDisableFlag;
                btnALI.Enabled = pEnableDisableFlag;
                btnProperty.Enabled = pEnableDisableFlag;
                btnHelp.Enabled = pEnableDisableFlag;
                btnAbout.Enabled = pEnableDisableFlag;
                this.Visible = pEnableDisableFlag;
            }
            catch( Exception ex )
            {

                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }

        /// <summary>
        /// Sets the combo, Translate and Detect Language from the flag but then forces the bar
        /// visible and Properties, Help and About enabled. With false, the properties dialog
        /// therefore stays reachable while translation is switched off.
        /// </summary>
        private void _EnableDisable( bool pEnableDisableFlag )
        {
            try
            {
                // Must run before the overrides below; called after them it would hide the bar and
                // disable the three buttons again.
                _EnableDisableAll( pEnableDisableFlag );
                this.Visible = true;
                btnProperty.Enabled = true;
                btnHelp.Enabled = true;
                btnAbout.Enabled = true;
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }

        #endregion

        /// <summary>
        /// Reads the open command registered for iexplore.exe and returns the text between its
        /// first pair of double quotes, e.g. "\"path\\iexplore.exe\" %1" splits into "",
        /// "path\\iexplore.exe" and " %1", giving the middle part. A missing key returns ""; a
        /// value without a quote fails at index 1 and also ends in "" after the error is shown.
        /// </summary>
        private string _GetIexplorer( )
        {
            try
            {
                string _RegistryBrowserPath;

                string _IEPath = "";
                string[] _IEPathArray = null;
                RegistryKey _RegistryKeyApplications;
                _RegistryKeyApplications = Registry.ClassesRoot.OpenSubKey( "Applications\\iexplore.exe\\shell\\open\\command" );
                if( _RegistryKeyApplications != null )
                {
                    _RegistryBrowserPath = (string)_RegistryKeyApplications.GetValue( "" );
                    char[] _TempArr = {'"'};
                    _IEPathArray = _RegistryBrowserPath.Split( _TempArr );
                    _IEPath = _IEPathArray[ 1 ];
                }
                return _IEPath;
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );

                return "";
            }
        }

        /// <summary>
        /// Starts the given executable directly with the URL as its argument, without the shell and
        /// without a window, with standard output redirected. Returns what Process.Start reports,
        /// or false after logging and showing any error.
        /// </summary>
        private bool _StartNewProcess( string exeNamePath, string strURL )
        {
            try
            {
                Process p = new Process( );

                p.StartInfo.FileName = exeNamePath;
                p.StartInfo.Arguments = strURL;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;

                return p.Start( );
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
                return false;
            }
        }

        /// <summary>
        /// Order matters here: the bar is hidden first, the user is found, texts are localized, the
        /// pair object is built with the same localisation id, corporate settings are refreshed,
        /// controls are enabled from the service flag, and only then is the combo filled.
        /// _localizeOnLoad must run before _LoadComboBox because the combo texts are built from
        /// _LocalizeAutoDetect and _LocalizeTo.
        /// </summary>
        private void TalnoliaBar_Load( object sender, EventArgs e )
        {
            try
            {
                // The help file is looked up in the install directory named in the registry.
                helpProvider1.HelpNamespace = CTransRegistry.GetDirectoryNameFromRegistry( ) + "\\IEnew.chm";
                _EnableDisableAll( false );
                _objUser = new CTransClientUser( );
                _UserEmailAddress = _objUser.GetFirstNonLightUser( );
                if( _UserEmailAddress != "" )
                {
                    // The email is assigned before any per-user property below is read.
                    _objUser.EmailAddress = _UserEmailAddress;

                    _localizeOnLoad( _objUser.LocalisationLanguageId );

                    _objLanguagePair = new CTransLanguagePair( _objUser.LocalisationLanguageId );

                    // _SetCorpData rethrows its errors, so a failing web service lands in this
                    // method's catch and the enabling and combo filling below are skipped, leaving
                    // the bar hidden.
                    if( _objUser.IsCorpUser )
                    {
                        _SetCorpData( );
                    }
                    // The service flag read here is the one _SetCorpData just replaced for
                    // corporate users.
                    if( _objUser.UseTranslationServiceForInternetExplorer )
                    {
                        _EnableDisable( true );
                    }
                    else
                    {
                        _EnableDisable( false);
                    }
                    cmbSourceLanguage.Items.Clear( );
                    _LoadComboBox( );
                }
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }

        /// <summary>
        /// Refreshes three settings of a corporate user from the web service, each queried by email
        /// with an ETrans_WSQueryString id: the browser translation flag, the word limit and the
        /// target language. It runs on Load and again before each Translate and Properties action,
        /// so those actions see current values. Errors are logged and rethrown to the caller.
        /// </summary>
        private void _SetCorpData( )
        {
            try
            {
                _TalnoliaWS = new TalnoliaWS.CTransWebService( );
                _TalnoliaWS.Url = _GetFromRegistry( );
                // The flag becomes true only when the service answers exactly "1"; any other reply
                // turns the service off.
                _objUser.UseTranslationServiceForInternetExplorer = (_TalnoliaWS.QueryUserPreferences( _objUser.EmailAddress, (int) ETrans_WSQueryString.TranslationServiceForIE ).Equals( "1" )) ? true : false;

                string _MaximumSizeOfaWebPage = "0";
                _MaximumSizeOfaWebPage = _TalnoliaWS.QueryUserPreferences( _objUser.EmailAddress, (int)ETrans_WSQueryString.MaximumSizeOfaWebPage);
                try
                {
                    // A reply that is not a valid Int32 makes the limit 0, and with a limit of 0
                    // btnTranslate_Click refuses any page of one or more words for a corporate
                    // user.
                    _objUser.MaximumSizeOftheWebPage = Convert.ToInt32( _MaximumSizeOfaWebPage );
                }
                catch
                {
                    _objUser.MaximumSizeOftheWebPage = 0;
                }
                // Stored unchanged; btnTranslate_Click joins it with the detected id as
                // "detected;target" and looks that up among the combo values, so it has to be in
                // the same id form GetCultureInfoId produces.
                string _TargetLanguageForInternetExplorer = (string)_TalnoliaWS.QueryUserPreferences( _objUser.EmailAddress, (int) ETrans_WSQueryString.TargetLanguageForIE );

                _objUser.TargetLanguageForInternetExplorer = _TargetLanguageForInternetExplorer;

            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                throw ex;
            }
        }

        /// <summary>
        /// Reads the web service URL from HKLM\Software\Talnolia\WS, value "URL". A missing key
        /// fails inside the try and yields "", as does a missing value.
        /// </summary>
        private string _GetFromRegistry( )
        {
            string _TransClientWSURL = "";
            try
            {
                RegistryKey _RegistryKeySoftware;
                _RegistryKeySoftware = Registry.LocalMachine.OpenSubKey( "Software" );
                RegistryKey _RegistryKeyTalnoLia;
                _RegistryKeyTalnoLia = _RegistryKeySoftware.OpenSubKey( @"Talnolia\WS" );
                _TransClientWSURL = (string)_RegistryKeyTalnoLia.GetValue( "URL" );
                if( _TransClientWSURL == null )
                    _TransClientWSURL = "";
            }
            catch( Exception ex )
            {
                // Only logged, unlike most failures here; _SetCorpData then assigns the empty
                // string as the proxy's Url.
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                return "";
            }
            return _TransClientWSURL;
        }

        /// <summary>
        /// Counts the non-empty pieces left after splitting on space, comma, semicolon, period,
        /// colon, question mark, tab, newline and both parentheses. "Hello, world (again)" splits
        /// into "Hello", "", "world", "", "again", "" and yields 3. The text must not be null; the
        /// caller checks that first.
        /// </summary>
        internal static int GetNumberOfWords( string pBody )
        {
            int _NumberOfWords = 0;
            string strTemp = " ,;.:?\t\n()";
            char[] Delimiter = strTemp.ToCharArray( );
            string[] text = null;
            text = pBody.Split( Delimiter );
            foreach( string strTransfer in text )
            {
                if( strTransfer != "" ) _NumberOfWords++;
            }
            return _NumberOfWords;
        }

        /// <summary>
        /// Runs the whole translation request: limits and corporate checks, optional
        /// auto-detection, rewriting and saving the page, then submitting. Each refusal returns or
        /// clears a flag before any file is written.
        /// </summary>
        private void btnTranslate_Click( object sender, EventArgs e )
        {
            try
            {

                // Cleared so @import rewrites recorded for an earlier page are not applied to this
                // one.
                myHT.Clear();

                // Either CONST_AUTOMATIC_DETECT or "source;target". With nothing selected,
                // SelectedValue is null and the call fails into the general catch, which only
                // logs.
                string _SelectedLanguagePair = cmbSourceLanguage.SelectedValue.ToString( );
                string _StrSourceLanguage, _LblTargetLanguage;

                bool _IsOkFlag = true;
                string _StrMessage = "";
                string _TempDetectedLanguage = "";
                int _NumberOfWords = 0;
                bool _TranslateFlag = true;

                // A null result means the base class could not supply the page text, and the
                // request ends with _lMessage7 before anything else happens.
                string _HtmlPageText = base.GetCurrentHTMLPageText( );
                if( _HtmlPageText == null )
                {
                    MessageBox.Show( _lMessage7, _Talnolia_Information );
                    return;
                }

                _NumberOfWords = GetNumberOfWords( _HtmlPageText );
                #region corp user check
                // Corporate users get fresh settings first and hard refusals: no translation when
                // the service is off, and no override of the word limit.
                if( _objUser.IsCorpUser )
                {
                    _SetCorpData( );
                    if( !_objUser.UseTranslationServiceForInternetExplorer )
                    {

                        string _TempMessageAdmin = _lMessage8TB;
                        MessageBox.Show( _TempMessageAdmin, _Talnolia_Information );
                        _TranslateFlag = false;
                        return;
                    }
                    // With a limit of 500 and a page of 620 words the box reads _Message6_1
                    // "(620)" _Message6_2 "(500)" followed by _Message6_3a, and the method
                    // returns.
                    if( _NumberOfWords > _objUser.MaximumSizeOftheWebPage )
                    {
                        MessageBox.Show( _Message6_1 + " (" + _NumberOfWords.ToString( ) + ") " + _Message6_2 + " (" + _objUser.MaximumSizeOftheWebPage.ToString( ) + ") " + _Message6_3a, _Talnolia_Information );
                        _TranslateFlag = false;
                        return;
                    }
                }
                #endregion
                else
                {
                    // Other users see the same counts with _Message6_3, which asks a Yes/No
                    // question; No clears _TranslateFlag, Yes continues.
                    if( _NumberOfWords > _objUser.MaximumSizeOftheWebPage )
                    {
                        if( MessageBox.Show( _Message6_1 + " (" + _NumberOfWords.ToString( ) + ") " + _Message6_2 + " (" + _objUser.MaximumSizeOftheWebPage.ToString( ) + ") " + _Message6_3, _Talnolia_Information,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.No )
                        {
                            _TranslateFlag = false;
                        }
                    }

                }
                if( _TranslateFlag )
                {
                    #region auto detect
                    {
                        // Detection runs only when the automatic entry is chosen; an explicit pair
                        // goes straight to saving and submitting.
                        if( _SelectedLanguagePair == CONST_AUTOMATIC_DETECT )
                        {
                            _TempDetectedLanguage = _AutoDetect( );
                            // Only a result starting with "0X", case-insensitive, is a detected
                            // language id; every other result is one of the failure outcomes
                            // below.
                            if( _TempDetectedLanguage.ToUpper( ).StartsWith( "0X" ) )
                            {
                                // The localized name is preferred; the fixed English table in
                                // _GetLanguage is the fallback when the pair object returns "".
                                _StrSourceLanguage = _objLanguagePair.GetLocalisedLanguage( _TempDetectedLanguage );
                                if( _StrSourceLanguage == "" ) _StrSourceLanguage = _GetLanguage( _TempDetectedLanguage );
                                _LblTargetLanguage = _objLanguagePair.GetLocalisedLanguage( _objUser.TargetLanguageForInternetExplorer );
                                _StrMessage = _StrSourceLanguage + _LocalizeTo + _LblTargetLanguage;
                                // The combo is switched to the detected pair here, because the
                                // SelectedValue read further down is what gets submitted; both
                                // refusal branches put the original automatic value back.
                                cmbSourceLanguage.SelectedValue = _TempDetectedLanguage + ";" + _objUser.TargetLanguageForInternetExplorer;
                                if( ! DoesLanguagePairExists( _TempDetectedLanguage, _objUser.TargetLanguageForInternetExplorer ) )
                                {                                    
                                    // The detected pair is not among the combo values, so the user
                                    // is only informed and nothing is sent.
                                    MessageBox.Show( _Message1 + _StrSourceLanguage + "\r\n" + _Message2 + _LblTargetLanguage + "\r\n" + _Message4, _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information ); 
                                    cmbSourceLanguage.SelectedValue = _SelectedLanguagePair;
                                    _IsOkFlag = false;
                                }
                                else if( MessageBox.Show( _Message1 + _StrSourceLanguage + "\r\n" + _Message2 + _LblTargetLanguage + "\r\n" + _Message3 + _StrMessage + _Message4_1,
                                    _Talnolia_Information, MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.No )
                                {
                                    cmbSourceLanguage.SelectedValue = _SelectedLanguagePair;
                                    _IsOkFlag = false;
                                }
                            }
                            else if( _Message5 == _TempDetectedLanguage )
                            {
                                MessageBox.Show( _Message5  , _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information );
                                _IsOkFlag = false;
                            }
                            else
                            {
                                // Covers UNKNOWN, the ERROR variants, UNSUPPORTED and the ""
                                // _AutoDetect returns after an exception.
                                _IsOkFlag = false;
                                MessageBox.Show( _MessageLanguageNotDetected, _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    #endregion
                    if( _IsOkFlag )
                    {
                        string FolderPath;
                        // The request file is <folder>\Talnolia\Request\<new Guid>.HTM, so each
                        // request gets its own file name.
                        FolderPath = CTransRegistry.GetFolderPath( );
                        FolderPath = Path.Combine( Path.Combine( Path.Combine( FolderPath, "Talnolia" ), "Request" ), Guid.NewGuid( ).ToString( )
                            + ".HTM" );
                        // Must run before _ProcessInnerHTML, whose _ChangeRef calls build absolute
                        // URLs from _RootURL and _PathURL set here.
                        _breakURL( base.GetURL( ) );

                        // StreamWriter(string) creates or overwrites the file and writes UTF-8.
                        StreamWriter outFile = new StreamWriter( FolderPath );
                        string _ProcessedOutput;
                        // Besides returning the HTML, this rewrites href and src attributes in the
                        // page shown in the browser.
                        _ProcessedOutput = _ProcessInnerHTML( FolderPath );
                        outFile.Write( _ProcessedOutput );
                        outFile.Close( );
                        // A failure here is rethrown, reaches the general catch and skips the
                        // submission, leaving the saved file behind.
                        _StartTalnoliaComandCenter( );

                        CTransRequestSubmit obj = new CTransRequestSubmit( );

                        // Re-read because auto-detection may have changed the selection. The
                        // automatic value cannot reach this point: every detection outcome either
                        // selects an existing pair or clears _IsOkFlag, so the value always splits
                        // into two parts.
                        _SelectedLanguagePair = cmbSourceLanguage.SelectedValue.ToString( );
                        string[] strSplit = _SelectedLanguagePair.Split( new char[] { ';' } );
                        string _SL = strSplit[ 0 ];
                        string _TL = strSplit[ 1 ];

                        // Sends the file with the source and target ids, the request type for
                        // browser uploads, the request folder and the user's formality and
                        // multi-mode settings.
                        obj.Submit( _objUser.EmailAddress, _SL, _TL, FolderPath, Talnolia.Common.ERequestType.manUploadIE, _GetRequestFilePath( ), _objUser.FormalityForInternetExplorer, _objUser.MultiModeTranslationForInternetExplorer, "" );
                    }

                }

            }
            catch( InvalidCastException ex )
            {
                // InvalidCastException, including one rethrown unchanged by _ProcessInnerHTML, is
                // reported as an unsupported page.
                MessageBox.Show( _lMessage7, _Talnolia_Information );
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                return;
            }
            catch( Exception ex )
            {
                // Any other failure is only written to the event log; the user sees nothing.
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                return;
            }
        }

        private void _breakURL( string _pURL )
        {
            string[] _SplittedURLArray;
            _pURL = _pURL.Split( new char[] { '?' } )[ 0 ];
            _SplittedURLArray = _pURL.Split( new char[] { '/' } );
            _RootURL = _SplittedURLArray[ 0 ] + "//" + _SplittedURLArray[ 2 ];
            _PathURL = _pURL.Substring( 0, _pURL.Length - _SplittedURLArray[ _SplittedURLArray.Length - 1 ].Length );

        }
        private string _ChangeRef( string _PassedURL )
        {
            string _ReturnURL = _PassedURL;

            // Null, blank, anything starting with "http" or "javascript" in any case, and anything
            // starting with a scheme such as "mailto:" (a letter, then letters, digits, '+', '.'
            // or '-', then ':') are left alone.
            if( _PassedURL != null && ! _PassedURL.ToUpper( ).StartsWith( "HTTP" ) && ! _PassedURL.ToLower( ).StartsWith( "javascript" ) && ! _PassedURL.Trim( ).Equals( "" )
                && ! System.Text.RegularExpressions.Regex.IsMatch( _PassedURL, "^[A-Za-z][A-Za-z0-9+.-]*:" ) )
            {
                // Root-relative references are appended to the scheme and host only.
                if( _PassedURL.StartsWith( "/" ) )
                {
                    _ReturnURL = _RootURL + _PassedURL;
                }
                else if( _PassedURL.StartsWith( "#" ) )
                {
                    // Fragment references stay as they are and keep pointing inside the saved
                    // page.
                    _ReturnURL = _PassedURL;
                }
                else if( _PassedURL.StartsWith( "." ) )
                {
                    // A '/' is inserted only when _PathURL does not already end in one, so there
                    // is never a doubled or missing separator.
                    if( _PathURL.EndsWith( "/" ) )
                    {
                        _ReturnURL = _PathURL + _PassedURL;
                    }
                    else
                    {
                        _ReturnURL = _PathURL + "/" + _PassedURL;
                    }
                }
                else if( _PassedURL.StartsWith( "\"." ) )
                {
                    if( _PathURL.EndsWith( "/" ) )
                    {
                        _ReturnURL = "\"" + _PathURL + _PassedURL.Substring( 1 );
                    }
                    else
                    {
                        _ReturnURL = "\"" + _PathURL + "/" + _PassedURL.Substring( 1 );
                    }
                }
                else if( _PassedURL.StartsWith( "'." ) )
                {
                    // Same as above for a single quote.
                    if( _PathURL.EndsWith( "/" ) )
                    {
                        _ReturnURL = "'" + _PathURL + _PassedURL.Substring( 1 );
                    }
                    else
                    {
                        _ReturnURL = "'" + _PathURL + "/" + _PassedURL.Substring( 1 );
                    }
                }
                else
                {
                    // Any other relative form, such as a bare file name, is treated as relative to
                    // the page's directory.
                    if( _PathURL.EndsWith( "/" ) )
                    {
                        _ReturnURL = _PathURL + _PassedURL;
                    }
                    else
                    {
                        _ReturnURL = _PathURL + "/" + _PassedURL;
                    }
                }

            }
            return _ReturnURL;
        }

        /// <summary>
        /// Replaces each space, tab, carriage return and line feed with one space, character by
        /// character, so the length never changes: "a\r\nb" becomes "a  b".
        /// </summary>
        private string _RemoveUnWanted( string _Pstring )
        {
            string _TempReturnStr = "";
            for( int _TempIndex = 0 ; _TempIndex < _Pstring.Length ;_TempIndex++ )
            {
                switch( _Pstring.Substring( _TempIndex, 1 ) )
                    {
                        case " ":
                        case "\t":
                        case "\r":
                        case "\n":
                            _TempReturnStr += " ";
                            continue;

                        default:
                            _TempReturnStr += _Pstring.Substring( _TempIndex, 1 );
                            break;

                    }

            }
            return _TempReturnStr;
        }

        private string _ProcessInnerTextImport( string _pInnteText )
        {
            string _StrOutput = "";
            int _i = 0;
            if( _pInnteText.ToLower( ).IndexOf( "@import" ) != -1 )
            {
                _pInnteText = _RemoveUnWanted( _pInnteText );
                // Replace works on non-overlapping pairs, so a run of four spaces shrinks to two
                // rather than one.
                _pInnteText = _pInnteText.Replace( "  ", " " );
                string[] _SplittedArray = _pInnteText.Split( new char[] { ';' } );
                string _TempStr = "";
                string _StrOne;
                string _StrTwo;
                for( int i = 0 ; i < _SplittedArray.Length ; i++ )
                {
                    _TempStr = _SplittedArray[ i ];
                    _StrOne = "";
                    _StrTwo = "";
                    _i = _TempStr.ToLower( ).IndexOf( "@import" );
                    if( _i != -1 )
                    {
                        // _StrOne keeps everything through "@import"; _StrTwo skips the one
                        // character after it and is trimmed.
                        _StrOne = _TempStr.Substring( 0, _i + "@import".Length );
                        _StrTwo = _TempStr.Substring( _i + "@import".Length + 1 ).Trim( );
                        // Absolute http targets, quoted or not, are kept exactly as written.
                        if( _StrTwo.ToLower( ).StartsWith( "http" ) || _StrTwo.ToLower( ).StartsWith( "\"http" ) || _StrTwo.ToLower( ).StartsWith( "'http" ) )
                        {
                            _StrOutput = _StrOutput + _TempStr + ";";
                        }
                        else if( _StrTwo.StartsWith( "/" ) || _StrTwo.StartsWith( "." ) )
                        {
                            _StrOutput = _StrOutput + _StrOne + " " + _ChangeRef( _StrTwo ) + ";";
                        }
                        else if( _StrTwo.StartsWith( "\"/" ) || _StrTwo.StartsWith( "'/" ) || _StrTwo.StartsWith( "\"." ) || _StrTwo.StartsWith( "'." ) )
                        {
                            // The opening quote is kept in front of the rewritten target.
                            _StrOutput = _StrOutput + _StrOne + " " + _StrTwo.Substring( 0, 1 ) + _ChangeRef( _StrTwo.Substring( 1 ) ) + ";";
                        }
                        else if( _StrTwo.ToLower( ).StartsWith( "url(" ) )
                        {
                            _i = _StrTwo.ToLower( ).IndexOf( "url(" ) + "url(".Length;
                            _StrTwo = _StrTwo.Substring( _i ).Trim( );
                            _StrTwo = _StrTwo.StartsWith( "\"" ) || _StrTwo.StartsWith( "'" ) ? _StrTwo.Substring( 0, 1 ) + _ChangeRef( _StrTwo.Substring( 1 ) ) : _ChangeRef( _StrTwo );
                            _StrOutput = _StrOutput + _StrOne + " url(" + _StrTwo + ";";
                        }
                        else if( _StrTwo.ToLower( ).StartsWith( "url (" ) )
                        {
                            _i = _StrTwo.ToLower( ).IndexOf( "url (" ) + "url (".Length;
                            _StrTwo = _StrTwo.Substring( _i ).Trim( );
                            _StrTwo = _StrTwo.StartsWith( "\"" ) || _StrTwo.StartsWith( "'" ) ? _StrTwo.Substring( 0, 1 ) + _ChangeRef( _StrTwo.Substring( 1 ) ) : _ChangeRef( _StrTwo );
                            _StrOutput = _StrOutput + _StrOne + " url (" + _StrTwo + ";";
                        }
                        else
                        {
                            // Forms not recognized above are copied unchanged.
                            _StrOutput = _StrOutput + _TempStr + ";";
                        }
                    }
                    else
                    {
                        // Statements without @import are copied unchanged apart from the restored
                        // ';'.
                        _StrOutput = _StrOutput + _TempStr + ";";
                    }
                }
            }
            else
            {
                _StrOutput = _pInnteText;
            }
            return _StrOutput;

        }

        /// <summary>
        /// Joins the string form of every element in document.all with CRLF separators; any error
        /// yields "".
        /// </summary>
        private string _ProcessInnerHTML0( string _pFilePath )
        {
            try
            {
                HTMLDocument _objHtmlDoc;
                string _TempHTML = "";
                IHTMLElementCollection _HTMLElementCollection;
                IHTMLElement _TempElement;
                _objHtmlDoc = base.GetDocument( );
                _TempHTML = "";
                _HTMLElementCollection = _objHtmlDoc.all;
                foreach( IHTMLElement _TempElement_loopVariable in _HTMLElementCollection )
                {
                    _TempElement = _TempElement_loopVariable;
                    _TempHTML = _TempHTML + "\r\n" + _TempElement;
                }
                return _TempHTML;
            }
            catch( Exception )
            {
                return "";
            }
        }

        private string _ProcessInnerHTML( string _pFilePath )
        {

            try
            {
                HTMLDocument _objHtmlDoc;
                IHTMLElementCollection _HTMLElementCollection;
                IHTMLElement _TempElement;
                HTMLAnchorElementClass _ObjAnchor;
                HTMLImgClass _ObjImg;
                HTMLScriptElementClass _ObjScript;
                HTMLLinkElementClass _ObjLink;
                string _TempInnerHTML;
                HTMLStyleElementClass _ObjStyle;
                string _TempInnerHTML1;
                HTMLIFrameClass _ObjIframe;
                HTMLInputElementClass _ObjInputImag;
                bool _CharSetFalg = false;
                string _Temp, _Temp1, _Temp2;
                int _Index;

                _objHtmlDoc = base.GetDocument( );

                _HTMLElementCollection = _objHtmlDoc.all;
                foreach( IHTMLElement _TempElement_loopVariable in _HTMLElementCollection )
                {
                    _TempElement = _TempElement_loopVariable;
                    // Matching is by exact type name; listed types that need no change break at
                    // once, and any unlisted type falls through the switch untouched.
                    switch( _TempElement.GetType( ).ToString( ) )
                    {

                        case "mshtml.HTMLMetaElement":
                        case "mshtml.HTMLBodyClass":
                        case "mshtml.HTMLButtonElementClass":
                        case "mshtml.HTMLCommentElementClass":
                        case "mshtml.HTMLDivElementClass":
                        case "mshtml.HTMLFormElementClass":
                        case "mshtml.HTMLHeadElementClass":
                        case "mshtml.HTMLHeaderElementClass":
                        case "mshtml.HTMLHtmlElementClass":
                        case "mshtml.HTMLLabelElementClass":
                        case "mshtml.HTMLLIElementClass":
                        case "mshtml.HTMLMetaElementClass":
                        case "mshtml.HTMLParaElementClass":
                        case "mshtml.HTMLPhraseElementClass":
                        case "mshtml.HTMLSpanElementClass":
                        case "mshtml.HTMLTitleElementClass":
                        case "mshtml.HTMLUListElementClass":
                            break;

                        case "mshtml.HTMLAnchorElementClass":
                            _ObjAnchor = (HTMLAnchorElementClass)_TempElement;
                            _ObjAnchor.href = _ChangeRef( _ObjAnchor.href );
                            break;

                        case "mshtml.HTMLImgClass":
                            _ObjImg = (HTMLImgClass)_TempElement;
                            _ObjImg.src = _ChangeRef( _ObjImg.src );
                            break;

                        case "mshtml.HTMLScriptElementClass":
                            _ObjScript = (HTMLScriptElementClass)_TempElement;
                            _ObjScript.src = _ChangeRef( _ObjScript.src );
                            break;

                        case "mshtml.HTMLLinkElementClass":
                            _ObjLink = (HTMLLinkElementClass)_TempElement;
                            _ObjLink.href = _ChangeRef( _ObjLink.href );
                            if( _ObjLink.innerHTML != null )
                            {
                                _TempInnerHTML = _ProcessInnerTextImport( _ObjLink.innerHTML );
                                // Unchanged text is not recorded, so myHT only holds blocks that
                                // really differ.
                                if( _ObjLink.innerHTML.Equals( _TempInnerHTML ) ) break;
                                try
                                {
                                    // Hashtable.Add throws on a duplicate key and the empty catch
                                    // keeps the first entry, while the style case overwrites
                                    // through the indexer. Both give the same value for equal
                                    // keys, since the rewrite depends only on the text and the URL
                                    // fields.
                                    myHT.Add( _ObjLink.innerHTML, _TempInnerHTML );
                                }
                                catch
                                {
                                }
                            }

                            break;

                        case "mshtml.HTMLStyleElementClass":
                            _ObjStyle = (HTMLStyleElementClass)_TempElement;
                            if( _ObjStyle.innerHTML != null )
                            {
                                _TempInnerHTML1 = _ProcessInnerTextImport( _ObjStyle.innerHTML );
                                if( _ObjStyle.innerHTML.Equals( _TempInnerHTML1 ) ) break;
                                myHT[ _ObjStyle.innerHTML ] = _TempInnerHTML1;
                            }

                            break;
                        case "mshtml.HTMLIFrameClass":
                            _ObjIframe = (HTMLIFrameClass)_TempElement;
                            _ObjIframe.src = _ChangeRef( _ObjIframe.src );
                            break;

                        case "mshtml.HTMLInputElementClass":
                            _ObjInputImag = (HTMLInputElementClass)_TempElement;
                            _ObjInputImag.src = _ChangeRef( _ObjInputImag.src );
                            break;
                    }
                }

                _CharSetFalg = false;
                // The comparison is exact and lower-case; when it matches, the document's charset
                // becomes "utf-8" before serialization.
                if( _objHtmlDoc.charset == "iso-8859-1" )
                {
                    _objHtmlDoc.charset = "utf-8";
                    _CharSetFalg = false;
                }
                // Serialized after the attribute edits, so the rewritten URLs appear in the
                // output.
                _Temp = _objHtmlDoc.documentElement.outerHTML;
                if( _CharSetFalg )
                {
                    _Index = _Temp.ToUpper( ).IndexOf( "ISO-8859-1" );
                    if( _Index > 0 )
                    {
                        _Temp1 = _Temp.Substring( 1, _Index );
                        _Temp2 = _Temp.Substring( _Index + "ISO-8859-1".Length );
                        _Temp = _Temp1 + "unicode" + _Temp2;
                    }
                    _Temp.Replace( "iso-8859-1", "unicode" );
                }

                string _tempStr = "";
                IDictionaryEnumerator _Enumerator = myHT.GetEnumerator( );
                while( _Enumerator.MoveNext( ) )
                {
                    _tempStr = _Enumerator.Key.ToString( );
                    _Index = _Temp.IndexOf( _tempStr );
                    // A key not found as given that starts with CRLF loses those two characters,
                    // and the shorter text is what gets replaced.
                    if( _Index == -1 && _tempStr.StartsWith( "\r\n" ) )
                    {
                        _Index = _Temp.IndexOf( _tempStr );
                        _tempStr = _tempStr.Substring( 2 );
                    }
                    // String.Replace substitutes every occurrence of the original text, not just
                    // the first.
                    _Temp = _Temp.Replace( _tempStr, _Enumerator.Value.ToString( ) );
                }

                return _Temp;
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                throw ex;
            }

        }

        /// <summary>
        /// Rewrites the anchors, images and links collections with _ChangeRef, visits each style
        /// sheet by index and returns the root's outerHTML; errors are logged and rethrown.
        /// </summary>
        private string _ProcessInnerHTML1( string _pFilePath )
        {

            try
            {
                HTMLDocument _objHtmlDoc;

                HTMLAnchorElementClass _ObjAnchor;
                HTMLImgClass _ObjImg;
                HTMLAnchorElementClass _ObjLink;

                _objHtmlDoc = base.GetDocument( );

                //anchors

                foreach( IHTMLElement _ObjAnchor_loopVariable in _objHtmlDoc.anchors )
                {
                    // The cast assumes every anchors item is wrapped as HTMLAnchorElementClass;
                    // any other wrapper throws InvalidCastException.
                    _ObjAnchor = (HTMLAnchorElementClass)_ObjAnchor_loopVariable;
                    _ObjAnchor.href = _ChangeRef( _ObjAnchor.href );
                }
                //images
                foreach( IHTMLElement _ObjImg_loopVariable in _objHtmlDoc.images )
                {
                    _ObjImg = (HTMLImgClass)_ObjImg_loopVariable;
                    _ObjImg.src = _ChangeRef( _ObjImg.src );
                }

                //links
                foreach( IHTMLElement _ObjLink_loopVariable in _objHtmlDoc.links )
                {
                    _ObjLink = (HTMLAnchorElementClass)_ObjLink_loopVariable;
                    _ObjLink.href = _ChangeRef( _ObjLink.href );
                }

                //style sheets
                HTMLStyleSheetsCollection _Variable_Style;
                int _Index;
                object _ObjIndex;
                _Variable_Style = _objHtmlDoc.styleSheets;
                _Index = 0;
                for( _Index = 0 ; _Index < _Variable_Style.length ; _Index++ )
                {
                    _ObjIndex = _Index;

                    _Variable_Style.item( ref _ObjIndex );
                }
                string _Temp;
                _Temp = _objHtmlDoc.documentElement.outerHTML;
                return _Temp;

            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                throw ex;
            }

        }

        /// <summary>
        /// Returns an empty string for any arguments.
        /// </summary>
        private string _replaceText( string pType, string pHtml )
        {
            string returnValue = "";
            return returnValue;
        }

        /// <summary>
        /// Gets the full page source, runs language identification on it and normalizes the answer.
        /// A "0x…" id passes through; "UNK", "ERROR", "ERRORINUSAGERULES" and "ERRORINALI" in any
        /// case map to fixed texts; anything else becomes "UNSUPPORTED". No source yields _Message5
        /// and an exception yields "", which callers treat as failures.
        /// </summary>
        private string _AutoDetect( )
        {
            string _TempDetectedLanguage = "";
            try
            {
                Talnolia.TransClient.ALI.CALI _Objali = new Talnolia.TransClient.ALI.CALI( );
                string _ReturnString = "";
                string _HTMLSourceString = "";
                _HTMLSourceString = base.GetCurrentHTMLPage( );
                if( _HTMLSourceString != null )
                {
                    _ReturnString = _Objali.DetermineWebLanguage( _HTMLSourceString );
                    if( _ReturnString.ToUpper( ).StartsWith( "0X" ) )
                    {
                        _TempDetectedLanguage = _ReturnString;
                    }
                    else if( _ReturnString.ToUpper( ) == "UNK" )
                    {
                        _TempDetectedLanguage = "UNKNOWN";
                    }
                    else if( _ReturnString.ToUpper( ) == "ERROR" )
                    {
                        _TempDetectedLanguage = "ERROR";
                    }
                    else if( _ReturnString.ToUpper( ) == "ERRORINUSAGERULES" )
                    {
                        _TempDetectedLanguage = "ERRORInUsageRules";
                    }
                    else if( _ReturnString.ToUpper( ) == "ERRORINALI" )
                    {
                        _TempDetectedLanguage = "ERRORInALI";
                    }
                    else
                    {
                        _TempDetectedLanguage = "UNSUPPORTED";
                    }
                }
                else
                {
                    _TempDetectedLanguage = _Message5;
                }
            }
            catch
            {
                _TempDetectedLanguage = "";
            }
            return _TempDetectedLanguage;
        }


        /// <summary>
        /// Reports only the detected language and never changes the selection or submits anything.
        /// </summary>
        private void btnALI_Click( object sender, EventArgs e )
        {

            string _StrMessage;
            string _TempDetectedLanguage = "";
            try
            {


                _TempDetectedLanguage = _AutoDetect( );
                if( _TempDetectedLanguage.ToUpper( ).StartsWith( "0X" ) )
                {
                    _StrMessage = _objLanguagePair.GetLocalisedLanguage( _TempDetectedLanguage );
                    // A known id with neither a localized nor an English name still ends in the
                    // not-detected message.
                    if( _StrMessage == "" ) _StrMessage = _GetLanguage( _TempDetectedLanguage );
                    if( _StrMessage != "" )
                    {
                        MessageBox.Show( _Message1 + _StrMessage + "\r\n", _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                    else

                    {
                        MessageBox.Show( _MessageLanguageNotDetected, _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                }
                else if( _Message5 == _TempDetectedLanguage )
                {
                    MessageBox.Show( _Message5 , _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Failures other than an unknown language are written to the event log as
                    // information before the message is shown.
                    if( _TempDetectedLanguage.ToUpper( ) != "UNKNOWN" && _TempDetectedLanguage.ToUpper( ) != "UNK" )
                        CTransEvents.Log( this, EventLogEntryType.Information, "ALI Return = " + _TempDetectedLanguage.ToString( ) + "." );
                    MessageBox.Show( _MessageLanguageNotDetected , _Talnolia_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch( Exception ex )
            {
                // Errors are only logged here; the user gets no message.
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
            }
        }

        /// <summary>
        /// Refreshes corporate settings, remembers the browser service flag, shows the properties
        /// dialog modally and, if it reports changes, reassigns the email and rereads the flag.
        /// Only a changed flag reapplies _EnableDisable, so the combo, Translate and Detect
        /// Language follow the new setting.
        /// </summary>
        private void btnProperty_Click( object sender, EventArgs e )
        {

            try
            {
                if( _objUser.IsCorpUser )
                {
                    _SetCorpData( );
                }
                bool _Temp = _objUser.UseTranslationServiceForInternetExplorer;
                string cmbString, _LblTargetLanguage = "";
                string[] _Temp2;
                cmbString = cmbSourceLanguage.Text;
                _Temp2 = cmbString.Split( new char[] { ' ' } );

                // The last space-separated word of the combo text, e.g. "French To English" gives
                // "English".
                _LblTargetLanguage = _Temp2[ _Temp2.Length - 1 ];
                
                IPProperty _ObjIP = new IPProperty( _UserEmailAddress);
                _ObjIP.ShowDialog( );
                if( _ObjIP.DataChanged )
                {
                    //user has changed data
                    _objUser.EmailAddress = _UserEmailAddress;
                    // Compared against the value captured before the dialog opened.
                    if( _Temp != _objUser.UseTranslationServiceForInternetExplorer )
                    {
                        _EnableDisable( _objUser.UseTranslationServiceForInternetExplorer );
                    }

                    _objUser.EmailAddress = _UserEmailAddress;

                }
                // The dialog is disposed explicitly because ShowDialog does not dispose a form
                // when it closes.
                _ObjIP.Dispose( );
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }
        private void btnHelp_Click( object sender, EventArgs e )
        {
            try
            {
                // Opens the help file from the install directory named in the registry.
                Help.ShowHelp( this, Path.Combine( CTransRegistry.GetDirectoryNameFromRegistry( ), "IEnew.chm" ), "" );
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }
        private void btnAbout_Click( object sender, EventArgs e )
        {
            try
            {
                // The dialog receives the current user's email and activation code.
                AboutUS _ObjAbout = new AboutUS( _objUser.EmailAddress ,_objUser.ActivationCode );
                _ObjAbout.ShowDialog( );
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                MessageBox.Show( ex.Message, _Talnolia_Information );
            }
        }

        /// <summary>
        /// The request folder from the registry with "\Talnolia\Request" appended, passed to Submit
        /// next to the file path; errors are logged and rethrown.
        /// </summary>
        private string _GetRequestFilePath( )
        {
            try
            {
                string _TempGetRequestFilePath = CTransRegistry.GetRequestFolder( ) + @"\Talnolia\Request";
                return _TempGetRequestFilePath;
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                throw ex;
            }
        }

        /// <summary>
        /// Builds one entry per source–target pair plus the automatic entry, sorts them by display
        /// text and binds the list. Display text is "Source" + _LocalizeTo + "Target"; the value is
        /// the two ids from GetCultureInfoId joined by ';'. Two sources with two targets each give
        /// five entries.
        /// </summary>
        private void _LoadComboBox( )
        {
            long _Counter1, _Counter2;
            string[] _TargetLanguageString;
            ArrayList _LanguageList = new ArrayList( );

            _LanguageList.Add( new CTransComboItem( _LocalizeAutoDetect, CONST_AUTOMATIC_DETECT ) );


            _SourceLanguages = _objLanguagePair.GetSourceLanguageArray( );

            for( _Counter1 = 0 ; _Counter1 < _SourceLanguages.Length ; _Counter1++ )
            {
                _TargetLanguageString = _objLanguagePair.GetTargetLanguageArray( _SourceLanguages[ _Counter1 ] );
                for( _Counter2 = 0 ; _Counter2 < _TargetLanguageString.Length ; _Counter2++ )
                {
                    _LanguageList.Add( new CTransComboItem( _SourceLanguages[ _Counter1 ] + _LocalizeTo + _TargetLanguageString[ _Counter2 ], _objLanguagePair.GetCultureInfoId(_SourceLanguages[ _Counter1 ]) + ";" + _objLanguagePair.GetCultureInfoId(_TargetLanguageString[ _Counter2 ]) ) );
                }
            }
            
            IComparer _CTC = new CTransComparer();
            // Sorts the whole list, automatic entry included, with CTransComparer's
            // case-insensitive comparison of display texts.
            _LanguageList.Sort(0, _LanguageList.Count, _CTC);

            cmbSourceLanguage.Items.Clear( );
            // Clearing DataSource before assigning the new list makes the combo rebind to it.
            cmbSourceLanguage.DataSource = null;
            cmbSourceLanguage.DataSource = _LanguageList;
            // These names refer to CTransComboItem properties: DisplayData is shown, ValueData is
            // what SelectedValue returns.
            cmbSourceLanguage.DisplayMember = "DisplayData";
            cmbSourceLanguage.ValueMember = "ValueData";
            // The bar always starts on automatic detection after filling.
            cmbSourceLanguage.SelectedValue = CONST_AUTOMATIC_DETECT;
        }


        /// <summary>
        /// Sets every localized message, the label, the two text buttons and all five tooltips for
        /// one localisation id. Matching is exact and case-sensitive, unlike _GetLanguage, which
        /// upper-cases first; an unmatched id changes nothing, leaving the designer texts and the
        /// field defaults. Every case assigns the same set of message fields, so a new case must
        /// assign them all.
        /// </summary>
        private void _localizeOnLoad( string _PLCID )
        {
            switch( _PLCID )
            {
                // Each case sets both halves of the message pairs: _Message3 opens the quote that
                // _Message4_1 closes, and _Message6_1, _Message6_2 and _Message6_3 or _Message6_3a
                // are joined around the two counts.
                case "0x040C":
                    _MessageLanguageNotDetected = "La langue de la page Web n'a pu être détectée.\r\nChoisissez une paire de langues spécifique.";
                    _LocalizeAutoDetect = "<Détecter automatiquement>";
                    _Message1 = "Langue de la page Web = ";
                    _Message2 = "Langue cible sélectionnée = ";
                    _Message3 = "\r\nLa paire de langues '";
                    _Message4 = "Cette paire de langues n'est pas prise en charge.";
                    _Message4_1 = "'peut être traduite par Talnolia.\r\nVoulez-vous définir ces langues ?";
                    _Message5 = "Aucun texte n'est disponible pour détecter la langue.";
                    _Message6_1 = "Le nombre de mots";
                    _Message6_2 = "  sélectionné pour être traduit est supérieur au nombre de mots";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "spécifié dans les propriétés générales. Voulez-vous continuer la traduction ?";
                    _lMessage7 = "Page Web non prise en charge.";
                    _lMessage8TB = "Le service de traduction de la page Web est désactivé. Contactez l'administrateur.";
                    _Talnolia_Information = "Informations Talnolia";
                    _LocalizeTo = " vers ";

                    MainDisplay.Text = "| Sens de la traduction :";
                    btnTranslate.Text = "Traduire";
                    toolTip1.SetToolTip( this.btnTranslate, "Traduire (Talnolia)" );
                    btnALI.Text = "Détecter la langue";
                    toolTip1.SetToolTip( this.btnALI, "Détecter la langue" );
                    toolTip1.SetToolTip( this.btnProperty, "Propriétés" );
                    toolTip1.SetToolTip( this.btnHelp, "Aide" );
                    toolTip1.SetToolTip( this.btnAbout, "A propos de Talnolia" );
                    break;

                case "0x0407":
                    _MessageLanguageNotDetected = "Die Sprache der Webseite wurde nicht erkannt.\r\nWählen Sie ein Sprachenpaar aus.";
                    _Message1 = "Sprache der Webseite = ";
                    _Message2 = "Ausgewählte Zielsprache = ";
                    _Message3 = "\r\nDas Sprachenpaar '";
                    _Message4 = "Dieses Sprachenpaar wird nicht unterstützt.";
                    _Message4_1 = "' wird von Talnolia für das Übersetzen unterstützt.r\nMöchten Sie die Sprachen festlegen?";
                    _Message5 = "Kein Text für die Spracherkennung vorhanden.";
                    _Message6_1 = "Die Anzahl von Wörtern,";
                    _Message6_2 = "  die für die Übersetzung ausgewählt wurden, ist größer als die angegebene Anzahl von Wörtern";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "in den globalen Eigenschaften. Möchten Sie mit der Übersetzung fortfahren?";
                    _lMessage7 = "Diese Webseite wird nicht unterstützt.";
                    _lMessage8TB = "Übersetzung der Webseite deaktiviert An Administrator wenden";
                    _Talnolia_Information = "Talnolia-Informationen";
                    _LocalizeAutoDetect = "<Automatische Erkennung>";
                    _LocalizeTo = "  in  ";
                    MainDisplay.Text = "| Übersetzen von:";
                    btnTranslate.Text = "Übersetzen";
                    toolTip1.SetToolTip( this.btnTranslate, "Übersetzen  (Talnolia)" );
                    btnALI.Text = "Sprache erkennen";
                    toolTip1.SetToolTip( this.btnALI, "Sprache erkennen" );
                    toolTip1.SetToolTip( this.btnProperty, "Eigenschaften" );
                    toolTip1.SetToolTip( this.btnHelp, "Hilfe" );
                    toolTip1.SetToolTip( this.btnAbout, "Info" );
                    break;

                case "0x0410":
                    _MessageLanguageNotDetected = "Impossibile riconoscere la lingua della pagina Web.\r\nScegliere una specifica combinazione linguistica.";
                    _Message1 = "Lingua della pagina Web = ";
                    _Message2 = "Lingua di destinazione selezionata = ";
                    _Message3 = "\r\nCombinazione linguistica '";
                    _Message4 = "' Combinazione linguistica non supportata";
                    _Message4_1 = "' è supportata per la traduzione da Talnolia.\r\nImpostare lingue?";
                    _Message5 = "Nessun testo disponibile per riconoscimento lingua";
                    _Message6_1 = "Il numero di parole";
                    _Message6_2 = "  selezionate per la traduzione è superiore al numero di parole";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "specificato nelle Proprietà globali. Continuare con la traduzione?";
                    _lMessage7 = "Pagina Web non supportata";
                    _lMessage8TB = "La traduzione della pagina Web è disattivata. Contattare l’amministratore.";
                    _Talnolia_Information = "Informazioni Talnolia";
                    _LocalizeAutoDetect = "<Rileva automaticamente>";
                    _LocalizeTo = "  A ";
                    MainDisplay.Text = "| Traduci da:";
                    btnTranslate.Text = "Traduci";
                    toolTip1.SetToolTip( this.btnTranslate, "Traduci (Talnolia)" );


                    btnALI.Text = "Riconosci lingua";
                    toolTip1.SetToolTip( this.btnALI, "Riconosci lingua" );
                    toolTip1.SetToolTip( this.btnProperty, "Proprietà" );
                    toolTip1.SetToolTip( this.btnHelp, "Guida" );
                    toolTip1.SetToolTip( this.btnAbout, "Informazioni su Talnolia" );
                    break;

                case "0x0809":
                    _MessageLanguageNotDetected = "Web Page Language could not be detected.\r\nPlease Choose a Specific Language Pair.";
                    _Message1 = "Web Page Language = ";
                    _Message2 = "Selected target language = ";
                    _Message3 = "\r\nLanguage pair '";
                    _Message4 = "This Language Pair is Not Supported";
                    _Message4_1 = "' is supported for translation by Talnolia.\r\nDo you want to set languages?";
                    _Message5 = "No text available to detect language";
                    _Talnolia_Information = "Talnolia Information";
                    _Message6_1 = "The number of words";
                    _Message6_2 = "selected for Translation is greater than the number of words";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "specified in Global Properties. Do you wish to continue with the translation?";
                    _lMessage7 = "Not supported web page";
                    _lMessage8TB = "Translation of Web page is disabled. Contact admin.";
                    _LocalizeAutoDetect = "<Automatically Detect>";
                    _LocalizeTo = " To ";
                    MainDisplay.Text = "| Translate from :";
                    btnTranslate.Text = "Translate";
                    toolTip1.SetToolTip( this.btnTranslate, "Translate (Talnolia)" );
                    btnALI.Text = "Detect Language";
                    toolTip1.SetToolTip( this.btnALI, "Detect Language" );
                    toolTip1.SetToolTip( this.btnProperty, "Properties" );
                    toolTip1.SetToolTip( this.btnHelp, "Help" );
                    toolTip1.SetToolTip( this.btnAbout, "About Talnolia" );
                    break;

                case "0x0C0A":
                    _MessageLanguageNotDetected = "No se puede identificar el idioma de la página Web.\r\nEscoja una combinación de idiomas específica.";
                    _Message1 = "Idioma de la página Web = ";
                    _Message2 = "Idioma destino seleccionado = ";
                    _Message3 = "\r\nCombinación de idiomas '";
                    _Message4 = "' Combinación de idiomas no soportada";
                    _Message4_1 = "' Talnolia soporta          para la tarea de traducción.\r\n¿Desea configurar los idiomas?";
                    _Message5 = "Ningún texto disponible para identificar el idioma";
                    _Message6_1 = "El número de palabras";
                    _Message6_2 = "  seleccionado para traducir supera el número de palabras";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "especificado en las Propiedades generales. ¿Desea proseguir con la traducción?";
                    _lMessage7 = "Página Web no soportada";
                    _lMessage8TB = "Traducción de página Web desactivada Contacte con su Administrador";
                    _Talnolia_Information = "Información sobre Talnolia";
                    _LocalizeAutoDetect = "<Detección automática>";
                    _LocalizeTo = " A ";
                    MainDisplay.Text = "| Traducido del:";
                    btnTranslate.Text = "Traducir";
                    toolTip1.SetToolTip( this.btnTranslate, "Traducir (Talnolia)" );
                    btnALI.Text = "Identificar idioma";
                    toolTip1.SetToolTip( this.btnALI, "Identificar idioma" );
                    toolTip1.SetToolTip( this.btnProperty, "Propiedades" );
                    toolTip1.SetToolTip( this.btnHelp, "Ayuda" );
                    toolTip1.SetToolTip( this.btnAbout, "Acerca de Talnolia" );
                    break;

                case "0x7C04":
                    _MessageLanguageNotDetected = "不能偵測網頁語言。\r\n請選擇一個配對語言。";
                    _Message1 = "網頁語言 = ";
                    _Message2 = "選擇目標語言 = ";
                    _Message3 = "\r\n配對語言 '";
                    _Message4 = "不支持此配對語言";
                    _Message4_1 = "' 被Talnolia支持。\r\n您想設定語言嗎?";
                    _Message5 = "沒有可用于偵測語言的文本。";
                    _Talnolia_Information = "Talnolia 信息";
                    _Message6_1 = "字數";
                    _Message6_2 = "所選翻譯超過了字數。";
                    _Message6_3a = "由管理員設定";
                    _Message6_3 = "在全域設定中設置。 您想繼續進行翻譯嗎?";
                    _lMessage7 = "不支持的網頁";
                    _lMessage8TB = "網頁翻譯被禁用。請聯繫管理員。";
                    _LocalizeAutoDetect = "<自動偵測>";
                    _LocalizeTo = " 到 ";

                    MainDisplay.Text = "| 翻譯自 :";
                    btnTranslate.Text = "翻譯";
                    toolTip1.SetToolTip( this.btnTranslate, "翻譯 (Talnolia)" );
                    btnALI.Text = "偵測語言";
                    toolTip1.SetToolTip( this.btnALI, "偵測語言" );
                    toolTip1.SetToolTip( this.btnProperty, "內容設定" );
                    toolTip1.SetToolTip( this.btnHelp, "幫助" );
                    toolTip1.SetToolTip( this.btnAbout, "關於 Talnolia" );
                    break;

                case "0x0004":
                    _MessageLanguageNotDetected = "Web Page Language could not be detected.\r\nPlease Choose a Specific Language Pair.";
                    _Message1 = "Web Page Language = ";
                    _Message2 = "Selected target language = ";
                    _Message3 = "\r\nLanguage pair '";
                    _Message4 = "This Language Pair is Not Supported";
                    _Message4_1 = "' is supported for translation by Talnolia.\r\nDo you want to set languages?";
                    _Message5 = "No text available to detect language";
                    _Talnolia_Information = "Talnolia Information";
                    _Message6_1 = "The number of words";
                    _Message6_2 = "selected for Translation is greater than the number of words";
                    _Message6_3a = "specified by admin.";
                    _Message6_3 = "specified in Global Properties. Do you wish to continue with the translation?";
                    _lMessage7 = "Not supported web page";
                    _lMessage8TB = "Translation of Web page is disabled. contact admin.";
                    _LocalizeAutoDetect = "<Automatically Detect>";
                    _LocalizeTo = " To ";
                    MainDisplay.Text = "| Translate from :";
                    btnTranslate.Text = "Translate";
                    toolTip1.SetToolTip( this.btnTranslate, "Translate (Talnolia)" );
                    btnALI.Text = "Detect Language";
                    toolTip1.SetToolTip( this.btnALI, "Detect Language" );
                    toolTip1.SetToolTip( this.btnProperty, "Properties" );
                    toolTip1.SetToolTip( this.btnHelp, "Help" );
                    toolTip1.SetToolTip( this.btnAbout, "About Talnolia" );
                    break;

            }
        }
        /// <summary>
        /// Reapplies localization, then sets the Translate, Detect Language and Properties tooltips
        /// back to their English texts.
        /// </summary>
        private void SetToolTip( )
        {
            _localizeOnLoad(_objUser.LocalisationLanguageId);
            toolTip1.SetToolTip( this.btnTranslate, "Translate (Talnolia)" );
            toolTip1.SetToolTip( this.btnALI, "Detect Language" );
            toolTip1.SetToolTip( this.btnProperty, "Properties" );
        }
        /// <summary>
        /// Starts the command center only when no process named "Talnolia.TransClient.TCC" is
        /// running, passing "Silent". SetCurrentDirectory changes the current directory of the
        /// whole hosting process, not just this bar. Errors are logged and rethrown.
        /// </summary>
        public void _StartTalnoliaComandCenter( )
        {
            try
            {
                Process[] _TCCProcesses = Process.GetProcessesByName( "Talnolia.TransClient.TCC" );
                if( _TCCProcesses.Length < 1 )
                {
                    System.IO.Directory.SetCurrentDirectory( CTransRegistry.GetDirectoryNameFromRegistry( ) + @"\TCC" );
                    System.Diagnostics.Process.Start( Path.Combine( Path.Combine( CTransRegistry.GetDirectoryNameFromRegistry( ), "TCC" ), "Talnolia.TransClient.TCC.exe" ), "Silent" );
                }
            }
            catch( Exception ex )
            {
                CTransEvents.Log( this, EventLogEntryType.Error, ex );
                throw ex;
            }
        }

        /// <summary>
        /// Linear search of the bound combo entries for an exact "source;target" ValueData match;
        /// e.g. "S;T" is found only if _LoadComboBox built that pair.
        /// </summary>
        private bool DoesLanguagePairExists( string strSL, string strTL )
        {
            bool bFlag = false;
            string strValue = strSL + ";" + strTL;
            for( int nCounter = 0 ; nCounter < cmbSourceLanguage.Items.Count ; nCounter++ )
            {
                if( ((CTransComboItem)cmbSourceLanguage.Items[ nCounter ]).ValueData == strValue )
                {
                    bFlag = true;
                    break;
                }
            }
            return bFlag;
        }

        /// <summary>
        /// Fixed English names for ids, compared after upper-casing so "0x040c" and "0X040C" match
        /// alike; an unknown id returns "". It knows more ids than _localizeOnLoad handles.
        /// </summary>
        private string _GetLanguage( string _pTempDetectedLanguage )
        {
            string _ReturnLanguage = "";

            switch( _pTempDetectedLanguage.ToUpper( ) )
            {
                case "0X0809":
                    _ReturnLanguage = "English";
                    break;
                case "0X040C":
                    _ReturnLanguage = "French";
                    break;
                case "0X0407":
                    _ReturnLanguage = "German";
                    break;
                case "0X0410":
                    _ReturnLanguage = "Italian";
                    break;
                case "0X0C0A":
                    _ReturnLanguage = "Spanish";
                    break;
                case "0X0816":
                    _ReturnLanguage = "Portuguese";
                    break;
                case "0X0403":
                    _ReturnLanguage = "Catalan";
                    break;
                case "0X0406":
                    _ReturnLanguage = "Dansk";
                    break;
                case "0X0413":
                    _ReturnLanguage = "Dutch";
                    break;
                case "0X0414":
                    _ReturnLanguage = "Norwegian";
                    break;
                case "0X0418":
                    _ReturnLanguage = "Romanian";
                    break;
                case "0X041D":
                    _ReturnLanguage = "Swedish";
                    break;
                case "0X0004":
                    _ReturnLanguage = "Chinese (Simplified)";
                    break;
                case "0X7C04":
                    _ReturnLanguage = "Chinese (Traditional)";
                    break;
            }

            return _ReturnLanguage;
        }

        /// <summary>
        /// Orders combo entries for _LoadComboBox by their display text.
        /// </summary>
        public class CTransComparer : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Both arguments must be CTransComboItem or the casts throw; DisplayData is compared
            /// with CaseInsensitiveComparer, so "english To French" and "English To French" compare
            /// as equal.
            /// </summary>
            public int Compare( object x, object y )
            {
                CTransComboItem objParam1 = (CTransComboItem)x;
                CTransComboItem objParam2 = (CTransComboItem)y;


                return new CaseInsensitiveComparer().Compare(objParam1.DisplayData, objParam2.DisplayData);
            }

            #endregion

        }
    }
}
