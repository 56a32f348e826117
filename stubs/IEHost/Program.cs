// Stand-in for Internet Explorer, which can't be had here: a plain window that shows a page's text (an HTML file, or
// a URL it fetches), with the toolbars registered for the browser above it, each handed the page it shows.
//   mono IEXPLORE.exe [file path or URL]
// The install step puts it in the install's TCC folder as IEXPLORE.exe and IExplore.exe, the names TCC, the wizard
// and the About box start it by from there.
using System;
using System.Drawing;
using System.Windows.Forms;
using BandObjectLib;

namespace IEHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] pArgs)
		{
			Application.EnableVisualStyles();
			Application.Run(new CTransBrowserWindow(pArgs.Length > 0 ? pArgs[0] : null));
		}
	}

	/// <summary>The browser window: its toolbars (the registered bands) above the text of the page.</summary>
	public class CTransBrowserWindow : Form
	{
		private readonly Panel _Toolbars = new Panel();
		private readonly TextBox _PageText = new TextBox();

		public readonly CTransPage Page;
		public readonly BandObject[] Bands;

		public CTransBrowserWindow(string pAddress)
		{
			Page = pAddress == null ? null : CTransPage.Open(pAddress);
			Text = (Page == null ? "" : Page.Title + " - ") + "Internet Explorer (stand-in)";
			ClientSize = new Size(900, 600);

			_PageText.Multiline = true;
			_PageText.ReadOnly = true;
			_PageText.ScrollBars = ScrollBars.Vertical;
			_PageText.Dock = DockStyle.Fill;
			_PageText.Text = Page == null ? "" : Page.Text;
			_PageText.TabStop = false;
			Controls.Add(_PageText);

			_Toolbars.Dock = DockStyle.Top;
			_Toolbars.Height = 26;
			Controls.Add(_Toolbars);

			Bands = CTransBandLoader.CreateToolbars();
			foreach (BandObject band in Bands)
			{
				band.SetPage(Page == null ? null : Page.Document, Page == null ? null : Page.URL);
				band.Dock = DockStyle.Left;
				_Toolbars.Controls.Add(band);
			}
		}
	}
}
