/*
 * Asks for a profile name and description, and writes them through CDictionaryProfile for the user
 * identified by CUserClientProperties.strEmailAddress. The constructor fills the fields and
 * caption. OK checks the trimmed name, then either saves the existing profile under _ProfileId or
 * adds a new one. It closes with DialogResult OK only when that write did not throw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.TDM;
using Talnolia.Common;

namespace DictionaryManager
{
	/// <summary>
	/// Adds a profile, or renames and re-describes one (edit mode), in the user's dictionary file.
	/// ProfileChanged tells the caller that the file was written; the saved name is also left in
	/// CUserClientProperties.ProfileName.
	/// </summary>
	public class frmAddNewProfile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProfileName;
		private System.Windows.Forms.TextBox txtProfileName;
		private System.Windows.Forms.Label lblProfileDescription;
		private System.Windows.Forms.TextBox txtProfileDescription;
		private System.Windows.Forms.Button btnProfileOK;
		private System.Windows.Forms.Button btnProfileCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Chooses between SaveProfile of an existing id and AddProfile of a new Profile object.
		/// </summary>
		private bool _EditMode;
		/// <summary>
		/// Used only in edit mode; a new profile is passed without an id.
		/// </summary>
		private string _ProfileId;
		private bool _ProfileChanged = false;

		public frmAddNewProfile(bool pEditMode, string pProfileId, string pProfileName, string pDescription)
		{
			InitializeComponent();
			_EditMode = pEditMode;
			_ProfileId = pProfileId;
			txtProfileName.Text = pProfileName;
			txtProfileDescription.Text = pDescription;
			this.Text = pEditMode ? "Edit Profile" : "New Profile";
		}

		public bool ProfileChanged
		{
			get
			{
				return _ProfileChanged;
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
			this.lblProfileName = new System.Windows.Forms.Label();
			this.txtProfileName = new System.Windows.Forms.TextBox();
			this.lblProfileDescription = new System.Windows.Forms.Label();
			this.txtProfileDescription = new System.Windows.Forms.TextBox();
			this.btnProfileOK = new System.Windows.Forms.Button();
			this.btnProfileCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProfileName
			// 
			this.lblProfileName.Location = new System.Drawing.Point(12, 15);
			this.lblProfileName.Name = "lblProfileName";
			this.lblProfileName.Size = new System.Drawing.Size(90, 20);
			this.lblProfileName.Text = "Profile name:";
			// 
			// txtProfileName
			// 
			this.txtProfileName.Location = new System.Drawing.Point(104, 12);
			this.txtProfileName.MaxLength = 50;
			this.txtProfileName.Name = "txtProfileName";
			this.txtProfileName.Size = new System.Drawing.Size(268, 20);
			this.txtProfileName.TabIndex = 0;
			// 
			// lblProfileDescription
			// 
			this.lblProfileDescription.Location = new System.Drawing.Point(12, 45);
			this.lblProfileDescription.Name = "lblProfileDescription";
			this.lblProfileDescription.Size = new System.Drawing.Size(90, 20);
			this.lblProfileDescription.Text = "Description:";
			// 
			// txtProfileDescription
			// 
			this.txtProfileDescription.Location = new System.Drawing.Point(104, 42);
			this.txtProfileDescription.MaxLength = 255;
			this.txtProfileDescription.Multiline = true;
			this.txtProfileDescription.Name = "txtProfileDescription";
			this.txtProfileDescription.Size = new System.Drawing.Size(268, 60);
			this.txtProfileDescription.TabIndex = 1;
			// 
			// btnProfileOK
			// 
			this.btnProfileOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnProfileOK.Location = new System.Drawing.Point(216, 114);
			this.btnProfileOK.Name = "btnProfileOK";
			this.btnProfileOK.Size = new System.Drawing.Size(75, 23);
			this.btnProfileOK.TabIndex = 2;
			this.btnProfileOK.Text = "OK";
			this.btnProfileOK.UseVisualStyleBackColor = false;
			this.btnProfileOK.Click += new System.EventHandler(this.btnProfileOK_Click);
			// 
			// btnProfileCancel
			// 
			this.btnProfileCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnProfileCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnProfileCancel.Location = new System.Drawing.Point(297, 114);
			this.btnProfileCancel.Name = "btnProfileCancel";
			this.btnProfileCancel.Size = new System.Drawing.Size(75, 23);
			this.btnProfileCancel.TabIndex = 3;
			this.btnProfileCancel.Text = "Cancel";
			this.btnProfileCancel.UseVisualStyleBackColor = false;
			// 
			// frmAddNewProfile
			// 
			this.AcceptButton = this.btnProfileOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnProfileCancel;
			this.ClientSize = new System.Drawing.Size(384, 149);
			this.Controls.Add(this.btnProfileCancel);
			this.Controls.Add(this.btnProfileOK);
			this.Controls.Add(this.txtProfileDescription);
			this.Controls.Add(this.lblProfileDescription);
			this.Controls.Add(this.txtProfileName);
			this.Controls.Add(this.lblProfileName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddNewProfile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void btnProfileOK_Click(object sender, System.EventArgs e)
		{
			// Only the name is required. A name of blanks counts as empty; the description may be
			// empty.
			string strName = txtProfileName.Text.Trim();
			if (strName.Length == 0)
			{
				MessageBox.Show("Please enter a name for the profile.", frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtProfileName.Focus();
				return;
			}
			try
			{
				CDictionaryProfile objProfile = new CDictionaryProfile();
				if (_EditMode)
				{
					objProfile.SaveProfile(CUserClientProperties.strEmailAddress, _ProfileId, strName, txtProfileDescription.Text.Trim());
				}
				else
				{
					CDictionaryProfile.Profile objNew = new CDictionaryProfile.Profile();
					objNew.Name = strName;
					objNew.Description = txtProfileDescription.Text.Trim();
					objProfile.AddProfile(CUserClientProperties.strEmailAddress, objNew);
				}
				// Reached only after the write returns, so a failed save leaves ProfileChanged
				// false and ProfileName unchanged.
				_ProfileChanged = true;
				CUserClientProperties.ProfileName = strName;
				this.DialogResult = DialogResult.OK;
				Close();
			}
			catch (CTransClientTDMEx objEx)
			{
				// 4001: another profile already has this name; the dialog stays open to change it.
				MessageBox.Show(objEx.ErrorMessage, frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception objEx)
			{
				// Any other failure is logged and shown, and the dialog likewise stays open.
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, objEx);
				MessageBox.Show(objEx.Message);
			}
		}
	}
}
