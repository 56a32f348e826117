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
	/// The common layout and flags of the licence alert dialogs (trial, quota, too much text,
	/// attachments). Each dialog is a subclass whose .resx gives its caption, its warning text
	/// with placeholders, and which buttons it shows:
	/// - btnRegister opens the register or purchase page and cancels the send (RegisterClick);
	/// - btnContinue goes on: with translation when the dialog allows it (ProcessSendMail), else
	///   the mail goes out untranslated (Cancel false, ProcessSendMail false);
	/// - btnCancel cancels the send.
	/// Closing the dialog any other way counts as Cancel. A ticked chkDNTShowThisMessage sets
	/// SuppressAlertMessages when a button is clicked.
	/// </summary>
	public class CTransAlertDlg : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.PictureBox pictWarning;
		protected System.Windows.Forms.Label lblWarningText;
		protected System.Windows.Forms.CheckBox chkDNTShowThisMessage;
		protected System.Windows.Forms.Button btnRegister;
		protected System.Windows.Forms.Button btnContinue;
		protected System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
		private bool DisposedFlag = false;

		public bool Cancel = true;
		public bool ProcessSendMail = false;
		public bool SuppressAlertMessages = false;
		public bool RegisterClick = false;

		private string[] _Placeholders;
		private EProductType _URLProductType;
		private string _URLName;
		private bool _ContinueTranslates;

		protected const string CONST_EMAIL_WORD_COUNT = "<#EMAIL_WORD_COUNT#>";
		protected const string CONST_TALNOLIA_WORD_LIMIT = "<#TALNOLIA_WORD_LIMIT#>";
		protected const string CONST_TALNOLIA_REMAINING_MAIL_LIMIT = "<#TALNOLIA_REMAINING_MAIL_LIMIT#>";
		protected const string CONST_TALNOLIA_ACTUAL_DATE = "<#TALNOLIA_ACTUAL_DATE#>";

		/// <summary>
		/// pPlaceholders holds pairs (placeholder, value) replaced in the warning text on load;
		/// pURLName names the CTransConfig URL the Register/Purchase button opens (RegisterURL,
		/// PurchaseURL or PurchaseProURL) for pURLProductType.
		/// </summary>
		public CTransAlertDlg(string[] pPlaceholders, EProductType pURLProductType, string pURLName, bool pContinueTranslates)
		{
			_Placeholders = pPlaceholders;
			_URLProductType = pURLProductType;
			_URLName = pURLName;
			_ContinueTranslates = pContinueTranslates;
			InitializeComponent();
		}

		/// <summary>
		/// For the Windows Forms designer only.
		/// </summary>
		protected CTransAlertDlg() : this(new string[0], EProductType.Outlook, "PurchaseURL", false)
		{
		}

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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(this.GetType());
			this.pictWarning = new System.Windows.Forms.PictureBox();
			this.lblWarningText = new System.Windows.Forms.Label();
			this.chkDNTShowThisMessage = new System.Windows.Forms.CheckBox();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnContinue = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictWarning
			// 
			this.pictWarning.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
			this.pictWarning.Location = new System.Drawing.Point(12, 12);
			this.pictWarning.Name = "pictWarning";
			this.pictWarning.Size = new System.Drawing.Size(32, 32);
			this.pictWarning.TabStop = false;
			// 
			// lblWarningText
			// 
			this.lblWarningText.Location = new System.Drawing.Point(56, 12);
			this.lblWarningText.Name = "lblWarningText";
			this.lblWarningText.Size = new System.Drawing.Size(390, 100);
			// 
			// chkDNTShowThisMessage
			// 
			this.chkDNTShowThisMessage.Location = new System.Drawing.Point(56, 118);
			this.chkDNTShowThisMessage.Name = "chkDNTShowThisMessage";
			this.chkDNTShowThisMessage.Size = new System.Drawing.Size(390, 20);
			this.chkDNTShowThisMessage.TabIndex = 3;
			this.chkDNTShowThisMessage.Visible = false;
			// 
			// btnRegister
			// 
			this.btnRegister.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnRegister.Location = new System.Drawing.Point(90, 148);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(115, 23);
			this.btnRegister.TabIndex = 2;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnContinue
			// 
			this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnContinue.Location = new System.Drawing.Point(211, 148);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(115, 23);
			this.btnContinue.TabIndex = 0;
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(332, 148);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(115, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// CTransAlertDlg
			// 
			this.ClientSize = new System.Drawing.Size(459, 183);
			this.Controls.Add(this.pictWarning);
			this.Controls.Add(this.lblWarningText);
			this.Controls.Add(this.chkDNTShowThisMessage);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransAlertDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			resources.ApplyResources(this.lblWarningText, "lblWarningText");
			resources.ApplyResources(this.chkDNTShowThisMessage, "chkDNTShowThisMessage");
			resources.ApplyResources(this.btnRegister, "btnRegister");
			resources.ApplyResources(this.btnContinue, "btnContinue");
			resources.ApplyResources(this.btnCancel, "btnCancel");
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.CTransAlertDlg_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Puts the numbers and dates into the warning text. On error the text stays as loaded.
		/// </summary>
		private void CTransAlertDlg_Load(object sender, System.EventArgs e)
		{
			try
			{
				string tText = lblWarningText.Text;
				for (int i = 0; i + 1 < _Placeholders.Length; i += 2)
				{
					tText = tText.Replace(_Placeholders[i], _Placeholders[i + 1]);
				}
				lblWarningText.Text = tText;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void KeepSuppressChoice()
		{
			if (chkDNTShowThisMessage.Visible && chkDNTShowThisMessage.Checked)
			{
				SuppressAlertMessages = true;
			}
		}

		/// <summary>
		/// Registering or purchasing cancels the send; the flags are set before the browser
		/// starts, so they hold even if it fails to start.
		/// </summary>
		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cancel = true;
				ProcessSendMail = false;
				RegisterClick = true;
				KeepSuppressChoice();

				CTransConfig tConfig = new CTransConfig(_URLProductType);
				string tURL;
				if (_URLName == "RegisterURL")
				{
					tURL = tConfig.RegisterURL;
				}
				else if (_URLName == "PurchaseProURL")
				{
					tURL = tConfig.PurchaseProURL;
				}
				else
				{
					tURL = tConfig.PurchaseURL;
				}
				Process.Start("iexplore", tURL);
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			Cancel = false;
			ProcessSendMail = _ContinueTranslates;
			KeepSuppressChoice();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Cancel = true;
			ProcessSendMail = false;
			KeepSuppressChoice();
		}
	}
}
