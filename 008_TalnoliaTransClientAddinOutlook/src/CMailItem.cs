/*
 * Wraps one Outlook mail item, reading most fields through a Redemption SafeMailItem, and hooks
 * its item events plus three add-in notifications so a message can be routed through a translation
 * service by mail. When a wrapper is created, an encrypted block found in a received body is moved
 * into a named MAPI property. The reply and forward handlers rebuild the response around that
 * block and a separator line. The Send handler checks the user, product, recipients and size,
 * appends a newly packed, encrypted XML block and readdresses the message to a central mailbox.
 * The _EventFlags bitmask is shared state: it gates event wiring and, once CLOSE is set, makes
 * several getters return cached values.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using Redemption ;
using CMAPI = Talnolia.TransClient.Addin.Outlook.CMAPI;
using Talnolia.TransClient.Common;

using Talnolia.Common;
using Talnolia.TransClient.Activation;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.ALI;

namespace Talnolia.TransClient.Addin.Outlook
{
	using Outlook = Microsoft.Office.Interop.Outlook;

	/// <summary>
	/// GetProperty, SetProperty and InvokeMethod, used throughout, take the Outlook member name as
	/// a string. Reads that need the SafeMailItem go through _SafeMailItem instead, so the getter
	/// and setter of one property can take different routes, as BCC, CC, Body, HTMLBody and To do.
	/// </summary>
	public class CMailItem : CItem
	{
		public const string CONST_MICROSOFT_OUTLOOK_HEADER	= "OutlookMessageHeader";
		public const string CONST_MICROSOFT_WORD_HEADER		= "Section1";
		/// <summary>
		/// Marks the end of a field label in OutlookMessageHeaderInsertDNT. Only a colon after the
		/// first character of a line counts, so a line starting with ':' is not treated as a field.
		/// </summary>
		public const char CONST_OUTLOOK_HEADER_FIELD_END	= ':';
		/// <summary>
		/// Markup that OutlookMessageHeaderInsertDNT inserts around the header fields: the span
		/// opens at the first field it counts and closes at the fourth.
		/// </summary>
		public const string CONST_TALNOLIA_DNT_START		= "<span class=Talnolia-dnt>";
		public const string CONST_TALNOLIA_DNT_END		= "</span>";
		/// <summary>
		/// Compared, ignoring case, with the text of an exception in PrepareTalnoliaMessage, so
		/// that a failed save on a store that refuses changes is not logged.
		/// </summary>
		public const string CONST_HTTP_MESSAGE_SERVER_MODIFY	= "Messages on this server cannot be modified.";

		/// <summary>
		/// One bit per observed event plus ENABLED in the top bit. GetEventFlag reports a bit only
		/// while ENABLED is also set, so after ResetEventFlags or DisableEvents every query is
		/// false. Example: _EventFlags = 0x80000003 means OPEN and CLOSE are set and enabled, and
		/// GetEventFlag(CLOSE) is true.
		/// </summary>
		[Flags] public enum EEventFlags : uint
		{
			NONE				= 0x00000000,
			OPEN				= 0x00000001,
			CLOSE				= 0x00000002,
			READ				= 0x00000004,
			WRITE				= 0x00000008,
			REPLY				= 0x00000010,
			REPLYALL			= 0x00000020,
			FORWARD				= 0x00000040,
			SEND				= 0x00000080,
			ACTIVATION			= 0x00000100,
			INVALID_USER		= 0x00000200,
			SELECTION_CHANGE	= 0x00000400,
			ENABLED				= 0x80000000
		}
		/// <summary>
		/// Starts at NONE; Initialize resets it again just before EnableEvents, which is what lets
		/// EnableEvents attach the handlers.
		/// </summary>
		private CMailItem.EEventFlags _EventFlags = 0;

		private CTransOutlookAddin				TransOutlookAddin		= null;
		private CTransClientUser				TransClientUser			= null;
		private CTransMessageProperties			_MessageProperties		= null;
		/// <summary>
		/// Redemption wrapper over the same item. It is used for the reads that go through it
		/// (Body, HTMLBody, recipients, sender, headers) and for writing named fields by tag.
		/// </summary>
		private Redemption.SafeMailItem			_SafeMailItem			= null;
		private Redemption.MAPIUtils			MAPIUtils				= null;
		private bool							_IsWordEditor			= false;
		/// <summary>
		/// Last EntryID, Saved and Sent values read from the live item. The matching getters return
		/// these once CLOSE is set, or when the live read throws.
		/// </summary>
		private string							_EntryID				= null;
		private bool							_Saved					= false;
		private bool							_Sent					= false;
		/// <summary>
		/// Set by the Send handler; the Close handler reads it to skip marking a reply or forward
		/// and to close a non-Word inspector with save.
		/// </summary>
		private bool							_SendButtonClicked		= false;
		private CTransFilter					_TransFilter			= null;
		/// <summary>
		/// Cached handle to the EncryptedData named property; null until the getter finds it or the
		/// setter creates it.
		/// </summary>
		private CMAPI.MAPIProperty				_EncryptedData			= null;
		/// <summary>
		/// True when EncryptedData holds a non-empty value at construction, whether it was already
		/// stored or was just extracted from the body.
		/// </summary>
		private bool							_IsTalnoliaMailItem	= false;
		private frmSendMailStatus				SendMailStatus			= null;
		private EMailAction						_EMailAction			= EMailAction.UNDEFINED;
		private EMailType						_EMailType				= EMailType.UNPROCESSED_MAIL;
		/// <summary>
		/// Cached handles for the named MAPI properties behind the Trans* accessors below. Each is
		/// looked up on first use and created only while CLOSE is not set.
		/// </summary>
		private CMAPI.MAPIProperty				_MAPIPropertyMailAction	= null;
		private CMAPI.MAPIProperty				_MAPIPropertyMailType	= null;
		private CMAPI.MAPIProperty				_MAPIPropertyEntryID	= null;
		private CMAPI.MAPIProperty				_MAPIPropertySavedFlag	= null;
		private CMAPI.MAPIProperty				_MAPIPropertySavedAlreadyFlag = null;
		/// <summary>
		/// True for the duration of Save, so the Write handler raised by that save does not treat
		/// it as the user editing the item.
		/// </summary>
		private bool							ProgramticSaveFlag		= false;
		/// <summary>
		/// Body captured by Initialize() for replies and forwards of translated mail, together with
		/// its format. RemoveTalnoliaTags() and the selection-change handler use the format to
		/// choose which body to rewrite.
		/// </summary>
		private string							_OriginalBody			= null;
		private EBodyFormat						_OriginalBodyFormat		= EBodyFormat.UNKNOWN;
		private bool							_BlankBodyFlag			= false;
		private string							_CurrentSelectedMailItemEntryId = null;
		/// <summary>
		/// Set at the start of Send and again after a redirected send. The Close handler will not
		/// mark a message while this is set.
		/// </summary>
		private bool							_MailSentFlag			= false;
		/// <summary>
		/// Read by HighLightDNTThisInstance to choose between painting and clearing the anchor
		/// highlight.
		/// </summary>
		private bool							_DNTHighLightSwitch		= false;

		/// <summary>
		/// Constructor to create a CMailItem object instance when mail item is arrived.
		/// </summary>
		/// <param name="MailItem">MailItem object</param>
		public CMailItem(Outlook.MailItem MailItem)
			:base(MailItem)
		{
			// An arriving item has no known action yet. The Open handler later decides READ or
			// NEW, and Initialize skips the editor-type check and the original-body capture for
			// it.
			_EMailAction = EMailAction.UNDEFINED;
			Initialize(MailItem) ;
		}

		/// <summary>
		/// Constructor to create a CMailItem object instance when a user create new mail,forward or reply a mail.
		/// </summary>
		/// <param name="MailItem">MailItem object</param>
		/// <param name="Inspector">Inspector object</param>
		public CMailItem(Outlook.MailItem MailItem,CInspector Inspector)
			:base(MailItem,Inspector)
		{
			// Set before Initialize so the editor type is taken from the add-in options and
			// Initialize() can capture the original body.
			_EMailAction = EMailAction.NEW;
			Initialize(MailItem);
		}

		/// <summary>
		/// Runs on the finalizer thread. Uninitialize does its work only while the base object
		/// still holds the item.
		/// </summary>
		~ CMailItem()
		{
			Uninitialize() ;
		}

		#region Initialize Methods

		private void Initialize(Outlook.MailItem MailItem)
		{
			// The SafeMailItem must wrap the item before any getter below runs, because Body,
			// HTMLBody and others read through it.
			_SafeMailItem = new Redemption.SafeMailItemClass();
			_SafeMailItem.Item = MailItem;

			// Shared add-in objects. The activation and invalid-user handlers later replace
			// TransClientUser with an instance of their own.
			TransOutlookAddin	= Connect.Addin.TransOutlookAddin;
			TransClientUser		= Connect.Addin.TransClientUser;
			MAPIUtils			= Connect.Addin.MAPIUtils;

			//Initialize private members
			if (_EMailAction == EMailAction.NEW)
			{
				//IsWordEditor
				_IsWordEditor = (TransOutlookAddin.Options.EditorType == CTransOutlookOptions.EEditorType.EDITOR_TYPE_WORD);
			}
			else
			{
				_IsWordEditor = false;
			}
			// Seeds the cached values that EntryID, Saved and Sent fall back to after the item
			// closes.
			_EntryID = (string) GetProperty("EntryID") ;
			_Saved	 = (bool)GetProperty("Saved");
			_Sent	 = (bool)GetProperty("Sent");
			_CurrentSelectedMailItemEntryId = _EntryID;

			_MessageProperties = null;
			_MailSentFlag = false;
			_DNTHighLightSwitch = false;
			_BlankBodyFlag = false;
			SendMailStatus = null;
			_EncryptedData = null;
			_EMailType = EMailType.UNPROCESSED_MAIL;

			_MAPIPropertyMailType = null;
			_MAPIPropertyEntryID = null;
			_MAPIPropertySavedFlag = null;
			_MAPIPropertySavedAlreadyFlag = null;
			ProgramticSaveFlag = false;

			//Check if EncryptedData is null, then prepare the message from its body.
			if (EncryptedData == null)
			{
				// A message that came back from the service carries its data as a tagged block in
				// the body. PrepareTalnoliaMessage moves that block into the EncryptedData
				// property and strips it out of the body.
				PrepareTalnoliaMessage(MailItem) ;
				// Asked again because PrepareTalnoliaMessage writes through its own property
				// handle and _EncryptedData is still null. This call therefore repeats the lookup
				// and finds the new property if one was created.
				if (EncryptedData != null && EncryptedData.Length > 0)
				{
					_IsTalnoliaMailItem = true;
				}
			}
			else
			{
				// An existing property holding an empty string does not mark the item as carrying
				// service data.
				if (EncryptedData.Length > 0)
				{
					_IsTalnoliaMailItem = true;
				}
				else
				{
					_IsTalnoliaMailItem = false;
				}
			}

			//When the instance of CMailItem is created first time, get the exiting first filter state. 
			_TransFilter = new CTransFilter(this);

			//This procedure is used to initialise the original body for resetting when user deletes the body,
			//This resetting opration is performed while repling or forwarding the message.
			Initialize();

			//Reset event flags
			ResetEventFlags();

			//Enable event sinks
			EnableEvents();
		}

		/// <summary>
		/// Captures the body of a reply or forward of translated mail so it can be restored later.
		/// It acts only when the action is known, EncryptedData is non-empty and
		/// CTransOutlookUtils.NonTranslatedBody accepts that data. The action is read through the
		/// EMailAction property, so for a saved item the stored TransMailAction decides. Any
		/// exception is logged and construction continues.
		/// </summary>
		private void Initialize()
		{
			try
			{
				//Check whether the message action is known
				if (EMailAction != EMailAction.UNDEFINED)
				{
					//Get encrypted part
					string pEncryptedData = EncryptedData;
					if (pEncryptedData != null && pEncryptedData != "")
					{
						//Check whether the body contains only tags.
						string pTypedData = Body;
						if (pTypedData != null)
						{
							// _BlankBodyFlag becomes true when nothing but the removed
							// original-message block and whitespace was in the body.
							pTypedData = RemoveTalnoliaTags(pTypedData);
							pTypedData = pTypedData.Trim();
							if (pTypedData == "")
							{
								_BlankBodyFlag = true;
							}
						}

						if (CTransOutlookUtils.NonTranslatedBody(pEncryptedData))
						{
							//Check for Dummy Body.This is to unfilter the message while reply and forward the message.
							if(Body != null && Body.Trim() != "")
							{
								//filter for forward or reply.
								if (BodyFormat != Outlook.OlBodyFormat.olFormatRichText)
								{
									// Filtering is switched on in the inspector's menu when the
									// item is open in one. Otherwise it is switched on in the
									// explorer's menu, and only when the preview pane is visible.
									// RTF bodies are left unfiltered.
									if (_Inspector != null)
									{
										_Inspector.InspectorMenu.FilterEnable();
									}
									else
									{
										if (Application.ActiveExplorer().IsPaneVisible(Microsoft.Office.Interop.Outlook.OlPane.olPreview))
										{
											Application.ActiveExplorer().ExplorerMenu.FilterEnable();
										}
									}
								}
								//Set the EBodyFormat while reply or forward for proper reverting the orginal body.
								if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
								{
									// The body is stored in the form that matches its format, so a
									// later rewrite in RemoveTalnoliaTags() writes the same kind
									// back. An unspecified format captures nothing and leaves
									// _OriginalBodyFormat at UNKNOWN.
									_OriginalBodyFormat = EBodyFormat.PLAINTEXT;
									_OriginalBody = Body;
								}
								else if (BodyFormat == Outlook.OlBodyFormat.olFormatHTML)
								{
									_OriginalBodyFormat = EBodyFormat.HTML;
									_OriginalBody = HTMLBody;
								}
								else if (BodyFormat == Outlook.OlBodyFormat.olFormatRichText)
								{
									_OriginalBodyFormat = EBodyFormat.RTF;
									_OriginalBody = RTFBody;
								}
							}
						}
					}
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
		}

		/// <summary>
		/// Drops references and detaches handlers only while the underlying item is still present.
		/// DisableEvents runs before base.Uninitialize, so the handlers are removed while the item
		/// they are attached to is still held.
		/// </summary>
		public override void Uninitialize()
		{
			if (_MailItem != null)
			{
				//Dispose filter object
				if (_TransFilter != null)
				{
					_TransFilter = null;
				}

				//Dispose Message properties object
				if (_MessageProperties != null)
				{
					_MessageProperties = null;
				}

				if (_SafeMailItem != null)
				{
					_SafeMailItem = null;
				}

				DisableEvents();
				base.Uninitialize();
			}
		}
		#endregion

		#region Enable And Disable Events Handling

		public bool GetEventFlag(CMailItem.EEventFlags Flag)
		{
			// Example: with _EventFlags = OPEN|ENABLED, GetEventFlag(OPEN) is true and
			// GetEventFlag(CLOSE) is false. Passing a combined mask returns true if any one of its
			// bits is set.
			return (_EventFlags & CMailItem.EEventFlags.ENABLED) != 0 && (_EventFlags & Flag) != 0;
		}

		public void ResetEventFlag(CMailItem.EEventFlags Flag)
		{
			// Clears every bit in the mask, so one call can reset several flags, as the Close
			// handler does.
			_EventFlags = (_EventFlags & ~Flag);
		}

		public void SetEventFlag(CMailItem.EEventFlags Flag)
		{
			_EventFlags |= Flag;
		}

		public void ResetEventFlags()
		{
			// Clears ENABLED too, so callers that still want handlers attached must call
			// EnableEvents afterwards, as Initialize does.
			_EventFlags = CMailItem.EEventFlags.NONE;
		}

		public void DisableEvents()
		{
			// The ENABLED check keeps handlers from being removed twice. The CTransOutlookAddin
			// notifications are static events, so a handler left attached would keep this instance
			// reachable and still be called after close.
			if (GetEventFlag(CMailItem.EEventFlags.ENABLED))
			{
				ItemEvents_Event_Open_Event			-= new ItemEvents_Event_OpenHandler(ItemEvents_OpenEventHandler);
				ItemEvents_Event_Close_Event		-= new ItemEvents_Event_CloseHandler(ItemEvents_CloseEventHandler);
				ItemEvents_Event_Read_Event			-= new ItemEvents_Event_ReadHandler(ItemEvents_ReadEventHandler);
				ItemEvents_Event_Write_Event		-= new ItemEvents_Event_WriteHandler(ItemEvents_WriteEventHandler);
				ItemEvents_Event_Reply_Event		-= new ItemEvents_Event_ReplyHandler(ItemEvents_ReplyEventHandler);
				ItemEvents_Event_ReplyAll_Event		-= new ItemEvents_Event_ReplyAllHandler(ItemEvents_ReplyAllEventHandler);
				ItemEvents_Event_Forward_Event		-= new ItemEvents_Event_ForwardHandler(ItemEvents_ForwardEventHandler);
				ItemEvents_Event_Send_Event			-= new ItemEvents_Event_SendHandler(ItemEvents_SendEventHandler);
				CTransOutlookAddin.ActivationNotification			-= new CTransOutlookAddin.ActivationChangedHandler(CTransOutlookUtils_ActivationNotification);
				CTransOutlookAddin.InvalidUserNotification			-= new CTransOutlookAddin.InvalidUserHandler(CTransOutlookUtils_InvalidUserNotification);
				CTransOutlookAddin.SelectionChangeNotification		-= new CTransOutlookAddin.SelectionChangeHandler(CTransOutlookUtils_SelectionChangeNotification);
				// Resets every flag, including CLOSE, so afterwards the EntryID, Saved and Sent
				// getters read the live item again.
				ResetEventFlags();
			}
		}

		public void EnableEvents()
		{
			// The ENABLED check prevents a second subscription, which would make every handler run
			// twice per event.
			if (!GetEventFlag(CMailItem.EEventFlags.ENABLED))
			{
				ItemEvents_Event_Open_Event			+= new ItemEvents_Event_OpenHandler(ItemEvents_OpenEventHandler);
				ItemEvents_Event_Close_Event		+= new ItemEvents_Event_CloseHandler(ItemEvents_CloseEventHandler);
				ItemEvents_Event_Read_Event			+= new ItemEvents_Event_ReadHandler(ItemEvents_ReadEventHandler);
				ItemEvents_Event_Write_Event		+= new ItemEvents_Event_WriteHandler(ItemEvents_WriteEventHandler);
				ItemEvents_Event_Reply_Event		+= new ItemEvents_Event_ReplyHandler(ItemEvents_ReplyEventHandler);
				ItemEvents_Event_ReplyAll_Event		+= new ItemEvents_Event_ReplyAllHandler(ItemEvents_ReplyAllEventHandler);
				ItemEvents_Event_Forward_Event		+= new ItemEvents_Event_ForwardHandler(ItemEvents_ForwardEventHandler);
				ItemEvents_Event_Send_Event			+= new ItemEvents_Event_SendHandler(ItemEvents_SendEventHandler);
				CTransOutlookAddin.ActivationNotification			+= new CTransOutlookAddin.ActivationChangedHandler(CTransOutlookUtils_ActivationNotification);
				CTransOutlookAddin.InvalidUserNotification			+= new CTransOutlookAddin.InvalidUserHandler(CTransOutlookUtils_InvalidUserNotification);
				CTransOutlookAddin.SelectionChangeNotification		+= new CTransOutlookAddin.SelectionChangeHandler(CTransOutlookUtils_SelectionChangeNotification);
				SetEventFlag(CMailItem.EEventFlags.ENABLED);
			}
		}

		#endregion

		#region Outlook MailItem Object Members

		public Outlook.Attachments Attachments
		{
			get
			{
				return (Outlook.Attachments)GetProperty("Attachments");
			}
		}

		/// <summary>
		/// Read through the SafeMailItem but written through the Outlook object by name; CC and To
		/// follow the same split.
		/// </summary>
		public string BCC
		{
			get
			{
				return _SafeMailItem.BCC;
			}
			set
			{
				SetProperty("BCC", value);
			}
		}

		public string CC
		{
			get
			{
				return _SafeMailItem.CC;
			}
			set
			{
				SetProperty("CC", value);
			}
		}

		public bool DeleteAfterSubmit
		{
			get
			{
				return (bool)GetProperty("DeleteAfterSubmit");
			}
			set
			{
				SetProperty("DeleteAfterSubmit", value);
			}
		}

		/// <summary>
		/// After the Close handler sets CLOSE, the live item is no longer read and the last value
		/// is returned. A failing live read also returns the cached value instead of throwing.
		/// </summary>
		public override string EntryID
		{
			get
			{
				try
				{
					if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
					{
						_EntryID = base.EntryID;
					}
					return _EntryID;
				}
				catch (Exception)
				{
					return _EntryID;
				}
			}
		}

		public string Body
		{
			get
			{
				return _SafeMailItem.Body;
			}
			set
			{
				SetProperty("Body", value);
			}
		}

		public Outlook.OlBodyFormat BodyFormat
		{
			get
			{
				try
				{
					// Any failure to read the format yields olFormatUnspecified. Callers that test
					// only for olFormatPlain then fall into their HTML branch.
					Outlook.OlBodyFormat BodyFormat = (Outlook.OlBodyFormat)GetProperty("BodyFormat");
					return BodyFormat;
				}
				catch (Exception )
				{
					return Outlook.OlBodyFormat.olFormatUnspecified;
				}
			}
		}

		public string HTMLBody
		{
			get
			{
				return _SafeMailItem.HTMLBody;
			}
			set
			{
				SetProperty("HTMLBody", value);
			}
		}

		public Redemption.SafeRecipients Recipients
		{
			get
			{
				return _SafeMailItem.Recipients;
			}
		}

		public string RTFBody
		{
			get
			{
				return _SafeMailItem.RTFBody;
			}
			set
			{
				// Unlike the other body setters, this one writes through the SafeMailItem.
				_SafeMailItem.RTFBody= value;
			}
		}

		public string SenderEmailAddress
		{
			get
			{
				return (string)GetProperty("SenderEmailAddress");
			}
		}

		public Redemption.AddressEntry Sender
		{
			get
			{
				try
				{
					// A failed read returns null, which the Send handler treats as having no
					// sender to compare.
					return _SafeMailItem.Sender;
				}
				catch(Exception)
				{
					return null;
				}
			}
		}

		public string SenderName
		{
			get
			{
				return _SafeMailItem.SenderName;
			}
		}

		public override bool Saved
		{
			get
			{
				try
				{
					// Same rule as EntryID: the live value until CLOSE is set, and the cached
					// value afterwards or on error.
					if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
					{
						_Saved = (bool)GetProperty("Saved");
					}
					return _Saved;
				}
				catch (Exception )
				{
					return _Saved;
				}
			}
		}

		public Outlook.MAPIFolder SaveSentMessageFolder
		{
			get
			{
				return (Outlook.MAPIFolder)GetProperty("SaveSentMessageFolder");
			}
		}

		public bool Sent
		{
			get
			{
				try
				{
					// Same caching rule. SendTranslateMailToCentralSite and
					// PrepareMessageBodyForTranslate branch on this value, so after close they see
					// the last value read.
					if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
					{
						_Sent = (bool)GetProperty("Sent");
					}
					return _Sent;
				}
				catch (Exception )
				{
					return _Sent;
				}
			}
		}

		public string Subject
		{
			get
			{
				return (string)GetProperty("Subject");
			}
			set
			{
				SetProperty("Subject", value);
			}
		}

		public string To
		{
			get
			{
				return _SafeMailItem.To;
			}
			set
			{
				SetProperty("To", value);
			}
		}

		public bool UnRead
		{
			get
			{
				return (bool)GetProperty("UnRead");
			}
			set
			{
				SetProperty("UnRead", value);
			}
		}

		public void Delete()
		{
			InvokeMethod("Delete", null);
		}

		public void Move(CMAPIFolder Folder)
		{
			// Outlook's Move is given the wrapper's NETObject, not the wrapper itself.
			object[] Parameters = {Folder.NETObject};
			InvokeMethod("Move", Parameters);
		}

		public CMailItem Forward()
		{
			// The response is wrapped with the single-argument constructor, so it starts with
			// action UNDEFINED and with its own events hooked; MessageReplyForward sets the action
			// afterwards.
			return new CMailItem((Outlook.MailItem)InvokeMethod("Forward", null));
		}

		public CMailItem Reply()
		{
			CMailItem ReplyMailItem =  new CMailItem((Outlook.MailItem)InvokeMethod("Reply", null));
			return ReplyMailItem;
		}

		public CMailItem ReplyAll()
		{
			return new CMailItem((Outlook.MailItem)InvokeMethod("ReplyAll", null));
		}

		public override void Save()
		{
			// Raised first so that the Write event fired by the saves below does not clear
			// TransSaved.
			ProgramticSaveFlag = true ;
			// Records whether the item had been saved before this call; this decides the subject
			// write at the end.
			bool Saved = this.Saved;

			CMAPIFolder ActiveFolder = Connect.Addin.Application.ActiveExplorer().CurrentFolder;
			// Compared with the folder's display name, so only a folder named Inbox, in any letter
			// case, qualifies.
			if ((ActiveFolder.Name.ToLower() == "inbox"))
			{
				// TransSaved is set only if the user has not already edited the item in the Inbox.
				// The Write handler sets TransSavedAlready, and the Close handler tests both
				// flags.
				if(!this.MAPIPropertySavedAlreadyFlag)
				{
					this.MAPIPropertySavedFlag = true;
				}
			}
			//set property
			MAPIPropertyMailAction = _EMailAction;
			// The in-memory action and type are written to their named properties on every save.
			// Later EMailAction and EMailType reads of a saved item come from these properties.
			MAPIPropertyMailType = EMailType;
			
			// A brand-new item has no EntryID until its first save, so it is saved once here to
			// obtain the value that TransEntryID records below.
			if(EntryID == null || EntryID == "")
				InvokeMethod("Save", null);
			
			// TransEntryID is written only when this instance has no cached handle, so once a
			// handle exists the stored value is not updated again.
			if (_MAPIPropertyEntryID == null)
			{
				MAPIPropertyEntryID = EntryID;
			}

			// The second save persists the properties written above; _Saved is then refreshed from
			// the live item.
			InvokeMethod("Save", null);
			_Saved = (bool)GetProperty("Saved");

			//While creating end talnolia message for checker mail message,
			//outlook raise event to open for the new created mail.At this time user is not opening the message,
			//prophram does thar process.So setting subject is mandatary for messge open event.
			//For the same reason to write a conditional statement when it is not saved already,
			//to avoid calling the subject two times.
			if (!Saved)
			{
				Subject = Subject;
			}

			ProgramticSaveFlag = false ;
		}

		public override void SaveAs(string Path, object Type)
		{
			_SafeMailItem.SaveAs(Path, Type);
		}

		#endregion

		public bool DNTHighLightSwitch
		{
			get
			{
				return _DNTHighLightSwitch;
			}
			set
			{
				_DNTHighLightSwitch = value;
			}
		}

		/// <summary>
		/// For an item with an EntryID, each read replaces the field with the stored
		/// TransMailAction. If that property is missing and the item is not closed, it is created
		/// holding UNDEFINED. The setter changes only the field, so on a saved item a set value
		/// survives a read only after Save writes it back. Example: the Open handler sets READ on a
		/// received item, but the next read returns whatever TransMailAction holds.
		/// </summary>
		public EMailAction EMailAction
		{
			get
			{
				if (this.EntryID != null && this.EntryID != "")
				{
					_EMailAction = MAPIPropertyMailAction;
				}
				return _EMailAction;
			}
			set
			{
				_EMailAction = value;
			}
		}

		/// <summary>
		/// Same rule as EMailAction, backed by TransMailType, with UNPROCESSED_MAIL as the default
		/// written when the property is missing.
		/// </summary>
		public EMailType EMailType
		{
			get
			{
				if (this.EntryID != null && this.EntryID != "")
				{
					_EMailType = MAPIPropertyMailType;
				}
				return _EMailType;
			}
			set
			{
				_EMailType = value;
			}
		}

		/// <summary>
		/// Returns null when the property does not exist; the value is read from the cached handle
		/// on every call. The setter creates a string property on first use, so assigning even an
		/// empty string makes the item carry the property.
		/// </summary>
		public string EncryptedData
		{
			get
			{
				string pData = null;
				if (_EncryptedData == null)
				{
					_EncryptedData = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "EncryptedData", false);
					if (_EncryptedData != null)
					{
						pData = (string)_EncryptedData.Value;
					}
				}
				else
				{
					pData = (string)_EncryptedData.Value;
				}
				return pData;
			}
			set
			{
				if (_EncryptedData == null)
				{
					_EncryptedData = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "EncryptedData",CMAPI.EPropertyType.STRING);
				}
				if (_EncryptedData != null)
				{
					_EncryptedData.Value = value;
				}
			}
		}

		public bool IsTalnoliaMailItem
		{
			get
			{
				return _IsTalnoliaMailItem;
			}
		}

		public bool IsWordEditor
		{
			get
			{
				return _IsWordEditor;
			}
		}

		public Outlook.Inspector NETInspector
		{
			get
			{
				return _Inspector.NETInspector;
			}
		}

		private object _MailItem
		{
			get
			{
				// Used by Uninitialize as its test for a live item, and cast to the Outlook item
				// for the internal Forward calls.
				return this.NETObject;
			}
		}

		public Microsoft.Office.Interop.Outlook.MailItem NETMailItem
		{
			get
			{
				return (Outlook.MailItem)this.NETObject;
			}
		}

		public CTransMessageProperties MessageProperties
		{
			get
			{
				return _MessageProperties;
			}
		}

		public CTransFilter TransFilter
		{
			get
			{
				return _TransFilter;
			}
			set
			{
				_TransFilter = value;
			}
		}

#region Private Members

		/// <summary>
		/// Getter and setter share one rule: find TransEntryID, create it as a string only while
		/// CLOSE is not set, then read or write through the cached handle. A getter that creates
		/// the property stores null into it and returns null. On a closed item without the
		/// property, the getter returns null and the setter's value is dropped.
		/// </summary>
		public string MAPIPropertyEntryID
		{
			get
			{
				string Value = null;
				if (_MAPIPropertyEntryID == null)
				{
					_MAPIPropertyEntryID = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransEntryID", false);
					if (_MAPIPropertyEntryID == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyEntryID = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransEntryID", CMAPI.EPropertyType.STRING);
							_MAPIPropertyEntryID.Value = Value;
						}
					}
					else
					{
						Value = (string)_MAPIPropertyEntryID.Value;
					}
				}
				else
				{
					Value = (string)_MAPIPropertyEntryID.Value;
				}

				return Value;
			}
			set
			{
				if (_MAPIPropertyEntryID == null)
				{
					_MAPIPropertyEntryID = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransEntryID", false);
					if (_MAPIPropertyEntryID == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyEntryID = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransEntryID", CMAPI.EPropertyType.STRING);
							_MAPIPropertyEntryID.Value = value;
						}
					}
					else
					{
						_MAPIPropertyEntryID.Value = value;
					}
				}
				else
				{
					_MAPIPropertyEntryID.Value = value;
				}
			}
		}

		internal EMailAction MAPIPropertyMailAction
		{
			get
			{
				EMailAction Value = EMailAction.UNDEFINED;
				if (_MAPIPropertyMailAction == null)
				{
					_MAPIPropertyMailAction = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransMailAction", false);
					if (_MAPIPropertyMailAction == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyMailAction = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransMailAction", CMAPI.EPropertyType.INTEGER);
							_MAPIPropertyMailAction.Value = Value;
						}
					}
					else
					{
						if (_MAPIPropertyMailAction.Type == CMAPI.EPropertyType.DOUBLE)
						{
							Value = (EMailAction)Convert.ToInt32(_MAPIPropertyMailAction.Value);
						}
						else
						{
							Value = (EMailAction)_MAPIPropertyMailAction.Value;
						}
					}
				}
				else
				{
					if (_MAPIPropertyMailAction.Type == CMAPI.EPropertyType.DOUBLE)
					{
						Value = (EMailAction)Convert.ToInt32(_MAPIPropertyMailAction.Value);
					}
					else
					{
						Value = (EMailAction)_MAPIPropertyMailAction.Value;
					}
				}

				return Value;
			}
			set
			{
				if (_MAPIPropertyMailAction == null)
				{
					_MAPIPropertyMailAction = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransMailAction", false);
					if (_MAPIPropertyMailAction == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyMailAction = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransMailAction", CMAPI.EPropertyType.INTEGER);
							_MAPIPropertyMailAction.Value = value;
						}
					}
					else
					{
						if (_MAPIPropertyMailAction.Type == CMAPI.EPropertyType.DOUBLE)
						{
							_MAPIPropertyMailAction.Value = Convert.ToDouble(value);
						}
						else
						{
							_MAPIPropertyMailAction.Value = value;
						}
					}
				}
				else
				{
					if (_MAPIPropertyMailAction.Type == CMAPI.EPropertyType.DOUBLE)
					{
						_MAPIPropertyMailAction.Value = Convert.ToDouble(value);
					}
					else
					{
						_MAPIPropertyMailAction.Value = value;
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as MAPIPropertyMailAction, applied to TransMailType with UNPROCESSED_MAIL as
		/// the default.
		/// </summary>
		internal EMailType MAPIPropertyMailType
		{
			get
			{
				EMailType Value = EMailType.UNPROCESSED_MAIL;

				if (_MAPIPropertyMailType == null)
				{
					_MAPIPropertyMailType = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransMailType", false);
					if (_MAPIPropertyMailType == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyMailType = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransMailType", CMAPI.EPropertyType.INTEGER);
							_MAPIPropertyMailType.Value = Value;
						}
					}
					else
					{
						if (_MAPIPropertyMailType.Type == CMAPI.EPropertyType.DOUBLE)
						{
							Value = (EMailType)Convert.ToInt32(_MAPIPropertyMailType.Value);
						}
						else
						{
							Value = (EMailType)_MAPIPropertyMailType.Value;
						}
					}
				}
				else
				{
					if (_MAPIPropertyMailType.Type == CMAPI.EPropertyType.DOUBLE)
					{
						Value = (EMailType)Convert.ToInt32(_MAPIPropertyMailType.Value);
					}
					else
					{
						Value = (EMailType)_MAPIPropertyMailType.Value;
					}
				}
				return Value;
			}
			set
			{
				if (_MAPIPropertyMailType == null)
				{
					_MAPIPropertyMailType = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransMailType", false);
					if (_MAPIPropertyMailType == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertyMailType = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransMailType", CMAPI.EPropertyType.INTEGER);
							_MAPIPropertyMailType.Value = value;
						}
					}
					else
					{
						if (_MAPIPropertyMailType.Type == CMAPI.EPropertyType.DOUBLE)
						{
							_MAPIPropertyMailType.Value = Convert.ToDouble(value);
						}
						else
						{
							_MAPIPropertyMailType.Value = value;
						}
					}
				}
				else
				{
					if (_MAPIPropertyMailType.Type == CMAPI.EPropertyType.DOUBLE)
					{
						_MAPIPropertyMailType.Value = Convert.ToDouble(value);
					}
					else
					{
						_MAPIPropertyMailType.Value = value;
					}
				}
			}
		}

		/// <summary>
		/// Boolean TransSaved, false when created. Save sets it in the Inbox and the Write handler
		/// clears it there. The Close handler marks the message only while this is true and
		/// TransSavedAlready is false.
		/// </summary>
		public bool MAPIPropertySavedFlag
		{
			get
			{
				bool Value = false;
				if (_MAPIPropertySavedFlag == null)
				{
					_MAPIPropertySavedFlag = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransSaved", false);
					if (_MAPIPropertySavedFlag == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertySavedFlag = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransSaved",CMAPI.EPropertyType.BOOLEAN);
							_MAPIPropertySavedFlag.Value = Value;
						}
					}
					else
					{
						Value = (bool)_MAPIPropertySavedFlag.Value;
					}
				}
				else
				{
					Value = (bool)_MAPIPropertySavedFlag.Value;
				}
				return Value;
			}
			set
			{
				if (_MAPIPropertySavedFlag == null)
				{
					_MAPIPropertySavedFlag = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransSaved", false);
					if (_MAPIPropertySavedFlag == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertySavedFlag = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransSaved",CMAPI.EPropertyType.BOOLEAN);
							_MAPIPropertySavedFlag.Value = value;
						}
					}
					else
					{
						_MAPIPropertySavedFlag.Value = value;
					}
				}
				else
				{
					_MAPIPropertySavedFlag.Value = value;
				}
			}
		}

		/// <summary>
		/// Boolean TransSavedAlready. Once the Write handler sets it, Save no longer sets
		/// TransSaved, so an Inbox item the user edited is not marked on close.
		/// </summary>
		public bool MAPIPropertySavedAlreadyFlag
		{
			get
			{
				bool Value = false;
				if (_MAPIPropertySavedAlreadyFlag == null)
				{
					_MAPIPropertySavedAlreadyFlag = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransSavedAlready", false);
					if (_MAPIPropertySavedAlreadyFlag == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertySavedAlreadyFlag = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransSavedAlready",CMAPI.EPropertyType.BOOLEAN);
							_MAPIPropertySavedAlreadyFlag.Value = Value;
						}
					}
					else
					{
						Value = (bool)_MAPIPropertySavedAlreadyFlag.Value;
					}
				}
				else
				{
					Value = (bool)_MAPIPropertySavedAlreadyFlag.Value;
				}
				return Value;
			}
			set
			{
				if (_MAPIPropertySavedAlreadyFlag == null)
				{
					_MAPIPropertySavedAlreadyFlag = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransSavedAlready", false);
					if (_MAPIPropertySavedAlreadyFlag == null)
					{
						if (!GetEventFlag(CMailItem.EEventFlags.CLOSE))
						{
							_MAPIPropertySavedAlreadyFlag = TransOutlookAddin.MAPI.CreateProperty(MAPIOBJECT, "TransSavedAlready",CMAPI.EPropertyType.BOOLEAN);
							_MAPIPropertySavedAlreadyFlag.Value = value;
						}
					}
					else
					{
						_MAPIPropertySavedAlreadyFlag.Value = value;
					}
				}
				else
				{
					_MAPIPropertySavedAlreadyFlag.Value = value;
				}
			}
		}
#endregion

		/// <summary>
		/// Raised by the add-in when activation changes. The user object is rebuilt from the
		/// current profile's address, and the USD file is recreated for that user and source
		/// language. Unlike the invalid-user handler, this one does not catch exceptions.
		/// </summary>
		private void CTransOutlookUtils_ActivationNotification(EProductType pProductType)
		{
			SetEventFlag(CMailItem.EEventFlags.ACTIVATION);
			//Set Recipient Language from USD File
			string pEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();

			TransClientUser = new CTransClientUser(pEmailAddress);
			CTDMFileHandler.CreateUSD(TransClientUser.EmailAddress,TransClientUser.SourceLanguageForOutlook);
		}

		/// <summary>
		/// Rebuilds the user and USD file as on activation. Then, if this item's filter state shows
		/// it was filtered, filtering is switched off, in the explorer menu when the item has no
		/// inspector and otherwise in the active inspector's menu, and the first-filtered state is
		/// cleared.
		/// </summary>
		private void CTransOutlookUtils_InvalidUserNotification()
		{
			SetEventFlag(CMailItem.EEventFlags.INVALID_USER);
			try
			{
				//Set Recipient Language from USD File
				string pEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();

				TransClientUser = new CTransClientUser(pEmailAddress);
				CTDMFileHandler.CreateUSD(TransClientUser.EmailAddress,TransClientUser.SourceLanguageForOutlook);

				//UnFilter the message if user received before his invalid checking.(Whether User is Actvated or not)
				if(TransFilter.FilteredMailFlag)
				{
					if(_Inspector==null)
					{
						Application.ActiveExplorer().ExplorerMenu.FilterDisable();
					}
					else
					{
						Application.ActiveInspector().InspectorMenu.FilterDisable();
					}
					TransFilter.ResetFirstFilteredState();
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
		}

		/// <param name="EntryID">Entry id of the selected mail item</param>
		private void CTransOutlookUtils_SelectionChangeNotification(string EntryID)
		{
			// The flag is set even when the notification is about another item.
			SetEventFlag(CMailItem.EEventFlags.SELECTION_CHANGE);
			try
			{
				// Reacts only when the selected item is this one and its original body was saved as
				// HTML. That body, without tags, is written back as HTML.
				if (this.EntryID == EntryID && _OriginalBodyFormat == EBodyFormat.HTML)
				{
					//Set the original body
					//This problem occurs for IE7, if the user selects a other mail and back to the 'talnolia mail',
					//the word editor does not appeared for 'talnolia mail'.To avoid this, set the orginal body.
					HTMLBody = RemoveTalnoliaTags(_OriginalBody);
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
		}

		#region Outlook MailItem Event Members

		private void ItemEvents_OpenEventHandler(ref bool CancelDefault)
		{
			CTransTrace.WriteLine(this, "Function entry") ;

			if(_Inspector!=null)
			{
				// Static notification to the inspector class, sent only for items opened in an
				// inspector.
				CInspector.InspectorEvents_OpenEventNotification();
			}
			SetEventFlag(CMailItem.EEventFlags.OPEN);
			// Reopening clears CLOSE, so the cached-value getters and the Trans* property creators
			// work on the live item again. SEND is cleared so that the Write handler treats later
			// saves as user edits.
			ResetEventFlag(CMailItem.EEventFlags.CLOSE|CMailItem.EEventFlags.SEND);

			try
			{
				//This is a workarround to check whether message is saved or sent and
				//only new messages are without EntryId property.Because if a new mail message,
				//reply or forward of a mail messgae which is already sent or saved, will have the event Item_Open.
				if (EMailAction == EMailAction.UNDEFINED)
				{
					// A sent item is being read; anything else without a recorded action is a new
					// draft.
					if (Sent)
					{
						EMailAction = EMailAction.READ;
					}
					else
					{
						EMailAction = EMailAction.NEW;
					}
				}

				//Prepare Message Properties
				if (EMailAction == EMailAction.NEW)
				{
					_MessageProperties = new CTransMessageProperties(this, TransClientUser, false, false, false);
				}
				else
				{
					_MessageProperties = new CTransMessageProperties(this, TransClientUser, false, false, false);
				}

				//This procedure is used to remove wrong the XML Atta mentRecordKeysched atrribute value.
				if (EMailAction == EMailAction.FORWARD)
				{
					// Only forwards get the attachment record keys in their packed XML refreshed
					// from the attachments now on the item.
					ModifyMessageXmlForRecordKey();
				}

				Outlook.OlBodyFormat pBodyFormat = Outlook.OlBodyFormat.olFormatPlain;
				// Taken before the forward below; its value decides which of this item's bodies is
				// copied into the forward.
				pBodyFormat = BodyFormat;

				//Check for forwarding message which is not yet submited.
				//In this case, Forward the Messages,Cancel default trnsfer of this message to the draft folder.
				//MAPIPropertyMailType, is initialized from XML part (X-FROM-TRANS: 99).
				//For messages which are submitted or drafted normally, no need to forward the message.
				if (_MAPIPropertyMailType == null)
				{
					// GetTransHeaderField returns -1 when the header is absent. Only a header
					// carrying SUBMITTED_MAIL_FROMDRAFT is stored and saved, so the next test sees
					// a type.
					EMailType pHeaderMailType = (EMailType) GetTransHeaderField();
					if (pHeaderMailType == EMailType.SUBMITTED_MAIL_FROMDRAFT)
					{
						MAPIPropertyMailType = pHeaderMailType;
						Save();
					}
				}

				if (_MAPIPropertyMailType != null && EMailType == EMailType.SUBMITTED_MAIL_FROMDRAFT)
				{
					// Stops Outlook's own open of this item; the user sees the forward built below
					// instead.
					CancelDefault = true;

					//'ProgramaticForward' is set to TRUE to notificate CTransOutlookUtils_Reply and CTransOutlookUtils_Forward() that this is Translation server Forward so to cancel the default function call set CancelDefault = true.
					CTransOutlookUtils.ProgramaticForward = true;
					// ProgramaticForward is raised around this call, so this item's Forward
					// handler skips MessageForward for the internal forward.
					Outlook.MailItem ForwardMailItem = ((Outlook._MailItem)_MailItem).Forward();
					CTransOutlookUtils.ProgramaticForward = false;

					//Clear the Type of messages
					CMAPI.MAPIProperty pProperty = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "TransMailType", false);
					// Both named properties are deleted from this item before its subject and body
					// are copied into the forward.
					if (pProperty != null)
					{
						pProperty.Delete();
					}
					pProperty = TransOutlookAddin.MAPI.FindProperty(MAPIOBJECT, "EncryptedData", false);
					if (pProperty != null)
					{
						pProperty.Delete();
					}
				
					ForwardMailItem.Subject = Subject;

					// The captured format picks which body is copied: plain text copies Body, and
					// any other format copies HTMLBody.
					if (pBodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						ForwardMailItem.Body = Body;
					}
					else
					{
						ForwardMailItem.HTMLBody = HTMLBody;
					}

					//Get all the original message's recipients into forward mail object
					Redemption.SafeMailItem pSafeMailItem1 = new Redemption.SafeMailItemClass();
					pSafeMailItem1.Item = ForwardMailItem;

					// Each original recipient is added to the forward by SMTP address with its
					// original recipient type, since a forward starts with no recipients.
					foreach(Redemption.SafeRecipient pSafeRecipient in this.Recipients)
					{
						string Email = CTransOutlookUtils.GetRecipientEmailAddress(pSafeRecipient.AddressEntry);
						{
							pSafeMailItem1.Recipients.AddEx(pSafeRecipient.Name, Email, "SMTP", pSafeRecipient.Type);
						}
					}

					//to solve, BCC recipients are missed after resolving...
					CTransBCCRecipients pTransBCCRecipients = new CTransBCCRecipients(this, pSafeMailItem1);
					// BCC recipients are added through CTransBCCRecipients before ResolveAll runs.
					pTransBCCRecipients.AddBCCRecipients();

					pSafeMailItem1.Recipients.ResolveAll ( );

					// Non-modal display, so the event handler returns while the forward stays
					// open.
					ForwardMailItem.Display(false);
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			CTransTrace.WriteLine (this, "Function exit");
		}

		private void ItemEvents_ReadEventHandler()
		{
			SetEventFlag(CMailItem.EEventFlags.READ);
		}

		/// <summary>
		/// Required specially in case of Read&Respond (Reply,ReplyAll,Forward)
		/// </summary>
		private void ItemEvents_WriteEventHandler(ref bool CancelDefault)
		{
			SetEventFlag(CMailItem.EEventFlags.WRITE);

			//If the text is typed in the item, then to avoid translation, do not save the message in the InBox folder.
			//If the message is saved in the InBox folder, then the message will be treated as a message which is sent
			//already and will be submitted for translation.
			if ((GetEventFlag(CMailItem.EEventFlags.OPEN) && !GetEventFlag(CMailItem.EEventFlags.SEND) && (!ProgramticSaveFlag) || (GetEventFlag(CMailItem.EEventFlags.CLOSE)) && EMailAction == EMailAction.NEW))
			{
				// The test above groups as (OPEN and not SEND and not a programmatic save) or
				// (CLOSE and action NEW). Example: the user presses Save in an open draft, so OPEN
				// is set while SEND and ProgramticSaveFlag are not, and the block runs. A Save
				// call from this class leaves ProgramticSaveFlag true, so the block is skipped.
				CMAPIFolder ActiveFolder = Connect.Addin.Application.ActiveExplorer().CurrentFolder;
				if ((ActiveFolder.Name.ToLower() == "inbox"))
				{
					// In the Inbox the item is flagged as user-edited: TransSaved is turned off
					// and TransSavedAlready on, which stops both Save and the Close handler from
					// marking it.
					this.MAPIPropertySavedFlag = false ;
					this.MAPIPropertySavedAlreadyFlag = true ;
				}
            }
		}

		private void ItemEvents_CloseEventHandler(ref bool CancelDefault)
		{
			// Runs once per open: CLOSE stays set until the Open handler clears it, so a second
			// Close event does nothing.
			if(!GetEventFlag(CMailItem.EEventFlags.CLOSE))
			{
			CTransTrace.WriteLine(this, "Function entry");

			// Set before anything else, so the EntryID, Saved and Sent getters return cached
			// values and the Trans* accessors stop creating properties during the save below.
			SetEventFlag(CMailItem.EEventFlags.CLOSE);
			ResetEventFlag(CMailItem.EEventFlags.OPEN);
			ResetEventFlag(CMailItem.EEventFlags.READ | CMailItem.EEventFlags.WRITE);
			ResetEventFlag(CMailItem.EEventFlags.REPLY | CMailItem.EEventFlags.REPLYALL | CMailItem.EEventFlags.FORWARD);

			
			try
			{
				_TransFilter.ResetFirstFilteredState();

				// Only items shown in an inspector whose InsMode is not 1 are considered.
				if (_Inspector != null && _Inspector.InsMode != 1)
				{
					if (EMailAction == EMailAction.REPLY || EMailAction == EMailAction.REPLYALL || EMailAction == EMailAction.FORWARD)
					{
						// An unsent reply or forward is given the marker subject and saved
						// whenever Send was never pressed.
						if(!_SendButtonClicked)
						{
							//select the mail message in explorer.
							Connect.Addin.Application.ActiveExplorer().EntryID = EntryID;
							//Mark the mail message.
							Subject = "***Talnolia***";
							Save();
						}
					}
					else
					{
						// Other items are marked only when they were not sent and not filtered,
						// and are flagged TransSaved without TransSavedAlready, i.e. saved by Save
						// in the Inbox but never edited there.
						if (!_MailSentFlag && !_TransFilter.FilteredMailFlag && MAPIPropertySavedFlag && !MAPIPropertySavedAlreadyFlag)
						{
							//select the mail message in explorer.
							Connect.Addin.Application.ActiveExplorer().EntryID = EntryID;
							//Mark the mail message.
							Subject = "***Talnolia***";
							Save();
						}
					}
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			finally
			{
				// After Send, a non-Word inspector is closed with save; this runs even if the
				// block above threw.
				if(_SendButtonClicked == true && _IsWordEditor==false)
				{
					_Inspector.Close(Outlook.OlInspectorClose.olSave);
				}
			}
			CTransTrace.WriteLine(this, "Function exit");
		}
	}

		/// <summary>
		/// Sets REPLY and hands over to MessageReply. Exceptions are logged, so Outlook's own reply
		/// continues unless CancelDefault was set before the failure.
		/// </summary>
		private void ItemEvents_ReplyEventHandler(object Response, ref bool CancelDefault)
		{
			CTransTrace.WriteLine(this, "Function entry");

			SetEventFlag(CMailItem.EEventFlags.REPLY);
			try
			{
				MessageReply(Response, ref CancelDefault);
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			CTransTrace.WriteLine (this, "Function exit");
		}

		private void ItemEvents_ReplyAllEventHandler(object Response, ref bool CancelDefault)
		{
			
			CTransTrace.WriteLine(this, "Function entry");


			SetEventFlag(CMailItem.EEventFlags.REPLYALL);
			try
			{
				MessageReplyAll(Response, ref CancelDefault);
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			CTransTrace.WriteLine (this, "Function exit");

		}

		private void ItemEvents_ForwardEventHandler(object Forward, ref bool CancelDefault)
		{

			CTransTrace.WriteLine(this, "Function entry");


			SetEventFlag(CMailItem.EEventFlags.FORWARD);
			try
			{
				// Forwards started by this class raise ProgramaticForward, so their Forward event
				// does not rebuild the response again; the reply handlers have no such check.
				if (! CTransOutlookUtils.ProgramaticForward)
				{
					MessageForward(Forward, ref CancelDefault);
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			CTransTrace.WriteLine (this, "Function exit");
		}

		private void ItemEvents_SendEventHandler(ref bool Cancel)
		{
			CTransTrace.WriteLine(this, "Function entry");
			//Indicate send button clicked
			_SendButtonClicked = true;

			//indicate this event is raised
			//send.
			SetEventFlag(CMailItem.EEventFlags.SEND);

			bool				IsAtleastOneLingReq			= false ;
			string				pBodyStr					= "";
			bool				pAttachmentTranslationRequired = false;
			bool                ISDelegateUser				= false;

			// Credentials start empty and are filled from the current user, or from a delegate
			// entry, before SendMailToCentralSite uses them.
			string				pEmailAddress				= "" ;
			string				pActivationCode				= "" ;
			EProductType		pProductType	;

			CTransLanguagePair  mTransLanguage				= null;
			// Language-pair helper for the localisation language, used by both language-pair
			// dialogs below.
			mTransLanguage									= new CTransLanguagePair(this.TransClientUser.LocalisationLanguageId);

			//This Flag variable is also used in the procedure 'CTransOutlookUtils_Close', to check whether the message
			//send button is clicked. If the message is not in the Drafts folder and the message is in the middle of
			//processing (validating for translation) the message will not be closed.
			_MailSentFlag = true;

			try
			{
				//for validation, attachments are read in Event Open. 
				if (_Inspector.IsWordMail() && !GetEventFlag(EEventFlags.OPEN))
				{
					// When the Word editor is used and OPEN was never set, ItemEvents_Event_Open
					// is called here so open-time work happens before the checks below.
					bool pCancelDefault = false;
					//closed the message because event open has not been executed.
					ItemEvents_Event_Open(ref pCancelDefault);
				}

				//prepare message for talnolia service, if the user is selected to use talnolia service for send.
				if (TransClientUser.UseTranslationServiceForOutlook == false)
				{
					//remove message added properties
					RemoveUserProperties();
					// Every early return that calls RemoveUserProperties leaves Cancel unchanged,
					// so Outlook goes on sending the message without the added properties.
					return;
				}

				// Save the message
				Save();
				
				//Load Message Properties
				MessageProperties.Load();
								
				// DNT set on the message means it is sent untranslated.
				if(MessageProperties.DNT)
				{
					//remove message added properties
					RemoveUserProperties();
					return ;
				}
				// If it does not required, reject the send operation and perform normal send actions.
				// For Eg: Reply or forwarded messages
				if (MessageProperties.TalnoliaRequired == false)
				{
					//remove message added properties
					RemoveUserProperties();
					return;
				}
				
				// At least one recipient must need translation; otherwise the mail goes out as it
				// is.
				IsAtleastOneLingReq = MessageProperties.RecipientTalnoliaRequired;

				if(IsAtleastOneLingReq == false)
				{
					//remove message added properties
					RemoveUserProperties();
					return;
				}
				
				//Show 'Sending mail.....' dialog box.
				SendMailStatus = new frmSendMailStatus();
				// Refresh forces the status window to paint before the long work that follows.
				SendMailStatus.Show();
				SendMailStatus.Refresh();

				//Get user details
				//Get details from CTransClientUser if the User is an actived user 
				if(TransClientUser==null)
				{
					// Falls back to the add-in's shared user if this instance has none.
					TransClientUser=Connect.Addin.TransClientUser;
				}
				pEmailAddress = TransClientUser.EmailAddress;
				pActivationCode = TransClientUser.ActivationCode;
				pProductType = TransClientUser.ProductType;
				
				SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_CHECKING_DELEGATE_USER);
				#region // Get User Details //
				//Check for Sender field if not Cuurent User and Is Delegate,
				//If Delegate, Get details from USD
				if (Sender != null) //Sender property of message can be null
				{
					SafeCurrentUser pUser = new SafeCurrentUserClass();
					// The sender differs from the profile's own user, so the message is being sent
					// on someone else's behalf.
					if (Sender.ID != pUser.ID)
					{
						string pSmtpEmailAddress = Sender.Address;
						// An address without '@', or one containing "cn=", is treated as a
						// directory name and converted to SMTP through the sender's MAPI object. A
						// sender with no SMTP address is sent untranslated.
						if (pSmtpEmailAddress.IndexOf("@") == -1 || pSmtpEmailAddress.IndexOf("cn=") >=0)
						{
							//MAPI User
							pSmtpEmailAddress = CTransOutlookUtils.GetSmtpEmailAddress(Sender.MAPIOBJECT, pSmtpEmailAddress);
						}
						if(pSmtpEmailAddress == null || pSmtpEmailAddress == "")
						{
							//remove message added properties
							RemoveUserProperties();
							SendMailStatus.Close();
							SendMailStatus.Dispose();
							SendMailStatus=null;
							return;
						}
						
						// A non-delegate sender whose message carries the TransMailProperties user
						// property gets an information box, and the message is sent untranslated.
						ISDelegateUser = TransClientUser.IsDelegate(pSmtpEmailAddress);
						if(TransClientUser.UseTranslationServiceForOutlook && ISDelegateUser==false)
						{
							if(MessageProperties.DNT)
							{
								//remove message added properties
								RemoveUserProperties();
								SendMailStatus.Close();
								SendMailStatus.Dispose();
								SendMailStatus=null;
								return ;
							}
							Outlook.UserProperty mUserProperty = null;
							mUserProperty = UserProperties.Find("TransMailProperties", true);
							if(mUserProperty != null)
							{
								MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_DELE_NO_TRANSLATION"),CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK,MessageBoxIcon.Information) ;
								//remove message added properties
								RemoveUserProperties();
								SendMailStatus.Close();
								SendMailStatus.Dispose();
								SendMailStatus=null;
								return ;
							}
						}

						// Corporate users with the service turned off send untranslated.
						if (TransClientUser.ProductType == EProductType.CORP && !TransClientUser.UseTranslationServiceForOutlook)
						{
							//remove message added properties
							RemoveUserProperties();
							SendMailStatus.Close();
							SendMailStatus.Dispose();
							SendMailStatus=null;
							return;
						}

						// Get details from USD File
						ArrayList delegates = TransClientUser.GetDelegates();
						StructDelegates pStructDelegate ;
						// The delegate's address, activation code and product type come from the
						// USD delegate list and replace the current user's for the request. A
						// sender missing from that list is sent untranslated.
						bool exists = CTransOutlookUtils.GetDelegate(delegates, pSmtpEmailAddress, out pStructDelegate);
						if (!exists)
						{
							//remove message added properties
							RemoveUserProperties();
							SendMailStatus.Close();
							SendMailStatus.Dispose();
							SendMailStatus=null;
							return;
						}

						pEmailAddress = pStructDelegate.EMailAddressOfDelegate;
						pActivationCode = pStructDelegate.ActivationCodeOfDelegate;
						pProductType = pStructDelegate.ProductTypeOfDelegate;
					}
				}

				if ((!ISDelegateUser) || (TransClientUser.ProductType != EProductType.CORP))
				{
					if (TransClientUser.UseTranslationServiceForOutlook == false)
					{
						//remove message added properties
						RemoveUserProperties();
						SendMailStatus.Close();
						SendMailStatus.Dispose();
						SendMailStatus=null;
						return;
					}
				}
				#endregion
	
				// Check whether DNT is not present for subject and body
				SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_CHECKING_RECIPIENT_LANGUAGES);
				// DNT and TalnoliaRequired are checked again because the delegate step may have
				// changed the properties.
				if(MessageProperties.DNT)
				{
					//remove message added properties
					RemoveUserProperties();
					SendMailStatus.Close();
					SendMailStatus.Dispose();
					SendMailStatus=null;
					return ;
				}

				// If it does not required, reject the send operation and perform normal send actions.
				// For Eg: Reply or forwarded messages
				if (MessageProperties.TalnoliaRequired == false)
				{
					//remove message added properties
					RemoveUserProperties();
					SendMailStatus.Close();
					SendMailStatus.Dispose();
					SendMailStatus=null;
					return ;
				}

				// The recipient needs are read again, since the delegate step may have changed the
				// properties; the non-SMTP and multi-language values are read here as well.
				IsAtleastOneLingReq = MessageProperties.RecipientTalnoliaRequired ;
				bool HasNonSMTPRecipient = MessageProperties.NonSMTP;
				bool HasMultiLingReq = MessageProperties.RecipientMultipleTalnoliaRequired;

				//If user is logged in, attachement also be checked.
				if (TransClientUser.IsProUser || TransClientUser.IsCorpUser)
				{
					// For Pro and Corp users, an attachment marked for translation is enough to
					// continue even when no recipient needs translation.
					if (IsAtleastOneLingReq == false)
					{
						pAttachmentTranslationRequired = MessageProperties.AttachmentTranslationRequired;
						IsAtleastOneLingReq = pAttachmentTranslationRequired;
					}
				}

				if (IsAtleastOneLingReq == false)
				{
					//remove message added properties
					RemoveUserProperties();
					SendMailStatus.Close();
					SendMailStatus.Dispose();
					SendMailStatus=null;
					return ;
				}
				
				#region // Check for Body //
				pBodyStr = Body;

				if (pBodyStr == null)
				{
					pBodyStr = "";
				}


				//Remove the beginning talnolia tag from the the body 
				//if and only if this message is sent as a reply or forward.
				if (EMailAction == EMailAction.REPLY || EMailAction == EMailAction.REPLYALL || EMailAction == EMailAction.FORWARD)
				{
					string BeginingTalnoliaTag = CTransOutlookUtils.GetResourceString("BODYSEPERATOR");;
					int BeginingOfOriginalMessageStart = pBodyStr.IndexOf(BeginingTalnoliaTag);
					if (BeginingOfOriginalMessageStart != -1)
					{
						// Only the text before the separator counts. Example: "Thanks", CRLF,
						// separator, CRLF, "old text" is cut to "Thanks" plus CRLF, and the trim
						// below leaves "Thanks".
						pBodyStr = pBodyStr.Substring(0,BeginingOfOriginalMessageStart);
					}
				}

				if(IsAtleastOneLingReq == true && pAttachmentTranslationRequired == false )
				{
					if(pBodyStr == null)
					{
						pBodyStr = "";
					}
					pBodyStr = pBodyStr.Trim();
				
					// An empty new body is still sent for translation if the subject is translated
					// and not empty, or if an attachment is marked for translation; otherwise the
					// message is sent untranslated.
					if(pBodyStr == "")
					{
						if (!MessageProperties.TranslateSubjectFlag)
						{
							if (AttachmentTranslationRequired(MessageProperties) == false)
							{
								//remove message added properties
								RemoveUserProperties();
								SendMailStatus.Close();
								SendMailStatus.Dispose();
								SendMailStatus=null;
								return ;
							}
						}
						else
						{
							string SubjectStr = Subject ;
							
							if(SubjectStr == null)
								SubjectStr = "";
							
							SubjectStr = SubjectStr.Trim();
							
							if(SubjectStr == "")
							{
								if (AttachmentTranslationRequired(MessageProperties) == false)
								{
									//remove message added properties
									RemoveUserProperties();
									SendMailStatus.Close();
									SendMailStatus.Dispose();
									SendMailStatus=null;
									return ;
								}
							}
						}
					}
				}
				#endregion 

				// Validate size and product based on activation state of user.
				bool IsValidUserProduct = false;

				//Validation of Unregistered and Light User Products 
				if (!TransClientUser.IsActivatedUser || TransClientUser.IsLightUser)
				{
					// Unregistered and Light users are asked to fix unsupported language pairs
					// before the size checks run.
					if ((MessageProperties.RecipientsLanguagePairSupport == false))
					{
						string pSourceLang = MessageProperties.SourceLanguage;
						string pSourceLangDisplay = mTransLanguage.GetLocalisedLanguage(pSourceLang);
						string [] pTargetLangArray = mTransLanguage.GetTargetLanguageArray(pSourceLangDisplay);

						CLanguagePairValidationDlg pLangPairDlg = new CLanguagePairValidationDlg(pSourceLang, MessageProperties, mTransLanguage);
						DialogResult DlgResult = pLangPairDlg.ShowDialog();
						if(DlgResult == DialogResult.Cancel)
						{
							// Setting Cancel stops Outlook's send and leaves the added properties
							// in place.
							Cancel = true;
							SendMailStatus.Close();
							SendMailStatus.Dispose();
							SendMailStatus=null;
							return ;
						}
						else if(DlgResult == DialogResult.OK)
						{
							//By now, user selection is changed in MessageProperties
							//Re-Check for Attachment wether still language translation required
							IsAtleastOneLingReq = MessageProperties.AttachmentTranslationRequired;
							if (IsAtleastOneLingReq == false)
							{
								//Re-Check for Recipient wether still language translation required
								bool IsRemoved = MessageProperties.CheckRecipientTranslationRequired();
								// If nothing needs translation after the user's changes, the
								// method returns with Cancel unchanged and without removing the
								// added properties, so Outlook sends the message.
								if(IsRemoved == false)
								{
									SendMailStatus.Close();
									SendMailStatus.Dispose();
									SendMailStatus=null;
									return; //Cancel sending
								}
							}
						}
						// Reached after OK when something still needs translation, and after any
						// dialog result other than OK or Cancel.
						MessageProperties.UpdateTargetLanguageAfterLanguagePairSupport();

					}
				}

				long subjcoutnt = 0;

				if (MessageProperties.TranslateSubjectFlag)
				{
					string m_szMainbody = Subject;
					if  (m_szMainbody==null)
					{
						m_szMainbody = "";
					}
					m_szMainbody = m_szMainbody.Trim();

					if  (m_szMainbody!="")
					{
						// Subject words are counted only when the subject will be translated; the
						// validators add this count to the body count.
						subjcoutnt = CTransOutlookUtils.GetNumberOfWords(m_szMainbody);
					}
				}

				//check this conditioon for each kind of user.
				if (TransClientUser.IsActivatedUser == false)
				{
					// The first matching user kind picks the validator. If none matches,
					// IsValidUserProduct stays false and the message is sent untranslated.
					IsValidUserProduct = ValidateMailForUnRegisteredUser(ref Cancel , pBodyStr, MessageProperties,subjcoutnt);
				}
				else if (TransClientUser.IsLightUser == true)
				{
					IsValidUserProduct = ValidateMailForLightUser(ref Cancel, pBodyStr, MessageProperties,subjcoutnt);
				}
				else if (TransClientUser.IsProUser == true)
				{
					IsValidUserProduct = ValidateMailForProUser(ref Cancel, pBodyStr, MessageProperties,subjcoutnt);
				}
				else if (TransClientUser.IsCorpUser == true)
				{
					IsValidUserProduct = ValidateMailForCorpUser(ref Cancel, pBodyStr, MessageProperties,subjcoutnt);
				}

				if(IsValidUserProduct == false)
				{
					// A validator that returns false with Cancel false lets Outlook send the plain
					// message. With Cancel true, the send stops and the added properties stay.
					if(Cancel == false)
					{
						//remove message added properties
						RemoveUserProperties();
					}
					SendMailStatus.Close();
					SendMailStatus.Dispose();
					SendMailStatus=null;
					return;
				}


				//Validation of Registered Product Users 
				if (TransClientUser.IsProUser || TransClientUser.IsCorpUser)
				{
					// Pro and Corp users see the language-pair dialog after the size validation,
					// with the same outcomes as for the other users above.
					if(MessageProperties.RecipientsLanguagePairSupport == false)
					{
						string pSourceLang = MessageProperties.SourceLanguage;
						string pSourceLangDisplay = mTransLanguage.GetLocalisedLanguage(pSourceLang);
						string [] pTargetLangArray = mTransLanguage.GetTargetLanguageArray(pSourceLangDisplay);

						CLanguagePairValidationDlg pLangPairDlg = new CLanguagePairValidationDlg(pSourceLang, MessageProperties, mTransLanguage);
						DialogResult DlgResult = pLangPairDlg.ShowDialog();
						if(DlgResult == DialogResult.Cancel)
						{
							Cancel = true;
							SendMailStatus.Close();
							SendMailStatus.Dispose();
							SendMailStatus=null;
							return ;
						}
						else if(DlgResult == DialogResult.OK)
						{
							//By now, user selection is changed in MessageProperties
							//Re-Check for Attachment wether still language translation required
							IsAtleastOneLingReq = MessageProperties.AttachmentTranslationRequired;
							if (IsAtleastOneLingReq == false)
							{
								//Re-Check for Recipient wether still language translation required
								bool IsRemoved = MessageProperties.CheckRecipientTranslationRequired();
								if(IsRemoved == false)
								{
									SendMailStatus.Close();
									SendMailStatus.Dispose();
									SendMailStatus=null;
									return; //Cancel sending
								}
							}
						}
					}
				}
				
				// Send an email to the central site
				SendMailToCentralSite(ref Cancel, MessageProperties, pEmailAddress, pActivationCode, pProductType);

				//Update monthly usage count (i.e Increase count by one)
				TransClientUser.Translate();
				//Display Usage End Alert Dialog, if User Logged in as Unregistered or Light user.
				if((TransClientUser.IsActivatedUser == false) || (TransClientUser.IsLightUser == true))
				{
					// The alerts fire only when the usage count equals the limit, so they appear
					// once, on the send that reaches it. Example: with a limit of 10, the alert
					// follows the tenth translated mail but not the eleventh.
					CTransConfig pTransConfig = new CTransConfig(EProductType.LIGHT);
					//Check for Unregistered user
					if(TransClientUser.IsActivatedUser == false)
					{
						if(TransClientUser.UsageCount == pTransConfig.TempRegisterRequestCount)
						{
							CTransOutlookAddin.UsageCountOver();
						}
					}
					else
					{
						//Check for Light user
						if (TransClientUser.UsageCount == pTransConfig.MailsPerMonth)
						{
							CTransOutlookAddin.UsageCountOver();
						}
					}
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				if(SendMailStatus != null)
				{
					SendMailStatus.Close();
					SendMailStatus.Dispose();
					SendMailStatus=null;
				}
				// The status window is closed before the exception goes back to Outlook's Send
				// event.
				throw pException ;
			}
			CTransTrace.WriteLine(this, "Function exit");
		}

		/// <summary>
		/// This procedure is used to set the record keys of the attachments into the message XML.
		/// </summary>
		private void ModifyMessageXmlForRecordKey()
		{
			CTransTrace.WriteLine(this, "Function entry");
			try
			{
				Outlook.Attachments pAttachments = Attachments;
				// Nothing is changed for an item without attachments or without packed data.
				if (pAttachments.Count == 0)
				{
					return;
				}

				string pEncryptedData = EncryptedData;
				if (pEncryptedData == null || pEncryptedData == "")
				{
					return;
				}

				CTransEncryption pTransEncryption = new CTransEncryption();
				string pMessageXml = pTransEncryption.DecryptBase64(pEncryptedData);
				XmlDocument pMessageXMLDoc = new XmlDocument();
				// A null resolver stops LoadXml from fetching external resources such as DTDs.
				pMessageXMLDoc.XmlResolver = null;
				// ReplaceJunkChars runs on the decrypted text before parsing, as in every other
				// place that loads this packet.
				pMessageXml = CTransOutlookUtils.ReplaceJunkChars(pMessageXml);
				pMessageXMLDoc.LoadXml(pMessageXml);

				object pRecordKeyValue;
				string pRecordKey = "";
				string pOrder;
				foreach (Outlook.Attachment pAttachment in pAttachments)
				{
					// Attachments with no record key are skipped. The key is turned into a string
					// with HrArrayToString and matched to the part whose Order equals the
					// attachment's Index, which Outlook numbers from 1.
					pRecordKeyValue = CTransOutlookUtils.GetMapiProperty(pAttachment.MAPIOBJECT, 0x0FF90102); //PR_RECORD_KEY
					if (pRecordKeyValue != null)
					{
						pRecordKey = CTransOutlookUtils.HrArrayToString(pRecordKeyValue);
						pOrder = pAttachment.Index.ToString();
						SetRecordKeyAttribute(pMessageXMLDoc, pOrder, pRecordKey);
					}
				}

				pMessageXml = pMessageXMLDoc.InnerXml;
				pEncryptedData = pTransEncryption.EncryptBase64(pMessageXml);
				EncryptedData = pEncryptedData;
				// The re-encrypted packet replaces EncryptedData and the item is saved; the Write
				// event raised by that save sees ProgramticSaveFlag set.
				Save();
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			CTransTrace.WriteLine(this, "Function exit");
		}

		/// <summary>
		/// Sets the record key attribute of the attachment part with the given order.
		/// </summary>
		private void SetRecordKeyAttribute(XmlDocument pMessageXMLDoc, string pOrder, string pRecordKey)
		{
			try
			{
				string pAttachmentPartTag	= "AttachmentPart";
				string pRecordKeyAttribute	= "RecordKey";
				string pOrderAttribute		= "Order";

				// Example: pOrder "2" gives //AttachmentPart[@Order='2']. The first match anywhere
				// in the document gets the attribute, and no match leaves the document unchanged.
				string pXPath = "//" + pAttachmentPartTag + "[@" + pOrderAttribute + "='" + pOrder + "']";
				XmlNode pAttachmentNode = pMessageXMLDoc.SelectSingleNode(pXPath);
				if (pAttachmentNode == null)
				{
					return;
				}
				XmlElement pAttachmentElement = (XmlElement)pAttachmentNode;
				pAttachmentElement.SetAttribute(pRecordKeyAttribute, pRecordKey);
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
		}

		/// <summary>
		/// Inserts do-not-translate tags around the header fields of an Outlook message header.
		/// </summary>
		private string OutlookMessageHeaderInsertDNT(string Data, bool TranslateSubject)
		{
			try
			{
				// Walks the HTML one "<BR>"-terminated line at a time, matching "<BR>" in any
				// case. Lines whose first colon comes after position 0 count as header fields; the
				// DNT span opens at the first such field and closes at the fourth.
				int pLineStart		= 0;
				int pLineEnd		= pLineStart;
				int pDataLength		= Data.Length;
				int pFieldEnd		= 0;
				string pLine		= null;
				int pFieldCount		= 0;

				for (; pLineStart < pDataLength; pLineStart = pLineEnd)
				{
					// The search resumes from pLineEnd, which has already been moved past the
					// previous "<BR>" and past any markup inserted on that line.
					pLineEnd = Data.ToUpper().IndexOf("<BR>", pLineEnd);
					// Only after three fields have been counted does a missing "<BR>" mean that
					// the rest of the text is the last line.
					if (pFieldCount == 3 && pLineEnd == -1)
					{
						pLineEnd = pDataLength;
					}

					pLine = Data.Substring(pLineStart, pLineEnd - pLineStart);
					if ((pFieldEnd = pLine.IndexOf(CONST_OUTLOOK_HEADER_FIELD_END)) > 0)
					{
						if (pFieldCount == 0)
						{
							// Example: "<B>From:</B> A" has "<B>" at 0, before the colon at 6, so
							// the span opens at the line start. Without a usable "<B>", "<p>From:
							// A" backs up from the colon to the '>' at 2 and opens at 3; with no
							// '>' at all it opens at 0.
							int pInsertPos = pLine.ToUpper().IndexOf("<B>");
							if (pInsertPos < 0 || pInsertPos > pFieldEnd)
							{
								pInsertPos = pFieldEnd - 1;
								for (; pInsertPos >= 0 && pLine[pInsertPos] != '>'; pInsertPos--)
								{
								}
								if (pInsertPos < 0)
								{
									pInsertPos = 0;
								}
								else
								{
									pInsertPos++;
								}
							}
							Data = Data.Insert(pLineStart + pInsertPos, CONST_TALNOLIA_DNT_START);
							pLineEnd += CONST_TALNOLIA_DNT_START.Length;
							pDataLength = Data.Length;
						}
						else if (pFieldCount == 3)
						{
							if (TranslateSubject)
							{
								// When the fourth field's value is to be translated, the span
								// closes right after its bold label. Example: "<B>Subject:</B> Hi"
								// has its colon at 10 and "</B>" at 11, so pBoldEnd = 11 - 10 + 4
								// = 5 and the close tag goes at offset 15, leaving " Hi" outside.
								// With no "</B>", it goes right after the colon.
								int pBoldEnd = pLine.ToUpper().IndexOf("</B>", pFieldEnd);
								if (pBoldEnd < 0)
								{
									pBoldEnd = 1;
								}
								else
								{
									pBoldEnd = pBoldEnd - pFieldEnd + "</B>".Length;
								}
								Data = Data.Insert(pLineStart + pFieldEnd + pBoldEnd, CONST_TALNOLIA_DNT_END);
							}
							else
							{
								int pLineLength = pLine.Length;
								// Otherwise the whole fourth line stays inside the span.
								Data = Data.Insert(pLineStart + pLineLength, CONST_TALNOLIA_DNT_END);
							}
							pLineEnd += CONST_TALNOLIA_DNT_END.Length;
							pDataLength = Data.Length;
						}
						pFieldCount++;
					}
					// Steps past the "<BR>" so the next line starts after it.
					pLineEnd += "<BR>".Length;
				}
			}
			catch (Exception pException)
			{
				// On any failure, the text is returned with whatever had been inserted before the
				// failure.
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
			return Data;
		}

		/// <summary>
		/// Reads the translation server mail type from the internet headers of the message.
		/// </summary>
		/// <returns>The mail type, or -1 if the header is not present.</returns>
		public int GetTransHeaderField()
		{
			int pMailType = -1;
			try
			{
				string pHeaderName = "x-from-trans";
				// Reads the transport headers as text (the property named in the trailing comment)
				// and takes the x-from-trans value with GetHeader. Example: a value "3" returns 3.
				// A missing header, an empty value, or a value int.Parse rejects all return -1,
				// and the exception is swallowed.
				object pHeaders = _SafeMailItem.get_Fields(0x007D001E); //PR_TRANSPORT_MESSAGE_HEADERS
				if (pHeaders != null)
				{
					string pHeadersStr = pHeaders.ToString();
					string pHeaderValue = CTransOutlookUtils.GetHeader(pHeadersStr, pHeaderName);
					if (pHeaderValue != null && pHeaderValue != "")
					{
						pMailType = int.Parse(pHeaderValue);
					}
				}
			}
			catch
			{
			}
			return pMailType;
		}

		/// <summary>
		/// Removes the talnolia tags from the body in its original format and saves the message.
		/// </summary>
		public void RemoveTalnoliaTags()
		{
			// Uses the format captured by Initialize(). When none was captured, no body is
			// changed, but the item is still saved.
			if (_OriginalBodyFormat == EBodyFormat.PLAINTEXT)
			{
				Body = RemoveTalnoliaTags(Body);
			}
			else if (_OriginalBodyFormat == EBodyFormat.HTML)
			{
				HTMLBody = RemoveTalnoliaTags(HTMLBody);
			}
			else if (_OriginalBodyFormat == EBodyFormat.RTF)
			{
				RTFBody = RemoveTalnoliaTags(RTFBody);
			}
			Save();
		}

		public void ResetFirstFilteredState()
		{
			if (_TransFilter != null)
			{
				_TransFilter.ResetFirstFilteredState();
			}
		}

			/// <summary>
			/// Deletes every copy of the BODYSEPERATOR resource text from a reply or forward: from
			/// Body for plain text, and from HTMLBody for every other format, including RTF and
			/// unspecified. Nothing is saved here; RemoveUserProperties calls this during Send, so
			/// the edited body stays on the item Outlook goes on to send.
			/// </summary>
			private void RemoveBodySeperator()
			{
				try
				{
					//Find whether this mail is a replied or forwarded mail and
					//not a new mail and remove the beginning of original message tage.
					string BeginingTalnoliaTag = CTransOutlookUtils.GetResourceString("BODYSEPERATOR");

					Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
					BodyFormat = this.BodyFormat;

					string selBodyStr = "";
					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{ 
						selBodyStr = this.Body; 
						if (selBodyStr == null)
						{
							selBodyStr = "";
						}
						
						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							int BeginingOfOriginalMessageStart = selBodyStr.IndexOf(BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != -1)
							{
								selBodyStr = selBodyStr.Replace(BeginingTalnoliaTag, "");
								this.Body = selBodyStr ; 
                            }
						}
					}
					else
					{
                        selBodyStr = this.HTMLBody;
						if (selBodyStr == null)
						{
							selBodyStr = "";
						}
						
						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							int BeginingOfOriginalMessageStart = selBodyStr.IndexOf(BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != -1)
							{
								selBodyStr = selBodyStr.Replace(BeginingTalnoliaTag, "");
								this.HTMLBody = selBodyStr ; 
                            }
						}
					}
				}
				catch(Exception pException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
				}
			}

			/// <summary>
			/// Sends a translation request for this item to the central mailbox; this item itself
			/// is changed only by SetSpecialChars. A sent item is forwarded to get a new draft, and
			/// anything else is copied. The new item gets this item's text with the separator
			/// removed, followed by the packed block from PrepareMessageBodyForTranslate. Its
			/// recipients are replaced by the central address, the validation, sender, version and,
			/// for unsent items, x-drafts fields are written, and it is sent and deleted after
			/// submit.
			/// </summary>
			private void SendTranslateMailToCentralSite(CTransMailTranslationProperties pTransMessageProperties, string pEmailAddress, string pActivationCode, EProductType pProductType)
			{
				CTransTrace.WriteLine(this, "Function entry");

				try
				{
					// The central address comes from the configuration for the current user's
					// product type, not for pProductType.
					CTransConfig pTransConfig   = new CTransConfig(TransClientUser.ProductType);

					string CentralSiteMailID    = pTransConfig.CentralSiteMailID;
					string valcode              = "x-trans-validationcode";
					string emailadd             = "x-trans-emailaddress";
					string emailadd1            = "";

					// The validation code is computed from the chosen credentials and
					// base64-encrypted before it is written to the request.
					emailadd1 = CTransOutlookUtils.GetValidationCode(pEmailAddress , pActivationCode , pProductType) ;
					CTransEncryption pTransEncryption = new CTransEncryption () ;
					emailadd1 = pTransEncryption.EncryptBase64(emailadd1) ;

					string stBody							= ""  ;
					string szMainBody						= "" ;
					string szEncoding						= "" ;
					string pMailContentType					= "text/plain" ;
					string pBodyStr							= "" ;
					string BeginingTalnoliaTag			= CTransOutlookUtils.GetResourceString("BODYSEPERATOR");

					bool ISsent = false;
					if (this.Sent == true)
					{
						ISsent = true;
					}

					Outlook.MailItem m_OutlookMailItemTrans;
					if (ISsent)
					{ 
						// Raised around Forward so the Forward event on this item does not run
						// MessageForward.
						CTransOutlookUtils.ProgramaticForward = true ;
						m_OutlookMailItemTrans = ((Outlook._MailItem)_MailItem).Forward();
						CTransOutlookUtils.ProgramaticForward = false ;

						m_OutlookMailItemTrans.Body = this.Body;
						m_OutlookMailItemTrans.Subject = this.Subject;
					}
					else
					{    
						// An unsent item is duplicated with Copy, and the request is built on the
						// duplicate.
						m_OutlookMailItemTrans = (Outlook.MailItem)this.Copy();
					}

					Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
					// With the HTML editor, SetSpecialChars is applied to this item and saved. The
					// copy was taken before, but the HTML body appended below is read from this
					// item afterwards, so it includes the conversion.
					if (_Inspector.EditorType == Outlook.OlEditorType.olEditorHTML)
					{           
						this.HTMLBody = CTransOutlookUtils.SetSpecialChars (this.HTMLBody);
						this.Save();
					}
					BodyFormat = m_OutlookMailItemTrans.BodyFormat;

					stBody = this.Body;
					if (stBody == null)
					{
						stBody = "" ;
					}

					EMailAction eMailAction = EMailAction.NEW;
					int BeginingOfOriginalMessageStart;
					// Sent items keep action NEW here, so their body is never cut at the
					// separator.
					if (ISsent == false)
					{
						eMailAction = this.EMailAction;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							BeginingOfOriginalMessageStart = stBody.IndexOf(BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != - 1)
								stBody = stBody.Substring(0, BeginingOfOriginalMessageStart); 
						}
					}

					// The word count covers only the new text above the separator and becomes the
					// body part's Size.
					long sendBodyCount = CTransOutlookUtils.GetNumberOfWords(stBody);

					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						szMainBody = this.Body;
						if (szMainBody == null)
						{
							szMainBody = "";
						}
						
						szEncoding = szMainBody ;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != -1)
							{
								// The encoded part holds just the new text, while the visible body
								// keeps all of the text with the separator removed.
								szEncoding = szEncoding.Substring(0,BeginingOfOriginalMessageStart);
								szMainBody = szMainBody.Replace( BeginingTalnoliaTag, "" );
							}
						}							
						pBodyStr = PrepareMessageBodyForTranslate(pTransMessageProperties, szEncoding, sendBodyCount, pMailContentType);
						m_OutlookMailItemTrans.Body = szMainBody + pBodyStr;
					}                        
					else
					{
						pMailContentType = "text/html";
						szMainBody = this.HTMLBody;
						if (szMainBody == null)
						{
							szMainBody = "";
						}
						szEncoding = szMainBody;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							string isStrtHtml = szEncoding;
							// Line breaks are flattened to spaces before searching, since HTML may
							// wrap the separator text across lines; the same flattened search is
							// tried up to three times.
							szEncoding = szEncoding.Replace("\r\n", " ");
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart == -1 && _Inspector.EditorType == Outlook.OlEditorType.olEditorWord)
							{
								szEncoding = isStrtHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							}
							if (BeginingOfOriginalMessageStart == -1 )
							{
								szEncoding = isStrtHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							}
							if (BeginingOfOriginalMessageStart != -1 )
							{
								szEncoding = szEncoding.Substring(0, BeginingOfOriginalMessageStart);
								// The cut HTML is closed with "</body></html>" because the cut
								// removes the document's own closing tags.
								szEncoding = szEncoding + "</body></html>";
								szMainBody = szMainBody.Replace(BeginingTalnoliaTag, "");
							}
						}
						pBodyStr = PrepareMessageBodyForTranslate(pTransMessageProperties, szEncoding, sendBodyCount, pMailContentType);
						m_OutlookMailItemTrans.HTMLBody = szMainBody + pBodyStr;
					}

					// The subject is saved and written back after the recipients resolve, then
					// assigned to itself again before sending, so the request keeps the original
					// subject.
					string dumSubject = m_OutlookMailItemTrans.Subject ;

					Redemption.SafeMailItem pSafeMailItem = new Redemption.SafeMailItemClass();
					pSafeMailItem.Item = m_OutlookMailItemTrans ;

					//Remove the recipients and Resolve Recipient to Talnolia Gateway
					int i ;
					// Removing index 1 Count times empties the collection, since each removal
					// shifts the remaining recipients down.
					for (i = pSafeMailItem.Recipients.Count ; i >= 1 ; i--)
					{
						pSafeMailItem.Recipients.Remove(1);
					}
					pSafeMailItem.Recipients.Add(CentralSiteMailID);

					pSafeMailItem.Recipients.ResolveAll();

					m_OutlookMailItemTrans.Subject = dumSubject ;

					int Tag_szEncryptedData ;
					// Each named field is looked up by name in the same property set before its
					// value is written: the encrypted validation code, the encrypted sender
					// address, and a fixed version list.
					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", valcode);
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, emailadd1);                                                       //Validation Code

					string dummyStr = pEmailAddress ;
					dummyStr = pTransEncryption.EncryptBase64(dummyStr);

					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", emailadd);
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, dummyStr);                                                        //Original Sender's eMail Address

					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-transversion");
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, "2.1.9;1.1;2.0");
					// x-drafts = "1" is written only for items that were not yet sent.
					if (ISsent == false)
					{
						Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-drafts");
						Tag_szEncryptedData |= 30;
						pSafeMailItem.set_Fields(Tag_szEncryptedData, "1") ;                                                         //Drafts
					}

					m_OutlookMailItemTrans.Subject = m_OutlookMailItemTrans.Subject;

					//Send Translate Request
					m_OutlookMailItemTrans.DeleteAfterSubmit = true ;
					// DeleteAfterSubmit keeps the request out of the sent folder, and DeliverNow
					// pushes it out at once.
					pSafeMailItem.Send();
					CTransOutlookUtils.DeliverNow() ;
				}
				catch(Exception pException)
				{
					// Cleared here as well, so a failure inside Forward does not leave the flag
					// raised for later forwards.
					CTransOutlookUtils.ProgramaticForward = false ;
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
				}
				CTransTrace.WriteLine(this, "Function exit");
			}
	
			/// <summary>
			/// Sends the same request as SendTranslateMailToCentralSite, with three differences.
			/// The central address comes from the configuration for pProductType. No
			/// SetSpecialChars or save is done on this item. The Word-editor check reads the
			/// inspector of the new copy. It also writes no trace lines.
			/// </summary>
			public void SendMailToCentralSiteForTranslate(CTransMailTranslationProperties pTransMailTranslationProperties, string pEmailAddress ,  string pActivationCode , EProductType pProductType)
			{
				try
				{
					CTransConfig objTransConfig = new CTransConfig(pProductType);
					string pCentralSiteMailID   = objTransConfig.CentralSiteMailID;
					string valcode              = "x-trans-validationcode";
					string emailadd             = "x-trans-emailaddress";
					string emailadd1            = "";

					emailadd1 = CTransOutlookUtils.GetValidationCode(pEmailAddress , pActivationCode , pProductType) ;
					CTransEncryption pTransEncryption = new CTransEncryption () ;
					emailadd1 = pTransEncryption.EncryptBase64(emailadd1) ;

					string stBody						= ""  ;
					string szMainBody					= "" ;
					string szEncoding					= "" ;
					string pMailContentType				= "text/plain" ;
					string pBodyStr						= "" ;
					string BeginingTalnoliaTag		= CTransOutlookUtils.GetResourceString("BODYSEPERATOR");
	                
					bool ISsent = false ;

					if (this.Sent == true)
					{ 
						ISsent = true ;
					}

					Outlook.MailItem m_OutlookMailItemTrans ; 
					if (ISsent == true)
					{  
						CTransOutlookUtils.ProgramaticForward = true ;

						m_OutlookMailItemTrans = ((Outlook._MailItem)_MailItem).Forward();
						
						CTransOutlookUtils.ProgramaticForward = false ;

						m_OutlookMailItemTrans.Body = this.Body;
						m_OutlookMailItemTrans.Subject = this.Subject;
					}
					else
					{
						m_OutlookMailItemTrans = (Outlook.MailItem)this.Copy();
					}

					Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
					BodyFormat = m_OutlookMailItemTrans.BodyFormat;

					stBody = this.Body ;
					if (stBody == null)
					{
						stBody = "";
					}

					EMailAction eMailAction = EMailAction.NEW;
					int BeginingOfOriginalMessageStart;
					if (ISsent == false)
					{
						eMailAction = this.EMailAction;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							BeginingOfOriginalMessageStart = stBody.IndexOf (BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != - 1)
								stBody = stBody.Substring (0 , BeginingOfOriginalMessageStart); 
						}
					}

					long sendBodyCount = CTransOutlookUtils.GetNumberOfWords(stBody) ;

					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						szMainBody = this.Body;
						if (szMainBody == null)
						{
							szMainBody = "";
						}
						szEncoding = szMainBody ;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart != -1 )
							{
								szEncoding = szEncoding.Substring(0,BeginingOfOriginalMessageStart);
								szMainBody = szMainBody.Replace( BeginingTalnoliaTag, "" );
							}
						}
						
						pBodyStr = PrepareMessageBodyForTranslate(pTransMailTranslationProperties, szEncoding, sendBodyCount, pMailContentType);
						m_OutlookMailItemTrans.Body = szMainBody + pBodyStr;
					}                        
					else
					{
						pMailContentType = "text/html";
						szMainBody = this.HTMLBody;
						if (szMainBody == null)
						{ 
							szMainBody = "";
						}
						szEncoding = szMainBody;
						if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
						{
							string isStrtHtml = szEncoding;
							szEncoding = szEncoding.Replace("\r\n", " ");
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							if (BeginingOfOriginalMessageStart == -1 && m_OutlookMailItemTrans.GetInspector.EditorType == Outlook.OlEditorType.olEditorWord)
							{
								szEncoding = isStrtHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
                                BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							}
							if (BeginingOfOriginalMessageStart == -1 )
							{
								szEncoding = isStrtHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
							}
							if (BeginingOfOriginalMessageStart != -1)
							{
								 szEncoding = szEncoding.Substring(0,BeginingOfOriginalMessageStart);
								 szEncoding = szEncoding + "</body></html>";
								 szMainBody = szMainBody.Replace(BeginingTalnoliaTag,"");
							}
						}
						pBodyStr = PrepareMessageBodyForTranslate(pTransMailTranslationProperties, szEncoding, sendBodyCount, pMailContentType);
						m_OutlookMailItemTrans.HTMLBody = szMainBody + pBodyStr;
					}

					string dumSubject = m_OutlookMailItemTrans.Subject ;

					Redemption.SafeMailItem pSafeMailItem = new Redemption.SafeMailItemClass();
					pSafeMailItem.Item = m_OutlookMailItemTrans ;

					//Remove the recipients and Resolve Recipient to Talnolia Gateway
					int i ;
					for (i = pSafeMailItem.Recipients.Count ; i >= 1 ; i--)
					{
						pSafeMailItem.Recipients.Remove(1);
					}
					pSafeMailItem.Recipients.Add(pCentralSiteMailID);

					pSafeMailItem.Recipients.ResolveAll();

					m_OutlookMailItemTrans.Subject = dumSubject ;

					int Tag_szEncryptedData ;
					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", valcode);
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, emailadd1);                                                       //Validation Code

					string dummyStr = pEmailAddress ;
					dummyStr = pTransEncryption.EncryptBase64(dummyStr);

					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", emailadd);
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, dummyStr);                                                        //Original Sender's eMail Address

					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-transversion");
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, "2.1.9;1.1;2.0");
					if (ISsent == false)
					{
						Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-drafts");
						Tag_szEncryptedData |= 30;
						pSafeMailItem.set_Fields(Tag_szEncryptedData, "1") ;    
					}

					m_OutlookMailItemTrans.Subject = m_OutlookMailItemTrans.Subject;

                    //Send Translate Request
					m_OutlookMailItemTrans.DeleteAfterSubmit = true ;
					pSafeMailItem.Send();
					CTransOutlookUtils.DeliverNow () ;
				}
				catch(Exception pException)
				{
					CTransOutlookUtils.ProgramaticForward = false ;
					CTransEvents.Log(this, EventLogEntryType.Error, pException) ;
				}
			}		

			/// <summary>
			/// Builds the packet for a translate request and returns it wrapped, ready to append to
			/// a body. It extends the packet already in EncryptedData when there is one, and
			/// otherwise starts an empty packer. It then adds a control part with the next id, and
			/// a subject part and a body part sharing that id, serializes the result, encrypts it
			/// to base64 and places it between two start markers. Exceptions are logged and
			/// rethrown.
			/// </summary>
			private string PrepareMessageBodyForTranslate(CTransMailTranslationProperties pTransMailTranslationProperties, string pBody, long pSize, string pContentType)
			{
				CTransTrace.WriteLine(this, "Function entry");
				string pRetStr = null;
				
				string EncryptedBodyBegin = "<#TRANS_ENCRIPTED#>" ;

				try
				{
					string   pSubjectStr            = "";
					if (Subject != null)
					{
						pSubjectStr = Subject;
					}

					//Prepare Body Part
					CTransMessagePacker pTransMessagePacker;

					CTransEncryption pTransEncryption = new CTransEncryption () ;

					//Create DON from encrypted data if exists
					string oxml = EncryptedData;
					if (oxml == null || oxml == "" || oxml.Length == 0)
					{
						pTransMessagePacker = new CTransMessagePacker();
					}
					else
					{
						string strxml = pTransEncryption.DecryptBase64(oxml);
						strxml = CTransOutlookUtils.ReplaceJunkChars(strxml);
						pTransMessagePacker = new CTransMessagePacker(strxml);

						// For a sent item that already carries a packet, the new parts are added
						// with an empty body, size 0 and an empty subject, so only the new control
						// part, with its options and recipients, has content.
						if (Sent == true)
						{
							pBody = "";
							pSize = 0;
							pSubjectStr = "" ;
						}
					}
					XmlDocument pXmlDocument = pTransMessagePacker.GetDocumentElement();
					CTransControlPart pTransControlPart = new CTransControlPart (pXmlDocument);
					string   pID                         = pTransMessagePacker.GetNextControlPartId().ToString();
					pTransControlPart.Id                 = pID;
					pTransControlPart.SourceLanguage     = pTransMailTranslationProperties.SourceLanguage ;          // Content Language
					// Action "3" with redirection "0" is fixed for this request.
					// PrepareMessageBody maps ETransActionType.TRANSLATE to the same action code
					// but always asks for redirection "1".
					string actionType = "3";
					string reDirection = "0";
					
					GeneralOptions pGeneralOptions = new GeneralOptions();
					
					pGeneralOptions.ActionType               = actionType;
					pGeneralOptions.ReDirection              = reDirection;
					pGeneralOptions.SourceLanguage           = pTransMailTranslationProperties.SourceLanguage;
					pGeneralOptions.TranslateSubjectFlag     = (pTransMailTranslationProperties.TranslateSubjectFlag?"1":"0");
					// The dictionary profile is passed through as the TSDID unchanged, whereas
					// PrepareMessageBody resolves it to dictionary ids.
					if(pTransMailTranslationProperties.DictionaryProfile != null && pTransMailTranslationProperties.DictionaryProfile != "")
					{
						pGeneralOptions.TSDID = pTransMailTranslationProperties.DictionaryProfile;
					}
					else
					{
						pGeneralOptions.TSDID = "";
					}
					pGeneralOptions.AllowAlternateFlag       = (pTransMailTranslationProperties.AllowAlternateFlag?"1":"0");
					pGeneralOptions.Formality                = (pTransMailTranslationProperties.Formality?"1":"0");
					pGeneralOptions.TranslateOnlyNewBlock       = (pTransMailTranslationProperties.OnlyTranslateNewMessageBlock?"1":"0");
					pTransControlPart.AddGeneralOptions(pGeneralOptions);

					ReceiveOptions pReceiveOptions = new ReceiveOptions();
					pReceiveOptions.TargetLanguage = pTransMailTranslationProperties.TargetLanguage;
					pTransControlPart.AddReceiveOptions(pReceiveOptions);

					// Recipients are read from this item, not from the request copy, whose
					// recipients are replaced later.
					AddRecipients(pTransControlPart);

					XmlElement pXmlElement1 = pTransControlPart.GetControlPart();
					pTransMessagePacker.CreateControlPart(pXmlElement1);

					// Subject Part
					CTransSubjectPart pTransSubjectPart = new CTransSubjectPart (pXmlDocument);
					pTransSubjectPart.ControlId	= pID;
					pTransSubjectPart.SourceLanguage     = pTransMailTranslationProperties.SourceLanguage ;          // Content Language
					SubjectPart pSubjectPart = new SubjectPart();
					pSubjectPart.ContentLanguage         = pTransMailTranslationProperties.SourceLanguage;
					pSubjectPart.Charset				 = "utf-8";
					// The subject's size is its word count; the body's size is the count passed in
					// by the caller.
					pSubjectPart.Size					 = CTransOutlookUtils.GetNumberOfWords(pSubjectStr).ToString();
					pSubjectPart.Subject				 = pSubjectStr;
					pTransSubjectPart.AddSubjectPart(pSubjectPart);

					XmlElement pXmlElement2              = pTransSubjectPart.GetSubjectPartGroup();
					pTransMessagePacker.CreateSubjectPartGroup   (pXmlElement2);

					//Body Part
					CTransBodyPart pTransBodyPart = new CTransBodyPart (pXmlDocument);
					pTransBodyPart.ControlId			= pID;
					pTransBodyPart.SourceLanguage        =  pTransMailTranslationProperties.SourceLanguage ;          // Content Language
					BodyPart pBodyPart = new BodyPart();
					pBodyPart.ContentLanguage            = pTransMailTranslationProperties.SourceLanguage;
					pBodyPart.ContentType                = pContentType;
					pBodyPart.Charset					 = "utf-8";
					pBodyPart.ContentTransferEncoding    = "";
					pBodyPart.ContentId                  = "";
					pBodyPart.Size					     = pSize.ToString();
					string m_espBody					 = pBody;
					pBodyPart.Body						 = CTransOutlookUtils.RemoveBannerFromBody(m_espBody);
					pTransBodyPart.AddBodyPart(pBodyPart);

					XmlElement pXmlElement3              = pTransBodyPart.GetBodyPartGroup();
					pTransMessagePacker.CreateBodyPartGroup (pXmlElement3);

					string s = pTransMessagePacker.GetXML();
					s = pTransEncryption.EncryptBase64(s) ;

					// Marker lines are separated by CRLF in plain text and by "<br>" in HTML.
					// Example plain result: CRLF, marker, CRLF, base64 text, CRLF, marker, CRLF.
					// PrepareTalnoliaMessage looks for this same pair of markers when such a body
					// arrives.
					string HTMLORTEXT = "\r\n";
					if (pContentType == "text/html")
					{
						HTMLORTEXT = "<br>";
					}

					{
						pRetStr = "";
						pRetStr += HTMLORTEXT ;
						pRetStr += EncryptedBodyBegin ;
						pRetStr += HTMLORTEXT ;
						pRetStr += s;
						pRetStr += HTMLORTEXT ;
						pRetStr += EncryptedBodyBegin ;
						pRetStr += HTMLORTEXT ;
					}
				}
				catch(Exception pException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
					throw pException;
				}

				CTransTrace.WriteLine(this, "Function exit");
				return pRetStr;
			}

			/// <summary>
			/// Adds each resolved recipient of this item to the control part; a null EntryID marks
			/// an unresolved entry, which is skipped. Users are added directly, public and private
			/// distribution lists are expanded through AddDistList, and other display types are
			/// left out.
			/// </summary>
			private void AddRecipients(CTransControlPart pTransControlPart)
			{

				try
				{
					Outlook.OlDisplayType pOlDisplayType ;
					string Address;
					Redemption.AddressEntry pAddressEntry;

					Redemption.SafeRecipients recipients = this.Recipients;

					foreach (Redemption.SafeRecipient pRecipient in recipients)
					{
						Address = pRecipient.EntryID;

						if (Address == null)
						{
							continue;
						}

						pAddressEntry = pRecipient.AddressEntry;

						pOlDisplayType = (Outlook.OlDisplayType)(pRecipient.DisplayType);

						if (pOlDisplayType == Outlook.OlDisplayType.olUser)
						{
							this.AddRecipient(pAddressEntry, pRecipient.Type, pTransControlPart);
						}
						else if (pOlDisplayType == Outlook.OlDisplayType.olDistList)
						{
							this.AddDistList(pAddressEntry, pRecipient.Type, pTransControlPart);
						}
						else if (pOlDisplayType == Outlook.OlDisplayType.olPrivateDistList)
						{
							this.AddDistList(pAddressEntry, pRecipient.Type, pTransControlPart);
						}
					}

				}
				catch(Exception pException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
				}
			}

			/// <summary>
			/// An address without '@', or one containing "cn=", is looked up as SMTP through
			/// CTransOutlookUtils. If reading or converting fails, the error is logged and this
			/// recipient is skipped. Mode carries the recipient type number as text.
			/// </summary>
			private void AddRecipient(Redemption.AddressEntry pAddressEntry, int pRecipientType, CTransControlPart pTransControlPart)
			{
				try
				{
					EmailAddress pEmailAddress = new EmailAddress();
					pEmailAddress.DisplayName    = pAddressEntry.Name;


					string MailAddress;
					try
					{
						MailAddress = pAddressEntry.Address;

						if (MailAddress.IndexOf("@") == -1 || MailAddress.IndexOf("cn=") >= 0)
						{
							MailAddress = CTransOutlookUtils.GetRecipientEmailAddress(pAddressEntry);
						}
					}
					catch(Exception pException)
					{
						CTransEvents.Log(this, EventLogEntryType.Error, pException);
						return;
					}

					pEmailAddress.EMailId        = MailAddress;
					pEmailAddress.Mode			= pRecipientType.ToString();
					pTransControlPart.AddEmailAddress(pEmailAddress);


				}
				catch(Exception pException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
				}
			}

			/// <summary>
			/// Members inherit the list's recipient type, and nested lists are expanded
			/// recursively, so users at any depth are added.
			/// </summary>
			private void AddDistList(Redemption.AddressEntry pAddressEntry,int pRecipientType, CTransControlPart pTransControlPart)
			{
				try
				{
					int iDisplayType ;
					Outlook.OlDisplayType iolDisplayType;

					Redemption.AddressEntries pMemberAddressEntries = (Redemption.AddressEntries) pAddressEntry.Members;
					foreach (Redemption.AddressEntry pMemberAddressEntry in pMemberAddressEntries)
					{
						iDisplayType = pMemberAddressEntry.DisplayType;
						iolDisplayType = (Outlook.OlDisplayType) iDisplayType;

						if (iolDisplayType == Outlook.OlDisplayType.olUser)
						{
							this.AddRecipient(pMemberAddressEntry,pRecipientType, pTransControlPart);
						}
						else if (iolDisplayType == Outlook.OlDisplayType.olDistList)
						{
							this.AddDistList(pMemberAddressEntry, pRecipientType, pTransControlPart);
						}
						else if (iolDisplayType == Outlook.OlDisplayType.olPrivateDistList)
						{
							this.AddDistList(pMemberAddressEntry, pRecipientType, pTransControlPart);
						}
					}

				}
				catch(Exception pException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, pException );
				}
			}
		#endregion

		#region DNT Highlighting Validation stuff

		/// <summary>
		/// Finds every anchor whose name starts with "talnolia" and that overlaps the selection:
		/// contains it, lies inside it, or crosses one end of it. Each match is highlighted, and is
		/// then unbookmarked and unstyled. Returns true when there was no overlap or every overlap
		/// was cleared, and false on any COM error.
		/// </summary>
		public bool ValidateDnt(mshtml.IHTMLTxtRange pRang ,  mshtml.IHTMLDocument2 pHtmlDoc ,  mshtml.IHTMLSelectionObject pSelection)
		{
			try
			{
				mshtml.IHTMLElementCollection	Anchor = pHtmlDoc.anchors ;
				mshtml.IHTMLBodyElement Bodyele = (mshtml.IHTMLBodyElement)pHtmlDoc.body ;
				mshtml.IHTMLTxtRange pRelRang = Bodyele.createTextRange();
				mshtml.IHTMLElement pEle = null;
				string HighlightLightColour = "#ff0000";
				int PerviousRang ;
				int Restore ;
				bool pVadatedBln = true ;
				// Matches are keyed 1, 2, 3 and so on, so the loops below can index them in order.
				Hashtable ValidFirts = new Hashtable();
				int firstValCount = 1;


				string Val ;

				foreach (mshtml.IHTMLElement pAnchor in Anchor)
				{
					Val = (string)pAnchor.getAttribute ("name",2) ;
					if (Val != null)
					{
						if (Val.StartsWith("talnolia"))
						{
							pRelRang.moveToElementText(pAnchor);
							// inRange on the anchor's range means the selection lies wholly inside
							// the anchor; the next test is the reverse, the anchor lying wholly
							// inside the selection.
							if (pRelRang.inRange(pRang))
							{
								pAnchor.style.background = HighlightLightColour;
								ValidFirts.Add(firstValCount, pAnchor);
								firstValCount++;
								pVadatedBln = false;
							}
							else
							{
								if (pRang.inRange(pRelRang))
								{
									pAnchor.style.background = HighlightLightColour;
									ValidFirts.Add(firstValCount,pAnchor);
									firstValCount++;
									pVadatedBln = false;
								}
								else
								{
									// compareEndPoints returns -1, 0 or 1. An anchor that starts
									// before the selection's end and ends after it crosses the
									// selection's end.
									PerviousRang = pRelRang.compareEndPoints("StartToEnd", pRang);
									Restore = pRelRang.compareEndPoints("EndToEnd", pRang);
									if (PerviousRang==-1 && Restore==1)
									{
										pAnchor.style.background = HighlightLightColour;
										ValidFirts.Add(firstValCount,pAnchor);
										firstValCount++;
										pVadatedBln = false;
									}
									else
									{
										// An anchor that starts before the selection's start and
										// ends after that start crosses the selection's start.
										PerviousRang = pRelRang.compareEndPoints("StartToStart", pRang);
										Restore = pRelRang.compareEndPoints("EndToStart", pRang);
										if (PerviousRang==-1 && Restore==1)
										{
											pAnchor.style.background = HighlightLightColour;
											ValidFirts.Add(firstValCount,pAnchor);
											firstValCount++;
											pVadatedBln = false;
										}
										else
										{
											// An anchor whose end coincides with the selection's
											// end also counts, provided its start is not at the
											// selection's end.
											PerviousRang = pRelRang.compareEndPoints("StartToEnd", pRang);
											if (PerviousRang != 0)
											{
												Restore = pRelRang.compareEndPoints("EndToEnd", pRang);
												if (Restore == 0)
												{
													pAnchor.style.background = HighlightLightColour;
													ValidFirts.Add(firstValCount,pAnchor);
													firstValCount++;
													pVadatedBln = false;
												}
												else
												{
													PerviousRang = pRelRang.compareEndPoints("StartToStart", pRang);
													if (Restore == 0)
													{
														pAnchor.style.background = HighlightLightColour;
														ValidFirts.Add(firstValCount,pAnchor);
														firstValCount++;
														pVadatedBln = false;
													}
													else
													{
														Restore = pRelRang.compareEndPoints("EndToStart", pRang);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				if (!pVadatedBln) 
				{
					// A fresh range is used because pRelRang was last moved onto whichever anchor
					// was examined last.
					pRelRang = Bodyele.createTextRange();
					
					for (int i = 1; i <= ValidFirts.Count; i++) 
					{
						mshtml.IHTMLElement element = (mshtml.IHTMLElement)ValidFirts[i];
						pEle = element;
						String innerHtml1 = pEle.innerHTML;
						pRelRang.moveToElementText(element);
						// UnBookmark on a range covering the anchor removes the anchor's bookmark
						// and leaves its text in place.
						pRelRang.execCommand("UnBookmark", false, "");
					}
					// All matches are unbookmarked before any style is removed, and the method
					// then reports success.
					pVadatedBln = true;
					for (int i = 1; i <= ValidFirts.Count; i++) 
					{
						mshtml.IHTMLElement element = (mshtml.IHTMLElement)ValidFirts[i];
						pEle = element;
						pEle.removeAttribute("style",0);
					}
				}
				return pVadatedBln;

			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the bookmark of every "talnolia" anchor that overlaps the selection, using the
		/// same overlap tests as ValidateDnt. The information box is shown only when the document
		/// has no anchors at all.
		/// </summary>
		public void RemoveDntThisIntance(mshtml.IHTMLTxtRange pRang ,  mshtml.IHTMLDocument2 pHtmlDoc ,  mshtml.IHTMLSelectionObject pSelection)
		{
			try
			{
				mshtml.IHTMLElementCollection	Anchor = pHtmlDoc.anchors ;
				mshtml.IHTMLBodyElement Bodyele = (mshtml.IHTMLBodyElement)pHtmlDoc.body ;
				mshtml.IHTMLTxtRange pRelRang = Bodyele.createTextRange();
				mshtml.IHTMLElement pEle = null;
				int PerviousRang ;
				int Restore ;
				bool pVadatedBln = true ;
				bool ValFound = false;
				Hashtable ValidFirts = new Hashtable();
				int firstValCount = 1;

				string Val ;

				foreach (mshtml.IHTMLElement pAnchor in Anchor)
				{
					// ValFound becomes true on the first anchor of any name.
					ValFound = true;
					Val = (string)pAnchor.getAttribute ("name",2) ;
					if (Val != null)
					{
						if (Val.StartsWith("talnolia"))
						{
							pRelRang.moveToElementText(pAnchor);
							if (pRelRang.inRange(pRang))
							{
								// Uses the same overlap tests as ValidateDnt but without painting;
								// matched anchors are only unbookmarked, and COM errors are
								// swallowed.
								ValidFirts.Add(firstValCount, pAnchor);
								firstValCount++;
								pVadatedBln = false;
							}
							else
							{
								if (pRang.inRange(pRelRang))
								{
									ValidFirts.Add(firstValCount,pAnchor);
									firstValCount++;
									pVadatedBln = false;
								}
                                else
								{
									PerviousRang = pRelRang.compareEndPoints("StartToEnd", pRang);
									Restore = pRelRang.compareEndPoints("EndToEnd", pRang);
									if (PerviousRang==-1 && Restore==1)
									{
										ValidFirts.Add(firstValCount,pAnchor);
										firstValCount++;
										pVadatedBln = false;
									}
									else
									{
										PerviousRang = pRelRang.compareEndPoints("StartToStart", pRang);
										Restore = pRelRang.compareEndPoints("EndToStart", pRang);
										if (PerviousRang==-1 && Restore==1)
										{
											ValidFirts.Add(firstValCount,pAnchor);
											firstValCount++;
											pVadatedBln = false;
										}
										else
										{
											PerviousRang = pRelRang.compareEndPoints("StartToEnd", pRang);
											if (PerviousRang != 0)
											{
												Restore = pRelRang.compareEndPoints("EndToEnd", pRang);
												if (Restore == 0)
												{
													ValidFirts.Add(firstValCount,pAnchor);
													firstValCount++;
													pVadatedBln = false;
												}
												else
												{
													PerviousRang = pRelRang.compareEndPoints("StartToStart", pRang);
													if (Restore == 0)
													{
														ValidFirts.Add(firstValCount,pAnchor);
														firstValCount++;
														pVadatedBln = false;
													}
													else
													{
														Restore = pRelRang.compareEndPoints("EndToStart", pRang);
													}
												}
											}

										}

									}

								}
							}
						}
					}
				}

				if (!pVadatedBln) 
				{
					pRelRang = Bodyele.createTextRange();
					for (int i = 1; i <= ValidFirts.Count; i++) 
					{
						mshtml.IHTMLElement element = (mshtml.IHTMLElement)ValidFirts[i];
						pEle = element;
						String innerHtml1 = pEle.innerHTML;
						pRelRang.moveToElementText(element);
						pRelRang.execCommand("UnBookmark", false, "");
					}
				}
				if (ValFound == false)
				{
					MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_REMOVE_DNT_VALIDATION"),
						CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK ,MessageBoxIcon.Information) ;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Turns the highlight of all "talnolia" anchors on or off, following DNTHighLightSwitch.
		/// COM errors are ignored.
		/// </summary>
		public void HighLightDNTThisInstance(mshtml.IHTMLTxtRange pRang ,  mshtml.IHTMLDocument2 pHtmlDoc ,  mshtml.IHTMLSelectionObject pSelection)
		{
			try
			{
				mshtml.IHTMLElementCollection	Anchor = pHtmlDoc.anchors ;
				string HighlightLightColour = "#ff0000";
				string Val ;

				if (_DNTHighLightSwitch)
				{

					foreach (mshtml.IHTMLElement pAnchor in Anchor)
					{
						Val = (string)pAnchor.getAttribute ("name",2) ;
						if (Val != null)
						{
							if (Val.StartsWith("talnolia"))
							{
								pAnchor.style.background = HighlightLightColour;
							}
						}
					}
				}
				else
				{
					foreach (mshtml.IHTMLElement pAnchor in Anchor)
					{
						Val = (string)pAnchor.getAttribute ("name",2) ;
						if (Val != null)
						{
							if (Val.StartsWith("talnolia"))
							{
								// removeAttribute drops the whole style attribute, not only the
								// background, so any other inline style on these anchors is lost
								// as well.
								pAnchor.removeAttribute("style",0);
							}
						}
					}
				}

			}
			catch
			{
			}
		}

		#endregion

		#region Contect Recognition Members

		/// <summary>
		/// This procedure is used to  Extracts the list of recipient for whom the distribution list address is associated.
		/// </summary>
		private System.Collections.ArrayList GetDistListRecipients(Outlook.AddressEntry pAddressEntry, ref System.Collections.ArrayList pRecipientsEmailIdArray)
		{
			// Returns the display names of the list's direct members that are users; nested lists
			// are not expanded. Errors are logged and rethrown.
			Outlook.OlDisplayType pOlDisplayType ;
			System.Collections.ArrayList ORecipientsArray = new System.Collections.ArrayList();
			try
			{
				Outlook.AddressEntries pMemberAddressEntries = pAddressEntry.Members;
				foreach (Outlook.AddressEntry pMemberAddressEntry in pMemberAddressEntries)
				{
					pOlDisplayType = pMemberAddressEntry.DisplayType;

					if (pOlDisplayType == Outlook.OlDisplayType.olUser)
					{
						ORecipientsArray.Add(pMemberAddressEntry.Name);
					}
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException );
				throw pException;
			}
			return ORecipientsArray;
		}
		#endregion

		#region Product Validation Members

		/// <summary>
		/// Gate before the composer translation dialog. Activated Light users at or above
		/// MailsPerMonth, and unregistered users at or above TempRegisterRequestCount, get a
		/// warning dialog and no translation dialog; if they suppressed alerts, nothing is shown at
		/// all. Everyone else goes straight to OpenTranslationDlg. Example: an unregistered user
		/// with UsageCount 10 against a request count of 10 gets the warning.
		/// </summary>
		public void CheckUserProductLimit(int pWhatDialog, StructDelegates pStructDelegate, bool pIsComposerWindow)
		{
			CTransProductLimitRule pProduct;

			//The Actived user is Light User, so, the limit is mails per month up to the current Anniversary date.
			if (TransClientUser.IsActivatedUser)
			{
				if (TransClientUser.ProductType == EProductType.LIGHT)
				{
					pProduct = new CTransProductLimitRule(EProductType.LIGHT);
					if (TransClientUser.UsageCount >= pProduct.MailsPerMonth)
					{
						bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
						if (SuppressAlertMessages == false) //send suppress alert messages is false
						{
							string AnniversaryDateStr = CTransOutlookUtils.GetNextAnniversaryDate(TransClientUser.ActivationDate).ToShortDateString();

							CLightMonthlyQuotaExceededWarningDlg pLightMonthlyQuotaExceededWarningDlg = new CLightMonthlyQuotaExceededWarningDlg(AnniversaryDateStr);                    
		
							pLightMonthlyQuotaExceededWarningDlg.ShowDialog();
							// The dialog's suppression choice is stored back, so later attempts
							// can skip the alert.
							TransClientUser.SuppressAlertMessagesForOutlook = pLightMonthlyQuotaExceededWarningDlg.SuppressAlertMessages;
							pLightMonthlyQuotaExceededWarningDlg.Close();
							pLightMonthlyQuotaExceededWarningDlg.Dispose();
							return;
						}
					}
					else
					{
						OpenTranslationDlg(pWhatDialog, pStructDelegate, pIsComposerWindow); //No Product restrictions
						return;
					}
				}
				else
				{
					OpenTranslationDlg(pWhatDialog, pStructDelegate, pIsComposerWindow); //No Product restrictions
					return;
				}
			}
			else
			{
				pProduct = new CTransProductLimitRule (EProductType.LIGHT);
				if (TransClientUser.UsageCount >= pProduct.TempRegisterRequestCount) //UnRegistered User
				{
					bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
					if (SuppressAlertMessages == false) //send suppress alert messages is false
					{
						CUnRegUsrTrialPeriodWarningTranslateDlg pUnRegUsrTrialPeriodWarningTranslateDlg = new CUnRegUsrTrialPeriodWarningTranslateDlg();
		
						pUnRegUsrTrialPeriodWarningTranslateDlg.ShowDialog();
						TransClientUser.SuppressAlertMessagesForOutlook = pUnRegUsrTrialPeriodWarningTranslateDlg.SuppressAlertMessages;
						pUnRegUsrTrialPeriodWarningTranslateDlg.Close();
						pUnRegUsrTrialPeriodWarningTranslateDlg.Dispose();
						return ;
					}
				}
				else
				{
					OpenTranslationDlg(pWhatDialog, pStructDelegate, pIsComposerWindow); //No Product restrictions
				}
			}
		}

		/// <summary>
		/// Acts only for the two composer dialog codes; any other value does nothing. If the user
		/// confirms, the request is sent with the delegate's credentials when a delegate address is
		/// given, and with the current user's otherwise. The usage is then counted, and the limit
		/// alert is shown on the send that reaches the limit exactly. Exceptions are rethrown to
		/// the caller.
		/// </summary>
		public void OpenTranslationDlg(int pDialog, StructDelegates pStructDelegate, bool pIsComposerWindow)
		{
			try
			{
				if (pDialog == (int)EValidationDialog.VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_RIBBONER || pDialog == (int)EValidationDialog.VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_OFFICERIBBONER)
				{
					//Convert param pDialog to difined form and call the dialog 'CTransComposerTranslate'
					CTransComposerTranslate pTransMailTranslationDlg = new CTransComposerTranslate(TransClientUser, this, pDialog, pIsComposerWindow);
					pTransMailTranslationDlg.ShowDialog();

					//Check for user's selection to process this mail
					if (pTransMailTranslationDlg._ProcessMail)
					{
						//Prepare message for translation.
						string pEmailAddress;
						string pActivationCode;
						EProductType pProductType;

						//Select USD File if the logged user has another identity
						if(pStructDelegate.EMailAddressOfDelegate != null)
						{
							pEmailAddress = pStructDelegate.EMailAddressOfDelegate;
							pActivationCode = pStructDelegate.ActivationCodeOfDelegate;
							pProductType = pStructDelegate.ProductTypeOfDelegate;
						}
						else
						{
							pEmailAddress = TransClientUser.EmailAddress;
							pActivationCode = TransClientUser.ActivationCode;
							pProductType = TransClientUser.ProductType;
						}

						SendTranslateMailToCentralSite((CTransMailTranslationProperties)pTransMailTranslationDlg._lTransMsgProp, pEmailAddress, pActivationCode, pProductType);

						TransClientUser.Translate();
						//Display Usage End Alert Dialog, if User is Unregistered or Light user.
						if ((TransClientUser.IsActivatedUser == false) || (TransClientUser.IsLightUser == true))
						{
							CTransConfig pTransConfig = new CTransConfig(EProductType.LIGHT);
							//Check for Unregistered user
							if (TransClientUser.IsActivatedUser == false)
							{
								if (TransClientUser.UsageCount == pTransConfig.TempRegisterRequestCount)
								{
									CTransOutlookAddin.UsageCountOver();
								}
							}
							else
							{
								//Check for Light user
								if (TransClientUser.UsageCount == pTransConfig.MailsPerMonth)
								{
									CTransOutlookAddin.UsageCountOver();
								}
							}
						}
					} 
				}
			}
			catch (Exception pException)
			{
				throw pException;
			}
		}

		#endregion
		#region Message Reply, Reply All and Forward Handler


		/// <summary>
		/// Used to Handle The "To" Message Reply.
		/// </summary>
		public void MessageReply(object Object, ref bool CancelDefault)
		{
			MessageReplyForward(EMailAction.REPLY, Object, ref CancelDefault);
		}

		/// <summary>
		/// Used to Handle The "Reply To All" Message.
		/// </summary>
		public void MessageReplyAll(object Object, ref bool CancelDefault)
		{
			MessageReplyForward(EMailAction.REPLYALL, Object, ref CancelDefault);
		}

		/// <summary>
		/// Used to Handle The "Forward" Message.
		/// </summary>
		public void MessageForward(object Object, ref bool CancelDefault)
		{
			MessageReplyForward(EMailAction.FORWARD, Object, ref CancelDefault);
		}

		/// <summary>
		/// Replaces Outlook's response to a message that carries packed data with one made by this
		/// class. A separator line is placed at the top of this item's body so that the quoted text
		/// in the response carries it. The response is built with Reply, ReplyAll or Forward and
		/// given the action and EncryptedData, and Outlook's own response is cancelled and
		/// discarded. This item's body is restored and saved afterwards. Nothing happens when the
		/// service is off or the item has no packed data; errors are logged.
		/// </summary>
		private void MessageReplyForward(EMailAction MailAction, object Response, ref bool CancelDefault)
		{

			CTransTrace.WriteLine(this, "Function entry");
			
			try
			{
				if (TransClientUser.UseTranslationServiceForOutlook)
				{
					
					_TransFilter.ResetFirstFilteredState();

					//If Not New message then proceed....
					//Replier has reply the message?
					string pEncryptedData = EncryptedData ;
					if (pEncryptedData != null && pEncryptedData != "")
					{
						string Typedata = Body;
						string pExtraTypeData = "";

						string startbt = CTransOutlookUtils.GetResourceString("BODYSEPERATOR");
						Outlook.OlBodyFormat BodyFormat = this.BodyFormat;
						// A separator left from an earlier pass is removed and saved first, so the
						// one added below is the only copy.
						if (Typedata.IndexOf(startbt) != -1 )
						{
							if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
							{
								Typedata = Typedata.Replace(startbt ,"");
								this.Body = Typedata;
							}
							else
							{
								Typedata = this.HTMLBody;
								Typedata = Typedata.Replace(startbt, "");
								this.HTMLBody = Typedata;
							}
							Save();
						}
	
						if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
						{
							// The body without any separator is kept, so this item can be restored
							// afterwards.
							pExtraTypeData = Typedata; 
	                        
							// Plain text: the separator and a blank line go before the existing
							// text. Example: "Hello" becomes the separator, CRLF, CRLF, "Hello".
							Typedata = startbt +  "\r\n\r\n" + Typedata ;

							this.Body = Typedata;
						}
						else
						{
                            pExtraTypeData = this.HTMLBody;
							CTransHTMLParser m_CTransHTMLParser = new CTransHTMLParser();
							m_CTransHTMLParser.Data = pExtraTypeData;
							CTransHTMLElement pBodyElement = m_CTransHTMLParser.GetElement("BODY", null);
							string bodystpart = "";
							// HTML: the separator is inserted as the first child of BODY, in a
							// paragraph for the Word editor and in a div otherwise, and the result
							// passes through SetSpecialChars before it is written back.
							if (CTransOffice.GetOutlookEditor() == EOutlookEditor.WORD)
							{
								bodystpart = "<P>" + startbt + "<BR></P>";
							}
							else
							{
								bodystpart = "<DIV>" + startbt + "<BR></DIV>";
							}
							pBodyElement.InsertAdjacentHTML("afterBegin", bodystpart);
							HTMLBody = CTransOutlookUtils.SetSpecialChars(m_CTransHTMLParser.Data);
						}

						CMailItem NewMailItem;

						if (MailAction == EMailAction.REPLY)
						{
							NewMailItem = (CMailItem)Reply();
						}
						else if (MailAction == EMailAction.REPLYALL)
						{
							NewMailItem = (CMailItem)ReplyAll();
						}
						else if (MailAction == EMailAction.FORWARD)
						{
							NewMailItem = (CMailItem)Forward();
						}
						else
						{
							NewMailItem = null;
						}

						// If no response was made, the body is restored and saved, and Outlook's
						// own response is not cancelled.
						if (NewMailItem == null)
						{
							if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
							{
								Body = pExtraTypeData;
							}
							else
							{
								HTMLBody = pExtraTypeData;
							}
							Save();
						}
						else
						{
							CInspector pInspector = NewMailItem.GetInspector;

							// Action and packed data are copied onto the new response, and
							// CancelDefault then suppresses Outlook's own response.
							NewMailItem.EMailAction = MailAction;
							NewMailItem.EncryptedData = pEncryptedData;
							CancelDefault = true;

							pInspector.Display(false);

							//Mark the response item, then discard it.
							Outlook.MailItem ResponseMailItem = (Outlook.MailItem)Response;
							string ReplyOrForwardEntryId = ResponseMailItem.EntryID;
							// Outlook's response is marked read, given the marker subject, saved
							// and deleted; its EntryID, taken before those steps, is passed to the
							// explorer.
							ResponseMailItem.UnRead = false;
							ResponseMailItem.Subject = "***Talnolia***";
							ResponseMailItem.Save();
							ResponseMailItem.Delete();
							// Recorded so that the explorer's clean-up removes the marked copy from Deleted Items.
							Connect.Addin.Application.ActiveExplorer().EntryID = ReplyOrForwardEntryId;
							// The COM reference is released at once rather than left to the
							// garbage collector.
							if (System.Runtime.InteropServices.Marshal.IsComObject(ResponseMailItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(ResponseMailItem);
							ResponseMailItem = null;

							//Restore the old body 
							if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
							{
								// The restore comes after the response was built, so the stored
								// message ends up without the separator.
								Body = pExtraTypeData;
							}
							else
							{
								HTMLBody = pExtraTypeData;
							}
							Save();

							if(MailAction == EMailAction.REPLY || MailAction == EMailAction.REPLYALL)
							{
								// Replies also get per-recipient languages loaded from the packed
								// data and saved on the new item.
								CTransSetLanguageForReplyMailRecipients pTransSetLanguageForReplyMailRecipients = new CTransSetLanguageForReplyMailRecipients(NewMailItem, pEncryptedData, true);
								pTransSetLanguageForReplyMailRecipients.LoadAndSaveRecipientProperties();
							}
						}
					}
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(EventLogEntryType.Error, pException );
			}

			CTransTrace.WriteLine(this, "Function exit");
		}
		#endregion
		

#region Static Members

		/// <summary>
		/// Runs for each new wrapper whose item has no EncryptedData. When the body holds two start
		/// markers, the text between them becomes EncryptedData. The markers and that text are
		/// removed from the visible body, in plain or HTML form, and the item is saved. Failures
		/// are logged unless the message is the server's refusal to allow changes.
		/// </summary>
		public static void PrepareTalnoliaMessage(Outlook.MailItem MailItem)
		{
			CTransTrace.WriteLine("Function entry");
			try
			{
				//Get Encrypted Data
				Redemption.SafeMailItem pSafeMailItem = new Redemption.SafeMailItemClass();
				pSafeMailItem.Item = MailItem;
				string Body = pSafeMailItem.Body;
				if (Body == null) 
				{
					Body = "";
				}

				//Check presence of beginning and ending tags
				//handle body tag splitting issue
				String v_Body = Body;
				String  TalnoliaBeginEncryptedTag = "<#TRANS_ENCRIPTED#>";
				// A mail program may break the marker across lines. Each replacement rejoins a
				// CRLF at one of the 18 positions inside the marker; for example, the marker
				// broken after "TRANS_" becomes whole again.
				v_Body = v_Body.Replace("<\r\n#TRANS_ENCRIPTED#>",  TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#\r\nTRANS_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#T\r\nRANS_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TR\r\nANS_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRA\r\nNS_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRAN\r\nS_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS\r\n_ENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_\r\nENCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_E\r\nNCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_EN\r\nCRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENC\r\nRIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCR\r\nIPTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCRI\r\nPTED#>", TalnoliaBeginEncryptedTag );
                v_Body = v_Body.Replace("<#TRANS_ENCRIP\r\nTED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCRIPT\r\nED#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCRIPTE\r\nD#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCRIPTED\r\n#>", TalnoliaBeginEncryptedTag );
				v_Body = v_Body.Replace("<#TRANS_ENCRIPTED#\r\n>", TalnoliaBeginEncryptedTag );

				
				Body = v_Body;

				// The quoted original-message block is removed before searching, so markers inside
				// it are not used.
				Body = RemoveTalnoliaTags(Body);

				int	startindex = Body.IndexOf(TalnoliaBeginEncryptedTag);
				if (startindex != -1)
				{
					// A second marker after the first is required; a lone marker leaves the item
					// unchanged.
					startindex = Body.IndexOf(TalnoliaBeginEncryptedTag, (startindex + TalnoliaBeginEncryptedTag.Length));
					if (startindex != - 1)
					{
						string Typedata = "";
						string l_Body = "";
						string Prefix = "";

						if (MailItem.BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
						{
							// Strip out Encryption Part
							startindex = Body.IndexOf(TalnoliaBeginEncryptedTag);
							// Example: "Hi", CRLF, marker, CRLF, "DATA", CRLF, marker, CRLF, "Bye"
							// gives Typedata CRLF "DATA" CRLF (trimmed when stored) and a body of
							// "Hi", CRLF, CRLF, "Bye".
							Typedata = Body.Substring(startindex + TalnoliaBeginEncryptedTag.Length);
							Prefix = Body.Substring(0, startindex);
							startindex = Typedata.IndexOf(TalnoliaBeginEncryptedTag);
							l_Body = Typedata;

							Typedata = Typedata.Substring(0,startindex);

							l_Body = l_Body.Substring(startindex +  TalnoliaBeginEncryptedTag.Length );
							Prefix += l_Body;

							//Set Email Body formated
							MailItem.Body = Prefix;
						}                        
						else
						{
							// The HTML branch reads HTMLBody again, so the line-break joins above
							// do not apply to it.
							Body = pSafeMailItem.HTMLBody; ;


							//Strip out Encryption Part
							Body = RemoveTalnoliaTags(Body);

							startindex = Body.IndexOf(TalnoliaBeginEncryptedTag);
							if (startindex == -1)
							{
								// If the raw marker is absent, the HTML-escaped form
								// "&lt;#TRANS_ENCRIPTED#&gt;" is searched instead, which is how
								// the marker appears when it arrived as text inside HTML.
								TalnoliaBeginEncryptedTag = TalnoliaBeginEncryptedTag.Replace("<" ,"&lt;");
								TalnoliaBeginEncryptedTag = TalnoliaBeginEncryptedTag.Replace(">" ,"&gt;");
								startindex = Body.IndexOf(TalnoliaBeginEncryptedTag);
							}
							Typedata = Body.Substring(startindex + TalnoliaBeginEncryptedTag.Length);
							Prefix = Body.Substring(0, startindex);
							startindex = Typedata.IndexOf(TalnoliaBeginEncryptedTag);
							l_Body = Typedata;
							Typedata = Typedata.Substring(0, startindex);
							// "<BR>" and "<br>" inside the block are removed so the stored base64
							// text is contiguous.
							Typedata = Typedata.Replace("<BR>", "");
							Typedata = Typedata.Replace("<br>", "");

							l_Body = l_Body.Substring(startindex + TalnoliaBeginEncryptedTag.Length );
							Prefix += l_Body;
                            
							// &amp; is unescaped again in the remaining HTML before it is written
							// back.
							Prefix = Prefix.Replace("&amp;","&");
							//Set Email Body formated
							((Outlook._MailItem)MailItem).HTMLBody = Prefix;
						}

						CTransOutlookAddin pTransOutlookAddin = Connect.Addin.TransOutlookAddin;
						//Set Encrypted Data
						CMAPI.MAPIProperty oj = (CMAPI.MAPIProperty)pTransOutlookAddin.MAPI.CreateProperty(((Outlook._MailItem)MailItem).MAPIOBJECT, "EncryptedData", CMAPI.EPropertyType.STRING);
						// Stored trimmed. The subject write and the save then persist the new
						// property and the shortened body.
						oj.Value = Typedata.Trim();
						((Outlook._MailItem)MailItem).Subject = ((Outlook._MailItem)MailItem).Subject;
						
						((Outlook._MailItem)MailItem).Save();
						
					}
				}
			}
			catch (Exception pException)
			{
				if (String.Compare(pException.Message, CONST_HTTP_MESSAGE_SERVER_MODIFY, true) != 0) //not to raise event by 'Item_Open' fired from meeting acceptance or declining mails.
				{
					CTransEvents.Log(EventLogEntryType.Error, pException);
				}
			}
			CTransTrace.WriteLine("Function exit");
		}

		/// <summary>
		/// Removes the first quoted original-message block, trying the phrase pair before the
		/// star-marker pair. A null or empty input, or one containing neither start phrase, is
		/// returned unchanged. Errors are logged and the input is returned as it was.
		/// </summary>
		public static string RemoveTalnoliaTags(string BodyPart)
		{
			int BeginTagIndex1 = -1;
			int EndTagIndex1 = - 1;
			
			try
			{
				if (BodyPart != null && BodyPart != "")
				{
					BeginTagIndex1 = BodyPart.IndexOf("Beginning of the original message");
					
					// The removed length ends at the found end phrase plus the length of that
					// end phrase, less one.
					if (BeginTagIndex1 != -1)
					{
						EndTagIndex1 = BodyPart.IndexOf("End of the original message",BeginTagIndex1) + "End of the original message".Length-1;
					}
					else
					{
						BeginTagIndex1 = BodyPart.IndexOf("******Start TALNOLIA******");
						if (BeginTagIndex1 != -1)
						{
							EndTagIndex1 = BodyPart.IndexOf("******End TALNOLIA******",BeginTagIndex1) + "******End TALNOLIA******".Length-1;
						}
					}

					if (BeginTagIndex1 != -1)
					{
						// Example: in "A Beginning of the original message X End of the original
						// message B", the start is at 2 and EndTagIndex1 points at the last 'e' of
						// the end phrase, so both phrases and the text between them go, leaving "A
						// B".
						int Length= EndTagIndex1 - BeginTagIndex1 + 1;
						BodyPart = BodyPart.Remove(BeginTagIndex1,Length) ;
					}

				}

			}
			catch (Exception pException)
			{
				CTransEvents.Log(EventLogEntryType.Error, pException );
			}

			return BodyPart;
		}

		#endregion

		#region Encrypt And Decrypting Body Parts

		/// <summary>
		/// Send-time version of the packet builder. It extends any packet in EncryptedData and adds
		/// a control part with the action and options from the message properties, its recipients,
		/// and its attachments unless translating. It then adds subject and body parts and wraps
		/// the base64 result between two markers, as PrepareMessageBodyForTranslate does. Unlike
		/// that method, it never empties the body for sent items.
		/// </summary>
		internal string PrepareMessageBody(CTransMessageProperties pTransMessageProperties, string pBody, long pSize, string pContentType, ETransActionType pTransActionType, CTransClientUser pTransClientUser)
		{
			string retstr;

			//This tag is to get the correct encrpted data and removing them from the body.
			string EncryptedBodyBegin = "<#TRANS_ENCRIPTED#>";

			try
			{
				//Prepare Body Part
				CTransMessagePacker pTransMessagePacker;

				CTransEncryption pTransEncryption = new CTransEncryption () ;

				//Create DON from encrypted data if exists
				string oxml = EncryptedData;
				if (oxml == null || oxml == "")
				{
					pTransMessagePacker = new CTransMessagePacker ();
				}
				else
				{
					string strxml = pTransEncryption.DecryptBase64(oxml);
					strxml = CTransOutlookUtils.ReplaceJunkChars(strxml);
					pTransMessagePacker = new CTransMessagePacker (strxml);
				}

				XmlDocument pXmlDocument = pTransMessagePacker.GetDocumentElement();
				CTransControlPart pTransControlPart = new CTransControlPart (pXmlDocument);
				string pID                          = pTransMessagePacker.GetNextControlPartId().ToString();
				pTransControlPart.Id                = pID;
				pTransControlPart.SourceLanguage    = pTransMessageProperties.SourceLanguage  ;                             // Content Language

				// Action codes: NEW and any unlisted type give "0", REPLY "1", FORWARD "2",
				// TRANSLATE "3" and TRANSLATIONCHECK "4".
				string actionType = "0";

				if (pTransActionType == ETransActionType.REPLY)
				{
					actionType = "1";
				}
				else if (pTransActionType == ETransActionType.FORWARD)
				{
					actionType = "2";
				}
				else if (pTransActionType == ETransActionType.TRANSLATE)
				{
					actionType = "3";
				}
				else if (pTransActionType == ETransActionType.TRANSLATIONCHECK)
				{
					actionType = "4";
				}

				string reDirection = "1";	//at least try to re-direct this as we don't know the translatoin server is a Redirector or not
				GeneralOptions pGeneralOptions = new GeneralOptions();
				pGeneralOptions.ActionType  = actionType;
				pGeneralOptions.ReDirection = reDirection;
				pGeneralOptions.SourceLanguage          = pTransMessageProperties.SourceLanguage;
				pGeneralOptions.TranslateSubjectFlag	= (pTransMessageProperties.TranslateSubjectFlag?"1":"0");
				pGeneralOptions.DSDID                   = "";
				if(pTransMessageProperties.DictionaryProfile != null && pTransMessageProperties.DictionaryProfile != "")
				{
					//Get the selected dictionary for filtering
					CDictionaryProfile pDictionaryProfile = new CDictionaryProfile();
					// The profile name is turned into dictionary ids for this user's address.
					pGeneralOptions.TSDID               = pDictionaryProfile.GetProfileDictionaries(pTransClientUser.EmailAddress, pTransMessageProperties.DictionaryProfile);
				}
				else
				{
					pGeneralOptions.TSDID = "";
				}
				pGeneralOptions.AllowAlternateFlag		= (pTransMessageProperties.AllowAlternateFlag?"1":"0");
				pGeneralOptions.Formality				= (pTransMessageProperties.Formality?"1":"0");
				pGeneralOptions.TranslateOnlyNewBlock	= (pTransMessageProperties.TranslateOnlyNewBlock?"1":"0");

				pTransControlPart.AddGeneralOptions(pGeneralOptions);

				CTransOutlookUtils.AddRecipients(pTransMessageProperties, pTransControlPart);
				// Attachments are packed only for ordinary sends, not for translate or
				// translation-check requests.
				if(pTransActionType != ETransActionType.TRANSLATE && pTransActionType != ETransActionType.TRANSLATIONCHECK)
				{
					CTransOutlookUtils.AddAttachments(pTransMessageProperties, pTransControlPart , pTransClientUser);
				}

				XmlElement pXmlElement1 = pTransControlPart.GetControlPart();
				pTransMessagePacker.CreateControlPart(pXmlElement1);

				string SubjectStr = "";
				if (Subject != null)
				{
					SubjectStr = Subject;
				}

				// Subject Part
				CTransSubjectPart pTransSubjectPart = new CTransSubjectPart (pXmlDocument);
				pTransSubjectPart.ControlId			= pID;
				pTransSubjectPart.SourceLanguage	= pTransMessageProperties.SourceLanguage;                             // Content Language
				SubjectPart pSubjectPart = new SubjectPart();
				pSubjectPart.ContentLanguage    = pTransMessageProperties.SourceLanguage;
				pSubjectPart.Charset			= "utf-8";
				pSubjectPart.Size			    = CTransOutlookUtils.GetNumberOfWords(SubjectStr).ToString();   // For Subject, Always ignore semi-colexons.
				pSubjectPart.Subject			= SubjectStr;
				pTransSubjectPart.AddSubjectPart(pSubjectPart);

				XmlElement pXmlElement2         = pTransSubjectPart.GetSubjectPartGroup();
				pTransMessagePacker.CreateSubjectPartGroup(pXmlElement2);

				//Body Part
				CTransBodyPart pTransBodyPart = new CTransBodyPart (pXmlDocument);
				pTransBodyPart.ControlId           = pID;
				pTransBodyPart.SourceLanguage 	   = pTransMessageProperties.SourceLanguage;                             // Content Language
				BodyPart pBodyPart = new BodyPart();
				pBodyPart.ContentLanguage          = pTransMessageProperties.SourceLanguage;
				pBodyPart.ContentType              = pContentType;
				pBodyPart.Charset				   = "utf-8";
				pBodyPart.ContentTransferEncoding  = "";
				pBodyPart.ContentId				   = "";
				pBodyPart.Size					   = pSize.ToString();

				string m_espBody					 = pBody;
				// The body is cleaned in three steps: banner removal, removal of a quoted
				// original-message block, and removal of U+FEFF characters (zero-width no-break
				// space, also used as a byte-order mark).
				string RemBanner					 = CTransOutlookUtils.RemoveBannerFromBody(m_espBody);
				string RemBannerOutlook = RemoveTalnoliaTags(RemBanner); 
				pBodyPart.Body					   = RemBannerOutlook;
				pBodyPart.Body = pBodyPart.Body.Replace("\uFEFF", "");

				pTransBodyPart.AddBodyPart(pBodyPart);

				XmlElement pXmlElement3            = pTransBodyPart.GetBodyPartGroup();
				pTransMessagePacker.CreateBodyPartGroup   (pXmlElement3);

				string s = pTransMessagePacker.GetXML();
				s = pTransEncryption.EncryptBase64(s) ;

				string hortxt = "\r\n";
				if (pContentType == "text/html")
				{
					hortxt = "<br>";
				}

				
				retstr = "" ;
				retstr += hortxt ;
				retstr += EncryptedBodyBegin ;
				retstr += hortxt ;
				retstr += s;
				retstr += hortxt ;
				retstr += EncryptedBodyBegin ;
				retstr += hortxt ;
			}
			catch(Exception pException)
			{
				CTransEvents.Log(EventLogEntryType.Error, pException);
				throw pException ;
			}

			return retstr;
		}
		#endregion

      

		#region Event Flags and Options

		/// <summary>
		/// Shows the detected language of the given text in a message box. A result starting with
		/// "0x", in any case, is treated as a language id and localised. An id with no localised
		/// name, or any other result, shows the unknown-language box, and results other than "UNK"
		/// are also logged.
		/// </summary>
		internal void DetectLanguage(string pMailBody)
		{
			string logLanguage = "";
			string remBody = pMailBody;
			string msgbxmsg = "";
			string msgTitle = "";

			try
			{
				CALI pALI = new CALI();
				CTransLanguagePair mobjTransLanguage   = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);     //Set Language Pair
				
				logLanguage = pALI.DetermineTextLanguage(remBody);

				if(logLanguage.ToUpper().StartsWith ("0X"))
				{
					msgbxmsg = mobjTransLanguage.GetLocalisedLanguage(logLanguage);
					if(msgbxmsg != "")
					{
						msgTitle = CTransOutlookUtils.GetResourceString("MSGBX_LANG_DET");
						msgTitle = msgTitle.Replace("<#LANGUAGE#>",mobjTransLanguage.GetLocalisedLanguage(logLanguage));
						MessageBox.Show( msgTitle , CTransOutlookUtils.GetResourceString("MSGBX_INFO") , MessageBoxButtons.OK , MessageBoxIcon.Information);
					}
					else
					{
						msgTitle = CTransOutlookUtils.GetResourceString("MSGBX_LANG_UNK");
						MessageBox.Show( msgTitle , CTransOutlookUtils.GetResourceString("MSGBX_INFO") , MessageBoxButtons.OK , MessageBoxIcon.Information);
					}
				}
				else
				{
					msgTitle = CTransOutlookUtils.GetResourceString("MSGBX_LANG_UNK");
					MessageBox.Show( msgTitle , CTransOutlookUtils.GetResourceString("MSGBX_INFO") , MessageBoxButtons.OK , MessageBoxIcon.Information);
					if (logLanguage != "UNK")
					{
						CTransEvents.Log(EventLogEntryType.Information, "ALI Return = " + logLanguage.ToString() + ".");
					}
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(EventLogEntryType.Error, pException);
			}
		}

		/// <summary>
		/// This procedure is used to whether the message has been already submmited for translation.
		/// </summary>
		public bool IsMailFromTransServer()
		{
			// Maps the x-from-trans header to a yes or no. Values 0, ERROR_MAIL,
			// TALNOLIA_CHECKER_MAIL, SUBMITTED_MAIL, SUBMITTED_MAIL_FROMDRAFT and
			// CROSSED_MAIL_LIMIT count as service mail, while a missing header gives -1 and false.
			// Two of these values also trigger an action: the draft type is stored and saved, and
			// the limit type makes the add-in reload its client.
			bool MailFromTrans = false;
			try
			{
				EMailType MailType = (EMailType)GetTransHeaderField();
				if ((int)MailType == 0)
				{
					MailFromTrans = true;
				}
				else if (MailType == EMailType.ERROR_MAIL)
				{
					MailFromTrans = true;
				}
				else if (MailType == EMailType.TALNOLIA_CHECKER_MAIL)
				{
					MailFromTrans = true;
				}
				else if (MailType == EMailType.SUBMITTED_MAIL)
				{
					MailFromTrans = true;
				}
				else if (MailType == EMailType.SUBMITTED_MAIL_FROMDRAFT) 
				{
					//for the first time, this 'EMailType.SUBMITTED_MAIL_FROMDRAFT' pROPERTY only to be marked as a translation server mail
					MailFromTrans = true;
					MAPIPropertyMailType = MailType;
					Save();
				}
				else if (MailType == EMailType.CROSSED_MAIL_LIMIT)
				{
					//after sending 10 messages, to refresh the EncryptedData property value
					MailFromTrans = true;
					TransOutlookAddin.ReloadTransClient();
				}
				else
				{
					MailFromTrans = false;
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				throw pException;
			}

			return MailFromTrans;

		}


		#endregion
		#region Product Validation Helper Members

		/// <summary>
		/// Same gate as the overload above, but it passes the given mail item on to the
		/// OpenTranslationDlg overload that sends that item.
		/// </summary>
		public void CheckUserProductLimit(int pWhatDialog, StructDelegates pStructDelegate, CMailItem pMailItem)
		{
			CTransProductLimitRule pProduct;

			//The Actived user is Light User, so, the limit is mails per month up to the current Anniversary date.
			if (TransClientUser.IsActivatedUser)
			{
				if (TransClientUser.ProductType == EProductType.LIGHT)
				{
					pProduct = new CTransProductLimitRule(EProductType.LIGHT);
					if (TransClientUser.UsageCount >= pProduct.MailsPerMonth)
					{
						bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
						if (SuppressAlertMessages == false) //send suppress alert messages is false
						{
							string AnniversaryDateStr = CTransOutlookUtils.GetNextAnniversaryDate(TransClientUser.ActivationDate).ToShortDateString();

							CLightMonthlyQuotaExceededWarningDlg pLightMonthlyQuotaExceededWarningDlg = new CLightMonthlyQuotaExceededWarningDlg(AnniversaryDateStr);                    
		
							pLightMonthlyQuotaExceededWarningDlg.ShowDialog();
							TransClientUser.SuppressAlertMessagesForOutlook = pLightMonthlyQuotaExceededWarningDlg.SuppressAlertMessages;
							pLightMonthlyQuotaExceededWarningDlg.Close();
							pLightMonthlyQuotaExceededWarningDlg.Dispose();
							return;
						}
					}
					else
					{
						OpenTranslationDlg(pWhatDialog, pStructDelegate, pMailItem); //No Product restrictions
						return;
					}
				}
				else
				{
					OpenTranslationDlg(pWhatDialog, pStructDelegate, pMailItem); //No Product restrictions
					return;
				}
			}
			else
			{
				pProduct = new CTransProductLimitRule (EProductType.LIGHT);
				if (TransClientUser.UsageCount >= pProduct.TempRegisterRequestCount) //UnRegistered User
				{
					bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
					if (SuppressAlertMessages == false) //send suppress alert messages is false
					{
						CUnRegUsrTrialPeriodWarningTranslateDlg pUnRegUsrTrialPeriodWarningTranslateDlg = new CUnRegUsrTrialPeriodWarningTranslateDlg();
		
						pUnRegUsrTrialPeriodWarningTranslateDlg.ShowDialog();
						TransClientUser.SuppressAlertMessagesForOutlook = pUnRegUsrTrialPeriodWarningTranslateDlg.SuppressAlertMessages;
						pUnRegUsrTrialPeriodWarningTranslateDlg.Close();
						pUnRegUsrTrialPeriodWarningTranslateDlg.Dispose();
						return ;
					}
				}
				else
				{
					OpenTranslationDlg(pWhatDialog, pStructDelegate, pMailItem); //No Product restrictions
				}
			}
		}

		/// <summary>
		/// Like the other overload, except that the dialog is always told it is a composer window,
		/// the request is built from pMailItem, and exceptions are logged instead of rethrown.
		/// </summary>
		public void OpenTranslationDlg(int pDialog, StructDelegates pStructDelegate, CMailItem pMailItem)
		{
			try
			{
				if (pDialog == (int)EValidationDialog.VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_RIBBONER || pDialog == (int)EValidationDialog.VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_OFFICERIBBONER)
				{
					//Convert param pDialog to difined form and call the dialog 'CTransComposerTranslate'
					CTransComposerTranslate pTransMailTranslationDlg = new CTransComposerTranslate(TransClientUser, this, pDialog, true);
					pTransMailTranslationDlg.ShowDialog();

					//Check for user's selection to process this mail
					if (pTransMailTranslationDlg._ProcessMail)
					{
						//Prepare message for translation.
						string pEmailAddress;
						string pActivationCode;
						EProductType pProductType;

						//Select USD File if the logged user has another identity
						if(pStructDelegate.EMailAddressOfDelegate != null)
						{
							pEmailAddress = pStructDelegate.EMailAddressOfDelegate;
							pActivationCode = pStructDelegate.ActivationCodeOfDelegate;
							pProductType = pStructDelegate.ProductTypeOfDelegate;
						}
						else
						{
							pEmailAddress = TransClientUser.EmailAddress;
							pActivationCode = TransClientUser.ActivationCode;
							pProductType = TransClientUser.ProductType;
						}

						//Override the function to support 'CMailItem'
						SendTranslateMailToCentralSite(pTransMailTranslationDlg._lTransMsgProp, pEmailAddress, pActivationCode, pProductType, pMailItem);

						TransClientUser.Translate();
						//Display Usage End Alert Dialog, if User is Unregistered or Light user.
						if ((TransClientUser.IsActivatedUser == false) || (TransClientUser.IsLightUser == true))
						{
							CTransConfig pTransConfig = new CTransConfig(EProductType.LIGHT);
							//Check for Unregistered user
							if (TransClientUser.IsActivatedUser == false)
							{
								if (TransClientUser.UsageCount == pTransConfig.TempRegisterRequestCount)
								{
									CTransOutlookAddin.UsageCountOver();
								}
							}
							else
							{
								//Check for Light user
								if (TransClientUser.UsageCount == pTransConfig.MailsPerMonth)
								{
									CTransOutlookAddin.UsageCountOver();
								}
							}
						}
					} 
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
			}
		}

		/// <summary>
		/// Sends the given mail item to the central site for translation.
		/// </summary>
		private void SendTranslateMailToCentralSite(CTransMailTranslationProperties pTransMessageProperties, string pEmailAddress, string pActivationCode, EProductType pProductType, CMailItem pMailItem)
		{
			// Sends the same request as the four-argument form, but built from pMailItem instead
			// of this item: its Sent state, body, subject and inspector decide the content. No
			// SetSpecialChars is applied, and in HTML, empty anchor names are replaced with a
			// fixed name in both the visible and the encoded body.
			CTransTrace.WriteLine(this, "Function entry");

			try
			{
				CTransConfig pTransConfig   = new CTransConfig(TransClientUser.ProductType);

				string CentralSiteMailID    = pTransConfig.CentralSiteMailID;
				string valcode              = "x-trans-validationcode";
				string emailadd             = "x-trans-emailaddress";
				string emailadd1            = "";

				emailadd1 = CTransOutlookUtils.GetValidationCode(pEmailAddress , pActivationCode , pProductType) ;
				CTransEncryption pTransEncryption = new CTransEncryption () ;
				emailadd1 = pTransEncryption.EncryptBase64(emailadd1) ;

				string stBody							= ""  ;
				string szMainBody						= "" ;
				string szEncoding						= "" ;
				string pMailContentType					= "text/plain" ;
				string pBodyStr							= "" ;
				string BeginingTalnoliaTag			= CTransOutlookUtils.GetResourceString("BODYSEPERATOR");

				bool ISsent = false;
				if (pMailItem.Sent == true)
				{
					ISsent = true;
				}

				Outlook.MailItem m_OutlookMailItemTrans;
				if (ISsent)
				{ 
					CTransOutlookUtils.ProgramaticForward = true ;
					m_OutlookMailItemTrans = ((Outlook._MailItem)pMailItem._MailItem).Forward();
					CTransOutlookUtils.ProgramaticForward = false ;

					m_OutlookMailItemTrans.Body = pMailItem.Body;
					m_OutlookMailItemTrans.Subject = pMailItem.Subject;
				}
				else
				{    
					m_OutlookMailItemTrans = (Outlook.MailItem)pMailItem.Copy();
				}

				Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
				BodyFormat = m_OutlookMailItemTrans.BodyFormat;

				stBody = pMailItem.Body;
				if (stBody == null)
				{
					stBody = "" ;
				}

				EMailAction eMailAction = EMailAction.NEW;
				int BeginingOfOriginalMessageStart;
				if (ISsent == false)
				{
					eMailAction = pMailItem.EMailAction;
					if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
					{
						BeginingOfOriginalMessageStart = stBody.IndexOf(BeginingTalnoliaTag);
						if (BeginingOfOriginalMessageStart != - 1)
							stBody = stBody.Substring(0, BeginingOfOriginalMessageStart); 
					}
				}

				long sendBodyCount = CTransOutlookUtils.GetNumberOfWords(stBody);

				if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
				{
					szMainBody = pMailItem.Body;
					if (szMainBody == null)
					{
						szMainBody = "";
					}
					
					szEncoding = szMainBody ;
					if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
					{
						BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
						if (BeginingOfOriginalMessageStart != -1)
						{
							szEncoding = szEncoding.Substring(0,BeginingOfOriginalMessageStart);
							szMainBody = szMainBody.Replace( BeginingTalnoliaTag, "" );
						}
					}							
					pBodyStr = PrepareMessageBodyForTranslate(pTransMessageProperties, szEncoding, sendBodyCount, pMailContentType);
					m_OutlookMailItemTrans.Body = szMainBody + pBodyStr;
				}                        
				else
				{
					pMailContentType = "text/html";
					szMainBody = pMailItem.HTMLBody;
					if (szMainBody == null)
					{
						szMainBody = "";
					}
					// Empty anchor names get a fixed name before the body is split;
					// SendMailToCentralSite applies the same replacement.
					szMainBody = szMainBody.Replace("<A NAME=\"\">", "<A NAME=\"Talnolia_DNT_RTF\">") ;
					szEncoding = szMainBody;
					if (eMailAction == EMailAction.REPLY || eMailAction == EMailAction.REPLYALL || eMailAction == EMailAction.FORWARD)
					{
						string isStrtHtml = szEncoding;
						szEncoding = szEncoding.Replace("\r\n", " ");
						BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
						if (BeginingOfOriginalMessageStart == -1 && pMailItem.GetInspector.EditorType == Outlook.OlEditorType.olEditorWord)
						{
							szEncoding = isStrtHtml;
							szEncoding = szEncoding.Replace("\r\n", " ");
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
						}
						if (BeginingOfOriginalMessageStart == -1 )
						{
							szEncoding = isStrtHtml;
							szEncoding = szEncoding.Replace("\r\n", " ");
							BeginingOfOriginalMessageStart = szEncoding.IndexOf (BeginingTalnoliaTag);
						}
						if (BeginingOfOriginalMessageStart != -1 )
						{
							szEncoding = szEncoding.Substring(0, BeginingOfOriginalMessageStart);
							szEncoding = szEncoding + "</body></html>";
							szMainBody = szMainBody.Replace(BeginingTalnoliaTag, "");
						}
					}
					pBodyStr = PrepareMessageBodyForTranslate(pTransMessageProperties, szEncoding, sendBodyCount, pMailContentType);
					m_OutlookMailItemTrans.HTMLBody = szMainBody + pBodyStr;
				}

				string dumSubject = m_OutlookMailItemTrans.Subject ;

				Redemption.SafeMailItem pSafeMailItem = new Redemption.SafeMailItemClass();
				pSafeMailItem.Item = m_OutlookMailItemTrans ;

				//Remove the recipients and Resolve Recipient to Talnolia Gateway
				int i ;
				for (i = pSafeMailItem.Recipients.Count ; i >= 1 ; i--)
				{
					pSafeMailItem.Recipients.Remove(1);
				}
				pSafeMailItem.Recipients.Add(CentralSiteMailID);

				pSafeMailItem.Recipients.ResolveAll();

				m_OutlookMailItemTrans.Subject = dumSubject ;

				int Tag_szEncryptedData ;
				Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", valcode);
				Tag_szEncryptedData |= 30;
				pSafeMailItem.set_Fields(Tag_szEncryptedData, emailadd1);                                                       //Validation Code

				string dummyStr = pEmailAddress ;
				dummyStr = pTransEncryption.EncryptBase64(dummyStr);

				Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", emailadd);
				Tag_szEncryptedData |= 30;
				pSafeMailItem.set_Fields(Tag_szEncryptedData, dummyStr);                                                        //Original Sender's eMail Address

				Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-transversion");
				Tag_szEncryptedData |= 30;
				pSafeMailItem.set_Fields(Tag_szEncryptedData, "2.1.9;1.1;2.0");
				if (ISsent == false)
				{
					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-drafts");
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, "1") ;                                                         //Drafts
				}

				m_OutlookMailItemTrans.Subject = m_OutlookMailItemTrans.Subject;

				//Send Translate Request
				m_OutlookMailItemTrans.DeleteAfterSubmit = true ;
				pSafeMailItem.Send();
				CTransOutlookUtils.DeliverNow() ;
			}
			catch(Exception pException)
			{
				CTransOutlookUtils.ProgramaticForward = false ;
				CTransEvents.Log(this, EventLogEntryType.Error, pException );
			}
			CTransTrace.WriteLine(this, "Function exit");
		}
		#endregion

		#region Send Mail Helpers

		/// <summary>
		/// This procedure is used to prepare the messages and send to central site for translation.
		/// </summary>
		private void SendMailToCentralSite(ref bool Cancel, CTransMessageProperties pTransMessageProperties, string pEmailAddress, string pActivationCode, EProductType pProductType)
		{
			CTransTrace.WriteLine(this , "Function entry");
			try
			{

				CTransConfig pTransConfig   = new CTransConfig(TransClientUser.ProductType);

				//Get the central site mail id for translation from the translation server (USD)
				string pCentralSiteMailID	= pTransConfig.CentralSiteMailID;
				string valcode              = "x-trans-validationcode";
				string emailadd             = "x-trans-emailaddress";
				string emailadd1            = "";

				//Encrypt Activation code here
				emailadd1 = CTransOutlookUtils.GetValidationCode(pEmailAddress , pActivationCode , pProductType) ;
				CTransEncryption pTransEncryption = new CTransEncryption () ;
				emailadd1 = pTransEncryption.EncryptBase64(emailadd1) ;

				string pMainBody						= "" ;
				string pBody							= "" ;
				string szEncoding						= "" ;
				string pMailContentType					= "text/plain" ;
				string pBodyStr							= "" ;
				string BeginingOfOriginalMessage		= CTransOutlookUtils.GetResourceString("BODYSEPERATOR");

				// Reply-all is packed as a reply; every action other than the three listed stays
				// NEW.
				ETransActionType pTransActionType = ETransActionType.NEW;
				if (_EMailAction == EMailAction.REPLY)
				{
					pTransActionType = ETransActionType.REPLY;
				}
				else if (_EMailAction == EMailAction.REPLYALL)
				{
					pTransActionType = ETransActionType.REPLY;
				}
				else if (_EMailAction == EMailAction.FORWARD)
				{
					pTransActionType = ETransActionType.FORWARD;
				}

				// With a non-SMTP recipient, a copy goes to the central address and this item is
				// left for Outlook to send as it is. Otherwise this item itself is readdressed,
				// and a post-item copy is filed as the sent record.
				if (pTransMessageProperties.NonSMTP)
				{
					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_PREPARE_MAIL_FOR_TRANSLATION);

					//Get the converted message as a copy of the original mail 
					CMailItem pTransMailItem = new CMailItem((Outlook.MailItem)this.Copy());
					// The copy is wrapped as a CMailItem, which hooks its events and may extract
					// packed data in its constructor; its To is replaced and its CC and BCC are
					// cleared.
					pTransMailItem.To = pCentralSiteMailID;
					pTransMailItem.CC = "";
					pTransMailItem.BCC = "";

					Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
					// SetSpecialChars is applied to this item after the copy was taken, but the
					// HTML body used below is read from this item, so it includes the conversion.
					if (GetInspector.EditorType == Outlook.OlEditorType.olEditorHTML)
					{
						SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_PROCESSING_CHARACTERS_FOR_TRANSLATION);
						this.HTMLBody = CTransOutlookUtils.SetSpecialChars (this.HTMLBody);
						Save();
					}

					BodyFormat		= pTransMailItem.BodyFormat;
					pMainBody		= pTransMailItem.Body;
					if (pMainBody == null)
					{
						pMainBody = "";
					}

					if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
					{
						int startindex = pMainBody.IndexOf(BeginingOfOriginalMessage);
						if (startindex != - 1)
							pMainBody = pMainBody.Substring(0, startindex); 
					}

					long SendBodyWordCount = CTransOutlookUtils.GetNumberOfWords(pMainBody);

					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						pBody = pTransMailItem.Body;
						if (pBody == null)
						{
							pBody = "";
						}
						szEncoding = pBody;
						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							int startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							if (startindex != -1)
							{
								szEncoding = szEncoding.Substring(0, startindex);
								pBody = pBody.Replace(BeginingOfOriginalMessage, "");
							}
						}

						// Encrypted Section:  Set Encrypted Data Part
						pBodyStr = PrepareMessageBody(pTransMessageProperties, szEncoding, SendBodyWordCount, pMailContentType, pTransActionType, TransClientUser);
						pTransMailItem.Body = pBody + pBodyStr;
					}
					else
					{
						pMailContentType = "text/html" ;
						// When the copy's plain body is empty, the HTML body is dropped and only
						// the packed block is sent.
						if (pMainBody == "")
						{
							pBody = pMainBody;
						}
						else
						{
							pBody = HTMLBody;
						}
						if (pBody == null)
						{
							pBody = "";
						}
						szEncoding = pBody;

						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							string iissStartHtml = szEncoding;
							szEncoding = szEncoding.Replace("\r\n", " ");
							int startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);

							if (startindex == -1 && _Inspector.EditorType == Outlook.OlEditorType.olEditorWord)
							{
								szEncoding = iissStartHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							}
							if (startindex == -1)
							{
								szEncoding = iissStartHtml;
								szEncoding = szEncoding.Replace("\r\n" + " ", " ");
								startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							}
							if (startindex != -1)
							{
								szEncoding = szEncoding.Substring(0, startindex);
								szEncoding = szEncoding + "</body></html>";
								pBody = pBody.Replace(BeginingOfOriginalMessage, "");
							}
						}

						//Send Encrypted Section:  Set Encrypted Data Part
						pBodyStr = PrepareMessageBody(pTransMessageProperties, szEncoding, SendBodyWordCount, pMailContentType, pTransActionType, TransClientUser);
						pTransMailItem.HTMLBody = pBody + pBodyStr;
					}

					// The copy is marked for deletion after submit and saved before the named
					// validation field is written and the copy is sent.
					pTransMailItem.DeleteAfterSubmit = true ;

					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_CAPTURING_INFORMATION_FOR_TRANSLATION);
					pTransMailItem.Save();

					Redemption.SafeMailItem pSafeMailItem = new Redemption.SafeMailItemClass();
					pSafeMailItem.Item = pTransMailItem;

					int Tag_szEncryptedData ;
					Tag_szEncryptedData = pSafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", valcode);
					Tag_szEncryptedData |= 30;
					pSafeMailItem.set_Fields(Tag_szEncryptedData, emailadd1);                                                       //Validation Code

					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_SENDING_MAIL_FOR_TRANSLATION);
					pSafeMailItem.Send();
					// DeliverNow pushes the queued copy out at once.
					MAPIUtils.DeliverNow(1, 0);
					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_MAIL_SENT_FOR_TRANSLATION);
					SendMailStatus.Close();
				}
				else
				{
					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_PREPARE_MAIL_FOR_TRANSLATION);

					Outlook.OlBodyFormat BodyFormat = Outlook.OlBodyFormat.olFormatPlain;
					if (_Inspector.EditorType == Outlook.OlEditorType.olEditorHTML)
					{
						SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_PROCESSING_CHARACTERS_FOR_TRANSLATION);
						this.HTMLBody = CTransOutlookUtils.SetSpecialChars (this.HTMLBody);
						Save();
					}

					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_CAPTURING_INFORMATION_FOR_TRANSLATION);
					BodyFormat		= this.BodyFormat;
					pMainBody		= Body;
					if (pMainBody != null)
					{
						// The body used for counting is trimmed here, unlike on the non-SMTP path.
						pMainBody = pMainBody.Trim();
					}
					if (pMainBody == null)
					{
						pMainBody = "";
					}

					if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
					{
						int startindex = pMainBody.IndexOf(BeginingOfOriginalMessage);
						if (startindex != - 1)
							pMainBody = pMainBody.Substring(0, startindex); 
					}

					long SendBodyWordCount = CTransOutlookUtils.GetNumberOfWords(pMainBody);

					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						pBody = Body;
						if (pBody == null)
						{
							pBody = "";
						}
						szEncoding = pBody;
						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							int startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							if (startindex != -1)
							{
								szEncoding = szEncoding.Substring(0, startindex);
								pBody = pBody.Replace(BeginingOfOriginalMessage, "");
							}
						}

						// Encrypted Section:  Set Encrypted Data Part
						pBodyStr = PrepareMessageBody(pTransMessageProperties, szEncoding, SendBodyWordCount, pMailContentType, pTransActionType, TransClientUser);
					}
					else
					{
						pMailContentType = "text/html" ;
						// A body that is empty after trimming is sent as plain text with zero
						// words, even when the item is HTML.
						if(pMainBody.Trim()=="")
						{
							pBody = pMainBody;
							SendBodyWordCount=0;
							pMailContentType = "text/plain";
						}
						else
						{
							pBody = HTMLBody;
						}
						if (pBody == null)
						{
							pBody = "";
						}

						//Replace to satisfy contect Recognition IE 5.5
						pBody = pBody.Replace("<A NAME=\"\">", "<A NAME=\"Talnolia_DNT_RTF\">") ;
						szEncoding = pBody;

						if (_EMailAction == EMailAction.REPLY || _EMailAction == EMailAction.REPLYALL || _EMailAction == EMailAction.FORWARD)
						{
							string iissStartHtml = szEncoding;
							szEncoding = szEncoding.Replace("\r\n", " ");
							int startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);

							if (startindex == -1 && _Inspector.EditorType == Outlook.OlEditorType.olEditorWord)
							{
								szEncoding = iissStartHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							}
							if (startindex == -1)
							{
								szEncoding = iissStartHtml;
								szEncoding = szEncoding.Replace("\r\n", " ");
								startindex = szEncoding.IndexOf(BeginingOfOriginalMessage);
							}
							if (startindex != -1)
							{
								szEncoding = szEncoding.Substring(0, startindex);
								szEncoding = szEncoding + "</body></html>";
								pBody = pBody.Replace(BeginingOfOriginalMessage, "");
							}
						}

						//Send Encrypted Section:  Set Encrypted Data Part
						pBodyStr = PrepareMessageBody(pTransMessageProperties, szEncoding, SendBodyWordCount, pMailContentType, pTransActionType, TransClientUser);
					}

					//Keep a copy of the sent message in the sent items folder.
					object pItem = Application.CreateItem(Outlook.OlItemType.olPostItem);
					// A post item is created and saved, then filled by copying this message into
					// it, so the folder given by SaveSentMessageFolder keeps the text the user
					// wrote while this message is rewritten and deleted after submit.
					Outlook.PostItem pPostItem = (Outlook.PostItem)pItem;
					pPostItem.Save();

					Redemption.SafeMailItem pSafePostItem = new Redemption.SafeMailItemClass();
					pSafePostItem.Item = pPostItem;
					// The icon index property named in the comment is cleared on the post item.
					pSafePostItem.set_Fields(0x10800003, null); //PR_ICON_INDEX

					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_SENDING_MAIL_FOR_TRANSLATION);
					_SafeMailItem.CopyTo(pSafePostItem);

					int pPropTag = 0x0C190102; //PR_SENDER_ENTRYID
					string pPropValue;
					Redemption.SafeCurrentUser pCurrentUser;
					DateTime pSubmitTime;
					try
					{
						// The sender id, sender name and the current UTC time as submit time are
						// stamped on the post so it shows who sent it and when. Cleanup runs even
						// if stamping fails.
						pCurrentUser = new Redemption.SafeCurrentUserClass();
						try
						{
							try
							{
								pPropValue = pCurrentUser.ID;
								pSafePostItem.set_Fields(pPropTag, pPropValue);

								pPropTag = 0x0C1A001E; //PR_SENDER_NAME
								pPropValue = pCurrentUser.Name;
								pSafePostItem.set_Fields(pPropTag, pPropValue);

								pPropTag = 0x00390040; //PR_CLIENT_SUBMIT_TIME
								pSubmitTime = DateTime.UtcNow;
								pSafePostItem.set_Fields(pPropTag, pSubmitTime);
							}
							catch (Exception pException)
							{
								CTransEvents.Log(this, EventLogEntryType.Error, pException);
							}
						}
						finally
						{
							pCurrentUser.Cleanup();
						}
					}
					catch (Exception pException)
					{
						CTransEvents.Log(this, EventLogEntryType.Error, pException);
					}

					string pCurrentUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
					// When sending for a delegate, the post also records the delegate's address as
					// the sent-representing address.
					if (pCurrentUserEmailAddress != pEmailAddress)
					{
						pPropTag = 0x0065001E; //PR_SENT_REPRESENTING_EMAIL_ADDRESS
						pPropValue = pEmailAddress;
						pSafePostItem.set_Fields(pPropTag, pPropValue);
					}

					string pSubject = Subject;
					pPostItem.Subject = pSubject;
					pPostItem.Save();
					// The post is moved to the folder this message would be saved to after
					// sending.
					pPostItem.Move(SaveSentMessageFolder);
					pPostItem = null;
					pSafePostItem = null;

					//Resolve Recipient to Talnolia Gateway
					int pRecipientsCount = Recipients.Count;
					// The count is taken before the loop, so index 1 is removed exactly that many
					// times.
					for (int i = 1; i <= pRecipientsCount; i++)
					{
						Recipients.Remove(1);
					}
					Recipients.Add(pCentralSiteMailID);
					Recipients.ResolveAll();

					// The subject is written back after the recipients resolve and again after the
					// named fields, so the original subject is kept.
					Subject = pSubject;

					int Tag_szEncryptedData ;
					Tag_szEncryptedData = _SafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", valcode);
					Tag_szEncryptedData |= 30;
					_SafeMailItem.set_Fields(Tag_szEncryptedData, emailadd1);                                                       //Validation Code

					string dummyStr = pEmailAddress;
					dummyStr = pTransEncryption.EncryptBase64(dummyStr);

					Tag_szEncryptedData = _SafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", emailadd);
					Tag_szEncryptedData |= 30;
					_SafeMailItem.set_Fields(Tag_szEncryptedData, dummyStr);                                                        //Original Sender's eMail Address

					//Add message As Message version
					Tag_szEncryptedData = _SafeMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-transversion");
					Tag_szEncryptedData |= 30;
					_SafeMailItem.set_Fields(Tag_szEncryptedData, "2.1.9;1.1;2.0");

					Subject = Subject;
					// Deleted after submit, so only the post item remains as the user's record of
					// the message.
					DeleteAfterSubmit = true;

					SendMailStatus.SetStatusText(frmSendMailStatus.MessageID.MESSAGE_MAIL_SENT_FOR_TRANSLATION);
					SendMailStatus.Close();

					// Body choice: plain text, or an HTML message with an empty body, goes into
					// Body. Otherwise HTMLBody gets the original HTML with the separator removed,
					// followed by the packed block.
					if (BodyFormat == Outlook.OlBodyFormat.olFormatPlain)
					{
						Body = pBody + pBodyStr;
					}
					else if (pMainBody.Trim() == "")
					{
						Body = pBody + pBodyStr;
					}
					else
					{
						HTMLBody = pBody + pBodyStr;
					}
					Save();
					// Outlook's own send then continues with this rewritten item, since Cancel is
					// left unchanged.
					_MailSentFlag = true;
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				if (SendMailStatus != null)
				{
					SendMailStatus.Close();
				}
				throw pException;
			}

			CTransTrace.WriteLine(this , "Function exit");
		}

		/// <summary>
		/// Validate composed mail for unregistered user.
		/// </summary>
		/// <param name="Cancel"> if true, the mail will be canceled.</param>
		/// <param name="pBody"> String contained in main body </param>
		/// <param name="pSubjectWordCount"> nmber of words in Subject</param>
		private bool ValidateMailForUnRegisteredUser(ref bool Cancel, string pBody, CTransMessageProperties pTransMessageProperties, long pSubjectWordCount)
		{
			CTransProductLimitRule	pProduct;
			long					unSentItemsCount		= 0;
			long					pCurrentWordCount		= 0;
			bool					pWordLimitValidBln		= false;
			bool					pIsAttachmentsBln		= false;
			long					pMaximumMailsAllowed	= 0;
			//Set Language Pair
			CTransLanguagePair		pTransLanguagePair		= new CTransLanguagePair(TransClientUser.LocalisationLanguageId);

			try
			{
				// An invalid user with alerts suppressed sends untranslated without a dialog.
				// Otherwise the dialog decides Cancel, the stored suppression choice and the
				// result.
				if (TransClientUser.IsValidUser == false)
				{
					bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
					if (SuppressAlertMessages == true)	//Suppress alert message to particular user
					{
						Cancel = false;
						return false;
					}
					CUnRegTrialPeriodWarningDlg pOutlookProductInVaildUserAlertDlg = new CUnRegTrialPeriodWarningDlg();                    
	
					pOutlookProductInVaildUserAlertDlg.ShowDialog();
					Cancel = pOutlookProductInVaildUserAlertDlg.Cancel;
					TransClientUser.SuppressAlertMessagesForOutlook = pOutlookProductInVaildUserAlertDlg.SuppressAlertMessages;
					return pOutlookProductInVaildUserAlertDlg.ProcessSendMail;
				}

				pProduct = new CTransProductLimitRule (TransClientUser.ProductType);

				if (pBody != null)
				{
					unSentItemsCount = CTransOutlookUtils.GetNumberOfWords(pBody);
				}

				unSentItemsCount = unSentItemsCount + pSubjectWordCount;
				pCurrentWordCount = unSentItemsCount;
				// Example: 180 body words plus 5 subject words give 185, which is valid against a
				// maximum of 200; 210 words would show the exceeded dialog.
				pWordLimitValidBln = pCurrentWordCount <= TransClientUser.MaximumSizeOfSentMails;

				pIsAttachmentsBln= Attachments.Count > 0;

				if (!pWordLimitValidBln) //The total number of words in the message body plus subject can't be greater than Unregistered users maximum number of words in a multi-line email.
				{
					CUnRegAmountOfTextExceededWarningDlg pOutlookAmountOfTextExceededDlg = new CUnRegAmountOfTextExceededWarningDlg(TransClientUser.MaximumSizeOfSentMails, pCurrentWordCount);
					pOutlookAmountOfTextExceededDlg.ShowDialog();
					Cancel = pOutlookAmountOfTextExceededDlg.Cancel;
					return pOutlookAmountOfTextExceededDlg.ProcessSendMail;
				}

				// Mails left after this one. Example: a request count of 10 and a usage count of 3
				// give 10 - 3 - 1 = 6.
				pMaximumMailsAllowed = pProduct.TempRegisterRequestCount - TransClientUser.UsageCount - 1;
                
				//Check for MultilingAttachment is required....
				bool HasMultiLingReq = pTransMessageProperties.RecipientMultipleTalnoliaRequired;

				// Dialog order: attachments with several target languages, then several languages,
				// then attachments alone, then the plain usage alert. Each path ends in a dialog
				// whose result decides the send.
				if (pIsAttachmentsBln)
				{
					if(HasMultiLingReq)
					{
						CUnRegMultiLanguagePlusAttachmentAlertDlg pOutlookMultiLanguagePlusAttachmentAlertDlg = new CUnRegMultiLanguagePlusAttachmentAlertDlg(pTransLanguagePair, pTransMessageProperties, pMaximumMailsAllowed, TransClientUser.SourceLanguageForOutlook);
						pOutlookMultiLanguagePlusAttachmentAlertDlg.ShowDialog();
						Cancel = pOutlookMultiLanguagePlusAttachmentAlertDlg.Cancel;
						return pOutlookMultiLanguagePlusAttachmentAlertDlg.ProcessSendMail;
					}
				}
				if(HasMultiLingReq) //In this state, if user is selected all invalid language pair then also this message will be displayed.
				{
					CUnRegMultiLanguageAlertDlg pOutlookMultiLanguageAlertDlg = new CUnRegMultiLanguageAlertDlg(pTransLanguagePair, pTransMessageProperties, pMaximumMailsAllowed, TransClientUser.SourceLanguageForOutlook);
					pOutlookMultiLanguageAlertDlg.ShowDialog();
					Cancel = pOutlookMultiLanguageAlertDlg.Cancel;
					return pOutlookMultiLanguageAlertDlg.ProcessSendMail;
				}
				if(pIsAttachmentsBln)
				{
					CUnRegAttachmentAlertDlg pOutlookAttachmentAlertDlg = new CUnRegAttachmentAlertDlg(pMaximumMailsAllowed);
					pOutlookAttachmentAlertDlg.ShowDialog();
					Cancel = pOutlookAttachmentAlertDlg.Cancel;
					return pOutlookAttachmentAlertDlg.ProcessSendMail;
				}

				CUnRegProductUsageAlertDlg pOutlookProductUsageAlertDlg = new CUnRegProductUsageAlertDlg(pMaximumMailsAllowed);
				pOutlookProductUsageAlertDlg.ShowDialog();
				Cancel = pOutlookProductUsageAlertDlg.Cancel;
				return pOutlookProductUsageAlertDlg.ProcessSendMail;
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				throw pException;
			}
		}

		/// <summary>
		/// Validate composed mail for light user.
		/// </summary>
		/// <param name="Cancel"> if true, the mail will be canceled.</param>
		/// <param name="pBody"> String contained in main body </param>
		/// <param name="pSubjectWordCount"> nmber of words in Subject</param>
		private bool ValidateMailForLightUser(ref bool Cancel, string pBody, CTransMessageProperties pTransMessageProperties, long pSubjectWordCount)
		{
			//Set Language Pair
			CTransLanguagePair pTransLanguagePair = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);

			try
			{
				//Invalid User presents in subscription has been expaired.
				if (TransClientUser.IsValidUser == false)
				{
					// For an invalid Light user, the monthly-quota dialog is shown unless alerts
					// are suppressed; in that case the mail goes out untranslated.
					bool SuppressAlertMessages = TransClientUser.SuppressAlertMessagesForOutlook;
					if (SuppressAlertMessages == true) //Suppress alert message to particular user
					{
						Cancel = false;
						return false;
					}

					//GetNextAnniversaryDate
					string AnniversaryDateStr = CTransOutlookUtils.GetNextAnniversaryDate(TransClientUser.ActivationDate).ToShortDateString();

					CLightMonthlyQuotaExceededWarningDlg pOutlookLightProductUsageAlertDlg = new CLightMonthlyQuotaExceededWarningDlg(AnniversaryDateStr);                    
	
					pOutlookLightProductUsageAlertDlg.ShowDialog();
					Cancel = pOutlookLightProductUsageAlertDlg.Cancel;
					TransClientUser.SuppressAlertMessagesForOutlook = pOutlookLightProductUsageAlertDlg.SuppressAlertMessages;
					return pOutlookLightProductUsageAlertDlg.ProcessSendMail;
				}

				new CTransProductLimitRule (TransClientUser.ProductType);

				long pUnsentItemsCount = 0;

				if (pBody!=null)
				{
					pUnsentItemsCount = CTransOutlookUtils.GetNumberOfWords(pBody);
				}

				pUnsentItemsCount += pSubjectWordCount;
				long pCurrentWordCount = pUnsentItemsCount;

				// Same word limit as for unregistered users: body words plus subject words against
				// MaximumSizeOfSentMails.
				bool pWordLimitValidBln = pCurrentWordCount <= TransClientUser.MaximumSizeOfSentMails;
				bool IsBinaryAttachment = Attachments.Count > 0;

				if (!pWordLimitValidBln) //The total number of words in the message body plus subject can't be greater than Unregistered users maximum number of words in a multi-line email.
				{
					CLightAmountOfTextExceededWarningDlg pOutlookLightAmountOfTextExceededDlg = new CLightAmountOfTextExceededWarningDlg(TransClientUser.MaximumSizeOfSentMails, pCurrentWordCount);
					pOutlookLightAmountOfTextExceededDlg.ShowDialog();
					Cancel = pOutlookLightAmountOfTextExceededDlg.Cancel;
					return pOutlookLightAmountOfTextExceededDlg.ProcessSendMail;
				}

				//Check for MultilingAttachment is required....
				bool HasMultiLingReq = pTransMessageProperties.RecipientMultipleTalnoliaRequired;
				// Same dialog order as for unregistered users but without the final usage alert.
				// When none applies, the method returns true and the mail is translated.
				if (IsBinaryAttachment)
				{
					if(HasMultiLingReq)
					{
						CLightMultiLanguagePlusAttachmentAlertDlg pOutlookLightMultiLanguagePlusAttachmentAlertDlg = new CLightMultiLanguagePlusAttachmentAlertDlg(pTransLanguagePair, pTransMessageProperties, TransClientUser.SourceLanguageForOutlook);
						pOutlookLightMultiLanguagePlusAttachmentAlertDlg.ShowDialog();
						Cancel = pOutlookLightMultiLanguagePlusAttachmentAlertDlg.Cancel;
						return pOutlookLightMultiLanguagePlusAttachmentAlertDlg.ProcessSendMail;
					}
				}
				if(HasMultiLingReq) //In this state, if user is selected all invalid language pair then also this message will be displayed.
				{
					CLightMultiLanguageAlertDlg pOutlookLightMultiLanguageAlertDlg = new CLightMultiLanguageAlertDlg(pTransLanguagePair, pTransMessageProperties, TransClientUser.SourceLanguageForOutlook);
					pOutlookLightMultiLanguageAlertDlg.ShowDialog();
					Cancel = pOutlookLightMultiLanguageAlertDlg.Cancel;
					return pOutlookLightMultiLanguageAlertDlg.ProcessSendMail;
				}
				if(IsBinaryAttachment)
				{
					CLightAttachmentAlertDlg pOutlookLightAttachmentAlertDlg = new CLightAttachmentAlertDlg();
					pOutlookLightAttachmentAlertDlg.ShowDialog();
					Cancel = pOutlookLightAttachmentAlertDlg.Cancel;
					return pOutlookLightAttachmentAlertDlg.ProcessSendMail;
				}
			}
				
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				throw pException;
			}
			return true;
		}

		/// <summary>
		/// Validate composed mail for professional user.
		/// </summary>
		/// <param name="Cancel"> if true, the mail will be canceled.</param>
		/// <param name="pBody"> String contained in main body </param>
		/// <param name="pSubjectWordCount"> nmber of words in Subject</param>
		private bool ValidateMailForProUser(ref bool Cancel, string pBody, CTransMessageProperties pTransMessageProperties, long pSubjectWordCount)
		{
			long    pUnsentItemsCount    = 0;
			long    pCurrentWordCount    = 0;

			try
			{
				new CTransProductLimitRule (TransClientUser.ProductType);

				if (pBody != null)
				{
					pUnsentItemsCount = CTransOutlookUtils.GetNumberOfWords(pBody);
				}
				long TotalAttachmentSize = pTransMessageProperties.TotalAttachmentSize;

				// Attachment size is added to the word count. Example: 300 body words, a
				// TotalAttachmentSize of 1200 and 4 subject words give 1504, compared against
				// MaximumSizeOfSentMails.
				pUnsentItemsCount = pUnsentItemsCount + TotalAttachmentSize;

				pUnsentItemsCount = pUnsentItemsCount + pSubjectWordCount;
				pCurrentWordCount = pUnsentItemsCount;

				bool pWordLimitValidBln;           //Total Body Text Amount Validation
				long AvailableUsedQuotaSize = TransClientUser.MaximumSizeOfSentMails;
				pWordLimitValidBln = pCurrentWordCount <= AvailableUsedQuotaSize;

				if (!pWordLimitValidBln) //The total number of words in the message body plus subject can't be greater than the maximum number of words in an email.
				{
					CProAmountOfTextExceededWarningDlg pOutlookProAmountOfTextExceededDlg = new CProAmountOfTextExceededWarningDlg(AvailableUsedQuotaSize, pCurrentWordCount);
					pOutlookProAmountOfTextExceededDlg.ShowDialog();
					Cancel = pOutlookProAmountOfTextExceededDlg.Cancel;
					return pOutlookProAmountOfTextExceededDlg.ProcessSendMail;
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				throw pException;
			}

			return true;
		}

		/// <summary>
		/// Validate composed mail for corporate user.
		/// </summary>
		/// <param name="Cancel"> if true, the mail will be canceled.</param>
		/// <param name="pBody"> String contained in main body </param>
		/// <param name="pSubjectWordCount"> nmber of words in Subject</param>
		private bool ValidateMailForCorpUser(ref bool Cancel, string pBody, CTransMessageProperties pTransMessageProperties, long pSubjectWordCount)
		{
			long    pUnsentItemsCount    = 0;
			long    pCurrentWordCount    = 0;

			try
			{
				new CTransProductLimitRule (TransClientUser.ProductType);

				if (pBody != null)
				{
					pUnsentItemsCount = CTransOutlookUtils.GetNumberOfWords(pBody);
				}
				long TotalAttachmentSize = pTransMessageProperties.TotalAttachmentSize;

				// Same measure as for Pro users; only the dialog class differs.
				pUnsentItemsCount = pUnsentItemsCount + TotalAttachmentSize;

				pUnsentItemsCount = pUnsentItemsCount + pSubjectWordCount;
				pCurrentWordCount = pUnsentItemsCount;

				bool pWordLimitValidBln;           //Total Body Text Amount Validation
				long AvailableUsedQuotaSize = TransClientUser.MaximumSizeOfSentMails;
				pWordLimitValidBln = pCurrentWordCount <= AvailableUsedQuotaSize;

				if (!pWordLimitValidBln) //The total number of words in the message body plus subject can't be greater than the maximum number of words in an email.
				{
					CCorpAmountOfTextExceededWarningDlg pOutlookCorpAmountOfTextExceededDlg = new CCorpAmountOfTextExceededWarningDlg(AvailableUsedQuotaSize, pCurrentWordCount);
					pOutlookCorpAmountOfTextExceededDlg.ShowDialog();
					Cancel = pOutlookCorpAmountOfTextExceededDlg.Cancel;
					return pOutlookCorpAmountOfTextExceededDlg.ProcessSendMail;
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException );
				throw pException;
			}

			return true;
		}

		/// <summary>
		/// This procedure is used to validate the mail Ids of SMTP recipients.
		/// </summary>
		private bool ValidateForCentralSiteMailIds(Redemption.SafeMailItem pSafeMailItem ,ref bool Cancel)
		{
			string pEmailId = null;
			bool pIsCentralSiteMailId = false;
			try
			{
				// Rejects a message addressed to a central-site mailbox. For a user recipient, a
				// box naming the address is shown; for a distribution list,
				// CheckCentralSiteMailIdForDistList shows one. Either way, Cancel is set and false
				// is returned. Unresolved recipients are skipped, and an error is logged and lets
				// the message through.
				int pRecipientsCount = pSafeMailItem.Recipients.Count;

				pIsCentralSiteMailId = false;
				foreach (Redemption.SafeRecipient pRecipient in pSafeMailItem.Recipients)
				{
					if (pRecipient != null && pRecipient.EntryID != null)
					{
						int iDisplayType = pRecipient.DisplayType;
						Outlook.OlDisplayType pOlDisplayType = (Outlook.OlDisplayType)iDisplayType;

						if (pOlDisplayType == Outlook.OlDisplayType.olUser)
						{
							pEmailId = pRecipient.Address;
							if (pEmailId == null)
							{
								continue;
							}

							pIsCentralSiteMailId = IsCentralSiteMailId(pEmailId);
							if (pIsCentralSiteMailId)
							{
								string msg =	CTransOutlookUtils.GetResourceString("MSGBX_INVALID_EMAILID");
								msg = msg.Replace("<#EMAIL_ID#>", pEmailId);

								CTransMessageBox pTransMessageBox = new CTransMessageBox(msg , CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"));
								pTransMessageBox.ShowDialog();
								
								Cancel = true;
								return false;
							}
						}
						else if (pOlDisplayType == Outlook.OlDisplayType.olDistList)
						{
							pIsCentralSiteMailId = CheckCentralSiteMailIdForDistList(pRecipient.AddressEntry);
							if (pIsCentralSiteMailId)
							{
								Cancel = true;
								return false;
							}
						}
						else if (pOlDisplayType == Outlook.OlDisplayType.olPrivateDistList)
						{
							pIsCentralSiteMailId = CheckCentralSiteMailIdForDistList(pRecipient.AddressEntry);
							if (pIsCentralSiteMailId)
							{
								Cancel = true;
								return false;
							}
						}
					}
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				return true ;
			}
			return true;
		}

		/// <summary>
		/// This procedure is used to validate the mail Ids of SMTP recipients in Distribution list.
		/// </summary>
		private bool CheckCentralSiteMailIdForDistList(Redemption.AddressEntry pAddressEntry)
		{
			// Walks the list recursively and stops at the first member that is a central mailbox;
			// an error or a list without members gives false.
			try
			{
				string pEmailId;
				bool pIsCentralSiteMailId = false;

				Redemption.AddressEntries pAddressEntries = (Redemption.AddressEntries) pAddressEntry.Members;
				if (pAddressEntries == null)
				{
					return false;
				}
				foreach (Redemption.AddressEntry pMemberAddressEntry in pAddressEntries)
				{
					int iDisplayType = pMemberAddressEntry.DisplayType;
					Outlook.OlDisplayType pOlDisplayType = (Outlook.OlDisplayType)iDisplayType;

					if (pOlDisplayType == Outlook.OlDisplayType.olUser)
					{
						pEmailId = pMemberAddressEntry.Address;
						if (pEmailId == null)
						{
							continue;
						}

						pIsCentralSiteMailId = IsCentralSiteMailId(pEmailId);
						if (pIsCentralSiteMailId)
						{
							string msg =	CTransOutlookUtils.GetResourceString("ERRMSG1_SENDMAIL") + pEmailId + CTransOutlookUtils.GetResourceString("ERRMSG2_SENDMAIL");
							MessageBox.Show(msg , CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION") , MessageBoxButtons.OK ,MessageBoxIcon.Information) ;
							return true ;
						}
					}
					else if (pOlDisplayType == Outlook.OlDisplayType.olDistList)
					{
						pIsCentralSiteMailId = CheckCentralSiteMailIdForDistList(pMemberAddressEntry);
						if (pIsCentralSiteMailId)
						{
							return true;
						}
					}
					else if (pOlDisplayType == Outlook.OlDisplayType.olPrivateDistList)
					{
						pIsCentralSiteMailId = CheckCentralSiteMailIdForDistList(pMemberAddressEntry);
						if (pIsCentralSiteMailId)
						{
							return true;
						}
					}
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				return false ;
			}
			return false;
		}


		/// <summary>
		/// Validate composed mail for central site mail id.
		/// </summary>
		/// <returns>returns true or false depend on site mail id is valid or not.</returns>
		private bool IsCentralSiteMailId(string pRecipientAddress)
		{
			try
			{
				// Exact comparison, ignoring case, against three fixed addresses and the
				// configured central address of the Light, Pro and Corp products. An address with
				// a display name or surrounding spaces does not match.
				pRecipientAddress = pRecipientAddress.ToLower() ;

				string MailId = "translation@mailhost.example" ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)
					return true ;

				MailId = "translation-checker@mailhost.example" ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)
					return true ;

				MailId = "admin@mailhost.example" ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)							//for local installtion
					return true ;

				CTransConfig pTransConfig = new CTransConfig(EProductType.LIGHT);
				MailId = pTransConfig.CentralSiteMailID ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)
					return true ;

				pTransConfig = new CTransConfig(EProductType.PRO);
				MailId = pTransConfig.CentralSiteMailID ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)
					return true ;

				pTransConfig = new CTransConfig(EProductType.CORP);
				MailId = pTransConfig.CentralSiteMailID ;
				MailId = MailId.ToLower() ;
				if (MailId == pRecipientAddress)
               		return true ;
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException );
				return false ;
			}

			return false ;
		}

		/// <summary>
		/// This procedure is used to check whether AttachmentTranslationRequired or not. 
		/// </summary>
		/// <returns>returns TRUE if Attachment require transalation. Otherwise FALSE.</returns>
		private bool AttachmentTranslationRequired(CTransMessageProperties pTransMessageProperties)
		{
			try
			{
				// True only if the item has attachments and a non-read-only entry in
				// TransAttachments is marked Translate; entries of other types are ignored.
				if(Attachments.Count ==  0)
				{
					return false;
				}
				
				if (pTransMessageProperties.TransAttachments == null)
				{
					return false;
				}
				foreach (object pTransAttachment in pTransMessageProperties.TransAttachments)
				{
					if (pTransAttachment is CTransAttachmentProperties)
					{
						CTransAttachmentProperties pTransAttachmentProperties = (CTransAttachmentProperties)pTransAttachment;

						if (pTransAttachmentProperties.ReadOnly == false)
						{
							if (pTransAttachmentProperties.Translate)
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException);
				return false;
			}
			return false;
		}

		/// <summary>
		/// This procedure is used to remove message user properties()
		/// </summary>
		private void RemoveUserProperties()
		{
			try
			{
				// Deletes the listed user properties only when the item has any, skipping each one
				// that is missing. Nothing is saved here, so the removal takes effect on the item
				// Outlook goes on to send.
				if (this.UserProperties.Count > 0)
				{
					Outlook.UserProperty pUserProperty = null;
					pUserProperty = UserProperties.Find("TransMailAction", true);
					if (pUserProperty != null)
					{
						pUserProperty.Delete();
					}

					pUserProperty = UserProperties.Find("EncryptedData", true);
					if (pUserProperty != null)
					{
						pUserProperty.Delete();
					}

					pUserProperty = UserProperties.Find("TransMailProperties", true);
					if (pUserProperty != null)
					{
						pUserProperty.Delete();
					}

					//TransSaved
					pUserProperty = UserProperties.Find("TransSaved", true);
					if (pUserProperty != null)
					{
						pUserProperty.Delete();
					}

					//TransSavedAlready
					pUserProperty = UserProperties.Find("TransSavedAlready", true);
					if (pUserProperty != null)
					{
						pUserProperty.Delete();
					}
				}
				// Uses the field rather than the EMailAction property, so the stored
				// TransMailAction is not consulted; any action other than NEW strips the
				// separator.
				if (_EMailAction != EMailAction.NEW)
				{
					RemoveBodySeperator();
				}
			}
			catch(Exception pException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, pException );
			}
		}
		#endregion
    }
}
