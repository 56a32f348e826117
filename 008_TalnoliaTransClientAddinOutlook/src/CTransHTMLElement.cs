/*
 * Wraps one MSHTML element, which may be null, and gives access to its markup and text, finds
 * descendant or child elements, and inserts markup or text beside it. Every lookup returns a new
 * wrapper even when nothing matches or the call fails, so callers test IsNull before using the
 * result; failures are logged rather than thrown.
 */
using System;
using System.Diagnostics;

using mshtml;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	public class CTransHTMLElement
	{
		/// <summary>
		/// Position keywords passed as Where to InsertAdjacentHTML and InsertAdjacentText.
		/// </summary>
		public const string CONST_INSERT_BEFOREBEGIN = "beforeBegin";
		public const string CONST_INSERT_AFTERBEGIN = "afterBegin";
		public const string CONST_INSERT_BEFOREEND = "beforeEnd";
		public const string CONST_INSERT_AFTEREND = "afterEnd";

		private IHTMLElement Element;

		public CTransHTMLElement(IHTMLElement Element)
		{
			this.Element = Element;
		}

		/// <summary>
		/// Reads and writes the element's markup with no null check, so the wrapped element must
		/// not be null.
		/// </summary>
		public string Data
		{
			get
			{
				return Element.innerHTML;
			}
			set
			{
				Element.innerHTML = value;
			}
		}

		public string Text
		{
			get
			{
				return Element.innerText;
			}
			set
			{
				Element.innerText = value;
			}
		}

		public bool IsNull()
		{
			return Element == null;
		}

		/// <summary>
		/// Scans every descendant with the given tag and keeps the first whose class name matches
		/// exactly; on a null wrapper the read of Element.all throws inside the try, so the result
		/// is another null wrapper plus a log entry.
		/// </summary>
		public CTransHTMLElement GetElement(string TagName, string ClassName)
		{
			IHTMLElement element = null;

			try
			{
				foreach (IHTMLElement e in ((IHTMLElementCollection)((IHTMLElementCollection)Element.all).tags(TagName)))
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

		/// <summary>
		/// Linear scan of all descendants for the one whose sourceIndex equals Index, the value
		/// GetIndex returns.
		/// </summary>
		public CTransHTMLElement GetElement(int Index)
		{
			IHTMLElement element = null;

			try
			{
				foreach (IHTMLElement e in ((IHTMLElementCollection)Element.all))
				{
					if (e.sourceIndex == Index)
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

		/// <summary>
		/// Works like the tag and class lookup above but searches only direct children.
		/// </summary>
		public CTransHTMLElement GetChildElement(string TagName, string ClassName)
		{
			IHTMLElement element = null;

			try
			{
				foreach (IHTMLElement e in ((IHTMLElementCollection)((IHTMLElementCollection)Element.children).tags(TagName)))
				{
					if(e.className == ClassName)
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

		public int GetIndex()
		{
			return Element.sourceIndex;
		}

		public void InsertAdjacentHTML(string Where, string Data)
		{
			try
			{
				Element.insertAdjacentHTML(Where, Data);
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		public void InsertAdjacentText(string Where, string Data)
		{
			try
			{
				Element.insertAdjacentText(Where, Data);
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}
	}
}
