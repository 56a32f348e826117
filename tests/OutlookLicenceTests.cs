using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using OutlookHost;
using Talnolia.Common;
using Talnolia.TransClient.Addin.Outlook;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Xunit;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Outlook add-in's licence checks in the Outlook stand-in, the add-in loaded as the host loads it,
	/// for an unregistered, a Light, a Pro and a Corporate user set up through the user store. The add-in's dialogs are
	/// answered as a person would; a browser on PATH records the pages the add-in opens.
	/// </summary>
	public class OutlookLicenceTests : IClassFixture<ServerFixture>, IDisposable
	{
		private const string UNREGISTERED = "unregistered";
		private const int USED_UP = -1;
		private const int ONE_LEFT = -2;
		private const string REFUSED = "Activation is refused: the local licence server stand-in activates no product.";

		private readonly ServerFixture _Server;
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), "OutlookLicenceTests-" + Guid.NewGuid().ToString("N"));
		private readonly string _Marie = "marie-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.fr";
		private readonly List<string> _Shown = new List<string>();
		private ProductUser _User;
		private string _Email;
		private OutlookApplication _Outlook;
		private Explorer _Explorer;
		private OutlookAddIns _AddIns;
		private MailTransport _Transport;
		private Func<Form, bool> _Answer = delegate { return false; };
		private string _Installed;
		private object _PreviousUser;

		public OutlookLicenceTests(ServerFixture pServer)
		{
			_Server = pServer;
			Directory.CreateDirectory(_Folder);
		}

		public void Dispose()
		{
			if (_AddIns != null)
			{
				FormsThread.Invoke(() =>
				{
					_AddIns.Shutdown();
					_Outlook.Quit();
				});
			}
			if (_User != null)
			{
				_User.Dispose();
			}
			else
			{
				ProductUser.PutBack(_PreviousUser, _Email);
			}
			if (_Installed != null)
			{
				SetInstallFolder(_Installed);
			}
			Directory.Delete(_Folder, true);
		}

		/// <summary>
		/// Sets the user up (pUsage USED_UP: the trial or the monthly quota used up; pWords: the words a mail may have)
		/// and starts Outlook with the add-in; the add-in's windows shown meanwhile are answered.
		/// </summary>
		private void Start(string pProduct, int pUsage = 0, int pWords = 0)
		{
			if (pProduct == UNREGISTERED)
			{
				_Email = "unreg-" + Guid.NewGuid().ToString("N") + "@example.com";
				// The add-in makes the user the current one (HKCU\Software\Talnolia@EMailAddress): Dispose puts it back.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Talnolia"))
				{
					_PreviousUser = key.GetValue("EMailAddress");
				}
				CTDMFileHandler.CreateUSD(_Email, "0x0809");
			}
			else
			{
				_User = new ProductUser("licence", (EProductType)Enum.Parse(typeof(EProductType), pProduct));
				_Email = _User.Email;
			}
			CTransClientUser user = new CTransClientUser(_Email);
			long limit = pProduct == UNREGISTERED ? new CTransProductLimitRule(EProductType.LIGHT).TempRegisterRequestCount
				: new CTransProductLimitRule(user.ProductType).MailsPerMonth;
			user.UsageCount = pUsage == USED_UP ? limit : pUsage == ONE_LEFT ? limit - 1 : pUsage;
			if (pWords > 0)
			{
				user.MaximumSizeOfSentMails = pWords;
			}
			Watch(() =>
			{
				_Outlook = new OutlookApplication(_Folder, _Email, "Tester");
				_Transport = new MailTransport(_Outlook, _Server.BaseUrl, Path.Combine(_Server.DataFolder, "mail"),
					new string[] { new CTransConfig(EProductType.LIGHT).CentralSiteMailID, new CTransConfig(EProductType.PRO).CentralSiteMailID,
						new CTransConfig(EProductType.CORP).CentralSiteMailID }, _Folder);
				_Explorer = _Outlook.Explorers.Add(_Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox), null);
				_AddIns = new OutlookAddIns(_Outlook);
				_AddIns.Connect();
				_AddIns.StartupComplete();
				_Explorer.Activate();
				OutlookAddinTests.AddContact(_Outlook, "Marie Dupont", _Marie, "0x040C");
			});
		}

		/// <summary>
		/// Runs pAction on the forms thread; each add-in window or message box it shows (not the send status) is recorded,
		/// then answered by _Answer or closed, after the watch's tick (which Mono does not run again while it runs).
		/// </summary>
		private void Watch(Action pAction)
		{
			FormsThread.Invoke(() =>
			{
				Timer watch = new Timer { Interval = 100 };
				int ticks = 0;
				watch.Tick += delegate
				{
					ticks++;
					foreach (Form open in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
					{
						// A window still open after half a minute was not answered: it is closed so the test ends.
						if (ticks > 300 && open.Visible && !(open is frmSendMailStatus))
						{
							_Shown.Add("left open: " + open.Text);
							open.Close();
							continue;
						}
						bool addin = open.GetType().Namespace == typeof(Connect).Namespace;
						if (!open.Visible || open.Tag as string == "answered" || open is frmSendMailStatus
							|| !(addin || open.GetType().Name.Contains("MessageBox")))
						{
							continue;
						}
						open.Tag = "answered";
						_Shown.Add(addin ? open.GetType().Name : "MessageBox:" + ProductUser.Field<string>(open, "msgbox_text"));
						Form answered = open;
						answered.BeginInvoke((MethodInvoker)delegate
						{
							if (!_Answer(answered))
							{
								answered.Close();
							}
						});
					}
				};
				watch.Start();
				try
				{
					pAction();
				}
				finally
				{
					watch.Stop();
				}
			});
		}

		private static void Click(Form pForm, string pButton)
		{
			Control[] found = pForm.Controls.Find(pButton, true);
			if (found.Length == 0)
			{
				pForm.Close();
				return;
			}
			((Button)found[0]).PerformClick();
		}

		/// <summary>Clicks the message box's button of that text; false for another window.</summary>
		private static bool ClickMessageBox(Form pForm, string pButton)
		{
			foreach (Control control in pForm.Controls)
			{
				if (control is Button && control.Text.Replace("&", "") == pButton)
				{
					((Button)control).PerformClick();
					return true;
				}
			}
			return false;
		}

		private CommandBarButton ExplorerButton(string pTag)
		{
			return Button(_Explorer.CommandBars, pTag);
		}

		private static CommandBarButton Button(CommandBars pBars, string pTag)
		{
			return (CommandBarButton)pBars["Menu Bar"].FindControl(MsoControlType.msoControlButton, Type.Missing, pTag, Type.Missing, true);
		}

		/// <summary>Adds pAddress as the user's delegate as the licence server's acceptance would.</summary>
		private void AddDelegate(string pAddress)
		{
			int errorId = 0;
			string errorMessage = "";
			Assert.True(new CTransClientUser(_Email).ApplyDelegateReply(new CTransXMLPacker().CreateActivationResponse(true, EProductType.PRO, 0, 0, "", DateTime.Now),
				pAddress, "BOSS", ref errorId, ref errorMessage));
		}

		/// <summary>
		/// Points the licence server (the install's Config.xml URLs) at the fixture's server stand-in: a copy of the
		/// install folder is made the install (Dispose puts it back).
		/// </summary>
		private void UseLicenceServer()
		{
			_Installed = CTransRegistry.GetDirectoryNameFromRegistry();
			string install = Path.Combine(_Folder, "install");
			Directory.CreateDirectory(install);
			foreach (string file in Directory.GetFiles(_Installed))
			{
				File.Copy(file, Path.Combine(install, Path.GetFileName(file)));
			}
			using (StreamReader config = new StreamReader(CTransEncryption.DecryptAndLoadFileToStream(Path.Combine(_Installed, "Config.xml"))))
			{
				CTransEncryption.CreateEncryptedXMLFile(config.ReadToEnd().Replace("http://127.0.0.1:8417/", _Server.BaseUrl), Path.Combine(install, "Config.xml"));
			}
			SetInstallFolder(install);
		}

		private static void SetInstallFolder(string pFolder)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Talnolia\\TalnoliaDirectory"))
			{
				key.SetValue("TalnoliaDirectory", pFolder);
			}
		}

		/// <summary>Writes a mail of pBody to the French contact (then pSetUp) and sends it from its window; the mail.</summary>
		private MailItem Send(string pBody, Action<MailItem> pSetUp = null)
		{
			MailItem mail = null;
			Watch(() =>
			{
				mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = _Marie;
				mail.Subject = "Meeting";
				mail.Body = pBody;
				pSetUp?.Invoke(mail);
				mail.Display(false);
				mail.Send();
			});
			return mail;
		}

		/// <summary>Whether the central site answered to pAddress (by default, the French contact).</summary>
		private bool Translated(string pAddress = null)
		{
			return Directory.Exists(Path.Combine(Path.Combine(_Server.DataFolder, "mail"), (pAddress ?? _Marie).ToLowerInvariant()));
		}

		[Theory]
		[InlineData(UNREGISTERED, "CUnRegUsrTrialPeriodExpiredStartUpDlg")]
		[InlineData("LIGHT", "CLightMonthlyQuotaExceededWarningStartUpDlg")]
		public void TheStartUpCheckWarnsAUserWithTheTrialOrQuotaUsedUp(string pProduct, string pDialog)
		{
			Start(pProduct, USED_UP);

			Assert.Equal(new string[] { pDialog }, _Shown);
		}

		/// <summary>
		/// "Do not show this message again" ticked in the Light user's start-up warning holds for the send check too:
		/// the next mail goes out untranslated without an alert.
		/// </summary>
		[Fact]
		public void TheStartUpWarningTickedAwaySilencesTheSendCheck()
		{
			_Answer = delegate (Form pForm)
			{
				((CheckBox)pForm.Controls.Find("chkDNTShowThisMessage", true)[0]).Checked = true;
				Click(pForm, "btnContinue");
				return true;
			};
			Start("LIGHT", USED_UP);

			MailItem mail = Send("Good morning.");

			Assert.Equal(new string[] { "CLightMonthlyQuotaExceededWarningStartUpDlg" }, _Shown);
			Assert.True(mail.Sent);
			Assert.False(Translated());
		}

		[Fact]
		public void ThePurchaseLinkOpensItsConfigUrl()
		{
			Start("LIGHT", USED_UP);
			string browser = Path.Combine(_Folder, "bin");
			Directory.CreateDirectory(browser);
			File.WriteAllText(Path.Combine(browser, "iexplore"), "#!/bin/sh\necho \"$@\" > " + Path.Combine(_Folder, "opened") + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(browser, "iexplore")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", browser + ":" + path);
			try
			{
				_Answer = delegate (Form pForm) { Click(pForm, "btnRegister"); return true; };
				MailItem mail = Send("Good morning.");

				Assert.False(mail.Sent);
				for (int i = 0; i < 50 && !File.Exists(Path.Combine(_Folder, "opened")); i++)
				{
					System.Threading.Thread.Sleep(100);
				}
				Assert.Equal(new CTransConfig(EProductType.PersonalWordAddin).PurchaseURL, File.ReadAllText(Path.Combine(_Folder, "opened")).Trim());
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		/// <summary>A mail's send check shows its alert; pButton answers it (the mail sent, translated or not).</summary>
		[Theory]
		[InlineData(UNREGISTERED, USED_UP, 0, "CUnRegTrialPeriodWarningDlg", "btnCancel", false, false)]
		[InlineData(UNREGISTERED, USED_UP, 0, "CUnRegTrialPeriodWarningDlg", "btnContinue", true, false)]
		[InlineData(UNREGISTERED, 0, 3, "CUnRegAmountOfTextExceededWarningDlg", "btnCancel", false, false)]
		[InlineData(UNREGISTERED, 0, 0, "CUnRegProductUsageAlertDlg", "btnContinue", true, true)]
		[InlineData("LIGHT", USED_UP, 0, "CLightMonthlyQuotaExceededWarningDlg", "btnCancel", false, false)]
		[InlineData("LIGHT", 0, 3, "CLightAmountOfTextExceededWarningDlg", "btnContinue", true, false)]
		[InlineData("PRO", 0, 3, "CProAmountOfTextExceededWarningDlg", "btnCancel", false, false)]
		[InlineData("CORP", 0, 3, "CCorpAmountOfTextExceededWarningDlg", "btnCancel", false, false)]
		public void TheSendCheckAlertsAndFollowsTheChoice(string pProduct, int pUsage, int pWords, string pDialog, string pButton, bool pSent, bool pTranslated)
		{
			Start(pProduct, pUsage, pWords);
			_Shown.Clear();
			_Answer = delegate (Form pForm) { Click(pForm, pButton); return true; };

			MailItem mail = Send("Good morning. The meeting is at ten.");

			Assert.Equal(new string[] { pDialog }, _Shown);
			Assert.Equal(pSent, mail.Sent);
			Assert.Equal(pTranslated, Translated());
		}

		/// <summary>
		/// The central site's CROSSED_MAIL_LIMIT answer to an unregistered user's request that reaches its limit of requests
		/// without activation reloads the user: the next request meets the end of the trial.
		/// </summary>
		[Fact]
		public void TheCentralSitesCrossedMailLimitAnswerReloadsTheUser()
		{
			Start(UNREGISTERED);
			_Answer = delegate (Form pForm) { Click(pForm, "btnContinue"); return true; };

			for (long i = new CTransProductLimitRule(EProductType.LIGHT).TempRegisterRequestCount; i > 0; i--)
			{
				Assert.True(Send("Good morning.").Sent);
			}

			_Shown.Clear();
			_Answer = delegate (Form pForm) { Click(pForm, "btnCancel"); return true; };
			Assert.False(Send("Good morning.").Sent);
			Assert.Equal(new string[] { "CUnRegTrialPeriodWarningDlg" }, _Shown);
		}

		/// <summary>
		/// Activation from the main window's menu: the licence server's refusal is shown and the user stays as they
		/// were; a Corporate user cannot enter a code.
		/// </summary>
		[Theory]
		[InlineData(UNREGISTERED)]
		[InlineData("CORP")]
		public void ActivationIsRefusedByTheLicenceServerAndClosedToCorporateUsers(string pProduct)
		{
			Start(pProduct);
			UseLicenceServer();
			_Shown.Clear();
			bool codeOpen = true;
			_Answer = delegate (Form pForm)
			{
				if (!(pForm is CTransActivate))
				{
					return false;
				}
				TextBox code = (TextBox)pForm.Controls.Find("txtActivationCode", true)[0];
				codeOpen = code.Enabled || pForm.Controls.Find("btnActivate", true)[0].Enabled;
				if (code.Enabled)
				{
					code.Text = "ABCD-1234";
					Click(pForm, "btnActivate");
				}
				pForm.Close();
				return true;
			};

			Watch(() => ExplorerButton("TALNOLIA_MENUBAR_CBB_ACTIVATE_TAG").Execute());

			Assert.Equal(pProduct == UNREGISTERED, codeOpen);
			Assert.Equal(pProduct == UNREGISTERED ? new string[] { "CTransActivate", "MessageBox:" + REFUSED } : new string[] { "CTransActivate" }, _Shown);
			Assert.Equal(pProduct != UNREGISTERED, new CTransClientUser(_Email).IsActivatedUser);
		}

		/// <summary>
		/// Delegates in the main window's dialog: a new one is refused by the licence server; Remove with no row
		/// selected removes nothing, with the row selected (and Yes) the delegate.
		/// </summary>
		[Fact]
		public void DelegatesAreRefusedByTheLicenceServerAndRemovedOnlyWhenSelected()
		{
			Start("PRO");
			UseLicenceServer();
			AddDelegate("boss@example.com");
			_Shown.Clear();
			bool keptUnselected = false;
			_Answer = delegate (Form pForm)
			{
				if (pForm is CTransDelegate)
				{
					Click(pForm, "btnAdd");
					pForm.Controls.Find("txtEmail", true)[0].Text = "other@example.com";
					pForm.Controls.Find("txtActivationCode", true)[0].Text = "ABCD-1234";
					Click(pForm, "btnActivate");
					Click(pForm, "btnRemove");
					keptUnselected = new CTransClientUser(_Email).IsDelegate("boss@example.com");
					((DataGrid)pForm.Controls.Find("grdDelegation", true)[0]).Select(0);
					Click(pForm, "btnRemove");
					pForm.Close();
					return true;
				}
				return ClickMessageBox(pForm, "Yes");
			};

			Watch(() => ExplorerButton("TALNOLIA_MENUBAR_CBB_DELEGATE_TAG").Execute());

			Assert.Equal(new string[] { "CTransDelegate", "MessageBox:" + REFUSED,
				"MessageBox:" + CTransOutlookUtils.GetResourceString("MSGBX_REMOVE_INFO").Replace("<#EMAIL_ID#>", "boss@example.com") }, _Shown);
			Assert.False(new CTransClientUser(_Email).IsDelegate("other@example.com"));
			Assert.True(keptUnselected);
			Assert.False(new CTransClientUser(_Email).IsDelegate("boss@example.com"));
		}

		/// <summary>A mail sent on behalf of a delegate goes to the central site under the delegate's licence.</summary>
		[Fact]
		public void ADelegatesSendUsesTheDelegatesLicence()
		{
			Start("PRO");
			AddDelegate("boss@example.com");

			MailItem mail = Send("Good morning. The meeting is at ten.", pMail => pMail.SentOnBehalfOfName = "boss@example.com");

			Assert.True(mail.Sent);
			Assert.Contains("From: boss@example.com", File.ReadAllText(Directory.GetFiles(Path.Combine(Path.Combine(_Server.DataFolder, "mail"), _Marie))[0]));
		}

		/// <summary>
		/// The composer's Translate: the translate dialog's word limit per product (pWords words allowed) with its
		/// alert, or for an unregistered user under the limit, the usage alert; nothing goes to the central site.
		/// </summary>
		[Theory]
		[InlineData(UNREGISTERED, 3, "CUnRegUsrAmountOfTextExceededWarningTranslateDlg")]
		[InlineData(UNREGISTERED, 0, "CUnRegProductUsageAlertDlg")]
		[InlineData("LIGHT", 3, "CLightAmountOfTextExceededWarningTranslateDlg")]
		[InlineData("PRO", 3, "CProUsrAmountOfTextExceededWarningTranslateDlg")]
		[InlineData("CORP", 3, "CCorpUsrAmountOfTextExceededWarningTranslateDlg")]
		public void TheComposersTranslateChecksTheWordLimit(string pProduct, int pWords, string pDialog)
		{
			Start(pProduct, 0, pWords);
			_Shown.Clear();
			_Answer = delegate (Form pForm)
			{
				Click(pForm, pForm is CTransComposerTranslate ? "btnTranslate" : "btnCancel");
				return true;
			};

			TranslateNewMail();

			Assert.Equal(new string[] { "CTransComposerTranslate", pDialog }, _Shown);
			Assert.False(Translated(_Email));
		}

		/// <summary>Writes a mail to Marie in a compose window and clicks the window's Translate.</summary>
		private void TranslateNewMail()
		{
			Watch(() =>
			{
				MailItem mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = _Marie;
				mail.Subject = "Meeting";
				mail.Body = "Good morning. The meeting is at ten.";
				mail.Display(false);
				Button(mail.GetInspector.CommandBars, "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG").Execute();
			});
		}

		/// <summary>The compose window's Translation Check opens the unregistered user's translation check.</summary>
		[Fact]
		public void TheComposerOpensTheUnregisteredUsersTranslationCheck()
		{
			Start(UNREGISTERED);
			_Shown.Clear();

			Watch(() =>
			{
				MailItem mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.Display(false);
				Button(mail.GetInspector.CommandBars, "TALNOLIA_MENUBAR_CBB_TRANSLATIONCHECK_TAG").Execute();
			});

			Assert.Equal(new string[] { "CTransTranslationCheckUnReg" }, _Shown);
		}

		/// <summary>
		/// The composer's Translate of a mail not sent: the central site's answer, a draft translation, opens as the
		/// mail to the original recipients, and sent it is not translated again.
		/// </summary>
		[Fact]
		public void ADraftTranslationOpensAsTheMailToItsRecipients()
		{
			Start("PRO");
			_Answer = delegate (Form pForm) { Click(pForm, "btnTranslate"); return true; };
			TranslateNewMail();
			MailItem answer = _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.OfType<MailItem>().Last();

			MailItem opened = null;
			Watch(() => { _Explorer.Select(new object[] { answer }); answer.Display(false); opened = (MailItem)_Outlook.ActiveInspector().CurrentItem; });

			Assert.NotSame(answer, opened);
			Assert.Equal(_Marie, opened.Recipients.OfType<Microsoft.Office.Interop.Outlook.Recipient>().First().Address);
			// Sent, it goes to her as it is, not through the central site again.
			string subject = opened.Subject;
			Watch(() => opened.Send());
			Assert.Equal(subject, _Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.OfType<MailItem>().Last().Subject);
		}

		/// <summary>
		/// Translate on received mails: the read window's for an unregistered user whose trial is used up, the main
		/// window's for two mails when a Light user has one left this month; each alerts and sends nothing.
		/// </summary>
		[Theory]
		[InlineData(UNREGISTERED, USED_UP, "CUnRegUsrTrialPeriodWarningTranslateDlg")]
		[InlineData("LIGHT", ONE_LEFT, "CTRANSEXPLORERTRANSLATE_MSG_LIGHT_USAGECOUNT1")]
		public void TranslatingReceivedMailsStopsAtTheLimit(string pProduct, int pUsage, string pAlert)
		{
			Start(pProduct, pUsage);
			MailItem[] received = new MailItem[2];
			FormsThread.Invoke(() =>
			{
				received[0] = _Transport.Deliver("From: paul@example.com\r\nTo: " + _Email + "\r\nSubject: Offer\r\n\r\nDear Sir, we can deliver the goods next week.\r\n");
				received[1] = _Transport.Deliver("From: paul@example.com\r\nTo: " + _Email + "\r\nSubject: Meeting\r\n\r\nThe meeting is moved to Friday.\r\n");
			});
			_Shown.Clear();
			_Answer = delegate (Form pForm)
			{
				Click(pForm, pForm is CTransExplorerTranslate ? "btnTranslate" : "btnCancel");
				pForm.Close();
				return true;
			};

			Watch(() =>
			{
				if (pProduct == UNREGISTERED)
				{
					_Explorer.Select(new object[] { received[0] });
					received[0].Display(false);
					Button(_Outlook.ActiveInspector().CommandBars, "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG").Execute();
				}
				else
				{
					_Explorer.Select(received);
					ExplorerButton("TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG").Execute();
				}
			});

			Assert.StartsWith(pProduct == UNREGISTERED ? pAlert : "MessageBox:" + CTransOutlookUtils.GetResourceString(pAlert), _Shown[_Shown.Count - 1]);
			Assert.False(Translated(_Email));
		}

		/// <summary>
		/// The send check of an unregistered or a Light user alerts for an attachment, for recipients of several
		/// languages, or for both; Cancel keeps the mail.
		/// </summary>
		[Theory]
		[InlineData(UNREGISTERED, true, false, "CUnRegAttachmentAlertDlg")]
		[InlineData(UNREGISTERED, false, true, "CUnRegMultiLanguageAlertDlg")]
		[InlineData(UNREGISTERED, true, true, "CUnRegMultiLanguagePlusAttachmentAlertDlg")]
		[InlineData("LIGHT", true, false, "CLightAttachmentAlertDlg")]
		[InlineData("LIGHT", false, true, "CLightMultiLanguageAlertDlg")]
		[InlineData("LIGHT", true, true, "CLightMultiLanguagePlusAttachmentAlertDlg")]
		public void TheSendCheckAlertsForAttachmentsAndSeveralLanguages(string pProduct, bool pAttachment, bool pGerman, string pDialog)
		{
			Start(pProduct);
			string hans = "hans-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.de";
			if (pGerman)
			{
				FormsThread.Invoke(() => OutlookAddinTests.AddContact(_Outlook, "Hans Meier", hans, "0x0407"));
			}
			_Shown.Clear();
			_Answer = delegate (Form pForm) { Click(pForm, "btnCancel"); return true; };

			MailItem mail = Send("Good morning. The meeting is at ten.", pMail =>
			{
				if (pGerman)
				{
					pMail.To = _Marie + "; " + hans;
				}
				if (pAttachment)
				{
					pMail.Attachments.Add("agenda.txt", System.Text.Encoding.UTF8.GetBytes("Agenda"));
				}
			});

			Assert.Equal(new string[] { pDialog }, _Shown);
			Assert.False(mail.Sent);
		}
	}
}
