using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using MSOutlook = Microsoft.Office.Interop.Outlook;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The items selected in an explorer. The indexer gives each item's wrapper (made once, when
	/// the selection is taken); enumerating gives the Outlook items themselves.
	/// </summary>
	public class CSelection : CNETObject, IEnumerable
	{
		private CExplorer _Explorer;
		private List<CItem> _Items;

		public CSelection(MSOutlook.Selection Selection, CExplorer Explorer) : base(Selection)
		{
			_Explorer = Explorer;
			_Items = new List<CItem>();

			int Count = (int)GetProperty("Count");
			for (int Index = 1; Index <= Count; Index++)
			{
				_Items.Add(CItem.CreateItem(InvokeMethod("Item", new object[]{Index})));
			}
		}

		~CSelection()
		{
			Uninitialize();
		}

		/// <summary>
		/// Releases the item wrappers, unless an inspector still uses one.
		/// </summary>
		public override void Uninitialize()
		{
			if (_Items != null)
			{
				foreach (CItem Item in _Items)
				{
					if (Item._Inspector == null)
					{
						Item.Uninitialize();
					}
				}
				_Items = null;
			}
			_Explorer = null;
			base.Uninitialize();
		}

		public int Count
		{
			get
			{
				return (_Items == null) ? 0 : _Items.Count;
			}
		}

		/// <summary>
		/// The wrapper of the selected item at that position (from 0).
		/// </summary>
		public CItem this[int Index]
		{
			get
			{
				return _Items[Index];
			}
		}

		/// <summary>
		/// True when the other selection holds the same items in the same order (by entry ID).
		/// </summary>
		public bool SameItems(CSelection Other)
		{
			if (Other.Count != Count)
			{
				return false;
			}
			for (int Index = 0; Index < Count; Index++)
			{
				if (_Items[Index].EntryID != Other[Index].EntryID)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Shows each selected mail as it was received again (the first filter state).
		/// </summary>
		public void ResetFilterState()
		{
			if (_Items == null)
			{
				return;
			}
			foreach (CItem Item in _Items)
			{
				try
				{
					if (Item is CMailItem && ((CMailItem)Item).TransFilter != null)
					{
						((CMailItem)Item).ResetFirstFilteredState();
					}
				}
				catch (Exception e)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, e);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList Items = new ArrayList();
			if (_Items != null)
			{
				foreach (CItem Item in _Items)
				{
					Items.Add(Item.NETObject);
				}
			}
			return Items.GetEnumerator();
		}
	}
}
