// Stand-in for BandObjectLib (the library that makes a UserControl an Internet Explorer band, with the page accessors
// the Talnolia toolbar calls), which can't be had here. Registration writes what the browser reads to find its bands:
// HKCR\CLSID\{guid} (name, InprocServer32 with the assembly, class and code base, as regasm writes them) and the
// toolbar's guid under HKLM\SOFTWARE\Microsoft\Internet Explorer\Toolbar. The browser stand-in (stubs/IEHost) creates
// the band from there and hands it the page it shows through SetPage.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using mshtml;

namespace BandObjectLib
{
	[Flags]
	public enum BandObjectStyle : int
	{
		Horizontal = 2,
		ExplorerToolbar = 4
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BandObjectAttribute : Attribute
	{
		public BandObjectAttribute(string name, BandObjectStyle style)
		{
			Name = name;
			Style = style;
		}

		public string Name;
		public BandObjectStyle Style;
		public string HelpText;
	}

	/// <summary>
	/// A band: a UserControl the browser shows in its toolbar area, that reads the page the browser shows.
	/// </summary>
	public class BandObject : UserControl
	{
		/// <summary>The key the browser lists its toolbars under (value name = the band's guid).</summary>
		public const string CONST_TOOLBAR_KEY = @"SOFTWARE\Microsoft\Internet Explorer\Toolbar";

		private HTMLDocument _Document;
		private string _URL;

		public string Title { get; set; }
		public Size MinSize { get; set; }
		public Size MaxSize { get; set; }

		/// <summary>
		/// Called by the browser when it shows a page: its document (null for a page that is not HTML) and address.
		/// </summary>
		public void SetPage(HTMLDocument pDocument, string pURL)
		{
			_Document = pDocument;
			_URL = pURL;
		}

		/// <summary>The page's HTML document; a page that is not HTML can't be had as one.</summary>
		public HTMLDocument GetDocument()
		{
			if (_Document == null)
			{
				throw new InvalidCastException("The page shown is not an HTML document.");
			}
			return _Document;
		}

		public string GetURL()
		{
			return _URL;
		}

		/// <summary>The page's HTML, or null when no HTML page is shown.</summary>
		public string GetCurrentHTMLPage()
		{
			return _Document == null ? null : _Document.documentElement.outerHTML;
		}

		/// <summary>The page's text as shown, or null when no HTML page is shown.</summary>
		public string GetCurrentHTMLPageText()
		{
			return _Document == null ? null : _Document.body.innerText;
		}

		/// <summary>What regasm runs for each band class: the class's COM entry and the browser's toolbar list.</summary>
		[ComRegisterFunction]
		public static void Register(Type t)
		{
			string guid = t.GUID.ToString("B");
			BandObjectAttribute band = (BandObjectAttribute)Attribute.GetCustomAttribute(t, typeof(BandObjectAttribute));
			using (RegistryKey clsid = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + guid))
			{
				clsid.SetValue("", band == null ? t.Name : band.Name);
				clsid.SetValue("HelpText", band == null || band.HelpText == null ? "" : band.HelpText);
				using (RegistryKey server = clsid.CreateSubKey("InprocServer32"))
				{
					server.SetValue("Class", t.FullName);
					server.SetValue("Assembly", t.Assembly.FullName);
					server.SetValue("CodeBase", new Uri(t.Assembly.Location).AbsoluteUri);
				}
			}
			using (RegistryKey toolbars = Registry.LocalMachine.CreateSubKey(CONST_TOOLBAR_KEY))
			{
				toolbars.SetValue(guid, "");
			}
		}
	}
}
