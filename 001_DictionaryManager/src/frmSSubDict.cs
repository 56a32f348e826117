/*
 * Shows a read-only list of the sub-dictionaries a dictionary consists of. It also offers two
 * static name lookups that frmManageSSubDict uses. The Load handler asks CTDMClientCommon for the
 * dictionary's '|'-separated sub-dictionary ids and turns each one into a display name. Both
 * lookups fall back to text built from the id when the resource is missing or empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Lists the sub-dictionaries that one of the dictionaries "2".."7" is made of.
	/// </summary>
	public class frmSSubDict : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSubDict;
		private System.Windows.Forms.ListBox lstSubDict;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		private string _DictId;

		public frmSSubDict(string pDictId)
		{
			InitializeComponent();
			_DictId = pDictId;
		}

		/// <summary>
		/// The name of a sub-dictionary: resource TDMSubDictName1..20 by its id.
		/// </summary>
		public static string GetSubDictionaryName(string pSubDictId)
		{
			// For id "4" the resource key is "TDMSubDictName4". Without such a resource the name
			// becomes "Sub-dictionary 4".
			string strName = frmDM.GetResourceString("TDMSubDictName" + pSubDictId);
			if (strName == null || strName.Length == 0)
			{
				strName = "Sub-dictionary " + pSubDictId;
			}
			return strName;
		}

		/// <summary>
		/// The name of a dictionary: the part before '|' of resource "1".."7".
		/// </summary>
		public static string GetDictionaryName(string pDictId)
		{
			string strName = frmDM.GetResourceString(pDictId);
			if (strName == null || strName.Length == 0)
			{
				// A dictionary with no resource is shown under its bare id.
				return pDictId;
			}
			// Only the text before the first '|' is the name. A resource with no '|' is returned
			// whole.
			return strName.Split('|')[0];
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
			this.lblSubDict = new System.Windows.Forms.Label();
			this.lstSubDict = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSubDict
			// 
			this.lblSubDict.Location = new System.Drawing.Point(12, 12);
			this.lblSubDict.Name = "lblSubDict";
			this.lblSubDict.Size = new System.Drawing.Size(300, 32);
			// 
			// lstSubDict
			// 
			this.lstSubDict.Location = new System.Drawing.Point(12, 48);
			this.lstSubDict.Name = "lstSubDict";
			this.lstSubDict.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.lstSubDict.Size = new System.Drawing.Size(300, 134);
			this.lstSubDict.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(237, 192);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			// 
			// frmSSubDict
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(324, 227);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstSubDict);
			this.Controls.Add(this.lblSubDict);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSSubDict";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sub-dictionaries";
			this.Load += new System.EventHandler(this.frmSSubDict_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmSSubDict_Load(object sender, System.EventArgs e)
		{
			string strSubDicts = CTDMClientCommon.GetSubDictionaries(_DictId);
			// An empty list changes only the label and leaves the list box empty.
			if (strSubDicts.Length == 0)
			{
				lblSubDict.Text = GetDictionaryName(_DictId) + " has no sub-dictionaries.";
				return;
			}
			lblSubDict.Text = GetDictionaryName(_DictId) + " is made of these sub-dictionaries:";
			foreach (string strId in strSubDicts.Split('|'))
			{
				// Skips the empty piece that the trailing '|' leaves after Split.
				if (strId.Length > 0)
				{
					lstSubDict.Items.Add(GetSubDictionaryName(strId));
				}
			}
		}
	}
}
