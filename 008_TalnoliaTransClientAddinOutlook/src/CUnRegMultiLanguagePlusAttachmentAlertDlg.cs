/*
 * Shows a top-most fixed dialog before a mail is sent. The remaining mail limit is put into the
 * first label, and a sorted drop-down lists the localised target languages of the mail's
 * recipients. Register opens the purchase address in a browser. Continue keeps only the recipients
 * whose language matches the chosen one, marking the others do-not-translate; it walks nested
 * distribution lists recursively. The caller reads the public Cancel and ProcessSendMail flags
 * after the dialog closes, and the recipient objects held by the message properties are changed in
 * place.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Talnolia.Common;
using Talnolia.TransClient;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.Activation;
using System.Text;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CUnRegMultiLanguagePlusAttachmentAlertDlg.
	/// </summary>
	public class CUnRegMultiLanguagePlusAttachmentAlertDlg : System.Windows.Forms.Form
	{
        /// <summary>
        /// Token expected inside the resource text of lblAlertText1; the load handler swaps each
        /// occurrence for the remaining limit.
        /// </summary>
        private const string CONST_TALNOLIA_REMAINING_MAIL_LIMIT = "<#TALNOLIA_REMAINING_MAIL_LIMIT#>";
        
        #region Declarations / Constructor

        private System.Windows.Forms.PictureBox pictAlert;
        private System.Windows.Forms.PictureBox pictBullet1;
        private System.Windows.Forms.PictureBox pictBullet2;
        private System.Windows.Forms.PictureBox pictBullet3;
        private System.Windows.Forms.Label lblAlertText1;
        private System.Windows.Forms.Label lblAlertText2;
        private System.Windows.Forms.ComboBox cmbRecipients;
        private System.Windows.Forms.Label lblAlertText3;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Makes the body of Dispose run at most once, even if it is called again.
        /// </summary>
        private bool DisposedFlag;

        private CTransLanguagePair _TransLanguagePair;
        private CTransMessageProperties _TransMessageProperties;
        private Int64 _TalnoliaRemainingMailLimit;
        private string _SourceLanguage;

        /// <summary>
        /// The outcome the caller reads once the dialog closes; only Continue sets it true.
        /// </summary>
        public bool ProcessSendMail;
        public bool Cancel;

        public CUnRegMultiLanguagePlusAttachmentAlertDlg(CTransLanguagePair pTransLanguagePair, CTransMessageProperties pTransMessageProperties, Int64 pTalnoliaRemainingMailLimit, string pSourceLanguage)
		{
            DisposedFlag = false;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _TransLanguagePair = pTransLanguagePair;
            _TransMessageProperties = pTransMessageProperties;
            _TalnoliaRemainingMailLimit = pTalnoliaRemainingMailLimit;
            _SourceLanguage = pSourceLanguage;

            // Defaults report a cancel, so closing the dialog without pressing Continue is treated
            // as not sending.
            Cancel = true;
            ProcessSendMail = false;
        }

        #endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (!DisposedFlag)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);

                DisposedFlag = true;
            }
		}

		#region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CUnRegMultiLanguagePlusAttachmentAlertDlg));
			this.pictAlert = new System.Windows.Forms.PictureBox();
			this.pictBullet1 = new System.Windows.Forms.PictureBox();
			this.pictBullet2 = new System.Windows.Forms.PictureBox();
			this.pictBullet3 = new System.Windows.Forms.PictureBox();
			this.lblAlertText1 = new System.Windows.Forms.Label();
			this.lblAlertText2 = new System.Windows.Forms.Label();
			this.cmbRecipients = new System.Windows.Forms.ComboBox();
			this.lblAlertText3 = new System.Windows.Forms.Label();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictAlert
			// 
			this.pictAlert.AccessibleDescription = ((string)(resources.GetObject("pictAlert.AccessibleDescription")));
			this.pictAlert.AccessibleName = ((string)(resources.GetObject("pictAlert.AccessibleName")));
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
			this.pictBullet1.AccessibleDescription = ((string)(resources.GetObject("pictBullet1.AccessibleDescription")));
			this.pictBullet1.AccessibleName = ((string)(resources.GetObject("pictBullet1.AccessibleName")));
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
			this.pictBullet2.AccessibleDescription = ((string)(resources.GetObject("pictBullet2.AccessibleDescription")));
			this.pictBullet2.AccessibleName = ((string)(resources.GetObject("pictBullet2.AccessibleName")));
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
			// pictBullet3
			// 
			this.pictBullet3.AccessibleDescription = ((string)(resources.GetObject("pictBullet3.AccessibleDescription")));
			this.pictBullet3.AccessibleName = ((string)(resources.GetObject("pictBullet3.AccessibleName")));
			this.pictBullet3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictBullet3.Anchor")));
			this.pictBullet3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictBullet3.BackgroundImage")));
			this.pictBullet3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictBullet3.Dock")));
			this.pictBullet3.Enabled = ((bool)(resources.GetObject("pictBullet3.Enabled")));
			this.pictBullet3.Font = ((System.Drawing.Font)(resources.GetObject("pictBullet3.Font")));
			this.pictBullet3.Image = ((System.Drawing.Image)(resources.GetObject("pictBullet3.Image")));
			this.pictBullet3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictBullet3.ImeMode")));
			this.pictBullet3.Location = ((System.Drawing.Point)(resources.GetObject("pictBullet3.Location")));
			this.pictBullet3.Name = "pictBullet3";
			this.pictBullet3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictBullet3.RightToLeft")));
			this.pictBullet3.Size = ((System.Drawing.Size)(resources.GetObject("pictBullet3.Size")));
			this.pictBullet3.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictBullet3.SizeMode")));
			this.pictBullet3.TabIndex = ((int)(resources.GetObject("pictBullet3.TabIndex")));
			this.pictBullet3.TabStop = false;
			this.pictBullet3.Text = resources.GetString("pictBullet3.Text");
			this.pictBullet3.Visible = ((bool)(resources.GetObject("pictBullet3.Visible")));
			// 
			// lblAlertText1
			// 
			this.lblAlertText1.AccessibleDescription = ((string)(resources.GetObject("lblAlertText1.AccessibleDescription")));
			this.lblAlertText1.AccessibleName = ((string)(resources.GetObject("lblAlertText1.AccessibleName")));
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
			this.lblAlertText2.AccessibleDescription = ((string)(resources.GetObject("lblAlertText2.AccessibleDescription")));
			this.lblAlertText2.AccessibleName = ((string)(resources.GetObject("lblAlertText2.AccessibleName")));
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
			// cmbRecipients
			// 
			this.cmbRecipients.AccessibleDescription = ((string)(resources.GetObject("cmbRecipients.AccessibleDescription")));
			this.cmbRecipients.AccessibleName = ((string)(resources.GetObject("cmbRecipients.AccessibleName")));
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
			// lblAlertText3
			// 
			this.lblAlertText3.AccessibleDescription = ((string)(resources.GetObject("lblAlertText3.AccessibleDescription")));
			this.lblAlertText3.AccessibleName = ((string)(resources.GetObject("lblAlertText3.AccessibleName")));
			this.lblAlertText3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAlertText3.Anchor")));
			this.lblAlertText3.AutoSize = ((bool)(resources.GetObject("lblAlertText3.AutoSize")));
			this.lblAlertText3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAlertText3.Dock")));
			this.lblAlertText3.Enabled = ((bool)(resources.GetObject("lblAlertText3.Enabled")));
			this.lblAlertText3.Font = ((System.Drawing.Font)(resources.GetObject("lblAlertText3.Font")));
			this.lblAlertText3.Image = ((System.Drawing.Image)(resources.GetObject("lblAlertText3.Image")));
			this.lblAlertText3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText3.ImageAlign")));
			this.lblAlertText3.ImageIndex = ((int)(resources.GetObject("lblAlertText3.ImageIndex")));
			this.lblAlertText3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAlertText3.ImeMode")));
			this.lblAlertText3.Location = ((System.Drawing.Point)(resources.GetObject("lblAlertText3.Location")));
			this.lblAlertText3.Name = "lblAlertText3";
			this.lblAlertText3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAlertText3.RightToLeft")));
			this.lblAlertText3.Size = ((System.Drawing.Size)(resources.GetObject("lblAlertText3.Size")));
			this.lblAlertText3.TabIndex = ((int)(resources.GetObject("lblAlertText3.TabIndex")));
			this.lblAlertText3.Text = resources.GetString("lblAlertText3.Text");
			this.lblAlertText3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText3.TextAlign")));
			this.lblAlertText3.Visible = ((bool)(resources.GetObject("lblAlertText3.Visible")));
			// 
			// btnRegister
			// 
			this.btnRegister.AccessibleDescription = ((string)(resources.GetObject("btnRegister.AccessibleDescription")));
			this.btnRegister.AccessibleName = ((string)(resources.GetObject("btnRegister.AccessibleName")));
			this.btnRegister.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRegister.Anchor")));
			this.btnRegister.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRegister.BackgroundImage")));
			this.btnRegister.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnRegister.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRegister.Dock")));
			this.btnRegister.Enabled = ((bool)(resources.GetObject("btnRegister.Enabled")));
			this.btnRegister.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnRegister.FlatStyle")));
			this.btnRegister.Font = ((System.Drawing.Font)(resources.GetObject("btnRegister.Font")));
			this.btnRegister.Image = ((System.Drawing.Image)(resources.GetObject("btnRegister.Image")));
			this.btnRegister.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegister.ImageAlign")));
			this.btnRegister.ImageIndex = ((int)(resources.GetObject("btnRegister.ImageIndex")));
			this.btnRegister.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnRegister.ImeMode")));
			this.btnRegister.Location = ((System.Drawing.Point)(resources.GetObject("btnRegister.Location")));
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnRegister.RightToLeft")));
			this.btnRegister.Size = ((System.Drawing.Size)(resources.GetObject("btnRegister.Size")));
			this.btnRegister.TabIndex = ((int)(resources.GetObject("btnRegister.TabIndex")));
			this.btnRegister.Text = resources.GetString("btnRegister.Text");
			this.btnRegister.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegister.TextAlign")));
			this.btnRegister.Visible = ((bool)(resources.GetObject("btnRegister.Visible")));
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnContinue
			// 
			this.btnContinue.AccessibleDescription = ((string)(resources.GetObject("btnContinue.AccessibleDescription")));
			this.btnContinue.AccessibleName = ((string)(resources.GetObject("btnContinue.AccessibleName")));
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
			this.btnCancel.AccessibleDescription = ((string)(resources.GetObject("btnCancel.AccessibleDescription")));
			this.btnCancel.AccessibleName = ((string)(resources.GetObject("btnCancel.AccessibleName")));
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
			// CUnRegMultiLanguagePlusAttachmentAlertDlg
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.lblAlertText3);
			this.Controls.Add(this.cmbRecipients);
			this.Controls.Add(this.lblAlertText2);
			this.Controls.Add(this.lblAlertText1);
			this.Controls.Add(this.pictBullet3);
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
			this.Name = "CUnRegMultiLanguagePlusAttachmentAlertDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CUnRegMultiLanguagePlusAttachmentAlertDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

        private void CUnRegMultiLanguagePlusAttachmentAlertDlg_Load(object sender, System.EventArgs e)
		{
            try
            {
                string lString = this.lblAlertText1.Text;
                // Replace changes every occurrence: with a limit of 5, "only
                // <#TALNOLIA_REMAINING_MAIL_LIMIT#> left" becomes "only 5 left". If the token is
                // missing, the text is left as it was.
                lString = lString.Replace(CONST_TALNOLIA_REMAINING_MAIL_LIMIT, _TalnoliaRemainingMailLimit.ToString());
                this.lblAlertText1.Text = lString;
                // PopulateRecipientCombo logs its own exceptions, so a failure there leaves the
                // label already updated.
                PopulateRecipientCombo();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

		#region Control Events

        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The button's DialogResult is OK, yet the flags say cancel, so callers must go by
                // the flags rather than by DialogResult.
                this.Cancel = true;
                this.ProcessSendMail = false;

                CTransConfig lTransConfig = new CTransConfig(CTransCommon.TransClient);
                string lPurchaseURL = lTransConfig.PurchaseProURL;
                // Launches the iexplore executable with the configured URL as its argument; a
                // failure to start is logged and the flags stay as cancel.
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
                // The flags are set before ModifyRecipients runs, and that method logs its own
                // errors, so a failed update still reports that sending should go ahead.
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
        #endregion

        #region Private Methods

        private void PopulateRecipientCombo()
        {
            try
            {
                string localisedLanguage = "";
                // One item is added per array entry, and Items.Add keeps duplicates. Because the
                // combo is Sorted, items show alphabetically, not in array order.
                foreach (object lTargetLanguage in _TransMessageProperties.RecipientsTargetLanguageArray)
                {
                    localisedLanguage = _TransLanguagePair.GetLocalisedLanguage(lTargetLanguage.ToString());
                    this.cmbRecipients.Items.Add(localisedLanguage);
                }
                // With an empty array this throws ArgumentOutOfRangeException, which is logged;
                // nothing is then selected.
                this.cmbRecipients.SelectedIndex = 0;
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
                // No selection (for example an empty list) leaves every recipient untouched.
                if (this.cmbRecipients.SelectedIndex == -1)
                {
                    return;
                }
                // The display text is mapped back to a culture id through GetCultureInfoId, so it
                // must reverse what GetLocalisedLanguage produced when the list was filled.
                string localisedLanguage = this.cmbRecipients.SelectedItem.ToString();
                // GET INFORMATION ABOUT REQUESTED TARGET LANGUAGE ASSOCIATED WITH SELECTED LOCALISED LANGUAGE
                string lTargetLanguageForMail = _TransLanguagePair.GetCultureInfoId(localisedLanguage);

                // MARK AS "DOES NOT TRANSLATE" THE RECIPIENTS OF THIS MAIL ITEM
                // WHOSE LANGUAGE DIFFERS FROM THE SELECTED TARGET LANGUAGE
                foreach (object lTransMessageObject in _TransMessageProperties.TransRecipients)
                {
                    // Recipients already marked do-not-translate are left alone. The others are
                    // marked only when their Language differs: with target X, a recipient in Y
                    // becomes DNT and one in X stays translated.
                    if (lTransMessageObject is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)lTransMessageObject;
                        if (!lTransRecipientProperties.DNT)
                        {
                            if (lTransRecipientProperties.Language != lTargetLanguageForMail)
                                lTransRecipientProperties.DNT = true;
                        }
                    }
                    else if (lTransMessageObject is CTransDistListProperties)
                    {
                        // A list already marked DNT is skipped whole, members included.
                        CTransDistListProperties lDistListProperties = (CTransDistListProperties)lTransMessageObject;
                        if (!lDistListProperties.DNT)
                        {
                            UpdateDistList(lDistListProperties, lTargetLanguageForMail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Marks every non-matching member of the list and descends into each nested list. Nested
        /// lists are entered whatever their own DNT flag, unlike the top-level check in
        /// ModifyRecipients.
        /// </summary>
        private void UpdateDistList(CTransDistListProperties pTransDistListProperties, string pTargetLanguageForMail)
        {
            try
            {
                foreach (object lTransMsgRecipient in pTransDistListProperties.TransRecipients)
                {
                    if (lTransMsgRecipient is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)lTransMsgRecipient;
                        if (!lTransRecipientProperties.DNT)
                        {
                            if (lTransRecipientProperties.Language != pTargetLanguageForMail)
                                lTransRecipientProperties.DNT = true;
                        }
                    }
                    else if(lTransMsgRecipient is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)lTransMsgRecipient;
                        // Each level catches its own exceptions, so an error in a nested list
                        // stops only that list while its parent goes on with its remaining
                        // members.
                        UpdateDistList(lTransDistListProperties, pTargetLanguageForMail);
                    }
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }
        #endregion
    }
}
