/*
 * Shows a fixed-size, topmost warning that an email's word count is over a limit, and records
 * whether the user chose to go ahead. The constructor stores the limit and the count and sets the
 * result flags to "cancel" before the designer code builds the controls from resources. On Load,
 * the two numbers are put into the label's placeholder text. Each button sets the public Cancel
 * and ProcessSendMail flags, which the caller reads once the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Talnolia.Common;
using System.Diagnostics;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CProUsrAmountOfTextExceededWarningTranslateDlg.
	/// </summary>
	public class CProUsrAmountOfTextExceededWarningTranslateDlg : System.Windows.Forms.Form
	{
		#region Constants
		/// <summary>
		/// Placeholder tokens expected inside the lblWarningText resource text; Load replaces them
		/// with the stored numbers.
		/// </summary>
		private const string CONST_EMAIL_WORD_COUNT = "<#EMAIL_WORD_COUNT#>";
		private const string CONST_TALNOLIA_WORD_LIMIT = "<#TALNOLIA_WORD_LIMIT#>";
		#endregion

		#region Private Members
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnContinueWithTranslation;
		private System.Windows.Forms.Label lblWarningText;
		private System.Windows.Forms.PictureBox pictWarning;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Makes Dispose do its work once; later calls do nothing.
		/// </summary>
		private bool DisposedFlag;
		private long _lTalnoliaLimit;
		private long _lEmailWordCount;
		#endregion

		#region Public Members
		/// <summary>
		/// Both flags start as "cancel", so closing the window without a button click reads as
		/// cancel.
		/// </summary>
		public bool ProcessSendMail = false;
		public bool Cancel = true;
		#endregion

		#region Event Handlers
		public CProUsrAmountOfTextExceededWarningTranslateDlg(long pTalnoliaLimit, long pEmailWordCount)
		{
			DisposedFlag = false;
			_lTalnoliaLimit = pTalnoliaLimit;
			_lEmailWordCount = pEmailWordCount;

			Cancel = true;
			ProcessSendMail = false;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Events
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( !DisposedFlag )
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}
		#region Windows Form Designer generated code
			private void InitializeComponent()
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CProUsrAmountOfTextExceededWarningTranslateDlg));
				this.btnCancel = new System.Windows.Forms.Button();
				this.btnContinueWithTranslation = new System.Windows.Forms.Button();
				this.lblWarningText = new System.Windows.Forms.Label();
				this.pictWarning = new System.Windows.Forms.PictureBox();
				this.SuspendLayout();
				// 
				// btnCancel
				// 
				this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
				this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
				this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
				this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
				this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
				this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
				this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
				this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
				this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
				this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
				this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
				this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
				this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
				this.btnCancel.Name = "btnCancel";
				this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
				this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
				this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
				this.btnCancel.Text = resources.GetString("btnCancel.Text");
				this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
				this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
				this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
				// 
				// btnContinueWithTranslation
				// 
				this.btnContinueWithTranslation.AccessibleDescription = resources.GetString("btnContinueWithTranslation.AccessibleDescription");
				this.btnContinueWithTranslation.AccessibleName = resources.GetString("btnContinueWithTranslation.AccessibleName");
				this.btnContinueWithTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnContinueWithTranslation.Anchor")));
				this.btnContinueWithTranslation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnContinueWithTranslation.BackgroundImage")));
				this.btnContinueWithTranslation.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.btnContinueWithTranslation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnContinueWithTranslation.Dock")));
				this.btnContinueWithTranslation.Enabled = ((bool)(resources.GetObject("btnContinueWithTranslation.Enabled")));
				this.btnContinueWithTranslation.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnContinueWithTranslation.FlatStyle")));
				this.btnContinueWithTranslation.Font = ((System.Drawing.Font)(resources.GetObject("btnContinueWithTranslation.Font")));
				this.btnContinueWithTranslation.Image = ((System.Drawing.Image)(resources.GetObject("btnContinueWithTranslation.Image")));
				this.btnContinueWithTranslation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinueWithTranslation.ImageAlign")));
				this.btnContinueWithTranslation.ImageIndex = ((int)(resources.GetObject("btnContinueWithTranslation.ImageIndex")));
				this.btnContinueWithTranslation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnContinueWithTranslation.ImeMode")));
				this.btnContinueWithTranslation.Location = ((System.Drawing.Point)(resources.GetObject("btnContinueWithTranslation.Location")));
				this.btnContinueWithTranslation.Name = "btnContinueWithTranslation";
				this.btnContinueWithTranslation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnContinueWithTranslation.RightToLeft")));
				this.btnContinueWithTranslation.Size = ((System.Drawing.Size)(resources.GetObject("btnContinueWithTranslation.Size")));
				this.btnContinueWithTranslation.TabIndex = ((int)(resources.GetObject("btnContinueWithTranslation.TabIndex")));
				this.btnContinueWithTranslation.Text = resources.GetString("btnContinueWithTranslation.Text");
				this.btnContinueWithTranslation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinueWithTranslation.TextAlign")));
				this.btnContinueWithTranslation.Visible = ((bool)(resources.GetObject("btnContinueWithTranslation.Visible")));
				this.btnContinueWithTranslation.Click += new System.EventHandler(this.btnContinueWithTranslation_Click);
				// 
				// lblWarningText
				// 
				this.lblWarningText.AccessibleDescription = resources.GetString("lblWarningText.AccessibleDescription");
				this.lblWarningText.AccessibleName = resources.GetString("lblWarningText.AccessibleName");
				this.lblWarningText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblWarningText.Anchor")));
				this.lblWarningText.AutoSize = ((bool)(resources.GetObject("lblWarningText.AutoSize")));
				this.lblWarningText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblWarningText.Dock")));
				this.lblWarningText.Enabled = ((bool)(resources.GetObject("lblWarningText.Enabled")));
				this.lblWarningText.Font = ((System.Drawing.Font)(resources.GetObject("lblWarningText.Font")));
				this.lblWarningText.Image = ((System.Drawing.Image)(resources.GetObject("lblWarningText.Image")));
				this.lblWarningText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWarningText.ImageAlign")));
				this.lblWarningText.ImageIndex = ((int)(resources.GetObject("lblWarningText.ImageIndex")));
				this.lblWarningText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblWarningText.ImeMode")));
				this.lblWarningText.Location = ((System.Drawing.Point)(resources.GetObject("lblWarningText.Location")));
				this.lblWarningText.Name = "lblWarningText";
				this.lblWarningText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblWarningText.RightToLeft")));
				this.lblWarningText.Size = ((System.Drawing.Size)(resources.GetObject("lblWarningText.Size")));
				this.lblWarningText.TabIndex = ((int)(resources.GetObject("lblWarningText.TabIndex")));
				this.lblWarningText.Text = resources.GetString("lblWarningText.Text");
				this.lblWarningText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblWarningText.TextAlign")));
				this.lblWarningText.Visible = ((bool)(resources.GetObject("lblWarningText.Visible")));
				// 
				// pictWarning
				// 
				this.pictWarning.AccessibleDescription = resources.GetString("pictWarning.AccessibleDescription");
				this.pictWarning.AccessibleName = resources.GetString("pictWarning.AccessibleName");
				this.pictWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictWarning.Anchor")));
				this.pictWarning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictWarning.BackgroundImage")));
				this.pictWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictWarning.Dock")));
				this.pictWarning.Enabled = ((bool)(resources.GetObject("pictWarning.Enabled")));
				this.pictWarning.Font = ((System.Drawing.Font)(resources.GetObject("pictWarning.Font")));
				this.pictWarning.Image = ((System.Drawing.Image)(resources.GetObject("pictWarning.Image")));
				this.pictWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictWarning.ImeMode")));
				this.pictWarning.Location = ((System.Drawing.Point)(resources.GetObject("pictWarning.Location")));
				this.pictWarning.Name = "pictWarning";
				this.pictWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictWarning.RightToLeft")));
				this.pictWarning.Size = ((System.Drawing.Size)(resources.GetObject("pictWarning.Size")));
				this.pictWarning.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictWarning.SizeMode")));
				this.pictWarning.TabIndex = ((int)(resources.GetObject("pictWarning.TabIndex")));
				this.pictWarning.TabStop = false;
				this.pictWarning.Text = resources.GetString("pictWarning.Text");
				this.pictWarning.Visible = ((bool)(resources.GetObject("pictWarning.Visible")));
				// 
				// CProUsrAmountOfTextExceededWarningTranslateDlg
				// 
				this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
				this.AccessibleName = resources.GetString("$this.AccessibleName");
				this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
				this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
				this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
				this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
				this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
				this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
				this.Controls.Add(this.btnCancel);
				this.Controls.Add(this.btnContinueWithTranslation);
				this.Controls.Add(this.lblWarningText);
				this.Controls.Add(this.pictWarning);
				this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
				this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
				this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
				this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
				this.MaximizeBox = false;
				this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
				this.MinimizeBox = false;
				this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
				this.Name = "CProUsrAmountOfTextExceededWarningTranslateDlg";
				this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
				this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
				this.Text = resources.GetString("$this.Text");
				this.TopMost = true;
				this.Load += new System.EventHandler(this.CProUsrAmountOfTextExceededWarningTranslateDlg_Load);
				this.ResumeLayout(false);

			}
			#endregion
		#endregion

		#region Button Clicks
		private void CProUsrAmountOfTextExceededWarningTranslateDlg_Load(object sender, System.EventArgs e)
		{
			try
			{
				string strWarningText = lblWarningText.Text ;
				// For example, "<#EMAIL_WORD_COUNT#> words, limit <#TALNOLIA_WORD_LIMIT#>" with
				// count 1200 and limit 1000 becomes "1200 words, limit 1000"; a missing token
				// leaves the text as it was.
				strWarningText = strWarningText.Replace(CONST_EMAIL_WORD_COUNT, this._lEmailWordCount.ToString());
				strWarningText = strWarningText.Replace(CONST_TALNOLIA_WORD_LIMIT, this._lTalnoliaLimit.ToString());
				this.lblWarningText.Text = strWarningText ;
			}
			catch (Exception ex)
			{
                // On failure the error is logged and the label keeps its raw placeholder text.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnContinueWithTranslation_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is OK, so when shown as a dialog the form closes after
			// these flags are set.
			Cancel = false ;
			ProcessSendMail = true ;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Cancel = true ;
			ProcessSendMail = false ;
		}
		#endregion
	}
}
