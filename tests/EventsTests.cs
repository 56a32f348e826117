/*
 * Checks that every overload of the logging and tracing helpers runs without throwing, and that
 * trace lines reach the standard Trace listeners with the calling class and method named.
 */
using System;
using System.Diagnostics;
using System.IO;
using Talnolia.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class EventsTests
	{
		[Fact]
		public void EventsAreLoggedWithoutFailing()
		{
			// The test passes only if none of these calls throws, and it asserts nothing about
			// where the events end up.
			CTransEvents.Log(this, EventLogEntryType.Error, new InvalidOperationException("packing failed"));
			CTransEvents.Log(EventLogEntryType.Information, new Exception("a message longer than thirty-two characters"));
			CTransEvents.Log(this, EventLogEntryType.Warning, "short");
			CTransEvents.Log(EventLogEntryType.Information, "started");
		}

		[Fact]
		public void TraceLinesReachTheTraceListeners()
		{
			StringWriter written = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(written);
			Trace.Listeners.Add(listener);
			try
			{
				CTransTrace.WriteLine(this, CTransTrace.MESSAGE_FUNCTION_ENTRY);
				CTransTrace.WriteLine(CTransTrace.MESSAGE_FUNCTION_EXIT);
			}
			finally
			{
				// The listener is removed in finally so that the global listener list does not
				// keep this writer after a failure.
				Trace.Listeners.Remove(listener);
			}
			Assert.Contains("ClassName:\tEventsTests\r\nMethod:\t\tTraceLinesReachTheTraceListeners\r\nMessage:\t\tFunction entry", written.ToString());
			Assert.Contains("Method:\t\tTraceLinesReachTheTraceListeners\r\nMessage:\t\tFunction exit", written.ToString());
		}
	}
}
