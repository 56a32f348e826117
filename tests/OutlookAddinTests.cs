using System;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using OutlookHost;
using Talnolia.Common;
using Talnolia.TransClient.Addin.Outlook;
using Talnolia.TransClient.Common;
using Xunit;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Outlook add-in's jobs in the Outlook stand-in, the add-in loaded from its registration as the
	/// host stand-in loads it, its mail going through the host's transport to the central site of the server
	/// stand-in, for a Pro user set up through the user store. A contact writes French.
	/// </summary>
	public class OutlookAddinTests : IClassFixture<ServerFixture>, IDisposable
	{
		private const string FRENCH = "0x040C";
		private const string BODY = "Good morning. The meeting is at ten.";

		private readonly ServerFixture _Server;
		private readonly ProductUser _User = new ProductUser("outlook", EProductType.PRO);
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), "OutlookAddinTests-" + Guid.NewGuid().ToString("N"));
		private readonly string _Marie = "marie-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.fr";
		private OutlookApplication _Outlook;
		private Explorer _Explorer;
		private OutlookAddIns _AddIns;

		public OutlookAddinTests(ServerFixture pServer)
		{
			_Server = pServer;
			Directory.CreateDirectory(_Folder);
			FormsThread.Invoke(() =>
			{
				_Outlook = new OutlookApplication(_Folder, _User.Email, "Tester");
				new MailTransport(_Outlook, _Server.BaseUrl, Path.Combine(_Server.DataFolder, "mail"),
					new string[] { new CTransConfig(EProductType.PRO).CentralSiteMailID }, _Folder);
				_Explorer = _Outlook.Explorers.Add(_Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox), null);
				_AddIns = new OutlookAddIns(_Outlook);
				_AddIns.Connect();
				_AddIns.StartupComplete();
				_Explorer.Activate();
				AddContact(_Outlook, "Marie Dupont", _Marie, FRENCH);
			});
		}

		/// <summary>Saves a contact whose language the add-in sets (as Set Language for Contact does).</summary>
		internal static void AddContact(OutlookApplication pOutlook, string pName, string pAddress, string pLanguage)
		{
			ContactItem contact = (ContactItem)pOutlook.CreateItem(OlItemType.olContactItem);
			contact.FullName = pName;
			contact.Email1Address = pAddress;
			contact.Save();
			CTransOutlookUtils.SetLanguageForContactItem(contact, new CTransLanguagePair("0x0809").GetLocalisedLanguage(pLanguage));
		}

		public void Dispose()
		{
			FormsThread.Invoke(() =>
			{
				_AddIns.Shutdown();
				_Outlook.Quit();
			});
			_User.Dispose();
			Directory.Delete(_Folder, true);
		}

		/// <summary>Writes a mail to the French contact (in HTML when pHtml is given) in a compose window and sends it.</summary>
		private void SendToMarie(string pHtml = null)
		{
			FormsThread.Invoke(() =>
			{
				MailItem mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = _Marie;
				mail.Subject = "Meeting";
				if (pHtml != null) mail.HTMLBody = pHtml;
				else mail.Body = BODY;
				mail.Display(false);
				mail.Send();
			});
		}

		/// <summary>The mail of the Inbox to the contact, or null.</summary>
		private MailItem InboxMail()
		{
			foreach (object item in _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items)
			{
				if (item is MailItem && ((MailItem)item).To.Contains(_Marie))
				{
					return (MailItem)item;
				}
			}
			return null;
		}

		/// <summary>The translation the central site sent back, selected in the explorer as the user reads it.</summary>
		private MailItem ReceiveTranslation()
		{
			SendToMarie();
			MailItem translation = InboxMail();
			Assert.NotNull(translation);
			FormsThread.Invoke(() => _Explorer.Select(new object[] { translation }));
			return translation;
		}

		private static string EncryptedData(MailItem pMail)
		{
			CMAPI.MAPIProperty property = Connect.Addin.TransOutlookAddin.MAPI.FindProperty(pMail.MAPIOBJECT, "EncryptedData", false);
			return property == null ? null : (string)property.Value;
		}

		[Fact]
		public void TheAddinLoadsForTheUserAndUnloadsAtExit()
		{
			Assert.Equal(_User.Email, Connect.Addin.TransClientUser.EmailAddress);
			Assert.Same(_Explorer, Connect.Addin.Application.ActiveExplorer().NETExplorer);
			Assert.Equal("Translation", CTransOutlookUtils.GetResourceString("TAG_TRANSLATION"));

			FormsThread.Invoke(() => _AddIns.Shutdown());
			Assert.Null(Connect.Addin);
		}

		[Fact]
		public void ASentMailGoesToTheCentralSiteAndIsCounted()
		{
			SendToMarie();

			string[] answers = Directory.GetFiles(Path.Combine(_Server.DataFolder, "mail", _Marie), "*.eml");
			string answer = File.ReadAllText(Assert.Single(answers));
			Assert.Contains("x-from-trans: 0", answer);
			MailItem translation = null;
			FormsThread.Invoke(() => translation = MailTransport.FromMime(_Outlook.Session, answer));
			Assert.StartsWith("[fr-FR] " + BODY, translation.Body);
			Assert.Contains("<#TRANS_ENCRIPTED#>", translation.Body);
			Assert.Equal(1, new CTransClientUser(_User.Email).UsageCount);
		}

		[Fact]
		public void AReceivedTranslationIsUnpacked()
		{
			MailItem translation = ReceiveTranslation();

			Assert.DoesNotContain("<#TRANS_ENCRIPTED#>", translation.Body);
			Assert.False(string.IsNullOrEmpty(EncryptedData(translation)));
		}

		/// <summary>The add-in's notice that a plain-text translation is selected leaves its body and format as they are.</summary>
		[Fact]
		public void TheSelectionNoticeKeepsAPlainTranslationsBody()
		{
			MailItem translation = ReceiveTranslation();
			string body = translation.Body;

			FormsThread.Invoke(() => CTransOutlookAddin.SelectionChange(translation.EntryID));

			Assert.Equal(OlBodyFormat.olFormatPlain, translation.BodyFormat);
			Assert.Equal(body, translation.Body);
		}

		/// <summary>The answer to an HTML mail is unpacked too, and Show Translation/Original is offered for it.</summary>
		[Fact]
		public void AReceivedHtmlTranslationIsUnpackedAndCanBeFiltered()
		{
			SendToMarie("<html><body><p>" + BODY + "</p></body></html>");
			MailItem translation = InboxMail();
			FormsThread.Invoke(() => _Explorer.Select(new object[] { translation }));

			Assert.DoesNotContain("TRANS_ENCRIPTED", translation.HTMLBody);
			Assert.False(string.IsNullOrEmpty(EncryptedData(translation)));
			Assert.True(_Explorer.CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_FILTER_TAG", Type.Missing, true).Enabled);
		}

		[Fact]
		public void TheFilterButtonShowsTheOriginal()
		{
			MailItem translation = ReceiveTranslation();
			string translated = translation.Body;

			FormsThread.Invoke(() =>
			{
				translation.Display(false);
				CommandBar menu = translation.GetInspector.CommandBars["Menu Bar"];
				((CommandBarButton)menu.FindControl(MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_FILTER_TAG", Type.Missing, true)).Execute();
			});

			Assert.NotEqual(translated, translation.Body);
			Assert.Contains(BODY, translation.Body);
		}

		/// <summary>A packet whose body part group ids have a gap still gives the filtered view its text.</summary>
		[Fact]
		public void TheFilterButtonShowsTheTextOfAPacketWithAGroupIdGap()
		{
			MailItem translation = ReceiveTranslation();
			CTransEncryption encryption = new CTransEncryption();
			string packet = encryption.DecryptBase64(EncryptedData(translation)).Replace("ControlId=\"0\"", "ControlId=\"1\"");
			Assert.Contains("ControlId=\"1\"", packet);

			FormsThread.Invoke(() =>
			{
				_Explorer.Select(new object[0]);
				Connect.Addin.TransOutlookAddin.MAPI.FindProperty(translation.MAPIOBJECT, "EncryptedData", false).Value = encryption.EncryptBase64(packet);
				_Explorer.Select(new object[] { translation });
				translation.Display(false);
				CommandBar menu = translation.GetInspector.CommandBars["Menu Bar"];
				((CommandBarButton)menu.FindControl(MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_FILTER_TAG", Type.Missing, true)).Execute();
			});

			Assert.Contains(BODY, translation.Body);
		}

		/// <summary>A translation opened while it is not selected (e.g. from a search) gets its own wrapper: the filter shows the original.</summary>
		[Fact]
		public void TheFilterButtonShowsTheOriginalOfATranslationOpenedUnselected()
		{
			MailItem translation = ReceiveTranslation();
			string translated = translation.Body;

			FormsThread.Invoke(() =>
			{
				_Explorer.Select(new object[0]);
				translation.Display(false);
				CommandBar menu = translation.GetInspector.CommandBars["Menu Bar"];
				((CommandBarButton)menu.FindControl(MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_FILTER_TAG", Type.Missing, true)).Execute();
			});

			Assert.NotEqual(translated, translation.Body);
			Assert.Contains(BODY, translation.Body);
		}

		[Fact]
		public void AReplyToATranslationCarriesItsPacketAndBannerAndIsTranslated()
		{
			MailItem translation = ReceiveTranslation();

			FormsThread.Invoke(() => translation.UserRespond("Reply"));

			// One reply window: the add-in's own, Outlook's response cancelled.
			Assert.Equal(1, _Outlook.Inspectors.Count);
			MailItem reply = _Outlook.Inspectors[1].CurrentItem as MailItem;
			Assert.NotNull(reply);
			Assert.NotSame(translation, reply);
			Assert.Contains(CTransOutlookUtils.GetResourceString("BODYSEPERATOR"), reply.Body);
			Assert.Equal(EncryptedData(translation), EncryptedData(reply));

			// Sent to the contact, the reply goes through the central site too.
			FormsThread.Invoke(() => { reply.To = "Marie Dupont"; reply.Send(); });
			Assert.Equal(2, Directory.GetFiles(Path.Combine(_Server.DataFolder, "mail", _Marie), "*.eml").Length);
		}

		/// <summary>The marked copy that Outlook's discarded response of a reply leaves in Deleted Items goes when the main window is active again.</summary>
		[Fact]
		public void TheDiscardedResponseOfAReplyIsCleanedUp()
		{
			MailItem translation = ReceiveTranslation();

			FormsThread.Invoke(() => { translation.UserRespond("Reply"); _Explorer.Deactivate(); _Explorer.Activate(); });

			foreach (object item in _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).Items)
			{
				Assert.NotEqual("***Talnolia***", ((MailItem)item).Subject);
			}
		}

		/// <summary>A forward of a translation, sent through the central site, keeps the forwarded text after the new text, in the recipient's language.</summary>
		[Fact]
		public void AForwardKeepsTheForwardedText()
		{
			MailItem translation = ReceiveTranslation();
			FormsThread.Invoke(() =>
			{
				translation.UserRespond("Forward");
				MailItem forward = (MailItem)_Outlook.Inspectors[1].CurrentItem;
				forward.To = "Marie Dupont";
				forward.HTMLBody = forward.HTMLBody.Replace("<body>", "<body>Please see the note below.");
				forward.Send();
			});

			string[] answers = Directory.GetFiles(Path.Combine(_Server.DataFolder, "mail", _Marie), "*.eml");
			Array.Sort(answers);
			MailItem answer = null;
			FormsThread.Invoke(() => answer = MailTransport.FromMime(_Outlook.Session, File.ReadAllText(answers[answers.Length - 1])));
			Assert.Matches("\\[fr-FR\\] Please see the note below\\..*-----Original Message-----.*\\[fr-FR\\] " + BODY, answer.Body.Replace("\r\n", " "));
		}
	}
}
