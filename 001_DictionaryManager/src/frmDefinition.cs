/*
 * Edits a term's two definition texts and hands them back through static CUserClientProperties
 * fields rather than return values. The constructors store the inputs, turning null into "". Load
 * copies them into the boxes and applies read-only mode. OK trims both texts and writes them out
 * before closing; Cancel only records ViewMode. After ShowDialog, callers check ViewMode or
 * DialogResult to learn whether the shared fields were updated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Shows and edits the short and long definition of a term. Like frmExpBaseForm it hands its
	/// text back through CUserClientProperties, only on OK: always as strExpandedShortDefinition /
	/// strExpandedLongDefinition, and also as strSourceShortDef / strSourceLongDef for a "Source"
	/// term or strTargetShortDef / strTargetLongDef for a "Target" term. strMultiMeaning holds the
	/// short definition.
	/// </summary>
	public class frmDefinition : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblShortDef;
		private System.Windows.Forms.TextBox txtShortDef;
		private System.Windows.Forms.Label lblLongDef;
		private System.Windows.Forms.TextBox txtLongDef;
		private System.Windows.Forms.Button btnDefinitionOK;
		private System.Windows.Forms.Button btnDefinitionCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays Cancel unless OK is pressed, so closing the window from its frame also reads as
		/// Cancel.
		/// </summary>
		public ViewExpDefinition ViewMode = ViewExpDefinition.Cancel;
		public string strMultiMeaning = "";
		private string _ShortDef = "";
		private string _LongDef = "";
		private string _TermType = "";
		private bool _ReadOnly = false;

		#region Constructor

		/// <summary>
		/// Leaves both texts empty, the term type "" and the boxes editable.
		/// </summary>
		public frmDefinition()
		{
			InitializeComponent();
		}

		public frmDefinition(string pShortDef, string pLongDef) : this(pShortDef, pLongDef, "", false)
		{
		}

		public frmDefinition(string pShortDef, string pLongDef, string pTermType) : this(pShortDef, pLongDef, pTermType, false)
		{
		}

		/// <summary>
		/// pTermType is "Source" or "Target" (or "" for neither); pReadOnly shows the text without
		/// letting it be changed.
		/// </summary>
		public frmDefinition(string pShortDef, string pLongDef, string pTermType, bool pReadOnly)
		{
			InitializeComponent();
			_ShortDef = pShortDef == null ? "" : pShortDef;
			_LongDef = pLongDef == null ? "" : pLongDef;
			_TermType = pTermType == null ? "" : pTermType;
			_ReadOnly = pReadOnly;
		}
		#endregion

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
			this.lblShortDef = new System.Windows.Forms.Label();
			this.txtShortDef = new System.Windows.Forms.TextBox();
			this.lblLongDef = new System.Windows.Forms.Label();
			this.txtLongDef = new System.Windows.Forms.TextBox();
			this.btnDefinitionOK = new System.Windows.Forms.Button();
			this.btnDefinitionCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblShortDef
			// 
			this.lblShortDef.Location = new System.Drawing.Point(12, 12);
			this.lblShortDef.Name = "lblShortDef";
			this.lblShortDef.Size = new System.Drawing.Size(360, 16);
			this.lblShortDef.Text = "Short definition:";
			// 
			// txtShortDef
			// 
			this.txtShortDef.Location = new System.Drawing.Point(12, 30);
			this.txtShortDef.Name = "txtShortDef";
			this.txtShortDef.Size = new System.Drawing.Size(360, 20);
			this.txtShortDef.TabIndex = 0;
			// 
			// lblLongDef
			// 
			this.lblLongDef.Location = new System.Drawing.Point(12, 60);
			this.lblLongDef.Name = "lblLongDef";
			this.lblLongDef.Size = new System.Drawing.Size(360, 16);
			this.lblLongDef.Text = "Long definition:";
			// 
			// txtLongDef
			// 
			this.txtLongDef.Location = new System.Drawing.Point(12, 78);
			this.txtLongDef.Multiline = true;
			this.txtLongDef.Name = "txtLongDef";
			this.txtLongDef.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLongDef.Size = new System.Drawing.Size(360, 110);
			this.txtLongDef.TabIndex = 1;
			// 
			// btnDefinitionOK
			// 
			this.btnDefinitionOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnDefinitionOK.Location = new System.Drawing.Point(216, 200);
			this.btnDefinitionOK.Name = "btnDefinitionOK";
			this.btnDefinitionOK.Size = new System.Drawing.Size(75, 23);
			this.btnDefinitionOK.TabIndex = 2;
			this.btnDefinitionOK.Text = "OK";
			this.btnDefinitionOK.UseVisualStyleBackColor = false;
			this.btnDefinitionOK.Click += new System.EventHandler(this.btnDefinitionOK_Click);
			// 
			// btnDefinitionCancel
			// 
			this.btnDefinitionCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnDefinitionCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnDefinitionCancel.Location = new System.Drawing.Point(297, 200);
			this.btnDefinitionCancel.Name = "btnDefinitionCancel";
			this.btnDefinitionCancel.Size = new System.Drawing.Size(75, 23);
			this.btnDefinitionCancel.TabIndex = 3;
			this.btnDefinitionCancel.Text = "Cancel";
			this.btnDefinitionCancel.UseVisualStyleBackColor = false;
			this.btnDefinitionCancel.Click += new System.EventHandler(this.btnDefinitionCancel_Click);
			// 
			// frmDefinition
			// 
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnDefinitionCancel;
			this.ClientSize = new System.Drawing.Size(384, 235);
			this.Controls.Add(this.btnDefinitionCancel);
			this.Controls.Add(this.btnDefinitionOK);
			this.Controls.Add(this.txtLongDef);
			this.Controls.Add(this.lblLongDef);
			this.Controls.Add(this.txtShortDef);
			this.Controls.Add(this.lblShortDef);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDefinition";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Definition";
			this.Load += new System.EventHandler(this.frmDefinition_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void frmDefinition_Load(object sender, System.EventArgs e)
		{
			// The boxes are filled from the fields, not from the constructor arguments, so null
			// input shows as empty.
			txtShortDef.Text = _ShortDef;
			txtLongDef.Text = _LongDef;
			if (_ReadOnly)
			{
				txtShortDef.ReadOnly = true;
				txtLongDef.ReadOnly = true;
				// Only OK remains. It still writes the unchanged, trimmed texts into the shared
				// fields.
				btnDefinitionCancel.Visible = false;
			}
		}

		private void btnDefinitionOK_Click(object sender, System.EventArgs e)
		{
			ViewMode = ViewExpDefinition.OK;
			strMultiMeaning = txtShortDef.Text.Trim();
			CUserClientProperties.strExpandedShortDefinition = txtShortDef.Text.Trim();
			CUserClientProperties.strExpandedLongDefinition = txtLongDef.Text.Trim();
			// The match is exact and case-sensitive: "source" fits neither branch, and only the
			// expanded values are written.
			if (_TermType == "Source")
			{
				CUserClientProperties.strSourceShortDef = txtShortDef.Text.Trim();
				CUserClientProperties.strSourceLongDef = txtLongDef.Text.Trim();
			}
			else if (_TermType == "Target")
			{
				CUserClientProperties.strTargetShortDef = txtShortDef.Text.Trim();
				CUserClientProperties.strTargetLongDef = txtLongDef.Text.Trim();
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void btnDefinitionCancel_Click(object sender, System.EventArgs e)
		{
			ViewMode = ViewExpDefinition.Cancel;
			// The button's own DialogResult of Cancel also ends the modal dialog.
			Close();
		}
	}
}
