/*
 * A modal Windows Forms dialog for editing the Word add-in's translation settings at two levels:
 * global values held on the user object it is given, and per-document values exposed through
 * public fields. The parameterised constructor loads localised strings, binds both profile combos,
 * stores the document values with _SetVariables, applies enable rules, then calls
 * _InitialiseScreen to fill the language combos and select current values. Changing a
 * source-language combo refills its paired target combo through the SelectedIndexChanged handlers.
 * Save writes the global choices into the user object and converts the document choices into the
 * public fields. It then sets IsSaveClicked and closes, and the caller reads those fields
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.Activation;
using System.Diagnostics;

namespace Talnolia.TransClient.Addin.Word
{
	/// <summary>
	/// Summary description for Properties.
	/// </summary>
	public class Properties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage TabGlobal;
        private System.Windows.Forms.TabPage TabDocument;
        public System.Windows.Forms.CheckBox ChkGlobalUseTranslation;
        public System.Windows.Forms.ComboBox CmbGlobalFormality;
        public System.Windows.Forms.ComboBox CmbGlobalTargetLanguage;
        public System.Windows.Forms.ComboBox CmbGlobalSourceLanguage;
        private System.Windows.Forms.CheckBox ChkGlobalAltTranslations;
        private System.Windows.Forms.Label LblDictionaryProfile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LblTargetLanguage;
        private System.Windows.Forms.Label LblSourceLanguage;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ComboBox CmbGlobalProfile;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button BtnDocRestoreDefault;
        private System.Windows.Forms.CheckBox ChkDocAltTranslation;
        private System.Windows.Forms.Label LblDocProfile;
        private System.Windows.Forms.Label LblDocSize;
        private System.Windows.Forms.Label LblDocFormality;
        private System.Windows.Forms.Label LblDocTargetLanguage;
        private System.Windows.Forms.Label LblDocSourceLanguage;
        private System.Windows.Forms.NumericUpDown NumGlobalDocumentSize;
        public System.Windows.Forms.ComboBox CmbDocProfile;
        public System.Windows.Forms.ComboBox CmbDocFormality;
        public System.Windows.Forms.ComboBox CmbDocTargetLanguage;
        public System.Windows.Forms.ComboBox CmbDocSourceLanguage;
        private System.Windows.Forms.TabControl TabWordProperties;
        private System.Windows.Forms.Button BtnGlobalDefaults;
        /// <summary>
        /// User object whose ...ForWord properties supply the initial global values and receive
        /// them again in BtnSave_Click; the reference passed to the constructor is stored, so the
        /// caller sees those writes.
        /// </summary>
        private CTransClientUser _ObjUserClass;
        /// <summary>
        /// Mirrors the last value passed to _EnableOrDisableControls, so it can change even if the
        /// dialog is later cancelled.
        /// </summary>
        public bool UseTranslationService = true;
        /// <summary>
        /// The DocumentSpecific* fields start as the constructor arguments and are overwritten in
        /// BtnSave_Click with GetCultureInfoId results and combo text, for the caller to read after
        /// the dialog closes.
        /// </summary>
        public string DocumentSpecificSourceLanguage = "";
        public string DocumentSpecificTargetLanguage = "";
        /// <summary>
        /// Set only on Save, from bool.ToString, so it holds "True" or "False"; it stays empty when
        /// the dialog is cancelled.
        /// </summary>
        public string DocumentSpecificFormalityString = "";
        public string DocumentSpecificMultiModeTranslationstring = "";
        public string DocumentSpecificDictionaryProfile = "";
        private CTransLanguagePair TransLanguagePair;
        /// <summary>
        /// Becomes true only in BtnSave_Click, just before Close; cancelling or closing the window
        /// leaves it false.
        /// </summary>
        public bool IsSaveClicked;
        /// <summary>
        /// True maps to formality index 0 and false to index 1 in _InitialiseScreen, the same
        /// mapping BtnSave_Click uses in reverse.
        /// </summary>
        private bool DocumentSpecificFormality;
        private bool DocumentSpecificMultiModeTranslation;
        private System.Windows.Forms.Label lblSize;
        private string _LocaleID;
        private System.Windows.Forms.Label LblFormality;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private CTransLocalization _TransLocalisation;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnSave;
        /// <summary>
        /// Each profile combo gets its own DataSet because two combos bound to the same DataTable
        /// on one form share a currency position, so picking a profile in one would move the other.
        /// </summary>
        private DataSet _DropDownProfileDataset;
        private DataSet _DropDownProfileDataset1;
        /// <summary>
        /// When true, the document tab is removed in the constructor, and _EnableOrDisableControls
        /// will not add it back.
        /// </summary>
        private bool _IsalreadyTranslated;
        /// <summary>
        /// Supplies the values that BtnGlobalDefaults_Click restores.
        /// </summary>
        private CTransConfig _TransConfig = new CTransConfig();
        // Declare the Dictionary profile object
        private CDictionaryProfile objDP = new CDictionaryProfile();

        /// <summary>
        /// Fills every language combo from the language pair and selects the first entries, without
        /// reading any user settings.
        /// </summary>
        public Properties()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                CmbGlobalSourceLanguage.Items.Clear();
                // fill source language combo
                TransLanguagePair = new CTransLanguagePair(_LocaleID);
                string[] sLanguage =  TransLanguagePair.GetSourceLanguageArray();
                // fill source language combo for global
                for (int i = 0; i < sLanguage.Length; i++)
                {
                    CmbGlobalSourceLanguage.Items.Add(sLanguage[i]);

                    // fill source language combo for document
                    CmbDocSourceLanguage.Items.Add(sLanguage[i]);
                }
                

                // Selecting index 0 needs at least one language, and raises the
                // SelectedIndexChanged handlers, which already fill the target combos for the
                // chosen source.
                CmbGlobalSourceLanguage.SelectedIndex = 0;
                CmbDocSourceLanguage.SelectedIndex = 0;

                // fill target language combo
                CmbGlobalTargetLanguage.Items.Clear();
                // The target list depends on the source display name chosen just above.
                string[] tLanguage = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString()); 
                // fill target language combo for global
                for (int i = 0; i < tLanguage.Length; i++)
                {
                    CmbGlobalTargetLanguage.Items.Add(tLanguage[i]);

                    // fill target language combo for document
                    CmbDocTargetLanguage.Items.Add(tLanguage[i]);
                }

                CmbGlobalTargetLanguage.SelectedIndex = 0;
                CmbDocTargetLanguage.SelectedIndex = 0;

                // Index 0 is the entry treated as formal everywhere else in the form.
                CmbDocFormality.SelectedIndex = 0;
                CmbGlobalFormality.SelectedIndex = 0;
            }
            catch(Exception e)
            {
				this._DisplayError(e.Message);
			}			
		}

		/// <summary>
		/// Constructor to initialise variables
		/// </summary>
		/// <param name="ObjUserClass"></param>
        public Properties(ref CTransClientUser ObjUserClass, int pDocumentSize, string pSourceLanguage, string pTargetLanguage, bool pMultiModeTranslation, bool pFormality,string pDictionaryProfile, bool pIsAlreadyTranslated)
        {
            try
            {
                // Must be assigned first, because localisation, profile loading and every later
                // step read this user object.
                _ObjUserClass = ObjUserClass;

                // Localisation is loaded before anything else can fail, because _DisplayError and
                // all message boxes read their captions through _TransLocalisation.
                _TransLocalisation = new CTransLocalization();
                _TransLocalisation.SetLocalizationLanguage(_ObjUserClass.LocalisationLanguageId);
                _TransLocalisation.LoadResourceStrings("Talnolia.TransClient.Addin.Word.StringResource");



                this.InitializeComponent();

                CmbGlobalSourceLanguage.Items.Clear();

                //Load the profiles 
                _DropDownProfileDataset = objDP.GetProfiles(_ObjUserClass.EmailAddress);
                // A second query result rather than a shared one; see the note on the two DataSet
                // fields.
                _DropDownProfileDataset1 = objDP.GetProfiles(_ObjUserClass.EmailAddress);
                
                this.CmbGlobalProfile.DataSource = _DropDownProfileDataset.Tables[0];
                this.CmbGlobalProfile.DisplayMember = "P_Name";
                this.CmbGlobalProfile.ValueMember = "P_GUID";

                // On a DropDownList combo, setting Text selects the item whose P_Name matches, so
                // the profile is kept by display name rather than by its P_GUID value.
                CmbGlobalProfile.Text = _ObjUserClass.DictionaryProfileForWord;

                this.CmbDocProfile.DataSource = _DropDownProfileDataset1.Tables[0];
                this.CmbDocProfile.DisplayMember = "P_Name";
                this.CmbDocProfile.ValueMember = "P_GUID";
                
                CmbDocProfile.Text = pDictionaryProfile;

                // Must run before _InitialiseScreen, which reads the DocumentSpecific* fields to
                // select the document combos.
                this._SetVariables(pSourceLanguage, pTargetLanguage, pMultiModeTranslation, pFormality,pDictionaryProfile); 
                // check whether to enable or disable controls
                if (_ObjUserClass.UseTranslationServiceForWord)
                {
                    // Assigning Checked raises CheckedChanged only when the value actually
                    // changes; the handler asks for confirmation only when the box becomes
                    // unchecked.
                    this.ChkGlobalUseTranslation.Checked = true;                    
                    this._EnableOrDisableControls(true);
                }
                else
                {
                    ChkGlobalUseTranslation.Checked = false;
                    this._EnableOrDisableControls(false);
                }
                // set document size
                lblSize.Text = pDocumentSize.ToString();


                //Disable the controls if it is Corp user
                if (_ObjUserClass.IsCorpUser)
                {
                    // _InitialiseScreen later re-enables the size box only for users who are not
                    // corporate users, so this lock holds.
                    NumGlobalDocumentSize.Enabled = false;
                    ChkGlobalUseTranslation.Enabled = false;
                }
                
                // initialise controls
                this._InitialiseScreen();
                // Assigned after _EnableOrDisableControls has run, so the tab removal just below
                // is what hides the document tab on first display.
                _IsalreadyTranslated = pIsAlreadyTranslated;
                if (_IsalreadyTranslated)
                {
                    this.TabWordProperties.TabPages.Remove(TabDocument);
                }
            }
            catch(Exception e)
            {
				this._DisplayError(e.Message);
			}
		}


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Properties)); 
            this.TabWordProperties = new System.Windows.Forms.TabControl();
            this.TabGlobal = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CmbGlobalProfile = new System.Windows.Forms.ComboBox();
            this.CmbGlobalFormality = new System.Windows.Forms.ComboBox();
            this.CmbGlobalTargetLanguage = new System.Windows.Forms.ComboBox();
            this.CmbGlobalSourceLanguage = new System.Windows.Forms.ComboBox();
            this.NumGlobalDocumentSize = new System.Windows.Forms.NumericUpDown();
            this.BtnGlobalDefaults = new System.Windows.Forms.Button();
            this.ChkGlobalAltTranslations = new System.Windows.Forms.CheckBox();
            this.LblDictionaryProfile = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LblFormality = new System.Windows.Forms.Label();
            this.LblTargetLanguage = new System.Windows.Forms.Label();
            this.LblSourceLanguage = new System.Windows.Forms.Label();
            this.ChkGlobalUseTranslation = new System.Windows.Forms.CheckBox();
            this.TabDocument = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSize = new System.Windows.Forms.Label();
            this.CmbDocProfile = new System.Windows.Forms.ComboBox();
            this.CmbDocFormality = new System.Windows.Forms.ComboBox();
            this.CmbDocTargetLanguage = new System.Windows.Forms.ComboBox();
            this.CmbDocSourceLanguage = new System.Windows.Forms.ComboBox();
            this.BtnDocRestoreDefault = new System.Windows.Forms.Button();
            this.ChkDocAltTranslation = new System.Windows.Forms.CheckBox();
            this.LblDocProfile = new System.Windows.Forms.Label();
            this.LblDocSize = new System.Windows.Forms.Label();
            this.LblDocFormality = new System.Windows.Forms.Label();
            this.LblDocTargetLanguage = new System.Windows.Forms.Label();
            this.LblDocSourceLanguage = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.TabWordProperties.SuspendLayout();
            this.TabGlobal.SuspendLayout();
            this.panel1.SuspendLayout();
            this.NumGlobalDocumentSize.BeginInit();
            this.TabDocument.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // TabWordProperties
            //
            this.TabWordProperties.Controls.Add(this.TabGlobal);
            this.TabWordProperties.Controls.Add(this.TabDocument);
            this.helpProvider1.SetHelpNavigator(this.TabWordProperties, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabWordProperties.HelpNavigator"))));
            resources.ApplyResources(this.TabWordProperties, "TabWordProperties");
            this.TabWordProperties.Name = "TabWordProperties";
            this.TabWordProperties.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.TabWordProperties, ((bool)(resources.GetObject("TabWordProperties.ShowHelp"))));
            this.TabWordProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabWordProperties_KeyDown);
            //
            // TabGlobal
            //
            this.TabGlobal.CausesValidation = false;
            this.TabGlobal.Controls.Add(this.panel1);
            this.TabGlobal.Controls.Add(this.ChkGlobalUseTranslation);
            this.helpProvider1.SetHelpKeyword(this.TabGlobal, resources.GetString("TabGlobal.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TabGlobal, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabGlobal.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabGlobal, resources.GetString("TabGlobal.HelpString"));
            resources.ApplyResources(this.TabGlobal, "TabGlobal");
            this.TabGlobal.Name = "TabGlobal";
            this.helpProvider1.SetShowHelp(this.TabGlobal, ((bool)(resources.GetObject("TabGlobal.ShowHelp"))));
            //
            // panel1
            //
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.CausesValidation = false;
            this.panel1.Controls.Add(this.CmbGlobalProfile);
            this.panel1.Controls.Add(this.CmbGlobalFormality);
            this.panel1.Controls.Add(this.CmbGlobalTargetLanguage);
            this.panel1.Controls.Add(this.CmbGlobalSourceLanguage);
            this.panel1.Controls.Add(this.NumGlobalDocumentSize);
            this.panel1.Controls.Add(this.BtnGlobalDefaults);
            this.panel1.Controls.Add(this.ChkGlobalAltTranslations);
            this.panel1.Controls.Add(this.LblDictionaryProfile);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.LblFormality);
            this.panel1.Controls.Add(this.LblTargetLanguage);
            this.panel1.Controls.Add(this.LblSourceLanguage);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.helpProvider1.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            //
            // CmbGlobalProfile
            //
            this.CmbGlobalProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbGlobalProfile, "CmbGlobalProfile");
            this.CmbGlobalProfile.Name = "CmbGlobalProfile";
            this.helpProvider1.SetShowHelp(this.CmbGlobalProfile, ((bool)(resources.GetObject("CmbGlobalProfile.ShowHelp"))));
            //
            // CmbGlobalFormality
            //
            this.CmbGlobalFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbGlobalFormality, "CmbGlobalFormality");
            this.CmbGlobalFormality.Items.AddRange(new string[] {
                                                                    resources.GetString("CmbGlobalFormality.Items"),
                                                                    resources.GetString("CmbGlobalFormality.Items1")});
            this.CmbGlobalFormality.Name = "CmbGlobalFormality";
            this.helpProvider1.SetShowHelp(this.CmbGlobalFormality, ((bool)(resources.GetObject("CmbGlobalFormality.ShowHelp"))));
            this.CmbGlobalFormality.Sorted = true;
            //
            // CmbGlobalTargetLanguage
            //
            this.CmbGlobalTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbGlobalTargetLanguage, "CmbGlobalTargetLanguage");
            this.CmbGlobalTargetLanguage.Name = "CmbGlobalTargetLanguage";
            this.helpProvider1.SetShowHelp(this.CmbGlobalTargetLanguage, ((bool)(resources.GetObject("CmbGlobalTargetLanguage.ShowHelp"))));
            this.CmbGlobalTargetLanguage.Sorted = true;
            //
            // CmbGlobalSourceLanguage
            //
            this.CmbGlobalSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbGlobalSourceLanguage, "CmbGlobalSourceLanguage");
            this.CmbGlobalSourceLanguage.Name = "CmbGlobalSourceLanguage";
            this.helpProvider1.SetShowHelp(this.CmbGlobalSourceLanguage, ((bool)(resources.GetObject("CmbGlobalSourceLanguage.ShowHelp"))));
            this.CmbGlobalSourceLanguage.Sorted = true;
            this.CmbGlobalSourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbGlobalSourceLanguage_SelectedIndexChanged);
            //
            // NumGlobalDocumentSize
            //
            resources.ApplyResources(this.NumGlobalDocumentSize, "NumGlobalDocumentSize");
            this.NumGlobalDocumentSize.Maximum = new System.Decimal(new int[] {
                                                                                  1000000,
                                                                                  0,
                                                                                  0,
                                                                                  0});
            this.NumGlobalDocumentSize.Name = "NumGlobalDocumentSize";
            this.helpProvider1.SetShowHelp(this.NumGlobalDocumentSize, ((bool)(resources.GetObject("NumGlobalDocumentSize.ShowHelp"))));
            this.NumGlobalDocumentSize.Value = new System.Decimal(new int[] {
                                                                                250,
                                                                                0,
                                                                                0,
                                                                                0});
            this.NumGlobalDocumentSize.ValueChanged += new System.EventHandler(this.NumGlobalDocumentSize_ValueChanged);
            this.NumGlobalDocumentSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumGlobalDocumentSize_KeyPress);
            this.NumGlobalDocumentSize.Validating += new System.ComponentModel.CancelEventHandler(this.NumGlobalDocumentSize_Validating);
            //
            // BtnGlobalDefaults
            //
            this.BtnGlobalDefaults.CausesValidation = false;
            resources.ApplyResources(this.BtnGlobalDefaults, "BtnGlobalDefaults");
            this.BtnGlobalDefaults.Name = "BtnGlobalDefaults";
            this.helpProvider1.SetShowHelp(this.BtnGlobalDefaults, ((bool)(resources.GetObject("BtnGlobalDefaults.ShowHelp"))));
            this.BtnGlobalDefaults.Click += new System.EventHandler(this.BtnGlobalDefaults_Click);
            //
            // ChkGlobalAltTranslations
            //
            resources.ApplyResources(this.ChkGlobalAltTranslations, "ChkGlobalAltTranslations");
            this.ChkGlobalAltTranslations.Name = "ChkGlobalAltTranslations";
            this.helpProvider1.SetShowHelp(this.ChkGlobalAltTranslations, ((bool)(resources.GetObject("ChkGlobalAltTranslations.ShowHelp"))));
            //
            // LblDictionaryProfile
            //
            resources.ApplyResources(this.LblDictionaryProfile, "LblDictionaryProfile");
            this.LblDictionaryProfile.Name = "LblDictionaryProfile";
            this.helpProvider1.SetShowHelp(this.LblDictionaryProfile, ((bool)(resources.GetObject("LblDictionaryProfile.ShowHelp"))));
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            //
            // LblFormality
            //
            resources.ApplyResources(this.LblFormality, "LblFormality");
            this.LblFormality.Name = "LblFormality";
            this.helpProvider1.SetShowHelp(this.LblFormality, ((bool)(resources.GetObject("LblFormality.ShowHelp"))));
            //
            // LblTargetLanguage
            //
            resources.ApplyResources(this.LblTargetLanguage, "LblTargetLanguage");
            this.LblTargetLanguage.Name = "LblTargetLanguage";
            this.helpProvider1.SetShowHelp(this.LblTargetLanguage, ((bool)(resources.GetObject("LblTargetLanguage.ShowHelp"))));
            //
            // LblSourceLanguage
            //
            resources.ApplyResources(this.LblSourceLanguage, "LblSourceLanguage");
            this.LblSourceLanguage.Name = "LblSourceLanguage";
            this.helpProvider1.SetShowHelp(this.LblSourceLanguage, ((bool)(resources.GetObject("LblSourceLanguage.ShowHelp"))));
            //
            // ChkGlobalUseTranslation
            //
            resources.ApplyResources(this.ChkGlobalUseTranslation, "ChkGlobalUseTranslation");
            this.ChkGlobalUseTranslation.Name = "ChkGlobalUseTranslation";
            this.helpProvider1.SetShowHelp(this.ChkGlobalUseTranslation, ((bool)(resources.GetObject("ChkGlobalUseTranslation.ShowHelp"))));
            this.ChkGlobalUseTranslation.CheckedChanged += new System.EventHandler(this.ChkGlobalUseTranslation_CheckedChanged);
            //
            // TabDocument
            //
            this.TabDocument.Controls.Add(this.panel2);
            this.helpProvider1.SetHelpKeyword(this.TabDocument, resources.GetString("TabDocument.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TabDocument, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabDocument.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabDocument, resources.GetString("TabDocument.HelpString"));
            resources.ApplyResources(this.TabDocument, "TabDocument");
            this.TabDocument.Name = "TabDocument";
            this.helpProvider1.SetShowHelp(this.TabDocument, ((bool)(resources.GetObject("TabDocument.ShowHelp"))));
            //
            // panel2
            //
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblSize);
            this.panel2.Controls.Add(this.CmbDocProfile);
            this.panel2.Controls.Add(this.CmbDocFormality);
            this.panel2.Controls.Add(this.CmbDocTargetLanguage);
            this.panel2.Controls.Add(this.CmbDocSourceLanguage);
            this.panel2.Controls.Add(this.BtnDocRestoreDefault);
            this.panel2.Controls.Add(this.ChkDocAltTranslation);
            this.panel2.Controls.Add(this.LblDocProfile);
            this.panel2.Controls.Add(this.LblDocSize);
            this.panel2.Controls.Add(this.LblDocFormality);
            this.panel2.Controls.Add(this.LblDocTargetLanguage);
            this.panel2.Controls.Add(this.LblDocSourceLanguage);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.helpProvider1.SetShowHelp(this.panel2, ((bool)(resources.GetObject("panel2.ShowHelp"))));
            //
            // lblSize
            //
            resources.ApplyResources(this.lblSize, "lblSize");
            this.lblSize.Name = "lblSize";
            this.helpProvider1.SetShowHelp(this.lblSize, ((bool)(resources.GetObject("lblSize.ShowHelp"))));
            //
            // CmbDocProfile
            //
            this.CmbDocProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDocProfile, "CmbDocProfile");
            this.CmbDocProfile.Name = "CmbDocProfile";
            this.helpProvider1.SetShowHelp(this.CmbDocProfile, ((bool)(resources.GetObject("CmbDocProfile.ShowHelp"))));
            this.CmbDocProfile.SelectedIndexChanged += new System.EventHandler(this.CmbDocProfile_SelectedIndexChanged);
            //
            // CmbDocFormality
            //
            this.CmbDocFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDocFormality, "CmbDocFormality");
            this.CmbDocFormality.Items.AddRange(new string[] {
                                                                 resources.GetString("CmbDocFormality.Items"),
                                                                 resources.GetString("CmbDocFormality.Items1")});
            this.CmbDocFormality.Name = "CmbDocFormality";
            this.helpProvider1.SetShowHelp(this.CmbDocFormality, ((bool)(resources.GetObject("CmbDocFormality.ShowHelp"))));
            this.CmbDocFormality.Sorted = true;
            //
            // CmbDocTargetLanguage
            //
            this.CmbDocTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDocTargetLanguage, "CmbDocTargetLanguage");
            this.CmbDocTargetLanguage.Name = "CmbDocTargetLanguage";
            this.helpProvider1.SetShowHelp(this.CmbDocTargetLanguage, ((bool)(resources.GetObject("CmbDocTargetLanguage.ShowHelp"))));
            this.CmbDocTargetLanguage.Sorted = true;
            //
            // CmbDocSourceLanguage
            //
            this.CmbDocSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDocSourceLanguage, "CmbDocSourceLanguage");
            this.CmbDocSourceLanguage.Name = "CmbDocSourceLanguage";
            this.helpProvider1.SetShowHelp(this.CmbDocSourceLanguage, ((bool)(resources.GetObject("CmbDocSourceLanguage.ShowHelp"))));
            this.CmbDocSourceLanguage.Sorted = true;
            this.CmbDocSourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbDocSourceLanguage_SelectedIndexChanged);
            //
            // BtnDocRestoreDefault
            //
            resources.ApplyResources(this.BtnDocRestoreDefault, "BtnDocRestoreDefault");
            this.BtnDocRestoreDefault.Name = "BtnDocRestoreDefault";
            this.helpProvider1.SetShowHelp(this.BtnDocRestoreDefault, ((bool)(resources.GetObject("BtnDocRestoreDefault.ShowHelp"))));
            this.BtnDocRestoreDefault.Click += new System.EventHandler(this.BtnDocRestoreDefault_Click);
            //
            // ChkDocAltTranslation
            //
            resources.ApplyResources(this.ChkDocAltTranslation, "ChkDocAltTranslation");
            this.ChkDocAltTranslation.Name = "ChkDocAltTranslation";
            this.helpProvider1.SetShowHelp(this.ChkDocAltTranslation, ((bool)(resources.GetObject("ChkDocAltTranslation.ShowHelp"))));
            //
            // LblDocProfile
            //
            resources.ApplyResources(this.LblDocProfile, "LblDocProfile");
            this.LblDocProfile.Name = "LblDocProfile";
            this.helpProvider1.SetShowHelp(this.LblDocProfile, ((bool)(resources.GetObject("LblDocProfile.ShowHelp"))));
            //
            // LblDocSize
            //
            resources.ApplyResources(this.LblDocSize, "LblDocSize");
            this.LblDocSize.Name = "LblDocSize";
            this.helpProvider1.SetShowHelp(this.LblDocSize, ((bool)(resources.GetObject("LblDocSize.ShowHelp"))));
            //
            // LblDocFormality
            //
            resources.ApplyResources(this.LblDocFormality, "LblDocFormality");
            this.LblDocFormality.Name = "LblDocFormality";
            this.helpProvider1.SetShowHelp(this.LblDocFormality, ((bool)(resources.GetObject("LblDocFormality.ShowHelp"))));
            //
            // LblDocTargetLanguage
            //
            resources.ApplyResources(this.LblDocTargetLanguage, "LblDocTargetLanguage");
            this.LblDocTargetLanguage.Name = "LblDocTargetLanguage";
            this.helpProvider1.SetShowHelp(this.LblDocTargetLanguage, ((bool)(resources.GetObject("LblDocTargetLanguage.ShowHelp"))));
            //
            // LblDocSourceLanguage
            //
            resources.ApplyResources(this.LblDocSourceLanguage, "LblDocSourceLanguage");
            this.LblDocSourceLanguage.Name = "LblDocSourceLanguage";
            this.helpProvider1.SetShowHelp(this.LblDocSourceLanguage, ((bool)(resources.GetObject("LblDocSourceLanguage.ShowHelp"))));
            //
            // BtnCancel
            //
            this.BtnCancel.CausesValidation = false;
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.Name = "BtnCancel";
            this.helpProvider1.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            //
            // BtnSave
            //
            resources.ApplyResources(this.BtnSave, "BtnSave");
            this.BtnSave.Name = "BtnSave";
            this.helpProvider1.SetShowHelp(this.BtnSave, ((bool)(resources.GetObject("BtnSave.ShowHelp"))));
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            //
            // Properties
            //
            resources.ApplyResources(this, "$this");
            this.CausesValidation = false;
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.TabWordProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Properties";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.WhiteSmoke;
            this.Load += new System.EventHandler(this.Properties_Load);
            this.TabWordProperties.ResumeLayout(false);
            this.TabGlobal.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.NumGlobalDocumentSize.EndInit();
            this.TabDocument.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// This function sets the different variables
        /// </summary>
        /// <param name="pSourceLanguage">source language</param>
        /// <param name="pTargetLanguage">target language</param>
        /// <param name="pMultiModeTranslation">is alternate translation enabled</param>
        /// <param name="pFormality">is formal or informal selected</param>
        public void _SetVariables(string pSourceLanguage, string pTargetLanguage, bool pMultiModeTranslation, bool pFormality, string pDictionaryProfile)
        {        
            // Only stores the values; nothing on screen changes until _InitialiseScreen reads
            // them. The language arguments are later passed to GetLocalisedLanguage, so they must
            // be in the form that method accepts.
            DocumentSpecificSourceLanguage = pSourceLanguage;     
            DocumentSpecificFormality = pFormality;          
            DocumentSpecificTargetLanguage = pTargetLanguage;     
            DocumentSpecificMultiModeTranslation = pMultiModeTranslation;
            DocumentSpecificDictionaryProfile = pDictionaryProfile;
        }

        /// <summary>
        /// This function initialises the components in the screen
        /// </summary>
        private void _InitialiseScreen()
        {
            try
            {
                // The locale comes from the user, so the language names added below are localised
                // for that user.
                _LocaleID = _ObjUserClass.LocalisationLanguageId;

                // fill source language combo
                TransLanguagePair = new CTransLanguagePair(_LocaleID);
                string[] sLanguage = TransLanguagePair.GetSourceLanguageArray();
                // fill source language combo for global

                for (int i = 0; i < sLanguage.Length; i++)
                {
                    // Appends to combos that are empty at this point in the parameterised
                    // constructor, because InitializeComponent adds no languages and the global
                    // list was cleared.
                    CmbGlobalSourceLanguage.Items.Add(sLanguage[i]);

                    // fill source language combo for document
                    CmbDocSourceLanguage.Items.Add(sLanguage[i]);
                }

                // Setting Text selects the matching entry and raises
                // CmbDocSourceLanguage_SelectedIndexChanged, which fills CmbDocTargetLanguage for
                // that source before the document target is chosen below.
                CmbDocSourceLanguage.Text = TransLanguagePair.GetLocalisedLanguage(DocumentSpecificSourceLanguage);
                // Likewise raises the global source handler, which fills the global target list;
                // that list is then cleared and refilled below.
                CmbGlobalSourceLanguage.Text = TransLanguagePair.GetLocalisedLanguage(_ObjUserClass.SourceLanguageForWord);
                

                // If the stored source language matched no entry, SelectedItem is null, and
                // ToString throws here; the catch shows the message and skips the remaining steps.
                string[] tLanguage = TransLanguagePair.GetTargetLanguageArray(CmbDocSourceLanguage.SelectedItem.ToString());
                for (int i = 0; i < tLanguage.Length; i++)
                {
                }

                // Chooses among the target entries that the source-change handler just added.
                CmbDocTargetLanguage.Text = TransLanguagePair.GetLocalisedLanguage(DocumentSpecificTargetLanguage);

                CmbGlobalTargetLanguage.Items.Clear();
                // fill target language combo
                tLanguage = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString());
                // fill target language combo for global
                for (int i = 0; i < tLanguage.Length; i++)
                {
                    CmbGlobalTargetLanguage.Items.Add(tLanguage[i]);
                }

                CmbGlobalTargetLanguage.Text = TransLanguagePair.GetLocalisedLanguage(_ObjUserClass.TargetLanguageForWord);
                
                if (_ObjUserClass.MultiModeTranslationForWord)
                {
                    ChkGlobalAltTranslations.Checked = true;
                }
                else
                {
                    ChkGlobalAltTranslations.Checked = false;
                }

                

                // Example: FormalityForWord true gives index 0 and false gives index 1, the
                // reverse of the mapping in BtnSave_Click.
                if (_ObjUserClass.FormalityForWord)
                {
                    CmbGlobalFormality.SelectedIndex = 0;
                }
                else
                {
                    CmbGlobalFormality.SelectedIndex = 1;
                }

                // NumericUpDown.Value throws ArgumentOutOfRangeException outside 0 to 1000000. In
                // that case the document formality and alternate-translation steps below never
                // run.
                NumGlobalDocumentSize.Value = _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord;

                // Product type TransClientC always disables the size box. Otherwise it is enabled
                // only when the service is on and the user is not a corporate user; in the
                // remaining case its earlier state stays.
                if (_ObjUserClass.ProductType == EProductType.TransClientC)
                {
                    NumGlobalDocumentSize.Enabled = false;
                }
                else if (_ObjUserClass.UseTranslationServiceForWord && !_ObjUserClass.IsCorpUser)
                {
                    NumGlobalDocumentSize.Enabled = true;
                }

                // Convert.ToBoolean on a bool simply returns the same value.
                if (Convert.ToBoolean(DocumentSpecificFormality))
                {
                    CmbDocFormality.SelectedIndex = 0;
                }
                else
                {
                    CmbDocFormality.SelectedIndex = 1;
                }
                ChkDocAltTranslation.Checked = DocumentSpecificMultiModeTranslation;
            }
            catch (Exception e)
            {
                this._DisplayError(e.Message);
            }
         }
        
        /// <summary>
        /// This fucntion enables or disables controls
        /// </summary>
        /// <param name="pValue">true if controls have to be enabled</param>
        private void _EnableOrDisableControls(bool pValue)
        {
            // ChkGlobalUseTranslation itself is never disabled here, so the user can always switch
            // the service back on.
            try
            {
                NumGlobalDocumentSize.Enabled = pValue;
                CmbDocFormality.Enabled = pValue;
                CmbGlobalFormality.Enabled = pValue;
                CmbDocProfile.Enabled = pValue;
                CmbGlobalProfile.Enabled = pValue;
                CmbDocSourceLanguage.Enabled = pValue;
                CmbGlobalSourceLanguage.Enabled = pValue;
                CmbDocTargetLanguage.Enabled = pValue;
                CmbGlobalTargetLanguage.Enabled = pValue;
                ChkDocAltTranslation.Enabled = pValue;
                ChkGlobalAltTranslations.Enabled = pValue;
                BtnDocRestoreDefault.Enabled = pValue;

                BtnGlobalDefaults.Enabled = pValue;
                
                UseTranslationService = pValue;
                
                //We are removing the document specific tab as well when the translation service is not used
                if (!pValue)
                {
                    // Turning the service off also hides every document-level setting.
                    this.TabWordProperties.TabPages.Remove(TabDocument);

                }
                else if (!this.TabWordProperties.TabPages.Contains(TabDocument) && !_IsalreadyTranslated)
                {
                     this.TabWordProperties.TabPages.Add(TabDocument);
                }

                //when the corp user has logged in
                if (_ObjUserClass.IsCorpUser)
                {
                    CmbGlobalFormality.Enabled = false;
                    ChkGlobalAltTranslations.Enabled = false;
                }
            }
            catch (Exception e)
            {
                this._DisplayError(e.Message);
            }
        }

        /// <summary>
        /// This function does the action for click of checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkGlobalUseTranslation_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Only unchecking asks for confirmation; the default button is the second one, No.
                if (!ChkGlobalUseTranslation.Checked)
                {                    

                    string textToDisplay = _TransLocalisation.GetResourceString("WordMessage109");
                    DialogResult result =MessageBox.Show(this,textToDisplay,_TransLocalisation.GetResourceString("WordMessage62") ,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
                    // Comparing the lower-cased enum name with "yes" means anything except
                    // DialogResult.Yes re-checks the box.
                    if(!result.ToString().ToLower().Equals("yes"))
                    {
                        // Re-checking raises this handler again. The nested call sees Checked true
                        // and enables the controls without prompting, and the outer call then
                        // enables them once more.
                        ChkGlobalUseTranslation.Checked = true;
                    }
                }
                this._EnableOrDisableControls(ChkGlobalUseTranslation.Checked);
            }
            catch (Exception exp)
            {
                this._DisplayError(exp.Message);
            }
        }

        /// <summary>
        /// This function does the action for save well click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 is stored as formal (true); any other index as informal.
                if (CmbGlobalFormality.SelectedIndex == 0)
                {
                    _ObjUserClass.FormalityForWord = true;
                }
                else
                {
                    _ObjUserClass.FormalityForWord = false;
                }
                if (ChkGlobalAltTranslations.Checked)
                {
                    _ObjUserClass.MultiModeTranslationForWord = true;
                }
                else
                {
                    _ObjUserClass.MultiModeTranslationForWord = false;
                }
                
                if (ChkGlobalUseTranslation.Checked)
                {
                    _ObjUserClass.UseTranslationServiceForWord = true;
                }
                else
                {
                    _ObjUserClass.UseTranslationServiceForWord = false;
                }

                // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to
                // even: 250.5 becomes 250.
                _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord = Convert.ToInt32(NumGlobalDocumentSize.Value);

                // Display names are turned back into ids through the language pair. A null
                // SelectedItem throws here, leaving IsSaveClicked false and the dialog open, while
                // the user properties assigned above keep their new values.
                _ObjUserClass.SourceLanguageForWord = TransLanguagePair.GetCultureInfoId(CmbGlobalSourceLanguage.SelectedItem.ToString());
                _ObjUserClass.TargetLanguageForWord = TransLanguagePair.GetCultureInfoId(CmbGlobalTargetLanguage.SelectedItem.ToString());

                // The profile is saved by its display text, matching how the constructor selects
                // it with Text.
                _ObjUserClass.DictionaryProfileForWord = CmbGlobalProfile.Text;

                DocumentSpecificDictionaryProfile = CmbDocProfile.Text;

                DocumentSpecificFormality = (CmbDocFormality.SelectedIndex == 0 ? true : false);
                DocumentSpecificFormalityString = DocumentSpecificFormality.ToString();
                DocumentSpecificMultiModeTranslation = ChkDocAltTranslation.Checked;
                DocumentSpecificMultiModeTranslationstring = DocumentSpecificMultiModeTranslation.ToString();               
                // The document combos are read even when the document tab is hidden; they still
                // hold the values set by _InitialiseScreen.
                DocumentSpecificSourceLanguage = TransLanguagePair.GetCultureInfoId(CmbDocSourceLanguage.SelectedItem.ToString());                
                DocumentSpecificTargetLanguage = TransLanguagePair.GetCultureInfoId(CmbDocTargetLanguage.SelectedItem.ToString());                
                // Set before Close so that the caller sees it once ShowDialog returns.
                IsSaveClicked = true;

                this.Close();
            }
            catch (Exception exp)
            {
                this._DisplayError(exp.Message);
            }
        }

        /// <summary>
        /// This function does the cancel operation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves the user object and the DocumentSpecific* fields unchanged, and IsSaveClicked
            // stays false.
            this.Close();
        }

        /// <summary>
        /// This function displays error messages to the user
        /// </summary>
        /// <param name="pMessage"></param>
        private void _DisplayError(string pMessage)
        {
            try
            {
                // The caption is the localised resource string, so _TransLocalisation must already
                // be loaded.
                MessageBox.Show(pMessage,_TransLocalisation.GetResourceString("WordMessage59"));
            }
            catch
            {
                MessageBox.Show(pMessage,_TransLocalisation.GetResourceString("WordMessage59"));
            }
        }

        /// <summary>
        /// This function does the actions for the change of the source language
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbGlobalSourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Rebuilds the global target list for the new source and selects its first entry.
                // An empty list makes SelectedIndex = 0 throw, which is logged and then shown.
                CmbGlobalTargetLanguage.Items.Clear();
                string[] tLanguage = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString());
                // fill target language combo for global
                for (int i = 0; i < tLanguage.Length; i++)
                {
                    CmbGlobalTargetLanguage.Items.Add(tLanguage[i]);
                }
                CmbGlobalTargetLanguage.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(exception.Message,_TransLocalisation.GetResourceString("WordMessage59"));
            }
        }

        /// <summary>
        /// This function does the actions for the change of the source language
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbDocSourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Same rebuild for the document combos; the constructors and
                // BtnDocRestoreDefault_Click rely on it to fill CmbDocTargetLanguage.
                CmbDocTargetLanguage.Items.Clear();
                string[] tLanguage = TransLanguagePair.GetTargetLanguageArray(CmbDocSourceLanguage.SelectedItem.ToString());
                // fill target language combo for document
                for (int i = 0; i < tLanguage.Length; i++)
                {
                    CmbDocTargetLanguage.Items.Add(tLanguage[i]);
                }
                CmbDocTargetLanguage.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(exception.Message, _TransLocalisation.GetResourceString("WordMessage59"));
            }
        }

        /// <summary>
        /// This function does the actions for resotre default of global
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnGlobalDefaults_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Assigning SelectedItem raises the source-change handler, which refills the
                // global target list before the target default is chosen on the next line.
                CmbGlobalSourceLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(_TransConfig.SourceLanguage);
                CmbGlobalTargetLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(_TransConfig.TargetLanguage);

                // Corporate users get only the languages reset; size, formality and alternate
                // translation stay as they are.
                if (!_ObjUserClass.IsCorpUser)
                {
                    NumGlobalDocumentSize.DecimalPlaces = 0;
                    // A config value that is not numeric makes Convert.ToDecimal throw. The value
                    // is rounded to a whole number to match DecimalPlaces 0.
                    NumGlobalDocumentSize.Value = decimal.Round(Convert.ToDecimal(_TransConfig.MaximumSizeOfTheDocument), 0);
                    // The comparison is exact, so only "true" selects formal; "True" selects
                    // informal.
                    if (_TransConfig.Formality =="true")
                    {
                        CmbGlobalFormality.SelectedIndex = 0;
                    }
                    else
                    {
                        CmbGlobalFormality.SelectedIndex = 1;
                    }

                    if (_TransConfig.AllowAlternateTranslation == "true")
                    {
                        ChkGlobalAltTranslations.Checked = true;
                    }
                    else
                    {
                        ChkGlobalAltTranslations.Checked = false;
                    }
                }
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                // Logged and then rethrown, so the exception leaves the click handler instead of
                // going through _DisplayError.
                throw exception;
            }
        
        }
        /// <summary>
        /// This function does the actions for restore default document specific
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDocRestoreDefault_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Resets the document combos to the user's saved global values, not to the unsaved
                // global combos or the config defaults; the profile is not reset.
                CmbDocSourceLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(_ObjUserClass.SourceLanguageForWord);
                CmbDocTargetLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(_ObjUserClass.TargetLanguageForWord);

                if (_ObjUserClass.FormalityForWord)
                {
                    CmbDocFormality.SelectedIndex = 0;
                }
                else
                {
                    CmbDocFormality.SelectedIndex = 1;
                }

                if (_ObjUserClass.MultiModeTranslationForWord)
                {
                    ChkDocAltTranslation.Checked = true;
                }
                else
                {
                    ChkDocAltTranslation.Checked = false;
                }
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                throw exception;
            }        
        }

        private void TabWordProperties_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // The help file path is the directory read from the registry plus the file name.
                string sHelpFilePath = CTransRegistry.GetDirectoryNameFromRegistry()+ "/WORDnew.chm";

                if(e.KeyCode == Keys.F1)
                {
                    HelpNavigator navigator = HelpNavigator.Topic;
                    // Focus() tries to move focus to the page and returns whether that worked. The
                    // global branch runs whenever that page can take focus, and the document
                    // branch only when it cannot.
                    if(TabGlobal.Focus())
                    {
                        Help.ShowPopup(TabGlobal,"",new Point(this.Location.X+TabGlobal.Location.X,this.Location.Y+TabGlobal.Location.Y));
                        // Both branches open the same help topic.
                        Help.ShowHelp(this, sHelpFilePath, navigator, "Setting_Properties.htm");
                    }
                    else if(TabDocument.Focus())
                    {
                        Help.ShowPopup(TabDocument,"",new Point(this.Location.X+TabDocument.Location.X,this.Location.Y+TabDocument.Location.Y));
                        Help.ShowHelp(this, sHelpFilePath, navigator, "Setting_Properties.htm");
                    }
                }
            }
            catch (Exception exp)
            {
                this._DisplayError(exp.Message);
            }
        }

        private void NumGlobalDocumentSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Parses the typed text rather than Value, so input is checked before the control
                // clamps it. Example: "2000000" exceeds 1000000 and gets the maximum message,
                // "abc" or empty text gives FormatException, and a value beyond the int range
                // gives OverflowException.
                int documentSize = int.Parse(((NumericUpDown)sender).Text);

                if (documentSize > NumGlobalDocumentSize.Maximum)
                {
                    MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage106") + " " + NumGlobalDocumentSize.Maximum.ToString(),_TransLocalisation.GetResourceString("WordMessage59"));
                    // e.Cancel keeps focus in the box. Save still validates, so it cannot proceed;
                    // Cancel and global defaults have CausesValidation false and still work.
                    e.Cancel = true;
                }
            }
            catch (System.FormatException exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage107"),_TransLocalisation.GetResourceString("WordMessage59"));
                e.Cancel = true;
            }
            catch (System.OverflowException exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage106") + " " + NumGlobalDocumentSize.Maximum.ToString(), _TransLocalisation.GetResourceString("WordMessage59"));
                e.Cancel = true;
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(exception.Message, _TransLocalisation.GetResourceString("WordMessage59"));
                e.Cancel = true;
            }
        }
        
        private void NumGlobalDocumentSize_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Blocks decimal points, commas and minus signs so that fractions and negatives cannot
            // be typed; other characters, letters included, reach the control and are checked in
            // Validating.
            if (e.KeyChar == '.' || e.KeyChar=='-' || e.KeyChar==',')
            {
                e.Handled = true;
                return;
            }
            e.Handled = false;
        }

        private void NumGlobalDocumentSize_ValueChanged(object sender, System.EventArgs e)
        {
        }
        private void Properties_Load(object sender, System.EventArgs e)
        {
        }

        private void CmbDocProfile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void TabDocument_Click(object sender, System.EventArgs e)
        {
        }
	}
}
