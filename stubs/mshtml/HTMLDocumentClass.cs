// Stand-in for mshtml, the HTML document object model of the Windows browser engine, which can't be had here.
// Only the members the project calls: a document that is written and closed, its body, head and elements, their
// text, markup and attributes. Parsing is done by HtmlAgilityPack; this file only shapes its tree the way the
// callers expect (an html element holding a head and a body, upper-case tag names, innerText as rendered text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace mshtml
{
	public partial interface IHTMLDocument2
	{
		void write(params object[] psarray);
		void close();
		IHTMLElement body { get; }
		IHTMLElementCollection all { get; }
		IHTMLElementCollection anchors { get; }
		string readyState { get; }
		IHTMLElement createElement(string eTag);
	}

	public interface IHTMLDocument3
	{
		IHTMLElement documentElement { get; }
	}

	public partial interface IHTMLElement
	{
		string innerText { get; set; }
		string innerHTML { get; set; }
		string outerHTML { get; }
		string className { get; set; }
		int sourceIndex { get; }
		object all { get; }
		object children { get; }
		object getAttribute(string strAttributeName, int lFlags = 0);
		void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 0);
		void insertAdjacentHTML(string where, string html);
		void insertAdjacentText(string where, string text);
	}

	public interface IHTMLDOMNode
	{
		IHTMLDOMNode replaceNode(IHTMLDOMNode replacement);
	}

	public interface IHTMLElementCollection : IEnumerable
	{
		object item(object name, object index);
		object tags(object tagName);
	}

	/// <summary>
	/// A document: what is written is kept until close(); a write after close() starts a new document, as in the
	/// browser. Each write parses everything written so far, so the body can be read before close().
	/// </summary>
	public partial class HTMLDocumentClass : IHTMLDocument2, IHTMLDocument3
	{
		private readonly StringBuilder _Source = new StringBuilder();
		private bool _Closed = true;
		private HtmlDocument _Document;

		public HTMLDocumentClass()
		{
			_Parse();
		}

		/// <summary>
		/// Strings are written as they are; byte arrays (what the callers hand over) are read as UTF-16.
		/// </summary>
		public void write(params object[] psarray)
		{
			if (_Closed)
			{
				_Source.Length = 0;
				_Closed = false;
			}
			foreach (object item in psarray)
			{
				byte[] bytes = item as byte[];
				if (bytes != null)
					_Source.Append(Encoding.Unicode.GetString(bytes).TrimStart('\uFEFF'));
				else if (item != null)
					_Source.Append(item.ToString());
			}
			_Parse();
		}

		public void close()
		{
			_Closed = true;
		}

		public string readyState
		{
			get { return _Closed ? "complete" : "interactive"; }
		}

		public IHTMLElement documentElement
		{
			get { return new HTMLElementNode(this, _Document.DocumentNode.Element("html")); }
		}

		public IHTMLElement body
		{
			get { return new HTMLElementNode(this, _Document.DocumentNode.Element("html").Element("body")); }
		}

		public IHTMLElementCollection all
		{
			get { return new HTMLElementCollection(this, _Document.DocumentNode.Descendants()); }
		}

		/// <summary>Anchors are the a elements that carry a name.</summary>
		public IHTMLElementCollection anchors
		{
			get
			{
				List<HtmlNode> anchors = new List<HtmlNode>();
				foreach (HtmlNode node in _Document.DocumentNode.Descendants("a"))
					if (node.Attributes["name"] != null) anchors.Add(node);
				return new HTMLElementCollection(this, anchors);
			}
		}

		public IHTMLElement createElement(string eTag)
		{
			return new HTMLElementNode(this, _Document.CreateElement(eTag.ToLowerInvariant()));
		}

		internal HtmlDocument Document
		{
			get { return _Document; }
		}

		/// <summary>
		/// Parses the source and completes it to html/head/body: content outside a body goes into one.
		/// </summary>
		private void _Parse()
		{
			_Document = new HtmlDocument();
			_Document.LoadHtml(_Source.ToString());
			HtmlNode root = _Document.DocumentNode;

			HtmlNode html = root.Element("html");
			if (html == null)
			{
				html = _Document.CreateElement("html");
				_MoveChildren(root, html, null);
				root.AppendChild(html);
			}
			HtmlNode head = html.Element("head");
			HtmlNode body = html.Element("body");
			if (body == null)
			{
				body = _Document.CreateElement("body");
				_MoveChildren(html, body, head);
				html.AppendChild(body);
			}
			if (head == null)
			{
				head = _Document.CreateElement("head");
				html.PrependChild(head);
			}
		}

		private static void _MoveChildren(HtmlNode from, HtmlNode to, HtmlNode except)
		{
			foreach (HtmlNode child in new List<HtmlNode>(from.ChildNodes))
			{
				if (child == except || (child.NodeType == HtmlNodeType.Comment && from.NodeType == HtmlNodeType.Document))
					continue;
				child.Remove();
				to.AppendChild(child);
			}
		}
	}

	/// <summary>
	/// One element of a document. Several of these may stand for the same node; they agree, since all state is
	/// in the node.
	/// </summary>
	public partial class HTMLElementNode : IHTMLElement, IHTMLDOMNode
	{
		private static readonly HashSet<string> _BlockTags = new HashSet<string>(new string[] {
			"address", "article", "aside", "blockquote", "center", "dd", "div", "dl", "dt", "fieldset", "footer",
			"form", "h1", "h2", "h3", "h4", "h5", "h6", "header", "hr", "li", "main", "nav", "ol", "p", "pre",
			"section", "table", "tr", "title", "ul" });
		private static readonly Regex _WhiteSpace = new Regex(@"\s+");

		private readonly HTMLDocumentClass _Owner;
		internal readonly HtmlNode Node;

		internal HTMLElementNode(HTMLDocumentClass pOwner, HtmlNode pNode)
		{
			_Owner = pOwner;
			Node = pNode;
		}

		/// <summary>
		/// The text as the browser shows it: no script or style, entities decoded, white space collapsed, a line
		/// break for br and around block elements.
		/// </summary>
		public string innerText
		{
			get
			{
				StringBuilder text = new StringBuilder();
				_AppendText(Node, text);
				return Regex.Replace(text.ToString(), " {2,}", " ").Trim();
			}
			set
			{
				Node.RemoveAllChildren();
				Node.AppendChild(_Owner.Document.CreateTextNode(HtmlDocument.HtmlEncode(value ?? "")));
			}
		}

		public string innerHTML
		{
			get { return Node.InnerHtml; }
			set { Node.InnerHtml = value ?? ""; }
		}

		public string outerHTML
		{
			get { return Node.OuterHtml; }
		}

		public string className
		{
			get { return Node.GetAttributeValue("class", null); }
			set { Node.SetAttributeValue("class", value); }
		}

		/// <summary>The element's place among all elements of the document.</summary>
		public int sourceIndex
		{
			get
			{
				int index = 0;
				foreach (HtmlNode node in _Owner.Document.DocumentNode.Descendants())
				{
					if (node == Node) return index;
					if (node.NodeType == HtmlNodeType.Element) index++;
				}
				return -1;
			}
		}

		public object all
		{
			get { return new HTMLElementCollection(_Owner, Node.Descendants()); }
		}

		public object children
		{
			get { return new HTMLElementCollection(_Owner, Node.ChildNodes); }
		}

		public object getAttribute(string strAttributeName, int lFlags = 0)
		{
			HtmlAttribute attribute = Node.Attributes[strAttributeName];
			return attribute == null ? null : HtmlEntity.DeEntitize(attribute.Value);
		}

		public void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 0)
		{
			Node.SetAttributeValue(strAttributeName, Convert.ToString(AttributeValue));
		}

		/// <summary>where is beforeBegin, afterBegin, beforeEnd or afterEnd (any case).</summary>
		public void insertAdjacentHTML(string where, string html)
		{
			HtmlNode holder = _Owner.Document.CreateElement("div");
			holder.InnerHtml = html ?? "";
			List<HtmlNode> nodes = new List<HtmlNode>(holder.ChildNodes);
			foreach (HtmlNode node in nodes) node.Remove();

			HtmlNode parent = Node.ParentNode;
			switch ((where ?? "").ToLowerInvariant())
			{
				case "beforebegin":
					foreach (HtmlNode node in nodes) parent.InsertBefore(node, Node);
					break;
				case "afterbegin":
					HtmlNode first = Node.FirstChild;
					foreach (HtmlNode node in nodes)
					{
						if (first == null) Node.AppendChild(node);
						else Node.InsertBefore(node, first);
					}
					break;
				case "beforeend":
					foreach (HtmlNode node in nodes) Node.AppendChild(node);
					break;
				case "afterend":
					HtmlNode after = Node;
					foreach (HtmlNode node in nodes)
					{
						parent.InsertAfter(node, after);
						after = node;
					}
					break;
				default:
					throw new ArgumentException("Invalid position: " + where);
			}
		}

		public void insertAdjacentText(string where, string text)
		{
			insertAdjacentHTML(where, HtmlDocument.HtmlEncode(text ?? ""));
		}

		public IHTMLDOMNode replaceNode(IHTMLDOMNode replacement)
		{
			HtmlNode newNode = ((HTMLElementNode)replacement).Node;
			Node.ParentNode.ReplaceChild(newNode, Node);
			return this;
		}

		private static void _AppendText(HtmlNode pNode, StringBuilder pText)
		{
			foreach (HtmlNode child in pNode.ChildNodes)
			{
				if (child.NodeType == HtmlNodeType.Text)
				{
					pText.Append(_WhiteSpace.Replace(HtmlEntity.DeEntitize(((HtmlTextNode)child).Text), " "));
				}
				else if (child.NodeType == HtmlNodeType.Element)
				{
					string name = child.Name.ToLowerInvariant();
					if (name == "script" || name == "style")
						continue;
					if (name == "br")
					{
						pText.Append("\r\n");
						continue;
					}
					bool block = _BlockTags.Contains(name);
					if (block) _NewLine(pText);
					_AppendText(child, pText);
					if (block) _NewLine(pText);
					else if (name == "td" || name == "th") pText.Append(' ');
				}
			}
		}

		private static void _NewLine(StringBuilder pText)
		{
			int length = pText.Length;
			if (length > 0 && !(length >= 2 && pText[length - 2] == '\r' && pText[length - 1] == '\n'))
				pText.Append("\r\n");
		}
	}

	/// <summary>
	/// Elements in document order; item takes an index, or an id or name (then index picks among the matches).
	/// </summary>
	internal class HTMLElementCollection : IHTMLElementCollection
	{
		private readonly HTMLDocumentClass _Owner;
		private readonly List<HtmlNode> _Nodes = new List<HtmlNode>();

		internal HTMLElementCollection(HTMLDocumentClass pOwner, IEnumerable<HtmlNode> pNodes)
		{
			_Owner = pOwner;
			foreach (HtmlNode node in pNodes)
				if (node.NodeType == HtmlNodeType.Element) _Nodes.Add(node);
		}

		public object item(object name, object index)
		{
			string key = name as string;
			int position;
			if (key == null || int.TryParse(key, out position))
			{
				position = Convert.ToInt32(name);
				return position >= 0 && position < _Nodes.Count ? new HTMLElementNode(_Owner, _Nodes[position]) : null;
			}

			List<HtmlNode> matches = _Nodes.FindAll(n => n.GetAttributeValue("id", null) == key || n.GetAttributeValue("name", null) == key);
			if (index != null && !(index is string))
			{
				position = Convert.ToInt32(index);
				return position >= 0 && position < matches.Count ? new HTMLElementNode(_Owner, matches[position]) : null;
			}
			if (matches.Count == 0) return null;
			if (matches.Count == 1) return new HTMLElementNode(_Owner, matches[0]);
			return new HTMLElementCollection(_Owner, matches);
		}

		public object tags(object tagName)
		{
			string name = Convert.ToString(tagName);
			return new HTMLElementCollection(_Owner, _Nodes.FindAll(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase)));
		}

		public IEnumerator GetEnumerator()
		{
			foreach (HtmlNode node in _Nodes)
				yield return HTMLElementNode.Create(_Owner, node);
		}
	}
}
