/*
 * Shows a report options dialog for one of three dictionary reports and builds the printed report
 * with the ReportPrinting library. The constructor records the report kind (0 for dictionary
 * entries, 1 for DNT entries, any other value for drafts), the currently displayed view and a
 * record count, then fills the sort list to match that kind. The form registers itself as the
 * ReportDocument's report maker, so when the print control runs, MakeDocument is called back here.
 * MakeDocument resets shared text styles, reloads every record if "Print All Entries" is checked,
 * applies the chosen sort to _Reportdv, and hands off to BuildTable to lay out headers, text and
 * table columns.
 */
namespace DictionaryManager
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using Talnolia.TransClient.TDM;
	using ReportPrinting;
	using System.Data;

	/// <summary>
	/// Dialog that is also the report maker for its own ReportDocument; _Reportdv is the view being
	/// printed and is replaced or re-sorted on each MakeDocument call.
	/// </summary>
	public class CTDMPrint : System.Windows.Forms.Form, IReportMaker
	{
		private System.Windows.Forms.GroupBox gBoxPrint;
		public ReportPrinting.PrintControl PrintControls;
		private System.Windows.Forms.RadioButton rdBtnDisplayed;
		private System.Windows.Forms.RadioButton rdBtnAll;
		public System.Windows.Forms.ComboBox cmbOrderBy;
		public System.Windows.Forms.CheckBox chkReverse;
		private System.Windows.Forms.Label lblSort;
		private ReportPrinting.ReportDocument reportDocument;
		private System.Data.DataView _lDisplayDV;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Report kind chosen by the caller; the constructor, BuildTable and MakeDocument all
		/// branch on 0, 1 and anything else.
		/// </summary>
		private int _ReportItem=0;
		/// <summary>
		/// Used as the end index when MakeDocument fetches all records, with 1 as the start index.
		/// </summary>
		private int _TotalRecs = 0;		
		/// <summary>
		/// View actually printed; it starts as the caller's view and is swapped for a freshly
		/// loaded one when all entries are requested.
		/// </summary>
		private DataView _Reportdv = null;
		public CTDMPrint(int pItem, DataView pDv, int pTotalRec)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			System.Drawing.Printing.PrintDocument pDoc = new PrintDocument();
			int iWidth = pDoc.DefaultPageSettings.PaperSize.Width;

			// Make the document, and pass it to the control.
			this.reportDocument = new ReportPrinting.ReportDocument();
			// The control prints whatever document it holds, so it is given the report document
			// here.
			PrintControls.Document = this.reportDocument;

			//Setting the Margins
			this.reportDocument.DefaultPageSettings.Margins.Top = 50;
			this.reportDocument.DefaultPageSettings.Margins.Bottom =50;
			this.reportDocument.DefaultPageSettings.Margins.Left = 60;
			this.reportDocument.DefaultPageSettings.Margins.Right =60;
			
			// Add the report maker 
			this.reportDocument.ReportMaker = this	;


			_ReportItem = pItem;
			_Reportdv = pDv;
			// Kept separately so rdBtnDisplayed_CheckedChanged can restore the caller's view after
			// _Reportdv has been replaced.
			_lDisplayDV = pDv;
			_TotalRecs = pTotalRec;
			
			// The position of each item matters: MakeDocument maps SelectedIndex, not the text, to
			// a column name for the fixed entries.
			if(pItem == 0)
			{
				this.cmbOrderBy.Items.Clear();
				cmbOrderBy.Items.Add("Dictionary Entry");
				cmbOrderBy.Items.Add("Part of Speech");
				cmbOrderBy.Items.Add("Short Definition");
				string strColumns = CUserClientProperties.strGridColumns;
				string[] strColumn  = strColumns.Split(';');
				// Walks the split pieces backwards and skips the last one; for "A;B;" the pieces
				// are "A", "B", "" and the loop adds "B" then "A".
				for(int i= (strColumn.Length-2); i>=0 ;i--)
				{
					this.cmbOrderBy.Items.Add(strColumn.GetValue(i).ToString());
				}
			}
			else
				if(pItem == 1)
				{
					this.cmbOrderBy.Items.Clear();
					cmbOrderBy.Items.Add("DNT Entry");
					cmbOrderBy.Items.Add("Part of Speech");
				}
			else
			{
				this.cmbOrderBy.Items.Clear();
				cmbOrderBy.Items.Add("Draft Entry");
				cmbOrderBy.Items.Add("Date / Time");
			}
			
			// Pre-selecting index 0 means MakeDocument normally finds a non-null SelectedItem and
			// applies a sort.
			this.cmbOrderBy.SelectedIndex = 0;		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gBoxPrint = new System.Windows.Forms.GroupBox();
			this.lblSort = new System.Windows.Forms.Label();
			this.chkReverse = new System.Windows.Forms.CheckBox();
			this.cmbOrderBy = new System.Windows.Forms.ComboBox();
			this.rdBtnAll = new System.Windows.Forms.RadioButton();
			this.rdBtnDisplayed = new System.Windows.Forms.RadioButton();
			this.PrintControls = new ReportPrinting.PrintControl();
			this.gBoxPrint.SuspendLayout();
			this.SuspendLayout();
			// 
			// gBoxPrint
			// 
			this.gBoxPrint.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblSort,
																					this.chkReverse,
																					this.cmbOrderBy,
																					this.rdBtnAll,
																					this.rdBtnDisplayed});
			this.gBoxPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gBoxPrint.Location = new System.Drawing.Point(24, 24);
			this.gBoxPrint.Name = "gBoxPrint";
			this.gBoxPrint.Size = new System.Drawing.Size(456, 100);
			this.gBoxPrint.TabIndex = 0;
			this.gBoxPrint.TabStop = false;
			this.gBoxPrint.Text = "Report Options";
			// 
			// lblSort
			// 
			this.lblSort.Location = new System.Drawing.Point(184, 29);
			this.lblSort.Name = "lblSort";
			this.lblSort.TabIndex = 18;
			this.lblSort.Text = "Sort by";
			// 
			// chkReverse
			// 
			this.chkReverse.Location = new System.Drawing.Point(184, 62);
			this.chkReverse.Name = "chkReverse";
			this.chkReverse.Size = new System.Drawing.Size(72, 24);
			this.chkReverse.TabIndex = 17;
			this.chkReverse.Text = "Reverse";
			// 
			// cmbOrderBy
			// 
			this.cmbOrderBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOrderBy.Location = new System.Drawing.Point(288, 29);
			this.cmbOrderBy.Name = "cmbOrderBy";
			this.cmbOrderBy.Size = new System.Drawing.Size(152, 23);
			this.cmbOrderBy.TabIndex = 13;
			// 
			// rdBtnAll
			// 
			this.rdBtnAll.Location = new System.Drawing.Point(16, 62);
			this.rdBtnAll.Name = "rdBtnAll";
			this.rdBtnAll.Size = new System.Drawing.Size(144, 24);
			this.rdBtnAll.TabIndex = 1;
			this.rdBtnAll.Text = "Print All Entries";
			// 
			// rdBtnDisplayed
			// 
			this.rdBtnDisplayed.Checked = true;
			this.rdBtnDisplayed.Location = new System.Drawing.Point(16, 29);
			this.rdBtnDisplayed.Name = "rdBtnDisplayed";
			this.rdBtnDisplayed.Size = new System.Drawing.Size(152, 24);
			this.rdBtnDisplayed.TabIndex = 0;
			this.rdBtnDisplayed.TabStop = true;
			this.rdBtnDisplayed.Text = "Print Displayed Entries";
			this.rdBtnDisplayed.CheckedChanged += new System.EventHandler(this.rdBtnDisplayed_CheckedChanged);
			// 
			// PrintControls
			// 
			this.PrintControls.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.PrintControls.Document = null;
			this.PrintControls.HideOnPrint = true;
			this.PrintControls.Location = new System.Drawing.Point(48, 136);
			this.PrintControls.Name = "PrintControls";
			this.PrintControls.PrintInBackground = true;
			this.PrintControls.Size = new System.Drawing.Size(392, 40);
			this.PrintControls.TabIndex = 16;
			this.PrintControls.Printing += new System.EventHandler(this.PrintControls_Printing);
			// 
			// CTDMPrint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 206);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.PrintControls,
																		  this.gBoxPrint});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTDMPrint";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reports";
			this.Load += new System.EventHandler(this.CTDMPrint_Load);
			this.gBoxPrint.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Adds page header, footer, heading, intro text and a bordered table over _Reportdv, with
		/// columns chosen by pReportItem; it must run after _Reportdv has been loaded and sorted.
		/// </summary>
		private void BuildTable(ReportDocument pRepDoc, int pReportItem)
		{
			ReportBuilder r = new ReportBuilder(pRepDoc);

			try
			{
				if(pReportItem==0)
				{
					r.AddPageHeader("Dictionary Entries Report", string.Empty, "page %p");
					r.AddPageFooter(string.Empty, DateTime.Now.ToLongDateString(), string.Empty);
				

					r.StartLinearLayout(Direction.Down);
				
					r.AddText("Dictionary Entries", TextStyle.Heading1);
					r.AddText("The following are the Dictionary Entries present in your dictionary.");
					// The table binds to _Reportdv as it stands now, so any sort set earlier in
					// MakeDocument carries into the printed rows.
					r.AddTable(this._Reportdv, true);
					r.Table.OuterPens = pRepDoc.NormalPen;
					r.AddColumn("E_Source", "Entry", 1f, false, false);
					r.AddColumn("E_POS", "POS", 1f, false, false);
					r.AddColumn("E_SDef", "Short Def.", 1f, false, false);
					string strColumns = CUserClientProperties.strGridColumns;
					string[] strColumn  = strColumns.Split(';');
					// Same reverse walk as the constructor, so the extra sort choices and the
					// extra printed columns list the same names in the same order.
					for(int i= (strColumn.Length-2); i>=0 ;i--)
					{
						r.AddColumn(strColumn.GetValue(i).ToString(), strColumn.GetValue(i).ToString(), 1f, false, false);
					}
			
					r.FinishLinearLayout();
				}
				else if(pReportItem==1)
				{
					r.AddPageHeader("DNT Entries Report", string.Empty, "page %p");
					r.AddPageFooter(string.Empty, DateTime.Now.ToLongDateString(), string.Empty);
				

					r.StartLinearLayout(Direction.Down);
				
					r.AddText("DNT Entries", TextStyle.Heading1);
					r.AddText("The following are the DNT Entries present in your dictionary.");
					r.AddTable(this._Reportdv, true);
					r.Table.OuterPens = pRepDoc.NormalPen;
					r.AddColumn("DNT_Entry", "Entry", 5f, false, false);
					r.AddColumn("DNT_POS", "Part of Speech", 1.5f, false, false);
			
					r.FinishLinearLayout();
				}
				else
				{
					r.AddPageHeader("Draft Entries Report", string.Empty, "page %p");
					r.AddPageFooter(string.Empty, DateTime.Now.ToLongDateString(), string.Empty);
				

					r.StartLinearLayout(Direction.Down);
				
					r.AddText("Draft Entries", TextStyle.Heading1);
					r.AddText("The following are the Draft Entries present in your dictionary.");
					r.AddTable(this._Reportdv, true);
					r.Table.OuterPens = pRepDoc.NormalPen;
					r.AddColumn("D_Entry", "Entry", 2.5f, false, false);
					r.AddColumn("D_DateTime", "Date", 1f, false, false);
					r.AddColumn("D_SourceApp", "Source Application", 1.5f, false, false);
					r.AddColumn("D_SourceDoc", "Document", 2f, false, false);					
					r.FinishLinearLayout();
				}
			}
			catch (Exception e)
			{				
				throw(e);
			}			
		}

		/// <summary>
		/// Report-maker callback that prepares styles, data and sort order before building the
		/// table layout.
		/// </summary>
		public void MakeDocument(ReportDocument reportDocument)
		{
			// Set up some overall styles - you can override these later
			TextStyle.ResetStyles();
			TextStyle.Heading1.FontFamily = new System.Drawing.FontFamily("Arial");
			TextStyle.Heading1.Brush = System.Drawing.Brushes.BurlyWood;
			TextStyle.Heading1.SizeDelta = 5;
			TextStyle.TableHeader.Brush = System.Drawing.Brushes.Black;
			TextStyle.TableHeader.BackgroundBrush = System.Drawing.Brushes.BurlyWood;
			TextStyle.TableRow.BackgroundBrush = System.Drawing.Brushes.AntiqueWhite;
			TextStyle.Normal.Size = 12;
			TextStyle.Normal.MarginBottom = (float)0.1;

			TextStyle.TableHeader.MarginBottom = (float) 0.05;
			TextStyle.TableHeader.MarginTop = (float) 0.05;
			TextStyle.TableRow.MarginBottom = (float) 0.05;
			TextStyle.TableRow.MarginTop = (float) 0.05;
			
			try
			{

				// Only this branch replaces _Reportdv; when "Print Displayed Entries" is checked
				// the caller's view is printed as given.
				if(this.rdBtnAll.Checked == true)
				{
					if(_ReportItem==0)
					{
						CDictionaryEntry cDictEntry = new CDictionaryEntry();
						int iStartIndex = 1;
						int iEndIndex = _TotalRecs;						
						int iRetVal=0;
						DataSet dstmpDataSet;
						// Requests records 1 through _TotalRecs with the "All" filter; iRetVal
						// receives the out value and is not read afterwards.
						dstmpDataSet = cDictEntry.GetDictionaryEntry(CUserClientProperties.strEmailAddress, 
							CUserClientProperties.strSourceLanguageLCID,   
							iStartIndex,
							iEndIndex,
							"All",
							out iRetVal);
						DataTable dt = dstmpDataSet.Tables[0];
						_Reportdv = dt.DefaultView;
					}
					else
						if(_ReportItem==1)
					{
						CDictionaryDNT cDictDNT = new CDictionaryDNT();
						int iTmpStartIndex=1;
						int iTmpEndIndex=_TotalRecs;
						// The end index is passed in and also receives the out value in the same
						// variable.
						DataSet dsTemp = cDictDNT.GetDictionaryDNT(CUserClientProperties.strEmailAddress, 
							CUserClientProperties.strSourceLanguageLCID,   
							"All",
							iTmpStartIndex,
							iTmpEndIndex,
							out iTmpEndIndex);
						// The DNT data is read from the table named "DNT", while the other two
						// reports take table 0.
						DataTable dt = dsTemp.Tables["DNT"];
						_Reportdv = dt.DefaultView;
					}
					else
					{
						CDictionaryDrafts cDictDrafts = new CDictionaryDrafts();						
						int iTmpStartIndex=1;
						int iTmpEndIndex=_TotalRecs;
						DataSet dsTemp = cDictDrafts.GetDEDrafts(CUserClientProperties.strEmailAddress, 
							iTmpStartIndex,
							iTmpEndIndex,
							out iTmpEndIndex);
						DataTable dt = dsTemp.Tables[0];
						_Reportdv = dt.DefaultView;
					}
				}

				if(cmbOrderBy.SelectedItem!=null)
				{
					if(_ReportItem == 0)
					{
						string strSort = cmbOrderBy.SelectedItem.ToString();
						int iIndex = cmbOrderBy.SelectedIndex;
						// Indexes 0 to 2 match the three fixed entries added in the constructor;
						// any later index uses the item text directly as a column name, e.g. index
						// 3 with grid columns "A;B;" sorts on "B".
						switch(iIndex)
						{
							case 0:
								strSort = "E_Source";
								break;
							case 1:
								strSort = "E_POS";
								break;
							case 2:
								strSort = "E_SDEF";
								break;
							default:
								strSort = cmbOrderBy.SelectedItem.ToString();
								break;
						}
						if(chkReverse.Checked == true)
						{
							// DataView sort syntax puts the direction after the column name, e.g.
							// "E_POS DESC".
							strSort += " DESC";
						}
						_Reportdv.Sort = strSort;

					}
					else if(_ReportItem == 1)
					{
						string strSort = cmbOrderBy.SelectedItem.ToString();
						// Index 0 sorts on the entry column; the only other choice, index 1, sorts
						// on part of speech.
						if(cmbOrderBy.SelectedIndex == 0)
						{
							strSort = "DNT_Entry";
						}
						else
						{
							strSort = "DNT_POS";
						}
						if(chkReverse.Checked == true)
						{
							strSort += " DESC";
						}
						_Reportdv.Sort = strSort;
					}
					else
					{
						string strSort = cmbOrderBy.SelectedItem.ToString();
						// Index 0 sorts on the draft entry; any other index sorts on the date
						// column.
						if(cmbOrderBy.SelectedIndex == 0)
						{
							strSort = "D_Entry";
						}
						else
						{
							strSort = "D_DateTime";
						}
						if(chkReverse.Checked == true)
						{
							strSort += " DESC";
						}
						_Reportdv.Sort = strSort;
					}
				}
				// Built after sorting so the table reflects both the data source and the order
				// just chosen.
				BuildTable(reportDocument, this._ReportItem);				

				// Add the report maker 
				reportDocument.ReportMaker = this	;			
			}
			catch(Exception e)
			{
				throw(e);
			}			
		}

		private void PrintControls_Printing(object sender, System.EventArgs e)
		{
		}

		private void CTDMPrint_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Only checking "displayed" restores the caller's view; checking "all" leaves _Reportdv
		/// unchanged until MakeDocument reloads it.
		/// </summary>
		private void rdBtnDisplayed_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.rdBtnDisplayed.Checked == true )
				this._Reportdv = this._lDisplayDV ;
		}
	}
}
