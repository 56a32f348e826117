using System;
using System.Collections.Generic;
using System.Diagnostics;

using MSOutlook = Microsoft.Office.Interop.Outlook;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The wrappers of Outlook's inspector windows. CItem.GetInspector sets GET_INSPECTOR before it
	/// asks Outlook for an item's window, and then reads NEW_INSPECTOR, which the NewInspector
	/// handler sets once the new window's wrapper is in the list.
	/// </summary>
	public class CInspectors
	{
		[Flags]
		public enum EEventFlags : uint
		{
			NONE			= 0x00000000,
			GET_INSPECTOR	= 0x00000001,
			NEW_INSPECTOR	= 0x00000002
		}

		private MSOutlook.Inspectors _NETInspectors;
		private List<CInspector> _Inspectors;
		private CInspector _ActiveInspector;
		private EEventFlags _EventFlags;

		public CInspectors(MSOutlook.Inspectors Inspectors)
		{
			_NETInspectors = Inspectors;
			_Inspectors = new List<CInspector>();
			_ActiveInspector = null;
			_EventFlags = EEventFlags.NONE;
		}

		public void Initialize()
		{
			for (int Index = 1; Index <= _NETInspectors.Count; Index++)
			{
				Add(new CInspector(_NETInspectors[Index]));
			}
			_NETInspectors.NewInspector += new MSOutlook.InspectorsEvents_NewInspectorEventHandler(InspectorsEvents_NewInspectorEventHandler);
		}

		public void Uninitialize()
		{
			if (_NETInspectors != null)
			{
				_NETInspectors.NewInspector -= new MSOutlook.InspectorsEvents_NewInspectorEventHandler(InspectorsEvents_NewInspectorEventHandler);
				foreach (CInspector Inspector in _Inspectors.ToArray())
				{
					Inspector.Uninitialize();
				}
				_Inspectors.Clear();
				_ActiveInspector = null;
				_NETInspectors = null;
			}
		}

		/// <summary>
		/// A window opened for CItem.GetInspector gets no item wrapper of its own: the caller
		/// attaches its item to it.
		/// </summary>
		private void InspectorsEvents_NewInspectorEventHandler(MSOutlook.Inspector Inspector)
		{
			bool GetInspectorFlag = GetEventFlag(EEventFlags.GET_INSPECTOR);
			try
			{
				Add(new CInspector(Inspector, GetInspectorFlag));
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
			finally
			{
				if (GetInspectorFlag)
				{
					ResetEventFlag(EEventFlags.GET_INSPECTOR);
					SetEventFlag(EEventFlags.NEW_INSPECTOR);
				}
			}
		}

		private void Add(CInspector Inspector)
		{
			_Inspectors.Add(Inspector);
			_ActiveInspector = Inspector;
		}

		public int Count
		{
			get
			{
				return _Inspectors.Count;
			}
		}

		public MSOutlook.Inspectors NETInspectors
		{
			get
			{
				return _NETInspectors;
			}
		}

		/// <summary>
		/// The wrapper at that position (from 0), in the order the windows opened.
		/// </summary>
		public CInspector Item(int Index)
		{
			return _Inspectors[Index];
		}

		public CInspector ActiveInspector
		{
			get
			{
				return _ActiveInspector;
			}
		}

		/// <summary>
		/// The inspector activated last; only its commands act (its ActiveFlag).
		/// </summary>
		public void SetActiveInspector(CInspector Inspector)
		{
			if (_ActiveInspector != null && _ActiveInspector != Inspector)
			{
				_ActiveInspector.SetActiveFlag(false);
			}
			_ActiveInspector = Inspector;
			Inspector.SetActiveFlag(true);
		}

		/// <summary>
		/// Takes a closed inspector out; its commands no longer act (a Word mail's stay joined to Word's buttons).
		/// </summary>
		public void Remove(CInspector Inspector)
		{
			_Inspectors.Remove(Inspector);
			Inspector.SetActiveFlag(false);
			if (_ActiveInspector == Inspector)
			{
				_ActiveInspector = (_Inspectors.Count > 0) ? _Inspectors[_Inspectors.Count - 1] : null;
			}
		}

		/// <summary>
		/// While GET_INSPECTOR is set, NEW_INSPECTOR also reads as set when every Outlook window has
		/// its wrapper: Outlook gave the item's window that was open already, and no new one comes.
		/// </summary>
		public bool GetEventFlag(EEventFlags Flag)
		{
			if ((Flag & EEventFlags.NEW_INSPECTOR) != 0 && (_EventFlags & EEventFlags.NEW_INSPECTOR) == 0
				&& (_EventFlags & EEventFlags.GET_INSPECTOR) != 0 && _NETInspectors != null
				&& _Inspectors.Count >= _NETInspectors.Count)
			{
				ResetEventFlag(EEventFlags.GET_INSPECTOR);
				return true;
			}
			return (_EventFlags & Flag) != 0;
		}

		public void SetEventFlag(EEventFlags Flag)
		{
			_EventFlags |= Flag;
		}

		public void ResetEventFlag(EEventFlags Flag)
		{
			_EventFlags &= ~Flag;
		}
	}
}
