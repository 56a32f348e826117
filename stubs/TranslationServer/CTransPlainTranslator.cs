// Part of the translation server stand-in (see Program.cs). Machine translation can't be had here, so a document is
// "translated" plainly from its own text: every text block gets the target language put in front of it, e.g.
// "[fr-FR] original text". Plain text (and documents of unknown format) line by line, HTML by its text nodes (the
// text of a do-not-translate anchor, <a name="talnolia_dnt1">, goes through as written), a document in the Word
// stand-in's own format (stubs/Word) by its paragraphs. A translation check gets the words of
// the document that the user's dictionary lacks.
// The document keeps its encoding; a binary document can't be read as text and is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace TranslationServer
{
	internal static class CTransPlainTranslator
	{
		// Markup that holds no text to translate is kept as it is; what lies between is text.
		private static readonly Regex _HtmlMarkup = new Regex(@"(<!--.*?-->|<script\b.*?</script\s*>|<style\b.*?</style\s*>|<[^>]*>)",
			RegexOptions.Singleline | RegexOptions.IgnoreCase);
		private static readonly Regex _LineBreak = new Regex(@"(\r\n|\n|\r)");
		// A word of a checked document: letters, with apostrophes or hyphens inside.
		private static readonly Regex _Word = new Regex(@"\p{L}+(['’-]\p{L}+)*");
		private static readonly Regex _DntAnchor = new Regex(@"^<a\s[^>]*\bname\s*=\s*[""']?talnolia_dnt", RegexOptions.IgnoreCase);

		/// <summary>
		/// The marker put in front of each text block: the culture name of an LCID like "0x040C" ("[fr-FR] "),
		/// else the language as the client sent it.
		/// </summary>
		public static string GetMarker(string pLanguage)
		{
			string pName = pLanguage;
			try
			{
				if (pLanguage.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				{
					string pCulture = CultureInfo.GetCultureInfo(Convert.ToInt32(pLanguage.Substring(2), 16)).Name;
					if (pCulture != "")
					{
						pName = pCulture;
					}
				}
			}
			catch (Exception)
			{
			}
			return "[" + pName + "] ";
		}

		/// <summary>
		/// Returns the translated document, or null with pError set when the document is not text.
		/// </summary>
		public static byte[] Translate(byte[] pDocument, bool pIsHtml, string pMarker, out string pError)
		{
			pError = "";
			Encoding pEncoding = _DetectEncoding(pDocument);
			if (pEncoding == null)
			{
				pError = "The document is not a text, HTML or Word document that this server can translate.";
				return null;
			}
			int pPreamble = _StartsWith(pDocument, pEncoding.GetPreamble()) ? pEncoding.GetPreamble().Length : 0;
			string pText = pEncoding.GetString(pDocument, pPreamble, pDocument.Length - pPreamble);
			XmlDocument pWordDocument = pIsHtml ? null : _LoadWordDocument(pText);
			StringBuilder pResult = new StringBuilder();
			if (pWordDocument != null)
			{
				foreach (XmlElement pParagraph in pWordDocument.DocumentElement.SelectNodes("Paragraph"))
				{
					pParagraph.InnerText = _MarkBlock(pParagraph.InnerText, pMarker);
				}
				pResult.Append(pWordDocument.OuterXml);
			}
			else
			{
				string[] pParts = (pIsHtml ? _HtmlMarkup : _LineBreak).Split(pText);
				// Split with a captured separator gives text at the even places and the separators at the odd ones.
				bool pDnt = false;
				for (int i = 0; i < pParts.Length; i++)
				{
					if (pIsHtml && i % 2 == 1)
					{
						pDnt = _DntAnchor.IsMatch(pParts[i]) || (pDnt && !Regex.IsMatch(pParts[i], @"^</a\s*>", RegexOptions.IgnoreCase));
					}
					pResult.Append(i % 2 == 0 && !pDnt ? _MarkBlock(pParts[i], pMarker) : pParts[i]);
				}
			}
			MemoryStream pOut = new MemoryStream();
			pOut.Write(pDocument, 0, pPreamble);
			byte[] pBody = pEncoding.GetBytes(pResult.ToString());
			pOut.Write(pBody, 0, pBody.Length);
			return pOut.ToArray();
		}

		/// <summary>
		/// The report of a translation check, as the Word add-in's Review reads it (//WSD/NFWs/Entry/@Word): each word
		/// of the document that no entry (Base) of the user's dictionary pDictionary holds, once, in the order met;
		/// null with pError set when the document is not text.
		/// </summary>
		public static byte[] Check(byte[] pDocument, string pDictionary, out string pError)
		{
			pError = "";
			Encoding pEncoding = _DetectEncoding(pDocument);
			if (pEncoding == null)
			{
				pError = "The document is not a text or Word document that this server can check.";
				return null;
			}
			string pText = pEncoding.GetString(pDocument).TrimStart('\uFEFF');
			XmlDocument pWordDocument = _LoadWordDocument(pText);
			if (pWordDocument != null)
			{
				pText = "";
				foreach (XmlElement pParagraph in pWordDocument.DocumentElement.SelectNodes("Paragraph"))
				{
					pText += pParagraph.InnerText + "\n";
				}
			}
			XmlDocument pHeld = new XmlDocument { XmlResolver = null };
			pHeld.LoadXml(pDictionary);
			HashSet<string> pKnown = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (XmlNode pBase in pHeld.SelectNodes("//Entry/Base"))
			{
				foreach (Match pWord in _Word.Matches(pBase.InnerText))
				{
					pKnown.Add(pWord.Value);
				}
			}
			XmlDocument pReport = new XmlDocument();
			XmlNode pNFWs = pReport.AppendChild(pReport.CreateElement("WSD")).AppendChild(pReport.CreateElement("NFWs"));
			foreach (Match pWord in _Word.Matches(pText))
			{
				if (pKnown.Add(pWord.Value))
				{
					((XmlElement)pNFWs.AppendChild(pReport.CreateElement("Entry"))).SetAttribute("Word", pWord.Value);
				}
			}
			return new UTF8Encoding(false).GetBytes(pReport.OuterXml);
		}

		/// <summary>
		/// The document in the Word stand-in's own format (stubs/Word/Document.cs: an XML root WordDocument whose
		/// Paragraph elements hold the text), or null for any other text.
		/// </summary>
		private static XmlDocument _LoadWordDocument(string pText)
		{
			if (!pText.TrimStart().StartsWith("<"))
			{
				return null;
			}
			try
			{
				XmlDocument pXml = new XmlDocument { XmlResolver = null, PreserveWhitespace = true };
				pXml.LoadXml(pText);
				return pXml.DocumentElement.Name == "WordDocument" ? pXml : null;
			}
			catch (XmlException)
			{
				return null;
			}
		}

		private static string _MarkBlock(string pBlock, string pMarker)
		{
			if (pBlock.Trim().Length == 0)
			{
				return pBlock;
			}
			int pStart = pBlock.Length - pBlock.TrimStart().Length;
			return pBlock.Substring(0, pStart) + pMarker + pBlock.Substring(pStart);
		}

		/// <summary>
		/// The encoding named by a byte order mark, else UTF-8 when the bytes are valid UTF-8, else Latin-1;
		/// null for binary data (NUL bytes without a UTF-16 mark).
		/// </summary>
		private static Encoding _DetectEncoding(byte[] pDocument)
		{
			Encoding[] pMarked = { new UTF8Encoding(true), new UnicodeEncoding(false, true), new UnicodeEncoding(true, true) };
			foreach (Encoding pEncoding in pMarked)
			{
				if (_StartsWith(pDocument, pEncoding.GetPreamble()))
				{
					return pEncoding;
				}
			}
			if (Array.IndexOf(pDocument, (byte)0) >= 0)
			{
				return null;
			}
			try
			{
				new UTF8Encoding(false, true).GetString(pDocument);
				return new UTF8Encoding(false);
			}
			catch (ArgumentException)
			{
				return Encoding.GetEncoding(28591);
			}
		}

		private static bool _StartsWith(byte[] pData, byte[] pPrefix)
		{
			if (pPrefix.Length == 0 || pData.Length < pPrefix.Length)
			{
				return false;
			}
			for (int i = 0; i < pPrefix.Length; i++)
			{
				if (pData[i] != pPrefix[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
