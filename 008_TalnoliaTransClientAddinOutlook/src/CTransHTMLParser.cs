/*
 * Loads an HTML string into an MSHTML document and caches the head and body markup and text, with
 * each CRLF pair turned into a space, plus the preamble that comes before the HTML tag. The
 * document stays live, so elements returned by GetElement can be edited, and the Data getter then
 * rebuilds the full string from the preamble and the current root markup. Setting Data reloads the
 * document and recomputes every cached field; errors are logged, not thrown.
 */
using System;
using System.Text;
using System.Diagnostics;

using mshtml;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CTransHTMLParser
	{
		public const char CONST_HTML_TAG_OPEN = (char)60;
		public const char CONST_HTML_TAG_CLOSE = (char)62;
		public const string CONST_HTML_TAGNAME_BOLD = "B";
		public const string CONST_HTML_TAGNAME_BODY = "BODY";
		public const string CONST_HTML_TAGNAME_BREAK = "BR";
		public const string CONST_HTML_TAGNAME_DIV = "DIV";
		public const string CONST_HTML_TAGNAME_FONT = "FONT";
		public const string CONST_HTML_TAGNAME_HEAD = "HEAD";
		public const string CONST_HTML_TAGNAME_HORIZONTAL_RULE = "HR";
		public const string CONST_HTML_TAGNAME_HTML = "HTML";
		public const string CONST_HTML_TAGNAME_PARAGRAPH = "P";
		public const string CONST_HTML_TAG_BOLD_START = "<B>";
		public const string CONST_HTML_TAG_BOLD_END = "</B>";
		public const string CONST_HTML_TAG_BREAK = "<BR>";
		public const string CONST_HTML_TAG_DIV_START = "<DIV>";
		public const string CONST_HTML_TAG_DIV_END = "</DIV>";
		public const string CONST_HTML_TAG_HTML_START = "<HTML>";
		public const string CONST_HTML_TAG_HTML_END = "</HTML>";
		public const string CONST_HTML_TAG_HTML_OPEN = "<HTML";
		public const string CONST_HTML_TAG_PARAGRAPH_START = "<P>";
		public const string CONST_HTML_TAG_PARAGRAPH_END = "</P>";

		public const string CONST_INVALID_HTML_DATA = "Invalid HTML data";

		/// <summary>
		/// Live DOM shared with every element wrapper that GetElement hands out.
		/// </summary>
		private IHTMLDocument2 HTMLDocument;
		private IHTMLElement HTMLHead;
		private IHTMLElement HTMLBody;

		private string _Data;
		private string _Preamble;
		private string _Head;
		private string _Body;
		private string _HeadText;
		private string _BodyText;

		/// <summary>
		/// Leaves every cached field null, so Data reads null until it is set.
		/// </summary>
		public CTransHTMLParser()
		{
			try
			{
				// Create an instance of the HTML Document object model.
				HTMLDocument = new HTMLDocumentClass();

				HTMLHead = null;
				HTMLBody = null;

				_Data = null;
				_Preamble = null;
				_Head = null;
				_Body = null;
				_HeadText = null;
				_BodyText = null;
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		public CTransHTMLParser(string Data)
		{
			try
			{
				// Create an instance of the HTML Document object model.
				HTMLDocument = new HTMLDocumentClass();

				_Data = Data;
				_Preamble = null;
				_Head = null;
				_Body = null;
				_HeadText = null;
				_BodyText = null;

				Initialise(Data);
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		/// <summary>
		/// Steps run in order: load, head, body, preamble. Any exception stops the remaining steps
		/// and is logged, so the fields after the failing step stay null.
		/// </summary>
		private void Initialise(string Data)
		{
			try
			{
				// The markup is written as UTF-16 bytes, and close ends the write before the DOM
				// is queried.
				UnicodeEncoding uniEncoding = new UnicodeEncoding();
				byte[] dataAsBytes = uniEncoding.GetBytes(Data);
				HTMLDocument.write(new object[] {dataAsBytes});
				HTMLDocument.close();

				HTMLHead = (IHTMLElement)((IHTMLElementCollection)HTMLDocument.all.tags(CONST_HTML_TAGNAME_HEAD)).item(0, 0);
				if(HTMLHead.innerHTML != null)
				{
					_Head = HTMLHead.innerHTML.Replace("\r\n", " ");
				}
				if(HTMLHead.innerText != null)
				{
					_HeadText = HTMLHead.innerText.Replace("\r\n", " ");
				}

				HTMLBody = HTMLDocument.body;
				if(HTMLBody.innerHTML != null)
				{
					_Body = HTMLBody.innerHTML.Replace("\r\n", " ");
				}
				if(HTMLBody.innerText != null)
				{
					_BodyText = HTMLBody.innerText.Replace("\r\n", " ");
				}

				int i = 0;
				// Case-insensitive search for the start of the HTML tag; everything before it
				// becomes the preamble. For example, "<!DOCTYPE x><html>" gives j = 12 and a
				// 12-character preamble.
				int j = Data.ToUpper().IndexOf(CONST_HTML_TAG_HTML_OPEN, i);
				if(j >= 0)
				{
					_Preamble = Data.Substring(i, j - i);
				}
				else
				{
					// With no HTML tag the preamble is empty, and the exception is caught just
					// below and only logged, so the head and body fields already set are kept.
					_Preamble = "";

					Exception e = new Exception(CONST_INVALID_HTML_DATA);
					throw e;
				}
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		public string Data
		{
			get
			{
				// Null until data has been supplied; otherwise the preamble plus the current outer
				// markup of the root element, so edits made through element wrappers show up here.
				string data = null;

				if(_Data != null)
				{
					IHTMLDocument3 doc = (IHTMLDocument3)HTMLDocument;
					data = _Preamble + doc.documentElement.outerHTML;
				}

				return data;
			}
			set
			{
				// Clears every cached field first, so none keeps a value from the previous string
				// if Initialise stops early.
				_Data = value;
				_Preamble = null;
				_Head = null;
				_Body = null;
				_HeadText = null;
				_BodyText = null;

				Initialise(value);
			}
		}

		public string Preamble
		{
			get
			{
				return _Preamble;
			}
		}

		public string Head
		{
			get
			{
				return _Head;
			}
		}

		public string Body
		{
			get
			{
				return _Body;
			}
		}

		public string HeadText
		{
			get
			{
				return _HeadText;
			}
		}

		public string BodyText
		{
			get
			{
				return _BodyText;
			}
		}
	
		/// <summary>
		/// Finds the first element in the whole document with the tag and the exact class name, or
		/// returns a wrapper of null.
		/// </summary>
		public CTransHTMLElement GetElement(string TagName, string ClassName)
		{
			IHTMLElement element = null;

			try
			{
				foreach (IHTMLElement e in ((IHTMLElementCollection)HTMLDocument.all.tags(TagName)))
				{
					if (e.className == ClassName)
					{
						element = e;
						break;
					}
				}
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}

			return new CTransHTMLElement(element);
		}
	}
}
