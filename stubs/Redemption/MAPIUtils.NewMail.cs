// Stand-in for the new-mail notification of Redemption's MAPI utilities: each item that arrives in the Inbox of the
// Outlook stand-in (stubs/Outlook), as the host's transport delivers it, is handed to the NewMail handlers. Only what
// the Outlook add-in (008, CTransOutlookAddin) subscribes.
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
	public delegate void MAPIUtilsEvents_NewMailEventHandler(object Item);

	public partial class MAPIUtils
	{
		private MAPIUtilsEvents_NewMailEventHandler _NewMail;
		private Outlook.Items _Inbox;

		/// <summary>Raised with each item added to the Inbox while a handler is subscribed.</summary>
		public event MAPIUtilsEvents_NewMailEventHandler NewMail
		{
			add
			{
				if (_NewMail == null)
				{
					_Inbox = Outlook.Application.Current.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items;
					_Inbox.ItemAdd += _ItemAdd;
				}
				_NewMail += value;
			}
			remove
			{
				_NewMail -= value;
				if (_NewMail == null && _Inbox != null)
				{
					_Inbox.ItemAdd -= _ItemAdd;
					_Inbox = null;
				}
			}
		}

		private void _ItemAdd(object Item)
		{
			if (_NewMail != null)
			{
				_NewMail(Item);
			}
		}
	}
}
