/*
 * Shows a caption and a read-only text in a fixed-width window whose height follows the requested
 * text height.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// A read-only text with an OK button: the layout the help and move dialogs share.
	/// </summary>
	public class frmHelpText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public frmHelpText(string pCaption, string pText, int pTextHeight)
		{
			InitializeComponent();
			this.Text = pCaption;
			this.txtHelp.Text = pText;
			this.txtHelp.Height = pTextHeight;
			// The button sits 20 pixels below the text height and the window is 55 taller. For
			// example, 80 puts the button at 100 with a client height of 135, the same as the
			// default layout.
			this.btnOK.Top = pTextHeight + 20;
			this.ClientSize = new System.Drawing.Size(400, pTextHeight + 55);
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
			// frmHelpText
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
			this.Name = "frmHelpText";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
