/*
 * A Windows Forms dialog that shows a user's three Internet Explorer translation settings and lets
 * the user change them: whether the service is used, the largest page to translate in words, and
 * the target language. The constructor that takes an email address loads these values from a
 * CTransClientUser and puts the form's text into the user's language. It fills the controls and
 * only then clears _LoadingData, so the checkbox handler asks no question during setup. Save
 * compares each control with the value that was loaded, writes only the changed ones back to the
 * user object, and sets the public DataChanged flag for the caller to read. The Validating and
 * KeyPress handlers keep the page-size box to whole numbers no greater than the control's Maximum.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

using Talnolia.TransClient.Common;
using Talnolia.Common ;

namespace Talnolia.AddIn.IE.QualaVel
{
	// Properties dialog for the Internet Explorer translation service.
	public class IPProperty : System.Windows.Forms.Form
	{
		/// <summary>
		/// This is the connection to the user's table.
		/// </summary>
		private TransClient.Common.CTransClientUser _objUser = new CTransClientUser();
		/// <summary>
		/// This is the _CTransLanguagePair object
		/// </summary>
		CTransLanguagePair _objLanguagePair;

		/// <summary>
		/// This is the CTransLocalization object
		/// </summary>
		CTransLocalization _objLocalize = new CTransLocalization();

		/// <summary>
		/// Used to check if the data has been changed
		/// </summary>
		public bool DataChanged = false;

		#region global variables that need localization
		/// <summary>
		/// _localizeOnLoad replaces the Text of these labels, and _EnableDisable disables them for
		/// corporate users.
		/// </summary>
		private System.Windows.Forms.Label lblMaxSizeOfPage;
		private System.Windows.Forms.Label lblTargetLanguage;
		/// <summary>
		/// Holds the localized name of the stored target language, set by _LoadDropDownForTarget
		/// and written into the combo's text.
		/// </summary>
		private string _OldTargetLanguage = "";
		/// <summary>
		/// Caption for the validation message boxes; it stays empty if _localizeOnLoad finds no
		/// case for the user's id.
		/// </summary>
		private string _Talnolia_Information = "";
		#endregion

		/// <summary>
		/// _lMessage8 is the prefix of the "too large" message, and the control's Maximum is
		/// appended to it; _lMessage9 is the "invalid number" text.
		/// </summary>
		private string _lMessage8 =  "";
		private string _lMessage9 = "";
		/// <summary>
		/// The question asked before the user turns the service off.
		/// </summary>
		private string _Message10 = "";

		/// <summary>
		/// Caption for the turn-off question and for the constructor's error box.
		/// </summary>
		private string _TalnoliaConfirmation = "";

		/// <summary>
		/// This holds the value of the users email address
		/// </summary>
		private string _UserEmailAddress = "";

		/// <summary>
		/// This holds the Use Translation Service for Internet Explorer value
		/// </summary>
		private bool _UseTranslationServiceForInternetExplorer;

		/// <summary>
		/// This holds the Maximum size of the web page to be translated value
		/// </summary>
		private int _MaximumSizeOftheWebPage;


		/// <summary>
		/// This field is true if we are loading the user's data
		/// </summary>
		private bool _LoadingData = true;

		/// <summary>
		/// This field is true if the form should close as soon as it loads
		/// </summary>
		private bool _CloseOnLoad = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.CheckBox cbUseTranslationService;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cmbTagetLanguage;
		private System.ComponentModel.Container components;
		/// <summary>
		/// The page-size box, whose Maximum is set to 1000000 in InitializeComponent; the
		/// validation messages and the int conversion in Save depend on that limit.
		/// </summary>
		private System.Windows.Forms.NumericUpDown MaximumSizeOftheWebPage;
		private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// Builds the controls only: no user is loaded, _objLanguagePair stays null and
		/// _LoadingData stays true.
		/// </summary>
		public IPProperty()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
		/// <summary>
		/// The main entry of the class.   
		/// </summary>
		/// <param name="pUserEmailAddress">This is the email address of the current user</param>
		public IPProperty(string pUserEmailAddress)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Any exception while loading is shown in a message box and the constructor still
			// returns, so the form can open with controls only partly filled and _LoadingData
			// still true.
			try
			{
				// Only the empty string takes this branch; the Load handler then closes the form.
				// A null address goes to the else branch.
				if (pUserEmailAddress == "")
				{
					_CloseOnLoad = true;
				}
				else
				{
					_UserEmailAddress = pUserEmailAddress;
					// The email address is set before any other property of _objUser is read. The
					// language pair and the localized texts both use the user's
					// LocalisationLanguageId.
					_objUser.EmailAddress = _UserEmailAddress;
					_objLanguagePair = new CTransLanguagePair(_objUser.LocalisationLanguageId );
					_localizeOnLoad(_objUser.LocalisationLanguageId);
					// The loaded values are cached so that btnSave_Click can tell which settings
					// the user changed.
					_UseTranslationServiceForInternetExplorer = _objUser.UseTranslationServiceForInternetExplorer;
					_MaximumSizeOftheWebPage = _objUser.MaximumSizeOftheWebPage  ;

					// Corporate users cannot change the service flag or the page size.
					if (_objUser.IsCorpUser)
					{
						cbUseTranslationService.Enabled = false;
						MaximumSizeOftheWebPage.Enabled = false;
					}

					// The designer sets Checked to true, so setting false here raises
					// CheckedChanged. Because _LoadingData is still true, the handler only calls
					// _EnableDisable and does not ask the turn-off question.
					cbUseTranslationService.Checked = _UseTranslationServiceForInternetExplorer ;
					// Runs after _objLanguagePair is created, because the list and the selected
					// name come from it.
					_LoadDropDownForTarget();
					MaximumSizeOftheWebPage.Value =  _MaximumSizeOftheWebPage ;
					_EnableDisable();
					// From here on, unchecking the box asks the user to confirm.
					_LoadingData = false;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error" + e.Message , _TalnoliaConfirmation);		
			}
		}
		/// <summary>
		/// This method used to enable and disable controls.
		/// </summary>
		private void _EnableDisable()
		{
			// For other users, the combo and the page-size box simply follow the checkbox. For a
			// corporate user, the page-size box and its label are always disabled. If the service
			// is also off, the combo, its label and Save are disabled too, and because the
			// checkbox is locked, only Cancel is left. Nothing in this method enables btnSave or
			// lblTargetLanguage again.
			cmbTagetLanguage.Enabled = cbUseTranslationService.Checked ;
			if (! _objUser.IsCorpUser)
			{
				MaximumSizeOftheWebPage.Enabled = cbUseTranslationService.Checked  ;
			}
			else
			{
				if (  cbUseTranslationService.Checked == false  )
				{
					cmbTagetLanguage.Enabled = false;
					btnSave.Enabled = false;
					lblTargetLanguage.Enabled =false;
				}
				lblMaxSizeOfPage.Enabled = false;
				MaximumSizeOftheWebPage.Enabled = false;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the designer's component container when the form is disposed.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IPProperty));
			this.cbUseTranslationService = new System.Windows.Forms.CheckBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbTagetLanguage = new System.Windows.Forms.ComboBox();
			this.lblTargetLanguage = new System.Windows.Forms.Label();
			this.lblMaxSizeOfPage = new System.Windows.Forms.Label();
			this.MaximumSizeOftheWebPage = new System.Windows.Forms.NumericUpDown();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.MaximumSizeOftheWebPage)).BeginInit();
			this.SuspendLayout();
			// 
			// cbUseTranslationService
			// 
			this.cbUseTranslationService.Checked = true;
			this.cbUseTranslationService.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbUseTranslationService.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbUseTranslationService.Location = new System.Drawing.Point(8, 16);
			this.cbUseTranslationService.Name = "cbUseTranslationService";
			this.cbUseTranslationService.Size = new System.Drawing.Size(520, 24);
			this.cbUseTranslationService.TabIndex = 1;
			this.cbUseTranslationService.Text = "Use Translation Service for Internet Explorer";
			this.cbUseTranslationService.CheckedChanged += new System.EventHandler(this.cbUseTranslationService_CheckedChanged);
			// 
			// btnSave
			// 
			this.btnSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnSave.Location = new System.Drawing.Point(160, 144);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = "&Save ";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.CausesValidation = false;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(264, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cmbTagetLanguage
			// 
			this.cmbTagetLanguage.AllowDrop = true;
			this.cmbTagetLanguage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.cmbTagetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTagetLanguage.ItemHeight = 13;
			this.cmbTagetLanguage.Items.AddRange(new object[] {
																  "English",
																  "French",
																  "German",
																  "Italian",
																  "Portuguese",
																  "Spanish"});
			this.cmbTagetLanguage.Location = new System.Drawing.Point(432, 103);
			this.cmbTagetLanguage.Name = "cmbTagetLanguage";
			this.cmbTagetLanguage.Size = new System.Drawing.Size(96, 21);
			this.cmbTagetLanguage.Sorted = true;
			this.cmbTagetLanguage.TabIndex = 3;
			// 
			// lblTargetLanguage
			// 
			this.lblTargetLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTargetLanguage.Location = new System.Drawing.Point(8, 103);
			this.lblTargetLanguage.Name = "lblTargetLanguage";
			this.lblTargetLanguage.Size = new System.Drawing.Size(424, 24);
			this.lblTargetLanguage.TabIndex = 4;
			this.lblTargetLanguage.Text = "Target translation language you want the web page to be translated to";
			// 
			// lblMaxSizeOfPage
			// 
			this.lblMaxSizeOfPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMaxSizeOfPage.Location = new System.Drawing.Point(8, 64);
			this.lblMaxSizeOfPage.Name = "lblMaxSizeOfPage";
			this.lblMaxSizeOfPage.Size = new System.Drawing.Size(424, 23);
			this.lblMaxSizeOfPage.TabIndex = 5;
			this.lblMaxSizeOfPage.Text = "Maximum size of the page to be translated (in words)";
			// 
			// MaximumSizeOftheWebPage
			// 
			this.MaximumSizeOftheWebPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.MaximumSizeOftheWebPage.Location = new System.Drawing.Point(432, 64);
			this.MaximumSizeOftheWebPage.Maximum = new System.Decimal(new int[] {
																					1000000,
																					0,
																					0,
																					0});
			this.MaximumSizeOftheWebPage.Name = "MaximumSizeOftheWebPage";
			this.MaximumSizeOftheWebPage.Size = new System.Drawing.Size(96, 20);
			this.MaximumSizeOftheWebPage.TabIndex = 2;
			this.MaximumSizeOftheWebPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MaximumSizeOftheWebPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MaximumSizeOftheWebPage_KeyPress);
			this.MaximumSizeOftheWebPage.Validating += new System.ComponentModel.CancelEventHandler(this.MaximumSizeOftheWebPage_Validating);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "D:\\Talnolia\\IEnew.chm";
			// 
			// IPProperty
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(538, 183);
			this.Controls.Add(this.MaximumSizeOftheWebPage);
			this.Controls.Add(this.lblMaxSizeOfPage);
			this.Controls.Add(this.lblTargetLanguage);
			this.Controls.Add(this.cmbTagetLanguage);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.cbUseTranslationService);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "Setting_Property.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.helpProvider1.SetHelpString(this, "Setting_Property.htm");
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IPProperty";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Talnolia  Internet Explorer Properties";
			this.Load += new System.EventHandler(this.IPProperty_Load);
			((System.ComponentModel.ISupportInitialize)(this.MaximumSizeOftheWebPage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This method used to enable and disable other controls.
		/// </summary>
		/// <param name="sender"> The Default parameter.</param>
		/// <param name="e">The EventArgs parameter.</param>
		/// <returns>Void</returns>
		private void cbUseTranslationService_CheckedChanged(object sender, System.EventArgs e)
		{
			// This branch runs only after loading. If the user answers No (the default button),
			// the box is checked again. That re-enters this handler with Checked true, which
			// enables the combo before the outer call finishes.
			if (_LoadingData == false )
			{
				if (cbUseTranslationService.Checked == false )
				{
					// The question uses _Message10 and _TalnoliaConfirmation, which stay empty if
					// the user's id matched no case in _localizeOnLoad.
					if (MessageBox.Show( _Message10 , _TalnoliaConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						cbUseTranslationService.Checked = true;
					}
					else
					{
						cmbTagetLanguage.Enabled = false;
					}
				}
				else
				{
					cmbTagetLanguage.Enabled =true;
				}
			}
			// _EnableDisable runs last and can override the enabling above, for example for
			// corporate users.
			_EnableDisable();
		}
		/// <summary>
		/// This method used to localization data
		/// </summary>
		/// 
		/// <param name="_PLCID">This is the locale id.</param>
		/// <returns>Void</returns>
		private void _localizeOnLoad(string _PLCID)
		{
			// Ids are "0x"-prefixed hex strings. An id with no case changes no field and no text,
			// so the previous texts stay in place; on first load these are the designer's English
			// strings and empty messages. The cases "0x0809" and "0x0004" set identical English
			// texts.
			switch (_PLCID)
			{
				case "0x040C" :
					_Message10 = "Voulez-vous désactiver le service de traduction pour Internet Explorer ?";
					_TalnoliaConfirmation = "Confirmation de Talnolia";
					_lMessage8 = "La taille maximale de la page à traduire (mots) ne peut pas être supérieure à ";
					_lMessage9 = "Nombre incorrect." ;
					this.Text = "Propriétés d'Internet Explorer pour Talnolia";
					this.cbUseTranslationService.Text = "Utiliser le service de traduction pour Internet Explorer";
					this.lblMaxSizeOfPage.Text = "Taille maximale de la page à traduire (nb de mots)";
					this.lblTargetLanguage.Text = "Langue de traduction cible de la page Web à traduire";
					this.btnSave.Text =  "Économi&ser";
					this.btnCancel.Text = "&Annulation";

					_Talnolia_Information = "Informations Talnolia" ;
					break;
				case "0x0407" :
					_Message10 = "Möchten Sie den Übersetzungsservice für Internet Explorer deaktivieren?";
					_TalnoliaConfirmation = "Talnolia Bestätigung";
					_lMessage8 = "Maximale Größe der zu übersetzenden Seite (in Wörtern) darf nicht größer sein als ";
					_lMessage9 = "Ungültige Zahl " ;
					this.Text = "Talnolia-Eigenschaften für  Internet Explorer";
					this.cbUseTranslationService.Text = "Übersetzungsservice für Internet Explorer verwenden";
					this.lblMaxSizeOfPage.Text = "Maximale Größe der zu übersetzenden Seite (in Wörtern)";
					this.lblTargetLanguage.Text = "Zielsprache, in die die Webseite übersetzt werden soll";
					this.btnSave.Text = "&Außer";
					this.btnCancel.Text = "&Löschen";
					_Talnolia_Information = "Talnolia-Informationen" ;
					break;
				case "0x0410" :
					_Message10 = "Disattivare il servizio di traduzione per Internet Explorer?";
					_TalnoliaConfirmation = "Conferma di Talnolia";
					_lMessage8 = "La dimensione massima della pagina da tradurre (in parole) non può essere superiore a ";
					_lMessage9 = "Numero non valido" ;
					this.Text = "Proprietà di Talnolia Internet Explorer";
					this.cbUseTranslationService.Text = "Utilizza il servizio di traduzione per Internet Explorer";
					this.lblMaxSizeOfPage.Text = "Dimensione massima della pagina da tradurre (in parole)";
					this.lblTargetLanguage.Text = "Lingua di destinazione in cui si desidera tradurre la pagina Web";
					this.btnSave.Text = "Ri&sparmi";
					this.btnCancel.Text = "&Annullamento";
					_Talnolia_Information = "Informazioni Talnolia" ;
					break;
				case "0x0C0A" :
					_Message10 = "¿Desea cerrar el Servicio de Traducción para Internet Explorer?";
					_TalnoliaConfirmation = "Confirmación de Talnolia";
					_lMessage8 = "El tamaño máximo de la página por traducir (en palabras) no puede superar ";
					_lMessage9 = "Número inválido" ;
					this.Text = "Talnolia  Propiedades de Internet Explorer";
					this.cbUseTranslationService.Text = "Utilizar el Servicio de Traducción para Internet Explorer";
					this.lblMaxSizeOfPage.Text = "Tamaño máximo de la página a traducir (palabras)";
					this.lblTargetLanguage.Text = "Idioma de traducción destino al que desee traducir la página";
					this.btnSave.Text = "&Excepto";
					this.btnCancel.Text = "&Cancelación";
					_Talnolia_Information = "Información sobre Talnolia" ;
					break;
				case "0x0809" :
					_Message10 = "Do you want to turn off the Translation Service for Internet Explorer?";
					_TalnoliaConfirmation = "Talnolia Confirmation";
					_lMessage8 = "Maximum size of the page to be translated (in words) cannot be greater than ";
					_lMessage9 = "Invalid number" ;
					this.Text = "Talnolia  Internet Explorer Properties";
					this.cbUseTranslationService.Text = "Use Translation Service for Internet Explorer";
					this.lblMaxSizeOfPage.Text = "Maximum size of the page to be translated (in words)";
					this.lblTargetLanguage.Text = "Target translation language you want the web page to be translated to";
					this.btnSave.Text = "&Save";
					this.btnCancel.Text = "&Cancel";
					_Talnolia_Information = "Talnolia Information" ;
					break;
				//begin zh code
				case "0x7C04":
					_Message10 = "您想關閉Internet Explorer的翻譯服務嗎?";
					_TalnoliaConfirmation = "Talnolia 確認";
					_lMessage8 =  "翻譯網頁的最大字數不能超過 ";
					_lMessage9=  "無效數字";
					this.Text = "Talnolia  Internet Explorer 內容設定";
					this.cbUseTranslationService.Text = "使用Internet Explorer翻譯服務";
					this.lblMaxSizeOfPage.Text = "翻譯的最大字數";
					this.lblTargetLanguage.Text = "您想讓網頁被翻譯成的目標語言:";
					this.btnSave.Text = "儲存(&S)";
					this.btnCancel.Text = "取消(&C)";
					_Talnolia_Information = "Talnolia 信息";
					break;
					//end zh code
				case "0x0004" :
					_Message10 = "Do you want to turn off the Translation Service for Internet Explorer?";
					_TalnoliaConfirmation = "Talnolia Confirmation";
					_lMessage8 = "Maximum size of the page to be translated (in words) cannot be greater than ";
					_lMessage9 = "Invalid number" ;
					this.Text = "Talnolia  Internet Explorer Properties";
					this.cbUseTranslationService.Text = "Use Translation Service for Internet Explorer";
					this.lblMaxSizeOfPage.Text = "Maximum size of the page to be translated (in words)";
					this.lblTargetLanguage.Text = "Target translation language you want the web page to be translated to";
					this.btnSave.Text = "&Save";
					this.btnCancel.Text = "&Cancel";
					_Talnolia_Information = "Talnolia Information" ;
					break;
			}
		}
		/// <summary>
		/// This method used to populate the available languages
		/// </summary>
		void _LoadDropDownForTarget()
		{
			// Replaces the six names hard-coded in the designer with the array from
			// GetSourceLanguageArray.
			cmbTagetLanguage.Items.Clear();
			string[] _pLanguages = _objLanguagePair.GetSourceLanguageArray();
			for (long i =0; i < (long) _pLanguages.Length; i++)
			{
				cmbTagetLanguage.Items.Add(_pLanguages[i]);
			}
			// The stored target value is mapped to its localized name and written as the combo's
			// Text. In DropDownList style this selects the item whose text matches.
			_OldTargetLanguage = _objLanguagePair.GetLocalisedLanguage(_objUser.TargetLanguageForInternetExplorer);
			cmbTagetLanguage.Text = _OldTargetLanguage;
		}

		private void IPProperty_Load(object sender, System.EventArgs e)
		{
			// For an empty email address the form closes straight away; returning here skips the
			// help setup.
			if (_CloseOnLoad)
			{
				Close();
				return;
			}
			
			// Replaces the designer's fixed help path with the directory read from the registry
			// plus IEnew.chm.
			helpProvider1.HelpNamespace = CTransRegistry.GetDirectoryNameFromRegistry () + "\\IEnew.chm";
			// Turns on F1 help for the Save button as well.
			helpProvider1.SetShowHelp(btnSave, true);
		}
		/// <summary>
		/// This event is fired when btnCancel_Click(object sender, System.EventArgs e) has been clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">EventArgs e</param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without touching _objUser, so DataChanged stays false. btnCancel has
			// CausesValidation set to false, so Cancel still works while the page-size box holds
			// an invalid value.
			Close();
		}
		/// <summary>
		/// This event is fired when btnSave_Click(object sender, System.EventArgs e) has been clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">EventArgs e</param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The target language is checked against the user object's current value, by
			// converting the displayed name to a culture id. The other two settings are checked
			// against the values cached in the constructor. Save closes the form whether or not
			// anything changed.
			if (_objUser.TargetLanguageForInternetExplorer != _objLanguagePair.GetCultureInfoId(cmbTagetLanguage.Text))
			{
				_objUser.TargetLanguageForInternetExplorer = _objLanguagePair.GetCultureInfoId(cmbTagetLanguage.Text);
				DataChanged = true;
			}
			if (_UseTranslationServiceForInternetExplorer != cbUseTranslationService.Checked)
			{
				_objUser.UseTranslationServiceForInternetExplorer = cbUseTranslationService.Checked;
				DataChanged = true;
			}
			// The int field is widened to decimal for this comparison. For example, if 500 was
			// loaded and the box now shows 800, the values differ, 800 is written back and
			// DataChanged becomes true.
			if (_MaximumSizeOftheWebPage != MaximumSizeOftheWebPage.Value)
			{
				// The conversion cannot overflow, because the control's Maximum of 1000000 fits in
				// an int.
				_objUser.MaximumSizeOftheWebPage = Convert.ToInt32(MaximumSizeOftheWebPage.Value);
				DataChanged = true;
			}
			Close();
		}
		/// <summary>
		/// This method allows the user to change the locale in English, French, German, Italian, Spanish and Portuguese
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">EventArgs e</param>
		private void IPProperty_Click(object sender, System.EventArgs e)
		{
			// Steps through a fixed cycle of six ids, moving to the next in the order given below,
			// and returns from Portuguese to English. For example, "0x0410" becomes "0x0C0A". Any
			// other id is kept and its texts are applied again. The new id is stored on the user,
			// and then the texts and the language list are rebuilt.
			string _LCID = _objUser.LocalisationLanguageId;
			switch (_LCID)
			{
				case "0x0809" :
					_LCID = "0x040C";	//French
					break;
				case "0x040C" :
					_LCID = "0x0407";	//German
					break;
				case "0x0407" :
					_LCID = "0x0410";	//Italian
					break;
				case "0x0410" :
					_LCID = "0x0C0A";	//Spanish
					break;
				case "0x0C0A" :
					_LCID = "0x0816";	//Portuguese
					break;
				case "0x0816" :
					_LCID = "0x0809";	//English
					break;
			}
			_objUser.LocalisationLanguageId = _LCID;
			_localizeOnLoad(_LCID);
			_LoadDropDownForTarget();
		}
		/// <summary>
		/// This method find the index in _pLanguages based on the index of _pLanguage
		/// </summary>
		/// <param name="_pLanguages">This is the list of languages.</param>
		/// <param name="_pLanguage">This is the local name of the language</param>
		/// <returns>string</returns>
		private string _GetLanguageByPos(string _pLanguages, string _pLanguage)
		{
			// Picks a list of eight language names in the user's localization language and finds
			// the position of _pLanguage in it. It returns the entry at the same position in the
			// pipe-separated _pLanguages. For example, with id "0x040C", "Allemand" is at index 2,
			// so the third entry of _pLanguages is returned.
			string[] _Languages = null;
			string[] _ReturnLanguages;
			switch (_objUser.LocalisationLanguageId)
			{
				case "0x0809" :
					_Languages = "English|French|German|Italian|Spanish|Portuguese|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x040C" :
					_Languages = "Anglais|Francais|Allemand|Italien|Espagnol|Portugais|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x0407" :
					_Languages = "Englisch|Franzosen|Deutscher|Italiener|Spanisch|Portugiesen|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x0410" :
					_Languages = "Inglese|Francese|Tedesco|Italiano|Spangolo|Portoghesi|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x0C0A" :
					_Languages = "Inglese|Frances|Aleman|Italiano|Espanol|portugueses|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x0804" :
					_Languages = "English|French|German|Italian|Spanish|Portuguese|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
				case "0x0404" :
					_Languages = "English|French|German|Italian|Spanish|Portuguese|Chinese (Simplified)|Chinese (Traditional)".Split('|');
					break;
			}
			_ReturnLanguages = _pLanguages.Split('|');
			// The match is an exact, case-sensitive string comparison, and a name that is not
			// found returns "". An id with no case leaves _Languages null, so reading Length
			// throws. A match beyond the length of _pLanguages throws an index error.
			for (long i =0; i < (long) _Languages.Length; i++)
			{
				if (_Languages[i].Equals(_pLanguage))
				{
					return _ReturnLanguages [i];
				}
			}
			return "";
		}
		private void MaximumSizeOftheWebPage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Parses the control's Text rather than its Value, so the typed text is checked
				// before the control commits it. Empty or non-numeric text throws FormatException.
				// A number beyond the int range throws OverflowException and gets the same "too
				// large" message. For example, "1500000" parses but exceeds 1000000, so the
				// message ends with "1000000".
				int NoOfWords = int.Parse(((NumericUpDown)sender ).Text);
				if ( Convert.ToDecimal(NoOfWords) > MaximumSizeOftheWebPage.Maximum)
				{
					MessageBox.Show(_lMessage8 + MaximumSizeOftheWebPage.Maximum.ToString () , _Talnolia_Information);
					// Setting Cancel keeps focus in the box until the value is corrected. Only the
					// exception paths below also write an error entry through CTransEvents.Log.
					e.Cancel = true;
				}
			}
			catch (FormatException ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show( _lMessage9 ,_Talnolia_Information);
				e.Cancel = true;
			}
			catch (OverflowException ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show(_lMessage8 +  MaximumSizeOftheWebPage.Maximum.ToString () , _Talnolia_Information);
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show( ex.Message,_Talnolia_Information);
				e.Cancel = true;
			}
		}

		private void MaximumSizeOftheWebPage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Blocks the decimal point, minus sign and comma keys so that only whole, unsigned
			// numbers can be typed. All other keys pass through to the control's own handling.
			if (e.KeyChar == '.' || e.KeyChar == '-' || e.KeyChar == ',')
			{
				e.Handled = true;
			}
			else
			{
				e.Handled = false;
			}
		}
	}
}
