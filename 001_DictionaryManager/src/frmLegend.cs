using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Legend of the tree of the Find panel: what its nodes are and the abbreviations of the
	/// languages in front of each translation.
	/// </summary>
	public class frmLegend : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public frmLegend()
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
			this.txtHelp.Size = new System.Drawing.Size(376, 300);
			this.txtHelp.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(313, 320);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			// 
			// frmLegend
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(400, 355);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLegend";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Legend";
			this.Load += new System.EventHandler(this.frmLegend_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmLegend_Load(object sender, System.EventArgs e)
		{
			System.Text.StringBuilder objSB = new System.Text.StringBuilder();
			objSB.Append("The tree lists what was found:\r\n");
			objSB.Append("- The first node names the list: dictionary entries or do-not-translate (DNT) entries.\r\n");
			objSB.Append("- Below it, each source term (or DNT entry).\r\n");
			objSB.Append("- Below each term, its translations, each after the abbreviation of its language.\r\n");
			objSB.Append("Select a node to see and edit it on the right; right-click it for more.\r\n\r\n");
			objSB.Append("Language abbreviations:\r\n");
			string[] arrLangs = new string[] {
				CTDMClientCommon.CONST_LANG_EN, CTDMClientCommon.CONST_LANG_FR, CTDMClientCommon.CONST_LANG_DE,
				CTDMClientCommon.CONST_LANG_IT, CTDMClientCommon.CONST_LANG_ES, CTDMClientCommon.CONST_LANG_CH,
				CTDMClientCommon.CONST_LANG_PT, CTDMClientCommon.CONST_LANG_NL, CTDMClientCommon.CONST_LANG_SW,
				CTDMClientCommon.CONST_LANG_EL, CTDMClientCommon.CONST_LANG_RU, CTDMClientCommon.CONST_LANG_AR,
				CTDMClientCommon.CONST_LANG_KO, CTDMClientCommon.CONST_LANG_JP };
			foreach (string strLang in arrLangs)
			{
				// Each resource holds "abbreviation|language", the abbreviation being what the tree shows.
				string strText = frmDM.GetResourceString(CTDMClientCommon.Get3LangResourceKey(strLang));
				if (strText != null && strText.Length > 0)
				{
					string[] arrText = strText.Split('|');
					objSB.Append("  " + arrText[0] + " = " + (arrText.Length > 1 ? arrText[1] : "") + "\r\n");
				}
			}
			txtHelp.Text = objSB.ToString();
		}
	}
}
