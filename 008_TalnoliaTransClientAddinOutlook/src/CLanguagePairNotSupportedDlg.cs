/*
 * Shows a dialog listing recipients with language pair text in a read-only grid. The label either
 * has a placeholder replaced by the localised source language or, in attachment mode, is swapped
 * for a resource string. The constructor only stores its inputs; the Load handler builds the table
 * from the recipient hashtable's values, binds it, turns off adding and deleting rows, and applies
 * the column styles. Errors during Load are logged and the dialog still opens.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CLanguagePairNotSupportedDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.DataGrid dgRecipients;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		#region " Utliity to replace text in template "

		/// <summary>
		/// A token inside the lblInfo resource text that Load replaces with the localised source
		/// language.
		/// </summary>
		private const string CONST_MAIL_SOURCELANGUAGE = "<#MAIL_SOURCELANGUAGE#>";

		#endregion
				
		/// <summary>
		/// Makes Dispose do its work once even if it is called repeatedly.
		/// </summary>
		private bool DisposedFlag = false;
		private string _SourceLanguage;
		/// <summary>
		/// Only the values are read. Values that are not CTransRecipientProperties are skipped, and
		/// the keys are never used.
		/// </summary>
		private Hashtable _Recipients;
		private CTransLanguagePair _TransLanguagePair;
		private DataSet _RecipientsDataSet;
		private DataTable _RecipientsDataTable;
		private bool _ForAttachments = false;

		#region " Constructors/Destructor/Dispose "

		public CLanguagePairNotSupportedDlg(string pSourceLanguage, Hashtable pRecipients, CTransLanguagePair pTransLanguagePair, bool pForAttachments)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_SourceLanguage = pSourceLanguage;
			_Recipients = pRecipients;
			_TransLanguagePair = pTransLanguagePair;
			_ForAttachments = pForAttachments;
		}


		protected override void Dispose( bool disposing )
		{
			if( !DisposedFlag)
			{
				if( disposing )
				{
					if( components != null )
						components.Dispose();
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}

		#endregion
		
		#region " Windows Form Designer generated code "

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CLanguagePairNotSupportedDlg));
			this.lblInfo = new System.Windows.Forms.Label();
			this.dgRecipients = new System.Windows.Forms.DataGrid();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.AccessibleDescription = resources.GetString("lblInfo.AccessibleDescription");
			this.lblInfo.AccessibleName = resources.GetString("lblInfo.AccessibleName");
			this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblInfo.Anchor")));
			this.lblInfo.AutoSize = ((bool)(resources.GetObject("lblInfo.AutoSize")));
			this.lblInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblInfo.Dock")));
			this.lblInfo.Enabled = ((bool)(resources.GetObject("lblInfo.Enabled")));
			this.lblInfo.Font = ((System.Drawing.Font)(resources.GetObject("lblInfo.Font")));
			this.lblInfo.Image = ((System.Drawing.Image)(resources.GetObject("lblInfo.Image")));
			this.lblInfo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInfo.ImageAlign")));
			this.lblInfo.ImageIndex = ((int)(resources.GetObject("lblInfo.ImageIndex")));
			this.lblInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblInfo.ImeMode")));
			this.lblInfo.Location = ((System.Drawing.Point)(resources.GetObject("lblInfo.Location")));
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblInfo.RightToLeft")));
			this.lblInfo.Size = ((System.Drawing.Size)(resources.GetObject("lblInfo.Size")));
			this.lblInfo.TabIndex = ((int)(resources.GetObject("lblInfo.TabIndex")));
			this.lblInfo.Text = resources.GetString("lblInfo.Text");
			this.lblInfo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblInfo.TextAlign")));
			this.lblInfo.Visible = ((bool)(resources.GetObject("lblInfo.Visible")));
			// 
			// dgRecipients
			// 
			this.dgRecipients.AccessibleDescription = resources.GetString("dgRecipients.AccessibleDescription");
			this.dgRecipients.AccessibleName = resources.GetString("dgRecipients.AccessibleName");
			this.dgRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dgRecipients.Anchor")));
			this.dgRecipients.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dgRecipients.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dgRecipients.BackgroundImage")));
			this.dgRecipients.CaptionFont = ((System.Drawing.Font)(resources.GetObject("dgRecipients.CaptionFont")));
			this.dgRecipients.CaptionText = resources.GetString("dgRecipients.CaptionText");
			this.dgRecipients.CaptionVisible = false;
			this.dgRecipients.DataMember = "";
			this.dgRecipients.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dgRecipients.Dock")));
			this.dgRecipients.Enabled = ((bool)(resources.GetObject("dgRecipients.Enabled")));
			this.dgRecipients.Font = ((System.Drawing.Font)(resources.GetObject("dgRecipients.Font")));
			this.dgRecipients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgRecipients.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dgRecipients.ImeMode")));
			this.dgRecipients.Location = ((System.Drawing.Point)(resources.GetObject("dgRecipients.Location")));
			this.dgRecipients.Name = "dgRecipients";
			this.dgRecipients.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dgRecipients.RightToLeft")));
			this.dgRecipients.RowHeadersVisible = false;
			this.dgRecipients.Size = ((System.Drawing.Size)(resources.GetObject("dgRecipients.Size")));
			this.dgRecipients.TabIndex = ((int)(resources.GetObject("dgRecipients.TabIndex")));
			this.dgRecipients.Visible = ((bool)(resources.GetObject("dgRecipients.Visible")));
			// 
			// pictureBox2
			// 
			this.pictureBox2.AccessibleDescription = resources.GetString("pictureBox2.AccessibleDescription");
			this.pictureBox2.AccessibleName = resources.GetString("pictureBox2.AccessibleName");
			this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox2.Anchor")));
			this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
			this.pictureBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox2.Dock")));
			this.pictureBox2.Enabled = ((bool)(resources.GetObject("pictureBox2.Enabled")));
			this.pictureBox2.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox2.Font")));
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox2.ImeMode")));
			this.pictureBox2.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox2.Location")));
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox2.RightToLeft")));
			this.pictureBox2.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox2.Size")));
			this.pictureBox2.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox2.SizeMode")));
			this.pictureBox2.TabIndex = ((int)(resources.GetObject("pictureBox2.TabIndex")));
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Text = resources.GetString("pictureBox2.Text");
			this.pictureBox2.Visible = ((bool)(resources.GetObject("pictureBox2.Visible")));
			// 
			// btnClose
			// 
			this.btnClose.AccessibleDescription = resources.GetString("btnClose.AccessibleDescription");
			this.btnClose.AccessibleName = resources.GetString("btnClose.AccessibleName");
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClose.Anchor")));
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClose.Dock")));
			this.btnClose.Enabled = ((bool)(resources.GetObject("btnClose.Enabled")));
			this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClose.FlatStyle")));
			this.btnClose.Font = ((System.Drawing.Font)(resources.GetObject("btnClose.Font")));
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.ImageAlign")));
			this.btnClose.ImageIndex = ((int)(resources.GetObject("btnClose.ImageIndex")));
			this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClose.ImeMode")));
			this.btnClose.Location = ((System.Drawing.Point)(resources.GetObject("btnClose.Location")));
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClose.RightToLeft")));
			this.btnClose.Size = ((System.Drawing.Size)(resources.GetObject("btnClose.Size")));
			this.btnClose.TabIndex = ((int)(resources.GetObject("btnClose.TabIndex")));
			this.btnClose.Text = resources.GetString("btnClose.Text");
			this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.TextAlign")));
			this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
			// 
			// CLanguagePairNotSupportedDlg
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.dgRecipients);
			this.Controls.Add(this.lblInfo);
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
			this.Name = "CLanguagePairNotSupportedDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CLanguagePairNotSupportedDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		#region " Event Handlers "

		private void CLanguagePairNotSupportedDlg_Load(object sender , System.EventArgs e)
		{
			try 
			{
				//
				// Modify the Info Label
				//
				if(!_ForAttachments)
				{
					// Replace changes every occurrence of the token; if the resource text lacks
					// it, the label stays unchanged.
					string strInfoText = this.lblInfo.Text;
					string strSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_SourceLanguage);

					strInfoText = strInfoText.Replace(CONST_MAIL_SOURCELANGUAGE,strSourceLanguage);
					this.lblInfo.Text = strInfoText;
				}
				else
				{
					this.lblInfo.Text = CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDDLG_STR_LBLINFO_TEXT");
				}

				//
				// Set DataBinding
				//
				this.dgRecipients.SetDataBinding(MakeRecepientsDataSet(), this._RecipientsDataTable.TableName);
				// For a bound DataTable the manager's list is a DataView. Turning off AllowNew and
				// AllowDelete stops the grid from adding or removing rows.
				CurrencyManager cm = (CurrencyManager)BindingContext[dgRecipients.DataSource, dgRecipients.DataMember];
				((DataView) cm.List).AllowNew = false;
				((DataView) cm.List).AllowDelete = false;

				//
				// Set Recipients Table Style
				//
				SetRecipientsTableStyle();
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
			}
		}

		#endregion

		#region " Utility Methods "

		/// <summary>
		/// Builds a new DataSet on each call with two string columns. An empty hashtable gives an
		/// empty table. Errors are logged and rethrown, so Load's handler logs them again.
		/// </summary>
		private DataSet MakeRecepientsDataSet()
		{
			try
			{
				_RecipientsDataSet = new DataSet();
				_RecipientsDataSet.DataSetName = "RecipientsDataSet";

				_RecipientsDataTable = new DataTable();
				_RecipientsDataTable.TableName = "RecipientsDataTable";

				//
				// Columns
				//
				DataColumn Col_For = new DataColumn();
				Col_For.ColumnName = "Recipient";
				Col_For.DataType = System.Type.GetType("System.String");

				DataColumn Col_Lang = new DataColumn();
				Col_Lang.ColumnName = "LanguagePair";
				Col_Lang.DataType = System.Type.GetType("System.String");

				//
				// Add Columns to DataTable
				//
				_RecipientsDataTable.Columns.Add(Col_For);
				_RecipientsDataTable.Columns.Add(Col_Lang);

				//
				// Make the row data
				//
				DataRow drRow;

				CTransRecipientProperties RecipProps;
				string strLanguagePair = "";
				// The source name is localised once and reused for every row.
				string strSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_SourceLanguage);
				foreach(object oRecipProps in _Recipients.Values)
				{
					if(oRecipProps is CTransRecipientProperties)
					{
						RecipProps = (CTransRecipientProperties) oRecipProps;
						drRow = _RecipientsDataTable.NewRow();
						drRow["Recipient"] = RecipProps.DisplayName;
				
						// For example, a recipient row gets the localised source, a space, the
						// resource "to" text, a space, and the localised recipient language.
						strLanguagePair = strSourceLanguage+" " + CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDDLG_STR_TO") + " " + _TransLanguagePair.GetLocalisedLanguage(RecipProps.Language);
						drRow["LanguagePair"] = strLanguagePair;
						
						// Add the row to the table
						_RecipientsDataTable.Rows.Add(drRow);
					}
				}

				//
				// Add the DataTable to the DataSet
				//
				_RecipientsDataSet.Tables.Add(_RecipientsDataTable);

			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
				throw ex;
			}

			return _RecipientsDataSet;
		}
		
		private void SetRecipientsTableStyle()
		{
			try
			{
				CDataGridTextBoxColumn colRecipient = new CDataGridTextBoxColumn();
				CDataGridTextBoxColumn colLanguagePair = new CDataGridTextBoxColumn();

				DataGridTableStyle dgTableStyle = new DataGridTableStyle();
				// The DataGrid applies a style only when MappingName equals the bound table name.
				// The column MappingNames must likewise match the column names set in
				// MakeRecepientsDataSet.
				dgTableStyle.MappingName = "RecipientsDataTable";

				//
				// Recipient
				//
				colRecipient.MappingName = "Recipient";
				colRecipient.HeaderText = CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDDLG_STR_RECIPIENT");
				colRecipient.Alignment = HorizontalAlignment.Left;
				colRecipient.NullText = "";
				// ReadOnly together with a disabled TextBox keeps the cell from being edited.
				colRecipient.ReadOnly = true;
				colRecipient.TextBox.Enabled = false;
				dgTableStyle.GridColumnStyles.Add(colRecipient);

				//
				// LanguagePair
				//
				colLanguagePair.MappingName = "LanguagePair";
				colLanguagePair.HeaderText = CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDDLG_STR_LANGUAGEPAIR");
				colLanguagePair.Alignment = HorizontalAlignment.Left;
				colLanguagePair.NullText = "";
				colLanguagePair.ReadOnly = true;
				colLanguagePair.TextBox.Enabled = false;
				dgTableStyle.GridColumnStyles.Add(colLanguagePair);

				//
				// Add TableStyle
				//
				this.dgRecipients.TableStyles.Add(dgTableStyle);
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
				throw ex;
			}
		}

		#endregion
		
	}
}
