// Part of the Internet Explorer stand-in (see Program.cs): the page shown, read from a file or fetched from a URL.
// An HTML page (a .htm/.html file, or a text/html answer) becomes an mshtml document; another page has none.
using System;
using System.IO;
using System.Net;
using System.Text;
using mshtml;

namespace IEHost
{
	public class CTransPage
	{
		public string URL;
		public string Title = "";
		public string Text = "";
		/// <summary>The page as an HTML document, null for a page that is not HTML.</summary>
		public HTMLDocument Document;

		public static CTransPage Open(string pAddress)
		{
			CTransPage page = new CTransPage();
			string source;
			bool html;
			Uri uri;
			if (Uri.TryCreate(pAddress, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				using (WebClient client = new WebClient())
				{
					client.Encoding = Encoding.UTF8;
					try
					{
						source = client.DownloadString(uri);
						html = (client.ResponseHeaders[HttpResponseHeader.ContentType] ?? "").StartsWith("text/html", StringComparison.OrdinalIgnoreCase);
					}
					catch (WebException e)
					{
						// The browser shows why the page can't be had instead of the page.
						source = "The page " + uri + " can't be shown: " + e.Message;
						html = false;
					}
				}
				page.URL = uri.AbsoluteUri;
			}
			else
			{
				string path = Path.GetFullPath(uri != null && uri.IsFile ? uri.LocalPath : pAddress);
				source = File.ReadAllText(path);
				string extension = Path.GetExtension(path).ToLowerInvariant();
				html = extension == ".htm" || extension == ".html";
				page.URL = new Uri(path).AbsoluteUri;
			}
			page.Title = page.URL;
			page.Text = source;
			if (html)
			{
				HTMLDocumentClass document = new HTMLDocumentClass();
				document.write(source);
				document.close();
				page.Document = document;
				page.Text = document.body.innerText;
				foreach (IHTMLElement title in (IHTMLElementCollection)document.all.tags("title"))
				{
					page.Title = title.innerText;
				}
			}
			return page;
		}
	}
}
