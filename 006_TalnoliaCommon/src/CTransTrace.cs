/*
 * Writes lines to System.Diagnostics.Trace, each built by CTransEvents.ConstructMessage with the
 * calling method's name from the stack frame one level up, plus the object's runtime type name
 * when one is given. Each call first runs CTransEvents.Initialize, which on first use registers an
 * event-log trace listener, so these lines also reach the event log.
 */
using System;

using System.Diagnostics;
namespace Talnolia.Common
{
	/// <summary>
	/// Summary description for CTransTrace.
	/// </summary>
	public class CTransTrace
	{
		#region Constants

		public const string MESSAGE_FUNCTION_ENTRY = "Function entry";
		public const string MESSAGE_FUNCTION_EXIT = "Function exit";
		public const string MESSAGE_FUNCTION_ABNORMAL_EXIT = "Abnormal function exit";
		public const string MESSAGE_PROGRAM_EXECUTION_POINT = "Program execution point";

		#endregion Constants

		#region Constructors

		public CTransTrace()
		{
		}

		#endregion Constructors


		
		public static void WriteLine(Object Object, string Message)
		{		
			CTransEvents.Initialize();
			Trace.WriteLine(CTransEvents.ConstructMessage(Object, new StackFrame(1, true), Message));
		}

		public static void WriteLine(string Message)
		{		
			CTransEvents.Initialize();

			Trace.WriteLine(CTransEvents.ConstructMessage(new StackFrame(1, true), Message));
		}
	}
}
