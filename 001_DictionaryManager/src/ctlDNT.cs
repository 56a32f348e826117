/*
 * Lists the user's Do Not Translate entries page by page in a read-only grid, and lets the user
 * add, edit, delete, move to dictionary entries or print them. Every list action runs through one
 * of two FillGrid overloads. One asks CDictionaryDNT.GetDictionaryDNT for all parts of speech; the
 * other asks for the one picked in cmbPOS. Each fetches the page held in intCurrentPage. FillGrid
 * rebinds the grid to a fresh DataView, stores the total count, works out the last page and sets
 * which of the four paging buttons are enabled. Edit, delete and move find the single selected row
 * in that view, act through a dialog or a TDM call, then call FillGrid again.
 */
namespace DictionaryManager
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Data;
	using Talnolia.TransClient.Common;
	using Talnolia.TransClient.TDM;

    public class ctlDNT : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnDNTFind;
		private System.Data.DataSet dsDNT;
		private System.Data.DataTable tblDNT;
		private System.Data.DataColumn dataColumn1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components; 
		private Talnolia.TransClient.TDM.CDictionaryUser _DictionaryUser =new Talnolia.TransClient.TDM.CDictionaryUser();       
		/// <summary>
		/// Total row count for the current filter. The constructor sets it from the sample table,
		/// and every FillGrid call overwrites it with the server's total.
		/// </summary>
		private  int intMaxRec;
		private int intPageSize;
		private int intStartRec;
		private System.Windows.Forms.Label lblPaging;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbPOS;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		
		/// <summary>
		/// A new instance is created before each fetch and each delete, so nothing carries over
		/// between calls through this field.
		/// </summary>
		private Talnolia.TransClient.TDM.CDictionaryDNT _CDictionaryDNT;
		
		private System.Data.DataTable _DataTable;
		/// <summary>
		/// Edit, delete, move and print all index into _DataView. The buttons that reach them sit
		/// in groupBox1, which stays hidden until the first FillGrid has set this view.
		/// </summary>
		private System.Data.DataView _DataView;
		private System.Windows.Forms.DataGridTableStyle DNTTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn DNT_Entry;
		private System.Windows.Forms.DataGridTextBoxColumn DNT_POS;
		
		/// <summary>
		/// Total count returned through the out parameter of GetDictionaryDNT; PrintEntries does
		/// nothing while it is zero.
		/// </summary>
		private int _lTotalRec;
		/// <summary>
		/// Highest page number from the latest FillGrid; the Last button jumps to it.
		/// </summary>
		private int _lLastPageNo;
		private System.Windows.Forms.DataGrid dgDNT;
		/// <summary>
		/// Hit-test result of the latest mouse press on the grid.
		/// </summary>
		private System.Windows.Forms.DataGrid.HitTestInfo hti;
		private System.Windows.Forms.Button btnLast;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnFirst;		
		private System.Windows.Forms.Button btnPrintDNT;
        private System.Windows.Forms.ToolTip DNTtoolTip;
        /// <summary>
        /// 1-based page number that FillGrid requests; the paging handlers change it before each
        /// refresh.
        /// </summary>
        public int intCurrentPage;
		/// <summary>
		/// True only when the latest press on the grid landed on a row header.
		/// </summary>
		bool ClickStatus = false;
		/// <summary>
		/// Index in _DataView of the selected row, set by the selection loops below before a row is
		/// read from the view.
		/// </summary>
		private int _lLoopCounter2 = 0;

		public ctlDNT()
		{
			InitializeComponent();
			// Index 0 is "All", so the first search lists every part of speech.
			cmbPOS.SelectedIndex=0;
			// Fills tblDNT with sample rows. dgDNT is never bound to tblDNT; it gets its data only
			// from FillGrid.
			LoadDNT();
	
			// This gives 60 from the sample rows until the first FillGrid replaces it with the
			// server total.
			intMaxRec=dsDNT.Tables["tblDNT"].Rows.Count;
			intPageSize=15;
			label2.Text=CUserClientProperties.strSourceLanguage;
			intStartRec=0;
			intCurrentPage=1;
			// Index 1 is "USD". The box is disabled, and none of the fetch calls read it.
			comboBox1.SelectedIndex=1;
			comboBox1.Enabled=false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.btnDNTFind = new System.Windows.Forms.Button();
			this.dsDNT = new System.Data.DataSet();
			this.tblDNT = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.lblPaging = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button9 = new System.Windows.Forms.Button();
			this.btnLast = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnFirst = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.btnPrintDNT = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.dgDNT = new System.Windows.Forms.DataGrid();
			this.DNTTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.DNT_Entry = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DNT_POS = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbPOS = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.DNTtoolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dsDNT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblDNT)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgDNT)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDNTFind
			// 
			this.btnDNTFind.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDNTFind.Location = new System.Drawing.Point(296, 104);
			this.btnDNTFind.Name = "btnDNTFind";
			this.btnDNTFind.Size = new System.Drawing.Size(90, 25);
			this.btnDNTFind.TabIndex = 2;
			this.btnDNTFind.Text = "List Entries";
			this.btnDNTFind.Click += new System.EventHandler(this.btnDNTFind_Click);
			// 
			// dsDNT
			// 
			this.dsDNT.DataSetName = "NewDataSet";
			this.dsDNT.Locale = new System.Globalization.CultureInfo("en-GB");
			this.dsDNT.Tables.AddRange(new System.Data.DataTable[] {
																	   this.tblDNT});
			// 
			// tblDNT
			// 
			this.tblDNT.Columns.AddRange(new System.Data.DataColumn[] {
																		  this.dataColumn1,
																		  this.dataColumn2,
																		  this.dataColumn3,
																		  this.dataColumn4});
			this.tblDNT.MinimumCapacity = 100;
			this.tblDNT.TableName = "tblDNT";
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnName = "Entry";
			// 
			// dataColumn2
			// 
			this.dataColumn2.ColumnName = "Dictionary Type";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "Part of Speech";
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "Gender";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(146, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(404, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Do Not Translate [DNT] Entries ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPaging
			// 
			this.lblPaging.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPaging.Location = new System.Drawing.Point(168, 72);
			this.lblPaging.Name = "lblPaging";
			this.lblPaging.Size = new System.Drawing.Size(208, 23);
			this.lblPaging.TabIndex = 13;
			this.lblPaging.Text = "Label";
			this.lblPaging.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button9);
			this.groupBox1.Controls.Add(this.btnLast);
			this.groupBox1.Controls.Add(this.btnNext);
			this.groupBox1.Controls.Add(this.btnPrev);
			this.groupBox1.Controls.Add(this.btnFirst);
			this.groupBox1.Controls.Add(this.button5);
			this.groupBox1.Controls.Add(this.button6);
			this.groupBox1.Controls.Add(this.btnPrintDNT);
			this.groupBox1.Controls.Add(this.button8);
			this.groupBox1.Controls.Add(this.dgDNT);
			this.groupBox1.Controls.Add(this.lblPaging);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(24, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(624, 424);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Visible = false;
			// 
			// button9
			// 
			this.button9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button9.Location = new System.Drawing.Point(218, 32);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(176, 25);
			this.button9.TabIndex = 22;
			this.button9.Text = "Move to Dictionary Entries";
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// btnLast
			// 
			this.btnLast.Location = new System.Drawing.Point(536, 70);
			this.btnLast.Name = "btnLast";
			this.btnLast.Size = new System.Drawing.Size(32, 23);
			this.btnLast.TabIndex = 21;
			this.btnLast.Text = ">>";
			this.DNTtoolTip.SetToolTip(this.btnLast, "Last Page");
			this.btnLast.Click += new System.EventHandler(this.button1_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(500, 70);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(32, 23);
			this.btnNext.TabIndex = 20;
			this.btnNext.Text = ">";
			this.DNTtoolTip.SetToolTip(this.btnNext, "Next Page");
			this.btnNext.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.Location = new System.Drawing.Point(464, 70);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(32, 23);
			this.btnPrev.TabIndex = 19;
			this.btnPrev.Text = "<";
			this.DNTtoolTip.SetToolTip(this.btnPrev, "Previous Page");
			this.btnPrev.Click += new System.EventHandler(this.button3_Click);
			// 
			// btnFirst
			// 
			this.btnFirst.Location = new System.Drawing.Point(428, 70);
			this.btnFirst.Name = "btnFirst";
			this.btnFirst.Size = new System.Drawing.Size(32, 23);
			this.btnFirst.TabIndex = 18;
			this.btnFirst.Text = "<<";
			this.DNTtoolTip.SetToolTip(this.btnFirst, "First Page");
			this.btnFirst.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button5.Location = new System.Drawing.Point(405, 32);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(101, 25);
			this.button5.TabIndex = 17;
			this.button5.Text = "Delete Entry";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button6.Location = new System.Drawing.Point(16, 32);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(90, 25);
			this.button6.TabIndex = 16;
			this.button6.Text = "New Entry";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// btnPrintDNT
			// 
			this.btnPrintDNT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPrintDNT.Location = new System.Drawing.Point(517, 32);
			this.btnPrintDNT.Name = "btnPrintDNT";
			this.btnPrintDNT.Size = new System.Drawing.Size(90, 25);
			this.btnPrintDNT.TabIndex = 15;
			this.btnPrintDNT.Text = "Print";
			this.btnPrintDNT.Click += new System.EventHandler(this.btnPrintDNT_Click);
			// 
			// button8
			// 
			this.button8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button8.Location = new System.Drawing.Point(117, 32);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(90, 25);
			this.button8.TabIndex = 14;
			this.button8.Text = "Edit Entry";
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// dgDNT
			// 
			this.dgDNT.AccessibleName = "DataGrid";
			this.dgDNT.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.dgDNT.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgDNT.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgDNT.CaptionVisible = false;
			this.dgDNT.DataMember = "";
			this.dgDNT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.dgDNT.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.dgDNT.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgDNT.Location = new System.Drawing.Point(24, 111);
			this.dgDNT.Name = "dgDNT";
			this.dgDNT.PreferredColumnWidth = 120;
			this.dgDNT.Size = new System.Drawing.Size(544, 305);
			this.dgDNT.TabIndex = 13;
			this.dgDNT.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																							  this.DNTTableStyle});
			this.dgDNT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseDown);
			this.dgDNT.Click += new System.EventHandler(this.dgDNT_Click);
			// 
			// DNTTableStyle
			// 
			this.DNTTableStyle.DataGrid = this.dgDNT;
			this.DNTTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											this.DNT_Entry,
																											this.DNT_POS});
			this.DNTTableStyle.HeaderBackColor = System.Drawing.SystemColors.Control;
			this.DNTTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DNTTableStyle.MappingName = "DNT";
			this.DNTTableStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.DNTTableStyle.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			// 
			// DNT_Entry
			// 
			this.DNT_Entry.Format = "";
			this.DNT_Entry.FormatInfo = null;
			this.DNT_Entry.HeaderText = "DNT Entry";
			this.DNT_Entry.MappingName = "DNT_Entry";
			this.DNT_Entry.Width = 200;
			// 
			// DNT_POS
			// 
			this.DNT_POS.Format = "";
			this.DNT_POS.FormatInfo = null;
			this.DNT_POS.HeaderText = "Part of Speech";
			this.DNT_POS.MappingName = "DNT_POS";
			this.DNT_POS.Width = 200;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 19;
			this.label3.Text = "Source Language";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(160, 72);
			this.label2.Name = "label2";
			this.label2.TabIndex = 20;
			this.label2.Text = "English";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(264, 72);
			this.label4.Name = "label4";
			this.label4.TabIndex = 21;
			this.label4.Text = "Part of Speech";
			// 
			// cmbPOS
			// 
			this.cmbPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbPOS.Items.AddRange(new object[] {
														"All",
														"Noun",
														"Proper Noun"});
			this.cmbPOS.Location = new System.Drawing.Point(376, 72);
			this.cmbPOS.Name = "cmbPOS";
			this.cmbPOS.Size = new System.Drawing.Size(121, 23);
			this.cmbPOS.TabIndex = 22;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(29, 104);
			this.label5.Name = "label5";
			this.label5.TabIndex = 23;
			this.label5.Text = "Dictionary";
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBox1.Items.AddRange(new object[] {
														   "All",
														   "USD",
														   "CSD",
														   "DSD1",
														   "DSD2"});
			this.comboBox1.Location = new System.Drawing.Point(160, 104);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(96, 23);
			this.comboBox1.TabIndex = 24;
			this.comboBox1.Text = "All";
			// 
			// ctlDNT
			// 
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cmbPOS);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnDNTFind);
			this.Name = "ctlDNT";
			this.Size = new System.Drawing.Size(672, 576);
			((System.ComponentModel.ISupportInitialize)(this.dsDNT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblDNT)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgDNT)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Starts each search at page 1, since the new filter may have fewer pages than the one
		/// shown before. "All", in any letter case, takes the unfiltered overload. Any other choice
		/// is converted by ConvertPOS and sent with a trailing "|".
		/// </summary>
		private void btnDNTFind_Click(object sender, System.EventArgs e)
		{
			intCurrentPage=1;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		/// <summary>
		/// Rebuilds tblDNT with rows DNT1 to DNT60, each a masculine noun. Existing rows are
		/// cleared first, so a second call does not duplicate them.
		/// </summary>
		private void LoadDNT() 
		{
			int counter;
			System.Data.DataTable tblLoad=dsDNT.Tables["tblDNT"];
			tblLoad.Rows.Clear();
			// The counter runs from 1 to 60. The three range tests below cover 1-20 as USD, 21-40
			// as CSD and 41-60 as DSD1, so every row gets exactly one dictionary type.
			for (counter=1;counter < 61;counter++)
			{
				System.Data.DataRow rwONLDNT =tblLoad.NewRow();
				
				rwONLDNT["Entry"]= "DNT"+ counter;
				
				if(counter>=1 && counter<=20)
				{
					rwONLDNT["Dictionary Type"]= "USD";
				}
				
				if(counter>20 && counter<=40)
				{
					rwONLDNT["Dictionary Type"]= "CSD";	
				}
				
				if(counter>40 && counter<=60)
				{
					rwONLDNT["Dictionary Type"]= "DSD1";				
				}

				rwONLDNT["Part of Speech"]="Noun";
				
				rwONLDNT["Gender"]="Masculine";

				tblLoad.Rows.Add(rwONLDNT);
			}
		}

		/// <summary>
		/// MouseDown fires before Click, so dgDNT_Click sees the flag for the same press. The flag
		/// is cleared first, so a press away from a header resets an earlier header hit.
		/// </summary>
		private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				ClickStatus = false;      
				System.Drawing.Point pt = new Point(e.X,e.Y);
				hti = dgDNT.HitTest(pt);  
				if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.RowHeader)
				{
					ClickStatus = true;             
				}
			}
			catch(Exception exe)
			{
				MessageBox.Show(exe.Message);

			}
		}
		
		/// <summary>
		/// Keeps only one row selected and records its view index in _lLoopCounter2. Edit, delete
		/// and move look up the selected row again before they act on that index.
		/// </summary>
		private void dgDNT_Click(object sender, System.EventArgs e)
		{
			int intSelected=0;
			_lLoopCounter2 = 0;
			for (int lLoopCounter = 0; lLoopCounter < _DataView.Count; lLoopCounter++)
			{
				if (dgDNT.IsSelected(lLoopCounter)) 
				{
					intSelected=intSelected+1;
				}

				// Only the first selected row in view order is recorded. For example, with rows 2
				// and 5 selected, _lLoopCounter2 becomes 2, and row 5 is unselected in the same
				// pass once the count reaches 2.
				if (dgDNT.IsSelected(lLoopCounter) && intSelected == 1)
				{
					_lLoopCounter2 = lLoopCounter;
				}

				if (intSelected > 1)
				{
					dgDNT.UnSelect(lLoopCounter);
				}
			}
			if (ClickStatus)
			{
				DataView dvGrdView=(DataView)dgDNT.DataSource;
				System.Data.DataRow drwGridRow=dvGrdView[_lLoopCounter2].Row;
			}
		}

		/// <summary>
		/// Opens the DNT dialog in its empty form, without the entry-limit check or the grid
		/// refresh that button6_Click performs.
		/// </summary>
		private void btnDNTAdd_Click(object sender, System.EventArgs e)
		{
			frmManageDNT  frmmanagedntnew=new frmManageDNT();
			frmmanagedntnew.ShowDialog();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			intCurrentPage=intCurrentPage+1;

			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");   
			}
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			intCurrentPage=_lLastPageNo;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
						   
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		private void btnPrev_Click(object sender, System.EventArgs e)
		{
						
			intCurrentPage=intCurrentPage-1;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
					   
			intCurrentPage=1;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString()) +"|");
			}
           
		}

		/// <summary>
		/// Resolves the type from its name with Type.GetType and returns null when the name does
		/// not resolve. For "System.String" it builds a string column with the given read-only flag
		/// and caption.
		/// </summary>
		private DataColumn dclBuildDataColumn(string strName,string strCaption,string strType,bool blnReadOnly)
		{
			Type typeMyType;
			typeMyType = System.Type.GetType(strType);
			if (typeMyType == null)
			{
				return null;
			}
			DataColumn dclName = new DataColumn(strName,typeMyType);
			dclName.ReadOnly = blnReadOnly;
			dclName.Caption=strCaption;
			return dclName;
		}

		/// <summary>
		/// Adds the columns in the given order. A non-empty strIndex makes that column a non-null,
		/// unique, auto-incrementing primary key that starts at 1 and steps by 1. An exception
		/// while setting the key is caught, which leaves the table without a key.
		/// </summary>
		private DataTable tblBuildTable(string strTableName, DataColumn[] dclA, string strIndex)
		{
			DataColumn[] primaryKey;
			DataTable tabTable = new DataTable(strTableName);
			tabTable.Columns.AddRange (dclA);

			if(strIndex.Length > 0)
			{
				try
				{ 
					DataColumn property = tabTable.Columns[strIndex];
					property.AllowDBNull = false;
					property.Unique = true;
					property.AutoIncrement = true;
					property.AutoIncrementSeed =1;
					property.AutoIncrementStep =1;
					primaryKey = new DataColumn[1];
					primaryKey[0] = property;
					tabTable.PrimaryKey = primaryKey;
				}
				catch
				{}
			}
			return tabTable;
		}

		/// <summary>
		/// Builds an empty "DNT" table with string columns DNT_Entry, DNT_POS and DNT_Id in that
		/// order, and no key. It is used when the server returns no table. Its name matches
		/// DNTTableStyle.MappingName, so the grid's column styles apply to it.
		/// </summary>
		private DataTable CreateTable()
		{
			DataColumn[] dclTempDataColumn ={
											dclBuildDataColumn("DNT_Entry", "DNT_Entry", "System.String", false),
											dclBuildDataColumn("DNT_POS", "DNT_POS", "System.String", false),
											dclBuildDataColumn("DNT_Id", "DNT_Id", "System.String", false)
										   };

			DataTable tblTemp =tblBuildTable("DNT",dclTempDataColumn,"");

			return (tblTemp);
		}

		/// <summary>
		/// Fetches page intCurrentPage for all parts of speech. It resets cmbPOS to "All" first, so
		/// later paging handlers also choose this overload.
		/// </summary>
		public void FillGrid()
		{
			cmbPOS.SelectedIndex=0;
			try
			{
				label2.Text=CUserClientProperties.strSourceLanguage;

				_CDictionaryDNT =new Talnolia.TransClient.TDM.CDictionaryDNT();
				// Sends the email, the source language LCID, the "All" filter, the page number and
				// the page size. The total match count comes back in _lTotalRec.
				DataSet dsTemp=_CDictionaryDNT.GetDictionaryDNT(CUserClientProperties.strEmailAddress.ToString(),CUserClientProperties.strSourceLanguageLCID,"All",intCurrentPage,CUserClientProperties.intPageSize,out _lTotalRec);
				// When no table comes back, an empty DNT table is added so the lookup by name
				// below still finds one. Print is disabled in that case.
				if(dsTemp.Tables.Count==0)
				{
                    DataTable newtmp = CreateTable();
					dsTemp.Tables.Add(newtmp);
                    btnPrintDNT.Enabled = false;
				}
                else
                    btnPrintDNT.Enabled = true;

				_DataTable=new DataTable("DNT");
				// Binds to the table named "DNT", the name that DNTTableStyle maps.
				_DataTable=dsTemp.Tables["DNT"];
				_DataView=new DataView(_DataTable);
				dgDNT.DataSource=_DataView;
				
				// Turns off adding and deleting on the bound view and makes the grid read-only.
				// Entries therefore change only through the dialogs and the TDM calls.
				CurrencyManager currMgrMyCurr =(CurrencyManager) BindingContext[dgDNT.DataSource]; 
				((DataView) currMgrMyCurr.List).AllowNew =false;
				((DataView) currMgrMyCurr.List).AllowDelete=false;
				dgDNT.ReadOnly=true;

				intMaxRec=_lTotalRec;

				long lTemp;
				// DivRem splits the total by the page size, and a non-zero remainder adds one more
				// page. With 37 rows at 15 per page, the quotient is 2 and the remainder 7, so the
				// last page is 3. With 30 rows the remainder is 0, so the last page stays 2. A
				// page size of zero makes DivRem throw, and the catch below shows the message.
				_lLastPageNo=System.Int32.Parse(Math.DivRem(_lTotalRec,CUserClientProperties.intPageSize,out lTemp).ToString());
				if (lTemp >0 )
				{
					_lLastPageNo=_lLastPageNo+1;
				}
				
				// intTo holds the 1-based number of the page's first row, and intFrom the number
				// its last row would have on a full page. For page 3 at 15 per page these are 31
				// and 45.
				int intTo=(int)CUserClientProperties.intPageSize*(int)(intCurrentPage-1)+1;
				int intFrom=(int)intCurrentPage*CUserClientProperties.intPageSize;
                                
				// With no rows, or with one page that starts at row 1 and reaches the total, all
				// four buttons are off. On the final page only Prev and First stay on. On page 1
				// of several only Next and Last are on. With 37 rows on page 3, intFrom 45 is at
				// least 37, so it is cut to 37. Prev is enabled only above page 1, and Next only
				// while rows remain, so clicking them keeps the page number in range.
				if (intMaxRec==0)
				{
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
				}
				else if (intFrom >= intMaxRec && intTo == 1)
				{
					intFrom = intMaxRec;
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
				}
				else if (intFrom >= intMaxRec)
				{
					intFrom = intMaxRec;
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=true;
					btnFirst.Enabled=true;
				}
				else if (intTo <= 1)
				{
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
					btnNext.Enabled=true;
					btnLast.Enabled=true;
				}
				else
				{
					btnNext.Enabled=true;
					btnLast.Enabled=true;
					btnPrev.Enabled=true;
					btnFirst.Enabled=true;
				}

				// Shows the grid and its buttons once a fetch has completed.
				groupBox1.Visible=true;

				// With 37 rows on page 3 the label reads "Displaying Rows 31-37 of 37".
				if (intMaxRec <= 0)
				{
					lblPaging.Text="Displaying Rows 0 - 0 of " + intMaxRec;
				}
				else
				{
					lblPaging.Text="Displaying Rows " + intTo + "-" + intFrom + " of " + intMaxRec;
				}


			}
			catch(Exception exe)
			{
				MessageBox.Show(exe.Message);
			}
		}

		
		/// <summary>
		/// Takes the same steps as FillGrid(), but sends the upper-cased filter and leaves cmbPOS
		/// as it is, so paging keeps the chosen part of speech.
		/// </summary>
		private void FillGrid(string pPOS)
		{
			try
			{
				label2.Text=CUserClientProperties.strSourceLanguage;

				_CDictionaryDNT =new Talnolia.TransClient.TDM.CDictionaryDNT();
				DataSet dsTemp=_CDictionaryDNT.GetDictionaryDNT(CUserClientProperties.strEmailAddress.ToString(),CUserClientProperties.strSourceLanguageLCID,pPOS.ToUpper(),intCurrentPage,CUserClientProperties.intPageSize,out _lTotalRec);
				
				if(dsTemp.Tables.Count==0)
				{
                    DataTable newtmp = CreateTable();
					dsTemp.Tables.Add(newtmp);
                    btnPrintDNT.Enabled = false;
				}
				else
                    btnPrintDNT.Enabled = true;

				_DataTable=new DataTable("DNT");
				_DataTable=dsTemp.Tables["DNT"];
				_DataView=new DataView(_DataTable);
				dgDNT.DataSource=_DataView;
				
				CurrencyManager currMgrMyCurr =(CurrencyManager) BindingContext[dgDNT.DataSource]; 
				((DataView) currMgrMyCurr.List).AllowNew =false;
				((DataView) currMgrMyCurr.List).AllowDelete=false;
				dgDNT.ReadOnly=true;

				intMaxRec=_lTotalRec;

				long lTemp;
				_lLastPageNo=System.Int32.Parse(Math.DivRem(_lTotalRec,CUserClientProperties.intPageSize,out lTemp).ToString());
				if (lTemp >0 )
				{
					_lLastPageNo=_lLastPageNo+1;
				}

				int intTo=(int)(CUserClientProperties.intPageSize*(intCurrentPage-1)+1);
				int intFrom=(int)intCurrentPage*CUserClientProperties.intPageSize;
                                
				if (intMaxRec==0)
				{
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
				}
				else if (intFrom >= intMaxRec && intTo == 1)
				{
					intFrom = intMaxRec;
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
				}
				else if (intFrom >= intMaxRec)
				{
					intFrom = intMaxRec;
					btnNext.Enabled=false;
					btnLast.Enabled=false;
					btnPrev.Enabled=true;
					btnFirst.Enabled=true;
				}
				else if (intTo <= 1)
				{
					btnPrev.Enabled=false;
					btnFirst.Enabled=false;
					btnNext.Enabled=true;
					btnLast.Enabled=true;
				}
				else
				{
					btnNext.Enabled=true;
					btnLast.Enabled=true;
					btnPrev.Enabled=true;
					btnFirst.Enabled=true;
				}

				groupBox1.Visible=true;
				if (intMaxRec <= 0)
				{
					lblPaging.Text="Displaying Rows 0 - 0 of " + intMaxRec;
				}
				else
				{
					lblPaging.Text="Displaying Rows " + intTo + "-" + intFrom + " of " + intMaxRec;
				}

			}
			catch(Exception exe)
			{
				MessageBox.Show(exe.Message);
			}
		}

		/// <summary>
		/// The designer wires btnFirst to this handler. It returns to page 1 and refetches with the
		/// filter shown in cmbPOS.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			//First
			intCurrentPage=1;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		/// <summary>
		/// The designer wires btnPrev to this handler. FillGrid enables btnPrev only above page 1,
		/// so this decrement never goes below 1.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			//Previous
						
			intCurrentPage=intCurrentPage-1;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		/// <summary>
		/// The designer wires btnNext to this handler. FillGrid enables btnNext only while rows
		/// remain past the current page.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			//Next
			
			intCurrentPage=intCurrentPage+1;

			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");   
			}

		}

		

		/// <summary>
		/// The designer wires btnLast to this handler. It uses _lLastPageNo as computed by the
		/// previous fetch.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			//Last
			
			intCurrentPage=_lLastPageNo;
			if(cmbPOS.Text.ToUpper().ToString()=="ALL")
			{
				FillGrid();
			}
			else
			{
						   
				FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
			}
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Move1();
		}
		
		/// <summary>
		/// Opens frmDNTMove modally; no row from the grid is passed to it.
		/// </summary>
		private void Move1()
		{
			frmDNTMove fd1=new frmDNTMove();
			fd1.ShowDialog();
		}

		/// <summary>
		/// Moves the selected DNT row to dictionary entries after a Yes/No confirmation. The loop
		/// counts the selected rows and keeps the index of the last one. With zero or several rows
		/// selected, the same prompt is shown and nothing moves.
		/// </summary>
		private void button9_Click(object sender, System.EventArgs e)
		{
			bool blnSelected=false;
			int intSelected=0;
			for (int lLoopCounter = 0; lLoopCounter < _DataView.Count; lLoopCounter++)
			{
				//Get selected row
				
				if (dgDNT.IsSelected(lLoopCounter))
				{
					//Keep a count of how many rows are selected
					blnSelected = true;
					intSelected=intSelected+1;
					_lLoopCounter2 = lLoopCounter;
				}
			}
            if (blnSelected)
            {

                if (intSelected == 1)
                {

                    //Get info for select Row
                    DataView dvGrdView = (DataView)dgDNT.DataSource;
                    // Row comes from the single selected row that the loop above recorded.
                    DataRow drwGridRow = dvGrdView[_lLoopCounter2].Row;

                    try
                    {        
                        DialogResult drDecision = MessageBox.Show("Do you really want to move this entry from DNT to Dictionary Entries?", "Talnolia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        
                        //If Yes move the entry
                        if (drDecision == DialogResult.Yes)
                        {
                            Talnolia.TransClient.TDM.CDictionaryEntry newDictEntry = new Talnolia.TransClient.TDM.CDictionaryEntry();
                            // Passes the row's cells by position: [2] first, then [0], then [1]
                            // converted by ConvertPOS. In the fallback layout built by
                            // CreateTable, these are DNT_Id, DNT_Entry and DNT_POS.
                            newDictEntry.MoveDNTToDictionaryEntry(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, drwGridRow[2].ToString(), drwGridRow[0].ToString(), CTDMClientCommon.ConvertPOS(drwGridRow[1].ToString()));

                            //Refresh grid
                            if (cmbPOS.Text.ToUpper().ToString() == "ALL")
                            {
                                FillGrid();
                            }
                            else
                            {
                                FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString()) + "|");
                            }
                            MessageBox.Show("DNT Entry has been moved to Dictionary Entries", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (Talnolia.TransClient.TDM.CTransClientTDMEx ex)
                    {
                        // TDM exceptions show their ErrorMessage; any other exception shows its
                        // Message.
                        MessageBox.Show(ex.ErrorMessage);
                    }
                    catch (Exception exe)
                    {
                        MessageBox.Show(exe.Message);
                    }
                }
				else
				{
					MessageBox.Show("Please select a DNT Entry to move to Dictionary Entries", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				MessageBox.Show("Please select a DNT Entry to move to Dictionary Entries", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Opens frmManageDNT in edit mode for the selected row. It uses the same selection rule as
		/// the move: exactly one selected row, otherwise a prompt.
		/// </summary>
		private void EditDNTEntry()
		{
			bool blnSelected=false;
			int intSelected=0;
			for (int lLoopCounter = 0; lLoopCounter < _DataView.Count; lLoopCounter++)
			{
				//Get selected row
				
				if (dgDNT.IsSelected(lLoopCounter))
				{
					//Keep a count of how many rows are selected
					blnSelected=true;
					intSelected=intSelected+1;
					_lLoopCounter2 = lLoopCounter;
				}
			}
            if (blnSelected)
            {
                if (intSelected == 1)
                {

                    //Get info for select Row
                    DataView dvGrdView = (DataView)dgDNT.DataSource;
                    DataRow drwGridRow = dvGrdView[_lLoopCounter2].Row;

                    // The edit dialog gets true plus cells [2], [0] and [1], in the same order the
                    // move uses. Unlike the move, the POS cell is passed as stored, without
                    // ConvertPOS. The page is refetched after the dialog closes, whatever the
                    // dialog result.
                    try
                    {
                        //Call frmManageDNT with values, use as Edit 
                        frmManageDNT frmmanagerdnt = new frmManageDNT(true, drwGridRow[2].ToString(), drwGridRow[0].ToString(), drwGridRow[1].ToString());
                        frmmanagerdnt.ShowDialog();

                        if (cmbPOS.Text.ToUpper().ToString() == "ALL")
                        {
                            FillGrid();
                        }
                        else
                        {
                            FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString()) + "|");
                        }
                    }
                    catch (Exception exe)
                    {
                        MessageBox.Show(exe.Message);
                    }
                }
				else
				{
					MessageBox.Show("Please select a DNT entry to edit", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				MessageBox.Show("Please select a DNT entry to edit", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			EditDNTEntry();
		}

		/// <summary>
		/// Checks the user's dictionary entry count before opening the new-entry dialog. A light
		/// user at 50 or more, or a pro user at 1000 or more, gets a message and no dialog. A user
		/// who is neither skips both checks.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			int iEntryCount=0;

			Talnolia.TransClient.TDM.CDictionaryEntry objDictionaryEntry = new Talnolia.TransClient.TDM.CDictionaryEntry();			
			iEntryCount = objDictionaryEntry.GetEntryCount(CUserClientProperties.strEmailAddress);

			CTransClientUser clsTransUser=new CTransClientUser();
			
			clsTransUser.EmailAddress =CUserClientProperties.strEmailAddress;       

			// Check if the user is a 'Light User'/'Pro User' and then check against the Limit
			if(clsTransUser.IsLightUser && iEntryCount>=50) 
			{                
                MessageBox.Show("You have exceeded your Light Product limit of 50 Dictionary Entries.You can either delete some of your entries or upgrade to Talnolia Pro.", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information); 
				return;
			}

			if(clsTransUser.IsProUser && iEntryCount>=1000)
			{
                MessageBox.Show("You have exceeded your Pro Product limit of 1000 Dictionary Entries.Please delete some of your entries to continue", "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information); 
				return;
			}

			try
			{
				frmManageDNT  frmmanagedntnew=new frmManageDNT();
				frmmanagedntnew.ShowDialog();
				
				// Refetches the current page after the dialog closes, whether or not an entry was
				// saved.
				if(cmbPOS.Text.ToUpper().ToString()=="ALL")
				{
					FillGrid();
				}
				else
				{
					FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString())+"|");
				}     
			}
			catch(Exception exe)
			{
				MessageBox.Show(exe.Message);
			}
		}		

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			EditDNTEntry();
		}

		/// <summary>
		/// Deletes the selected row after a Yes/No confirmation, then refetches the current page.
		/// It uses the same one-row selection rule as edit and move.
		/// </summary>
		private void DeleteDNTEntry()
		{
			bool blnSelected=false;
			int intSelected=0;
			for (int lLoopCounter = 0; lLoopCounter < _DataView.Count; lLoopCounter++)
			{
				//Get selected row
				
				if (dgDNT.IsSelected(lLoopCounter))
				{
					//Keep a count of how many rows are selected
					blnSelected = true;
					intSelected=intSelected+1;
					_lLoopCounter2 = lLoopCounter;
				}
			}
            if (blnSelected)
            {
                if (intSelected == 1)
                {

                    //Get info for select Row
                    DataView dvGrdView = (DataView)dgDNT.DataSource;
                    DataRow drwGridRow = dvGrdView[_lLoopCounter2].Row;

                    DialogResult drDecision = MessageBox.Show("Do you really want to delete the selected DNT entry?", "Talnolia",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                    
                    //If Yes delete the entry
                    if (drDecision == DialogResult.Yes)
                    {
                        try
                        {
                            // The server call gets only the user's email and cell [2] of the row.
                            _CDictionaryDNT = new Talnolia.TransClient.TDM.CDictionaryDNT();
                            _CDictionaryDNT.DeleteDNTEntry(CUserClientProperties.strEmailAddress, drwGridRow[2].ToString());

                            //Refresh grid
                            if (cmbPOS.Text.ToUpper().ToString() == "ALL")
                            {
                                FillGrid();
                            }
                            else
                            {
                                FillGrid(CTDMClientCommon.ConvertPOS(cmbPOS.Text.ToString()) + "|");
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
				else
				{
					MessageBox.Show("Please select a DNT entry to delete", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				MessageBox.Show("Please select a DNT entry to delete", "Talnolia",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			DeleteDNTEntry();
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			DeleteDNTEntry();
		}
		/// <summary>
		/// Opens the print dialog only when the last fetch reported rows. It passes the view
		/// currently bound to the grid together with _lTotalRec.
		/// </summary>
		public void PrintEntries()
		{
			try
			{
				if (_lTotalRec>0)
				{
					CTDMPrint tdmTransPrint = new CTDMPrint(1, _DataView,_lTotalRec);
					tdmTransPrint.ShowDialog();
				}
			}
			catch(Exception exe)
			{
				MessageBox.Show(exe.Message);
			}

		}


		private void btnPrintDNT_Click(object sender, System.EventArgs e)
		{
			PrintEntries();
		}
	}
}
