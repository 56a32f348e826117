// Stand-in for the ReportPrinting library's PrintControl (see ReportDocument.cs): the Page Setup, Print Preview
// and Print buttons for a document.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ReportPrinting
{
	public class PrintControl : UserControl
	{
		public PrintDocument Document;
		/// <summary>The form holding the control is hidden while the document prints.</summary>
		public bool HideOnPrint;
		public bool PrintInBackground;
		/// <summary>Raised before the document is previewed or printed.</summary>
		public event EventHandler Printing;

		public PrintControl()
		{
			_AddButton("Page Setup...", 0, delegate
			{
				using (PageSetupDialog dialog = new PageSetupDialog { Document = Document })
				{
					dialog.ShowDialog(FindForm());
				}
			});
			_AddButton("Print Preview...", 1, delegate
			{
				_OnPrinting();
				using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = Document, Width = 800, Height = 600 })
				{
					dialog.ShowDialog(FindForm());
				}
			});
			_AddButton("Print...", 2, delegate
			{
				_OnPrinting();
				using (PrintDialog dialog = new PrintDialog { Document = Document, UseEXDialog = true })
				{
					if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					{
						return;
					}
				}
				Form form = FindForm();
				if (HideOnPrint && form != null)
				{
					form.Hide();
				}
				Document.Print();
			});
		}

		private void _AddButton(string pText, int pIndex, EventHandler pClick)
		{
			Button button = new Button { Text = pText, Left = pIndex * 130, Top = 8, Width = 120 };
			button.Click += pClick;
			Controls.Add(button);
		}

		private void _OnPrinting()
		{
			if (Printing != null)
			{
				Printing(this, EventArgs.Empty);
			}
		}
	}
}
