// Stand-in for mshtml (see HTMLDocumentClass.cs and TextRange.cs): moving a text range's ends by characters of the
// body's text, with which a host puts the user's selection into the document (then select()).
using System;

namespace mshtml
{
	public partial interface IHTMLTxtRange
	{
		int moveStart(string Unit, int Count = 1);
		int moveEnd(string Unit, int Count = 1);
	}

	internal partial class HTMLTxtRange
	{
		/// <summary>Moves the start by Count characters (not past either end of the text); gives how far it moved.</summary>
		public int moveStart(string Unit, int Count = 1)
		{
			int moved = _Moved(Unit, Start, Count);
			Start += moved;
			End = Math.Max(End, Start);
			return moved;
		}

		public int moveEnd(string Unit, int Count = 1)
		{
			int moved = _Moved(Unit, End, Count);
			End += moved;
			Start = Math.Min(Start, End);
			return moved;
		}

		private int _Moved(string pUnit, int pFrom, int pCount)
		{
			if (!"character".Equals(pUnit, StringComparison.OrdinalIgnoreCase))
				throw new NotSupportedException("Only characters: " + pUnit);
			string all;
			_Owner.TextNodes(out all);
			return Math.Max(0, Math.Min(all.Length, pFrom + pCount)) - pFrom;
		}
	}
}
