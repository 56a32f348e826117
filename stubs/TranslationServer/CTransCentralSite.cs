// Part of the translation server stand-in (see Program.cs): the central site, which the Outlook add-in (008) reaches
// by mail. The Outlook stand-in's transport posts each mail to the central site's address here (POST /CentralSite,
// the mail as RFC 822 text). The request carries x-trans-emailaddress and x-trans-validationcode (each encrypted with
// the client's cipher, CTransEncryption) and, between two <#TRANS_ENCRIPTED#> markers in its body, the encrypted
// message packet (CTransMessagePacker's TalnoliaMessage: ControlParts, SubjectParts, BodyParts). The newest control
// part's body and subject are "translated" plainly (CTransPlainTranslator) into each language asked for and added to
// its groups as parts of that ContentLanguage; the answer is mail with x-from-trans and the packet, landing as
// <data>/mail/<address>/<id>.eml (where TSE's mails land too):
//   send (ActionType 0 new, 1 reply, 2 forward): to each recipient (SendOptions/Recipients, else ExchangeOptions), in
//     the recipient's language (the original for DNT or the sender's language), x-from-trans 0 (a mail from the server);
//   translate (3) and check (4): to the sender, in ReceiveOptions@TargetLanguage, x-from-trans 4 for a draft (x-drafts 1),
//     3 for a translated mail, 2 for a check;
//   a request without the sender, a validation code or a packet: an error mail to the sender (x-from-trans 1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace TranslationServer
{
	internal class CTransCentralSite
	{
		private const string CONST_MARKER = "<#TRANS_ENCRIPTED#>";
		private readonly CServerJobs _Jobs;
		private int _Sequence;

		public CTransCentralSite(CServerJobs pJobs)
		{
			_Jobs = pJobs;
		}

		/// <summary>Answers one request mail; the reply names the mails sent.</summary>
		public string Receive(byte[] pRequest)
		{
			CMailMessage pMail = CMailMessage.Parse(Encoding.UTF8.GetString(pRequest));
			CTransEncryption pEncryption = new CTransEncryption();
			string pSender = _DecryptText(pEncryption, pMail.GetHeader("x-trans-emailaddress"));
			if (pSender == "")
			{
				pSender = CMailMessage.Address(pMail.GetHeader("From"));
			}
			string pPacket = _GetPacket(pMail.Body);
			string pXml = pPacket == "" ? "" : _Decrypt(pEncryption, pPacket);
			if (_Decrypt(pEncryption, pMail.GetHeader("x-trans-validationcode")) == "" || pXml == "" || pSender == "")
			{
				return _Send(_Error(pMail, pSender, "The mail carries no sender, validation code or translation request."), new string[] { pSender });
			}
			CTransMessagePacker pPacker = new CTransMessagePacker(pXml);
			XmlDocument pMessage = pPacker.GetDocumentElement();
			XmlElement pControl = null;
			foreach (XmlElement p in pMessage.SelectNodes("//ControlParts/ControlPart"))
			{
				if (pControl == null || _Int(p.GetAttribute("Id")) >= _Int(pControl.GetAttribute("Id")))
				{
					pControl = p;
				}
			}
			if (pControl == null)
			{
				return _Send(_Error(pMail, pSender, "The translation request has no control part."), new string[] { pSender });
			}
			string pId = pControl.GetAttribute("Id");
			string pSource = pControl.GetAttribute("SourceLanguage");
			XmlElement pGeneral = (XmlElement)pControl.SelectSingleNode("Options/General");
			string pAction = pGeneral == null ? "0" : pGeneral.GetAttribute("ActionType");
			bool pTranslateSubject = pGeneral != null && pGeneral.GetAttribute("TranslateSubjectFlag") == "1";
			XmlElement pBodyGroup = (XmlElement)pMessage.SelectSingleNode("//BodyParts/BodyPartGroup[@ControlId='" + pId + "']");
			XmlElement pBody = pBodyGroup == null ? null : (XmlElement)(pBodyGroup.SelectSingleNode("BodyPart[@ContentLanguage='" + pSource + "']") ?? pBodyGroup.SelectSingleNode("BodyPart"));
			XmlElement pSubjectGroup = (XmlElement)pMessage.SelectSingleNode("//SubjectParts/SubjectPartGroup[@ControlId='" + pId + "']");
			XmlElement pSubject = pSubjectGroup == null ? null : (XmlElement)(pSubjectGroup.SelectSingleNode("SubjectPart[@ContentLanguage='" + pSource + "']") ?? pSubjectGroup.SelectSingleNode("SubjectPart"));
			bool pIsHtml = pBody != null && pBody.GetAttribute("ContentType") == "text/html";

			if (pAction == "3" || pAction == "4")
			{
				XmlElement pReceive = (XmlElement)pControl.SelectSingleNode("Options/ReceiveOptions");
				string pTarget = pReceive == null ? "" : pReceive.GetAttribute("TargetLanguage");
				if (pTarget == "")
				{
					return _Send(_Error(pMail, pSender, "The translation request names no target language."), new string[] { pSender });
				}
				_AddLanguage(pBody, pSubject, pTarget);
				string pType = pAction == "4" ? "2" : pMail.GetHeader("x-drafts") == "1" ? "4" : "3";
				CMailMessage pReply = _Reply(pMail, pPacker, pBody, pSubject, pTarget, pTranslateSubject || pAction == "3", pIsHtml, pType);
				pReply.SetHeader("From", pMail.GetHeader("To"));
				pReply.SetHeader("To", pSender);
				return _Send(pReply, new string[] { pSender });
			}

			XmlNodeList pRecipients = pControl.SelectNodes("Options/SendOptions/Recipients/Recipient");
			if (pRecipients.Count == 0)
			{
				pRecipients = pControl.SelectNodes("Options/ExchangeOptions/EMailAddresses/EMailAddress");
			}
			List<string> pTo = new List<string>(), pCc = new List<string>(), pAll = new List<string>();
			foreach (XmlElement p in pRecipients)
			{
				string pLanguage = p.GetAttribute("Language");
				if (p.GetAttribute("DNT") != "1" && pLanguage != "" && pLanguage != pSource)
				{
					_AddLanguage(pBody, pSubject, pLanguage);
				}
				(p.GetAttribute("Mode") == "2" ? pCc : pTo).Add(p.GetAttribute("EMailId"));
			}
			StringBuilder pSent = new StringBuilder();
			foreach (XmlElement p in pRecipients)
			{
				string pAddress = p.GetAttribute("EMailId");
				if (pAddress == "" || pAll.Contains(pAddress.ToLowerInvariant()))
				{
					continue;
				}
				pAll.Add(pAddress.ToLowerInvariant());
				string pLanguage = p.GetAttribute("DNT") == "1" || p.GetAttribute("Language") == "" ? pSource : p.GetAttribute("Language");
				CMailMessage pReply = _Reply(pMail, pPacker, pBody, pSubject, pLanguage, pTranslateSubject, pIsHtml, "0");
				pReply.SetHeader("From", pSender);
				pReply.SetHeader("To", string.Join(", ", pTo.ToArray()));
				if (pCc.Count > 0)
				{
					pReply.SetHeader("Cc", string.Join(", ", pCc.ToArray()));
				}
				pSent.Append(_Send(pReply, new string[] { pAddress }));
			}
			return pSent.Length == 0 ? _Send(_Error(pMail, pSender, "The translation request names no recipients."), new string[] { pSender }) : pSent.ToString();
		}

		/// <summary>Adds the body and subject in that language to their groups (once).</summary>
		private static void _AddLanguage(XmlElement pBody, XmlElement pSubject, string pLanguage)
		{
			foreach (XmlElement pPart in new XmlElement[] { pBody, pSubject })
			{
				if (pPart == null || pPart.ParentNode.SelectSingleNode(pPart.Name + "[@ContentLanguage='" + pLanguage + "']") != null)
				{
					continue;
				}
				XmlElement pTranslation = (XmlElement)pPart.CloneNode(true);
				pTranslation.SetAttribute("ContentLanguage", pLanguage);
				pTranslation.InnerText = _Translate(pPart.InnerText, pPart.GetAttribute("ContentType") == "text/html", pLanguage);
				pPart.ParentNode.AppendChild(pTranslation);
			}
		}

		private static string _Translate(string pText, bool pIsHtml, string pLanguage)
		{
			string pError;
			byte[] pResult = CTransPlainTranslator.Translate(new UTF8Encoding(false).GetBytes(pText), pIsHtml, CTransPlainTranslator.GetMarker(pLanguage), out pError);
			return pResult == null ? pText : new UTF8Encoding(false).GetString(pResult);
		}

		/// <summary>A mail whose body is the text in that language with the packet appended between the markers.</summary>
		private static CMailMessage _Reply(CMailMessage pRequest, CTransMessagePacker pMessage, XmlElement pBody, XmlElement pSubject, string pLanguage,
			bool pTranslateSubject, bool pIsHtml, string pMailType)
		{
			XmlNode pText = pBody == null ? null : pBody.ParentNode.SelectSingleNode("BodyPart[@ContentLanguage='" + pLanguage + "']") ?? pBody;
			XmlNode pTitle = pSubject == null ? null : pSubject.ParentNode.SelectSingleNode("SubjectPart[@ContentLanguage='" + pLanguage + "']") ?? pSubject;
			string pBreak = pIsHtml ? "<br>" : "\r\n";
			string pPacket = pBreak + CONST_MARKER + pBreak + new CTransEncryption().EncryptBase64(pMessage.GetXML()) + pBreak + CONST_MARKER + pBreak;
			string pContent = pText == null ? "" : pText.InnerText;
			int pEnd = pIsHtml ? pContent.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase) : -1;
			CMailMessage pReply = new CMailMessage();
			pReply.SetHeader("Subject", pTranslateSubject && pTitle != null ? pTitle.InnerText : pRequest.GetHeader("Subject"));
			pReply.SetHeader("x-from-trans", pMailType);
			pReply.ContentType = pIsHtml ? "text/html" : "text/plain";
			pReply.Body = pEnd < 0 ? pContent + pPacket : pContent.Substring(0, pEnd) + pPacket + pContent.Substring(pEnd);
			return pReply;
		}

		private static CMailMessage _Error(CMailMessage pRequest, string pSender, string pText)
		{
			CMailMessage pReply = new CMailMessage();
			pReply.SetHeader("From", pRequest.GetHeader("To"));
			pReply.SetHeader("To", pSender);
			pReply.SetHeader("Subject", "Translation failed: " + pRequest.GetHeader("Subject"));
			pReply.SetHeader("x-from-trans", "1");
			pReply.ContentType = "text/plain";
			pReply.Body = pText + "\r\n";
			return pReply;
		}

		/// <summary>Writes the mail into each address's mail folder; returns what was sent.</summary>
		private string _Send(CMailMessage pMail, string[] pAddresses)
		{
			pMail.SetHeader("Date", DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture));
			string pName = "cs-" + DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + (++_Sequence) + ".eml";
			StringBuilder pSent = new StringBuilder();
			foreach (string pAddress in pAddresses)
			{
				if (pAddress == "")
				{
					continue;
				}
				string pFolder = _Jobs.GetMailFolder(pAddress);
				Directory.CreateDirectory(pFolder);
				File.WriteAllText(Path.Combine(pFolder, pName), pMail.ToString(), new UTF8Encoding(false));
				pSent.Append("<Mail To=\"" + System.Security.SecurityElement.Escape(pAddress) + "\" Type=\"" + pMail.GetHeader("x-from-trans") + "\" File=\"" + pName + "\"/>");
			}
			return pSent.ToString();
		}

		/// <summary>The text between the two markers (line breaks and HTML breaks left out), or "".</summary>
		private static string _GetPacket(string pBody)
		{
			int pStart = pBody.IndexOf(CONST_MARKER);
			int pEnd = pStart < 0 ? -1 : pBody.IndexOf(CONST_MARKER, pStart + CONST_MARKER.Length);
			if (pEnd < 0)
			{
				return "";
			}
			string pPacket = pBody.Substring(pStart + CONST_MARKER.Length, pEnd - pStart - CONST_MARKER.Length);
			return Regex.Replace(pPacket, @"<[^>]*>|&nbsp;|\s", "");
		}

		private static string _Decrypt(CTransEncryption pEncryption, string pText)
		{
			try
			{
				return pText == "" ? "" : pEncryption.DecryptBase64(pText) ?? "";
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// A plain text the client encrypted with EncryptBase64 (the sender's address), or "": DecryptBase64 gives back
		/// only XML.
		/// </summary>
		private static string _DecryptText(CTransEncryption pEncryption, string pText)
		{
			try
			{
				return pText == "" ? "" : Encoding.UTF8.GetString(pEncryption.DecryptByte(Convert.FromBase64String(pText)));
			}
			catch (Exception)
			{
				return "";
			}
		}

		private static int _Int(string pText)
		{
			int pValue;
			return int.TryParse(pText, out pValue) ? pValue : -1;
		}
	}

	/// <summary>A mail as RFC 822 text: headers (x-headers included), one text body (the first text part of a multipart mail).</summary>
	internal class CMailMessage
	{
		private readonly List<KeyValuePair<string, string>> _Headers = new List<KeyValuePair<string, string>>();
		public string ContentType = "text/plain";
		public string Body = "";

		public string GetHeader(string pName)
		{
			foreach (KeyValuePair<string, string> p in _Headers)
			{
				if (string.Equals(p.Key, pName, StringComparison.OrdinalIgnoreCase))
				{
					return p.Value;
				}
			}
			return "";
		}

		public void SetHeader(string pName, string pValue)
		{
			_Headers.RemoveAll(p => string.Equals(p.Key, pName, StringComparison.OrdinalIgnoreCase));
			_Headers.Add(new KeyValuePair<string, string>(pName, pValue ?? ""));
		}

		/// <summary>The address in "Name &lt;address&gt;" (or the text itself).</summary>
		public static string Address(string pText)
		{
			Match pMatch = Regex.Match(pText ?? "", "<([^>]+)>");
			return pMatch.Success ? pMatch.Groups[1].Value : (pText ?? "").Trim();
		}

		public override string ToString()
		{
			StringBuilder pText = new StringBuilder();
			foreach (KeyValuePair<string, string> p in _Headers)
			{
				string pValue = p.Key == "Subject" && Regex.IsMatch(p.Value, "[^\\x20-\\x7E]") ? "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p.Value)) + "?=" : p.Value;
				pText.Append(p.Key + ": " + pValue + "\r\n");
			}
			pText.Append("MIME-Version: 1.0\r\nContent-Type: " + ContentType + "; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
			string pBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(Body));
			for (int i = 0; i < pBase64.Length; i += 76)
			{
				pText.Append(pBase64.Substring(i, Math.Min(76, pBase64.Length - i)) + "\r\n");
			}
			return pText.ToString();
		}

		public static CMailMessage Parse(string pText)
		{
			CMailMessage pMail = new CMailMessage();
			string pBody = _ReadHeaders(pText, pMail._Headers);
			string pType = pMail.GetHeader("Content-Type");
			Match pBoundary = Regex.Match(pType, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
			if (pType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && pBoundary.Success)
			{
				foreach (string pPart in pBody.Split(new string[] { "--" + pBoundary.Groups[1].Value }, StringSplitOptions.None))
				{
					List<KeyValuePair<string, string>> pPartHeaders = new List<KeyValuePair<string, string>>();
					string pPartBody = _ReadHeaders(pPart.TrimStart('\r', '\n'), pPartHeaders);
					string pPartType = pPartHeaders.Find(h => h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)).Value ?? "";
					if (pPartType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
					{
						pMail.ContentType = pPartType.Split(';')[0].Trim();
						pMail.Body = _Decode(pPartBody, pPartHeaders.Find(h => h.Key.Equals("Content-Transfer-Encoding", StringComparison.OrdinalIgnoreCase)).Value);
						break;
					}
				}
			}
			else
			{
				pMail.ContentType = pType == "" ? "text/plain" : pType.Split(';')[0].Trim();
				pMail.Body = _Decode(pBody, pMail.GetHeader("Content-Transfer-Encoding"));
			}
			pMail.SetHeader("Subject", _DecodeWords(pMail.GetHeader("Subject")));
			return pMail;
		}

		private static string _ReadHeaders(string pText, List<KeyValuePair<string, string>> pHeaders)
		{
			int pEnd = pText.IndexOf("\r\n\r\n");
			string pHead = pEnd < 0 ? pText : pText.Substring(0, pEnd);
			foreach (string pLine in Regex.Replace(pHead, "\r\n[ \t]+", " ").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				int pColon = pLine.IndexOf(':');
				if (pColon > 0)
				{
					pHeaders.Add(new KeyValuePair<string, string>(pLine.Substring(0, pColon).Trim(), pLine.Substring(pColon + 1).Trim()));
				}
			}
			return pEnd < 0 ? "" : pText.Substring(pEnd + 4);
		}

		private static string _Decode(string pBody, string pEncoding)
		{
			if (string.Equals((pEncoding ?? "").Trim(), "base64", StringComparison.OrdinalIgnoreCase))
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(pBody, "[^A-Za-z0-9+/=]", "")));
			}
			return pBody;
		}

		private static string _DecodeWords(string pText)
		{
			return Regex.Replace(pText, @"=\?utf-8\?B\?([^?]*)\?=", m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)), RegexOptions.IgnoreCase);
		}
	}
}
