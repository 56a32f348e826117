// Stand-in for Redemption (the "safe" extended MAPI library an Outlook add-in uses to read what Outlook
// guards: bodies, recipients, senders, MAPI properties by tag and the transport headers, and to send
// without the security prompt). Here it works over the Outlook stand-in's items (stubs/Outlook): Item takes
// an Outlook item, or any object with a MAPIOBJECT property (the add-in's wrappers). Only the members the
// Outlook add-in (008) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
	/// <summary>A mail (or post) item seen through extended MAPI.</summary>
	public partial class SafeMailItem
	{
		internal const int PR_SUBJECT = 0x0037, PR_BODY = 0x1000, PR_TRANSPORT_MESSAGE_HEADERS = 0x007D, PR_SENDER_NAME = 0x0C1A,
			PR_SENDER_EMAIL_ADDRESS = 0x0C1F, PR_SENT_REPRESENTING_EMAIL_ADDRESS = 0x0065, PR_SENDER_ENTRYID = 0x0C19, PR_CLIENT_SUBMIT_TIME = 0x0039,
			PR_MESSAGE_DELIVERY_TIME = 0x0E06;
		private object _Item;
		private Outlook.ItemBase _Base;

		/// <summary>The Outlook item (or a wrapper exposing MAPIOBJECT).</summary>
		public object Item
		{
			get { return _Item; }
			set
			{
				_Item = value;
				_Base = Utils.ToItem(value);
			}
		}

		internal Outlook.ItemBase Base
		{
			get
			{
				if (_Base == null)
				{
					throw new InvalidOperationException("Item is not set.");
				}
				return _Base;
			}
		}

		private Outlook.MailItem Mail
		{
			get { return Base as Outlook.MailItem; }
		}

		public string Body
		{
			get { return Base.Body; }
			set { Base.Body = value; }
		}

		public string HTMLBody
		{
			get { return Mail != null ? Mail.HTMLBody : Base.GetString("HTMLBody"); }
			set
			{
				if (Mail != null)
				{
					Mail.HTMLBody = value;
				}
				else
				{
					Base.Set("HTMLBody", value);
				}
			}
		}

		/// <summary>The rich text of the body (the plain text in RTF when none was set).</summary>
		public string RTFBody
		{
			get
			{
				string pRtf = Base.GetString("RTFBody");
				return pRtf != "" ? pRtf : "{\\rtf1\\ansi " + Base.Body.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\r\n", "\\par\r\n") + "}";
			}
			set
			{
				Base.Props["RTFBody"] = value;
				string pText = Regex.Replace(value ?? "", "\\\\par\\s?", "\r\n");
				pText = Regex.Replace(pText, "\\\\[a-z]+-?\\d* ?|[{}]", "");
				Base.Body = pText.Replace("\\\\", "\\").Trim();
			}
		}

		public string To
		{
			get { return Mail == null ? "" : Mail.To; }
		}

		public string CC
		{
			get { return Mail == null ? "" : Mail.CC; }
		}

		public string BCC
		{
			get { return Mail == null ? "" : Mail.BCC; }
		}

		public SafeRecipients Recipients
		{
			get { return new SafeRecipients(Mail); }
		}

		public string SenderName
		{
			get { return Base.GetString("SenderName"); }
		}

		public string SenderEmailAddress
		{
			get { return Base.GetString("SenderEmailAddress"); }
		}

		/// <summary>
		/// The sender's address entry: for a mail not yet sent, the one it is sent on behalf of, else the current user.
		/// </summary>
		public AddressEntry Sender
		{
			get
			{
				string pAddress = Base.GetString("SenderEmailAddress");
				string pBehalf = Base.GetString("SentOnBehalfOfName");
				Outlook.AddressEntry pEntry = pAddress != "" ? Utils.Resolve(Base.Session, Base.GetString("SenderName"), pAddress)
					: pBehalf != "" ? Utils.Resolve(Base.Session, pBehalf, pBehalf.Contains("@") ? pBehalf : "") : Base.Session.CurrentUser.AddressEntry;
				return pEntry == null ? null : new AddressEntry(pEntry);
			}
		}

		/// <summary>The tag of a named property; the type is OR-ed into its low word by the caller.</summary>
		public int GetIDsFromNames(string GUID, string ID)
		{
			return Utils.GetIDsFromNames(Base.Session, GUID, ID);
		}

		/// <summary>A MAPI property by tag: the item's own properties for the tags of Outlook's, the stored value otherwise (null when absent).</summary>
		public object get_Fields(int PropTag)
		{
			string pName = PropName(PropTag);
			if (pName != null)
			{
				object pValue;
				return Base.Props.TryGetValue(pName, out pValue) ? pValue : null;
			}
			if (PropTag >> 16 == PR_SENDER_ENTRYID)
			{
				AddressEntry pSender = Sender;
				return pSender == null ? null : Utils.HexToBytes(pSender.ID);
			}
			return Utils.GetField(Base.Fields, PropTag);
		}

		/// <summary>The MAPI properties by tag (as get_Fields and set_Fields).</summary>
		public SafeFields Fields
		{
			get { return new SafeFields(this); }
		}

		/// <summary>Sets a MAPI property (null removes it).</summary>
		public void set_Fields(int PropTag, object Value)
		{
			string pName = PropName(PropTag);
			if (pName == "Body" && Value != null)
			{
				Base.Body = Convert.ToString(Value);
			}
			else if (pName != null)
			{
				Base.Props[pName] = Value;
			}
			else
			{
				Utils.SetField(Base.Fields, PropTag, Value);
			}
		}

		private static string PropName(int pTag)
		{
			switch (pTag >> 16)
			{
				case PR_SUBJECT: return "Subject";
				case PR_BODY: return "Body";
				case PR_TRANSPORT_MESSAGE_HEADERS: return "TransportHeaders";
				case PR_SENDER_NAME: return "SenderName";
				case PR_SENDER_EMAIL_ADDRESS:
				case PR_SENT_REPRESENTING_EMAIL_ADDRESS: return "SenderEmailAddress";
				case PR_CLIENT_SUBMIT_TIME: return "SentOn";
				case PR_MESSAGE_DELIVERY_TIME: return "ReceivedTime";
				default: return null;
			}
		}

		/// <summary>Sends the mail without Outlook's Send event (and without its prompt).</summary>
		public void Send()
		{
			Outlook.MailItem pMail = Mail;
			if (pMail == null)
			{
				throw new InvalidOperationException("Only a mail can be sent.");
			}
			pMail.Submit();
		}

		/// <summary>Copies the subject, bodies, MAPI properties (and, between mails, recipients and attachments) to another item.</summary>
		public void CopyTo(object Item)
		{
			Outlook.ItemBase pTarget = Item is SafeMailItem ? ((SafeMailItem)Item).Base : Utils.ToItem(Item);
			foreach (KeyValuePair<string, object> p in Base.Props)
			{
				if (p.Key != "Saved" && p.Key != "CreationTime")
				{
					pTarget.Props[p.Key] = p.Value;
				}
			}
			foreach (KeyValuePair<int, object> p in Base.Fields)
			{
				pTarget.Fields[p.Key] = p.Value;
			}
			Outlook.MailItem pMail = pTarget as Outlook.MailItem;
			if (Mail != null && pMail != null)
			{
				pMail.To = Mail.To;
				pMail.CC = Mail.CC;
				pMail.BCC = Mail.BCC;
				foreach (Outlook.Attachment p in Mail.Attachments)
				{
					pMail.Attachments.Add(p.FileName, p.Data);
				}
			}
			pTarget.Set("Saved", false);
		}

		public void SaveAs(string Path, object Type)
		{
			Base.SaveAs(Path, Type);
		}

		public void Save()
		{
			Base.Save();
		}
	}

	public partial class SafeMailItemClass : SafeMailItem
	{
	}

	public partial class SafeFields
	{
		private readonly SafeMailItem _Item;

		internal SafeFields(SafeMailItem pItem)
		{
			_Item = pItem;
		}

		public object this[int PropTag]
		{
			get { return _Item.get_Fields(PropTag); }
			set { _Item.set_Fields(PropTag, value); }
		}
	}

	/// <summary>The recipients of a mail, counted from 1.</summary>
	public partial class SafeRecipients : IEnumerable
	{
		private readonly Outlook.MailItem _Mail;

		internal SafeRecipients(Outlook.MailItem pMail)
		{
			_Mail = pMail;
		}

		public int Count
		{
			get { return _Mail == null ? 0 : _Mail.Recipients.Count; }
		}

		public SafeRecipient Add(object Name)
		{
			return new SafeRecipient(_Mail.Recipients.Add(Convert.ToString(Name)));
		}

		/// <summary>
		/// Adds a one-off recipient of that display name and address (of that address type) as To, CC or BCC: it is
		/// resolved to that address alone, not to a contact of the address.
		/// </summary>
		public SafeRecipient AddEx(string Name, string Address, string AddressType, object Type)
		{
			int pType = Type != null && Type != System.Type.Missing ? Convert.ToInt32(Type) : (int)Outlook.OlMailRecipientType.olTo;
			Outlook.Recipient pRecipient = _Mail.Recipients.Add(Name, Address, pType);
			pRecipient.MakeOneOff();
			return new SafeRecipient(pRecipient);
		}

		public void Remove(int Index)
		{
			_Mail.Recipients.Remove(Index);
		}

		public bool ResolveAll()
		{
			return _Mail == null || _Mail.Recipients.ResolveAll();
		}

		public IEnumerator GetEnumerator()
		{
			List<SafeRecipient> pList = new List<SafeRecipient>();
			if (_Mail != null)
			{
				foreach (Outlook.Recipient p in _Mail.Recipients)
				{
					pList.Add(new SafeRecipient(p));
				}
			}
			return pList.GetEnumerator();
		}
	}

	public partial class SafeRecipient
	{
		internal const int PR_RECIPIENT_ENTRYID = 0x5FF7;
		private readonly Outlook.Recipient _Recipient;

		internal SafeRecipient(Outlook.Recipient pRecipient)
		{
			_Recipient = pRecipient;
		}

		public string Name { get { return _Recipient.Name; } }
		public string Address { get { return _Recipient.Address; } }
		public string EntryID { get { return _Recipient.EntryID; } }
		public int DisplayType { get { return _Recipient.DisplayType; } }

		public int Type
		{
			get { return _Recipient.Type; }
			set { _Recipient.Type = value; }
		}

		public AddressEntry AddressEntry
		{
			get
			{
				Outlook.AddressEntry pEntry = _Recipient.AddressEntry;
				return pEntry == null ? null : new AddressEntry(pEntry);
			}
		}

		/// <summary>The recipient's entry id (PR_RECIPIENT_ENTRYID, as bytes) once resolved; null otherwise.</summary>
		public object get_Fields(int PropTag)
		{
			if (PropTag >> 16 == PR_RECIPIENT_ENTRYID && _Recipient.EntryID != null)
			{
				return Utils.HexToBytes(_Recipient.EntryID);
			}
			return null;
		}
	}

	/// <summary>An address book entry: a user or a distribution list (Members).</summary>
	public partial class AddressEntry
	{
		private readonly Outlook.AddressEntry _Entry;

		internal AddressEntry(Outlook.AddressEntry pEntry)
		{
			_Entry = pEntry;
		}

		public string ID { get { return _Entry.ID; } }
		public string Name { get { return _Entry.Name; } }
		public string Address { get { return _Entry.Address; } }
		public string Type { get { return _Entry.Type; } }
		public int DisplayType { get { return (int)_Entry.DisplayType; } }
		public object MAPIOBJECT { get { return _Entry; } }
		public Outlook.NameSpace Session { get { return _Entry.Session; } }

		/// <summary>A list's members (AddressEntries); null for a user.</summary>
		public object Members
		{
			get
			{
				Outlook.AddressEntries pMembers = _Entry.Members;
				return pMembers == null ? null : new AddressEntries(pMembers);
			}
		}
	}

	public partial class AddressEntries : IEnumerable
	{
		private readonly Outlook.AddressEntries _Entries;

		internal AddressEntries(Outlook.AddressEntries pEntries)
		{
			_Entries = pEntries;
		}

		public IEnumerator GetEnumerator()
		{
			List<AddressEntry> pList = new List<AddressEntry>();
			foreach (Outlook.AddressEntry p in _Entries)
			{
				pList.Add(new AddressEntry(p));
			}
			return pList.GetEnumerator();
		}
	}
}
