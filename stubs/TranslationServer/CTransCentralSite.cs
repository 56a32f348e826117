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
//   translate (3) and check (4): to the sender, in ReceiveOptions@TargetLanguage, x-from-trans 4 for a draft (x-drafts 1;
//     its To and Cc those of the draft), 3 for a translated mail, 2 for a check;
//   a request without the sender, a validation code or a packet: an error mail to the sender (x-from-trans 1).
// The text of the packet's earlier groups (what a reply or forward quotes), in the answer's language, follows the new
// text. A sender's requests whose validation code carries no activation code are counted; with the one that reaches
// the product's TempRegisterRequestCount (CTransProductLimitRule) the sender also gets the CROSSED_MAIL_LIMIT mail
// (x-from-trans 5).
// The request's attachments go along with each answer; those its control part's SendOptions/Attachments names are
// "translated" the same way (into their TargetLanguage, or the answer's language) and recorded in the packet as
// AttachmentParts/AttachmentPartGroup/AttachmentPart (Order, FileName, languages, Size, Translated 1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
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
		private readonly Dictionary<string, long> _Unactivated = new Dictionary<string, long>();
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
			string pCode = _Decrypt(pEncryption, pMail.GetHeader("x-trans-validationcode"));
			if (pCode == "" || pXml == "" || pSender == "")
			{
				return _Send(_Error(pMail, pSender, "The mail carries no sender, validation code or translation request."), new string[] { pSender });
			}
			string pLimit = _CountUnactivated(pMail, pSender, pCode);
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
				return pLimit + _Send(_Error(pMail, pSender, "The translation request has no control part."), new string[] { pSender });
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
			XmlNode pTextGroup = _FromEarlierGroups(pBody, pSource);
			_FromEarlierGroups(pSubject, pSource);
			bool pIsHtml = pBody != null && pBody.GetAttribute("ContentType") == "text/html";

			if (pAction == "3" || pAction == "4")
			{
				XmlElement pReceive = (XmlElement)pControl.SelectSingleNode("Options/ReceiveOptions");
				string pTarget = pReceive == null ? "" : pReceive.GetAttribute("TargetLanguage");
				if (pTarget == "")
				{
					return pLimit + _Send(_Error(pMail, pSender, "The translation request names no target language."), new string[] { pSender });
				}
				_AddLanguage(pBody, pSubject, pTarget);
				string pType = pAction == "4" ? "2" : pMail.GetHeader("x-drafts") == "1" ? "4" : "3";
				List<KeyValuePair<string, byte[]>> pFiles = _Attachments(pMail, pPacker, pControl, pSource, pTarget);
				CMailMessage pReply = _Reply(pMail, pPacker, pBody, pTextGroup, pSubject, pTarget, pTranslateSubject || pAction == "3", pIsHtml, pType);
				pReply.Attachments.AddRange(pFiles);
				pReply.SetHeader("From", pMail.GetHeader("To"));
				pReply.SetHeader("To", pSender);
				if (pType == "4")
				{
					// A draft's translation comes to the sender addressed as the draft was, for the add-in to send it on.
					List<string> pDraftTo = new List<string>(), pDraftCc = new List<string>();
					foreach (XmlElement p in pControl.SelectNodes("Options//EMailAddress[@Mode!='3']"))
					{
						(p.GetAttribute("Mode") == "2" ? pDraftCc : pDraftTo).Add(p.GetAttribute("EMailId"));
					}
					pReply.SetHeader("To", string.Join(", ", pDraftTo.ToArray()));
					pReply.SetHeader("Cc", string.Join(", ", pDraftCc.ToArray()));
				}
				return pLimit + _Send(pReply, new string[] { pSender });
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
				List<KeyValuePair<string, byte[]>> pFiles = _Attachments(pMail, pPacker, pControl, pSource, pLanguage);
				CMailMessage pReply = _Reply(pMail, pPacker, pBody, pTextGroup, pSubject, pLanguage, pTranslateSubject, pIsHtml, "0");
				pReply.Attachments.AddRange(pFiles);
				pReply.SetHeader("From", pSender);
				pReply.SetHeader("To", string.Join(", ", pTo.ToArray()));
				if (pCc.Count > 0)
				{
					pReply.SetHeader("Cc", string.Join(", ", pCc.ToArray()));
				}
				pSent.Append(_Send(pReply, new string[] { pAddress }));
			}
			return pLimit + (pSent.Length == 0 ? _Send(_Error(pMail, pSender, "The translation request names no recipients."), new string[] { pSender }) : pSent.ToString());
		}

		/// <summary>
		/// Counts the sender's request when its validation code carries no activation code; for the request that reaches
		/// the limit of such requests, sends the sender the CROSSED_MAIL_LIMIT mail and returns what was sent, else "".
		/// </summary>
		private string _CountUnactivated(CMailMessage pRequest, string pSender, string pCode)
		{
			XmlDocument pValidation = new XmlDocument();
			pValidation.LoadXml(pCode);
			XmlElement pCodeElement = (XmlElement)pValidation.SelectSingleNode("//ValidationCode");
			if (pCodeElement == null || pCodeElement.GetAttribute("ActivationCode") != "")
			{
				return "";
			}
			long pCount;
			lock (_Unactivated)
			{
				_Unactivated.TryGetValue(pSender.ToLowerInvariant(), out pCount);
				_Unactivated[pSender.ToLowerInvariant()] = ++pCount;
			}
			long pAllowed = new CTransProductLimitRule((EProductType)_Int(pCodeElement.GetAttribute("ProductType"))).TempRegisterRequestCount;
			if (pCount != pAllowed)
			{
				return "";
			}
			CMailMessage pMail = _Error(pRequest, pSender, "You have sent " + pAllowed + " translation requests without activating the product: activate it to go on.");
			pMail.SetHeader("Subject", "Translation limit reached");
			pMail.SetHeader("x-from-trans", "5");
			return _Send(pMail, new string[] { pSender });
		}

		/// <summary>
		/// The add-in sends a sent or received mail's packet with the new control part's body and subject empty (its text
		/// is in the earlier groups): such a part takes the text of the newest earlier group's part in its language, else
		/// of that group's first part. Returns the group whose text the part holds.
		/// </summary>
		private static XmlNode _FromEarlierGroups(XmlElement pPart, string pSource)
		{
			if (pPart == null || pPart.InnerText != "")
			{
				return pPart == null ? null : pPart.ParentNode;
			}
			XmlNodeList pGroups = pPart.ParentNode.ParentNode.ChildNodes;
			for (int i = pGroups.Count - 1; i >= 0; i--)
			{
				XmlElement pEarlier = pGroups[i] == pPart.ParentNode ? null
					: (XmlElement)(pGroups[i].SelectSingleNode(pPart.Name + "[@ContentLanguage='" + pSource + "']") ?? pGroups[i].SelectSingleNode(pPart.Name));
				if (pEarlier != null && pEarlier.InnerText != "")
				{
					pPart.InnerText = pEarlier.InnerText;
					if (pEarlier.HasAttribute("ContentType"))
					{
						pPart.SetAttribute("ContentType", pEarlier.GetAttribute("ContentType"));
					}
					return pGroups[i];
				}
			}
			return pPart.ParentNode;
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

		/// <summary>
		/// The request's attachments for a reply in that language, its packet's AttachmentParts set for them: each one the control part's SendOptions/Attachments names (by Order, its place in the mail, counted from 1)
		/// is "translated" into its TargetLanguage (TranslateMode 1) or the reply's language (0) and recorded in the
		/// packet as an AttachmentPart (Order, FileName, SourceLanguage, TargetLanguage, Size, Translated 1); the
		/// others go along as they came, as does one that is not text.
		/// </summary>
		private static List<KeyValuePair<string, byte[]>> _Attachments(CMailMessage pRequest, CTransMessagePacker pMessage, XmlElement pControl,
			string pSource, string pLanguage)
		{
			XmlDocument pDocument = pMessage.GetDocumentElement();
			XmlNode pOld = pDocument.DocumentElement.SelectSingleNode("AttachmentParts");
			if (pOld != null)
			{
				pDocument.DocumentElement.RemoveChild(pOld);
			}
			XmlElement pGroup = null;
			List<KeyValuePair<string, byte[]>> pFiles = new List<KeyValuePair<string, byte[]>>();
			for (int i = 0; i < pRequest.Attachments.Count; i++)
			{
				KeyValuePair<string, byte[]> pAttachment = pRequest.Attachments[i];
				XmlElement pAsked = (XmlElement)pControl.SelectSingleNode("Options/SendOptions/Attachments/Attachment[@Order='" + (i + 1) + "']");
				string pTarget = pAsked == null ? "" : pAsked.GetAttribute("TranslateMode") == "1" ? pAsked.GetAttribute("TargetLanguage") : pLanguage;
				string pFrom = pAsked == null || pAsked.GetAttribute("SourceLanguage") == "" ? pSource : pAsked.GetAttribute("SourceLanguage");
				string pError;
				byte[] pTranslated = pTarget == "" || pTarget == pFrom ? null
					: CTransPlainTranslator.Translate(pAttachment.Value, Regex.IsMatch(pAttachment.Key, @"\.html?$", RegexOptions.IgnoreCase), CTransPlainTranslator.GetMarker(pTarget), out pError);
				pFiles.Add(new KeyValuePair<string, byte[]>(pAttachment.Key, pTranslated ?? pAttachment.Value));
				if (pTranslated == null)
				{
					continue;
				}
				if (pGroup == null)
				{
					XmlElement pParts = pDocument.CreateElement("AttachmentParts");
					pDocument.DocumentElement.AppendChild(pParts);
					pGroup = pDocument.CreateElement("AttachmentPartGroup");
					pGroup.SetAttribute("ControlId", pControl.GetAttribute("Id"));
					pParts.AppendChild(pGroup);
				}
				XmlElement pPart = pDocument.CreateElement("AttachmentPart");
				pPart.SetAttribute("Order", (i + 1).ToString());
				pPart.SetAttribute("FileName", pAttachment.Key);
				pPart.SetAttribute("SourceLanguage", pFrom);
				pPart.SetAttribute("TargetLanguage", pTarget);
				pPart.SetAttribute("Size", pAsked.GetAttribute("Size"));
				pPart.SetAttribute("Translated", "1");
				pGroup.AppendChild(pPart);
			}
			return pFiles;
		}

		/// <summary>
		/// A mail whose body is the text in that language, then the text of the groups before pTextGroup, with the packet
		/// appended between the markers.
		/// </summary>
		private static CMailMessage _Reply(CMailMessage pRequest, CTransMessagePacker pMessage, XmlElement pBody, XmlNode pTextGroup, XmlElement pSubject,
			string pLanguage, bool pTranslateSubject, bool pIsHtml, string pMailType)
		{
			XmlNode pText = pBody == null ? null : pBody.ParentNode.SelectSingleNode("BodyPart[@ContentLanguage='" + pLanguage + "']") ?? pBody;
			XmlNode pTitle = pSubject == null ? null : pSubject.ParentNode.SelectSingleNode("SubjectPart[@ContentLanguage='" + pLanguage + "']") ?? pSubject;
			string pBreak = pIsHtml ? "<br>" : "\r\n";
			string pEarlier = _EarlierText(pTextGroup, pLanguage, pIsHtml);
			string pPacket = pBreak + CONST_MARKER + pBreak + new CTransEncryption().EncryptBase64(pMessage.GetXML()) + pBreak + CONST_MARKER + pBreak;
			string pContent = pText == null ? "" : pText.InnerText;
			int pEnd = pIsHtml ? pContent.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase) : -1;
			CMailMessage pReply = new CMailMessage();
			pReply.SetHeader("Subject", pTranslateSubject && pTitle != null ? pTitle.InnerText : pRequest.GetHeader("Subject"));
			pReply.SetHeader("x-from-trans", pMailType);
			pReply.ContentType = pIsHtml ? "text/html" : "text/plain";
			pReply.Body = pEnd < 0 ? pContent + pEarlier + pPacket : pContent.Substring(0, pEnd) + pEarlier + pPacket + pContent.Substring(pEnd);
			return pReply;
		}

		/// <summary>
		/// The text of the groups before pGroup (the mail a reply or forward quotes), newest first, each in that language
		/// (added to its group, "translated" from its source language, when the group lacks it), as text or HTML (of the
		/// body element) for the answer's body.
		/// </summary>
		private static string _EarlierText(XmlNode pGroup, string pLanguage, bool pIsHtml)
		{
			StringBuilder pText = new StringBuilder();
			for (int i = pGroup == null ? -1 : _Int(((XmlElement)pGroup).GetAttribute("ControlId")) - 1; i >= 0; i--)
			{
				XmlElement pEarlier = (XmlElement)pGroup.ParentNode.SelectSingleNode("BodyPartGroup[@ControlId='" + i + "']");
				XmlElement pPart = pEarlier == null ? null
					: (XmlElement)(pEarlier.SelectSingleNode("BodyPart[@ContentLanguage='" + pEarlier.GetAttribute("SourceLanguage") + "']") ?? pEarlier.SelectSingleNode("BodyPart"));
				if (pPart == null)
				{
					continue;
				}
				_AddLanguage(pPart, null, pLanguage);
				pPart = (XmlElement)pEarlier.SelectSingleNode("BodyPart[@ContentLanguage='" + pLanguage + "']") ?? pPart;
				string pContent = pPart.InnerText;
				bool pPartIsHtml = pPart.GetAttribute("ContentType") == "text/html";
				Match pInside = Regex.Match(pContent, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				if (pPartIsHtml && pInside.Success)
				{
					pContent = pInside.Groups[1].Value;
				}
				if (pPartIsHtml != pIsHtml)
				{
					pContent = pIsHtml ? WebUtility.HtmlEncode(pContent).Replace("\r\n", "<br>")
						: WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(pContent, "<br[^>]*>", "\r\n", RegexOptions.IgnoreCase), "<[^>]*>", ""));
				}
				pText.Append((pIsHtml ? "<br>" : "\r\n") + pContent);
			}
			return pText.ToString();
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
		/// A header that is not XML (the sender's address): decrypted as the client encrypted it (EncryptBase64), without
		/// DecryptBase64's check that the text is an XML document.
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

	/// <summary>A mail as RFC 822 text: headers (x-headers included), one text body (the first text part of a multipart mail), attached files.</summary>
	internal class CMailMessage
	{
		private readonly List<KeyValuePair<string, string>> _Headers = new List<KeyValuePair<string, string>>();
		public string ContentType = "text/plain";
		public string Body = "";
		/// <summary>The attached files (name, content) of a multipart mail, in their order.</summary>
		public readonly List<KeyValuePair<string, byte[]>> Attachments = new List<KeyValuePair<string, byte[]>>();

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
			pText.Append("MIME-Version: 1.0\r\n");
			string pBoundary = "=_central_" + Guid.NewGuid().ToString("N");
			if (Attachments.Count > 0)
			{
				pText.Append("Content-Type: multipart/mixed; boundary=\"" + pBoundary + "\"\r\n\r\n--" + pBoundary + "\r\n");
			}
			_Part(pText, ContentType + "; charset=utf-8", null, Encoding.UTF8.GetBytes(Body));
			foreach (KeyValuePair<string, byte[]> p in Attachments)
			{
				pText.Append("--" + pBoundary + "\r\n");
				_Part(pText, "application/octet-stream; name=\"" + p.Key + "\"", p.Key, p.Value);
			}
			if (Attachments.Count > 0)
			{
				pText.Append("--" + pBoundary + "--\r\n");
			}
			return pText.ToString();
		}

		private static void _Part(StringBuilder pText, string pContentType, string pFileName, byte[] pData)
		{
			pText.Append("Content-Type: " + pContentType + "\r\nContent-Transfer-Encoding: base64\r\n");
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
					string pEncoding = pPartHeaders.Find(h => h.Key.Equals("Content-Transfer-Encoding", StringComparison.OrdinalIgnoreCase)).Value;
					Match pName = Regex.Match((pPartHeaders.Find(h => h.Key.Equals("Content-Disposition", StringComparison.OrdinalIgnoreCase)).Value ?? "") + ";" + pPartType,
						"name=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
					if (pName.Success)
					{
						pMail.Attachments.Add(new KeyValuePair<string, byte[]>(pName.Groups[1].Value, _DecodeBytes(pPartBody, pEncoding)));
					}
					else if (pPartType.StartsWith("text/", StringComparison.OrdinalIgnoreCase) && pMail.Body == "")
					{
						pMail.ContentType = pPartType.Split(';')[0].Trim();
						pMail.Body = _Decode(pPartBody, pEncoding);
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

		private static byte[] _DecodeBytes(string pBody, string pEncoding)
		{
			if (string.Equals((pEncoding ?? "").Trim(), "base64", StringComparison.OrdinalIgnoreCase))
			{
				return Convert.FromBase64String(Regex.Replace(pBody, "[^A-Za-z0-9+/=]", ""));
			}
			return Encoding.UTF8.GetBytes(pBody.EndsWith("\r\n") ? pBody.Substring(0, pBody.Length - 2) : pBody);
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
