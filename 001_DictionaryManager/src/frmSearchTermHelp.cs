/*
 * Defines a fixed help window for the Find panel's search criteria. It passes a caption and an
 * English text to frmHelpText and adds no behaviour of its own.
 */
using System;

namespace DictionaryManager
{
	/// <summary>
	/// Help on the search criteria of the Find panel.
	/// </summary>
	public class frmSearchTermHelp : frmHelpText
	{
		/// <summary>
		/// The text describes wildcards only at the start and end of the term. This class does not
		/// perform the search, so the text must be edited by hand if the search rules change.
		/// </summary>
		public frmSearchTermHelp()
			: base("Search Help",
				"Choose what to list, then click Find:\r\n"
					+ "- Dictionary: the dictionary to search.\r\n"
					+ "- Source language: the language of the source terms.\r\n"
					+ "- Term type: dictionary entries (terms with their translations) or do-not-translate (DNT) entries.\r\n"
					+ "- Part of speech: all, or one part of speech (dictionary entries only).\r\n"
					+ "- Term: leave it empty to list every entry, or type a word. Case does not matter.\r\n\r\n"
					+ "A * stands for any letters and may be put only at the start and/or the end of the word:\r\n"
					+ "  house finds the term house\r\n"
					+ "  house* finds words that begin with house (household)\r\n"
					+ "  *house finds words that end with house (greenhouse)\r\n"
					+ "  *house* finds words that contain house (households)\r\n\r\n"
					+ "Reset puts the criteria back to their first values and lists every entry again.",
				250)
		{
			this.Name = "frmSearchTermHelp";
		}
	}
}
