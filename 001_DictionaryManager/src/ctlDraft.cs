/*
 * Shows the current user's draft entries one page at a time in a grid and lets the user turn one
 * selected draft into a dictionary entry or a DNT entry, or delete it. InitHandler sets page 1 and
 * fills the part-of-speech and gender combos. FillGrid then fetches a page from CDictionaryDrafts,
 * binds it through _DataView, and sets the navigation buttons and paging label from the total
 * count. A row-header click loads that draft into the editor fields; the add and delete handlers
 * require exactly one selected row, call the service, delete the draft and call FillGrid again.
 * The expand dialogs hand their results back through CUserClientProperties.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.Common;

namespace DictionaryManager
{
    public class ctlDraft : System.Windows.Forms.UserControl
    {
        #region private member vars
        private System.Windows.Forms.Label lblDraftHeader;
        private System.Windows.Forms.Label lblPaging;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Data.DataSet dsDraft;
        private System.Data.DataTable tblDrafts;
        /// <summary>
        /// One-based number of the page FillGrid requests; the navigation handlers change it before
        /// each FillGrid call, and being public it can also be set from outside before a reload.
        /// </summary>
        public int intCurrentPage;
        /// <summary>
        /// Total draft count copied from _lTotalRec in FillGrid; the paging branches compare the
        /// page's end record against it.
        /// </summary>
        private int intMaxRec;
        /// <summary>
        /// Set from CUserClientProperties.intPageSize in InitHandler; FillGrid reads the page size
        /// from CUserClientProperties directly rather than from this field.
        /// </summary>
        private int intPageSize;
        /// <summary>
        /// Reset to 0 in InitHandler; FillGrid declares a local of the same name, so the paging
        /// label uses that local, not this field.
        /// </summary>
        private int intStartRec;
        private System.Data.DataColumn dataColumn1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cmbSample;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGrid dgDictEntryDrafts;
        /// <summary>
        /// Replaced with a new instance on every FillGrid call; the delete and add handlers call
        /// DeleteDEDraft on it, so they depend on FillGrid having run first.
        /// </summary>
        private CDictionaryDrafts _CDictionaryDrafts = null;
        private System.Windows.Forms.DataGridTableStyle DraftTableStyle;
        private System.Windows.Forms.DataGridTextBoxColumn D_Entry;
        private System.Windows.Forms.DataGridTextBoxColumn D_DateTime;
        private System.Windows.Forms.DataGridTextBoxColumn D_SourceApp;
        private System.Windows.Forms.DataGridTextBoxColumn D_SourceDoc;
        private System.Windows.Forms.Button btnDeleteDraftEntry;
        /// <summary>
        /// Last page number computed by FillGrid as total divided by page size, rounded up; btnLast
        /// jumps to it.
        /// </summary>
        private int _lLastPageNo = 0;
        /// <summary>
        /// True when the last mouse-down on the grid hit a row header; the grid Click handler loads
        /// the selected draft into the editor only in that case.
        /// </summary>
        private bool ClickStatus;
        private System.Windows.Forms.DataGrid.HitTestInfo hti;
        /// <summary>
        /// Index into _DataView of the row a handler acts on; each selection loop overwrites it
        /// before use.
        /// </summary>
        private int _lLoopCounter2;
        /// <summary>
        /// View over the current page's "Draft" table and the grid's data source; the selection
        /// loops walk its Count, so it must have been set by FillGrid before any of them run.
        /// </summary>
        private System.Data.DataView _DataView;
        private System.Windows.Forms.Button btnAddToDNT;
        private System.Windows.Forms.Button btnAddToDictionary;
        private System.Windows.Forms.ComboBox cboDraftGender;
        private System.Windows.Forms.ComboBox cboDraftPOS;
        private System.Windows.Forms.TextBox txtDraftShortDef;
        private System.Windows.Forms.TextBox txtDraftBaseForm;
        private System.Windows.Forms.TextBox txtDraftSourceEntry;
        private System.Windows.Forms.Label lblSourceLanguage;
        private System.Data.DataTable _DataTable;
        private System.Windows.Forms.Button btnExpSourceEntry;
        private System.Windows.Forms.Button btnExpShortDefinition;
        private System.Windows.Forms.Button btnExpBaseForm;
        private System.Windows.Forms.ToolTip DrafttoolTip;
        private System.Windows.Forms.Button btnPrint;
        /// <summary>
        /// One localization object shared by every instance; each constructor call resets its
        /// language and reloads its resource strings.
        /// </summary>
        private static CTransLocalization _TransLocalization = new CTransLocalization();
        private CDictionaryUser _DictionaryUser = new CDictionaryUser();
        /// <summary>
        /// Long definition of the draft being edited; it has no text box, is set only by the
        /// definition dialog, reset by ClearAllFields, and sent by both add actions with a limit of
        /// 2000 characters.
        /// </summary>
        private String _DraftLongDef = "";
        private CTransLanguagePair _objLanguagePair = null;
        private System.Windows.Forms.Button btnRefresh;
        private CTransClientUser _TransClientUser = new CTransClientUser();
        /// <summary>
        /// Total draft count returned through the out parameter of GetDEDrafts; PrintEntries prints
        /// only when it is above zero.
        /// </summary>
        private int _lTotalRec = 0;
        #endregion

        public ctlDraft()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Points the shared localization at the language ID from the registry, then loads the
            // TDMString resources so the POS names built in LoadPOSCombo resolve in that language.
            _TransLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
            _TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");
        }

        #region private functions
        /// <summary>
        /// Fills the part-of-speech combo from the "DEPOS" config value for the source language
        /// LCID, a '|'-separated list. Each token becomes an item that shows a localized name,
        /// found through its POS resource key, and carries the POS constant as its value; two
        /// tokens give two items with the first one selected.
        /// </summary>
        private void LoadPOSCombo()
        {
            String Detectedthings = null;
            String SourceLCIDVal = CUserClientProperties.strSourceLanguageLCID;
            Detectedthings = CTDMClientCommon.GetConfigKeyValue(SourceLCIDVal, "DEPOS");
            string[] posData = Detectedthings.Split('|');
            if (posData.Length == 0)
            {
                cboDraftPOS.DataSource = null;
                cboDraftPOS.Items.Clear();
                cboDraftPOS.Enabled = false;
            }
            else
            {
                ArrayList theList = new ArrayList();

                for (int nCntr = 0; nCntr < posData.Length; nCntr++)
                {
                    theList.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey(posData[nCntr].ToString())), CTDMClientCommon.GetPOSConstant(posData[nCntr].ToString())));
                }

                // DataSource is cleared before Items.Clear because the item list cannot be changed
                // while a data source is bound; this also drops the items the designer loaded from
                // resources.
                cboDraftPOS.DataSource = null;
                cboDraftPOS.Items.Clear();
                cboDraftPOS.DataSource = theList;
                // DisplayData and ValueData are the CTransComboItem members shown and returned, so
                // SelectedValue later yields the POS constant that SetGender and the add handlers
                // compare with strings such as "PNOUN".
                cboDraftPOS.DisplayMember = "DisplayData";
                cboDraftPOS.ValueMember = "ValueData";
                // Selecting index 0 can raise SelectedIndexChanged, which rebuilds the gender
                // combo through SetGender.
                cboDraftPOS.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Creates a table from the given columns. With a non-empty strIndex, that column becomes a
        /// non-null, unique, auto-increment primary key counting 1, 2, 3 and so on; an empty
        /// strIndex, as CreateTable passes, gives a table with no key.
        /// </summary>
        private DataTable tblBuildTable(string strTableName,
            DataColumn[] dclA, string strIndex)
        {
            DataTable tbl = new DataTable(strTableName);
            tbl.Columns.AddRange(dclA);

            if (strIndex.Length > 0)
            {
                // If strIndex names no column, the indexer returns null and the first assignment
                // throws; the empty catch then returns the table without a key.
                try
                {
                    DataColumn dclI = tbl.Columns[strIndex];
                    dclI.AllowDBNull = false;
                    dclI.Unique = true;
                    dclI.AutoIncrement = true;
                    dclI.AutoIncrementSeed = 1;
                    dclI.AutoIncrementStep = 1;

                    tbl.PrimaryKey = new DataColumn[] { dclI };
                }
                catch
                {
                }

            }

            return tbl;
        }

        /// <summary>
        /// Resolves strType with Type.GetType, so it needs a full type name such as
        /// "System.String"; a name that does not resolve yields null instead of a column.
        /// </summary>
        private DataColumn dclBuildDataColumn(string strName, string strCaption,
            string strType, bool blnReadOnly)
        {
            System.Type typ = System.Type.GetType(strType);
            if (typ == null) { return null; };
            DataColumn dcl = new DataColumn(strName, typ);
            dcl.ReadOnly = blnReadOnly;
            dcl.Caption = strCaption;

            return dcl;
        }

        /// <summary>
        /// Rebuilds the column-style collection with newColumn placed before the style now at
        /// index: styles A, B, C with index 1 give A, new, B, C. The new style is added only when
        /// the loop reaches index, so an index equal to or beyond the count leaves it out.
        /// </summary>
        private void InsertColumnAt(DataGridTableStyle gridStyle,
            DataGridColumnStyle newColumn, int index)
        {
            // Save the old collection in an array.
            int numCols = gridStyle.GridColumnStyles.Count;
            Object[] columns = new Object[numCols];
            gridStyle.GridColumnStyles.CopyTo(columns, 0);

            // Clear the collection and add the new column. 
            gridStyle.GridColumnStyles.Clear();

            int i = 0;
            foreach (Object column in columns)
            {
                if (i == index)
                {
                    gridStyle.GridColumnStyles.Add(newColumn);
                }
                gridStyle.GridColumnStyles.Add((DataGridColumnStyle)column);
                i++;
            }
        }

        /// <summary>
        /// Builds an empty "Draft" table whose four string columns use the same names as the grid's
        /// column-style fields; FillGrid binds it when the service returns no tables.
        /// </summary>
        private DataTable CreateTable()
        {
            DataColumn[] dclA = new DataColumn[]{
                    dclBuildDataColumn("D_Entry", "D_Entry", "System.String", false),
                    dclBuildDataColumn("D_DateTime", "D_DateTime", "System.String", false),
                    dclBuildDataColumn("D_SourceApp", "D_SourceApp", "System.String", false),
                    dclBuildDataColumn("D_SourceDoc", "D_SourceDoc", "System.String", false)                                                              
                };

            DataTable tbl = tblBuildTable("Draft", dclA, "");
            return tbl;
        }

        /// <summary>
        /// Switches the entry editors and both add buttons together. Disabling also empties the
        /// source entry box, but leaves the base form and short definition text in place.
        /// </summary>
        private void EnableDisableEntryFields(bool blnEnable)
        {
            txtDraftBaseForm.Enabled = blnEnable;
            btnExpBaseForm.Enabled = blnEnable;
            txtDraftShortDef.Enabled = blnEnable;
            if (!(blnEnable))
            {
                txtDraftSourceEntry.Text = "";
            }
            btnExpShortDefinition.Enabled = blnEnable;
            cboDraftPOS.Enabled = blnEnable;
            btnExpSourceEntry.Enabled = blnEnable;
            btnExpSourceEntry.Enabled = blnEnable;
            btnAddToDictionary.Enabled = blnEnable;
            btnAddToDNT.Enabled = blnEnable;
        }
        #endregion
        #region public functions

        /// <summary>
        /// Loads page intCurrentPage of the user's drafts, binds it to the grid, and sets the
        /// navigation buttons and paging label from the total count. Any exception is logged and
        /// shown in a message box.
        /// </summary>
        public void FillGrid()
        {
            try
            {
                // A new drafts client is made on each call; the delete and add handlers later
                // reuse this instance.
                _CDictionaryDrafts = new CDictionaryDrafts();

                DataSet dsDrafts = _CDictionaryDrafts.GetDEDrafts(CUserClientProperties.strEmailAddress.ToString(), intCurrentPage, CUserClientProperties.intPageSize, out _lTotalRec);

                // Every reload disables the editor until a row header is clicked again.
                EnableDisableEntryFields(false);

                // With no table returned, an empty "Draft" table is added so the grid still binds
                // and the table style mapped to "Draft" applies; delete and print are disabled
                // because there is nothing to act on.
                if (dsDrafts.Tables.Count == 0)
                {
                    DataTable toAdd = CreateTable();
                    dsDrafts.Tables.Add(toAdd);
                    _DataTable = new DataTable("Draft");
                    _DataTable = dsDrafts.Tables["Draft"];
                    _DataView = new DataView(_DataTable);
                    dgDictEntryDrafts.DataSource = _DataView;
                    btnDeleteDraftEntry.Enabled = false;
                    btnPrint.Enabled = false;
                }
                else
                {
                    btnDeleteDraftEntry.Enabled = true;
                    btnPrint.Enabled = true;
                }
                if (dsDrafts.Tables.Count > 0 && dsDrafts.Tables[0].Rows.Count >= 1)
                {
                    _DataTable = new DataTable("Draft");
                    _DataTable = dsDrafts.Tables["Draft"];
                    _DataView = new DataView(_DataTable);
                    dgDictEntryDrafts.DataSource = _DataView;
                    // The currency manager's list is the bound DataView; turning off AllowNew and
                    // AllowDelete stops the grid from adding or removing rows itself, so changes
                    // to drafts only go through the service calls.
                    CurrencyManager cm = (CurrencyManager)this.BindingContext[dgDictEntryDrafts.DataSource];
                    ((DataView)cm.List).AllowNew = false;
                    ((DataView)cm.List).AllowDelete = false;
                }
                
                lblSourceLanguage.Text = CUserClientProperties.strSourceLanguage;

                dgDictEntryDrafts.ReadOnly = true;

                intMaxRec = _lTotalRec;
                long remainder;
                // The last page is the total divided by the page size, rounded up: 23 drafts at 10
                // per page give 2 with remainder 3, so 3 pages. A page size of zero makes DivRem
                // throw, and the catch below logs and shows the error.
                _lLastPageNo = (int) Math.DivRem(_lTotalRec, CUserClientProperties.intPageSize, out remainder);
                if ((remainder > 0))
                {
                    _lLastPageNo += 1;
                }
                // One-based record range of the page: page 3 at 10 per page gives 21 to 30; the
                // branches below clip the end to the total.
                int intStartRec = (CUserClientProperties.intPageSize * (intCurrentPage - 1)) + 1;
                int intEndRec = intCurrentPage * CUserClientProperties.intPageSize;
                // With no drafts, all four buttons are off. A single page, which starts at 1 and
                // reaches the total, also turns all of them off and clips the end. The last of
                // several pages enables only First and Prev, the first of several enables only
                // Next and Last, and a middle page enables all four; for 23 drafts, page 3 clips
                // 30 to 23.
                if (intMaxRec == 0)
                {
                    btnNext.Enabled = false;
                    btnLast.Enabled = false;
                    btnPrev.Enabled = false;
                    btnFirst.Enabled = false;
                }
                else if ((intEndRec >= intMaxRec) && (intStartRec == 1))
                {
                    intEndRec = intMaxRec;
                    btnNext.Enabled = false;
                    btnLast.Enabled = false;
                    btnPrev.Enabled = false;
                    btnFirst.Enabled = false;
                }
                else if (intEndRec >= intMaxRec)
                {
                    intEndRec = intMaxRec;
                    //Enable/Disable Navigator Buttons
                    btnNext.Enabled = false;
                    btnLast.Enabled = false;
                    btnPrev.Enabled = true;
                    btnFirst.Enabled = true;
                }
                else if (intStartRec <= 1)
                {
                    //Enable/Disable Navigator Buttons
                    btnPrev.Enabled = false;
                    btnFirst.Enabled = false;
                    btnNext.Enabled = true;
                    btnLast.Enabled = true;
                }
                else
                {
                    //Enable/Disable Navigator Buttons
                    btnNext.Enabled = true;
                    btnLast.Enabled = true;
                    btnPrev.Enabled = true;
                    btnFirst.Enabled = true;
                }

                // The label joins the TDMMessage103 text, the range, the TDMMessage104 text and
                // the total, giving a range of 21-23 and a total of 23 in the example above; with
                // no drafts the range is fixed at 0-0.
                if (intMaxRec <= 0)
                {
                    lblPaging.Text = frmDM.GetResourceString("TDMMessage103") + "  0-0 " + frmDM.GetResourceString("TDMMessage104") + " " + intMaxRec;
                }
                else
                {
                    lblPaging.Text = frmDM.GetResourceString("TDMMessage103") + " " + intStartRec + "-" + intEndRec + " " + frmDM.GetResourceString("TDMMessage104") + " " + intMaxRec;
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exc);
                MessageBox.Show(exc.Message);
            }
        }
        #endregion
        #region plumbing code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control's layout, taking text, sizes and positions from the control's
        /// resources. It wires the grid's MouseDown and Click events to the selection handlers,
        /// each button to its Click handler, the POS combo's SelectedIndexChanged to SetGender, and
        /// Load to ctlDraft_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDraft));
            this.lblDraftHeader = new System.Windows.Forms.Label();
            this.dgDictEntryDrafts = new System.Windows.Forms.DataGrid();
            this.DraftTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.D_Entry = new System.Windows.Forms.DataGridTextBoxColumn();
            this.D_DateTime = new System.Windows.Forms.DataGridTextBoxColumn();
            this.D_SourceApp = new System.Windows.Forms.DataGridTextBoxColumn();
            this.D_SourceDoc = new System.Windows.Forms.DataGridTextBoxColumn();
            this.lblPaging = new System.Windows.Forms.Label();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.dsDraft = new System.Data.DataSet();
            this.tblDrafts = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.cmbSample = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSourceLanguage = new System.Windows.Forms.Label();
            this.btnAddToDNT = new System.Windows.Forms.Button();
            this.btnAddToDictionary = new System.Windows.Forms.Button();
            this.cboDraftGender = new System.Windows.Forms.ComboBox();
            this.cboDraftPOS = new System.Windows.Forms.ComboBox();
            this.btnExpShortDefinition = new System.Windows.Forms.Button();
            this.btnExpBaseForm = new System.Windows.Forms.Button();
            this.btnExpSourceEntry = new System.Windows.Forms.Button();
            this.txtDraftShortDef = new System.Windows.Forms.TextBox();
            this.txtDraftBaseForm = new System.Windows.Forms.TextBox();
            this.txtDraftSourceEntry = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDeleteDraftEntry = new System.Windows.Forms.Button();
            this.DrafttoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgDictEntryDrafts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDraft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblDrafts)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDraftHeader
            // 
            this.lblDraftHeader.AccessibleDescription = null;
            this.lblDraftHeader.AccessibleName = null;
            resources.ApplyResources(this.lblDraftHeader, "lblDraftHeader");
            this.lblDraftHeader.Name = "lblDraftHeader";
            this.DrafttoolTip.SetToolTip(this.lblDraftHeader, resources.GetString("lblDraftHeader.ToolTip"));
            // 
            // dgDictEntryDrafts
            // 
            this.dgDictEntryDrafts.AccessibleDescription = null;
            this.dgDictEntryDrafts.AccessibleName = null;
            resources.ApplyResources(this.dgDictEntryDrafts, "dgDictEntryDrafts");
            this.dgDictEntryDrafts.BackgroundImage = null;
            this.dgDictEntryDrafts.CaptionVisible = false;
            this.dgDictEntryDrafts.DataMember = "";
            this.dgDictEntryDrafts.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgDictEntryDrafts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgDictEntryDrafts.Name = "dgDictEntryDrafts";
            this.dgDictEntryDrafts.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.DraftTableStyle});
            this.DrafttoolTip.SetToolTip(this.dgDictEntryDrafts, resources.GetString("dgDictEntryDrafts.ToolTip"));
            this.dgDictEntryDrafts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseDown);
            this.dgDictEntryDrafts.Click += new System.EventHandler(this.dgDictEntryDrafts_Click);
            // 
            // DraftTableStyle
            // 
            this.DraftTableStyle.DataGrid = this.dgDictEntryDrafts;
            this.DraftTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.D_Entry,
            this.D_DateTime,
            this.D_SourceApp,
            this.D_SourceDoc});
            this.DraftTableStyle.HeaderFont = null;
            this.DraftTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.DraftTableStyle.MappingName = "Draft";
            resources.ApplyResources(this.DraftTableStyle, "DraftTableStyle");
            // 
            // D_Entry
            // 
            resources.ApplyResources(this.D_Entry, "D_Entry");
            this.D_Entry.FormatInfo = null;
            // 
            // D_DateTime
            // 
            resources.ApplyResources(this.D_DateTime, "D_DateTime");
            this.D_DateTime.FormatInfo = null;
            // 
            // D_SourceApp
            // 
            resources.ApplyResources(this.D_SourceApp, "D_SourceApp");
            this.D_SourceApp.FormatInfo = null;
            // 
            // D_SourceDoc
            // 
            resources.ApplyResources(this.D_SourceDoc, "D_SourceDoc");
            this.D_SourceDoc.FormatInfo = null;
            // 
            // lblPaging
            // 
            this.lblPaging.AccessibleDescription = null;
            this.lblPaging.AccessibleName = null;
            resources.ApplyResources(this.lblPaging, "lblPaging");
            this.lblPaging.Name = "lblPaging";
            this.DrafttoolTip.SetToolTip(this.lblPaging, resources.GetString("lblPaging.ToolTip"));
            // 
            // btnFirst
            // 
            this.btnFirst.AccessibleDescription = null;
            this.btnFirst.AccessibleName = null;
            resources.ApplyResources(this.btnFirst, "btnFirst");
            this.btnFirst.BackColor = System.Drawing.Color.PeachPuff;
            this.btnFirst.BackgroundImage = null;
            this.btnFirst.Name = "btnFirst";
            this.DrafttoolTip.SetToolTip(this.btnFirst, resources.GetString("btnFirst.ToolTip"));
            this.btnFirst.UseVisualStyleBackColor = false;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnLast
            // 
            this.btnLast.AccessibleDescription = null;
            this.btnLast.AccessibleName = null;
            resources.ApplyResources(this.btnLast, "btnLast");
            this.btnLast.BackColor = System.Drawing.Color.PeachPuff;
            this.btnLast.BackgroundImage = null;
            this.btnLast.Name = "btnLast";
            this.DrafttoolTip.SetToolTip(this.btnLast, resources.GetString("btnLast.ToolTip"));
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnNext
            // 
            this.btnNext.AccessibleDescription = null;
            this.btnNext.AccessibleName = null;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.BackColor = System.Drawing.Color.PeachPuff;
            this.btnNext.BackgroundImage = null;
            this.btnNext.Name = "btnNext";
            this.DrafttoolTip.SetToolTip(this.btnNext, resources.GetString("btnNext.ToolTip"));
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.AccessibleDescription = null;
            this.btnPrev.AccessibleName = null;
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.BackColor = System.Drawing.Color.PeachPuff;
            this.btnPrev.BackgroundImage = null;
            this.btnPrev.Name = "btnPrev";
            this.DrafttoolTip.SetToolTip(this.btnPrev, resources.GetString("btnPrev.ToolTip"));
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // dsDraft
            // 
            this.dsDraft.DataSetName = "NewDataSet";
            this.dsDraft.Locale = new System.Globalization.CultureInfo("en-GB");
            this.dsDraft.Tables.AddRange(new System.Data.DataTable[] {
            this.tblDrafts});
            // 
            // tblDrafts
            // 
            this.tblDrafts.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn4,
            this.dataColumn2,
            this.dataColumn3});
            this.tblDrafts.TableName = "tblDrafts";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Entry";
            this.dataColumn1.ReadOnly = true;
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Date/Time";
            this.dataColumn4.ReadOnly = true;
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Source Application";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Source Document";
            // 
            // cmbSample
            // 
            this.cmbSample.AccessibleDescription = null;
            this.cmbSample.AccessibleName = null;
            resources.ApplyResources(this.cmbSample, "cmbSample");
            this.cmbSample.BackgroundImage = null;
            this.cmbSample.Name = "cmbSample";
            this.DrafttoolTip.SetToolTip(this.cmbSample, resources.GetString("cmbSample.ToolTip"));
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.lblSourceLanguage);
            this.groupBox1.Controls.Add(this.btnAddToDNT);
            this.groupBox1.Controls.Add(this.btnAddToDictionary);
            this.groupBox1.Controls.Add(this.cboDraftGender);
            this.groupBox1.Controls.Add(this.cboDraftPOS);
            this.groupBox1.Controls.Add(this.btnExpShortDefinition);
            this.groupBox1.Controls.Add(this.btnExpBaseForm);
            this.groupBox1.Controls.Add(this.btnExpSourceEntry);
            this.groupBox1.Controls.Add(this.txtDraftShortDef);
            this.groupBox1.Controls.Add(this.txtDraftBaseForm);
            this.groupBox1.Controls.Add(this.txtDraftSourceEntry);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.DrafttoolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // lblSourceLanguage
            // 
            this.lblSourceLanguage.AccessibleDescription = null;
            this.lblSourceLanguage.AccessibleName = null;
            resources.ApplyResources(this.lblSourceLanguage, "lblSourceLanguage");
            this.lblSourceLanguage.Name = "lblSourceLanguage";
            this.DrafttoolTip.SetToolTip(this.lblSourceLanguage, resources.GetString("lblSourceLanguage.ToolTip"));
            // 
            // btnAddToDNT
            // 
            this.btnAddToDNT.AccessibleDescription = null;
            this.btnAddToDNT.AccessibleName = null;
            resources.ApplyResources(this.btnAddToDNT, "btnAddToDNT");
            this.btnAddToDNT.BackColor = System.Drawing.Color.PeachPuff;
            this.btnAddToDNT.BackgroundImage = null;
            this.btnAddToDNT.Font = null;
            this.btnAddToDNT.Name = "btnAddToDNT";
            this.DrafttoolTip.SetToolTip(this.btnAddToDNT, resources.GetString("btnAddToDNT.ToolTip"));
            this.btnAddToDNT.UseVisualStyleBackColor = false;
            this.btnAddToDNT.Click += new System.EventHandler(this.btnAddToDNT_Click);
            // 
            // btnAddToDictionary
            // 
            this.btnAddToDictionary.AccessibleDescription = null;
            this.btnAddToDictionary.AccessibleName = null;
            resources.ApplyResources(this.btnAddToDictionary, "btnAddToDictionary");
            this.btnAddToDictionary.BackColor = System.Drawing.Color.PeachPuff;
            this.btnAddToDictionary.BackgroundImage = null;
            this.btnAddToDictionary.Font = null;
            this.btnAddToDictionary.Name = "btnAddToDictionary";
            this.DrafttoolTip.SetToolTip(this.btnAddToDictionary, resources.GetString("btnAddToDictionary.ToolTip"));
            this.btnAddToDictionary.UseVisualStyleBackColor = false;
            this.btnAddToDictionary.Click += new System.EventHandler(this.btnAddToDictionary_Click);
            // 
            // cboDraftGender
            // 
            this.cboDraftGender.AccessibleDescription = null;
            this.cboDraftGender.AccessibleName = null;
            resources.ApplyResources(this.cboDraftGender, "cboDraftGender");
            this.cboDraftGender.BackgroundImage = null;
            this.cboDraftGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDraftGender.Font = null;
            this.cboDraftGender.Name = "cboDraftGender";
            this.DrafttoolTip.SetToolTip(this.cboDraftGender, resources.GetString("cboDraftGender.ToolTip"));
            // 
            // cboDraftPOS
            // 
            this.cboDraftPOS.AccessibleDescription = null;
            this.cboDraftPOS.AccessibleName = null;
            resources.ApplyResources(this.cboDraftPOS, "cboDraftPOS");
            this.cboDraftPOS.BackgroundImage = null;
            this.cboDraftPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDraftPOS.Font = null;
            this.cboDraftPOS.Items.AddRange(new object[] {
            resources.GetString("cboDraftPOS.Items"),
            resources.GetString("cboDraftPOS.Items1"),
            resources.GetString("cboDraftPOS.Items2"),
            resources.GetString("cboDraftPOS.Items3"),
            resources.GetString("cboDraftPOS.Items4"),
            resources.GetString("cboDraftPOS.Items5"),
            resources.GetString("cboDraftPOS.Items6"),
            resources.GetString("cboDraftPOS.Items7")});
            this.cboDraftPOS.Name = "cboDraftPOS";
            this.DrafttoolTip.SetToolTip(this.cboDraftPOS, resources.GetString("cboDraftPOS.ToolTip"));
            this.cboDraftPOS.SelectedIndexChanged += new System.EventHandler(this.cboDraftPOS_SelectedIndexChanged);
            // 
            // btnExpShortDefinition
            // 
            this.btnExpShortDefinition.AccessibleDescription = null;
            this.btnExpShortDefinition.AccessibleName = null;
            resources.ApplyResources(this.btnExpShortDefinition, "btnExpShortDefinition");
            this.btnExpShortDefinition.BackgroundImage = null;
            this.btnExpShortDefinition.Font = null;
            this.btnExpShortDefinition.Name = "btnExpShortDefinition";
            this.DrafttoolTip.SetToolTip(this.btnExpShortDefinition, resources.GetString("btnExpShortDefinition.ToolTip"));
            this.btnExpShortDefinition.Click += new System.EventHandler(this.btnExpShortDefinition_Click);
            // 
            // btnExpBaseForm
            // 
            this.btnExpBaseForm.AccessibleDescription = null;
            this.btnExpBaseForm.AccessibleName = null;
            resources.ApplyResources(this.btnExpBaseForm, "btnExpBaseForm");
            this.btnExpBaseForm.BackgroundImage = null;
            this.btnExpBaseForm.Font = null;
            this.btnExpBaseForm.Name = "btnExpBaseForm";
            this.DrafttoolTip.SetToolTip(this.btnExpBaseForm, resources.GetString("btnExpBaseForm.ToolTip"));
            this.btnExpBaseForm.Click += new System.EventHandler(this.btnExpBaseForm_Click);
            // 
            // btnExpSourceEntry
            // 
            this.btnExpSourceEntry.AccessibleDescription = null;
            this.btnExpSourceEntry.AccessibleName = null;
            resources.ApplyResources(this.btnExpSourceEntry, "btnExpSourceEntry");
            this.btnExpSourceEntry.BackgroundImage = null;
            this.btnExpSourceEntry.Font = null;
            this.btnExpSourceEntry.Name = "btnExpSourceEntry";
            this.DrafttoolTip.SetToolTip(this.btnExpSourceEntry, resources.GetString("btnExpSourceEntry.ToolTip"));
            this.btnExpSourceEntry.Click += new System.EventHandler(this.btnExpSourceEntry_Click);
            // 
            // txtDraftShortDef
            // 
            this.txtDraftShortDef.AccessibleDescription = null;
            this.txtDraftShortDef.AccessibleName = null;
            resources.ApplyResources(this.txtDraftShortDef, "txtDraftShortDef");
            this.txtDraftShortDef.BackgroundImage = null;
            this.txtDraftShortDef.Font = null;
            this.txtDraftShortDef.Name = "txtDraftShortDef";
            this.DrafttoolTip.SetToolTip(this.txtDraftShortDef, resources.GetString("txtDraftShortDef.ToolTip"));
            // 
            // txtDraftBaseForm
            // 
            this.txtDraftBaseForm.AccessibleDescription = null;
            this.txtDraftBaseForm.AccessibleName = null;
            resources.ApplyResources(this.txtDraftBaseForm, "txtDraftBaseForm");
            this.txtDraftBaseForm.BackgroundImage = null;
            this.txtDraftBaseForm.Font = null;
            this.txtDraftBaseForm.Name = "txtDraftBaseForm";
            this.DrafttoolTip.SetToolTip(this.txtDraftBaseForm, resources.GetString("txtDraftBaseForm.ToolTip"));
            // 
            // txtDraftSourceEntry
            // 
            this.txtDraftSourceEntry.AccessibleDescription = null;
            this.txtDraftSourceEntry.AccessibleName = null;
            resources.ApplyResources(this.txtDraftSourceEntry, "txtDraftSourceEntry");
            this.txtDraftSourceEntry.BackgroundImage = null;
            this.txtDraftSourceEntry.Font = null;
            this.txtDraftSourceEntry.Name = "txtDraftSourceEntry";
            this.DrafttoolTip.SetToolTip(this.txtDraftSourceEntry, resources.GetString("txtDraftSourceEntry.ToolTip"));
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            this.DrafttoolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            this.DrafttoolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            this.DrafttoolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            this.DrafttoolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            this.DrafttoolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            this.DrafttoolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // btnDeleteDraftEntry
            // 
            this.btnDeleteDraftEntry.AccessibleDescription = null;
            this.btnDeleteDraftEntry.AccessibleName = null;
            resources.ApplyResources(this.btnDeleteDraftEntry, "btnDeleteDraftEntry");
            this.btnDeleteDraftEntry.BackColor = System.Drawing.Color.PeachPuff;
            this.btnDeleteDraftEntry.BackgroundImage = null;
            this.btnDeleteDraftEntry.Name = "btnDeleteDraftEntry";
            this.DrafttoolTip.SetToolTip(this.btnDeleteDraftEntry, resources.GetString("btnDeleteDraftEntry.ToolTip"));
            this.btnDeleteDraftEntry.UseVisualStyleBackColor = false;
            this.btnDeleteDraftEntry.Click += new System.EventHandler(this.btnDeleteDraftEntry_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.AccessibleDescription = null;
            this.btnPrint.AccessibleName = null;
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.BackColor = System.Drawing.Color.PeachPuff;
            this.btnPrint.BackgroundImage = null;
            this.btnPrint.Name = "btnPrint";
            this.DrafttoolTip.SetToolTip(this.btnPrint, resources.GetString("btnPrint.ToolTip"));
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleDescription = null;
            this.btnRefresh.AccessibleName = null;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.BackColor = System.Drawing.Color.PeachPuff;
            this.btnRefresh.BackgroundImage = null;
            this.btnRefresh.Name = "btnRefresh";
            this.DrafttoolTip.SetToolTip(this.btnRefresh, resources.GetString("btnRefresh.ToolTip"));
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // ctlDraft
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnDeleteDraftEntry);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmbSample);
            this.Controls.Add(this.lblPaging);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.btnLast);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.dgDictEntryDrafts);
            this.Controls.Add(this.lblDraftHeader);
            this.Font = null;
            this.Name = "ctlDraft";
            this.DrafttoolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.ctlDraft_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgDictEntryDrafts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsDraft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblDrafts)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Asks for confirmation with No as the default, then removes the grid's current row from
        /// the local table tblDrafts in dsDraft and repaints; no draft service is called here.
        /// </summary>
        private void DeleteDraftEntry()
        {
            DialogResult result;
            result = System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage20"), "Talnolia Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                dsDraft.Tables["tblDrafts"].Rows.RemoveAt(dgDictEntryDrafts.CurrentRowIndex);
                dgDictEntryDrafts.Refresh();
            }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            DeleteDraftEntry();
        }

        private void AddtoDictionary()
        {
            System.Data.DataRow row;
            int rownumber = dgDictEntryDrafts.CurrentRowIndex;
            row = ((DataTable)dgDictEntryDrafts.DataSource).Rows[rownumber];
            String Entry = row["Entry"].ToString();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            AddtoDictionary();
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            AddtoDictionary();
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            DeleteDraftEntry();
        }

        /// <summary>
        /// Hit-tests each mouse-down and records in ClickStatus whether it landed on a row header.
        /// The grid raises MouseDown before Click, so the Click handler reads a flag set for the
        /// same press.
        /// </summary>
        private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                ClickStatus = false;
                System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                // The hit-test result is kept in the hti field.
                hti = dgDictEntryDrafts.HitTest(pt);
                if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
                {
                    ClickStatus = true;
                }
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exc);
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Keeps at most one row selected and, after a row-header click, loads that row into the
        /// editor. The loop counts selected rows, remembers the first one's index, and unselects
        /// every row after the second selection is reached: with rows 2 and 5 selected, only row 2
        /// stays and _lLoopCounter2 becomes 2.
        /// </summary>
        private void dgDictEntryDrafts_Click(object sender, System.EventArgs e)
        {
            int t = 0;
            _lLoopCounter2 = 0;
            for (int i = 0; i < _DataView.Count; i++)
            {
                if (dgDictEntryDrafts.IsSelected(i) == true)
                    t++;
                if (dgDictEntryDrafts.IsSelected(i) == true && t == 1)
                    _lLoopCounter2 = i;
                if (t > 1)
                    dgDictEntryDrafts.UnSelect(i);
            }
            // Column 0 of the remembered row goes into the source entry box; with no row selected
            // the index stays 0, so the page's first row is loaded.
            if (ClickStatus == true)
            {
                DataView MyView2 = (DataView)dgDictEntryDrafts.DataSource;
                DataRow dr = MyView2[_lLoopCounter2].Row;
                txtDraftSourceEntry.Text = dr[0].ToString();
                EnableDisableEntryFields(true);
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
        }

        private void ctlDraft_Load(object sender, System.EventArgs e)
        {
            lblSourceLanguage.Text = CUserClientProperties.strSourceLanguage;
        }

        /// <summary>
        /// Prepares the control for first use with page 1, the POS combo filled from config, and
        /// the gender combo for the chosen POS. It does not load drafts, so FillGrid has to be
        /// called afterwards.
        /// </summary>
        public void InitHandler()
        {
            intPageSize = CUserClientProperties.intPageSize;
            intStartRec = 0;
            intCurrentPage = 1;
            LoadPOSCombo();
            // LoadPOSCombo may already have called SetGender through SelectedIndexChanged; this
            // call makes the gender list match the POS even when that event did not fire.
            SetGender();
        }

        private void btnFirst_Click(object sender, System.EventArgs e)
        {
            intCurrentPage = 1;
            FillGrid();
        }

        private void btnPrev_Click(object sender, System.EventArgs e)
        {
            // There is no lower bound here; FillGrid disables Prev on page 1, which keeps the page
            // number from reaching 0 through this button.
            intCurrentPage = intCurrentPage - 1;
            FillGrid();
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            intCurrentPage = intCurrentPage + 1;
            FillGrid();
        }

        private void btnLast_Click(object sender, System.EventArgs e)
        {
            // Uses the last page computed by the previous FillGrid, so a change in the total since
            // then shows up only after this reload.
            intCurrentPage = _lLastPageNo;
            FillGrid();
        }

        /// <summary>
        /// Deletes the one selected draft on the server after confirmation. The loop counts
        /// selected rows and keeps the last one's index; zero or several selections show
        /// TDMMessage21 instead.
        /// </summary>
        private void btnDeleteDraftEntry_Click(object sender, System.EventArgs e)
        {
            bool t = false; ;
            int c = 0;
            for (int i = 0; i < _DataView.Count; i++)
            {
                if (dgDictEntryDrafts.IsSelected(i) == true)
                {
                    t = true;
                    c++;
                    _lLoopCounter2 = i;
                }
            }

            if (t == true)
            {
                if (c == 1)
                {
                    DataView MyView = (DataView)dgDictEntryDrafts.DataSource;
                    DataRow dr = MyView[_lLoopCounter2].Row;
                    DialogResult result;
                    result = System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage20"), frmDM.GetResourceString("TDMMessage89"),
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            // The row's fourth column (index 3) is the value passed to
                            // DeleteDEDraft. The reload then drops the row from the grid and
                            // ClearAllFields empties the editor; a failure is only logged, with no
                            // message to the user.
                            _CDictionaryDrafts.DeleteDEDraft(CUserClientProperties.strEmailAddress.ToString(), dr[3].ToString());
                            FillGrid();
                            ClearAllFields();
                        }
                        catch (Exception exc)
                        {
                            CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exc);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage21"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(frmDM.GetResourceString("TDMMessage21"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns the first character in upper case as a one-character string: "apple" gives "A",
        /// "b" gives "B", and an empty string comes back empty.
        /// </summary>
        private String GetFirstLetter(string name)
        {
            if (name.Length <= 1)
            {
                return name.ToUpper();
            }
            else
            {
                char[] array = name.ToCharArray();
                array[0] = Char.ToUpper(array[0]);
                return array[0].ToString();
            }
        }

        /// <summary>
        /// Moves the one selected draft into the dictionary using the editor fields, then deletes
        /// the draft and reloads. The checks below run in order and stop at the first failure,
        /// focusing the field that failed.
        /// </summary>
        private void btnAddToDictionary_Click(object sender, System.EventArgs e)
        {
            bool tmpHasFocus = false;
            int ctr = 0;
            // This loop counts selected rows to insist on exactly one, and records that row in
            // _lLoopCounter2 as the one acted on.
            for (int i = 0; i < _DataView.Count; i++)
            {
                if (dgDictEntryDrafts.IsSelected(i) == true)
                {
                    tmpHasFocus = true;
                    ctr++;
                    _lLoopCounter2 = i;
                }
            }

            // Zero selected rows and more than one both end at TDMMessage31.
            if (tmpHasFocus == true)
            {
                if (ctr == 1)
                {
                    DataView MyView = (DataView)dgDictEntryDrafts.DataSource;
                    DataRow dr = MyView[_lLoopCounter2].Row;
                    if (txtDraftBaseForm.Text == "")
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage22"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftBaseForm.Focus();
                        return;
                    }
                    if (cboDraftPOS.Text == "")
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage23"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        cboDraftPOS.Focus();
                        return;
                    }

                    // The base-form limit depends on the POS value: 320 characters when it is
                    // "FE", 80 otherwise, so 100 characters pass with "FE" and fail with any other
                    // POS.
                    if (cboDraftPOS.SelectedValue.ToString() == "FE" && txtDraftBaseForm.Text.Length > 320)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage25"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftBaseForm.Focus();
                        return;
                    }
                    if (cboDraftPOS.SelectedValue.ToString() != "FE" && txtDraftBaseForm.Text.Length > 80)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage26"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftBaseForm.Focus();
                        return;
                    }
                    // An empty short definition is filled with the base form before the
                    // 60-character check, so a 70-character base form with no short definition
                    // fails that check.
                    if (txtDraftShortDef.Text == "")
                        txtDraftShortDef.Text = txtDraftBaseForm.Text;

                    if (txtDraftShortDef.Text.Length > 60)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage27"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftShortDef.Focus();
                        return;
                    }

                    if (_DraftLongDef.Length > 2000)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage28"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    try
                    {
                        String tmpGender = "";
                        // When the gender combo has no list, as SetGender leaves it for a POS
                        // without genders, SelectedValue is null and "U" is sent.
                        if (cboDraftGender.SelectedValue == null)
                            tmpGender = "U";
                        else
                            tmpGender = cboDraftGender.SelectedValue.ToString();
                        CDictionaryEntry objDictionaryEntry = new CDictionaryEntry();
                        // The draft is deleted only after MoveDraftToDictionaryEntry returns. If
                        // the move throws, the catches show the error and the draft stays; if
                        // DeleteDEDraft throws after the move, the new entry exists and the draft
                        // remains too.
                        objDictionaryEntry.MoveDraftToDictionaryEntry(
                            CUserClientProperties.strEmailAddress.ToString(),
                            txtDraftBaseForm.Text.ToString(),
                            cboDraftPOS.SelectedValue.ToString(),
                            tmpGender,
                            CUserClientProperties.strSourceLanguageLCID.ToString(),
                            txtDraftShortDef.Text.ToString(),
                            _DraftLongDef);
                        _CDictionaryDrafts.DeleteDEDraft(CUserClientProperties.strEmailAddress.ToString(), dr[3].ToString());
                        FillGrid();

                        MessageBox.Show(frmDM.GetResourceString("TDMMessage30"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        ClearAllFields();
                    }
                    catch (CTransClientTDMEx theExc)
                    {
                        // CTransClientTDMEx is caught first so its ErrorMessage is shown; any
                        // other exception shows its Message.
                        System.Windows.Forms.MessageBox.Show(theExc.ErrorMessage);
                    }
                    catch (Exception exc)
                    {
                        System.Windows.Forms.MessageBox.Show(exc.Message);
                    }
                }
                else
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage31"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage31"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Follows the same flow as the dictionary add but creates a DNT entry: the base-form limit
        /// is 320 characters for any POS, the POS must be "PNOUN", and no gender is sent.
        /// </summary>
        private void btnAddToDNT_Click(object sender, System.EventArgs e)
        {
            bool tmpHasFocus = false;
            int ctr = 0;
            for (int i = 0; i < _DataView.Count; i++)
            {
                if (dgDictEntryDrafts.IsSelected(i) == true)
                {
                    tmpHasFocus = true;
                    ctr++;
                    _lLoopCounter2 = i;
                }
            }

            if (tmpHasFocus == true)
            {
                if (ctr == 1)
                {
                    DataView MyView = (DataView)dgDictEntryDrafts.DataSource;
                    DataRow dr = MyView[_lLoopCounter2].Row;
                    if (txtDraftBaseForm.Text == "")
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage22"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftBaseForm.Focus();
                        return;
                    }
                    if (txtDraftBaseForm.Text.Length > 320)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage25"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftBaseForm.Focus();
                        return;
                    }

                    // The message text states that only proper nouns are accepted here, and
                    // "PNOUN" is also passed literally to CreateNewDNTEntry below.
                    if (cboDraftPOS.SelectedValue.ToString() != "PNOUN")
                    {
                        MessageBox.Show("Only Proper Noun are allowed as Part of Speech for DNT", frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        cboDraftPOS.Focus();
                        return;
                    }

                    if (txtDraftShortDef.Text == "")
                        txtDraftShortDef.Text = txtDraftBaseForm.Text;

                    if (txtDraftShortDef.Text.Length > 60)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage27"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDraftShortDef.Focus();
                        return;
                    }

                    if (_DraftLongDef.Length > 2000)
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage28"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    try
                    {
                        CDictionaryDNT objDictionaryDNT = new CDictionaryDNT();
                        objDictionaryDNT.CreateNewDNTEntry(
                                    CUserClientProperties.strEmailAddress.ToString(),
                                    txtDraftBaseForm.Text.ToString(),
                                    "PNOUN",
                                    CUserClientProperties.strSourceLanguageLCID.ToString(),
                                    txtDraftShortDef.Text.ToString(),
                                    _DraftLongDef);
                        // As in the dictionary add, the draft is deleted only after
                        // CreateNewDNTEntry returns, and the reload drops it from the grid.
                        _CDictionaryDrafts.DeleteDEDraft(CUserClientProperties.strEmailAddress.ToString(), dr[3].ToString());
                        FillGrid();
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage33"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClearAllFields();
                    }
                    catch (CTransClientTDMEx theExc)
                    {
                        System.Windows.Forms.MessageBox.Show(theExc.ErrorMessage);
                    }
                    catch (Exception exc)
                    {
                        System.Windows.Forms.MessageBox.Show(exc.Message);
                    }
                }
                else
                {
                    // Zero selected rows and more than one both end at TDMMessage35.
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage35"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage35"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Resets the editor and the long definition after a successful add or delete.
        /// </summary>
        private void ClearAllFields()
        {
            txtDraftSourceEntry.Text = "";
            txtDraftBaseForm.Text = "";
            txtDraftShortDef.Text = "";
            cboDraftPOS.Text = "";
            cboDraftGender.Text = "";
            _DraftLongDef = "";
            // Selecting the first POS can raise SelectedIndexChanged, which rebuilds the gender
            // list for it.
            cboDraftPOS.SelectedIndex = 0;
        }

        private void cboDraftPOS_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetGender();
        }

        /// <summary>
        /// Rebuilds the gender combo for the selected POS from the gender config for the source
        /// LCID. The tokens "U", "M", "F" and "N" become items with localized labels and those
        /// letters as values, and other tokens are skipped: "M|F" gives two items with "M"
        /// selected. An empty config, or one with no recognized token, leaves the combo empty and
        /// disabled.
        /// </summary>
        private void SetGender()
        {
            // With no POS text there is no selected value to read, so the existing gender list is
            // left as it is.
            if (cboDraftPOS.Text == "")
            {
                return;
            }
            cboDraftGender.DataSource = null;
            cboDraftGender.Items.Clear();
            cboDraftGender.Enabled = false;

            string tmpLCID = CUserClientProperties.strSourceLanguageLCID;
            string tmpStrPOS = cboDraftPOS.SelectedValue.ToString();
            _TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
            _objLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
            String genderList = null;

            genderList = CTDMClientCommon.GetGenderConfigValue(tmpLCID.ToString(), tmpStrPOS);

            if (genderList.Length == 0)
            {
                cboDraftGender.DataSource = null;
                cboDraftGender.Items.Clear();
                cboDraftGender.Enabled = false;
            }
            else
            {
                string[] genderCollection = genderList.Split('|');
                if (genderCollection.Length == 0)
                {
                    cboDraftGender.DataSource = null;
                    cboDraftGender.Items.Clear();
                    cboDraftGender.Enabled = false;
                }
                else
                {
                    ArrayList theList = new ArrayList();
                    for (int nCntr = 0; nCntr < genderCollection.Length; nCntr++)
                    {
                        switch (genderCollection[nCntr].ToString())
                        {
                            case "U":
                                theList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"), "U"));
                                break;
                            case "M":
                                theList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"), "M"));
                                break;
                            case "F":
                                theList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"), "F"));
                                break;
                            case "N":
                                theList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"), "N"));
                                break;

                        }
                    }
                    // The combo is enabled only when at least one token was recognized.
                    if (theList.Count > 0)
                    {
                        cboDraftGender.Items.Clear();
                        cboDraftGender.DataSource = theList;
                        cboDraftGender.DisplayMember = "DisplayData";
                        cboDraftGender.ValueMember = "ValueData";
                        cboDraftGender.SelectedIndex = 0;
                        cboDraftGender.Enabled = true;
                    }
                }
            }

        }

        /// <summary>
        /// Opens the expand dialog on the source entry with true as its second argument and the
        /// TDMMessage121 text; nothing is read back from it afterwards.
        /// </summary>
        private void btnExpSourceEntry_Click(object sender, System.EventArgs e)
        {
            frmExpBaseForm theExpEntry = new frmExpBaseForm(txtDraftSourceEntry.Text.ToString(), true, frmDM.GetResourceString("TDMMessage121").ToString());
            theExpEntry.ShowDialog();
        }

        /// <summary>
        /// Shows the base form in the expand dialog; on OK the edited text comes back through
        /// CUserClientProperties.strExpandedBaseFormResponse rather than from the dialog object.
        /// </summary>
        private void btnExpBaseForm_Click(object sender, System.EventArgs e)
        {
            frmExpBaseForm theExpEntry = new frmExpBaseForm(txtDraftBaseForm.Text.ToString(), false);
            theExpEntry.ShowDialog();
            if (theExpEntry.ViewMode == ViewExpBaseForm.OK)
            {
                txtDraftBaseForm.Text = CUserClientProperties.strExpandedBaseFormResponse.ToString();
            }
        }

        /// <summary>
        /// Edits both definitions in one dialog. On OK the short one goes into its box and the long
        /// one into _DraftLongDef, both read from CUserClientProperties.
        /// </summary>
        private void btnExpShortDefinition_Click(object sender, System.EventArgs e)
        {
            frmDefinition theDefinition = new frmDefinition(txtDraftShortDef.Text, _DraftLongDef);
            theDefinition.ShowDialog();
            if (theDefinition.ViewMode == ViewExpDefinition.OK)
            {
                txtDraftShortDef.Text = CUserClientProperties.strExpandedShortDefinition;
                _DraftLongDef = CUserClientProperties.strExpandedLongDefinition;
            }
        }

        /// <summary>
        /// Prints the drafts with CTDMPrint (report 2): the page shown, or all of them. Does
        /// nothing when there are no drafts.
        /// </summary>
        public void PrintEntries()
        {
            if (_lTotalRec > 0)
            {
                new CTDMPrint(2, _DataView, _lTotalRec).ShowDialog();
            }
        }

        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            PrintEntries();
        }

        /// <summary>
        /// Reloads the current page without changing intCurrentPage.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillGrid();
        }
    }
}
