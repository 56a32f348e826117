// Stand-in for the Outlook object model's windows (Microsoft.Office.Interop.Outlook): the explorer (a
// main window: the current folder and the selected items) and the inspector (the window of one item),
// with their events. They are plain objects; the host stand-in (stubs/OutlookHost) shows them and calls
// the members a user's action stands for (folder switch, selection, activation, close).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
	public delegate void ExplorerEvents_10_ActivateEventHandler();
	public delegate void ExplorerEvents_10_DeactivateEventHandler();
	public delegate void ExplorerEvents_10_CloseEventHandler();
	public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
	public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler(object NewFolder, ref bool Cancel);
	public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
	public delegate void InspectorEvents_10_ActivateEventHandler();
	public delegate void InspectorEvents_10_DeactivateEventHandler();
	public delegate void InspectorEvents_10_CloseEventHandler();

	/// <summary>The explorer's events (the event names clash with its methods, as in Outlook).</summary>
	public interface ExplorerEvents_10_Event
	{
		event ExplorerEvents_10_ActivateEventHandler Activate;
		event ExplorerEvents_10_DeactivateEventHandler Deactivate;
		event ExplorerEvents_10_CloseEventHandler Close;
		event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
		event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
		event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
	}

	public interface InspectorEvents_10_Event
	{
		event InspectorEvents_10_ActivateEventHandler Activate;
		event InspectorEvents_10_DeactivateEventHandler Deactivate;
		event InspectorEvents_10_CloseEventHandler Close;
	}

	public partial class Explorer : ExplorerEvents_10_Event
	{
		private readonly Application _Application;
		private MAPIFolder _CurrentFolder;
		private Selection _Selection;
		private readonly Dictionary<OlPane, bool> _Panes = new Dictionary<OlPane, bool>();

		internal Explorer(Application pApplication, MAPIFolder pFolder)
		{
			_Application = pApplication;
			_CurrentFolder = pFolder;
			_Selection = new Selection(this, new object[0]);
			_Panes[OlPane.olPreview] = true;
			_Panes[OlPane.olFolderList] = true;
			WindowState = OlWindowState.olNormalWindow;
		}

		private event ExplorerEvents_10_ActivateEventHandler _Activate;
		private event ExplorerEvents_10_DeactivateEventHandler _Deactivate;
		private event ExplorerEvents_10_CloseEventHandler _Close;
		private event ExplorerEvents_10_FolderSwitchEventHandler _FolderSwitch;
		private event ExplorerEvents_10_BeforeFolderSwitchEventHandler _BeforeFolderSwitch;
		private event ExplorerEvents_10_SelectionChangeEventHandler _SelectionChange;
		event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add { _Activate += value; } remove { _Activate -= value; } }
		event ExplorerEvents_10_DeactivateEventHandler ExplorerEvents_10_Event.Deactivate { add { _Deactivate += value; } remove { _Deactivate -= value; } }
		event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add { _Close += value; } remove { _Close -= value; } }
		event ExplorerEvents_10_FolderSwitchEventHandler ExplorerEvents_10_Event.FolderSwitch { add { _FolderSwitch += value; } remove { _FolderSwitch -= value; } }
		event ExplorerEvents_10_BeforeFolderSwitchEventHandler ExplorerEvents_10_Event.BeforeFolderSwitch { add { _BeforeFolderSwitch += value; } remove { _BeforeFolderSwitch -= value; } }
		event ExplorerEvents_10_SelectionChangeEventHandler ExplorerEvents_10_Event.SelectionChange { add { _SelectionChange += value; } remove { _SelectionChange -= value; } }

		public OlObjectClass Class { get { return OlObjectClass.olExplorer; } }
		public Application Application { get { return _Application; } }
		public object Parent { get { return _Application; } }
		public NameSpace Session { get { return _Application.Session; } }
		public string Caption { get { return _CurrentFolder.Name + " - Microsoft Outlook"; } }
		public object CurrentView { get { return "Messages"; } set { } }
		public object Views { get { return null; } }
		public object HTMLDocument { get { return null; } }
		public int Height { get; set; } = 600;
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; } = 800;
		public OlWindowState WindowState { get; set; }
		public Panes Panes { get { return new Panes(); } }
		public Selection Selection { get { return _Selection; } }

		/// <summary>Switching folders raises BeforeFolderSwitch (which may cancel), then FolderSwitch; the selection empties.</summary>
		public MAPIFolder CurrentFolder
		{
			get { return _CurrentFolder; }
			set
			{
				bool pCancel = false;
				if (_BeforeFolderSwitch != null)
				{
					_BeforeFolderSwitch(value, ref pCancel);
				}
				if (pCancel || value == null)
				{
					return;
				}
				_CurrentFolder = value;
				_Selection = new Selection(this, new object[0]);
				if (_FolderSwitch != null)
				{
					_FolderSwitch();
				}
			}
		}

		/// <summary>The host's selection of items in the current folder; raises SelectionChange.</summary>
		public void Select(object[] pItems)
		{
			_Selection = new Selection(this, pItems);
			if (_SelectionChange != null)
			{
				_SelectionChange();
			}
		}

		/// <summary>Makes the explorer the active window: Deactivate of the one before, then Activate (nothing when it is active already).</summary>
		public void Activate()
		{
			Explorer pOld = _Application.Explorers.Active;
			if (pOld == this && _IsActive)
			{
				return;
			}
			if (pOld != null && pOld != this)
			{
				pOld.Deactivate();
			}
			_IsActive = true;
			_Application.Explorers.Active = this;
			if (_Activate != null)
			{
				_Activate();
			}
		}

		private bool _IsActive;

		/// <summary>The user went to another window (the explorer stays the application's active explorer).</summary>
		public void Deactivate()
		{
			if (_IsActive)
			{
				_IsActive = false;
				if (_Deactivate != null)
				{
					_Deactivate();
				}
			}
		}

		/// <summary>Shown by the host once it is in the list; Display only activates it.</summary>
		public void Display()
		{
			Activate();
		}

		public void Close()
		{
			if (_Close != null)
			{
				_Close();
			}
			_Application.Explorers.Remove(this);
			if (Closed != null)
			{
				Closed(this, EventArgs.Empty);
			}
		}

		/// <summary>Tells the host the window is to go.</summary>
		public event EventHandler Closed;

		public bool IsPaneVisible(OlPane Pane)
		{
			bool pVisible;
			return _Panes.TryGetValue(Pane, out pVisible) && pVisible;
		}

		public void ShowPane(object Pane, bool Visible)
		{
			_Panes[(OlPane)Pane] = Visible;
		}
	}

	/// <summary>The panes of an explorer (the preview pane is the one asked for).</summary>
	public partial class Panes
	{
	}

	/// <summary>The items selected in an explorer, counted from 1.</summary>
	public partial class Selection : IEnumerable
	{
		private readonly Explorer _Explorer;
		private readonly object[] _Items;

		internal Selection(Explorer pExplorer, object[] pItems)
		{
			_Explorer = pExplorer;
			_Items = pItems;
		}

		public object Parent { get { return _Explorer; } }
		public int Count { get { return _Items.Length; } }

		public object Item(object Index)
		{
			return _Items[Convert.ToInt32(Index) - 1];
		}

		public IEnumerator GetEnumerator()
		{
			return _Items.GetEnumerator();
		}
	}

	/// <summary>
	/// The window of one item. Made by the item's GetInspector or Display (NewInspector is raised then);
	/// its first Display raises the item's Open and asks the host to show it; Close saves or drops the changes, raises the item's Close and
	/// the inspector's Close, and takes it off the list.
	/// </summary>
	public partial class Inspector : InspectorEvents_10_Event
	{
		private readonly Application _Application;
		private readonly ItemBase _Item;
		private bool _Closed;

		internal Inspector(Application pApplication, ItemBase pItem)
		{
			_Application = pApplication;
			_Item = pItem;
			WindowState = OlWindowState.olNormalWindow;
		}

		private event InspectorEvents_10_ActivateEventHandler _Activate;
		private event InspectorEvents_10_DeactivateEventHandler _Deactivate;
		private event InspectorEvents_10_CloseEventHandler _Close;
		event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add { _Activate += value; } remove { _Activate -= value; } }
		event InspectorEvents_10_DeactivateEventHandler InspectorEvents_10_Event.Deactivate { add { _Deactivate += value; } remove { _Deactivate -= value; } }
		event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add { _Close += value; } remove { _Close -= value; } }

		/// <summary>Tells the host the window is to go.</summary>
		public event EventHandler Closed;

		public OlObjectClass Class { get { return OlObjectClass.olInspector; } }
		public object Parent { get { return _Application; } }
		public NameSpace Session { get { return _Application.Session; } }
		public object CurrentItem { get { return _Item; } }
		public string Caption { get { return (_Item.Subject ?? "") == "" ? "Untitled" : _Item.Subject; } }
		public int Height { get; set; } = 500;
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; } = 640;
		public OlWindowState WindowState { get; set; }
		public object ModifiedFormPages { get { return null; } }

		/// <summary>Gives the text selected in the host's window of the item.</summary>
		public Func<string> SelectionSource { get; set; }

		public string SelText
		{
			get { return SelectionSource == null ? "" : SelectionSource(); }
		}

		/// <summary>Word when it edits the mail (see WordMail.cs); else HTML mail gets the HTML editor, rich text the RTF one, the rest plain text.</summary>
		public OlEditorType EditorType
		{
			get
			{
				if (WordEditor != null)
				{
					return OlEditorType.olEditorWord;
				}
				MailItem pMail = _Item as MailItem;
				if (pMail != null && pMail.BodyFormat == OlBodyFormat.olFormatHTML)
				{
					return OlEditorType.olEditorHTML;
				}
				if (pMail != null && pMail.BodyFormat == OlBodyFormat.olFormatRichText)
				{
					return OlEditorType.olEditorRTF;
				}
				return OlEditorType.olEditorText;
			}
		}

		public bool IsWordMail()
		{
			return WordEditor != null;
		}

		/// <summary>
		/// Shows the window: the first time, the item's Open is raised (which may cancel: the inspector then closes) and
		/// the host shows it; later only activates it.
		/// </summary>
		public void Display(object Modal)
		{
			if (!_Shown)
			{
				if (!_Item.Raise(ItemBase.DISPID_OPEN, false))
				{
					Close(OlInspectorClose.olDiscard);
					return;
				}
				_Shown = true;
				_Application.Inspectors.Show(this);
			}
			Activate();
		}

		private bool _Shown;

		public void Display()
		{
			Display(false);
		}

		/// <summary>Makes the inspector the active window: Deactivate of the one before, then Activate (nothing when it is active already).</summary>
		public void Activate()
		{
			Inspector pOld = _Application.Inspectors.Active;
			if (pOld == this)
			{
				return;
			}
			if (pOld != null)
			{
				pOld.Deactivate();
			}
			_Application.Inspectors.Active = this;
			if (_Activate != null)
			{
				_Activate();
			}
		}

		/// <summary>The user went to another window: Deactivate, when it was the active one.</summary>
		public void Deactivate()
		{
			if (_Application.Inspectors.Active != this)
			{
				return;
			}
			_Application.Inspectors.Active = null;
			if (_Deactivate != null)
			{
				_Deactivate();
			}
		}

		public void Close(OlInspectorClose SaveMode)
		{
			if (_Closed)
			{
				return;
			}
			if (!_Item.RaiseClose())
			{
				return;
			}
			if (SaveMode == OlInspectorClose.olSave && !_Item.IsDeleted)
			{
				_Item.Save();
			}
			_Closed = true;
			if (_Close != null)
			{
				_Close();
			}
			_Item.DetachInspector(this);
			_Application.Inspectors.Remove(this);
			if (Closed != null)
			{
				Closed(this, EventArgs.Empty);
			}
		}

		public void SetCurrentFormPage(string PageName)
		{
		}

		public void SetFormPage(string PageName)
		{
		}
	}
}
