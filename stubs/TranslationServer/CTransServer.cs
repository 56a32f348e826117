// Part of the translation server stand-in: the request handlers of the endpoints listed in Program.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Talnolia.Common;

namespace TranslationServer
{
	internal class CTransServer
	{
		private const string CONST_SOAP_NAMESPACE = "http://talnolia.local/ws";

		private readonly string _DataFolder;
		private readonly CServerJobs _Jobs;
		private readonly CTransCentralSite _CentralSite;

		public CTransServer(string pDataFolder)
		{
			_DataFolder = pDataFolder;
			_Jobs = new CServerJobs(pDataFolder);
			_CentralSite = new CTransCentralSite(_Jobs);
			string pPreferences = _GetPreferencesFile();
			if (!File.Exists(pPreferences))
			{
				File.WriteAllText(pPreferences, "<UserPreferences>\n  <!-- <User EMail=\"user@example.com\"><Preference Id=\"4\">1</Preference></User> -->\n</UserPreferences>\n");
			}
		}

		public void Handle(HttpListenerContext pContext)
		{
			HttpListenerRequest pRequest = pContext.Request;
			// The path is the settings key, with or without its "URL" ending (/TCCUploadURL or /TCCUpload).
			string pPath = pRequest.Url.AbsolutePath.Trim('/').ToLowerInvariant();
			if (pPath.EndsWith("url"))
			{
				pPath = pPath.Substring(0, pPath.Length - 3);
			}
			int pCode = 200;
			string pType = "text/xml; charset=utf-8";
			string pReply;
			try
			{
				switch (pPath)
				{
					case "upload":
					case "tccupload":
						pReply = _Upload(_ReadUpload(pRequest));
						break;
					case "getstatus":
					case "tccgetstatus":
						pReply = (pRequest.QueryString["V"] ?? "") == "2" ? _StatusV2(pRequest) : _StatusV1(pRequest);
						break;
					case "getdownloadfilepath":
					case "tccdownload":
						pReply = _Download(pRequest.QueryString["QueueId"]);
						break;
					case "setcompletejob":
					case "tccsetcompletejob":
						pReply = _SetComplete(pRequest.QueryString["QueueId"], pRequest.QueryString["Send"] == "1");
						break;
					case "canceljob":
					case "tcccanceljob":
						pReply = _Cancel(pRequest.QueryString["QueueId"]);
						break;
					case "compilation":
					case "tcccompilation":
						pReply = _Compile(_ReadUpload(pRequest));
						break;
					case "compilationstatus":
					case "tcccompilationstatus":
						pReply = _CompileStatus(pRequest.QueryString["QueueId"]);
						break;
					case "downloaddictionary":
					case "tccdownloaddictionary":
						pReply = _DownloadDictionary(pRequest.QueryString["Email"] ?? "");
						break;
					case "activation":
						pReply = _Activation();
						break;
					case "tccsilentlogin":
					case "register":
					case "purchase":
					case "purchasepro":
					case "gettingstarted":
					case "abouttechsupport":
						pType = "text/html; charset=utf-8";
						pReply = "<html><head><title>Talnolia</title></head><body><h1>Talnolia " + pPath + " (local stand-in)</h1><p>"
							+ SecurityElement.Escape(pRequest.QueryString["e"] ?? "")
							+ "</p><p>Sign-in and purchases are not available from the local translation server.</p></body></html>";
						break;
					case "ws":
						pReply = _Soap(_ReadBody(pRequest), out pCode);
						break;
					case "centralsite":
						pReply = "<CentralSite>" + _CentralSite.Receive(_ReadBody(pRequest)) + "</CentralSite>";
						break;
					default:
						pCode = 404;
						pType = "text/plain; charset=utf-8";
						pReply = "Unknown endpoint: " + pPath;
						break;
				}
			}
			catch (Exception e)
			{
				pCode = 500;
				pType = "text/plain; charset=utf-8";
				pReply = e.ToString();
			}
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + pRequest.HttpMethod + " " + pRequest.Url.PathAndQuery + " -> " + pCode);
			byte[] pBytes = Encoding.UTF8.GetBytes(pReply);
			pContext.Response.StatusCode = pCode;
			pContext.Response.ContentType = pType;
			pContext.Response.ContentLength64 = pBytes.Length;
			pContext.Response.OutputStream.Write(pBytes, 0, pBytes.Length);
			pContext.Response.Close();
		}

