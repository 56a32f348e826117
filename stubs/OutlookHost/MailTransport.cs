// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): its mail transport. A mail sent to a central
// site's address (Config.xml's CentralSiteMailId of each product) goes as RFC 822 text, its x- named properties
// as headers, to the translation server stand-in's central site (POST <server>/CentralSite); a mail to anyone else
// lands in this stand-in's own Inbox (one mailbox stands for every address here). Receiving takes the mails the
// server has put in its mail folders (<install>/server/mail/<address>/*.eml: the central site's answers, TSE's
// mails) into the Inbox, each once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;
using Recipient = Microsoft.Office.Interop.Outlook.Recipient;

namespace OutlookHost
{
	public class MailTransport
	{
		private readonly Application _Application;
		private readonly string _CentralSiteUrl;
		private readonly string _MailFolder;
		private readonly List<string> _CentralAddresses = new List<string>();
		private readonly string _ImportedFile;

		/// <summary>Becomes the application's transport and its send and receive.</summary>
		public MailTransport(Application pApplication, string pServerUrl, string pMailFolder, IEnumerable<string> pCentralAddresses, string pDataFolder)
		{
			_Application = pApplication;
			_CentralSiteUrl = new Uri(pServerUrl).GetLeftPart(UriPartial.Authority) + "/CentralSite";
			_MailFolder = pMailFolder;
			foreach (string p in pCentralAddresses)
			{
				if (!string.IsNullOrEmpty(p))
				{
					_CentralAddresses.Add(p.Trim().ToLowerInvariant());
				}
			}
			_ImportedFile = Path.Combine(pDataFolder, "imported.txt");
			pApplication.Transport = Send;
			pApplication.SendAndReceive = delegate { Receive(); };
		}

