// Stand-in for mshtml's text ranges and selection (IHTMLTxtRange, IHTMLSelectionObject, IHTMLBodyElement) and
// the element style the Outlook add-in's do-not-translate marking uses in a compose window's HTML editor. A range
// is a stretch of the body's text (its text nodes in document order, entities decoded); CreateBookmark wraps it in
// a named anchor, UnBookmark takes the anchors in it away. A host sets the user's selection with select().
using System;
using System.Collections.Generic;
using System.Text;
using HtmlAgilityPack;

namespace mshtml
{
	public partial interface IHTMLDocument2
	{
		IHTMLSelectionObject selection { get; }
	}

	public partial interface IHTMLElement
	{
		IHTMLStyle style { get; }
		bool removeAttribute(string strAttributeName, int lFlags = 1);
	}

	public interface IHTMLStyle
	{
		string background { get; set; }
	}

	public interface IHTMLBodyElement
	{
		IHTMLTxtRange createTextRange();
	}

	public interface IHTMLSelectionObject
	{
		object createRange();
	}

	public partial interface IHTMLTxtRange
	{
		string text { get; }
		string htmlText { get; }
		void moveToElementText(IHTMLElement element);
		bool inRange(IHTMLTxtRange range);
		int compareEndPoints(string how, IHTMLTxtRange sourceRange);
		bool execCommand(string cmdID, bool showUI = false, object value = null);
		bool findText(string String, int count = 0, int Flags = 0);
		void select();
	}

	public partial class HTMLDocumentClass
	{
		private int _SelectionStart;
		private int _SelectionEnd;

		/// <summary>The user's selection (empty, at the start of the body, until a range is selected).</summary>
		public IHTMLSelectionObject selection
		{
			get { return new HTMLSelection(this, _SelectionStart, _SelectionEnd); }
		}

		internal void Select(int pStart, int pEnd)
		{
			_SelectionStart = pStart;
			_SelectionEnd = pEnd;
		}

		/// <summary>The body's text nodes in order with where each starts in the body's text.</summary>
		internal List<KeyValuePair<int, HtmlTextNode>> TextNodes(out string pText)
		{
			List<KeyValuePair<int, HtmlTextNode>> nodes = new List<KeyValuePair<int, HtmlTextNode>>();
			StringBuilder text = new StringBuilder();
			foreach (HtmlNode node in ((HTMLElementNode)body).Node.Descendants())
			{
				if (node.NodeType == HtmlNodeType.Text && node.ParentNode.Name != "script" && node.ParentNode.Name != "style")
				{
					nodes.Add(new KeyValuePair<int, HtmlTextNode>(text.Length, (HtmlTextNode)node));
					text.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
				}
			}
			pText = text.ToString();
			return nodes;
		}
	}

	partial class HTMLElementNode : IHTMLBodyElement
	{
		public IHTMLStyle style
		{
			get { return new HTMLStyle(Node); }
		}

		public bool removeAttribute(string strAttributeName, int lFlags = 1)
		{
			if (Node.Attributes[strAttributeName] == null)
				return false;
			Node.Attributes.Remove(strAttributeName);
			return true;
		}

		public IHTMLTxtRange createTextRange()
		{
			string text;
			_Owner.TextNodes(out text);
			return new HTMLTxtRange(_Owner, 0, text.Length);
		}
	}

	/// <summary>The style attribute's background.</summary>
	internal class HTMLStyle : IHTMLStyle
	{
		private readonly HtmlNode _Node;

		internal HTMLStyle(HtmlNode pNode)
		{
			_Node = pNode;
		}

		public string background
		{
			get
			{
				foreach (string part in _Node.GetAttributeValue("style", "").Split(';'))
					if (part.Trim().StartsWith("background", StringComparison.OrdinalIgnoreCase) && part.Contains(":"))
						return part.Substring(part.IndexOf(':') + 1).Trim();
				return "";
			}
			set { _Node.SetAttributeValue("style", "BACKGROUND: " + value); }
		}
	}

	internal class HTMLSelection : IHTMLSelectionObject
	{
		private readonly HTMLDocumentClass _Owner;
		private readonly int _Start;
		private readonly int _End;

		internal HTMLSelection(HTMLDocumentClass pOwner, int pStart, int pEnd)
		{
			_Owner = pOwner;
			_Start = pStart;
			_End = pEnd;
		}

		public object createRange()
		{
			return new HTMLTxtRange(_Owner, _Start, _End);
		}
	}

	/// <summary>A stretch [Start, End) of the body's text.</summary>
	internal partial class HTMLTxtRange : IHTMLTxtRange
	{
		private readonly HTMLDocumentClass _Owner;
		internal int Start;
		internal int End;

		internal HTMLTxtRange(HTMLDocumentClass pOwner, int pStart, int pEnd)
		{
			_Owner = pOwner;
			Start = pStart;
			End = pEnd;
		}

		public string text
		{
			get
			{
				string all;
				_Owner.TextNodes(out all);
				int start = Math.Min(Start, all.Length);
				return all.Substring(start, Math.Min(End, all.Length) - start);
			}
		}

		public string htmlText
		{
			get { return HtmlDocument.HtmlEncode(text); }
		}

		public void moveToElementText(IHTMLElement element)
		{
			HtmlNode target = ((HTMLElementNode)element).Node;
			string all;
			Start = End = -1;
			foreach (KeyValuePair<int, HtmlTextNode> pair in _Owner.TextNodes(out all))
			{
				if (_IsInside(pair.Value, target))
				{
					if (Start < 0) Start = pair.Key;
					End = pair.Key + HtmlEntity.DeEntitize(pair.Value.Text).Length;
				}
			}
			if (Start < 0)
				throw new ArgumentException("The element holds no text.");
		}

