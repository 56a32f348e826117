// Stand-in for the Word object model: a document's bookmarks (named ranges that move with the text) and
// its document variables (named string values), both kept in the document's file (see Document.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
	/// <summary>
	/// The bookmarks of a document, or those overlapping a range (or holding its position, when the range
	/// is empty), sorted by name as Word sorts them; Item takes a name or a number counted from 1.
	/// </summary>
	public partial class Bookmarks : IEnumerable
	{
		private readonly Document _Document;
		private readonly Range _Scope;
		private readonly List<Bookmark> _All;

		internal Bookmarks(Document pDocument, Range pScope)
		{
			_Document = pDocument;
			_Scope = pScope;
			_All = pScope == null ? new List<Bookmark>() : pDocument.Bookmarks._All;
		}

		private List<Bookmark> _Items
		{
			get
			{
				if (_Scope == null)
				{
					return _All;
				}
				int start = _Scope.Start;
				int end = _Scope.End;
				return _All.FindAll(b => start == end ? (b.Start <= start && start < b.End) || (b.Start == start && b.End == start) : b.Start < end && b.End > start);
			}
		}

		public int Count
		{
			get { return _Items.Count; }
		}

		/// <summary>The bookmark of that name (or the bookmark given itself), or at that position counted from 1; throws when there is none.</summary>
		public Bookmark Item(ref object Index)
		{
			List<Bookmark> items = _Items;
			Bookmark bookmark = null;
			if (Index is int || Index is long || Index is short)
			{
				int position = Convert.ToInt32(Index);
				if (position >= 1 && position <= items.Count)
				{
					bookmark = items[position - 1];
				}
			}
			else
			{
				string name = Index is Bookmark ? ((Bookmark)Index).Name : Convert.ToString(Index);
				bookmark = items.Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
			}
			if (bookmark == null)
			{
				throw new ArgumentException("The requested member of the collection does not exist: " + Index + ".");
			}
			return bookmark;
		}

		/// <summary>Adds a bookmark over the range (a Range or the Selection), or moves the one of that name there.</summary>
		public Bookmark Add(string Name, ref object Range)
		{
			int start;
			int end;
			if (Range is Range)
			{
				start = ((Range)Range).Start;
				end = ((Range)Range).End;
			}
			else if (Range is Selection)
			{
				start = ((Selection)Range).Start;
				end = ((Selection)Range).End;
			}
			else if (_Scope != null)
			{
				start = _Scope.Start;
				end = _Scope.End;
			}
			else
			{
				Selection selection = _Document.Selection;
				start = selection.Start;
				end = selection.End;
			}
			return _Document.Bookmarks.Set(Name, start, end);
		}

		/// <summary>True when the document has a bookmark of that name.</summary>
		internal bool Exists(string Name)
		{
			return _Items.Exists(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase));
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}

		internal Bookmark Set(string pName, int pStart, int pEnd)
		{
			if (string.IsNullOrEmpty(pName) || !char.IsLetter(pName[0]) || pName.Length > 40)
			{
				throw new ArgumentException("Bookmark name not valid: " + pName + ".");
			}
			Bookmark bookmark = _All.Find(b => string.Equals(b.Name, pName, StringComparison.OrdinalIgnoreCase));
			if (bookmark == null)
			{
				bookmark = new Bookmark(_Document, pName);
				_All.Add(bookmark);
				_All.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
			}
			bookmark.Place(Math.Max(0, pStart), Math.Max(pStart, pEnd));
			_Document.Touch();
			return bookmark;
		}

		internal void Remove(Bookmark pBookmark)
		{
			_All.Remove(pBookmark);
			_Document.Touch();
		}

		/// <summary>The number of the first bookmark holding that position; 0 when none does.</summary>
		internal int IdAt(int pPosition)
		{
			return _All.FindIndex(b => b.Start <= pPosition && pPosition < b.End) + 1;
		}

		internal void Move(Func<int, int> pMoveStart, Func<int, int> pMoveEnd)
		{
			foreach (Bookmark bookmark in _All)
			{
				int start = pMoveStart(bookmark.Start);
				bookmark.Place(start, Math.Max(start, pMoveEnd(bookmark.End)));
			}
		}
	}

	public partial class Bookmark
	{
		private readonly Document _Document;

		internal Bookmark(Document pDocument, string pName)
		{
			_Document = pDocument;
			Name = pName;
		}

		public string Name { get; private set; }
		public int Start { get; private set; }
		public int End { get; private set; }

		internal void Place(int pStart, int pEnd)
		{
			Start = pStart;
			End = pEnd;
		}

		/// <summary>A new range over the bookmark's text.</summary>
		public Range Range
		{
			get { return new Range(_Document, Start, End); }
		}

		public void Select()
		{
			_Document.Selection.SetRange(Start, End);
		}

		/// <summary>Removes the bookmark; its text stays.</summary>
		public void Delete()
		{
			_Document.Bookmarks.Remove(this);
		}
	}

	/// <summary>The document variables: named string values kept with the document.</summary>
	public partial class Variables : IEnumerable
	{
		private readonly List<Variable> _Items = new List<Variable>();

		/// <summary>Adds a variable, or gives an existing one of that name the new value.</summary>
		public Variable Add(string Name, ref object Value)
		{
			Variable variable = _Find(Name);
			if (variable == null)
			{
				variable = new Variable(this, Name);
				_Items.Add(variable);
			}
			variable.Value = Convert.ToString(Value);
			return variable;
		}

		/// <summary>The variable of that name, or at that position counted from 1; throws when there is none.</summary>
		public Variable Item(ref object Index)
		{
			Variable variable = null;
			if (Index is int)
			{
				int position = (int)Index;
				if (position >= 1 && position <= _Items.Count)
				{
					variable = _Items[position - 1];
				}
			}
			else
			{
				variable = _Find(Convert.ToString(Index));
			}
			if (variable == null)
			{
				throw new ArgumentException("The document has no variable " + Index + ".");
			}
			return variable;
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}

		internal void Remove(Variable pVariable)
		{
			_Items.Remove(pVariable);
		}

		private Variable _Find(string pName)
		{
			return _Items.Find(v => string.Equals(v.Name, pName, StringComparison.OrdinalIgnoreCase));
		}
	}

	public partial class Variable
	{
		private readonly Variables _Owner;

		internal Variable(Variables pOwner, string pName)
		{
			_Owner = pOwner;
			Name = pName;
		}

		public string Name { get; private set; }

		public string Value { get; set; }

		public void Delete()
		{
			_Owner.Remove(this);
		}
	}
}
