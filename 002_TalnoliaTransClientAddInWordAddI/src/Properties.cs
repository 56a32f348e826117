/*
 * Shows a settings form with a global tab and a document tab. The global tab is read from and
 * written back to the CTransClientUser object, and the document tab's values go in through
 * constructor arguments and come out through public fields. The full constructor binds the two
 * profile lists, loads localised strings, and stores the incoming document values with
 * _SetVariables. It then applies the use-translation switch through _EnableOrDisableControls and
 * fills the language lists in _InitialiseScreen. Language combos show localised names from
 * CTransLanguagePair, each source change refills its target list, and BtnSave turns names back
 * into culture ids. Cancel closes without writing anything and leaves IsSaveClicked false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.AddIn.WordAddIn
{
	public class Properties : System.Windows.Forms.Form
	{
        private TabPage TabGlobal;
        private TabPage TabDocument;
        public CheckBox ChkGlobalUseTranslation;
        public ComboBox CmbGlobalFormality;
        public ComboBox CmbGlobalTargetLanguage;
        public ComboBox CmbGlobalSourceLanguage;
        private CheckBox ChkGlobalAltTranslations;
        private Label LblDictionaryProfile;
        private Label label1;
        private Label LblTargetLanguage;
        private Label LblSourceLanguage;
        private Panel panel1;
        public System.Windows.Forms.ComboBox CmbGlobalProfile;
        private Panel panel2;
        private Button BtnDocRestoreDefault;
        private CheckBox ChkDocAltTranslation;
        private Label LblDocProfile;
        private Label LblDocSize;
        private Label LblDocFormality;
        private Label LblDocTargetLanguage;
        private Label LblDocSourceLanguage;
        private NumericUpDown NumGlobalDocumentSize;
        public System.Windows.Forms.ComboBox CmbDocProfile;
        public System.Windows.Forms.ComboBox CmbDocFormality;
        public System.Windows.Forms.ComboBox CmbDocTargetLanguage;
        public System.Windows.Forms.ComboBox CmbDocSourceLanguage;
        private TabControl TabWordProperties;
        private Button BtnGlobalDefaults;
        /// <summary>
        /// User settings object: the constructor and _InitialiseScreen read the global Word
        /// settings from it, and BtnSave writes the global tab back into it.
        /// </summary>
        private CTransClientUser _ObjUserClass;
        /// <summary>
        /// Translates between the localised language names shown in the combos and culture ids, and
        /// lists the target languages available for a given source name.
        /// </summary>
        CTransLanguagePair TransLanguagePair ; 
        /// <summary>
        /// Mirrors the last state passed to _EnableOrDisableControls, so callers can read whether
        /// translation was left switched on.
        /// </summary>
        public bool UseTranslationService = true ; 
        /// <summary>
        /// Holds a culture id on the way in; BtnSave replaces it with the id of the document source
        /// combo's selection.
        /// </summary>
        public string DocumentSpecificSourceLanguage="";
        public string DocumentSpecificTargetLanguage="";
        private Label lblSize;
        /// <summary>
        /// Set to true only by BtnSave after every value has been copied out; callers use it to
        /// tell Save from Cancel or closing the window.
        /// </summary>
        public bool IsSaveClicked = false ; 
        private string _LocaleID;
        private Label LblFormality;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private CTransLocalization _TransLocalisation;
        /// <summary>
        /// Private flag paired with the public string below; the string is filled only on save, as
        /// bool.ToString, giving "True" or "False".
        /// </summary>
        private bool DocumentSpecificFormality = false ;
        public string DocumentSpecificFormalityString = "";
        public string DocumentSpecificMultiModeTranslationstring = "";

        /// <summary>
        /// Document alternative-translation flag; like formality, it is exposed to callers only
        /// through its string counterpart after save.
        /// </summary>
        private bool DocumentSpecificMultiModeTranslation = false ; 
        public string DocumentSpecificDictionaryProfile =  "";
        private Button BtnCancel;
        private Button BtnSave;
        /// <summary>
        /// Each profile combo gets its own DataSet because two combos bound to the same table share
        /// one CurrencyManager, so choosing a profile in one would move the other.
        /// </summary>
        private System.Data.DataSet _DropDownProfileDataset;
        private System.Data.DataSet _DropDownProfileDataset1;

        private CTransConstants _TransConstants = new CTransConstants() ; 
        private CTransConfig _TransConfig = new CTransConfig();
        private CDictionaryProfile objDP = new CDictionaryProfile();
        /// <summary>
        /// Copied from the constructor argument; when true the document tab is removed and
        /// _EnableOrDisableControls will not add it back.
        /// </summary>
        private bool _IsalreadyTranslated = false;
		/// <summary>
		/// Designer-style constructor with no user object: it fills both source lists, then fills
		/// both target lists for the first source, and selects the first entry of each combo.
		/// </summary>
		public Properties()
		{
            try
            {
                InitializeComponent();

                CmbGlobalSourceLanguage.Items.Clear();
                // _LocaleID has not been assigned at this point, so the pair object is built with
                // the field's default null value.
                TransLanguagePair = new CTransLanguagePair (_LocaleID);  
                string [] sourcelanguages =TransLanguagePair.GetSourceLanguageArray();
                int index;
                for(index = 0; index < sourcelanguages.Length; index++)
                {
                    CmbGlobalSourceLanguage.Items.Add(sourcelanguages[index]);
                    CmbDocSourceLanguage.Items.Add(sourcelanguages[index]);
                }
                CmbGlobalSourceLanguage.SelectedIndex = 0;
                CmbDocSourceLanguage.SelectedIndex = 0;
                //Populating the target languages corresponding to the source language
                CmbGlobalTargetLanguage.Items.Clear();
                // The target list for the first global source also fills the document target list,
                // because the two source combos start on the same entry.
                string[] targetlanguages = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString());
                for (int targetindex = 0; targetindex < targetlanguages.Length; targetindex++)
                {
                    CmbGlobalTargetLanguage.Items.Add(targetlanguages[targetindex]);
                    CmbDocTargetLanguage.Items.Add(targetlanguages[targetindex]);
                }
                CmbGlobalTargetLanguage.SelectedIndex = 0;
                CmbDocTargetLanguage.SelectedIndex = 0;
                // Formality index 0 means formal and index 1 means informal throughout this class;
                // both combos hold two resource items.
                CmbDocFormality.SelectedIndex = 0;
                CmbGlobalFormality.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }
		}
        /// <summary>
        /// Main constructor. The order matters: _SetVariables must run before _InitialiseScreen,
        /// which reads the DocumentSpecific fields it stores, and localisation must load before any
        /// prompt that needs resource strings.
        /// </summary>
        public Properties(ref CTransClientUser ObjUserClass, int pDocumentSize, string pSourceLanguage, string pTargetLanguage, bool pMultiModeTranslation, bool pFormality, string pDictionaryProfile, bool pIsAlreadyTranslated)
        {
            try
            {
                InitializeComponent();
                CmbGlobalSourceLanguage.Items.Clear();
                this._ObjUserClass = ObjUserClass;
                this._TransLocalisation = new CTransLocalization();

                // The same profile query runs twice so that each combo owns a separate table (see
                // the dataset fields).
                _DropDownProfileDataset = objDP.GetProfiles(this._ObjUserClass.EmailAddress);
                _DropDownProfileDataset1 = objDP.GetProfiles(this._ObjUserClass.EmailAddress);
                CmbGlobalProfile.DataSource = _DropDownProfileDataset.Tables[0];
                CmbGlobalProfile.DisplayMember = "P_Name";
                CmbGlobalProfile.ValueMember = "P_GUID";


                string GlbProfile = this._ObjUserClass.DictionaryProfileForWord;
                // On a DropDownList combo, setting Text selects the item whose display text
                // (P_Name) matches, so the stored profile name picks the row.
                CmbGlobalProfile.Text = GlbProfile;


                CmbDocProfile.DataSource = _DropDownProfileDataset1.Tables[0];
                CmbDocProfile.DisplayMember = "P_Name";
                CmbDocProfile.ValueMember = "P_GUID";
                // The document profile is matched by name in the same way, against its own copy of
                // the profiles.
                CmbDocProfile.Text = pDictionaryProfile;

                this._TransLocalisation.SetLocalizationLanguage(this._ObjUserClass.LocalisationLanguageId);
                this._TransLocalisation.LoadResourceStrings(@"Talnolia.TransClient.AddIn.WordAddIn.StringResource");
                this._SetVariables(pSourceLanguage, pTargetLanguage,pMultiModeTranslation , pFormality , pDictionaryProfile);

                // Setting Checked raises CheckedChanged when the state really changes, so the
                // handler, including its confirmation prompt when unchecking, can run here as
                // well.
                if(this._ObjUserClass.UseTranslationServiceForWord)
                {
                    this.ChkGlobalUseTranslation.Checked = true;
                    this._EnableOrDisableControls(true);
                }
                else
                {
                    this.ChkGlobalUseTranslation.Checked = false;
                    this._EnableOrDisableControls(false);
                }

                // Shows the size passed in by the caller as plain text; the editable global limit
                // is a separate control.
                lblSize.Text = pDocumentSize.ToString();

                // Corporate users cannot change the size limit or the translation switch.
                if (this._ObjUserClass.IsCorpUser)
                {
                    NumGlobalDocumentSize.Enabled = false;
                    ChkGlobalUseTranslation.Enabled = false;
                }
                // Runs after _EnableOrDisableControls, so its own enabling of the size box for
                // non-professional, non-corporate users takes precedence.
                _InitialiseScreen();

                // Assigned only after _EnableOrDisableControls has already run, so the tab is
                // removed explicitly here rather than by that method's re-add check.
                _IsalreadyTranslated = pIsAlreadyTranslated;
                if (_IsalreadyTranslated)
                {
                    TabWordProperties.TabPages.Remove(TabDocument);
                }

            }

            catch (Exception ex)
            {
                this._DisplayError(ex.Message);
            }


        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Properties));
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
            this.TabWordProperties.AccessibleDescription = resources.GetString("TabWordProperties.AccessibleDescription");
            this.TabWordProperties.AccessibleName = resources.GetString("TabWordProperties.AccessibleName");
            this.TabWordProperties.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("TabWordProperties.Alignment")));
            this.TabWordProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabWordProperties.Anchor")));
            this.TabWordProperties.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("TabWordProperties.Appearance")));
            this.TabWordProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabWordProperties.BackgroundImage")));
            this.TabWordProperties.Controls.Add(this.TabGlobal);
            this.TabWordProperties.Controls.Add(this.TabDocument);
            this.TabWordProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabWordProperties.Dock")));
            this.TabWordProperties.Enabled = ((bool)(resources.GetObject("TabWordProperties.Enabled")));
            this.TabWordProperties.Font = ((System.Drawing.Font)(resources.GetObject("TabWordProperties.Font")));
            this.helpProvider1.SetHelpKeyword(this.TabWordProperties, resources.GetString("TabWordProperties.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TabWordProperties, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabWordProperties.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabWordProperties, resources.GetString("TabWordProperties.HelpString"));
            this.TabWordProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabWordProperties.ImeMode")));
            this.TabWordProperties.ItemSize = ((System.Drawing.Size)(resources.GetObject("TabWordProperties.ItemSize")));
            this.TabWordProperties.Location = ((System.Drawing.Point)(resources.GetObject("TabWordProperties.Location")));
            this.TabWordProperties.Name = "TabWordProperties";
            this.TabWordProperties.Padding = ((System.Drawing.Point)(resources.GetObject("TabWordProperties.Padding")));
            this.TabWordProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabWordProperties.RightToLeft")));
            this.TabWordProperties.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.TabWordProperties, ((bool)(resources.GetObject("TabWordProperties.ShowHelp"))));
            this.TabWordProperties.ShowToolTips = ((bool)(resources.GetObject("TabWordProperties.ShowToolTips")));
            this.TabWordProperties.Size = ((System.Drawing.Size)(resources.GetObject("TabWordProperties.Size")));
            this.TabWordProperties.TabIndex = ((int)(resources.GetObject("TabWordProperties.TabIndex")));
            this.TabWordProperties.Text = resources.GetString("TabWordProperties.Text");
            this.TabWordProperties.Visible = ((bool)(resources.GetObject("TabWordProperties.Visible")));
            this.TabWordProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabWordProperties_KeyDown);
            // 
            // TabGlobal
            // 
            this.TabGlobal.AccessibleDescription = resources.GetString("TabGlobal.AccessibleDescription");
            this.TabGlobal.AccessibleName = resources.GetString("TabGlobal.AccessibleName");
            this.TabGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabGlobal.Anchor")));
            this.TabGlobal.AutoScroll = ((bool)(resources.GetObject("TabGlobal.AutoScroll")));
            this.TabGlobal.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TabGlobal.AutoScrollMargin")));
            this.TabGlobal.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TabGlobal.AutoScrollMinSize")));
            this.TabGlobal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabGlobal.BackgroundImage")));
            this.TabGlobal.CausesValidation = false;
            this.TabGlobal.Controls.Add(this.panel1);
            this.TabGlobal.Controls.Add(this.ChkGlobalUseTranslation);
            this.TabGlobal.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabGlobal.Dock")));
            this.TabGlobal.Enabled = ((bool)(resources.GetObject("TabGlobal.Enabled")));
            this.TabGlobal.Font = ((System.Drawing.Font)(resources.GetObject("TabGlobal.Font")));
            this.helpProvider1.SetHelpKeyword(this.TabGlobal, resources.GetString("TabGlobal.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TabGlobal, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabGlobal.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabGlobal, resources.GetString("TabGlobal.HelpString"));
            this.TabGlobal.ImageIndex = ((int)(resources.GetObject("TabGlobal.ImageIndex")));
            this.TabGlobal.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabGlobal.ImeMode")));
            this.TabGlobal.Location = ((System.Drawing.Point)(resources.GetObject("TabGlobal.Location")));
            this.TabGlobal.Name = "TabGlobal";
            this.TabGlobal.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabGlobal.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.TabGlobal, ((bool)(resources.GetObject("TabGlobal.ShowHelp"))));
            this.TabGlobal.Size = ((System.Drawing.Size)(resources.GetObject("TabGlobal.Size")));
            this.TabGlobal.TabIndex = ((int)(resources.GetObject("TabGlobal.TabIndex")));
            this.TabGlobal.Text = resources.GetString("TabGlobal.Text");
            this.TabGlobal.ToolTipText = resources.GetString("TabGlobal.ToolTipText");
            this.TabGlobal.Visible = ((bool)(resources.GetObject("TabGlobal.Visible")));
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
            this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
            this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
            this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
            this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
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
            this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
            this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
            this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
            this.helpProvider1.SetHelpKeyword(this.panel1, resources.GetString("panel1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.panel1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panel1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.panel1, resources.GetString("panel1.HelpString"));
            this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
            this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
            this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
            this.panel1.Text = resources.GetString("panel1.Text");
            this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
            // 
            // CmbGlobalProfile
            // 
            this.CmbGlobalProfile.AccessibleDescription = resources.GetString("CmbGlobalProfile.AccessibleDescription");
            this.CmbGlobalProfile.AccessibleName = resources.GetString("CmbGlobalProfile.AccessibleName");
            this.CmbGlobalProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbGlobalProfile.Anchor")));
            this.CmbGlobalProfile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbGlobalProfile.BackgroundImage")));
            this.CmbGlobalProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbGlobalProfile.Dock")));
            this.CmbGlobalProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbGlobalProfile.Enabled = ((bool)(resources.GetObject("CmbGlobalProfile.Enabled")));
            this.CmbGlobalProfile.Font = ((System.Drawing.Font)(resources.GetObject("CmbGlobalProfile.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbGlobalProfile, resources.GetString("CmbGlobalProfile.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbGlobalProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbGlobalProfile.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbGlobalProfile, resources.GetString("CmbGlobalProfile.HelpString"));
            this.CmbGlobalProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbGlobalProfile.ImeMode")));
            this.CmbGlobalProfile.IntegralHeight = ((bool)(resources.GetObject("CmbGlobalProfile.IntegralHeight")));
            this.CmbGlobalProfile.ItemHeight = ((int)(resources.GetObject("CmbGlobalProfile.ItemHeight")));
            this.CmbGlobalProfile.Location = ((System.Drawing.Point)(resources.GetObject("CmbGlobalProfile.Location")));
            this.CmbGlobalProfile.MaxDropDownItems = ((int)(resources.GetObject("CmbGlobalProfile.MaxDropDownItems")));
            this.CmbGlobalProfile.MaxLength = ((int)(resources.GetObject("CmbGlobalProfile.MaxLength")));
            this.CmbGlobalProfile.Name = "CmbGlobalProfile";
            this.CmbGlobalProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbGlobalProfile.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbGlobalProfile, ((bool)(resources.GetObject("CmbGlobalProfile.ShowHelp"))));
            this.CmbGlobalProfile.Size = ((System.Drawing.Size)(resources.GetObject("CmbGlobalProfile.Size")));
            this.CmbGlobalProfile.TabIndex = ((int)(resources.GetObject("CmbGlobalProfile.TabIndex")));
            this.CmbGlobalProfile.Text = resources.GetString("CmbGlobalProfile.Text");
            this.CmbGlobalProfile.Visible = ((bool)(resources.GetObject("CmbGlobalProfile.Visible")));
            // 
            // CmbGlobalFormality
            // 
            this.CmbGlobalFormality.AccessibleDescription = resources.GetString("CmbGlobalFormality.AccessibleDescription");
            this.CmbGlobalFormality.AccessibleName = resources.GetString("CmbGlobalFormality.AccessibleName");
            this.CmbGlobalFormality.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbGlobalFormality.Anchor")));
            this.CmbGlobalFormality.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbGlobalFormality.BackgroundImage")));
            this.CmbGlobalFormality.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbGlobalFormality.Dock")));
            this.CmbGlobalFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbGlobalFormality.Enabled = ((bool)(resources.GetObject("CmbGlobalFormality.Enabled")));
            this.CmbGlobalFormality.Font = ((System.Drawing.Font)(resources.GetObject("CmbGlobalFormality.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbGlobalFormality, resources.GetString("CmbGlobalFormality.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbGlobalFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbGlobalFormality.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbGlobalFormality, resources.GetString("CmbGlobalFormality.HelpString"));
            this.CmbGlobalFormality.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbGlobalFormality.ImeMode")));
            this.CmbGlobalFormality.IntegralHeight = ((bool)(resources.GetObject("CmbGlobalFormality.IntegralHeight")));
            this.CmbGlobalFormality.ItemHeight = ((int)(resources.GetObject("CmbGlobalFormality.ItemHeight")));
            this.CmbGlobalFormality.Items.AddRange(new object[] {
            resources.GetString("CmbGlobalFormality.Items"),
            resources.GetString("CmbGlobalFormality.Items1")});
            this.CmbGlobalFormality.Location = ((System.Drawing.Point)(resources.GetObject("CmbGlobalFormality.Location")));
            this.CmbGlobalFormality.MaxDropDownItems = ((int)(resources.GetObject("CmbGlobalFormality.MaxDropDownItems")));
            this.CmbGlobalFormality.MaxLength = ((int)(resources.GetObject("CmbGlobalFormality.MaxLength")));
            this.CmbGlobalFormality.Name = "CmbGlobalFormality";
            this.CmbGlobalFormality.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbGlobalFormality.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbGlobalFormality, ((bool)(resources.GetObject("CmbGlobalFormality.ShowHelp"))));
            this.CmbGlobalFormality.Size = ((System.Drawing.Size)(resources.GetObject("CmbGlobalFormality.Size")));
            this.CmbGlobalFormality.Sorted = true;
            this.CmbGlobalFormality.TabIndex = ((int)(resources.GetObject("CmbGlobalFormality.TabIndex")));
            this.CmbGlobalFormality.Text = resources.GetString("CmbGlobalFormality.Text");
            this.CmbGlobalFormality.Visible = ((bool)(resources.GetObject("CmbGlobalFormality.Visible")));
            // 
            // CmbGlobalTargetLanguage
            // 
            this.CmbGlobalTargetLanguage.AccessibleDescription = resources.GetString("CmbGlobalTargetLanguage.AccessibleDescription");
            this.CmbGlobalTargetLanguage.AccessibleName = resources.GetString("CmbGlobalTargetLanguage.AccessibleName");
            this.CmbGlobalTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbGlobalTargetLanguage.Anchor")));
            this.CmbGlobalTargetLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbGlobalTargetLanguage.BackgroundImage")));
            this.CmbGlobalTargetLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbGlobalTargetLanguage.Dock")));
            this.CmbGlobalTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbGlobalTargetLanguage.Enabled = ((bool)(resources.GetObject("CmbGlobalTargetLanguage.Enabled")));
            this.CmbGlobalTargetLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbGlobalTargetLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbGlobalTargetLanguage, resources.GetString("CmbGlobalTargetLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbGlobalTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbGlobalTargetLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbGlobalTargetLanguage, resources.GetString("CmbGlobalTargetLanguage.HelpString"));
            this.CmbGlobalTargetLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbGlobalTargetLanguage.ImeMode")));
            this.CmbGlobalTargetLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbGlobalTargetLanguage.IntegralHeight")));
            this.CmbGlobalTargetLanguage.ItemHeight = ((int)(resources.GetObject("CmbGlobalTargetLanguage.ItemHeight")));
            this.CmbGlobalTargetLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbGlobalTargetLanguage.Location")));
            this.CmbGlobalTargetLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbGlobalTargetLanguage.MaxDropDownItems")));
            this.CmbGlobalTargetLanguage.MaxLength = ((int)(resources.GetObject("CmbGlobalTargetLanguage.MaxLength")));
            this.CmbGlobalTargetLanguage.Name = "CmbGlobalTargetLanguage";
            this.CmbGlobalTargetLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbGlobalTargetLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbGlobalTargetLanguage, ((bool)(resources.GetObject("CmbGlobalTargetLanguage.ShowHelp"))));
            this.CmbGlobalTargetLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbGlobalTargetLanguage.Size")));
            this.CmbGlobalTargetLanguage.Sorted = true;
            this.CmbGlobalTargetLanguage.TabIndex = ((int)(resources.GetObject("CmbGlobalTargetLanguage.TabIndex")));
            this.CmbGlobalTargetLanguage.Text = resources.GetString("CmbGlobalTargetLanguage.Text");
            this.CmbGlobalTargetLanguage.Visible = ((bool)(resources.GetObject("CmbGlobalTargetLanguage.Visible")));
            // 
            // CmbGlobalSourceLanguage
            // 
            this.CmbGlobalSourceLanguage.AccessibleDescription = resources.GetString("CmbGlobalSourceLanguage.AccessibleDescription");
            this.CmbGlobalSourceLanguage.AccessibleName = resources.GetString("CmbGlobalSourceLanguage.AccessibleName");
            this.CmbGlobalSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbGlobalSourceLanguage.Anchor")));
            this.CmbGlobalSourceLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbGlobalSourceLanguage.BackgroundImage")));
            this.CmbGlobalSourceLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbGlobalSourceLanguage.Dock")));
            this.CmbGlobalSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbGlobalSourceLanguage.Enabled = ((bool)(resources.GetObject("CmbGlobalSourceLanguage.Enabled")));
            this.CmbGlobalSourceLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbGlobalSourceLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbGlobalSourceLanguage, resources.GetString("CmbGlobalSourceLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbGlobalSourceLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbGlobalSourceLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbGlobalSourceLanguage, resources.GetString("CmbGlobalSourceLanguage.HelpString"));
            this.CmbGlobalSourceLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbGlobalSourceLanguage.ImeMode")));
            this.CmbGlobalSourceLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbGlobalSourceLanguage.IntegralHeight")));
            this.CmbGlobalSourceLanguage.ItemHeight = ((int)(resources.GetObject("CmbGlobalSourceLanguage.ItemHeight")));
            this.CmbGlobalSourceLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbGlobalSourceLanguage.Location")));
            this.CmbGlobalSourceLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbGlobalSourceLanguage.MaxDropDownItems")));
            this.CmbGlobalSourceLanguage.MaxLength = ((int)(resources.GetObject("CmbGlobalSourceLanguage.MaxLength")));
            this.CmbGlobalSourceLanguage.Name = "CmbGlobalSourceLanguage";
            this.CmbGlobalSourceLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbGlobalSourceLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbGlobalSourceLanguage, ((bool)(resources.GetObject("CmbGlobalSourceLanguage.ShowHelp"))));
            this.CmbGlobalSourceLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbGlobalSourceLanguage.Size")));
            this.CmbGlobalSourceLanguage.Sorted = true;
            this.CmbGlobalSourceLanguage.TabIndex = ((int)(resources.GetObject("CmbGlobalSourceLanguage.TabIndex")));
            this.CmbGlobalSourceLanguage.Text = resources.GetString("CmbGlobalSourceLanguage.Text");
            this.CmbGlobalSourceLanguage.Visible = ((bool)(resources.GetObject("CmbGlobalSourceLanguage.Visible")));
            this.CmbGlobalSourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbGlobalSourceLanguage_SelectedIndexChanged);
            // 
            // NumGlobalDocumentSize
            // 
            this.NumGlobalDocumentSize.AccessibleDescription = resources.GetString("NumGlobalDocumentSize.AccessibleDescription");
            this.NumGlobalDocumentSize.AccessibleName = resources.GetString("NumGlobalDocumentSize.AccessibleName");
            this.NumGlobalDocumentSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("NumGlobalDocumentSize.Anchor")));
            this.NumGlobalDocumentSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("NumGlobalDocumentSize.Dock")));
            this.NumGlobalDocumentSize.Enabled = ((bool)(resources.GetObject("NumGlobalDocumentSize.Enabled")));
            this.NumGlobalDocumentSize.Font = ((System.Drawing.Font)(resources.GetObject("NumGlobalDocumentSize.Font")));
            this.helpProvider1.SetHelpKeyword(this.NumGlobalDocumentSize, resources.GetString("NumGlobalDocumentSize.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.NumGlobalDocumentSize, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("NumGlobalDocumentSize.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.NumGlobalDocumentSize, resources.GetString("NumGlobalDocumentSize.HelpString"));
            this.NumGlobalDocumentSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("NumGlobalDocumentSize.ImeMode")));
            this.NumGlobalDocumentSize.Location = ((System.Drawing.Point)(resources.GetObject("NumGlobalDocumentSize.Location")));
            this.NumGlobalDocumentSize.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NumGlobalDocumentSize.Name = "NumGlobalDocumentSize";
            this.NumGlobalDocumentSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("NumGlobalDocumentSize.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.NumGlobalDocumentSize, ((bool)(resources.GetObject("NumGlobalDocumentSize.ShowHelp"))));
            this.NumGlobalDocumentSize.Size = ((System.Drawing.Size)(resources.GetObject("NumGlobalDocumentSize.Size")));
            this.NumGlobalDocumentSize.TabIndex = ((int)(resources.GetObject("NumGlobalDocumentSize.TabIndex")));
            this.NumGlobalDocumentSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("NumGlobalDocumentSize.TextAlign")));
            this.NumGlobalDocumentSize.ThousandsSeparator = ((bool)(resources.GetObject("NumGlobalDocumentSize.ThousandsSeparator")));
            this.NumGlobalDocumentSize.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("NumGlobalDocumentSize.UpDownAlign")));
            this.NumGlobalDocumentSize.Value = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.NumGlobalDocumentSize.Visible = ((bool)(resources.GetObject("NumGlobalDocumentSize.Visible")));
            this.NumGlobalDocumentSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumGlobalDocumentSize_KeyPress);
            this.NumGlobalDocumentSize.Validating += new System.ComponentModel.CancelEventHandler(this.NumGlobalDocumentSize_Validating);
            this.NumGlobalDocumentSize.ValueChanged += new System.EventHandler(this.NumGlobalDocumentSize_ValueChanged);
            // 
            // BtnGlobalDefaults
            // 
            this.BtnGlobalDefaults.AccessibleDescription = resources.GetString("BtnGlobalDefaults.AccessibleDescription");
            this.BtnGlobalDefaults.AccessibleName = resources.GetString("BtnGlobalDefaults.AccessibleName");
            this.BtnGlobalDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnGlobalDefaults.Anchor")));
            this.BtnGlobalDefaults.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnGlobalDefaults.BackgroundImage")));
            this.BtnGlobalDefaults.CausesValidation = false;
            this.BtnGlobalDefaults.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnGlobalDefaults.Dock")));
            this.BtnGlobalDefaults.Enabled = ((bool)(resources.GetObject("BtnGlobalDefaults.Enabled")));
            this.BtnGlobalDefaults.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnGlobalDefaults.FlatStyle")));
            this.BtnGlobalDefaults.Font = ((System.Drawing.Font)(resources.GetObject("BtnGlobalDefaults.Font")));
            this.helpProvider1.SetHelpKeyword(this.BtnGlobalDefaults, resources.GetString("BtnGlobalDefaults.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.BtnGlobalDefaults, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnGlobalDefaults.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.BtnGlobalDefaults, resources.GetString("BtnGlobalDefaults.HelpString"));
            this.BtnGlobalDefaults.Image = ((System.Drawing.Image)(resources.GetObject("BtnGlobalDefaults.Image")));
            this.BtnGlobalDefaults.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnGlobalDefaults.ImageAlign")));
            this.BtnGlobalDefaults.ImageIndex = ((int)(resources.GetObject("BtnGlobalDefaults.ImageIndex")));
            this.BtnGlobalDefaults.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnGlobalDefaults.ImeMode")));
            this.BtnGlobalDefaults.Location = ((System.Drawing.Point)(resources.GetObject("BtnGlobalDefaults.Location")));
            this.BtnGlobalDefaults.Name = "BtnGlobalDefaults";
            this.BtnGlobalDefaults.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnGlobalDefaults.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.BtnGlobalDefaults, ((bool)(resources.GetObject("BtnGlobalDefaults.ShowHelp"))));
            this.BtnGlobalDefaults.Size = ((System.Drawing.Size)(resources.GetObject("BtnGlobalDefaults.Size")));
            this.BtnGlobalDefaults.TabIndex = ((int)(resources.GetObject("BtnGlobalDefaults.TabIndex")));
            this.BtnGlobalDefaults.Text = resources.GetString("BtnGlobalDefaults.Text");
            this.BtnGlobalDefaults.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnGlobalDefaults.TextAlign")));
            this.BtnGlobalDefaults.Visible = ((bool)(resources.GetObject("BtnGlobalDefaults.Visible")));
            this.BtnGlobalDefaults.Click += new System.EventHandler(this.BtnGlobalDefaults_Click);
            // 
            // ChkGlobalAltTranslations
            // 
            this.ChkGlobalAltTranslations.AccessibleDescription = resources.GetString("ChkGlobalAltTranslations.AccessibleDescription");
            this.ChkGlobalAltTranslations.AccessibleName = resources.GetString("ChkGlobalAltTranslations.AccessibleName");
            this.ChkGlobalAltTranslations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ChkGlobalAltTranslations.Anchor")));
            this.ChkGlobalAltTranslations.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ChkGlobalAltTranslations.Appearance")));
            this.ChkGlobalAltTranslations.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ChkGlobalAltTranslations.BackgroundImage")));
            this.ChkGlobalAltTranslations.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalAltTranslations.CheckAlign")));
            this.ChkGlobalAltTranslations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ChkGlobalAltTranslations.Dock")));
            this.ChkGlobalAltTranslations.Enabled = ((bool)(resources.GetObject("ChkGlobalAltTranslations.Enabled")));
            this.ChkGlobalAltTranslations.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ChkGlobalAltTranslations.FlatStyle")));
            this.ChkGlobalAltTranslations.Font = ((System.Drawing.Font)(resources.GetObject("ChkGlobalAltTranslations.Font")));
            this.helpProvider1.SetHelpKeyword(this.ChkGlobalAltTranslations, resources.GetString("ChkGlobalAltTranslations.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.ChkGlobalAltTranslations, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ChkGlobalAltTranslations.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ChkGlobalAltTranslations, resources.GetString("ChkGlobalAltTranslations.HelpString"));
            this.ChkGlobalAltTranslations.Image = ((System.Drawing.Image)(resources.GetObject("ChkGlobalAltTranslations.Image")));
            this.ChkGlobalAltTranslations.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalAltTranslations.ImageAlign")));
            this.ChkGlobalAltTranslations.ImageIndex = ((int)(resources.GetObject("ChkGlobalAltTranslations.ImageIndex")));
            this.ChkGlobalAltTranslations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ChkGlobalAltTranslations.ImeMode")));
            this.ChkGlobalAltTranslations.Location = ((System.Drawing.Point)(resources.GetObject("ChkGlobalAltTranslations.Location")));
            this.ChkGlobalAltTranslations.Name = "ChkGlobalAltTranslations";
            this.ChkGlobalAltTranslations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ChkGlobalAltTranslations.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.ChkGlobalAltTranslations, ((bool)(resources.GetObject("ChkGlobalAltTranslations.ShowHelp"))));
            this.ChkGlobalAltTranslations.Size = ((System.Drawing.Size)(resources.GetObject("ChkGlobalAltTranslations.Size")));
            this.ChkGlobalAltTranslations.TabIndex = ((int)(resources.GetObject("ChkGlobalAltTranslations.TabIndex")));
            this.ChkGlobalAltTranslations.Text = resources.GetString("ChkGlobalAltTranslations.Text");
            this.ChkGlobalAltTranslations.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalAltTranslations.TextAlign")));
            this.ChkGlobalAltTranslations.Visible = ((bool)(resources.GetObject("ChkGlobalAltTranslations.Visible")));
            // 
            // LblDictionaryProfile
            // 
            this.LblDictionaryProfile.AccessibleDescription = resources.GetString("LblDictionaryProfile.AccessibleDescription");
            this.LblDictionaryProfile.AccessibleName = resources.GetString("LblDictionaryProfile.AccessibleName");
            this.LblDictionaryProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDictionaryProfile.Anchor")));
            this.LblDictionaryProfile.AutoSize = ((bool)(resources.GetObject("LblDictionaryProfile.AutoSize")));
            this.LblDictionaryProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDictionaryProfile.Dock")));
            this.LblDictionaryProfile.Enabled = ((bool)(resources.GetObject("LblDictionaryProfile.Enabled")));
            this.LblDictionaryProfile.Font = ((System.Drawing.Font)(resources.GetObject("LblDictionaryProfile.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDictionaryProfile, resources.GetString("LblDictionaryProfile.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDictionaryProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDictionaryProfile.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDictionaryProfile, resources.GetString("LblDictionaryProfile.HelpString"));
            this.LblDictionaryProfile.Image = ((System.Drawing.Image)(resources.GetObject("LblDictionaryProfile.Image")));
            this.LblDictionaryProfile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionaryProfile.ImageAlign")));
            this.LblDictionaryProfile.ImageIndex = ((int)(resources.GetObject("LblDictionaryProfile.ImageIndex")));
            this.LblDictionaryProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDictionaryProfile.ImeMode")));
            this.LblDictionaryProfile.Location = ((System.Drawing.Point)(resources.GetObject("LblDictionaryProfile.Location")));
            this.LblDictionaryProfile.Name = "LblDictionaryProfile";
            this.LblDictionaryProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDictionaryProfile.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDictionaryProfile, ((bool)(resources.GetObject("LblDictionaryProfile.ShowHelp"))));
            this.LblDictionaryProfile.Size = ((System.Drawing.Size)(resources.GetObject("LblDictionaryProfile.Size")));
            this.LblDictionaryProfile.TabIndex = ((int)(resources.GetObject("LblDictionaryProfile.TabIndex")));
            this.LblDictionaryProfile.Text = resources.GetString("LblDictionaryProfile.Text");
            this.LblDictionaryProfile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionaryProfile.TextAlign")));
            this.LblDictionaryProfile.Visible = ((bool)(resources.GetObject("LblDictionaryProfile.Visible")));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // LblFormality
            // 
            this.LblFormality.AccessibleDescription = resources.GetString("LblFormality.AccessibleDescription");
            this.LblFormality.AccessibleName = resources.GetString("LblFormality.AccessibleName");
            this.LblFormality.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblFormality.Anchor")));
            this.LblFormality.AutoSize = ((bool)(resources.GetObject("LblFormality.AutoSize")));
            this.LblFormality.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblFormality.Dock")));
            this.LblFormality.Enabled = ((bool)(resources.GetObject("LblFormality.Enabled")));
            this.LblFormality.Font = ((System.Drawing.Font)(resources.GetObject("LblFormality.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblFormality, resources.GetString("LblFormality.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblFormality.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblFormality, resources.GetString("LblFormality.HelpString"));
            this.LblFormality.Image = ((System.Drawing.Image)(resources.GetObject("LblFormality.Image")));
            this.LblFormality.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblFormality.ImageAlign")));
            this.LblFormality.ImageIndex = ((int)(resources.GetObject("LblFormality.ImageIndex")));
            this.LblFormality.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblFormality.ImeMode")));
            this.LblFormality.Location = ((System.Drawing.Point)(resources.GetObject("LblFormality.Location")));
            this.LblFormality.Name = "LblFormality";
            this.LblFormality.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblFormality.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblFormality, ((bool)(resources.GetObject("LblFormality.ShowHelp"))));
            this.LblFormality.Size = ((System.Drawing.Size)(resources.GetObject("LblFormality.Size")));
            this.LblFormality.TabIndex = ((int)(resources.GetObject("LblFormality.TabIndex")));
            this.LblFormality.Text = resources.GetString("LblFormality.Text");
            this.LblFormality.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblFormality.TextAlign")));
            this.LblFormality.Visible = ((bool)(resources.GetObject("LblFormality.Visible")));
            // 
            // LblTargetLanguage
            // 
            this.LblTargetLanguage.AccessibleDescription = resources.GetString("LblTargetLanguage.AccessibleDescription");
            this.LblTargetLanguage.AccessibleName = resources.GetString("LblTargetLanguage.AccessibleName");
            this.LblTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblTargetLanguage.Anchor")));
            this.LblTargetLanguage.AutoSize = ((bool)(resources.GetObject("LblTargetLanguage.AutoSize")));
            this.LblTargetLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblTargetLanguage.Dock")));
            this.LblTargetLanguage.Enabled = ((bool)(resources.GetObject("LblTargetLanguage.Enabled")));
            this.LblTargetLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblTargetLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblTargetLanguage, resources.GetString("LblTargetLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblTargetLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblTargetLanguage, resources.GetString("LblTargetLanguage.HelpString"));
            this.LblTargetLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblTargetLanguage.Image")));
            this.LblTargetLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblTargetLanguage.ImageAlign")));
            this.LblTargetLanguage.ImageIndex = ((int)(resources.GetObject("LblTargetLanguage.ImageIndex")));
            this.LblTargetLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblTargetLanguage.ImeMode")));
            this.LblTargetLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblTargetLanguage.Location")));
            this.LblTargetLanguage.Name = "LblTargetLanguage";
            this.LblTargetLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblTargetLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblTargetLanguage, ((bool)(resources.GetObject("LblTargetLanguage.ShowHelp"))));
            this.LblTargetLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblTargetLanguage.Size")));
            this.LblTargetLanguage.TabIndex = ((int)(resources.GetObject("LblTargetLanguage.TabIndex")));
            this.LblTargetLanguage.Text = resources.GetString("LblTargetLanguage.Text");
            this.LblTargetLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblTargetLanguage.TextAlign")));
            this.LblTargetLanguage.Visible = ((bool)(resources.GetObject("LblTargetLanguage.Visible")));
            // 
            // LblSourceLanguage
            // 
            this.LblSourceLanguage.AccessibleDescription = resources.GetString("LblSourceLanguage.AccessibleDescription");
            this.LblSourceLanguage.AccessibleName = resources.GetString("LblSourceLanguage.AccessibleName");
            this.LblSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblSourceLanguage.Anchor")));
            this.LblSourceLanguage.AutoSize = ((bool)(resources.GetObject("LblSourceLanguage.AutoSize")));
            this.LblSourceLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblSourceLanguage.Dock")));
            this.LblSourceLanguage.Enabled = ((bool)(resources.GetObject("LblSourceLanguage.Enabled")));
            this.LblSourceLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblSourceLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblSourceLanguage, resources.GetString("LblSourceLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblSourceLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblSourceLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblSourceLanguage, resources.GetString("LblSourceLanguage.HelpString"));
            this.LblSourceLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblSourceLanguage.Image")));
            this.LblSourceLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblSourceLanguage.ImageAlign")));
            this.LblSourceLanguage.ImageIndex = ((int)(resources.GetObject("LblSourceLanguage.ImageIndex")));
            this.LblSourceLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblSourceLanguage.ImeMode")));
            this.LblSourceLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblSourceLanguage.Location")));
            this.LblSourceLanguage.Name = "LblSourceLanguage";
            this.LblSourceLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblSourceLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblSourceLanguage, ((bool)(resources.GetObject("LblSourceLanguage.ShowHelp"))));
            this.LblSourceLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblSourceLanguage.Size")));
            this.LblSourceLanguage.TabIndex = ((int)(resources.GetObject("LblSourceLanguage.TabIndex")));
            this.LblSourceLanguage.Text = resources.GetString("LblSourceLanguage.Text");
            this.LblSourceLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblSourceLanguage.TextAlign")));
            this.LblSourceLanguage.Visible = ((bool)(resources.GetObject("LblSourceLanguage.Visible")));
            // 
            // ChkGlobalUseTranslation
            // 
            this.ChkGlobalUseTranslation.AccessibleDescription = resources.GetString("ChkGlobalUseTranslation.AccessibleDescription");
            this.ChkGlobalUseTranslation.AccessibleName = resources.GetString("ChkGlobalUseTranslation.AccessibleName");
            this.ChkGlobalUseTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ChkGlobalUseTranslation.Anchor")));
            this.ChkGlobalUseTranslation.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ChkGlobalUseTranslation.Appearance")));
            this.ChkGlobalUseTranslation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ChkGlobalUseTranslation.BackgroundImage")));
            this.ChkGlobalUseTranslation.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalUseTranslation.CheckAlign")));
            this.ChkGlobalUseTranslation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ChkGlobalUseTranslation.Dock")));
            this.ChkGlobalUseTranslation.Enabled = ((bool)(resources.GetObject("ChkGlobalUseTranslation.Enabled")));
            this.ChkGlobalUseTranslation.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ChkGlobalUseTranslation.FlatStyle")));
            this.ChkGlobalUseTranslation.Font = ((System.Drawing.Font)(resources.GetObject("ChkGlobalUseTranslation.Font")));
            this.helpProvider1.SetHelpKeyword(this.ChkGlobalUseTranslation, resources.GetString("ChkGlobalUseTranslation.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.ChkGlobalUseTranslation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ChkGlobalUseTranslation.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ChkGlobalUseTranslation, resources.GetString("ChkGlobalUseTranslation.HelpString"));
            this.ChkGlobalUseTranslation.Image = ((System.Drawing.Image)(resources.GetObject("ChkGlobalUseTranslation.Image")));
            this.ChkGlobalUseTranslation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalUseTranslation.ImageAlign")));
            this.ChkGlobalUseTranslation.ImageIndex = ((int)(resources.GetObject("ChkGlobalUseTranslation.ImageIndex")));
            this.ChkGlobalUseTranslation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ChkGlobalUseTranslation.ImeMode")));
            this.ChkGlobalUseTranslation.Location = ((System.Drawing.Point)(resources.GetObject("ChkGlobalUseTranslation.Location")));
            this.ChkGlobalUseTranslation.Name = "ChkGlobalUseTranslation";
            this.ChkGlobalUseTranslation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ChkGlobalUseTranslation.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.ChkGlobalUseTranslation, ((bool)(resources.GetObject("ChkGlobalUseTranslation.ShowHelp"))));
            this.ChkGlobalUseTranslation.Size = ((System.Drawing.Size)(resources.GetObject("ChkGlobalUseTranslation.Size")));
            this.ChkGlobalUseTranslation.TabIndex = ((int)(resources.GetObject("ChkGlobalUseTranslation.TabIndex")));
            this.ChkGlobalUseTranslation.Text = resources.GetString("ChkGlobalUseTranslation.Text");
            this.ChkGlobalUseTranslation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkGlobalUseTranslation.TextAlign")));
            this.ChkGlobalUseTranslation.Visible = ((bool)(resources.GetObject("ChkGlobalUseTranslation.Visible")));
            this.ChkGlobalUseTranslation.CheckedChanged += new System.EventHandler(this.ChkGlobalUseTranslation_CheckedChanged);
            // 
            // TabDocument
            // 
            this.TabDocument.AccessibleDescription = resources.GetString("TabDocument.AccessibleDescription");
            this.TabDocument.AccessibleName = resources.GetString("TabDocument.AccessibleName");
            this.TabDocument.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TabDocument.Anchor")));
            this.TabDocument.AutoScroll = ((bool)(resources.GetObject("TabDocument.AutoScroll")));
            this.TabDocument.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TabDocument.AutoScrollMargin")));
            this.TabDocument.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TabDocument.AutoScrollMinSize")));
            this.TabDocument.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TabDocument.BackgroundImage")));
            this.TabDocument.Controls.Add(this.panel2);
            this.TabDocument.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TabDocument.Dock")));
            this.TabDocument.Enabled = ((bool)(resources.GetObject("TabDocument.Enabled")));
            this.TabDocument.Font = ((System.Drawing.Font)(resources.GetObject("TabDocument.Font")));
            this.helpProvider1.SetHelpKeyword(this.TabDocument, resources.GetString("TabDocument.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.TabDocument, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("TabDocument.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.TabDocument, resources.GetString("TabDocument.HelpString"));
            this.TabDocument.ImageIndex = ((int)(resources.GetObject("TabDocument.ImageIndex")));
            this.TabDocument.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TabDocument.ImeMode")));
            this.TabDocument.Location = ((System.Drawing.Point)(resources.GetObject("TabDocument.Location")));
            this.TabDocument.Name = "TabDocument";
            this.TabDocument.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TabDocument.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.TabDocument, ((bool)(resources.GetObject("TabDocument.ShowHelp"))));
            this.TabDocument.Size = ((System.Drawing.Size)(resources.GetObject("TabDocument.Size")));
            this.TabDocument.TabIndex = ((int)(resources.GetObject("TabDocument.TabIndex")));
            this.TabDocument.Text = resources.GetString("TabDocument.Text");
            this.TabDocument.ToolTipText = resources.GetString("TabDocument.ToolTipText");
            this.TabDocument.Visible = ((bool)(resources.GetObject("TabDocument.Visible")));
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
            this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
            this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
            this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
            this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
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
            this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
            this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
            this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
            this.helpProvider1.SetHelpKeyword(this.panel2, resources.GetString("panel2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.panel2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("panel2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.panel2, resources.GetString("panel2.HelpString"));
            this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
            this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
            this.panel2.Name = "panel2";
            this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.panel2, ((bool)(resources.GetObject("panel2.ShowHelp"))));
            this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
            this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
            this.panel2.Text = resources.GetString("panel2.Text");
            this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
            // 
            // lblSize
            // 
            this.lblSize.AccessibleDescription = resources.GetString("lblSize.AccessibleDescription");
            this.lblSize.AccessibleName = resources.GetString("lblSize.AccessibleName");
            this.lblSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSize.Anchor")));
            this.lblSize.AutoSize = ((bool)(resources.GetObject("lblSize.AutoSize")));
            this.lblSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSize.Dock")));
            this.lblSize.Enabled = ((bool)(resources.GetObject("lblSize.Enabled")));
            this.lblSize.Font = ((System.Drawing.Font)(resources.GetObject("lblSize.Font")));
            this.helpProvider1.SetHelpKeyword(this.lblSize, resources.GetString("lblSize.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblSize, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSize.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblSize, resources.GetString("lblSize.HelpString"));
            this.lblSize.Image = ((System.Drawing.Image)(resources.GetObject("lblSize.Image")));
            this.lblSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSize.ImageAlign")));
            this.lblSize.ImageIndex = ((int)(resources.GetObject("lblSize.ImageIndex")));
            this.lblSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSize.ImeMode")));
            this.lblSize.Location = ((System.Drawing.Point)(resources.GetObject("lblSize.Location")));
            this.lblSize.Name = "lblSize";
            this.lblSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSize.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.lblSize, ((bool)(resources.GetObject("lblSize.ShowHelp"))));
            this.lblSize.Size = ((System.Drawing.Size)(resources.GetObject("lblSize.Size")));
            this.lblSize.TabIndex = ((int)(resources.GetObject("lblSize.TabIndex")));
            this.lblSize.Text = resources.GetString("lblSize.Text");
            this.lblSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSize.TextAlign")));
            this.lblSize.Visible = ((bool)(resources.GetObject("lblSize.Visible")));
            // 
            // CmbDocProfile
            // 
            this.CmbDocProfile.AccessibleDescription = resources.GetString("CmbDocProfile.AccessibleDescription");
            this.CmbDocProfile.AccessibleName = resources.GetString("CmbDocProfile.AccessibleName");
            this.CmbDocProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbDocProfile.Anchor")));
            this.CmbDocProfile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbDocProfile.BackgroundImage")));
            this.CmbDocProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbDocProfile.Dock")));
            this.CmbDocProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDocProfile.Enabled = ((bool)(resources.GetObject("CmbDocProfile.Enabled")));
            this.CmbDocProfile.Font = ((System.Drawing.Font)(resources.GetObject("CmbDocProfile.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbDocProfile, resources.GetString("CmbDocProfile.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbDocProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbDocProfile.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbDocProfile, resources.GetString("CmbDocProfile.HelpString"));
            this.CmbDocProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbDocProfile.ImeMode")));
            this.CmbDocProfile.IntegralHeight = ((bool)(resources.GetObject("CmbDocProfile.IntegralHeight")));
            this.CmbDocProfile.ItemHeight = ((int)(resources.GetObject("CmbDocProfile.ItemHeight")));
            this.CmbDocProfile.Location = ((System.Drawing.Point)(resources.GetObject("CmbDocProfile.Location")));
            this.CmbDocProfile.MaxDropDownItems = ((int)(resources.GetObject("CmbDocProfile.MaxDropDownItems")));
            this.CmbDocProfile.MaxLength = ((int)(resources.GetObject("CmbDocProfile.MaxLength")));
            this.CmbDocProfile.Name = "CmbDocProfile";
            this.CmbDocProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbDocProfile.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbDocProfile, ((bool)(resources.GetObject("CmbDocProfile.ShowHelp"))));
            this.CmbDocProfile.Size = ((System.Drawing.Size)(resources.GetObject("CmbDocProfile.Size")));
            this.CmbDocProfile.TabIndex = ((int)(resources.GetObject("CmbDocProfile.TabIndex")));
            this.CmbDocProfile.Text = resources.GetString("CmbDocProfile.Text");
            this.CmbDocProfile.Visible = ((bool)(resources.GetObject("CmbDocProfile.Visible")));
            this.CmbDocProfile.SelectedIndexChanged += new System.EventHandler(this.CmbDocProfile_SelectedIndexChanged);
            // 
            // CmbDocFormality
            // 
            this.CmbDocFormality.AccessibleDescription = resources.GetString("CmbDocFormality.AccessibleDescription");
            this.CmbDocFormality.AccessibleName = resources.GetString("CmbDocFormality.AccessibleName");
            this.CmbDocFormality.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbDocFormality.Anchor")));
            this.CmbDocFormality.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbDocFormality.BackgroundImage")));
            this.CmbDocFormality.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbDocFormality.Dock")));
            this.CmbDocFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDocFormality.Enabled = ((bool)(resources.GetObject("CmbDocFormality.Enabled")));
            this.CmbDocFormality.Font = ((System.Drawing.Font)(resources.GetObject("CmbDocFormality.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbDocFormality, resources.GetString("CmbDocFormality.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbDocFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbDocFormality.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbDocFormality, resources.GetString("CmbDocFormality.HelpString"));
            this.CmbDocFormality.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbDocFormality.ImeMode")));
            this.CmbDocFormality.IntegralHeight = ((bool)(resources.GetObject("CmbDocFormality.IntegralHeight")));
            this.CmbDocFormality.ItemHeight = ((int)(resources.GetObject("CmbDocFormality.ItemHeight")));
            this.CmbDocFormality.Items.AddRange(new object[] {
            resources.GetString("CmbDocFormality.Items"),
            resources.GetString("CmbDocFormality.Items1")});
            this.CmbDocFormality.Location = ((System.Drawing.Point)(resources.GetObject("CmbDocFormality.Location")));
            this.CmbDocFormality.MaxDropDownItems = ((int)(resources.GetObject("CmbDocFormality.MaxDropDownItems")));
            this.CmbDocFormality.MaxLength = ((int)(resources.GetObject("CmbDocFormality.MaxLength")));
            this.CmbDocFormality.Name = "CmbDocFormality";
            this.CmbDocFormality.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbDocFormality.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbDocFormality, ((bool)(resources.GetObject("CmbDocFormality.ShowHelp"))));
            this.CmbDocFormality.Size = ((System.Drawing.Size)(resources.GetObject("CmbDocFormality.Size")));
            this.CmbDocFormality.Sorted = true;
            this.CmbDocFormality.TabIndex = ((int)(resources.GetObject("CmbDocFormality.TabIndex")));
            this.CmbDocFormality.Text = resources.GetString("CmbDocFormality.Text");
            this.CmbDocFormality.Visible = ((bool)(resources.GetObject("CmbDocFormality.Visible")));
            // 
            // CmbDocTargetLanguage
            // 
            this.CmbDocTargetLanguage.AccessibleDescription = resources.GetString("CmbDocTargetLanguage.AccessibleDescription");
            this.CmbDocTargetLanguage.AccessibleName = resources.GetString("CmbDocTargetLanguage.AccessibleName");
            this.CmbDocTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbDocTargetLanguage.Anchor")));
            this.CmbDocTargetLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbDocTargetLanguage.BackgroundImage")));
            this.CmbDocTargetLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbDocTargetLanguage.Dock")));
            this.CmbDocTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDocTargetLanguage.Enabled = ((bool)(resources.GetObject("CmbDocTargetLanguage.Enabled")));
            this.CmbDocTargetLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbDocTargetLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbDocTargetLanguage, resources.GetString("CmbDocTargetLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbDocTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbDocTargetLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbDocTargetLanguage, resources.GetString("CmbDocTargetLanguage.HelpString"));
            this.CmbDocTargetLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbDocTargetLanguage.ImeMode")));
            this.CmbDocTargetLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbDocTargetLanguage.IntegralHeight")));
            this.CmbDocTargetLanguage.ItemHeight = ((int)(resources.GetObject("CmbDocTargetLanguage.ItemHeight")));
            this.CmbDocTargetLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbDocTargetLanguage.Location")));
            this.CmbDocTargetLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbDocTargetLanguage.MaxDropDownItems")));
            this.CmbDocTargetLanguage.MaxLength = ((int)(resources.GetObject("CmbDocTargetLanguage.MaxLength")));
            this.CmbDocTargetLanguage.Name = "CmbDocTargetLanguage";
            this.CmbDocTargetLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbDocTargetLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbDocTargetLanguage, ((bool)(resources.GetObject("CmbDocTargetLanguage.ShowHelp"))));
            this.CmbDocTargetLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbDocTargetLanguage.Size")));
            this.CmbDocTargetLanguage.Sorted = true;
            this.CmbDocTargetLanguage.TabIndex = ((int)(resources.GetObject("CmbDocTargetLanguage.TabIndex")));
            this.CmbDocTargetLanguage.Text = resources.GetString("CmbDocTargetLanguage.Text");
            this.CmbDocTargetLanguage.Visible = ((bool)(resources.GetObject("CmbDocTargetLanguage.Visible")));
            // 
            // CmbDocSourceLanguage
            // 
            this.CmbDocSourceLanguage.AccessibleDescription = resources.GetString("CmbDocSourceLanguage.AccessibleDescription");
            this.CmbDocSourceLanguage.AccessibleName = resources.GetString("CmbDocSourceLanguage.AccessibleName");
            this.CmbDocSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbDocSourceLanguage.Anchor")));
            this.CmbDocSourceLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbDocSourceLanguage.BackgroundImage")));
            this.CmbDocSourceLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbDocSourceLanguage.Dock")));
            this.CmbDocSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDocSourceLanguage.Enabled = ((bool)(resources.GetObject("CmbDocSourceLanguage.Enabled")));
            this.CmbDocSourceLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbDocSourceLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.CmbDocSourceLanguage, resources.GetString("CmbDocSourceLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.CmbDocSourceLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbDocSourceLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.CmbDocSourceLanguage, resources.GetString("CmbDocSourceLanguage.HelpString"));
            this.CmbDocSourceLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbDocSourceLanguage.ImeMode")));
            this.CmbDocSourceLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbDocSourceLanguage.IntegralHeight")));
            this.CmbDocSourceLanguage.ItemHeight = ((int)(resources.GetObject("CmbDocSourceLanguage.ItemHeight")));
            this.CmbDocSourceLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbDocSourceLanguage.Location")));
            this.CmbDocSourceLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbDocSourceLanguage.MaxDropDownItems")));
            this.CmbDocSourceLanguage.MaxLength = ((int)(resources.GetObject("CmbDocSourceLanguage.MaxLength")));
            this.CmbDocSourceLanguage.Name = "CmbDocSourceLanguage";
            this.CmbDocSourceLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbDocSourceLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.CmbDocSourceLanguage, ((bool)(resources.GetObject("CmbDocSourceLanguage.ShowHelp"))));
            this.CmbDocSourceLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbDocSourceLanguage.Size")));
            this.CmbDocSourceLanguage.Sorted = true;
            this.CmbDocSourceLanguage.TabIndex = ((int)(resources.GetObject("CmbDocSourceLanguage.TabIndex")));
            this.CmbDocSourceLanguage.Text = resources.GetString("CmbDocSourceLanguage.Text");
            this.CmbDocSourceLanguage.Visible = ((bool)(resources.GetObject("CmbDocSourceLanguage.Visible")));
            this.CmbDocSourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbDocSourceLanguage_SelectedIndexChanged);
            // 
            // BtnDocRestoreDefault
            // 
            this.BtnDocRestoreDefault.AccessibleDescription = resources.GetString("BtnDocRestoreDefault.AccessibleDescription");
            this.BtnDocRestoreDefault.AccessibleName = resources.GetString("BtnDocRestoreDefault.AccessibleName");
            this.BtnDocRestoreDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnDocRestoreDefault.Anchor")));
            this.BtnDocRestoreDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnDocRestoreDefault.BackgroundImage")));
            this.BtnDocRestoreDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnDocRestoreDefault.Dock")));
            this.BtnDocRestoreDefault.Enabled = ((bool)(resources.GetObject("BtnDocRestoreDefault.Enabled")));
            this.BtnDocRestoreDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnDocRestoreDefault.FlatStyle")));
            this.BtnDocRestoreDefault.Font = ((System.Drawing.Font)(resources.GetObject("BtnDocRestoreDefault.Font")));
            this.helpProvider1.SetHelpKeyword(this.BtnDocRestoreDefault, resources.GetString("BtnDocRestoreDefault.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.BtnDocRestoreDefault, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnDocRestoreDefault.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.BtnDocRestoreDefault, resources.GetString("BtnDocRestoreDefault.HelpString"));
            this.BtnDocRestoreDefault.Image = ((System.Drawing.Image)(resources.GetObject("BtnDocRestoreDefault.Image")));
            this.BtnDocRestoreDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnDocRestoreDefault.ImageAlign")));
            this.BtnDocRestoreDefault.ImageIndex = ((int)(resources.GetObject("BtnDocRestoreDefault.ImageIndex")));
            this.BtnDocRestoreDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnDocRestoreDefault.ImeMode")));
            this.BtnDocRestoreDefault.Location = ((System.Drawing.Point)(resources.GetObject("BtnDocRestoreDefault.Location")));
            this.BtnDocRestoreDefault.Name = "BtnDocRestoreDefault";
            this.BtnDocRestoreDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnDocRestoreDefault.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.BtnDocRestoreDefault, ((bool)(resources.GetObject("BtnDocRestoreDefault.ShowHelp"))));
            this.BtnDocRestoreDefault.Size = ((System.Drawing.Size)(resources.GetObject("BtnDocRestoreDefault.Size")));
            this.BtnDocRestoreDefault.TabIndex = ((int)(resources.GetObject("BtnDocRestoreDefault.TabIndex")));
            this.BtnDocRestoreDefault.Text = resources.GetString("BtnDocRestoreDefault.Text");
            this.BtnDocRestoreDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnDocRestoreDefault.TextAlign")));
            this.BtnDocRestoreDefault.Visible = ((bool)(resources.GetObject("BtnDocRestoreDefault.Visible")));
            this.BtnDocRestoreDefault.Click += new System.EventHandler(this.BtnDocRestoreDefault_Click);
            // 
            // ChkDocAltTranslation
            // 
            this.ChkDocAltTranslation.AccessibleDescription = resources.GetString("ChkDocAltTranslation.AccessibleDescription");
            this.ChkDocAltTranslation.AccessibleName = resources.GetString("ChkDocAltTranslation.AccessibleName");
            this.ChkDocAltTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ChkDocAltTranslation.Anchor")));
            this.ChkDocAltTranslation.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ChkDocAltTranslation.Appearance")));
            this.ChkDocAltTranslation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ChkDocAltTranslation.BackgroundImage")));
            this.ChkDocAltTranslation.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkDocAltTranslation.CheckAlign")));
            this.ChkDocAltTranslation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ChkDocAltTranslation.Dock")));
            this.ChkDocAltTranslation.Enabled = ((bool)(resources.GetObject("ChkDocAltTranslation.Enabled")));
            this.ChkDocAltTranslation.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ChkDocAltTranslation.FlatStyle")));
            this.ChkDocAltTranslation.Font = ((System.Drawing.Font)(resources.GetObject("ChkDocAltTranslation.Font")));
            this.helpProvider1.SetHelpKeyword(this.ChkDocAltTranslation, resources.GetString("ChkDocAltTranslation.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.ChkDocAltTranslation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ChkDocAltTranslation.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.ChkDocAltTranslation, resources.GetString("ChkDocAltTranslation.HelpString"));
            this.ChkDocAltTranslation.Image = ((System.Drawing.Image)(resources.GetObject("ChkDocAltTranslation.Image")));
            this.ChkDocAltTranslation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkDocAltTranslation.ImageAlign")));
            this.ChkDocAltTranslation.ImageIndex = ((int)(resources.GetObject("ChkDocAltTranslation.ImageIndex")));
            this.ChkDocAltTranslation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ChkDocAltTranslation.ImeMode")));
            this.ChkDocAltTranslation.Location = ((System.Drawing.Point)(resources.GetObject("ChkDocAltTranslation.Location")));
            this.ChkDocAltTranslation.Name = "ChkDocAltTranslation";
            this.ChkDocAltTranslation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ChkDocAltTranslation.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.ChkDocAltTranslation, ((bool)(resources.GetObject("ChkDocAltTranslation.ShowHelp"))));
            this.ChkDocAltTranslation.Size = ((System.Drawing.Size)(resources.GetObject("ChkDocAltTranslation.Size")));
            this.ChkDocAltTranslation.TabIndex = ((int)(resources.GetObject("ChkDocAltTranslation.TabIndex")));
            this.ChkDocAltTranslation.Text = resources.GetString("ChkDocAltTranslation.Text");
            this.ChkDocAltTranslation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ChkDocAltTranslation.TextAlign")));
            this.ChkDocAltTranslation.Visible = ((bool)(resources.GetObject("ChkDocAltTranslation.Visible")));
            // 
            // LblDocProfile
            // 
            this.LblDocProfile.AccessibleDescription = resources.GetString("LblDocProfile.AccessibleDescription");
            this.LblDocProfile.AccessibleName = resources.GetString("LblDocProfile.AccessibleName");
            this.LblDocProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDocProfile.Anchor")));
            this.LblDocProfile.AutoSize = ((bool)(resources.GetObject("LblDocProfile.AutoSize")));
            this.LblDocProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDocProfile.Dock")));
            this.LblDocProfile.Enabled = ((bool)(resources.GetObject("LblDocProfile.Enabled")));
            this.LblDocProfile.Font = ((System.Drawing.Font)(resources.GetObject("LblDocProfile.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDocProfile, resources.GetString("LblDocProfile.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDocProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDocProfile.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDocProfile, resources.GetString("LblDocProfile.HelpString"));
            this.LblDocProfile.Image = ((System.Drawing.Image)(resources.GetObject("LblDocProfile.Image")));
            this.LblDocProfile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocProfile.ImageAlign")));
            this.LblDocProfile.ImageIndex = ((int)(resources.GetObject("LblDocProfile.ImageIndex")));
            this.LblDocProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDocProfile.ImeMode")));
            this.LblDocProfile.Location = ((System.Drawing.Point)(resources.GetObject("LblDocProfile.Location")));
            this.LblDocProfile.Name = "LblDocProfile";
            this.LblDocProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDocProfile.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDocProfile, ((bool)(resources.GetObject("LblDocProfile.ShowHelp"))));
            this.LblDocProfile.Size = ((System.Drawing.Size)(resources.GetObject("LblDocProfile.Size")));
            this.LblDocProfile.TabIndex = ((int)(resources.GetObject("LblDocProfile.TabIndex")));
            this.LblDocProfile.Text = resources.GetString("LblDocProfile.Text");
            this.LblDocProfile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocProfile.TextAlign")));
            this.LblDocProfile.Visible = ((bool)(resources.GetObject("LblDocProfile.Visible")));
            // 
            // LblDocSize
            // 
            this.LblDocSize.AccessibleDescription = resources.GetString("LblDocSize.AccessibleDescription");
            this.LblDocSize.AccessibleName = resources.GetString("LblDocSize.AccessibleName");
            this.LblDocSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDocSize.Anchor")));
            this.LblDocSize.AutoSize = ((bool)(resources.GetObject("LblDocSize.AutoSize")));
            this.LblDocSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDocSize.Dock")));
            this.LblDocSize.Enabled = ((bool)(resources.GetObject("LblDocSize.Enabled")));
            this.LblDocSize.Font = ((System.Drawing.Font)(resources.GetObject("LblDocSize.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDocSize, resources.GetString("LblDocSize.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDocSize, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDocSize.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDocSize, resources.GetString("LblDocSize.HelpString"));
            this.LblDocSize.Image = ((System.Drawing.Image)(resources.GetObject("LblDocSize.Image")));
            this.LblDocSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocSize.ImageAlign")));
            this.LblDocSize.ImageIndex = ((int)(resources.GetObject("LblDocSize.ImageIndex")));
            this.LblDocSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDocSize.ImeMode")));
            this.LblDocSize.Location = ((System.Drawing.Point)(resources.GetObject("LblDocSize.Location")));
            this.LblDocSize.Name = "LblDocSize";
            this.LblDocSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDocSize.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDocSize, ((bool)(resources.GetObject("LblDocSize.ShowHelp"))));
            this.LblDocSize.Size = ((System.Drawing.Size)(resources.GetObject("LblDocSize.Size")));
            this.LblDocSize.TabIndex = ((int)(resources.GetObject("LblDocSize.TabIndex")));
            this.LblDocSize.Text = resources.GetString("LblDocSize.Text");
            this.LblDocSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocSize.TextAlign")));
            this.LblDocSize.Visible = ((bool)(resources.GetObject("LblDocSize.Visible")));
            // 
            // LblDocFormality
            // 
            this.LblDocFormality.AccessibleDescription = resources.GetString("LblDocFormality.AccessibleDescription");
            this.LblDocFormality.AccessibleName = resources.GetString("LblDocFormality.AccessibleName");
            this.LblDocFormality.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDocFormality.Anchor")));
            this.LblDocFormality.AutoSize = ((bool)(resources.GetObject("LblDocFormality.AutoSize")));
            this.LblDocFormality.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDocFormality.Dock")));
            this.LblDocFormality.Enabled = ((bool)(resources.GetObject("LblDocFormality.Enabled")));
            this.LblDocFormality.Font = ((System.Drawing.Font)(resources.GetObject("LblDocFormality.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDocFormality, resources.GetString("LblDocFormality.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDocFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDocFormality.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDocFormality, resources.GetString("LblDocFormality.HelpString"));
            this.LblDocFormality.Image = ((System.Drawing.Image)(resources.GetObject("LblDocFormality.Image")));
            this.LblDocFormality.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocFormality.ImageAlign")));
            this.LblDocFormality.ImageIndex = ((int)(resources.GetObject("LblDocFormality.ImageIndex")));
            this.LblDocFormality.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDocFormality.ImeMode")));
            this.LblDocFormality.Location = ((System.Drawing.Point)(resources.GetObject("LblDocFormality.Location")));
            this.LblDocFormality.Name = "LblDocFormality";
            this.LblDocFormality.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDocFormality.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDocFormality, ((bool)(resources.GetObject("LblDocFormality.ShowHelp"))));
            this.LblDocFormality.Size = ((System.Drawing.Size)(resources.GetObject("LblDocFormality.Size")));
            this.LblDocFormality.TabIndex = ((int)(resources.GetObject("LblDocFormality.TabIndex")));
            this.LblDocFormality.Text = resources.GetString("LblDocFormality.Text");
            this.LblDocFormality.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocFormality.TextAlign")));
            this.LblDocFormality.Visible = ((bool)(resources.GetObject("LblDocFormality.Visible")));
            // 
            // LblDocTargetLanguage
            // 
            this.LblDocTargetLanguage.AccessibleDescription = resources.GetString("LblDocTargetLanguage.AccessibleDescription");
            this.LblDocTargetLanguage.AccessibleName = resources.GetString("LblDocTargetLanguage.AccessibleName");
            this.LblDocTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDocTargetLanguage.Anchor")));
            this.LblDocTargetLanguage.AutoSize = ((bool)(resources.GetObject("LblDocTargetLanguage.AutoSize")));
            this.LblDocTargetLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDocTargetLanguage.Dock")));
            this.LblDocTargetLanguage.Enabled = ((bool)(resources.GetObject("LblDocTargetLanguage.Enabled")));
            this.LblDocTargetLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblDocTargetLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDocTargetLanguage, resources.GetString("LblDocTargetLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDocTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDocTargetLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDocTargetLanguage, resources.GetString("LblDocTargetLanguage.HelpString"));
            this.LblDocTargetLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblDocTargetLanguage.Image")));
            this.LblDocTargetLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocTargetLanguage.ImageAlign")));
            this.LblDocTargetLanguage.ImageIndex = ((int)(resources.GetObject("LblDocTargetLanguage.ImageIndex")));
            this.LblDocTargetLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDocTargetLanguage.ImeMode")));
            this.LblDocTargetLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblDocTargetLanguage.Location")));
            this.LblDocTargetLanguage.Name = "LblDocTargetLanguage";
            this.LblDocTargetLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDocTargetLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDocTargetLanguage, ((bool)(resources.GetObject("LblDocTargetLanguage.ShowHelp"))));
            this.LblDocTargetLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblDocTargetLanguage.Size")));
            this.LblDocTargetLanguage.TabIndex = ((int)(resources.GetObject("LblDocTargetLanguage.TabIndex")));
            this.LblDocTargetLanguage.Text = resources.GetString("LblDocTargetLanguage.Text");
            this.LblDocTargetLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocTargetLanguage.TextAlign")));
            this.LblDocTargetLanguage.Visible = ((bool)(resources.GetObject("LblDocTargetLanguage.Visible")));
            // 
            // LblDocSourceLanguage
            // 
            this.LblDocSourceLanguage.AccessibleDescription = resources.GetString("LblDocSourceLanguage.AccessibleDescription");
            this.LblDocSourceLanguage.AccessibleName = resources.GetString("LblDocSourceLanguage.AccessibleName");
            this.LblDocSourceLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDocSourceLanguage.Anchor")));
            this.LblDocSourceLanguage.AutoSize = ((bool)(resources.GetObject("LblDocSourceLanguage.AutoSize")));
            this.LblDocSourceLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDocSourceLanguage.Dock")));
            this.LblDocSourceLanguage.Enabled = ((bool)(resources.GetObject("LblDocSourceLanguage.Enabled")));
            this.LblDocSourceLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblDocSourceLanguage.Font")));
            this.helpProvider1.SetHelpKeyword(this.LblDocSourceLanguage, resources.GetString("LblDocSourceLanguage.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.LblDocSourceLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDocSourceLanguage.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.LblDocSourceLanguage, resources.GetString("LblDocSourceLanguage.HelpString"));
            this.LblDocSourceLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblDocSourceLanguage.Image")));
            this.LblDocSourceLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocSourceLanguage.ImageAlign")));
            this.LblDocSourceLanguage.ImageIndex = ((int)(resources.GetObject("LblDocSourceLanguage.ImageIndex")));
            this.LblDocSourceLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDocSourceLanguage.ImeMode")));
            this.LblDocSourceLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblDocSourceLanguage.Location")));
            this.LblDocSourceLanguage.Name = "LblDocSourceLanguage";
            this.LblDocSourceLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDocSourceLanguage.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.LblDocSourceLanguage, ((bool)(resources.GetObject("LblDocSourceLanguage.ShowHelp"))));
            this.LblDocSourceLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblDocSourceLanguage.Size")));
            this.LblDocSourceLanguage.TabIndex = ((int)(resources.GetObject("LblDocSourceLanguage.TabIndex")));
            this.LblDocSourceLanguage.Text = resources.GetString("LblDocSourceLanguage.Text");
            this.LblDocSourceLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDocSourceLanguage.TextAlign")));
            this.LblDocSourceLanguage.Visible = ((bool)(resources.GetObject("LblDocSourceLanguage.Visible")));
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
            // 
            // BtnCancel
            // 
            this.BtnCancel.AccessibleDescription = resources.GetString("BtnCancel.AccessibleDescription");
            this.BtnCancel.AccessibleName = resources.GetString("BtnCancel.AccessibleName");
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnCancel.Anchor")));
            this.BtnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.BackgroundImage")));
            this.BtnCancel.CausesValidation = false;
            this.BtnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnCancel.Dock")));
            this.BtnCancel.Enabled = ((bool)(resources.GetObject("BtnCancel.Enabled")));
            this.BtnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnCancel.FlatStyle")));
            this.BtnCancel.Font = ((System.Drawing.Font)(resources.GetObject("BtnCancel.Font")));
            this.helpProvider1.SetHelpKeyword(this.BtnCancel, resources.GetString("BtnCancel.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.BtnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnCancel.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.BtnCancel, resources.GetString("BtnCancel.HelpString"));
            this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
            this.BtnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.ImageAlign")));
            this.BtnCancel.ImageIndex = ((int)(resources.GetObject("BtnCancel.ImageIndex")));
            this.BtnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnCancel.ImeMode")));
            this.BtnCancel.Location = ((System.Drawing.Point)(resources.GetObject("BtnCancel.Location")));
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnCancel.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
            this.BtnCancel.Size = ((System.Drawing.Size)(resources.GetObject("BtnCancel.Size")));
            this.BtnCancel.TabIndex = ((int)(resources.GetObject("BtnCancel.TabIndex")));
            this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
            this.BtnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.TextAlign")));
            this.BtnCancel.Visible = ((bool)(resources.GetObject("BtnCancel.Visible")));
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.AccessibleDescription = resources.GetString("BtnSave.AccessibleDescription");
            this.BtnSave.AccessibleName = resources.GetString("BtnSave.AccessibleName");
            this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnSave.Anchor")));
            this.BtnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnSave.BackgroundImage")));
            this.BtnSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnSave.Dock")));
            this.BtnSave.Enabled = ((bool)(resources.GetObject("BtnSave.Enabled")));
            this.BtnSave.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnSave.FlatStyle")));
            this.BtnSave.Font = ((System.Drawing.Font)(resources.GetObject("BtnSave.Font")));
            this.helpProvider1.SetHelpKeyword(this.BtnSave, resources.GetString("BtnSave.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.BtnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnSave.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.BtnSave, resources.GetString("BtnSave.HelpString"));
            this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
            this.BtnSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSave.ImageAlign")));
            this.BtnSave.ImageIndex = ((int)(resources.GetObject("BtnSave.ImageIndex")));
            this.BtnSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnSave.ImeMode")));
            this.BtnSave.Location = ((System.Drawing.Point)(resources.GetObject("BtnSave.Location")));
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnSave.RightToLeft")));
            this.helpProvider1.SetShowHelp(this.BtnSave, ((bool)(resources.GetObject("BtnSave.ShowHelp"))));
            this.BtnSave.Size = ((System.Drawing.Size)(resources.GetObject("BtnSave.Size")));
            this.BtnSave.TabIndex = ((int)(resources.GetObject("BtnSave.TabIndex")));
            this.BtnSave.Text = resources.GetString("BtnSave.Text");
            this.BtnSave.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSave.TextAlign")));
            this.BtnSave.Visible = ((bool)(resources.GetObject("BtnSave.Visible")));
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // Properties
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CausesValidation = false;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.TabWordProperties);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "Properties";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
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

        #region "Methods"
        /// <summary>
        /// Only stores values; nothing is shown until _InitialiseScreen copies them into the
        /// controls.
        /// </summary>
        public void _SetVariables(string pSourceLanguage, string pTargetLanguage, bool pMultiModeTranslation, bool pFormality,string pDictionaryProfile)
        {
            this.DocumentSpecificSourceLanguage = pSourceLanguage;
            this.DocumentSpecificFormality  = pFormality ; 
            this.DocumentSpecificTargetLanguage = pTargetLanguage;
            this.DocumentSpecificMultiModeTranslation = pMultiModeTranslation;
            this.DocumentSpecificDictionaryProfile = pDictionaryProfile;
        }
        /// <summary>
        /// Fills the language combos and sets every control from the user settings and the stored
        /// document values. Any exception stops the remaining steps and is shown as a message.
        /// </summary>
        private void _InitialiseScreen()
        {
            try
            {
                // The locale is taken from the user's localisation language, so combo names appear
                // in the user's interface language.
                _LocaleID = this._ObjUserClass.LocalisationLanguageId;
                TransLanguagePair = new CTransLanguagePair (_LocaleID);
                string [] sourcelanguages =TransLanguagePair.GetSourceLanguageArray();
                for(int index = 0; index < sourcelanguages.Length; index++)
                {
                    CmbGlobalSourceLanguage.Items.Add(sourcelanguages[index]);
                    CmbDocSourceLanguage.Items.Add(sourcelanguages[index]);

                }
                CmbDocSourceLanguage.Text = TransLanguagePair.GetLocalisedLanguage(DocumentSpecificSourceLanguage);
                CmbGlobalSourceLanguage.Text = TransLanguagePair.GetLocalisedLanguage(this._ObjUserClass.SourceLanguageForWord);

                // If the stored source id does not map to a listed name, SelectedItem is null,
                // this line throws, and the catch below skips the rest of the setup.
                string[] targetlanguages = TransLanguagePair.GetTargetLanguageArray(CmbDocSourceLanguage.SelectedItem.ToString());
                for (int targetindex = 0; targetindex < targetlanguages.Length; targetindex++)
                {
                }
                CmbDocTargetLanguage.Text = TransLanguagePair.GetLocalisedLanguage (DocumentSpecificTargetLanguage);

                //Populating the target languages corresponding to the source language
                CmbGlobalTargetLanguage.Items.Clear();
                // The global source selection above has also refilled this list through its
                // handler; it is cleared and rebuilt here from the same source.
                targetlanguages = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString());
                for (int targetindex = 0; targetindex < targetlanguages.Length; targetindex++)
                {
                    CmbGlobalTargetLanguage.Items.Add(targetlanguages[targetindex]);
                }
                CmbGlobalTargetLanguage.Text = TransLanguagePair.GetLocalisedLanguage (this._ObjUserClass.TargetLanguageForWord);


                if(_ObjUserClass.MultiModeTranslationForWord) ChkGlobalAltTranslations.Checked = true;
                else this.ChkGlobalAltTranslations.Checked = false;

                // The stored boolean maps to the combo index: true to 0 (formal) and false to 1.
                if(_ObjUserClass.FormalityForWord)CmbGlobalFormality.SelectedIndex = 0 ; 
                else CmbGlobalFormality.SelectedIndex = 1 ; 


                // NumericUpDown.Value throws if the stored size lies outside 0 to 1000000, the
                // range set in InitializeComponent.
                this.NumGlobalDocumentSize.Value = _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord;
                // Professional products always lock the size box; otherwise it is unlocked only
                // when translation is on and the user is not corporate.
                if(this._ObjUserClass.ProductType == Talnolia.Common.EProductType.Professional)
                {
                    this.NumGlobalDocumentSize.Enabled = false;
                }
                else if(this._ObjUserClass.UseTranslationServiceForWord && !this._ObjUserClass.IsCorpUser)
                {
                    this.NumGlobalDocumentSize.Enabled = true;
                }

                if (Convert.ToBoolean(this.DocumentSpecificFormality))
                {
                    this.CmbDocFormality.SelectedIndex = 0;
                }
                else
                {
                    this.CmbDocFormality.SelectedIndex = 1;
                }
                
                this.ChkDocAltTranslation.Checked = DocumentSpecificMultiModeTranslation;
            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Turns every setting control on or off together and records the choice in
        /// UseTranslationService. It also shows or hides the document tab to match.
        /// </summary>
        private void _EnableOrDisableControls(bool pValue)
        {
            try
            {
                this.NumGlobalDocumentSize.Enabled = pValue;
                this.CmbDocFormality.Enabled = pValue;
                this.CmbGlobalFormality.Enabled = pValue;
                this.CmbDocProfile.Enabled = pValue ; 
                this.CmbGlobalProfile.Enabled = pValue ; 
                this.CmbDocSourceLanguage.Enabled = pValue ; 
                this.CmbGlobalSourceLanguage.Enabled = pValue ; 
                this.CmbDocTargetLanguage.Enabled = pValue ; 
                this.CmbGlobalTargetLanguage.Enabled = pValue ; 
                this.ChkDocAltTranslation.Enabled = pValue ; 
                this.ChkGlobalAltTranslations.Enabled = pValue ; 
                this.BtnDocRestoreDefault.Enabled = pValue ; 
                this.BtnGlobalDefaults.Enabled = pValue ; 

                this.UseTranslationService = pValue;

                if (pValue == false)
                {
                    // With translation off, the document tab is taken away entirely instead of
                    // just being disabled.
                    this.TabWordProperties.TabPages.Remove(TabDocument);
                }
                else if(this.TabWordProperties.TabPages.Contains(this.TabDocument)==false && this._IsalreadyTranslated==false)
                {
                    this.TabWordProperties.TabPages.Add(this.TabDocument);
                }

                // Runs after the blanket enable above, so corporate users keep global formality
                // and alternate translations locked whatever pValue is.
                if (this._ObjUserClass.IsCorpUser)
                {
                    this.CmbGlobalFormality.Enabled = false;
                    this.ChkGlobalAltTranslations.Enabled = false;
                }


            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }
        }

        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Unchecking asks for confirmation with No as the default button; any answer other than
        /// Yes puts the check back.
        /// </summary>
        private void ChkGlobalUseTranslation_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {

                if (this.ChkGlobalUseTranslation.Checked == false)
                {
                    DialogResult result = MessageBox.Show(this,this._TransLocalisation.GetResourceString ("WordMessage109"), this._TransLocalisation.GetResourceString ("WordMessage62"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result.ToString().ToLower().Equals("yes") == false)
                    {
                        // Re-checking raises this handler again with Checked true; afterwards the
                        // outer call also re-enables the controls.
                        this.ChkGlobalUseTranslation.Checked = true;
                    }
                }
                this._EnableOrDisableControls(this.ChkGlobalUseTranslation.Checked);
            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }

        }

        private void BtnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 is stored as formal (true), matching the mapping used when the screen
                // was filled.
                if (this.CmbGlobalFormality.SelectedIndex == 0) this._ObjUserClass.FormalityForWord = true;
                else this._ObjUserClass.FormalityForWord = false;


                if (this.ChkGlobalAltTranslations.Checked) this._ObjUserClass.MultiModeTranslationForWord = true;
                else this._ObjUserClass.MultiModeTranslationForWord = false;

                if (this.ChkGlobalUseTranslation.Checked) this._ObjUserClass.UseTranslationServiceForWord = true;
                else this._ObjUserClass.UseTranslationServiceForWord = false;

                this._ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord = Convert.ToInt32(this.NumGlobalDocumentSize.Value);
                // Display names are turned back into culture ids so that the stored values match
                // what _InitialiseScreen expects on the next open.
                this._ObjUserClass.SourceLanguageForWord = this.TransLanguagePair.GetCultureInfoId (this.CmbGlobalSourceLanguage.SelectedItem.ToString());
                this._ObjUserClass.TargetLanguageForWord = this.TransLanguagePair.GetCultureInfoId(this.CmbGlobalTargetLanguage.SelectedItem.ToString());
                // Profiles are saved by display name, which is also how the constructor selects
                // them.
                this._ObjUserClass.DictionaryProfileForWord = CmbGlobalProfile.Text;
                this.DocumentSpecificDictionaryProfile = CmbDocProfile.Text;

                // Example: document formality index 0 gives true, and the string field becomes
                // "True".
                this.DocumentSpecificFormality = (this.CmbDocFormality.SelectedIndex == 0); 
                this.DocumentSpecificFormalityString = DocumentSpecificFormality.ToString () ;

                this.DocumentSpecificMultiModeTranslation = this.ChkDocAltTranslation.Checked ; 
               this.DocumentSpecificMultiModeTranslationstring = this.DocumentSpecificMultiModeTranslation.ToString ();

                this.DocumentSpecificSourceLanguage = TransLanguagePair.GetCultureInfoId(this.CmbDocSourceLanguage.SelectedItem.ToString());
                this.DocumentSpecificTargetLanguage = TransLanguagePair.GetCultureInfoId(this.CmbDocTargetLanguage.SelectedItem.ToString());

                this.IsSaveClicked = true;
                
                this.Close();

            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Closes without touching the user object or the document fields, so IsSaveClicked stays
        /// false.
        /// </summary>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }


        #endregion

        /// <summary>
        /// Shows the message in a plain box; if showing it throws, the catch tries the same call
        /// once more.
        /// </summary>
        private void _DisplayError(string pMessage)
        {
            try
            {
                MessageBox.Show(pMessage);
            }
            catch
            {
                MessageBox.Show(pMessage);
            }
        }

        /// <summary>
        /// Rebuilds the global target list for the chosen source and selects its first entry. If
        /// the pair lists no targets, setting index 0 throws and the message is shown.
        /// </summary>
        private void CmbGlobalSourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                //Populating the target languages corresponding to the source language
                CmbGlobalTargetLanguage.Items.Clear();
                string[] targetlanguages = TransLanguagePair.GetTargetLanguageArray(CmbGlobalSourceLanguage.SelectedItem.ToString());
                for (int targetindex = 0; targetindex < targetlanguages.Length; targetindex++)
                {
                    CmbGlobalTargetLanguage.Items.Add(targetlanguages[targetindex]);
                }
                CmbGlobalTargetLanguage.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Same refill for the document tab; it also runs whenever code sets the document source by
        /// text or item.
        /// </summary>
        private void CmbDocSourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                //Populating the target languages corresponding to the source language
                CmbDocTargetLanguage.Items.Clear();
                string[] targetlanguages = TransLanguagePair.GetTargetLanguageArray(CmbDocSourceLanguage.SelectedItem.ToString());
                for (int targetindex = 0; targetindex < targetlanguages.Length; targetindex++)
                {
                    CmbDocTargetLanguage.Items.Add(targetlanguages[targetindex]);
                }
                CmbDocTargetLanguage.SelectedIndex = 0;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Resets the global tab to configuration defaults; corporate users keep their size limit.
        /// Exceptions are rethrown to the caller instead of being shown.
        /// </summary>
        private void BtnGlobalDefaults_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!_ObjUserClass.IsCorpUser)
                {
                    NumGlobalDocumentSize.DecimalPlaces = 0;
                    // Decimal places are forced to 0 and the configured size is rounded to a whole
                    // number before being assigned to the control.
                    NumGlobalDocumentSize.Value = decimal.Round((Convert.ToDecimal(_TransConfig.MaximumSizeOfTheDocument)), 0);

                }
                
                // Setting the source first matters: its handler refills the target list and
                // selects entry 0, and the next line then picks the configured target from the
                // fresh list.
                CmbGlobalSourceLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(this._TransConfig.SourceLanguage);
                CmbGlobalTargetLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(this._TransConfig.TargetLanguage);


                // The comparison is exact and case-sensitive, so a configured "True" selects index
                // 1 (informal).
                if (this._TransConfig.Formality == @"true") this.CmbGlobalFormality.SelectedIndex = 0 ; 
                else CmbGlobalFormality.SelectedIndex = 1; 

                if(this._TransConfig.AllowAlternateTranslation=="true")
                {
                    ChkGlobalAltTranslations.Checked = true;
                }
                else
                {
                    ChkGlobalAltTranslations.Checked = false;
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the user's stored global settings, not any unsaved edits on the global tab, into
        /// the document tab. Formality and alternate translations are copied only for non-corporate
        /// users.
        /// </summary>
        private void BtnDocRestoreDefault_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The source is set before the target for the same reason as in
                // BtnGlobalDefaults_Click.
                this.CmbDocSourceLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(this._ObjUserClass.SourceLanguageForWord);
                this.CmbDocTargetLanguage.SelectedItem = TransLanguagePair.GetLocalisedLanguage(this._ObjUserClass.TargetLanguageForWord);
                if (!this._ObjUserClass.IsCorpUser)
                {


                    if (this._ObjUserClass.FormalityForWord) this.CmbDocFormality.SelectedIndex = 0;
                    else CmbDocFormality.SelectedIndex = 1;

                    if (this._ObjUserClass.MultiModeTranslationForWord)
                    {
                        ChkDocAltTranslation.Checked = true;
                    }
                    else
                    {
                        ChkDocAltTranslation.Checked = false;
                    }

                }

            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void TabWordProperties_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // The help file path is built on every key press, from the directory read from the
                // registry.
                string TransPluginDocumentationPath = CTransRegistry.GetDirectoryNameFromRegistry() + "/WORDnew.chm";
                if (e.KeyCode == Keys.F1)
                {
                    HelpNavigator navigationtype = HelpNavigator.Topic;
                    // Control.Focus moves focus and returns whether it succeeded, so the global
                    // tab is tried first; both branches open the same help topic.
                    if (this.TabGlobal.Focus())
                    {
                        Help.ShowPopup(this.TabGlobal, "", new Point(this.Location.X + this.TabGlobal.Location.X, this.Location.Y + this.TabGlobal.Location.Y));
                        Help.ShowHelp(this, TransPluginDocumentationPath,navigationtype,"Setting_Properties.htm");

                    }
                    else if (this.TabDocument.Focus())
                    {
                        Help.ShowPopup(this.TabDocument, "", new Point(this.Location.X + this.TabDocument.Location.X, this.Location.Y + this.TabDocument.Location.Y));
                        Help.ShowHelp(this, TransPluginDocumentationPath, navigationtype, "Setting_Properties.htm");

                    }  

                }
            }
            catch(Exception ex)
            {
                this._DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Validates the typed text as an integer no larger than the control's Maximum; cancelling
        /// keeps focus in the box. Cancel and Defaults have CausesValidation off, so they stay
        /// clickable while the box is invalid.
        /// </summary>
        private void NumGlobalDocumentSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int value;
                // The text is parsed rather than read from Value, so a typed value that the
                // control has not yet committed is checked too.
                value = int.Parse(((NumericUpDown)sender).Text);

                // Example: "1500000" parses, exceeds 1000000, and shows the limit message.
                if (value > this.NumGlobalDocumentSize.Maximum)
                {
                    MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage106") + ' ' + this.NumGlobalDocumentSize.Maximum.ToString(), _TransLocalisation.GetResourceString("WordMessage62"));
                    e.Cancel = true;
                }
            }
            catch (FormatException)
            {
                // Raised for empty text or non-digit characters.
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage107"), _TransLocalisation.GetResourceString("WordMessage62"));
                e.Cancel = true;
            }
            catch (OverflowException)
            {
                // Raised for numbers beyond the int range, such as "3000000000", which get the
                // same limit message as values above Maximum.
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage106") + ' ' + this.NumGlobalDocumentSize.Maximum.ToString(), _TransLocalisation.GetResourceString("WordMessage62"));
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, _TransLocalisation.GetResourceString("WordMessage62"));
                e.Cancel = true;
            }
        }

        private void NumGlobalDocumentSize_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Swallows decimal points, minus signs and commas as they are typed, so only whole
            // non-negative digits can be entered by keyboard.
            if ((e.KeyChar == '.') || (e.KeyChar == '-') || (e.KeyChar == ','))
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





    }


}
