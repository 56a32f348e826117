using System;

using MSOutlook = Microsoft.Office.Interop.Outlook;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Base Outlook wrapper class
	/// </summary>
	public class COutlookBase : CNETObject
	{
		private MSOutlook.OlObjectClass _Class;

		/// <summary>
		/// Constructor.  We want to pass in the base NET object
		/// </summary>
		public COutlookBase(object Object) : base(Object)
		{
			// Class is read once here and cached, and the Class property never asks the object
			// again.
			_Class = (MSOutlook.OlObjectClass)GetProperty("Class");
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~COutlookBase()
		{
			Uninitialize();
		}

		/// <summary>
		/// Initializes the wrapper class
		/// </summary>
		private void Initialize()
		{
		}

		/// <summary>
		/// Unloads the wrapper class
		/// </summary>
		public override void Uninitialize()
		{
			// Once base.Uninitialize has cleared NETObject this skips everything, so repeated
			// calls from the finalizer chain do nothing.
			if(_OutlookBase != null)
			{
				base.Uninitialize();
			}
		}

		#region Properties
		/// <summary>
		/// Gets the Outlook Class
		/// </summary>
		public MSOutlook.OlObjectClass Class
		{
			get
			{
				return _Class;
			}
		}

		/// <summary>
		/// Gets the Outlook Session
		/// </summary>
		public CNameSpace Session
		{
			get
			{
				// A new CNameSpace wrapper is made on each read.
				return new CNameSpace ((MSOutlook.NameSpace)(GetProperty("Session"))); 
			}
		}	

		/// <summary>
		/// Returns the encapsulated Dispatch object
		/// </summary>
		private object _OutlookBase 
		{
			get 
			{
				return  NETObject;
			}
		}
		#endregion Properties

	}
}
