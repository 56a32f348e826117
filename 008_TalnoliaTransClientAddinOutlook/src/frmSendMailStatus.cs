using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The small window that tells the user what the add-in does while a mail is prepared and sent
	/// for translation. It stays on top, without a control box: the send code closes it.
	/// </summary>
	public class frmSendMailStatus : System.Windows.Forms.Form
	{
		/// <summary>
		/// The steps of a send, in the order they come.
		/// </summary>
		public enum MessageID
		{
			MESSAGE_CHECKING_DELEGATE_USER					= 0,
			MESSAGE_CHECKING_RECIPIENT_LANGUAGES			= 1,
			MESSAGE_PREPARE_MAIL_FOR_TRANSLATION			= 2,
			MESSAGE_PROCESSING_CHARACTERS_FOR_TRANSLATION	= 3,
			MESSAGE_CAPTURING_INFORMATION_FOR_TRANSLATION	= 4,
			MESSAGE_SENDING_MAIL_FOR_TRANSLATION			= 5,
			MESSAGE_MAIL_SENT_FOR_TRANSLATION				= 6
		}

		private static readonly string[] StatusTexts =
		{
			"Checking the sender's licence...",
			"Checking the recipients' languages...",
			"Preparing the mail for translation...",
			"Processing the characters of the mail...",
			"Capturing the translation information...",
			"Sending the mail for translation...",
			"The mail has been sent for translation."
		};

		private System.Windows.Forms.Label lblStatus;

		public frmSendMailStatus()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmSendMailStatus
			// 
			this.ClientSize = new System.Drawing.Size(320, 60);
			this.ControlBox = false;
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSendMailStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Talnolia";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the step at once, as the send keeps the message loop busy.
		/// </summary>
		public void SetStatusText(MessageID Message)
		{
			lblStatus.Text = StatusTexts[(int)Message];
			lblStatus.Refresh();
		}

		public string StatusText
		{
			get
			{
				return lblStatus.Text;
			}
		}
	}
}
