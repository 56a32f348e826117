/*
 * Runs a five-step wizard that builds a new source dictionary entry and its optional translations,
 * then submits them as one XML batch. The steps are a welcome page, source term details, a one-row
 * definition grid, per-language translation tabs, and a confirmation page. intCurrenPanelIndex (1
 * to 5) selects the step: btnNext_Click raises it and calls ValidationBeforeShowPanels, and
 * ShowPanels then shows the matching panel. When ShowPanels reaches step 5, it builds the XML in
 * _sb from a template file through CreateNewDictionaryEntry. btnFInish_Click sends that XML, so
 * Finish depends on step 5 having been shown. Step data is also shared through static
 * CUserClientProperties fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DictionaryManager {
  public class frmDictionaryWizard : Form {
    private Label label1;
    private Label label2;
    private Button btnBack;
    private Button btnNext;
    private Button btnCancel;
    private Label label3;
    private Panel pnlWelcome;
    /// <summary>
    /// Current wizard step, from 1 (welcome) to 5 (confirmation); Load sets it to 1, and Next and
    /// Back move it by one.
    /// </summary>
    private int intCurrenPanelIndex;
    private Panel pnlHeader;
    private Label lblHeaderCaption;
    private PictureBox pictureBox2;
    private StatusBar stbDict;
    private StatusBarPanel stbPnlSL;
    private StatusBarPanel stbPnlDT;
    private StatusBarPanel stbPnlEntry;
    private StatusBarPanel stbPnlPOS;
    private Button btnFInish;
    private Label lbl6MultiMeaning;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Semicolon-separated upper-case names of the target languages, set by PrepareTargetLanguages
    /// and read by ShowHideTabs to rebuild the translation tabs.
    /// </summary>
    private string strTLang;
    private TabPage tbpAEnglish;
    private TabPage tbpAFrench;
    private TabPage tbpAItalian;
    private TabPage tbpASpanish;
    private TabPage tbpAGerman;
    /// <summary>
    /// Holds all five translation tab pages in their designer order (English, French, German,
    /// Italian, Spanish) so that ShowHideTabs can re-add pages it has removed from tbcTarget.
    /// </summary>
    private Control[] arrTControl;
    private Button button1;
    private Button button2;
    private ctlBasic ctlBasic1;
    private Panel pnlBasic;
    private Panel pnlDefinitions;
    /// <summary>
    /// Copies of the source term's part of speech, language, base form and gender, taken from
    /// ctlBasic2 when steps 3 and 4 are shown; PrepareTargetLanguages passes m_SL and m_POS on to
    /// the target tabs.
    /// </summary>
    private string m_POS;
    private string m_SL;
    public string m_Gender;
    private Panel pnlTarget;
    private TabControl tbcTarget;
    private ctlBasic ctlBasic2;
    private ctlTBasic ctlTBasicENG;
    private ctlTBasic ctlTBasicFRA;
    private ctlTBasic ctlTBasicGER;
    private ctlTBasic ctlTBasicITA;
    private ctlTBasic ctlTBasicSPA;
    private Panel pnlConfirm;
    private Label label5;
    private LinkLabel lnkSourceEntry;
    private LinkLabel lnkTargetEntries;
    private CheckBox checkBox1;
    private string m_BF;
    private DataGrid dataGrid1;
    private System.Data.DataSet dataSet1;
    private System.Data.DataTable tblDef;
    private System.Data.DataColumn Default;
    private DataGridTableStyle dataGridTableStyle1;
    private DataGridBoolColumn dataGridBoolColumn1;
    private DataGridTextBoxColumn dataGridTextBoxColumn1;
    private Label label13;
    private Label label11;
    private Label label9;
    private Label label6;
    private RichTextBox richTextBox1;
    private Label label4;
    private GroupBox groupBox1;
    private Label label15;
    private Label label17;
    private Label label19;
    private Label label21;
    private Label label23;
    private RichTextBox richTextBox2;
    private GroupBox groupBox2;
    private Label label24;
    private TextBox textBox1;
    private Button btnPrintDetails;
    private Label lblDefinition4;
    private Label lblGender4;
    private Label lblPartOfSpeech4;
    private Label lblLanguage4;
    private Label lblBaseForm4;
    private Label lblGender3;
    private Label lblPartOfSpeech3;
    private Label lblLanguage3;
    private Label lblBaseForm3;
    private Button btnViewDefinition4;
    private Button button3;
    private Button button4;
    private Talnolia.TransClient.TDM.CDictionaryEntry _CDictionaryEntry;
    private Talnolia.TransClient.Common.CTransLanguagePair _objLanguagePair;
    private ctlLangBarFR ctlLangBarFR1;
    private ctlLangBarDE ctlLangBarDE1;
    private ctlLangBarIT ctlLangBarIT1;
    private ctlLangBarES ctlLangBarES1;
    private Label label7;
    private System.Data.DataColumn ShortDefinition;
    private ctlLangBarDE ctlLangBarDE2;
    private ctlLangBarES ctlLangBarES2;
    private ctlLangBarFR ctlLangBarFR2;
    private ctlLangBarIT ctlLangBarIT2;
    private Label label8;
    private PictureBox pictureBox3;
    /// <summary>
    /// The XML batch for Finish, rebuilt from scratch every time step 5 is shown, so going Back and
    /// then Next again does not duplicate entries.
    /// </summary>
    private System.Text.StringBuilder _sb;
    private string m_SourceWord = "";
    /// <summary>
    /// Index of the translation tab to select when step 4 is shown; step 5 validation sets it to
    /// the tab that failed, and it keeps that value until a later failure changes it.
    /// </summary>
    private int _indexTabFocus = 0;
    /// <summary>
    /// Plain-text summary shown in the confirmation box; ShowPanels resets it on each visit to step
    /// 5.
    /// </summary>
    private string _lCongirmationString = "";
    private Talnolia.TransClient.Common.CTransClientUser _TransClientUser = new Talnolia.TransClient.Common.CTransClientUser();
    public frmDictionaryWizard() {
      InitializeComponent();
      ctlBasic2.EntryMode = ObjState.nul;
    }
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// All panels except the welcome panel sit at (0,55) with size 550x337 and overlap each other.
    /// The welcome panel sits at (0,0) and also covers the header area. ShowPanels switches between
    /// them by changing visibility and z-order, so any new panel must be placed the same way.
    /// </summary>
    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDictionaryWizard));
      this.pnlWelcome = new System.Windows.Forms.Panel();
      this.pictureBox3 = new System.Windows.Forms.PictureBox();
      this.label4 = new System.Windows.Forms.Label();
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.btnBack = new System.Windows.Forms.Button();
      this.btnNext = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.pnlBasic = new System.Windows.Forms.Panel();
      this.ctlLangBarIT2 = new ctlLangBarIT();
      this.ctlLangBarFR2 = new ctlLangBarFR();
      this.ctlLangBarES2 = new ctlLangBarES();
      this.ctlLangBarDE2 = new ctlLangBarDE();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.label24 = new System.Windows.Forms.Label();
      this.ctlBasic2 = new DictionaryManager.ctlBasic();
      this.label8 = new System.Windows.Forms.Label();
      this.ctlBasic1 = new DictionaryManager.ctlBasic();
      this.pnlHeader = new System.Windows.Forms.Panel();
      this.lblHeaderCaption = new System.Windows.Forms.Label();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.stbDict = new System.Windows.Forms.StatusBar();
      this.stbPnlSL = new System.Windows.Forms.StatusBarPanel();
      this.stbPnlDT = new System.Windows.Forms.StatusBarPanel();
      this.stbPnlEntry = new System.Windows.Forms.StatusBarPanel();
      this.stbPnlPOS = new System.Windows.Forms.StatusBarPanel();
      this.btnFInish = new System.Windows.Forms.Button();
      this.pnlDefinitions = new System.Windows.Forms.Panel();
      this.button4 = new System.Windows.Forms.Button();
      this.lblGender3 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.lblPartOfSpeech3 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.lblLanguage3 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.lblBaseForm3 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.dataGrid1 = new System.Windows.Forms.DataGrid();
      this.tblDef = new System.Data.DataTable();
      this.Default = new System.Data.DataColumn();
      this.ShortDefinition = new System.Data.DataColumn();
      this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
      this.dataGridBoolColumn1 = new System.Windows.Forms.DataGridBoolColumn();
      this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.button2 = new System.Windows.Forms.Button();
      this.button1 = new System.Windows.Forms.Button();
      this.lbl6MultiMeaning = new System.Windows.Forms.Label();
      this.pnlTarget = new System.Windows.Forms.Panel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.button3 = new System.Windows.Forms.Button();
      this.btnViewDefinition4 = new System.Windows.Forms.Button();
      this.lblDefinition4 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.lblGender4 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.lblPartOfSpeech4 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.lblLanguage4 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.lblBaseForm4 = new System.Windows.Forms.Label();
      this.label21 = new System.Windows.Forms.Label();
      this.tbcTarget = new System.Windows.Forms.TabControl();
      this.tbpAEnglish = new System.Windows.Forms.TabPage();
      this.label7 = new System.Windows.Forms.Label();
      this.ctlTBasicENG = new DictionaryManager.ctlTBasic();
      this.tbpAFrench = new System.Windows.Forms.TabPage();
      this.ctlLangBarFR1 = new ctlLangBarFR();
      this.ctlTBasicFRA = new DictionaryManager.ctlTBasic();
      this.tbpAGerman = new System.Windows.Forms.TabPage();
      this.ctlLangBarDE1 = new ctlLangBarDE();
      this.ctlTBasicGER = new DictionaryManager.ctlTBasic();
      this.tbpAItalian = new System.Windows.Forms.TabPage();
      this.ctlLangBarIT1 = new ctlLangBarIT();
      this.ctlTBasicITA = new DictionaryManager.ctlTBasic();
      this.tbpASpanish = new System.Windows.Forms.TabPage();
      this.ctlLangBarES1 = new ctlLangBarES();
      this.ctlTBasicSPA = new DictionaryManager.ctlTBasic();
      this.pnlConfirm = new System.Windows.Forms.Panel();
      this.btnPrintDetails = new System.Windows.Forms.Button();
      this.richTextBox2 = new System.Windows.Forms.RichTextBox();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.lnkTargetEntries = new System.Windows.Forms.LinkLabel();
      this.lnkSourceEntry = new System.Windows.Forms.LinkLabel();
      this.label5 = new System.Windows.Forms.Label();
      this.dataSet1 = new System.Data.DataSet();
      this.pnlWelcome.SuspendLayout();
      this.pnlBasic.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.pnlHeader.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlSL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlDT)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlEntry)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlPOS)).BeginInit();
      this.pnlDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tblDef)).BeginInit();
      this.pnlTarget.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.tbcTarget.SuspendLayout();
      this.tbpAEnglish.SuspendLayout();
      this.tbpAFrench.SuspendLayout();
      this.tbpAGerman.SuspendLayout();
      this.tbpAItalian.SuspendLayout();
      this.tbpASpanish.SuspendLayout();
      this.pnlConfirm.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlWelcome
      // 
      this.pnlWelcome.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.pnlWelcome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlWelcome.Controls.Add(this.pictureBox3);
      this.pnlWelcome.Controls.Add(this.label4);
      this.pnlWelcome.Controls.Add(this.richTextBox1);
      this.pnlWelcome.Controls.Add(this.label3);
      this.pnlWelcome.Controls.Add(this.label2);
      this.pnlWelcome.Controls.Add(this.label1);
      this.pnlWelcome.Location = new System.Drawing.Point(0, 0);
      this.pnlWelcome.Name = "pnlWelcome";
      this.pnlWelcome.Size = new System.Drawing.Size(550, 392);
      this.pnlWelcome.TabIndex = 0;
      // 
      // pictureBox3
      // 
      this.pictureBox3.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.pictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox3.BackgroundImage")));
      this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pictureBox3.Location = new System.Drawing.Point(0, 64);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(192, 336);
      this.pictureBox3.TabIndex = 7;
      this.pictureBox3.TabStop = false;
      // 
      // label4
      // 
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label4.Location = new System.Drawing.Point(200, 96);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(144, 23);
      this.label4.TabIndex = 6;
      this.label4.Text = "Steps to Create an Entry";
      // 
      // richTextBox1
      // 
      this.richTextBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.richTextBox1.Enabled = false;
      this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.richTextBox1.ForeColor = System.Drawing.SystemColors.Highlight;
      this.richTextBox1.Location = new System.Drawing.Point(194, 128);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.Size = new System.Drawing.Size(344, 216);
      this.richTextBox1.TabIndex = 5;
      this.richTextBox1.Text = "1) Enter the Source Term.\r\n\ta) Select Language\r\n\tb) Select Part of Speech\r\n\tc)" +
          " Enter Base Form\r\n\td) Select Gender if required.\r\n2) Enter Definition for the " +
          "Source Term.\r\n\ta) Enter Short Definition.\r\n\tb) Enter Long Definition.(Optional" +
          ")\r\n3) Enter the Translation for each Source definition.(Optional)";
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label3.Location = new System.Drawing.Point(200, 360);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(168, 23);
      this.label3.TabIndex = 4;
      this.label3.Text = "Click Next to continue.";
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label2.Location = new System.Drawing.Point(200, 73);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(312, 24);
      this.label2.TabIndex = 3;
      this.label2.Text = "This wizard will help you create a new Dictionary Entry";
      // 
      // label1
      // 
      this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(552, 64);
      this.label1.TabIndex = 2;
      this.label1.Text = "Welcome to the Dictionary Entry Creation Wizard";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // btnBack
      // 
      this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.btnBack.Location = new System.Drawing.Point(200, 400);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(75, 25);
      this.btnBack.TabIndex = 1;
      this.btnBack.Text = "< &Back";
      this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      // 
      // btnNext
      // 
      this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.btnNext.Location = new System.Drawing.Point(288, 400);
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new System.Drawing.Size(75, 25);
      this.btnNext.TabIndex = 18;
      this.btnNext.Text = "&Next >";
      this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.btnCancel.Location = new System.Drawing.Point(456, 400);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 25);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // pnlBasic
      // 
      this.pnlBasic.BackColor = System.Drawing.SystemColors.Control;
      this.pnlBasic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlBasic.Controls.Add(this.ctlLangBarIT2);
      this.pnlBasic.Controls.Add(this.ctlLangBarFR2);
      this.pnlBasic.Controls.Add(this.ctlLangBarES2);
      this.pnlBasic.Controls.Add(this.ctlLangBarDE2);
      this.pnlBasic.Controls.Add(this.groupBox2);
      this.pnlBasic.Controls.Add(this.ctlBasic2);
      this.pnlBasic.Controls.Add(this.label8);
      this.pnlBasic.Location = new System.Drawing.Point(0, 55);
      this.pnlBasic.Name = "pnlBasic";
      this.pnlBasic.Size = new System.Drawing.Size(550, 337);
      this.pnlBasic.TabIndex = 8;
      // 
      // ctlLangBarIT2
      // 
      this.ctlLangBarIT2.Location = new System.Drawing.Point(264, 72);
      this.ctlLangBarIT2.Name = "ctlLangBarIT2";
      this.ctlLangBarIT2.Size = new System.Drawing.Size(264, 28);
      this.ctlLangBarIT2.TabIndex = 5;
      this.ctlLangBarIT2.Visible = false;
      // 
      // ctlLangBarFR2
      // 
      this.ctlLangBarFR2.Location = new System.Drawing.Point(96, 72);
      this.ctlLangBarFR2.Name = "ctlLangBarFR2";
      this.ctlLangBarFR2.Size = new System.Drawing.Size(432, 28);
      this.ctlLangBarFR2.TabIndex = 4;
      this.ctlLangBarFR2.Visible = false;
      // 
      // ctlLangBarES2
      // 
      this.ctlLangBarES2.Location = new System.Drawing.Point(288, 72);
      this.ctlLangBarES2.Name = "ctlLangBarES2";
      this.ctlLangBarES2.Size = new System.Drawing.Size(240, 28);
      this.ctlLangBarES2.TabIndex = 3;
      this.ctlLangBarES2.Visible = false;
      // 
      // ctlLangBarDE2
      // 
      this.ctlLangBarDE2.Location = new System.Drawing.Point(408, 72);
      this.ctlLangBarDE2.Name = "ctlLangBarDE2";
      this.ctlLangBarDE2.Size = new System.Drawing.Size(120, 28);
      this.ctlLangBarDE2.TabIndex = 2;
      this.ctlLangBarDE2.Visible = false;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.textBox1);
      this.groupBox2.Controls.Add(this.label24);
      this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.groupBox2.Location = new System.Drawing.Point(24, 8);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(504, 24);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Source Entry";
      this.groupBox2.Visible = false;
      // 
      // textBox1
      // 
      this.textBox1.Enabled = false;
      this.textBox1.Location = new System.Drawing.Point(120, 32);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(360, 21);
      this.textBox1.TabIndex = 3;
      this.textBox1.Text = "Draft1 Entry";
      // 
      // label24
      // 
      this.label24.Location = new System.Drawing.Point(16, 24);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(88, 23);
      this.label24.TabIndex = 0;
      this.label24.Text = "Source Word";
      // 
      // ctlBasic2
      // 
      this.ctlBasic2.BaseForm = "";
      this.ctlBasic2.EntryMode = DictionaryManager.ObjState.nul;
      this.ctlBasic2.Gender = "";
      this.ctlBasic2.Location = new System.Drawing.Point(64, 80);
      this.ctlBasic2.Name = "ctlBasic2";
      this.ctlBasic2.POS = "";
      this.ctlBasic2.Size = new System.Drawing.Size(408, 184);
      this.ctlBasic2.SourceLanguage = "";
      this.ctlBasic2.TabIndex = 0;
      // 
      // label8
      // 
      this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label8.Location = new System.Drawing.Point(24, 40);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(240, 23);
      this.label8.TabIndex = 6;
      this.label8.Text = "Please enter Source Term Information";
      // 
      // ctlBasic1
      // 
      this.ctlBasic1.BaseForm = "";
      this.ctlBasic1.EntryMode = DictionaryManager.ObjState.nul;
      this.ctlBasic1.Gender = "";
      this.ctlBasic1.Location = new System.Drawing.Point(48, 16);
      this.ctlBasic1.Name = "ctlBasic1";
      this.ctlBasic1.POS = "";
      this.ctlBasic1.Size = new System.Drawing.Size(456, 216);
      this.ctlBasic1.SourceLanguage = "";
      this.ctlBasic1.TabIndex = 0;
      // 
      // pnlHeader
      // 
      this.pnlHeader.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlHeader.Controls.Add(this.lblHeaderCaption);
      this.pnlHeader.Controls.Add(this.pictureBox2);
      this.pnlHeader.Location = new System.Drawing.Point(0, 0);
      this.pnlHeader.Name = "pnlHeader";
      this.pnlHeader.Size = new System.Drawing.Size(550, 55);
      this.pnlHeader.TabIndex = 13;
      this.pnlHeader.Visible = false;
      // 
      // lblHeaderCaption
      // 
      this.lblHeaderCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblHeaderCaption.Location = new System.Drawing.Point(16, 16);
      this.lblHeaderCaption.Name = "lblHeaderCaption";
      this.lblHeaderCaption.Size = new System.Drawing.Size(383, 23);
      this.lblHeaderCaption.TabIndex = 5;
      this.lblHeaderCaption.Text = "Source Language and Dictionary Type";
      // 
      // pictureBox2
      // 
      this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
      this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pictureBox2.Location = new System.Drawing.Point(416, 8);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(100, 40);
      this.pictureBox2.TabIndex = 8;
      this.pictureBox2.TabStop = false;
      this.pictureBox2.Visible = false;
      // 
      // stbDict
      // 
      this.stbDict.Location = new System.Drawing.Point(0, 432);
      this.stbDict.Name = "stbDict";
      this.stbDict.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.stbPnlSL,
            this.stbPnlDT,
            this.stbPnlEntry,
            this.stbPnlPOS});
      this.stbDict.ShowPanels = true;
      this.stbDict.Size = new System.Drawing.Size(552, 22);
      this.stbDict.TabIndex = 16;
      this.stbDict.Text = "statusBar1";
      // 
      // stbPnlSL
      // 
      this.stbPnlSL.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.stbPnlSL.Width = 134;
      // 
      // stbPnlDT
      // 
      this.stbPnlDT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.stbPnlDT.Width = 134;
      // 
      // stbPnlEntry
      // 
      this.stbPnlEntry.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.stbPnlEntry.Width = 134;
      // 
      // stbPnlPOS
      // 
      this.stbPnlPOS.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
      this.stbPnlPOS.Width = 134;
      // 
      // btnFInish
      // 
      this.btnFInish.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.btnFInish.Location = new System.Drawing.Point(376, 400);
      this.btnFInish.Name = "btnFInish";
      this.btnFInish.Size = new System.Drawing.Size(75, 25);
      this.btnFInish.TabIndex = 3;
      this.btnFInish.Text = "Finish";
      this.btnFInish.Click += new System.EventHandler(this.btnFInish_Click);
      // 
      // pnlDefinitions
      // 
      this.pnlDefinitions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlDefinitions.Controls.Add(this.button4);
      this.pnlDefinitions.Controls.Add(this.lblGender3);
      this.pnlDefinitions.Controls.Add(this.label13);
      this.pnlDefinitions.Controls.Add(this.lblPartOfSpeech3);
      this.pnlDefinitions.Controls.Add(this.label11);
      this.pnlDefinitions.Controls.Add(this.lblLanguage3);
      this.pnlDefinitions.Controls.Add(this.label9);
      this.pnlDefinitions.Controls.Add(this.lblBaseForm3);
      this.pnlDefinitions.Controls.Add(this.label6);
      this.pnlDefinitions.Controls.Add(this.dataGrid1);
      this.pnlDefinitions.Controls.Add(this.button2);
      this.pnlDefinitions.Controls.Add(this.button1);
      this.pnlDefinitions.Controls.Add(this.lbl6MultiMeaning);
      this.pnlDefinitions.Location = new System.Drawing.Point(0, 55);
      this.pnlDefinitions.Name = "pnlDefinitions";
      this.pnlDefinitions.Size = new System.Drawing.Size(550, 337);
      this.pnlDefinitions.TabIndex = 19;
      this.pnlDefinitions.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDefinitions_Paint);
      // 
      // button4
      // 
      this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.button4.Location = new System.Drawing.Point(256, 40);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(56, 25);
      this.button4.TabIndex = 41;
      this.button4.Text = "View";
      this.button4.Click += new System.EventHandler(this.button4_Click);
      // 
      // lblGender3
      // 
      this.lblGender3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblGender3.Location = new System.Drawing.Point(416, 70);
      this.lblGender3.Name = "lblGender3";
      this.lblGender3.TabIndex = 36;
      this.lblGender3.Text = "Display Gender";
      // 
      // label13
      // 
      this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label13.Location = new System.Drawing.Point(320, 70);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(56, 23);
      this.label13.TabIndex = 35;
      this.label13.Text = "Gender";
      // 
      // lblPartOfSpeech3
      // 
      this.lblPartOfSpeech3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblPartOfSpeech3.Location = new System.Drawing.Point(160, 70);
      this.lblPartOfSpeech3.Name = "lblPartOfSpeech3";
      this.lblPartOfSpeech3.Size = new System.Drawing.Size(144, 23);
      this.lblPartOfSpeech3.TabIndex = 34;
      this.lblPartOfSpeech3.Text = "Display Part of Speech";
      // 
      // label11
      // 
      this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label11.Location = new System.Drawing.Point(56, 70);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(88, 23);
      this.label11.TabIndex = 33;
      this.label11.Text = "Part of Speech";
      // 
      // lblLanguage3
      // 
      this.lblLanguage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblLanguage3.Location = new System.Drawing.Point(416, 46);
      this.lblLanguage3.Name = "lblLanguage3";
      this.lblLanguage3.Size = new System.Drawing.Size(120, 23);
      this.lblLanguage3.TabIndex = 32;
      this.lblLanguage3.Text = "Display Language";
      // 
      // label9
      // 
      this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label9.Location = new System.Drawing.Point(320, 46);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(72, 23);
      this.label9.TabIndex = 31;
      this.label9.Text = "Language";
      // 
      // lblBaseForm3
      // 
      this.lblBaseForm3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblBaseForm3.Location = new System.Drawing.Point(160, 46);
      this.lblBaseForm3.Name = "lblBaseForm3";
      this.lblBaseForm3.Size = new System.Drawing.Size(96, 23);
      this.lblBaseForm3.TabIndex = 30;
      // 
      // label6
      // 
      this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label6.Location = new System.Drawing.Point(56, 46);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(72, 23);
      this.label6.TabIndex = 29;
      this.label6.Text = "Base Form";
      // 
      // dataGrid1
      // 
      this.dataGrid1.DataMember = "";
      this.dataGrid1.DataSource = this.tblDef;
      this.dataGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.dataGrid1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dataGrid1.Location = new System.Drawing.Point(64, 104);
      this.dataGrid1.Name = "dataGrid1";
      this.dataGrid1.Size = new System.Drawing.Size(456, 160);
      this.dataGrid1.TabIndex = 9;
      this.dataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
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
      // dataGridTableStyle1
      // 
      this.dataGridTableStyle1.DataGrid = this.dataGrid1;
      this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridBoolColumn1,
            this.dataGridTextBoxColumn1});
      this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dataGridTableStyle1.MappingName = "";
      this.dataGridTableStyle1.PreferredColumnWidth = 150;
      // 
      // dataGridBoolColumn1
      // 
      this.dataGridBoolColumn1.FalseValue = false;
      this.dataGridBoolColumn1.MappingName = "Default";
      this.dataGridBoolColumn1.NullValue = ((object)(""));
      this.dataGridBoolColumn1.ReadOnly = true;
      this.dataGridBoolColumn1.TrueValue = true;
      this.dataGridBoolColumn1.Width = 75;
      // 
      // dataGridTextBoxColumn1
      // 
      this.dataGridTextBoxColumn1.Format = "";
      this.dataGridTextBoxColumn1.FormatInfo = null;
      this.dataGridTextBoxColumn1.MappingName = "Short Definition";
      this.dataGridTextBoxColumn1.Width = 200;
      // 
      // button2
      // 
      this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.button2.Location = new System.Drawing.Point(400, 286);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(112, 24);
      this.button2.TabIndex = 8;
      this.button2.Text = "Advanced Coding";
      this.button2.Visible = false;
      this.button2.Click += new System.EventHandler(this.button2_Click);
      // 
      // button1
      // 
      this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.button1.Location = new System.Drawing.Point(200, 286);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(152, 24);
      this.button1.TabIndex = 7;
      this.button1.Text = "View / Edit Definition";
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // lbl6MultiMeaning
      // 
      this.lbl6MultiMeaning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lbl6MultiMeaning.Location = new System.Drawing.Point(40, 8);
      this.lbl6MultiMeaning.Name = "lbl6MultiMeaning";
      this.lbl6MultiMeaning.Size = new System.Drawing.Size(256, 23);
      this.lbl6MultiMeaning.TabIndex = 5;
      this.lbl6MultiMeaning.Text = "Enter Definition for the Source Term";
      // 
      // pnlTarget
      // 
      this.pnlTarget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlTarget.Controls.Add(this.groupBox1);
      this.pnlTarget.Controls.Add(this.tbcTarget);
      this.pnlTarget.Location = new System.Drawing.Point(0, 55);
      this.pnlTarget.Name = "pnlTarget";
      this.pnlTarget.Size = new System.Drawing.Size(550, 337);
      this.pnlTarget.TabIndex = 22;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.button3);
      this.groupBox1.Controls.Add(this.btnViewDefinition4);
      this.groupBox1.Controls.Add(this.lblDefinition4);
      this.groupBox1.Controls.Add(this.label23);
      this.groupBox1.Controls.Add(this.lblGender4);
      this.groupBox1.Controls.Add(this.label15);
      this.groupBox1.Controls.Add(this.lblPartOfSpeech4);
      this.groupBox1.Controls.Add(this.label17);
      this.groupBox1.Controls.Add(this.lblLanguage4);
      this.groupBox1.Controls.Add(this.label19);
      this.groupBox1.Controls.Add(this.lblBaseForm4);
      this.groupBox1.Controls.Add(this.label21);
      this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.groupBox1.Location = new System.Drawing.Point(16, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(512, 88);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Source Term";
      // 
      // button3
      // 
      this.button3.Location = new System.Drawing.Point(224, 11);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(56, 25);
      this.button3.TabIndex = 40;
      this.button3.Text = "View";
      this.button3.Click += new System.EventHandler(this.button3_Click_2);
      // 
      // btnViewDefinition4
      // 
      this.btnViewDefinition4.Location = new System.Drawing.Point(272, 57);
      this.btnViewDefinition4.Name = "btnViewDefinition4";
      this.btnViewDefinition4.Size = new System.Drawing.Size(120, 25);
      this.btnViewDefinition4.TabIndex = 39;
      this.btnViewDefinition4.Text = "View Definition";
      this.btnViewDefinition4.Click += new System.EventHandler(this.button3_Click_1);
      // 
      // lblDefinition4
      // 
      this.lblDefinition4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblDefinition4.Location = new System.Drawing.Point(120, 59);
      this.lblDefinition4.Name = "lblDefinition4";
      this.lblDefinition4.Size = new System.Drawing.Size(152, 23);
      this.lblDefinition4.TabIndex = 38;
      this.lblDefinition4.Text = "Display Definition";
      // 
      // label23
      // 
      this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label23.Location = new System.Drawing.Point(16, 59);
      this.label23.Name = "label23";
      this.label23.TabIndex = 37;
      this.label23.Text = "Definition";
      // 
      // lblGender4
      // 
      this.lblGender4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblGender4.Location = new System.Drawing.Point(376, 38);
      this.lblGender4.Name = "lblGender4";
      this.lblGender4.TabIndex = 36;
      this.lblGender4.Text = "Display Gender";
      // 
      // label15
      // 
      this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label15.Location = new System.Drawing.Point(280, 38);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(56, 23);
      this.label15.TabIndex = 35;
      this.label15.Text = "Gender";
      // 
      // lblPartOfSpeech4
      // 
      this.lblPartOfSpeech4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblPartOfSpeech4.Location = new System.Drawing.Point(120, 38);
      this.lblPartOfSpeech4.Name = "lblPartOfSpeech4";
      this.lblPartOfSpeech4.Size = new System.Drawing.Size(144, 23);
      this.lblPartOfSpeech4.TabIndex = 34;
      this.lblPartOfSpeech4.Text = "Display Part of Speech";
      // 
      // label17
      // 
      this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label17.Location = new System.Drawing.Point(16, 38);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(88, 23);
      this.label17.TabIndex = 33;
      this.label17.Text = "Part of Speech";
      // 
      // lblLanguage4
      // 
      this.lblLanguage4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblLanguage4.Location = new System.Drawing.Point(376, 15);
      this.lblLanguage4.Name = "lblLanguage4";
      this.lblLanguage4.Size = new System.Drawing.Size(120, 23);
      this.lblLanguage4.TabIndex = 32;
      this.lblLanguage4.Text = "Display Language";
      // 
      // label19
      // 
      this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label19.Location = new System.Drawing.Point(280, 17);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(72, 23);
      this.label19.TabIndex = 31;
      this.label19.Text = "Language";
      // 
      // lblBaseForm4
      // 
      this.lblBaseForm4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.lblBaseForm4.Location = new System.Drawing.Point(120, 17);
      this.lblBaseForm4.Name = "lblBaseForm4";
      this.lblBaseForm4.Size = new System.Drawing.Size(96, 23);
      this.lblBaseForm4.TabIndex = 30;
      this.lblBaseForm4.Text = "Display Base";
      // 
      // label21
      // 
      this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label21.Location = new System.Drawing.Point(16, 17);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(72, 23);
      this.label21.TabIndex = 29;
      this.label21.Text = "Base Form";
      // 
      // tbcTarget
      // 
      this.tbcTarget.Controls.Add(this.tbpAEnglish);
      this.tbcTarget.Controls.Add(this.tbpAFrench);
      this.tbcTarget.Controls.Add(this.tbpAGerman);
      this.tbcTarget.Controls.Add(this.tbpAItalian);
      this.tbcTarget.Controls.Add(this.tbpASpanish);
      this.tbcTarget.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.tbcTarget.Location = new System.Drawing.Point(4, 96);
      this.tbcTarget.Name = "tbcTarget";
      this.tbcTarget.SelectedIndex = 0;
      this.tbcTarget.Size = new System.Drawing.Size(540, 232);
      this.tbcTarget.TabIndex = 0;
      // 
      // tbpAEnglish
      // 
      this.tbpAEnglish.Controls.Add(this.label7);
      this.tbpAEnglish.Controls.Add(this.ctlTBasicENG);
      this.tbpAEnglish.Location = new System.Drawing.Point(4, 24);
      this.tbpAEnglish.Name = "tbpAEnglish";
      this.tbpAEnglish.Size = new System.Drawing.Size(532, 204);
      this.tbpAEnglish.TabIndex = 0;
      this.tbpAEnglish.Text = "English";
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(352, 16);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(120, 16);
      this.label7.TabIndex = 3;
      this.label7.Text = "label7";
      this.label7.Visible = false;
      // 
      // ctlTBasicENG
      // 
      this.ctlTBasicENG.BaseForm = "";
      this.ctlTBasicENG.Gender = "";
      this.ctlTBasicENG.Location = new System.Drawing.Point(8, 8);
      this.ctlTBasicENG.LongDescription = "";
      this.ctlTBasicENG.Name = "ctlTBasicENG";
      this.ctlTBasicENG.POS = "";
      this.ctlTBasicENG.ShortDescription = "";
      this.ctlTBasicENG.Size = new System.Drawing.Size(512, 192);
      this.ctlTBasicENG.SourceLanguage = null;
      this.ctlTBasicENG.TabIndex = 2;
      this.ctlTBasicENG.TargetLanguage = null;
      // 
      // tbpAFrench
      // 
      this.tbpAFrench.Controls.Add(this.ctlLangBarFR1);
      this.tbpAFrench.Controls.Add(this.ctlTBasicFRA);
      this.tbpAFrench.Location = new System.Drawing.Point(4, 24);
      this.tbpAFrench.Name = "tbpAFrench";
      this.tbpAFrench.Size = new System.Drawing.Size(532, 204);
      this.tbpAFrench.TabIndex = 1;
      this.tbpAFrench.Text = "French";
      // 
      // ctlLangBarFR1
      // 
      this.ctlLangBarFR1.Location = new System.Drawing.Point(96, 16);
      this.ctlLangBarFR1.Name = "ctlLangBarFR1";
      this.ctlLangBarFR1.Size = new System.Drawing.Size(432, 28);
      this.ctlLangBarFR1.TabIndex = 4;
      // 
      // ctlTBasicFRA
      // 
      this.ctlTBasicFRA.BaseForm = "";
      this.ctlTBasicFRA.Gender = "";
      this.ctlTBasicFRA.Location = new System.Drawing.Point(8, 8);
      this.ctlTBasicFRA.LongDescription = "";
      this.ctlTBasicFRA.Name = "ctlTBasicFRA";
      this.ctlTBasicFRA.POS = "";
      this.ctlTBasicFRA.ShortDescription = "";
      this.ctlTBasicFRA.Size = new System.Drawing.Size(520, 192);
      this.ctlTBasicFRA.SourceLanguage = null;
      this.ctlTBasicFRA.TabIndex = 3;
      this.ctlTBasicFRA.TargetLanguage = null;
      // 
      // tbpAGerman
      // 
      this.tbpAGerman.Controls.Add(this.ctlLangBarDE1);
      this.tbpAGerman.Controls.Add(this.ctlTBasicGER);
      this.tbpAGerman.Location = new System.Drawing.Point(4, 24);
      this.tbpAGerman.Name = "tbpAGerman";
      this.tbpAGerman.Size = new System.Drawing.Size(532, 204);
      this.tbpAGerman.TabIndex = 4;
      this.tbpAGerman.Text = "German";
      // 
      // ctlLangBarDE1
      // 
      this.ctlLangBarDE1.Location = new System.Drawing.Point(368, 16);
      this.ctlLangBarDE1.Name = "ctlLangBarDE1";
      this.ctlLangBarDE1.Size = new System.Drawing.Size(120, 28);
      this.ctlLangBarDE1.TabIndex = 5;
      // 
      // ctlTBasicGER
      // 
      this.ctlTBasicGER.BaseForm = "";
      this.ctlTBasicGER.Gender = "";
      this.ctlTBasicGER.Location = new System.Drawing.Point(8, 8);
      this.ctlTBasicGER.LongDescription = "";
      this.ctlTBasicGER.Name = "ctlTBasicGER";
      this.ctlTBasicGER.POS = "";
      this.ctlTBasicGER.ShortDescription = "";
      this.ctlTBasicGER.Size = new System.Drawing.Size(512, 192);
      this.ctlTBasicGER.SourceLanguage = null;
      this.ctlTBasicGER.TabIndex = 4;
      this.ctlTBasicGER.TargetLanguage = null;
      // 
      // tbpAItalian
      // 
      this.tbpAItalian.Controls.Add(this.ctlLangBarIT1);
      this.tbpAItalian.Controls.Add(this.ctlTBasicITA);
      this.tbpAItalian.Location = new System.Drawing.Point(4, 24);
      this.tbpAItalian.Name = "tbpAItalian";
      this.tbpAItalian.Size = new System.Drawing.Size(532, 204);
      this.tbpAItalian.TabIndex = 2;
      this.tbpAItalian.Text = "Italian";
      // 
      // ctlLangBarIT1
      // 
      this.ctlLangBarIT1.Location = new System.Drawing.Point(256, 16);
      this.ctlLangBarIT1.Name = "ctlLangBarIT1";
      this.ctlLangBarIT1.Size = new System.Drawing.Size(264, 28);
      this.ctlLangBarIT1.TabIndex = 5;
      // 
      // ctlTBasicITA
      // 
      this.ctlTBasicITA.BaseForm = "";
      this.ctlTBasicITA.Gender = "";
      this.ctlTBasicITA.Location = new System.Drawing.Point(8, 8);
      this.ctlTBasicITA.LongDescription = "";
      this.ctlTBasicITA.Name = "ctlTBasicITA";
      this.ctlTBasicITA.POS = "";
      this.ctlTBasicITA.ShortDescription = "";
      this.ctlTBasicITA.Size = new System.Drawing.Size(512, 192);
      this.ctlTBasicITA.SourceLanguage = null;
      this.ctlTBasicITA.TabIndex = 4;
      this.ctlTBasicITA.TargetLanguage = null;
      // 
      // tbpASpanish
      // 
      this.tbpASpanish.Controls.Add(this.ctlLangBarES1);
      this.tbpASpanish.Controls.Add(this.ctlTBasicSPA);
      this.tbpASpanish.Location = new System.Drawing.Point(4, 24);
      this.tbpASpanish.Name = "tbpASpanish";
      this.tbpASpanish.Size = new System.Drawing.Size(532, 204);
      this.tbpASpanish.TabIndex = 3;
      this.tbpASpanish.Text = "Spanish";
      // 
      // ctlLangBarES1
      // 
      this.ctlLangBarES1.Location = new System.Drawing.Point(264, 16);
      this.ctlLangBarES1.Name = "ctlLangBarES1";
      this.ctlLangBarES1.Size = new System.Drawing.Size(240, 28);
      this.ctlLangBarES1.TabIndex = 5;
      // 
      // ctlTBasicSPA
      // 
      this.ctlTBasicSPA.BaseForm = "";
      this.ctlTBasicSPA.Gender = "";
      this.ctlTBasicSPA.Location = new System.Drawing.Point(8, 8);
      this.ctlTBasicSPA.LongDescription = "";
      this.ctlTBasicSPA.Name = "ctlTBasicSPA";
      this.ctlTBasicSPA.POS = "";
      this.ctlTBasicSPA.ShortDescription = "";
      this.ctlTBasicSPA.Size = new System.Drawing.Size(520, 192);
      this.ctlTBasicSPA.SourceLanguage = null;
      this.ctlTBasicSPA.TabIndex = 4;
      this.ctlTBasicSPA.TargetLanguage = null;
      // 
      // pnlConfirm
      // 
      this.pnlConfirm.Controls.Add(this.btnPrintDetails);
      this.pnlConfirm.Controls.Add(this.richTextBox2);
      this.pnlConfirm.Controls.Add(this.checkBox1);
      this.pnlConfirm.Controls.Add(this.lnkTargetEntries);
      this.pnlConfirm.Controls.Add(this.lnkSourceEntry);
      this.pnlConfirm.Controls.Add(this.label5);
      this.pnlConfirm.Location = new System.Drawing.Point(0, 55);
      this.pnlConfirm.Name = "pnlConfirm";
      this.pnlConfirm.Size = new System.Drawing.Size(550, 337);
      this.pnlConfirm.TabIndex = 23;
      // 
      // btnPrintDetails
      // 
      this.btnPrintDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.btnPrintDetails.Location = new System.Drawing.Point(392, 128);
      this.btnPrintDetails.Name = "btnPrintDetails";
      this.btnPrintDetails.Size = new System.Drawing.Size(96, 23);
      this.btnPrintDetails.TabIndex = 6;
      this.btnPrintDetails.Text = "Print Details";
      this.btnPrintDetails.Visible = false;
      this.btnPrintDetails.Click += new System.EventHandler(this.btnPrintDetails_Click);
      // 
      // richTextBox2
      // 
      this.richTextBox2.BackColor = System.Drawing.SystemColors.ControlLight;
      this.richTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.richTextBox2.Location = new System.Drawing.Point(16, 64);
      this.richTextBox2.Name = "richTextBox2";
      this.richTextBox2.Size = new System.Drawing.Size(360, 248);
      this.richTextBox2.TabIndex = 5;
      this.richTextBox2.Text = "Source Term:\r\n\tLanguage:\r\n\tPart of Speech:\r\n\tBase Form:\r\n\tGender:\r\n\tDefinitions\r\n" +
          "\t\tDef1\r\n\t\tDef2\r\nTranslations:\r\n\r\n" +
          "Translation:\r\n\tLanguage:\r\n\tPart of Speech:\t\r\n\tBase Form:\r\n\tGender:\r\n\tDefinition\r\n\r\n" +
          "Translation:\r\n\tLanguage:\r\n\tPart of Speech:\t\r\n\tBase Form:\r\n\tGender:\r\n\tDefinition\r\n\r\n" +
          "Translation:\r\n\tLanguage:\r\n\tPart of Speech:\t\r\n\tBase Form:\r\n\tGender:\r\n\tDefinition\r\n\r\n\t";
      // 
      // checkBox1
      // 
      this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.checkBox1.Location = new System.Drawing.Point(392, 77);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(128, 24);
      this.checkBox1.TabIndex = 4;
      this.checkBox1.Text = "Code Entries";
      this.checkBox1.Visible = false;
      // 
      // lnkTargetEntries
      // 
      this.lnkTargetEntries.Location = new System.Drawing.Point(400, 272);
      this.lnkTargetEntries.Name = "lnkTargetEntries";
      this.lnkTargetEntries.Size = new System.Drawing.Size(112, 23);
      this.lnkTargetEntries.TabIndex = 3;
      this.lnkTargetEntries.TabStop = true;
      this.lnkTargetEntries.Text = "View Target Entries";
      this.lnkTargetEntries.Visible = false;
      this.lnkTargetEntries.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTargetEntries_LinkClicked);
      // 
      // lnkSourceEntry
      // 
      this.lnkSourceEntry.Location = new System.Drawing.Point(400, 224);
      this.lnkSourceEntry.Name = "lnkSourceEntry";
      this.lnkSourceEntry.TabIndex = 2;
      this.lnkSourceEntry.TabStop = true;
      this.lnkSourceEntry.Text = "View Source Entry";
      this.lnkSourceEntry.Visible = false;
      this.lnkSourceEntry.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSourceEntry_LinkClicked);
      // 
      // label5
      // 
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
      this.label5.Location = new System.Drawing.Point(13, 12);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(520, 40);
      this.label5.TabIndex = 0;
      this.label5.Text = "You have entered the following information. Click on Finish button to create an e" +
          "ntry. Click on Back button to change the entered information. Click on Cancel bu" +
          "tton to cancel the entry.";
      // 
      // dataSet1
      // 
      this.dataSet1.DataSetName = "NewDataSet";
      this.dataSet1.Locale = new System.Globalization.CultureInfo("en-GB");
      this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.tblDef});
      // 
      // frmDictionaryWizard
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(552, 454);
      this.Controls.Add(this.btnFInish);
      this.Controls.Add(this.stbDict);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnNext);
      this.Controls.Add(this.btnBack);
      this.Controls.Add(this.pnlHeader);
      this.Controls.Add(this.pnlWelcome);
      this.Controls.Add(this.pnlConfirm);
      this.Controls.Add(this.pnlDefinitions);
      this.Controls.Add(this.pnlTarget);
      this.Controls.Add(this.pnlBasic);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmDictionaryWizard";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Dictionary Entry Creation Wizard";
      this.Load += new System.EventHandler(this.frmDictionaryWizard_Load);
      this.pnlWelcome.ResumeLayout(false);
      this.pnlBasic.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.pnlHeader.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlSL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlDT)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlEntry)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stbPnlPOS)).EndInit();
      this.pnlDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tblDef)).EndInit();
      this.pnlTarget.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.tbcTarget.ResumeLayout(false);
      this.tbpAEnglish.ResumeLayout(false);
      this.tbpAFrench.ResumeLayout(false);
      this.tbpAGerman.ResumeLayout(false);
      this.tbpAItalian.ResumeLayout(false);
      this.tbpASpanish.ResumeLayout(false);
      this.pnlConfirm.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Tab pages are copied into arrTControl before ShowHideTabs ever clears tbcTarget; without
    /// this copy, removed pages could not be restored. The array size of 5 matches the five
    /// designer tab pages.
    /// </summary>
    private void frmDictionaryWizard_Load(object sender, EventArgs e) {
      try {
        this.intCurrenPanelIndex = 1;
        this.arrTControl = new Control[5];
        this.tbcTarget.Controls.CopyTo(this.arrTControl, 0);
        this.ShowPanels();
      } catch(Exception ex) {
        MessageBox.Show(ex.Message);
      }
    }

    public string SourceWord {
      get { return m_SourceWord; }
      set { m_SourceWord = value; }
    }

    /// <summary>
    /// Runs after Next has already raised the step index, so each case checks the data of the step
    /// the user is leaving. For example, case 3 checks the source-term panel of step 2. On a failed
    /// check it lowers the index, shows the previous panel and returns. btnNext_Click then calls
    /// ShowPanels again with the same lowered index, so the user stays on that step.
    /// </summary>
    private void ValidationBeforeShowPanels() {
      switch(this.intCurrenPanelIndex) {
        case 3:
          if(this.ctlBasic2.SourceLanguage.Trim() == String.Empty) {
            MessageBox.Show("Please select the Source Language for the entry", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          if(this.ctlBasic2.POS == String.Empty) {
            MessageBox.Show("Please select the Part of Speech for this new entry", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          if(this.ctlBasic2.BaseForm.Trim() == String.Empty) {
            MessageBox.Show("Please enter the Base Form for this new entry", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          // A "Fixed Expression" base form may be up to 320 characters after trimming; every other
          // part of speech is limited to 80. For example, a 100-character noun is rejected, but a
          // 100-character fixed expression passes.
          if(this.ctlBasic2.POS == "Fixed Expression" && this.ctlBasic2.BaseForm.Trim().Length > 320) {
            MessageBox.Show("Length of the Base Form cannot be greater than 320 characters", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          if(this.ctlBasic2.POS != "Fixed Expression" && this.ctlBasic2.BaseForm.Trim().Length > 80) {
            MessageBox.Show("Length of the Base Form cannot be greater than 80 characters", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          // Looks up the source entry by base form, culture id, converted part of speech and the
          // first letter of the gender. If the entry exists, the user is sent back. If the lookup
          // throws, the error message is shown and the wizard still moves on, because the catch
          // falls through to break.
          try {
            _CDictionaryEntry = new Talnolia.TransClient.TDM.CDictionaryEntry();
            _TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
            _objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
            // MakeFirstUpper over ToLower turns a language name such as "FRENCH" into "French"
            // before GetCultureInfoId. GetFirstLetter reduces a gender such as "masculine" to "M".
            if(_CDictionaryEntry.IsSourceDictionaryEntryExist(CUserClientProperties.strEmailAddress, this.ctlBasic2.BaseForm.Trim(), _objLanguagePair.GetCultureInfoId(MakeFirstUpper(this.ctlBasic2.SourceLanguage.ToLower())), CTDMClientCommon.ConvertPOS(this.ctlBasic2.POS.ToUpper()), GetFirstLetter(this.ctlBasic2.Gender).ToUpper())) {
              MessageBox.Show("This entry already exists in your Dictionary", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
              this.intCurrenPanelIndex--;
              ShowPanels();
              return;
            }
          } catch(Exception ex) {
            MessageBox.Show(ex.Message);
          }
          break;
        case 4:
          // Cell (0,1) is row 0, column 1: the "Short Definition" column of the single grid row
          // that ShowPanels step 3 guarantees.
          DataGridCell dgCell = new DataGridCell(0, 1);
          if(dataGrid1[dgCell].ToString().Trim() == String.Empty) {
            MessageBox.Show("Please enter the Short Definition for the Source Term", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          if(dataGrid1[dgCell].ToString().Trim().Length > 60) {
            MessageBox.Show("Length of the Short Definition cannot be greater than 60 characters", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.intCurrenPanelIndex--;
            ShowPanels();
            return;
          }
          // Stores the short definition in the shared static field; steps 4 and 5 and the
          // definition dialogs read it from there.
          CUserClientProperties.strSourceShortDef = dataGrid1[dgCell].ToString();
          break;
        case 5:
          for(int i = 0; i < tbcTarget.Controls.Count; i++) {
            // Each tab page adds its label or language bar first and its ctlTBasic second, so
            // Controls[1] is the translation editor. The loop bound uses tbcTarget.Controls.Count,
            // which holds only the tabs ShowHideTabs kept (four tabs).
            ctlTBasic obj1 = (ctlTBasic)tbcTarget.TabPages[i].Controls[1];
            // A translation counts as started once it has a short description; from then on its
            // base form is required and limited to 320 or 80 characters, following the same
            // part-of-speech rule as the source.
            if(obj1.ShortDescription.Trim() != String.Empty) {
              if(obj1.BaseForm.Trim() == String.Empty) {
                MessageBox.Show("Please enter the Base Form for the " + tbcTarget.TabPages[i].Text + " Translation.", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _indexTabFocus = i;
                this.intCurrenPanelIndex--;
                ShowPanels();
                return;
              }
              if(obj1.POS == "Fixed Expression" && obj1.BaseForm.Trim().Length > 320) {
                MessageBox.Show("Length of the " + tbcTarget.TabPages[i].Text + " Base Form cannot be greater than 320 characters", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _indexTabFocus = i;
                this.intCurrenPanelIndex--;
                ShowPanels();
                return;
              }
              if(obj1.POS != "Fixed Expression" && obj1.BaseForm.Trim().Length > 80) {
                MessageBox.Show("Length of the " + tbcTarget.TabPages[i].Text + " Base Form cannot be greater than 80 characters", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _indexTabFocus = i;
                this.intCurrenPanelIndex--;
                ShowPanels();
                return;
              }
            }
            // A translation with a base form but no short description inherits the source short
            // definition from grid cell (0,1).
            if(obj1.BaseForm.Trim() != String.Empty && obj1.ShortDescription.Trim() == String.Empty) {
              DataGridCell dg = new DataGridCell(0, 1);
              obj1.ShortDescription = dataGrid1[dg].ToString();
            }
            if(obj1.BaseForm.Trim() != String.Empty && obj1.ShortDescription.Trim() != String.Empty) {
              try {
                _TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
                _objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
                _CDictionaryEntry = new Talnolia.TransClient.TDM.CDictionaryEntry();
                string lMapId, ShortDef;
                int lMode;

                // Asks whether this target entry already exists. The mode and map id it returns
                // are stored on the tab control and written later as the Mode and MapID attributes
                // of the Target element in the XML batch.
                _CDictionaryEntry.IsTargetDictionaryEntryExist(CUserClientProperties.strEmailAddress, obj1.BaseForm.Trim(), _objLanguagePair.GetCultureInfoId(MakeFirstUpper(obj1.SourceLanguage.ToLower())), CTDMClientCommon.ConvertPOS(obj1.POS.ToUpper()), GetFirstLetter(obj1.Gender).ToUpper(), obj1.ShortDescription, out lMode, out lMapId, out ShortDef);
                obj1.Mode = lMode.ToString();
                obj1.MapId = lMapId;
                // Mode "2" means an entry with a different stored definition was found. Answering
                // No replaces the typed definition with the stored one (ShortDef), so the existing
                // definition is kept.
                if(lMode.ToString() == "2") {

                  DialogResult result1;
                  result1 = MessageBox.Show("The entry " + obj1.BaseForm + " with the definition " + ShortDef + " already exists. Do you want to replace the definition: " + obj1.ShortDescription + "? ", "Talnolia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                  if(result1 == DialogResult.No) {
                    obj1.ShortDescription = ShortDef;
                  }
                }
              } catch(Exception ex) {
                MessageBox.Show(ex.Message);
              }
            }
          }
          break;
      }
    }

    /// <summary>
    /// Selects a tab by comparing the upper-cased text of the page at tabIndex with the five
    /// language names, then assigns the matching fixed tab-page field. A text that matches none of
    /// them leaves the selection unchanged.
    /// </summary>
    private void SetTabFocus(int tabIndex) {
      if(tbcTarget.TabPages[tabIndex].Text.ToUpper().ToString() == "ENGLISH") {
        this.tbcTarget.SelectedTab = this.tbpAEnglish;
      } else if(tbcTarget.TabPages[tabIndex].Text.ToUpper().ToString() == "FRENCH") {
        this.tbcTarget.SelectedTab = this.tbpAFrench;
      } else if(tbcTarget.TabPages[tabIndex].Text.ToUpper().ToString() == "GERMAN") {
        this.tbcTarget.SelectedTab = this.tbpAGerman;
      } else if(tbcTarget.TabPages[tabIndex].Text.ToUpper().ToString() == "SPANISH") {
        this.tbcTarget.SelectedTab = this.tbpASpanish;
      } else if(tbcTarget.TabPages[tabIndex].Text.ToUpper().ToString() == "ITALIAN") {
        this.tbcTarget.SelectedTab = this.tbpAItalian;
      }
    }

    /// <summary>
    /// First hides every panel, sends it to the back, disables Back and Next and shows the status
    /// bar. Then only the case for the current step turns on its own panel and buttons. Finish is
    /// disabled in steps 1 and 4, enabled in step 5, and left as it was in steps 2 and 3.
    /// </summary>
    private void ShowPanels() {
      this.pnlWelcome.Visible = false;
      this.pnlWelcome.SendToBack();
      this.pnlHeader.Visible = false;
      this.pnlHeader.SendToBack();
      this.pnlBasic.Visible = false;
      this.pnlBasic.SendToBack();
      this.pnlDefinitions.Visible = false;
      this.pnlDefinitions.SendToBack();
      this.pnlTarget.Visible = false;
      this.pnlTarget.SendToBack();
      this.pnlConfirm.Visible = false;
      this.pnlConfirm.SendToBack();
      this.btnBack.Enabled = false;
      this.btnNext.Enabled = false;
      this.stbDict.Visible = true;
      switch(this.intCurrenPanelIndex) {
        case 1:
          this.pnlWelcome.Visible = true;
          this.pnlWelcome.BringToFront();
          this.btnNext.Enabled = true;
          this.stbDict.Visible = false;
          this.btnFInish.Enabled = false;
          break;
        case 2:
          // Shows at most one language bar above the source-term editor. The choice depends on the
          // shared source LCID string; for "0x0809" and any unlisted value, all four bars stay
          // hidden.
          if(CUserClientProperties.strSourceLanguageLCID == "0x0809") {
            this.ctlLangBarDE2.Visible = false;
            this.ctlLangBarFR2.Visible = false;
            this.ctlLangBarIT2.Visible = false;
            this.ctlLangBarES2.Visible = false;
          }
          if(CUserClientProperties.strSourceLanguageLCID == "0x040C") {
            this.ctlLangBarDE2.Visible = false;
            this.ctlLangBarFR2.Visible = true;
            this.ctlLangBarIT2.Visible = false;
            this.ctlLangBarES2.Visible = false;
          }
          if(CUserClientProperties.strSourceLanguageLCID == "0x0407") {
            this.ctlLangBarDE2.Visible = true;
            this.ctlLangBarFR2.Visible = false;
            this.ctlLangBarIT2.Visible = false;
            this.ctlLangBarES2.Visible = false;
          }
          if(CUserClientProperties.strSourceLanguageLCID == "0x0C0A") {
            this.ctlLangBarDE2.Visible = false;
            this.ctlLangBarFR2.Visible = false;
            this.ctlLangBarIT2.Visible = false;
            this.ctlLangBarES2.Visible = true;
          }
          if(CUserClientProperties.strSourceLanguageLCID == "0x0410") {
            this.ctlLangBarDE2.Visible = false;
            this.ctlLangBarFR2.Visible = false;
            this.ctlLangBarIT2.Visible = true;
            this.ctlLangBarES2.Visible = false;
          }

          this.pnlHeader.Visible = true;
          this.pnlHeader.BringToFront();
          this.pnlBasic.Visible = true;
          this.pnlBasic.BringToFront();
          this.lblHeaderCaption.Text = "Source Term";

          this.btnBack.Enabled = true;
          this.btnNext.Enabled = true;
          break;
        case 3:
          this.pnlHeader.Visible = true;
          this.pnlHeader.BringToFront();
          this.pnlDefinitions.Visible = true;
          this.pnlDefinitions.BringToFront();
          this.m_POS = this.ctlBasic2.POS;
          this.m_SL = this.ctlBasic2.SourceLanguage;
          this.m_BF = this.ctlBasic2.BaseForm;
          this.m_Gender = this.ctlBasic2.Gender;
          this.lblHeaderCaption.Text = "Definition for Source Term";
          // Keeps the full base form for the View buttons, because the labels on steps 3 and 4
          // show it shortened.
          CUserClientProperties.strExpandedBaseFormResponse = ctlBasic2.BaseForm;

          // Base forms longer than 10 characters are cut for display. For example, "international"
          // (13 characters) is shown as "internatio ...".
          if(this.ctlBasic2.BaseForm.Trim().Length > 10) {
            this.lblBaseForm3.Text = ctlBasic2.BaseForm.Trim().Substring(0, 10) + " ...";
          } else {
            lblBaseForm3.Text = ctlBasic2.BaseForm.Trim();
          }
          this.lblLanguage3.Text = this.ctlBasic2.SourceLanguage;
          this.lblPartOfSpeech3.Text = this.ctlBasic2.POS;
          if(ctlBasic2.Gender != String.Empty) {
            this.lblGender3.Text = ctlBasic2.Gender;
          } else {
            this.lblGender3.Text = "Not Applicable";
          }
          // Temporarily allows adding a row so that the grid has exactly one row, then forbids
          // adding and deleting. Validation and button1_Click always read cell (0,1) of that row;
          // revisiting step 3 keeps the existing row.
          CurrencyManager curMgr = (CurrencyManager)(this.BindingContext[this.dataGrid1.DataSource]);
          ((DataView)curMgr.List).AllowNew = true;
          if(((DataView)curMgr.List).Count == 0) {
            ((DataView)curMgr.List).AddNew();
          }
          ((DataView)curMgr.List).AllowNew = false;
          ((DataView)curMgr.List).AllowDelete = false;
          this.dataGrid1.TableStyles[0].GridColumnStyles[1].Width = 400;

          this.btnBack.Enabled = true;
          this.btnNext.Enabled = true;
          break;
        case 4:
          this.pnlHeader.Visible = true;
          this.pnlHeader.BringToFront();
          this.pnlTarget.Visible = true;
          this.pnlTarget.BringToFront();
          this.btnFInish.Enabled = false;
          // Uses the m_SL value captured when step 3 was shown; that step always comes before step
          // 4. The tab set is then rebuilt from the strTLang value that PrepareTargetLanguages
          // just set.
          PrepareTargetLanguages(m_SL);
          ShowHideTabs(tbcTarget, arrTControl);
          this.m_POS = this.ctlBasic2.POS;
          this.m_SL = this.ctlBasic2.SourceLanguage;
          this.m_BF = this.ctlBasic2.BaseForm;
          this.m_Gender = this.ctlBasic2.Gender;
          this.lblHeaderCaption.Text = "Translations";

          if(ctlBasic2.BaseForm.Trim().Length > 10) {
            this.lblBaseForm4.Text = ctlBasic2.BaseForm.Trim().Substring(0, 10) + " ...";
          } else {
            lblBaseForm4.Text = ctlBasic2.BaseForm.Trim();
          }
          this.lblLanguage4.Text = this.ctlBasic2.SourceLanguage;
          this.lblPartOfSpeech4.Text = this.ctlBasic2.POS;
          if(CUserClientProperties.strSourceShortDef.Trim().Length > 10) {
            lblDefinition4.Text = CUserClientProperties.strSourceShortDef.Trim().Substring(0, 10) + " ...";
          } else {
            lblDefinition4.Text = CUserClientProperties.strSourceShortDef.Trim();
          }
          if(ctlBasic2.Gender != String.Empty) {
            this.lblGender4.Text = ctlBasic2.Gender;
          } else {
            this.lblGender4.Text = "Not Applicable";
          }
          SetTabFocus(_indexTabFocus);
          this.btnBack.Enabled = true;
          this.btnNext.Enabled = true;
          break;
        case 5:
          this.pnlHeader.Visible = true;
          this.pnlHeader.BringToFront();
          this.pnlConfirm.Visible = true;
          this.pnlConfirm.BringToFront();
          this.lblHeaderCaption.Text = "Confirmation";
          _TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
          _objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
          // Starts a new XML batch: a NewEntries root holding one Source element (with LCID and an
          // empty MapID) and a Target element for each translation that has a base form. Each
          // element wraps the Entry XML that CreateNewDictionaryEntry appends.
          _sb = new System.Text.StringBuilder();
          _sb.Append("<NewEntries>");
          _sb.Append("<Source LCID='" + _objLanguagePair.GetCultureInfoId(MakeFirstUpper(this.ctlBasic2.SourceLanguage.ToLower())) + "' MapID=''>");
          _lCongirmationString = "";
          _lCongirmationString += "Source Term:" + "\n";
          _lCongirmationString += "\t" + "Language:" + this.ctlBasic2.SourceLanguage + "\n";
          _lCongirmationString += "\t" + "Part of Speech:" + this.ctlBasic2.POS + "\n";
          _lCongirmationString += "\t" + "Base Form:" + this.ctlBasic2.BaseForm + "\n";
          _lCongirmationString += "\t" + "Short Definition:" + CUserClientProperties.strSourceShortDef + "\n";
          _lCongirmationString += "\t" + "Gender:" + this.ctlBasic2.Gender + "\n";
          _lCongirmationString += "\n";
          _lCongirmationString += "Translations:" + "\n";
          this.CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, _objLanguagePair.GetCultureInfoId(MakeFirstUpper(this.ctlBasic2.SourceLanguage.ToLower())), this.ctlBasic2.BaseForm, CTDMClientCommon.ConvertPOS(this.ctlBasic2.POS.ToUpper()), GetFirstLetter(this.ctlBasic2.Gender), CUserClientProperties.strSourceShortDef, CUserClientProperties.strSourceLongDef, String.Empty, "Source");
          _sb.Append("</Source>");
          // Every visible tab is listed in the confirmation text, even an empty one. Only tabs
          // with a non-empty base form are added to the XML batch.
          for(int i = 0; i < tbcTarget.Controls.Count; i++) {
            ctlTBasic objctlTBasic = (ctlTBasic)tbcTarget.TabPages[i].Controls[1];
            _lCongirmationString += "\t" + "Language:" + _objLanguagePair.GetLocalisedLanguage(objctlTBasic.TargetLanguage) + "\n";
            _lCongirmationString += "\t" + "Part of Speech:" + objctlTBasic.POS + "\n";
            _lCongirmationString += "\t" + "Base Form:" + objctlTBasic.BaseForm + "\n";
            _lCongirmationString += "\t" + "Short Definition:" + objctlTBasic.ShortDescription + "\n";
            _lCongirmationString += "\t" + "Gender:" + objctlTBasic.Gender + "\n";

            _lCongirmationString += "\n";

            if(objctlTBasic.BaseForm != String.Empty) {
              _sb.Append("<Target LCID='" + objctlTBasic.TargetLanguage + "' Mode='" + objctlTBasic.Mode + "' MapID='" + objctlTBasic.MapId + "'>");
              this.CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, objctlTBasic.TargetLanguage, objctlTBasic.BaseForm, CTDMClientCommon.ConvertPOS(objctlTBasic.POS.ToUpper()), GetFirstLetter(objctlTBasic.Gender), objctlTBasic.ShortDescription, objctlTBasic.LongDescription, String.Empty, "Target");
              _sb.Append("</Target>");
            }
          }
          _sb.Append("</NewEntries>");
          richTextBox2.Text = _lCongirmationString;
          this.btnBack.Enabled = true;
          this.btnNext.Enabled = false;
          this.btnFInish.Enabled = true;
          break;
      }
    }

    /// <summary>
    /// Upper-cases only the first character: "english" becomes "English". Strings of length 0 or 1
    /// are fully upper-cased, so "" stays "".
    /// </summary>
    private string MakeFirstUpper(string name) {
      if(name.Length <= 1) return name.ToUpper();
      char[] array = name.ToCharArray();
      array[0] = System.Char.ToUpper(array[0]);
      return new String(array);
    }

    /// <summary>
    /// Returns the first character upper-cased as a one-character string: "feminine" becomes "F".
    /// For length 0 or 1 it returns the whole upper-cased input, so "" gives "".
    /// </summary>
    private string GetFirstLetter(string name) {
      if(name.Length <= 1) return name.ToUpper();
      char[] array = name.ToCharArray();
      array[0] = System.Char.ToUpper(array[0]);
      return array[0].ToString();
    }

    /// <summary>
    /// Loads a fresh copy of NewDictionaryEntry.xml, using a path relative to the process's current
    /// directory, for each call, so values from one entry never carry over into the next. It fills
    /// the Entry node under NewEntries/Source or NewEntries/Target and appends that node's XML to
    /// _sb, which must already exist. If the node is not found, nothing is appended. Exceptions are
    /// passed up to the caller.
    /// </summary>
    public void CreateNewDictionaryEntry(string pEmailAddress, string pLCID, string pEntry, string pPos, string pGender, string pShortDef, string pLongDef, string pMapid, string pSourceTarget) {
      try {
        System.Xml.XmlDocument objXmlDocument = new System.Xml.XmlDocument();
        // A null XmlResolver stops the document from resolving external resources such as DTDs or
        // entities while it loads.
        objXmlDocument.XmlResolver = null;
        objXmlDocument.Load(@"NewDictionaryEntry.xml");
        System.Xml.XmlNode objEntryNode = objXmlDocument.SelectSingleNode("NewEntries/" + pSourceTarget + "/Entry");
        if(objEntryNode != null) {
          objEntryNode.Attributes["Type"].Value = "multi";
          objEntryNode.Attributes["WSDVer"].Value = "1";
          // The map id goes on the parent Source or Target element of the template, not on the
          // Entry itself.
          objEntryNode.ParentNode.Attributes["PMapId"].Value = pMapid;
          objEntryNode.Attributes["Level"].Value = "bas";
          objEntryNode.Attributes["Status"].Value = "0";
          objEntryNode.Attributes["POS"].Value = pPos;
          objEntryNode.Attributes["LCID"].Value = pLCID;
          // The template's layout is assumed here: Entry's first child holds the term text and its
          // Gender attribute. The first and last children of the last child's first child receive
          // the long and short definitions.
          objEntryNode.FirstChild.InnerText = pEntry;
          objEntryNode.FirstChild.Attributes["Gender"].Value = pGender;
          objEntryNode.LastChild.FirstChild.FirstChild.InnerText = pLongDef;
          objEntryNode.LastChild.FirstChild.LastChild.InnerText = pShortDef;
          _sb.Append(objEntryNode.OuterXml);
        }
      } catch(Exception ex) {
        throw ex;
      }

    }

    /// <summary>
    /// For the five known source language names, assigns the other four languages to strTLang. It
    /// also gives each of those four tab editors the source language, part of speech and an LCID
    /// string. For any other value nothing is assigned, and strTLang keeps its previous value.
    /// </summary>
    private void PrepareTargetLanguages(string strSL) {
      switch(strSL.ToUpper().ToString()) {
        case "ENGLISH":
          this.strTLang = "FRENCH;GERMAN;ITALIAN;SPANISH";
          // For French
          this.ctlTBasicFRA.SourceLanguage = m_SL;
          this.ctlTBasicFRA.POS = m_POS;
          this.ctlTBasicFRA.TargetLanguage = "0x040C";

          // For German
          this.ctlTBasicGER.SourceLanguage = m_SL;
          this.ctlTBasicGER.POS = m_POS;
          this.ctlTBasicGER.TargetLanguage = "0x0407";

          // For Italian
          this.ctlTBasicITA.SourceLanguage = m_SL;
          this.ctlTBasicITA.POS = m_POS;
          this.ctlTBasicITA.TargetLanguage = "0x0410";

          // For Spanish
          this.ctlTBasicSPA.SourceLanguage = m_SL;
          this.ctlTBasicSPA.POS = m_POS;
          this.ctlTBasicSPA.TargetLanguage = "0x0C0A";
          break;
        case "FRENCH":
          this.strTLang = "ENGLISH;GERMAN;ITALIAN;SPANISH";
          // For English
          this.ctlTBasicENG.SourceLanguage = m_SL;
          this.ctlTBasicENG.POS = m_POS;
          this.ctlTBasicENG.TargetLanguage = "0x0809";

          // For German
          this.ctlTBasicGER.SourceLanguage = m_SL;
          this.ctlTBasicGER.POS = m_POS;
          this.ctlTBasicGER.TargetLanguage = "0x0407";

          // For Italian
          this.ctlTBasicITA.SourceLanguage = m_SL;
          this.ctlTBasicITA.POS = m_POS;
          this.ctlTBasicITA.TargetLanguage = "0x0410";

          // For Spanish
          this.ctlTBasicSPA.SourceLanguage = m_SL;
          this.ctlTBasicSPA.POS = m_POS;
          this.ctlTBasicSPA.TargetLanguage = "0x0C0A";
          break;
        case "GERMAN":
          this.strTLang = "ENGLISH;FRENCH;ITALIAN;SPANISH";
          // For English
          this.ctlTBasicENG.SourceLanguage = m_SL;
          this.ctlTBasicENG.POS = m_POS;
          this.ctlTBasicENG.TargetLanguage = "0x0809";

          // For French
          this.ctlTBasicFRA.SourceLanguage = m_SL;
          this.ctlTBasicFRA.POS = m_POS;
          this.ctlTBasicFRA.TargetLanguage = "0x040C";

          // For Italian
          this.ctlTBasicITA.SourceLanguage = m_SL;
          this.ctlTBasicITA.POS = m_POS;
          this.ctlTBasicITA.TargetLanguage = "0x0410";

          // For Spanish
          this.ctlTBasicSPA.SourceLanguage = m_SL;
          this.ctlTBasicSPA.POS = m_POS;
          this.ctlTBasicSPA.TargetLanguage = "0x0C0A";
          break;
        case "ITALIAN":
          this.strTLang = "ENGLISH;FRENCH;GERMAN;SPANISH";
          // For English
          this.ctlTBasicENG.SourceLanguage = m_SL;
          this.ctlTBasicENG.POS = m_POS;
          this.ctlTBasicENG.TargetLanguage = "0x0809";

          // For French
          this.ctlTBasicFRA.SourceLanguage = m_SL;
          this.ctlTBasicFRA.POS = m_POS;
          this.ctlTBasicFRA.TargetLanguage = "0x040C";

          // For German
          this.ctlTBasicGER.SourceLanguage = m_SL;
          this.ctlTBasicGER.POS = m_POS;
          this.ctlTBasicGER.TargetLanguage = "0x0407";

          // For Spanish
          this.ctlTBasicSPA.SourceLanguage = m_SL;
          this.ctlTBasicSPA.POS = m_POS;
          this.ctlTBasicSPA.TargetLanguage = "0x0C0A";
          break;
        case "SPANISH":
          this.strTLang = "ENGLISH;FRENCH;GERMAN;ITALIAN";
          // For English
          this.ctlTBasicENG.SourceLanguage = m_SL;
          this.ctlTBasicENG.POS = m_POS;
          this.ctlTBasicENG.TargetLanguage = "0x0809";

          // For French
          this.ctlTBasicFRA.SourceLanguage = m_SL;
          this.ctlTBasicFRA.POS = m_POS;
          this.ctlTBasicFRA.TargetLanguage = "0x040C";

          // For German
          this.ctlTBasicGER.SourceLanguage = m_SL;
          this.ctlTBasicGER.POS = m_POS;
          this.ctlTBasicGER.TargetLanguage = "0x0407";

          // For Italian
          this.ctlTBasicITA.SourceLanguage = m_SL;
          this.ctlTBasicITA.POS = m_POS;
          this.ctlTBasicITA.TargetLanguage = "0x0410";
          break;
      }
    }

    /// <summary>
    /// Rebuilds the tab control from strTLang, adding pages in the listed order. For example,
    /// "FRENCH;GERMAN;ITALIAN;SPANISH" re-adds arrControl[1] to arrControl[4] and leaves English
    /// out. The control is hidden during the rebuild, so it is never shown half-built.
    /// </summary>
    private void ShowHideTabs(TabControl objTbc, Control[] arrControl) {
      string[] arrLang;
      arrLang = this.strTLang.Split(';');
      objTbc.Visible = false;
      objTbc.Controls.Clear();
      for(int i = 0; i <= arrLang.Length - 1; i++) {
        string lang = arrLang.GetValue(i).ToString();
        switch(lang) {
          case "ENGLISH":
            objTbc.Controls.Add(arrControl[0]);
            break;
          case "FRENCH":
            objTbc.Controls.Add(arrControl[1]);
            break;
          case "GERMAN":
            objTbc.Controls.Add(arrControl[2]);
            break;
          case "ITALIAN":
            objTbc.Controls.Add(arrControl[3]);
            break;
          case "SPANISH":
            objTbc.Controls.Add(arrControl[4]);
            break;
        }
      }
      objTbc.Visible = true;
    }

    /// <summary>
    /// The index is raised before validation runs, so validation checks the step being left; on
    /// failure, validation lowers the index again itself.
    /// </summary>
    private void btnNext_Click(object sender, EventArgs e) {
      this.intCurrenPanelIndex++;
      ValidationBeforeShowPanels();
      ShowPanels();
    }

    private void lblHeaderCaption_Click(object sender, EventArgs e) {

    }

    /// <summary>
    /// Back runs no validation, so values entered on later steps stay in their controls.
    /// </summary>
    private void btnBack_Click(object sender, EventArgs e) {
      this.intCurrenPanelIndex--;
      ShowPanels();
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.Close();
    }

    private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e) {

    }

    private void txtEntry_TextChanged(object sender, EventArgs e) {

    }

    private void cmbPOS_SelectedIndexChanged(object sender, EventArgs e) {

    }

    private void rbnNounBasic_CheckedChanged(object sender, EventArgs e) {

    }

    private void rbnNounExpert_CheckedChanged(object sender, EventArgs e) {

    }

    /// <summary>
    /// Sends the XML batch built at step 5 with the shared source LCID, using the entry object
    /// created during validation. The form closes whether or not the call succeeds; a failure only
    /// shows its message.
    /// </summary>
    private void btnFInish_Click(object sender, System.EventArgs e) {
      try {
        _CDictionaryEntry.CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, _sb.ToString());
      } catch(Exception ex) {
        MessageBox.Show(ex.Message);
      }
      this.Close();
    }

    private void btnAddMeaning_Click(object sender, EventArgs e) {
      frmDefinition frmDef = new frmDefinition();
      frmDef.ShowDialog();
      ListViewItem item = new ListViewItem();
      item.Text = "1";
      item.SubItems.Add(frmDef.strMultiMeaning);
    }

    private void btnRemoveMeaning_Click(object sender, EventArgs e) {

    }

    private void tbcTN_SelectedIndexChanged(object sender, EventArgs e) {

    }

    private void cmbPOS_SelectedIndexChanged_1(object sender, EventArgs e) {

    }

    private void txtEntry_TextChanged_1(object sender, EventArgs e) {

    }

    /// <summary>
    /// Opens the definition dialog with the grid's short definition and the shared long definition.
    /// If the dialog returns OK, the grid cell is set to whatever strSourceShortDef holds after the
    /// dialog has closed.
    /// </summary>
    private void button1_Click(object sender, EventArgs e) {
      try {
        DataGridCell dgCell = new DataGridCell(0, 1);
        frmDefinition frmDef = new frmDefinition(dataGrid1[dgCell].ToString(), CUserClientProperties.strSourceLongDef, "Source");
        frmDef.ShowDialog();
        if(frmDef.ViewMode == ViewExpDefinition.OK) {
          dataGrid1[dgCell] = CUserClientProperties.strSourceShortDef;
        }
      } catch(Exception ex) {
        MessageBox.Show(ex.Message);
      }
    }

    private void button2_Click(object sender, EventArgs e) {
      this.ShowAdvCoding(this.m_SL, 0, ctlBasic2.BaseForm);
    }

    private void panel1_Paint(object sender, PaintEventArgs e) {

    }
    private void ShowAdvCoding(string strLangId, int intEntryType, string strBF) {

    }

    private void button3_Click(object sender, EventArgs e) {
      this.ShowAdvCoding("ENGLISH", 1, ctlTBasicENG.BaseForm);
    }

    private void button6_Click(object sender, EventArgs e) {
      this.ShowAdvCoding("FRENCH", 1, ctlTBasicFRA.BaseForm);
    }
    private void button7_Click(object sender, EventArgs e) {
      this.ShowAdvCoding("GERMAN", 1, ctlTBasicGER.BaseForm);
    }

    private void button8_Click(object sender, EventArgs e) {
      this.ShowAdvCoding("ITALIAN", 1, ctlTBasicITA.BaseForm);
    }

    private void button9_Click(object sender, EventArgs e) {
      this.ShowAdvCoding("SPANISH", 1, ctlTBasicSPA.BaseForm);
    }

    private void lnkSourceEntry_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      MessageBox.Show("Source Entry Window");
    }

    private void lnkTargetEntries_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      MessageBox.Show("Target Entries Window");
    }

    private void button3_Click_1(object sender, EventArgs e) {
      // Shows the source short and long definitions saved at step 3 from the translations step.
      frmDefinition frmDef = new frmDefinition(CUserClientProperties.strSourceShortDef, CUserClientProperties.strSourceLongDef, "", true);
      frmDef.ShowDialog();
    }

    private void pnlDefinitions_Paint(object sender, PaintEventArgs e) {

    }

    private void btnPrintDetails_Click(object sender, EventArgs e) {
    }

    private void button3_Click_2(object sender, EventArgs e) {
      // Shows the full source base form stored in strExpandedBaseFormResponse at step 3, which the
      // step 4 label shortens.
      frmExpBaseForm frmBF = new frmExpBaseForm(CUserClientProperties.strExpandedBaseFormResponse.ToString(), true);
      frmBF.ShowDialog();
    }


    private void button4_Click(object sender, EventArgs e) {
      // Same as the step 4 View button, but on the definitions panel: it opens the full source
      // base form that lblBaseForm3 shortens.
      frmExpBaseForm frmBF = new frmExpBaseForm(CUserClientProperties.strExpandedBaseFormResponse.ToString(), true);
      frmBF.ShowDialog();
    }
  }
}
