// Stand-in for the Word object model: ranges of a document's text, the selection, characters, words
// and Find. A range is two character positions in its document; it moves with edits before it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>A part of a document's text, from Start to End.</summary>
	public partial class Range
	{
		private readonly Document _Document;
		private int _Start;
		private int _End;
		private Find _Find;

		internal Range(Document pDocument, int pStart, int pEnd)
		{
			_Document = pDocument;
			SetRange(pStart, pEnd);
			pDocument.Track(this);
		}

		public Document Document
		{
			get { return _Document; }
		}

		public int Start
		{
			get { return _Start; }
			set { SetRange(value, Math.Max(value, _End)); }
		}

		public int End
		{
			get { return _End; }
			set { SetRange(Math.Min(_Start, value), value); }
		}

		/// <summary>Sets both ends, kept within the document.</summary>
		public void SetRange(int Start, int End)
		{
			_Start = Math.Max(0, Math.Min(Start, _Document.Length));
			_End = Math.Max(_Start, Math.Min(End, _Document.Length));
		}

		internal void Move(Func<int, int> pMoveStart, Func<int, int> pMoveEnd)
		{
			int start = pMoveStart(_Start);
			_End = Math.Max(start, pMoveEnd(_End));
			_Start = start;
		}

		/// <summary>The text of the range; setting it replaces the text, and the range then covers the new text.</summary>
		public string Text
		{
			get { return _Document.GetText(_Start, _End); }
			set
			{
				int start = _Start;
				_Document.Replace(_Start, _End, value, null);
				SetRange(start, start + Math.Min((value ?? "").Length, _Document.Length - start));
			}
		}

		/// <summary>The highlight colour of the range's characters; (WdColorIndex)9999999 when they differ.</summary>
		public WdColorIndex HighlightColorIndex
		{
			get
			{
				if (_Start == _End)
				{
					return _Start < _Document.Length ? _Document.GetHighlight(_Start) : WdColorIndex.wdNoHighlight;
				}
				WdColorIndex color = _Document.GetHighlight(_Start);
				for (int i = _Start + 1; i < _End; i++)
				{
					if (_Document.GetHighlight(i) != color)
					{
						return (WdColorIndex)9999999;
					}
				}
				return color;
			}
			set { _Document.SetHighlight(_Start, _End, value); _Document.Touch(); }
		}

		public Characters Characters
		{
			get { return new Characters(_Document, _Start, _End); }
		}

		/// <summary>The language of the text; none, as the stand-in detects none (see Document.LanguageDetected).</summary>
		public WdLanguageID LanguageID { get; set; }

		public Words Words
		{
			get { return new Words(_Document, _Start, _End); }
		}

		/// <summary>The bookmarks that overlap the range (or hold its position, when it is empty).</summary>
		public Bookmarks Bookmarks
		{
			get { return new Bookmarks(_Document, this); }
		}

		/// <summary>A new range over the same text, which moves on its own.</summary>
		public Range Duplicate
		{
			get { return new Range(_Document, _Start, _End); }
		}

		public Find Find
		{
			get
			{
				if (_Find == null)
				{
					_Find = new Find(this);
				}
				return _Find;
			}
		}

		/// <summary>The number of words (see Document.cs for what a word is).</summary>
		public int ComputeStatistics(WdStatistic Statistic)
		{
			int words = 0;
			foreach (string token in Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (char c in token)
				{
					if (char.IsLetterOrDigit(c))
					{
						words++;
						break;
					}
				}
			}
			return words;
		}

		/// <summary>Puts the range's text, highlighting and the bookmarks inside it on the stand-in's clipboard.</summary>
		public void Copy()
		{
			ClipboardStore.Copy(_Document, _Start, _End);
		}

		/// <summary>Replaces the range by the clipboard's contents; the range then covers what was pasted.</summary>
		public void Paste()
		{
			int start = _Start;
			int end = ClipboardStore.Paste(_Document, _Start, _End);
			SetRange(start, end);
		}

		/// <summary>Makes the range the selection of its document.</summary>
		public void Select()
		{
			_Document.Selection.SetRange(_Start, _End);
		}

		/// <summary>Adds the text at the end of the range, which then includes it.</summary>
		public void InsertAfter(string Text)
		{
			int start = _Start;
			int end = _End;
			_Document.Replace(end, end, Text, null);
			SetRange(start, end + Math.Min(Text.Length, _Document.Length - end));
		}

		/// <summary>Deletes the range's text, or, when it is empty, Count characters after it. The final paragraph mark stays.</summary>
		public int Delete(ref object Unit, ref object Count)
		{
			int end = _End;
			if (_Start == _End)
			{
				end = _Start + (Count is int ? (int)Count : 1);
			}
			end = Math.Min(end, _Document.Length - 1);
			if (end <= _Start)
			{
				return 0;
			}
			int deleted = end - _Start;
			_Document.Replace(_Start, end, "", null);
			return deleted;
		}
	}

	/// <summary>
	/// The selection in a document's window: the host sets it (SetRange) as the user selects text. With no
	/// document open it is empty at 0.
	/// </summary>
	public partial class Selection
	{
		private readonly Document _Document;
		private int _Start;
		private int _End;

		internal Selection(Document pDocument)
		{
			_Document = pDocument;
		}

		public Document Document
		{
			get { return _Document; }
		}

		public int Start
		{
			get { return _Start; }
			set { SetRange(value, Math.Max(value, _End)); }
		}

		public int End
		{
			get { return _End; }
			set { SetRange(Math.Min(_Start, value), value); }
		}

		/// <summary>Selects the text from Start to End, kept within the document.</summary>
		public void SetRange(int Start, int End)
		{
			int length = _Document == null ? 0 : _Document.Length;
			_Start = Math.Max(0, Math.Min(Start, length));
			_End = Math.Max(_Start, Math.Min(End, length));
			if (_Document != null)
			{
				_Document.OnChanged();
			}
		}

		internal void Move(Func<int, int> pMoveStart, Func<int, int> pMoveEnd)
		{
			int start = pMoveStart(_Start);
			_End = Math.Max(start, pMoveEnd(_End));
			_Start = start;
		}

		/// <summary>The selected text; Word gives the character after an empty selection.</summary>
		public string Text
		{
			get
			{
				if (_Document == null)
				{
					return "";
				}
				return _Start == _End ? (_Start < _Document.Length ? _Document.GetText(_Start, _Start + 1) : "") : _Document.GetText(_Start, _End);
			}
			set
			{
				_Document.Replace(_Start, _End, value, null);
				SetRange(_Start, _Start + (value ?? "").Length);
			}
		}

		/// <summary>A new range over the selection.</summary>
		public Range Range
		{
			get { return new Range(_Document, _Start, _End); }
		}

		public Bookmarks Bookmarks
		{
			get { return Range.Bookmarks; }
		}

		public Words Words
		{
			get { return Range.Words; }
		}

		/// <summary>The number (in the document's Bookmarks) of the bookmark holding the start of the selection; 0 when none does.</summary>
		public int BookmarkID
		{
			get { return _Document == null ? 0 : _Document.Bookmarks.IdAt(_Start); }
		}

		public void Copy()
		{
			Range.Copy();
		}

		/// <summary>Replaces the selection by the clipboard's contents; the selection then stands after them.</summary>
		public void Paste()
		{
			int end = ClipboardStore.Paste(_Document, _Start, _End);
			SetRange(end, end);
		}
	}

	/// <summary>The characters of a range, each a range of one character, counted from 1.</summary>
	public partial class Characters : IEnumerable
	{
		private readonly Document _Document;
		private readonly int _Start;
		private readonly int _End;

		internal Characters(Document pDocument, int pStart, int pEnd)
		{
			_Document = pDocument;
			_Start = pStart;
			_End = pEnd;
		}

		public int Count
		{
			get { return _End - _Start; }
		}

		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public Range this[int Index]
		{
			get { return Item(Index); }
		}

		public Range Item(int Index)
		{
			if (Index < 1 || Index > Count)
			{
				throw new ArgumentOutOfRangeException("Index", "The requested member of the collection does not exist.");
			}
			return new Range(_Document, _Start + Index - 1, _Start + Index);
		}

		public Range First
		{
			get { return Item(1); }
		}

		public Range Last
		{
			get { return Item(Count); }
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 1; i <= Count; i++)
			{
				yield return Item(i);
			}
		}
	}

	/// <summary>
	/// The words a range touches, each a range of the whole word with the spaces after it, counted from 1.
	/// A word is a run of letters and digits (and apostrophes inside it); any other character except
	/// spaces is a word of its own; a paragraph mark is one too.
	/// </summary>
	public partial class Words : IEnumerable
	{
		private readonly Document _Document;
		private readonly List<int[]> _Items = new List<int[]>();

		internal Words(Document pDocument, int pStart, int pEnd)
		{
			_Document = pDocument;
			string text = pDocument.GetText(0, pDocument.Length);
			int i = 0;
			while (i < text.Length)
			{
				int start = i;
				if (char.IsLetterOrDigit(text[i]))
				{
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || (text[i] == '\'' && i + 1 < text.Length && char.IsLetterOrDigit(text[i + 1]))))
					{
						i++;
					}
				}
				else
				{
					i++;
				}
				if (text[i - 1] != '\r')
				{
					while (i < text.Length && (text[i] == ' ' || text[i] == '\t'))
					{
						i++;
					}
				}
				if (i > pStart && (start < pEnd || (start <= pStart && pStart == pEnd)))
				{
					_Items.Add(new int[] { start, i });
				}
			}
		}

		public int Count
		{
			get { return _Items.Count; }
		}

		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public Range this[int Index]
		{
			get { return Item(Index); }
		}

		public Range Item(int Index)
		{
			if (Index < 1 || Index > Count)
			{
				throw new ArgumentOutOfRangeException("Index", "The requested member of the collection does not exist.");
			}
			return new Range(_Document, _Items[Index - 1][0], _Items[Index - 1][1]);
		}

		public Range First
		{
			get { return Item(1); }
		}

		public Range Last
		{
			get { return Item(Count); }
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 1; i <= Count; i++)
			{
				yield return Item(i);
			}
		}
	}

	/// <summary>
	/// Find on a range: Execute searches the range for the text (the first time) or on after the text found
	/// last, to the end of the range first searched (backwards from its start when Forward is false); what
	/// it finds becomes the range.
	/// </summary>
	public partial class Find
	{
		private readonly Range _Range;
		private int _ScopeStart = -1;
		private int _ScopeEnd = -1;

		internal Find(Range pRange)
		{
			_Range = pRange;
			Forward = true;
		}

		public string Text { get; set; }
		public bool Forward { get; set; }
		public bool MatchCase { get; set; }
		public bool MatchWholeWord { get; set; }
		public bool Found { get; private set; }

		/// <summary>Word's Execute (15 options); the stand-in takes FindText, MatchCase, MatchWholeWord and Forward, and replaces nothing.</summary>
		public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
		{
			string text = FindText is string ? (string)FindText : Text;
			bool matchCase = MatchCase is bool ? (bool)MatchCase : this.MatchCase;
			bool wholeWord = MatchWholeWord is bool ? (bool)MatchWholeWord : this.MatchWholeWord;
			bool forward = Forward is bool ? (bool)Forward : this.Forward;
			if (!Found || _ScopeStart < 0)
			{
				_ScopeStart = _Range.Start;
				_ScopeEnd = _Range.End;
			}
			int from = Found ? (forward ? _Range.End : _Range.Start) : (forward ? _ScopeStart : _ScopeEnd);
			Found = false;
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			string all = _Range.Document.Content.Text;
			StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			int at = forward ? from : from - text.Length;
			while (forward ? at + text.Length <= _ScopeEnd : at >= _ScopeStart)
			{
				if (at >= 0 && string.Compare(all, at, text, 0, text.Length, comparison) == 0
					&& (!wholeWord || ((at == 0 || !char.IsLetterOrDigit(all[at - 1])) && (at + text.Length >= all.Length || !char.IsLetterOrDigit(all[at + text.Length])))))
				{
					_Range.SetRange(at, at + text.Length);
					Found = true;
					return true;
				}
				at += forward ? 1 : -1;
			}
			return false;
		}
	}
}
