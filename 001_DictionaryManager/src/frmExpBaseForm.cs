/*
 * A dialog that shows a base-form string and lets the user accept or edit it. On OK it records
 * ViewMode as OK and puts the trimmed text in a shared static property; on Cancel it records only
 * ViewMode. The caller reads both after the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	public class frmExpBaseForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtExpandedBaseForm;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnExpBaseFormOK;
		private System.Windows.Forms.Button btnExpBaseFormCANCEL;
		public ViewExpBaseForm ViewMode;
		/// <summary>
		/// When true, Load hides Cancel and makes the text read-only, so the dialog only displays
		/// the string.
		/// </summary>
		private bool showOKorNot=false;
		private string strExpandedBaseForm="";

		#region Constructor

		public frmExpBaseForm(string strBaseForm,bool blnOkOnly)
		{
			InitializeComponent();
			strExpandedBaseForm = strBaseForm;
			showOKorNot = blnOkOnly;
		}

		public frmExpBaseForm(string strBaseForm,bool blnOkOnly,string FormTitle)
		{
			InitializeComponent();
			strExpandedBaseForm = strBaseForm;
			showOKorNot = blnOkOnly;
			this.Text = FormTitle;
			this.label1.Text = FormTitle;
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExpBaseForm));
			this.txtExpandedBaseForm = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnExpBaseFormOK = new System.Windows.Forms.Button();
			this.btnExpBaseFormCANCEL = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtExpandedBaseForm
			// 
			this.txtExpandedBaseForm.AccessibleDescription = null;
			this.txtExpandedBaseForm.AccessibleName = null;
			resources.ApplyResources(this.txtExpandedBaseForm, "txtExpandedBaseForm");
			this.txtExpandedBaseForm.BackgroundImage = null;
			this.txtExpandedBaseForm.Font = null;
			this.txtExpandedBaseForm.Name = "txtExpandedBaseForm";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// btnExpBaseFormOK
			// 
			this.btnExpBaseFormOK.AccessibleDescription = null;
			this.btnExpBaseFormOK.AccessibleName = null;
			resources.ApplyResources(this.btnExpBaseFormOK, "btnExpBaseFormOK");
			this.btnExpBaseFormOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnExpBaseFormOK.BackgroundImage = null;
			this.btnExpBaseFormOK.Font = null;
			this.btnExpBaseFormOK.Name = "btnExpBaseFormOK";
			this.btnExpBaseFormOK.UseVisualStyleBackColor = false;
			this.btnExpBaseFormOK.Click += new System.EventHandler(this.btnExpBaseFormOK_Click);
			// 
			// btnExpBaseFormCANCEL
			// 
			this.btnExpBaseFormCANCEL.AccessibleDescription = null;
			this.btnExpBaseFormCANCEL.AccessibleName = null;
			resources.ApplyResources(this.btnExpBaseFormCANCEL, "btnExpBaseFormCANCEL");
			this.btnExpBaseFormCANCEL.BackColor = System.Drawing.Color.PeachPuff;
			this.btnExpBaseFormCANCEL.BackgroundImage = null;
			this.btnExpBaseFormCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExpBaseFormCANCEL.Font = null;
			this.btnExpBaseFormCANCEL.Name = "btnExpBaseFormCANCEL";
			this.btnExpBaseFormCANCEL.UseVisualStyleBackColor = false;
			this.btnExpBaseFormCANCEL.Click += new System.EventHandler(this.btnExpBaseFormCANCEL_Click);
			// 
			// frmExpBaseForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = null;
			this.CancelButton = this.btnExpBaseFormCANCEL;
			this.Controls.Add(this.btnExpBaseFormCANCEL);
			this.Controls.Add(this.btnExpBaseFormOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtExpandedBaseForm);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExpBaseForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmExpBaseForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        private void frmExpBaseForm_Load(object sender, System.EventArgs e)
		{
			txtExpandedBaseForm.Text = strExpandedBaseForm;
			if(showOKorNot)
			{
				btnExpBaseFormCANCEL.Visible = false;
				txtExpandedBaseForm.ReadOnly=true;
			}
			else
			{
				btnExpBaseFormCANCEL.Visible = true;
			}
		}

		private void btnExpBaseFormOK_Click(object sender, System.EventArgs e)
		{
			ViewMode = ViewExpBaseForm.OK;
			// This is the only place that sets the shared response, so after a Cancel it keeps any
			// earlier value.
			CUserClientProperties.strExpandedBaseFormResponse = txtExpandedBaseForm.Text.Trim();
			Close();
		}

		private void btnExpBaseFormCANCEL_Click(object sender, System.EventArgs e)
		{
			// Pressing Escape also runs this handler, because this button is the form's
			// CancelButton.
			ViewMode = ViewExpBaseForm.Cancel;
			Close();
		}
	}
}
