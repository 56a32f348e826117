/*
 * Defines a fixed help window for the language bar. It passes a caption and an English text to
 * frmHelpText, which displays them, and computes nothing itself.
 */
using System;

namespace DictionaryManager
{
	/// <summary>
	/// Help on the special-character language bar beside the entry fields.
	/// </summary>
	public class frmLangBarHelp : frmHelpText
	{
		/// <summary>
		/// The text is built from literal pieces joined with CRLF pairs, so blank lines separate
		/// its paragraphs. The last argument goes to frmHelpText unchanged.
		/// </summary>
		public frmLangBarHelp()
			: base("Language Bar Help",
				"The language bar shows the special characters of a language, such as accented letters, "
					+ "so that you can enter them without a keyboard for that language.\r\n\r\n"
					+ "- Click a character button to type the character where the cursor is in the field you are editing.\r\n"
					+ "- Or drag a character button onto a field: the character is added at the end of its text.\r\n"
					+ "- Click the \"..\" button at the top of the bar to show the characters of another language.\r\n\r\n"
					+ "The bar follows the language of the entry: it is hidden for English and Chinese, which need no special characters.",
				190)
		{
			this.Name = "frmLangBarHelp";
		}
	}
}
