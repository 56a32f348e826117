/*
 * Shows a dialog that lists the recipients of an Outlook mail item with the language each should
 * receive, and writes the user's choices back to the message's recipient properties. The
 * constructor builds the message properties and the language pair. On Load, the recipients are
 * copied into a one-table DataSet and bound to the grid, whose language column is a combo box of
 * target languages. Edits stay in the table until Save converts each display name back to a
 * culture id and persists it, while Reset reloads the cells from the recipient objects.
 * Distribution lists are edited in a second dialog, opened by double-clicking their row header,
 * and their row is refreshed afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// This class defines a form to allow the user to configure the 
	/// reciepients of an email message.
	/// </summary>
	public class CTransSetLanguageForRecipients : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid bound to _RecipientsDataTable; its CTransDataGrid type supplies the last hit test
		/// that the double-click handler reads.
		/// </summary>
		private CTransDataGrid dgRecipients;
		public System.Windows.Forms.Button btnSave;
		public System.Windows.Forms.Button btnCancel;
		protected internal System.Windows.Forms.Button btnReset;
		private System.Windows.Forms.HelpProvider TransSetLanguageHelpProvider;
		private System.Windows.Forms.Label lblTalnoliaSetLangText;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set once Dispose has run, so a second Dispose call does nothing.
		/// </summary>
		private bool DisposedFlag;
		#region Declarations

		/// <summary>
		/// Converts between culture ids and localised display names, and supplies the target
		/// languages for a source language.
		/// </summary>
		private CTransLanguagePair _TransLanguagePair;
		/// <summary>
		/// Wraps the mail item's recipients; entries of TransRecipients are individual recipients
		/// or distribution lists, and saving goes through this object.
		/// </summary>
		private CTransMessageProperties _TransMessageProperties;
		/// <summary>
		/// Table behind the grid, with columns RecipientData (the recipient object itself),
		/// FullName and Language (localised display name); rebuilt on each load.
		/// </summary>
		private DataTable _RecipientsDataTable;
		/// <summary>
		/// Becomes true after a load that did not throw; while it is false, loading also installs
		/// the grid's column style.
		/// </summary>
		private bool _FormLoaded;
		#endregion  /* Declarations */

		/// <summary>
		/// Initializes a new instance of the <see cref="CTransSetLanguageForRecipients"/> class.
		/// </summary>
		/// <param name="TransClientUser">The trans client user.</param>
		/// <param name="OutlookMailItem">The outlook mail item.</param>
		public CTransSetLanguageForRecipients(CTransClientUser TransClientUser, CMailItem OutlookMailItem)
		{
			//
			// Required for Windows Form Designer support
			//
			DisposedFlag= false;
			InitializeComponent();
			try
			{
				// If either construction throws, the error is only logged and the field stays
				// null; GetRecipientCount then reports 0, and the load step fails and is logged.
				_TransMessageProperties = new CTransMessageProperties(OutlookMailItem, TransClientUser, false, false, false);
				_TransLanguagePair = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Guard so the components and the base form are disposed at most once.
			if(!DisposedFlag)
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
				DisposedFlag= true;
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransSetLanguageForRecipients));
			this.dgRecipients = new CTransDataGrid();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.TransSetLanguageHelpProvider = new System.Windows.Forms.HelpProvider();
			this.lblTalnoliaSetLangText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).BeginInit();
			this.SuspendLayout();
			// 
			// dgRecipients
			// 
			this.dgRecipients.AllowNavigation = false;
			this.dgRecipients.CaptionVisible = false;
			this.dgRecipients.DataMember = "";
			this.dgRecipients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.TransSetLanguageHelpProvider.SetHelpKeyword(this.dgRecipients, resources.GetString("dgRecipients.HelpKeyword"));
			this.TransSetLanguageHelpProvider.SetHelpNavigator(this.dgRecipients, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("dgRecipients.HelpNavigator"))));
			resources.ApplyResources(this.dgRecipients, "dgRecipients");
			this.dgRecipients.Name = "dgRecipients";
			this.dgRecipients.SetCheckBoxClicked = false;
			this.TransSetLanguageHelpProvider.SetShowHelp(this.dgRecipients, ((bool)(resources.GetObject("dgRecipients.ShowHelp"))));
			this.dgRecipients.SingleSelect = true;
			this.dgRecipients.DoubleClick += new System.EventHandler(this.dgRecipients_DoubleClick);
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.TransSetLanguageHelpProvider.SetHelpKeyword(this.btnSave, resources.GetString("btnSave.HelpKeyword"));
			this.TransSetLanguageHelpProvider.SetHelpNavigator(this.btnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnSave.HelpNavigator"))));
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.TransSetLanguageHelpProvider.SetShowHelp(this.btnSave, ((bool)(resources.GetObject("btnSave.ShowHelp"))));
			this.btnSave.TabStop = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.TransSetLanguageHelpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
			this.TransSetLanguageHelpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.TransSetLanguageHelpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnReset
			// 
			this.TransSetLanguageHelpProvider.SetHelpKeyword(this.btnReset, resources.GetString("btnReset.HelpKeyword"));
			this.TransSetLanguageHelpProvider.SetHelpNavigator(this.btnReset, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnReset.HelpNavigator"))));
			resources.ApplyResources(this.btnReset, "btnReset");
			this.btnReset.Name = "btnReset";
			this.TransSetLanguageHelpProvider.SetShowHelp(this.btnReset, ((bool)(resources.GetObject("btnReset.ShowHelp"))));
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// lblTalnoliaSetLangText
			// 
			resources.ApplyResources(this.lblTalnoliaSetLangText, "lblTalnoliaSetLangText");
			this.lblTalnoliaSetLangText.Name = "lblTalnoliaSetLangText";
			this.TransSetLanguageHelpProvider.SetShowHelp(this.lblTalnoliaSetLangText, ((bool)(resources.GetObject("lblTalnoliaSetLangText.ShowHelp"))));
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblTalnoliaSetLangText);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.dgRecipients);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.TransSetLanguageHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.TransSetLanguageHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransSetLanguageForRecipients";
			this.TransSetLanguageHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CTransSetLanguageForRecipients_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CTransSetLanguageForRecipients_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.dgRecipients)).EndInit();
			this.ResumeLayout(false);
			
		}
		#endregion  /* Component Designer generated code */

		/// <summary>
		/// Called when the <see cref="CTransSetLanguageForRecipients"/> form is loaded.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void CTransSetLanguageForRecipients_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The help provider's file is set at load time; the per-control keywords and
				// navigators were assigned in InitializeComponent.
				string HelpFileName = CTransOutlookUtils.GetHelpFileName();
				TransSetLanguageHelpProvider.HelpNamespace = HelpFileName;
				LoadRecipientProperties();
				// Reached only when loading did not throw, so a failed load leaves the style
				// installation pending for a later load.
				_FormLoaded = true;
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}

		}
		/// <summary>
		/// Called when the Save button is clicked.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Close is reached only when saving did not throw; a failing save is logged
				// instead.
				SaveRecipientProperties();
				Close();
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// Called when the Reset button is clicked.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void btnReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Changes only the grid cells; nothing is persisted until Save.
				ResetRecipientProperties();
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// The table row shown at that grid row, through the grid's view (it may be sorted).
		/// </summary>
		private DataRow RecipientRowAt(int pRowNumber)
		{
			// Grid row numbers index the bound DataView, not the table, so a sorted grid would
			// otherwise pick the wrong recipient; e.g. if the view is sorted so that table row 2
			// is shown first, RecipientRowAt(0) returns table row 2.
			return ((DataView)((CurrencyManager)this.BindingContext[dgRecipients.DataSource, dgRecipients.DataMember]).List)[pRowNumber].Row;
		}

		/// <summary>
		///  Called when the Data Grid is double clicked.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void dgRecipients_DoubleClick(object sender, System.EventArgs e)
		{
			//Allow the user to select a distribution list and configure
			// the language for dist members
			try
			{
				CTransDataGrid dgView = (CTransDataGrid)sender;
				// Uses the hit test the grid recorded for the click, since DoubleClick's EventArgs
				// carry no position.
				DataGrid.HitTestInfo hit = dgView.TransHitTestInfo;
				// Only double-clicks on a row header open the distribution list editor;
				// double-clicks on cells are ignored.
				if(hit.Type == DataGrid.HitTestType.RowHeader)
				{
					DataRow drow = RecipientRowAt(hit.Row);
					if(drow == null)
					{
						return;
					}
					object RecipientObject = drow["RecipientData"];
					// Individual recipients are edited in place through the combo box, so only
					// distribution list rows open a dialog.
					if(RecipientObject is CTransDistListProperties)
					{
						CTransDistListProperties DistListProperties = (CTransDistListProperties)RecipientObject;
						// The second dialog edits the list's member recipients directly, using the
						// message's source language and the same language pair.
						CTransSetLanguageForDistList Form2 = new CTransSetLanguageForDistList
							(DistListProperties.TransRecipients, DistListProperties.DisplayName,
							_TransMessageProperties.SourceLanguage,
							_TransLanguagePair);
						
						Form2.ShowDialog(this);

						// After that dialog closes, the list's language is derived again from its
						// members and stored on the list object as a culture id.
						string NewDistListLanguage = CTransOutlookUtils.GetDistListLanguage(DistListProperties.TransRecipients);
						DistListProperties.Language = NewDistListLanguage;
						// An empty result is kept empty rather than localised, which leaves the
						// cell blank.
						if(NewDistListLanguage !="")
						{
							NewDistListLanguage = _TransLanguagePair.GetLocalisedLanguage(NewDistListLanguage);
						}
						// Writing the cell marks the row Modified, so a later Save does not return
						// early, although the save loop itself skips distribution list rows.
						drow["Language"] = NewDistListLanguage;
						// Forces a repaint so the changed cell is redrawn.
						dgRecipients.Invalidate();

					}
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}

		}
		/// <summary>
		/// Called when the group cells colors are changed.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		/// <param name="backBrush">The back brush.</param>
		private void _FullName_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{

			try
			{
				// Called while painting each FullName cell: rows for read-only recipients and for
				// distribution lists get the Save button's background colour, and all other rows
				// get the brush passed in.
				DataRow drow= RecipientRowAt(e.RowNumber);
			
				object RecipientObject = drow["RecipientData"];
				if( RecipientObject is CTransRecipientProperties)
				{
					CTransRecipientProperties TransRecipientProperties =(CTransRecipientProperties) RecipientObject;
					if(TransRecipientProperties.ReadOnly)
					{
						((CDataGridTextBoxColumn)sender).BackBrush = new
							SolidBrush(btnSave.BackColor);
					}
					else
					{
						((CDataGridTextBoxColumn)sender).BackBrush = backBrush;
					}
				}
				else if( RecipientObject is CTransDistListProperties)
				{
					((CDataGridTextBoxColumn)sender).BackBrush = new
						SolidBrush(btnSave.BackColor);
				}
				else
				{
					((CDataGridTextBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// Called when the combo box is being enabled.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void _Language_ComboBoxEnable(object sender, CDataGridEnableEventArgs e)
		{

			try
			{
				// Only writable individual recipients, and rows of any other type, get an enabled
				// combo box; read-only recipients and distribution lists, whose language is
				// derived from their members, cannot be changed here.
				DataRow drow= RecipientRowAt(e.RowNumber);
			
				object RecipientObject = drow["RecipientData"];
				if( RecipientObject is CTransRecipientProperties)
				{
					CTransRecipientProperties TransRecipientProperties =(CTransRecipientProperties) RecipientObject;
					if(TransRecipientProperties.ReadOnly)
					{
						((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = false;
					}
					else
					{
						((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = true;
					}
				}
				else if( RecipientObject is CTransDistListProperties)
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = false;;
				}
				else
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = true;;
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// Called when the combo box is being colored.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		/// <param name="backBrush">The back brush.</param>
		private void _Language_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{

			try
			{
				// Same colouring rule as the FullName column, so a greyed row is greyed across
				// both visible columns.
				DataRow drow= RecipientRowAt(e.RowNumber);
			
				object RecipientObject = drow["RecipientData"];
				if( RecipientObject is CTransRecipientProperties)
				{
					CTransRecipientProperties TransRecipientProperties =(CTransRecipientProperties) RecipientObject;
					if(TransRecipientProperties.ReadOnly)
					{
						((CDataGridComboBoxColumn)sender).BackBrush = new
							SolidBrush(btnSave.BackColor);
					}
					else
					{
						((CDataGridComboBoxColumn)sender).BackBrush = backBrush;
					}
				}
				else if( RecipientObject is CTransDistListProperties)
				{
					((CDataGridComboBoxColumn)sender).BackBrush = new 
						SolidBrush(btnSave.BackColor);;
				}
				else
				{
					((CDataGridComboBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
		}
		/// <summary>
		/// Loads the properties of the recipient.
		/// </summary>
		private void LoadRecipientProperties()
		{
			try
			{
				// The DataSet is built first because building it also assigns
				// _RecipientsDataTable, whose TableName is read by the next argument.
				dgRecipients.SetDataBinding(
					MakeSetLanguageForRecipientsDataSet(),
					_RecipientsDataTable.TableName);
				// The grid's CurrencyManager exposes the DataView it binds to; blocking new and
				// deleted rows keeps the table at one row per added recipient, which
				// ResetRecipientProperties relies on when it matches rows by position.
				CurrencyManager _CurrencyManager =(CurrencyManager)this.BindingContext[dgRecipients.DataSource, dgRecipients.DataMember];    
				((DataView)_CurrencyManager.List).AllowNew = false;
				((DataView)_CurrencyManager.List).AllowDelete = false;
				if(!this._FormLoaded)
				{
					SetLanguageForRecipientsTableStyle();
				}
				// Accepting changes makes every row Unchanged, so the Modified rows found on Save
				// are only the user's edits.
				_RecipientsDataTable.AcceptChanges();
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				// Rethrown so the Load handler logs it again and skips setting _FormLoaded.
				throw Ex;
			}
		}
		/// <summary>
		/// Makes the recipient properties dataset.
		/// </summary>
		/// <returns>A <see cref="DataSet"/> object.</returns>
		private DataSet MakeSetLanguageForRecipientsDataSet()
		{
			DataSet ds = null;
			DataColumn RecipientDataColumn;
			DataColumn RecipientFullName;
			DataColumn RecipientLanguage;
			DataRow drow;
			string FullName = "";
			string Language = "";
			CTransRecipientProperties TransRecipientProperties;
			CTransDistListProperties TransDistListProperties;

			try
			{

				Object objectValue = new Object();

				ds = new DataSet("RecipientsDataSet");
				_RecipientsDataTable = new DataTable("RecipientsDataTable");

				RecipientDataColumn = new DataColumn("RecipientData");
				// The column holds the recipient object itself, so the handlers can recover it
				// from a grid row.
				RecipientDataColumn.DataType = objectValue.GetType();
				RecipientFullName = new DataColumn("FullName");
				RecipientLanguage = new DataColumn("Language");
				
				_RecipientsDataTable.Columns.Add(RecipientDataColumn);
				_RecipientsDataTable.Columns.Add(RecipientFullName);
				_RecipientsDataTable.Columns.Add(RecipientLanguage);
				
				//Add the rows to the recipients data table

				foreach(object RecipientObject in _TransMessageProperties.TransRecipients)
				{
					// Only the two recipient kinds get rows; an object of any other type in
					// TransRecipients is skipped.
					if(RecipientObject is CTransRecipientProperties)
					{
						TransRecipientProperties = (CTransRecipientProperties)RecipientObject;
						drow = _RecipientsDataTable.NewRow();
						drow["RecipientData"] = TransRecipientProperties;
						drow["FullName"] = TransRecipientProperties.DisplayName;
						// Recipients store a culture id, but the cell shows its localised name.
						Language = _TransLanguagePair.GetLocalisedLanguage(TransRecipientProperties.Language);
						drow["Language"] = Language;
						_RecipientsDataTable.Rows.Add(drow);
					}
					else if(RecipientObject is CTransDistListProperties)
					{
						TransDistListProperties = (CTransDistListProperties)RecipientObject;
						drow = _RecipientsDataTable.NewRow();
						drow["RecipientData"] = TransDistListProperties;
						drow["FullName"] = TransDistListProperties.DisplayName;
						Language = _TransLanguagePair.GetLocalisedLanguage(TransDistListProperties.Language);
						drow["Language"] = Language;
						_RecipientsDataTable.Rows.Add(drow);
					}
				}

				ds.Tables.Add(_RecipientsDataTable);

			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				throw Ex;
			}
			return ds;

		}

		/// <summary>
		/// Sets the language table style.
		/// </summary>
		private void SetLanguageForRecipientsTableStyle()
		{

			try
			{
				DataGridTableStyle _RecipientsTableStyle;
				CDataGridTextBoxColumn rdgbcDataObject = new CDataGridTextBoxColumn();
				CDataGridTextBoxColumn rdgbcFullName = new CDataGridTextBoxColumn();
				CDataGridComboBoxColumn rdgbcLanguage = new CDataGridComboBoxColumn();
				_RecipientsTableStyle = new DataGridTableStyle();
				// Must equal the table name used in MakeSetLanguageForRecipientsDataSet, or the
				// grid ignores this style and shows default columns.
				_RecipientsTableStyle.MappingName = "RecipientsDataTable";
				
				rdgbcLanguage.ColumnComboBox.Sorted = true;
				string SourceLanguage = _TransMessageProperties.SourceLanguage;
				string SourceLanguageDisplay = _TransLanguagePair.GetLocalisedLanguage(SourceLanguage);
				// The combo offers the targets for the message's source language, which is first
				// converted to its display name because GetTargetLanguageArray is given that form.
				string[] LanguageArray = _TransLanguagePair.GetTargetLanguageArray(SourceLanguageDisplay);
				foreach(string item in LanguageArray)
				{
					rdgbcLanguage.ColumnComboBox.Items.Add(item);
				}

				rdgbcDataObject.MappingName = "RecipientData";
				rdgbcDataObject.HeaderText = "RecipientData";
				rdgbcDataObject.Alignment = HorizontalAlignment.Left;
				rdgbcDataObject.NullText = null;
				rdgbcDataObject.ReadOnly = true;
				// Width 0 hides the object column while keeping it mapped.
				rdgbcDataObject.Width = 0;
				_RecipientsTableStyle.GridColumnStyles.Add(rdgbcDataObject);
				
				rdgbcFullName.MappingName = "FullName";
				rdgbcFullName.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_FULLNAME");
				rdgbcFullName.Alignment = HorizontalAlignment.Left;
				rdgbcFullName.NullText = "";
				rdgbcFullName.ReadOnly = true;
				rdgbcFullName.TextBox.Enabled = false;
				rdgbcFullName.Width = 220;
				rdgbcFullName.CellColor += new TextBoxColumnCellColorEventHandler(_FullName_CellColor);
				_RecipientsTableStyle.GridColumnStyles.Add(rdgbcFullName);

				rdgbcLanguage.MappingName = "Language";
				rdgbcLanguage.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_LANGUAGE");
				rdgbcLanguage.Alignment = HorizontalAlignment.Left;
				rdgbcLanguage.NullText = "";
				rdgbcLanguage.ReadOnly = false;
				rdgbcLanguage.TextBox.Enabled = true;
				rdgbcLanguage.Width = 120;
				// The enable and colour callbacks run for each row, so each row decides whether
				// its language can be edited.
				rdgbcLanguage.ComboBoxEnable += new ComboBoxColumnCellEventHandler(_Language_ComboBoxEnable);
				rdgbcLanguage.CellColor += new ComboColumnCellColorEventHandler(_Language_CellColor);
				_RecipientsTableStyle.GridColumnStyles.Add(rdgbcLanguage);

				dgRecipients.TableStyles.Add(_RecipientsTableStyle); 
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				throw Ex;
			}
		}
		/// <summary>
		/// Saves the recipient properties.
		/// </summary>
		private void SaveRecipientProperties()
		{
			object RecipientObject;
			CTransRecipientProperties TransRecipientProperties;
			string CurrentLanguageDisplay ="";
			string CurrentLanguage="";

			try
			{
				//Calculate the changes made and update the recipient properties
				//accordingly

				if(_RecipientsDataTable == null)
				{
					return;
				}
				// Returns without saving when the user changed nothing, so an untouched dialog
				// never calls SaveRecipientProperties on the message.
				DataTable dtChanges = _RecipientsDataTable.GetChanges(DataRowState.Modified);
				if(dtChanges == null)
				{
					return;
				}
				// Walks every row, not just the changed ones: each writable individual recipient
				// receives the language shown in its cell, converted from display name back to
				// culture id.
				foreach(DataRow drow in _RecipientsDataTable.Rows)
				{
					RecipientObject = drow["RecipientData"];
					CurrentLanguageDisplay = drow["Language"].ToString();
					CurrentLanguage = _TransLanguagePair.GetCultureInfoId(CurrentLanguageDisplay);
					if(RecipientObject is CTransRecipientProperties)
					{
						TransRecipientProperties = (CTransRecipientProperties)RecipientObject;
						if(!TransRecipientProperties.ReadOnly)
						{
							TransRecipientProperties.Language = CurrentLanguage;
						}
					}

				}
				// Changes are accepted before the message is saved, so if that save throws, a
				// second Save click finds no modified rows and returns early.
				_RecipientsDataTable.AcceptChanges();
				_TransMessageProperties.SaveRecipientProperties();
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				throw Ex;
			}
		}
		/// <summary>
		/// Resets the recipient properties.
		/// </summary>
		private void ResetRecipientProperties()
		{
			DataRow drow;
			CTransRecipientProperties TransRecipientProperties;
			string CurrentLanguage ="";
			int CurrentRow = -1;

			try
			{
				// Row N is taken to belong to the Nth entry of TransRecipients, so this depends on
				// the rows having been added in that order.
				foreach(object RecipientObject in _TransMessageProperties.TransRecipients)
				{
					CurrentRow +=1;
					// CurrentRow starts at -1 and is advanced before use, so the first entry reads
					// row 0.
					drow = _RecipientsDataTable.Rows[CurrentRow];
					if(RecipientObject is CTransRecipientProperties)
					{
						TransRecipientProperties = (CTransRecipientProperties)RecipientObject;
						// Only writable individual recipients are reset, to the language still
						// held on their recipient object, which is the one from load or from the
						// last Save.
						if(!TransRecipientProperties.ReadOnly)
						{
							CurrentLanguage = _TransLanguagePair.GetLocalisedLanguage(TransRecipientProperties.Language);
							drow["Language"] = CurrentLanguage;
						}
					}
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				throw Ex;
			}
		}

		#region Public Functions
		/// <summary>
		/// Gets the count of the number of recipients in the <see cref="CTransMessageProperties"/> object.
		/// </summary>
		/// <returns>An <see cref="int"/></returns>
		public int GetRecipientCount()
		{
			int RecipientCount =0;
			try
			{
				if(_TransMessageProperties !=null)
				{
					// Counts every entry, distribution lists included; the result stays 0 when the
					// message properties were never built or reading them throws.
					RecipientCount = _TransMessageProperties.TransRecipients.Count;
				}
			}
			catch (Exception Ex) 
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
			}
			return RecipientCount;
		}
		#endregion  /* Public Functions */
		//Cleanup
		private void CTransSetLanguageForRecipients_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			try
			{
				// Runs two collect-and-finalize passes after the form closes, so objects kept
				// alive until their finalizers ran in the first pass can be reclaimed in the
				// second; any exception is ignored so closing cannot fail here.
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
			}
			catch (Exception ){}

		}
		/// <summary>
		/// Called when the cancel button is clicked.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Event parameter.</param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without saving, so edits left in the table are discarded with the form; the
			// button's DialogResult is Cancel.
			Close();		
		}
	}
}
