using System;

using MSOutlook = Microsoft.Office.Interop.Outlook;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Wraps the Outlook session (the MAPI namespace).
	/// </summary>
	public class CNameSpace : CNETObject
	{
		public CNameSpace(MSOutlook.NameSpace NameSpace) : base(NameSpace)
		{
		}

		~CNameSpace()
		{
			Uninitialize();
		}

		/// <summary>
		/// The profile's own user.
		/// </summary>
		public MSOutlook.Recipient CurrentUser
		{
			get
			{
				return (MSOutlook.Recipient)GetProperty("CurrentUser");
			}
		}

		/// <summary>
		/// The item with this entry ID, wrapped as CItem.CreateItem wraps it; a store ID of null
		/// searches the default store.
		/// </summary>
		public CItem GetItemFromID(string EntryID, object StoreID)
		{
			object Item = InvokeMethod("GetItemFromID", new object[]{EntryID, StoreID});
			if(Item == null)
			{
				return null;
			}
			return CItem.CreateItem(Item);
		}
	}
}
