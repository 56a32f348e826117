/*
 * A modal dialog that gathers a new target-language entry for an existing source term and submits
 * it through CDictionaryEntry. The caller sets SourceTermID, SourceTermLanguage, SourceTermPOS and
 * PresentTranslationLanguages before showing it. On Load the form fills the target-language list
 * from the source language's configured targets, leaving out those already present, fixes the part
 * of speech to the source term's, and fills the gender choices and language bar for the selected
 * target. Changing the target language refreshes gender and language bar. Create validates the
 * text fields, builds an Entry XML node, submits it, and on success sets TranslationsAdded and
 * closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using System.Text;

namespace DictionaryManager
{
	/// <summary>
	/// Dialog for adding a translation to a source term.
	/// </summary>
	public class frmAddTranslation : System.Windows.Forms.Form
	{
		private const string CONST_AT_NEW = "1";

		private const string CONST_AT_EXISITING = "2";

		/// <summary>
		/// Static, so every instance shares one localization object; each constructor sets its
		/// language and reloads the strings into it.
		/// </summary>
		private static CTransLocalization _TransLocalization = new CTransLocalization();

		private System.Windows.Forms.Panel pnlATBottom;
		private System.Windows.Forms.Panel pnlATBottomNewTerm;
		private System.Windows.Forms.Label lblATNewTermHeader;
		private System.Windows.Forms.Label lblATNTLanguage;
		private System.Windows.Forms.Label lblATNTPOS;
		private System.Windows.Forms.Label lblATNTBF;
		private System.Windows.Forms.Label lblATNTGender;
		private System.Windows.Forms.Label lblATNTSDEF;
		private System.Windows.Forms.Label lblATNTLDef;
		private System.Windows.Forms.ComboBox cmbATNTLang;
		private System.Windows.Forms.ComboBox cmbATNTPOS;
		private System.Windows.Forms.TextBox txtATNTBF;
		private System.Windows.Forms.ComboBox cmbATNTGender;
		private System.Windows.Forms.TextBox txtATNTSDef;
		private System.Windows.Forms.TextBox txtATNTLDef;
		private System.Windows.Forms.Button btnATNTCreate;
		private System.Windows.Forms.Button btnATNTCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set true only after CreateTranslationTerm reports success; the caller reads it through
		/// TranslationsAdded after the dialog closes.
		/// </summary>
		private bool m_blnAddedTranslations;
		/// <summary>
		/// Guards the language combo's SelectedIndexChanged, which fires while LoadLanguages binds
		/// its data source during Load, before the POS combo has been filled.
		/// </summary>
		private bool m_blnFormLoaded = false;
		/// <summary>
		/// Searched as one string by LoadLanguages, so any target code found anywhere inside it is
		/// left out of the list; it must be set before Load, since IndexOf is called on it.
		/// </summary>
		private string m_PresentTranslationLanguages;
		private ctlTransLangBar ctlSTATTransLangBar;
		private Label lblSTATLBCaption;
		private Button btnSTATLBHelp;
		private Panel pnlSTATLB;
		private string m_strSourceTermID;
		private string m_strSourceTermLanguage = "";
		private string m_strSourceTermPOS = "";
		private Talnolia.TransClient.Common.CTransClientUser objTransUser = new CTransClientUser();

		public frmAddTranslation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The localization language is set first so that LoadResourceStrings loads strings for
			// that language.
			_TransLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
			_TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");
			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
		}
		/// <summary>
		/// Source term language
		/// </summary>
		public string SourceTermLanguage
		{
			get{return m_strSourceTermLanguage;}
			set{m_strSourceTermLanguage = value;}
		}
		/// <summary>
		/// Source term ID
		/// </summary>
		public string SourceTermID
		{
			get{return m_strSourceTermID;}
			set{m_strSourceTermID = value;}
		}
		public bool TranslationsAdded
		{
			get{return m_blnAddedTranslations;}
			set{m_blnAddedTranslations = value;}
		}
		public string SourceTermPOS
		{
			get{return m_strSourceTermPOS;}
			set{m_strSourceTermPOS = value;}
		}
		public string PresentTranslationLanguages
		{
			set{m_PresentTranslationLanguages = value;}
			get{return m_PresentTranslationLanguages;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddTranslation));
			this.pnlATBottom = new System.Windows.Forms.Panel();
			this.pnlATBottomNewTerm = new System.Windows.Forms.Panel();
			this.btnSTATLBHelp = new System.Windows.Forms.Button();
			this.lblSTATLBCaption = new System.Windows.Forms.Label();
			this.pnlSTATLB = new System.Windows.Forms.Panel();
			this.ctlSTATTransLangBar = new DictionaryManager.ctlTransLangBar();
			this.btnATNTCancel = new System.Windows.Forms.Button();
			this.btnATNTCreate = new System.Windows.Forms.Button();
			this.txtATNTLDef = new System.Windows.Forms.TextBox();
			this.txtATNTSDef = new System.Windows.Forms.TextBox();
			this.cmbATNTGender = new System.Windows.Forms.ComboBox();
			this.txtATNTBF = new System.Windows.Forms.TextBox();
			this.cmbATNTPOS = new System.Windows.Forms.ComboBox();
			this.cmbATNTLang = new System.Windows.Forms.ComboBox();
			this.lblATNTLDef = new System.Windows.Forms.Label();
			this.lblATNTSDEF = new System.Windows.Forms.Label();
			this.lblATNTGender = new System.Windows.Forms.Label();
			this.lblATNTBF = new System.Windows.Forms.Label();
			this.lblATNTPOS = new System.Windows.Forms.Label();
			this.lblATNTLanguage = new System.Windows.Forms.Label();
			this.lblATNewTermHeader = new System.Windows.Forms.Label();
			this.pnlATBottom.SuspendLayout();
			this.pnlATBottomNewTerm.SuspendLayout();
			this.pnlSTATLB.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlATBottom
			// 
			this.pnlATBottom.AccessibleDescription = null;
			this.pnlATBottom.AccessibleName = null;
			resources.ApplyResources(this.pnlATBottom, "pnlATBottom");
			this.pnlATBottom.BackColor = System.Drawing.Color.White;
			this.pnlATBottom.BackgroundImage = null;
			this.pnlATBottom.Controls.Add(this.pnlATBottomNewTerm);
			this.pnlATBottom.Font = null;
			this.pnlATBottom.Name = "pnlATBottom";
			// 
			// pnlATBottomNewTerm
			// 
			this.pnlATBottomNewTerm.AccessibleDescription = null;
			this.pnlATBottomNewTerm.AccessibleName = null;
			resources.ApplyResources(this.pnlATBottomNewTerm, "pnlATBottomNewTerm");
			this.pnlATBottomNewTerm.BackgroundImage = null;
			this.pnlATBottomNewTerm.Controls.Add(this.btnSTATLBHelp);
			this.pnlATBottomNewTerm.Controls.Add(this.lblSTATLBCaption);
			this.pnlATBottomNewTerm.Controls.Add(this.pnlSTATLB);
			this.pnlATBottomNewTerm.Controls.Add(this.btnATNTCancel);
			this.pnlATBottomNewTerm.Controls.Add(this.btnATNTCreate);
			this.pnlATBottomNewTerm.Controls.Add(this.txtATNTLDef);
			this.pnlATBottomNewTerm.Controls.Add(this.txtATNTSDef);
			this.pnlATBottomNewTerm.Controls.Add(this.cmbATNTGender);
			this.pnlATBottomNewTerm.Controls.Add(this.txtATNTBF);
			this.pnlATBottomNewTerm.Controls.Add(this.cmbATNTPOS);
			this.pnlATBottomNewTerm.Controls.Add(this.cmbATNTLang);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTLDef);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTSDEF);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTGender);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTBF);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTPOS);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNTLanguage);
			this.pnlATBottomNewTerm.Controls.Add(this.lblATNewTermHeader);
			this.pnlATBottomNewTerm.Font = null;
			this.pnlATBottomNewTerm.Name = "pnlATBottomNewTerm";
			this.pnlATBottomNewTerm.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlATBottomNewTerm_Paint);
			// 
			// btnSTATLBHelp
			// 
			this.btnSTATLBHelp.AccessibleDescription = null;
			this.btnSTATLBHelp.AccessibleName = null;
			resources.ApplyResources(this.btnSTATLBHelp, "btnSTATLBHelp");
			this.btnSTATLBHelp.BackColor = System.Drawing.Color.PeachPuff;
			this.btnSTATLBHelp.BackgroundImage = null;
			this.btnSTATLBHelp.Font = null;
			this.btnSTATLBHelp.Name = "btnSTATLBHelp";
			this.btnSTATLBHelp.UseVisualStyleBackColor = false;
			this.btnSTATLBHelp.Click += new System.EventHandler(this.btnSTATLBHelp_Click);
			// 
			// lblSTATLBCaption
			// 
			this.lblSTATLBCaption.AccessibleDescription = null;
			this.lblSTATLBCaption.AccessibleName = null;
			resources.ApplyResources(this.lblSTATLBCaption, "lblSTATLBCaption");
			this.lblSTATLBCaption.Font = null;
			this.lblSTATLBCaption.Name = "lblSTATLBCaption";
			// 
			// pnlSTATLB
			// 
			this.pnlSTATLB.AccessibleDescription = null;
			this.pnlSTATLB.AccessibleName = null;
			resources.ApplyResources(this.pnlSTATLB, "pnlSTATLB");
			this.pnlSTATLB.BackgroundImage = null;
			this.pnlSTATLB.Controls.Add(this.ctlSTATTransLangBar);
			this.pnlSTATLB.Font = null;
			this.pnlSTATLB.Name = "pnlSTATLB";
			// 
			// ctlSTATTransLangBar
			// 
			this.ctlSTATTransLangBar.AccessibleDescription = null;
			this.ctlSTATTransLangBar.AccessibleName = null;
			resources.ApplyResources(this.ctlSTATTransLangBar, "ctlSTATTransLangBar");
			this.ctlSTATTransLangBar.BackColor = System.Drawing.Color.White;
			this.ctlSTATTransLangBar.BackgroundImage = null;
			this.ctlSTATTransLangBar.Font = null;
			this.ctlSTATTransLangBar.Name = "ctlSTATTransLangBar";
			this.ctlSTATTransLangBar.SourceLanguage = null;
			// 
			// btnATNTCancel
			// 
			this.btnATNTCancel.AccessibleDescription = null;
			this.btnATNTCancel.AccessibleName = null;
			resources.ApplyResources(this.btnATNTCancel, "btnATNTCancel");
			this.btnATNTCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnATNTCancel.BackgroundImage = null;
			this.btnATNTCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnATNTCancel.Font = null;
			this.btnATNTCancel.Name = "btnATNTCancel";
			this.btnATNTCancel.UseVisualStyleBackColor = false;
			this.btnATNTCancel.Click += new System.EventHandler(this.btnATNTCancel_Click);
			// 
			// btnATNTCreate
			// 
			this.btnATNTCreate.AccessibleDescription = null;
			this.btnATNTCreate.AccessibleName = null;
			resources.ApplyResources(this.btnATNTCreate, "btnATNTCreate");
			this.btnATNTCreate.BackColor = System.Drawing.Color.PeachPuff;
			this.btnATNTCreate.BackgroundImage = null;
			this.btnATNTCreate.Font = null;
			this.btnATNTCreate.Name = "btnATNTCreate";
			this.btnATNTCreate.UseVisualStyleBackColor = false;
			this.btnATNTCreate.Click += new System.EventHandler(this.btnATNTCreate_Click);
			// 
			// txtATNTLDef
			// 
			this.txtATNTLDef.AccessibleDescription = null;
			this.txtATNTLDef.AccessibleName = null;
			this.txtATNTLDef.AllowDrop = true;
			resources.ApplyResources(this.txtATNTLDef, "txtATNTLDef");
			this.txtATNTLDef.BackgroundImage = null;
			this.txtATNTLDef.Font = null;
			this.txtATNTLDef.Name = "txtATNTLDef";
			this.txtATNTLDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtATNTLDef_DragDrop);
			this.txtATNTLDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtATNTLDef_DragEnter);
			// 
			// txtATNTSDef
			// 
			this.txtATNTSDef.AccessibleDescription = null;
			this.txtATNTSDef.AccessibleName = null;
			this.txtATNTSDef.AllowDrop = true;
			resources.ApplyResources(this.txtATNTSDef, "txtATNTSDef");
			this.txtATNTSDef.BackgroundImage = null;
			this.txtATNTSDef.Font = null;
			this.txtATNTSDef.Name = "txtATNTSDef";
			this.txtATNTSDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtATNTSDef_DragDrop);
			this.txtATNTSDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtATNTSDef_DragEnter);
			// 
			// cmbATNTGender
			// 
			this.cmbATNTGender.AccessibleDescription = null;
			this.cmbATNTGender.AccessibleName = null;
			resources.ApplyResources(this.cmbATNTGender, "cmbATNTGender");
			this.cmbATNTGender.BackgroundImage = null;
			this.cmbATNTGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbATNTGender.Font = null;
			this.cmbATNTGender.Name = "cmbATNTGender";
			// 
			// txtATNTBF
			// 
			this.txtATNTBF.AccessibleDescription = null;
			this.txtATNTBF.AccessibleName = null;
			this.txtATNTBF.AllowDrop = true;
			resources.ApplyResources(this.txtATNTBF, "txtATNTBF");
			this.txtATNTBF.BackgroundImage = null;
			this.txtATNTBF.Font = null;
			this.txtATNTBF.Name = "txtATNTBF";
			this.txtATNTBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtATNTBF_DragDrop);
			this.txtATNTBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtATNTBF_DragEnter);
			// 
			// cmbATNTPOS
			// 
			this.cmbATNTPOS.AccessibleDescription = null;
			this.cmbATNTPOS.AccessibleName = null;
			resources.ApplyResources(this.cmbATNTPOS, "cmbATNTPOS");
			this.cmbATNTPOS.BackgroundImage = null;
			this.cmbATNTPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbATNTPOS.Font = null;
			this.cmbATNTPOS.Name = "cmbATNTPOS";
			// 
			// cmbATNTLang
			// 
			this.cmbATNTLang.AccessibleDescription = null;
			this.cmbATNTLang.AccessibleName = null;
			resources.ApplyResources(this.cmbATNTLang, "cmbATNTLang");
			this.cmbATNTLang.BackgroundImage = null;
			this.cmbATNTLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbATNTLang.Font = null;
			this.cmbATNTLang.Name = "cmbATNTLang";
			this.cmbATNTLang.SelectedIndexChanged += new System.EventHandler(this.cmbATNTLang_SelectedIndexChanged);
			// 
			// lblATNTLDef
			// 
			this.lblATNTLDef.AccessibleDescription = null;
			this.lblATNTLDef.AccessibleName = null;
			resources.ApplyResources(this.lblATNTLDef, "lblATNTLDef");
			this.lblATNTLDef.Font = null;
			this.lblATNTLDef.Name = "lblATNTLDef";
			// 
			// lblATNTSDEF
			// 
			this.lblATNTSDEF.AccessibleDescription = null;
			this.lblATNTSDEF.AccessibleName = null;
			resources.ApplyResources(this.lblATNTSDEF, "lblATNTSDEF");
			this.lblATNTSDEF.Font = null;
			this.lblATNTSDEF.Name = "lblATNTSDEF";
			// 
			// lblATNTGender
			// 
			this.lblATNTGender.AccessibleDescription = null;
			this.lblATNTGender.AccessibleName = null;
			resources.ApplyResources(this.lblATNTGender, "lblATNTGender");
			this.lblATNTGender.Font = null;
			this.lblATNTGender.Name = "lblATNTGender";
			// 
			// lblATNTBF
			// 
			this.lblATNTBF.AccessibleDescription = null;
			this.lblATNTBF.AccessibleName = null;
			resources.ApplyResources(this.lblATNTBF, "lblATNTBF");
			this.lblATNTBF.Font = null;
			this.lblATNTBF.Name = "lblATNTBF";
			// 
			// lblATNTPOS
			// 
			this.lblATNTPOS.AccessibleDescription = null;
			this.lblATNTPOS.AccessibleName = null;
			resources.ApplyResources(this.lblATNTPOS, "lblATNTPOS");
			this.lblATNTPOS.Font = null;
			this.lblATNTPOS.Name = "lblATNTPOS";
			// 
			// lblATNTLanguage
			// 
			this.lblATNTLanguage.AccessibleDescription = null;
			this.lblATNTLanguage.AccessibleName = null;
			resources.ApplyResources(this.lblATNTLanguage, "lblATNTLanguage");
			this.lblATNTLanguage.Font = null;
			this.lblATNTLanguage.Name = "lblATNTLanguage";
			// 
			// lblATNewTermHeader
			// 
			this.lblATNewTermHeader.AccessibleDescription = null;
			this.lblATNewTermHeader.AccessibleName = null;
			resources.ApplyResources(this.lblATNewTermHeader, "lblATNewTermHeader");
			this.lblATNewTermHeader.Name = "lblATNewTermHeader";
			// 
			// frmAddTranslation
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.btnATNTCancel;
			this.Controls.Add(this.pnlATBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddTranslation";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAddTranslation_Load);
			this.pnlATBottom.ResumeLayout(false);
			this.pnlATBottomNewTerm.ResumeLayout(false);
			this.pnlATBottomNewTerm.PerformLayout();
			this.pnlSTATLB.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void ConfigureLayout()
		{
			ConfigureNewTermControls();
		}
		private void ConfigureNewTermControls()
		{
			// Languages and POS are loaded first because LoadGender needs the selected value of
			// both combos.
			LoadLanguages(ref cmbATNTLang);
			LoadPOS(ref cmbATNTPOS);
			// With no target languages left, gender and language bar stay unloaded.
			if(cmbATNTLang.SelectedValue == null)
				return;
			LoadGender(ref cmbATNTGender,cmbATNTLang.SelectedValue.ToString(),cmbATNTPOS.SelectedValue.ToString());
			LoadLanguageBar(cmbATNTLang.SelectedValue.ToString(),ref pnlSTATLB,ref ctlSTATTransLangBar,ref lblSTATLBCaption,ref btnSTATLBHelp);
		}

		private void ShowLangBarHelp()
		{
			frmLangBarHelp objLBHelp = new frmLangBarHelp();
			objLBHelp.ShowDialog();
		}
		/// <summary>
		/// Handle drag/drop
		/// </summary>
		/// <param name="e"></param>
		/// <param name="objTarget"></param>
		private void HandleDrop(DragEventArgs e,ref TextBox objTarget)
		{
			// Only string payloads are used; drops in any other format are ignored.
			if(e.Data.GetDataPresent(typeof(string)))
			{
				object objSource = e.Data.GetData(typeof(string));
				if(e.Effect == DragDropEffects.Copy)
				{
					// Appends rather than replaces, then puts the caret at the end: text "ab" plus
					// a dropped "cd" gives "abcd" with SelectionStart 4.
					objTarget.Text = objTarget.Text + objSource.ToString();
					objTarget.Focus();
					objTarget.SelectionStart = objTarget.Text.Length;
				}
			}
		}
		/// <summary>
		/// Load language bar
		/// </summary>
		/// <param name="strLang"></param>
		/// <param name="objPanel"></param>
		/// <param name="objBar"></param>
		/// <param name="objCaption"></param>
		/// <param name="objBtnHelp"></param>
		private void LoadLanguageBar(string strLang
			,ref Panel objPanel,ref ctlTransLangBar objBar
			,ref Label objCaption,ref Button objBtnHelp)
		{
			// For these two codes the caption, help button and panel are hidden and the panel
			// width collapses to 0; any other code shows them at width 50 and loads the bar.
			if (strLang == "0x0809" || strLang == "0x0004")
			{
				objCaption.Visible = false;
				objPanel.Width = 0;
				objPanel.Visible = false;
				objBtnHelp.Visible = false;
				return;
			}
			objPanel.Width = 50;
			objPanel.Visible = true;
			objCaption.Visible = true;
			objBtnHelp.Visible = true;
			// SourceLanguage is set before LoadData so the bar loads data for the new target
			// language.
			objBar.SourceLanguage = strLang;
			objBar.LoadData();
		}
		/// <summary>
		/// Load the available genders
		/// </summary>
		/// <param name="objCombo"></param>
		private void LoadGender(ref ComboBox objCombo,string strSL,string strPOS)
		{
			// Builds the combo items from a '|'-separated config value for the language and POS:
			// "M|F" gives two items, masculine then feminine, with values "M" and "F"; tokens
			// other than U, M, F and N are dropped. An empty config value clears and disables the
			// combo.
			int intCounter = 0;
			string strConfigValues = null;
			ArrayList arlGender = null;
			//Get configuration key value using language and POS
			strConfigValues = CTDMClientCommon.GetGenderConfigValue(strSL,strPOS);
			//If no config value returned, exit
			if(strConfigValues.Length == 0)
			{
				objCombo.DataSource = null;
				objCombo.Items.Clear();
				objCombo.Enabled = false;
				return;
			}
			//Split the gender values into array using '|' as delimiter
			string[] arrGender = strConfigValues.Split('|');
			//If no items, exit
			if(arrGender.Length == 0)
			{
				objCombo.DataSource = null;
				objCombo.Items.Clear();
				objCombo.Enabled = false;
				return;
			}
				//Else, process the arrGender and create CTransComboItem items and store it 
				//in an arrayList.Set the datasource to the resultant arrayList
			else
			{
				arlGender = new ArrayList();
				for(intCounter=0;intCounter<arrGender.Length;intCounter++)
				{
					switch(arrGender[intCounter].ToString())
					{
						case "U":
							//displaytext is unspecified
							arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"),"U"));
							break;
						case "M":
							//displaytext is masculine
							arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"),"M"));
							break;
						case "F":
							//displaytext is feminine
							arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"),"F"));
							break;
						case "N":
							//displaytext is neutral
							arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"),"N"));
							break;
					}
				}
				//Set DataSource for the passed combobox
				objCombo.DataSource = null;
				objCombo.Items.Clear();
				objCombo.DataSource = arlGender;
				objCombo.Enabled = true;
				objCombo.DisplayMember = "DisplayData";
				objCombo.ValueMember = "ValueData";
				//Set default selected item
				objCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Load the 'To' languages
		/// </summary>
		/// <param name="objCombo"></param>
		private void LoadLanguages(ref ComboBox objCombo)
		{
			// Reads the "Targets" key for the source term's language; its '|'-separated codes are
			// the candidate target languages.
			string strConfigValues = CTDMClientCommon.GetConfigKeyValue(this.m_strSourceTermLanguage
				,"Targets");
			// Starts empty so that an empty config value yields an empty list instead of one blank
			// entry.
			string[] arrLang = new string[0];
			int intCounter = 0;
			CTransLanguagePair objLanguage = null;
			ArrayList arlLanguage = null;
			//Split config value into array
			if (strConfigValues.Length > 0) 
			{
				arrLang = strConfigValues.Split('|');
			}

			//Create objLanguage using the current display language id
			objLanguage = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
            arlLanguage = new ArrayList();
            //Create objLanguage items from tokens in the arrray and add to arrayList
            for (intCounter = 0; intCounter < arrLang.Length; intCounter++)
            {
                if (m_PresentTranslationLanguages.IndexOf(arrLang[intCounter]) < 0)
                {
                    // This code takes its display text from a resource string instead of a
                    // localized language name.
                    if (arrLang[intCounter] == "0x0004")
                    {
                        arlLanguage.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198")
                        , arrLang[intCounter]));
                    }
                    else
                    {
                        arlLanguage.Add(new CTransComboItem(objLanguage.GetLocalisedLanguage(arrLang[intCounter])
                        , arrLang[intCounter]));
                    }
                }
            }
            //Set DataSource for the passed combobox
            objCombo.DataSource = null;
            objCombo.Items.Clear();
            objCombo.DataSource = arlLanguage;
            objCombo.DisplayMember = "DisplayData";
            objCombo.ValueMember = "ValueData";
            //Set default selected item
            if (arlLanguage.Count > 0)
                objCombo.SelectedIndex = 0;
        }
		/// <summary>
		/// Load the list of POS that are available for the source language
		/// </summary>
		/// <param name="objCombo"></param>
		private void LoadPOS(ref ComboBox objCombo)
		{
			// Offers a single item built from the source term's POS and disables the combo, so the
			// new translation always carries the source term's part of speech.
			ArrayList arlPOS = new ArrayList();
			arlPOS.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey(m_strSourceTermPOS)),CTDMClientCommon.GetPOSConstant(m_strSourceTermPOS)));
			//Set DataSource for the passed combobox
			objCombo.DataSource = null;
			objCombo.Items.Clear();
			objCombo.DataSource = arlPOS;
			objCombo.DisplayMember = "DisplayData";
			objCombo.ValueMember = "ValueData";
			//Set default selected item
			objCombo.SelectedValue = m_strSourceTermPOS;
			objCombo.Enabled = false;
		}

		#region Event handlers
		private void frmAddTranslation_Load(object sender, System.EventArgs e)
		{
			// The language bar's handler is initialized before the layout loads data into it; the
			// loaded flag is set only after the whole layout is in place.
			ctlSTATTransLangBar.InitHandler();
			ConfigureLayout();
			m_blnFormLoaded = true;
		}

		private void btnATBottomETCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnATNTCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cmbATNTLang_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skips the updates fired while Load is binding the combos; after Load, both a
			// language and a POS value are required.
			if(m_blnFormLoaded == false)
				return;
			if(cmbATNTLang.SelectedValue == null || cmbATNTPOS.SelectedValue == null )
				return;
			LoadGender(ref cmbATNTGender,cmbATNTLang.SelectedValue.ToString(),cmbATNTPOS.SelectedValue.ToString());
			LoadLanguageBar(cmbATNTLang.SelectedValue.ToString(),ref pnlSTATLB,ref ctlSTATTransLangBar,ref lblSTATLBCaption,ref btnSTATLBHelp);
		}
		/// <summary>
		/// Create Entry XML node
		/// </summary>
		/// <param name="strLCID"></param>
		/// <param name="strPOS"></param>
		/// <param name="strGender"></param>
		/// <param name="strBF"></param>
		/// <param name="strSDef"></param>
		/// <param name="strLDef"></param>
		/// <returns></returns>
		private XmlNode CreateEntryXMLNode(string strLCID
			,string strPOS
			,string strGender
			,string strBF
			,string strSDef
			,string strLDef)
		{
			// Builds the entry as text: base form and definitions are escaped with
			// SecurityElement.Escape, while POS, LCID and gender go into attributes as given. ID
			// attributes are left empty, with fixed WSDVer 1, Type multi, Level bas and Status 0.
			StringBuilder strEntryXML = new StringBuilder();
			strEntryXML.Append("<Target>");
			strEntryXML.Append("<Entry POS=\"");
			strEntryXML.Append(strPOS + "\"");
			strEntryXML.Append(" LCID=\"" + strLCID + "\"");
			strEntryXML.Append(" ID=\"\"");
			strEntryXML.Append(" WSDVer=\"1\"");
			strEntryXML.Append(" Type=\"multi\"");
			strEntryXML.Append(" Level=\"bas\"");
			strEntryXML.Append(" Status=\"0\" >");
			strEntryXML.Append("<Base Gender=\"" + strGender + "\">");
			strEntryXML.Append(System.Security.SecurityElement.Escape(strBF));
			strEntryXML.Append("</Base>");
			strEntryXML.Append("<Meanings Active=\"\">");
			strEntryXML.Append("<Meaning ID=\"\"");
			strEntryXML.Append(" WSD=\"\">");
			strEntryXML.Append("<Def>" + System.Security.SecurityElement.Escape(strLDef) + "</Def>");
			strEntryXML.Append("<ShortDef>" + System.Security.SecurityElement.Escape(strSDef) + "</ShortDef>");
			strEntryXML.Append("</Meaning></Meanings></Entry></Target>");
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(strEntryXML.ToString());
			// Selects the Entry element under the root Target element of the new document.
			return xmlDoc.SelectSingleNode("Target/Entry");
		}

		private void btnATNTCreate_Click(object sender, System.EventArgs e)
		{
			//Base form validation
			//No basic form, no entry
			if(txtATNTBF.Text.Trim() == "")
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage42")
					,frmDM.GetResourceString("TDMMessage89")
					,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtATNTBF.Focus();
				return;
			}
			// Trimmed length limits depend on POS: "FE" allows 320 characters, any other POS 80,
			// so a 100-character base form passes only for FE.
			if(cmbATNTPOS.SelectedValue.ToString() == "FE" && txtATNTBF.Text.Trim().Length > 320)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage25")
					,frmDM.GetResourceString("TDMMessage89")
					,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtATNTBF.Focus();
				return;
			}
			if(cmbATNTPOS.SelectedValue.ToString() != "FE" && txtATNTBF.Text.Trim().Length > 80)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage26")
					,frmDM.GetResourceString("TDMMessage89")
					,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtATNTBF.Focus();
				return;
			}
			
			if(cmbATNTGender.SelectedValue != null)
			{
				cmbATNTGender.SelectedValue.ToString();
			}
			// An empty short definition takes the untrimmed base form text, which then meets the
			// 60-character check: a 70-character base form with no short definition fails here
			// with focus on the short-definition box.
			if(txtATNTSDef.Text.Trim() == "")
			{
				txtATNTSDef.Text = this.txtATNTBF.Text;
			}
			//Database limit
			if(txtATNTSDef.Text.Trim().Length > 60)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage27")
					,frmDM.GetResourceString("TDMMessage89")
					,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtATNTSDef.Focus();
				return;
			}
			// The long definition is optional but limited to 2000 trimmed characters.
			if(txtATNTLDef.Text.Trim().Length > 2000)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage28")
					,frmDM.GetResourceString("TDMMessage89")
					,MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtATNTLDef.Focus();
				return;
			}
			try
			{
				CDictionaryEntry objDictEntry = new CDictionaryEntry();
				string strGender = ""; 
				// Gender stays an empty string when the gender combo is disabled or has no value.
				if(cmbATNTGender.SelectedValue != null)
				{
					strGender = cmbATNTGender.SelectedValue.ToString();
				}
				XmlNode objEntryNode = this.CreateEntryXMLNode(cmbATNTLang.SelectedValue.ToString()
					,cmbATNTPOS.SelectedValue.ToString(),strGender,txtATNTBF.Text,txtATNTSDef.Text,txtATNTLDef.Text);
				// When the call returns false, no message is shown and the dialog stays open with
				// its input intact.
				if(objDictEntry.CreateTranslationTerm(CUserClientProperties.strEmailAddress
					,m_strSourceTermID,m_strSourceTermLanguage,cmbATNTLang.SelectedValue.ToString(),objEntryNode) == true)
				{
					MessageBox.Show(frmDM.GetResourceString("TDMMessage172")
						,frmDM.GetResourceString("TDMMessage89")
						,MessageBoxButtons.OK,MessageBoxIcon.Information);
					this.m_blnAddedTranslations = true;
					this.Close();
				}
			}
			catch(Exception ex)
			{
				// Any exception from building the XML or from the create call is shown by its
				// message text, and the dialog stays open.
				MessageBox.Show(ex.Message);
			}
		}

		private void pnlATBottomNewTerm_Paint(object sender, PaintEventArgs e)
		{
		
		}

		private void txtATNTBF_DragEnter(object sender, DragEventArgs e)
		{
			// Each DragEnter on these boxes sets Copy, so the Copy check in HandleDrop passes for
			// every drop on them.
			e.Effect = DragDropEffects.Copy;	
		}

		private void txtATNTBF_DragDrop(object sender, DragEventArgs e)
		{
			this.HandleDrop(e,ref txtATNTBF);
		}

		private void txtATNTSDef_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;		
		}

		private void txtATNTSDef_DragDrop(object sender, DragEventArgs e)
		{
			this.HandleDrop(e,ref txtATNTSDef);	
		}

		private void txtATNTLDef_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;		
		}

		private void txtATNTLDef_DragDrop(object sender, DragEventArgs e)
		{
			this.HandleDrop(e,ref txtATNTLDef);	
		}

		private void btnSTATLBHelp_Click(object sender, EventArgs e)
		{
			ShowLangBarHelp();
		}
		#endregion

		
	}
}
