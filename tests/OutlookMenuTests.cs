using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Talnolia.Common;
using Talnolia.TransClient.Addin.Outlook;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Xunit;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Outlook add-in loaded into the Outlook stand-in as the Outlook host stand-in loads it, for a user of the
	/// product set up through the user store; its menu entries are clicked through the Office stand-in's command bars
	/// and its dialogs answered as a person would.
	/// </summary>
	public abstract class OutlookAddinHost : IDisposable
	{
		private protected readonly ProductUser _User;
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		protected readonly List<MailItem> _Sent = new List<MailItem>();
		protected Application _Outlook;
		protected Explorer _Explorer;
		private OutlookHost.OutlookAddIns _AddIns;
		private OutlookHost.WordMailEditor _WordMail;

		/// <summary>With pWordEditor, Word edits the mail being written (chosen in Outlook's options while the add-in starts).</summary>
		protected OutlookAddinHost(EProductType pProduct, bool pWordEditor = false)
		{
			_User = new ProductUser("olmenu", pProduct);
			Directory.CreateDirectory(_Folder);
			// Outlook runs from the install's TCC folder (./outlook.sh), where the dictionary's XSLTs are.
			Directory.SetCurrentDirectory(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "TCC"));
			FormsThread.Invoke(() =>
			{
				_Outlook = new Application(_Folder, _User.Email, "Menu Tester");
				_Outlook.Transport = _Sent.Add;
				_Explorer = _Outlook.Explorers.Add(_Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox), null);
				_AddIns = new OutlookHost.OutlookAddIns(_Outlook);
				bool word = OutlookHost.WordMailEditor.IsChosen();
				if (pWordEditor)
				{
					_WordMail = new OutlookHost.WordMailEditor(_Outlook);
					OutlookHost.WordMailEditor.Choose(true);
				}
				_AddIns.Connect();
				if (pWordEditor)
				{
					OutlookHost.WordMailEditor.Choose(word);
				}
				_AddIns.StartupComplete();
				_Explorer.Activate();
			});
		}

		public void Dispose()
		{
			FormsThread.Invoke(() =>
			{
				_AddIns.Shutdown();
				_Outlook.Quit();
				if (_WordMail != null)
				{
					_WordMail.Shutdown();
				}
			});
			_User.Dispose();
			Directory.Delete(_Folder, true);
		}

		/// <summary>A mail received in the Inbox from anna@example.com.</summary>
		protected MailItem Received(string pSubject, string pBody)
		{
			MailItem mail = null;
			FormsThread.Invoke(() =>
			{
				mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.Subject = pSubject;
				mail.Body = pBody;
				mail.Set("Sent", true);
				mail.Set("SenderName", "Anna");
				mail.Set("SenderEmailAddress", "anna@example.com");
				mail.Move(_Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
			});
			return mail;
		}

		/// <summary>The button of this caption on the window's Talnolia menu or toolbar.</summary>
		protected static CommandBarButton Button(CommandBars pBars, string pCaption, string pBar = "Menu Bar")
		{
			return Find(pBars[pBar].Controls, pCaption);
		}

		private static CommandBarButton Find(CommandBarControls pControls, string pCaption)
		{
			foreach (CommandBarControl control in pControls)
			{
				if (control is CommandBarButton && control.Caption == pCaption)
				{
					return (CommandBarButton)control;
				}
				CommandBarButton found = control is CommandBarPopup ? Find(((CommandBarPopup)control).Controls, pCaption) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Clicks the button; each message box it shows is recorded and answered with pAnswer (else its first button),
		/// any other window goes to pDialog, which answers it (or it is closed).
		/// </summary>
		protected static List<string> Click(CommandBarButton pButton, string pAnswer = "OK", Action<Form> pDialog = null)
		{
			List<string> messages = new List<string>();
			FormsThread.Invoke(() =>
			{
				Timer watch = new Timer { Interval = 100 };
				int ticks = 0;
				watch.Tick += delegate
				{
					foreach (Form open in new ArrayList(System.Windows.Forms.Application.OpenForms))
					{
						// A window still open after half a minute was not answered: it is closed so the test ends.
						if (++ticks > 300 && open.Visible)
						{
							messages.Add("left open: " + open.Text);
							open.Close();
							continue;
						}
						if (!open.Visible || open.Tag as string == "answered")
						{
							continue;
						}
						open.Tag = "answered";
						if (open.GetType().Name.Contains("MessageBox"))
						{
							messages.Add(ProductUser.Answer(open, pAnswer));
						}
						else if (pDialog != null)
						{
							// Answered after this tick, so the message boxes the answer raises get ticks of their own.
							open.BeginInvoke((Action)(() =>
							{
								try { pDialog(open); }
								catch (Exception e)
								{
									messages.Add("failed: " + e.Message);
									open.Close();
								}
							}));
						}
						else
						{
							open.Close();
						}
					}
				};
				watch.Start();
				pButton.Execute();
				watch.Stop();
			});
			return messages;
		}

		protected static T Field<T>(Form pForm, string pName)
		{
			return ProductUser.Field<T>(pForm, pName);
		}

		/// <summary>Opens the item's window (its inspector) from its folder in the main window, as a person does.</summary>
		protected Inspector Open(ItemBase pItem)
		{
			Inspector window = null;
			FormsThread.Invoke(() =>
			{
				if (_Explorer.CurrentFolder != pItem.Parent)
				{
					_Explorer.CurrentFolder = pItem.Parent;
				}
				_Explorer.Select(new object[] { pItem });
				pItem.Display();
				window = _Outlook.ActiveInspector();
			});
			return window;
		}
	}

	/// <summary>The Outlook add-in's menus and the jobs they open, for a Pro user.</summary>
	public class OutlookMenuTests : OutlookAddinHost
	{
		public OutlookMenuTests() : base(EProductType.PRO)
		{
		}

		/// <summary>
		/// The main window's Talnolia menu offers Translate in a mail folder and Set Language in the contacts; turning
		/// the service off in Properties hides both (Properties and help stay) and keeps the setting.
		/// </summary>
		[Fact]
		public void ExplorerMenuFollowsTheFolderAndTheServiceSwitch()
		{
			CommandBars bars = _Explorer.CommandBars;
			Assert.Equal("Talnolia", bars["Menu Bar"].FindControl(MsoControlType.msoControlPopup, Type.Missing, "Talnolia Outlook Menu", Type.Missing, false).Caption);
			Assert.True(Button(bars, "Translate").Visible);
			Assert.False(Button(bars, "Set Language").Visible);
			FormsThread.Invoke(() => _Explorer.CurrentFolder = _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts));
			Assert.False(Button(bars, "Translate").Visible);
			Assert.True(Button(bars, "Set Language", "Talnolia Outlook Toolbar").Visible);
			// Switched back (a second switch), and again to the contacts.
			FormsThread.Invoke(() => _Explorer.CurrentFolder = _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
			Assert.True(Button(bars, "Translate").Visible);
			FormsThread.Invoke(() => _Explorer.CurrentFolder = _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts));

			List<string> asked = Click(Button(bars, "Properties..."), "Yes", dialog =>
			{
				Assert.IsType<CTransProperties>(dialog);
				Field<CheckBox>(dialog, "chkUseTranslationService").Checked = false;
				Field<Button>(dialog, "btnSave").PerformClick();
			});
			Assert.Single(asked);
			Assert.False(new CTransClientUser(_User.Email).UseTranslationServiceForOutlook);
			Assert.False(Button(bars, "Set Language").Visible);
			Assert.True(Button(bars, "Properties...").Visible);
			Assert.True(Button(bars, "Help").Visible);
		}

		/// <summary>The contact window's Set Language stores the chosen language on the contact.</summary>
		[Fact]
		public void ContactWindowSetsTheContactsLanguage()
		{
			ContactItem contact = null;
			FormsThread.Invoke(() =>
			{
				contact = (ContactItem)_Outlook.CreateItem(OlItemType.olContactItem);
				contact.FullName = "Pierre Martin";
				contact.Email1Address = "pierre@example.com";
				contact.Save();
			});
			Inspector window = Open(contact);
			string chosen = null;
			Assert.Empty(Click(Button(window.CommandBars, "Set Language"), "OK", dialog =>
			{
				ComboBox languages = Field<ComboBox>(dialog, "cmbLanguage");
				Assert.Equal(0, languages.SelectedIndex);
				languages.SelectedIndex = languages.Items.Count - 1;
				chosen = languages.Text;
				Field<Button>(dialog, "btnSave").PerformClick();
			}));
			CMAPI.MAPIProperty language = Connect.Addin.TransOutlookAddin.MAPI.FindProperty(contact.MAPIOBJECT, "SourceLanguage", false);
			Assert.Equal(chosen, language.Value);
		}

		/// <summary>A distribution list whose three contacts are saved with three languages has no one language.</summary>
		[Fact]
		public void AListOfContactsWithDifferentLanguagesHasNoSameLanguage()
		{
			CTransContactsDistributionList dialog = null;
			FormsThread.Invoke(() =>
			{
				DistListItem list = (DistListItem)_Outlook.CreateItem(OlItemType.olDistributionListItem);
				list.DLName = "Partners";
				foreach (string name in new string[] { "pierre", "hans", "luca" })
				{
					ContactItem contact = (ContactItem)_Outlook.CreateItem(OlItemType.olContactItem);
					contact.FullName = name;
					contact.Email1Address = name + "@example.com";
					contact.Save();
					list.AddMember(_Outlook.Session.CreateRecipient(contact.Email1Address));
				}
				list.Save();
				CTransClientUser user = Connect.Addin.TransClientUser;
				dialog = new CTransContactsDistributionList(list, ref user, new string[0]);
				dialog.Show();
				ComboBox languages = Field<ComboBox>(dialog, "CmbApplyLanguage");
				System.Data.DataTable rows = ((System.Data.DataSet)Field<DataGrid>(dialog, "GrdContacts").DataSource).Tables[0];
				for (int i = 0; i < 3; i++)
				{
					rows.Rows[i]["Language"] = languages.Items[i + 1].ToString();
				}
				dialog.BtnSave.PerformClick();
			});
			Assert.Equal("", dialog.SameLanguage);
		}

		/// <summary>
		/// Translate in the main window sends one request to the central site for each selected mail and counts each
		/// as one use.
		/// </summary>
		[Fact]
		public void ExplorerTranslateSendsEachSelectedMail()
		{
			MailItem first = Received("Offer", "Dear Sir, we can deliver the goods next week.");
			MailItem second = Received("Meeting", "The meeting is moved to Friday at ten.");
			FormsThread.Invoke(() => _Explorer.Select(new object[] { first, second }));
			long usage = new CTransClientUser(_User.Email).UsageCount;
			string french = new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x040C");
			Assert.Empty(Click(Button(_Explorer.CommandBars, "Translate"), "OK", dialog =>
			{
				Assert.IsType<CTransExplorerTranslate>(dialog);
				CTransDataGrid mails = Field<CTransDataGrid>(dialog, "grdEmail");
				for (int row = 0; row < 2; row++)
				{
					// The person clicks the mail's row, then picks the language it is written in.
					mails.CurrentRowIndex = row;
					dialog.GetType().GetMethod("SelectMail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { row });
					ComboBox source = Field<ComboBox>(dialog, "cmbSource");
					source.SelectedIndex = source.FindStringExact(french);
				}
				Field<Button>(dialog, "btnTranslate").PerformClick();
			}));
			string central = new CTransConfig(EProductType.PRO).CentralSiteMailID;
			Assert.Equal(2, _Sent.FindAll(m => m.To == central).Count);
			Assert.Equal(usage + 2, new CTransClientUser(_User.Email).UsageCount);
		}

		/// <summary>
		/// Words of an Office custom dictionary of the chosen language go to the do-not-translate list and the drafts;
		/// a dictionary of another language is not offered.
		/// </summary>
		[Fact]
		public void CustomDictionaryWordsGoToTheDntListAndTheDrafts()
		{
			Directory.CreateDirectory(LoadFromCustomDictionary.ProofFolder);
			string english = Path.Combine(LoadFromCustomDictionary.ProofFolder, "olmenu-en.dic");
			string german = Path.Combine(LoadFromCustomDictionary.ProofFolder, "olmenu-de.dic");
			File.WriteAllText(english, "#LID 2057\r\nTalnolia\r\nQualaVel\r\n");
			File.WriteAllText(german, "#LID 1031\r\nSchnee\r\n");
			try
			{
				Click(Button(_Explorer.CommandBars, "Load from Custom Dictionary..."), "OK", dialog =>
				{
					ComboBox language = Field<ComboBox>(dialog, "CmbLanguage");
					language.SelectedIndex = language.FindStringExact(new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x0809"));
					ComboBox dictionary = Field<ComboBox>(dialog, "CmbDictionary");
					Assert.Equal(-1, dictionary.FindStringExact("olmenu-de.dic"));
					dictionary.SelectedIndex = dictionary.FindStringExact("olmenu-en.dic");
					ListBox words = Field<ListBox>(dialog, "LstDictionaryEntries");
					words.SelectedItem = "Talnolia";
					Field<Button>(dialog, "BtnAddDNT").PerformClick();
					words.SelectedItem = "QualaVel";
					Field<Button>(dialog, "BtnAddEntry").PerformClick();
					Field<Button>(dialog, "BtnSave").PerformClick();
				});
			}
			finally
			{
				File.Delete(english);
				File.Delete(german);
			}
			Assert.True(new CDictionaryDNT().IsDNTExist(_User.Email, "Talnolia", "0x0809"));
			int total;
			Assert.Equal("QualaVel", new CDictionaryDrafts().GetDEDrafts(_User.Email, 1, 25, out total).Tables["Draft"].Rows[0]["D_Entry"]);
		}

		/// <summary>A mail opened from a selection of several, not the first of them, gets the read window's menu.</summary>
		[Fact]
		public void AMailOpenedFromASelectionOfSeveralGetsTheReadWindowMenu()
		{
			MailItem first = Received("Offer", "Dear Sir, we can deliver the goods next week.");
			MailItem second = Received("Meeting", "The meeting is moved to Friday at ten.");
			FormsThread.Invoke(() => _Explorer.Select(new object[] { first }));
			Inspector window = null;
			FormsThread.Invoke(() =>
			{
				_Explorer.Select(new object[] { first, second });
				second.Display(false);
				window = _Outlook.ActiveInspector();
			});
			Assert.NotNull(Button(window.CommandBars, "Show Translation/Original"));
		}

		/// <summary>
		/// A mail to a typed address that matches no contact (the SMTP recipient path of sending) goes to the central site
		/// with the language set for that recipient in the composer's Set Language for Recipient.
		/// </summary>
		[Fact]
		public void ATypedAddressIsSentInTheLanguageSetForIt()
		{
			MailItem mail = null;
			FormsThread.Invoke(() =>
			{
				mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = "jean@example.de";
				mail.Subject = "Offer";
				mail.Body = "We can deliver the goods next week.";
				mail.Display(false);
			});
			string french = new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x040C");
			Assert.Empty(Click(Button(mail.GetInspector.CommandBars, "Set Language for Recipient"), "OK", dialog =>
			{
				Field<System.Data.DataTable>(dialog, "_RecipientsDataTable").Rows[0]["Language"] = french;
				((CTransSetLanguageForRecipients)dialog).btnSave.PerformClick();
			}));
			FormsThread.Invoke(() => mail.Send());

			MailItem request = Assert.Single(_Sent);
			Assert.Equal(new CTransConfig(EProductType.PRO).CentralSiteMailID, request.To);
			string[] parts = request.Body.Split(new string[] { "<#TRANS_ENCRIPTED#>" }, StringSplitOptions.None);
			System.Xml.XmlDocument packet = new System.Xml.XmlDocument();
			packet.LoadXml(new CTransEncryption().DecryptBase64(parts[1].Trim()));
			Assert.Equal("0x040C", packet.SelectSingleNode("//EMailAddress[@EMailId='jean@example.de']/@Language").Value);
		}

		/// <summary>A mail being written (saved in Drafts), in HTML when pHtml is given, and its window.</summary>
		private Inspector Compose(string pTo, string pBody, string pHtml = null)
		{
			MailItem mail = null;
			FormsThread.Invoke(() =>
			{
				mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = pTo;
				mail.Subject = "Launch";
				if (pHtml != null) mail.HTMLBody = pHtml;
				else mail.Body = pBody;
				mail.Save();
			});
			return Open(mail);
		}

		/// <summary>Set Language for Recipient keeps the language chosen for the recipient on the mail.</summary>
		[Fact]
		public void ComposerSetsTheRecipientsLanguage()
		{
			FormsThread.Invoke(() =>
			{
				ContactItem contact = (ContactItem)_Outlook.CreateItem(OlItemType.olContactItem);
				contact.FullName = "Pierre Martin";
				contact.Email1Address = "pierre@example.com";
				contact.Save();
			});
			Inspector window = Compose("pierre@example.com", "We launch today.");
			string french = new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x040C");
			Assert.Empty(Click(Button(window.CommandBars, "Set Language for Recipient"), "OK", dialog =>
			{
				Field<System.Data.DataTable>(dialog, "_RecipientsDataTable").Rows[0]["Language"] = french;
				((CTransSetLanguageForRecipients)dialog).btnSave.PerformClick();
			}));
			MailItem mail = (MailItem)window.CurrentItem;
			CMAPI.MAPIProperty stored = Connect.Addin.TransOutlookAddin.MAPI.FindProperty(mail.MAPIOBJECT, "TransMailRecipientsProperties", false);
			string recipients = new Talnolia.Common.CTransEncryption().DecryptBase64((string)stored.Value);
			Assert.Contains("pierre@example.com", recipients);
			Assert.Contains("0x040C", recipients);
		}

		/// <summary>Two recipients of one name whose language has no pair with the mail's are both listed as unsupported.</summary>
		[Fact]
		public void ComposerListsTwoRecipientsOfOneNameWithAnUnsupportedLanguage()
		{
			FormsThread.Invoke(() =>
			{
				OutlookAddinTests.AddContact(_Outlook, "Pierre Martin", "pierre@example.com", "0x0409");
				OutlookAddinTests.AddContact(_Outlook, "Pierre Martin", "pierre@example.org", "0x0409");
			});
			Inspector window = Compose("pierre@example.com; pierre@example.org", "We launch today.");
			int unsupported = 0;
			Assert.Empty(Click(Button(window.CommandBars, "Set Language for Recipient"), "OK", dialog =>
			{
				unsupported = Field<CTransMessageProperties>(dialog, "_TransMessageProperties").NoLanguagePairSupportRecipients.Count;
				dialog.Close();
			}));
			Assert.Equal(2, unsupported);
		}

		/// <summary>
		/// In the HTML composer, This Instance bookmarks the selected words in the mail's HTML, the highlight
		/// switch colours the bookmark, and Remove Do Not Translate takes it away again.
		/// </summary>
		[Fact]
		public void HtmlComposerMarksHighlightsAndRemovesDoNotTranslate()
		{
			Inspector window = Compose("pierre@example.com", null, "<html><body><p>We launch Talnolia Mail today.</p></body></html>");
			MailItem mail = (MailItem)window.CurrentItem;
			FormsThread.Invoke(() =>
			{
				mshtml.IHTMLTxtRange words = ((mshtml.IHTMLBodyElement)((mshtml.IHTMLDocument2)window.HTMLEditor).body).createTextRange();
				Assert.True(words.findText("Talnolia Mail"));
				words.select();
			});
			Assert.Empty(Click(Button(window.CommandBars, "This Instance")));
			Assert.Contains("<a name=\"talnolia_dnt1\">Talnolia Mail</a>", mail.HTMLBody);

			Click(Button(window.CommandBars, "Highlight Do Not Translate On"));
			Assert.Contains("BACKGROUND: #ff0000", mail.HTMLBody);
			Assert.Empty(Click(Button(window.CommandBars, "Remove Do Not Translate")));
			Assert.DoesNotContain("talnolia_dnt1", mail.HTMLBody);
			Assert.Contains("We launch Talnolia Mail today.", mail.HTMLBody);
		}

		/// <summary>In Any Document puts the words selected in the composer into the user's do-not-translate list.</summary>
		[Fact]
		public void ComposerAddsTheSelectionToTheDntList()
		{
			Inspector window = Compose("pierre@example.com", "We launch QualaVel today.");
			window.SelectionSource = () => "QualaVel";
			Assert.Empty(Click(Button(window.CommandBars, "In Any Document")));
			Assert.True(new CDictionaryDNT().IsDNTExist(_User.Email, "QualaVel", "0x0809"));
		}

		/// <summary>The read window's Add Selected Text to Dictionary makes a draft entry of the words selected in the HTML mail.</summary>
		[Fact]
		public void ReadWindowAddsTheSelectionToTheDrafts()
		{
			MailItem mail = Received("Offer", "");
			FormsThread.Invoke(() => mail.HTMLBody = "<html><body><p>Dear Sir, we can deliver <b>the goods</b> next week.</p></body></html>");
			Inspector window = Open(mail);
			FormsThread.Invoke(() =>
			{
				mshtml.IHTMLTxtRange words = ((mshtml.IHTMLBodyElement)((mshtml.IHTMLDocument2)window.HTMLEditor).body).createTextRange();
				Assert.True(words.findText("the goods"));
				words.select();
			});
			Assert.Empty(Click(Button(window.CommandBars, "Add Selected Text to Dictionary")));
			int total;
			Assert.Equal("the goods", new CDictionaryDrafts().GetDEDrafts(_User.Email, 1, 25, out total).Tables["Draft"].Rows[0]["D_Entry"]);
		}

		/// <summary>Detect Language names the language the received mail is written in.</summary>
		[Fact]
		public void ReadWindowDetectsTheMailsLanguage()
		{
			Inspector window = Open(Received("Offre", "Bonjour Monsieur, nous pouvons livrer les marchandises la semaine prochaine. Merci beaucoup pour votre commande."));
			List<string> shown = Click(Button(window.CommandBars, "Detect Language"));
			Assert.Single(shown);
			Assert.Contains(new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x040C"), shown[0]);
		}

		/// <summary>
		/// The compose window's About shows the About box, Getting Started opens its page in the browser, Help
		/// (there is no help file) opens nothing.
		/// </summary>
		[Fact]
		public void ComposerHelpMenuOpensAboutAndGettingStarted()
		{
			Inspector window = Compose("pierre@example.com", "We launch today.");
			List<string> opened = new List<string>();
			Click(Button(window.CommandBars, "About Talnolia"), "OK", dialog => { opened.Add(dialog.GetType().Name); dialog.Close(); });
			Click(Button(window.CommandBars, "Help"), "OK", dialog => { opened.Add(dialog.GetType().Name); dialog.Close(); });
			Assert.Equal(new[] { "AboutTalnolia" }, opened);

			string page = "IExplore.exe " + new CTransConfig(EProductType.enumEntProd).GettingStartedURL;
			int[] before = IeToolbarTests.Processes(page);
			Click(Button(window.CommandBars, "Getting Started"));
			Assert.True(IeToolbarTests.EndStarted(page, before));
		}
	}

	/// <summary>The licence checks on the menus' jobs, for a Light user.</summary>
	public class OutlookLightMenuTests : OutlookAddinHost
	{
		public OutlookLightMenuTests() : base(EProductType.LIGHT)
		{
		}

		/// <summary>
		/// A Light user who has used the month's mails gets the quota warning from the read window's Translate, and
		/// nothing is sent.
		/// </summary>
		[Fact]
		public void ReadWindowTranslateStopsAtTheMonthlyQuota()
		{
			new CTransClientUser(_User.Email).UsageCount = (int)new CTransProductLimitRule(EProductType.LIGHT).MailsPerMonth;
			Inspector window = Open(Received("Offer", "Dear Sir, we can deliver the goods next week."));
			List<string> shown = new List<string>();
			Click(Button(window.CommandBars, "Translate"), "OK", dialog =>
			{
				shown.Add(dialog.GetType().Name);
				dialog.Close();
			});
			Assert.Equal(new[] { "CLightMonthlyQuotaExceededWarningDlg" }, shown);
			Assert.Empty(_Sent);
		}
	}

	/// <summary>The Outlook add-in in a compose window whose mail Word edits, with the Word add-in's bars, for a Pro user.</summary>
	public class OutlookWordComposerTests : OutlookAddinHost, IClassFixture<ServerFixture>
	{
		private readonly ServerFixture _Server;

		public OutlookWordComposerTests(ServerFixture pServer) : base(EProductType.PRO, true)
		{
			_Server = pServer;
		}

		/// <summary>A new mail's window (Word edits it) with this text typed into Word.</summary>
		private Inspector Compose(string pText)
		{
			Inspector window = null;
			FormsThread.Invoke(() =>
			{
				MailItem mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.Subject = "Offer";
				mail.Display();
				window = _Outlook.ActiveInspector();
				((Microsoft.Office.Interop.Word.Document)window.WordEditor).Content.InsertAfter(pText);
			});
			Assert.Equal(OlEditorType.olEditorWord, window.EditorType);
			return window;
		}

		/// <summary>The button of this tag on the Word add-in's Talnolia menu for Outlook.</summary>
		private static CommandBarButton Tagged(Inspector pWindow, string pTag)
		{
			CommandBarControl menu = pWindow.CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlPopup, Type.Missing, "Talnolia Outlook Menu", Type.Missing, false);
			return (CommandBarButton)((CommandBarPopup)menu).FindControl(MsoControlType.msoControlButton, Type.Missing, pTag, Type.Missing, true);
		}

		/// <summary>Translate in a mail written in Word sends what was typed to the central site.</summary>
		[Fact]
		public void TranslateSendsTheMailWrittenInWord()
		{
			Inspector window = Compose("Dear Sir, we can deliver the goods next week.");
			Assert.Empty(Click(Tagged(window, "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG"), "OK", dialog =>
			{
				Assert.IsType<CTransComposerTranslate>(dialog);
				Field<Button>(dialog, "btnTranslate").PerformClick();
			}));
			MailItem sent = _Sent.Find(m => m.To == new CTransConfig(EProductType.PRO).CentralSiteMailID);
			Assert.Contains("deliver the goods", sent.Body);
		}

		/// <summary>
		/// With highlighting on, Do Not Translate This Instance bookmarks the selection in Word, highlighted in the Word
		/// add-in's colour; Remove takes the mark away again.
		/// </summary>
		[Fact]
		public void DoNotTranslateMarksTheSelectionInWord()
		{
			Inspector window = Compose("Talnolia delivers next week.");
			Microsoft.Office.Interop.Word.Document document = (Microsoft.Office.Interop.Word.Document)window.WordEditor;
			FormsThread.Invoke(() => { object start = 0, end = 8; document.Range(ref start, ref end).Select(); });
			Click(Tagged(window, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG"));
			Click(Tagged(window, "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG"));
			Assert.Equal(1, document.Bookmarks.Count);
			object first = 1;
			Microsoft.Office.Interop.Word.Bookmark mark = document.Bookmarks.Item(ref first);
			Assert.Equal("Talnolia", mark.Range.Text);
			Assert.NotEqual(Microsoft.Office.Interop.Word.WdColorIndex.wdNoHighlight, mark.Range.HighlightColorIndex);
			Click(Tagged(window, "QUALAVEL_CBB_DNT_REMOVE_TAG"));
			Assert.Equal(0, document.Bookmarks.Count);
			Assert.Equal(Microsoft.Office.Interop.Word.WdColorIndex.wdNoHighlight, document.Characters.First.HighlightColorIndex);
		}

		/// <summary>
		/// In Any Document in a mail written in Word puts the selection into the do-not-translate list, once; the handlers
		/// of a Word mail closed before do nothing (they log no error).
		/// </summary>
		[Fact]
		public void DoNotTranslateInAnyDocumentAddsTheSelectionOnce()
		{
			Inspector closed = Compose("Closed before.");
			FormsThread.Invoke(() => closed.Close(OlInspectorClose.olDiscard));
			Inspector window = Compose("QualaVel delivers next week.");
			Microsoft.Office.Interop.Word.Document document = (Microsoft.Office.Interop.Word.Document)window.WordEditor;
			FormsThread.Invoke(() => { object start = 0, end = 8; document.Range(ref start, ref end).Select(); });
			string log = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			FieldInfo events = typeof(CTransEvents).GetField("TalnoliaEventLog", BindingFlags.NonPublic | BindingFlags.Static);
			object previous = events.GetValue(null);
			// The add-in's event log, for this click, is Mono's file event log in a folder of its own.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + log);
			events.SetValue(null, new EventLog { Source = "TalnoliaPro" });
			try
			{
				Assert.Empty(Click(Tagged(window, "TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG")));
			}
			finally
			{
				events.SetValue(null, previous);
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
			}
			string[] logged = Directory.GetFiles(log, "*.log", SearchOption.AllDirectories);
			Directory.Delete(log, true);
			Assert.Empty(logged);
			Assert.True(new CDictionaryDNT().IsDNTExist(_User.Email, "QualaVel", "0x0809"));
		}

		/// <summary>
		/// A do-not-translate mark made in an HTML mail written in Word is sent to the central site as a named anchor, and
		/// the answer keeps its text as written while the rest is translated.
		/// </summary>
		[Fact]
		public void ADoNotTranslateMarkInWordGoesThroughTheCentralSiteAsWritten()
		{
			string marie = "marie-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.fr";
			FormsThread.Invoke(() =>
			{
				new OutlookHost.MailTransport(_Outlook, _Server.BaseUrl, Path.Combine(_Server.DataFolder, "mail"),
					new string[] { new CTransConfig(EProductType.PRO).CentralSiteMailID }, _Server.DataFolder);
				OutlookAddinTests.AddContact(_Outlook, "Marie Dupont", marie, "0x040C");
			});
			Inspector window = Compose("Talnolia delivers next week.");
			MailItem mail = (MailItem)window.CurrentItem;
			FormsThread.Invoke(() =>
			{
				mail.BodyFormat = OlBodyFormat.olFormatHTML;
				object start = 0, end = 8;
				((Microsoft.Office.Interop.Word.Document)window.WordEditor).Range(ref start, ref end).Select();
			});
			Click(Tagged(window, "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG"));
			FormsThread.Invoke(() => { mail.To = marie; mail.Send(); });

			string answer = null;
			FormsThread.Invoke(() => answer = OutlookHost.MailTransport.FromMime(_Outlook.Session,
				File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(_Server.DataFolder, "mail", marie), "*.eml")))).HTMLBody);
			Assert.Matches("<a name=\"Talnolia_DNT\\w*\">Talnolia</a> \\[fr-FR\\] delivers next week", answer);
		}
	}
}
