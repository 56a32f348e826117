// Stand-in for the Word object model: a document, its text and its document variables.
//
// File format. Word's own formats can't be read here, so a document is one of two things:
// 1. The stand-in's own format: a UTF-8 XML file, whatever its extension (.doc, .docx, .rtf), whose
//    root element is WordDocument. Each Paragraph element is one paragraph of text, and each
//    Variable element is one document variable, named by its Name attribute, its text the value:
//      <WordDocument>
//        <Variable Name="SourceLanguageForWord">0x0809</Variable>
//        <Paragraph>Dear Sir, thank you for your letter.</Paragraph>
//        <Paragraph>Yours faithfully</Paragraph>
//      </WordDocument>
// 2. Any other file is plain text: each line is a paragraph, and there are no variables.
// Words are counted from the text: a word is a run of characters between white space that holds
// at least one letter or digit (so a lone dash or bullet is not a word).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		private const string CONST_ROOT = "WordDocument";
		private readonly Range _Content;
		private readonly Variables _Variables = new Variables();

		private Document(List<string> pParagraphs)
		{
			_Content = new Range(pParagraphs);
		}

		public bool SpellingChecked { get; set; }
		public bool GrammarChecked { get; set; }

		/// <summary>The whole text of the document.</summary>
		public Range Content
		{
			get { return _Content; }
		}

		public Variables Variables
		{
			get { return _Variables; }
		}

		/// <summary>Reads a file in the stand-in's format, or as plain text (see the top of this file).</summary>
		internal static Document Load(string pFileName)
		{
			string text = File.ReadAllText(pFileName);
			List<string> paragraphs = new List<string>();
			XmlDocument xml = null;
			if (text.TrimStart().StartsWith("<"))
			{
				try
				{
					xml = new XmlDocument();
					xml.LoadXml(text);
				}
				catch (XmlException)
				{
					xml = null;
				}
			}
			if (xml != null && xml.DocumentElement.Name == CONST_ROOT)
			{
				foreach (XmlNode node in xml.DocumentElement.SelectNodes("Paragraph"))
				{
					paragraphs.Add(node.InnerText);
				}
				Document doc = new Document(paragraphs);
				foreach (XmlElement node in xml.DocumentElement.SelectNodes("Variable"))
				{
					object value = node.InnerText;
					doc.Variables.Add(node.GetAttribute("Name"), ref value);
				}
				return doc;
			}
			paragraphs.AddRange(text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'));
			return new Document(paragraphs);
		}
	}

	public class Range
	{
		private readonly List<string> _Paragraphs;

		internal Range(List<string> pParagraphs)
		{
			_Paragraphs = pParagraphs;
		}

		/// <summary>The paragraphs, each ended by a carriage return.</summary>
		public string Text
		{
			get
			{
				string text = "";
				foreach (string paragraph in _Paragraphs)
				{
					text += paragraph + "\r";
				}
				return text;
			}
		}

		public int ComputeStatistics(WdStatistic Statistic)
		{
			int words = 0;
			foreach (string token in Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (char c in token)
				{
					if (char.IsLetterOrDigit(c))
					{
						words++;
						break;
					}
				}
			}
			return words;
		}
	}

	/// <summary>The document variables: named string values kept with the document.</summary>
	public class Variables
	{
		private readonly List<Variable> _Items = new List<Variable>();

		/// <summary>Adds a variable, or gives an existing one of that name the new value.</summary>
		public Variable Add(string Name, ref object Value)
		{
			Variable variable = _Find(Name);
			if (variable == null)
			{
				variable = new Variable(Name);
				_Items.Add(variable);
			}
			variable.Value = Convert.ToString(Value);
			return variable;
		}

		/// <summary>The variable of that name, or at that position counted from 1; throws when there is none.</summary>
		public Variable Item(ref object Index)
		{
			Variable variable = null;
			if (Index is int)
			{
				int position = (int)Index;
				if (position >= 1 && position <= _Items.Count)
				{
					variable = _Items[position - 1];
				}
			}
			else
			{
				variable = _Find(Convert.ToString(Index));
			}
			if (variable == null)
			{
				throw new ArgumentException("The document has no variable " + Index + ".");
			}
			return variable;
		}

		private Variable _Find(string pName)
		{
			return _Items.Find(v => string.Equals(v.Name, pName, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class Variable
	{
		internal Variable(string pName)
		{
			Name = pName;
		}

		internal string Name { get; private set; }
		public string Value { get; set; }
	}
}
