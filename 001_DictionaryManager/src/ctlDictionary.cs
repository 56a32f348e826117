/*
 * Shows a user's dictionary entries one page at a time in a read-only DataGrid, optionally
 * filtered by part of speech, and lets the user add, edit, delete, print or move entries to DNT
 * entries. Every action that changes the data or the page ends by calling one of the two FillGrid
 * overloads. These fetch the current page from CDictionaryEntry, rebind _DataView to the grid,
 * rebuild the column styles through AddTransColumnStyle, and recompute the paging buttons and
 * label. The paging state lives in intCurrentPage, _lTotalRec and _lLastPageNo and is shared by
 * all the handlers. The comboBox1 choice picks the overload: "All" calls FillGrid(), and any other
 * choice calls FillGrid with ConvertPOS of the text plus a trailing "|".
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	/// <summary>
	/// User control that hosts the paged entry grid, its action buttons, a part-of-speech filter
	/// and a dictionary selector.
	/// </summary>
	public class ctlDictionary : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox grbGrid;
		private System.Windows.Forms.Button btnNewEntry;
		private System.Windows.Forms.Button btnViewEntry;
		private System.Windows.Forms.Button btnDeleteEntry;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Label lblSearch;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Label label1;
		private DictionaryManager.CDictData _objDictData;
		private System.Windows.Forms.ComboBox cmbSample;
		private System.Windows.Forms.Button btnLast;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnFirst;
		private CDictionaryEntry _CDictionaryEntry;
		private CDictionaryUser _DictionaryUser = new CDictionaryUser();
		private DataTable _DataTable;
		/// <summary>
		/// View over the current page's "Entry" table, replaced on every fill; the selection loops
		/// in the edit, delete and move handlers iterate its Count.
		/// </summary>
		private DataView _DataView;
		private int intMaxRec;
		private int intPageSize;
		private int intStartRec;
		/// <summary>
		/// One-based page number sent to the server on each fill; the navigation handlers change it
		/// before refilling.
		/// </summary>
		public int intCurrentPage;
		private System.Windows.Forms.Label lblPaging;
		/// <summary>
		/// Last page number computed on the latest fill; btnLast jumps to it.
		/// </summary>
		private int _lLastPageNo;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button3;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private CDataGridPrinter objPrinter = null;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button btnEditEntry;
		private System.Windows.Forms.DataGridTableStyle dictionaryTableStyle;
		private bool ClickStatus = false;
		private int _lLoopCounter2 = 0;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cboDictionary;
		private System.Windows.Forms.Button btnListEntries;
		/// <summary>
		/// Total matching record count returned through the out parameter of GetDictionaryEntry; it
		/// drives paging and whether printing runs.
		/// </summary>
		private int _lTotalRec;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.DataGrid.HitTestInfo hti;
		private System.Windows.Forms.DataGrid dgDictionaryEntryUSD;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip DictionaryToolTip;

		public ctlDictionary()
		{
			// This call is required by the Windows.Forms Designer.

			InitializeComponent();

			// Starts on page 1; FillGrid takes its page size from
			// CUserClientProperties.intPageSize rather than from this field.
			intPageSize = 15;
			intStartRec = 0;
			intCurrentPage = 1;

			// Index 0 is "All", so the first fill after construction is unfiltered.
			comboBox1.SelectedIndex = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDictionary));
			this.grbGrid = new System.Windows.Forms.GroupBox();
			this.dgDictionaryEntryUSD = new System.Windows.Forms.DataGrid();
			this.dictionaryTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.lblPaging = new System.Windows.Forms.Label();
			this.btnEditEntry = new System.Windows.Forms.Button();
			this.btnNewEntry = new System.Windows.Forms.Button();
			this.btnViewEntry = new System.Windows.Forms.Button();
			this.btnDeleteEntry = new System.Windows.Forms.Button();
			this.btnFirst = new System.Windows.Forms.Button();
			this.btnLast = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrev = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.lblSearch = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnListEntries = new System.Windows.Forms.Button();
			this.cmbSample = new System.Windows.Forms.ComboBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cboDictionary = new System.Windows.Forms.ComboBox();
			this.DictionaryToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.grbGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgDictionaryEntryUSD)).BeginInit();
			this.SuspendLayout();
			// 
			// grbGrid
			// 
			this.grbGrid.Controls.Add(this.dgDictionaryEntryUSD);
			this.grbGrid.Controls.Add(this.button4);
			this.grbGrid.Controls.Add(this.button3);
			this.grbGrid.Controls.Add(this.lblPaging);
			this.grbGrid.Controls.Add(this.btnEditEntry);
			this.grbGrid.Controls.Add(this.btnNewEntry);
			this.grbGrid.Controls.Add(this.btnViewEntry);
			this.grbGrid.Controls.Add(this.btnDeleteEntry);
			this.grbGrid.Controls.Add(this.btnFirst);
			this.grbGrid.Controls.Add(this.btnLast);
			this.grbGrid.Controls.Add(this.btnNext);
			this.grbGrid.Controls.Add(this.btnPrev);
			this.grbGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grbGrid.Location = new System.Drawing.Point(8, 152);
			this.grbGrid.Name = "grbGrid";
			this.grbGrid.Size = new System.Drawing.Size(753, 488);
			this.grbGrid.TabIndex = 9;
			this.grbGrid.TabStop = false;
			this.grbGrid.Visible = false;
			// 
			// dgDictionaryEntryUSD
			// 
			this.dgDictionaryEntryUSD.CaptionVisible = false;
			this.dgDictionaryEntryUSD.DataMember = "";
			this.dgDictionaryEntryUSD.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgDictionaryEntryUSD.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgDictionaryEntryUSD.Location = new System.Drawing.Point(10, 100);
			this.dgDictionaryEntryUSD.Name = "dgDictionaryEntryUSD";
			this.dgDictionaryEntryUSD.ReadOnly = true;
			this.dgDictionaryEntryUSD.Size = new System.Drawing.Size(700, 380);
			this.dgDictionaryEntryUSD.TabIndex = 23;
			this.dgDictionaryEntryUSD.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											 this.dictionaryTableStyle});
			// 
			// dictionaryTableStyle
			// 
			this.dictionaryTableStyle.DataGrid = this.dgDictionaryEntryUSD;
			this.dictionaryTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dictionaryTableStyle.MappingName = "";
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(656, 32);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 25);
			this.button4.TabIndex = 21;
			this.button4.Text = "More Info";
			this.button4.Visible = false;
			// 
			// button3
			// 
			this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button3.Location = new System.Drawing.Point(264, 32);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(127, 25);
			this.button3.TabIndex = 20;
			this.button3.Text = "Move to DNT Entries";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// lblPaging
			// 
			this.lblPaging.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPaging.Location = new System.Drawing.Point(248, 66);
			this.lblPaging.Name = "lblPaging";
			this.lblPaging.Size = new System.Drawing.Size(336, 23);
			this.lblPaging.TabIndex = 19;
			this.lblPaging.Text = "label";
			this.lblPaging.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnEditEntry
			// 
			this.btnEditEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEditEntry.Location = new System.Drawing.Point(144, 32);
			this.btnEditEntry.Name = "btnEditEntry";
			this.btnEditEntry.Size = new System.Drawing.Size(90, 25);
			this.btnEditEntry.TabIndex = 8;
			this.btnEditEntry.Text = "Edit Entry";
			this.btnEditEntry.Click += new System.EventHandler(this.btnEditEntry_Click);
			// 
			// btnNewEntry
			// 
			this.btnNewEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNewEntry.Location = new System.Drawing.Point(13, 32);
			this.btnNewEntry.Name = "btnNewEntry";
			this.btnNewEntry.Size = new System.Drawing.Size(90, 25);
			this.btnNewEntry.TabIndex = 7;
			this.btnNewEntry.Text = "New Entry";
			this.btnNewEntry.Click += new System.EventHandler(this.btnNewEntry_Click);
			// 
			// btnViewEntry
			// 
			this.btnViewEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnViewEntry.Location = new System.Drawing.Point(536, 32);
			this.btnViewEntry.Name = "btnViewEntry";
			this.btnViewEntry.Size = new System.Drawing.Size(90, 25);
			this.btnViewEntry.TabIndex = 6;
			this.btnViewEntry.Text = "Print";
			this.btnViewEntry.Click += new System.EventHandler(this.btnViewEntry_Click);
			// 
			// btnDeleteEntry
			// 
			this.btnDeleteEntry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeleteEntry.Location = new System.Drawing.Point(416, 32);
			this.btnDeleteEntry.Name = "btnDeleteEntry";
			this.btnDeleteEntry.Size = new System.Drawing.Size(97, 25);
			this.btnDeleteEntry.TabIndex = 1;
			this.btnDeleteEntry.Text = "Delete Entry";
			this.btnDeleteEntry.Click += new System.EventHandler(this.btnDeleteEntry_Click);
			// 
			// btnFirst
			// 
			this.btnFirst.Location = new System.Drawing.Point(605, 67);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(32, 23);
			this.btnFirst.TabIndex = 18;
			this.btnFirst.Text = "<<";
			this.DictionaryToolTip.SetToolTip(this.btnFirst, "First Page");
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			// 
			// btnLast
			// 
			this.btnLast.Location = new System.Drawing.Point(707, 67);
			this.btnLast.Name = "btnLast";
			this.btnLast.Size = new System.Drawing.Size(32, 23);
			this.btnLast.TabIndex = 15;
			this.btnLast.Text = ">>";
			this.DictionaryToolTip.SetToolTip(this.btnLast, "Last Page");
			this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(673, 67);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(32, 23);
			this.btnNext.TabIndex = 16;
			this.btnNext.Text = ">";
			this.DictionaryToolTip.SetToolTip(this.btnNext, "Next Page");
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.Location = new System.Drawing.Point(639, 67);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(32, 23);
			this.btnPrev.TabIndex = 17;
			this.btnPrev.Text = "<";
			this.DictionaryToolTip.SetToolTip(this.btnPrev, "Previous Page");
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(608, 120);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(95, 25);
			this.button5.TabIndex = 22;
			this.button5.Text = "Compile";
			this.button5.Visible = false;
			// 
			// txtSearch
			// 
			this.txtSearch.AutoSize = false;
			this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSearch.Location = new System.Drawing.Point(248, -32);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(184, 8);
			this.txtSearch.TabIndex = 7;
			this.txtSearch.Text = "";
			// 
			// lblSearch
			// 
			this.lblSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSearch.Location = new System.Drawing.Point(112, -24);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(128, 8);
			this.lblSearch.TabIndex = 6;
			this.lblSearch.Text = "Search Criteria";
			this.lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(448, -32);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(120, 8);
			this.btnSearch.TabIndex = 8;
			this.btnSearch.Text = "Find";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(196, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(376, 23);
			this.label1.TabIndex = 10;
			this.label1.Text = "Dictionary Entries ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnListEntries
			// 
			this.btnListEntries.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnListEntries.Location = new System.Drawing.Point(280, 112);
			this.btnListEntries.Name = "btnListEntries";
			this.btnListEntries.Size = new System.Drawing.Size(80, 25);
			this.btnListEntries.TabIndex = 13;
			this.btnListEntries.Text = "List Entries";
			this.btnListEntries.Click += new System.EventHandler(this.button1_Click);
			// 
			// cmbSample
			// 
			this.cmbSample.Location = new System.Drawing.Point(584, 24);
			this.cmbSample.Name = "cmbSample";
			this.cmbSample.Size = new System.Drawing.Size(121, 23);
			this.cmbSample.TabIndex = 14;
			this.cmbSample.Text = "comboBox1";
			this.cmbSample.Visible = false;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1,
																						 this.menuItem2,
																						 this.menuItem3});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "Edit";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "Delete";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "Move";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 23);
			this.label3.TabIndex = 15;
			this.label3.Text = "Source Language :";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBox1.Items.AddRange(new object[] {
														   "All",
														   "Noun",
														   "Proper Noun",
														   "Verb",
														   "Adjective",
														   "Adverb",
														   "Acronym",
														   "Compound Term",
														   "Fixed Expression"});
			this.comboBox1.Location = new System.Drawing.Point(384, 72);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(144, 23);
			this.comboBox1.TabIndex = 16;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Location = new System.Drawing.Point(270, 17);
			this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
			this.printPreviewDialog1.Visible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(137, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 17;
			this.label2.Text = "English";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(272, 72);
			this.label4.Name = "label4";
			this.label4.TabIndex = 18;
			this.label4.Text = "Part of Speech";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(536, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 19;
			this.label5.Text = "Status";
			this.label5.Visible = false;
			// 
			// comboBox2
			// 
			this.comboBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBox2.Items.AddRange(new object[] {
														   "All",
														   "Coded",
														   "Not Coded",
														   "Error"});
			this.comboBox2.Location = new System.Drawing.Point(624, 64);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(121, 23);
			this.comboBox2.TabIndex = 20;
			this.comboBox2.Text = "All";
			this.comboBox2.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 112);
			this.label6.Name = "label6";
			this.label6.TabIndex = 21;
			this.label6.Text = "Dictionary";
			// 
			// cboDictionary
			// 
			this.cboDictionary.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboDictionary.Items.AddRange(new object[] {
															   "All",
															   "USD",
															   "CSD",
															   "DSD1",
															   "DSD2"});
			this.cboDictionary.Location = new System.Drawing.Point(120, 112);
			this.cboDictionary.Name = "cboDictionary";
			this.cboDictionary.Size = new System.Drawing.Size(104, 23);
			this.cboDictionary.TabIndex = 22;
			this.cboDictionary.Text = "All";
			// 
			// ctlDictionary
			// 
			this.Controls.Add(this.cboDictionary);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cmbSample);
			this.Controls.Add(this.btnListEntries);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grbGrid);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.button5);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ctlDictionary";
			this.Size = new System.Drawing.Size(768, 640);
			this.Load += new System.EventHandler(this.ctlDictionary_Load);
			this.grbGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgDictionaryEntryUSD)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the column style collection to insert newColumn before the style currently at
		/// index, because the collection is only appended to here.
		/// </summary>
		private void InsertColumnAt(DataGridTableStyle gridStyle, 
			DataGridColumnStyle newColumn, int index)
		{
			int offset = gridStyle.GridColumnStyles.Count;
			object[] columns = new object[offset];
            
			// Copy the existing GridColumnStyles collection to an array.
			gridStyle.GridColumnStyles.CopyTo(columns, 0);
            
			// Clear the GridColumnStyles collection.
			gridStyle.GridColumnStyles.Clear();
            
			// Add the GridColumnStyles from the array back to
			// the collection, inserting the new DataGridColumnStyle
			// at the specified index.
			int j=0;
			// Walks the saved styles in order. For example, with A, B, C and index 1 the result is
			// A, newColumn, B, C; an index at or past the original count adds nothing new.
			foreach (object c in columns)
			{
				if (j==index)
				{
					gridStyle.GridColumnStyles.Add(newColumn);
				}
				gridStyle.GridColumnStyles.Add((DataGridColumnStyle)c);              
				j++;
			}
		}

		private void EditDictionaryEntry()
		{
		}

		/// <summary>
		/// Opens the edit form for exactly one selected grid row; zero or several selected rows
		/// show the same prompt.
		/// </summary>
		private void btnEditEntry_Click(object sender, System.EventArgs e)
		{
			bool bRow;
			int lSelectedRow = 0;
			int lSelectCount = 0;

			bRow = false;
			// Counts selected rows and remembers the last one; row positions match _DataView
			// positions because the grid is bound to that view.
			for (int iCtr=0; iCtr<_DataView.Count; iCtr++)
			{
				if (dgDictionaryEntryUSD.IsSelected(iCtr))
				{
					bRow = true;
					lSelectedRow = iCtr;
					lSelectCount++;
				}
			}

			if( bRow )
			{
				// Several selected rows fall through to the same message as no selection.
				if (lSelectCount == 1)
				{
					try
					{
						DataView DV = (DataView)(dgDictionaryEntryUSD.DataSource);

						DataRow row = DV[lSelectedRow].Row;

						// Collects the non-empty values of columns 9 through 13 as a "|"-separated
						// list. For example, "a" in column 9 and "b" in column 11 give "a|" then
						// "a|b|".
						string sSyn="";
						if (row[9].ToString()!="")
						{
							sSyn = sSyn+row[9].ToString()+"|";
						}
						if (row[10].ToString()!="")
						{
							sSyn = sSyn+row[10].ToString()+"|";
						}
						if (row[11].ToString()!="")
						{
							sSyn = sSyn+row[11].ToString()+"|";
						}
						if (row[12].ToString()!="")
						{
							sSyn = sSyn+row[12].ToString()+"|";
						}
						if (row[13].ToString()!="")
						{
							sSyn = sSyn+row[13].ToString()+"|";
						}
						// Strips the trailing "|", so "a|b|" becomes "a|b"; an all-empty set stays
						// "".
						if (sSyn != "")
						{
							sSyn = sSyn.Substring(0,sSyn.Length-1);
						}

						// The edit form receives the entry id from column 0 and the joined list.
						Form frm = new frmEditEntry(row[0].ToString(),sSyn);
						// Opened as a sibling MDI child of the form hosting this control, so it is
						// modeless and the grid is not refreshed when it closes.
						frm.MdiParent = FindForm().MdiParent;
						frm.Show();

					}
					catch (System.Exception err) 
					{
						MessageBox.Show(err.Message);
					}
				}
				else
				{
					MessageBox.Show("Please select a Dictionary entry to edit", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				MessageBox.Show("Please select a Dictionary entry to edit", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Deletes one entry on the server, then reloads the current page with the same filter so
		/// counts and paging stay in step.
		/// </summary>
		private void DeleteDictionaryEntry(string pDictId)
		{
			try 
			{
				_CDictionaryEntry.DeleteDictionaryEntry(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, pDictId);

				// Rebuilds the filter argument the same way as the navigation handlers, so the
				// reloaded page keeps the user's part-of-speech choice.
				if (comboBox1.Text.ToUpper().ToString() == "ALL")
				{
					FillGrid();
				}
				else
				{
					FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
				}
			}
			catch(Talnolia.TransClient.TDM.CTransClientTDMEx objCustEx) 
			{
				MessageBox.Show(objCustEx.ErrorMessage);
			}
			catch(System.Exception err) 
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Gathers an id string for every selected row first, then asks once for confirmation
		/// before deleting.
		/// </summary>
		private void btnDeleteEntry_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList aList = new System.Collections.ArrayList();
			// Ids are collected before any deletion because each DeleteDictionaryEntry call
			// refills the grid and replaces _DataView, which would shift the row positions being
			// read.
			for (int iCtr=0; iCtr<_DataView.Count; iCtr++)
			{
				DataView DV = (DataView)(dgDictionaryEntryUSD.DataSource);
				DataRow row = DV[iCtr].Row;
				if (dgDictionaryEntryUSD.IsSelected(iCtr))
				{
					string sDictIds = "";
					// Builds a "|"-separated string from column 0 and columns 9 through 13,
					// skipping empty values, then drops the final "|".
					if (row[0].ToString()!="")	sDictIds = sDictIds+row[0].ToString()+"|";
					if (row[9].ToString()!="")	sDictIds = sDictIds+row[9].ToString()+"|";
					if (row[10].ToString()!="")	sDictIds = sDictIds+row[10].ToString()+"|";
					if (row[11].ToString()!="")	sDictIds = sDictIds+row[11].ToString()+"|";
					if (row[12].ToString()!="")	sDictIds = sDictIds+row[12].ToString()+"|";
					if (row[13].ToString()!="")	sDictIds = sDictIds+row[13].ToString()+"|";
					sDictIds = sDictIds.Substring(0,sDictIds.Length-1);
					aList.Add(sDictIds);
				}
			}

			// An empty list means nothing was selected.
			if (aList.Count > 0)
			{
				System.Windows.Forms.DialogResult msgResult;
				msgResult = MessageBox.Show(" Are you sure you want to delete the selected Dictionary entry(s)? ","Talnolia",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if (msgResult == DialogResult.Yes)
				{
					// Each deletion runs separately and refreshes the grid, so a failure is shown
					// for that entry and the loop goes on with the next one.
					for (int iCtr=0; iCtr<aList.Count; iCtr++)
					{
						DeleteDictionaryEntry(aList[iCtr].ToString());
					}					
				}
			}
			else
			{
				MessageBox.Show("Please select a Dictionary entry for deletion", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Enforces the per-plan entry limits before opening the creation wizard.
		/// </summary>
		private void btnNewEntry_Click(object sender, System.EventArgs e)
		{
			// The count comes from the server for the whole account, not from the page on screen.
			int lCount = _CDictionaryEntry.GetEntryCount(CUserClientProperties.strEmailAddress);
			// Clears the shared definition fields so the wizard does not start with values left
			// from an earlier entry.
			CUserClientProperties.strSourceShortDef = "";
			CUserClientProperties.strSourceLongDef = "";

			/*********Checking if user has LITE/PRO version***********/
			Talnolia.TransClient.Common.CTransClientUser objuser = new Talnolia.TransClient.Common.CTransClientUser();
			objuser.EmailAddress = CUserClientProperties.strEmailAddress;
			//if LITE version the user can add a maximum of 50 dictionary entries
			//if PRO version the user can add a maximum of 1000 dictionary entries
			if(objuser.IsLightUser)
			{
				// For a light user, 50 or more existing entries block a new one; at 49 the wizard
				// still opens.
				if(lCount>=50)
				{
					MessageBox.Show("You have exceeded your Light Product limit of 50 Dictionary Entries." +
						"You can either delete some of your entries or upgrade to Talnolia Pro.","Talnolia", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			if(objuser.IsProUser)
			{
				// For a pro user the block applies at 1000 or more existing entries.
				if(lCount>=1000)
				{
					MessageBox.Show("You have exceeded your Pro Product limit of 1000 Dictionary Entries." +
						"Please delete some of your entries to continue","Talnolia", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			try 
			{
				frmDictionaryWizard objfrmDictionaryWizard = new frmDictionaryWizard();
				// ShowDialog blocks until the wizard closes, so the refill below sees any entry it
				// saved.
				objfrmDictionaryWizard.ShowDialog();
                               
				if (comboBox1.Text.ToUpper().ToString() == "ALL")
				{
					FillGrid();
				}
				else
				{
					FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
				}
			}
			catch(System.Exception err) 
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// The Next button is disabled on the last page by FillGrid, which keeps intCurrentPage
		/// within range.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			intCurrentPage = intCurrentPage + 1;

			if (comboBox1.Text.ToUpper().ToString() == "ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
			}
			
		}

		/// <summary>
		/// "List Entries" restarts at page 1 so a new filter does not land on a page past its end.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try 
			{
				intCurrentPage=1;
				if (comboBox1.Text.ToUpper().ToString() == "ALL")
				{
					FillGrid();
				}
				else
				{
					FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
				}
			}
			catch(System.Exception err) 
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Returns null when strType does not name a type Type.GetType can resolve, such as a
		/// misspelled name.
		/// </summary>
		private DataColumn dclBuildDataColumn(string strName
			, string strCaption
			, string strType
			, bool blnReadOnly)
		{
			Type objType = Type.GetType(strType);
            
			if (objType == null) 
			{
				return null;
			}
            
			DataColumn objDataColumn = new DataColumn(strName, objType);
			objDataColumn.ReadOnly = blnReadOnly;
			objDataColumn.Caption = strCaption;
			return objDataColumn;
		}

		/// <summary>
		/// Creates a table from the given columns; a non-empty strIndex makes that column a unique,
		/// non-null, auto-incrementing primary key starting at 1.
		/// </summary>
		private DataTable tblBuildTable(string strTableName, 
			DataColumn[] dclA, 
			string strIndex)
		{
			DataTable objDataTable = new DataTable(strTableName);
			objDataTable.Columns.AddRange(dclA);
            
			// Errors while setting the key, such as a column name not in the table, are caught and
			// the table is returned without a key.
			if (strIndex.Length > 0) 
			{
				try 
				{
					DataColumn objDataColumn = objDataTable.Columns[strIndex];
					objDataColumn.AllowDBNull = false;
					objDataColumn.Unique = true;
					objDataColumn.AutoIncrement = true;
					objDataColumn.AutoIncrementSeed = 1; // Seed value
					objDataColumn.AutoIncrementStep = 1;
					DataColumn[] objDataColumnA= { objDataColumn }; 
                  
					objDataTable.PrimaryKey = objDataColumnA;
				} 
				catch 
				{
				}
			}
			return objDataTable;
		}

        /// <summary>
        /// Builds an empty "Entry" table with the nine-column layout the grid styles expect: id,
        /// source term, part of speech, short definition, then five language columns. The empty key
        /// name means no primary key.
        /// </summary>
        private DataTable CreateTable()
        {
            DataColumn[] dclA = {
                                   dclBuildDataColumn("E_ID",     "E_ID",     "System.String",false),
                                   dclBuildDataColumn("E_Source", "E_Source", "System.String",false),
                                   dclBuildDataColumn("E_POS",    "E_POS",    "System.String",false),
                                   dclBuildDataColumn("E_SDef",   "E_SDef",   "System.String",false),
                                   dclBuildDataColumn("ENGLISH",      "ENGLISH",      "System.String",false),
                                   dclBuildDataColumn("FRENCH" ,  "FRENCH",  "System.String",false),
                                   dclBuildDataColumn("GERMAN", "GERMAN", "System.String",false),
                                   dclBuildDataColumn("ITALIAN", "ITALIAN", "System.String",false),
                                   dclBuildDataColumn("SPANISH",   "SPANISH",   "System.String",false)};
            // The table name "Entry" must match the table style MappingName used in
            // AddTransColumnStyle.
            DataTable dt = tblBuildTable("Entry", dclA, "");
            return dt;

        }
		/// <summary>
		/// Loads the current page with no part-of-speech filter, sending "ALL" to the server.
		/// </summary>
		public void FillGrid()
		{
			// Resets the filter combo to "All" so the combo matches what is loaded.
			comboBox1.SelectedIndex = 0;
			try
			{
				label2.Text = CUserClientProperties.strSourceLanguage;

				_CDictionaryEntry = new CDictionaryEntry();
				DataSet objDs = _CDictionaryEntry.GetDictionaryEntry(CUserClientProperties.strEmailAddress.ToString(), 
                    CUserClientProperties.strSourceLanguageLCID,
					intCurrentPage,
					CUserClientProperties.intPageSize,
					"ALL",
					out _lTotalRec);
                // When the server returns no tables, an empty table keeps the binding and column
                // styling working, and printing is disabled.
                if (objDs.Tables.Count==0)
                {
                    DataTable dt = CreateTable();
                    objDs.Tables.Add(dt);
                    btnViewEntry.Enabled = false;
                }   
                else
                    btnViewEntry.Enabled = true;

				_DataTable = new DataTable("Entry");
				// The page data is always read from the table named "Entry".
				_DataTable = objDs.Tables["Entry"];
				_DataView  = new DataView(_DataTable);

				// Rebinding to a fresh view drops any earlier grid selection.
				this.dgDictionaryEntryUSD.DataSource = _DataView;

				/********** Setting Grid Properties **********/
				CurrencyManager   currencyManager1 =  (CurrencyManager) this.BindingContext[dgDictionaryEntryUSD.DataSource];
				(currencyManager1.List as DataView).AllowNew = false;
				(currencyManager1.List as DataView).AllowDelete = false;

				// Edits happen only through the forms opened by the buttons, never in the grid.
				this.dgDictionaryEntryUSD.ReadOnly =true;

                // Column styles are rebuilt after binding, because the default styles they edit
                // come from the bound table.
                AddTransColumnStyle();

				intMaxRec = _lTotalRec;
				long lRemainder = 0;
				long lReturn1;
				// Ceiling division for the last page. For example, 37 records with a page size of
				// 15 give quotient 2 and remainder 7, so the last page is 3.
				lReturn1 = System.Math.DivRem(_lTotalRec, CUserClientProperties.intPageSize, out lRemainder);
				_lLastPageNo = System.Convert.ToInt32(lReturn1);
				if (lRemainder > 0) 
				{
					_lLastPageNo = _lLastPageNo + 1;
				}

				// Record range of the current page. For example, page 3 of size 15 starts at 31
				// and nominally ends at 45.
				int intStartRec = (CUserClientProperties.intPageSize * (intCurrentPage - 1)) + 1;
				int intEndRec   = ((intCurrentPage) * CUserClientProperties.intPageSize);

				// Picks the button state: no records, a single page, the last page, the first
				// page, or a middle page. A shown range end past the total is clamped, so page 3
				// above shows 31-37.
				if (intMaxRec == 0 )
				{
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
				}
				else if ((intEndRec >= intMaxRec) && (intStartRec == 1))
				{
					intEndRec = intMaxRec;
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
				}
				else if (intEndRec >= intMaxRec)
				{
					intEndRec = intMaxRec;
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = true;
					btnFirst.Enabled = true;
				}
				else if (intStartRec <= 1)
				{
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
					btnNext.Enabled =  true;
					btnLast.Enabled  = true;
				}
				else 
				{
					btnNext.Enabled =  true;
					btnLast.Enabled  = true;
					btnPrev.Enabled  = true;
					btnFirst.Enabled = true;
				}

				grbGrid.Visible=true;
				// With zero records the label still reads "0 - 0" instead of a computed range.
				if (intMaxRec <=0)
				{
					lblPaging.Text = "Displaying Rows 0 - 0 of "+intMaxRec;
				}
				else
				{
					lblPaging.Text="Displaying Rows " + intStartRec +"-" + intEndRec + " of " + intMaxRec;
				}
			}
			catch(System.Exception err) 
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Same as FillGrid() but sends pPOS as the part-of-speech filter and leaves comboBox1
		/// unchanged, so the user's filter choice survives paging.
		/// </summary>
		public void FillGrid(string pPOS)
		{
			try
			{
				label2.Text = CUserClientProperties.strSourceLanguage;

				_CDictionaryEntry = new CDictionaryEntry();
				DataSet objDs = _CDictionaryEntry.GetDictionaryEntry(CUserClientProperties.strEmailAddress.ToString(), 
                    CUserClientProperties.strSourceLanguageLCID,
					intCurrentPage,
					CUserClientProperties.intPageSize,
					pPOS,
					out _lTotalRec);
                if (objDs.Tables.Count==0)
                {
                    DataTable dt = CreateTable();
                    objDs.Tables.Add(dt);
                    btnViewEntry.Enabled = false;
                }   
                else
                    btnViewEntry.Enabled = true;
				_DataTable = new DataTable("Entry");
				_DataTable = objDs.Tables["Entry"];
				_DataView  = new DataView(_DataTable);

				this.dgDictionaryEntryUSD.DataSource = _DataView;

				/********** Setting Grid Properties **********/
				CurrencyManager   currencyManager1 =  (CurrencyManager) this.BindingContext[dgDictionaryEntryUSD.DataSource];
				(currencyManager1.List as DataView).AllowNew = false;
				(currencyManager1.List as DataView).AllowDelete = false;

				this.dgDictionaryEntryUSD.ReadOnly =true;

				AddTransColumnStyle();

				intMaxRec = _lTotalRec;
				long lRemainder = 0;
				long lReturn1;
				lReturn1 = System.Math.DivRem(_lTotalRec, CUserClientProperties.intPageSize, out lRemainder);
				_lLastPageNo = System.Convert.ToInt32(lReturn1);
				if (lRemainder > 0) 
				{
					_lLastPageNo = _lLastPageNo + 1;
				}

				int intStartRec = (CUserClientProperties.intPageSize * (intCurrentPage - 1)) + 1;
				int intEndRec   = ((intCurrentPage) * CUserClientProperties.intPageSize);

				if (intMaxRec == 0 )
				{
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
				}
				else if ((intEndRec >= intMaxRec) && (intStartRec == 1))
				{
					intEndRec = intMaxRec;
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
				}
				else if (intEndRec >= intMaxRec)
				{
					intEndRec = intMaxRec;
					btnNext.Enabled =  false;
					btnLast.Enabled  = false;
					btnPrev.Enabled  = true;
					btnFirst.Enabled = true;
				}
				else if (intStartRec <= 1)
				{
					btnPrev.Enabled  = false;
					btnFirst.Enabled = false;
					btnNext.Enabled =  true;
					btnLast.Enabled  = true;
				}
				else 
				{
					btnNext.Enabled =  true;
					btnLast.Enabled  = true;
					btnPrev.Enabled  = true;
					btnFirst.Enabled = true;
				}

				grbGrid.Visible=true;
				if (intMaxRec <=0)
				{
					lblPaging.Text = "Displaying Rows 0 - 0 of "+intMaxRec;
				}
				else
				{
					lblPaging.Text="Displaying Rows " + intStartRec +"-" + intEndRec + " of " + intMaxRec;
				}
			}
			catch(System.Exception err) 
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// No lower bound is checked here; FillGrid disables Prev on the first page.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			intCurrentPage = intCurrentPage - 1;

			if (comboBox1.Text.ToUpper().ToString() == "ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
			}
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			intCurrentPage = 1;
			if (comboBox1.Text.ToUpper().ToString() == "ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
			}
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			// Uses the last page number from the previous fill, which may be stale if the total
			// changed since then.
			intCurrentPage = this._lLastPageNo;
			if (comboBox1.Text.ToUpper().ToString() == "ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
			}
		}

		/// <summary>
		/// Opens the dictionary move form modally; the grid is not refreshed afterwards.
		/// </summary>
		private void Move1()
		{
			frmDictionaryMove frmDictMove1 = new frmDictionaryMove();
			frmDictMove1.ShowDialog();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Move1();
		}
		
		/// <summary>
		/// Moves exactly one selected entry to the DNT list after the user confirms.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			bool bRow;
			int lSelectedRow = 0;
			int lSelectCount = 0;
			bRow = false;
			for (int iCtr=0; iCtr<_DataView.Count; iCtr++)
			{
				if (dgDictionaryEntryUSD.IsSelected(iCtr))
				{
					bRow = true;
					lSelectedRow = iCtr;
					lSelectCount = lSelectCount+1;
				}
			}

			if( bRow )
			{
				if (lSelectCount == 1)
				{
					try 
					{
						System.Windows.Forms.DialogResult msgResult;
						msgResult = MessageBox.Show("Do you really want to move this entry from Dictionary Entries to DNT Entries?", "Talnolia", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if (msgResult == DialogResult.Yes)
						{
							DataView DV = (DataView)(dgDictionaryEntryUSD.DataSource);
							DataRow row = DV[lSelectedRow].Row;
							// Only nouns and proper nouns may be moved to DNT entries
							if(row[2].ToString() == "NOUN" ||  row[2].ToString() == CTDMClientCommon.CONST_POS_PNOUN)
							{
								// Only nouns and proper nouns, read from column 2, reach this
								// call; it sends the entry id (column 0) and source term (column
								// 1).
								CDictionaryDNT objCDictionaryDNT = new CDictionaryDNT();
								objCDictionaryDNT.MoveDictionaryEntryToDNT(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, row[0].ToString(), row[1].ToString());

								// The grid is reloaded before the success message so the moved
								// entry is already gone when the message appears.
								if (comboBox1.Text.ToUpper().ToString() == "ALL")
								{
									FillGrid();
								}
								else
								{
									FillGrid(CTDMClientCommon.ConvertPOS(comboBox1.Text.ToString()) + "|");
								}
								MessageBox.Show("Dictionary Entry has been moved to DNT Entries","Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							else
							{
								MessageBox.Show("This Part of Speech is not allowed for DNT Entries.Only Nouns or Proper Nouns are permitted.","Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
						}
					}
					catch(CTransClientTDMEx objCustEx) 
					{
						MessageBox.Show(objCustEx.ErrorMessage);
					}
					catch(System.Exception err) 
					{
						MessageBox.Show(err.Message);
					}
				}
				else
				{
					MessageBox.Show("Please select a Dictionary entry to move to DNT Entries", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				MessageBox.Show("Please select a Dictionary entry to move to DNT Entries", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			EditDictionaryEntry();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Opens the print form over the current page's view together with the total record count;
		/// nothing happens when there are no records.
		/// </summary>
		public void PrintEntries()
		{
			try
			{
				if (_lTotalRec>0)
				{
					CTDMPrint frmPrint = new CTDMPrint(0,this._DataView,
                        _lTotalRec);
					frmPrint.ShowDialog();
				}
			}
			catch(System.Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		private void btnViewEntry_Click(object sender, System.EventArgs e)
		{
			PrintEntries();
		}		

		/// <summary>
		/// Draws label1's background and text on the printed page at its on-screen position,
		/// shifted down by the page's top margin and with the text moved 50 units to the right.
		/// </summary>
		private void DrawTopLabel(System.Drawing.Graphics g)
		{
			int ymargin;
			ymargin = printDocument1.DefaultPageSettings.Margins.Top;
			g.FillRectangle(new SolidBrush(label1.BackColor),label1.Location.X, label1.Location.Y+ymargin,label1.Size.Width, label1.Size.Height);
			g.DrawString(label1.Text, label1.Font,new SolidBrush(label1.ForeColor), label1.Location.X+50 , label1.Location.Y+ymargin, new System.Drawing.StringFormat()) ;
		}

		/// <summary>
		/// Handles one printed page: the header label first, then as much of the grid as fits.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			DrawTopLabel(g);
			bool bMorePages;
			// DrawDataGrid returns true while rows remain; setting HasMorePages makes the print
			// system raise this event again, and the page number advances for that next page.
			bMorePages = objPrinter.DrawDataGrid(g);
			if (bMorePages == true)
			{
				e.HasMorePages = true;
				objPrinter.PageNumber++;
			}
		}

		/// <summary>
		/// Fixes the dictionary selector to index 1, "USD", and locks it so the user cannot change
		/// it.
		/// </summary>
		private void ctlDictionary_Load(object sender, System.EventArgs e)
		{
			cboDictionary.SelectedIndex = 1;
			cboDictionary.Enabled=false;
		}

		/// <summary>
		/// Rebuilds the grid's column layout: fixed first four columns, then one column per
		/// language named in the user's saved GridColumns setting.
		/// </summary>
		private void AddTransColumnStyle()
		{
			try
			{
				this.dgDictionaryEntryUSD.TableStyles.Clear();
				// A style added with no column styles and MappingName "Entry" is filled with
				// default columns from the bound "Entry" table; the removals below depend on this.
				DataGridTableStyle BoardTableStyle = new DataGridTableStyle();
				BoardTableStyle.MappingName = "Entry";
				this.dgDictionaryEntryUSD.TableStyles.Add(BoardTableStyle);

				// Removes positions 8 down to 4 so each earlier removal does not shift the next
				// index; at least nine default columns are required.
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.RemoveAt(8);
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.RemoveAt(7);
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.RemoveAt(6);
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.RemoveAt(5);
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.RemoveAt(4);

				CDataGridTransColumn newCol1;
				Talnolia.TransClient.TDM.CUserProperties objuserProperties = _DictionaryUser.GetUserProperties(CUserClientProperties.strEmailAddress.ToString());
				CUserClientProperties.strGridColumns = objuserProperties.GridColumns.ToUpper();
				// Splits the ';'-separated list and adds columns from last to first, so they
				// appear in reverse order. For example, "FRENCH;GERMAN" shows GERMAN before
				// FRENCH.
				for(int i=CUserClientProperties.strGridColumns.Split(';').Length-1;i>=0;i--)
				{
					newCol1 = new CDataGridTransColumn();
					newCol1.MappingName = CUserClientProperties.strGridColumns.Split(';').GetValue(i).ToString().ToUpper();
					newCol1.HeaderText = CUserClientProperties.strGridColumns.Split(';').GetValue(i).ToString().ToUpper();
					this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.Add(newCol1);
				}

				// Width 0 hides the id column while keeping it in the row data that the handlers
				// read.
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[0].Width = 0;
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[1].HeaderText = "Source Term";
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[1].Width = 120;
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[2].HeaderText = "Part of Speech";
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[2].Width = 125;
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[3].HeaderText = "Short Definition";
				this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[3].Width = 125;

				// Sizes every added column.
				for(int i=4;i<this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles.Count;i++)
				{
					DataGridColumnStyle _DataColumns = this.dgDictionaryEntryUSD.TableStyles["Entry"].GridColumnStyles[i];
					// IndexOf is a substring test on the whole setting string; a column shows at
					// width 100 when its name occurs anywhere in it, and is hidden otherwise.
					int ColPos = CUserClientProperties.strGridColumns.IndexOf(_DataColumns.MappingName, 0);
					if (ColPos==-1)
					{
						_DataColumns.Width = 0;
					}
					else
					{
						_DataColumns.HeaderText = _DataColumns.MappingName;
						_DataColumns.Width = 100;
					}
				}
			}
			catch(System.Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
