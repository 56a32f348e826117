/*
 * Shows the Outlook user's activation state in a one-row, read-only grid and lets the user submit
 * an activation code. On load, the form builds a DataSet from the user object, using localized
 * resource strings as column names, binds it, and locks code entry for corporate users. The
 * Activate button is re-enabled or disabled each time the code text changes. A click rejects blank
 * codes and codes containing angle brackets, then calls ActivateUser; on success it updates the
 * grid row in place and notifies the add-in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.Win32;
using System.Text;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using Talnolia.Common;
using Talnolia.TransClient.Activation;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CTransActivate.
	/// </summary>
	public class CTransActivate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid grdActivation;
		private System.Windows.Forms.Label lblActivationCode;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox txtActivationCode;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// BtnClose_Click calls Dispose(true) right after Close, so this flag stops a second pass
		/// from disposing the components again.
		/// </summary>
		private bool DisposedFlag = false;
		/// <summary>
		/// The DataSet bound to the grid. btnActivate_Click edits its first row directly, so it
		/// must already be built by activation_Load before the button is clicked.
		/// </summary>
		private DataSet _ActivationInfo=null;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.HelpProvider TransActivateHelpProvider;
		/// <summary>
		/// The user passed in at construction. Its properties fill the grid, and its ActivateUser
		/// method performs the activation.
		/// </summary>
		private CTransClientUser _TransClientUser;
		/// <summary>
		/// These three localized strings serve as both column names and grid headers, and rows are
		/// indexed by them. They must therefore be distinct, or adding the columns fails.
		/// </summary>
		private string _lStrMail;
		private string _lStrProductType;
		private string _lStrStatus;

		public CTransActivate(ref CTransClientUser pTransClientUser)
		{
			InitializeComponent();

			_TransClientUser = pTransClientUser;

			// Loaded here, before Load fires, because MakeActivationDataSet needs them as column
			// names.
			_lStrMail = CTransOutlookUtils.GetResourceString("CTRANSACTIVATE_STR_MAIL");
			_lStrProductType = CTransOutlookUtils.GetResourceString("CTRANSACTIVATE_STR_PRODUCT_TYPE");
			_lStrStatus = CTransOutlookUtils.GetResourceString("CTRANSACTIVATE_STR_STATUS");
		}


		protected override void Dispose(bool disposing)
		{
			if (!DisposedFlag)
			{
				if( disposing )
				{
					if(components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransActivate));
            this.grdActivation = new System.Windows.Forms.DataGrid();
            this.lblActivationCode = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtActivationCode = new System.Windows.Forms.TextBox();
            this.BtnClose = new System.Windows.Forms.Button();
            this.TransActivateHelpProvider = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.grdActivation)).BeginInit();
            this.SuspendLayout();
            // 
            // grdActivation
            // 
            this.grdActivation.AccessibleDescription = resources.GetString("grdActivation.AccessibleDescription");
            this.grdActivation.AccessibleName = resources.GetString("grdActivation.AccessibleName");
            this.grdActivation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdActivation.Anchor")));
            this.grdActivation.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grdActivation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdActivation.BackgroundImage")));
            this.grdActivation.CaptionFont = ((System.Drawing.Font)(resources.GetObject("grdActivation.CaptionFont")));
            this.grdActivation.CaptionText = resources.GetString("grdActivation.CaptionText");
            this.grdActivation.CaptionVisible = false;
            this.grdActivation.DataMember = "";
            this.grdActivation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdActivation.Dock")));
            this.grdActivation.Enabled = ((bool)(resources.GetObject("grdActivation.Enabled")));
            this.grdActivation.Font = ((System.Drawing.Font)(resources.GetObject("grdActivation.Font")));
            this.grdActivation.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.TransActivateHelpProvider.SetHelpKeyword(this.grdActivation, resources.GetString("grdActivation.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.grdActivation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grdActivation.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.grdActivation, resources.GetString("grdActivation.HelpString"));
            this.grdActivation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdActivation.ImeMode")));
            this.grdActivation.Location = ((System.Drawing.Point)(resources.GetObject("grdActivation.Location")));
            this.grdActivation.Name = "grdActivation";
            this.grdActivation.PreferredColumnWidth = 100;
            this.grdActivation.ReadOnly = true;
            this.grdActivation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdActivation.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this.grdActivation, ((bool)(resources.GetObject("grdActivation.ShowHelp"))));
            this.grdActivation.Size = ((System.Drawing.Size)(resources.GetObject("grdActivation.Size")));
            this.grdActivation.TabIndex = ((int)(resources.GetObject("grdActivation.TabIndex")));
            this.grdActivation.TabStop = false;
            this.grdActivation.Visible = ((bool)(resources.GetObject("grdActivation.Visible")));
            // 
            // lblActivationCode
            // 
            this.lblActivationCode.AccessibleDescription = resources.GetString("lblActivationCode.AccessibleDescription");
            this.lblActivationCode.AccessibleName = resources.GetString("lblActivationCode.AccessibleName");
            this.lblActivationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblActivationCode.Anchor")));
            this.lblActivationCode.AutoSize = ((bool)(resources.GetObject("lblActivationCode.AutoSize")));
            this.lblActivationCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblActivationCode.Dock")));
            this.lblActivationCode.Enabled = ((bool)(resources.GetObject("lblActivationCode.Enabled")));
            this.lblActivationCode.Font = ((System.Drawing.Font)(resources.GetObject("lblActivationCode.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.lblActivationCode, resources.GetString("lblActivationCode.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.lblActivationCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblActivationCode.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.lblActivationCode, resources.GetString("lblActivationCode.HelpString"));
            this.lblActivationCode.Image = ((System.Drawing.Image)(resources.GetObject("lblActivationCode.Image")));
            this.lblActivationCode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActivationCode.ImageAlign")));
            this.lblActivationCode.ImageIndex = ((int)(resources.GetObject("lblActivationCode.ImageIndex")));
            this.lblActivationCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblActivationCode.ImeMode")));
            this.lblActivationCode.Location = ((System.Drawing.Point)(resources.GetObject("lblActivationCode.Location")));
            this.lblActivationCode.Name = "lblActivationCode";
            this.lblActivationCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblActivationCode.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this.lblActivationCode, ((bool)(resources.GetObject("lblActivationCode.ShowHelp"))));
            this.lblActivationCode.Size = ((System.Drawing.Size)(resources.GetObject("lblActivationCode.Size")));
            this.lblActivationCode.TabIndex = ((int)(resources.GetObject("lblActivationCode.TabIndex")));
            this.lblActivationCode.Text = resources.GetString("lblActivationCode.Text");
            this.lblActivationCode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblActivationCode.TextAlign")));
            this.lblActivationCode.Visible = ((bool)(resources.GetObject("lblActivationCode.Visible")));
            // 
            // txtEmail
            // 
            this.txtEmail.AccessibleDescription = resources.GetString("txtEmail.AccessibleDescription");
            this.txtEmail.AccessibleName = resources.GetString("txtEmail.AccessibleName");
            this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtEmail.Anchor")));
            this.txtEmail.AutoSize = ((bool)(resources.GetObject("txtEmail.AutoSize")));
            this.txtEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtEmail.BackgroundImage")));
            this.txtEmail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtEmail.Dock")));
            this.txtEmail.Enabled = ((bool)(resources.GetObject("txtEmail.Enabled")));
            this.txtEmail.Font = ((System.Drawing.Font)(resources.GetObject("txtEmail.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.txtEmail, resources.GetString("txtEmail.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.txtEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmail.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.txtEmail, resources.GetString("txtEmail.HelpString"));
            this.txtEmail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtEmail.ImeMode")));
            this.txtEmail.Location = ((System.Drawing.Point)(resources.GetObject("txtEmail.Location")));
            this.txtEmail.MaxLength = ((int)(resources.GetObject("txtEmail.MaxLength")));
            this.txtEmail.Multiline = ((bool)(resources.GetObject("txtEmail.Multiline")));
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.PasswordChar = ((char)(resources.GetObject("txtEmail.PasswordChar")));
            this.txtEmail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtEmail.RightToLeft")));
            this.txtEmail.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtEmail.ScrollBars")));
            this.TransActivateHelpProvider.SetShowHelp(this.txtEmail, ((bool)(resources.GetObject("txtEmail.ShowHelp"))));
            this.txtEmail.Size = ((System.Drawing.Size)(resources.GetObject("txtEmail.Size")));
            this.txtEmail.TabIndex = ((int)(resources.GetObject("txtEmail.TabIndex")));
            this.txtEmail.Text = resources.GetString("txtEmail.Text");
            this.txtEmail.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtEmail.TextAlign")));
            this.txtEmail.Visible = ((bool)(resources.GetObject("txtEmail.Visible")));
            this.txtEmail.WordWrap = ((bool)(resources.GetObject("txtEmail.WordWrap")));
            // 
            // btnActivate
            // 
            this.btnActivate.AccessibleDescription = resources.GetString("btnActivate.AccessibleDescription");
            this.btnActivate.AccessibleName = resources.GetString("btnActivate.AccessibleName");
            this.btnActivate.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnActivate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnActivate.Anchor")));
            this.btnActivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnActivate.BackgroundImage")));
            this.btnActivate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnActivate.Dock")));
            this.btnActivate.Enabled = ((bool)(resources.GetObject("btnActivate.Enabled")));
            this.btnActivate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnActivate.FlatStyle")));
            this.btnActivate.Font = ((System.Drawing.Font)(resources.GetObject("btnActivate.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.btnActivate, resources.GetString("btnActivate.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.btnActivate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnActivate.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.btnActivate, resources.GetString("btnActivate.HelpString"));
            this.btnActivate.Image = ((System.Drawing.Image)(resources.GetObject("btnActivate.Image")));
            this.btnActivate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnActivate.ImageAlign")));
            this.btnActivate.ImageIndex = ((int)(resources.GetObject("btnActivate.ImageIndex")));
            this.btnActivate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnActivate.ImeMode")));
            this.btnActivate.Location = ((System.Drawing.Point)(resources.GetObject("btnActivate.Location")));
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnActivate.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this.btnActivate, ((bool)(resources.GetObject("btnActivate.ShowHelp"))));
            this.btnActivate.Size = ((System.Drawing.Size)(resources.GetObject("btnActivate.Size")));
            this.btnActivate.TabIndex = ((int)(resources.GetObject("btnActivate.TabIndex")));
            this.btnActivate.Text = resources.GetString("btnActivate.Text");
            this.btnActivate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnActivate.TextAlign")));
            this.btnActivate.Visible = ((bool)(resources.GetObject("btnActivate.Visible")));
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // lblEmail
            // 
            this.lblEmail.AccessibleDescription = resources.GetString("lblEmail.AccessibleDescription");
            this.lblEmail.AccessibleName = resources.GetString("lblEmail.AccessibleName");
            this.lblEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblEmail.Anchor")));
            this.lblEmail.AutoSize = ((bool)(resources.GetObject("lblEmail.AutoSize")));
            this.lblEmail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblEmail.Dock")));
            this.lblEmail.Enabled = ((bool)(resources.GetObject("lblEmail.Enabled")));
            this.lblEmail.Font = ((System.Drawing.Font)(resources.GetObject("lblEmail.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.lblEmail, resources.GetString("lblEmail.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.lblEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblEmail.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.lblEmail, resources.GetString("lblEmail.HelpString"));
            this.lblEmail.Image = ((System.Drawing.Image)(resources.GetObject("lblEmail.Image")));
            this.lblEmail.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblEmail.ImageAlign")));
            this.lblEmail.ImageIndex = ((int)(resources.GetObject("lblEmail.ImageIndex")));
            this.lblEmail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblEmail.ImeMode")));
            this.lblEmail.Location = ((System.Drawing.Point)(resources.GetObject("lblEmail.Location")));
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblEmail.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this.lblEmail, ((bool)(resources.GetObject("lblEmail.ShowHelp"))));
            this.lblEmail.Size = ((System.Drawing.Size)(resources.GetObject("lblEmail.Size")));
            this.lblEmail.TabIndex = ((int)(resources.GetObject("lblEmail.TabIndex")));
            this.lblEmail.Text = resources.GetString("lblEmail.Text");
            this.lblEmail.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblEmail.TextAlign")));
            this.lblEmail.Visible = ((bool)(resources.GetObject("lblEmail.Visible")));
            // 
            // txtActivationCode
            // 
            this.txtActivationCode.AccessibleDescription = resources.GetString("txtActivationCode.AccessibleDescription");
            this.txtActivationCode.AccessibleName = resources.GetString("txtActivationCode.AccessibleName");
            this.txtActivationCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtActivationCode.Anchor")));
            this.txtActivationCode.AutoSize = ((bool)(resources.GetObject("txtActivationCode.AutoSize")));
            this.txtActivationCode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtActivationCode.BackgroundImage")));
            this.txtActivationCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtActivationCode.Dock")));
            this.txtActivationCode.Enabled = ((bool)(resources.GetObject("txtActivationCode.Enabled")));
            this.txtActivationCode.Font = ((System.Drawing.Font)(resources.GetObject("txtActivationCode.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.txtActivationCode, resources.GetString("txtActivationCode.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.txtActivationCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtActivationCode.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.txtActivationCode, resources.GetString("txtActivationCode.HelpString"));
            this.txtActivationCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtActivationCode.ImeMode")));
            this.txtActivationCode.Location = ((System.Drawing.Point)(resources.GetObject("txtActivationCode.Location")));
            this.txtActivationCode.MaxLength = ((int)(resources.GetObject("txtActivationCode.MaxLength")));
            this.txtActivationCode.Multiline = ((bool)(resources.GetObject("txtActivationCode.Multiline")));
            this.txtActivationCode.Name = "txtActivationCode";
            this.txtActivationCode.PasswordChar = ((char)(resources.GetObject("txtActivationCode.PasswordChar")));
            this.txtActivationCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtActivationCode.RightToLeft")));
            this.txtActivationCode.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtActivationCode.ScrollBars")));
            this.TransActivateHelpProvider.SetShowHelp(this.txtActivationCode, ((bool)(resources.GetObject("txtActivationCode.ShowHelp"))));
            this.txtActivationCode.Size = ((System.Drawing.Size)(resources.GetObject("txtActivationCode.Size")));
            this.txtActivationCode.TabIndex = ((int)(resources.GetObject("txtActivationCode.TabIndex")));
            this.txtActivationCode.Text = resources.GetString("txtActivationCode.Text");
            this.txtActivationCode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtActivationCode.TextAlign")));
            this.txtActivationCode.Visible = ((bool)(resources.GetObject("txtActivationCode.Visible")));
            this.txtActivationCode.WordWrap = ((bool)(resources.GetObject("txtActivationCode.WordWrap")));
            this.txtActivationCode.TextChanged += new System.EventHandler(this.txtActivationCode_TextChanged);
            // 
            // BtnClose
            // 
            this.BtnClose.AccessibleDescription = resources.GetString("BtnClose.AccessibleDescription");
            this.BtnClose.AccessibleName = resources.GetString("BtnClose.AccessibleName");
            this.BtnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnClose.Anchor")));
            this.BtnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnClose.BackgroundImage")));
            this.BtnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnClose.Dock")));
            this.BtnClose.Enabled = ((bool)(resources.GetObject("BtnClose.Enabled")));
            this.BtnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnClose.FlatStyle")));
            this.BtnClose.Font = ((System.Drawing.Font)(resources.GetObject("BtnClose.Font")));
            this.TransActivateHelpProvider.SetHelpKeyword(this.BtnClose, resources.GetString("BtnClose.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this.BtnClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnClose.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this.BtnClose, resources.GetString("BtnClose.HelpString"));
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClose.ImageAlign")));
            this.BtnClose.ImageIndex = ((int)(resources.GetObject("BtnClose.ImageIndex")));
            this.BtnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnClose.ImeMode")));
            this.BtnClose.Location = ((System.Drawing.Point)(resources.GetObject("BtnClose.Location")));
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnClose.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this.BtnClose, ((bool)(resources.GetObject("BtnClose.ShowHelp"))));
            this.BtnClose.Size = ((System.Drawing.Size)(resources.GetObject("BtnClose.Size")));
            this.BtnClose.TabIndex = ((int)(resources.GetObject("BtnClose.TabIndex")));
            this.BtnClose.Text = resources.GetString("BtnClose.Text");
            this.BtnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnClose.TextAlign")));
            this.BtnClose.Visible = ((bool)(resources.GetObject("BtnClose.Visible")));
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // TransActivateHelpProvider
            // 
            this.TransActivateHelpProvider.HelpNamespace = resources.GetString("TransActivateHelpProvider.HelpNamespace");
            // 
            // CTransActivate
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.lblActivationCode);
            this.Controls.Add(this.grdActivation);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtActivationCode);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.lblEmail);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.TransActivateHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.TransActivateHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.TransActivateHelpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "CTransActivate";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.TransActivateHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.activation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdActivation)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Builds a new single-table, single-row DataSet each call and replaces _ActivationInfo.
        /// For a user who is not activated, the product type is an empty string and the status is
        /// the unactivated text.
        /// </summary>
        private DataSet MakeActivationDataSet()
        {
            _ActivationInfo = new DataSet("ActivationDataSet");
			DataTable myTable = new DataTable("ActivationDataTable");
			DataColumn colMailAddr = new DataColumn(_lStrMail);
			DataColumn colProduct = new DataColumn(_lStrProductType);
			DataColumn colstatus = new DataColumn(_lStrStatus);

			myTable.Columns.Add(colMailAddr);
			myTable.Columns.Add(colProduct);
			myTable.Columns.Add(colstatus);

			DataRow Row2 = myTable.NewRow();
			Row2[_lStrMail]=_TransClientUser.EmailAddress;
			if(!_TransClientUser.IsActivatedUser)
			{
				Row2[_lStrProductType] = "";
				Row2[_lStrStatus] =CTransOutlookUtils.GetResourceString("STR_STATUS_UNACTIVATED");
			}
			else
			{
				Row2[_lStrProductType] = _TransClientUser.ProductType.ToString();
				Row2[_lStrStatus] = CTransOutlookUtils.GetResourceString("STR_STATUS_ACTIVATED");
			}

			myTable.Rows.Add(Row2);

			// add table to DataSet.
			// without this, nothing appears on DataGrid
			_ActivationInfo.Tables.Add(myTable);
            return _ActivationInfo;
        }

        private void activation_Load(object sender, System.EventArgs e)         
        {
             string mFilePath = CTransOutlookUtils.GetHelpFileName();;
             TransActivateHelpProvider.HelpNamespace=mFilePath;
             grdActivation.SetDataBinding(MakeActivationDataSet(), "ActivationDataTable");
             txtEmail.Text=_TransClientUser.EmailAddress;
             // Binding a DataTable yields its default DataView, so this cast holds. Turning off
             // AllowNew hides the grid's blank new-row line.
             CurrencyManager cm = (CurrencyManager)BindingContext[grdActivation.DataSource, grdActivation.DataMember];

             ((DataView)cm.List).AllowNew=false;

             // Corporate users get a different caption and cannot enter or submit a code.
             if(this._TransClientUser.IsCorpUser)
             {
                 this.Text=CTransOutlookUtils.GetResourceString("CBB_ACTIVATION_CAPTION_CORP");
                 txtActivationCode.Enabled=false;
                 btnActivate.Enabled=false;
             }
         }
		/// <summary>
		/// Any non-empty text enables the button, including whitespace only. The click handler
		/// trims and rejects that case.
		/// </summary>
		private void txtActivationCode_TextChanged(object sender, System.EventArgs e)
		{
			btnActivate.Enabled=true;
			if(this.txtActivationCode.TextLength==0)
			{
				btnActivate.Enabled=false;
			}
		}

		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			int mError=0;
			string mErrorMessage="";
			try
			{
				string szActivCode = txtActivationCode.Text.Trim();
				EProductType mPrd;
				if(szActivCode.Length==0)
				{
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_ACTIV_BLANK"), CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtActivationCode.SelectAll();
					txtActivationCode.Focus();
					return;
				}
				// Codes containing '<' or '>' get the same warning as a blank code and are not
				// sent to ActivateUser.
				if(szActivCode.IndexOf(">")!=-1||szActivCode.IndexOf("<")!=-1)
				{
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_ACTIV_BLANK"), CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtActivationCode.SelectAll();
					txtActivationCode.Focus();
					return;
				}
				// On failure, ActivateUser reports its outcome through the ref arguments mError
				// and mErrorMessage, and mErrorMessage is shown below.
				if(this._TransClientUser.ActivateUser( txtActivationCode.Text.Trim(),ref  mError,ref  mErrorMessage))
				{

					txtActivationCode.Text="";
					mPrd=_TransClientUser.ProductType;
					// Updates row 0 in place, then rebinds so the grid shows the new product type
					// and status.
					this._ActivationInfo.Tables["ActivationDataTable"].Rows[0][_lStrProductType]=mPrd.ToString();
					this._ActivationInfo.Tables["ActivationDataTable"].Rows[0][_lStrStatus]=CTransOutlookUtils.GetResourceString("STR_STATUS_ACTIVATED");
					this.grdActivation.SetDataBinding(this._ActivationInfo, "ActivationDataTable");
					txtActivationCode.Text="";
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_ACTIV_SUCCESS"), CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					BtnClose.Focus();
					// The add-in is told the activated product type only after the success message
					// is dismissed.
					CTransOutlookAddin.ProductActivated(mPrd);
				}
				else
				{
					MessageBox.Show(this, mErrorMessage, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					txtActivationCode.Focus();
					txtActivationCode.SelectAll();
				}
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				// If ActivateUser set a message before the exception, that message is shown;
				// otherwise the generic unknown-error text is used.
				if(mErrorMessage=="")
				{
					mErrorMessage=CTransOutlookUtils.GetResourceString("MSGBX_UNKNOWN_ERR");
				}
				MessageBox.Show(this, mErrorMessage, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		private void BtnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
			Dispose(true);
		}
	}
}
