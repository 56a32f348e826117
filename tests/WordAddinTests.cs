using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Talnolia.Common;
using Talnolia.TransClient.Addin.Word;
using Talnolia.TransClient.Common;
using Xunit;
using Application = System.Windows.Forms.Application;
using WordApplication = Microsoft.Office.Interop.Word.Application;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Word add-in's jobs, loaded into the Word object model stand-in as the Word host stand-in loads it, its
	/// buttons clicked through the Office stand-in's command bars, for a Pro user set up through the user store.
	/// </summary>
	public class WordAddinTests : IDisposable
	{
		private readonly ProductUser _User = new ProductUser("word", EProductType.PRO);
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private WordApplication _Word;
		private Connect _AddIn;

		public WordAddinTests()
		{
			Directory.CreateDirectory(_Folder);
			FormsThread.Invoke(() =>
			{
				_Word = new WordApplication();
				_AddIn = new Connect();
				Array custom = new object[0];
				_AddIn.OnConnection(_Word, ext_ConnectMode.ext_cm_Startup, null, ref custom);
				_AddIn.OnStartupComplete(ref custom);
			});
		}

		public void Dispose()
		{
			FormsThread.Invoke(() =>
			{
				Array custom = new object[0];
				_AddIn.OnBeginShutdown(ref custom);
				_AddIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			});
			_User.Dispose();
			Directory.Delete(_Folder, true);
		}

		/// <summary>Opens (and activates) a document of the stand-in's format holding the text.</summary>
		private Document Open(string pName, string pText)
		{
			string file = Path.Combine(_Folder, pName);
			File.WriteAllText(file, pName.EndsWith(".txt") ? pText : "<WordDocument><Paragraph>" + pText + "</Paragraph></WordDocument>");
			Document document = null;
			FormsThread.Invoke(() =>
			{
				object name = file, missing = Type.Missing, visible = true;
				document = _Word.Documents.Open(ref name, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
					ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
				document.Activate();
			});
			return document;
		}

		private void Select(Document pDocument, string pText)
		{
			int start = pDocument.Content.Text.IndexOf(pText);
			FormsThread.Invoke(() => _Word.Selection.SetRange(start, start + pText.Length));
		}

		/// <summary>The add-in's button of this caption on the Word menu or toolbar (a bar's name first picks the toolbar).</summary>
		private CommandBarButton Button(string pCaption, string pBar = "Menu Bar")
		{
			CommandBar bar = _Word.CommandBars[pBar];
			return _Find(bar.Controls, pCaption);
		}

		private static CommandBarButton _Find(CommandBarControls pControls, string pCaption)
		{
			foreach (CommandBarControl control in pControls)
			{
				if (control is CommandBarButton && control.Caption == pCaption)
				{
					return (CommandBarButton)control;
				}
				CommandBarButton found = control is CommandBarPopup ? _Find(((CommandBarPopup)control).Controls, pCaption) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Clicks the button; each message box it shows is recorded and answered with pAnswer (else its first
		/// button), any other window goes to pDialog, which closes it.
		/// </summary>
		private List<string> Click(CommandBarButton pButton, string pAnswer = "OK", Action<Form> pDialog = null)
		{
			List<string> messages = new List<string>();
			FormsThread.Invoke(() =>
			{
				Timer watch = new Timer { Interval = 100 };
				watch.Tick += delegate { _Answer(messages, pAnswer, pDialog); };
				watch.Start();
				pButton.Execute();
				watch.Stop();
			});
			return messages;
		}

		private static void _Answer(List<string> pMessages, string pAnswer, Action<Form> pDialog)
		{
			foreach (Form open in new ArrayList(Application.OpenForms))
			{
				if (!open.Visible || open.Tag as string == "answered")
				{
					continue;
				}
				open.Tag = "answered";
				if (open.GetType().Name.Contains("MessageBox"))
				{
					pMessages.Add(ProductUser.Field<string>(open, "msgbox_text"));
					Button chosen = null;
					foreach (Control control in open.Controls)
					{
						if (control is Button && (chosen == null || control.Text.Replace("&", "") == pAnswer))
						{
							chosen = (Button)control;
						}
					}
					chosen.PerformClick();
				}
				else if (pDialog != null)
				{
					pDialog(open);
				}
				else
				{
					open.Close();
				}
			}
		}

		private static void Press(Form pForm, string pButton)
		{
			ProductUser.Field<Button>(pForm, pButton).PerformClick();
		}

		/// <summary>
		/// The Talnolia menu and toolbar are built at start; the buttons that act on a document are enabled for a
		/// supported document and disabled for another type or one already translated.
		/// </summary>
		[Fact]
		public void MenuAndToolbarFollowTheActiveDocument()
		{
			Assert.NotNull(_Word.CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlPopup, Type.Missing, "Talnolia Word Menu", Type.Missing, true));
			Assert.True(_Word.CommandBars["Talnolia Word Toolbar"].Visible);
			Document letter = Open("letter.doc", "Dear Sir, thank you for your letter.");
			Assert.True(Button("Selected Text").Enabled);
			Open("notes.txt", "Some notes");
			Assert.False(Button("Selected Text").Enabled);
			Assert.True(Button("Properties...").Enabled);
			FormsThread.Invoke(() =>
			{
				object value = "true";
				letter.Variables.Add("Trans_Translated", ref value);
				letter.Activate();
			});
			Assert.False(Button("Selected Text").Enabled);
		}

		/// <summary>
		/// A selection is marked do-not-translate with a bookmark, highlighted and un-highlighted, and the mark removed;
		/// translated text can't be marked.
		/// </summary>
		[Fact]
		public void SelectionIsMarkedHighlightedAndUnmarked()
		{
			Document letter = Open("letter.doc", "Dear Sir, thank you for your letter.");
			Select(letter, "thank you");
			Assert.Empty(Click(Button("This Instance")));
			Bookmark mark = null;
			foreach (Bookmark bookmark in letter.Bookmarks)
			{
				mark = bookmark;
			}
			Assert.Equal("Talnolia_DNT0", mark.Name);
			Assert.Equal("thank you", mark.Range.Text);

			Assert.Empty(Click(Button("Show Do Not Translate Highlights")));
			Assert.Equal(WdColorIndex.wdTeal, mark.Range.HighlightColorIndex);
			Select(letter, "thank you");
			Assert.Empty(Click(Button("Remove Do Not Translate")));
			Assert.Equal(0, letter.Bookmarks.Count);
			Assert.Equal(WdColorIndex.wdNoHighlight, mark.Range.HighlightColorIndex);
			Assert.Equal(new[] { "The selection holds no text marked do not translate." }, Click(Button("Remove Do Not Translate")));
			Assert.Empty(Click(Button("Hide Do Not Translate Highlights")));
			Assert.False(Button("Remove Do Not Translate").Enabled);

			FormsThread.Invoke(() =>
			{
				object range = letter.Content;
				letter.Bookmarks.Add("Talnolia_TranslatedText5", ref range);
			});
			Select(letter, "Dear");
			Assert.Equal(new[] { "Translated text cannot be marked do not translate." }, Click(Button("This Instance")));
		}
	}
}
