// Builds the model XML of the automatic language identification (010 CLanguageDetection, which documents the
// format) from the sample texts in 010_TalnoliaTransClientALI/data/samples: one UTF-8 file per language, named
// after the code the detector returns (e.g. 0x0809.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Talnolia.Install
{
	public static class AliModelBuilder
	{
		private const string CONST_CHARS_REMOVED = "0123456789.,;:!?¿¡\"'’‘“”«»„()[]{}<>/\\|_-–—*&%$#@+=~^°§";
		// Web pages add menu marks and symbols, and need more text than documents before a method is used.
		private const string CONST_WEB_CHARS_REMOVED = CONST_CHARS_REMOVED + "©®™•·►▪…";
		private static readonly string[] _Methods = { "trigram", "quadgram", "word" };
		private static readonly string[] _ItemNodes = { "trigrams", "quadgrams", "words" };
		private static readonly int[] _GramSizes = { 3, 4, 0 };
		private static readonly int[] _DocMinimumChars = { 20, 40, 10 };
		private static readonly int[] _WebMinimumChars = { 30, 50, 20 };
		private static readonly int[] _DocMinimumItems = { 10, 10, 3 };
		private static readonly int[] _WebMinimumItems = { 15, 15, 4 };
		private static readonly int[] _MaximumItems = { 2000, 2000, 300 };
		// Most items kept per language; an item must occur at least twice in the sample.
		private static readonly int[] _KeptItems = { 600, 600, 150 };

		public static void Build(string samplesFolder, string modelXmlPath, bool isWeb)
		{
			string charsRemoved = isWeb ? CONST_WEB_CHARS_REMOVED : CONST_CHARS_REMOVED;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(modelXmlPath)));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(modelXmlPath, settings))
			{
				writer.WriteStartElement("langdetdata");
				for (int m = 0; m < _Methods.Length; m++)
				{
					int minimumChars = isWeb ? _WebMinimumChars[m] : _DocMinimumChars[m];
					writer.WriteElementString(_Methods[m] + "MethodCharsRange", minimumChars + " " + int.MaxValue);
					writer.WriteElementString(_Methods[m] + "MethodMinimums", (isWeb ? _WebMinimumItems[m] : _DocMinimumItems[m]).ToString());
					writer.WriteElementString(_Methods[m] + "MethodMaximums", _MaximumItems[m].ToString());
					writer.WriteElementString(_Methods[m] + "CharsRemoved", charsRemoved);
				}

				foreach (string sample in Directory.GetFiles(samplesFolder, "0x*.txt").OrderBy(f => f, StringComparer.Ordinal))
				{
					string code = Path.GetFileNameWithoutExtension(sample);
					string text = _Clean(File.ReadAllText(sample, Encoding.UTF8), charsRemoved);
					writer.WriteStartElement("language");
					writer.WriteAttributeString("code", code);
					writer.WriteAttributeString("name", _LanguageName(code));

					// The letters beyond a-z that the language uses.
					string specialChars = new string(text.Where(c => c > 'z' && char.IsLetter(c)).Distinct()
						.OrderBy(c => c).ToArray());
					writer.WriteElementString("specialChars", specialChars);

					for (int m = 0; m < _Methods.Length; m++)
					{
						List<string> items = _Items(text, _GramSizes[m]);
						var kept = items.GroupBy(i => i, StringComparer.Ordinal).Where(g => g.Count() >= 2)
							.OrderByDescending(g => g.Count()).ThenBy(g => g.Key, StringComparer.Ordinal).Take(_KeptItems[m]).ToList();
						writer.WriteElementString(_ItemNodes[m], string.Join(" ", kept.Select(g => g.Key)));
						writer.WriteElementString(_Methods[m] + "Probs", string.Join(" ",
							kept.Select(g => ((double)g.Count() / items.Count).ToString("G6", CultureInfo.InvariantCulture))));
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		// Same cleaning and items as the detector: lower case, white space and the removed characters as single
		// spaces; words, or the n-grams of each word marked "_word_".
		private static string _Clean(string pText, string pCharsRemoved)
		{
			StringBuilder cleaned = new StringBuilder(pText.Length);
			foreach (char c in pText.ToLowerInvariant())
			{
				bool space = char.IsWhiteSpace(c) || pCharsRemoved.IndexOf(c) >= 0;
				if (!space) cleaned.Append(c);
				else if (cleaned.Length > 0 && cleaned[cleaned.Length - 1] != ' ') cleaned.Append(' ');
			}
			return cleaned.ToString().Trim();
		}

		private static List<string> _Items(string pCleanText, int pGramSize)
		{
			List<string> items = new List<string>();
			foreach (string word in pCleanText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (pGramSize == 0)
				{
					items.Add(word);
					continue;
				}
				string marked = "_" + word + "_";
				for (int i = 0; i + pGramSize <= marked.Length; i++)
					items.Add(marked.Substring(i, pGramSize));
			}
			return items;
		}

		private static string _LanguageName(string pCode)
		{
			try
			{
				CultureInfo culture = CultureInfo.GetCultureInfo(Convert.ToInt32(pCode, 16));
				return culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture.EnglishName : culture.Parent.EnglishName;
			}
			catch (ArgumentException)
			{
				return pCode;
			}
		}
	}
}
