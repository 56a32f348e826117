/*
 * Wraps one Outlook folder on top of COutlookBase. It reads the folder's name through GetProperty
 * and exposes the underlying folder object.
 */
using System;

using MSOutlook = Microsoft.Office.Interop.Outlook;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Wraps one Outlook folder.
	/// </summary>
	public class CMAPIFolder : COutlookBase
	{
		public CMAPIFolder(MSOutlook.MAPIFolder Folder) : base(Folder)
		{
		}

		~CMAPIFolder()
		{
			// The finalizer releases the wrapped folder if Uninitialize was not called before.
			Uninitialize();
		}

		public override void Uninitialize()
		{
			// Skips the base release when NETObject is already null.
			if(NETObject != null)
			{
				base.Uninitialize();
			}
		}

		public string Name
		{
			get
			{
				return (string)GetProperty("Name");
			}
		}

		public MSOutlook.MAPIFolder NETFolder
		{
			get
			{
				return (MSOutlook.MAPIFolder)NETObject;
			}
		}
	}
}
