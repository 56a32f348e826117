using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Talnolia.Common;
using Talnolia.Stubs.WordHost;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Microsoft.Win32;
using Xunit;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;
using WordApplication = Microsoft.Office.Interop.Word.Application;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Word add-in's jobs, loaded by the Word host stand-in's loader (the add-in registered by the install step), its
	/// buttons clicked through the Office stand-in's command bars, for a Pro user set up through the user store.
	/// </summary>
	public class WordAddinTests : IClassFixture<ServerFixture>, IDisposable
	{
		private readonly ServerFixture _Server;
		private readonly ProductUser _User = new ProductUser("word", EProductType.PRO);
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private WordApplication _Word;
		private WordAddIns _AddIns;

		public WordAddinTests(ServerFixture pServer)
		{
			_Server = pServer;
			Directory.CreateDirectory(_Folder);
			// The dictionary library opens its XSLTs from the working folder, as in the install folder.
			Directory.SetCurrentDirectory(CTransRegistry.GetDirectoryNameFromRegistry());
			FormsThread.Invoke(() =>
			{
				_Word = new WordApplication();
				_AddIns = new WordAddIns();
				_AddIns.Failed += (progId, error) => { throw error; };
				Assert.Equal(1, _AddIns.Connect(_Word));
				_AddIns.StartupComplete();
			});
		}

		public void Dispose()
		{
			FormsThread.Invoke(() => _AddIns.Shutdown());
			File.Delete(Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), _User.Email + ".Dat"));
			// The requests the test queued go too (the TCC it ended may not have sent them; their documents go now).
			foreach (string request in Directory.GetFiles(Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Request"), "*.xml"))
			{
				if (File.ReadAllText(request).Contains(_User.Email))
				{
					File.Delete(request);
				}
			}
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

		/// <summary>The button of the Talnolia Word menu at this path of captions (popups, then the button).</summary>
		private CommandBarButton Button(params string[] pPath)
		{
			CommandBarControl control = _Word.CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlPopup, Type.Missing, "Talnolia Word Menu", Type.Missing, true);
			foreach (string caption in pPath)
			{
				control = _Find(((CommandBarPopup)control).Controls, caption);
			}
			return (CommandBarButton)control;
		}

		private static CommandBarControl _Find(CommandBarControls pControls, string pCaption)
		{
			foreach (CommandBarControl control in pControls)
			{
				if (control.Caption == pCaption)
				{
					return control;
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
				if (!open.Visible || open.Tag as string == "answered" || !(open.GetType().Namespace.StartsWith("Talnolia") || open.GetType().Name.Contains("MessageBox")))
				{
					continue;
				}
				open.Tag = "answered";
				if (open.GetType().Name.Contains("MessageBox"))
				{
					pMessages.Add(ProductUser.Answer(open, pAnswer));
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
			_Get<Button>(pForm, pButton).PerformClick();
		}

		/// <summary>A field of the object, public or not.</summary>
		private static T _Get<T>(object pObject, string pName)
		{
			return (T)pObject.GetType().GetField(pName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pObject);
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
			Assert.True(Button("Translate", "Selected Text").Enabled);
			Open("notes.txt", "Some notes");
			Assert.False(Button("Translate", "Selected Text").Enabled);
			Assert.True(Button("Properties...").Enabled);
			FormsThread.Invoke(() =>
			{
				object value = "true";
				letter.Variables.Add("Trans_Translated", ref value);
				letter.Activate();
			});
			Assert.False(Button("Translate", "Selected Text").Enabled);

			// Word as Outlook's e-mail editor: the Outlook menu and toolbar instead.
			Document mail = Open("mail.doc", "Hello");
			FormsThread.Invoke(() =>
			{
				mail.Kind = WdDocumentKind.wdDocumentEmail;
				letter.Activate();
				mail.Activate();
			});
			Assert.False(_Word.CommandBars["Talnolia Word Toolbar"].Visible);
			Assert.True(_Word.CommandBars["Talnolia Outlook Toolbar"].Visible);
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
			Assert.Empty(Click(Button("Do Not Translate", "This Instance")));
			Bookmark mark = null;
			foreach (Bookmark bookmark in letter.Bookmarks)
			{
				mark = bookmark;
			}
			Assert.Equal("Talnolia_DNT0", mark.Name);
			Assert.Equal("thank you", mark.Range.Text);

			Assert.Empty(Click(Button("Do Not Translate", "Show Do Not Translate Highlights")));
			Assert.Equal(WdColorIndex.wdTeal, mark.Range.HighlightColorIndex);
			Select(letter, "thank you");
			Assert.Empty(Click(Button("Do Not Translate", "Remove Do Not Translate")));
			Assert.Equal(0, letter.Bookmarks.Count);
			Assert.Equal(WdColorIndex.wdNoHighlight, mark.Range.HighlightColorIndex);
			Assert.Equal(new[] { "The selection holds no text marked do not translate." }, Click(Button("Do Not Translate", "Remove Do Not Translate")));
			Assert.Empty(Click(Button("Do Not Translate", "Hide Do Not Translate Highlights")));
			Assert.False(Button("Do Not Translate", "Remove Do Not Translate").Enabled);

			FormsThread.Invoke(() =>
			{
				object range = letter.Content;
				letter.Bookmarks.Add("Talnolia_TranslatedText5", ref range);
			});
			Select(letter, "Dear");
			Assert.Equal(new[] { "Translated text cannot be marked do not translate." }, Click(Button("Do Not Translate", "This Instance")));
		}

		/// <summary>The selection goes to the user's do-not-translate list and to the dictionary drafts.</summary>
		[Fact]
		public void SelectionGoesToTheDoNotTranslateListAndTheDrafts()
		{
			Document letter = Open("letter.doc", "Dear Sir, Talnolia thanks you.");
			Select(letter, "Talnolia");
			Assert.Empty(Click(Button("Do Not Translate", "In Any Document")));
			Assert.Empty(Click(Button("Dictionary", "Add Selected Text")));
			int total;
			string source = new CTransClientUser(_User.Email).SourceLanguageForWord;
			Assert.Equal("Talnolia", new CDictionaryDNT().GetDictionaryDNT(_User.Email, source, "All", 1, 25, out total).Tables["DNT"].Rows[0][0]);
			DataRow draft = new CDictionaryDrafts().GetDEDrafts(_User.Email, 1, 25, out total).Tables["Draft"].Rows[0];
			Assert.Equal(new object[] { "Talnolia", "letter.doc" }, new[] { draft["D_Entry"], draft["D_SourceDoc"] });
		}

		/// <summary>
		/// A draft takes the source language of its document, also when the add-in is loaded with the document open
		/// (no window of it is activated then).
		/// </summary>
		[Fact]
		public void DraftTakesTheLanguageOfItsDocument()
		{
			Document lettre = Open("lettre.doc", "Monsieur, Talnolia vous remercie.");
			FormsThread.Invoke(() =>
			{
				object french = "0x040c";
				lettre.Variables.Add("SourceLanguageForWord", ref french);
				_AddIns.Shutdown();
				Assert.Equal(1, _AddIns.Connect(_Word));
				_AddIns.StartupComplete();
			});
			Select(lettre, "Talnolia");
			Assert.Empty(Click(Button("Dictionary", "Add Selected Text")));
			Assert.Equal("0x040c", CTDMCommon.GetUSD().SelectSingleNode("//RegUser[@EmailAddress='" + _User.Email + "']/Drafts/DictionaryEntries/Draft[@D_Entry='Talnolia']/@D_LCID").Value);
		}

		/// <summary>
		/// Sending is refused with nothing selected, for an unsaved document the user won't save, and (for a Pro user,
		/// after asking) past the user's word limit.
		/// </summary>
		[Fact]
		public void TranslationIsRefusedUnselectedUnsavedOrTooBig()
		{
			Document letter = Open("letter.doc", "Dear Sir, thank you for your letter.");
			Assert.Equal(new[] { "Please select the text to translate." }, Click(Button("Translate", "Selected Text")));
			FormsThread.Invoke(() => letter.Saved = false);
			Assert.Equal(new[] { "The document must be saved before it is sent. Save it now?", "The document must be saved before it is sent." },
				Click(Button("Translate", "Document"), "No"));
			FormsThread.Invoke(() => letter.Saved = true);
			new CTransClientUser(_User.Email).MaximumSizeOfDocumentToBeTranslatedForWord = 3;
			Assert.Equal(new[] { "The number of words ( 7 ) is more than the maximum allowed ( 3 ) Do you want to continue?" },
				Click(Button("Translate", "Document"), "Cancel"));
		}

		/// <summary>
		/// The selected text (a whole paragraph) is queued for TCC (which the add-in starts); the translation TCC brings
		/// back replaces the selection, its paragraph mark kept, and the job's bookmark goes.
		/// </summary>
		[Fact]
		public void SelectedTextIsQueuedAndItsTranslationReplacesIt()
		{
			Document letter = Open("letter.doc", "Dear Sir,</Paragraph><Paragraph>thank you for your letter.</Paragraph><Paragraph>Yours faithfully");
			Select(letter, "thank you for your letter.\r");
			XmlElement request = null;
			string text = _WithTcc(() =>
				{
					Assert.Empty(Click(Button("Translate", "Selected Text"), "OK", form => Press(form, "BtnTranslate")));
					request = _Request("letter(SelectedText*).xml");
					Assert.Equal(((int)ERequestType.WordText).ToString(), request.GetAttribute("SubmitType"));
					_AnswerAsTcc(request, "T-", ERequestType.WordText);
				},
				form =>
				{
					Assert.True(_Get<RadioButton>(form, "OptReplace").Checked);
					Press(form, "BtnOK");
				},
				() => letter.Content.Text.Contains("] thank") ? letter.Content.Text : null);
			Assert.Equal("Dear Sir,\r[fr-FR] thank you for your letter.\rYours faithfully\r", text);
			foreach (Bookmark bookmark in letter.Bookmarks)
			{
				Assert.False(bookmark.Name.StartsWith("Talnolia_TranslateText"), "The job's bookmark is left: " + bookmark.Name);
			}
			// The request's document, which the add-in keeps in the Response folder, goes with the test.
			File.Delete(request.GetAttribute("SourceFilePath").Replace('\\', '/'));
		}

		/// <summary>The saved document is queued for TCC with the languages of its settings.</summary>
		[Fact]
		public void DocumentIsQueued()
		{
			Open("letter.doc", "Dear Sir, thank you for your letter.");
			_WithTcc(() =>
				{
					Assert.Empty(Click(Button("Translate", "Document"), "OK", form => Press(form, "BtnTranslate")));
					XmlElement request = _Request("*.xml");
					Assert.Equal(((int)ERequestType.WordDoc).ToString(), request.GetAttribute("SubmitType"));
					Assert.Equal(Path.Combine(_Folder, "letter.doc"), request.GetAttribute("SourceFilePath"));
					Assert.Equal(new CTransClientUser(_User.Email).TargetLanguageForWord, request.GetAttribute("TargetLanguage"));
				}, null, () => "");
		}

		/// <summary>
		/// The translation check is queued for TCC; the result the server gives back is announced, and Yes opens the
		/// review, listing each word of the document that the dictionary the user last compiled lacks.
		/// </summary>
		[Fact]
		public void TranslationCheckResultOpensTheReview()
		{
			Open("letter.doc", "Dear Sir, thank you for your letter. Thank you, Sir.");
			new CDictionaryDNT().CreateNewDNTEntry(_User.Email, "Sir", "0x0809");
			string guid = "", compile = Path.Combine(_Folder, "compile.xml");
			File.WriteAllText(compile, "<TalnoliaRequest><Header EMailAddress=\"" + _User.Email + "\"/><File>"
				+ new CTransEncryption().EncryptBase64(new CDictionaryCompile().GetUserUSD(_User.Email, ref guid)) + "</File></TalnoliaRequest>");
			new WebClient().UploadFile(_Server.BaseUrl + "TCCCompilation", compile);
			string review = null;
			_WithTcc(() =>
				{
					Assert.Empty(Click(Button("Translate", "Translation Check"), "OK", form => Press(form, "BtnTranslate")));
					XmlElement request = _Request("letter.doc.xml");
					Assert.Equal(((int)ERequestType.WordCheck).ToString(), request.GetAttribute("SubmitType"));
					_AnswerAsTcc(request, "C-", ERequestType.WordCheck);
				},
				form =>
				{
					review = form.GetType().Name + ": " + string.Join(" ", _Get<ListBox>(form, "ListNFW").Items.Cast<string>());
					form.Close();
				},
				() => review, "Yes");
			Assert.Equal("Review: Dear thank you for your letter", review);
		}

		/// <summary>A check result that comes back while another document is active leaves that document as it was.</summary>
		[Fact]
		public void TranslationCheckResultLeavesTheActiveDocument()
		{
			Open("letter.doc", "Dear Sir, thank you for your letter.");
			string notes = Path.Combine(_Folder, "notes.rtf"), text = null, review = null;
			_WithTcc(() =>
				{
					Assert.Empty(Click(Button("Translate", "Translation Check"), "OK", form => Press(form, "BtnTranslate")));
					XmlElement request = _Request("letter.doc.xml");
					Open("notes.rtf", "Our notes for the meeting.");
					Assert.Empty(Click(Button("Do Not Translate", "Show Do Not Translate Highlights")));
					text = File.ReadAllText(notes);
					_AnswerAsTcc(request, "C-", ERequestType.WordCheck);
				},
				form =>
				{
					review = form.GetType().Name;
					form.Close();
				},
				() => review, "Yes");
			Assert.Equal(text, File.ReadAllText(notes));
		}

		/// <summary>The request the add-in queued for this user (the newest of the name).</summary>
		private XmlElement _Request(string pPattern)
		{
			string folder = Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Request");
			foreach (string file in Directory.GetFiles(folder, pPattern).OrderByDescending(File.GetLastWriteTime))
			{
				XmlDocument request = new XmlDocument();
				request.Load(file);
				XmlElement header = (XmlElement)request.SelectSingleNode("/TalnoliaRequest/Header");
				if (header.GetAttribute("EMailAddress") == _User.Email)
				{
					header.SetAttribute("Guid", Path.GetFileNameWithoutExtension(file));
					return header;
				}
			}
			throw new InvalidOperationException("No request " + pPattern + " of the user.");
		}

		/// <summary>
		/// What TCC writes into the Response folder once the server has answered a request of the add-in, named prefix +
		/// request: for selected text the packed translation (the server stand-in marks each paragraph with the target
		/// language), for a check the server stand-in's answer to the request as TCC packs and sends it.
		/// </summary>
		private void _AnswerAsTcc(XmlElement pRequest, string pPrefix, ERequestType pType)
		{
			string source = pRequest.GetAttribute("SourceFilePath").Replace('\\', '/');
			CTransXMLPacker packer = new CTransXMLPacker();
			Stream package;
			if (pType == ERequestType.WordText)
			{
				string translated = Path.Combine(_Folder, "translated" + Path.GetExtension(source));
				File.WriteAllText(translated, File.ReadAllText(source).Replace("<Paragraph>", "<Paragraph>[fr-FR] "));
				package = packer.CreateTextPackage(_User.Email, EProductType.PRO, "CODE", "1", "0x0809", pRequest.GetAttribute("SourceLanguage"), pRequest.GetAttribute("TargetLanguage"), translated, false, false, "");
			}
			else
			{
				string sent = Path.Combine(_Folder, "check.xml");
				using (FileStream file = File.Create(sent))
				{
					packer.CreateWordCheckPackage(_User.Email, EProductType.PRO, "CODE", "1", "0x0809", pRequest.GetAttribute("SourceLanguage"), pRequest.GetAttribute("TargetLanguage"), source, false, false, "").CopyTo(file);
				}
				WebClient client = new WebClient();
				XmlDocument reply = new XmlDocument();
				reply.LoadXml(Encoding.UTF8.GetString(client.UploadFile(_Server.BaseUrl + "TCCUpload", sent)));
				string queueId = reply.DocumentElement.GetAttribute("QueueId");
				// Each status call moves the job on a stage.
				for (int i = 0; i < 3; i++)
				{
					client.DownloadString(_Server.BaseUrl + "TCCGetStatus?V=2&Q=" + queueId);
				}
				package = new MemoryStream(client.DownloadData(_Server.BaseUrl + "TCCDownload?QueueId=" + queueId));
			}
			string response = Path.Combine(Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Response"),
				pPrefix + Path.GetFileNameWithoutExtension(pType == ERequestType.WordText ? pRequest.GetAttribute("Guid") : source) + ".xml");
			using (FileStream file = File.Create(response))
			{
				package.Position = 0;
				package.CopyTo(file);
			}
		}

		/// <summary>
		/// Terms of a Word custom dictionary of the chosen language go to the do-not-translate list and the drafts.
		/// </summary>
		[Fact]
		public void CustomDictionaryTermsAreLoaded()
		{
			string dictionary = Path.Combine(_Folder, "terms.dic");
			File.WriteAllText(dictionary, "#LID 2057\r\nharbour\r\nTalnolia\r\n");
			FormsThread.Invoke(() => _Word.CustomDictionaries.Add(dictionary).LanguageID = WdLanguageID.wdEnglishUK);
			Open("letter.doc", "Dear Sir");
			Assert.Empty(Click(Button("Tools", "Load from Custom Dictionary..."), "OK", form =>
			{
				_Get<ComboBox>(form, "CmbLanguage").SelectedItem = "English (UK)";
				_Get<ComboBox>(form, "CmbDictionary").SelectedItem = "terms.dic";
				ListBox terms = _Get<ListBox>(form, "LstDictionaryEntries");
				terms.SelectedItem = "Talnolia";
				Press(form, "BtnAddDNT");
				terms.SelectedItem = "harbour";
				Press(form, "BtnAddEntry");
				Press(form, "BtnSave");
			}));
			int total;
			Assert.Equal("Talnolia", new CDictionaryDNT().GetDictionaryDNT(_User.Email, "0x0809", "All", 1, 25, out total).Tables["DNT"].Rows[0][0]);
			Assert.Equal("harbour", new CDictionaryDrafts().GetDEDrafts(_User.Email, 1, 25, out total).Tables["Draft"].Rows[0]["D_Entry"]);
		}

		/// <summary>A term the drafts refuse (a blank line of the dictionary) is named with the store's reason.</summary>
		[Fact]
		public void RefusedCustomDictionaryTermIsReported()
		{
			string dictionary = Path.Combine(_Folder, "terms.dic");
			File.WriteAllText(dictionary, "#LID 2057\r\nharbour\r\n\r\n");
			FormsThread.Invoke(() => _Word.CustomDictionaries.Add(dictionary).LanguageID = WdLanguageID.wdEnglishUK);
			Open("letter.doc", "Dear Sir");
			Assert.Equal(new[] { "\"\" Please enter a valid draft entry (1 to 320 characters)" }, Click(Button("Tools", "Load from Custom Dictionary..."), "OK", form =>
			{
				_Get<ComboBox>(form, "CmbLanguage").SelectedItem = "English (UK)";
				_Get<ComboBox>(form, "CmbDictionary").SelectedItem = "terms.dic";
				_Get<ListBox>(form, "LstDictionaryEntries").SelectedItem = "";
				Press(form, "BtnAddEntry");
				// Pressed once this tick is over, so the next one answers the message box it shows.
				form.BeginInvoke((MethodInvoker)(() => Press(form, "BtnSave")));
			}));
		}

		/// <summary>
		/// The language of the selection, or of the whole document, is detected and named; with no document open it is
		/// reported as not detected.
		/// </summary>
		[Fact]
		public void LanguageIsDetected()
		{
			Assert.Equal(new[] { "Language detection ()\n\nThe language of the text could not be detected." }, Click(Button("Tools", "Detect Language")));
			Open("lettre.doc", "Monsieur, nous vous remercions de votre lettre et nous vous prions de trouver ci-joint la facture de la commande.");
			List<string> messages = Click(Button("Tools", "Detect Language"));
			Assert.Equal(new[] { "Language detection (lettre.doc)\nThe language of the text is: French" }, messages);
		}

		/// <summary>
		/// The properties dialog saves the document's settings as its variables; the View Toolbar items show and hide
		/// the optional toolbar buttons and keep the choice for the user; About names the version and the user.
		/// </summary>
		[Fact]
		public void PropertiesToolbarChoicesAndAbout()
		{
			Document letter = Open("letter.doc", "Dear Sir");
			Assert.Empty(Click(Button("Properties..."), "OK", form =>
			{
				_Get<ComboBox>(form, "CmbDocFormality").SelectedItem = "Informal";
				Press(form, "BtnSave");
			}));
			object name = "FormalityForWord";
			Assert.Equal("False", letter.Variables.Item(ref name).Value);

			CommandBarControl toolbarButton = _Word.CommandBars["Talnolia Word Toolbar"].FindControl(MsoControlType.msoControlButton, Type.Missing,
				_Get<string>(_AddIns.Loaded[0].Value, "_BtnLoadFromCustomDictionaryTag"), Type.Missing, true);
			bool shown = toolbarButton.Visible;
			Assert.Empty(Click(Button("View Toolbar", "Custom Dictionary")));
			Assert.Equal(!shown, toolbarButton.Visible);
			Assert.Equal(!shown, new CTransClientUser(_User.Email).EnableCustomDictionaryForWord);

			string about = null;
			Assert.Empty(Click(Button("About Talnolia"), "OK", form =>
			{
				about = _Get<Label>(form, "LblVersion").Text + " " + _Get<Label>(form, "LblUser").Text;
				form.Close();
			}));
			Assert.Equal("Version: 2.1.9 " + _User.Email, about);
		}

		/// <summary>At start the request files of the user's completed jobs and Word's owner files are removed.</summary>
		[Fact]
		public void FinishedJobsAreCleanedUpAtStart()
		{
			string talnolia = Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia");
			string request = Path.Combine(talnolia, "Request");
			string job = "T-done" + Guid.NewGuid().ToString("N");
			Open("letter.doc", "Dear Sir");
			FormsThread.Invoke(() => _AddIns.Shutdown());
			File.WriteAllText(Path.Combine(talnolia, _User.Email + ".Dat"), "Talnolia_TranslateText1[" + job + "|letter.doc|Y\n");
			File.WriteAllText(Path.Combine(request, job + ".doc"), "done");
			File.WriteAllText(Path.Combine(request, "~$" + job + ".doc"), "owner");
			FormsThread.Invoke(() =>
			{
				Assert.Equal(1, _AddIns.Connect(_Word));
				_AddIns.StartupComplete();
			});
			Assert.False(File.Exists(Path.Combine(request, job + ".doc")));
			Assert.False(File.Exists(Path.Combine(request, "~$" + job + ".doc")));
		}

		/// <summary>
		/// Runs pClick with a copy of TCC (its server settings pointed at the test's server stand-in) as the installed
		/// TCC that the add-in starts, answers the windows that come up later with pDialog (message boxes with pAnswer),
		/// and waits for pDone to give a result. A TCC started is ended, the install folder set back.
		/// </summary>
		private string _WithTcc(Action pClick, Action<Form> pDialog, Func<string> pDone, string pAnswer = "OK")
		{
			string installed = CTransRegistry.GetDirectoryNameFromRegistry();
			string install = Path.Combine(_Folder, "install");
			string tcc = Path.Combine(install, "TCC");
			Directory.CreateDirectory(tcc);
			foreach (string file in Directory.GetFiles(installed))
			{
				File.Copy(file, Path.Combine(install, Path.GetFileName(file)));
			}
			foreach (string file in Directory.GetFiles(Path.Combine(ServerFixture.RepoFolder(), "012_TalnoliaTransClientTCC/bin/Debug")))
			{
				File.Copy(file, Path.Combine(tcc, Path.GetFileName(file)));
			}
			string config = Path.Combine(tcc, "Talnolia.TransClient.TCC.exe.config");
			File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8417/", _Server.BaseUrl));
			string current = Directory.GetCurrentDirectory();
			string result = null;
			Timer watch = null;
			List<string> messages = new List<string>();
			try
			{
				_SetInstallFolder(install);
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Talnolia"))
				{
					// TCC reads the current user from the stored registry.
					key.Flush();
				}
				pClick();
				FormsThread.Invoke(() =>
				{
					watch = new Timer { Interval = 100 };
					watch.Tick += delegate { _Answer(messages, pAnswer, pDialog); };
					watch.Start();
				});
				for (int i = 0; i < 600 && result == null; i++)
				{
					Thread.Sleep(100);
					FormsThread.Invoke(() => result = pDone());
				}
			}
			finally
			{
				_SetInstallFolder(installed);
				Directory.SetCurrentDirectory(current);
				FormsThread.Invoke(() => watch?.Stop());
				foreach (int id in IeToolbarTests.Processes(tcc))
				{
					Process process = Process.GetProcessById(id);
					process.Kill();
					process.WaitForExit();
				}
			}
			Assert.True(result != null, "No result came back: " + string.Join(" | ", messages));
			return result;
		}

		private static void _SetInstallFolder(string pFolder)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Talnolia\\TalnoliaDirectory"))
			{
				key.SetValue("TalnoliaDirectory", pFolder);
				key.Flush();
			}
		}
	}
}
