// Stand-in for the Word object model: the open documents, a document with its text, highlighting,
// bookmarks and document variables, and the in-process clipboard.
//
// File format. Word's own formats can't be read here, so a document is one of two things:
// 1. The stand-in's own format: a UTF-8 XML file, whatever its extension (.doc, .docx, .rtf), whose
//    root element is WordDocument. Each Paragraph element is one paragraph of text, each Variable
//    element one document variable (named by its Name attribute, its text the value), each Bookmark
//    element one bookmark (Name, and Start and End as character positions in the text, where each
//    paragraph is its text and one paragraph mark), and each Highlight element a highlighted run
//    (Start, End and Color, a WdColorIndex name):
//      <WordDocument>
//        <Variable Name="SourceLanguageForWord">0x0809</Variable>
//        <Bookmark Name="Talnolia_DNT1" Start="0" End="4" />
//        <Highlight Start="0" End="4" Color="wdTeal" />
//        <Paragraph>Dear Sir, thank you for your letter.</Paragraph>
//        <Paragraph>Yours faithfully</Paragraph>
//      </WordDocument>
//    Readers that know only Paragraph and Variable (TCC, the translation server stand-in) read it too.
// 2. Any other file is plain text: each line is a paragraph, and there are no variables. A document
//    saved under a .txt name is written as plain text.
// Words are counted from the text: a word is a run of characters between white space that holds
// at least one letter or digit (so a lone dash or bullet is not a word).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
	public enum WdStatistic
	{
		wdStatisticWords = 0
	}

	public enum WdDocumentKind
	{
		wdDocumentNotSpecified = 0,
		wdDocumentEmail = 2
	}

	public enum WdNewDocumentType
	{
		wdNewBlankDocument = 0
	}

	public enum WdOpenFormat
	{
		wdOpenFormatAuto = 0
	}

	public enum WdOriginalFormat
	{
		wdWordDocument = 0
	}

	public enum WdDocumentDirection
	{
		wdLeftToRight = 0
	}

	public enum WdUnits
	{
		wdCharacter = 1
	}

	public enum WdColorIndex
	{
		wdByAuthor = -1,
		wdAuto = 0,
		wdNoHighlight = 0,
		wdBlack = 1,
		wdBlue = 2,
		wdTurquoise = 3,
		wdBrightGreen = 4,
		wdPink = 5,
		wdRed = 6,
		wdYellow = 7,
		wdWhite = 8,
		wdDarkBlue = 9,
		wdTeal = 10,
		wdGreen = 11,
		wdViolet = 12,
		wdDarkRed = 13,
		wdDarkYellow = 14,
		wdGray50 = 15,
		wdGray25 = 16
	}

	/// <summary>
	/// The open documents, in the order they were opened. The Open variants differ only in how many
	/// options they take after the file name (read-only, visibility, ...); the stand-in reads the file and
	/// keeps only the visibility.
	/// </summary>
	public partial class Documents : IEnumerable
	{
		private readonly Application _Application;
		private readonly List<Document> _Items = new List<Document>();
		private int _NewCount;

		internal Documents(Application pApplication)
		{
			_Application = pApplication;
		}

		public int Count
		{
			get { return _Items.Count; }
		}

		internal Document Last
		{
			get { return _Items.Count == 0 ? null : _Items[_Items.Count - 1]; }
		}

		internal void CloseAll()
		{
			_Items.Clear();
		}

		internal void Remove(Document pDocument)
		{
			_Items.Remove(pDocument);
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}

		/// <summary>The document of that full path or name (case-insensitive), or at that position counted from 1; throws when there is none.</summary>
		public Document Item(ref object Index)
		{
			Document document = null;
			if (Index is int)
			{
				int position = (int)Index;
				if (position >= 1 && position <= _Items.Count)
				{
					document = _Items[position - 1];
				}
			}
			else
			{
				string name = Convert.ToString(Index);
				string fullName = name.IndexOfAny(new char[] { '/', '\\' }) >= 0 ? FullPath(name) : name;
				document = _Items.Find(d => string.Equals(d.FullName, fullName, StringComparison.OrdinalIgnoreCase))
					?? _Items.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
			}
			if (document == null)
			{
				throw new ArgumentException("The requested member of the collection does not exist: " + Index + ".");
			}
			return document;
		}

		/// <summary>A new empty document "DocumentN", not saved yet; a visible one becomes the active document. Raises NewDocument.</summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			_NewCount++;
			Document doc = new Document(_Application, new List<string> { "" });
			doc.Name = "Document" + _NewCount;
			doc.FullName = doc.Name;
			doc.ActiveWindow.Visible = !(Visible is bool) || (bool)Visible;
			_Items.Add(doc);
			_Application.OnNewDocument(doc);
			if (doc.ActiveWindow.Visible)
			{
				_Application.Activate(doc);
			}
			return doc;
		}

		/// <summary>The full path of a file name; Windows separators are read as this system's (as Word gives them back).</summary>
		internal static string FullPath(object pFileName)
		{
			return Path.GetFullPath(pFileName.ToString().Replace('\\', Path.DirectorySeparatorChar));
		}

		/// <summary>Opens the file; a document open already is activated (when asked visible) and given back, as in Word.</summary>
		private Document _Open(object pFileName, object pVisible)
		{
			string fullName = FullPath(pFileName);
			Document open = _Items.Find(d => string.Equals(d.FullName, fullName, StringComparison.OrdinalIgnoreCase));
			if (open != null)
			{
				if (!(pVisible is bool) || (bool)pVisible)
				{
					open.ActiveWindow.Visible = true;
					_Application.Activate(open);
				}
				return open;
			}
			Document doc = Document.Load(_Application, fullName);
			doc.ActiveWindow.Visible = !(pVisible is bool) || (bool)pVisible;
			_Items.Add(doc);
			_Application.OnDocumentOpen(doc);
			if (doc.ActiveWindow.Visible)
			{
				_Application.Activate(doc);
			}
			return doc;
		}

		/// <summary>Opens a file (Word 2003's Open, 16 options); Visible is the twelfth.</summary>
		public Document Open(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object Visible, ref object o13, ref object o14, ref object o15, ref object o16)
		{
			return _Open(FileName, Visible);
		}

		/// <summary>Opens a file (Word 2002's Open, 15 options); Visible is the twelfth.</summary>
		public Document Open(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object Visible, ref object o13, ref object o14, ref object o15)
		{
			return _Open(FileName, Visible);
		}

		public Document Open2002(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object Visible, ref object o13, ref object o14, ref object o15)
		{
			return _Open(FileName, Visible);
		}

		public Document Open2000(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object Visible)
		{
			return _Open(FileName, Visible);
		}

		public Document OpenOld(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10)
		{
			return _Open(FileName, true);
		}
	}

	/// <summary>What the Outlook add-in reads of a mail's Word editor document.</summary>
	public partial interface _Document
	{
		Application Application { get; }
	}

	/// <summary>
	/// A document: its text (each paragraph ended by a paragraph mark "\r"), the highlight colour of each
	/// character, its bookmarks, its variables and its selection. Ranges, bookmarks and the selection move
	/// with edits of the text before them.
	/// </summary>
	public partial class Document : _Document
	{
		private const string CONST_ROOT = "WordDocument";
		private readonly Application _Application;
		private readonly StringBuilder _Text = new StringBuilder();
		private readonly List<WdColorIndex> _Highlight = new List<WdColorIndex>();
		private readonly Variables _Variables = new Variables();
		private readonly Bookmarks _Bookmarks;
		private readonly Selection _Selection;
		private readonly Window _Window;
		private readonly List<WeakReference> _Ranges = new List<WeakReference>();
		private bool _Saved = true;

		internal Document(Application pApplication, List<string> pParagraphs)
		{
			_Application = pApplication;
			foreach (string paragraph in pParagraphs)
			{
				_Text.Append(paragraph.Replace("\r", "").Replace("\n", "")).Append('\r');
			}
			_Highlight.AddRange(new WdColorIndex[_Text.Length]);
			_Bookmarks = new Bookmarks(this, null);
			_Selection = new Selection(this);
			_Window = new Window(this);
			Kind = WdDocumentKind.wdDocumentNotSpecified;
		}

		public Application Application
		{
			get { return _Application; }
		}

		/// <summary>The file name (or "DocumentN" before the first save).</summary>
		public string Name { get; internal set; }

		/// <summary>The full path of the file (or the name before the first save).</summary>
		public string FullName { get; internal set; }

		public string Path
		{
			get { return FullName == Name ? "" : System.IO.Path.GetDirectoryName(FullName); }
		}

		/// <summary>
		/// False after any change to the text, highlighting or bookmarks since the last save. Document variables are
		/// saved with the document but, as in Word, changing them alone leaves it Saved.
		/// </summary>
		public bool Saved
		{
			get { return _Saved; }
			set { _Saved = value; }
		}

		/// <summary>True when the file could not be written when it was opened.</summary>
		public bool ReadOnly { get; internal set; }

		/// <summary>wdDocumentEmail for a mail's Word editor document (set by the Outlook host).</summary>
		public WdDocumentKind Kind { get; set; }

		public bool SpellingChecked { get; set; }
		public bool GrammarChecked { get; set; }

		/// <summary>False: the stand-in detects no language of its own.</summary>
		public bool LanguageDetected { get; set; }

		public Window ActiveWindow
		{
			get { return _Window; }
		}

		internal Selection Selection
		{
			get { return _Selection; }
		}

		/// <summary>The whole text of the document.</summary>
		public Range Content
		{
			get { return new Range(this, 0, _Text.Length); }
		}

		public Characters Characters
		{
			get { return Content.Characters; }
		}

		public Bookmarks Bookmarks
		{
			get { return _Bookmarks; }
		}

		public Variables Variables
		{
			get { return _Variables; }
		}

		/// <summary>The range from Start to End (character positions; missing means the start or end of the document).</summary>
		public Range Range(ref object Start, ref object End)
		{
			int start = Start == null || Start == Type.Missing ? 0 : Convert.ToInt32(Start);
			int end = End == null || End == Type.Missing ? _Text.Length : Convert.ToInt32(End);
			return new Range(this, start, end);
		}

		public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
		{
			return Content.ComputeStatistics(Statistic);
		}

		/// <summary>Makes the document's window the active one.</summary>
		public void Activate()
		{
			_Application.Activate(this);
		}

		/// <summary>Saves to FullName; a new document that was never saved can't be (it has no file yet).</summary>
		public void Save()
		{
			if (FullName == Name && !File.Exists(FullName))
			{
				throw new InvalidOperationException("The document " + Name + " has not been saved yet; use SaveAs.");
			}
			_Write(FullName);
		}

		/// <summary>Saves under the new file name (Word 2003's SaveAs, 16 options; only the name is used).</summary>
		public void SaveAs(ref object FileName, ref object FileFormat, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object o12, ref object o13, ref object o14, ref object o15, ref object o16)
		{
			string fullName = Documents.FullPath(FileName);
			_Write(fullName);
			FullName = fullName;
			Name = System.IO.Path.GetFileName(fullName);
			ReadOnly = false;
		}

		/// <summary>Closes the document, saving it first when SaveChanges is true; raises DocumentBeforeClose, whose handlers may cancel.</summary>
		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			if (_Application.OnDocumentBeforeClose(this))
			{
				return;
			}
			if (SaveChanges is bool && (bool)SaveChanges)
			{
				Save();
			}
			_Application.Documents.Remove(this);
			_Application.OnClosed(this);
		}

		/// <summary>Reads a file in the stand-in's format, or as plain text (see the top of this file).</summary>
		internal static Document Load(Application pApplication, string pFileName)
		{
			string text = File.ReadAllText(pFileName);
			List<string> paragraphs = new List<string>();
			XmlDocument xml = null;
			if (text.TrimStart().StartsWith("<"))
			{
				try
				{
					xml = new XmlDocument();
					xml.PreserveWhitespace = true;
					xml.LoadXml(text);
				}
				catch (XmlException)
				{
					xml = null;
				}
			}
			Document doc;
			if (xml != null && xml.DocumentElement.Name == CONST_ROOT)
			{
				foreach (XmlNode node in xml.DocumentElement.SelectNodes("Paragraph"))
				{
					paragraphs.Add(node.InnerText);
				}
				doc = new Document(pApplication, paragraphs.Count == 0 ? new List<string> { "" } : paragraphs);
				foreach (XmlElement node in xml.DocumentElement.SelectNodes("Variable"))
				{
					object value = node.InnerText;
					doc.Variables.Add(node.GetAttribute("Name"), ref value);
				}
				foreach (XmlElement node in xml.DocumentElement.SelectNodes("Highlight"))
				{
					WdColorIndex color;
					if (Enum.TryParse(node.GetAttribute("Color"), out color))
					{
						doc.SetHighlight(doc._Position(node.GetAttribute("Start")), doc._Position(node.GetAttribute("End")), color);
					}
				}
				foreach (XmlElement node in xml.DocumentElement.SelectNodes("Bookmark"))
				{
					doc._Bookmarks.Set(node.GetAttribute("Name"), doc._Position(node.GetAttribute("Start")), doc._Position(node.GetAttribute("End")));
				}
			}
			else
			{
				paragraphs.AddRange(text.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Split('\n'));
				doc = new Document(pApplication, paragraphs);
			}
			doc.FullName = pFileName;
			doc.Name = System.IO.Path.GetFileName(pFileName);
			doc.ReadOnly = (File.GetAttributes(pFileName) & FileAttributes.ReadOnly) != 0;
			doc.Saved = true;
			return doc;
		}

		private int _Position(string pValue)
		{
			int position;
			int.TryParse(pValue, out position);
			return Math.Max(0, Math.Min(position, _Text.Length));
		}

		private void _Write(string pFileName)
		{
			// Every paragraph is written, empty ones at the end too; the final paragraph mark ends the last.
			string[] paragraphs = _Text.ToString(0, _Text.Length - 1).Split('\r');
			if (string.Equals(System.IO.Path.GetExtension(pFileName), ".txt", StringComparison.OrdinalIgnoreCase))
			{
				File.WriteAllText(pFileName, string.Join(Environment.NewLine, paragraphs) + Environment.NewLine);
			}
			else
			{
				XmlDocument xml = new XmlDocument();
				XmlElement root = xml.CreateElement(CONST_ROOT);
				xml.AppendChild(root);
				foreach (Variable variable in _Variables)
				{
					XmlElement node = xml.CreateElement("Variable");
					node.SetAttribute("Name", variable.Name);
					if (!string.IsNullOrEmpty(variable.Value))
					{
						node.InnerText = variable.Value;
					}
					root.AppendChild(node);
				}
				foreach (Bookmark bookmark in _Bookmarks)
				{
					XmlElement node = xml.CreateElement("Bookmark");
					node.SetAttribute("Name", bookmark.Name);
					node.SetAttribute("Start", bookmark.Start.ToString());
					node.SetAttribute("End", bookmark.End.ToString());
					root.AppendChild(node);
				}
				for (int i = 0; i < _Highlight.Count; )
				{
					int start = i;
					while (i < _Highlight.Count && _Highlight[i] == _Highlight[start])
					{
						i++;
					}
					if (_Highlight[start] != WdColorIndex.wdNoHighlight)
					{
						XmlElement node = xml.CreateElement("Highlight");
						node.SetAttribute("Start", start.ToString());
						node.SetAttribute("End", i.ToString());
						node.SetAttribute("Color", _Highlight[start].ToString());
						root.AppendChild(node);
					}
				}
				foreach (string paragraph in paragraphs)
				{
					XmlElement node = xml.CreateElement("Paragraph");
					if (paragraph.Length > 0)
					{
						node.InnerText = paragraph;
					}
					root.AppendChild(node);
				}
				using (XmlTextWriter writer = new XmlTextWriter(pFileName, new UTF8Encoding(false)))
				{
					writer.Formatting = Formatting.Indented;
					xml.Save(writer);
				}
			}
			Saved = true;
		}

		#region The text model, for the ranges and the host window

		/// <summary>Raised after every change of text, highlighting or bookmarks, for the host window.</summary>
		public event EventHandler Changed;

		internal int Length
		{
			get { return _Text.Length; }
		}

		internal string GetText(int pStart, int pEnd)
		{
			return _Text.ToString(pStart, pEnd - pStart);
		}

		/// <summary>The highlight colour of the character at that position, for the host window.</summary>
		public WdColorIndex GetHighlight(int pPosition)
		{
			return _Highlight[pPosition];
		}

		internal void SetHighlight(int pStart, int pEnd, WdColorIndex pColor)
		{
			for (int i = pStart; i < pEnd; i++)
			{
				_Highlight[i] = pColor;
			}
			OnChanged();
		}

		/// <summary>
		/// Replaces the text from pStart to pEnd by pText (highlighted as pHighlight gives, else as the text before
		/// it), keeping the final paragraph mark. Bookmarks, the selection and live ranges after the change move
		/// with it; those covering the replaced text cover the new text.
		/// </summary>
		internal void Replace(int pStart, int pEnd, string pText, IList<WdColorIndex> pHighlight)
		{
			pText = (pText ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
			// As in Word, the final paragraph mark stays and the text keeps its own paragraph marks.
			pEnd = Math.Min(pEnd, _Text.Length - 1);
			pStart = Math.Min(pStart, pEnd);
			WdColorIndex before = pStart > 0 ? _Highlight[pStart - 1] : WdColorIndex.wdNoHighlight;
			_Text.Remove(pStart, pEnd - pStart).Insert(pStart, pText);
			_Highlight.RemoveRange(pStart, pEnd - pStart);
			WdColorIndex[] colors = new WdColorIndex[pText.Length];
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = pHighlight != null && i < pHighlight.Count ? pHighlight[i] : before;
			}
			_Highlight.InsertRange(pStart, colors);
			int newEnd = pStart + pText.Length;
			int delta = pText.Length - (pEnd - pStart);
			Func<int, int> moveStart = p => p >= pEnd ? p + delta : (p > pStart ? pStart : p);
			Func<int, int> moveEnd = p => p > pEnd || (p == pEnd && pEnd > pStart) ? p + delta : (p > pStart ? newEnd : p);
			_Bookmarks.Move(moveStart, moveEnd);
			_Selection.Move(moveStart, moveEnd);
			_Ranges.RemoveAll(w => !w.IsAlive);
			foreach (WeakReference reference in _Ranges)
			{
				Range range = reference.Target as Range;
				if (range != null)
				{
					range.Move(moveStart, moveEnd);
				}
			}
			_Saved = false;
			OnChanged();
		}

		internal void Track(Range pRange)
		{
			_Ranges.Add(new WeakReference(pRange));
		}

		internal void OnChanged()
		{
			EventHandler changed = Changed;
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		internal void Touch()
		{
			_Saved = false;
			OnChanged();
		}

		#endregion
	}

	/// <summary>
	/// The clipboard of the stand-in: Copy and Paste of ranges and the selection go through it, in this
	/// process, with the text, its highlighting and the bookmarks wholly inside the copied text.
	/// </summary>
	internal static class ClipboardStore
	{
		internal static string Text { get; private set; }
		internal static WdColorIndex[] Highlight { get; private set; }
		internal static List<KeyValuePair<string, int[]>> Bookmarks { get; private set; }

		internal static void Copy(Document pDocument, int pStart, int pEnd)
		{
			Text = pDocument.GetText(pStart, pEnd);
			Highlight = new WdColorIndex[pEnd - pStart];
			for (int i = pStart; i < pEnd; i++)
			{
				Highlight[i - pStart] = pDocument.GetHighlight(i);
			}
			Bookmarks = new List<KeyValuePair<string, int[]>>();
			foreach (Bookmark bookmark in pDocument.Bookmarks)
			{
				if (bookmark.Start >= pStart && bookmark.End <= pEnd)
				{
					Bookmarks.Add(new KeyValuePair<string, int[]>(bookmark.Name, new int[] { bookmark.Start - pStart, bookmark.End - pStart }));
				}
			}
		}

		/// <summary>Replaces the text from pStart to pEnd by the clipboard's; returns the end of the pasted text.</summary>
		internal static int Paste(Document pDocument, int pStart, int pEnd)
		{
			if (Text == null)
			{
				throw new InvalidOperationException("The clipboard is empty.");
			}
			pDocument.Replace(pStart, pEnd, Text, Highlight);
			int end = Math.Min(pStart + Text.Length, pDocument.Length);
			foreach (KeyValuePair<string, int[]> bookmark in Bookmarks)
			{
				if (!pDocument.Bookmarks.Exists(bookmark.Key))
				{
					pDocument.Bookmarks.Set(bookmark.Key, Math.Min(pStart + bookmark.Value[0], end), Math.Min(pStart + bookmark.Value[1], end));
				}
			}
			return end;
		}
	}
}
