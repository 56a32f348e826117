/*
 * Attaches and detaches this explorer wrapper's handlers to Outlook's explorer events. The ENABLED
 * bit of _EventFlags records whether they are attached. So EnableEvents and DisableEvents can each
 * be called repeatedly, and only the first call after a change of state does anything. Every
 * handler added in EnableEvents has its matching removal in DisableEvents, and a new event hooked
 * in one must be added to the other.
 */
using System;

namespace Talnolia.TransClient.Addin.Outlook
{
	using Outlook = Microsoft.Office.Interop.Outlook;

	public partial class CExplorer
	{
		/// <summary>
		/// Hooks the explorer window's events to the handlers above. ENABLED keeps them from being
		/// hooked twice.
		/// </summary>
		public void EnableEvents()
		{
			// Tests only the ENABLED bit; other bits of _EventFlags do not affect the check.
			if ((_EventFlags & EEventFlags.ENABLED) == 0)
			{
				// The explorer is cast to the events interface because Outlook's Explorer type
				// also has Activate and Close methods, whose names clash with these events.
				Outlook.ExplorerEvents_10_Event Events = (Outlook.ExplorerEvents_10_Event)NETExplorer;
				Events.Activate				+= new Outlook.ExplorerEvents_10_ActivateEventHandler(ExplorerEvents_ActivateEventHandler);
				Events.Deactivate			+= new Outlook.ExplorerEvents_10_DeactivateEventHandler(ExplorerEvents_DeactivateEventHandler);
				Events.BeforeFolderSwitch	+= new Outlook.ExplorerEvents_10_BeforeFolderSwitchEventHandler(ExplorerEvents_BeforeFolderSwitchEventHandler);
				Events.Close				+= new Outlook.ExplorerEvents_10_CloseEventHandler(ExplorerEvents_CloseEventHandler);
				Events.FolderSwitch			+= new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(ExplorerEvents_FolderSwitchEventHandler);
				Events.SelectionChange		+= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(ExplorerEvents_SelectionChangeEventHandler);
				SetEventFlag(EEventFlags.ENABLED);
			}
		}

		public void DisableEvents()
		{
			if ((_EventFlags & EEventFlags.ENABLED) != 0)
			{
				Outlook.ExplorerEvents_10_Event Events = (Outlook.ExplorerEvents_10_Event)NETExplorer;
				// A new delegate for the same method on the same instance compares equal to the
				// one added, so this removes it.
				Events.Activate				-= new Outlook.ExplorerEvents_10_ActivateEventHandler(ExplorerEvents_ActivateEventHandler);
				Events.Deactivate			-= new Outlook.ExplorerEvents_10_DeactivateEventHandler(ExplorerEvents_DeactivateEventHandler);
				Events.BeforeFolderSwitch	-= new Outlook.ExplorerEvents_10_BeforeFolderSwitchEventHandler(ExplorerEvents_BeforeFolderSwitchEventHandler);
				Events.Close				-= new Outlook.ExplorerEvents_10_CloseEventHandler(ExplorerEvents_CloseEventHandler);
				Events.FolderSwitch			-= new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(ExplorerEvents_FolderSwitchEventHandler);
				Events.SelectionChange		-= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(ExplorerEvents_SelectionChangeEventHandler);
				// Cleared only after every handler is removed, so a later EnableEvents attaches
				// them again.
				ResetEventFlag(EEventFlags.ENABLED);
			}
		}
	}
}
