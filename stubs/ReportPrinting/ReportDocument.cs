// Stand-in for the ReportPrinting library, which can't be had here. Only the members the project calls: a report
// maker fills a ReportDocument (a real System.Drawing.Printing.PrintDocument) through a ReportBuilder with page
// header and footer, text lines and tables bound to a DataView; the document lays them out page by page when it
// is printed or shown in a print preview. PrintControl is the row of Page Setup / Print Preview / Print buttons.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ReportPrinting
{
	public interface IReportMaker
	{
		void MakeDocument(ReportDocument pReportDocument);
	}

	public enum Direction
	{
		Down
	}

	/// <summary>How a piece of text is drawn. Unset values (no font family, size 0) are taken from Normal.</summary>
	public class TextStyle
	{
		public static TextStyle Normal, Heading1, TableHeader, TableRow;

		public FontFamily FontFamily;
		public float Size;
		public float SizeDelta;
		public bool Bold;
		public Brush Brush = Brushes.Black;
		public Brush BackgroundBrush;
		/// <summary>Space above and below the text, in inches.</summary>
		public float MarginTop;
		public float MarginBottom;

		static TextStyle()
		{
			ResetStyles();
		}

		public static void ResetStyles()
		{
			Normal = new TextStyle { FontFamily = FontFamily.GenericSansSerif, Size = 10 };
			Heading1 = new TextStyle { Bold = true, SizeDelta = 4, MarginBottom = 0.1f };
			TableHeader = new TextStyle { Bold = true };
			TableRow = new TextStyle();
		}

		public Font GetFont()
		{
			return new Font(FontFamily ?? Normal.FontFamily, (Size > 0 ? Size : Normal.Size) + SizeDelta, Bold ? FontStyle.Bold : FontStyle.Regular);
		}
	}

	public class ReportColumn
	{
		public string Field, Header;
		public float Width;
	}

	public class ReportTable
	{
		public DataView View;
		public bool ShowHeader;
		public Pen OuterPens;
		public List<ReportColumn> Columns = new List<ReportColumn>();
	}

	public class ReportBuilder
	{
		private ReportDocument _Document;

		public ReportTable Table;

		public ReportBuilder(ReportDocument pDocument)
		{
			_Document = pDocument;
		}

		/// <summary>Left, centre and right texts; "%p" becomes the page number.</summary>
		public void AddPageHeader(string pLeft, string pCentre, string pRight)
		{
			_Document.Header = new string[] { pLeft, pCentre, pRight };
		}

		public void AddPageFooter(string pLeft, string pCentre, string pRight)
		{
			_Document.Footer = new string[] { pLeft, pCentre, pRight };
		}

		/// <summary>Items are stacked down the page one after the other.</summary>
		public void StartLinearLayout(Direction pDirection)
		{
		}

		public void FinishLinearLayout()
		{
		}

		public void AddText(string pText)
		{
			AddText(pText, TextStyle.Normal);
		}

		public void AddText(string pText, TextStyle pStyle)
		{
			_Document.Items.Add(new object[] { pText, pStyle });
		}

		public void AddTable(DataView pView, bool pShowHeader)
		{
			Table = new ReportTable { View = pView, ShowHeader = pShowHeader };
			_Document.Items.Add(Table);
		}

		/// <summary>Adds a column of the last table; widths are shared out across the page in proportion.</summary>
		public void AddColumn(string pField, string pHeader, float pWidth, bool pAutoSize, bool pWrap)
		{
			Table.Columns.Add(new ReportColumn { Field = pField, Header = pHeader, Width = pWidth });
		}
	}

	public class ReportDocument : PrintDocument
	{
		public IReportMaker ReportMaker;
		public Pen NormalPen = Pens.Black;
		public string[] Header, Footer;
		/// <summary>Text items (object[] { string, TextStyle }) and tables, in page order.</summary>
		public List<object> Items = new List<object>();

		private int _Page, _Item, _Row;

		/// <summary>Each print or preview builds the report afresh from its maker.</summary>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			Items.Clear();
			Header = Footer = null;
			if (ReportMaker != null)
			{
				ReportMaker.MakeDocument(this);
			}
			_Page = _Item = _Row = 0;
			base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			_Page++;
			Graphics g = e.Graphics;
			RectangleF area = e.MarginBounds;
			using (Font small = TextStyle.Normal.GetFont())
			{
				float line = small.GetHeight(g);
				_DrawBand(g, Header, small, new RectangleF(area.Left, area.Top - line - 5, area.Width, line));
				_DrawBand(g, Footer, small, new RectangleF(area.Left, area.Bottom + 5, area.Width, line));
			}
			float y = area.Top;
			for (; _Item < Items.Count; _Item++)
			{
				object[] text = Items[_Item] as object[];
				if (text != null)
				{
					TextStyle style = (TextStyle)text[1];
					using (Font font = style.GetFont())
					{
						float height = g.MeasureString((string)text[0], font, (int)area.Width).Height + (style.MarginTop + style.MarginBottom) * 100;
						if (y + height > area.Bottom && y > area.Top)
						{
							e.HasMorePages = true;
							return;
						}
						g.DrawString((string)text[0], font, style.Brush, new RectangleF(area.Left, y + style.MarginTop * 100, area.Width, height));
						y += height;
					}
				}
				else if (!_DrawTable(g, (ReportTable)Items[_Item], area, ref y))
				{
					e.HasMorePages = true;
					return;
				}
			}
		}

		private void _DrawBand(Graphics g, string[] pTexts, Font pFont, RectangleF pBand)
		{
			if (pTexts == null)
			{
				return;
			}
			StringAlignment[] align = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
			for (int i = 0; i < 3; i++)
			{
				using (StringFormat format = new StringFormat { Alignment = align[i] })
				{
					g.DrawString(pTexts[i].Replace("%p", "" + _Page), pFont, Brushes.Black, pBand, format);
				}
			}
		}

		/// <summary>Draws the table's rows from _Row on; false when the page is full before the last row.</summary>
		private bool _DrawTable(Graphics g, ReportTable pTable, RectangleF pArea, ref float y)
		{
			float total = 0;
			foreach (ReportColumn column in pTable.Columns)
			{
				total += column.Width;
			}
			float top = y;
			bool done = true;
			using (Font headerFont = TextStyle.TableHeader.GetFont())
			using (Font rowFont = TextStyle.TableRow.GetFont())
			{
				if (pTable.ShowHeader)
				{
					y = _DrawRow(g, pTable, null, TextStyle.TableHeader, headerFont, pArea, y, total);
				}
				for (; _Row < pTable.View.Count; _Row++)
				{
					float height = rowFont.GetHeight(g) + (TextStyle.TableRow.MarginTop + TextStyle.TableRow.MarginBottom) * 100;
					if (y + height > pArea.Bottom)
					{
						done = false;
						break;
					}
					y = _DrawRow(g, pTable, pTable.View[_Row], TextStyle.TableRow, rowFont, pArea, y, total);
				}
			}
			g.DrawRectangle(pTable.OuterPens ?? NormalPen, pArea.Left, top, pArea.Width, y - top);
			if (done)
			{
				_Row = 0;
				y += 10;
			}
			return done;
		}

		/// <summary>One row of cells (the column headers when pRow is null); returns the y below it.</summary>
		private float _DrawRow(Graphics g, ReportTable pTable, DataRowView pRow, TextStyle pStyle, Font pFont, RectangleF pArea, float y, float pTotal)
		{
			float height = pFont.GetHeight(g) + (pStyle.MarginTop + pStyle.MarginBottom) * 100;
			if (pStyle.BackgroundBrush != null)
			{
				g.FillRectangle(pStyle.BackgroundBrush, pArea.Left, y, pArea.Width, height);
			}
			float x = pArea.Left;
			using (StringFormat format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
			{
				foreach (ReportColumn column in pTable.Columns)
				{
					float width = pArea.Width * column.Width / pTotal;
					string text = pRow == null ? column.Header : (pRow.DataView.Table.Columns.Contains(column.Field) ? "" + pRow[column.Field] : "");
					g.DrawString(text, pFont, pStyle.Brush, new RectangleF(x + 2, y + pStyle.MarginTop * 100, width - 4, height), format);
					x += width;
				}
			}
			return y + height;
		}
	}
}
