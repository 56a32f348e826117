using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Help on the search criteria of the Find panel.
	/// </summary>
	public class frmSearchTermHelp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public frmSearchTermHelp()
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
			this.txtHelp.Size = new System.Drawing.Size(376, 250);
			this.txtHelp.TabStop = false;
			this.txtHelp.Text = "Choose what to list, then click Find:\r\n"
				+ "- Dictionary: the dictionary to search.\r\n"
				+ "- Source language: the language of the source terms.\r\n"
				+ "- Term type: dictionary entries (terms with their translations) or do-not-translate (DNT) entries.\r\n"
				+ "- Part of speech: all, or one part of speech (dictionary entries only).\r\n"
				+ "- Term: leave it empty to list every entry, or type a word. Case does not matter.\r\n\r\n"
				+ "A * stands for any letters and may be put only at the start and/or the end of the word:\r\n"
				+ "  house finds the term house\r\n"
				+ "  house* finds words that begin with house (household)\r\n"
				+ "  *house finds words that end with house (greenhouse)\r\n"
				+ "  *house* finds words that contain house (households)\r\n\r\n"
				+ "Reset puts the criteria back to their first values and lists every entry again.";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(313, 270);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			// 
			// frmSearchTermHelp
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(400, 305);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSearchTermHelp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search Help";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
