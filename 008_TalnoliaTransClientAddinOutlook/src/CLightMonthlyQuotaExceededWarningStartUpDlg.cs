/*
 * A topmost, fixed-border dialog whose resource-loaded label text has two date placeholders filled
 * in when the form loads. One placeholder gets the supplied date string and the other gets the day
 * before it. Both buttons close the dialog with DialogResult.OK, so a caller tells them apart only
 * by their side effects. Either button sets SuppressAlertMessages when the checkbox is ticked, and
 * the caller reads it after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.Activation;
using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CLightMonthlyQuotaExceededWarningStartUpDlg : System.Windows.Forms.Form
	{
		private PictureBox pictWarning;
		private Label lblWarningText;
		private CheckBox chkDNTShowThisMessage;
        private System.Windows.Forms.Button btnPurchase;
		private System.Windows.Forms.Button btnContinue;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Makes Dispose run its cleanup once; later calls do nothing.
        /// </summary>
        private bool DisposedFlag;
        private string _TalnoliaActualDate;
        /// <summary>
        /// Becomes true only through a button click with the checkbox ticked, so closing the window
        /// another way leaves it false.
        /// </summary>
        public bool SuppressAlertMessages;
        private const string CONST_TALNOLIA_ACTUAL_DATE = "<#TALNOLIA_ACTUAL_DATE#>";
        private const string CONST_TALNOLIA_ACTUAL_DATE2 = "<#TALNOLIA_ACTUAL_DATE2#>";

        /// <summary>
        /// The date string is only stored here; it is parsed when the form loads.
        /// </summary>
        public CLightMonthlyQuotaExceededWarningStartUpDlg(string pTalnoliaActualDate)
		{
			//
			// Required for Windows Forms Designer support
			//
			DisposedFlag = false;
			InitializeComponent();
			
			SuppressAlertMessages = false;
            _TalnoliaActualDate = pTalnoliaActualDate;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(DisposedFlag == false) 
			{
				if( disposing )
				{
					if(components !=null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CLightMonthlyQuotaExceededWarningStartUpDlg));
            this.pictWarning = new System.Windows.Forms.PictureBox();
            this.lblWarningText = new System.Windows.Forms.Label();
            this.btnPurchase = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            this.chkDNTShowThisMessage = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pictWarning
            // 
            this.pictWarning.AccessibleDescription = ((string)(resources.GetObject("pictWarning.AccessibleDescription")));
            this.pictWarning.AccessibleName = ((string)(resources.GetObject("pictWarning.AccessibleName")));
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
            this.lblWarningText.AccessibleDescription = ((string)(resources.GetObject("lblWarningText.AccessibleDescription")));
            this.lblWarningText.AccessibleName = ((string)(resources.GetObject("lblWarningText.AccessibleName")));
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
            // btnPurchase
            // 
            this.btnPurchase.AccessibleDescription = ((string)(resources.GetObject("btnPurchase.AccessibleDescription")));
            this.btnPurchase.AccessibleName = ((string)(resources.GetObject("btnPurchase.AccessibleName")));
            this.btnPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnPurchase.Anchor")));
            this.btnPurchase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPurchase.BackgroundImage")));
            this.btnPurchase.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnPurchase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnPurchase.Dock")));
            this.btnPurchase.Enabled = ((bool)(resources.GetObject("btnPurchase.Enabled")));
            this.btnPurchase.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnPurchase.FlatStyle")));
            this.btnPurchase.Font = ((System.Drawing.Font)(resources.GetObject("btnPurchase.Font")));
            this.btnPurchase.Image = ((System.Drawing.Image)(resources.GetObject("btnPurchase.Image")));
            this.btnPurchase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurchase.ImageAlign")));
            this.btnPurchase.ImageIndex = ((int)(resources.GetObject("btnPurchase.ImageIndex")));
            this.btnPurchase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnPurchase.ImeMode")));
            this.btnPurchase.Location = ((System.Drawing.Point)(resources.GetObject("btnPurchase.Location")));
            this.btnPurchase.Name = "btnPurchase";
            this.btnPurchase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnPurchase.RightToLeft")));
            this.btnPurchase.Size = ((System.Drawing.Size)(resources.GetObject("btnPurchase.Size")));
            this.btnPurchase.TabIndex = ((int)(resources.GetObject("btnPurchase.TabIndex")));
            this.btnPurchase.Text = resources.GetString("btnPurchase.Text");
            this.btnPurchase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurchase.TextAlign")));
            this.btnPurchase.Visible = ((bool)(resources.GetObject("btnPurchase.Visible")));
            this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.AccessibleDescription = ((string)(resources.GetObject("btnContinue.AccessibleDescription")));
            this.btnContinue.AccessibleName = ((string)(resources.GetObject("btnContinue.AccessibleName")));
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnContinue.Anchor")));
            this.btnContinue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnContinue.BackgroundImage")));
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnContinue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnContinue.Dock")));
            this.btnContinue.Enabled = ((bool)(resources.GetObject("btnContinue.Enabled")));
            this.btnContinue.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnContinue.FlatStyle")));
            this.btnContinue.Font = ((System.Drawing.Font)(resources.GetObject("btnContinue.Font")));
            this.btnContinue.Image = ((System.Drawing.Image)(resources.GetObject("btnContinue.Image")));
            this.btnContinue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinue.ImageAlign")));
            this.btnContinue.ImageIndex = ((int)(resources.GetObject("btnContinue.ImageIndex")));
            this.btnContinue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnContinue.ImeMode")));
            this.btnContinue.Location = ((System.Drawing.Point)(resources.GetObject("btnContinue.Location")));
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnContinue.RightToLeft")));
            this.btnContinue.Size = ((System.Drawing.Size)(resources.GetObject("btnContinue.Size")));
            this.btnContinue.TabIndex = ((int)(resources.GetObject("btnContinue.TabIndex")));
            this.btnContinue.Text = resources.GetString("btnContinue.Text");
            this.btnContinue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnContinue.TextAlign")));
            this.btnContinue.Visible = ((bool)(resources.GetObject("btnContinue.Visible")));
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // chkDNTShowThisMessage
            // 
            this.chkDNTShowThisMessage.AccessibleDescription = ((string)(resources.GetObject("chkDNTShowThisMessage.AccessibleDescription")));
            this.chkDNTShowThisMessage.AccessibleName = ((string)(resources.GetObject("chkDNTShowThisMessage.AccessibleName")));
            this.chkDNTShowThisMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkDNTShowThisMessage.Anchor")));
            this.chkDNTShowThisMessage.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkDNTShowThisMessage.Appearance")));
            this.chkDNTShowThisMessage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkDNTShowThisMessage.BackgroundImage")));
            this.chkDNTShowThisMessage.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDNTShowThisMessage.CheckAlign")));
            this.chkDNTShowThisMessage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkDNTShowThisMessage.Dock")));
            this.chkDNTShowThisMessage.Enabled = ((bool)(resources.GetObject("chkDNTShowThisMessage.Enabled")));
            this.chkDNTShowThisMessage.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkDNTShowThisMessage.FlatStyle")));
            this.chkDNTShowThisMessage.Font = ((System.Drawing.Font)(resources.GetObject("chkDNTShowThisMessage.Font")));
            this.chkDNTShowThisMessage.Image = ((System.Drawing.Image)(resources.GetObject("chkDNTShowThisMessage.Image")));
            this.chkDNTShowThisMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDNTShowThisMessage.ImageAlign")));
            this.chkDNTShowThisMessage.ImageIndex = ((int)(resources.GetObject("chkDNTShowThisMessage.ImageIndex")));
            this.chkDNTShowThisMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkDNTShowThisMessage.ImeMode")));
            this.chkDNTShowThisMessage.Location = ((System.Drawing.Point)(resources.GetObject("chkDNTShowThisMessage.Location")));
            this.chkDNTShowThisMessage.Name = "chkDNTShowThisMessage";
            this.chkDNTShowThisMessage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkDNTShowThisMessage.RightToLeft")));
            this.chkDNTShowThisMessage.Size = ((System.Drawing.Size)(resources.GetObject("chkDNTShowThisMessage.Size")));
            this.chkDNTShowThisMessage.TabIndex = ((int)(resources.GetObject("chkDNTShowThisMessage.TabIndex")));
            this.chkDNTShowThisMessage.Text = resources.GetString("chkDNTShowThisMessage.Text");
            this.chkDNTShowThisMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkDNTShowThisMessage.TextAlign")));
            this.chkDNTShowThisMessage.Visible = ((bool)(resources.GetObject("chkDNTShowThisMessage.Visible")));
            // 
            // CLightMonthlyQuotaExceededWarningStartUpDlg
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.chkDNTShowThisMessage);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnPurchase);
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
            this.Name = "CLightMonthlyQuotaExceededWarningStartUpDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CLightMonthlyQuotaExceededWarningStartUpDlg_Load);
            this.ResumeLayout(false);

        }
		#endregion

        private void CLightMonthlyQuotaExceededWarningStartUpDlg_Load(object sender, EventArgs e)
        {
            try 
			{
				string tAContactText = this.lblWarningText.Text;
                // The raw string is inserted verbatim before parsing, so its format is kept as
                // given.
                tAContactText = tAContactText.Replace(CONST_TALNOLIA_ACTUAL_DATE, this._TalnoliaActualDate);
                // If parsing fails, the catch skips the final assignment and the label keeps both
                // placeholders unreplaced.
                DateTime dateStop = DateTime.Parse(this._TalnoliaActualDate);
                // Stepping back one day crosses month ends, so the first of a month yields the
                // last day of the previous month.
                dateStop = dateStop.AddDays(-1);
                tAContactText = tAContactText.Replace(CONST_TALNOLIA_ACTUAL_DATE2, dateStop.ToShortDateString().ToString());
				this.lblWarningText.Text = tAContactText; 
			} 
			catch (Exception ex) 
			{ 
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
			}
        }

        private void btnPurchase_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.chkDNTShowThisMessage.Checked)
                {
                    SuppressAlertMessages = true;
                }
                CTransConfig tConfig = new CTransConfig(EProductType.PersonalWordAddin);
                string tPurchaseURL = tConfig.PurchaseURL;
                // A launch failure is only logged; the dialog still closes with OK.
                System.Diagnostics.Process.Start("iexplore", tPurchaseURL);
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }

        }

        private void btnContinue_Click(object sender, System.EventArgs e)
        {
            if (this.chkDNTShowThisMessage.Checked)
            {
                SuppressAlertMessages = true;
            }
        
        }

	}
}
