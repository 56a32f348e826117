// Stand-in for the Word object model (Microsoft.Office.Interop.Word), which can't be had here: Word
// itself is not installed. No Word process is started; documents are read by this assembly
// (see Document.cs for the file format). Only the members the project calls: TCC opens a document
// to count its words and read its document variables, then quits.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public enum WdAlertLevel
	{
		wdAlertsNone,
		wdAlertsAll
	}

	public enum WdStatistic
	{
		wdStatisticWords
	}

	public enum WdSaveOptions
	{
		wdDoNotSaveChanges
	}

	public class ApplicationClass
	{
		private readonly Documents _Documents;
		private readonly Selection _Selection = new Selection();

		public ApplicationClass()
		{
			_Documents = new Documents();
		}

		/// <summary>The version the stand-in answers as; callers pick their Open variant by it.</summary>
		public string Version
		{
			get { return "11.0"; }
		}

		public WdAlertLevel DisplayAlerts { get; set; } = WdAlertLevel.wdAlertsAll;

		/// <summary>Kept only: the stand-in runs no macros.</summary>
		public MsoAutomationSecurity AutomationSecurity { get; set; }

		public Documents Documents
		{
			get { return _Documents; }
		}

		/// <summary>The document opened last; there is none before the first Open or after Quit.</summary>
		public Document ActiveDocument
		{
			get
			{
				if (_Documents.Last == null)
				{
					throw new InvalidOperationException("This command is not available because no document is open.");
				}
				return _Documents.Last;
			}
		}

		/// <summary>An empty selection (Start equals End) at the start of the active document.</summary>
		public Selection Selection
		{
			get { return _Selection; }
		}

		/// <summary>Closes every open document without saving; the stand-in has no process to end.</summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			_Documents.CloseAll();
		}
	}

	public class Selection
	{
		public int Start { get; private set; }
		public int End { get; private set; }
	}

	/// <summary>
	/// The open documents. The four Open variants differ only in how many options they take after
	/// the file name (read-only, visibility, ...); the stand-in reads the file and ignores them all
	/// (opening never locks or changes the file).
	/// </summary>
	public class Documents
	{
		private readonly List<Document> _Items = new List<Document>();

		internal Document Last
		{
			get { return _Items.Count == 0 ? null : _Items[_Items.Count - 1]; }
		}

		internal void CloseAll()
		{
			_Items.Clear();
		}

		private Document _Open(object pFileName)
		{
			Document doc = Document.Load(pFileName.ToString());
			_Items.Add(doc);
			return doc;
		}

		public Document Open(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object o12, ref object o13, ref object o14, ref object o15, ref object o16)
		{
			return _Open(FileName);
		}

		public Document Open2002(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object o12, ref object o13, ref object o14, ref object o15)
		{
			return _Open(FileName);
		}

		public Document Open2000(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10, ref object o11, ref object o12)
		{
			return _Open(FileName);
		}

		public Document OpenOld(ref object FileName, ref object o2, ref object o3, ref object o4, ref object o5, ref object o6, ref object o7, ref object o8, ref object o9, ref object o10)
		{
			return _Open(FileName);
		}
	}
}
