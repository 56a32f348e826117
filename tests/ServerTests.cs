/*
 * Launches the built translation server as a separate process on a free loopback port, with a
 * fresh temporary data folder, and waits until that port accepts connections. Through
 * IClassFixture, xUnit shares one such server across a test class and disposes it afterwards.
 * ServerTests drives the server over HTTP with a WebClient: it packs and encrypts requests with
 * the client library, uploads them, polls status until a target value appears, and checks that the
 * downloaded results decrypt to the expected text. Static helpers find the repository, start
 * programs through mono when running on Mono, and reach Mono's loaded app settings by reflection.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Talnolia.Common;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// Starts the translation server stand-in (stubs/TranslationServer, built with the solution) on a free port with
	/// its own data folder, and stops it after the tests.
	/// </summary>
	public class ServerFixture : IDisposable
	{
		/// <summary>
		/// Ends with a slash, so endpoint names such as "UploadURL" are appended directly.
		/// </summary>
		public readonly string BaseUrl;
		/// <summary>
		/// The "N" GUID format gives 32 hex digits without hyphens, so each fixture gets its own
		/// folder; Dispose deletes it recursively.
		/// </summary>
		public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "ServerTests-" + Guid.NewGuid().ToString("N"));
		private readonly Process _Server;

		/// <summary>The repository's folder, the one of TalnoliaTransClient.slnx above the tests' output.</summary>
		public static string RepoFolder()
		{
			// Walks up one parent at a time from the test output folder until a folder holds the
			// solution file.
			DirectoryInfo repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(repo.FullName, "TalnoliaTransClient.slnx")))
			{
				repo = repo.Parent;
			}
			return repo.FullName;
		}

		/// <summary>Starts a built program as a process of its own (under Mono, through mono).</summary>
		public static Process StartProgram(string pExe, string pArguments)
		{
			// Mono.Runtime resolves only under Mono; then "mono" is run with the quoted exe as its
			// first argument, e.g. mono "/r/TranslationServer.exe" 5123 "/tmp/ServerTests-…".
			bool mono = Type.GetType("Mono.Runtime") != null;
			ProcessStartInfo start = new ProcessStartInfo(mono ? "mono" : pExe, (mono ? "\"" + pExe + "\" " : "") + pArguments);
			start.UseShellExecute = false;
			return Process.Start(start);
		}

		/// <summary>
		/// The app settings Mono has loaded for the test process (its RefreshSection does not reload them), so that a
		/// test can point a program's URLs at its server.
		/// </summary>
		public static System.Configuration.KeyValueConfigurationCollection LoadedAppSettings()
		{
			// Reads the private static configSystem field and its non-public Configuration
			// property; if either member is absent, the chained call throws.
			object system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			return ((System.Configuration.Configuration)system.GetType().GetProperty("Configuration", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(system)).AppSettings.Settings;
		}

		public ServerFixture()
		{
			string exe = Path.Combine(RepoFolder(), "stubs/TranslationServer/bin/Debug/TranslationServer.exe");
			// Port 0 lets the OS pick a free port; the probe is stopped before the server starts,
			// so the server can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// Arguments are the port, then the data folder in quotes so that a path with spaces
			// stays one argument.
			_Server = StartProgram(exe, port + " \"" + DataFolder + "\"");
			BaseUrl = "http://127.0.0.1:" + port + "/";
			// Up to 100 tries 100 ms apart, so about ten seconds of waiting before giving up.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					// A connection that succeeds shows the server is listening; the client is
					// closed at once.
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			throw new InvalidOperationException("The translation server did not start: " + exe);
		}

		public void Dispose()
		{
			// Kills the server only if it is still running; WaitForExit makes sure it has ended
			// before its data folder is deleted.
			if (!_Server.HasExited)
			{
				_Server.Kill();
			}
			_Server.WaitForExit();
			Directory.Delete(DataFolder, true);
		}
	}

	public class ServerTests : IClassFixture<ServerFixture>
	{
		private readonly ServerFixture _Server;
		/// <summary>
		/// UTF-8 so that DownloadString decodes the server's replies as UTF-8; xUnit builds a new
		/// test class instance, and so a new client, for each test.
		/// </summary>
		private readonly WebClient _Client = new WebClient { Encoding = Encoding.UTF8 };

		public ServerTests(ServerFixture pServer)
		{
			_Server = pServer;
		}

		/// <summary>
		/// LoadXml throws XmlException on a malformed reply, which fails the test.
		/// </summary>
		private static XmlDocument Xml(string pText)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(pText);
			return doc;
		}

		private DataRow StatusRow(string pEMail, string pQueueId)
		{
			// As frmTCC's LoadJobStatus reads it: DataSet XML, table "Table".
			DataSet status = new DataSet();
			// The e-mail is concatenated into the query unescaped.
			status.ReadXml(new StringReader(_Client.DownloadString(_Server.BaseUrl + "GetStatusURL?EMail=" + pEMail + "&LocalisationId=0x0409")));
			// If no row has the queue id, indexing [0] throws and the test fails.
			return status.Tables["Table"].Select("QueueID = '" + pQueueId + "'")[0];
		}

		[Fact]
		public void TranslationRoundTripsThroughUploadStatusAndDownload()
		{
			string folder = Path.Combine(_Server.DataFolder, "client");
			Directory.CreateDirectory(folder);
			string document = Path.Combine(folder, "letter.txt");
			File.WriteAllText(document, "Dear Sir,\r\n\r\nThank you.\r\n");

			// Packed and saved as frmTCC's CreateXMLPackerAndSave does, then posted as its _UploadXML does.
			Stream package = new CTransXMLPacker().CreateBatchPackage("pro@example.com", EProductType.PRO, "AC-1", "M-1", "0x0409",
				"0x0809", "0x040C", document, EFileType.TextFile, false, false, "");
			package.Position = 0;
			// The package stream is saved as a file because UploadFile takes a path; a GUID name
			// avoids clashes between runs.
			XmlDocument packet = new XmlDocument();
			packet.Load(package);
			string packetFile = Path.Combine(folder, Guid.NewGuid() + ".xml");
			packet.Save(packetFile);
			byte[] reply = _Client.UploadFile(_Server.BaseUrl + "UploadURL", "POST", packetFile);
			int errorId = 0;
			string errorMessage = "";
			// IsError returning false means the server accepted the packet.
			Assert.False(new CTransXMLPacker().IsError(new MemoryStream(reply), ref errorId, ref errorMessage));
			// The queue id comes from the QueueId attribute on the reply's root element.
			string queueId = Xml(Encoding.UTF8.GetString(reply)).DocumentElement.GetAttribute("QueueId");

			string first = StatusRow("pro@example.com", queueId)["QueueStatusID"].ToString();
			// Either 1 or 2 is accepted, since the job may already have moved on by the first
			// read.
			Assert.True(first == "1" || first == "2", "a new job is queued, not " + first);
			string current = first;
			// Polls up to 20 more times with no delay and stops at "3"; if "3" never appears, the
			// Assert.Equal below fails.
			for (int i = 0; i < 20 && current != "3"; i++)
			{
				current = StatusRow("pro@example.com", queueId)["QueueStatusID"].ToString();
			}
			Assert.Equal("3", current);

			// Fetched and decrypted as _DownloadTranslatedFiles and the TranslationComplete dialog do.
			string result = Path.Combine(folder, queueId + ".xml");
			// The reply is saved to a file because GetAttributeValue reads from a path.
			Xml(_Client.DownloadString(_Server.BaseUrl + "GetDownloadFilePath?QueueId=" + queueId)).Save(result);
			CTransXMLPacker resultPacker = new CTransXMLPacker();
			resultPacker.GetAttributeValue(result);
			Assert.Equal("letter.txt", resultPacker.FileName);
			Assert.Equal("0x040C", resultPacker.TargetLanguage);
			// Every non-blank line gains a "[fr-FR] " prefix and the blank line stays, e.g. "Dear
			// Sir," becomes "[fr-FR] Dear Sir,".
			Assert.Equal("[fr-FR] Dear Sir,\r\n\r\n[fr-FR] Thank you.\r\n", Encoding.UTF8.GetString(resultPacker.DecryptInsertedFile(result)));

			_Client.DownloadString(_Server.BaseUrl + "SetCompleteJobURL?QueueId=" + queueId);
			// After SetCompleteJobURL, the same row must read "7".
			Assert.Equal("7", StatusRow("pro@example.com", queueId)["QueueStatusID"].ToString());

			// A file that is no packet is refused with the Error reply the clients read.
			string junk = Path.Combine(folder, "junk.xml");
			// The File element holds plain text rather than encrypted content, so the server must
			// answer with an Error element.
			File.WriteAllText(junk, "<TalnoliaRequest><Header EMailAddress='pro@example.com'/><File>not encrypted</File></TalnoliaRequest>");
			reply = _Client.UploadFile(_Server.BaseUrl + "TCCUpload?v=2", "POST", junk);
			Assert.True(new CTransXMLPacker().IsError(new MemoryStream(reply), ref errorId, ref errorMessage));
		}

		[Fact]
		public void CompiledDictionaryIsDownloadedByItsUserOnly()
		{
			string dictionaryUrl = _Server.BaseUrl + "TCCDownloadDictionary?Email={0}&RequestType=8&localizationID=0x0409&ProductType=PRO";
			// Before any compilation, the user's download is a root element with no children.
			Assert.Equal(0, Xml(_Client.DownloadString(string.Format(dictionaryUrl, "compile@example.com"))).DocumentElement.ChildNodes.Count);

			// The request as TCCDP's GetDictionaryForCompile builds it.
			string dictionary = "<Dictionary><DictionaryEntry GUID=\"g-1\" Source=\"letter\" Target=\"lettre\" /><Mappings><Map GUID=\"m-1\" /></Mappings></Dictionary>";
			// The File element carries the dictionary XML, encrypted by EncryptBase64.
			string request = "<TalnoliaRequest><Header EMailAddress='compile@example.com' ProductType='2' RequestType='8' EncryptVersion='2' "
				+ "ActivationCode='AC-1' MachineID='M-1' localizationID='0x0409' SourceLanguage='0x0809' TargetLanguage='0x040C,0x0407' GUID='g-1' "
				+ "UserDateTime='01/02/2020 10:00:00'><Profiles><Profile P_GUID=\"p-1\" /></Profiles></Header><File>"
				+ new CTransEncryption().EncryptBase64(dictionary) + "</File></TalnoliaRequest>";
			string requestFile = Path.Combine(_Server.DataFolder, Guid.NewGuid() + ".xml");
			Xml(request).Save(requestFile);
			XmlDocument reply = Xml(Encoding.UTF8.GetString(_Client.UploadFile(_Server.BaseUrl + "TCCCompilation", "POST", requestFile)));
			// Any Error node in the reply fails the request.
			Assert.Null(reply.SelectSingleNode("//TalnoliaRequest/Error"));
			string queueId = reply.DocumentElement.GetAttribute("QueueId");

			string status = "";
			for (int i = 0; i < 20 && status != "9"; i++)
			{
				status = Xml(_Client.DownloadString(_Server.BaseUrl + "TCCCompilationStatus?QueueId=" + queueId + "&Version=1"))
					.SelectSingleNode("TalnoliaResponse/Header").Attributes["Status"].Value;
				// Every polled status must be 1, 8 or 9; any other value fails at once.
				Assert.Contains(status, new[] { "1", "8", "9" });
			}
			Assert.Equal("9", status);

			// Read where CTDMFileHandler.DownloadDictionary reads it.
			XmlDocument downloaded = Xml(_Client.DownloadString(string.Format(dictionaryUrl, "compile@example.com")));
			// Decrypting the download must give back exactly the uploaded dictionary string.
			Assert.Equal(dictionary, new CTransEncryption().DecryptBase64(downloaded.SelectSingleNode("//TalnoliaResponse/File").InnerXml));
			Assert.Equal("<Profile P_GUID=\"p-1\" />", downloaded.SelectSingleNode("//TalnoliaResponse/Header/Profiles").InnerXml);
			Assert.Equal("0x0809", downloaded.SelectSingleNode("//TalnoliaResponse/Header").Attributes["SourceLanguage"].Value);
			// Another user's request gets an empty root, so the dictionary goes only to the user
			// who compiled it.
			Assert.Equal(0, Xml(_Client.DownloadString(string.Format(dictionaryUrl, "other@example.com"))).DocumentElement.ChildNodes.Count);
		}
	}
}
