/*
 * Keeps one CExplorer wrapper for each open Outlook explorer window and tracks which wrapper
 * counts as active. Initialize wraps the explorers already open and then listens for new ones.
 * Uninitialize undoes both and drops every wrapper. The active wrapper is set by Add,
 * SetActiveExplorer and Remove. The ActiveExplorer property falls back to the first wrapper when
 * none is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using MSOutlook = Microsoft.Office.Interop.Outlook;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The wrappers of Outlook's explorer windows. A new explorer gets its wrapper when Outlook
	/// opens it; a wrapper leaves the list when its explorer closes.
	/// </summary>
	public class CExplorers
	{
		private MSOutlook.Explorers _NETExplorers;
		private List<CExplorer> _Explorers;
		private CExplorer _ActiveExplorer;

		public CExplorers(MSOutlook.Explorers Explorers)
		{
			_NETExplorers = Explorers;
			_Explorers = new List<CExplorer>();
			_ActiveExplorer = null;
		}

		public void Initialize()
		{
			// Outlook collections start at index 1, so the loop runs from 1 to Count inclusive.
			for (int Index = 1; Index <= _NETExplorers.Count; Index++)
			{
				Add(_NETExplorers[Index]);
			}
			// Hooked after the open explorers are wrapped, so each explorer open at start gets its
			// wrapper from the loop.
			_NETExplorers.NewExplorer += new MSOutlook.ExplorersEvents_NewExplorerEventHandler(ExplorersEvents_NewExplorerEventHandler);
		}

		public void Uninitialize()
		{
			// A null _NETExplorers marks an object already uninitialized, so a second call does
			// nothing.
			if (_NETExplorers != null)
			{
				_NETExplorers.NewExplorer -= new MSOutlook.ExplorersEvents_NewExplorerEventHandler(ExplorersEvents_NewExplorerEventHandler);
				// The loop walks a copy, so it is not disturbed if the list changes while a
				// wrapper uninitializes.
				foreach (CExplorer Explorer in _Explorers.ToArray())
				{
					Explorer.Uninitialize();
				}
				_Explorers.Clear();
				_ActiveExplorer = null;
				_NETExplorers = null;
			}
		}

		private void ExplorersEvents_NewExplorerEventHandler(MSOutlook.Explorer Explorer)
		{
			// Exceptions are logged here rather than passed back into Outlook's event call.
			try
			{
				Add(Explorer);
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
		}

		private void Add(MSOutlook.Explorer Explorer)
		{
			CExplorer NewExplorer = new CExplorer(Explorer);
			_Explorers.Add(NewExplorer);
			// The first wrapper added becomes active until SetActiveExplorer names another one.
			if (_ActiveExplorer == null)
			{
				_ActiveExplorer = NewExplorer;
			}
		}

		public int Count
		{
			get
			{
				return _Explorers.Count;
			}
		}

		/// <summary>
		/// The explorer activated last, else the first one open.
		/// </summary>
		public CExplorer ActiveExplorer
		{
			get
			{
				// The fallback is stored, so it stays active until SetActiveExplorer or Remove
				// changes it.
				if (_ActiveExplorer == null && _Explorers.Count > 0)
				{
					_ActiveExplorer = _Explorers[0];
				}
				return _ActiveExplorer;
			}
		}

		/// <summary>
		/// The explorer activated last (its ActiveFlag).
		/// </summary>
		public void SetActiveExplorer(CExplorer Explorer)
		{
			// Only a different previous explorer loses its flag. Setting the same explorer again
			// leaves it flagged.
			if (_ActiveExplorer != null && _ActiveExplorer != Explorer)
			{
				_ActiveExplorer.SetActiveFlag(false);
			}
			_ActiveExplorer = Explorer;
			Explorer.SetActiveFlag(true);
		}

		public void Remove(CExplorer Explorer)
		{
			_Explorers.Remove(Explorer);
			if (_ActiveExplorer == Explorer)
			{
				// When the active explorer closes, the first remaining one takes over, or null
				// when none is left.
				_ActiveExplorer = (_Explorers.Count > 0) ? _Explorers[0] : null;
			}
		}
	}
}
