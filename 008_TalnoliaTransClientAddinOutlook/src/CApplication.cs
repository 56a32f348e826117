using System;
using System.Diagnostics;

using MSOutlook = Microsoft.Office.Interop.Outlook;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Wraps the Outlook application. Initialize starts the event sinking: every explorer and
	/// inspector, open now or opened later, gets its wrapper with its menus and events.
	/// </summary>
	public class CApplication : COutlookBase
	{
		private CExplorers _Explorers;
		private CInspectors _Inspectors;

		public CApplication(MSOutlook.Application Application) : base(Application)
		{
			_Explorers = null;
			_Inspectors = null;
		}

		~CApplication()
		{
			Uninitialize();
		}

		/// <summary>
		/// The inspectors come after the explorers, because a saved item's inspector takes its
		/// item wrapper from the active explorer's selection.
		/// </summary>
		public void Initialize()
		{
			CTransTrace.WriteLine(this, "Function entry");

			_Explorers = new CExplorers((MSOutlook.Explorers)GetProperty("Explorers"));
			_Inspectors = new CInspectors((MSOutlook.Inspectors)GetProperty("Inspectors"));
			_Explorers.Initialize();
			_Inspectors.Initialize();

			CTransTrace.WriteLine(this, "Function exit");
		}

		public override void Uninitialize()
		{
			try
			{
				if (_Inspectors != null)
				{
					_Inspectors.Uninitialize();
					_Inspectors = null;
				}
				if (_Explorers != null)
				{
					_Explorers.Uninitialize();
					_Explorers = null;
				}
			}
			catch (Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, e);
			}
			if (NETObject != null)
			{
				base.Uninitialize();
			}
		}

		public CExplorers Explorers
		{
			get
			{
				return _Explorers;
			}
		}

		public CInspectors Inspectors
		{
			get
			{
				return _Inspectors;
			}
		}

		public CExplorer ActiveExplorer()
		{
			return (_Explorers == null) ? null : _Explorers.ActiveExplorer;
		}

		public CInspector ActiveInspector()
		{
			return (_Inspectors == null) ? null : _Inspectors.ActiveInspector;
		}

		/// <summary>
		/// A new Outlook item of the given type, not wrapped.
		/// </summary>
		public object CreateItem(MSOutlook.OlItemType ItemType)
		{
			return InvokeMethod("CreateItem", new object[]{ItemType});
		}

		public MSOutlook.Application NETApplication
		{
			get
			{
				return (MSOutlook.Application)NETObject;
			}
		}
	}
}
