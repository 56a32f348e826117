/*
 * Modal dialog shown before sending a mail whose recipients need different target languages, where
 * the user keeps one language for this send. On load it fills a sorted drop-down with the
 * localised names of the recipients' target languages. Continue marks as DNT every recipient whose
 * language differs from the chosen one, including recipients inside nested distribution lists.
 * Purchase opens the configured purchase URL. The caller reads the public Cancel and
 * ProcessSendMail flags after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.Activation;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CLightMultiLanguagePlusAttachmentAlertDlg : Form
	{
		#region Class variables

		#region designer generated

		private PictureBox pictAlert;
		private PictureBox pictBullet1;
		private PictureBox pictBullet2;
		private Label lblAlertText1;
		private Label lblAlertText2;
		private ComboBox cmbRecipients;
		private Button btnPurchase;
		private Button btnContinue;
		private Button btnCancel;
		private System.ComponentModel.Container components;

		#endregion designer generated

		/// <summary>
		/// Makes Dispose run its body once, even if it is called more than once.
		/// </summary>
		private bool DisposedFlag = false;
		private CTransLanguagePair _TransLanguagePair;
		private CTransMessageProperties _TransMessageProperties;
		private string _SourceLanguage;
		public bool ProcessSendMail;
		public bool Cancel;

		#endregion Class variables

		#region Constructor and destructor

		public CLightMultiLanguagePlusAttachmentAlertDlg(CTransLanguagePair pTransLanguagePair, CTransMessageProperties pTransMessageProperties, string pSourceLanguage)
		{
			this.DisposedFlag = false;

			InitializeComponent();

			_TransLanguagePair = pTransLanguagePair;
			_TransMessageProperties = pTransMessageProperties;
			_SourceLanguage = pSourceLanguage;
			// These defaults mean that closing the window without pressing a button reads as a
			// cancel.
			this.Cancel = true;
			this.ProcessSendMail = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (!this.DisposedFlag)
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
				base.Dispose(disposing);
				this.DisposedFlag = true;
			}
		}

		#endregion Constructor and destructor

		#region Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CLightMultiLanguagePlusAttachmentAlertDlg));
			this.pictAlert = new System.Windows.Forms.PictureBox();
			this.pictBullet1 = new System.Windows.Forms.PictureBox();
			this.pictBullet2 = new System.Windows.Forms.PictureBox();
			this.lblAlertText1 = new System.Windows.Forms.Label();
			this.lblAlertText2 = new System.Windows.Forms.Label();
			this.btnPurchase = new System.Windows.Forms.Button();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbRecipients = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// pictAlert
			// 
			this.pictAlert.AccessibleDescription = resources.GetString("pictAlert.AccessibleDescription");
			this.pictAlert.AccessibleName = resources.GetString("pictAlert.AccessibleName");
			this.pictAlert.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictAlert.Anchor")));
			this.pictAlert.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictAlert.BackgroundImage")));
			this.pictAlert.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictAlert.Dock")));
			this.pictAlert.Enabled = ((bool)(resources.GetObject("pictAlert.Enabled")));
			this.pictAlert.Font = ((System.Drawing.Font)(resources.GetObject("pictAlert.Font")));
			this.pictAlert.Image = ((System.Drawing.Image)(resources.GetObject("pictAlert.Image")));
			this.pictAlert.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictAlert.ImeMode")));
			this.pictAlert.Location = ((System.Drawing.Point)(resources.GetObject("pictAlert.Location")));
			this.pictAlert.Name = "pictAlert";
			this.pictAlert.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictAlert.RightToLeft")));
			this.pictAlert.Size = ((System.Drawing.Size)(resources.GetObject("pictAlert.Size")));
			this.pictAlert.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictAlert.SizeMode")));
			this.pictAlert.TabIndex = ((int)(resources.GetObject("pictAlert.TabIndex")));
			this.pictAlert.TabStop = false;
			this.pictAlert.Text = resources.GetString("pictAlert.Text");
			this.pictAlert.Visible = ((bool)(resources.GetObject("pictAlert.Visible")));
			// 
			// pictBullet1
			// 
			this.pictBullet1.AccessibleDescription = resources.GetString("pictBullet1.AccessibleDescription");
			this.pictBullet1.AccessibleName = resources.GetString("pictBullet1.AccessibleName");
			this.pictBullet1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictBullet1.Anchor")));
			this.pictBullet1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictBullet1.BackgroundImage")));
			this.pictBullet1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictBullet1.Dock")));
			this.pictBullet1.Enabled = ((bool)(resources.GetObject("pictBullet1.Enabled")));
			this.pictBullet1.Font = ((System.Drawing.Font)(resources.GetObject("pictBullet1.Font")));
			this.pictBullet1.Image = ((System.Drawing.Image)(resources.GetObject("pictBullet1.Image")));
			this.pictBullet1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictBullet1.ImeMode")));
			this.pictBullet1.Location = ((System.Drawing.Point)(resources.GetObject("pictBullet1.Location")));
			this.pictBullet1.Name = "pictBullet1";
			this.pictBullet1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictBullet1.RightToLeft")));
			this.pictBullet1.Size = ((System.Drawing.Size)(resources.GetObject("pictBullet1.Size")));
			this.pictBullet1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictBullet1.SizeMode")));
			this.pictBullet1.TabIndex = ((int)(resources.GetObject("pictBullet1.TabIndex")));
			this.pictBullet1.TabStop = false;
			this.pictBullet1.Text = resources.GetString("pictBullet1.Text");
			this.pictBullet1.Visible = ((bool)(resources.GetObject("pictBullet1.Visible")));
			// 
			// pictBullet2
			// 
			this.pictBullet2.AccessibleDescription = resources.GetString("pictBullet2.AccessibleDescription");
			this.pictBullet2.AccessibleName = resources.GetString("pictBullet2.AccessibleName");
			this.pictBullet2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictBullet2.Anchor")));
			this.pictBullet2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictBullet2.BackgroundImage")));
			this.pictBullet2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictBullet2.Dock")));
			this.pictBullet2.Enabled = ((bool)(resources.GetObject("pictBullet2.Enabled")));
			this.pictBullet2.Font = ((System.Drawing.Font)(resources.GetObject("pictBullet2.Font")));
			this.pictBullet2.Image = ((System.Drawing.Image)(resources.GetObject("pictBullet2.Image")));
			this.pictBullet2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictBullet2.ImeMode")));
			this.pictBullet2.Location = ((System.Drawing.Point)(resources.GetObject("pictBullet2.Location")));
			this.pictBullet2.Name = "pictBullet2";
			this.pictBullet2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictBullet2.RightToLeft")));
			this.pictBullet2.Size = ((System.Drawing.Size)(resources.GetObject("pictBullet2.Size")));
			this.pictBullet2.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictBullet2.SizeMode")));
			this.pictBullet2.TabIndex = ((int)(resources.GetObject("pictBullet2.TabIndex")));
			this.pictBullet2.TabStop = false;
			this.pictBullet2.Text = resources.GetString("pictBullet2.Text");
			this.pictBullet2.Visible = ((bool)(resources.GetObject("pictBullet2.Visible")));
			// 
			// lblAlertText1
			// 
			this.lblAlertText1.AccessibleDescription = resources.GetString("lblAlertText1.AccessibleDescription");
			this.lblAlertText1.AccessibleName = resources.GetString("lblAlertText1.AccessibleName");
			this.lblAlertText1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAlertText1.Anchor")));
			this.lblAlertText1.AutoSize = ((bool)(resources.GetObject("lblAlertText1.AutoSize")));
			this.lblAlertText1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAlertText1.Dock")));
			this.lblAlertText1.Enabled = ((bool)(resources.GetObject("lblAlertText1.Enabled")));
			this.lblAlertText1.Font = ((System.Drawing.Font)(resources.GetObject("lblAlertText1.Font")));
			this.lblAlertText1.Image = ((System.Drawing.Image)(resources.GetObject("lblAlertText1.Image")));
			this.lblAlertText1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText1.ImageAlign")));
			this.lblAlertText1.ImageIndex = ((int)(resources.GetObject("lblAlertText1.ImageIndex")));
			this.lblAlertText1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAlertText1.ImeMode")));
			this.lblAlertText1.Location = ((System.Drawing.Point)(resources.GetObject("lblAlertText1.Location")));
			this.lblAlertText1.Name = "lblAlertText1";
			this.lblAlertText1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAlertText1.RightToLeft")));
			this.lblAlertText1.Size = ((System.Drawing.Size)(resources.GetObject("lblAlertText1.Size")));
			this.lblAlertText1.TabIndex = ((int)(resources.GetObject("lblAlertText1.TabIndex")));
			this.lblAlertText1.Text = resources.GetString("lblAlertText1.Text");
			this.lblAlertText1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText1.TextAlign")));
			this.lblAlertText1.Visible = ((bool)(resources.GetObject("lblAlertText1.Visible")));
			// 
			// lblAlertText2
			// 
			this.lblAlertText2.AccessibleDescription = resources.GetString("lblAlertText2.AccessibleDescription");
			this.lblAlertText2.AccessibleName = resources.GetString("lblAlertText2.AccessibleName");
			this.lblAlertText2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAlertText2.Anchor")));
			this.lblAlertText2.AutoSize = ((bool)(resources.GetObject("lblAlertText2.AutoSize")));
			this.lblAlertText2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAlertText2.Dock")));
			this.lblAlertText2.Enabled = ((bool)(resources.GetObject("lblAlertText2.Enabled")));
			this.lblAlertText2.Font = ((System.Drawing.Font)(resources.GetObject("lblAlertText2.Font")));
			this.lblAlertText2.Image = ((System.Drawing.Image)(resources.GetObject("lblAlertText2.Image")));
			this.lblAlertText2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText2.ImageAlign")));
			this.lblAlertText2.ImageIndex = ((int)(resources.GetObject("lblAlertText2.ImageIndex")));
			this.lblAlertText2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAlertText2.ImeMode")));
			this.lblAlertText2.Location = ((System.Drawing.Point)(resources.GetObject("lblAlertText2.Location")));
			this.lblAlertText2.Name = "lblAlertText2";
			this.lblAlertText2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAlertText2.RightToLeft")));
			this.lblAlertText2.Size = ((System.Drawing.Size)(resources.GetObject("lblAlertText2.Size")));
			this.lblAlertText2.TabIndex = ((int)(resources.GetObject("lblAlertText2.TabIndex")));
			this.lblAlertText2.Text = resources.GetString("lblAlertText2.Text");
			this.lblAlertText2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText2.TextAlign")));
			this.lblAlertText2.Visible = ((bool)(resources.GetObject("lblAlertText2.Visible")));
			// 
			// btnPurchase
			// 
			this.btnPurchase.AccessibleDescription = resources.GetString("btnPurchase.AccessibleDescription");
			this.btnPurchase.AccessibleName = resources.GetString("btnPurchase.AccessibleName");
			this.btnPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnPurchase.Anchor")));
			this.btnPurchase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPurchase.BackgroundImage")));
			this.btnPurchase.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnPurchase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnPurchase.Dock")));
			this.btnPurchase.Enabled = ((bool)(resources.GetObject("btnPurchase.Enabled")));
			this.btnPurchase.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnPurchase.FlatStyle")));
			this.btnPurchase.Font = ((System.Drawing.Font)(resources.GetObject("btnPurchase.Font")));
			this.btnPurchase.Image = ((System.Drawing.Image)(resources.GetObject("btnPurchase.Image")));
			this.btnPurchase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurchase.ImageAlign")));
			this.btnPurchase.ImageIndex = ((int)(resources.GetObject("btnPurchase.ImageIndex")));
			this.btnPurchase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnPurchase.ImeMode")));
			this.btnPurchase.Location = ((System.Drawing.Point)(resources.GetObject("btnPurchase.Location")));
			this.btnPurchase.Name = "btnPurchase";
			this.btnPurchase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnPurchase.RightToLeft")));
			this.btnPurchase.Size = ((System.Drawing.Size)(resources.GetObject("btnPurchase.Size")));
			this.btnPurchase.TabIndex = ((int)(resources.GetObject("btnPurchase.TabIndex")));
			this.btnPurchase.Text = resources.GetString("btnPurchase.Text");
			this.btnPurchase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurchase.TextAlign")));
			this.btnPurchase.Visible = ((bool)(resources.GetObject("btnPurchase.Visible")));
			this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
			// 
			// btnContinue
			// 
			this.btnContinue.AccessibleDescription = resources.GetString("btnContinue.AccessibleDescription");
			this.btnContinue.AccessibleName = resources.GetString("btnContinue.AccessibleName");
			this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnContinue.Anchor")));
			this.btnContinue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnContinue.BackgroundImage")));
			this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnContinue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnContinue.Dock")));
			this.btnContinue.Enabled = ((bool)(resources.GetObject("btnContinue.Enabled")));
			this.btnContinue.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnContinue.FlatStyle")));
			this.btnContinue.Font = ((System.Drawing.Font)(resources.GetObject("btnContinue.Font")));
			this.btnContinue.Image = ((System.Drawing.Image)(resources.GetObject("btnContinue.Image")));
			this.btnContinue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinue.ImageAlign")));
			this.btnContinue.ImageIndex = ((int)(resources.GetObject("btnContinue.ImageIndex")));
			this.btnContinue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnContinue.ImeMode")));
			this.btnContinue.Location = ((System.Drawing.Point)(resources.GetObject("btnContinue.Location")));
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnContinue.RightToLeft")));
			this.btnContinue.Size = ((System.Drawing.Size)(resources.GetObject("btnContinue.Size")));
			this.btnContinue.TabIndex = ((int)(resources.GetObject("btnContinue.TabIndex")));
			this.btnContinue.Text = resources.GetString("btnContinue.Text");
			this.btnContinue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinue.TextAlign")));
			this.btnContinue.Visible = ((bool)(resources.GetObject("btnContinue.Visible")));
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cmbRecipients
			// 
			this.cmbRecipients.AccessibleDescription = resources.GetString("cmbRecipients.AccessibleDescription");
			this.cmbRecipients.AccessibleName = resources.GetString("cmbRecipients.AccessibleName");
			this.cmbRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbRecipients.Anchor")));
			this.cmbRecipients.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbRecipients.BackgroundImage")));
			this.cmbRecipients.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbRecipients.Dock")));
			this.cmbRecipients.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRecipients.Enabled = ((bool)(resources.GetObject("cmbRecipients.Enabled")));
			this.cmbRecipients.Font = ((System.Drawing.Font)(resources.GetObject("cmbRecipients.Font")));
			this.cmbRecipients.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbRecipients.ImeMode")));
			this.cmbRecipients.IntegralHeight = ((bool)(resources.GetObject("cmbRecipients.IntegralHeight")));
			this.cmbRecipients.ItemHeight = ((int)(resources.GetObject("cmbRecipients.ItemHeight")));
			this.cmbRecipients.Location = ((System.Drawing.Point)(resources.GetObject("cmbRecipients.Location")));
			this.cmbRecipients.MaxDropDownItems = ((int)(resources.GetObject("cmbRecipients.MaxDropDownItems")));
			this.cmbRecipients.MaxLength = ((int)(resources.GetObject("cmbRecipients.MaxLength")));
			this.cmbRecipients.Name = "cmbRecipients";
			this.cmbRecipients.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbRecipients.RightToLeft")));
			this.cmbRecipients.Size = ((System.Drawing.Size)(resources.GetObject("cmbRecipients.Size")));
			this.cmbRecipients.Sorted = true;
			this.cmbRecipients.TabIndex = ((int)(resources.GetObject("cmbRecipients.TabIndex")));
			this.cmbRecipients.Text = resources.GetString("cmbRecipients.Text");
			this.cmbRecipients.Visible = ((bool)(resources.GetObject("cmbRecipients.Visible")));
			// 
			// CLightMultiLanguagePlusAttachmentAlertDlg
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.cmbRecipients);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnPurchase);
			this.Controls.Add(this.lblAlertText2);
			this.Controls.Add(this.lblAlertText1);
			this.Controls.Add(this.pictBullet2);
			this.Controls.Add(this.pictBullet1);
			this.Controls.Add(this.pictAlert);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "CLightMultiLanguagePlusAttachmentAlertDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CLightMultiLanguagePlusAttachmentAlertDlg_Load);
			this.ResumeLayout(false);

		}

		#endregion Designer generated code

		private void CLightMultiLanguagePlusAttachmentAlertDlg_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.PopulateRecipientCombo();
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnPurchase_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The Purchase button's DialogResult is OK, so the dialog closes, but the flags
				// still report a cancel and no send.
				this.Cancel = true;
				this.ProcessSendMail = false;

				CTransConfig lTransConfig = new CTransConfig(EProductType.TransClient); 
				string lPurchaseURL = lTransConfig.PurchaseURL;
				Process.Start("iexplore", lPurchaseURL);
			}
 			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			try
			{
				// ModifyRecipients catches and logs its own exceptions, so the flags stay set even
				// if marking stops partway.
				this.Cancel = false;
				this.ProcessSendMail = true;
				ModifyRecipients();
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Cancel = true;
			this.ProcessSendMail = false;
		}

		private void PopulateRecipientCombo()
		{
			try
			{
				string lLocalisedLanguage = "";
				// Each entry goes through ToString before the lookup. Because the combo is Sorted,
				// index 0 is the first localised name alphabetically, not the array's first entry.
				foreach(object lTargetLanguage in _TransMessageProperties.RecipientsTargetLanguageArray)
				{
					lLocalisedLanguage = _TransLanguagePair.GetLocalisedLanguage(lTargetLanguage.ToString());
					cmbRecipients.Items.Add(lLocalisedLanguage);
				}

				// With no target languages this throws ArgumentOutOfRangeException, which is
				// logged, and the combo stays empty.
				cmbRecipients.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void ModifyRecipients()
		{
			try
			{
				// An empty combo leaves every recipient unchanged.
				if (this.cmbRecipients.SelectedIndex == -1)
					return;

				string lTargetLanguageForMail = this.cmbRecipients.SelectedItem.ToString();
				// The displayed localised name is mapped back to the culture id that recipients
				// store in Language.
				lTargetLanguageForMail = _TransLanguagePair.GetCultureInfoId(lTargetLanguageForMail);
                
				foreach (object lRecipient in _TransMessageProperties.TransRecipients)
				{
					if (lRecipient is CTransRecipientProperties)
					{
						CTransRecipientProperties lTransRecipient = (CTransRecipientProperties)lRecipient;
						// Only recipients not already DNT are checked. For example, with target X,
						// a recipient with Language Y becomes DNT, and one with Language X stays
						// as it is.
						if (!lTransRecipient.DNT)
						{
							if (lTransRecipient.Language != lTargetLanguageForMail)
								lTransRecipient.DNT = true;
						}
					}
					else if (lRecipient is CTransDistListProperties)
					{
						CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)lRecipient;
						// A top-level list already marked DNT is skipped along with all its
						// members.
						if (!lTransDistListProperties.DNT)
							UpdateDistList(lTransDistListProperties, lTargetLanguageForMail);
					}
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		/// <summary>
		/// Applies the same rule as ModifyRecipients to a list's members and recurses into nested
		/// lists. A nested list is entered whatever its own DNT flag is.
		/// </summary>
		private void UpdateDistList(CTransDistListProperties pTransDistListProperties, string pTargetLanguageForMail)
		{
			try
			{
				foreach (object lRecipient in pTransDistListProperties.TransRecipients)
				{
					if (lRecipient is CTransRecipientProperties)
					{
						CTransRecipientProperties lTransRecipient = (CTransRecipientProperties)lRecipient;
						if (!lTransRecipient.DNT)
						{
							if (lTransRecipient.Language != pTargetLanguageForMail)
								lTransRecipient.DNT = true;
						}
					}
					else if (lRecipient is CTransDistListProperties)
					{
						CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)lRecipient;
						UpdateDistList(lTransDistListProperties, pTargetLanguageForMail);
					}
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}
	}
}