		#region Translation jobs

		private string _Upload(byte[] pPacket)
		{
			XmlElement pHeader;
			CTransXMLPacker pPacker;
			byte[] pDocument;
			try
			{
				pHeader = (XmlElement)_LoadXml(pPacket).SelectSingleNode("/TalnoliaRequest/Header");
				if (pHeader == null || pHeader.GetAttribute("EMailAddress") == "")
				{
					return _Error(1, "The request has no header with an e-mail address.");
				}
				pPacker = new CTransXMLPacker(new MemoryStream(pPacket));
				pDocument = pPacker.DecryptInsertedFile();
				if (pDocument.Length == 0)
				{
					// The cipher gives nothing for data it can't decrypt.
					return _Error(1, "The request holds no document, or one that could not be decrypted.");
				}
			}
			catch (Exception e)
			{
				return _Error(1, "The request could not be read: " + e.Message);
			}
			CServerJob pJob = new CServerJob();
			pJob.EMail = pHeader.GetAttribute("EMailAddress");
			pJob.Document = pHeader.GetAttribute("File");
			pJob.Directory = pHeader.GetAttribute("Directory");
			pJob.MailJobType = pHeader.GetAttribute("SEJobType");
			pJob.MailTo = pHeader.GetAttribute("MailTo");
			pJob.SendCopy = pHeader.GetAttribute("SendCopy") == "y";
			if (pJob.MailJobType != "" && pJob.MailTo.Trim(';', ' ') == "")
			{
				return _Error(1, "The mail has no recipients.");
			}
			string pExtension = Path.GetExtension(pJob.Document).ToLowerInvariant();
			bool pIsHtml = pHeader.GetAttribute("FileType") == ((int)EFileType.HtmlDocument).ToString() || pExtension == ".htm" || pExtension == ".html";
			string pError;
			// A translation check (the Word add-in's) is answered with its report instead of a translation.
			byte[] pTranslation = pHeader.GetAttribute("RequestType") == ((int)ERequestType.WordCheck).ToString()
				? CTransPlainTranslator.Check(pDocument, _GetCompiledDictionary(pJob.EMail), out pError)
				: CTransPlainTranslator.Translate(pDocument, pIsHtml, CTransPlainTranslator.GetMarker(pHeader.GetAttribute("TargetLanguage")), out pError);
			Stream pResult;
			if (pTranslation != null)
			{
				pResult = pPacker.ModifyFileNodeContents(new MemoryStream(pTranslation));
			}
			else
			{
				pJob.ErrorText = pError;
				pResult = pPacker.ReplaceFileNodeWithErrorNode("3", pError);
			}
			_Jobs.Add(pJob, ((MemoryStream)pResult).ToArray());
			return "<TalnoliaRequest QueueId=\"" + pJob.QueueId + "\"/>";
		}

		/// <summary>The dictionary (USD) of the user's last compilation upload, an empty one when there is none.</summary>
		private string _GetCompiledDictionary(string pEMail)
		{
			List<CServerJob> pCompilations = _Jobs.GetJobs(pEMail, true);
			if (pCompilations.Count == 0)
			{
				return "<Dictionary/>";
			}
			XmlDocument pRequest = _LoadXml(File.ReadAllBytes(_Jobs.GetPacketFile(pCompilations[pCompilations.Count - 1].QueueId)));
			return new CTransEncryption().DecryptBase64(pRequest.SelectSingleNode("/TalnoliaRequest/File").InnerText);
		}

