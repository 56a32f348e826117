// Stand-in for the Talnolia translation server (the central site and its licence server can't be had here).
// HTTP on 127.0.0.1 only:  mono TranslationServer.exe [port, default 8417] [dataFolder, default <repo>/install/server]
// Each path is the settings key the clients read its URL from (app.config for frmTCC and the Dictionary Manager,
// Config.xml for frmTCCMain, TCCCB and TCCDP), with or without its "URL" ending, e.g. http://127.0.0.1:8417/UploadURL
// or http://127.0.0.1:8417/TCCUpload (as the shipped Config.xml names them):
//   UploadURL, TCCUploadURL                POST packet (multipart from WebClient.UploadFile, or raw): decrypted with the
//                                          client's cipher (CTransXMLPacker), queued and "translated" (see
//                                          CTransPlainTranslator); reply <TalnoliaRequest QueueId="n"/>, or for a bad
//                                          packet <TalnoliaRequest><Error ErrorId ErrorMessage/></TalnoliaRequest>
//                                          A translation check (RequestType 6, the Word add-in's) gets instead the
//                                          report <WSD><NFWs><Entry Word/></NFWs></WSD>: the document's words that the
//                                          dictionary of the user's last compilation upload lacks, each once
//   GetStatusURL, TCCGetStatusURL          ?EMail=&LocalisationId=: DataSet XML, table "Table" (QueueStatusID 1/2
//                                          queued, 3 ready, 7 downloaded, 0 error); with &V=2[&Q=id;id]: a root whose
//                                          children carry QueueId and Status (1, 2, 3, 6 done, 0 error)
//   GetDownloadFilePath, TCCDownloadURL    ?QueueId=: the request's packet with File holding the translation
//   SetCompleteJobURL, TCCSetCompleteJobURL ?QueueId=: a translated job becomes downloaded; a failed one is dropped
//   (mail)                                 a packet whose Header has SEJobType (the e-mail editor, TSE) is a mail, with
//                                          MailTo (recipients, ';') and SendCopy (y/n), its subject the HTML's title; it
//                                          is "sent" as <data>/mail/<address>/<QueueId>.eml to each recipient (and to the
//                                          sender for a copy): a SimpleEmail at the status call after the one that saw it
//                                          translated (then status 6), a ReviewEmail at SetCompleteJob with &Send=1
//   CancelJobURL, TCCCancelJobURL          ?QueueId=: a job not yet translated is cancelled (status 0)
//   TCCCompilationURL, CompilationURL      POST compile request: the user's dictionary (USD) is kept; reply QueueId
//   TCCCompilationStatusURL, CompilationStatusURL ?QueueId=&Version=1: TalnoliaResponse/Header@Status 1, 8, 9 (0 error)
//   DownloadDictionaryURL, TCCDownloadDictionaryURL ?Email=: the user's compiled dictionary as
//                                          <TalnoliaResponse><Header SourceLanguage><Profiles/></Header><File/></TalnoliaResponse>,
//                                          or an empty <TalnoliaResponse/> when there is none
//   ActivationURL                          the licence server: always refuses (Header ErrorId="2" ErrorMessage)
//   TCCSilentLoginURL, Register, Purchase, PurchasePro, GettingStartedURL, AboutTechSupportURL
//                                          plain web pages (no sign-in, nothing is sold)
//   WS                                     SOAP 1.1, namespace "http://talnolia.local/ws", SOAPAction
//                                          "http://talnolia.local/ws/QueryUserPreferences": QueryUserPreferences with
//                                          <email> (string) and <prefId> (int), answered by
//                                          <QueryUserPreferencesResponse><QueryUserPreferencesResult> (string) from
//                                          <data>/UserPreferences.xml:
//                                          <UserPreferences><User EMail="a@b"><Preference Id="4">1</Preference></User></UserPreferences>;
//                                          "" for an unknown user or preference.
//   CentralSite                            POST a mail (RFC 822) sent to the central site's address (the Outlook add-in's
//                                          translation requests): answered by mail, see CTransCentralSite.cs
// State: in memory and in the data folder (jobs.xml, jobs/, dictionaries/, mail/, UserPreferences.xml).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace TranslationServer
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
			int pPort = args.Length > 0 ? Convert.ToInt32(args[0]) : 8417;
			string pDataFolder = args.Length > 1 ? Path.GetFullPath(args[1]) : _GetDefaultDataFolder();
			CTransServer pServer = new CTransServer(pDataFolder);
			HttpListener pListener = new HttpListener();
			pListener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
			pListener.Start();
			Console.WriteLine("Translation server stand-in on http://127.0.0.1:" + pPort + "/, data in " + pDataFolder);
			while (true)
			{
				pServer.Handle(pListener.GetContext());
			}
		}

		/// <summary>
		/// <repo>/install/server when the program runs from the repository's build, else a folder under the temp folder.
		/// </summary>
		private static string _GetDefaultDataFolder()
		{
			for (DirectoryInfo pDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); pDir != null; pDir = pDir.Parent)
			{
				if (File.Exists(Path.Combine(pDir.FullName, "TalnoliaTransClient.slnx")))
				{
					return Path.Combine(Path.Combine(pDir.FullName, "install"), "server");
				}
			}
			return Path.Combine(Path.GetTempPath(), "TalnoliaTranslationServer");
		}
	}
}
