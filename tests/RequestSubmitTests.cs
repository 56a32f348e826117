/*
 * Submits a translation request into a queue folder, then reads the queue with a new
 * CTransRequestSubmit and checks every attribute of the single request found. A failed submission
 * leaves the folder empty, and reading a folder that does not exist throws.
 */
using System;
using System.IO;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Xunit;

namespace Talnolia.Tests
{
	public class RequestSubmitTests
	{
		[Fact]
		public void SubmittedRequestIsReadBackFromTheQueue()
		{
			string queue = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(queue);
			string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
			File.WriteAllText(source, "Hello");

			// The job id "job1" becomes the queued file name job1.xml, which is read back as
			// GuidString.
			new CTransRequestSubmit().Submit("user@example.com", "0x0409", "0x040C", source, ERequestType.WordCheck, queue, "job1", true, false, "Legal");

			CTransRequestSubmit reader = new CTransRequestSubmit();
			reader.GetXmlFiles(queue);
			CTransRequestAttributes request = Assert.IsType<CTransRequestAttributes>(Assert.Single(reader.XmlFiles));
			Assert.Equal("job1.xml", request.GuidString);
			Assert.Equal("user@example.com", request.EMailAddress);
			Assert.Equal(source, request.SourceFilePath);
			Assert.Equal("0x040C", request.TargetLanguage);
			Assert.Equal(ERequestType.WordCheck, request.SubmitType);
			Assert.True(request.Formality);
			Assert.False(request.MultiModeTranslation);
			Assert.Equal("Legal", request.DictionaryProfile);
		}

		[Fact]
		public void MissingSourceFileOrQueueFails()
		{
			string queue = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(queue);
			// This overload takes no job id. The source file is missing, so the call throws before
			// any file lands in the queue.
			Assert.ThrowsAny<Exception>(() => new CTransRequestSubmit().Submit("user@example.com", "0x0409", "0x040C", Path.Combine(queue, "missing.doc"), ERequestType.WordDoc, queue, false, false, ""));
			Assert.Empty(Directory.GetFiles(queue));
			Assert.ThrowsAny<Exception>(() => new CTransRequestSubmit().GetXmlFiles(Path.Combine(queue, "none")));
		}
	}
}
