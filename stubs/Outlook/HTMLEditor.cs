// Stand-in for the Outlook object model (see Windows.cs): the HTML editor of an inspector, the mshtml document
// (stubs/mshtml) of the HTML body being written. The host puts the user's selection into it whenever an add-in asks
// for it (EditorSelection); what an add-in's click changed in it is written back to the item's HTMLBody afterwards.
using System;
using mshtml;

namespace Microsoft.Office.Interop.Outlook
{
	public partial class Inspector
	{
		private HTMLDocumentClass _Editor;
		private string _EditorBody;
		private string _EditorHtml;

		/// <summary>Given by the host: puts the user's selection in the window into the editor's document.</summary>
		public Action<HTMLDocumentClass> EditorSelection { get; set; }

		/// <summary>The document of the HTML body (null for other editors); written anew when the body was changed.</summary>
		public object HTMLEditor
		{
			get
			{
				MailItem pMail = _Item as MailItem;
				if (EditorType != OlEditorType.olEditorHTML)
				{
					return null;
				}
				if (_Editor == null)
				{
					_CommandBars.Executed += delegate { _CommitEditor(); };
				}
				if (_Editor == null || pMail.HTMLBody != _EditorBody)
				{
					_Editor = new HTMLDocumentClass();
					_Editor.write(pMail.HTMLBody);
					_Editor.close();
					_EditorBody = pMail.HTMLBody;
					_EditorHtml = _Editor.documentElement.outerHTML;
				}
				if (EditorSelection != null)
				{
					EditorSelection(_Editor);
				}
				return _Editor;
			}
		}

		/// <summary>What was changed in the document becomes the mail's HTML body.</summary>
		private void _CommitEditor()
		{
			MailItem pMail = _Item as MailItem;
			if (_Editor == null || _Closed || pMail.HTMLBody != _EditorBody)
			{
				return;
			}
			string pHtml = _Editor.documentElement.outerHTML;
			if (pHtml != _EditorHtml)
			{
				pMail.HTMLBody = pHtml;
				_EditorBody = pMail.HTMLBody;
				_EditorHtml = pHtml;
			}
		}
	}
}
