using System;

using MSOutlook = Microsoft.Office.Interop.Outlook;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Manages a collection of mail folders in Outlook
	/// </summary>
	public class CFolders : COutlookBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CFolders(MSOutlook.Folders Folders) : base(Folders)
		{
			Initialize();
		}

		/// <summary>
		/// This is the third finalizer in the chain. All of them call the same override, and only
		/// the first call releases anything.
		/// </summary>
		~CFolders()
		{
			Uninitialize();
		}

		/// <summary>
		/// Initializes the object
		/// </summary>
		private void Initialize()
		{
		}

		/// <summary>
		/// Unloads the object
		/// </summary>
		public override void Uninitialize()
		{
			if(_Folders != null)
			{
				base.Uninitialize();
			}
		}

		#region Properties
		/// <summary>
		/// Returns the number of items in the collection
		/// </summary>
		public int Count
		{
			get
			{
				return (int)GetProperty("Count");
			}
		}
		#endregion Properties

		#region Indexers

		/// <summary>
		/// Returns to us an object at the specific index
		/// </summary>
		public CMAPIFolder this[int Index]
		{
			get
			{
				object[] Args;
				// Outlook collections are 1-based while this indexer is 0-based. For example,
				// this[0] asks Item for 1, and Count - 1 is the last valid index.
				Args = new object[]{Index + 1};

				return new CMAPIFolder((MSOutlook.MAPIFolder)InvokeMethod("Item",Args));
			}
		}

		/// <summary>
		/// Returns to us an object at the specific name
		/// </summary>
		public CMAPIFolder this[string Name]
		{
			get
			{
				object[] Args;
				Args = new object[]{Name};

				// A string argument makes Item look the folder up by its name instead of by
				// position.
				return new CMAPIFolder((MSOutlook.MAPIFolder)InvokeMethod("Item",Args));
			}
		}
		#endregion Indexers

		/// <summary>
		/// Returns the encapsulated Folders object directly to the caller
		/// </summary>
		private object _Folders 
		{
			get 
			{
				return  NETObject;
			}
		}

		/// <summary>
		/// Returns the encapsulated NET object
		/// </summary>
		public MSOutlook.Folders NETFolders 
		{
			get 
			{
				return  (MSOutlook.Folders)NETObject;
			}
		}			
	}
}