		private string _StatusV1(HttpListenerRequest pRequest)
		{
			DataSet pSet = new DataSet("NewDataSet");
			DataTable pTable = pSet.Tables.Add("Table");
			string[] pColumns = { "QueueID", "RequestID", "UnitOfWorkID", "QueueStatusID", "Status", "JobType", "Date", "Time", "Document", "UnitOfWorkClientFileName", "UnitOfWorkClientFilePath", "ErrorText" };
			foreach (string pColumn in pColumns)
			{
				pTable.Columns.Add(pColumn, typeof(string));
			}
			foreach (CServerJob pJob in _Jobs.GetJobs(pRequest.QueryString["EMail"] ?? "", false))
			{
				_Jobs.Advance(pJob, true);
				pTable.Rows.Add(pJob.QueueId.ToString(), pJob.QueueId.ToString(), "", pJob.StatusV1.ToString(), pJob.StatusText, "Translate",
					pJob.Created.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), pJob.Created.ToString("h:mm tt", CultureInfo.InvariantCulture),
					pJob.Document, pJob.Document, pJob.Directory, pJob.ErrorText);
			}
			StringWriter pOut = new StringWriter();
			pSet.WriteXml(pOut);
			return pOut.ToString();
		}

		private string _StatusV2(HttpListenerRequest pRequest)
		{
			List<CServerJob> pList = new List<CServerJob>();
			string pQueues = pRequest.QueryString["Q"] ?? "";
			StringBuilder pReply = new StringBuilder("<TalnoliaResponse>");
			if (pQueues == "")
			{
				pList = _Jobs.GetJobs(pRequest.QueryString["EMail"] ?? "", false);
			}
			foreach (string pId in pQueues.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				CServerJob pJob = _Jobs.Find(pId);
				if (pJob != null && !pJob.IsCompile)
				{
					pList.Add(pJob);
				}
				else
				{
					pReply.Append("<Job QueueId=\"" + SecurityElement.Escape(pId) + "\" Status=\"0\" ErrorText=\"Unknown job\"/>");
				}
			}
			foreach (CServerJob pJob in pList)
			{
				bool pWasTranslated = pJob.Stage == 2;
				_Jobs.Advance(pJob, true);
				// A simple mail is sent by the server: at the status call after the one that saw it translated.
				if (pJob.MailJobType == "SimpleEmail" && pWasTranslated && !pJob.Completed && !pJob.Failed)
				{
					_SendMail(pJob);
				}
				pReply.Append("<Job QueueId=\"" + pJob.QueueId + "\" Status=\"" + pJob.StatusV2 + "\" ErrorText=\"" + SecurityElement.Escape(pJob.ErrorText) + "\"/>");
			}
			return pReply.Append("</TalnoliaResponse>").ToString();
		}

		private string _Download(string pQueueId)
		{
			CServerJob pJob = _Jobs.Find(pQueueId ?? "");
			if (pJob == null || pJob.IsCompile)
			{
				return _Error(2, "There is no job " + pQueueId + ".");
			}
			_Jobs.Advance(pJob, false);
			if (pJob.Stage < 2 && !pJob.Failed)
			{
				return _Error(4, "The translation of " + pJob.Document + " is not ready yet.");
			}
			return _LoadXml(File.ReadAllBytes(_Jobs.GetPacketFile(pJob.QueueId))).OuterXml;
		}

		/// <summary>With pSend, a translated review mail is sent first.</summary>
		private string _SetComplete(string pQueueId, bool pSend)
		{
			CServerJob pJob = _Jobs.Find(pQueueId ?? "");
			if (pJob != null && pJob.Failed)
			{
				_Jobs.Remove(pJob);
			}
			else if (pJob != null && pJob.Stage == 2 && pSend && pJob.MailJobType == "ReviewEmail" && !pJob.Completed)
			{
				_SendMail(pJob);
			}
			else if (pJob != null && pJob.Stage == 2)
			{
				pJob.Completed = true;
				_Jobs.Save();
			}
			return _JobReply(pQueueId, pJob);
		}

		private string _Cancel(string pQueueId)
		{
			CServerJob pJob = _Jobs.Find(pQueueId ?? "");
			if (pJob != null)
			{
				_Jobs.Advance(pJob, false);
			}
			if (pJob != null && !pJob.Failed && pJob.Stage < 2)
			{
				pJob.Cancelled = true;
				pJob.ErrorText = "The job was cancelled.";
				if (!pJob.IsCompile)
				{
					string pFile = _Jobs.GetPacketFile(pJob.QueueId);
					byte[] pPacket = ((MemoryStream)new CTransXMLPacker().ReplaceFileNodeWithErrorNode(pFile, "5", pJob.ErrorText)).ToArray();
					File.WriteAllBytes(pFile, pPacket);
				}
				_Jobs.Save();
			}
			return _JobReply(pQueueId, pJob);
		}

		private string _JobReply(string pQueueId, CServerJob pJob)
		{
			return "<TalnoliaResponse QueueId=\"" + SecurityElement.Escape(pQueueId ?? "") + "\" Status=\"" + (pJob == null ? "0" : pJob.StatusText) + "\"/>";
		}

		/// <summary>
		/// "Sends" a translated mail: the translated HTML, its title as the subject, lands as
		/// &lt;data&gt;/mail/&lt;address&gt;/&lt;QueueId&gt;.eml for each recipient, and for the sender when a copy was asked for.
		/// </summary>
		private void _SendMail(CServerJob pJob)
		{
			string pHtml = Encoding.UTF8.GetString(new CTransXMLPacker().DecryptInsertedFile(_Jobs.GetPacketFile(pJob.QueueId))).TrimStart('\uFEFF');
			Match pTitle = Regex.Match(pHtml, @"<title[^>]*>(.*?)</title\s*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			string pSubject = pTitle.Success ? WebUtility.HtmlDecode(pTitle.Groups[1].Value).Trim() : "";
			List<string> pRecipients = new List<string>(pJob.MailTo.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries));
			string pMail = "From: " + pJob.EMail + "\r\nTo: " + string.Join(", ", pRecipients.ToArray()) + "\r\nSubject: =?utf-8?B?"
				+ Convert.ToBase64String(Encoding.UTF8.GetBytes(pSubject)) + "?=\r\nDate: " + DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture)
				+ "\r\nMIME-Version: 1.0\r\nContent-Type: text/html; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\nX-Talnolia-QueueId: "
				+ pJob.QueueId + "\r\n\r\n" + pHtml;
			if (pJob.SendCopy)
			{
				pRecipients.Add(pJob.EMail);
			}
			foreach (string pRecipient in pRecipients)
			{
				string pFolder = _Jobs.GetMailFolder(pRecipient);
				Directory.CreateDirectory(pFolder);
				File.WriteAllText(Path.Combine(pFolder, pJob.QueueId + ".eml"), pMail, new UTF8Encoding(false));
			}
			pJob.Completed = true;
			_Jobs.Save();
		}

		#endregion

		#region Dictionary compilation

		private string _Compile(byte[] pPacket)
		{
			XmlElement pHeader;
			try
			{
				XmlDocument pRequest = _LoadXml(pPacket);
				pHeader = (XmlElement)pRequest.SelectSingleNode("/TalnoliaRequest/Header");
				XmlNode pFile = pRequest.SelectSingleNode("/TalnoliaRequest/File");
				if (pHeader == null || pHeader.GetAttribute("EMailAddress") == "" || pFile == null)
				{
					return _Error(1, "The request has no header with an e-mail address, or no dictionary.");
				}
				string pDictionary = new CTransEncryption().DecryptBase64(pFile.InnerText);
				if (pDictionary == null || _LoadXml(Encoding.UTF8.GetBytes(pDictionary)).DocumentElement.Name != "Dictionary")
				{
					return _Error(1, "The dictionary in the request could not be read.");
				}
			}
			catch (Exception e)
			{
				return _Error(1, "The request could not be read: " + e.Message);
			}
			CServerJob pJob = new CServerJob();
			pJob.IsCompile = true;
			pJob.EMail = pHeader.GetAttribute("EMailAddress");
			pJob.Document = "Dictionary";
			_Jobs.Add(pJob, pPacket);
			return "<TalnoliaRequest QueueId=\"" + pJob.QueueId + "\"/>";
		}

		private string _CompileStatus(string pQueueId)
		{
			CServerJob pJob = _Jobs.Find(pQueueId ?? "");
			string pStatus = "0", pDescription = "", pErrorText = "There is no compilation " + pQueueId + ".";
			if (pJob != null && pJob.IsCompile)
			{
				if (_Jobs.Advance(pJob, true))
				{
					_PublishDictionary(pJob);
				}
				pStatus = pJob.CompileStatus.ToString();
				pDescription = pJob.StatusText;
				pErrorText = pJob.ErrorText;
			}
			return "<TalnoliaResponse><Header QueueId=\"" + SecurityElement.Escape(pQueueId ?? "") + "\" Status=\"" + pStatus
				+ "\" StatusDescription=\"" + SecurityElement.Escape(pDescription) + "\" ErrorText=\"" + SecurityElement.Escape(pErrorText) + "\"/></TalnoliaResponse>";
		}

		private string _DownloadDictionary(string pEMail)
		{
			foreach (CServerJob pJob in _Jobs.GetJobs(pEMail, true))
			{
				if (_Jobs.Advance(pJob, false))
				{
					_PublishDictionary(pJob);
				}
			}
			string pFile = _Jobs.GetDictionaryFile(pEMail);
			return File.Exists(pFile) ? File.ReadAllText(pFile) : "<TalnoliaResponse/>";
		}

		/// <summary>
		/// A finished compilation becomes the user's dictionary, in the shape CTDMFileHandler.DownloadDictionary reads.
		/// </summary>
		private void _PublishDictionary(CServerJob pJob)
		{
			XmlDocument pRequest = _LoadXml(File.ReadAllBytes(_Jobs.GetPacketFile(pJob.QueueId)));
			XmlElement pHeader = (XmlElement)pRequest.SelectSingleNode("/TalnoliaRequest/Header");
			XmlNode pProfiles = pHeader.SelectSingleNode("Profiles");
			CTransEncryption pEncryption = new CTransEncryption();
			string pDictionary = pEncryption.DecryptBase64(pRequest.SelectSingleNode("/TalnoliaRequest/File").InnerText);

			XmlDocument pReply = new XmlDocument();
			XmlElement pRoot = pReply.CreateElement("TalnoliaResponse");
			pReply.AppendChild(pRoot);
			XmlElement pReplyHeader = pReply.CreateElement("Header");
			pReplyHeader.SetAttribute("EMailAddress", pJob.EMail);
			pReplyHeader.SetAttribute("SourceLanguage", pHeader.GetAttribute("SourceLanguage"));
			pReplyHeader.SetAttribute("TargetLanguage", pHeader.GetAttribute("TargetLanguage"));
			pReplyHeader.SetAttribute("GUID", pHeader.GetAttribute("GUID"));
			pReplyHeader.SetAttribute("QueueId", pJob.QueueId.ToString());
			pRoot.AppendChild(pReplyHeader);
			XmlElement pReplyProfiles = pReply.CreateElement("Profiles");
			pReplyProfiles.InnerXml = pProfiles == null ? "" : pProfiles.InnerXml;
			pReplyHeader.AppendChild(pReplyProfiles);
			XmlElement pFile = pReply.CreateElement("File");
			pFile.InnerText = pEncryption.EncryptBase64(pDictionary);
			pRoot.AppendChild(pFile);
			pReply.Save(_Jobs.GetDictionaryFile(pJob.EMail));
		}

		#endregion

		#region Licence server and web service

		/// <summary>
		/// The licence server stand-in refuses every activation, with an ErrorId the callers read as a refusal (the
		/// Outlook add-in's delegate dialog takes 0 and 1 for an added delegate).
		/// </summary>
		private string _Activation()
		{
			Stream pReply = new CTransXMLPacker().CreateActivationResponse(false, EProductType.LIGHT, 0, 2,
				"Activation is refused: the local licence server stand-in activates no product.", DateTime.Now);
			return _LoadXml(((MemoryStream)pReply).ToArray()).OuterXml;
		}

		private string _Soap(byte[] pBody, out int pCode)
		{
			pCode = 200;
			try
			{
				XmlDocument pEnvelope = _LoadXml(pBody);
				XmlNode pCall = pEnvelope.SelectSingleNode("//*[local-name()='QueryUserPreferences']");
				XmlNode pEMail = pCall.SelectSingleNode("*[local-name()='email']");
				XmlNode pPrefId = pCall.SelectSingleNode("*[local-name()='prefId']");
				string pResult = _QueryUserPreferences(pEMail.InnerText, pPrefId.InnerText.Trim());
				return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" "
					+ "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
					+ "<QueryUserPreferencesResponse xmlns=\"" + CONST_SOAP_NAMESPACE + "\"><QueryUserPreferencesResult>" + SecurityElement.Escape(pResult)
					+ "</QueryUserPreferencesResult></QueryUserPreferencesResponse></soap:Body></soap:Envelope>";
			}
			catch (Exception e)
			{
				pCode = 500;
				return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
					+ "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape("Not a QueryUserPreferences call: " + e.Message)
					+ "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
			}
		}

		/// <summary>
		/// The user's preference from UserPreferences.xml, read at each call; "" for an unknown user or preference.
		/// </summary>
		private string _QueryUserPreferences(string pEMail, string pPrefId)
		{
			XmlDocument pPreferences = new XmlDocument();
			pPreferences.Load(_GetPreferencesFile());
			foreach (XmlElement pUser in pPreferences.DocumentElement.SelectNodes("User"))
			{
				if (string.Equals(pUser.GetAttribute("EMail"), pEMail.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					foreach (XmlElement pPreference in pUser.SelectNodes("Preference"))
					{
						if (pPreference.GetAttribute("Id") == pPrefId)
						{
							return pPreference.InnerText;
						}
					}
				}
			}
			return "";
		}

		private string _GetPreferencesFile()
		{
			return Path.Combine(_DataFolder, "UserPreferences.xml");
		}

		#endregion

		#region Helpers

		private static string _Error(int pErrorId, string pErrorMessage)
		{
			return "<TalnoliaRequest><Error ErrorId=\"" + pErrorId + "\" ErrorMessage=\"" + SecurityElement.Escape(pErrorMessage) + "\"/></TalnoliaRequest>";
		}

		private static XmlDocument _LoadXml(byte[] pData)
		{
			XmlDocument pDoc = new XmlDocument { XmlResolver = null };
			pDoc.Load(new MemoryStream(pData));
			return pDoc;
		}

		private static byte[] _ReadBody(HttpListenerRequest pRequest)
		{
			MemoryStream pBody = new MemoryStream();
			pRequest.InputStream.CopyTo(pBody);
			return pBody.ToArray();
		}

		/// <summary>
		/// The uploaded file: the first part of a multipart/form-data body (WebClient.UploadFile), else the whole body.
		/// </summary>
		private static byte[] _ReadUpload(HttpListenerRequest pRequest)
		{
			byte[] pBody = _ReadBody(pRequest);
			string pType = pRequest.ContentType ?? "";
			int pAt = pType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (!pType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) || pAt < 0)
			{
				return pBody;
			}
			string pBoundary = "--" + pType.Substring(pAt + 9).Split(';')[0].Trim().Trim('"');
			// Latin-1 keeps one character per byte, so the indexes found in the text are those of the bytes.
			string pText = Encoding.GetEncoding(28591).GetString(pBody);
			int pStart = pText.IndexOf("\r\n\r\n", pText.IndexOf(pBoundary, StringComparison.Ordinal), StringComparison.Ordinal) + 4;
			int pEnd = pText.IndexOf("\r\n" + pBoundary, pStart, StringComparison.Ordinal);
			byte[] pFile = new byte[pEnd - pStart];
			Array.Copy(pBody, pStart, pFile, 0, pFile.Length);
			return pFile;
		}

		#endregion
	}
}
