// Part of the Outlook host stand-in (OUTLOOK.exe, see Program.cs): Word as Outlook's e-mail editor (Outlook's "Use
// Microsoft Word to edit e-mail messages": bit 0 of EditorPreference in HKCU\Software\Microsoft\Office\11.0\Outlook\
// Options\Mail; the install step writes 0x20000, Outlook's own HTML editor, so 0x20001 is HTML written in Word).
// With it chosen, a mail being composed is written in a document of the Word stand-in (stubs/Word) of the kind
// wdDocumentEmail and its window shows Word's command bars. Word is started with the first such mail and loads the
// add-ins registered for Word as the Word host stand-in does (stubs/WordHost's WordAddIns), as Word run as the
// e-mail editor loads them; the document's text is the mail's body as it is written (an HTML mail's with the
// document's bookmarks as named anchors, as Outlook builds it from Word's document).
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Talnolia.Stubs.WordHost;
using Word = Microsoft.Office.Interop.Word;

namespace OutlookHost
{
	public class WordMailEditor
	{
		private const string CONST_OPTIONS_KEY = @"Software\Microsoft\Office\11.0\Outlook\Options\Mail";
		private Word.Application _Word;
		private WordAddIns _AddIns;

		/// <summary>Word edits the mail of pOutlook from now on.</summary>
		public WordMailEditor(Microsoft.Office.Interop.Outlook.Application pOutlook)
		{
			pOutlook.WordMail = _NewDocument;
		}

		/// <summary>True when the Word editor is chosen in Outlook's options.</summary>
		public static bool IsChosen()
		{
			using (RegistryKey pKey = Registry.CurrentUser.OpenSubKey(CONST_OPTIONS_KEY))
			{
				return pKey != null && (Convert.ToInt32(pKey.GetValue("EditorPreference", 0)) & 1) == 1;
			}
		}

		/// <summary>Chooses Word (or Outlook's own editor) in Outlook's options, keeping the mail format.</summary>
		public static void Choose(bool pWord)
		{
			using (RegistryKey pKey = Registry.CurrentUser.CreateSubKey(CONST_OPTIONS_KEY))
			{
				int pValue = Convert.ToInt32(pKey.GetValue("EditorPreference", 0x20000));
				pKey.SetValue("EditorPreference", (pValue & ~1) | (pWord ? 1 : 0));
			}
		}

		/// <summary>Word, once it has started (null before the first mail written in it).</summary>
		public Word.Application Word
		{
			get { return _Word; }
		}

		/// <summary>The document of a mail being composed: its body, shown when its window is the active one, closed with it.</summary>
		private Word.Document _NewDocument(Inspector pInspector)
		{
			if (_Word == null)
			{
				_Word = new Word.Application();
				Talnolia.Stubs.WordHost.Program.LoadCustomDictionaries(_Word);
				_AddIns = new WordAddIns();
				_AddIns.Connect(_Word);
				_AddIns.StartupComplete();
			}
			MailItem pMail = (MailItem)pInspector.CurrentItem;
			object pMissing = Type.Missing;
			object pVisible = false;
			Word.Document pDocument = _Word.Documents.Add(ref pMissing, ref pMissing, ref pMissing, ref pVisible);
			pDocument.Kind = Microsoft.Office.Interop.Word.WdDocumentKind.wdDocumentEmail;
			object pStart = 0;
			object pEnd = pDocument.Content.End - 1;
			pDocument.Range(ref pStart, ref pEnd).Text = pMail.BodyFormat == OlBodyFormat.olFormatHTML ? HtmlText.ToText(pMail.HTMLBody) : pMail.Body;
			pDocument.Saved = true;
			pDocument.ActiveWindow.Visible = true;
			pDocument.Activate();
			string pWritten = _Body(pMail, pDocument);
			pDocument.Changed += delegate
			{
				string pText = _Body(pMail, pDocument);
				if (pText != pWritten)
				{
					pWritten = pText;
					if (pMail.BodyFormat == OlBodyFormat.olFormatHTML)
					{
						pMail.HTMLBody = pText;
					}
					else
					{
						pMail.Body = pText;
					}
				}
			};
			((InspectorEvents_10_Event)pInspector).Activate += pDocument.Activate;
			((InspectorEvents_10_Event)pInspector).Close += delegate
			{
				if (_Word != null)
				{
					object pSave = false;
					pDocument.Close(ref pSave, ref pMissing, ref pMissing);
				}
			};
			return pDocument;
		}

