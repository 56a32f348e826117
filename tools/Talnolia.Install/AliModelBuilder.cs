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
using Talnolia.TransClient.ALI;

namespace Talnolia.Install
{
	public static class AliModelBuilder
	{
		private const string CONST_CHARS_REMOVED = "0123456789.,;:!?¿¡\"'’‘“”«»„()[]{}<>/\\|_-–—*&%$#@+=~^°§";
		// Web pages add menu marks and symbols, and need more text than documents before a method is used.
		private const string CONST_WEB_CHARS_REMOVED = CONST_CHARS_REMOVED + "©®™•·►▪…";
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
				// Per method, the detector's node names: chars range, minimums, maximums, chars removed, items, probabilities.
				string[][] nodes = CLanguageDetection._MethodNodeNames;
				writer.WriteStartElement(CAutoLangDetectionConstants.CONST_MAIN_NODE_NAME);
				for (int m = 0; m < nodes.Length; m++)
				{
					int minimumChars = isWeb ? _WebMinimumChars[m] : _DocMinimumChars[m];
					writer.WriteElementString(nodes[m][0], minimumChars + " " + int.MaxValue);
					writer.WriteElementString(nodes[m][1], (isWeb ? _WebMinimumItems[m] : _DocMinimumItems[m]).ToString());
					writer.WriteElementString(nodes[m][2], _MaximumItems[m].ToString());
					writer.WriteElementString(nodes[m][3], charsRemoved);
				}

				foreach (string sample in Directory.GetFiles(samplesFolder, "0x*.txt").OrderBy(f => f, StringComparer.Ordinal))
				{
					string code = Path.GetFileNameWithoutExtension(sample);
					string text = CLanguageDetection._GetCleanText(File.ReadAllText(sample, Encoding.UTF8), charsRemoved);
					writer.WriteStartElement(CAutoLangDetectionConstants.CONST_LANG_NODE_NAME);
					writer.WriteAttributeString("code", code);
					writer.WriteAttributeString("name", _LanguageName(code));

					// The letters beyond a-z that the language uses.
					string specialChars = new string(text.Where(c => c > 'z' && char.IsLetter(c)).Distinct()
						.OrderBy(c => c).ToArray());
					writer.WriteElementString(CAutoLangDetectionConstants.CONST_SPECIAL_CHARS_NODE_NAME, specialChars);

					for (int m = 0; m < nodes.Length; m++)
					{
						List<string> items = CLanguageDetection._GetItems(text, CLanguageDetection._MethodGramSizes[m]);
						var kept = items.GroupBy(i => i, StringComparer.Ordinal).Where(g => g.Count() >= 2)
							.OrderByDescending(g => g.Count()).ThenBy(g => g.Key, StringComparer.Ordinal).Take(_KeptItems[m]).ToList();
						writer.WriteElementString(nodes[m][4], string.Join(" ", kept.Select(g => g.Key)));
						writer.WriteElementString(nodes[m][5], string.Join(" ",
							kept.Select(g => ((double)g.Count() / items.Count).ToString("G6", CultureInfo.InvariantCulture))));
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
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
