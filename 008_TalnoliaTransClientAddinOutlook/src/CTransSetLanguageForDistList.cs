/*
 * Builds a data table with one row per member of the given list: the member object itself in a
 * hidden column, its display name, and its language by localized name. The table is bound to the
 * grid, whose language combo box offers the target languages for the source language. The
 * cell-painting and combo-enabling handlers both look up the row's member through Editable. A
 * double-click on the row header of a nested list opens another instance of this dialog on that
 * list's members. Save converts each edited localized name back to a culture id on the member
 * objects themselves.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The language of each member of a distribution list among the recipients of the mail being
	/// written (opened by a double-click on the list's row header in CTransSetLanguageForRecipients,
	/// and the same way here for a nested list). Save writes the chosen languages into the members'
	/// properties; the caller recomputes the list's language and saves the mail's recipients.
	/// Read-only members and nested lists are not edited in their own row.
	/// </summary>
	public class CTransSetLanguageForDistList : System.Windows.Forms.Form
	{
		private Label lblDistList;
		private CTransDataGrid dgMembers;
		private Button btnSave;
		private Button btnCancel;
		/// <summary>
		/// The member objects are changed in place by Save (they are reference types, as the `as`
		/// casts require), so the caller sees the new languages through its own list.
		/// </summary>
		private ArrayList _TransRecipients;
		private string _DisplayName;
		private string _SourceLanguage;
		private CTransLanguagePair _TransLanguagePair;
		private DataTable _MembersDataTable;

		public CTransSetLanguageForDistList(ArrayList pTransRecipients, string pDisplayName, string pSourceLanguage, CTransLanguagePair pTransLanguagePair)
		{
			_TransRecipients = pTransRecipients;
			_DisplayName = pDisplayName;
			_SourceLanguage = pSourceLanguage;
			_TransLanguagePair = pTransLanguagePair;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransSetLanguageForDistList));
			this.lblDistList = new Label();
			this.dgMembers = new CTransDataGrid();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.dgMembers)).BeginInit();
			this.SuspendLayout();
			this.lblDistList.Location = new Point(12, 9);
			this.lblDistList.Name = "lblDistList";
			this.lblDistList.Size = new Size(376, 30);
			this.dgMembers.BackgroundColor = SystemColors.Control;
			this.dgMembers.CaptionVisible = false;
			this.dgMembers.DataMember = "";
			this.dgMembers.Location = new Point(12, 42);
			this.dgMembers.Name = "dgMembers";
			this.dgMembers.Size = new Size(376, 206);
			this.dgMembers.SingleSelect = true;
			this.dgMembers.TabIndex = 0;
			this.dgMembers.DoubleClick += new EventHandler(this.dgMembers_DoubleClick);
			this.btnSave.Location = new Point(232, 260);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(313, 260);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(400, 293);
			this.Controls.Add(this.lblDistList);
			this.Controls.Add(this.dgMembers);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransSetLanguageForDistList";
			this.StartPosition = FormStartPosition.CenterParent;
			this.TopMost = true;
			resources.ApplyResources(this.lblDistList, "lblDistList");
			resources.ApplyResources(this.btnSave, "btnSave");
			resources.ApplyResources(this.btnCancel, "btnCancel");
			resources.ApplyResources(this, "$this");
			this.Load += new EventHandler(this.CTransSetLanguageForDistList_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgMembers)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void CTransSetLanguageForDistList_Load(object sender, EventArgs e)
		{
			try
			{
				this.Text = this.Text + " - " + _DisplayName;
				_MembersDataTable = new DataTable("MembersDataTable");
				// Holding the member object lets the handlers tell a recipient from a nested list
				// and reach it again from a row, without a separate index.
				_MembersDataTable.Columns.Add("MemberData", typeof(object));
				_MembersDataTable.Columns.Add("FullName");
				_MembersDataTable.Columns.Add("Language");
				foreach (object tMember in _TransRecipients)
				{
					if (tMember is CTransRecipientProperties)
					{
						CTransRecipientProperties tRecipient = (CTransRecipientProperties)tMember;
						// The grid shows the localized language name; Save turns it back into a
						// culture id with GetCultureInfoId.
						_MembersDataTable.Rows.Add(new object[] { tRecipient, tRecipient.DisplayName, _TransLanguagePair.GetLocalisedLanguage(tRecipient.Language) });
					}
					else if (tMember is CTransDistListProperties)
					{
						CTransDistListProperties tDistList = (CTransDistListProperties)tMember;
						_MembersDataTable.Rows.Add(new object[] { tDistList, tDistList.DisplayName, _TransLanguagePair.GetLocalisedLanguage(tDistList.Language) });
					}
				}
				DataSet tDataSet = new DataSet("MembersDataSet");
				tDataSet.Tables.Add(_MembersDataTable);
				dgMembers.SetDataBinding(tDataSet, _MembersDataTable.TableName);
				// New and deleted rows are refused through the bound view, so the table keeps one
				// row per member for the handlers to index by row number.
				DataView tView = (DataView)((CurrencyManager)this.BindingContext[dgMembers.DataSource, dgMembers.DataMember]).List;
				tView.AllowNew = false;
				tView.AllowDelete = false;

				DataGridTableStyle tStyle = new DataGridTableStyle();
				tStyle.MappingName = _MembersDataTable.TableName;
				CDataGridTextBoxColumn tData = new CDataGridTextBoxColumn();
				tData.MappingName = "MemberData";
				tData.ReadOnly = true;
				// A width of zero hides the member-object column while keeping it in the table
				// style.
				tData.Width = 0;
				tStyle.GridColumnStyles.Add(tData);
				CDataGridTextBoxColumn tFullName = new CDataGridTextBoxColumn();
				tFullName.MappingName = "FullName";
				tFullName.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_FULLNAME");
				tFullName.NullText = "";
				tFullName.ReadOnly = true;
				tFullName.Width = 220;
				tFullName.CellColor += new TextBoxColumnCellColorEventHandler(this.Member_CellColor);
				tStyle.GridColumnStyles.Add(tFullName);
				CDataGridComboBoxColumn tLanguage = new CDataGridComboBoxColumn();
				tLanguage.MappingName = "Language";
				tLanguage.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_LANGUAGE");
				tLanguage.NullText = "";
				tLanguage.Width = 120;
				tLanguage.ColumnComboBox.Sorted = true;
				// The source language is localized first because the language pair looks targets
				// up by the localized name, for example the targets reachable from the mail's
				// source language.
				tLanguage.ColumnComboBox.Items.AddRange(_TransLanguagePair.GetTargetLanguageArray(_TransLanguagePair.GetLocalisedLanguage(_SourceLanguage)));
				tLanguage.ComboBoxEnable += new ComboBoxColumnCellEventHandler(this.Language_ComboBoxEnable);
				tLanguage.CellColor += new ComboColumnCellColorEventHandler(this.Member_CellColor);
				tStyle.GridColumnStyles.Add(tLanguage);
				dgMembers.TableStyles.Add(tStyle);
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		/// <summary>
		/// True only for a plain recipient that is not read-only; nested lists and read-only
		/// recipients give false, which greys the row and disables its combo box.
		/// </summary>
		private bool Editable(int pRow)
		{
			object tMember = _MembersDataTable.Rows[pRow]["MemberData"];
			return tMember is CTransRecipientProperties && !((CTransRecipientProperties)tMember).ReadOnly;
		}

		private void Language_ComboBoxEnable(object sender, CDataGridEnableEventArgs e)
		{
			((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = Editable(e.RowNumber);
		}

		private void Member_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{
			// Rows that can't be edited are painted in the button's background colour; editable
			// rows keep the brush the grid passed in.
			Brush tBrush = Editable(e.RowNumber) ? backBrush : new SolidBrush(btnSave.BackColor);
			if (sender is CDataGridComboBoxColumn)
			{
				((CDataGridComboBoxColumn)sender).BackBrush = tBrush;
			}
			else
			{
				((CDataGridTextBoxColumn)sender).BackBrush = tBrush;
			}
		}

		/// <summary>
		/// A nested list's members are set in a dialog of their own.
		/// </summary>
		private void dgMembers_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				DataGrid.HitTestInfo tHit = dgMembers.TransHitTestInfo;
				// Only a double-click on a row header counts; a click on a cell or outside the
				// rows (row -1) does nothing.
				if (tHit.Type != DataGrid.HitTestType.RowHeader || tHit.Row < 0)
				{
					return;
				}
				DataRow tRow = _MembersDataTable.Rows[tHit.Row];
				CTransDistListProperties tDistList = tRow["MemberData"] as CTransDistListProperties;
				if (tDistList != null)
				{
					CTransSetLanguageForDistList tForm = new CTransSetLanguageForDistList(tDistList.TransRecipients, tDistList.DisplayName, _SourceLanguage, _TransLanguagePair);
					tForm.ShowDialog(this);
					// The list's language is recomputed whatever the nested dialog returned, and
					// is "" when its members differ; that empty value is shown as an empty cell
					// rather than localized.
					tDistList.Language = CTransOutlookUtils.GetDistListLanguage(tDistList.TransRecipients);
					tRow["Language"] = tDistList.Language == "" ? "" : _TransLanguagePair.GetLocalisedLanguage(tDistList.Language);
					dgMembers.Invalidate();
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataRow tRow in _MembersDataTable.Rows)
				{
					CTransRecipientProperties tRecipient = tRow["MemberData"] as CTransRecipientProperties;
					string tLanguage = tRow["Language"].ToString();
					// Rows with an empty language are left unchanged, and nested lists are skipped
					// because their members were already set in their own dialog.
					if (tRecipient != null && !tRecipient.ReadOnly && tLanguage != "")
					{
						tRecipient.Language = _TransLanguagePair.GetCultureInfoId(tLanguage);
					}
				}
				// If an exception is thrown, it is logged and the dialog stays open without a
				// result.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}
	}
}
