/*
 * Lets the signed-in user change their password from a small dialog. On load it shows the stored
 * email address; OK, or Enter in any of the three password boxes, runs the checks in order and
 * then calls CDictionaryUser.ChangePassword. Each failed check shows a localized message from
 * frmDM.GetResourceString and refocuses the box at fault. Success shows a message and closes the
 * form; Cancel or Escape closes it without calling the server.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.TDM;
using System.Resources;
using System.Net.NetworkInformation;
using Talnolia.Common;
using Talnolia.TransClient.Common;
namespace DictionaryManager
{
	/// <summary>
	/// Summary description for frmChangePassword.
	/// </summary>
	public class frmChangePassword : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnOKChangePassword;
		private System.Windows.Forms.Button btnCancelChangePassword;
		private System.Windows.Forms.TextBox txtConfirmNewPwdChangePwd;
		private System.Windows.Forms.TextBox txtNewPwdChangePwd;
		private System.Windows.Forms.TextBox txtOldPwdChangePwd;
		/// <summary>
		/// Filled from CUserClientProperties at load; the OK handler reads the stored address, not
		/// this box.
		/// </summary>
		private System.Windows.Forms.TextBox txtEMailAddChangePwd;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmChangePassword()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChangePassword));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtConfirmNewPwdChangePwd = new System.Windows.Forms.TextBox();
			this.txtNewPwdChangePwd = new System.Windows.Forms.TextBox();
			this.txtOldPwdChangePwd = new System.Windows.Forms.TextBox();
			this.txtEMailAddChangePwd = new System.Windows.Forms.TextBox();
			this.btnOKChangePassword = new System.Windows.Forms.Button();
			this.btnCancelChangePassword = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// txtConfirmNewPwdChangePwd
			// 
			this.txtConfirmNewPwdChangePwd.AccessibleDescription = null;
			this.txtConfirmNewPwdChangePwd.AccessibleName = null;
			resources.ApplyResources(this.txtConfirmNewPwdChangePwd, "txtConfirmNewPwdChangePwd");
			this.txtConfirmNewPwdChangePwd.BackgroundImage = null;
			this.txtConfirmNewPwdChangePwd.Font = null;
			this.txtConfirmNewPwdChangePwd.Name = "txtConfirmNewPwdChangePwd";
			this.txtConfirmNewPwdChangePwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtConfirmNewPwdChangePwd_KeyPress);
			// 
			// txtNewPwdChangePwd
			// 
			this.txtNewPwdChangePwd.AccessibleDescription = null;
			this.txtNewPwdChangePwd.AccessibleName = null;
			resources.ApplyResources(this.txtNewPwdChangePwd, "txtNewPwdChangePwd");
			this.txtNewPwdChangePwd.BackgroundImage = null;
			this.txtNewPwdChangePwd.Font = null;
			this.txtNewPwdChangePwd.Name = "txtNewPwdChangePwd";
			this.txtNewPwdChangePwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNewPwdChangePwd_KeyPress);
			// 
			// txtOldPwdChangePwd
			// 
			this.txtOldPwdChangePwd.AccessibleDescription = null;
			this.txtOldPwdChangePwd.AccessibleName = null;
			resources.ApplyResources(this.txtOldPwdChangePwd, "txtOldPwdChangePwd");
			this.txtOldPwdChangePwd.BackgroundImage = null;
			this.txtOldPwdChangePwd.Font = null;
			this.txtOldPwdChangePwd.Name = "txtOldPwdChangePwd";
			this.txtOldPwdChangePwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOldPwdChangePwd_KeyPress);
			// 
			// txtEMailAddChangePwd
			// 
			this.txtEMailAddChangePwd.AccessibleDescription = null;
			this.txtEMailAddChangePwd.AccessibleName = null;
			resources.ApplyResources(this.txtEMailAddChangePwd, "txtEMailAddChangePwd");
			this.txtEMailAddChangePwd.BackgroundImage = null;
			this.txtEMailAddChangePwd.Font = null;
			this.txtEMailAddChangePwd.Name = "txtEMailAddChangePwd";
			// 
			// btnOKChangePassword
			// 
			this.btnOKChangePassword.AccessibleDescription = null;
			this.btnOKChangePassword.AccessibleName = null;
			resources.ApplyResources(this.btnOKChangePassword, "btnOKChangePassword");
			this.btnOKChangePassword.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOKChangePassword.BackgroundImage = null;
			this.btnOKChangePassword.Font = null;
			this.btnOKChangePassword.Name = "btnOKChangePassword";
			this.btnOKChangePassword.UseVisualStyleBackColor = false;
			this.btnOKChangePassword.Click += new System.EventHandler(this.btnOKChangePassword_Click);
			// 
			// btnCancelChangePassword
			// 
			this.btnCancelChangePassword.AccessibleDescription = null;
			this.btnCancelChangePassword.AccessibleName = null;
			resources.ApplyResources(this.btnCancelChangePassword, "btnCancelChangePassword");
			this.btnCancelChangePassword.BackColor = System.Drawing.Color.PeachPuff;
			this.btnCancelChangePassword.BackgroundImage = null;
			this.btnCancelChangePassword.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelChangePassword.Font = null;
			this.btnCancelChangePassword.Name = "btnCancelChangePassword";
			this.btnCancelChangePassword.UseVisualStyleBackColor = false;
			this.btnCancelChangePassword.Click += new System.EventHandler(this.btnCancelChangePassword_Click);
			// 
			// frmChangePassword
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancelChangePassword;
			this.Controls.Add(this.btnCancelChangePassword);
			this.Controls.Add(this.btnOKChangePassword);
			this.Controls.Add(this.txtEMailAddChangePwd);
			this.Controls.Add(this.txtOldPwdChangePwd);
			this.Controls.Add(this.txtNewPwdChangePwd);
			this.Controls.Add(this.txtConfirmNewPwdChangePwd);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmChangePassword";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmChangePassword_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The checks stop at the first failure, so the trimmed new password must be 6 to 10
		/// characters long. For example, "  abc  " trims to 3 and gets TDMMessage71.
		/// </summary>
		private void btnOKChangePassword_Click(object sender, System.EventArgs e)
		{
			if(txtOldPwdChangePwd.Text.ToString().Trim()=="")
			{
				System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage69"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtOldPwdChangePwd.Focus();
				return;
			}
			else if(txtNewPwdChangePwd.Text.ToString().Trim()=="")
			{
				System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage70"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtNewPwdChangePwd.Focus();
				return;
			}
			else if(txtNewPwdChangePwd.Text.ToString().Trim().Length < 6)
			{
				System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage71"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtNewPwdChangePwd.Focus();
				return;
			}
			else if(txtNewPwdChangePwd.Text.ToString().Trim().Length > 10)
			{
				System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage72"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtNewPwdChangePwd.Focus();
				return;
			}
			// This compares the untrimmed texts, so "abcdef " and "abcdef" do not match, even
			// though both passed the trimmed length check.
			if(txtNewPwdChangePwd.Text==txtConfirmNewPwdChangePwd.Text)
			{			
				CDictionaryUser obj = new CDictionaryUser();
				// Only the two passwords are escaped, and they are sent untrimmed; the email
				// address goes unchanged.
				bool result = obj.ChangePassword(CUserClientProperties.strEmailAddress.ToString(),HandleSpecialCharsGet(txtOldPwdChangePwd.Text.ToString()),HandleSpecialCharsGet(txtNewPwdChangePwd.Text.ToString()));
			
				// On failure the form stays open with its fields intact, so the user can retry.
				if(result==true)
				{
					System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage73"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					this.Close();
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage74"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage75"),frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtConfirmNewPwdChangePwd.Focus();
			}
		}

		/// <summary>
		/// Escapes the five XML special characters as entities; for example, a&lt;b&amp;c becomes
		/// a&amp;lt;b&amp;amp;c.
		/// </summary>
		public string HandleSpecialCharsGet(string strVal)
		{
			string sVal;
			// & must be escaped first; otherwise the & in entities added by later steps would be
			// escaped again, e.g. "<" would become "&amp;lt;".
			sVal = strVal.Replace("&", "&amp;");
			sVal = sVal.Replace("\"", "&quot;");
			sVal = sVal.Replace("'", "&apos;");
			sVal = sVal.Replace(">", "&gt;");
			sVal = sVal.Replace("<", "&lt;");
			return sVal;
		}

		/// <summary>
		/// Maps the same five entities back to their characters; for example, "&amp;lt;b&amp;gt;"
		/// becomes "&lt;b&gt;".
		/// </summary>
		public string HandleSpecialCharsSet(string strVal)
		{
			string sVal;
			sVal = strVal.Replace("&amp;", "&"); 
			sVal = sVal.Replace("&quot;", "\"");
			sVal = sVal.Replace("&apos;", "'");
			sVal = sVal.Replace("&gt;", ">");
			sVal = sVal.Replace("&lt;", "<");
			return sVal;
		}		

		/// <summary>
		/// Escape also reaches this handler, because the form's CancelButton is this button.
		/// </summary>
		private void btnCancelChangePassword_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmChangePassword_Load(object sender, System.EventArgs e)
		{
			txtEMailAddChangePwd.Text=CUserClientProperties.strEmailAddress.ToString();
		}

		private void txtOldPwdChangePwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Key code 13 is Enter. Marking it handled stops the box from taking the key, then the
			// OK logic runs as if the button were clicked.
			if(e.KeyChar==13)
			{
				e.Handled=true;
				btnOKChangePassword_Click(sender,e);
			}
		}

		private void txtNewPwdChangePwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same Enter handling as the old-password box.
			if(e.KeyChar==13)
			{
				e.Handled=true;
				btnOKChangePassword_Click(sender,e);
			}
		}

		private void txtConfirmNewPwdChangePwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same Enter handling as the old-password box.
			if(e.KeyChar==13)
			{
				e.Handled=true;
				btnOKChangePassword_Click(sender,e);
			}
		}

	}
}
