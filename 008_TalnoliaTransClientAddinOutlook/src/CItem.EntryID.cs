using System;

namespace Talnolia.TransClient.Addin.Outlook
{
	public partial class CItem
	{
		/// <summary>
		/// The entry ID of an item wrapper or of an Outlook item, or null for an item never saved
		/// (or one that has none).
		/// </summary>
		public static string GetEntryID(object Item)
		{
			string EntryID = null;
			try
			{
				if (Item is CItem)
				{
					EntryID = ((CItem)Item).EntryID;
				}
				else if (Item != null)
				{
					EntryID = (string)Item.GetType().InvokeMember("EntryID", System.Reflection.BindingFlags.GetProperty, null, Item, null);
				}
			}
			catch (Exception)
			{
				EntryID = null;
			}
			return (EntryID == "") ? null : EntryID;
		}
	}
}
