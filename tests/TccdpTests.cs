using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.TCCDP;
using Talnolia.TransClient.TDM;
using Xunit;

// The tests share the user's files (the dictionary files, RegisteredUser.xml), the registry, the current folder and
// the TCC statics (TCCUser, TCCConfig), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnolia.Tests
{
	/// <summary>
	/// TCCDP's jobs through frmTCCDP itself (run under Xvfb with its own message loop), against the server stand-in,
	/// as a Pro user set up through the user store; each test has a user of its own.
	/// </summary>
	public class TccdpTests : IClassFixture<ServerFixture>
	{
		private string _Email = "tccdp-" + Guid.NewGuid().ToString("N") + "@example.com";

		public TccdpTests(ServerFixture pServer)
		{
			UseUser(_Email);
			// What the start loads, with the server URLs pointed at this test's server.
			TCCConfig.LoadAppConfiguration();
			TCCConfig.DownloadDictURL = pServer.BaseUrl + "TCCDownloadDictionary";
			TCCConfig.CompilationURL = pServer.BaseUrl + "TCCCompilation";
			TCCConfig.CompilationStatusURL = pServer.BaseUrl + "TCCCompilationStatus";
		}

		/// <summary>Sets pEmail up as a Pro user with a dictionary and makes it TCCDP's current user.</summary>
		private void UseUser(string pEmail)
		{
			_Email = pEmail;
			CTransClientUser user = new CTransClientUser(_Email);
			int errorId = 0;
			string errorMessage = "";
			Stream reply = new CTransXMLPacker().CreateActivationResponse(true, EProductType.PRO, 0, 0, "", DateTime.Now.AddDays(-3));
			Assert.True(user.ApplyActivationReply(reply, "CODE", ref errorId, ref errorMessage));
			CTDMFileHandler.CreateUSD(_Email, "0x0409");
			TCCUser.TransClientUser = user;
		}

		/// <summary>Shows the form for the job until it shows its OK button (the job has ended); returns the status line.</summary>
		internal static string Run(CTCCDPUtils.DPJob pJob)
		{
			string status = null;
			ManualResetEvent done = new ManualResetEvent(false);
			FormsThread.Invoke(() =>
			{
				frmTCCDP form = new frmTCCDP(pJob);
				// Polls every 0.2 s instead of 10 s.
				ProductUser.Field<System.Windows.Forms.Timer>(form, "tmrJobCompile").Interval = 200;
				System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
				watch.Tick += delegate
				{
					if (ProductUser.Field<Button>(form, "btnOK").Visible)
					{
						watch.Stop();
						status = ProductUser.Field<Label>(form, "lblStatusVal").Text;
						form.Close();
						done.Set();
					}
				};
				watch.Start();
				form.Show();
			});
			Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "frmTCCDP did not finish its job");
			return status;
		}

		private XmlNode UserNode(XmlDocument pDocument)
		{
			return pDocument.SelectSingleNode("//RegUser[@EmailAddress=\"" + _Email + "\"]");
		}

		[Fact]
		public void DictionaryIsCompiledOnTheServerThenDownloaded()
		{
			string dictionary = UserNode(CTDMCommon.GetUSD()).SelectSingleNode("Dictionary").OuterXml;
			Assert.Equal("Dictionary compilation completed", Run(CTCCDPUtils.DPJob.CompileDict));
			XmlNode log = UserNode(CTDMCommon.GetLogs());
			Assert.Equal("0", log.Attributes["InProcess"].Value);
			XmlNode compile = log.SelectSingleNode("CLogs/CLog[last()]");
			Assert.Equal("9", compile.Attributes["L_Status"].Value);
			Assert.NotEqual("", compile.Attributes["L_StatusDesc"].Value);

			// The local dictionary loses its content; the download brings back the one compiled.
			XmlDocument usd = CTDMCommon.GetUSD();
			UserNode(usd).SelectSingleNode("Dictionary").RemoveAll();
			CTDMFileHandler.SaveFile(usd, 0);
			Assert.Equal("Dictionary download completed", Run(CTCCDPUtils.DPJob.DownloadDict));
			Assert.Equal(dictionary, UserNode(CTDMCommon.GetUSD()).SelectSingleNode("Dictionary").OuterXml);
		}

		[Fact]
		public void DictionaryOfAnAddressWithAnApostropheAnAmpersandAndAPlusIsCompiledThenDownloaded()
		{
			// The compile request's XML and the download's query carry the address as it is written.
			UseUser("o'brien&co+" + _Email);
			DictionaryIsCompiledOnTheServerThenDownloaded();
		}

		[Fact]
		public void DownloadWithoutACompiledDictionarySaysSo()
		{
			Assert.StartsWith("We could not find your dictionary", Run(CTCCDPUtils.DPJob.DownloadDict));
		}

		[Fact]
		public void FailedCompilationShowsAndLogsTheServersErrorText()
		{
			const long queueId = 987654321;
			new CDictionaryCompile().CreateCLog(_Email, queueId, 1);
			frmTCCDP form = null;
			FormsThread.Invoke(() => form = new frmTCCDP(CTCCDPUtils.DPJob.CompileDict));
			DoWorkEventArgs poll = new DoWorkEventArgs(queueId);
			typeof(frmTCCDP).GetMethod("bkCompileStatus_DoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, poll });
			CTCCDPUtils.DictCompileResult result = (CTCCDPUtils.DictCompileResult)poll.Result;

			Assert.Equal(CTCCDPUtils.DictCompileStatus.Error, result.Status);
			Assert.False(string.IsNullOrEmpty(result.ErrorMsg));
			XmlNode compile = UserNode(CTDMCommon.GetLogs()).SelectSingleNode("CLogs/CLog[@L_QID='" + queueId + "']");
			Assert.Equal("0", compile.Attributes["L_Status"].Value);
			Assert.Equal(result.ErrorMsg, compile.Attributes["L_StatusDesc"].Value);
		}
	}

	/// <summary>
	/// The one thread, with its message loop, that the tests' forms are made and run on: under Mono every
	/// BackgroundWorker reports to the thread where WinForms first set up its synchronisation context, so forms on
	/// any other thread never hear from their workers.
	/// </summary>
	internal static class FormsThread
	{
		private static readonly Control _Control = Start();

		private static Control Start()
		{
			Control control = null;
			ManualResetEvent ready = new ManualResetEvent(false);
			Thread thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(null);
				control = new Control();
				control.CreateControl();
				ready.Set();
				Application.Run();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.WaitOne();
			return control;
		}

		public static void Invoke(Action pAction)
		{
			_Control.Invoke(pAction);
		}
	}
}
