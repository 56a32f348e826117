using System;

using MSOutlook = Microsoft.Office.Interop.Outlook;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Wraps one Outlook contact, shown in the explorer or in its own inspector.
	/// </summary>
	public class CContactItem : CItem
	{
		public CContactItem(MSOutlook.ContactItem ContactItem) : base(ContactItem)
		{
		}

		public CContactItem(MSOutlook.ContactItem ContactItem, CInspector Inspector) : base(ContactItem, Inspector)
		{
		}

		~CContactItem()
		{
			Uninitialize();
		}

		public string FullName
		{
			get
			{
				return (string)GetProperty("FullName");
			}
		}

		public MSOutlook.ContactItem NETContactItem
		{
			get
			{
				return (MSOutlook.ContactItem)NETObject;
			}
		}
	}
}
