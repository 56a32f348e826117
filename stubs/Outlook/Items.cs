// Stand-in for the Outlook object model's items (Microsoft.Office.Interop.Outlook): mail, post, contact and
// distribution list items over one property bag each, kept by the store (Store.cs) as a file per item.
// Each item is a connection point container: an add-in advises a sink for ItemEvents
// ({0006303A-0000-0000-C000-000000000046}) and the item calls the sink's methods by their dispatch ids
// (Read 61441, Write 61442, Open 61443, Close 61444, Send 61445, Reply 62566, ReplyAll 62567,
// Forward 62568), with Cancel handed back by reference. Only the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Outlook
{
	/// <summary>The sinks advised on one item, called by dispatch id.</summary>
	internal class ItemEventsConnectionPoint : IConnectionPoint
	{
		internal static readonly Guid ItemEvents = new Guid("0006303A-0000-0000-C000-000000000046");
		private readonly IConnectionPointContainer _Container;
		private readonly Dictionary<int, object> _Sinks = new Dictionary<int, object>();
		private int _NextCookie = 1;

		internal ItemEventsConnectionPoint(IConnectionPointContainer pContainer)
		{
			_Container = pContainer;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = _NextCookie++;
			_Sinks[pdwCookie] = pUnkSink;
		}

		public void Unadvise(int dwCookie)
		{
			_Sinks.Remove(dwCookie);
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = ItemEvents;
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			ppCPC = _Container;
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}

		/// <summary>Calls the method of that dispatch id on every sink; false when a sink set Cancel (the last argument).</summary>
		internal bool Raise(int pDispId, params object[] pArgs)
		{
			bool pCancel = false;
			foreach (object pSink in new List<object>(_Sinks.Values))
			{
				foreach (MethodInfo pMethod in pSink.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
				{
					DispIdAttribute pId = (DispIdAttribute)Attribute.GetCustomAttribute(pMethod, typeof(DispIdAttribute));
					if (pId != null && pId.Value == pDispId && pMethod.GetParameters().Length == pArgs.Length)
					{
						pMethod.Invoke(pSink, pArgs);
						if (pArgs.Length > 0 && pArgs[pArgs.Length - 1] is bool && (bool)pArgs[pArgs.Length - 1])
						{
							pCancel = true;
						}
						break;
					}
				}
			}
			return !pCancel;
		}
	}

	/// <summary>
	/// What all items share: the property bag (Props by Outlook property name, Fields by MAPI property
	/// tag), user properties, the folder and entry id (given at the first save), the inspector and the events.
	/// </summary>
	public abstract partial class ItemBase : IConnectionPointContainer
	{
		internal const int DISPID_READ = 61441, DISPID_WRITE = 61442, DISPID_OPEN = 61443, DISPID_CLOSE = 61444,
			DISPID_SEND = 61445, DISPID_REPLY = 62566, DISPID_REPLYALL = 62567, DISPID_FORWARD = 62568;

		private readonly NameSpace _Session;
		private readonly ItemEventsConnectionPoint _ItemEvents;
		private Inspector _Inspector;

		/// <summary>Properties by their Outlook name (Subject, Body, ...).</summary>
		public readonly Dictionary<string, object> Props = new Dictionary<string, object>();
		/// <summary>MAPI properties by tag (named properties get their tags from the store).</summary>
		public readonly Dictionary<int, object> Fields = new Dictionary<int, object>();
		private readonly UserProperties _UserProperties;

		protected ItemBase(NameSpace pSession)
		{
			_Session = pSession;
			_ItemEvents = new ItemEventsConnectionPoint(this);
			_UserProperties = new UserProperties(this);
			Props["Saved"] = true;
			Props["CreationTime"] = DateTime.Now;
		}

		/// <summary>Raised after any change, so a window showing the item can show it anew.</summary>
		public event EventHandler Changed;

		public abstract OlObjectClass Class { get; }
		public NameSpace Session { get { return _Session; } }
		public Application Application { get { return _Session.Application; } }
		public string EntryID { get; internal set; }
		public object MAPIOBJECT { get { return this; } }
		public UserProperties UserProperties { get { return _UserProperties; } }
		public DateTime CreationTime { get { return (DateTime)Props["CreationTime"]; } }

		/// <summary>The named MAPI properties the item holds, by name (the x- ones travel as internet headers).</summary>
		public Dictionary<string, object> NamedProperties
		{
			get
			{
				Dictionary<string, object> pNamed = new Dictionary<string, object>();
				foreach (KeyValuePair<int, object> p in Fields)
				{
					string pName = _Session.Store.GetNameFromID(p.Key);
					if (pName != null && p.Key < 0)
					{
						pNamed[pName] = p.Value;
					}
				}
				return pNamed;
			}
		}

		/// <summary>The folder the item is in (null until saved).</summary>
		public MAPIFolder Parent { get; internal set; }

		public bool Saved { get { return (bool)Props["Saved"]; } }

		public string Subject
		{
			get { return GetString("Subject"); }
			set { Set("Subject", value); }
		}

		public virtual string Body
		{
			get { return GetString("Body"); }
			set { Set("Body", value); }
		}

		internal bool IsDeleted { get; set; }

		public string GetString(string pName)
		{
			object pValue;
			return Props.TryGetValue(pName, out pValue) && pValue != null ? Convert.ToString(pValue) : "";
		}

		/// <summary>Sets a property; the item is then unsaved and its windows are told.</summary>
		public void Set(string pName, object pValue)
		{
			Props[pName] = pValue;
			Props["Saved"] = false;
			OnChanged();
		}

		internal void OnChanged()
		{
			EventHandler pChanged = Changed;
			if (pChanged != null)
			{
				pChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The folder a new item of this kind is saved into.</summary>
		internal abstract OlDefaultFolders HomeFolder { get; }

		/// <summary>Raises Write (which may cancel), then writes the item into its folder (its home folder when new).</summary>
		public void Save()
		{
			if (!_ItemEvents.Raise(DISPID_WRITE, false))
			{
				return;
			}
			SaveQuietly();
		}

		internal void SaveQuietly()
		{
			if (Parent == null)
			{
				_Session.Store.GetDefaultFolder(HomeFolder).Items.Put(this);
			}
			Props["Saved"] = true;
			_Session.Store.Write(this);
			OnChanged();
		}

		public void SaveAs(string Path, object Type)
		{
			System.IO.File.WriteAllText(Path, Subject + "\r\n\r\n" + Body);
		}

		/// <summary>Moves the item to Deleted Items, or drops it when it is there (or was never saved).</summary>
		public void Delete()
		{
			MAPIFolder pDeleted = _Session.Store.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
			if (Parent == null || Parent == pDeleted)
			{
				if (Parent != null)
				{
					Parent.Items.Take(this);
				}
				IsDeleted = true;
				OnChanged();
				return;
			}
			Move(pDeleted);
		}

		public object Move(MAPIFolder DestFldr)
		{
			if (Parent != null)
			{
				Parent.Items.Take(this);
			}
			DestFldr.Items.Put(this);
			_Session.Store.Write(this);
			OnChanged();
			return this;
		}

		/// <summary>A saved copy in the same folder, with a new entry id.</summary>
		public object Copy()
		{
			ItemBase pCopy = Clone();
			if (Parent != null)
			{
				Parent.Items.Put(pCopy);
				_Session.Store.Write(pCopy);
			}
			return pCopy;
		}

		/// <summary>An unsaved item of the same kind holding the same properties, recipients and attachments.</summary>
		internal ItemBase Clone()
		{
			ItemBase pCopy = _Session.Store.NewItem(Class);
			foreach (KeyValuePair<string, object> p in Props)
			{
				pCopy.Props[p.Key] = p.Value;
			}
			foreach (KeyValuePair<int, object> p in Fields)
			{
				pCopy.Fields[p.Key] = p.Value;
			}
			foreach (UserProperty p in _UserProperties.List)
			{
				pCopy._UserProperties.Add(p.Name, p.Type, false, null).Value = p.Value;
			}
			CopyParts(pCopy);
			return pCopy;
		}

		/// <summary>Copies what a kind of item holds beyond its properties.</summary>
		internal virtual void CopyParts(ItemBase pCopy)
		{
		}

		/// <summary>The item's window, made (and NewInspector raised) on first use.</summary>
		public Inspector GetInspector
		{
			get
			{
				if (_Inspector == null)
				{
					_Inspector = Application.Inspectors.Open(this);
				}
				return _Inspector;
			}
		}

		internal void DetachInspector(Inspector pInspector)
		{
			if (_Inspector == pInspector)
			{
				_Inspector = null;
			}
		}

		/// <summary>Shows the item's window (its inspector raises Open the first time).</summary>
		public void Display(object Modal)
		{
			GetInspector.Display(Modal);
		}

		public void Display()
		{
			Display(false);
		}

		/// <summary>Raises Read (the item was opened or shown in the reading pane).</summary>
		public void RaiseRead()
		{
			_ItemEvents.Raise(DISPID_READ);
		}

		internal bool RaiseClose()
		{
			return _ItemEvents.Raise(DISPID_CLOSE, false);
		}

		internal bool Raise(int pDispId, params object[] pArgs)
		{
			return _ItemEvents.Raise(pDispId, pArgs);
		}

		void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != ItemEventsConnectionPoint.ItemEvents)
			{
				throw new COMException("No such connection point.", unchecked((int)0x80040200));
			}
			ppCP = _ItemEvents;
		}
	}

	public interface _MailItem
	{
		string Subject { get; set; }
		string HTMLBody { get; set; }
		object MAPIOBJECT { get; }
		MailItem Forward();
		void Save();
	}

	/// <summary>
	/// A mail. To, CC and BCC are the display names of its recipients of that type; Send raises Send
	/// (which may cancel), then submits the mail: it is marked sent, filed in Sent Items (unless
	/// DeleteAfterSubmit) and handed to the application's transport.
	/// </summary>
	public partial class MailItem : ItemBase, _MailItem
	{
		private readonly Recipients _Recipients;
		private readonly Attachments _Attachments;

		public MailItem(NameSpace pSession) : base(pSession)
		{
			_Recipients = new Recipients(this);
			_Attachments = new Attachments(this);
			Props["UnRead"] = false;
			Props["Sent"] = false;
			Props["BodyFormat"] = OlBodyFormat.olFormatPlain;
			Props["DeleteAfterSubmit"] = false;
		}

		public override OlObjectClass Class { get { return OlObjectClass.olMail; } }
		internal override OlDefaultFolders HomeFolder { get { return OlDefaultFolders.olFolderDrafts; } }
		public Recipients Recipients { get { return _Recipients; } }
		public Attachments Attachments { get { return _Attachments; } }
		public bool Sent { get { return (bool)Props["Sent"]; } }
		public string SenderName { get { return GetString("SenderName"); } }
		public string SenderEmailAddress { get { return GetString("SenderEmailAddress"); } }

		/// <summary>The one a mail is sent on behalf of (a name or address; "" for the current user).</summary>
		public string SentOnBehalfOfName
		{
			get { return GetString("SentOnBehalfOfName"); }
			set { Props["SentOnBehalfOfName"] = value; }
		}
		public DateTime SentOn { get { return Props.ContainsKey("SentOn") ? (DateTime)Props["SentOn"] : new DateTime(4501, 1, 1); } }
		public DateTime ReceivedTime { get { return Props.ContainsKey("ReceivedTime") ? (DateTime)Props["ReceivedTime"] : new DateTime(4501, 1, 1); } }
		public object SaveSentMessageFolder { get { return Session.Store.GetDefaultFolder(OlDefaultFolders.olFolderSentMail); } set { } }

		/// <summary>Kept at once (no Write event), as Outlook keeps the read mark.</summary>
		public bool UnRead
		{
			get { return (bool)Props["UnRead"]; }
			set
			{
				Props["UnRead"] = value;
				if (Parent != null)
				{
					Session.Store.Write(this);
				}
				OnChanged();
			}
		}

		public bool DeleteAfterSubmit
		{
			get { return (bool)Props["DeleteAfterSubmit"]; }
			set { Set("DeleteAfterSubmit", value); }
		}

		/// <summary>Setting HTMLBody makes the mail HTML; its Body becomes the text of the HTML.</summary>
		public string HTMLBody
		{
			get
			{
				if (BodyFormat == OlBodyFormat.olFormatHTML)
				{
					return GetString("HTMLBody");
				}
				return "<html><body>" + System.Net.WebUtility.HtmlEncode(Body).Replace("\r\n", "<br>\r\n") + "</body></html>";
			}
			set
			{
				Props["BodyFormat"] = OlBodyFormat.olFormatHTML;
				Props["Body"] = HtmlText.ToText(value ?? "");
				Set("HTMLBody", value);
			}
		}

		/// <summary>Setting Body on an HTML mail makes its HTML the plain text, as Outlook does.</summary>
		public override string Body
		{
			get { return base.Body; }
			set
			{
				if (BodyFormat == OlBodyFormat.olFormatHTML)
				{
					Props["HTMLBody"] = "<html><body>" + System.Net.WebUtility.HtmlEncode(value ?? "").Replace("\r\n", "<br>\r\n") + "</body></html>";
				}
				base.Body = value;
			}
		}

		public OlBodyFormat BodyFormat
		{
			get { return (OlBodyFormat)Props["BodyFormat"]; }
			set
			{
				if (value == OlBodyFormat.olFormatHTML && BodyFormat != OlBodyFormat.olFormatHTML)
				{
					HTMLBody = "<html><body>" + System.Net.WebUtility.HtmlEncode(Body).Replace("\r\n", "<br>\r\n") + "</body></html>";
				}
				Set("BodyFormat", value);
			}
		}

		public string To
		{
			get { return _Recipients.Names(OlMailRecipientType.olTo); }
			set { _Recipients.SetNames(OlMailRecipientType.olTo, value); }
		}

		public string CC
		{
			get { return _Recipients.Names(OlMailRecipientType.olCC); }
			set { _Recipients.SetNames(OlMailRecipientType.olCC, value); }
		}

		public string BCC
		{
			get { return _Recipients.Names(OlMailRecipientType.olBCC); }
			set { _Recipients.SetNames(OlMailRecipientType.olBCC, value); }
		}

		public void Send()
		{
			if (!Raise(DISPID_SEND, false))
			{
				return;
			}
			Submit();
		}

		/// <summary>Sends without events (Redemption's Send): sent, filed, handed to the transport, its window closed.</summary>
		public void Submit()
		{
			Props["Sent"] = true;
			Props["SentOn"] = DateTime.Now;
			Props["SenderName"] = Session.CurrentUser.Name;
			Props["SenderEmailAddress"] = Session.CurrentUser.Address;
			Props["UnRead"] = false;
			Inspector pInspector = GetInspectorIfOpen();
			if (pInspector != null)
			{
				pInspector.Close(OlInspectorClose.olDiscard);
			}
			if (Parent != null)
			{
				Parent.Items.Take(this);
			}
			if (!DeleteAfterSubmit)
			{
				Session.Store.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Put(this);
				SaveQuietly();
			}
			if (Application.Transport != null)
			{
				Application.Transport(this);
			}
		}

		internal Inspector GetInspectorIfOpen()
		{
			foreach (Inspector p in Application.Inspectors)
			{
				if (p.CurrentItem == this)
				{
					return p;
				}
			}
			return null;
		}

		/// <summary>A reply to the sender (no event: the add-in calls it itself).</summary>
		public MailItem Reply()
		{
			MailItem pReply = Respond("RE: ");
			pReply.Recipients.Add(SenderEmailAddress == "" ? SenderName : SenderEmailAddress);
			return pReply;
		}

		/// <summary>A reply to the sender and to every other recipient but the current user.</summary>
		public MailItem ReplyAll()
		{
			MailItem pReply = Reply();
			foreach (Recipient p in _Recipients.List)
			{
				if (p.Type != (int)OlMailRecipientType.olBCC && !string.Equals(p.Address, Session.CurrentUser.Address, StringComparison.OrdinalIgnoreCase))
				{
					pReply.Recipients.Add(p.Address == "" ? p.Name : p.Address).Type = p.Type;
				}
			}
			return pReply;
		}

		public MailItem Forward()
		{
			MailItem pForward = Respond("FW: ");
			_Attachments.CopyTo(pForward._Attachments);
			return pForward;
		}

		/// <summary>The user's Reply, Reply All or Forward: raises the event with the response; shows the response unless cancelled.</summary>
		public MailItem UserRespond(string pAction)
		{
			MailItem pResponse = pAction == "ReplyAll" ? ReplyAll() : pAction == "Forward" ? Forward() : Reply();
			int pDispId = pAction == "ReplyAll" ? DISPID_REPLYALL : pAction == "Forward" ? DISPID_FORWARD : DISPID_REPLY;
			if (!Raise(pDispId, pResponse, false))
			{
				return null;
			}
			pResponse.Display(false);
			return pResponse;
		}

		private MailItem Respond(string pPrefix)
		{
			MailItem pResponse = new MailItem(Session);
			string pSubject = Subject;
			pResponse.Props["Subject"] = pSubject.StartsWith(pPrefix, StringComparison.OrdinalIgnoreCase) ? pSubject : pPrefix + pSubject;
			string pHeader = "-----Original Message-----\r\nFrom: " + SenderName + "\r\nSent: " + SentOn.ToString("f")
				+ "\r\nTo: " + To + (CC != "" ? "\r\nCc: " + CC : "") + "\r\nSubject: " + pSubject + "\r\n\r\n";
			if (BodyFormat == OlBodyFormat.olFormatHTML)
			{
				string pHtml = HTMLBody;
				int pStart = pHtml.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
				pStart = pStart < 0 ? 0 : pHtml.IndexOf('>', pStart) + 1;
				pResponse.HTMLBody = pHtml.Substring(0, pStart) + "<br><hr>" + System.Net.WebUtility.HtmlEncode(pHeader).Replace("\r\n", "<br>\r\n") + pHtml.Substring(pStart);
			}
			else
			{
				pResponse.Props["Body"] = "\r\n\r\n" + pHeader + Body;
			}
			pResponse.Props["Saved"] = false;
			return pResponse;
		}

		MailItem _MailItem.Forward()
		{
			return Forward();
		}

		internal override void CopyParts(ItemBase pCopy)
		{
			MailItem pMail = (MailItem)pCopy;
			foreach (Recipient p in _Recipients.List)
			{
				pMail._Recipients.Add(p.Name, p.Address, p.Type);
			}
			_Attachments.CopyTo(pMail._Attachments);
		}
	}

	/// <summary>A post (a note filed in a folder, not sent).</summary>
	public partial class PostItem : ItemBase
	{
		public PostItem(NameSpace pSession) : base(pSession)
		{
		}

		public override OlObjectClass Class { get { return OlObjectClass.olPost; } }
		internal override OlDefaultFolders HomeFolder { get { return OlDefaultFolders.olFolderDrafts; } }
	}

	/// <summary>A contact: its name and e-mail address; mail to its name reaches that address.</summary>
	public partial class ContactItem : ItemBase
	{
		public ContactItem(NameSpace pSession) : base(pSession)
		{
		}

		public override OlObjectClass Class { get { return OlObjectClass.olContact; } }
		internal override OlDefaultFolders HomeFolder { get { return OlDefaultFolders.olFolderContacts; } }

		public string FullName
		{
			get { return GetString("FullName"); }
			set { Set("FullName", value); Props["Subject"] = value; }
		}

		public string Email1Address
		{
			get { return GetString("Email1Address"); }
			set { Set("Email1Address", value); }
		}

		public string CompanyName
		{
			get { return GetString("CompanyName"); }
			set { Set("CompanyName", value); }
		}
	}

	public interface _DistListItem
	{
		int MemberCount { get; }
	}

	/// <summary>A distribution list of the user's contacts: a name and members (names and addresses; a member may be another list).</summary>
	public partial class DistListItem : ItemBase, _DistListItem
	{
		internal readonly List<Recipient> Members = new List<Recipient>();

		public DistListItem(NameSpace pSession) : base(pSession)
		{
		}

		public override OlObjectClass Class { get { return OlObjectClass.olDistributionList; } }
		internal override OlDefaultFolders HomeFolder { get { return OlDefaultFolders.olFolderContacts; } }

		public string DLName
		{
			get { return GetString("DLName"); }
			set { Set("DLName", value); Props["Subject"] = value; }
		}

		public int MemberCount
		{
			get { return Members.Count; }
		}

		/// <summary>The member at that position, counted from 1.</summary>
		public Recipient GetMember(int Index)
		{
			Recipient pMember = Members[Index - 1];
			pMember.Resolve();
			return pMember;
		}

		public void AddMember(Recipient Recipient)
		{
			Members.Add(new Recipient(Session, Recipient.Name, Recipient.Address, OlMailRecipientType.olTo));
			Set("Saved", false);
		}

		public void RemoveMember(Recipient Recipient)
		{
			Members.RemoveAll(m => m.Name == Recipient.Name && m.Address == Recipient.Address);
			Set("Saved", false);
		}

		internal override void CopyParts(ItemBase pCopy)
		{
			((DistListItem)pCopy).Members.AddRange(Members);
		}
	}

	/// <summary>Named user properties of an item.</summary>
	public partial class UserProperties : IEnumerable
	{
		private readonly ItemBase _Item;
		internal readonly List<UserProperty> List = new List<UserProperty>();

		internal UserProperties(ItemBase pItem)
		{
			_Item = pItem;
		}

		public int Count { get { return List.Count; } }

		public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
		{
			UserProperty pProperty = Find(Name, true);
			if (pProperty == null)
			{
				pProperty = new UserProperty(this, Name, Type);
				List.Add(pProperty);
			}
			return pProperty;
		}

		/// <summary>The property of that name (case-insensitive), or null.</summary>
		public UserProperty Find(string Name, object Custom)
		{
			return List.Find(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
		}

		public IEnumerator GetEnumerator()
		{
			return List.ToArray().GetEnumerator();
		}

		internal void Changed()
		{
			_Item.Set("Saved", false);
		}
	}

	public partial class UserProperty
	{
		private readonly UserProperties _Owner;
		private object _Value;

		internal UserProperty(UserProperties pOwner, string pName, OlUserPropertyType pType)
		{
			_Owner = pOwner;
			Name = pName;
			Type = pType;
		}

		public string Name { get; private set; }
		public OlUserPropertyType Type { get; private set; }

		public object Value
		{
			get { return _Value; }
			set { _Value = value; _Owner.Changed(); }
		}

		public void Delete()
		{
			_Owner.List.Remove(this);
			_Owner.Changed();
		}
	}
}