		/// <summary>
		/// The mail's body from the document: its text, or for an HTML mail, as Outlook builds it from Word's document, the
		/// text HTML-encoded with its paragraphs as lines and its bookmarks as named anchors.
		/// </summary>
		private static string _Body(MailItem pMail, Word.Document pDocument)
		{
			if (pMail.BodyFormat != OlBodyFormat.olFormatHTML)
			{
				return Text(pDocument);
			}
			string pText = pDocument.Content.Text;
			pText = pText.Substring(0, pText.Length - 1);
			List<Word.Bookmark> pMarks = new List<Word.Bookmark>();
			SortedSet<int> pPlaces = new SortedSet<int> { pText.Length };
			foreach (Word.Bookmark p in pDocument.Bookmarks)
			{
				if (p.Start < Math.Min(p.End, pText.Length))
				{
					pMarks.Add(p);
					pPlaces.Add(p.Start);
					pPlaces.Add(Math.Min(p.End, pText.Length));
				}
			}
			StringBuilder pHtml = new StringBuilder("<html><body>");
			int pDone = 0;
			foreach (int pPlace in pPlaces)
			{
				pHtml.Append(System.Net.WebUtility.HtmlEncode(pText.Substring(pDone, pPlace - pDone)).Replace("\r", "<br>\r\n"));
				pMarks.FindAll(p => Math.Min(p.End, pText.Length) == pPlace).ForEach(p => pHtml.Append("</a>"));
				pMarks.FindAll(p => p.Start == pPlace).ForEach(p => pHtml.Append("<a name=\"" + p.Name + "\">"));
				pDone = pPlace;
			}
			return pHtml.Append("</body></html>").ToString();
		}

		/// <summary>The document's text, with its paragraphs as lines.</summary>
		public static string Text(Word.Document pDocument)
		{
			string pText = pDocument.Content.Text;
			return pText.Substring(0, pText.Length - 1).Replace("\r", "\r\n");
		}

		/// <summary>Outlook is closing: Word quits and its add-ins shut down.</summary>
		public void Shutdown()
		{
			if (_Word != null)
			{
				object pMissing = Type.Missing;
				object pSave = false;
				_Word.Quit(ref pSave, ref pMissing, ref pMissing);
				_AddIns.Shutdown();
				_Word = null;
			}
		}
	}

	/// <summary>
	/// The body of a compose window whose mail Word edits: the document's text with its highlighting (as coloured
	/// text); what the user selects or types goes to the document.
	/// </summary>
	public class WordEditorBox : RichTextBox
	{
		private readonly Word.Document _Document;
		private bool _Syncing, _Pending;

		private WordEditorBox(Word.Document pDocument)
		{
			_Document = pDocument;
			Dock = DockStyle.Fill;
			HideSelection = false;
			_Show();
			TextChanged += delegate { _Edited(); };
			SelectionChanged += delegate { _Selected(); };
			// Mono raises no SelectionChanged for a word selected by a double click.
			MouseUp += delegate { _Selected(); };
			KeyUp += delegate { _Selected(); };
			EventHandler pChanged = delegate { _Changed(); };
			pDocument.Changed += pChanged;
			Disposed += delegate { pDocument.Changed -= pChanged; };
		}

		/// <summary>The box for the inspector's Word document (null when Word does not edit its item).</summary>
		public static Control For(Inspector pInspector)
		{
			Word.Document pDocument = pInspector.WordEditor as Word.Document;
			return pDocument == null ? null : new WordEditorBox(pDocument);
		}

		private void _Changed()
		{
			if (_Syncing || _Pending)
			{
				return;
			}
			_Pending = true;
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(_Show));
			}
			else
			{
				_Show();
			}
		}

		private void _Show()
		{
			_Pending = false;
			if (IsDisposed)
			{
				return;
			}
			_Syncing = true;
			try
			{
				string pText = WordWindow.BoxText(_Document);
				if (Text != pText)
				{
					Text = pText;
				}
				WordWindow.ShowHighlight(this, _Document, pText.Length);
				// Word's selection is the active document's (Word has none once its last document closed).
				Word.Selection pSelection = _Document.Application.Selection.Document == _Document ? _Document.Application.Selection : null;
				Select(pSelection == null ? 0 : Math.Min(pSelection.Start, pText.Length), pSelection == null ? 0 : Math.Max(0, Math.Min(pSelection.End, pText.Length) - Math.Min(pSelection.Start, pText.Length)));
			}
			finally
			{
				_Syncing = false;
			}
		}

		/// <summary>The user typed: the changed part of the text is replaced in the document (bookmarks after it move).</summary>
		private void _Edited()
		{
			if (_Syncing)
			{
				return;
			}
			_Syncing = true;
			try
			{
				WordWindow.ApplyEdit(_Document, Text);
			}
			finally
			{
				_Syncing = false;
			}
			_Selected();
		}

		/// <summary>
		/// The user selected text: it becomes the document's selection. (Its length is that of SelectedText: Mono's
		/// SelectionLength counts each line break in the selection twice.)
		/// </summary>
		private void _Selected()
		{
			if (_Syncing)
			{
				return;
			}
			_Syncing = true;
			try
			{
				object pStart = SelectionStart;
				object pEnd = SelectionStart + SelectedText.Length;
				_Document.Range(ref pStart, ref pEnd).Select();
			}
			finally
			{
				_Syncing = false;
			}
		}
	}
}
