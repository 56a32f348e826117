/*
 * Shows a caption and a possibly long message in a fixed dialog whose read-only, multi-line box
 * scrolls vertically; OK or Enter closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// A message with an OK button whose text may be long: it is shown in a read-only box the
	/// user can scroll and copy from.
	/// </summary>
	public class CTransMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button btnOK;

		public CTransMessageBox(string Message, string Caption)
		{
			// The controls exist only after this call, so the caption and message are set
			// afterwards.
			InitializeComponent();
			this.Text = Caption;
			this.txtMessage.Text = Message;
		}

		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.Location = new System.Drawing.Point(12, 12);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(396, 150);
			this.txtMessage.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(333, 172);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			// 
			// CTransMessageBox
			// 
			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(420, 207);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}
