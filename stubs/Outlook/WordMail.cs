// Stand-in for the Outlook object model (see Windows.cs): Word as the e-mail editor. A host whose mail is edited in
// Word (Outlook's "Use Microsoft Word to edit e-mail messages") gives WordMail, which makes the Word document
// (stubs/Word) of a mail being composed; such an inspector's editor is Word, its WordEditor is that document and its
// command bars are Word's.
using System;
using Word = Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Interop.Outlook
{
	public partial class Application
	{
		/// <summary>Given by a host whose mail editor is Word: the Word document a compose inspector's mail is written in.</summary>
		public Func<Inspector, Word.Document> WordMail { get; set; }
	}

	public partial class Inspector
	{
		private Word.Document _WordEditor;
		private bool _WordAsked;

		/// <summary>The Word document of a mail being composed when Word edits mail (else null); made on the first call.</summary>
		public object WordEditor
		{
			get
			{
				MailItem pMail = _Item as MailItem;
				if (!_WordAsked && pMail != null && !pMail.Sent && _Application.WordMail != null)
				{
					_WordAsked = true;
					_WordEditor = _Application.WordMail(this);
				}
				return _WordEditor;
			}
		}
	}
}
