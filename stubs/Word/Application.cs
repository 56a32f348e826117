// Stand-in for the Word object model (Microsoft.Office.Interop.Word), which can't be had here: Word
// itself is not installed. No Word process is started; documents are read and written by this assembly
// (see Document.cs for the file format). Only the members the project calls: TCC and the Outlook add-in
// open a document to count its words and read its document variables; the Word add-in (009) works on
// the documents of the Word host stand-in (stubs/WordHost), which shows them and raises the events.
// Every type is partial so each add-in's team can add what its add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public enum WdAlertLevel
	{
		wdAlertsNone = 0,
		wdAlertsAll = -1
	}

	public enum WdSaveOptions
	{
		wdDoNotSaveChanges = 0
	}

	public enum WdWindowState
	{
		wdWindowStateNormal = 0,
		wdWindowStateMaximize = 1
	}

	public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);
	public delegate void ApplicationEvents4_WindowDeactivateEventHandler(Document Doc, Window Wn);
	public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
	public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
	public delegate void ApplicationEvents4_NewDocumentEventHandler(Document Doc);
	public delegate void ApplicationEvents4_QuitEventHandler();

	/// <summary>Word's application event Quit, reached through this interface as the application also has a Quit method.</summary>
	public partial interface ApplicationEvents4_Event
	{
		event ApplicationEvents4_QuitEventHandler Quit;
	}

	/// <summary>
	/// The Word application: its documents (the active one is the one whose window was activated last),
	/// the selection in the active document, the command bars, templates and custom dictionaries.
	/// </summary>
	public partial class Application : ApplicationEvents4_Event
	{
		private readonly Documents _Documents;
		private readonly CommandBars _CommandBars = new CommandBars();
		private readonly Dictionaries _CustomDictionaries = new Dictionaries();
		private readonly Templates _Templates = new Templates();
		private readonly Selection _NoSelection;
		private Document _Active;
		private ApplicationEvents4_QuitEventHandler _Quit;
		private bool _ScreenUpdating = true;

		public Application()
		{
			_Documents = new Documents(this);
			_NoSelection = new Selection(null);
			NormalTemplate = _Templates.Add("Normal.dot");
			CustomizationContext = NormalTemplate;
		}

		public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;
		public event ApplicationEvents4_WindowDeactivateEventHandler WindowDeactivate;
		public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
		public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
		public event ApplicationEvents4_NewDocumentEventHandler NewDocument;

		event ApplicationEvents4_QuitEventHandler ApplicationEvents4_Event.Quit
		{
			add { _Quit += value; }
			remove { _Quit -= value; }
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

		public CommandBars CommandBars
		{
			get { return _CommandBars; }
		}

		public Dictionaries CustomDictionaries
		{
			get { return _CustomDictionaries; }
		}

		public Templates Templates
		{
			get { return _Templates; }
		}

		public Template NormalTemplate { get; private set; }

		/// <summary>The template that command bar changes are stored in (a Template).</summary>
		public object CustomizationContext { get; set; }

		/// <summary>While false the host window does not redraw the document; set back to true, it does (Refresh).</summary>
		public bool ScreenUpdating
		{
			get { return _ScreenUpdating; }
			set
			{
				_ScreenUpdating = value;
				if (value)
				{
					ScreenRefresh();
				}
			}
		}

		public WdWindowState WindowState { get; set; } = WdWindowState.wdWindowStateMaximize;

		/// <summary>Raised by ScreenRefresh and Resize, for the host window.</summary>
		public event EventHandler Refresh;

		public void ScreenRefresh()
		{
			EventHandler refresh = Refresh;
			if (refresh != null)
			{
				refresh(this, EventArgs.Empty);
			}
		}

		/// <summary>Word's window leaves its maximized state; the host window is asked to show itself anew.</summary>
		public void Resize(int Width, int Height)
		{
			WindowState = WdWindowState.wdWindowStateNormal;
			ScreenRefresh();
		}

		/// <summary>The document whose window was activated last; throws when no document is open.</summary>
		public Document ActiveDocument
		{
			get
			{
				if (_Active == null)
				{
					throw new InvalidOperationException("This command is not available because no document is open.");
				}
				return _Active;
			}
		}

		/// <summary>The selection in the active document; with no document open, an empty one at 0.</summary>
		public Selection Selection
		{
			get { return _Active == null ? _NoSelection : _Active.Selection; }
		}

		/// <summary>
		/// Closes every open document without saving and raises Quit; the stand-in has no process to end.
		/// </summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			ApplicationEvents4_QuitEventHandler quit = _Quit;
			if (quit != null)
			{
				quit();
			}
			_Documents.CloseAll();
			_Active = null;
		}

		/// <summary>
		/// Makes the document's window the active one: WindowDeactivate for the old, WindowActivate for the new;
		/// with pAlways, WindowActivate also when it is the active one already (the user clicked into it).
		/// </summary>
		internal void Activate(Document pDocument, bool pAlways = false)
		{
			if (_Active == pDocument && !pAlways)
			{
				return;
			}
			Document old = _Active;
			_Active = pDocument;
			ApplicationEvents4_WindowDeactivateEventHandler deactivate = WindowDeactivate;
			if (old != null && old != pDocument && deactivate != null)
			{
				deactivate(old, old.ActiveWindow);
			}
			ApplicationEvents4_WindowActivateEventHandler activate = WindowActivate;
			if (pDocument != null && activate != null)
			{
				activate(pDocument, pDocument.ActiveWindow);
			}
		}

		internal void OnNewDocument(Document pDocument)
		{
			ApplicationEvents4_NewDocumentEventHandler handler = NewDocument;
			if (handler != null)
			{
				handler(pDocument);
			}
		}

		internal void OnDocumentOpen(Document pDocument)
		{
			ApplicationEvents4_DocumentOpenEventHandler handler = DocumentOpen;
			if (handler != null)
			{
				handler(pDocument);
			}
		}

		/// <summary>Raises DocumentBeforeClose; true when a handler cancelled the close.</summary>
		internal bool OnDocumentBeforeClose(Document pDocument)
		{
			bool cancel = false;
			ApplicationEvents4_DocumentBeforeCloseEventHandler handler = DocumentBeforeClose;
			if (handler != null)
			{
				handler(pDocument, ref cancel);
			}
			return cancel;
		}

		/// <summary>After a document closed: the window shown last of the others becomes the active one.</summary>
		internal void OnClosed(Document pDocument)
		{
			if (_Active == pDocument)
			{
				_Active = null;
				Document next = _Documents.Last;
				if (next != null)
				{
					Activate(next);
				}
			}
		}
	}

	/// <summary>The application as TCC and the Outlook add-in create it: a Word of their own with no window.</summary>
	public partial class ApplicationClass : Application
	{
	}

	/// <summary>A document's window.</summary>
	public partial class Window
	{
		internal Window(Document pDocument)
		{
			Document = pDocument;
		}

		public Document Document { get; private set; }

		public bool Visible { get; set; } = true;

		/// <summary>Activates the window (and makes its document the active one): raises WindowActivate.</summary>
		public void Activate()
		{
			Document.Application.Activate(Document, true);
		}
	}

	/// <summary>A template; Normal.dot is the only one the stand-in has unless a host adds others.</summary>
	public partial class Template
	{
		internal Template(string pName)
		{
			Name = pName;
		}

		public string Name { get; private set; }

		/// <summary>False once command bars stored in it changed; the stand-in writes no template file.</summary>
		public bool Saved { get; set; } = true;
	}

	public partial class Templates : IEnumerable
	{
		private readonly List<Template> _Items = new List<Template>();

		/// <summary>Adds a template of that name (a host's global template); the existing one when it is there.</summary>
		public Template Add(string pName)
		{
			Template template = _Items.Find(t => string.Equals(t.Name, pName, StringComparison.OrdinalIgnoreCase));
			if (template == null)
			{
				template = new Template(pName);
				_Items.Add(template);
			}
			return template;
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}
	}

	/// <summary>A custom dictionary: a text file, one word a line, at Path\Name.</summary>
	public partial class Dictionary
	{
		internal Dictionary(string pPath, string pName, WdLanguageID pLanguageID)
		{
			Path = pPath;
			Name = pName;
			LanguageID = pLanguageID;
		}

		public string Name { get; private set; }
		public string Path { get; private set; }
		public WdLanguageID LanguageID { get; set; }
	}

	/// <summary>A global template or add-in loaded by Word (the add-in keeps a field of this type only).</summary>
	public partial class AddIn
	{
	}

	/// <summary>The custom dictionaries (Application.CustomDictionaries).</summary>
	public partial class Dictionaries : IEnumerable
	{
		private readonly List<Dictionary> _Items = new List<Dictionary>();

		/// <summary>Adds the dictionary file (a full path); its language is none until set.</summary>
		public Dictionary Add(string FileName)
		{
			Dictionary dictionary = new Dictionary(System.IO.Path.GetDirectoryName(FileName), System.IO.Path.GetFileName(FileName), WdLanguageID.wdLanguageNone);
			_Items.Add(dictionary);
			return dictionary;
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.ToArray().GetEnumerator();
		}
	}

	public enum WdLanguageID
	{
		wdLanguageNone = 0,
		wdSimplifiedChinese = 2052,
		wdTraditionalChinese = 1028,
		wdEnglishUK = 2057,
		wdFrench = 1036,
		wdGerman = 1031,
		wdItalian = 1040,
		wdPortuguese = 2070,
		wdSpanish = 1034
	}
}
