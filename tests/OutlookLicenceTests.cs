using System;
using System.Collections.Generic;
using System.IO;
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
	/// The Outlook add-in's licence checks (issue 13) in the Outlook stand-in, the add-in loaded as the host loads it,
	/// for an unregistered, a Light, a Pro and a Corporate user set up through the user store. The add-in's dialogs are
	/// answered as a person would; a browser on PATH records the pages the add-in opens.
	/// </summary>
	public class OutlookLicenceTests : IClassFixture<ServerFixture>, IDisposable
	{
		private const string UNREGISTERED = "unregistered";
		private const int USED_UP = -1;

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
				Registry.CurrentUser.DeleteSubKeyTree("Software\\Talnolia\\" + _Email, false);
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
				CTDMFileHandler.CreateUSD(_Email, "0x0809");
			}
			else
			{
				_User = new ProductUser("licence", (EProductType)Enum.Parse(typeof(EProductType), pProduct));
				_Email = _User.Email;
			}
			CTransClientUser user = new CTransClientUser(_Email);
			user.UsageCount = pUsage != USED_UP ? pUsage
				: pProduct == UNREGISTERED ? new CTransProductLimitRule(EProductType.LIGHT).TempRegisterRequestCount
				: new CTransProductLimitRule(user.ProductType).MailsPerMonth;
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

				ContactItem contact = (ContactItem)_Outlook.CreateItem(OlItemType.olContactItem);
				contact.FullName = "Marie Dupont";
				contact.Email1Address = _Marie;
				contact.Save();
				CTransOutlookUtils.SetLanguageForContactItem(contact, new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x040C"));
			});
			user.SuppressAlertMessagesForOutlook = false;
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
				watch.Tick += delegate
				{
					foreach (Form open in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms))
					{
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

		private CommandBarButton ExplorerButton(string pTag)
		{
			return (CommandBarButton)_Explorer.CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlButton, Type.Missing, pTag, Type.Missing, true);
		}

		/// <summary>Writes a mail of pBody to the French contact and sends it from its window; the mail.</summary>
		private MailItem Send(string pBody)
		{
			MailItem mail = null;
			Watch(() =>
			{
				mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.To = _Marie;
				mail.Subject = "Meeting";
				mail.Body = pBody;
				mail.Display(false);
				mail.Send();
			});
			return mail;
		}

		private bool Translated()
		{
			return Directory.Exists(Path.Combine(Path.Combine(_Server.DataFolder, "mail"), _Marie));
		}

		[Theory]
		[InlineData(UNREGISTERED, "CUnRegUsrTrialPeriodExpiredStartUpDlg")]
		[InlineData("LIGHT", "CLightMonthlyQuotaExceededWarningStartUpDlg")]
		public void TheStartUpCheckWarnsAUserWithTheTrialOrQuotaUsedUp(string pProduct, string pDialog)
		{
			Start(pProduct, USED_UP);

			Assert.Equal(new string[] { pDialog }, _Shown);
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

		[Fact]
		public void TheComposerOpensTheUnregisteredUsersTranslationCheck()
		{
			Start(UNREGISTERED);
			_Shown.Clear();

			Watch(() =>
			{
				MailItem mail = (MailItem)_Outlook.CreateItem(OlItemType.olMailItem);
				mail.Display(false);
				CommandBar menu = mail.GetInspector.CommandBars["Menu Bar"];
				((CommandBarButton)menu.FindControl(MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_TRANSLATIONCHECK_TAG", Type.Missing, true)).Execute();
			});

			Assert.Equal(new string[] { "CTransTranslationCheckUnReg" }, _Shown);
		}

		[Fact]
		public void TheServersCrossedMailLimitAnswerReloadsTheUser()
		{
			Start(UNREGISTERED, 2);

			FormsThread.Invoke(() => _Transport.Deliver("From: translation@mailhost.example\r\nTo: " + _Email + "\r\nSubject: limit\r\nx-from-trans: 5\r\n\r\nlimit\r\n"));

			Assert.Equal(new CTransProductLimitRule(EProductType.Professional).MailsPerMonth, new CTransClientUser(_Email).UsageCount);
		}
	}
}
