// Stand-in for the Outlook object model's folders (Microsoft.Office.Interop.Outlook) and for the message
// store behind them: the folders Inbox, Outbox, Sent Items, Drafts, Deleted Items and Contacts, each a
// sub-folder of the store's data folder holding one XML file per item (<entry id>.xml), so a restart
// keeps the mail. Named MAPI properties get their tags (0x8000 up) from names.txt there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>
	/// Keeps the six fixed folders and their items in memory and mirrors each item to an XML file.
	/// At startup Store loads every file into its folder's Items through Load, oldest write first,
	/// so no ItemAdd is raised for them. Put gives a new item a 32-character upper-case hex entry
	/// id and raises ItemAdd. Take removes the item, has Store.Erase delete its file and raises
	/// ItemRemove. Write stores properties, fields, user properties, recipients, attachments and
	/// list members as P, F, U, R, A and M elements, each with a T attribute holding the value's
	/// type name, which GetValue uses to rebuild the value.
	/// </summary>
	public delegate void ItemsEvents_ItemAddEventHandler(object Item);
	public delegate void ItemsEvents_ItemRemoveEventHandler();

	public partial class MAPIFolder
	{
		private readonly NameSpace _Session;
		private readonly Items _Items;

		internal MAPIFolder(NameSpace pSession, string pName, OlDefaultFolders pKind)
		{
			_Session = pSession;
			Name = pName;
			Kind = pKind;
			_Items = new Items(this);
		}

		internal OlDefaultFolders Kind { get; private set; }
		public OlObjectClass Class { get { return OlObjectClass.olFolder; } }
		public NameSpace Session { get { return _Session; } }
		public object Parent { get { return _Session; } }
		public string Name { get; private set; }
		public Items Items { get { return _Items; } }

		public OlItemType DefaultItemType
		{
			get { return Kind == OlDefaultFolders.olFolderContacts ? OlItemType.olContactItem : OlItemType.olMailItem; }
		}
	}

	public partial class Folders : IEnumerable
	{
		private readonly object _Parent;
		private readonly List<MAPIFolder> _List;

		internal Folders(object pParent, List<MAPIFolder> pList)
		{
			_Parent = pParent;
			_List = pList;
		}

		public OlObjectClass Class { get { return OlObjectClass.olFolders; } }
		public object Parent { get { return _Parent; } }
		public int Count { get { return _List.Count; } }

		/// <summary>The folder at that position (counted from 1) or of that name.</summary>
		public MAPIFolder Item(object Index)
		{
			if (Index is int)
			{
				// An int index outside 1..Count throws ArgumentOutOfRangeException here, not the
				// COMException that Outlook raises. Any non-int index, including other numeric
				// types, is looked up as a folder name.
				return _List[(int)Index - 1];
			}
			MAPIFolder pFolder = _List.Find(f => string.Equals(f.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
			if (pFolder == null)
			{
				throw new System.Runtime.InteropServices.COMException("The folder " + Index + " could not be found.");
			}
			return pFolder;
		}

		public IEnumerator GetEnumerator()
		{
			return _List.ToArray().GetEnumerator();
		}
	}

	/// <summary>The items of a folder, counted from 1; ItemAdd and ItemRemove tell who shows the folder.</summary>
	public partial class Items : IEnumerable
	{
		private readonly MAPIFolder _Folder;
		private readonly List<ItemBase> _List = new List<ItemBase>();

		internal Items(MAPIFolder pFolder)
		{
			_Folder = pFolder;
		}

		public event ItemsEvents_ItemAddEventHandler ItemAdd;
		public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

		public IEnumerator GetEnumerator()
		{
			return _List.ToArray().GetEnumerator();
		}

		/// <summary>Files the item here (an entry id is given to a new one).</summary>
		internal void Put(ItemBase pItem)
		{
			if (pItem.EntryID == null)
			{
				pItem.EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
			}
			pItem.Parent = _Folder;
			pItem.IsDeleted = false;
			_List.Add(pItem);
			if (ItemAdd != null)
			{
				ItemAdd(pItem);
			}
		}

		internal void Take(ItemBase pItem)
		{
			_List.Remove(pItem);
			_Folder.Session.Store.Erase(pItem);
			pItem.Parent = null;
			if (ItemRemove != null)
			{
				ItemRemove();
			}
		}

		internal void Load(ItemBase pItem)
		{
			pItem.Parent = _Folder;
			_List.Add(pItem);
		}
	}

	/// <summary>The folders and their files; named property tags.</summary>
	internal class Store
	{
		private static readonly string[] NAMES = { "Inbox", "Outbox", "Sent Items", "Drafts", "Deleted Items", "Contacts" };
		private static readonly OlDefaultFolders[] KINDS = { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderOutbox,
			OlDefaultFolders.olFolderSentMail, OlDefaultFolders.olFolderDrafts, OlDefaultFolders.olFolderDeletedItems, OlDefaultFolders.olFolderContacts };
		private readonly NameSpace _Session;
		private readonly string _DataFolder;
		private readonly List<MAPIFolder> _Folders = new List<MAPIFolder>();
		private readonly List<string> _Names = new List<string>();
		internal readonly Folders Root;

		internal Store(NameSpace pSession, string pDataFolder)
		{
			_Session = pSession;
			_DataFolder = pDataFolder;
			Root = new Folders(pSession, _Folders);
			string pNames = Path.Combine(_DataFolder, "names.txt");
			if (File.Exists(pNames))
			{
				_Names.AddRange(File.ReadAllLines(pNames));
			}
			for (int i = 0; i < NAMES.Length; i++)
			{
				MAPIFolder pFolder = new MAPIFolder(pSession, NAMES[i], KINDS[i]);
				_Folders.Add(pFolder);
				string pPath = Path.Combine(_DataFolder, NAMES[i]);
				Directory.CreateDirectory(pPath);
				string[] pFiles = Directory.GetFiles(pPath, "*.xml");
				Array.Sort(pFiles, (a, b) => File.GetLastWriteTimeUtc(a).CompareTo(File.GetLastWriteTimeUtc(b)));
				foreach (string pFile in pFiles)
				{
					pFolder.Items.Load(Read(pFile));
				}
			}
		}

		internal MAPIFolder GetDefaultFolder(OlDefaultFolders pKind)
		{
			return _Folders.Find(f => f.Kind == pKind);
		}

		internal ItemBase FindItem(string pEntryId)
		{
			foreach (MAPIFolder pFolder in _Folders)
			{
				foreach (ItemBase pItem in pFolder.Items)
				{
					if (string.Equals(pItem.EntryID, pEntryId, StringComparison.OrdinalIgnoreCase))
					{
						return pItem;
					}
				}
			}
			return null;
		}

		internal ItemBase NewItem(OlObjectClass pClass)
		{
			switch (pClass)
			{
				case OlObjectClass.olContact: return new ContactItem(_Session);
				case OlObjectClass.olDistributionList: return new DistListItem(_Session);
				case OlObjectClass.olPost: return new PostItem(_Session);
				default: return new MailItem(_Session);
			}
		}

		/// <summary>The tag of a named property (PROP_TAG with type 0); the same name always gets the same tag.</summary>
		internal int GetIDsFromNames(string pGuid, string pName)
		{
			string pKey = pGuid.ToUpperInvariant() + " " + pName;
			int pIndex = _Names.IndexOf(pKey);
			if (pIndex < 0)
			{
				_Names.Add(pKey);
				pIndex = _Names.Count - 1;
				Directory.CreateDirectory(_DataFolder);
				File.WriteAllLines(Path.Combine(_DataFolder, "names.txt"), _Names.ToArray());
			}
			return (0x8000 + pIndex) << 16;
		}

		/// <summary>The name of a named property's tag, or null.</summary>
		internal string GetNameFromID(int pTag)
		{
			int pIndex = ((pTag >> 16) & 0xFFFF) - 0x8000;
			return pIndex >= 0 && pIndex < _Names.Count ? _Names[pIndex].Substring(_Names[pIndex].IndexOf(' ') + 1) : null;
		}

		private string FileOf(ItemBase pItem)
		{
			return Path.Combine(Path.Combine(_DataFolder, pItem.Parent.Name), pItem.EntryID + ".xml");
		}

		internal void Erase(ItemBase pItem)
		{
			if (pItem.Parent != null && pItem.EntryID != null && File.Exists(FileOf(pItem)))
			{
				File.Delete(FileOf(pItem));
			}
		}

		internal void Write(ItemBase pItem)
		{
			if (pItem.Parent == null)
			{
				return;
			}
			XmlDocument pDoc = new XmlDocument();
			XmlElement pRoot = pDoc.CreateElement("Item");
			pDoc.AppendChild(pRoot);
			pRoot.SetAttribute("Class", ((int)pItem.Class).ToString());
			pRoot.SetAttribute("EntryID", pItem.EntryID);
			foreach (KeyValuePair<string, object> p in pItem.Props)
			{
				AddValue(pRoot, "P", p.Key, p.Value);
			}
			foreach (KeyValuePair<int, object> p in pItem.Fields)
			{
				AddValue(pRoot, "F", p.Key.ToString(), p.Value);
			}
			foreach (UserProperty p in pItem.UserProperties.List)
			{
				AddValue(pRoot, "U", p.Name, p.Value).SetAttribute("Type", ((int)p.Type).ToString());
			}
			MailItem pMail = pItem as MailItem;
			if (pMail != null)
			{
				foreach (Recipient p in pMail.Recipients.List)
				{
					AddValue(pRoot, "R", p.Name, p.Address).SetAttribute("Type", p.Type.ToString());
				}
				foreach (Attachment p in pMail.Attachments.List)
				{
					AddValue(pRoot, "A", p.FileName, p.Data).SetAttribute("Key", Convert.ToBase64String((byte[])p.Fields[Attachment.PR_RECORD_KEY]));
				}
			}
			DistListItem pList = pItem as DistListItem;
			if (pList != null)
			{
				foreach (Recipient p in pList.Members)
				{
					AddValue(pRoot, "M", p.Name, p.Address);
				}
			}
			pDoc.Save(FileOf(pItem));
		}

		private ItemBase Read(string pFile)
		{
			XmlDocument pDoc = new XmlDocument();
			pDoc.Load(pFile);
			XmlElement pRoot = pDoc.DocumentElement;
			ItemBase pItem = NewItem((OlObjectClass)int.Parse(pRoot.GetAttribute("Class")));
			pItem.EntryID = pRoot.GetAttribute("EntryID");
			foreach (XmlElement p in pRoot.ChildNodes)
			{
				string pName = p.GetAttribute("Name");
				object pValue = GetValue(p);
				switch (p.Name)
				{
					case "P": pItem.Props[pName] = pValue; break;
					case "F": pItem.Fields[int.Parse(pName)] = pValue; break;
					case "U": pItem.UserProperties.Add(pName, (OlUserPropertyType)int.Parse(p.GetAttribute("Type")), false, null).Value = pValue; break;
					case "R": ((MailItem)pItem).Recipients.Add(pName, (string)pValue, int.Parse(p.GetAttribute("Type"))); break;
					case "A": ((MailItem)pItem).Attachments.Add(pName, (byte[])pValue).Fields[Attachment.PR_RECORD_KEY] = Convert.FromBase64String(p.GetAttribute("Key")); break;
					case "M": ((DistListItem)pItem).Members.Add(new Recipient(_Session, pName, (string)pValue, OlMailRecipientType.olTo)); break;
				}
			}
			pItem.Props["Saved"] = true;
			return pItem;
		}

		private static XmlElement AddValue(XmlElement pParent, string pKind, string pName, object pValue)
		{
			XmlElement pElement = pParent.OwnerDocument.CreateElement(pKind);
			pParent.AppendChild(pElement);
			pElement.SetAttribute("Name", pName);
			if (pValue != null)
			{
				pElement.SetAttribute("T", pValue.GetType().Name);
				pElement.InnerText = pValue is byte[] ? Convert.ToBase64String((byte[])pValue)
					: pValue is DateTime ? ((DateTime)pValue).ToString("o")
					: pValue is Enum ? ((int)pValue).ToString()
					: Convert.ToString(pValue, CultureInfo.InvariantCulture);
			}
			return pElement;
		}

		private static object GetValue(XmlElement pElement)
		{
			string pText = pElement.InnerText;
			switch (pElement.GetAttribute("T"))
			{
				case "": return null;
				case "Byte[]": return Convert.FromBase64String(pText);
				case "DateTime": return DateTime.Parse(pText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				case "Boolean": return bool.Parse(pText);
				case "Int32": return int.Parse(pText);
				case "Double": return double.Parse(pText, CultureInfo.InvariantCulture);
				case "OlBodyFormat": return (OlBodyFormat)int.Parse(pText);
				default: return pText;
			}
		}
	}
}
