/*
 * Lets the user tick, in a modal dialog, which sub-dictionaries of one dictionary a profile should
 * use. The constructor only stores the profile name, the dictionary id and the current list. The
 * Load handler then gets display names from frmSSubDict's static helpers and the dictionary's full
 * list from CTDMClientCommon. OK turns the ticked items back into a list string. The caller must
 * read ReturnVal after ShowDialog, because it changes only when OK succeeds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	/// <summary>
	/// Chooses which sub-dictionaries of a dictionary a profile uses. It starts from the profile's
	/// list (ids ending in '|', e.g. "4|6|8|") and, on OK, returns the ticked ones in the same form
	/// in ReturnVal, in the order shown.
	/// </summary>
	public class frmManageSSubDict : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSubDict;
		private System.Windows.Forms.CheckedListBox chkSubDict;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		private string _ProfileName;
		private string _DictId;
		private string _SubDicts;
		private string _ReturnVal;

		public frmManageSSubDict(string pProfileName, string pDictId, string pSubDicts)
		{
			InitializeComponent();
			_ProfileName = pProfileName;
			_DictId = pDictId;
			// A null list is kept as an empty string, so Split in the Load handler always has a
			// string to work on.
			_SubDicts = pSubDicts == null ? "" : pSubDicts;
			// ReturnVal starts as the input, so Cancel, or closing the window, hands back the
			// profile's list unchanged.
			_ReturnVal = _SubDicts;
		}

		public string ReturnVal
		{
			get
			{
				return _ReturnVal;
			}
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
			this.chkSubDict = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSubDict
			// 
			this.lblSubDict.Location = new System.Drawing.Point(12, 12);
			this.lblSubDict.Name = "lblSubDict";
			this.lblSubDict.Size = new System.Drawing.Size(300, 32);
			// 
			// chkSubDict
			// 
			this.chkSubDict.CheckOnClick = true;
			this.chkSubDict.Location = new System.Drawing.Point(12, 48);
			this.chkSubDict.Name = "chkSubDict";
			this.chkSubDict.Size = new System.Drawing.Size(300, 139);
			this.chkSubDict.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.Location = new System.Drawing.Point(156, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(237, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// frmManageSSubDict
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 231);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkSubDict);
			this.Controls.Add(this.lblSubDict);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmManageSSubDict";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sub-dictionaries";
			this.Load += new System.EventHandler(this.frmManageSSubDict_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmManageSSubDict_Load(object sender, System.EventArgs e)
		{
			lblSubDict.Text = "Sub-dictionaries of " + frmSSubDict.GetDictionaryName(_DictId) + " used by the profile " + _ProfileName + ":";
			chkSubDict.DisplayMember = "DisplayData";
			// The profile's own sub-dictionaries come first, ticked and in its order; the others
			// of the dictionary follow unticked.
			foreach (string strId in _SubDicts.Split('|'))
			{
				// Split on a list such as "4|6|8|" yields a final empty piece from the trailing
				// '|', which this test skips.
				if (strId.Length > 0)
				{
					chkSubDict.Items.Add(new CTransComboItem(frmSSubDict.GetSubDictionaryName(strId), strId), true);
				}
			}
			foreach (string strId in CTDMClientCommon.GetSubDictionaries(_DictId).Split('|'))
			{
				// Ids already shown ticked are left out here, so each id of the dictionary appears
				// once. For example, profile "6|" and dictionary "4|6|8|" give 6 ticked, then 4
				// and 8 unticked.
				if (strId.Length > 0 && Array.IndexOf(_SubDicts.Split('|'), strId) < 0)
				{
					chkSubDict.Items.Add(new CTransComboItem(frmSSubDict.GetSubDictionaryName(strId), strId), false);
				}
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// An empty choice is refused. The handler returns without setting DialogResult, so the
			// dialog stays open.
			if (chkSubDict.CheckedItems.Count == 0)
			{
				MessageBox.Show("Please tick at least one sub-dictionary.", frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string strReturn = "";
			foreach (CTransComboItem objItem in chkSubDict.CheckedItems)
			{
				// CheckedItems follows list order, so ticking 6 and 8 in the example above returns
				// "6|8|". Each id is followed by '|', as in the input.
				strReturn += objItem.ValueData + "|";
			}
			_ReturnVal = strReturn;
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
