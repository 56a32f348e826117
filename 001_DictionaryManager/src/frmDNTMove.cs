using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Tells how do-not-translate (DNT) entries are moved to the dictionary entries.
	/// </summary>
	public class frmDNTMove : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public frmDNTMove()
		{
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.txtHelp = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtHelp
			// 
			this.txtHelp.BackColor = System.Drawing.Color.White;
			this.txtHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtHelp.Location = new System.Drawing.Point(12, 12);
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ReadOnly = true;
			this.txtHelp.Size = new System.Drawing.Size(376, 80);
			this.txtHelp.TabStop = false;
			this.txtHelp.Text = "To move a do-not-translate (DNT) entry to the dictionary entries, select it in the list and click \"Move to Dictionary Entries\". You can then add its translations.";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(313, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			// 
			// frmDNTMove
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(400, 135);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDNTMove";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Move Entries";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
