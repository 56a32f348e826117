/*
 * Wraps an Outlook item object and registers itself as a COM connection-point sink for the item's
 * events. Registration happens in the constructor through Initialize and SetupConnection. Each
 * incoming callback is passed to a raiser method, which calls the multicast delegate that other
 * code subscribes to through the public event accessors; handler exceptions are logged and not
 * passed back to Outlook. Uninitialize unadvises the sink. The class also keeps at most one linked
 * CInspector, which GetInspector and Attach/DetachInspector maintain. CreateItem picks a wrapper
 * subclass from the item's runtime type.
 */
using System;
using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	public partial class CItem : COutlookBase, IItemEvents
	{
		#region " Connection Point Connect/Disconnect "

		// Connection Point
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint ConnectionPoint = null;
		
		// Connection Point Cookie
		private int Cookie = 0;

		#endregion
		
		#region " ItemEvents interface "

		/// <summary>
		/// Set by the two-argument constructor or by AttachInspector, but only when empty. It is
		/// cleared by DetachInspector for the same instance and by Uninitialize.
		/// </summary>
		internal CInspector _Inspector;

		/// <summary>
		/// Each event has a private delegate field that backs a public event with explicit
		/// accessors. The handlers that take Cancel receive it by ref, so a value they set flows
		/// back to the COM caller.
		/// </summary>
		public delegate void ItemEvents_Event_ReadHandler();
		private ItemEvents_Event_ReadHandler ItemEvents_Event_Read_EventHandler;

		public delegate void ItemEvents_Event_WriteHandler(ref bool Cancel);
		private ItemEvents_Event_WriteHandler ItemEvents_Event_Write_EventHandler;

		public delegate void ItemEvents_Event_OpenHandler(ref bool Cancel);
		private ItemEvents_Event_OpenHandler ItemEvents_Event_Open_EventHandler;

		public delegate void ItemEvents_Event_CloseHandler(ref bool Cancel);
		private ItemEvents_Event_CloseHandler ItemEvents_Event_Close_EventHandler;

		public delegate void ItemEvents_Event_SendHandler(ref bool Cancel);
		private ItemEvents_Event_SendHandler ItemEvents_Event_Send_EventHandler;

		/// <summary>
		/// Outlook calls this sink through IDispatch, so the DispId value, not the method name,
		/// decides which callback lands here.
		/// </summary>
		[System.Runtime.InteropServices.DispId(61441)]
		public void Read()
		{
			ItemEvents_Event_Read();
		}

		[System.Runtime.InteropServices.DispId(61442)]
		public void Write(ref bool Cancel)
		{
			ItemEvents_Event_Write(ref Cancel);
		}

		[System.Runtime.InteropServices.DispId(61443)]
		public void Open(ref bool Cancel)
		{
			ItemEvents_Event_Open(ref Cancel);
		}

		[System.Runtime.InteropServices.DispId(61444)]
		public void Close(ref bool Cancel)
		{
			ItemEvents_Event_Close(ref Cancel);
		}

		[System.Runtime.InteropServices.DispId(61445)]
		public void Send(ref bool Cancel)
		{
			ItemEvents_Event_Send(ref Cancel);
		}

		#endregion

		#region " ReplyResponseItemEvents interface "

		public delegate void ItemEvents_Event_ReplyHandler(object Response, ref bool Cancel);
		private ItemEvents_Event_ReplyHandler ItemEvents_Event_Reply_EventHandler;

		public delegate void ItemEvents_Event_ReplyAllHandler(object Response, ref bool Cancel);
		private ItemEvents_Event_ReplyAllHandler ItemEvents_Event_ReplyAll_EventHandler;

		public delegate void ItemEvents_Event_ForwardHandler(object Response, ref bool Cancel);
		private ItemEvents_Event_ForwardHandler ItemEvents_Event_Forward_EventHandler;

		[System.Runtime.InteropServices.DispId(62566)]
		public void Reply(object Response, ref bool Cancel)
		{
			ItemEvents_Event_Reply(Response, ref Cancel);
		}

		[System.Runtime.InteropServices.DispId(62567)]
		public void ReplyAll(object Response, ref bool Cancel)
		{
			ItemEvents_Event_ReplyAll(Response, ref Cancel);
		}

		[System.Runtime.InteropServices.DispId(62568)]
		public void Forward(object Response, ref bool Cancel)
		{
			ItemEvents_Event_Forward(Response, ref Cancel);
		}

		#endregion

		#region " Connection Point Object Methods "

		// Setup Connection
		private void SetupConnection(object Item)
		{
			// The guard makes a second call a no-op, so the sink is never advised twice on one
			// item.
			if(Cookie == 0)
			{
				Guid guid = new Guid("{0006303A-0000-0000-C000-000000000046}");	// ItemEvents
				// The cast throws InvalidCastException if the wrapped object does not expose
				// IConnectionPointContainer. The constructor then fails.
				System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) Item;
				ConnectionPointContainer.FindConnectionPoint(ref guid, out ConnectionPoint);
				// Registers this object as the sink; from here on, Outlook calls Read, Write, Open
				// and the other callbacks on it.
				ConnectionPoint.Advise(this, out Cookie);
			}
		}

		// Remove Connection
		private void RemoveConnection()
		{
			// Skipped when not connected, so repeated calls from Uninitialize and the finalizer
			// are harmless.
			if(Cookie != 0)
			{
				ConnectionPoint.Unadvise(Cookie);
				ConnectionPoint = null;
				Cookie = 0;
			}
		}

		#endregion
		
		#region " Constructor, Destructor, Initialize, Uninitialize "

		public CItem(object Item) : base(Item)
		{
			Initialize();
		}

		public CItem(object Item, CInspector Inspector) : base(Item)
		{
			_Inspector = Inspector;
			Initialize();
		}

		/// <summary>
		/// When Uninitialize was not called explicitly, the finalizer still unadvises the sink.
		/// </summary>
		~CItem()
		{
			Uninitialize();
		}

		/// <summary>
		/// Resets both connection fields first so that the Cookie == 0 guard in SetupConnection
		/// lets the connection go ahead.
		/// </summary>
		private void Initialize()
		{
			ConnectionPoint	= null;
			Cookie = 0;

			SetupConnection(_Item);
		}

		/// <summary>
		/// Does nothing when no wrapped object is held. Otherwise it drops the inspector link, then
		/// unadvises before the base class tears down its own state.
		/// </summary>
		public override void Uninitialize()
		{
			if(_Item != null)
			{
				if(_Inspector != null)
				{
					_Inspector = null;
				}

				RemoveConnection();
				base.Uninitialize ();
			}
		}

		#endregion

		#region " Event Forwarders "

		/// <summary>
		/// Synchronized locks the instance during add and remove, so concurrent subscribe calls
		/// cannot lose a handler. Combine and Remove build a new invocation list. Removing a
		/// handler that is not present leaves the list unchanged, and removing the last one leaves
		/// null.
		/// </summary>
		public event ItemEvents_Event_ReadHandler ItemEvents_Event_Read_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Read_EventHandler = 
					(ItemEvents_Event_ReadHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Read_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Read_EventHandler = 
					(ItemEvents_Event_ReadHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Read_EventHandler, value);
			}
		}
	
		public event ItemEvents_Event_WriteHandler ItemEvents_Event_Write_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Write_EventHandler = 
					(ItemEvents_Event_WriteHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Write_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Write_EventHandler = 
					(ItemEvents_Event_WriteHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Write_EventHandler, value);
			}
		}

		public event ItemEvents_Event_OpenHandler ItemEvents_Event_Open_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Open_EventHandler = 
					(ItemEvents_Event_OpenHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Open_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Open_EventHandler = 
					(ItemEvents_Event_OpenHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Open_EventHandler, value);
			}
		}
	
		public event ItemEvents_Event_CloseHandler ItemEvents_Event_Close_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Close_EventHandler = 
					(ItemEvents_Event_CloseHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Close_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Close_EventHandler = 
					(ItemEvents_Event_CloseHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Close_EventHandler, value);
			}
		}
	
		public event ItemEvents_Event_SendHandler ItemEvents_Event_Send_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Send_EventHandler = 
					(ItemEvents_Event_SendHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Send_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Send_EventHandler = 
					(ItemEvents_Event_SendHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Send_EventHandler, value);
			}
		}

		public event ItemEvents_Event_ReplyHandler ItemEvents_Event_Reply_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Reply_EventHandler = 
					(ItemEvents_Event_ReplyHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Reply_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Reply_EventHandler = 
					(ItemEvents_Event_ReplyHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Reply_EventHandler, value);
			}
		}
	
		public event ItemEvents_Event_ReplyAllHandler ItemEvents_Event_ReplyAll_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_ReplyAll_EventHandler = 
					(ItemEvents_Event_ReplyAllHandler) System.Delegate.Combine(
					this.ItemEvents_Event_ReplyAll_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_ReplyAll_EventHandler = 
					(ItemEvents_Event_ReplyAllHandler) System.Delegate.Remove(
					this.ItemEvents_Event_ReplyAll_EventHandler, value);
			}
		}

		public event ItemEvents_Event_ForwardHandler ItemEvents_Event_Forward_Event
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.ItemEvents_Event_Forward_EventHandler = 
					(ItemEvents_Event_ForwardHandler) System.Delegate.Combine(
					this.ItemEvents_Event_Forward_EventHandler, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.ItemEvents_Event_Forward_EventHandler =
					(ItemEvents_Event_ForwardHandler) System.Delegate.Remove(
					this.ItemEvents_Event_Forward_EventHandler, value);
			}
		}

		#endregion

		#region " Event Raisers "

		/// <summary>
		/// The null check skips the call when nobody has subscribed. An exception from any handler
		/// is logged and swallowed, but handlers later in the invocation list are not called.
		/// </summary>
		public void ItemEvents_Event_Read()
		{
			try
			{
				if(ItemEvents_Event_Read_EventHandler != null)
				{
					ItemEvents_Event_Read_EventHandler();
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		
		/// <summary>
		/// All handlers share the same Cancel variable in subscription order, so each one sees the
		/// value the previous one left. Whatever is set when the list finishes, or when a handler
		/// throws, goes back to the caller.
		/// </summary>
		public void ItemEvents_Event_Write(ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Write_EventHandler != null)
				{
					ItemEvents_Event_Write_EventHandler(ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}

		public void ItemEvents_Event_Open(ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Open_EventHandler != null)
				{
					ItemEvents_Event_Open_EventHandler(ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		
		public void ItemEvents_Event_Close(ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Close_EventHandler != null)
				{
					ItemEvents_Event_Close_EventHandler(ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		

		public void ItemEvents_Event_Send(ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Send_EventHandler != null)
				{
					ItemEvents_Event_Send_EventHandler(ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		
		public void ItemEvents_Event_Reply(object Response, ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Reply_EventHandler != null)
				{
					ItemEvents_Event_Reply_EventHandler(Response, ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		
		public void ItemEvents_Event_ReplyAll(object Response, ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_ReplyAll_EventHandler != null)
				{
					ItemEvents_Event_ReplyAll_EventHandler(Response, ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}

		public void ItemEvents_Event_Forward(object Response, ref bool Cancel)
		{
			try
			{
				if(ItemEvents_Event_Forward_EventHandler != null)
				{
					ItemEvents_Event_Forward_EventHandler(Response, ref Cancel);
				}
			}
			catch(System.Exception e)
			{
				CTransEvents.Log(System.Diagnostics.EventLogEntryType.Error,e);
			}
		}
		#endregion

		public CApplication Application
        {
            get
            {
                return (Connect.Addin.Application);
            }
        }

        public virtual string EntryID
        {
            get
            {
				return((string) GetProperty("EntryID"));
            }
        }

		/// <summary>
		/// Relies on CInspectors setting NEW_INSPECTOR while Outlook builds an inspector during the
		/// GetInspector property read.
		/// </summary>
		public CInspector GetInspector
		{
			get
			{
				// Sets GET_INSPECTOR before asking Outlook for the item's inspector. If CInspectors
				// does not report NEW_INSPECTOR, the inspector already attached (or null) is returned.
				CInspectors oInspectorsEvents = Application.Inspectors;
				oInspectorsEvents.SetEventFlag(CInspectors.EEventFlags.GET_INSPECTOR);
				
				Microsoft.Office.Interop.Outlook.Inspector oInspector = (Microsoft.Office.Interop.Outlook.Inspector) GetProperty("GetInspector");
				if (oInspectorsEvents.GetEventFlag(CInspectors.EEventFlags.NEW_INSPECTOR) == false)
				{
					oInspectorsEvents.ResetEventFlag(CInspectors.EEventFlags.GET_INSPECTOR);
					return _Inspector;
				}

				CInspector oNewInspector;

				// When the wrapper count is smaller than the NETInspectors count, no wrapper is
				// taken. For example, counts of 2 and 3 return null, while counts of 3 and 3 take
				// Item(2).
				if(oInspectorsEvents.Count < oInspectorsEvents.NETInspectors.Count)
				{
					oNewInspector = null;
				}
				else
				{
					// The newest wrapper is taken to be the last one, at index Count - 1. It is
					// linked in both directions: the inspector gets this item, and this item keeps
					// the inspector only if it had none.
					oNewInspector = oInspectorsEvents.Item(oInspectorsEvents.Count - 1);
					oNewInspector.AttachItem(this);
					AttachInspector(oNewInspector);
				}
				return oNewInspector;
			}
		}

		public object MAPIOBJECT
		{
			get
			{
				return GetProperty("MAPIOBJECT");
			}
		}

        public virtual bool Saved
        {
            get
            {
				// An unboxing cast, so a null or non-bool property value throws instead of
				// returning false.
				return((bool)GetProperty("Saved"));
            }
        }

		public Microsoft.Office.Interop.Outlook.UserProperties UserProperties
        {
            get
            {
				return((Microsoft.Office.Interop.Outlook.UserProperties)GetProperty("UserProperties"));
			}
		}

		public virtual object Copy()
        {
			return(InvokeMethod("Copy", null));
		}

		public virtual void Save()
        {
			InvokeMethod("Save", null);
		}

        public virtual void SaveAs(string Path, object Type)
        {
			// The arguments are passed in the order Path, Type.
			InvokeMethod("SaveAs", new object[]{Path, Type});
        }

        /// <summary>
        /// An alias for the base class's NETObject. Initialize and Uninitialize read it.
        /// </summary>
        private object _Item
        {
            get
            {
                return (NETObject);
            }
        }

        /// <summary>
        /// The first non-null inspector wins; later calls with a different inspector do not replace
        /// it.
        /// </summary>
        public void AttachInspector(Talnolia.TransClient.Addin.Outlook.CInspector Inspector)
        {
            if (Inspector != null)
            {
                if (_Inspector == null)
                {
                    _Inspector = Inspector;
                }
            }
        }

        /// <summary>
        /// Clears the link only when the given inspector is the one held, so a detach from another
        /// inspector is ignored.
        /// </summary>
        public void DetachInspector(Talnolia.TransClient.Addin.Outlook.CInspector Inspector)
        {
            if (Inspector != null)
            {
                if (_Inspector != null)
                {
                    if (_Inspector == Inspector)
                    {
                        _Inspector = null;
                    }
                }
            }
        }

		/// <summary>
		/// Checks ContactItem before MailItem. Any other item, such as an AppointmentItem, becomes
		/// a plain CItem with no inspector.
		/// </summary>
		public static CItem CreateItem(object Item)
		{
			CItem oItem;

			if (Item is Microsoft.Office.Interop.Outlook.ContactItem)
            {
                oItem = new CContactItem((Microsoft.Office.Interop.Outlook.ContactItem)Item);
            }
            else if (Item is Microsoft.Office.Interop.Outlook.MailItem)
            {
                oItem = new CMailItem((Microsoft.Office.Interop.Outlook.MailItem)Item);
            }
            else
            {
                oItem = new CItem(Item, (Talnolia.TransClient.Addin.Outlook.CInspector)null);
            }
            return (oItem);
		}
	}
}
