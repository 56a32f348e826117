/*
 * Shows a fixed, top-most dialog whose message, labels and layout come from the form's resources.
 * The two counts given to the constructor are kept in fields and, on Load, are put into the
 * message text in place of two tokens. Either button closes the dialog, and both carry
 * DialogResult.OK. The register button also opens the registration URL from the add-in
 * configuration. Ticking the checkbox before either button sets the public SuppressAlertMessages
 * flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// This dialog displays the Free Trail mails sent to the Talnolia Network.
	/// </summary>
	public class CUnRegUsrProductUsageAlertStartUpDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Token in the label's resource text that Load replaces with the sent count.
		/// </summary>
		string CONST_TALNOLIA_MAIL_SENT	   = "<#MAILS_SENT#>";

		/// <summary>
		/// Token that Load replaces with the total limit.
		/// </summary>
		string CONST_TALNOLIA_TOTAL_MAIL_LIMIT = "<#TRAIL_PERIOD#>";

		private System.Windows.Forms.PictureBox	pictAlert		;
		private System.Windows.Forms.Label		lblAlertText	;
		private System.ComponentModel.Container
				components;
		private bool DisposedFlag = false;

		private				long	_TalnoliaNumberMailSent	= 0;

		private				long	_TalnoliaTotalMailLimit	= 0;

		private System.Windows.Forms.Button btnRegisterNow;
		private System.Windows.Forms.Button btnContinueTrail;
	
		private System.Windows.Forms.CheckBox chkDoNotShowThisMessage;
		
		/// <summary>
		/// Stays false unless the checkbox is ticked when a button is clicked, and nothing here
		/// resets it.
		/// </summary>
		public bool SuppressAlertMessages;
	
		public CUnRegUsrProductUsageAlertStartUpDlg
					(long pMailSent, long pTotalMailLimit)
		{
			DisposedFlag = false;
			_TalnoliaNumberMailSent  = pMailSent;
			_TalnoliaTotalMailLimit  = pTotalMailLimit;
			SuppressAlertMessages = false;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The flag makes a repeated Dispose do nothing, so components and the base form are
			// released once.
			if(! DisposedFlag)
			{
				if( disposing )
				{
					if (components != null) 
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CUnRegUsrProductUsageAlertStartUpDlg));
			this.pictAlert = new System.Windows.Forms.PictureBox();
			this.lblAlertText = new System.Windows.Forms.Label();
			this.btnRegisterNow = new System.Windows.Forms.Button();
			this.btnContinueTrail = new System.Windows.Forms.Button();
			this.chkDoNotShowThisMessage = new System.Windows.Forms.CheckBox();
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
			// lblAlertText
			// 
			this.lblAlertText.AccessibleDescription = ((string)(resources.GetObject("lblAlertText.AccessibleDescription")));
			this.lblAlertText.AccessibleName = ((string)(resources.GetObject("lblAlertText.AccessibleName")));
			this.lblAlertText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAlertText.Anchor")));
			this.lblAlertText.AutoSize = ((bool)(resources.GetObject("lblAlertText.AutoSize")));
			this.lblAlertText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAlertText.Dock")));
			this.lblAlertText.Enabled = ((bool)(resources.GetObject("lblAlertText.Enabled")));
			this.lblAlertText.Font = ((System.Drawing.Font)(resources.GetObject("lblAlertText.Font")));
			this.lblAlertText.Image = ((System.Drawing.Image)(resources.GetObject("lblAlertText.Image")));
			this.lblAlertText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText.ImageAlign")));
			this.lblAlertText.ImageIndex = ((int)(resources.GetObject("lblAlertText.ImageIndex")));
			this.lblAlertText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAlertText.ImeMode")));
			this.lblAlertText.Location = ((System.Drawing.Point)(resources.GetObject("lblAlertText.Location")));
			this.lblAlertText.Name = "lblAlertText";
			this.lblAlertText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAlertText.RightToLeft")));
			this.lblAlertText.Size = ((System.Drawing.Size)(resources.GetObject("lblAlertText.Size")));
			this.lblAlertText.TabIndex = ((int)(resources.GetObject("lblAlertText.TabIndex")));
			this.lblAlertText.Text = resources.GetString("lblAlertText.Text");
			this.lblAlertText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAlertText.TextAlign")));
			this.lblAlertText.Visible = ((bool)(resources.GetObject("lblAlertText.Visible")));
			// 
			// btnRegisterNow
			// 
			this.btnRegisterNow.AccessibleDescription = ((string)(resources.GetObject("btnRegisterNow.AccessibleDescription")));
			this.btnRegisterNow.AccessibleName = ((string)(resources.GetObject("btnRegisterNow.AccessibleName")));
			this.btnRegisterNow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRegisterNow.Anchor")));
			this.btnRegisterNow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRegisterNow.BackgroundImage")));
			this.btnRegisterNow.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnRegisterNow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRegisterNow.Dock")));
			this.btnRegisterNow.Enabled = ((bool)(resources.GetObject("btnRegisterNow.Enabled")));
			this.btnRegisterNow.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnRegisterNow.FlatStyle")));
			this.btnRegisterNow.Font = ((System.Drawing.Font)(resources.GetObject("btnRegisterNow.Font")));
			this.btnRegisterNow.Image = ((System.Drawing.Image)(resources.GetObject("btnRegisterNow.Image")));
			this.btnRegisterNow.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegisterNow.ImageAlign")));
			this.btnRegisterNow.ImageIndex = ((int)(resources.GetObject("btnRegisterNow.ImageIndex")));
			this.btnRegisterNow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnRegisterNow.ImeMode")));
			this.btnRegisterNow.Location = ((System.Drawing.Point)(resources.GetObject("btnRegisterNow.Location")));
			this.btnRegisterNow.Name = "btnRegisterNow";
			this.btnRegisterNow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnRegisterNow.RightToLeft")));
			this.btnRegisterNow.Size = ((System.Drawing.Size)(resources.GetObject("btnRegisterNow.Size")));
			this.btnRegisterNow.TabIndex = ((int)(resources.GetObject("btnRegisterNow.TabIndex")));
			this.btnRegisterNow.Text = resources.GetString("btnRegisterNow.Text");
			this.btnRegisterNow.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegisterNow.TextAlign")));
			this.btnRegisterNow.Visible = ((bool)(resources.GetObject("btnRegisterNow.Visible")));
			this.btnRegisterNow.Click += new System.EventHandler(this.btnRegisterNow_Click);
			// 
			// btnContinueTrail
			// 
			this.btnContinueTrail.AccessibleDescription = ((string)(resources.GetObject("btnContinueTrail.AccessibleDescription")));
			this.btnContinueTrail.AccessibleName = ((string)(resources.GetObject("btnContinueTrail.AccessibleName")));
			this.btnContinueTrail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnContinueTrail.Anchor")));
			this.btnContinueTrail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnContinueTrail.BackgroundImage")));
			this.btnContinueTrail.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnContinueTrail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnContinueTrail.Dock")));
			this.btnContinueTrail.Enabled = ((bool)(resources.GetObject("btnContinueTrail.Enabled")));
			this.btnContinueTrail.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnContinueTrail.FlatStyle")));
			this.btnContinueTrail.Font = ((System.Drawing.Font)(resources.GetObject("btnContinueTrail.Font")));
			this.btnContinueTrail.Image = ((System.Drawing.Image)(resources.GetObject("btnContinueTrail.Image")));
			this.btnContinueTrail.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinueTrail.ImageAlign")));
			this.btnContinueTrail.ImageIndex = ((int)(resources.GetObject("btnContinueTrail.ImageIndex")));
			this.btnContinueTrail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnContinueTrail.ImeMode")));
			this.btnContinueTrail.Location = ((System.Drawing.Point)(resources.GetObject("btnContinueTrail.Location")));
			this.btnContinueTrail.Name = "btnContinueTrail";
			this.btnContinueTrail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnContinueTrail.RightToLeft")));
			this.btnContinueTrail.Size = ((System.Drawing.Size)(resources.GetObject("btnContinueTrail.Size")));
			this.btnContinueTrail.TabIndex = ((int)(resources.GetObject("btnContinueTrail.TabIndex")));
			this.btnContinueTrail.Text = resources.GetString("btnContinueTrail.Text");
			this.btnContinueTrail.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinueTrail.TextAlign")));
			this.btnContinueTrail.Visible = ((bool)(resources.GetObject("btnContinueTrail.Visible")));
			this.btnContinueTrail.Click += new System.EventHandler(this.btnContinueTrail_Click);
			// 
			// chkDoNotShowThisMessage
			// 
			this.chkDoNotShowThisMessage.AccessibleDescription = ((string)(resources.GetObject("chkDoNotShowThisMessage.AccessibleDescription")));
			this.chkDoNotShowThisMessage.AccessibleName = ((string)(resources.GetObject("chkDoNotShowThisMessage.AccessibleName")));
			this.chkDoNotShowThisMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkDoNotShowThisMessage.Anchor")));
			this.chkDoNotShowThisMessage.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkDoNotShowThisMessage.Appearance")));
			this.chkDoNotShowThisMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkDoNotShowThisMessage.BackgroundImage")));
			this.chkDoNotShowThisMessage.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDoNotShowThisMessage.CheckAlign")));
			this.chkDoNotShowThisMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkDoNotShowThisMessage.Dock")));
			this.chkDoNotShowThisMessage.Enabled = ((bool)(resources.GetObject("chkDoNotShowThisMessage.Enabled")));
			this.chkDoNotShowThisMessage.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkDoNotShowThisMessage.FlatStyle")));
			this.chkDoNotShowThisMessage.Font = ((System.Drawing.Font)(resources.GetObject("chkDoNotShowThisMessage.Font")));
			this.chkDoNotShowThisMessage.Image = ((System.Drawing.Image)(resources.GetObject("chkDoNotShowThisMessage.Image")));
			this.chkDoNotShowThisMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDoNotShowThisMessage.ImageAlign")));
			this.chkDoNotShowThisMessage.ImageIndex = ((int)(resources.GetObject("chkDoNotShowThisMessage.ImageIndex")));
			this.chkDoNotShowThisMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkDoNotShowThisMessage.ImeMode")));
			this.chkDoNotShowThisMessage.Location = ((System.Drawing.Point)(resources.GetObject("chkDoNotShowThisMessage.Location")));
			this.chkDoNotShowThisMessage.Name = "chkDoNotShowThisMessage";
			this.chkDoNotShowThisMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkDoNotShowThisMessage.RightToLeft")));
			this.chkDoNotShowThisMessage.Size = ((System.Drawing.Size)(resources.GetObject("chkDoNotShowThisMessage.Size")));
			this.chkDoNotShowThisMessage.TabIndex = ((int)(resources.GetObject("chkDoNotShowThisMessage.TabIndex")));
			this.chkDoNotShowThisMessage.Text = resources.GetString("chkDoNotShowThisMessage.Text");
			this.chkDoNotShowThisMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDoNotShowThisMessage.TextAlign")));
			this.chkDoNotShowThisMessage.Visible = ((bool)(resources.GetObject("chkDoNotShowThisMessage.Visible")));
			// 
			// CUnRegUsrProductUsageAlertStartUpDlg
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.chkDoNotShowThisMessage);
			this.Controls.Add(this.btnContinueTrail);
			this.Controls.Add(this.btnRegisterNow);
			this.Controls.Add(this.lblAlertText);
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
			this.Name = "CUnRegUsrProductUsageAlertStartUpDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CUnRegUsrProductUsageAlertStartUpDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void CUnRegUsrProductUsageAlertStartUpDlg_Load
						(object sender, System.EventArgs e)
		{
			try
			{
				// With 40 and 50, "<#MAILS_SENT#> of <#TRAIL_PERIOD#>" becomes "40 of 50".
				string TempMessage = lblAlertText.Text;
				TempMessage = TempMessage.Replace(CONST_TALNOLIA_MAIL_SENT,
												_TalnoliaNumberMailSent.ToString() );
				TempMessage = TempMessage.Replace(CONST_TALNOLIA_TOTAL_MAIL_LIMIT,
												_TalnoliaTotalMailLimit.ToString() );
				lblAlertText.Text = TempMessage;
				
			}
			catch (Exception Ex)
			{
				// On failure the error is only logged, so the label may keep its raw tokens.
				Talnolia.Common.CTransEvents.Log(this,
					System.Diagnostics.EventLogEntryType.Error,Ex);
			}
		}

		private void btnRegisterNow_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This is read before the browser starts, so the flag is set even if launching
				// throws and Close is skipped.
				if(chkDoNotShowThisMessage.Checked)
				{
					SuppressAlertMessages = true;
				}
				
				// Display the Registration URL in the Browser.
				Talnolia.TransClient.Common.CTransConfig TransConfig = 
					new Talnolia.TransClient.Common.CTransConfig
					(Talnolia.Common.EProductType.TransClientAddIn);

				string Url = TransConfig.RegisterURL;
				System.Diagnostics.Process.Start("iexplore",Url);
				Close();
				
			}
			catch (Exception Ex)
			{
				Talnolia.Common.CTransEvents.Log(this,
					System.Diagnostics.EventLogEntryType.Error,Ex);
			}
			
				
		}

		private void btnContinueTrail_Click(object sender, System.EventArgs e)
		{
			if(chkDoNotShowThisMessage.Checked)
			{
				SuppressAlertMessages = true;
			}
			Close();
		}
		
	}
}
