// Stand-in for mshtml (see HTMLDocumentClass.cs): the document interface HTMLDocument and the element classes the
// Internet Explorer toolbar (005) casts to and matches by their class names when it rewrites a page's addresses.
// href and src are the attribute values as written in the page (the browser would give them made absolute), so a
// relative address reads as relative; setting one writes the attribute, and outerHTML then serialises the change.
using System;
using System.Collections.Generic;
using HtmlAgilityPack;

namespace mshtml
{
	public interface HTMLDocument : IHTMLDocument2, IHTMLDocument3
	{
		/// <summary>The character set the page declares in a meta element (lower case), "" when it declares none.</summary>
		string charset { get; set; }
		IHTMLElementCollection images { get; }
		IHTMLElementCollection links { get; }
		HTMLStyleSheetsCollection styleSheets { get; }
	}

	/// <summary>The page's style sheets: its style elements and stylesheet links, in document order.</summary>
	public class HTMLStyleSheetsCollection
	{
		private readonly List<IHTMLElement> _Sheets = new List<IHTMLElement>();

		internal HTMLStyleSheetsCollection(IEnumerable<IHTMLElement> pSheets)
		{
			_Sheets.AddRange(pSheets);
		}

		public int length
		{
			get { return _Sheets.Count; }
		}

		public object item(ref object pvarIndex)
		{
			int index = Convert.ToInt32(pvarIndex);
			return index >= 0 && index < _Sheets.Count ? _Sheets[index] : null;
		}
	}

	public partial class HTMLDocumentClass : HTMLDocument
	{
		public string charset
		{
			get
			{
				string value = _CharsetMeta(out _);
				return value == null ? "" : value.ToLowerInvariant();
			}
			set
			{
				string attribute;
				HtmlNode meta = _CharsetMetaNode(out attribute);
				if (meta == null)
					return;
				string content = meta.GetAttributeValue(attribute, "");
				if (attribute == "charset")
					meta.SetAttributeValue("charset", value);
				else
					meta.SetAttributeValue("content", content.Substring(0, content.ToLowerInvariant().IndexOf("charset=") + 8) + value);
			}
		}

		public IHTMLElementCollection images
		{
			get { return new HTMLElementCollection(this, Document.DocumentNode.Descendants("img")); }
		}

		public IHTMLElementCollection links
		{
			get
			{
				List<HtmlNode> links = new List<HtmlNode>();
				foreach (HtmlNode node in Document.DocumentNode.Descendants())
					if ((node.Name == "a" || node.Name == "area") && node.Attributes["href"] != null) links.Add(node);
				return new HTMLElementCollection(this, links);
			}
		}

		public HTMLStyleSheetsCollection styleSheets
		{
			get
			{
				List<IHTMLElement> sheets = new List<IHTMLElement>();
				foreach (HtmlNode node in Document.DocumentNode.Descendants())
					if (node.Name == "style" || (node.Name == "link" && node.GetAttributeValue("rel", "").ToLowerInvariant() == "stylesheet"))
						sheets.Add(HTMLElementNode.Create(this, node));
				return new HTMLStyleSheetsCollection(sheets);
			}
		}

		private string _CharsetMeta(out string pAttribute)
		{
			HtmlNode meta = _CharsetMetaNode(out pAttribute);
			if (meta == null)
				return null;
			string value = meta.GetAttributeValue(pAttribute, "");
			return pAttribute == "charset" ? value.Trim() : value.Substring(value.ToLowerInvariant().IndexOf("charset=") + 8).Trim();
		}

		/// <summary>The meta element declaring the character set, by its charset attribute or its content type.</summary>
		private HtmlNode _CharsetMetaNode(out string pAttribute)
		{
			foreach (HtmlNode meta in Document.DocumentNode.Descendants("meta"))
			{
				pAttribute = meta.Attributes["charset"] != null ? "charset" : "content";
				if (pAttribute == "charset" || meta.GetAttributeValue("content", "").ToLowerInvariant().Contains("charset="))
					return meta;
			}
			pAttribute = null;
			return null;
		}
	}

	public partial class HTMLElementNode
	{
		/// <summary>The element as the class the browser gives elements of its tag (a plain element for the others).</summary>
		internal static HTMLElementNode Create(HTMLDocumentClass pOwner, HtmlNode pNode)
		{
			switch (pNode.Name)
			{
				case "a": return new HTMLAnchorElementClass(pOwner, pNode);
				case "img": return new HTMLImgClass(pOwner, pNode);
				case "script": return new HTMLScriptElementClass(pOwner, pNode);
				case "iframe": return new HTMLIFrameClass(pOwner, pNode);
				case "input": return new HTMLInputElementClass(pOwner, pNode);
				case "link": return new HTMLLinkElementClass(pOwner, pNode);
				case "style": return new HTMLStyleElementClass(pOwner, pNode);
				default: return new HTMLElementNode(pOwner, pNode);
			}
		}

		/// <summary>An address attribute as written, "" when the element has none.</summary>
		internal string GetAddress(string pName)
		{
			return Node.GetAttributeValue(pName, "");
		}

		/// <summary>Writes an address attribute; an empty address is not added to an element that has none.</summary>
		internal void SetAddress(string pName, string pValue)
		{
			if (Node.Attributes[pName] != null || !string.IsNullOrEmpty(pValue))
				Node.SetAttributeValue(pName, pValue ?? "");
		}
	}

	public class HTMLAnchorElementClass : HTMLElementNode
	{
		internal HTMLAnchorElementClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string href { get { return GetAddress("href"); } set { SetAddress("href", value); } }
	}

	public class HTMLLinkElementClass : HTMLElementNode
	{
		internal HTMLLinkElementClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string href { get { return GetAddress("href"); } set { SetAddress("href", value); } }
	}

	public class HTMLImgClass : HTMLElementNode
	{
		internal HTMLImgClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string src { get { return GetAddress("src"); } set { SetAddress("src", value); } }
	}

	public class HTMLScriptElementClass : HTMLElementNode
	{
		internal HTMLScriptElementClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string src { get { return GetAddress("src"); } set { SetAddress("src", value); } }
	}

	public class HTMLIFrameClass : HTMLElementNode
	{
		internal HTMLIFrameClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string src { get { return GetAddress("src"); } set { SetAddress("src", value); } }
	}

	public class HTMLInputElementClass : HTMLElementNode
	{
		internal HTMLInputElementClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
		public string src { get { return GetAddress("src"); } set { SetAddress("src", value); } }
	}

	public class HTMLStyleElementClass : HTMLElementNode
	{
		internal HTMLStyleElementClass(HTMLDocumentClass pOwner, HtmlNode pNode) : base(pOwner, pNode) { }
	}
}