		/// <summary>The transport of an install: the server given or that of HKLM\SOFTWARE\Talnolia\WS, its mail folder under the install folder, Config.xml's central sites.</summary>
		public static MailTransport ForInstall(Application pApplication, string pInstallFolder, string pDataFolder, string pServerUrl)
		{
			string pUrl = pServerUrl ?? "http://127.0.0.1:8417/WS";
			using (RegistryKey pKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talnolia\WS"))
			{
				if (pServerUrl == null && pKey != null && pKey.GetValue("URL") != null)
				{
					pUrl = pKey.GetValue("URL").ToString();
				}
			}
			List<string> pCentral = new List<string>();
			foreach (EProductType pProduct in new EProductType[] { EProductType.LIGHT, EProductType.PRO, EProductType.CORP })
			{
				pCentral.Add(new CTransConfig(pProduct).CentralSiteMailID);
			}
			return new MailTransport(pApplication, pUrl, Path.Combine(Path.Combine(pInstallFolder, "server"), "mail"), pCentral, pDataFolder);
		}

		public bool IsCentralSite(string pAddress)
		{
			return _CentralAddresses.Contains((pAddress ?? "").Trim().ToLowerInvariant());
		}

		/// <summary>Delivers a sent mail: to the central site and/or into the Inbox; then receives.</summary>
		public void Send(MailItem pMail)
		{
			bool pCentral = false, pOther = false;
			foreach (Recipient p in pMail.Recipients)
			{
				p.Resolve();
				if (IsCentralSite(p.Address) || IsCentralSite(p.Name))
				{
					pCentral = true;
				}
				else
				{
					pOther = true;
				}
			}
			string pMime = ToMime(pMail);
			if (pCentral)
			{
				using (WebClient pClient = new WebClient())
				{
					pClient.Encoding = Encoding.UTF8;
					pClient.UploadString(_CentralSiteUrl, pMime);
				}
			}
			if (pOther)
			{
				Deliver(pMime);
			}
			Receive();
		}

		/// <summary>Takes the server's new mails into the Inbox; returns how many.</summary>
		public int Receive()
		{
			if (!Directory.Exists(_MailFolder))
			{
				return 0;
			}
			List<string> pImported = new List<string>(File.Exists(_ImportedFile) ? File.ReadAllLines(_ImportedFile) : new string[0]);
			List<string> pFiles = new List<string>(Directory.GetFiles(_MailFolder, "*.eml", SearchOption.AllDirectories));
			pFiles.Sort((a, b) => File.GetLastWriteTimeUtc(a).CompareTo(File.GetLastWriteTimeUtc(b)));
			int pCount = 0;
			foreach (string pFile in pFiles)
			{
				string pKey = Path.GetFileName(Path.GetDirectoryName(pFile)) + "/" + Path.GetFileName(pFile);
				if (pImported.Contains(pKey))
				{
					continue;
				}
				Deliver(File.ReadAllText(pFile, Encoding.UTF8));
				pImported.Add(pKey);
				File.AppendAllText(_ImportedFile, pKey + Environment.NewLine);
				pCount++;
			}
			return pCount;
		}

		/// <summary>Puts the mail into the Inbox, unread.</summary>
		public MailItem Deliver(string pMime)
		{
			MailItem pMail = FromMime(_Application.Session, pMime);
			pMail.Move(_Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
			return pMail;
		}

		/// <summary>The mail as RFC 822 text (UTF-8, base64 parts; attachments make it multipart/mixed).</summary>
		public static string ToMime(MailItem pMail)
		{
			StringBuilder pText = new StringBuilder();
			pText.Append("From: " + _Mailbox(pMail.SenderName, pMail.SenderEmailAddress) + "\r\n");
			foreach (OlMailRecipientType pType in new OlMailRecipientType[] { OlMailRecipientType.olTo, OlMailRecipientType.olCC })
			{
				List<string> pList = new List<string>();
				foreach (Recipient p in pMail.Recipients)
				{
					if (p.Type == (int)pType)
					{
						pList.Add(_Mailbox(p.Name, p.Address));
					}
				}
				if (pList.Count > 0)
				{
					pText.Append((pType == OlMailRecipientType.olTo ? "To: " : "Cc: ") + string.Join(", ", pList.ToArray()) + "\r\n");
				}
			}
			pText.Append("Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(pMail.Subject)) + "?=\r\n");
			pText.Append("Date: " + DateTime.UtcNow.ToString("r") + "\r\n");
			foreach (KeyValuePair<string, object> p in pMail.NamedProperties)
			{
				if (p.Key.StartsWith("x-", StringComparison.OrdinalIgnoreCase) && p.Value != null)
				{
					pText.Append(p.Key + ": " + Convert.ToString(p.Value) + "\r\n");
				}
			}
			pText.Append("MIME-Version: 1.0\r\n");
			bool pHtml = pMail.BodyFormat == OlBodyFormat.olFormatHTML;
			string pBody = _Part((pHtml ? "text/html" : "text/plain") + "; charset=utf-8", null, Encoding.UTF8.GetBytes(pHtml ? pMail.HTMLBody : pMail.Body));
			if (pMail.Attachments.Count == 0)
			{
				return pText.Append(pBody).ToString();
			}
			string pBoundary = "=_talnolia_" + Guid.NewGuid().ToString("N");
			pText.Append("Content-Type: multipart/mixed; boundary=\"" + pBoundary + "\"\r\n\r\n--" + pBoundary + "\r\n" + pBody);
			foreach (Attachment p in pMail.Attachments)
			{
				pText.Append("--" + pBoundary + "\r\n" + _Part("application/octet-stream; name=\"" + p.FileName + "\"", p.FileName, p.Data));
			}
			return pText.Append("--" + pBoundary + "--\r\n").ToString();
		}

		/// <summary>A received mail (not yet in a folder) from RFC 822 text: headers, text or HTML body, attachments.</summary>
		public static MailItem FromMime(NameSpace pSession, string pMime)
		{
			MailItem pMail = new MailItem(pSession);
			pMime = pMime.Replace("\r\n", "\n").Replace("\n", "\r\n");
			Dictionary<string, string> pHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string pBody = _ReadHeaders(pMime, pHeaders);
			pMail.Props["TransportHeaders"] = pMime.Substring(0, pMime.Length - pBody.Length);
			pMail.Props["Subject"] = _Header(pHeaders, "Subject");
			string pFrom = _Header(pHeaders, "From");
			Match pFromAddress = Regex.Match(pFrom, "<([^>]+)>");
			pMail.Props["SenderEmailAddress"] = pFromAddress.Success ? pFromAddress.Groups[1].Value : pFrom.Trim();
			pMail.Props["SenderName"] = pFromAddress.Success ? pFrom.Substring(0, pFromAddress.Index).Trim(' ', '"') : pFrom.Trim();
			if ((string)pMail.Props["SenderName"] == "")
			{
				pMail.Props["SenderName"] = pMail.Props["SenderEmailAddress"];
			}
			DateTime pDate;
			pMail.Props["SentOn"] = DateTime.TryParse(_Header(pHeaders, "Date"), out pDate) ? pDate : DateTime.Now;
			pMail.Props["ReceivedTime"] = DateTime.Now;
			foreach (string pName in new string[] { "To", "Cc" })
			{
				foreach (Match p in Regex.Matches(_Header(pHeaders, pName), "(\"[^\"]*\"|[^,])+"))
				{
					if (p.Value.Trim() != "")
					{
						pMail.Recipients.Add(p.Value.Trim()).Type = pName == "To" ? (int)OlMailRecipientType.olTo : (int)OlMailRecipientType.olCC;
					}
				}
			}
			_ReadPart(pMail, pHeaders, pBody);
			pMail.Props["Sent"] = true;
			pMail.Props["UnRead"] = true;
			pMail.Props["Saved"] = true;
			return pMail;
		}

		private static void _ReadPart(MailItem pMail, Dictionary<string, string> pHeaders, string pBody)
		{
			string pType = _Header(pHeaders, "Content-Type");
			Match pBoundary = Regex.Match(pType, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
			if (pType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && pBoundary.Success)
			{
				string[] pParts = pBody.Split(new string[] { "--" + pBoundary.Groups[1].Value }, StringSplitOptions.None);
				for (int i = 1; i < pParts.Length; i++)
				{
					if (!pParts[i].StartsWith("--"))
					{
						Dictionary<string, string> pPartHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						_ReadPart(pMail, pPartHeaders, _ReadHeaders(pParts[i].TrimStart('\r', '\n'), pPartHeaders));
					}
				}
				return;
			}
			// Only a base64 part is decoded; a quoted-printable part is taken as UTF-8 text as it
			// stands, whereas Outlook decodes quoted-printable bodies.
			byte[] pData = string.Equals(_Header(pHeaders, "Content-Transfer-Encoding").Trim(), "base64", StringComparison.OrdinalIgnoreCase)
				? Convert.FromBase64String(Regex.Replace(pBody, "[^A-Za-z0-9+/=]", "")) : Encoding.UTF8.GetBytes(pBody);
			Match pName = Regex.Match(_Header(pHeaders, "Content-Disposition") + ";" + pType, "name=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
			if (pName.Success)
			{
				pMail.Attachments.Add(pName.Groups[1].Value, pData);
			}
			else if (pType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase))
			{
				pMail.HTMLBody = Encoding.UTF8.GetString(pData);
			}
			else
			{
				pMail.Body = Encoding.UTF8.GetString(pData);
			}
		}

		private static string _Part(string pContentType, string pFileName, byte[] pData)
		{
			StringBuilder pText = new StringBuilder("Content-Type: " + pContentType + "\r\nContent-Transfer-Encoding: base64\r\n");
			if (pFileName != null)
			{
				pText.Append("Content-Disposition: attachment; filename=\"" + pFileName + "\"\r\n");
			}
			pText.Append("\r\n");
			string pBase64 = Convert.ToBase64String(pData);
			for (int i = 0; i < pBase64.Length; i += 76)
			{
				pText.Append(pBase64.Substring(i, Math.Min(76, pBase64.Length - i)) + "\r\n");
			}
			return pText.ToString();
		}

		private static string _Mailbox(string pName, string pAddress)
		{
			return pAddress == "" ? pName : pName == "" || pName == pAddress ? pAddress : "\"" + pName.Replace("\"", "") + "\" <" + pAddress + ">";
		}

		private static string _ReadHeaders(string pText, Dictionary<string, string> pHeaders)
		{
			int pEnd = pText.IndexOf("\r\n\r\n");
			string pHead = pEnd < 0 ? pText : pText.Substring(0, pEnd);
			foreach (string pLine in Regex.Replace(pHead, "\r\n[ \t]+", " ").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				int pColon = pLine.IndexOf(':');
				if (pColon > 0 && !pHeaders.ContainsKey(pLine.Substring(0, pColon).Trim()))
				{
					pHeaders[pLine.Substring(0, pColon).Trim()] = pLine.Substring(pColon + 1).Trim();
				}
			}
			return pEnd < 0 ? "" : pText.Substring(pEnd + 4);
		}

		private static string _Header(Dictionary<string, string> pHeaders, string pName)
		{
			string pValue;
			if (!pHeaders.TryGetValue(pName, out pValue))
			{
				return "";
			}
			// Only base64 encoded words in UTF-8 are decoded; a Q-encoded word or one in another
			// charset stays as written, whereas Outlook decodes every RFC 2047 form.
			return Regex.Replace(pValue, @"=\?utf-8\?B\?([^?]*)\?=", m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)), RegexOptions.IgnoreCase);
		}
	}
}
