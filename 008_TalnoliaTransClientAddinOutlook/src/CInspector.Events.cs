/*
 * Attaches and detaches this inspector wrapper's handlers to Outlook's inspector events and to the
 * class's own InspectorEvents_Open event. As with explorers, the ENABLED bit of _EventFlags makes
 * both methods do nothing when the events are already in the requested state. Each handler added
 * here needs its matching removal below.
 */
using System;

namespace Talnolia.TransClient.Addin.Outlook
{
	using Outlook = Microsoft.Office.Interop.Outlook;

	public partial class CInspector
	{
		/// <summary>
		/// Hooks the inspector window's events, and the items' Open notification, to the handlers
		/// above. ENABLED keeps them from being hooked twice.
		/// </summary>
		public void EnableEvents()
		{
			if ((_EventFlags & EEventFlags.ENABLED) == 0)
			{
				// The cast reaches the event members through Outlook's events interface instead of
				// the inspector type itself.
				Outlook.InspectorEvents_10_Event Events = (Outlook.InspectorEvents_10_Event)NETInspector;
				Events.Activate		+= new Outlook.InspectorEvents_10_ActivateEventHandler(InspectorEvents_ActivateEventHandler);
				Events.Deactivate	+= new Outlook.InspectorEvents_10_DeactivateEventHandler(InspectorEvents_DeactivateEventHandler);
				Events.Close		+= new Outlook.InspectorEvents_10_CloseEventHandler(InspectorEvents_CloseEventHandler);
				// InspectorEvents_Open belongs to this class, not to the Outlook interface, but it
				// follows the same ENABLED bit as the Outlook events.
				InspectorEvents_Open += new InspectorEvents_OpenEventHandler(InspectorEvent_OpenEventHandler);
				SetEventFlag(EEventFlags.ENABLED);
			}
		}

		public void DisableEvents()
		{
			if ((_EventFlags & EEventFlags.ENABLED) != 0)
			{
				Outlook.InspectorEvents_10_Event Events = (Outlook.InspectorEvents_10_Event)NETInspector;
				Events.Activate		-= new Outlook.InspectorEvents_10_ActivateEventHandler(InspectorEvents_ActivateEventHandler);
				Events.Deactivate	-= new Outlook.InspectorEvents_10_DeactivateEventHandler(InspectorEvents_DeactivateEventHandler);
				Events.Close		-= new Outlook.InspectorEvents_10_CloseEventHandler(InspectorEvents_CloseEventHandler);
				InspectorEvents_Open -= new InspectorEvents_OpenEventHandler(InspectorEvent_OpenEventHandler);
				ResetEventFlag(EEventFlags.ENABLED);
			}
		}
	}
}
