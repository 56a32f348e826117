using System;
using System.Diagnostics;
using Talnolia.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class EventsTests
	{
		[Fact]
		public void EventsAreLoggedWithoutFailing()
		{
			CTransEvents.Log(this, EventLogEntryType.Error, new InvalidOperationException("packing failed"));
			CTransEvents.Log(EventLogEntryType.Information, new Exception("a message longer than thirty-two characters"));
			CTransEvents.Log(this, EventLogEntryType.Warning, "short");
			CTransEvents.Log(EventLogEntryType.Information, "started");
		}
	}
}
