// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook), which can't be had here:
// Outlook itself is not installed. This assembly is a small mail store of its own (folders Inbox, Drafts,
// Sent Items, Outbox, Deleted Items and Contacts, kept as one XML file per item in a data folder, see
// Store.cs), with the explorer and inspector windows as plain objects that a host stand-in
// (stubs/OutlookHost) shows, and the item events raised through the connection points an add-in
// advises (Items.cs). Only the members the Outlook add-in (008) calls, typed or by name through
// Type.InvokeMember; every type is partial.
using System;
using System.Collections;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Redemption")]

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlObjectClass
	{
		olApplication = 0,
		olFolder = 2,
		olFolders = 15,
		olExplorer = 34,
		olInspector = 35,
		olContact = 40,
		olMail = 43,
		olPost = 45,
		olDistributionList = 69
	}

	public enum OlItemType
	{
		olMailItem = 0,
		olContactItem = 2,
		olPostItem = 6,
		olDistributionListItem = 7
	}

	public enum OlDefaultFolders
	{
		olFolderDeletedItems = 3,
		olFolderOutbox = 4,
		olFolderSentMail = 5,
		olFolderInbox = 6,
		olFolderContacts = 10,
		olFolderDrafts = 16
	}

	public enum OlBodyFormat
	{
		olFormatUnspecified = 0,
		olFormatPlain = 1,
		olFormatHTML = 2,
		olFormatRichText = 3
	}

	public enum OlEditorType
	{
		olEditorText = 1,
		olEditorHTML = 2,
		olEditorRTF = 3,
		olEditorWord = 4
	}

	public enum OlDisplayType
	{
		olUser = 0,
		olDistList = 1,
		olPrivateDistList = 5
	}

	public enum OlMailRecipientType
	{
		olOriginator = 0,
		olTo = 1,
		olCC = 2,
		olBCC = 3
	}

	public enum OlWindowState
	{
		olNormalWindow = 2
	}

	public enum OlPane
	{
		olFolderList = 2,
		olPreview = 3
	}

	public enum OlInspectorClose
	{
		olSave = 0,
		olDiscard = 1
	}

	public enum OlUserPropertyType
	{
	}

	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
	public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

	/// <summary>
	/// The Outlook application: one session over the store of a data folder, its explorers (the main
	/// windows) and inspectors (the item windows). Transport, when set by the host, takes every mail
	/// sent (after it is copied to Sent Items).
	/// </summary>
	public partial class Application
	{
		private readonly NameSpace _Session;
		private readonly Explorers _Explorers;
		private readonly Inspectors _Inspectors;

		/// <summary>Opens (or makes) the store in pDataFolder for the user of that address and name.</summary>
		public Application(string pDataFolder, string pUserAddress, string pUserName)
		{
			_Session = new NameSpace(this, pDataFolder, pUserAddress, pUserName);
			_Explorers = new Explorers(this);
			_Inspectors = new Inspectors(this);
			Current = this;
		}

		/// <summary>The application made last (the MAPI session Redemption works in).</summary>
		internal static Application Current { get; private set; }

		/// <summary>Delivers a sent mail (the host's transport).</summary>
		public Action<MailItem> Transport { get; set; }

		/// <summary>Send and receive now (the host's transport fetches new mail).</summary>
		public Action SendAndReceive { get; set; }

		public OlObjectClass Class { get { return OlObjectClass.olApplication; } }
		public object Parent { get { return null; } }
		public NameSpace Session { get { return _Session; } }
		public Explorers Explorers { get { return _Explorers; } }
		public Inspectors Inspectors { get { return _Inspectors; } }

		public Inspector ActiveInspector()
		{
			return _Inspectors.Active;
		}

		/// <summary>A new unsaved item of that type; it lands in Drafts (contacts in Contacts) when saved.</summary>
		public object CreateItem(OlItemType ItemType)
		{
			switch (ItemType)
			{
				case OlItemType.olContactItem: return new ContactItem(_Session);
				case OlItemType.olDistributionListItem: return new DistListItem(_Session);
				case OlItemType.olPostItem: return new PostItem(_Session);
				default: return new MailItem(_Session);
			}
		}

		/// <summary>Closes the windows; the store is on disk already.</summary>
		public void Quit()
		{
			foreach (Inspector pInspector in _Inspectors.ToArray())
			{
				pInspector.Close(OlInspectorClose.olDiscard);
			}
			foreach (Explorer pExplorer in _Explorers.ToArray())
			{
				pExplorer.Close();
			}
		}
	}

	/// <summary>The MAPI session: the current user, the folders, items by entry id.</summary>
	public partial class NameSpace
	{
		private readonly Application _Application;
		internal readonly Store Store;
		private readonly Recipient _CurrentUser;

		internal NameSpace(Application pApplication, string pDataFolder, string pUserAddress, string pUserName)
		{
			_Application = pApplication;
			Store = new Store(this, pDataFolder);
			_CurrentUser = new Recipient(this, pUserName, pUserAddress, OlMailRecipientType.olOriginator);
			_CurrentUser.Resolve();
		}

		public Application Application { get { return _Application; } }
		public object Parent { get { return _Application; } }
		public Recipient CurrentUser { get { return _CurrentUser; } }

		public Folders Folders
		{
			get { return Store.Root; }
		}

		/// <summary>A recipient of that name or address, not yet resolved.</summary>
		public Recipient CreateRecipient(string RecipientName)
		{
			return new Recipient(this, RecipientName, null, OlMailRecipientType.olTo);
		}

		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			return Store.GetDefaultFolder(FolderType);
		}

		/// <summary>The item of that entry id in any folder; throws when there is none, as Outlook does.</summary>
		public object GetItemFromID(string EntryIDItem, object EntryIDStore)
		{
			ItemBase pItem = Store.FindItem(EntryIDItem);
			if (pItem == null)
			{
				throw new System.Runtime.InteropServices.COMException("The item could not be found.", unchecked((int)0x8004010F));
			}
			return pItem;
		}
	}

	/// <summary>Common to the explorer and inspector lists: the open windows in order, the last activated one.</summary>
	public partial class Explorers : IEnumerable
	{
		private readonly Application _Application;
		private readonly List<Explorer> _List = new List<Explorer>();

		internal Explorers(Application pApplication)
		{
			_Application = pApplication;
		}

		public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

		public int Count { get { return _List.Count; } }
		internal Explorer Active { get; set; }

		/// <summary>The explorer at that position, counted from 1.</summary>
		public Explorer this[object Index]
		{
			get { return _List[Convert.ToInt32(Index) - 1]; }
		}

		/// <summary>A new explorer showing that folder (Inbox when null); the host shows it.</summary>
		public Explorer Add(object Folder, object DisplayMode)
		{
			MAPIFolder pFolder = Folder as MAPIFolder ?? _Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
			Explorer pExplorer = new Explorer(_Application, pFolder);
			_List.Add(pExplorer);
			Active = pExplorer;
			ExplorersEvents_NewExplorerEventHandler pHandler = NewExplorer;
			if (pHandler != null)
			{
				pHandler(pExplorer);
			}
			return pExplorer;
		}

		public IEnumerator GetEnumerator()
		{
			return _List.ToArray().GetEnumerator();
		}

		internal Explorer[] ToArray()
		{
			return _List.ToArray();
		}

		internal void Remove(Explorer pExplorer)
		{
			_List.Remove(pExplorer);
			if (Active == pExplorer)
			{
				Active = _List.Count > 0 ? _List[_List.Count - 1] : null;
			}
		}
	}

	/// <summary>
	/// The open item windows. NewInspector is raised, before the call returns, whenever an item's
	/// inspector is made (GetInspector, Display); Displayed tells the host to show one.
	/// </summary>
	public partial class Inspectors : IEnumerable
	{
		private readonly Application _Application;
		private readonly List<Inspector> _List = new List<Inspector>();

		internal Inspectors(Application pApplication)
		{
			_Application = pApplication;
		}

		public event InspectorsEvents_NewInspectorEventHandler NewInspector;

		/// <summary>Raised when an inspector is to be shown (Display); the host opens its window.</summary>
		public event InspectorsEvents_NewInspectorEventHandler Displayed;

		public int Count { get { return _List.Count; } }
		internal Inspector Active { get; set; }

		/// <summary>The inspector at that position, counted from 1.</summary>
		public Inspector this[object Index]
		{
			get { return _List[Convert.ToInt32(Index) - 1]; }
		}

		public IEnumerator GetEnumerator()
		{
			return _List.ToArray().GetEnumerator();
		}

		internal Inspector[] ToArray()
		{
			return _List.ToArray();
		}

		internal Inspector Open(ItemBase pItem)
		{
			Inspector pInspector = new Inspector(_Application, pItem);
			_List.Add(pInspector);
			InspectorsEvents_NewInspectorEventHandler pHandler = NewInspector;
			if (pHandler != null)
			{
				pHandler(pInspector);
			}
			return pInspector;
		}

		internal void Show(Inspector pInspector)
		{
			InspectorsEvents_NewInspectorEventHandler pHandler = Displayed;
			if (pHandler != null)
			{
				pHandler(pInspector);
			}
		}

		internal void Remove(Inspector pInspector)
		{
			_List.Remove(pInspector);
			if (Active == pInspector)
			{
				Active = null;
			}
		}
	}
}
