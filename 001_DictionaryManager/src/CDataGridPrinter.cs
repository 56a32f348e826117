using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Prints the rows of a DataGrid page by page: the visible columns of its first table style,
	/// with their header texts. PageNumber (from 1) is the page DrawDataGrid draws next.
	/// </summary>
	public class CDataGridPrinter
	{
		public int PageNumber = 1;
		private DataGrid _Grid;
		private PrintDocument _Document;

		public CDataGridPrinter(DataGrid pGrid, PrintDocument pDocument)
		{
			_Grid = pGrid;
			_Document = pDocument;
		}

		/// <summary>
		/// Draws page PageNumber below the top margin and returns true when rows are left for
		/// another page.
		/// </summary>
		public bool DrawDataGrid(Graphics g)
		{
			Rectangle rctBounds = _Document.DefaultPageSettings.Bounds;
			Margins objMargins = _Document.DefaultPageSettings.Margins;
			Font objFont = _Grid.Font;
			int intLineHeight = (int)objFont.GetHeight(g) + 6;
			int intTop = objMargins.Top + 40;
			int intRowsPerPage = Math.Max(1, (rctBounds.Height - objMargins.Bottom - intTop) / intLineHeight - 1);

			IList objRows = ((CurrencyManager)_Grid.BindingContext[_Grid.DataSource, _Grid.DataMember]).List;
			ArrayList arlColumns = new ArrayList();
			if (_Grid.TableStyles.Count > 0)
			{
				foreach (DataGridColumnStyle objCol in _Grid.TableStyles[0].GridColumnStyles)
				{
					if (objCol.Width > 0)
					{
						arlColumns.Add(objCol);
					}
				}
			}

			int intX = objMargins.Left;
			int intY = intTop;
			foreach (DataGridColumnStyle objCol in arlColumns)
			{
				g.DrawString(objCol.HeaderText, new Font(objFont, FontStyle.Bold), Brushes.Black, new RectangleF(intX, intY, objCol.Width, intLineHeight));
				intX += objCol.Width;
			}
			g.DrawLine(Pens.Black, objMargins.Left, intY + intLineHeight - 2, intX, intY + intLineHeight - 2);

			int intFirst = (PageNumber - 1) * intRowsPerPage;
			int intLast = Math.Min(objRows.Count, intFirst + intRowsPerPage);
			for (int i = intFirst; i < intLast; i++)
			{
				intY += intLineHeight;
				intX = objMargins.Left;
				foreach (DataGridColumnStyle objCol in arlColumns)
				{
					object objValue = objCol.PropertyDescriptor == null ? null : objCol.PropertyDescriptor.GetValue(objRows[i]);
					g.DrawString(objValue == null ? "" : objValue.ToString(), objFont, Brushes.Black, new RectangleF(intX, intY, objCol.Width, intLineHeight));
					intX += objCol.Width;
				}
			}
			return intLast < objRows.Count;
		}
	}
}
