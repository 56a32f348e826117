using System;
using System.Diagnostics;
using System.Security.Principal;


namespace Talnolia.Common
{
	/// <summary>
	/// Summary description for CTransEvents.
	/// </summary>
	public class CTransEvents
	{

		#region Variables

		/// <summary>
		/// This static field is shared by every caller. While it is null, Initialize has not yet
		/// run.
		/// </summary>
		private static EventLog TalnoliaEventLog;
		/// <summary>
		/// This is the listener added to Trace.Listeners. It is held here so the same one is not
		/// added again.
		/// </summary>
		private static EventLogTraceListener TalnoliaListener;

		#endregion Variables

		#region Constructor

		public CTransEvents()
		{
		}

		#endregion Constructor
		
		#region Private Members

        
		/// <summary>
		/// This method may be called before every log or trace call. The null check means the log
		/// and listener are set up only once. After that, later calls return without doing
		/// anything.
		/// </summary>
		internal static void Initialize()
		{
			if (TalnoliaEventLog == null)
			{
				// The log is created before its Source is set, so a failure to set the Source
				// still leaves a usable object that the listener can wrap.
				TalnoliaEventLog = new System.Diagnostics.EventLog();
                    try
                    {
                     // Any exception while setting the Source is swallowed here, so a logging
                     // problem never stops the add-in.
                     TalnoliaEventLog.Source = "TalnoliaPro";
                    }
                    catch
                    {
                         //Error Logging Is not Critical to our application;
                    }
				// Trace output is routed into the same event log that the Log methods write to.
				TalnoliaListener = new EventLogTraceListener(TalnoliaEventLog);
				Trace.Listeners.Add(TalnoliaListener);
				// With AutoFlush on, each trace line is written at once rather than waiting for an
				// explicit Flush.
				Trace.AutoFlush = true;
			}
		}

		/// <summary>
		/// The result has three lines: the class name of Object, the method of the given frame, and
		/// the text. Object and Message must not be null, since both are read directly.
		/// </summary>
		internal static string ConstructMessage(Object Object, StackFrame Sf, string Message)
		{
			string str;
			//Lets shave off the size of the message based on what it is.
			if (Message.Length < 32)
			{
				// A message shorter than 32 characters stays on the "Message:" line. A message of
				// 32 characters or more starts on its own line, for example a full exception dump.
				str = "ClassName:\t"+ Object.GetType().Name+
					"\r\nMethod:\t\t" + Sf.GetMethod().Name +
					"\r\nMessage:\t\t" + Message;
			}
			else
			{
				str = "ClassName:\t"+ Object.GetType().Name+
					"\r\nMethod:\t\t" + Sf.GetMethod().Name +
					"\r\nMessage:\r\n" +Message;
			}
			return str; 
		}

		/// <summary>
		/// This is the same layout as the overload above, but without the ClassName line, for
		/// callers that pass no object.
		/// </summary>
		internal static string ConstructMessage(StackFrame Sf, string Message)
		{
			string str;
			//Lets shave off the size of the message based on what it is.
			if (Message.Length < 32)
			{
				// The same 32-character rule applies here. A 10-character text stays inline, and a
				// 40-character text goes on the next line.
				str = 
					"Method:\t\t" + Sf.GetMethod().Name +
					"\r\nMessage:\t\t" + Message;
			}
			else
			{
				str = 
					"Method:\t\t" + Sf.GetMethod().Name +
					"\r\nMessage:\r\n" +Message;
			}
			return str; 
		}

		#endregion Private Members

		#region Public Members

		/// <summary>
		/// An Error entry records the full exception text with its stack trace. An Information
		/// entry, or any other entry type, records only the exception's Message.
		/// </summary>
		public static void Log(Object Object, EventLogEntryType EntryType, Exception Ex)
		{
			string str = null;

			// The event log must exist before it is written to, so Initialize runs first on every
			// call.
			Initialize();
			// Frame 1 is the method that called Log, which is the one named in the entry.
			StackFrame Sf = new StackFrame(1, true);

			switch(EntryType)
			{
				case EventLogEntryType.Error:
					// Ex.ToString() includes the exception type, the message, any inner exceptions
					// and the stack trace.
					str = ConstructMessage(Object, Sf, Ex.ToString());
					break;

				case EventLogEntryType.Information:
				default:
					// Only the short message is kept for an informational or other entry.
					str = ConstructMessage(Object, Sf, Ex.Message);
					break;
			}

			TalnoliaEventLog.WriteEntry(str, EntryType);

		}
		

		/// <summary>
		/// This overload has no object, so the entry omits the ClassName line.
		/// </summary>
		public static void Log(EventLogEntryType EntryType, Exception Ex)
		{
			string str = null;

			Initialize();

			// The frame is taken here, one level above Log, so it names the caller.
			StackFrame Sf = new StackFrame (1, true);
			
			switch(EntryType)
			{
				case EventLogEntryType.Error:
					str = ConstructMessage(Sf, Ex.ToString());
					break;

				case EventLogEntryType.Information:
				default:
					str = ConstructMessage(Sf, Ex.Message);
					break;
			}

			TalnoliaEventLog.WriteEntry(str, EntryType);

		}

		/// <summary>
		/// This writes a plain text message under the caller's class and method, with the entry
		/// type chosen by the caller.
		/// </summary>
		public static void Log(Object Object, EventLogEntryType EntryType, string Message)
		{
			string str   = null;

			Initialize();			
			// The frame is created inside Log, so index 1 names the method that called Log.
			str = ConstructMessage(Object, new StackFrame(1, true), Message);
			TalnoliaEventLog.WriteEntry(str, EntryType);

		}

		/// <summary>
		/// This writes a plain text message without a class name.
		/// </summary>
		public static void Log(EventLogEntryType EntryType, string Message)
		{
			string str   = null;

			Initialize();

			str = ConstructMessage(new StackFrame(1, true), Message);          
			TalnoliaEventLog.WriteEntry(str, EntryType);

		}
		#endregion Public Members
	}
}
