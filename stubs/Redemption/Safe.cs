// Stand-in for Redemption's current user, inspector, contact, distribution list and MAPI utilities
// (the "safe" extended MAPI library), over the Outlook stand-in (stubs/Outlook). Only the members the
// Outlook add-in (008) calls.
using System;
using System.Collections.Generic;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
	/// <summary>The user of the MAPI session (the Outlook stand-in's current user).</summary>
	public partial class SafeCurrentUser
	{
		private Outlook.AddressEntry Entry
		{
			get { return Outlook.Application.Current.Session.CurrentUser.AddressEntry; }
		}

		public string ID { get { return Entry.ID; } }
		public string Name { get { return Entry.Name; } }
		public string Address { get { return Entry.Address; } }

		public void Cleanup()
		{
		}
	}

	public partial class SafeCurrentUserClass : SafeCurrentUser
	{
	}

	/// <summary>An inspector's editors: the selected text of the plain-text or rich-text body.</summary>
	public partial class SafeInspector
	{
		public object Item { get; set; }

		private Outlook.Inspector Inspector
		{
			get { return (Outlook.Inspector)Item; }
		}

		public PlainTextEditor PlainTextEditor
		{
			get { return new PlainTextEditor(Inspector); }
		}

		public RTFEditor RTFEditor
		{
			get { return new RTFEditor(Inspector); }
		}

		/// <summary>The HTML document of an HTML body (null for other bodies).</summary>
		public object HTMLEditor
		{
			get { return Inspector.HTMLEditor; }
		}

		/// <summary>The Word document of a mail that Word edits (null for other editors).</summary>
		public object WordEditor
		{
			get { return Inspector.WordEditor; }
		}
	}

	public partial class SafeInspectorClass : SafeInspector
	{
	}

	public partial class PlainTextEditor
	{
		private readonly Outlook.Inspector _Inspector;

		internal PlainTextEditor(Outlook.Inspector pInspector)
		{
			_Inspector = pInspector;
		}

		/// <summary>The text selected in the inspector's body.</summary>
		public string SelText
		{
			get { return _Inspector.SelText; }
		}
	}

	public partial class RTFEditor
	{
		private readonly Outlook.Inspector _Inspector;

		internal RTFEditor(Outlook.Inspector pInspector)
		{
			_Inspector = pInspector;
		}

		public string SelText
		{
			get { return _Inspector.SelText; }
		}
	}

	public partial class SafeContactItem
	{
		private Outlook.ContactItem _Contact;

		public object Item
		{
			get { return _Contact; }
			set { _Contact = (Outlook.ContactItem)Utils.ToItem(value); }
		}
	}

	public partial class SafeContactItemClass : SafeContactItem
	{
	}

	/// <summary>A distribution list: its members as recipients, counted from 1.</summary>
	public partial class SafeDistList
	{
		private Outlook.DistListItem _List;

		public object Item
		{
			get { return _List; }
			set { _List = (Outlook.DistListItem)Utils.ToItem(value); }
		}

		public int MemberCount
		{
			get { return _List.MemberCount; }
		}

		public SafeRecipient GetMember(int Index)
		{
			return new SafeRecipient(_List.GetMember(Index));
		}
	}

	public partial class SafeDistListClass : SafeDistList
	{
	}

	/// <summary>MAPI utilities: send and receive now, properties of MAPI objects by tag, entry ids as hex.</summary>
	public partial class MAPIUtils
	{
		/// <summary>Runs the Outlook stand-in's send and receive (the host's transport).</summary>
		public void DeliverNow(int Flags, int ParentWndHandle)
		{
			Outlook.Application pApplication = Outlook.Application.Current;
			if (pApplication != null && pApplication.SendAndReceive != null)
			{
				pApplication.SendAndReceive();
			}
		}

		public void Cleanup()
		{
		}

		/// <summary>A property of an item, attachment or address entry (its MAPIOBJECT) by tag; null when absent.</summary>
		public object HrGetOneProp(object MAPIProp, int PropTag)
		{
			Outlook.Attachment pAttachment = MAPIProp as Outlook.Attachment;
			if (pAttachment != null)
			{
				return Utils.GetField(pAttachment.Fields, PropTag);
			}
			Outlook.AddressEntry pEntry = MAPIProp as Outlook.AddressEntry;
			if (pEntry != null)
			{
				switch (PropTag >> 16)
				{
					case 0x39FE:
					case 0x3003: return pEntry.Address;
					case 0x3001: return pEntry.Name;
					case 0x3002: return pEntry.Type;
					case 0x0FFF: return Utils.HexToBytes(pEntry.ID);
					default: return null;
				}
			}
			SafeMailItem pItem = new SafeMailItem();
			pItem.Item = MAPIProp;
			return pItem.get_Fields(PropTag);
		}

		public void HrSetOneProp(object MAPIProp, int PropTag, object Value, bool bSave)
		{
			Outlook.Attachment pAttachment = MAPIProp as Outlook.Attachment;
			if (pAttachment != null)
			{
				Utils.SetField(pAttachment.Fields, PropTag, Value);
				return;
			}
			SafeMailItem pItem = new SafeMailItem();
			pItem.Item = MAPIProp;
			pItem.set_Fields(PropTag, Value);
			if (bSave)
			{
				pItem.Save();
			}
		}

		/// <summary>Bytes as a hex string (two characters a byte).</summary>
		public string HrArrayToString(object InputArray)
		{
			byte[] pBytes = InputArray as byte[];
			return pBytes == null ? Convert.ToString(InputArray) : BitConverter.ToString(pBytes).Replace("-", "");
		}

		/// <summary>The address entry of that entry id, or null.</summary>
		public AddressEntry GetAddressEntryFromID(string ID)
		{
			Outlook.AddressEntry pEntry = Outlook.AddressEntry.FromId(Outlook.Application.Current.Session, ID);
			return pEntry == null ? null : new AddressEntry(pEntry);
		}
	}

	public partial class MAPIUtilsClass : MAPIUtils
	{
	}

	internal static class Utils
	{
		/// <summary>The Outlook item behind an item or a wrapper exposing MAPIOBJECT.</summary>
		internal static Outlook.ItemBase ToItem(object pObject)
		{
			if (pObject == null || pObject is Outlook.ItemBase)
			{
				return (Outlook.ItemBase)pObject;
			}
			return (Outlook.ItemBase)pObject.GetType().InvokeMember("MAPIOBJECT", System.Reflection.BindingFlags.GetProperty, null, pObject, null);
		}

		internal static Outlook.AddressEntry Resolve(Outlook.NameSpace pSession, string pName, string pAddress)
		{
			return Outlook.AddressEntry.Resolve(pSession, pName ?? "", pAddress ?? "");
		}

		internal static int GetIDsFromNames(Outlook.NameSpace pSession, string pGuid, string pName)
		{
			return pSession.Store.GetIDsFromNames(pGuid, pName);
		}

		/// <summary>A field by tag (the 8-bit and the Unicode string types are one), or null.</summary>
		internal static object GetField(Dictionary<int, object> pFields, int pTag)
		{
			foreach (KeyValuePair<int, object> p in pFields)
			{
				if (p.Key == pTag || (p.Key >> 16 == pTag >> 16 && (p.Key & 0xFFFE) == 0x1E && (pTag & 0xFFFE) == 0x1E))
				{
					return p.Value;
				}
			}
			return null;
		}

		internal static void SetField(Dictionary<int, object> pFields, int pTag, object pValue)
		{
			foreach (int pKey in new List<int>(pFields.Keys))
			{
				if (pKey >> 16 == pTag >> 16)
				{
					pFields.Remove(pKey);
				}
			}
			if (pValue != null)
			{
				pFields[pTag] = pValue;
			}
		}

		internal static byte[] HexToBytes(string pHex)
		{
			if (pHex == null)
			{
				return null;
			}
			byte[] pBytes = new byte[pHex.Length / 2];
			for (int i = 0; i < pBytes.Length; i++)
			{
				pBytes[i] = Convert.ToByte(pHex.Substring(2 * i, 2), 16);
			}
			return pBytes;
		}
	}
}
