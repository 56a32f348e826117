/*
 * Lets the current user view, add and remove delegates for their account in a fixed dialog. On
 * load, the form shows the user's email and product type and binds a grid to a one-table DataSet
 * filled from the user's delegate list. Adding is a two-step flow. Add enables the email and
 * activation-code boxes. Activate then checks the email's format, then the self, duplicate and
 * corporate rules, then the code, before calling AddDelegate. Removing takes the selected grid
 * row, asks for confirmation, and calls RemoveDelegate before deleting the row. Message texts come
 * from resource strings through CTransOutlookUtils.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.Common;
using System.Data;
using System.Text.RegularExpressions;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for TransDelegate.
	/// </summary>
	public class CTransDelegate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblActivationCode;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.TextBox txtActivationCode;
		private System.Windows.Forms.Label lblEmailDelegator;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblEmailValue;
		private System.Windows.Forms.Label lblProductType;
		private System.Windows.Forms.Label lblProductTypeValue;
		private System.Windows.Forms.DataGrid grdDelegation;

		/// <summary>
		/// Set when the first Dispose call finishes, so later calls do nothing, such as the
		/// explicit Dispose after Close in btnCancel_Click.
		/// </summary>
		private bool DisposedFlag;
		/// <summary>
		/// The user whose delegates are shown and changed; every rule check and every add or remove
		/// goes through this object.
		/// </summary>
		private CTransClientUser _TransClientUser;
		/// <summary>
		/// Scratch row reused by GetDelegate while filling the table.
		/// </summary>
		private System.Data.DataRow _Row;
		/// <summary>
		/// Created in MakeDelegationDataSet during Load; btnActivate_Click and btnRemove_Click rely
		/// on it already existing and on its first table being the delegation table.
		/// </summary>
		private System.Data.DataSet _DelegationInfo;
		private System.Data.DataTable _DelegationDataTable;
		/// <summary>
		/// Column names are resource strings, so GetDelegate must index rows with the same resource
		/// keys, or the DataRow indexer throws for an unknown column.
		/// </summary>
		private System.Data.DataColumn _DelegatedBy;
		private System.Data.DataColumn _ProductType;
		private System.Windows.Forms.Label lblErrDesc;
		private System.Windows.Forms.ErrorProvider ctlErrProvder;
		private System.Windows.Forms.HelpProvider TransDelegateHelpProvider;
		/// <summary>
		/// Caption for the warning and confirmation boxes, loaded in the constructor.
		/// </summary>
		private string _Caption = "";

		public CTransDelegate(ref CTransClientUser pTransClientUser)
		{
			//
			// Required for Windows Form Designer support
			//
			DisposedFlag = false;
			InitializeComponent();
			_TransClientUser = pTransClientUser;
			_Caption = CTransOutlookUtils.GetResourceString("MSGBX_WARNG");
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components and the base form are released only on the first call; repeated calls are
			// no-ops.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransDelegate));
			this.grdDelegation = new System.Windows.Forms.DataGrid();
			this.lblActivationCode = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.btnActivate = new System.Windows.Forms.Button();
			this.lblEmailDelegator = new System.Windows.Forms.Label();
			this.txtActivationCode = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.lblEmail = new System.Windows.Forms.Label();
			this.lblEmailValue = new System.Windows.Forms.Label();
			this.lblProductType = new System.Windows.Forms.Label();
			this.lblProductTypeValue = new System.Windows.Forms.Label();
			this.lblErrDesc = new System.Windows.Forms.Label();
			this.ctlErrProvder = new System.Windows.Forms.ErrorProvider(this.components);
			this.TransDelegateHelpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.grdDelegation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlErrProvder)).BeginInit();
			this.SuspendLayout();
			// 
			// grdDelegation
			// 
			this.grdDelegation.AllowSorting = false;
			this.grdDelegation.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdDelegation.CaptionVisible = false;
			this.grdDelegation.DataMember = "";
			this.grdDelegation.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.TransDelegateHelpProvider.SetHelpKeyword(this.grdDelegation, ((string)(resources.GetObject("grdDelegation.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.grdDelegation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grdDelegation.HelpNavigator"))));
			resources.ApplyResources(this.grdDelegation, "grdDelegation");
			this.grdDelegation.Name = "grdDelegation";
			this.grdDelegation.PreferredColumnWidth = 100;
			this.grdDelegation.ReadOnly = true;
			this.TransDelegateHelpProvider.SetShowHelp(this.grdDelegation, ((bool)(resources.GetObject("grdDelegation.ShowHelp"))));
			this.grdDelegation.TabStop = false;
			// 
			// lblActivationCode
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblActivationCode, ((string)(resources.GetObject("lblActivationCode.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblActivationCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblActivationCode.HelpNavigator"))));
			resources.ApplyResources(this.lblActivationCode, "lblActivationCode");
			this.lblActivationCode.Name = "lblActivationCode";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblActivationCode, ((bool)(resources.GetObject("lblActivationCode.ShowHelp"))));
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnCancel.CausesValidation = false;
			this.TransDelegateHelpProvider.SetHelpKeyword(this.btnCancel, ((string)(resources.GetObject("btnCancel.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.TransDelegateHelpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtEmail
			// 
			 resources.ApplyResources(this.txtEmail, "txtEmail");
			this.TransDelegateHelpProvider.SetHelpKeyword(this.txtEmail, ((string)(resources.GetObject("txtEmail.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.txtEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmail.HelpNavigator"))));
			this.txtEmail.Name = "txtEmail";
			this.TransDelegateHelpProvider.SetShowHelp(this.txtEmail, ((bool)(resources.GetObject("txtEmail.ShowHelp"))));
			this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
			this.txtEmail.Leave += new System.EventHandler(this.txtEmail_Leave);
			this.txtEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtEmail_Validating);
			// 
			// btnActivate
			// 
			this.btnActivate.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnActivate.CausesValidation = false;
			resources.ApplyResources(this.btnActivate, "btnActivate");
			this.TransDelegateHelpProvider.SetHelpKeyword(this.btnActivate, ((string)(resources.GetObject("btnActivate.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.btnActivate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnActivate.HelpNavigator"))));
			this.btnActivate.Name = "btnActivate";
			this.TransDelegateHelpProvider.SetShowHelp(this.btnActivate, ((bool)(resources.GetObject("btnActivate.ShowHelp"))));											
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			this.btnActivate.Leave += new System.EventHandler(this.btnActivate_Leave);
			// 
			// lblEmailDelegator
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblEmailDelegator, ((string)(resources.GetObject("lblEmailDelegator.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblEmailDelegator, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblEmailDelegator.HelpNavigator"))));
			resources.ApplyResources(this.lblEmailDelegator, "lblEmailDelegator");
			this.lblEmailDelegator.Name = "lblEmailDelegator";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblEmailDelegator, ((bool)(resources.GetObject("lblEmailDelegator.ShowHelp"))));
			// 
			// txtActivationCode
			// 
			resources.ApplyResources(this.txtActivationCode, "txtActivationCode");
			this.TransDelegateHelpProvider.SetHelpKeyword(this.txtActivationCode, ((string)(resources.GetObject("txtActivationCode.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.txtActivationCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtActivationCode.HelpNavigator"))));
			this.txtActivationCode.Name = "txtActivationCode";
			this.TransDelegateHelpProvider.SetShowHelp(this.txtActivationCode, ((bool)(resources.GetObject("txtActivationCode.ShowHelp"))));
			this.txtActivationCode.TextChanged += new System.EventHandler(this.txtActivationCode_TextChanged);
			this.txtActivationCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtActivationCode_Validating);
			// 
			// btnAdd
			// 
			this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.TransDelegateHelpProvider.SetHelpKeyword(this.btnAdd, ((string)(resources.GetObject("btnAdd.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.btnAdd, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnAdd.HelpNavigator"))));
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.TransDelegateHelpProvider.SetShowHelp(this.btnAdd, ((bool)(resources.GetObject("btnAdd.ShowHelp"))));
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.TransDelegateHelpProvider.SetHelpKeyword(this.btnRemove, ((string)(resources.GetObject("btnRemove.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.btnRemove, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnRemove.HelpNavigator"))));
			this.btnRemove.Name = "btnRemove";
			this.TransDelegateHelpProvider.SetShowHelp(this.btnRemove, ((bool)(resources.GetObject("btnRemove.ShowHelp"))));
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// lblEmail
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblEmail, ((string)(resources.GetObject("lblEmail.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblEmail.HelpNavigator"))));
			resources.ApplyResources(this.lblEmail, "lblEmail");
			this.lblEmail.Name = "lblEmail";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblEmail, ((bool)(resources.GetObject("lblEmail.ShowHelp"))));
			// 
			// lblEmailValue
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblEmailValue, ((string)(resources.GetObject("lblEmailValue.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblEmailValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblEmailValue.HelpNavigator"))));
			resources.ApplyResources(this.lblEmailValue, "lblEmailValue");
			this.lblEmailValue.Name = "lblEmailValue";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblEmailValue, ((bool)(resources.GetObject("lblEmailValue.ShowHelp"))));
			// 
			// lblProductType
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblProductType, ((string)(resources.GetObject("lblProductType.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblProductType, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblProductType.HelpNavigator"))));
			resources.ApplyResources(this.lblProductType, "lblProductType");
			this.lblProductType.Name = "lblProductType";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblProductType, ((bool)(resources.GetObject("lblProductType.ShowHelp"))));
			// 
			// lblProductTypeValue
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblProductTypeValue, ((string)(resources.GetObject("lblProductTypeValue.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblProductTypeValue, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblProductTypeValue.HelpNavigator"))));
			resources.ApplyResources(this.lblProductTypeValue, "lblProductTypeValue");
			this.lblProductTypeValue.Name = "lblProductTypeValue";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblProductTypeValue, ((bool)(resources.GetObject("lblProductTypeValue.ShowHelp"))));
			// 
			// lblErrDesc
			// 
			this.TransDelegateHelpProvider.SetHelpKeyword(this.lblErrDesc, ((string)(resources.GetObject("lblErrDesc.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this.lblErrDesc, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblErrDesc.HelpNavigator"))));
			resources.ApplyResources(this.lblErrDesc, "lblErrDesc");
			this.lblErrDesc.Name = "lblErrDesc";
			this.TransDelegateHelpProvider.SetShowHelp(this.lblErrDesc, ((bool)(resources.GetObject("lblErrDesc.ShowHelp"))));
			// 
			// ctlErrProvder
			// 
			this.ctlErrProvder.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.ctlErrProvder.ContainerControl = this;
			resources.ApplyResources(this.ctlErrProvder, "ctlErrProvder");
			// 
			// CTransDelegate
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblErrDesc);
			this.Controls.Add(this.lblProductTypeValue);
			this.Controls.Add(this.lblProductType);
			this.Controls.Add(this.lblEmailValue);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblActivationCode);
			this.Controls.Add(this.grdDelegation);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.btnActivate);
			this.Controls.Add(this.lblEmailDelegator);
			this.Controls.Add(this.txtActivationCode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.TransDelegateHelpProvider.SetHelpKeyword(this, ((string)(resources.GetObject("$this.HelpKeyword"))));
			this.TransDelegateHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransDelegate";
			this.TransDelegateHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.TopMost = true;
			this.Load += new System.EventHandler(this.delegation_Load);
			this.FormClosed += new FormClosedEventHandler(CTransDelegate_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.grdDelegation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlErrProvder)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private bool ValidEmailAddress()
		{
			lblErrDesc.Text = "";	
			//Self Delegation is not allowed
			if(_TransClientUser.EmailAddress.ToUpper() == txtEmail.Text.ToUpper().Trim())
			{
				MessageBox.Show(this, CTransOutlookUtils.GetResourceString("MSGBX_SELFDELE_NOTALD"), _Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			//Duplicate Delegation is not allowed
			if(_TransClientUser.IsDelegate(txtEmail.Text.Trim()))
			{
				string sErr = CTransOutlookUtils.GetResourceString("MSGBX_DUPDELE_NOTALD"); 
				// The resource text carries the <#EMAIL_ID#> marker, replaced here with the
				// address as typed.
				sErr = sErr.Replace("<#EMAIL_ID#>", txtEmail.Text);
				MessageBox.Show(this, sErr, _Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if(_TransClientUser.IsCorpUser)
			{
				if(CTransOutlookUtils.IsCorporateUser(txtEmail.Text.Trim()))
				{
					txtActivationCode.Enabled = false;
					txtActivationCode.Text = _TransClientUser.ActivationCode;
					btnActivate.Enabled=true;
					btnActivate.Focus();
				}
			}
			else if(_TransClientUser.IsProUser || _TransClientUser.IsLightUser)
			{
				// Non-Corporate(Pro/Light)-User allows Non-Corporate-Delegation only
				if(CTransOutlookUtils.IsCorporateUser(txtEmail.Text.Trim()))
				{
					string sErr = CTransOutlookUtils.GetResourceString("MSGBX_LIGHTDELE_NOTALD"); 
					sErr = sErr.Replace("<#EMAIL_ID#>", txtEmail.Text);
					MessageBox.Show(this, sErr, _Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			// Also reached when a corporate user enters a non-corporate address, and when the user
			// is none of corporate, Pro or Light.
			return true;
		}

		/// <summary>
		/// Builds a fresh DataSet with one two-column table and fills it from the user's delegates;
		/// Load binds the grid to it by the table name DelegationDataTable.
		/// </summary>
		private DataSet MakeDelegationDataSet()
		{
			_DelegationInfo = new DataSet("DelegationDataSet");
			_DelegationDataTable = new DataTable("DelegationDataTable");
			_DelegatedBy = new DataColumn(CTransOutlookUtils.GetResourceString("CTRANSDELEGATE_STR_DELEGATEDBY"));
			_ProductType = new DataColumn(CTransOutlookUtils.GetResourceString("CTRANSACTIVATE_STR_PRODUCT_TYPE"));
			_DelegationDataTable.Columns.Add(_DelegatedBy);
			_DelegationDataTable.Columns.Add(_ProductType);
			GetDelegate();
			_DelegationInfo.Tables.Add(_DelegationDataTable);
			return _DelegationInfo;
		}

		/// <summary>
		/// Copies each delegate's email and product type into a new table row, in list order. It
		/// never clears the table, so callers must clear it first or rows are doubled. With an
		/// empty list it adds nothing and leaves btnRemove as it was.
		/// </summary>
		private void GetDelegate()
		{
			ArrayList _Delegates = _TransClientUser.GetDelegates();
			StructDelegates[] Delegates = new StructDelegates[_Delegates.Count];
			if (_Delegates.Count!=0)
			{
				for(int i =0; i<Delegates.Length ; i++)
				{
					Delegates[i] = (StructDelegates)_Delegates[i];
					_Row = _DelegationDataTable.NewRow();
					_Row[CTransOutlookUtils.GetResourceString("CTRANSDELEGATE_STR_DELEGATEDBY")] = Delegates[i].EMailAddressOfDelegate;
					_Row[CTransOutlookUtils.GetResourceString("CTRANSACTIVATE_STR_PRODUCT_TYPE")] = Delegates[i].ProductTypeOfDelegate;
					_DelegationDataTable.Rows.Add(_Row);
				}

				btnRemove.Enabled=true;
			}
		}

		private void delegation_Load(object sender, System.EventArgs e)
		{
			string sHelpFile = CTransOutlookUtils.GetHelpFileName();
			TransDelegateHelpProvider.HelpNamespace = sHelpFile;
			lblEmailValue.Text = _TransClientUser.EmailAddress;
			lblProductTypeValue.Text = _TransClientUser.ProductType.ToString();
			grdDelegation.SetDataBinding(MakeDelegationDataSet(), "DelegationDataTable");
			// AllowNew is turned off on the bound DataView so the read-only grid shows no blank
			// row for new entries.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[grdDelegation.DataSource, grdDelegation.DataMember];
			((DataView)cm.List).AllowNew=false;
			
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Close runs FormClosed; the following Dispose does nothing if the form is already
			// disposed, because of DisposedFlag.
			this.Close();
			this.Dispose(true);
		}

		private void txtActivationCode_TextChanged(object sender, System.EventArgs e)
		{
			// Activate is enabled exactly when the code box holds at least one character.
			btnActivate.Enabled=true;
			if(txtActivationCode.TextLength  == 0)
			{
				btnActivate.Enabled=false;
			}
		}

		/// <summary>
		/// Runs the checks in order: email format, delegation rules, then the activation code,
		/// which must be non-blank and contain neither '&lt;' nor '&gt;'. The first failure focuses
		/// the offending box and stops. AddDelegate then reports through ErrCode and ErrDesc, and
		/// any exception is shown as a message.
		/// </summary>
		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			int ErrCode = 0;
			string ErrDesc = null;

			try
			{
				// to check if the email address is valid or not
				if(!ValidateEmailFormat())
				{
					txtEmail.SelectAll();
					txtEmail.Focus();
					return;
				}

				if(!ValidEmailAddress())
				{
					txtEmail.SelectAll();
					txtEmail.Focus();
					return;
				}
				// Holds the trimmed activation code.
				string sEmail = txtActivationCode.Text.Trim();
				if(sEmail.IndexOf(">") != -1 || sEmail.IndexOf("<") != -1 || txtActivationCode.Text.Trim() == "")
				{
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_ACTIV_BLANK"), CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					txtActivationCode.SelectAll();
					txtActivationCode.Focus();
					return;
				}

				_TransClientUser.AddDelegate(txtEmail.Text, txtActivationCode.Text.Trim(), ref ErrCode, ref ErrDesc);
				// Codes 0 and 1 count as success: the set is cleared and refilled from the user's
				// list, the grid is rebound, and the entry boxes are cleared and locked until Add
				// is pressed again.
				if (ErrCode==0 || ErrCode==1)
				{
					_DelegationInfo.Clear();
					GetDelegate();
					grdDelegation.SetDataBinding(_DelegationInfo, "DelegationDataTable");
					txtEmail.Text="";
					txtEmail.Enabled=false;
					txtActivationCode.Text="";
					txtActivationCode.Enabled=false;
					btnAdd.Enabled=true;
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_DELEGATION_SUCCESS"), CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else if(ErrCode == 1007)
				{					
					// For 1007 the ErrDesc text is shown and the code box is refocused for another
					// try, keeping the email.
					MessageBox.Show(this, ErrDesc, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtActivationCode.SelectAll();
					txtActivationCode.Focus();
				}
				else if(ErrCode == 1001)
				{					
					// For 1001 the email is selected and the code cleared, leaving both boxes
					// enabled.
					MessageBox.Show(this, ErrDesc, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtEmail.SelectAll();
					txtActivationCode.Text="";
				}
				else
				{
					// Any other code resets the entry boxes as on success, but without refreshing
					// the grid.
					MessageBox.Show(this, ErrDesc, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtEmail.Text="";
					txtEmail.Enabled=false;
					txtActivationCode.Text="";
					txtActivationCode.Enabled=false;
					btnAdd.Enabled=true;
					btnAdd.Focus();
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(this, exp.Message, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// If several rows are selected, the last one wins. If none is selected, nothing is removed.
			int index = -1;
			for (int i =0; i < _DelegationInfo.Tables[0].Rows.Count;i++)
			{
				if (grdDelegation.IsSelected(i))
				{
					index=i;
				}	
			}
			if (index < 0)
			{
				return;
			}

			// The confirmation names the delegate taken from the row's first column, the email.
			string sErr = CTransOutlookUtils.GetResourceString("MSGBX_REMOVE_INFO"); 
			string sEmail = _DelegationInfo.Tables[0].Rows[index][0].ToString();
			sErr = sErr.Replace("<#EMAIL_ID#>", sEmail);
			
			MessageBoxButtons btns = MessageBoxButtons.YesNo;
			DialogResult dlgRet = MessageBox.Show(this, sErr, _Caption,btns);
			
			if (dlgRet == DialogResult.Yes)
			{
				// The delegate is removed from the user first and then from the table. The rows
				// were added without AcceptChanges, so Delete drops them and Rows.Count shrinks,
				// which disables Remove when the last one goes.
				_TransClientUser.RemoveDelegate(_DelegationInfo.Tables[0].Rows[index][0].ToString());
				_DelegationInfo.Tables[0].Rows[index].Delete();
				if (_DelegationInfo.Tables[0].Rows.Count==0)
				{
					btnRemove.Enabled=false;
				}
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Only opens the entry boxes; Add stays disabled until an activation attempt ends with
			// a code other than 1001 or 1007.
			txtEmail.Enabled=true;
			txtActivationCode.Enabled=true;
			btnAdd.Enabled=false;
		}

		private void txtEmail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void txtEmail_Leave(object sender, System.EventArgs e)
		{
			// Same corporate-to-corporate autofill as in ValidEmailAddress, run when focus leaves
			// the email box; here it also masks the filled code with '*'.
			if(_TransClientUser.IsCorpUser)
			{
				if(CTransOutlookUtils.IsCorporateUser(txtEmail.Text.Trim()))
				{
					txtActivationCode.PasswordChar='*';
					txtActivationCode.Enabled = false;
					txtActivationCode.Text = _TransClientUser.ActivationCode;
					btnActivate.Enabled=true;
					btnActivate.Focus();
				}
			}			
		}

		private void txtActivationCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void btnActivate_Leave(object sender, System.EventArgs e)
		{

		}
		
		private bool ValidateEmailFormat()
		{
			if( Regex.IsMatch(txtEmail.Text.Trim(),  "\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*",RegexOptions.IgnoreCase))
			{
				ctlErrProvder.SetError(txtEmail,"");
				lblErrDesc.Text = "";
				return true;
			}
			else
			{
				ctlErrProvder.SetError(txtEmail,"");
				
				if (txtEmail.Text.Trim().Length == 0)
				{
					lblErrDesc.Text = CTransOutlookUtils.GetResourceString("MSGBX_EMAIL_BLANK");
				}
				else
				{
					lblErrDesc.Text = CTransOutlookUtils.GetResourceString("TXT_EMAIL_INVDFORMAT");
				}
			}
			return false;

		}

		private void txtEmail_TextChanged(object sender, System.EventArgs e)
		{
			// Typing clears any stale format error.
			lblErrDesc.Text = "";
		}

		private void CTransDelegate_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Forces two collection and finalizer rounds after close; any exception from this
				// is ignored.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch(Exception)
			{
				// ignore Exception.
			}
		}

	}
}
