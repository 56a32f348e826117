/*
 * A modal alert that offers three choices before a mail is sent: register, continue, or cancel. On
 * load it puts the remaining mail limit into the first label. It then fills a drop-down list with
 * the localised names of the recipients' target languages. Each button sets the public Cancel and
 * ProcessSendMail flags, which the caller reads after the dialog closes. Continue also sets DNT on
 * every recipient whose language differs from the chosen one, and it searches distribution lists
 * recursively to do so. Handler errors are logged through CTransEvents.Log and are not rethrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Form to display a Dialog 
	/// </summary>
	public class CUnRegMultiLanguageAlertDlg : System.Windows.Forms.Form
	{
		// form controls
		private System.Windows.Forms.PictureBox pictAlert;
		private System.Windows.Forms.PictureBox pictBullet1;
		private System.Windows.Forms.PictureBox pictBullet2;
		private System.Windows.Forms.Label lblAlertText2;
		private System.Windows.Forms.Label lblAlertText1;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ComboBox cmbRecipients;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		// Custom attributes
		private Talnolia.TransClient.Common.CTransLanguagePair _TransLanguagePair;
		private CTransMessageProperties _TransMessageProperties;
		private long _TalnoliaRemainingMailLimit;
		private string _SourceLanguage;

		// Public attributes that can be read after the dialog version is closed.
		public bool ProcessSendMail;
		public bool Cancel;

		private bool DisposedFlag = false;

		/// <summary>
		/// This token is embedded in the label text loaded from resources, and the Load handler
		/// replaces it with the remaining limit.
		/// </summary>
		private const string CONST_TALNOLIA_REMAINING_MAIL_LIMIT  = "<#TALNOLIA_REMAINING_MAIL_LIMIT#>"; 
		/// <summary>
		/// Constructor
		/// Save the Params
		/// </summary>
		public CUnRegMultiLanguageAlertDlg(Talnolia.TransClient.Common.CTransLanguagePair pTransLanguagePair, 
									CTransMessageProperties pTransMessageProperties, 
									long pTalnoliaRemainingMailLimit,
									string pSourceLanguage)
		{
			// The controls must exist before the parameters are stored, because the Load handler
			// later reads both.
			InitializeComponent();
			_TransLanguagePair = pTransLanguagePair;
			_TransMessageProperties = pTransMessageProperties;
			_TalnoliaRemainingMailLimit = pTalnoliaRemainingMailLimit;
			_SourceLanguage = pSourceLanguage;

			// default value
			Cancel = true;
			// default value
			ProcessSendMail = false;
		}

		protected override void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing, so components and the base form
			// are released only once.
			if(!DisposedFlag)
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}

			#region Windows Form Designer generated code
		/// <summary>
		/// Initializes form layout.
		/// The contents of this method not be changed using the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CUnRegMultiLanguageAlertDlg));
      this.pictAlert = new System.Windows.Forms.PictureBox();
      this.pictBullet1 = new System.Windows.Forms.PictureBox();
      this.pictBullet2 = new System.Windows.Forms.PictureBox();
      this.lblAlertText1 = new System.Windows.Forms.Label();
      this.lblAlertText2 = new System.Windows.Forms.Label();
      this.btnRegister = new System.Windows.Forms.Button();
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
      // btnRegister
      // 
      this.btnRegister.AccessibleDescription = resources.GetString("btnRegister.AccessibleDescription");
      this.btnRegister.AccessibleName = resources.GetString("btnRegister.AccessibleName");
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
      // CUnRegMultiLanguageAlertDlg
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
      this.Controls.Add(this.btnRegister);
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
      this.Name = "CUnRegMultiLanguageAlertDlg";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.TopMost = true;
      this.Load += new System.EventHandler(this.CUnRegMultiLanguageAlertDlg_Load);
      this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called when the form loads
		/// </summary>
		private void CUnRegMultiLanguageAlertDlg_Load(object sender, System.EventArgs e)
		{
			try
			{			
				// Add values to combo for recipients that may be modified
				// set the message shown to the user
				// Need to display the following strings in alert message:
				//	(1) Recipients
				//	(2) Remaining mail limit
				string message1 = lblAlertText1.Text;
				// For example, a limit of 5 turns the token into "5". If the resource text has no
				// token, the label is left unchanged.
				message1 = message1.Replace(CONST_TALNOLIA_REMAINING_MAIL_LIMIT,_TalnoliaRemainingMailLimit.ToString());
				lblAlertText1.Text = message1;
				// Populate combo for Recipients
				PopulateRecipientCombo();
			}		
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}

		/// <summary>
		/// Called when the Register button is clicked
		/// Sets the Purchase URL and opens the Registration page for Pro version
		/// </summary>
		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancel sending because the user is registering
				Cancel = true;
				ProcessSendMail = false;
				
				// Both Register and Cancel leave the mail unsent. Register also opens the purchase
				// page.
				CTransConfig config = new CTransConfig(EProductType.Outlook);					
				string URL = config.PurchaseProURL;					
				if(URL != null)
				{
					// Embedded quotes are removed, and the URL is wrapped in one pair of quotes so
					// that iexplore receives it as a single argument.
					URL = "\"" + URL.Replace("\"","") + "\"";
				}
				System.Diagnostics.Process.Start("iexplore",URL);
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}

		/// <summary>
		/// Called when the Continue button is clicked
		/// Continues sending and limits translation to the selected language
		/// </summary>
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			try
			{
				// User wants to continue
				// So Don't cancel
				Cancel = false;
				ProcessSendMail = true;

				// The flags are set before ModifyRecipients runs, so the send still goes ahead
				// even if changing the recipients fails and only logs the error.
				ModifyRecipients();
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}

		/// <summary>
		/// Exits translation if user clicks Cancel button
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// User wants to Cancel
			// So set the Cancel flag
			Cancel = true;
			ProcessSendMail = false;
		}

		#region CUSTOM FUNCTIONS
		/// <summary>
		/// Adds values to the Recipient combo depending on the values already in the transMessageProperties.
		/// We process the Recipient combo because we may change the tranlsate value from TRUE to False depending
		/// on user input
		/// </summary>
		private void PopulateRecipientCombo()
		{
			try
			{
				string languageName="";				
				// The drop-down list has Sorted set, so items appear in alphabetical order rather
				// than in recipient order.
				foreach (object pair in _TransMessageProperties.RecipientsTargetLanguageArray)
				{					
					languageName = _TransLanguagePair.GetLocalisedLanguage(pair.ToString());					
					cmbRecipients.Items.Add(languageName);
				}
				// Select the first item
				cmbRecipients.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		
		/// <summary>
		/// Called when the user hits Continue.  May modify recipient TRANSLATE properties to False
		/// depending on what the User selects in the Recipients Combo
		/// </summary>
		private void ModifyRecipients()
		{
			try
			{
				// With nothing selected, no recipient is changed, and the mail is still sent with
				// its current DNT flags.
				if (cmbRecipients.SelectedIndex == -1)
					return;
					
				// The localised name is converted back to a culture id so that it can be compared
				// with each recipient's Language value.
				string sourceLanguageName = cmbRecipients.SelectedItem.ToString();			
				// Get Source Language target code from Name
				sourceLanguageName = _TransLanguagePair.GetCultureInfoId(sourceLanguageName);	

				CTransRecipientProperties tRecipientProperties=null;
				CTransDistListProperties tDistListProperties=null;
				foreach (object pair in _TransMessageProperties.TransRecipients)
				{
					if (pair is CTransRecipientProperties)
					{
						tRecipientProperties = (CTransRecipientProperties)pair;
						// Only recipients that are still marked for translation are checked. Those
						// whose language differs from the selected id get DNT set to true, so only
						// the chosen language is translated.
						if (tRecipientProperties.DNT==false && 
							tRecipientProperties.Language != sourceLanguageName)
						{
							tRecipientProperties.DNT = true;
						}
					}
					else if (pair is CTransDistListProperties)
					{
						tDistListProperties = (CTransDistListProperties)pair;
						// A distribution list that already has DNT set is skipped along with all
						// of its members.
						if (tDistListProperties.DNT == false)
						{
							UpdateDistList(tDistListProperties,sourceLanguageName);
						}
					}
				}
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}


		/// <summary>
		/// Sets DNT on each member of the list, at any depth, whose language is not
		/// pTargetLanguageForMail. For example, with target "de", a member list containing "fr" and
		/// "de" recipients ends with only the "fr" recipient marked DNT.
		/// </summary>
		private void UpdateDistList(CTransDistListProperties pTransDistListProperties, string pTargetLanguageForMail)
		{
			try
			{
				CTransRecipientProperties tRecipientProperties;
				CTransDistListProperties tDistListProperties;

				// go through all the recipients and turn on DNT so they don't get translated
				// but only for languages that are not going to be translated to
				foreach (object obj in pTransDistListProperties.TransRecipients)
				{

					// if it's a recipient
					if (obj is CTransRecipientProperties)
					{
						tRecipientProperties = (CTransRecipientProperties)obj;
						if (tRecipientProperties.DNT == false)
						{
							if (tRecipientProperties.Language != pTargetLanguageForMail)
							{
								// then turn on dnt
								tRecipientProperties.DNT = true;
							}
						}
					}
						// if we are dealing with a distlist
					else if (obj is CTransDistListProperties)
					{
						// Nested lists are searched whatever their own DNT flag is. Any error in a
						// nested call is caught and logged there, and the loop over the outer list
						// then goes on.
						tDistListProperties = (CTransDistListProperties)obj;
						// recursively call this function
						UpdateDistList(tDistListProperties,pTargetLanguageForMail);
					}
				}
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		#endregion
	}
}