		public bool inRange(IHTMLTxtRange range)
		{
			HTMLTxtRange other = (HTMLTxtRange)range;
			return Start <= other.Start && other.End <= End;
		}

		/// <summary>how is StartToStart, StartToEnd, EndToStart or EndToEnd: this range's point against the other's.</summary>
		public int compareEndPoints(string how, IHTMLTxtRange sourceRange)
		{
			HTMLTxtRange other = (HTMLTxtRange)sourceRange;
			string h = how.ToLowerInvariant();
			int mine = h.StartsWith("start") ? Start : End;
			int theirs = h.EndsWith("tostart") ? other.Start : other.End;
			return Math.Sign(mine - theirs);
		}

		public bool findText(string String, int count = 0, int Flags = 0)
		{
			int found = text.IndexOf(String, StringComparison.OrdinalIgnoreCase);
			if (found < 0 || String.Length == 0)
				return false;
			Start += found;
			End = Start + String.Length;
			return true;
		}

		public void select()
		{
			_Owner.Select(Start, End);
		}

		/// <summary>
		/// CreateBookmark wraps the range in &lt;a name="value"&gt; (a value with a quote goes on as further
		/// attributes, as the callers write a style that way); UnBookmark takes the named anchors that meet the
		/// range away and keeps their text.
		/// </summary>
		public bool execCommand(string cmdID, bool showUI = false, object value = null)
		{
			switch ((cmdID ?? "").ToLowerInvariant())
			{
				case "createbookmark":
					return _Bookmark(Convert.ToString(value));
				case "unbookmark":
					return _UnBookmark();
			}
			return false;
		}

		private bool _Bookmark(string pValue)
		{
			if (End <= Start)
				return false;
			_Split(Start);
			_Split(End);
			List<HtmlTextNode> inside = new List<HtmlTextNode>();
			string all;
			foreach (KeyValuePair<int, HtmlTextNode> pair in _Owner.TextNodes(out all))
			{
				int length = HtmlEntity.DeEntitize(pair.Value.Text).Length;
				if (length > 0 && pair.Key >= Start && pair.Key + length <= End) inside.Add(pair.Value);
			}
			if (inside.Count == 0)
				return false;

			// One anchor round the run when the text is under one parent, else one round each piece of text.
			bool oneParent = inside.TrueForAll(n => n.ParentNode == inside[0].ParentNode);
			foreach (HtmlTextNode node in oneParent ? new List<HtmlTextNode> { inside[0] } : inside)
			{
				HtmlNode last = oneParent ? inside[inside.Count - 1] : node;
				HtmlNode anchor = HtmlNode.CreateNode("<a" + _Attributes(pValue) + "></a>");
				HtmlNode parent = node.ParentNode;
				parent.InsertBefore(anchor, node);
				HtmlNode move = node;
				while (move != null)
				{
					HtmlNode next = move.NextSibling;
					move.Remove();
					anchor.AppendChild(move);
					if (move == last) break;
					move = next;
				}
			}
			return true;
		}

		private static string _Attributes(string pValue)
		{
			int quote = pValue.IndexOf('"');
			string name = quote < 0 ? pValue : pValue.Substring(0, quote);
			string rest = quote < 0 ? "" : " " + pValue.Substring(quote + 1);
			return " name=\"" + HtmlDocument.HtmlEncode(name) + "\"" + rest;
		}

		private bool _UnBookmark()
		{
			bool removed = false;
			string all;
			List<KeyValuePair<int, HtmlTextNode>> nodes = _Owner.TextNodes(out all);
			foreach (HtmlNode anchor in new List<HtmlNode>(((HTMLElementNode)_Owner.body).Node.Descendants("a")))
			{
				if (anchor.Attributes["name"] == null)
					continue;
				foreach (KeyValuePair<int, HtmlTextNode> pair in nodes)
				{
					int length = HtmlEntity.DeEntitize(pair.Value.Text).Length;
					if (_IsInside(pair.Value, anchor) && pair.Key < Math.Max(End, Start + 1) && pair.Key + length > Start)
					{
						foreach (HtmlNode child in new List<HtmlNode>(anchor.ChildNodes))
						{
							child.Remove();
							anchor.ParentNode.InsertBefore(child, anchor);
						}
						anchor.Remove();
						removed = true;
						break;
					}
				}
			}
			return removed;
		}

		/// <summary>
		/// Splits the text node that holds the offset inside it, so that a text node starts there. The text is
		/// re-encoded, so the split does not cut an entity.
		/// </summary>
		private void _Split(int pOffset)
		{
			string all;
			foreach (KeyValuePair<int, HtmlTextNode> pair in _Owner.TextNodes(out all))
			{
				string text = HtmlEntity.DeEntitize(pair.Value.Text);
				int at = pOffset - pair.Key;
				if (at <= 0 || at >= text.Length)
					continue;
				HtmlDocument document = pair.Value.OwnerDocument;
				pair.Value.ParentNode.InsertBefore(document.CreateTextNode(HtmlDocument.HtmlEncode(text.Substring(0, at))), pair.Value);
				pair.Value.ParentNode.ReplaceChild(document.CreateTextNode(HtmlDocument.HtmlEncode(text.Substring(at))), pair.Value);
				return;
			}
		}

		private static bool _IsInside(HtmlNode pNode, HtmlNode pAncestor)
		{
			for (HtmlNode node = pNode; node != null; node = node.ParentNode)
				if (node == pAncestor) return true;
			return false;
		}
	}
}
