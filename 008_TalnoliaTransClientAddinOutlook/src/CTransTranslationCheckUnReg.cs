/*
 * Warning dialog that offers a drop-down of target languages for the user's Outlook source
 * language. On load, it builds a CTransLanguagePair from the stored user's localisation language
 * and fills the combo box with the targets. OK only reports the chosen language in a message box,
 * while Cancel closes and disposes the form. Layout, text and images come from the form's resource
 * file.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Talnolia.Common;
using Talnolia.TransClient.Common;



namespace Talnolia.TransClient.Addin.Outlook
{	//********************************************************************************
	// class		:		CTransTranslationCheckUnReg
	// date			:		
	// modified date:       28 Mar 2005
	// reason		:		1. Display Warning for UnRegistered User 
	//*******************************************************************************************
	
	public class CTransTranslationCheckUnReg : System.Windows.Forms.Form
	{
		private const string CONST_TALNOLIA_ACTUAL_DATE = "<#TALNOLIA_ACTUAL_DATE#>";

		private System.Windows.Forms.PictureBox pictWarning;
		private System.Windows.Forms.Label lblWarningText;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ComboBox cmbLang;		
        private System.ComponentModel.Container components = null;
                

        /// <summary>
        /// Makes Dispose run its body only once; btnCancel_Click calls Dispose right after Close.
        /// </summary>
        bool DisposedFlag = false;

        private CTransClientUser _TransClientUser = null;
        private CTransLanguagePair _LangPair = null;


        /// <summary>
        /// The user object is read by the Load handler, so it must carry its language settings
        /// before the form is shown.
        /// </summary>
        public CTransTranslationCheckUnReg(ref CTransClientUser pTransClientUser)
		{
            DisposedFlag = false;
			InitializeComponent();
            _TransClientUser = pTransClientUser;
		}

        protected override void Dispose(bool disposing)
        {
            // base.Dispose sits inside the guard as well, so a second call does nothing.
            if (!this.DisposedFlag)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                // Release unmanaged resources
                base.Dispose(disposing);
                this.DisposedFlag = true;
            }
        }//End of Dispose()

		#region Windows Form Designer generated code
		/// <summary>
		/// Cancel carries DialogResult.Cancel, and the form is a fixed, TopMost dialog without
		/// minimize or maximize boxes.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransTranslationCheckUnReg));
            this.pictWarning = new System.Windows.Forms.PictureBox();
            this.lblWarningText = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbLang = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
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
            // btnOK
            // 
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = resources.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            // cmbLang
            // 
            this.cmbLang.AccessibleDescription = resources.GetString("cmbLang.AccessibleDescription");
            this.cmbLang.AccessibleName = resources.GetString("cmbLang.AccessibleName");
            this.cmbLang.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbLang.Anchor")));
            this.cmbLang.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbLang.BackgroundImage")));
            this.cmbLang.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbLang.Dock")));
            this.cmbLang.Enabled = ((bool)(resources.GetObject("cmbLang.Enabled")));
            this.cmbLang.Font = ((System.Drawing.Font)(resources.GetObject("cmbLang.Font")));
            this.cmbLang.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbLang.ImeMode")));
            this.cmbLang.IntegralHeight = ((bool)(resources.GetObject("cmbLang.IntegralHeight")));
            this.cmbLang.ItemHeight = ((int)(resources.GetObject("cmbLang.ItemHeight")));
            this.cmbLang.Location = ((System.Drawing.Point)(resources.GetObject("cmbLang.Location")));
            this.cmbLang.MaxDropDownItems = ((int)(resources.GetObject("cmbLang.MaxDropDownItems")));
            this.cmbLang.MaxLength = ((int)(resources.GetObject("cmbLang.MaxLength")));
            this.cmbLang.Name = "cmbLang";
            this.cmbLang.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbLang.RightToLeft")));
            this.cmbLang.Size = ((System.Drawing.Size)(resources.GetObject("cmbLang.Size")));
            this.cmbLang.TabIndex = ((int)(resources.GetObject("cmbLang.TabIndex")));
            this.cmbLang.Text = resources.GetString("cmbLang.Text");
            this.cmbLang.Visible = ((bool)(resources.GetObject("cmbLang.Visible")));
            // 
            // CTransTranslationCheckUnReg
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.cmbLang);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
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
            this.Name = "CTransTranslationCheckUnReg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CTransTranslationCheckUnReg_Load);
            this.ResumeLayout(false);
        }
		#endregion

        #region TranslationCheckDialog - Methods

        void CTransTranslationCheckUnReg_Load(object sender, EventArgs e)
        {
            try
            {
                // Any failure here is logged and leaves the combo box with whatever items were
                // already added. This includes setting SelectedIndex to 0 on an empty language
                // array, which throws ArgumentOutOfRangeException.
                _LangPair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);

                string[] AllLanguages = _LangPair.GetTargetLanguageArray(_LangPair.GetLocalisedLanguage(_TransClientUser.SourceLanguageForOutlook));

                for (int i = 0; i < AllLanguages.Length; i++)
                {
                    cmbLang.Items.Add(AllLanguages[i]);
                }
                cmbLang.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
            }
        }//End of CTransTranslationCheckUnReg_Load()

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, no message is shown. OK never closes the form or sets a
            // DialogResult, so the dialog stays open either way.
            if (cmbLang.SelectedItem == null)
            {
                return;
            }
            StringBuilder TextToSpeak = new StringBuilder();
            TextToSpeak = TextToSpeak.Append("The language '" + cmbLang.SelectedItem.ToString() + "' has been selected for Translation Check");

            MessageBox.Show(TextToSpeak.ToString());
        }//End of btnOK_Click()

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Dispose runs after Close; DisposedFlag keeps its body from running twice if closing
            // has already disposed the form.
            this.Close();
            this.Dispose();
        }//End of btnCancel_Click()

        #endregion
    }//End of class CTransTranslationCheckUnReg
}//End of namespace Talnolia.TransClient.Addin.Outlook
