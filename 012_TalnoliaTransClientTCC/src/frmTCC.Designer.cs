using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

using Microsoft.Office.Interop.Word;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using Talnolia.Common;

using office = Microsoft.Office.Core;

namespace Talnolia.TransClient.TCC
{
	public partial class frmTCC : System.Windows.Forms.Form
	{
        /// <summary>
        /// Form starts fully transparent and off the taskbar; timers are wired here but not
        /// started.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmTCC));
            this.timerTCC = new System.Windows.Forms.Timer(this.components);
            this.TabControl = new System.Windows.Forms.TabControl();
            this.tabDragAndDrop = new System.Windows.Forms.TabPage();
            this.XofY = new System.Windows.Forms.Label();
            this.progressBarXofY = new System.Windows.Forms.ProgressBar();
            this.ChkCheckAll = new System.Windows.Forms.CheckBox();
            this.btnDocumentRestoreDefaults = new System.Windows.Forms.Button();
            this.CboDocumentAllowAlternateTranalation = new System.Windows.Forms.CheckBox();
            this.CboDocumentFormality = new System.Windows.Forms.ComboBox();
            this.CboDocumentDictionaryProfile = new System.Windows.Forms.ComboBox();
            this.LblDocDictProfile = new System.Windows.Forms.Label();
            this.CboDocumentTargetLanguage = new System.Windows.Forms.ComboBox();
            this.CboDocumentSourceLanguage = new System.Windows.Forms.ComboBox();
            this.LblDocFormality = new System.Windows.Forms.Label();
            this.LblDocTarget = new System.Windows.Forms.Label();
            this.LblDocSource = new System.Windows.Forms.Label();
            this.GrdDocument = new System.Windows.Forms.DataGrid();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.BtnUploadToCS = new System.Windows.Forms.Button();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.tabDownloadStatus = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.BtnDictionaryDownload = new System.Windows.Forms.Button();
            this.ChkCSD = new System.Windows.Forms.CheckBox();
            this.ChkDSD = new System.Windows.Forms.CheckBox();
            this.ChkUSD = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CboHDWInstallDictionary = new System.Windows.Forms.ComboBox();
            this.TxtDictionaryDownloadInterval = new System.Windows.Forms.NumericUpDown();
            this.btnApplySettings = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TxtJobStatusTimeInterval = new System.Windows.Forms.NumericUpDown();
            this.cboHMS = new System.Windows.Forms.ComboBox();
            this.tabProperty = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblIETranslatedFilePath = new System.Windows.Forms.Label();
            this.btnTranslatedWebFilePath = new System.Windows.Forms.Button();
            this.chkDetectLanguage = new System.Windows.Forms.CheckBox();
            this.chkPropertyNotifyMeImmediately = new System.Windows.Forms.CheckBox();
            this.btnPropertySave = new System.Windows.Forms.Button();
            this.BtnRestoreDefaults = new System.Windows.Forms.Button();
            this.CboPropertyFormality = new System.Windows.Forms.ComboBox();
            this.LblFormality = new System.Windows.Forms.Label();
            this.CboPropertyDictionaryProfile = new System.Windows.Forms.ComboBox();
            this.ChkPropertyAllowAlternateTranslation = new System.Windows.Forms.CheckBox();
            this.LblDictionaryProfile = new System.Windows.Forms.Label();
            this.LstPropertyDocumentSize = new System.Windows.Forms.NumericUpDown();
            this.lblMaximumSizeOfDocument = new System.Windows.Forms.Label();
            this.lblDestLang = new System.Windows.Forms.Label();
            this.lblSrcLang = new System.Windows.Forms.Label();
            this.CboPropertyTargetLanguage = new System.Windows.Forms.ComboBox();
            this.CboPropertySourceLanguage = new System.Windows.Forms.ComboBox();
            this.ChkPropertyUseTranslationService = new System.Windows.Forms.CheckBox();
            this.tabJobStatus = new System.Windows.Forms.TabPage();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.GrdJobStatus = new System.Windows.Forms.DataGrid();
            this.JobStatusTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.Document = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridTextBoxColumn();
            this.JobType = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridTextBoxColumn();
            this.BtnRefresh = new System.Windows.Forms.Button();
            this.LblLogOnUserReadOnly = new System.Windows.Forms.Label();
            this.LblLogOnUser = new System.Windows.Forms.Label();
            this.timerDictionaryDownloadInterval = new System.Windows.Forms.Timer(this.components);
            this.GrdJobsToUpload = new System.Windows.Forms.DataGrid();
            this.timerUploadAddInJobs = new System.Windows.Forms.Timer(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemOpen = new System.Windows.Forms.MenuItem();
            this.menuItemClose = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemAboutUs = new System.Windows.Forms.MenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.TabControl.SuspendLayout();
            this.tabDragAndDrop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdDocument)).BeginInit();
            this.tabDownloadStatus.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtDictionaryDownloadInterval)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TxtJobStatusTimeInterval)).BeginInit();
            this.tabProperty.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LstPropertyDocumentSize)).BeginInit();
            this.tabJobStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdJobStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdJobsToUpload)).BeginInit();
            this.SuspendLayout();
            // 
            // timerTCC
            // 
            this.timerTCC.Interval = 3000;
            this.timerTCC.Tick += new System.EventHandler(this.timerTCC_Tick);
            // 
            // TabControl
            // 
            this.TabControl.CausesValidation = false;
            this.TabControl.Controls.Add(this.tabDragAndDrop);
            this.TabControl.Controls.Add(this.tabDownloadStatus);
            this.TabControl.Controls.Add(this.tabProperty);
            this.TabControl.Controls.Add(this.tabJobStatus);
            this.TabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.TabControl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.TabControl.ItemSize = new System.Drawing.Size(62, 18);
            this.TabControl.Location = new System.Drawing.Point(8, 40);
            this.TabControl.Multiline = true;
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.TabControl, false);
            this.TabControl.Size = new System.Drawing.Size(536, 344);
            this.TabControl.TabIndex = 17;
            this.TabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabControl_KeyDown);
            // 
            // tabDragAndDrop
            // 
            this.tabDragAndDrop.BackColor = System.Drawing.SystemColors.Control;
            this.tabDragAndDrop.CausesValidation = false;
            this.tabDragAndDrop.Controls.Add(this.XofY);
            this.tabDragAndDrop.Controls.Add(this.progressBarXofY);
            this.tabDragAndDrop.Controls.Add(this.ChkCheckAll);
            this.tabDragAndDrop.Controls.Add(this.btnDocumentRestoreDefaults);
            this.tabDragAndDrop.Controls.Add(this.CboDocumentAllowAlternateTranalation);
            this.tabDragAndDrop.Controls.Add(this.CboDocumentFormality);
            this.tabDragAndDrop.Controls.Add(this.CboDocumentDictionaryProfile);
            this.tabDragAndDrop.Controls.Add(this.LblDocDictProfile);
            this.tabDragAndDrop.Controls.Add(this.CboDocumentTargetLanguage);
            this.tabDragAndDrop.Controls.Add(this.CboDocumentSourceLanguage);
            this.tabDragAndDrop.Controls.Add(this.LblDocFormality);
            this.tabDragAndDrop.Controls.Add(this.LblDocTarget);
            this.tabDragAndDrop.Controls.Add(this.LblDocSource);
            this.tabDragAndDrop.Controls.Add(this.GrdDocument);
            this.tabDragAndDrop.Controls.Add(this.BtnDelete);
            this.tabDragAndDrop.Controls.Add(this.BtnUploadToCS);
            this.tabDragAndDrop.Controls.Add(this.BtnBrowse);
            this.helpProvider1.SetHelpNavigator(this.tabDragAndDrop, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetHelpString(this.tabDragAndDrop, "Document.htm");
            this.tabDragAndDrop.Location = new System.Drawing.Point(4, 22);
            this.tabDragAndDrop.Name = "tabDragAndDrop";
            this.helpProvider1.SetShowHelp(this.tabDragAndDrop, true);
            this.tabDragAndDrop.Size = new System.Drawing.Size(528, 318);
            this.tabDragAndDrop.TabIndex = 2;
            this.tabDragAndDrop.Text = "Document";
            // 
            // XofY
            // 
            this.XofY.CausesValidation = false;
            this.XofY.Enabled = false;
            this.XofY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.XofY.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.XofY.Location = new System.Drawing.Point(368, 304);
            this.XofY.Name = "XofY";
            this.helpProvider1.SetShowHelp(this.XofY, false);
            this.XofY.Size = new System.Drawing.Size(144, 8);
            this.XofY.TabIndex = 26;
            this.XofY.Visible = false;
            // 
            // progressBarXofY
            // 
            this.progressBarXofY.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBarXofY.Location = new System.Drawing.Point(-8, 296);
            this.progressBarXofY.Name = "progressBarXofY";
            this.helpProvider1.SetShowHelp(this.progressBarXofY, false);
            this.progressBarXofY.Size = new System.Drawing.Size(544, 23);
            this.progressBarXofY.Step = 1;
            this.progressBarXofY.TabIndex = 25;
            // 
            // ChkCheckAll
            // 
            this.ChkCheckAll.CausesValidation = false;
            this.ChkCheckAll.Checked = true;
            this.ChkCheckAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkCheckAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkCheckAll.Location = new System.Drawing.Point(58, 8);
            this.ChkCheckAll.Name = "ChkCheckAll";
            this.helpProvider1.SetShowHelp(this.ChkCheckAll, false);
            this.ChkCheckAll.Size = new System.Drawing.Size(222, 16);
            this.ChkCheckAll.TabIndex = 2;
            this.ChkCheckAll.Tag = "";
            this.ChkCheckAll.Text = "Select all documents";
            this.ChkCheckAll.CheckedChanged += new System.EventHandler(this.ChkCheckAll_CheckedChanged);
            // 
            // btnDocumentRestoreDefaults
            // 
            this.btnDocumentRestoreDefaults.CausesValidation = false;
            this.btnDocumentRestoreDefaults.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDocumentRestoreDefaults.Location = new System.Drawing.Point(268, 264);
            this.btnDocumentRestoreDefaults.Name = "btnDocumentRestoreDefaults";
            this.helpProvider1.SetShowHelp(this.btnDocumentRestoreDefaults, false);
            this.btnDocumentRestoreDefaults.Size = new System.Drawing.Size(120, 23);
            this.btnDocumentRestoreDefaults.TabIndex = 10;
            this.btnDocumentRestoreDefaults.Text = "&Restore Defaults";
            this.btnDocumentRestoreDefaults.Click += new System.EventHandler(this.btnDocumentRestoreDefaults_Click);
            // 
            // CboDocumentAllowAlternateTranalation
            // 
            this.CboDocumentAllowAlternateTranalation.CausesValidation = false;
            this.CboDocumentAllowAlternateTranalation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CboDocumentAllowAlternateTranalation.Location = new System.Drawing.Point(24, 232);
            this.CboDocumentAllowAlternateTranalation.Name = "CboDocumentAllowAlternateTranalation";
            this.helpProvider1.SetShowHelp(this.CboDocumentAllowAlternateTranalation, false);
            this.CboDocumentAllowAlternateTranalation.Size = new System.Drawing.Size(208, 16);
            this.CboDocumentAllowAlternateTranalation.TabIndex = 7;
            this.CboDocumentAllowAlternateTranalation.Text = "Display Alternative Translations";
            this.CboDocumentAllowAlternateTranalation.CheckedChanged += new System.EventHandler(this.CboDocumentAllowAlternateTranalation_CheckedChanged);
            // 
            // CboDocumentFormality
            // 
            this.CboDocumentFormality.CausesValidation = false;
            this.CboDocumentFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboDocumentFormality.ItemHeight = 13;
            this.CboDocumentFormality.Items.AddRange(new object[] {
            "Formal",
            "Informal"});
            this.CboDocumentFormality.Location = new System.Drawing.Point(396, 200);
            this.CboDocumentFormality.Name = "CboDocumentFormality";
            this.helpProvider1.SetShowHelp(this.CboDocumentFormality, false);
            this.CboDocumentFormality.Size = new System.Drawing.Size(120, 21);
            this.CboDocumentFormality.TabIndex = 6;
            this.CboDocumentFormality.SelectedIndexChanged += new System.EventHandler(this.CboDocumentFormality_SelectedIndexChanged);
            // 
            // CboDocumentDictionaryProfile
            // 
            this.CboDocumentDictionaryProfile.CausesValidation = false;
            this.CboDocumentDictionaryProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboDocumentDictionaryProfile.ItemHeight = 13;
            this.CboDocumentDictionaryProfile.Location = new System.Drawing.Point(140, 200);
            this.CboDocumentDictionaryProfile.Name = "CboDocumentDictionaryProfile";
            this.helpProvider1.SetShowHelp(this.CboDocumentDictionaryProfile, false);
            this.CboDocumentDictionaryProfile.Size = new System.Drawing.Size(120, 21);
            this.CboDocumentDictionaryProfile.TabIndex = 5;
            this.CboDocumentDictionaryProfile.SelectedIndexChanged += new System.EventHandler(this.CboDocumentDictionaryProfile_SelectedIndexChanged);
            // 
            // LblDocDictProfile
            // 
            this.LblDocDictProfile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDocDictProfile.Location = new System.Drawing.Point(12, 200);
            this.LblDocDictProfile.Name = "LblDocDictProfile";
            this.helpProvider1.SetShowHelp(this.LblDocDictProfile, false);
            this.LblDocDictProfile.Size = new System.Drawing.Size(120, 23);
            this.LblDocDictProfile.TabIndex = 24;
            this.LblDocDictProfile.Text = "Dictionary Profile";
            // 
            // CboDocumentTargetLanguage
            // 
            this.CboDocumentTargetLanguage.CausesValidation = false;
            this.CboDocumentTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboDocumentTargetLanguage.ItemHeight = 13;
            this.CboDocumentTargetLanguage.Location = new System.Drawing.Point(396, 168);
            this.CboDocumentTargetLanguage.Name = "CboDocumentTargetLanguage";
            this.helpProvider1.SetShowHelp(this.CboDocumentTargetLanguage, false);
            this.CboDocumentTargetLanguage.Size = new System.Drawing.Size(120, 21);
            this.CboDocumentTargetLanguage.TabIndex = 4;
            this.CboDocumentTargetLanguage.SelectedIndexChanged += new System.EventHandler(this.CboDocumentTargetLanguage_SelectedIndexChanged);
            // 
            // CboDocumentSourceLanguage
            // 
            this.CboDocumentSourceLanguage.CausesValidation = false;
            this.CboDocumentSourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboDocumentSourceLanguage.ItemHeight = 13;
            this.CboDocumentSourceLanguage.Location = new System.Drawing.Point(140, 168);
            this.CboDocumentSourceLanguage.Name = "CboDocumentSourceLanguage";
            this.helpProvider1.SetShowHelp(this.CboDocumentSourceLanguage, false);
            this.CboDocumentSourceLanguage.Size = new System.Drawing.Size(120, 21);
            this.CboDocumentSourceLanguage.TabIndex = 3;
            this.CboDocumentSourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CboDocumentSourceLanguage_SelectedIndexChanged);
            // 
            // LblDocFormality
            // 
            this.LblDocFormality.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDocFormality.Location = new System.Drawing.Point(268, 200);
            this.LblDocFormality.Name = "LblDocFormality";
            this.helpProvider1.SetShowHelp(this.LblDocFormality, false);
            this.LblDocFormality.Size = new System.Drawing.Size(120, 23);
            this.LblDocFormality.TabIndex = 20;
            this.LblDocFormality.Text = "Formality";
            this.LblDocFormality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblDocTarget
            // 
            this.LblDocTarget.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDocTarget.Location = new System.Drawing.Point(268, 168);
            this.LblDocTarget.Name = "LblDocTarget";
            this.helpProvider1.SetShowHelp(this.LblDocTarget, false);
            this.LblDocTarget.Size = new System.Drawing.Size(120, 23);
            this.LblDocTarget.TabIndex = 19;
            this.LblDocTarget.Text = "Target Language";
            this.LblDocTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblDocSource
            // 
            this.LblDocSource.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDocSource.Location = new System.Drawing.Point(12, 168);
            this.LblDocSource.Name = "LblDocSource";
            this.helpProvider1.SetShowHelp(this.LblDocSource, false);
            this.LblDocSource.Size = new System.Drawing.Size(120, 23);
            this.LblDocSource.TabIndex = 18;
            this.LblDocSource.Text = "Source Language";
            this.LblDocSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GrdDocument
            // 
            this.GrdDocument.AllowSorting = false;
            this.GrdDocument.CaptionVisible = false;
            this.GrdDocument.CausesValidation = false;
            this.GrdDocument.DataMember = "";
            this.GrdDocument.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.GrdDocument.Location = new System.Drawing.Point(8, 32);
            this.GrdDocument.Name = "GrdDocument";
            this.GrdDocument.PreferredRowHeight = 20;
            this.helpProvider1.SetShowHelp(this.GrdDocument, false);
            this.GrdDocument.Size = new System.Drawing.Size(512, 128);
            this.GrdDocument.TabIndex = 3;
            this.GrdDocument.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdDocument_MouseDown);
            this.GrdDocument.DoubleClick += new System.EventHandler(this.GrdDocument_DoubleClick);
            this.GrdDocument.CurrentCellChanged += new System.EventHandler(this.GrdDocument_CurrentCellChanged);
            this.GrdDocument.Click += new System.EventHandler(this.GrdDocument_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.CausesValidation = false;
            this.BtnDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnDelete.Location = new System.Drawing.Point(140, 264);
            this.BtnDelete.Name = "BtnDelete";
            this.helpProvider1.SetShowHelp(this.BtnDelete, false);
            this.BtnDelete.Size = new System.Drawing.Size(120, 23);
            this.BtnDelete.TabIndex = 9;
            this.BtnDelete.Text = "&Delete";
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // BtnUploadToCS
            // 
            this.BtnUploadToCS.CausesValidation = false;
            this.BtnUploadToCS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnUploadToCS.Location = new System.Drawing.Point(12, 264);
            this.BtnUploadToCS.Name = "BtnUploadToCS";
            this.helpProvider1.SetShowHelp(this.BtnUploadToCS, false);
            this.BtnUploadToCS.Size = new System.Drawing.Size(120, 23);
            this.BtnUploadToCS.TabIndex = 8;
            this.BtnUploadToCS.Text = "&Translate";
            this.BtnUploadToCS.Click += new System.EventHandler(this.BtnUploadToCS_Click);
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.CausesValidation = false;
            this.BtnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnBrowse.Location = new System.Drawing.Point(396, 264);
            this.BtnBrowse.Name = "BtnBrowse";
            this.helpProvider1.SetShowHelp(this.BtnBrowse, false);
            this.BtnBrowse.Size = new System.Drawing.Size(120, 23);
            this.BtnBrowse.TabIndex = 11;
            this.BtnBrowse.Text = "Select &Files";
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // tabDownloadStatus
            // 
            this.tabDownloadStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tabDownloadStatus.CausesValidation = false;
            this.tabDownloadStatus.Controls.Add(this.groupBox4);
            this.tabDownloadStatus.Controls.Add(this.groupBox2);
            this.tabDownloadStatus.Controls.Add(this.groupBox1);
            this.helpProvider1.SetHelpNavigator(this.tabDownloadStatus, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetHelpString(this.tabDownloadStatus, "DictionaryDownoad.htm");
            this.tabDownloadStatus.Location = new System.Drawing.Point(4, 22);
            this.tabDownloadStatus.Name = "tabDownloadStatus";
            this.helpProvider1.SetShowHelp(this.tabDownloadStatus, true);
            this.tabDownloadStatus.Size = new System.Drawing.Size(528, 318);
            this.tabDownloadStatus.TabIndex = 1;
            this.tabDownloadStatus.Text = "Dictionary Download";
            this.tabDownloadStatus.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.CausesValidation = false;
            this.groupBox4.Controls.Add(this.BtnDictionaryDownload);
            this.groupBox4.Controls.Add(this.ChkCSD);
            this.groupBox4.Controls.Add(this.ChkDSD);
            this.groupBox4.Controls.Add(this.ChkUSD);
            this.groupBox4.Location = new System.Drawing.Point(40, 16);
            this.groupBox4.Name = "groupBox4";
            this.helpProvider1.SetShowHelp(this.groupBox4, false);
            this.groupBox4.Size = new System.Drawing.Size(440, 128);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Dictionary Download";
            // 
            // BtnDictionaryDownload
            // 
            this.BtnDictionaryDownload.CausesValidation = false;
            this.BtnDictionaryDownload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnDictionaryDownload.Location = new System.Drawing.Point(264, 56);
            this.BtnDictionaryDownload.Name = "BtnDictionaryDownload";
            this.helpProvider1.SetShowHelp(this.BtnDictionaryDownload, false);
            this.BtnDictionaryDownload.Size = new System.Drawing.Size(120, 23);
            this.BtnDictionaryDownload.TabIndex = 13;
            this.BtnDictionaryDownload.Text = "Down&load";
            this.BtnDictionaryDownload.Click += new System.EventHandler(this.BtnDictionaryDownload_Click);
            // 
            // ChkCSD
            // 
            this.ChkCSD.CausesValidation = false;
            this.ChkCSD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkCSD.Location = new System.Drawing.Point(24, 88);
            this.ChkCSD.Name = "ChkCSD";
            this.helpProvider1.SetShowHelp(this.ChkCSD, false);
            this.ChkCSD.Size = new System.Drawing.Size(224, 24);
            this.ChkCSD.TabIndex = 12;
            this.ChkCSD.Text = "Corporate Specific Dictionary";
            // 
            // ChkDSD
            // 
            this.ChkDSD.CausesValidation = false;
            this.ChkDSD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkDSD.Location = new System.Drawing.Point(24, 56);
            this.ChkDSD.Name = "ChkDSD";
            this.helpProvider1.SetShowHelp(this.ChkDSD, false);
            this.ChkDSD.Size = new System.Drawing.Size(224, 24);
            this.ChkDSD.TabIndex = 11;
            this.ChkDSD.Text = "Domain Specific Dictionary";
            // 
            // ChkUSD
            // 
            this.ChkUSD.CausesValidation = false;
            this.ChkUSD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkUSD.Location = new System.Drawing.Point(24, 24);
            this.ChkUSD.Name = "ChkUSD";
            this.helpProvider1.SetShowHelp(this.ChkUSD, false);
            this.ChkUSD.Size = new System.Drawing.Size(224, 24);
            this.ChkUSD.TabIndex = 10;
            this.ChkUSD.Text = "User Specific Dictionary";
            // 
            // groupBox2
            // 
            this.groupBox2.CausesValidation = false;
            this.groupBox2.Controls.Add(this.CboHDWInstallDictionary);
            this.groupBox2.Controls.Add(this.TxtDictionaryDownloadInterval);
            this.groupBox2.Controls.Add(this.btnApplySettings);
            this.groupBox2.Location = new System.Drawing.Point(40, 160);
            this.groupBox2.Name = "groupBox2";
            this.helpProvider1.SetShowHelp(this.groupBox2, false);
            this.groupBox2.Size = new System.Drawing.Size(440, 56);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Set Dictionary Download Interval";
            // 
            // CboHDWInstallDictionary
            // 
            this.CboHDWInstallDictionary.CausesValidation = false;
            this.CboHDWInstallDictionary.ItemHeight = 13;
            this.CboHDWInstallDictionary.Items.AddRange(new object[] {
            "Hour",
            "Days",
            "Weeks"});
            this.CboHDWInstallDictionary.Location = new System.Drawing.Point(56, 24);
            this.CboHDWInstallDictionary.Name = "CboHDWInstallDictionary";
            this.helpProvider1.SetShowHelp(this.CboHDWInstallDictionary, false);
            this.CboHDWInstallDictionary.Size = new System.Drawing.Size(80, 21);
            this.CboHDWInstallDictionary.TabIndex = 20;
            this.CboHDWInstallDictionary.Text = "< Select >";
            this.CboHDWInstallDictionary.SelectedIndexChanged += new System.EventHandler(this.CboHDWInstallDictionary_SelectedIndexChanged);
            // 
            // TxtDictionaryDownloadInterval
            // 
            this.TxtDictionaryDownloadInterval.CausesValidation = false;
            this.TxtDictionaryDownloadInterval.Location = new System.Drawing.Point(136, 24);
            this.TxtDictionaryDownloadInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TxtDictionaryDownloadInterval.Name = "TxtDictionaryDownloadInterval";
            this.helpProvider1.SetShowHelp(this.TxtDictionaryDownloadInterval, false);
            this.TxtDictionaryDownloadInterval.Size = new System.Drawing.Size(48, 20);
            this.TxtDictionaryDownloadInterval.TabIndex = 21;
            this.TxtDictionaryDownloadInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TxtDictionaryDownloadInterval.ValueChanged += new System.EventHandler(this.TxtDictionaryDownloadInterval_ValueChanged);
            // 
            // btnApplySettings
            // 
            this.btnApplySettings.CausesValidation = false;
            this.btnApplySettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnApplySettings.Location = new System.Drawing.Point(264, 24);
            this.btnApplySettings.Name = "btnApplySettings";
            this.helpProvider1.SetShowHelp(this.btnApplySettings, false);
            this.btnApplySettings.Size = new System.Drawing.Size(120, 23);
            this.btnApplySettings.TabIndex = 25;
            this.btnApplySettings.Text = "&Apply";
            this.btnApplySettings.Click += new System.EventHandler(this.btnApplySettings_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.CausesValidation = false;
            this.groupBox1.Controls.Add(this.TxtJobStatusTimeInterval);
            this.groupBox1.Controls.Add(this.cboHMS);
            this.groupBox1.Location = new System.Drawing.Point(40, 224);
            this.groupBox1.Name = "groupBox1";
            this.helpProvider1.SetShowHelp(this.groupBox1, false);
            this.groupBox1.Size = new System.Drawing.Size(440, 56);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set Job Status Interval";
            this.groupBox1.Visible = false;
            // 
            // TxtJobStatusTimeInterval
            // 
            this.TxtJobStatusTimeInterval.CausesValidation = false;
            this.TxtJobStatusTimeInterval.Location = new System.Drawing.Point(136, 24);
            this.TxtJobStatusTimeInterval.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.TxtJobStatusTimeInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TxtJobStatusTimeInterval.Name = "TxtJobStatusTimeInterval";
            this.helpProvider1.SetShowHelp(this.TxtJobStatusTimeInterval, false);
            this.TxtJobStatusTimeInterval.Size = new System.Drawing.Size(48, 20);
            this.TxtJobStatusTimeInterval.TabIndex = 19;
            this.TxtJobStatusTimeInterval.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.TxtJobStatusTimeInterval.ValueChanged += new System.EventHandler(this.TxtJobStatusTimeInterval_ValueChanged);
            // 
            // cboHMS
            // 
            this.cboHMS.CausesValidation = false;
            this.cboHMS.DisplayMember = "Hour";
            this.cboHMS.ItemHeight = 13;
            this.cboHMS.Location = new System.Drawing.Point(56, 24);
            this.cboHMS.MaxDropDownItems = 3;
            this.cboHMS.Name = "cboHMS";
            this.helpProvider1.SetShowHelp(this.cboHMS, false);
            this.cboHMS.Size = new System.Drawing.Size(80, 21);
            this.cboHMS.TabIndex = 18;
            this.cboHMS.Text = "< select >";
            this.cboHMS.SelectedIndexChanged += new System.EventHandler(this.cboHMS_SelectedIndexChanged);
            // 
            // tabProperty
            // 
            this.tabProperty.BackColor = System.Drawing.SystemColors.Control;
            this.tabProperty.Controls.Add(this.groupBox5);
            this.tabProperty.Controls.Add(this.ChkPropertyUseTranslationService);
            this.helpProvider1.SetHelpNavigator(this.tabProperty, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetHelpString(this.tabProperty, "Property.htm");
            this.tabProperty.Location = new System.Drawing.Point(4, 22);
            this.tabProperty.Name = "tabProperty";
            this.helpProvider1.SetShowHelp(this.tabProperty, true);
            this.tabProperty.Size = new System.Drawing.Size(528, 318);
            this.tabProperty.TabIndex = 3;
            this.tabProperty.Text = "Properties";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lblIETranslatedFilePath);
            this.groupBox5.Controls.Add(this.btnTranslatedWebFilePath);
            this.groupBox5.Controls.Add(this.chkDetectLanguage);
            this.groupBox5.Controls.Add(this.chkPropertyNotifyMeImmediately);
            this.groupBox5.Controls.Add(this.btnPropertySave);
            this.groupBox5.Controls.Add(this.BtnRestoreDefaults);
            this.groupBox5.Controls.Add(this.CboPropertyFormality);
            this.groupBox5.Controls.Add(this.LblFormality);
            this.groupBox5.Controls.Add(this.CboPropertyDictionaryProfile);
            this.groupBox5.Controls.Add(this.ChkPropertyAllowAlternateTranslation);
            this.groupBox5.Controls.Add(this.LblDictionaryProfile);
            this.groupBox5.Controls.Add(this.LstPropertyDocumentSize);
            this.groupBox5.Controls.Add(this.lblMaximumSizeOfDocument);
            this.groupBox5.Controls.Add(this.lblDestLang);
            this.groupBox5.Controls.Add(this.lblSrcLang);
            this.groupBox5.Controls.Add(this.CboPropertyTargetLanguage);
            this.groupBox5.Controls.Add(this.CboPropertySourceLanguage);
            this.groupBox5.Location = new System.Drawing.Point(8, 24);
            this.groupBox5.Name = "groupBox5";
            this.helpProvider1.SetShowHelp(this.groupBox5, false);
            this.groupBox5.Size = new System.Drawing.Size(512, 280);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Properties";
            // 
            // lblIETranslatedFilePath
            // 
            this.lblIETranslatedFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIETranslatedFilePath.Location = new System.Drawing.Point(24, 216);
            this.lblIETranslatedFilePath.Name = "lblIETranslatedFilePath";
            this.helpProvider1.SetShowHelp(this.lblIETranslatedFilePath, false);
            this.lblIETranslatedFilePath.Size = new System.Drawing.Size(312, 24);
            this.lblIETranslatedFilePath.TabIndex = 17;
            this.lblIETranslatedFilePath.Text = "Set Translated File path for Web files";
            this.lblIETranslatedFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIETranslatedFilePath.Visible = false;
            // 
            // btnTranslatedWebFilePath
            // 
            this.btnTranslatedWebFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnTranslatedWebFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTranslatedWebFilePath.Location = new System.Drawing.Point(400, 216);
            this.btnTranslatedWebFilePath.Name = "btnTranslatedWebFilePath";
            this.helpProvider1.SetShowHelp(this.btnTranslatedWebFilePath, false);
            this.btnTranslatedWebFilePath.Size = new System.Drawing.Size(24, 23);
            this.btnTranslatedWebFilePath.TabIndex = 14;
            this.btnTranslatedWebFilePath.Text = "...";
            this.btnTranslatedWebFilePath.Visible = false;
            this.btnTranslatedWebFilePath.Click += new System.EventHandler(this.btnTranslatedWebFilePath_Click);
            // 
            // chkDetectLanguage
            // 
            this.chkDetectLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkDetectLanguage.Location = new System.Drawing.Point(24, 192);
            this.chkDetectLanguage.Name = "chkDetectLanguage";
            this.helpProvider1.SetShowHelp(this.chkDetectLanguage, false);
            this.chkDetectLanguage.Size = new System.Drawing.Size(312, 24);
            this.chkDetectLanguage.TabIndex = 13;
            this.chkDetectLanguage.Text = "Detect Language";
            // 
            // chkPropertyNotifyMeImmediately
            // 
            this.chkPropertyNotifyMeImmediately.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPropertyNotifyMeImmediately.Location = new System.Drawing.Point(24, 168);
            this.chkPropertyNotifyMeImmediately.Name = "chkPropertyNotifyMeImmediately";
            this.helpProvider1.SetShowHelp(this.chkPropertyNotifyMeImmediately, false);
            this.chkPropertyNotifyMeImmediately.Size = new System.Drawing.Size(312, 24);
            this.chkPropertyNotifyMeImmediately.TabIndex = 12;
            this.chkPropertyNotifyMeImmediately.Text = "Notify Me Immediately a Translation is Completed";
            this.chkPropertyNotifyMeImmediately.CheckedChanged += new System.EventHandler(this.chkPropertyNotifyMeImmediately_CheckedChanged);
            // 
            // btnPropertySave
            // 
            this.btnPropertySave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPropertySave.Location = new System.Drawing.Point(112, 248);
            this.btnPropertySave.Name = "btnPropertySave";
            this.helpProvider1.SetShowHelp(this.btnPropertySave, false);
            this.btnPropertySave.Size = new System.Drawing.Size(136, 23);
            this.btnPropertySave.TabIndex = 15;
            this.btnPropertySave.Text = "&Save";
            this.btnPropertySave.Click += new System.EventHandler(this.btnPropertySave_Click);
            // 
            // BtnRestoreDefaults
            // 
            this.BtnRestoreDefaults.CausesValidation = false;
            this.BtnRestoreDefaults.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnRestoreDefaults.Location = new System.Drawing.Point(264, 248);
            this.BtnRestoreDefaults.Name = "BtnRestoreDefaults";
            this.helpProvider1.SetShowHelp(this.BtnRestoreDefaults, false);
            this.BtnRestoreDefaults.Size = new System.Drawing.Size(160, 23);
            this.BtnRestoreDefaults.TabIndex = 16;
            this.BtnRestoreDefaults.Text = "R&estore Defaults";
            this.BtnRestoreDefaults.Click += new System.EventHandler(this.BtnRestoreDefaults_Click);
            // 
            // CboPropertyFormality
            // 
            this.CboPropertyFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPropertyFormality.ItemHeight = 13;
            this.CboPropertyFormality.Items.AddRange(new object[] {
            "Formal",
            "Informal"});
            this.CboPropertyFormality.Location = new System.Drawing.Point(336, 96);
            this.CboPropertyFormality.Name = "CboPropertyFormality";
            this.helpProvider1.SetShowHelp(this.CboPropertyFormality, false);
            this.CboPropertyFormality.Size = new System.Drawing.Size(168, 21);
            this.CboPropertyFormality.TabIndex = 9;
            // 
            // LblFormality
            // 
            this.LblFormality.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblFormality.Location = new System.Drawing.Point(24, 96);
            this.LblFormality.Name = "LblFormality";
            this.helpProvider1.SetShowHelp(this.LblFormality, false);
            this.LblFormality.Size = new System.Drawing.Size(312, 23);
            this.LblFormality.TabIndex = 15;
            this.LblFormality.Text = "Formality";
            // 
            // CboPropertyDictionaryProfile
            // 
            this.CboPropertyDictionaryProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPropertyDictionaryProfile.ItemHeight = 13;
            this.CboPropertyDictionaryProfile.Location = new System.Drawing.Point(336, 120);
            this.CboPropertyDictionaryProfile.Name = "CboPropertyDictionaryProfile";
            this.helpProvider1.SetShowHelp(this.CboPropertyDictionaryProfile, false);
            this.CboPropertyDictionaryProfile.Size = new System.Drawing.Size(168, 21);
            this.CboPropertyDictionaryProfile.TabIndex = 10;
            // 
            // ChkPropertyAllowAlternateTranslation
            // 
            this.ChkPropertyAllowAlternateTranslation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkPropertyAllowAlternateTranslation.Location = new System.Drawing.Point(24, 144);
            this.ChkPropertyAllowAlternateTranslation.Name = "ChkPropertyAllowAlternateTranslation";
            this.helpProvider1.SetShowHelp(this.ChkPropertyAllowAlternateTranslation, false);
            this.ChkPropertyAllowAlternateTranslation.Size = new System.Drawing.Size(312, 24);
            this.ChkPropertyAllowAlternateTranslation.TabIndex = 11;
            this.ChkPropertyAllowAlternateTranslation.Text = "Display Alternative Translations";
            // 
            // LblDictionaryProfile
            // 
            this.LblDictionaryProfile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblDictionaryProfile.Location = new System.Drawing.Point(24, 120);
            this.LblDictionaryProfile.Name = "LblDictionaryProfile";
            this.helpProvider1.SetShowHelp(this.LblDictionaryProfile, false);
            this.LblDictionaryProfile.Size = new System.Drawing.Size(312, 23);
            this.LblDictionaryProfile.TabIndex = 12;
            this.LblDictionaryProfile.Text = "Dictionary Profile";
            // 
            // LstPropertyDocumentSize
            // 
            this.LstPropertyDocumentSize.Location = new System.Drawing.Point(336, 24);
            this.LstPropertyDocumentSize.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.LstPropertyDocumentSize.Name = "LstPropertyDocumentSize";
            this.helpProvider1.SetShowHelp(this.LstPropertyDocumentSize, false);
            this.LstPropertyDocumentSize.Size = new System.Drawing.Size(168, 20);
            this.LstPropertyDocumentSize.TabIndex = 6;
            this.LstPropertyDocumentSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.LstPropertyDocumentSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.LstPropertyDocumentSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LstPropertyDocumentSize_KeyPress);
            this.LstPropertyDocumentSize.Validating += new System.ComponentModel.CancelEventHandler(this.LstPropertyDocumentSize_Validating);
            // 
            // lblMaximumSizeOfDocument
            // 
            this.lblMaximumSizeOfDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaximumSizeOfDocument.Location = new System.Drawing.Point(24, 24);
            this.lblMaximumSizeOfDocument.Name = "lblMaximumSizeOfDocument";
            this.helpProvider1.SetShowHelp(this.lblMaximumSizeOfDocument, false);
            this.lblMaximumSizeOfDocument.Size = new System.Drawing.Size(312, 24);
            this.lblMaximumSizeOfDocument.TabIndex = 11;
            this.lblMaximumSizeOfDocument.Text = "Maximum Size of the Document to Translate (in words)";
            // 
            // lblDestLang
            // 
            this.lblDestLang.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDestLang.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDestLang.Location = new System.Drawing.Point(24, 72);
            this.lblDestLang.Name = "lblDestLang";
            this.helpProvider1.SetShowHelp(this.lblDestLang, false);
            this.lblDestLang.Size = new System.Drawing.Size(312, 23);
            this.lblDestLang.TabIndex = 9;
            this.lblDestLang.Text = "Target Language";
            // 
            // lblSrcLang
            // 
            this.lblSrcLang.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblSrcLang.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSrcLang.Location = new System.Drawing.Point(24, 48);
            this.lblSrcLang.Name = "lblSrcLang";
            this.helpProvider1.SetShowHelp(this.lblSrcLang, false);
            this.lblSrcLang.Size = new System.Drawing.Size(312, 23);
            this.lblSrcLang.TabIndex = 8;
            this.lblSrcLang.Text = "Source Language";
            // 
            // CboPropertyTargetLanguage
            // 
            this.CboPropertyTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPropertyTargetLanguage.ItemHeight = 13;
            this.CboPropertyTargetLanguage.Location = new System.Drawing.Point(336, 72);
            this.CboPropertyTargetLanguage.Name = "CboPropertyTargetLanguage";
            this.helpProvider1.SetShowHelp(this.CboPropertyTargetLanguage, false);
            this.CboPropertyTargetLanguage.Size = new System.Drawing.Size(168, 21);
            this.CboPropertyTargetLanguage.TabIndex = 8;
            // 
            // CboPropertySourceLanguage
            // 
            this.CboPropertySourceLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboPropertySourceLanguage.ItemHeight = 13;
            this.CboPropertySourceLanguage.Location = new System.Drawing.Point(336, 48);
            this.CboPropertySourceLanguage.Name = "CboPropertySourceLanguage";
            this.helpProvider1.SetShowHelp(this.CboPropertySourceLanguage, false);
            this.CboPropertySourceLanguage.Size = new System.Drawing.Size(168, 21);
            this.CboPropertySourceLanguage.TabIndex = 7;
            this.CboPropertySourceLanguage.SelectedIndexChanged += new System.EventHandler(this.CboPropertySourceLanguage_SelectedIndexChanged);
            // 
            // ChkPropertyUseTranslationService
            // 
            this.ChkPropertyUseTranslationService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ChkPropertyUseTranslationService.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ChkPropertyUseTranslationService.Location = new System.Drawing.Point(48, 0);
            this.ChkPropertyUseTranslationService.Name = "ChkPropertyUseTranslationService";
            this.helpProvider1.SetShowHelp(this.ChkPropertyUseTranslationService, false);
            this.ChkPropertyUseTranslationService.Size = new System.Drawing.Size(312, 24);
            this.ChkPropertyUseTranslationService.TabIndex = 4;
            this.ChkPropertyUseTranslationService.Text = "Use Talnolia Service";
            this.ChkPropertyUseTranslationService.CheckedChanged += new System.EventHandler(this.ChkPropertyUseTranslationService_CheckedChanged);
            // 
            // tabJobStatus
            // 
            this.tabJobStatus.AutoScroll = true;
            this.tabJobStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tabJobStatus.CausesValidation = false;
            this.tabJobStatus.Controls.Add(this.lblConnectionStatus);
            this.tabJobStatus.Controls.Add(this.btnRemove);
            this.tabJobStatus.Controls.Add(this.GrdJobStatus);
            this.tabJobStatus.Controls.Add(this.BtnRefresh);
            this.helpProvider1.SetHelpNavigator(this.tabJobStatus, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider1.SetHelpString(this.tabJobStatus, "JobStatus.htm");
            this.tabJobStatus.Location = new System.Drawing.Point(4, 22);
            this.tabJobStatus.Name = "tabJobStatus";
            this.helpProvider1.SetShowHelp(this.tabJobStatus, true);
            this.tabJobStatus.Size = new System.Drawing.Size(528, 318);
            this.tabJobStatus.TabIndex = 0;
            this.tabJobStatus.Text = "Job Status";
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.ForeColor = System.Drawing.Color.Red;
            this.lblConnectionStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnectionStatus.Location = new System.Drawing.Point(8, 288);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.helpProvider1.SetShowHelp(this.lblConnectionStatus, false);
            this.lblConnectionStatus.Size = new System.Drawing.Size(160, 16);
            this.lblConnectionStatus.TabIndex = 11;
            // 
            // btnRemove
            // 
            this.btnRemove.CausesValidation = false;
            this.btnRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRemove.Location = new System.Drawing.Point(204, 288);
            this.btnRemove.Name = "btnRemove";
            this.helpProvider1.SetShowHelp(this.btnRemove, false);
            this.btnRemove.Size = new System.Drawing.Size(120, 23);
            this.btnRemove.TabIndex = 10;
            this.btnRemove.Text = "Ca&ncel";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // GrdJobStatus
            // 
            this.GrdJobStatus.AllowSorting = false;
            this.GrdJobStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdJobStatus.CaptionVisible = false;
            this.GrdJobStatus.CausesValidation = false;
            this.GrdJobStatus.DataMember = "";
            this.GrdJobStatus.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.GrdJobStatus.Location = new System.Drawing.Point(8, 16);
            this.GrdJobStatus.Name = "GrdJobStatus";
            this.GrdJobStatus.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.GrdJobStatus, false);
            this.GrdJobStatus.Size = new System.Drawing.Size(512, 264);
            this.GrdJobStatus.TabIndex = 8;
            this.GrdJobStatus.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.JobStatusTableStyle});
            this.GrdJobStatus.DoubleClick += new System.EventHandler(this.GrdJobStatus_DoubleClick);
            this.GrdJobStatus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GrdJobStatus_MouseUp);
            // 
            // JobStatusTableStyle
            // 
            this.JobStatusTableStyle.AllowSorting = false;
            this.JobStatusTableStyle.DataGrid = this.GrdJobStatus;
            this.JobStatusTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.Document,
            this.Status,
            this.JobType,
            this.Date,
            this.Time});
            this.JobStatusTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.JobStatusTableStyle.MappingName = "Table";
            // 
            // Document
            // 
            this.Document.Format = "";
            this.Document.FormatInfo = null;
            this.Document.HeaderText = "Document";
            this.Document.MappingName = "Document";
            this.Document.ReadOnly = true;
            this.Document.Width = 200;
            // 
            // Status
            // 
            this.Status.Format = "";
            this.Status.FormatInfo = null;
            this.Status.HeaderText = "Status";
            this.Status.MappingName = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 95;
            // 
            // JobType
            // 
            this.JobType.Format = "";
            this.JobType.FormatInfo = null;
            this.JobType.HeaderText = "JobType";
            this.JobType.MappingName = "JobType";
            this.JobType.ReadOnly = true;
            this.JobType.Width = 75;
            // 
            // Date
            // 
            this.Date.Format = "";
            this.Date.FormatInfo = null;
            this.Date.HeaderText = "Date";
            this.Date.MappingName = "Date";
            this.Date.ReadOnly = true;
            this.Date.Width = 65;
            // 
            // Time
            // 
            this.Time.Format = "";
            this.Time.FormatInfo = null;
            this.Time.HeaderText = "Time";
            this.Time.MappingName = "Time";
            this.Time.ReadOnly = true;
            this.Time.Width = 55;
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.CausesValidation = false;
            this.BtnRefresh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnRefresh.Location = new System.Drawing.Point(400, 288);
            this.BtnRefresh.Name = "BtnRefresh";
            this.helpProvider1.SetShowHelp(this.BtnRefresh, false);
            this.BtnRefresh.Size = new System.Drawing.Size(120, 23);
            this.BtnRefresh.TabIndex = 21;
            this.BtnRefresh.Text = "Re&fresh";
            this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // LblLogOnUserReadOnly
            // 
            this.LblLogOnUserReadOnly.BackColor = System.Drawing.SystemColors.Control;
            this.LblLogOnUserReadOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblLogOnUserReadOnly.Location = new System.Drawing.Point(16, 8);
            this.LblLogOnUserReadOnly.Name = "LblLogOnUserReadOnly";
            this.helpProvider1.SetShowHelp(this.LblLogOnUserReadOnly, false);
            this.LblLogOnUserReadOnly.Size = new System.Drawing.Size(112, 24);
            this.LblLogOnUserReadOnly.TabIndex = 19;
            this.LblLogOnUserReadOnly.Text = "Talnolia User :";
            this.LblLogOnUserReadOnly.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblLogOnUser
            // 
            this.LblLogOnUser.BackColor = System.Drawing.SystemColors.Control;
            this.LblLogOnUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.LblLogOnUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LblLogOnUser.Location = new System.Drawing.Point(144, 8);
            this.LblLogOnUser.Name = "LblLogOnUser";
            this.helpProvider1.SetShowHelp(this.LblLogOnUser, false);
            this.LblLogOnUser.Size = new System.Drawing.Size(400, 24);
            this.LblLogOnUser.TabIndex = 18;
            this.LblLogOnUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerDictionaryDownloadInterval
            // 
            this.timerDictionaryDownloadInterval.Interval = 3000;
            this.timerDictionaryDownloadInterval.Tick += new System.EventHandler(this.timerDictionaryDownloadInterval_Tick);
            // 
            // GrdJobsToUpload
            // 
            this.GrdJobsToUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdJobsToUpload.DataMember = "";
            this.GrdJobsToUpload.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.GrdJobsToUpload.Location = new System.Drawing.Point(8, 56);
            this.GrdJobsToUpload.Name = "GrdJobsToUpload";
            this.GrdJobsToUpload.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.GrdJobsToUpload, false);
            this.GrdJobsToUpload.Size = new System.Drawing.Size(576, 208);
            this.GrdJobsToUpload.TabIndex = 9;
            // 
            // timerUploadAddInJobs
            // 
            this.timerUploadAddInJobs.Interval = 10000;
            this.timerUploadAddInJobs.Tick += new System.EventHandler(this.timerUploadAddInJobs_Tick);
            // 
            // btnClose
            // 
            this.btnClose.CausesValidation = false;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(424, 384);
            this.btnClose.Name = "btnClose";
            this.helpProvider1.SetShowHelp(this.btnClose, false);
            this.btnClose.Size = new System.Drawing.Size(120, 23);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOpen,
            this.menuItemClose,
            this.menuItemExit,
            this.menuItemAboutUs});
            this.contextMenu1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Index = 0;
            this.menuItemOpen.Text = "Open";
            this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Index = 1;
            this.menuItemClose.Text = "Close";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 2;
            this.menuItemExit.Text = "Exit";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuItemAboutUs
            // 
            this.menuItemAboutUs.Index = 3;
            this.menuItemAboutUs.Text = "About Us";
            this.menuItemAboutUs.Click += new System.EventHandler(this.menuItemAboutUs_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenu = this.contextMenu1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Talnolia Control Center";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // frmTCC
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(552, 415);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.LblLogOnUserReadOnly);
            this.Controls.Add(this.LblLogOnUser);
            this.Controls.Add(this.TabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmTCC";
            this.Opacity = 0;
            this.helpProvider1.SetShowHelp(this, false);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Talnolia Control Center";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTCC_Closing);
            this.Load += new System.EventHandler(this.frmTCC_Load);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmTCC_DragEnter);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmTCC_DragDrop);
            this.TabControl.ResumeLayout(false);
            this.tabDragAndDrop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdDocument)).EndInit();
            this.tabDownloadStatus.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TxtDictionaryDownloadInterval)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TxtJobStatusTimeInterval)).EndInit();
            this.tabProperty.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LstPropertyDocumentSize)).EndInit();
            this.tabJobStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdJobStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdJobsToUpload)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
