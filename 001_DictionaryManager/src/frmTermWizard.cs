/*
 * Runs a five-step wizard for adding one dictionary term. The steps are welcome, source term,
 * definitions, one target translation per language tab, and confirmation. intCurrenPanelIndex
 * holds the current step: Next first checks the step being left with ValidationBeforeShowPanels,
 * then increments it and calls ShowPanels(1), while Back decrements it and calls ShowPanels(0)
 * without any check. Values pass between steps through the form's fields and the static
 * CUserClientProperties fields (email, source LCID, short and long definition, expanded base
 * form). Step 5 rebuilds the confirmation text and an XML document in _sb from filled template
 * entries, and Finish submits that XML through the CDictionaryEntry created during step 2
 * validation.
 */
using System;
using System.Drawing;
using System.Web;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using System.Data;
using Talnolia.TransClient.TDM;
using System.Configuration;

namespace DictionaryManager
{
	/// <summary>
	/// Summary description for frmTermWizard.
	/// </summary>
	public class frmTermWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its EmailAddress is copied from CUserClientProperties, and its LocalisationLanguageId
		/// builds the CTransLanguagePair that gives localised language names for combos and tab
		/// captions.
		/// </summary>
		CTransClientUser objTransUser = new CTransClientUser();
		public frmTermWizard()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			//Set Localization Language ID
			_TransLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
			// Loads the strings into the static _TransLocalization; LoadPOS reads part-of-speech
			// names from it, so this must run before the source step is shown.
			_TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");
          objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
          // Replaces the fixed column names set in InitializeComponent with localised text.
          Default.ColumnName = frmDM.GetResourceString("TDMMessage149");
          ShortDefinition.ColumnName = frmDM.GetResourceString("TDMMessage102");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Confirmation text built when step 5 is shown and displayed in richTextBox2; it is
		/// emptied and rebuilt on each visit.
		/// </summary>
		private string _lCongirmationString = "";
		/// <summary>
		/// Set to true only after Finish has submitted the entries without an exception, so a
		/// caller can read it once the dialog closes.
		/// </summary>
		public bool TermAdded
		{
			get
			{
				return m_TermAdded;
			}
			set
			{
				m_TermAdded = value;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTermWizard));
          this.pnlTW = new System.Windows.Forms.Panel();
          this.pnlTWData = new System.Windows.Forms.Panel();
          this.pnlTWWelcome = new System.Windows.Forms.Panel();
          this.label3 = new System.Windows.Forms.Label();
          this.richTextBox1 = new System.Windows.Forms.RichTextBox();
          this.label4 = new System.Windows.Forms.Label();
          this.label2 = new System.Windows.Forms.Label();
          this.pictureBox3 = new System.Windows.Forms.PictureBox();
          this.pnlTWDefs = new System.Windows.Forms.Panel();
          this.txtTWDefBF = new System.Windows.Forms.TextBox();
          this.txtTWDefLDef = new System.Windows.Forms.TextBox();
          this.txtTWDefSDef = new System.Windows.Forms.TextBox();
          this.lblTWDefLDef = new System.Windows.Forms.Label();
          this.lblTWDefSDef = new System.Windows.Forms.Label();
          this.lblGender3 = new System.Windows.Forms.Label();
          this.label13 = new System.Windows.Forms.Label();
          this.lblPartOfSpeech3 = new System.Windows.Forms.Label();
          this.label11 = new System.Windows.Forms.Label();
          this.lblLanguage3 = new System.Windows.Forms.Label();
          this.label9 = new System.Windows.Forms.Label();
          this.label6 = new System.Windows.Forms.Label();
          this.lbl6MultiMeaning = new System.Windows.Forms.Label();
          this.pnlTWSourceTerm = new System.Windows.Forms.Panel();
          this.cmbTWSTPOS = new System.Windows.Forms.ComboBox();
          this.cmbTWSTGender = new System.Windows.Forms.ComboBox();
          this.txtTWSTBF = new System.Windows.Forms.TextBox();
          this.cmbTWSTSL = new System.Windows.Forms.ComboBox();
          this.lblTWSTGender = new System.Windows.Forms.Label();
          this.lblTWSTBF = new System.Windows.Forms.Label();
          this.lblTWSTPOS = new System.Windows.Forms.Label();
          this.lblTWSTSL = new System.Windows.Forms.Label();
          this.lblTWSTHeader = new System.Windows.Forms.Label();
          this.pnlTWTargets = new System.Windows.Forms.Panel();
          this.lblTWTTHeader = new System.Windows.Forms.Label();
          this.tbcTargets = new System.Windows.Forms.TabControl();
          this.pnlTWConfirm = new System.Windows.Forms.Panel();
          this.richTextBox2 = new System.Windows.Forms.RichTextBox();
          this.label5 = new System.Windows.Forms.Label();
          this.pnlTWLangBar = new System.Windows.Forms.Panel();
          this.ctlTransLangBarTWST = new ctlTransLangBar();
          this.pnlTWFooter = new System.Windows.Forms.Panel();
          this.btnCancel = new System.Windows.Forms.Button();
          this.btnFinish = new System.Windows.Forms.Button();
          this.btnNext = new System.Windows.Forms.Button();
          this.btnBack = new System.Windows.Forms.Button();
          this.pnlTWHeader = new System.Windows.Forms.Panel();
          this.lblHeaderCaption = new System.Windows.Forms.Label();
          this.tblDef = new System.Data.DataTable();
          this.Default = new System.Data.DataColumn();
          this.ShortDefinition = new System.Data.DataColumn();
          this.dataSet1 = new System.Data.DataSet();
          this.pnlTW.SuspendLayout();
          this.pnlTWData.SuspendLayout();
          this.pnlTWWelcome.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
          this.pnlTWDefs.SuspendLayout();
          this.pnlTWSourceTerm.SuspendLayout();
          this.pnlTWTargets.SuspendLayout();
          this.pnlTWConfirm.SuspendLayout();
          this.pnlTWLangBar.SuspendLayout();
          this.pnlTWFooter.SuspendLayout();
          this.pnlTWHeader.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.tblDef)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
          this.SuspendLayout();
          // 
          // pnlTW
          // 
          this.pnlTW.BackColor = System.Drawing.Color.White;
          this.pnlTW.Controls.Add(this.pnlTWData);
          this.pnlTW.Controls.Add(this.pnlTWLangBar);
          this.pnlTW.Controls.Add(this.pnlTWFooter);
          this.pnlTW.Controls.Add(this.pnlTWHeader);
          resources.ApplyResources(this.pnlTW, "pnlTW");
          this.pnlTW.Name = "pnlTW";
          // 
          // pnlTWData
          // 
          this.pnlTWData.Controls.Add(this.pnlTWConfirm);
          this.pnlTWData.Controls.Add(this.pnlTWWelcome);
          this.pnlTWData.Controls.Add(this.pnlTWDefs);
          this.pnlTWData.Controls.Add(this.pnlTWSourceTerm);
          this.pnlTWData.Controls.Add(this.pnlTWTargets);
          resources.ApplyResources(this.pnlTWData, "pnlTWData");
          this.pnlTWData.Name = "pnlTWData";
          // 
          // pnlTWWelcome
          // 
          this.pnlTWWelcome.Controls.Add(this.label3);
          this.pnlTWWelcome.Controls.Add(this.richTextBox1);
          this.pnlTWWelcome.Controls.Add(this.label4);
          this.pnlTWWelcome.Controls.Add(this.label2);
          this.pnlTWWelcome.Controls.Add(this.pictureBox3);
          resources.ApplyResources(this.pnlTWWelcome, "pnlTWWelcome");
          this.pnlTWWelcome.Name = "pnlTWWelcome";
          // 
          // label3
          // 
          resources.ApplyResources(this.label3, "label3");
          this.label3.Name = "label3";
          // 
          // richTextBox1
          // 
          this.richTextBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
          resources.ApplyResources(this.richTextBox1, "richTextBox1");
          this.richTextBox1.ForeColor = System.Drawing.SystemColors.Highlight;
          this.richTextBox1.Name = "richTextBox1";
          // 
          // label4
          // 
          resources.ApplyResources(this.label4, "label4");
          this.label4.Name = "label4";
          // 
          // label2
          // 
          resources.ApplyResources(this.label2, "label2");
          this.label2.Name = "label2";
          // 
          // pictureBox3
          // 
          this.pictureBox3.BackColor = System.Drawing.SystemColors.ControlLightLight;
          resources.ApplyResources(this.pictureBox3, "pictureBox3");
          this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.pictureBox3.Name = "pictureBox3";
          this.pictureBox3.TabStop = false;
          // 
          // pnlTWDefs
          // 
          this.pnlTWDefs.Controls.Add(this.txtTWDefBF);
          this.pnlTWDefs.Controls.Add(this.txtTWDefLDef);
          this.pnlTWDefs.Controls.Add(this.txtTWDefSDef);
          this.pnlTWDefs.Controls.Add(this.lblTWDefLDef);
          this.pnlTWDefs.Controls.Add(this.lblTWDefSDef);
          this.pnlTWDefs.Controls.Add(this.lblGender3);
          this.pnlTWDefs.Controls.Add(this.label13);
          this.pnlTWDefs.Controls.Add(this.lblPartOfSpeech3);
          this.pnlTWDefs.Controls.Add(this.label11);
          this.pnlTWDefs.Controls.Add(this.lblLanguage3);
          this.pnlTWDefs.Controls.Add(this.label9);
          this.pnlTWDefs.Controls.Add(this.label6);
          this.pnlTWDefs.Controls.Add(this.lbl6MultiMeaning);
          resources.ApplyResources(this.pnlTWDefs, "pnlTWDefs");
          this.pnlTWDefs.Name = "pnlTWDefs";
          // 
          // txtTWDefBF
          // 
          resources.ApplyResources(this.txtTWDefBF, "txtTWDefBF");
          this.txtTWDefBF.Name = "txtTWDefBF";
          // 
          // txtTWDefLDef
          // 
          this.txtTWDefLDef.AllowDrop = true;
          resources.ApplyResources(this.txtTWDefLDef, "txtTWDefLDef");
          this.txtTWDefLDef.Name = "txtTWDefLDef";
          this.txtTWDefLDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTWDefLDef_DragDrop);
          this.txtTWDefLDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTWDefLDef_DragEnter);
          // 
          // txtTWDefSDef
          // 
          this.txtTWDefSDef.AllowDrop = true;
          resources.ApplyResources(this.txtTWDefSDef, "txtTWDefSDef");
          this.txtTWDefSDef.Name = "txtTWDefSDef";
          this.txtTWDefSDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTWDefSDef_DragDrop);
          this.txtTWDefSDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTWDefSDef_DragEnter);
          // 
          // lblTWDefLDef
          // 
          resources.ApplyResources(this.lblTWDefLDef, "lblTWDefLDef");
          this.lblTWDefLDef.Name = "lblTWDefLDef";
          // 
          // lblTWDefSDef
          // 
          resources.ApplyResources(this.lblTWDefSDef, "lblTWDefSDef");
          this.lblTWDefSDef.Name = "lblTWDefSDef";
          // 
          // lblGender3
          // 
          resources.ApplyResources(this.lblGender3, "lblGender3");
          this.lblGender3.Name = "lblGender3";
          // 
          // label13
          // 
          resources.ApplyResources(this.label13, "label13");
          this.label13.Name = "label13";
          // 
          // lblPartOfSpeech3
          // 
          resources.ApplyResources(this.lblPartOfSpeech3, "lblPartOfSpeech3");
          this.lblPartOfSpeech3.Name = "lblPartOfSpeech3";
          // 
          // label11
          // 
          resources.ApplyResources(this.label11, "label11");
          this.label11.Name = "label11";
          // 
          // lblLanguage3
          // 
          resources.ApplyResources(this.lblLanguage3, "lblLanguage3");
          this.lblLanguage3.Name = "lblLanguage3";
          // 
          // label9
          // 
          resources.ApplyResources(this.label9, "label9");
          this.label9.Name = "label9";
          // 
          // label6
          // 
          resources.ApplyResources(this.label6, "label6");
          this.label6.Name = "label6";
          // 
          // lbl6MultiMeaning
          // 
          resources.ApplyResources(this.lbl6MultiMeaning, "lbl6MultiMeaning");
          this.lbl6MultiMeaning.Name = "lbl6MultiMeaning";
          // 
          // pnlTWSourceTerm
          // 
          this.pnlTWSourceTerm.Controls.Add(this.cmbTWSTPOS);
          this.pnlTWSourceTerm.Controls.Add(this.cmbTWSTGender);
          this.pnlTWSourceTerm.Controls.Add(this.txtTWSTBF);
          this.pnlTWSourceTerm.Controls.Add(this.cmbTWSTSL);
          this.pnlTWSourceTerm.Controls.Add(this.lblTWSTGender);
          this.pnlTWSourceTerm.Controls.Add(this.lblTWSTBF);
          this.pnlTWSourceTerm.Controls.Add(this.lblTWSTPOS);
          this.pnlTWSourceTerm.Controls.Add(this.lblTWSTSL);
          this.pnlTWSourceTerm.Controls.Add(this.lblTWSTHeader);
          resources.ApplyResources(this.pnlTWSourceTerm, "pnlTWSourceTerm");
          this.pnlTWSourceTerm.Name = "pnlTWSourceTerm";
          // 
          // cmbTWSTPOS
          // 
          this.cmbTWSTPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          resources.ApplyResources(this.cmbTWSTPOS, "cmbTWSTPOS");
          this.cmbTWSTPOS.Name = "cmbTWSTPOS";
          this.cmbTWSTPOS.SelectedIndexChanged += new System.EventHandler(this.cmbTWSTPOS_SelectedIndexChanged);
          // 
          // cmbTWSTGender
          // 
          this.cmbTWSTGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          resources.ApplyResources(this.cmbTWSTGender, "cmbTWSTGender");
          this.cmbTWSTGender.Name = "cmbTWSTGender";
          // 
          // txtTWSTBF
          // 
          this.txtTWSTBF.AllowDrop = true;
          resources.ApplyResources(this.txtTWSTBF, "txtTWSTBF");
          this.txtTWSTBF.Name = "txtTWSTBF";
          this.txtTWSTBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTWSTBF_DragDrop);
          this.txtTWSTBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTWSTBF_DragEnter);
          this.txtTWSTBF.TextChanged += new System.EventHandler(this.txtTWSTBF_TextChanged);
          // 
          // cmbTWSTSL
          // 
          this.cmbTWSTSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          resources.ApplyResources(this.cmbTWSTSL, "cmbTWSTSL");
          this.cmbTWSTSL.Name = "cmbTWSTSL";
          // 
          // lblTWSTGender
          // 
          resources.ApplyResources(this.lblTWSTGender, "lblTWSTGender");
          this.lblTWSTGender.Name = "lblTWSTGender";
          // 
          // lblTWSTBF
          // 
          resources.ApplyResources(this.lblTWSTBF, "lblTWSTBF");
          this.lblTWSTBF.Name = "lblTWSTBF";
          // 
          // lblTWSTPOS
          // 
          resources.ApplyResources(this.lblTWSTPOS, "lblTWSTPOS");
          this.lblTWSTPOS.Name = "lblTWSTPOS";
          // 
          // lblTWSTSL
          // 
          resources.ApplyResources(this.lblTWSTSL, "lblTWSTSL");
          this.lblTWSTSL.Name = "lblTWSTSL";
          // 
          // lblTWSTHeader
          // 
          resources.ApplyResources(this.lblTWSTHeader, "lblTWSTHeader");
          this.lblTWSTHeader.Name = "lblTWSTHeader";
          // 
          // pnlTWTargets
          // 
          this.pnlTWTargets.Controls.Add(this.lblTWTTHeader);
          this.pnlTWTargets.Controls.Add(this.tbcTargets);
          resources.ApplyResources(this.pnlTWTargets, "pnlTWTargets");
          this.pnlTWTargets.Name = "pnlTWTargets";
          // 
          // lblTWTTHeader
          // 
          resources.ApplyResources(this.lblTWTTHeader, "lblTWTTHeader");
          this.lblTWTTHeader.Name = "lblTWTTHeader";
          // 
          // tbcTargets
          // 
          resources.ApplyResources(this.tbcTargets, "tbcTargets");
          this.tbcTargets.Name = "tbcTargets";
          this.tbcTargets.SelectedIndex = 0;
          this.tbcTargets.TabIndexChanged += new System.EventHandler(this.tbcTargets_TabIndexChanged);
          this.tbcTargets.SelectedIndexChanged += new System.EventHandler(this.tbcTargets_SelectedIndexChanged);
          // 
          // pnlTWConfirm
          // 
          this.pnlTWConfirm.Controls.Add(this.richTextBox2);
          this.pnlTWConfirm.Controls.Add(this.label5);
          resources.ApplyResources(this.pnlTWConfirm, "pnlTWConfirm");
          this.pnlTWConfirm.Name = "pnlTWConfirm";
          // 
          // richTextBox2
          // 
          this.richTextBox2.BackColor = System.Drawing.SystemColors.ControlLight;
          resources.ApplyResources(this.richTextBox2, "richTextBox2");
          this.richTextBox2.Name = "richTextBox2";
          // 
          // label5
          // 
          resources.ApplyResources(this.label5, "label5");
          this.label5.Name = "label5";
          // 
          // pnlTWLangBar
          // 
          resources.ApplyResources(this.pnlTWLangBar, "pnlTWLangBar");
          this.pnlTWLangBar.Controls.Add(this.ctlTransLangBarTWST);
          this.pnlTWLangBar.Name = "pnlTWLangBar";
          // 
          // pnlTWFooter
          // 
          this.pnlTWFooter.BackColor = System.Drawing.Color.LightCyan;
          this.pnlTWFooter.Controls.Add(this.btnCancel);
          this.pnlTWFooter.Controls.Add(this.btnFinish);
          this.pnlTWFooter.Controls.Add(this.btnNext);
          this.pnlTWFooter.Controls.Add(this.btnBack);
          resources.ApplyResources(this.pnlTWFooter, "pnlTWFooter");
          this.pnlTWFooter.Name = "pnlTWFooter";
          // 
          // btnCancel
          // 
          this.btnCancel.BackColor = System.Drawing.Color.PeachPuff;
          this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          resources.ApplyResources(this.btnCancel, "btnCancel");
          this.btnCancel.Name = "btnCancel";
          this.btnCancel.UseVisualStyleBackColor = false;
          this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
          // 
          // btnFinish
          // 
          this.btnFinish.BackColor = System.Drawing.Color.PeachPuff;
          resources.ApplyResources(this.btnFinish, "btnFinish");
          this.btnFinish.Name = "btnFinish";
          this.btnFinish.UseVisualStyleBackColor = false;
          this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
          // 
          // btnNext
          // 
          this.btnNext.BackColor = System.Drawing.Color.PeachPuff;
          resources.ApplyResources(this.btnNext, "btnNext");
          this.btnNext.Name = "btnNext";
          this.btnNext.UseVisualStyleBackColor = false;
          this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
          // 
          // btnBack
          // 
          this.btnBack.BackColor = System.Drawing.Color.PeachPuff;
          resources.ApplyResources(this.btnBack, "btnBack");
          this.btnBack.Name = "btnBack";
          this.btnBack.UseVisualStyleBackColor = false;
          this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
          // 
          // pnlTWHeader
          // 
          this.pnlTWHeader.BackColor = System.Drawing.Color.LightCyan;
          this.pnlTWHeader.Controls.Add(this.lblHeaderCaption);
          resources.ApplyResources(this.pnlTWHeader, "pnlTWHeader");
          this.pnlTWHeader.Name = "pnlTWHeader";
          // 
          // lblHeaderCaption
          // 
          resources.ApplyResources(this.lblHeaderCaption, "lblHeaderCaption");
          this.lblHeaderCaption.Name = "lblHeaderCaption";
          // 
          // tblDef
          // 
          this.tblDef.Columns.AddRange(new System.Data.DataColumn[] {
            this.Default,
            this.ShortDefinition});
          this.tblDef.TableName = "tblDef";
          // 
          // Default
          // 
          this.Default.ColumnName = "Default";
          this.Default.DataType = typeof(bool);
          this.Default.DefaultValue = true;
          this.Default.ReadOnly = true;
          // 
          // ShortDefinition
          // 
          this.ShortDefinition.ColumnName = "Short Definition";
          this.ShortDefinition.DefaultValue = "";
          // 
          // dataSet1
          // 
          this.dataSet1.DataSetName = "NewDataSet";
          this.dataSet1.Locale = new System.Globalization.CultureInfo("en-GB");
          this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.tblDef});
          // 
          // ctlTransLangBarTWST
          // 
          resources.ApplyResources(this.ctlTransLangBarTWST, "ctlTransLangBarTWST");
          this.ctlTransLangBarTWST.BackColor = System.Drawing.Color.White;
          this.ctlTransLangBarTWST.Name = "ctlTransLangBarTWST";
          this.ctlTransLangBarTWST.SourceLanguage = null;
          // 
          // frmTermWizard
          // 
          resources.ApplyResources(this, "$this");
          this.CancelButton = this.btnCancel;
          this.Controls.Add(this.pnlTW);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "frmTermWizard";
          this.ShowInTaskbar = false;
          this.Load += new System.EventHandler(this.frmTermWizard_Load);
          this.pnlTW.ResumeLayout(false);
          this.pnlTWData.ResumeLayout(false);
          this.pnlTWWelcome.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
          this.pnlTWDefs.ResumeLayout(false);
          this.pnlTWDefs.PerformLayout();
          this.pnlTWSourceTerm.ResumeLayout(false);
          this.pnlTWSourceTerm.PerformLayout();
          this.pnlTWTargets.ResumeLayout(false);
          this.pnlTWConfirm.ResumeLayout(false);
          this.pnlTWLangBar.ResumeLayout(false);
          this.pnlTWFooter.ResumeLayout(false);
          this.pnlTWHeader.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.tblDef)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
          this.ResumeLayout(false);

		}
		#endregion
		private System.Windows.Forms.Panel pnlTW;
		private System.Windows.Forms.Panel pnlTWHeader;
		private System.Windows.Forms.Panel pnlTWFooter;
		private System.Windows.Forms.Panel pnlTWLangBar;
		private System.Windows.Forms.Panel pnlTWData;
		private System.Windows.Forms.Panel pnlTWSourceTerm;
		private System.Windows.Forms.Label lblTWSTHeader;
		private System.Windows.Forms.Label lblTWSTSL;
		private System.Windows.Forms.Label lblTWSTPOS;
		private System.Windows.Forms.Label lblTWSTBF;
		private System.Windows.Forms.Label lblTWSTGender;
		private System.Windows.Forms.ComboBox cmbTWSTSL;
		private System.Windows.Forms.TextBox txtTWSTBF;
		private System.Windows.Forms.ComboBox cmbTWSTGender;
		private System.Windows.Forms.Label lblHeaderCaption;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlTWWelcome;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// XML of the new entries; step 5 replaces it with a new builder, and
		/// CreateNewDictionaryEntry appends to it, so it must exist before that method runs.
		/// </summary>
		private StringBuilder _sb;
		/// <summary>
		/// Wizard step number from 1 to 5; ShowPanels chooses the panel from this field, not from
		/// its own argument.
		/// </summary>
		private int intCurrenPanelIndex;
		#region Private Properties
		private System.Windows.Forms.Panel pnlTWDefs;
		private System.Windows.Forms.Label lbl6MultiMeaning;
		private System.Data.DataSet dataSet1;
		private System.Data.DataTable tblDef;
		private System.Data.DataColumn Default;
		private System.Data.DataColumn ShortDefinition;
		private System.Windows.Forms.Label lblGender3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label lblPartOfSpeech3;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblLanguage3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// m_POS, m_SL, m_BF and m_Gender are captured from the source panel when step 3 is
		/// entered; CreateTargetTabs passes m_SL and m_POS to each target control.
		/// </summary>
		private string m_POS;
		private string m_SL;
        public string m_Gender ;
		private System.Windows.Forms.ComboBox cmbTWSTPOS;
		private string m_BF;
		#endregion
		/// <summary>
		/// Created during step 2 validation and reused by btnFinish_Click, so Finish relies on step
		/// 2 having been passed.
		/// </summary>
		private CDictionaryEntry _CDictionaryEntry;
		private System.Windows.Forms.Panel pnlTWTargets;
		private System.Windows.Forms.TabControl tbcTargets;
		private System.Windows.Forms.Panel pnlTWConfirm;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RichTextBox richTextBox2;
		private System.Windows.Forms.Label lblTWTTHeader;
		#region Global Properties
		private CTransLanguagePair _objLanguagePair;
		private System.Windows.Forms.Label lblTWDefSDef;
		private System.Windows.Forms.Label lblTWDefLDef;
		private System.Windows.Forms.TextBox txtTWDefSDef;
		private System.Windows.Forms.TextBox txtTWDefLDef;
		private System.Windows.Forms.TextBox txtTWDefBF;
		#endregion
		#region Global Variables
		private bool m_TermAdded;
		private ctlTransLangBar ctlTransLangBarTWST;
		#endregion
		/// <summary>
		/// Static, so every wizard instance shares one localization object; the constructor sets
		/// its language again each time.
		/// </summary>
		private static Talnolia.TransClient.Common.CTransLocalization _TransLocalization = new Talnolia.TransClient.Common.CTransLocalization();
		#region Form Event Handlers
		/// <summary>
		/// Prepares the language bar control and opens the wizard at the welcome step.
		/// </summary>
		private void frmTermWizard_Load(object sender, System.EventArgs e)
		{
			ctlTransLangBarTWST.InitHandler();
			intCurrenPanelIndex = 1;
			ShowPanels(1);
		}

		#region Common Methods
		//Show Current Panel & Hide all other Panels
		private void ShowPanels(int iActionType)
		{
			this.pnlTWWelcome.Visible = false;
			this.pnlTWSourceTerm.Visible = false;
			this.pnlTWDefs.Visible = false;
			this.pnlTWTargets.Visible = false;
			this.pnlTWConfirm.Visible = false;
			this.pnlTWLangBar.Visible = false;
			btnBack.Enabled = false;
			btnNext.Enabled = false;
			switch (intCurrenPanelIndex)
			{
				case 1:
					{
						pnlTWWelcome.Dock = DockStyle.Fill;
						this.pnlTWWelcome.Visible = true;
						// Collapses the language bar; its Visible flag was already cleared above.
						pnlTWLangBar.Width = 0;
						btnNext.Enabled = true;
						this.btnFinish.Enabled=false;
						break;
					}
				case 2:
					{
                        // LCIDs are compared as exact strings, so the stored value must use this
                        // same text form to match.
                        if (CUserClientProperties.strSourceLanguageLCID != "0x0809") 
                        {
							pnlTWLangBar.Width = 50;
							pnlTWLangBar.Visible=true;
							// The source language bar is loaded only when moving forward; going
							// back leaves it as it was.
							if (iActionType == 1)
							{
								ctlTransLangBarTWST.SourceLanguage = CUserClientProperties.strSourceLanguageLCID;                   
								ctlTransLangBarTWST.LoadData();
							}                    
						}
						else
						{
							pnlTWLangBar.Width = 0;
							pnlTWLangBar.Visible=false;
						}
						pnlTWSourceTerm.Dock = DockStyle.Fill;
						this.pnlTWSourceTerm.Visible = true;
						if (iActionType == 1)
						{
							// Fills the source combos; FillSourceTermData keeps an already loaded
							// POS list, so earlier choices survive.
							FillSourceTermData();
						}
						this.btnBack.Enabled = true;
						btnNext.Enabled = true;
						this.btnFinish.Enabled=false;
						lblHeaderCaption.Text = frmDM.GetResourceString("TDMMessage128");
						this.txtTWSTBF.Focus();
						break;
					}
				case 3:
					{
						// Unlike steps 2 and 4, this step also hides the bar for 0x0004.
						if (CUserClientProperties.strSourceLanguageLCID == "0x0809" ||
							CUserClientProperties.strSourceLanguageLCID == "0x0004")
						{
							pnlTWLangBar.Width = 0;
							pnlTWLangBar.Visible=false;
						}
						else
						{
							pnlTWLangBar.Width = 50;
							pnlTWLangBar.Visible=true;
						}
						pnlTWDefs.Dock = DockStyle.Fill;
						pnlTWDefs.Visible = true;
						lblHeaderCaption.Text = frmDM.GetResourceString("TDMMessage129");
						// SelectedValue must not be null here: step 2 validation requires a POS,
						// and LoadSourceLanguages always selects its single item.
						m_POS = cmbTWSTPOS.SelectedValue.ToString();
						m_SL = cmbTWSTSL.SelectedValue.ToString();
						m_BF = this.txtTWSTBF.Text ;
						// The gender combo is empty when the configuration lists no genders for
						// this language and POS; m_Gender is then "" and the label shows a
						// resource text.
						if (cmbTWSTGender.SelectedValue == null)
						{
							m_Gender = "";
						}
						else
						{
							m_Gender = cmbTWSTGender.SelectedValue.ToString() ;
						}
						// Stores the untrimmed base form for the expanded base form dialog, while
						// the definitions panel shows the trimmed text.
						CUserClientProperties.strExpandedBaseFormResponse = this.txtTWSTBF.Text;
						this.txtTWDefBF.Text = txtTWSTBF.Text.Trim();
						this.lblLanguage3.Text = cmbTWSTSL.Text.ToString();
						this.lblPartOfSpeech3.Text = cmbTWSTPOS.Text.ToString();
						if (cmbTWSTGender.SelectedValue != null)
						{
							this.lblGender3.Text = cmbTWSTGender.Text.ToString();
						}
						else
						{
							this.lblGender3.Text = frmDM.GetResourceString("TDMMessage148");
						}

						btnBack.Enabled = true;
						btnNext.Enabled = true;
						this.txtTWDefSDef.Focus();
						break;
					}
				case 4:
					{
						if(CUserClientProperties.strSourceLanguageLCID != "0x0809")
						{
							pnlTWLangBar.Width = 50;
							pnlTWLangBar.Visible=true;
						}
						else
						{
							pnlTWLangBar.Width = 0;
							pnlTWLangBar.Visible=false;
						}
						lblHeaderCaption.Text = frmDM.GetResourceString("TDMMessage130");
						// Tabs are built only on the first visit; later visits only refresh the
						// language bar for the selected tab.
						CreateTargetTabs(CUserClientProperties.strSourceLanguageLCID);
						pnlTWTargets.Dock = DockStyle.Fill;
						this.pnlTWTargets.Visible = true;
						btnBack.Enabled = true;
						btnNext.Enabled = true;
						this.btnFinish.Enabled=false;
						break;
					}
				case 5:
					{
						// Only the width is changed here; the bar stays hidden from the start of
						// the method.
						pnlTWLangBar.Width = 0;
						pnlTWConfirm.Dock = DockStyle.Fill;
						this.pnlTWConfirm.Visible = true;
						lblHeaderCaption.Text = frmDM.GetResourceString("TDMMessage131");
						objTransUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
						_objLanguagePair = new CTransLanguagePair( objTransUser.LocalisationLanguageId);
						
						// A new builder on every visit keeps Back then Next from adding the same
						// entries twice.
						this._sb = new StringBuilder();
						_sb.Append( "<NewEntries>");
						// Resulting shape: <NewEntries><Source LCID='..'
						// MapID=''>Entry</Source><Target LCID='..' Mode='..'
						// MapID='..'>Entry</Target>...</NewEntries>.
						_sb.Append("<Source LCID='" + cmbTWSTSL.SelectedValue.ToString()+ "' MapID=''>");
						this._lCongirmationString="";
						// g is the gender's display text for the confirmation and i its code for
						// the XML; both stay "" when no gender is selected.
						string g = "";
						string i = "";
						if (cmbTWSTGender.SelectedValue != null)
						{
							g = cmbTWSTGender.Text.ToString();
							i = cmbTWSTGender.SelectedValue.ToString();
						}

						// The template's $$...$$ placeholders are replaced with the selected
						// texts; the short definition comes from strSourceShortDef, which step 3
						// validation saved.
						this._lCongirmationString = this.GetSourceConfirmationTemplate(CTransRegistry.GetLocalizationID());
						_lCongirmationString = _lCongirmationString.Replace("$$SL$$",this.cmbTWSTSL.Text.ToString());
						_lCongirmationString=_lCongirmationString.Replace("$$STPOS$$",this.cmbTWSTPOS.Text.ToString());
						_lCongirmationString=_lCongirmationString.Replace("$$STBF$$",this.txtTWSTBF.Text);
						_lCongirmationString=_lCongirmationString.Replace("$$STG$$",g);
						_lCongirmationString=_lCongirmationString.Replace("$$STSDEF$$",CUserClientProperties.strSourceShortDef);

						CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, cmbTWSTSL.SelectedValue.ToString(),
														this.txtTWSTBF.Text,this.cmbTWSTPOS.SelectedValue.ToString(),
														i,CUserClientProperties.strSourceShortDef, CUserClientProperties.strSourceLongDef, "", "Source");
						this._sb.Append("</Source>");

						// The targets section is headed by the same resource text as the step 4
						// caption.
						this._lCongirmationString=this._lCongirmationString+ "\n" + frmDM.GetResourceString("TDMMessage130") + "\n";
						string strTargetTemplate=this.GetTargetConfirmationTemplate(CTransRegistry.GetLocalizationID());
						string strData="";
						// For a TabControl, Controls.Count equals the number of tab pages, and
						// each page's first control is the ctlTBasic added by CreateTargetTabs.
						// Tabs with an empty BaseForm are left out of both the text and the XML.
						for (int iLoop=0;iLoop<tbcTargets.Controls.Count;iLoop++)
						{
							ctlTBasic objCtlTBasic=(ctlTBasic)tbcTargets.TabPages[iLoop].Controls[0];
							if(objCtlTBasic.BaseForm!="")
							{
								strData=strTargetTemplate;
								strData=strData.Replace("$$TL$$",objCtlTBasic.LangDisplay);
								strData=strData.Replace("$$TTPOS$$",objCtlTBasic.POSDisplay);
								strData=strData.Replace("$$TTBF$$",objCtlTBasic.BaseForm);
								strData=strData.Replace("$$TTG$$",objCtlTBasic.GenderDisplay);
								strData=strData.Replace("$$TTSDEF$$",objCtlTBasic.ShortDescription);
								this._lCongirmationString+=strData;
							}
							if(objCtlTBasic.BaseForm!="")
							{
								// Mode and MapId were assigned to the control during step 4
								// validation.
								this._sb.Append("<Target LCID='" + objCtlTBasic.TargetLanguage + "' Mode='" + objCtlTBasic.Mode + "' MapID='" + objCtlTBasic.MapId + "'>");
								CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, objCtlTBasic.TargetLanguage, objCtlTBasic.BaseForm, objCtlTBasic.POS, objCtlTBasic.Gender, objCtlTBasic.ShortDescription, objCtlTBasic.LongDescription, "", "Target");
								this._sb.Append("</Target>");
							}
						}
						this._sb.Append( "</NewEntries>");
						this.richTextBox2.Text = this._lCongirmationString;
						btnBack.Enabled = true;
						btnNext.Enabled = false;
						// Finish is enabled only on this step, after _sb has been built.
						this.btnFinish.Enabled=true;
						break;
					}
			}
		}

		//Create Templates
		private string GetSourceConfirmationTemplate(string strLCID)
		{
			string strConfirmation="";	
			strConfirmation=frmDM.GetResourceString("TDMMessage200");
			strConfirmation = System.Text.RegularExpressions.Regex.Unescape(strConfirmation);
			return strConfirmation;
		}

		/// <summary>
		/// Same as the source template, but from TDMMessage201, and filled once per target with a
		/// base form.
		/// </summary>
		private string GetTargetConfirmationTemplate(string strLCID)
		{
			string strConfiramtion="";
			strConfiramtion=frmDM.GetResourceString("TDMMessage201");
			strConfiramtion = System.Text.RegularExpressions.Regex.Unescape(strConfiramtion);
			return strConfiramtion;
		}		
		//Create New Entries
		public void CreateNewDictionaryEntry(string pEmailAddress, string pLCID, string pEntry, string pPos, string pGender, 
											string pShortDef, string pLongDef, string pMapid, string pSourceTarget)
		{
			
			try
			{
				//Fill the entry template from NewDictionaryEntry.xml
				System.Xml.XmlDocument objDoc=new XmlDocument();
				// With no resolver, external DTDs or entities are not fetched while the template
				// loads.
				objDoc.XmlResolver = null;
				objDoc.Load("NewDictionaryEntry.xml");

				// pSourceTarget must be "Source" or "Target" to match the template; any other
				// value finds no node, and nothing is appended.
				XmlNode objNode= objDoc.SelectSingleNode("NewEntries/" + pSourceTarget + "/Entry");
				if(objNode!=null)
				{
					objNode.Attributes["Type"].Value = "multi" ;
					objNode.Attributes["WSDVer"].Value = "1" ;
					objNode.ParentNode.Attributes["PMapId"].Value = pMapid;
					objNode.Attributes["Level"].Value = "bas";
					objNode.Attributes["Status"].Value = "0";
					objNode.Attributes["POS"].Value = pPos;
					objNode.Attributes["LCID"].Value = pLCID ;
					objNode.FirstChild.InnerText = pEntry;
					objNode.FirstChild.Attributes["Gender"].Value = pGender;
					objNode.LastChild.FirstChild.FirstChild.InnerText = pLongDef;
					objNode.LastChild.FirstChild.LastChild.InnerText = pShortDef;
					this._sb.Append(objNode.OuterXml);
				}
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
				throw(ex);
			}
		}
		/// <summary>
		/// Defaults to "ALL"; any other POS code set before step 2 is preselected when the POS list
		/// is first loaded.
		/// </summary>
		public string SearchPOS
		{
			get
			{
				return this.m_SearchPOS;
			}
			set
			{
				m_SearchPOS = value;
			}
		}
			private string m_SearchPOS = "ALL";
		#endregion
		#region Source Term Event Handlers
		//Source term management
		private void FillSourceTermData()
		{
			// The source language combo holds the single current source language and is not
			// editable.
			LoadSourceLanguages(ref this.cmbTWSTSL);
			this.cmbTWSTSL.Enabled=false;
			// The POS list is loaded only once, so returning to this step keeps the user's POS.
			if (cmbTWSTPOS.Items.Count==0)
			{
				LoadPOS(ref this.cmbTWSTPOS, this.cmbTWSTSL.SelectedValue.ToString());
				if (this.m_SearchPOS !="ALL")
				{
					cmbTWSTPOS.SelectedValue = this.m_SearchPOS;
				}
			}
			
			// The gender list depends on both language and POS, so it is reloaded every time.
			LoadGender(ref this.cmbTWSTGender, this.cmbTWSTSL.SelectedValue.ToString(), this.cmbTWSTPOS.SelectedValue.ToString());
		}

		//Load Gender -- Common Source Target Panel
		private void LoadGender(ref System.Windows.Forms.ComboBox objCombo, string strSL, string strPOS)
		{
			string strGender = null;
			string _strSelectedValue=null;
			
			if ((objCombo.Items.Count>0)&&(objCombo.SelectedValue !=null ))
			{
				_strSelectedValue=objCombo.SelectedValue.ToString();
			}
			int i;

			strGender = CTDMClientCommon.GetGenderConfigValue(strSL, strPOS);
			if(strGender.Length == 0)
			{
				objCombo.DataSource = null;
				objCombo.Items.Clear();
				objCombo.Enabled = false;
				return;
			}
			string[] arrGender = ((String)strGender).Split('|');
			if(arrGender.Length == 0)
			{
				objCombo.DataSource = null;
				objCombo.Items.Clear();
				objCombo.Enabled = false;
				return;
			}
			ArrayList arl = new ArrayList();
			for(i = 0; i<arrGender.Length; i++)
			{
				switch(arrGender[i].ToString())
				{
					case "U":
						arl.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"), "U"));
						break;
					case "M":
						arl.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"), "M"));
						break;
					case "F":
						arl.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"), "F"));
						break;
					case "N":
						arl.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"), "N"));
						break;
				}
			}
			
			// The data source is dropped before Items.Clear because a bound combo does not allow
			// clearing its items.
			objCombo.DataSource = null;
			objCombo.Items.Clear();
			objCombo.DataSource = arl;
			objCombo.DisplayMember = "DisplayData";
			objCombo.ValueMember = "ValueData";				
			objCombo.Enabled = true;
			if(_strSelectedValue==null)
			{
				objCombo.SelectedIndex = 0;
			}
			else
			{
				objCombo.SelectedValue=_strSelectedValue;
			}
		}

		//Load POS -- Common in Source Term & Target Term
		private void LoadPOS(ref System.Windows.Forms.ComboBox objCombo, string strSL)
		{
			string _strSelectedValue=null;
			
			if ((objCombo.Items.Count>0)&&(objCombo.SelectedValue !=null ))
			{
				_strSelectedValue=objCombo.SelectedValue.ToString();
			}
			string strPOS = null;
			int i;
			strPOS = CTDMClientCommon.GetConfigKeyValue(strSL, "DEPOS");
			string[] arrPOS = ((String)strPOS).Split('|');
			if(arrPOS.Length == 0)
			{
				objCombo.Enabled = false;
				return;
			}
			ArrayList arl = new ArrayList();
			for(i = 0; i<arrPOS.Length; i++)
			{
				arl.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey(arrPOS[i].ToString())), CTDMClientCommon.GetPOSConstant(arrPOS[i].ToString())));
			}

			objCombo.DataSource = null;
			objCombo.Items.Clear();
			objCombo.DataSource = arl;
			objCombo.DisplayMember = "DisplayData";
			objCombo.ValueMember = "ValueData";

			if(_strSelectedValue==null)
			{
				objCombo.SelectedIndex = 0;
			}
			else
			{
				objCombo.SelectedValue=_strSelectedValue;
			}
		}

		//Load Source Languages -- Common in Source Term & Target Term
		private void LoadSourceLanguages(ref System.Windows.Forms.ComboBox objCombo)
		{
		
			CTransLanguagePair objLanguagePair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
			ArrayList arl = new ArrayList();
            if (CUserClientProperties.strSourceLanguageLCID == "0x0004")
			{
				arl.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198"), CUserClientProperties.strSourceLanguageLCID));
			}
			else
			{
				arl.Add(new CTransComboItem(objLanguagePair.GetLocalisedLanguage(CUserClientProperties.strSourceLanguageLCID),CUserClientProperties.strSourceLanguageLCID));
			}
			objCombo.DataSource = null;
			objCombo.Items.Clear();
			objCombo.DataSource = arl;
			objCombo.DisplayMember = "DisplayData";
			objCombo.ValueMember = "ValueData";
			objCombo.SelectedIndex = 0;
		}
		#endregion
		#region Source & Target Term Event Handlers            
		/// <summary>
		/// Moves forward only when the step being left passes validation.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if(this.ValidationBeforeShowPanels())
			{
				intCurrenPanelIndex ++;
				ShowPanels(1);
			}
		}

		/// <summary>
		/// Back skips validation and calls ShowPanels(0) so entered data is not reloaded.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			intCurrenPanelIndex --;
			ShowPanels(0);
		}

		//Source term management
		private void cmbTWSTPOS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadGender(ref this.cmbTWSTGender, this.cmbTWSTSL.SelectedValue.ToString(), this.cmbTWSTPOS.SelectedValue.ToString());
		}
		#endregion
		#region Other Events
		/// <summary>
		/// Shows the expanded base form dialog with the text stored when step 3 was entered.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			// view expanded base form in source panel
			frmExpBaseForm objExpandedBaseForm;
			objExpandedBaseForm=new frmExpBaseForm(CUserClientProperties.strExpandedBaseFormResponse.ToString(),true);
			objExpandedBaseForm.ShowDialog();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		}

		private void txtTWSTBF_TextChanged(object sender, System.EventArgs e)
		{
		}

		//Drag and Drop Scenario
		private void txtTWSTBF_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Always offers a copy; the drop handlers append text only when the effect is Copy.
			e.Effect = DragDropEffects.Copy;
		}
		#endregion

		

		//validate before showing panel
		private bool ValidationBeforeShowPanels()
		{
			bool bRet=true;
			switch(this.intCurrenPanelIndex)
			{
				case 2:
				{
					// Checks run in order: a POS is selected, the base form is not blank, then its
					// length. POS "FE" allows 320 trimmed characters and any other POS 80, so a
					// 100-character base form passes under FE and fails otherwise.
					if (this.cmbTWSTPOS.SelectedValue == null)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage41"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						bRet=false;
						break;
					}
					if (this.txtTWSTBF.Text.Trim() == "")
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage42"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						bRet=false;
						break;
					}						
					if(this.cmbTWSTPOS.SelectedValue.ToString() == "FE" && this.txtTWSTBF.Text.Trim().Length > 320)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage25"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						bRet=false;
						break;
					}
					if(this.cmbTWSTPOS.SelectedValue.ToString() != "FE" && this.txtTWSTBF.Text.Trim().Length > 80)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage26"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						bRet=false;
						break;
					}
					// A duplicate source entry or a DNT match for the base form blocks the step.
					// If either check throws, the error is logged and shown, but bRet stays true
					// and the wizard moves on.
					try
					{
						_CDictionaryEntry = new CDictionaryEntry();
						objTransUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
						_objLanguagePair = new CTransLanguagePair( objTransUser.LocalisationLanguageId);
						string g = "";
						if (cmbTWSTGender.SelectedValue != null)
						{
							g = cmbTWSTGender.SelectedValue.ToString();
						}
						if(!_CDictionaryEntry.IsSourceDictionaryEntryExist(CUserClientProperties.strEmailAddress,
																			this.txtTWSTBF.Text.Trim(),
																			this.cmbTWSTSL.SelectedValue.ToString(),
																			this.cmbTWSTPOS.SelectedValue.ToString(),
                                                                            g))
						{
							//Dictionary Entry Not Exist.
							CDictionaryDNT objCDictionaryDNT = new CDictionaryDNT();

                            if (!objCDictionaryDNT.IsDNTExist(CUserClientProperties.strEmailAddress, this.txtTWSTBF.Text.Trim(), this.cmbTWSTSL.SelectedValue.ToString()))
							{
								//DNT Not Exist.
								bRet=true;
							}
							else
							{
								//DNT Exist
								MessageBox.Show(frmDM.GetResourceString("TDMMessage203"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								bRet=false;
								break;
							}
						}
						else
						{
							//Dictionary Entry Exisit. So pop up.
							MessageBox.Show(frmDM.GetResourceString("TDMMessage43"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							bRet=false;
							break;
						}
					}
					catch(Exception ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
						MessageBox.Show(ex.Message);
					}

					break;
				}
				case 3:
				{
					// An empty short definition defaults to the source base form and is then
					// limited to 60 characters; the long definition is limited to 2000. The short
					// definition is saved before the long one is checked, so it is kept even when
					// the long check fails.
					if (this.txtTWDefSDef.Text.Trim() == "")
					{
						this.txtTWDefSDef.Text=this.txtTWSTBF.Text;
					}
					if(txtTWDefSDef.Text.Trim().Length > 60)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage27"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						txtTWDefSDef.Focus();
						bRet=false;
						break;
					}
					CUserClientProperties.strSourceShortDef = this.txtTWDefSDef.Text.Trim();
					if(txtTWDefLDef.Text.Trim().Length > 2000)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage28"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						txtTWDefLDef.Focus();
						bRet=false;
						break;
					}
					CUserClientProperties.strSourceLongDef = this.txtTWDefLDef.Text.Trim();
					break;
				}
				case 4:
				{
					// Validating All targets
					int iFirstPOS=0;
					string strTargetSDef="";
					for(int iIndex=0;iIndex< tbcTargets.Controls.Count;iIndex++)
					{
						ctlTBasic objctlTBasic=(ctlTBasic)tbcTargets.TabPages[iIndex].Controls[0];
						if(objctlTBasic.ShortDescription.Trim()!="")
						{
							if (objctlTBasic.BaseForm.Trim() == "")
							{
								MessageBox.Show(frmDM.GetResourceString("TDMMessage45") + tbcTargets.TabPages[iIndex].Text + " Translation.", frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								tbcTargets.SelectedIndex = iIndex;							
								bRet=false;
								break;
							}
							if(objctlTBasic.POS == "FE" && objctlTBasic.BaseForm.Trim().Length > 320)
							{
								MessageBox.Show(frmDM.GetResourceString("TDMMessage46")+ tbcTargets.TabPages[iIndex].Text+ frmDM.GetResourceString("TDMMessage47"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								tbcTargets.SelectedIndex = iIndex;							
								bRet=false;
								break;
							}
							if(objctlTBasic.POS != "FE" && objctlTBasic.BaseForm.Trim().Length > 80)
							{
								MessageBox.Show(frmDM.GetResourceString("TDMMessage46")+ tbcTargets.TabPages[iIndex].Text+ frmDM.GetResourceString("TDMMessage48"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								tbcTargets.SelectedIndex = iIndex;							
								bRet=false;
								break;
							}
						}
						if(objctlTBasic.BaseForm.Trim()!="" && objctlTBasic.ShortDescription.Trim()=="")
						{
							objctlTBasic.ShortDescription=txtTWDefSDef.Text.Trim();

						}
						if(objctlTBasic.BaseForm.Trim()!="" && objctlTBasic.ShortDescription.Trim()!="")
						{
							try
							{
								objTransUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
								_objLanguagePair = new CTransLanguagePair( objTransUser.LocalisationLanguageId);
								// Setting mode
								objctlTBasic.Mode=iFirstPOS.ToString();
								objctlTBasic.MapId=strTargetSDef;
								
							}													
							catch(Exception ex)
							{
								CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
								MessageBox.Show(ex.Message);
							}
						}
						
					}
					
					break;
				}
			}
			return bRet;
		}
		#region Target Term

		//Create Targets Tab
		private void CreateTargetTabs(string strSL)
		{
		
			if(tbcTargets.TabPages.Count > 0)
			{
				LoadLanguageBar(this.tbcTargets.SelectedTab.Tag.ToString());
			}
			else
			{
				string strLanguages = CTDMClientCommon.GetConfigKeyValue(strSL, "Targets");
				String[] arrHeader = new String[0];
				if(strLanguages.Length > 0)
				{
					arrHeader = ((string)(strLanguages).ToString()).Split('|');
				}
				CTransLanguagePair objLanguagePair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
				for(int i=0; i<arrHeader.Length; i++)
				{
					TabPage tp = new TabPage();
					tp.Tag = arrHeader[i].ToString();
					if (arrHeader[i].ToString() == "0x0004")
						tp.Text = frmDM.GetResourceString("TDMMessage198").ToString();
					else
						tp.Text = objLanguagePair.GetLocalisedLanguage(arrHeader[i].ToString());
					tp.BackColor = Color.White;
					tp.BorderStyle = BorderStyle.Fixed3D;
					ctlTBasic ctlBasic = new ctlTBasic();
					ctlBasic.InitHandler();
					ctlBasic.SourceLanguage = this.m_SL;
					ctlBasic.POS =  this.m_POS;
					ctlBasic.TargetLanguage = arrHeader[i].ToString();
					ctlBasic.SetGender();
					tp.Controls.Add(ctlBasic);
					tbcTargets.TabPages.Add(tp);
				}
				if (tbcTargets.TabPages.Count > 0)
				{
					tbcTargets.SelectedIndex = 0;
					LoadLanguageBar(this.tbcTargets.SelectedTab.Tag.ToString());
				}
				
			}
			
		}
		/// <summary>
		/// Hides the bar for 0x0809 and 0x0004; for any other LCID it hides the control while
		/// loading that language's data, then shows it.
		/// </summary>
		private void LoadLanguageBar(string strLang)
		{
			if (strLang  == "0x0809" || strLang == "0x0004")
			{
				pnlTWLangBar.Width = 0;
				pnlTWLangBar.Visible=false;
			}
			else
			{
				ctlTransLangBarTWST.Visible = false;
				pnlTWLangBar.Width = 50;
				pnlTWLangBar.Visible=true;
				// Setting Language Bar
				ctlTransLangBarTWST.SourceLanguage = strLang;                   
				ctlTransLangBarTWST.LoadData();
				ctlTransLangBarTWST.Visible = true;
			}
		}
		#endregion
		/// <summary>
		/// Appends dropped text to the end of the source base form and places the caret after it.
		/// </summary>
		private void txtTWSTBF_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(System.String)))
			{
				object i;
				i = e.Data.GetData(typeof(System.String));
				if (e.Effect == DragDropEffects.Copy)
				{
					this.txtTWSTBF.Text+=i.ToString();
					this.txtTWSTBF.Focus();
					this.txtTWSTBF.SelectionStart = this.txtTWSTBF.Text.Length;
				}
			}
		}

		private void dataGrid1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void dataGrid1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(System.String)))
			{
				e.Data.GetData(typeof(System.String));
			}
		}

		/// <summary>
		/// Cancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc leads
		/// here as well.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Submits the XML built on step 5 with the user's email and source LCID. The form closes
		/// whether or not the call succeeds, and TermAdded stays false after a failure.
		/// </summary>
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			try
			{
				_CDictionaryEntry.CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID , this._sb.ToString());
				MessageBox.Show(frmDM.GetResourceString("TDMMessage192"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);				
				m_TermAdded = true;
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
				MessageBox.Show(ex.Message);
			}
			this.Close();
		}

		private void tbcTargets_TabIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Shows the language bar for the newly selected tab's LCID from its Tag.
		/// </summary>
		private void tbcTargets_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadLanguageBar(this.tbcTargets.SelectedTab.Tag.ToString());
		}
		#region Drag N Drop Methods
		
		/// <summary>
		/// Drop handling shared by the definition text boxes: when a string is dropped as a copy,
		/// it is appended and the caret moves to the end.
		/// </summary>
		private void HandleDrop(System.Windows.Forms.DragEventArgs e, ref System.Windows.Forms.TextBox objTarget)
		{
			if (e.Data.GetDataPresent(typeof(System.String)))
			{
				object i;
				i = e.Data.GetData(typeof(System.String));
				if (e.Effect == DragDropEffects.Copy)
				{
					objTarget.Text+=i.ToString();
					objTarget.Focus();
					objTarget.SelectionStart = objTarget.Text.Length;
				}
			}
		}

		private void txtTWDefSDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void txtTWDefSDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			HandleDrop(e,ref this.txtTWDefSDef);
		}

		private void txtTWDefLDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void txtTWDefLDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			HandleDrop(e,ref this.txtTWDefLDef);
		}
		#endregion
		#endregion
	}
}
