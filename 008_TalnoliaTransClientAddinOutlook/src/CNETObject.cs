using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// This class encapsulate a NET object and exposes Parental information.
	/// It holds on to the NET object even after the NET Interop class has been destroyed.
	/// This allows us to have long-lived objects (which is sometime required for callback functions)
	/// </summary>
	public class CNETObject
	{
		// We are encapsulating an object created from C#.NET Reflection library.
		// Since we are already exposing the encapsulated object through our wrapper,
		// we don't need to create another wrapper for it.  We can use the encapsulated object itself
		private object _NETObject;
		private Type _Type;

		// We are exposing Parent in addition to all the other wrapper object properties,
		// self-typed for easy consumeration by our wrapper classes.
		private object _Parent;

		/// <summary>
		/// Constructor.  You can set the dispatch fed here
		/// </summary>
		public CNETObject(object NETObject)
		{
			// Store off the actual .NET reflected type instance 
			_NETObject = NETObject;

			// A null object leaves _Type null, and the reflection members dereference _Type,
			// so they must not be called when the wrapped object is null.
			if(_NETObject != null)
			{
				// Get the reflected Type information
				_Type = _NETObject.GetType();
			}
			else
			{
				_Type = null;
			}

			// Get the parent information
			_Parent = (_Type != null) ? GetProperty("Parent") : null;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~CNETObject()
		{
			// Each subclass finalizer also calls Uninitialize, and the call is virtual, so it can
			// run several times. Clearing _NETObject makes every call after the first do nothing.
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
		public virtual void Uninitialize()
		{
			try
			{
				// If we had a valid pointer to the NET object
				if(_NETObject != null)
				{
					// Free the object
					if(IsCOMObject)
					{
						Int32 count;
						// The return value is the runtime wrapper's remaining reference count.
						// Zero means the wrapper has let go of the COM object.
						count = Marshal.ReleaseComObject(_NETObject);

						if(count < 0) 
						{
							string Message;
							Message = "Invalid ReleaseComObject - Reference count = " + string.Format("{0}",count);
						}
					}

					if(_Type != null)
					{
						_Type = null;
					}

					if(_Parent != null)
					{
						_Parent = null;
					}

					// This is the flag that turns later Uninitialize calls into no-ops, so it is
					// cleared only after the release above.
					_NETObject = null;
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown because this also runs on the finalizer
				// thread.
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}		
		}

		#region Properties
		/// <summary>
		/// Returns the parent .NET object, if there is one. Returns empty if not.
		/// </summary>
		public CNETObject Parent
		{
			// A new wrapper is built on every read, and its constructor reads the parent's own
			// Parent through reflection.
			get
			{
				// The instantiated object of CNETObject shoulde be returned
				// because CNETObject does not know who is the parent.
				// It's nothing more than encapsuled NET object.
				return new CNETObject(_Parent != null ? GetProperty("Parent") : null);

			}
		}

		/// <summary>
		/// Is this a COM object? (or a .NET object)
		/// </summary>
		public bool IsCOMObject
		{
			get
			{
				return _Type.IsCOMObject;
			}
		}

		/// <summary>
		/// Returns the NET Object (this is usually wrapped object, not a CNETObject)
		/// </summary>
		internal object NETObject
		{
			get
			{
				return _NETObject;
			}
			set
			{
				// Replacing the object here does not refresh _Type or _Parent, which still
				// describe the object given to the constructor.
				_NETObject = value;
			}
		}
		#endregion Properties

		#region Method Invocation
		/// <summary>
		/// Gets a property value from our NET object
		/// </summary>
		public object GetProperty(string Name)
		{
			// Invoke a dispatched "get" of the specified member with the specified args
			// which are passed ByRef so that they get back updated if required
			// This is for a Property
			return _Type.InvokeMember(Name,BindingFlags.GetProperty,null,_NETObject,null);
		}

		
		/// <summary>
		/// Sets a property value for our NET object
		/// </summary>
		public void SetProperty(string Name, object Property)
		{
			object[] args;
			args = new object[]{Property};

			// Invoke a dispatched "set" of the specified member with the specified args
			// which are passed ByRef so that they get back updated if required
			// This is for a Property
			_Type.InvokeMember(Name,BindingFlags.SetProperty,null,_NETObject,args);
		}

				
		/// <summary>
		/// Method call for our NET object
		/// </summary>
		public object InvokeMethod(string Name, object[] Args)
		{
			// Invoke a dispatched "invokemethod" of the specified member with the specified args
			// which are passed ByRef so that they get back updated if required
			// This is for a Method
			return _Type.InvokeMember(Name,BindingFlags.InvokeMethod,null,_NETObject,Args);
		}
		#endregion Method Invocation

	}
}
