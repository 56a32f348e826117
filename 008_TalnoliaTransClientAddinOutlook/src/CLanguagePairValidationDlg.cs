/*
 * Lets the user pick a supported target language for each message recipient whose language pair is
 * not supported. The constructor takes those recipients from the message properties. On Load,
 * MakeRecepientsDataSet copies each one into a row of an in-memory table, which is bound to the
 * grid. SetRecipientsTableStyle then styles the grid and adds a combo box of target languages for
 * the source language. Each row keeps a reference to its recipient object, so btnOK_Click and
 * btnApply_Click write the chosen language, converted by GetCultureInfoId, straight back into it,
 * and Apply also saves the recipient properties on the message.
 */
namespace Talnolia.TransClient.Addin.Outlook
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Resources;
    using System.Collections;
    using System.Text;
    using System.Drawing;
    using System.Data;
    using Talnolia.Common;
    using Talnolia.TransClient.Common;

    /// <summary>
    /// Fixed-size dialog kept on top of other windows; when it is shown with ShowDialog, OK and
    /// Cancel close it through their DialogResult values.
    /// </summary>
    public class CLanguagePairValidationDlg : System.Windows.Forms.Form
	{
		#region --- Constructors... -----------------------------------------------------

		/// <summary>
		/// pTransMessageProperties must not be null, since its recipient table is read here; the
		/// fields are only used from Load onwards, so the grid is filled when the form is first
		/// shown.
		/// </summary>
		public CLanguagePairValidationDlg(String pSourceLanguage, CTransMessageProperties pTransMessageProperties,
            CTransLanguagePair pTransLanguagePair)
		{
            DisposedFlag = false;
			InitializeComponent();

            _SourceLanguage = pSourceLanguage;
            _TransMessageProperties = pTransMessageProperties;
            _Recipients = _TransMessageProperties.NoLanguagePairSupportRecipients;
            _TransLanguagePair = pTransLanguagePair;
		}

		#endregion ------------------------------------------------------------------

        #region --- Dispose... ----------------------------------------------------------

        /// <summary>
        /// DisposedFlag turns repeated calls into no-ops, so components and the base form are
        /// disposed at most once; components are disposed only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)  
        {
            if (!DisposedFlag)
            {
                if(disposing)
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }

                base.Dispose (disposing);
                DisposedFlag = true;
            }
        }

        #endregion
	
		#region --- Methods... ----------------------------------------------------------

		private void InitializeComponent()
		{
            ResourceManager lResourceManager = new ResourceManager(typeof(CLanguagePairValidationDlg));
            this.lblInfo = new System.Windows.Forms.Label();
            this.dgRecipients = new System.Windows.Forms.DataGrid();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AccessibleDescription = ((string)(lResourceManager.GetObject("lblInfo.AccessibleDescription")));
            this.lblInfo.AccessibleName = ((string)(lResourceManager.GetObject("lblInfo.AccessibleName")));
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("lblInfo.Anchor")));
            this.lblInfo.AutoSize = ((bool)(lResourceManager.GetObject("lblInfo.AutoSize")));
            this.lblInfo.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("lblInfo.Dock")));
            this.lblInfo.Enabled = ((bool)(lResourceManager.GetObject("lblInfo.Enabled")));
            this.lblInfo.Font = ((System.Drawing.Font)(lResourceManager.GetObject("lblInfo.Font")));
            this.lblInfo.Image = ((System.Drawing.Image)(lResourceManager.GetObject("lblInfo.Image")));
            this.lblInfo.ImageAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("lblInfo.ImageAlign")));
            this.lblInfo.ImageIndex = ((int)(lResourceManager.GetObject("lblInfo.ImageIndex")));
            this.lblInfo.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("lblInfo.ImeMode")));
            this.lblInfo.Location = ((System.Drawing.Point)(lResourceManager.GetObject("lblInfo.Location")));
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("lblInfo.RightToLeft")));
            this.lblInfo.Size = ((System.Drawing.Size)(lResourceManager.GetObject("lblInfo.Size")));
            this.lblInfo.TabIndex = ((int)(lResourceManager.GetObject("lblInfo.TabIndex")));
            this.lblInfo.Text = lResourceManager.GetString("lblInfo.Text");
            this.lblInfo.TextAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("lblInfo.TextAlign")));
            this.lblInfo.Visible = ((bool)(lResourceManager.GetObject("lblInfo.Visible")));
            // 
            // dgRecipients
            // 
            this.dgRecipients.AccessibleDescription = ((string)(lResourceManager.GetObject("dgRecipients.AccessibleDescription")));
            this.dgRecipients.AccessibleName = ((string)(lResourceManager.GetObject("dgRecipients.AccessibleName")));
            this.dgRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("dgRecipients.Anchor")));
            this.dgRecipients.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgRecipients.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("dgRecipients.BackgroundImage")));
            this.dgRecipients.CaptionFont = ((System.Drawing.Font)(lResourceManager.GetObject("dgRecipients.CaptionFont")));
            this.dgRecipients.CaptionText = lResourceManager.GetString("dgRecipients.CaptionText");
            this.dgRecipients.CaptionVisible = false;
            this.dgRecipients.DataMember = "";
            this.dgRecipients.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("dgRecipients.Dock")));
            this.dgRecipients.Enabled = ((bool)(lResourceManager.GetObject("dgRecipients.Enabled")));
            this.dgRecipients.Font = ((System.Drawing.Font)(lResourceManager.GetObject("dgRecipients.Font")));
            this.dgRecipients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgRecipients.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("dgRecipients.ImeMode")));
            this.dgRecipients.Location = ((System.Drawing.Point)(lResourceManager.GetObject("dgRecipients.Location")));
            this.dgRecipients.Name = "dgRecipients";
            this.dgRecipients.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("dgRecipients.RightToLeft")));
            this.dgRecipients.RowHeadersVisible = false;
            this.dgRecipients.Size = ((System.Drawing.Size)(lResourceManager.GetObject("dgRecipients.Size")));
            this.dgRecipients.TabIndex = ((int)(lResourceManager.GetObject("dgRecipients.TabIndex")));
            this.dgRecipients.Visible = ((bool)(lResourceManager.GetObject("dgRecipients.Visible")));
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = ((string)(lResourceManager.GetObject("pictureBox2.AccessibleDescription")));
            this.pictureBox2.AccessibleName = ((string)(lResourceManager.GetObject("pictureBox2.AccessibleName")));
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("pictureBox2.Anchor")));
            this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("pictureBox2.BackgroundImage")));
            this.pictureBox2.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("pictureBox2.Dock")));
            this.pictureBox2.Enabled = ((bool)(lResourceManager.GetObject("pictureBox2.Enabled")));
            this.pictureBox2.Font = ((System.Drawing.Font)(lResourceManager.GetObject("pictureBox2.Font")));
            this.pictureBox2.Image = ((System.Drawing.Image)(lResourceManager.GetObject("pictureBox2.Image")));
            this.pictureBox2.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("pictureBox2.ImeMode")));
            this.pictureBox2.Location = ((System.Drawing.Point)(lResourceManager.GetObject("pictureBox2.Location")));
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("pictureBox2.RightToLeft")));
            this.pictureBox2.Size = ((System.Drawing.Size)(lResourceManager.GetObject("pictureBox2.Size")));
            this.pictureBox2.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(lResourceManager.GetObject("pictureBox2.SizeMode")));
            this.pictureBox2.TabIndex = ((int)(lResourceManager.GetObject("pictureBox2.TabIndex")));
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Text = lResourceManager.GetString("pictureBox2.Text");
            this.pictureBox2.Visible = ((bool)(lResourceManager.GetObject("pictureBox2.Visible")));
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = ((string)(lResourceManager.GetObject("btnCancel.AccessibleDescription")));
            this.btnCancel.AccessibleName = ((string)(lResourceManager.GetObject("btnCancel.AccessibleName")));
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("btnCancel.Anchor")));
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("btnCancel.Dock")));
            this.btnCancel.Enabled = ((bool)(lResourceManager.GetObject("btnCancel.Enabled")));
            this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(lResourceManager.GetObject("btnCancel.FlatStyle")));
            this.btnCancel.Font = ((System.Drawing.Font)(lResourceManager.GetObject("btnCancel.Font")));
            this.btnCancel.Image = ((System.Drawing.Image)(lResourceManager.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnCancel.ImageAlign")));
            this.btnCancel.ImageIndex = ((int)(lResourceManager.GetObject("btnCancel.ImageIndex")));
            this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("btnCancel.ImeMode")));
            this.btnCancel.Location = ((System.Drawing.Point)(lResourceManager.GetObject("btnCancel.Location")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("btnCancel.RightToLeft")));
            this.btnCancel.Size = ((System.Drawing.Size)(lResourceManager.GetObject("btnCancel.Size")));
            this.btnCancel.TabIndex = ((int)(lResourceManager.GetObject("btnCancel.TabIndex")));
            this.btnCancel.Text = lResourceManager.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnCancel.TextAlign")));
            this.btnCancel.Visible = ((bool)(lResourceManager.GetObject("btnCancel.Visible")));
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = ((string)(lResourceManager.GetObject("btnOK.AccessibleDescription")));
            this.btnOK.AccessibleName = ((string)(lResourceManager.GetObject("btnOK.AccessibleName")));
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("btnOK.Anchor")));
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("btnOK.BackgroundImage")));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool)(lResourceManager.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(lResourceManager.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font)(lResourceManager.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image)(lResourceManager.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int)(lResourceManager.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point)(lResourceManager.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size)(lResourceManager.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int)(lResourceManager.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = lResourceManager.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool)(lResourceManager.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnReset
            // 
            this.btnReset.AccessibleDescription = ((string)(lResourceManager.GetObject("btnReset.AccessibleDescription")));
            this.btnReset.AccessibleName = ((string)(lResourceManager.GetObject("btnReset.AccessibleName")));
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("btnReset.Anchor")));
            this.btnReset.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("btnReset.BackgroundImage")));
            this.btnReset.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("btnReset.Dock")));
            this.btnReset.Enabled = ((bool)(lResourceManager.GetObject("btnReset.Enabled")));
            this.btnReset.FlatStyle = ((System.Windows.Forms.FlatStyle)(lResourceManager.GetObject("btnReset.FlatStyle")));
            this.btnReset.Font = ((System.Drawing.Font)(lResourceManager.GetObject("btnReset.Font")));
            this.btnReset.Image = ((System.Drawing.Image)(lResourceManager.GetObject("btnReset.Image")));
            this.btnReset.ImageAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnReset.ImageAlign")));
            this.btnReset.ImageIndex = ((int)(lResourceManager.GetObject("btnReset.ImageIndex")));
            this.btnReset.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("btnReset.ImeMode")));
            this.btnReset.Location = ((System.Drawing.Point)(lResourceManager.GetObject("btnReset.Location")));
            this.btnReset.Name = "btnReset";
            this.btnReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("btnReset.RightToLeft")));
            this.btnReset.Size = ((System.Drawing.Size)(lResourceManager.GetObject("btnReset.Size")));
            this.btnReset.TabIndex = ((int)(lResourceManager.GetObject("btnReset.TabIndex")));
            this.btnReset.Text = lResourceManager.GetString("btnReset.Text");
            this.btnReset.TextAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnReset.TextAlign")));
            this.btnReset.Visible = ((bool)(lResourceManager.GetObject("btnReset.Visible")));
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnApply
            // 
            this.btnApply.AccessibleDescription = ((string)(lResourceManager.GetObject("btnApply.AccessibleDescription")));
            this.btnApply.AccessibleName = ((string)(lResourceManager.GetObject("btnApply.AccessibleName")));
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(lResourceManager.GetObject("btnApply.Anchor")));
            this.btnApply.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("btnApply.BackgroundImage")));
            this.btnApply.Dock = ((System.Windows.Forms.DockStyle)(lResourceManager.GetObject("btnApply.Dock")));
            this.btnApply.Enabled = ((bool)(lResourceManager.GetObject("btnApply.Enabled")));
            this.btnApply.FlatStyle = ((System.Windows.Forms.FlatStyle)(lResourceManager.GetObject("btnApply.FlatStyle")));
            this.btnApply.Font = ((System.Drawing.Font)(lResourceManager.GetObject("btnApply.Font")));
            this.btnApply.Image = ((System.Drawing.Image)(lResourceManager.GetObject("btnApply.Image")));
            this.btnApply.ImageAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnApply.ImageAlign")));
            this.btnApply.ImageIndex = ((int)(lResourceManager.GetObject("btnApply.ImageIndex")));
            this.btnApply.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("btnApply.ImeMode")));
            this.btnApply.Location = ((System.Drawing.Point)(lResourceManager.GetObject("btnApply.Location")));
            this.btnApply.Name = "btnApply";
            this.btnApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("btnApply.RightToLeft")));
            this.btnApply.Size = ((System.Drawing.Size)(lResourceManager.GetObject("btnApply.Size")));
            this.btnApply.TabIndex = ((int)(lResourceManager.GetObject("btnApply.TabIndex")));
            this.btnApply.Text = lResourceManager.GetString("btnApply.Text");
            this.btnApply.TextAlign = ((System.Drawing.ContentAlignment)(lResourceManager.GetObject("btnApply.TextAlign")));
            this.btnApply.Visible = ((bool)(lResourceManager.GetObject("btnApply.Visible")));
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // CLanguagePairValidationDlg
            // 
            this.AccessibleDescription = ((string)(lResourceManager.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(lResourceManager.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(lResourceManager.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(lResourceManager.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(lResourceManager.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(lResourceManager.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(lResourceManager.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(lResourceManager.GetObject("$this.ClientSize")));
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.dgRecipients);
            this.Controls.Add(this.lblInfo);
            this.Enabled = ((bool)(lResourceManager.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(lResourceManager.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(lResourceManager.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(lResourceManager.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(lResourceManager.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(lResourceManager.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(lResourceManager.GetObject("$this.MinimumSize")));
            this.Name = "CLanguagePairValidationDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(lResourceManager.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(lResourceManager.GetObject("$this.StartPosition")));
            this.Text = lResourceManager.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CLanguagePairValidationDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the table and binds it by its table name. It then turns off adding and deleting
        /// through the grid's DataView, so the rows stay exactly the recipients passed in. The
        /// table style is added after binding. Any failure, including those logged and rethrown by
        /// the helpers, is logged here and swallowed, leaving the dialog open with whatever was set
        /// up so far.
        /// </summary>
        private void CLanguagePairValidationDlg_Load(object sender, System.EventArgs e)
        {
            try
            {
                dgRecipients.SetDataBinding(MakeRecepientsDataSet(), _RecipientsDataTable.TableName);

                //Setup the data view switches for this data table. (DataView Switches)
                CurrencyManager lCurrencyManager = (CurrencyManager)this.BindingContext[dgRecipients.DataSource,
                    dgRecipients.DataMember];
                DataView lDataView = (DataView)lCurrencyManager.List;
                lDataView.AllowNew = false;
                lDataView.AllowDelete = false;

                this.SetRecipientsTableStyle();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Clears only the chosen language in each row; the recipient objects keep their values
        /// until OK or Apply copies the rows back.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (DataRow lDataRow in _RecipientsDataTable.Rows)
                {
                    lDataRow["RecipientLanguage"] = "";
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Copies each row's choice into its recipient object without saving to the message, after
        /// which the button's DialogResult closes the dialog. A row left blank still passes an
        /// empty string through GetCultureInfoId and overwrites the recipient's Language with the
        /// result.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Object lRecipientData;
            CTransRecipientProperties lRecipientProps;
            String lRecipientLanguage = "";
            
            try
            {
                // Set the chosen language on each recipient..
                foreach (DataRow lDataRow in _RecipientsDataTable.Rows)
                {
                    lRecipientData = lDataRow["RecipientData"];
                    lRecipientLanguage = lDataRow["RecipientLanguage"].ToString();
                    lRecipientLanguage = _TransLanguagePair.GetCultureInfoId(lRecipientLanguage);

                    // Rows whose hidden object is not a CTransRecipientProperties are skipped.
                    if (lRecipientData is CTransRecipientProperties)
                    {
                        lRecipientProps = (CTransRecipientProperties) lRecipientData;
                        lRecipientProps.Language = lRecipientLanguage;
                    }
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Same write-back as btnOK_Click, then SaveRecipientProperties stores it on the message,
        /// and the dialog stays open. If an exception stops the loop partway, earlier rows keep
        /// their new language and nothing is saved.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            Object lRecipientData;
            CTransRecipientProperties lRecipientProps;
            String lRecipientLanguage = "";
            
            try
            {
                foreach (DataRow lDataRow in _RecipientsDataTable.Rows)
                {
                    lRecipientData = lDataRow["RecipientData"];
                    lRecipientLanguage = lDataRow["RecipientLanguage"].ToString();
                    lRecipientLanguage = _TransLanguagePair.GetCultureInfoId(lRecipientLanguage);

                    if (lRecipientData is CTransRecipientProperties)
                    {
                        lRecipientProps = (CTransRecipientProperties) lRecipientData;
                        lRecipientProps.Language = lRecipientLanguage;
                    }
                }

                // Now save this on the message..
                _TransMessageProperties.SaveRecipientProperties();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

		#endregion ------------------------------------------------------------------

        #region --- Collection Methods... -----------------------------------------------

        /// <summary>
        /// Rebuilds the data set and table from scratch on each call and keeps them in fields that
        /// the button handlers read later. It adds one row per CTransRecipientProperties in
        /// _Recipients, in Hashtable enumeration order, which is unspecified. Errors are logged
        /// here and rethrown to Load.
        /// </summary>
        private DataSet MakeRecepientsDataSet()
        {
            try
            {
                object lObject = new object();
                DataColumn lCol1, lCol2, lCol3, lCol4;
                DataRow lNewRow;

                _RecipientsDataSet = new DataSet ("RecipientsDataSet");
                _RecipientsDataTable = new DataTable ("RecipientsDataTable");
                
                // Create the data table columns..
                lCol1 = new DataColumn ("RecipientData");
                // Type object lets the column hold the recipient object itself; with the default
                // string type, the later is-checks would not find a CTransRecipientProperties.
                lCol1.DataType = lObject.GetType ();
                lCol2 = new DataColumn ("Recipient");
                lCol3 = new DataColumn ("LanguagePair");
                lCol4 = new DataColumn ("RecipientLanguage");

                _RecipientsDataTable.Columns.Add (lCol1);
                _RecipientsDataTable.Columns.Add (lCol2);
                _RecipientsDataTable.Columns.Add (lCol3);
                _RecipientsDataTable.Columns.Add (lCol4);

                // Add a new row to this data table for the non supported..
                CTransRecipientProperties lRecipientProps;
                String lLanguagePair = "";
                String lSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_SourceLanguage);

                foreach (Object lRecipient in _Recipients.Values)
                {
                    if (lRecipient is CTransRecipientProperties)
                    {
                        lRecipientProps = (CTransRecipientProperties) lRecipient;

                        lNewRow = _RecipientsDataTable.NewRow ();
                        lNewRow["RecipientData"] = lRecipientProps;
                        lNewRow["Recipient"] = lRecipientProps.DisplayName;
                        // With a localised source "English" and a recipient language "German", the
                        // cell reads "English To German"; it shows the recipient's current
                        // language, not the one chosen in the grid.
                        lLanguagePair = lSourceLanguage + " To " + _TransLanguagePair.GetLocalisedLanguage(lRecipientProps.Language);
                        lNewRow["LanguagePair"] = lLanguagePair;
                        // Empty means no choice has been made yet.
                        lNewRow["RecipientLanguage"] = "";

                        _RecipientsDataTable.Rows.Add (lNewRow);
                    }
                }
                
                // Add the data table to the data set..
                _RecipientsDataSet.Tables.Add (_RecipientsDataTable);
            }
            catch(Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
            return _RecipientsDataSet;
        }

        /// <summary>
        /// Defines the grid columns in display order: the hidden recipient object, the name, the
        /// language pair, then the language combo, which is the only editable one.
        /// </summary>
        private void SetRecipientsTableStyle()
        {
            try
            {
                // Create the column style for this table..
                CDataGridTextBoxColumn lRecipientDataCol = new CDataGridTextBoxColumn();
                CDataGridTextBoxColumn lRecipientCol = new CDataGridTextBoxColumn();
                CDataGridComboBoxColumn lRecipientLanguageCol = new CDataGridComboBoxColumn();
                CDataGridTextBoxColumn lLanguagePairCol = new CDataGridTextBoxColumn();

                // Create the Data Grid Table Style.
                DataGridTableStyle lTableStyle = new DataGridTableStyle ();
                // Must equal the table name given in MakeRecepientsDataSet, or the grid will not
                // apply this style.
                lTableStyle.MappingName = "RecipientsDataTable";

                // Populate the Target language combobox..
                lRecipientLanguageCol.ColumnComboBox.Sorted = true;
                String lSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_SourceLanguage);
                // The lookup uses the localised source language name, the same form shown in the
                // LanguagePair column.
                String[] lTargetLanguages = _TransLanguagePair.GetTargetLanguageArray(lSourceLanguage);

                foreach (String lTargetLanguage in lTargetLanguages)
                {
                    lRecipientLanguageCol.ColumnComboBox.Items.Add (lTargetLanguage);
                }

                // Recipient data..
                lRecipientDataCol.MappingName = "RecipientData";
                lRecipientDataCol.HeaderText = "RecipientData";
                lRecipientDataCol.Alignment = HorizontalAlignment.Left;
                lRecipientDataCol.NullText = null;
                lRecipientDataCol.ReadOnly = true;
                // Width 0 hides the column while keeping the object in the row for the button
                // handlers.
                lRecipientDataCol.Width = 0;
                lTableStyle.GridColumnStyles.Add (lRecipientDataCol);
                
                // Recipient..
                lRecipientCol.MappingName = "Recipient";
                lRecipientCol.HeaderText = CTransOutlookUtils.GetResourceString(
                    "CLANGUAGEPAIRVALIDATIONDLG_STR_RECIPIENT");
                lRecipientCol.Alignment = HorizontalAlignment.Left;
                lRecipientCol.NullText = "";
                lRecipientCol.ReadOnly = true;
                lRecipientCol.TextBox.Enabled = false;
                lTableStyle.GridColumnStyles.Add(lRecipientCol);

                // Language pair..
                lLanguagePairCol.MappingName = "LanguagePair";
                lLanguagePairCol.HeaderText = CTransOutlookUtils.GetResourceString(
                    "CLANGUAGEPAIRVALIDATIONDLG_STR_LANGUAGEPAIR");
                lLanguagePairCol.Alignment = HorizontalAlignment.Left;
                lLanguagePairCol.NullText = "";
                lLanguagePairCol.ReadOnly = true;
                lLanguagePairCol.TextBox.Enabled = false;
                lTableStyle.GridColumnStyles.Add(lLanguagePairCol);

                // Recipient language..
                lRecipientLanguageCol.MappingName = "RecipientLanguage";
                lRecipientLanguageCol.HeaderText = CTransOutlookUtils.GetResourceString(
                    "CLANGUAGEPAIRVALIDATIONDLG_STR_SUPPORTEDLANGUAGES");
                lRecipientLanguageCol.Alignment = HorizontalAlignment.Left;
                lRecipientLanguageCol.NullText = "";
                lRecipientLanguageCol.ReadOnly = false;
                lRecipientLanguageCol.TextBox.Enabled = true;
                lTableStyle.GridColumnStyles.Add(lRecipientLanguageCol);

                // Add a tablestyle to the Recipients Grid..
                dgRecipients.TableStyles.Add (lTableStyle);
            }
            catch(Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
            }
        }
        #endregion ------------------------------------------------------------------

		#region --- Instance variables... -----------------------------------------------

        /// <summary>
        /// Set once Dispose has run, so later calls return at once.
        /// </summary>
        private bool DisposedFlag;
        private String _SourceLanguage;
        private CTransMessageProperties _TransMessageProperties;
        /// <summary>
        /// Recipients without language pair support, taken from the message properties; only values
        /// that are CTransRecipientProperties become rows.
        /// </summary>
        private Hashtable _Recipients;
        private CTransLanguagePair _TransLanguagePair;

        private DataSet _RecipientsDataSet;
        /// <summary>
        /// Created on Load by MakeRecepientsDataSet and shared with the button handlers, which edit
        /// and read its rows.
        /// </summary>
        private DataTable _RecipientsDataTable;

		//Controls..
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.DataGrid dgRecipients;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnApply;
        private System.ComponentModel.Container components;

		#endregion --------------------------------------------------------------
	}
}
