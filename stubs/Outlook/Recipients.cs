// Stand-in for the Outlook object model's recipients, address entries and attachments
// (Microsoft.Office.Interop.Outlook). A recipient resolves against the user's contacts: a name that is
// a contact's full name reaches its e-mail address (a contact entry), a distribution list's name the
// list (a private distribution list whose members are address entries), anything with an '@' that
// address (a one-off SMTP entry). Entry ids are hex: for a contact or a list a 32-byte provider prefix, a 4-byte
// little-endian length and the contact's or list's entry id as the record key; for a one-off address the MAPI one-off
// layout (provider, flags, then display name, address type and address in UTF-16).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
	public partial class Recipients : IEnumerable
	{
		private readonly MailItem _Item;
		internal readonly List<Recipient> List = new List<Recipient>();

		internal Recipients(MailItem pItem)
		{
			_Item = pItem;
		}

		public int Count { get { return List.Count; } }

		/// <summary>Adds a To recipient of that name or address (resolved at the next ResolveAll).</summary>
		public Recipient Add(string Name)
		{
			return Add(Name, null, (int)OlMailRecipientType.olTo);
		}

		internal Recipient Add(string pName, string pAddress, int pType)
		{
			Recipient pRecipient = new Recipient(_Item.Session, pName, pAddress, (OlMailRecipientType)pType);
			pRecipient.Owner = this;
			List.Add(pRecipient);
			Changed();
			return pRecipient;
		}

		public void Remove(int Index)
		{
			List.RemoveAt(Index - 1);
			Changed();
		}

		public bool ResolveAll()
		{
			bool pAll = true;
			foreach (Recipient p in List)
			{
				pAll &= p.Resolve();
			}
			return pAll;
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}

		internal string Names(OlMailRecipientType pType)
		{
			List<string> pNames = new List<string>();
			foreach (Recipient p in List)
			{
				if (p.Type == (int)pType)
				{
					pNames.Add(p.Name);
				}
			}
			return string.Join("; ", pNames.ToArray());
		}

		/// <summary>Makes the recipients of that type the names in the list (separated by ';' or ',').</summary>
		internal void SetNames(OlMailRecipientType pType, string pNames)
		{
			List.RemoveAll(p => p.Type == (int)pType);
			foreach (string pName in (pNames ?? "").Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (pName.Trim() != "")
				{
					Recipient pRecipient = new Recipient(_Item.Session, pName.Trim(), null, pType);
					pRecipient.Owner = this;
					List.Add(pRecipient);
				}
			}
			Changed();
		}

		internal void Changed()
		{
			_Item.Set("Saved", false);
		}
	}

	public partial class Recipient
	{
		private readonly NameSpace _Session;
		private int _Type;
		private AddressEntry _AddressEntry;

		internal Recipient(NameSpace pSession, string pName, string pAddress, OlMailRecipientType pType)
		{
			_Session = pSession;
			Name = pName ?? "";
			Address = pAddress ?? "";
			_Type = (int)pType;
			Match pMatch = Regex.Match(Name, "^\\s*\"?([^\"<]*?)\"?\\s*<([^>]+)>\\s*$");
			if (pMatch.Success)
			{
				Name = pMatch.Groups[1].Value == "" ? pMatch.Groups[2].Value : pMatch.Groups[1].Value;
				Address = pMatch.Groups[2].Value;
			}
		}

		internal Recipients Owner { get; set; }

		public string Name { get; private set; }
		public string Address { get; private set; }
		public AddressEntry AddressEntry { get { Resolve(); return _AddressEntry; } }
		public string EntryID { get { return _AddressEntry == null ? null : _AddressEntry.ID; } }
		public int DisplayType { get { return _AddressEntry == null ? (int)OlDisplayType.olUser : (int)_AddressEntry.DisplayType; } }

		public int Type
		{
			get { return _Type; }
			set { _Type = value; if (Owner != null) { Owner.Changed(); } }
		}

		/// <summary>Makes the recipient the one-off entry of its name and address: resolved, with no contact behind it.</summary>
		internal void MakeOneOff()
		{
			_AddressEntry = new AddressEntry(_Session, Name, Address, AddressEntry.MakeOneOffId(Name, Address), null);
		}

		/// <summary>Finds the contact, list or address the name stands for; false when there is none.</summary>
		public bool Resolve()
		{
			if (_AddressEntry == null)
			{
				_AddressEntry = AddressEntry.Resolve(_Session, Name, Address);
				if (_AddressEntry != null)
				{
					Name = _AddressEntry.Name;
					Address = _AddressEntry.Address;
				}
			}
			return _AddressEntry != null;
		}
	}

	/// <summary>An address book entry: a user (one-off address or contact) or a distribution list with its members.</summary>
	public partial class AddressEntry
	{
		/// <summary>Provider prefixes of the entry ids: one-off addresses, contacts, distribution lists.</summary>
		private const string ONE_OFF = "00000000812B1FA4BEA310199D6E00DD010F5402", CONTACT = "00000000FE42AA0A18C71A10E88500AA00FF0000", LIST = "00000000FE42AA0A18C71A10E88500AA00FF0001";
		private readonly NameSpace _Session;
		private readonly DistListItem _List;

		internal AddressEntry(NameSpace pSession, string pName, string pAddress, string pId, DistListItem pList)
		{
			_Session = pSession;
			Name = pName;
			Address = pAddress;
			ID = pId;
			_List = pList;
		}

		public NameSpace Session { get { return _Session; } }
		public string Name { get; private set; }
		public string Address { get; private set; }
		public string ID { get; private set; }
		public string Type { get { return _List == null ? "SMTP" : "MAPIPDL"; } }
		public OlDisplayType DisplayType { get { return _List == null ? OlDisplayType.olUser : OlDisplayType.olPrivateDistList; } }

		/// <summary>A list's members; null for a user.</summary>
		public AddressEntries Members
		{
			get
			{
				if (_List == null)
				{
					return null;
				}
				List<AddressEntry> pMembers = new List<AddressEntry>();
				foreach (Recipient p in _List.Members)
				{
					AddressEntry pEntry = Resolve(_Session, p.Name, p.Address);
					if (pEntry != null)
					{
						pMembers.Add(pEntry);
					}
				}
				return new AddressEntries(pMembers);
			}
		}

		/// <summary>The entry for a name or address: a contact's, a list's, or a one-off for an address with '@'.</summary>
		internal static AddressEntry Resolve(NameSpace pSession, string pName, string pAddress)
		{
			string pKey = pAddress != "" ? pAddress : pName;
			foreach (object pItem in pSession.Store.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items)
			{
				ContactItem pContact = pItem as ContactItem;
				DistListItem pList = pItem as DistListItem;
				if (pContact != null && pContact.Email1Address != "" && (string.Equals(pContact.FullName, pName, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(pContact.Email1Address, pKey, StringComparison.OrdinalIgnoreCase)))
				{
					return new AddressEntry(pSession, pContact.FullName, pContact.Email1Address, MakeId(CONTACT, pContact.EntryID), null);
				}
				if (pList != null && pAddress == "" && string.Equals(pList.DLName, pName, StringComparison.OrdinalIgnoreCase))
				{
					return new AddressEntry(pSession, pList.DLName, "", MakeId(LIST, pList.EntryID), pList);
				}
			}
			if (pKey.Contains("@"))
			{
				return new AddressEntry(pSession, pName == "" ? pKey : pName, pKey, MakeOneOffId(pName == "" ? pKey : pName, pKey), null);
			}
			return null;
		}

		/// <summary>
		/// A one-off entry id as MAPI writes it: the provider, version 0, Unicode flags, then the display name, the
		/// address type and the address, each in UTF-16 ending with a null (no contact's entry id inside it).
		/// </summary>
		internal static string MakeOneOffId(string pName, string pAddress)
		{
			byte[] pStrings = Encoding.Unicode.GetBytes(pName + "\0SMTP\0" + pAddress + "\0");
			return ONE_OFF + "00000190" + BitConverter.ToString(pStrings).Replace("-", "");
		}

		/// <summary>The entry of that id, or null.</summary>
		internal static AddressEntry FromId(NameSpace pSession, string pId)
		{
			if (pId != null && pId.StartsWith(ONE_OFF))
			{
				string pStrings = pId.Substring(ONE_OFF.Length + 8);
				byte[] pBytes = new byte[pStrings.Length / 2];
				for (int i = 0; i < pBytes.Length; i++)
				{
					pBytes[i] = Convert.ToByte(pStrings.Substring(2 * i, 2), 16);
				}
				string[] pParts = Encoding.Unicode.GetString(pBytes).Split('\0');
				return pParts.Length < 3 ? null : Resolve(pSession, pParts[0], pParts[2]);
			}
			if (pId == null || pId.Length < 72)
			{
				return null;
			}
			string pKey = RecordKey(pId);
			ItemBase pItem = pSession.Store.FindItem(pKey);
			if (pItem is ContactItem)
			{
				return new AddressEntry(pSession, ((ContactItem)pItem).FullName, ((ContactItem)pItem).Email1Address, pId, null);
			}
			return pItem is DistListItem ? new AddressEntry(pSession, ((DistListItem)pItem).DLName, "", pId, (DistListItem)pItem) : null;
		}

		private static string MakeId(string pProvider, string pRecordKey)
		{
			int pLength = pRecordKey.Length / 2;
			return pProvider.PadRight(64, '0') + (pLength & 0xFF).ToString("X2") + ((pLength >> 8) & 0xFF).ToString("X2") + "0000" + pRecordKey;
		}

		private static string RecordKey(string pId)
		{
			return pId.Substring(72);
		}
	}

	public partial class AddressEntries : IEnumerable
	{
		private readonly List<AddressEntry> _List;

		internal AddressEntries(List<AddressEntry> pList)
		{
			_List = pList;
		}

		public IEnumerator GetEnumerator()
		{
			return _List.ToArray().GetEnumerator();
		}
	}

	public partial class Attachments : IEnumerable
	{
		private readonly MailItem _Item;
		internal readonly List<Attachment> List = new List<Attachment>();

		internal Attachments(MailItem pItem)
		{
			_Item = pItem;
		}

		public int Count { get { return List.Count; } }

		/// <summary>Attaches a copy of the file at that path.</summary>
		public Attachment Add(object Source, object Type, object Position, object DisplayName)
		{
			string pPath = Convert.ToString(Source);
			Attachment pAttachment = Add(Path.GetFileName(pPath), File.ReadAllBytes(pPath));
			return pAttachment;
		}

		public Attachment Add(string pFileName, byte[] pData)
		{
			Attachment pAttachment = new Attachment(this, pFileName, pData);
			List.Add(pAttachment);
			_Item.Set("Saved", false);
			return pAttachment;
		}

		public Attachment Item(object Index)
		{
			return List[Convert.ToInt32(Index) - 1];
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}

		internal void CopyTo(Attachments pOther)
		{
			foreach (Attachment p in List)
			{
				pOther.Add(p.FileName, p.Data).Fields[Attachment.PR_RECORD_KEY] = p.Fields[Attachment.PR_RECORD_KEY];
			}
		}
	}

	/// <summary>A file attached to a mail (its bytes kept with the mail); its record key is a MAPI field.</summary>
	public partial class Attachment
	{
		internal const int PR_RECORD_KEY = 0x0FF90102;
		private readonly Attachments _Owner;
		public readonly Dictionary<int, object> Fields = new Dictionary<int, object>();

		internal Attachment(Attachments pOwner, string pFileName, byte[] pData)
		{
			_Owner = pOwner;
			FileName = pFileName;
			Data = pData;
			Fields[PR_RECORD_KEY] = Guid.NewGuid().ToByteArray();
		}

		public object MAPIOBJECT { get { return this; } }
		public string FileName { get; private set; }
		public int Size { get { return Data.Length; } }
		public byte[] Data { get; private set; }

		public int Index
		{
			get { return _Owner.List.IndexOf(this) + 1; }
		}

		public void SaveAsFile(string Path)
		{
			File.WriteAllBytes(Path, Data);
		}
	}

	/// <summary>The text of an HTML body, as Outlook gives an HTML mail's Body.</summary>
	public static class HtmlText
	{
		public static string ToText(string pHtml)
		{
			string pText = Regex.Replace(pHtml, "<(script|style|head)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			pText = Regex.Replace(pText, "\\s*\r?\n\\s*", " ");
			pText = Regex.Replace(pText, " ?<(br|/p|/div|/tr|/h[1-6]|hr)[^>]*> ?", "\r\n", RegexOptions.IgnoreCase);
			// Only a "<" that starts a tag (a letter, "/", "!" or "?" after it) is markup; any other stays text, as in Outlook.
			pText = Regex.Replace(pText, "<[A-Za-z/!?][^>]*>", "");
			return System.Net.WebUtility.HtmlDecode(pText).Trim();
		}
	}
}
