using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IEHost;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// The IE toolbar's jobs in the IE stand-in's window: the toolbar is created from the registry the install step
	/// wrote and handed the page, as the stand-in does it. While a test runs, the user file holds only its own user
	/// (the toolbar takes the first user who is not Light), set up through the user store.
	/// </summary>
	public class IeToolbarTests : IClassFixture<ServerFixture>, IDisposable
	{
		private const string CONST_PAGE = "<html><head><title>The harbour</title><style>@import url(print.css); @import \"../base.css\";</style>"
			+ "<style>@import url(print.css); @import \"../base.css\";</style></head><body>"
			+ "<p>The harbour is busy today and the boats are coming in from the sea. The weather is fine and the people are happy.</p>"
			+ "<p>We walk along the water and look at the ships that bring the fish to the town.</p>"
			+ "<a href=\"about.htm\">About</a> <a href=\"/index.htm\">Home</a> <a href=\"mailto:harbour@example.com\">Mail</a></body></html>";

		private readonly ServerFixture _Server;
		private readonly string _UserFile = Path.Combine(Path.Combine(CTransRegistry.GetFolderPath(), "Talnolia"), "RegisteredUser.xml");
		private readonly byte[] _Users;
		private readonly string _Folder = Path.Combine(Path.GetTempPath(), "IeToolbarTests-" + Guid.NewGuid().ToString("N"));
		private readonly string _Requests = Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Request");
		private readonly string[] _RequestsBefore;
		private readonly string _WorkingFolder = Environment.CurrentDirectory;
		private ProductUser _User;

		public IeToolbarTests(ServerFixture pServer)
		{
			_Server = pServer;
			_Users = File.Exists(_UserFile) ? File.ReadAllBytes(_UserFile) : null;
			File.Delete(_UserFile);
			Directory.CreateDirectory(_Folder);
			Directory.CreateDirectory(_Requests);
			_RequestsBefore = Directory.GetFiles(_Requests);
		}

		public void Dispose()
		{
			if (_User != null)
			{
				_User.Dispose();
			}
			if (_Users != null)
			{
				File.WriteAllBytes(_UserFile, _Users);
			}
			Environment.CurrentDirectory = _WorkingFolder;
			foreach (string file in NewRequests())
			{
				File.Delete(file);
			}
			Directory.Delete(_Folder, true);
		}

		private CTransClientUser SetUp(EProductType pProduct, string pTargetLanguage, int pMaximumWords)
		{
			_User = new ProductUser("ie", pProduct);
			CTransClientUser user = new CTransClientUser(_User.Email);
			user.TargetLanguageForInternetExplorer = pTargetLanguage;
			user.MaximumSizeOftheWebPage = pMaximumWords;
			return user;
		}

		private string Page(string pName, string pText)
		{
			string page = Path.Combine(_Folder, pName);
			File.WriteAllText(page, pText);
			return page;
		}

		private string[] NewRequests()
		{
			return Directory.GetFiles(_Requests).Except(_RequestsBefore).ToArray();
		}

		/// <summary>
		/// Opens the page in the IE stand-in's window and runs the job on its toolbar. Each message box is recorded as
		/// "caption|text" and answered pAnswer (or its only button); other dialogs go to pDialog, from their own loop.
		/// </summary>
		private List<string> Run(string pPage, Action<Control> pJob, DialogResult pAnswer = DialogResult.OK, Action<Form> pDialog = null)
		{
			List<string> messages = new List<string>();
			Exception error = null;
			FormsThread.Invoke(() =>
			{
				HashSet<Form> seen = new HashSet<Form>();
				System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
				answer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form.InvokeRequired || !form.Modal || !seen.Add(form))
						{
							continue;
						}
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (text == null)
						{
							form.BeginInvoke((MethodInvoker)(() => pDialog(form)));
							continue;
						}
						messages.Add(form.Text + "|" + text.GetValue(form));
						Button[] buttons = form.Controls.OfType<Button>().ToArray();
						(buttons.FirstOrDefault(b => b.DialogResult == pAnswer || b.Text.Replace("&", "") == pAnswer.ToString()) ?? buttons[0]).PerformClick();
					}
				};
				answer.Start();
				CTransBrowserWindow window = new CTransBrowserWindow(pPage);
				try
				{
					window.Show();
					pJob(window.Bands.Single());
				}
				catch (Exception e)
				{
					error = e;
				}
				answer.Stop();
				window.Close();
			});
			Assert.Null(error);
			return messages;
		}

		private static void Click(Control pParent, string pButton)
		{
			((Button)pParent.Controls.Find(pButton, true).Single()).PerformClick();
		}

		internal static int[] Processes(string pCommandLine)
		{
			List<int> found = new List<int>();
			foreach (string folder in Directory.GetDirectories("/proc"))
			{
				int pid;
				try
				{
					if (int.TryParse(Path.GetFileName(folder), out pid) && File.ReadAllText(Path.Combine(folder, "cmdline")).Replace('\0', ' ').Contains(pCommandLine))
					{
						found.Add(pid);
					}
				}
				catch (Exception)
				{
				}
			}
			return found.ToArray();
		}

		/// <summary>Waits for a process started since pBefore whose command line holds pCommandLine, and ends it.</summary>
		internal static bool EndStarted(string pCommandLine, int[] pBefore)
		{
			for (int i = 0; i < 100; i++)
			{
				int[] started = Processes(pCommandLine).Except(pBefore).ToArray();
				if (started.Length > 0)
				{
					foreach (int pid in started)
					{
						Process.GetProcessById(pid).Kill();
					}
					return true;
				}
				Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>For a user who is not Light, the bar shows with auto-detection chosen and the language pairs.</summary>
		[Fact]
		public void ToolbarShowsTheLanguagePairs()
		{
			SetUp(EProductType.PRO, "0x040C", 1000);
			CTransLanguagePair pairs = new CTransLanguagePair("0x0809");
			Run(Page("page.htm", CONST_PAGE), bar =>
			{
				Assert.True(bar.Visible);
				ComboBox combo = (ComboBox)bar.Controls["cmbSourceLanguage"];
				Assert.Equal("0", combo.SelectedValue);
				Assert.Contains(pairs.GetLocalisedLanguage("0x0809") + " To " + pairs.GetLocalisedLanguage("0x040C"), combo.Items.Cast<object>().Select(combo.GetItemText));
			});
		}

		/// <summary>The edition gate: with only a Light user, the bar stays hidden.</summary>
		[Fact]
		public void ToolbarStaysHiddenForALightUser()
		{
			SetUp(EProductType.LIGHT, "0x040C", 1000);
			Run(Page("page.htm", CONST_PAGE), bar => Assert.False(bar.Visible));
		}

		/// <summary>
		/// The page's language is detected and confirmed; the page is saved with its addresses made absolute (mailto:
		/// left as it is, two same style blocks both rewritten) and queued for TCC as a page request, and TCC is started.
		/// </summary>
		[Fact]
		public void TranslateQueuesTheRewrittenPageForTcc()
		{
			SetUp(EProductType.PRO, "0x040C", 1000);
			string page = Page("page.htm", CONST_PAGE);
			string folder = new Uri(_Folder).AbsoluteUri + "/";
			int[] before = Processes("Talnolia.TransClient.TCC.exe");
			List<string> messages = Run(page, bar => Click(bar, "btnTranslate"), DialogResult.Yes);
			Assert.True(EndStarted(Path.Combine(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "TCC"), "Talnolia.TransClient.TCC.exe") + " Silent", before));

			Assert.Single(messages);
			CTransRequestSubmit queue = new CTransRequestSubmit();
			queue.GetXmlFiles(_Requests);
			CTransRequestAttributes request = queue.XmlFiles.Cast<CTransRequestAttributes>().Single(r => r.EMailAddress == _User.Email);
			Assert.Equal(ERequestType.IEAddIn, request.SubmitType);
			Assert.Equal("0x0809", request.SourceLanguage);
			Assert.Equal("0x040C", request.TargetLanguage);
			string saved = File.ReadAllText(request.SourceFilePath);
			Assert.Contains("href=\"" + folder + "about.htm\"", saved);
			Assert.Contains("href=\"file:///index.htm\"", saved);
			Assert.Contains("href=\"mailto:harbour@example.com\"", saved);
			Assert.Contains("@import url(" + folder + "print.css)", saved);
			Assert.Contains("@import \"" + folder + "../base.css\"", saved);
		}

		/// <summary>Translate refuses a page that is not HTML, one over the word limit (answered No) and a missing pair.</summary>
		[Fact]
		public void TranslateRefusals()
		{
			CTransClientUser user = SetUp(EProductType.PRO, "0x0809", 1000);
			string page = Page("page.htm", CONST_PAGE);
			Assert.Single(Run(Page("page.txt", "plain text"), bar => Click(bar, "btnTranslate")));
			string noPair = Assert.Single(Run(page, bar => Click(bar, "btnTranslate")));
			Assert.Contains("English", noPair);
			user.MaximumSizeOftheWebPage = 5;
			string tooBig = Assert.Single(Run(page, bar => Click(bar, "btnTranslate"), DialogResult.No));
			Assert.Contains("(5)", tooBig);
			Assert.Empty(NewRequests());
		}

		/// <summary>Detect Language names the page's language.</summary>
		[Fact]
		public void DetectLanguageNamesThePageLanguage()
		{
			SetUp(EProductType.PRO, "0x040C", 1000);
			string message = Assert.Single(Run(Page("page.htm", CONST_PAGE), bar => Click(bar, "btnALI")));
			Assert.Contains(new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x0809"), message);
		}

		/// <summary>Properties stores the target language, the word limit and the service turned off (confirmed).</summary>
		[Fact]
		public void PropertiesAreStored()
		{
			CTransClientUser user = SetUp(EProductType.PRO, "0x040C", 1000);
			string german = new CTransLanguagePair("0x0809").GetLocalisedLanguage("0x0407");
			bool translateEnabled = true;
			Run(Page("page.htm", CONST_PAGE), bar =>
			{
				Click(bar, "btnProperty");
				translateEnabled = bar.Controls["btnTranslate"].Enabled;
			}, DialogResult.Yes, dialog =>
			{
				((ComboBox)dialog.Controls.Find("cmbTagetLanguage", true).Single()).SelectedItem = german;
				((NumericUpDown)dialog.Controls.Find("MaximumSizeOftheWebPage", true).Single()).Value = 250;
				((CheckBox)dialog.Controls.Find("cbUseTranslationService", true).Single()).Checked = false;
				Click(dialog, "btnSave");
			});
			Assert.False(translateEnabled);
			Assert.Equal("0x0407", user.TargetLanguageForInternetExplorer);
			Assert.Equal(250, user.MaximumSizeOftheWebPage);
			Assert.False(user.UseTranslationServiceForInternetExplorer);
		}

		/// <summary>
		/// Corporate users: the web service's settings hold (the word limit a hard stop on Translate), and Properties
		/// keeps the service and the limit locked.
		/// </summary>
		[Fact]
		public void CorporateSettingsComeFromTheWebServiceAndAreLocked()
		{
			SetUp(EProductType.CORP, "0x040C", 1000);
			File.WriteAllText(Path.Combine(_Server.DataFolder, "UserPreferences.xml"), "<UserPreferences><User EMail=\"" + _User.Email
				+ "\"><Preference Id=\"3\">1</Preference><Preference Id=\"5\">10</Preference><Preference Id=\"6\">0x040C</Preference></User></UserPreferences>");
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Talnolia\WS"))
			{
				object url = key.GetValue("URL");
				key.SetValue("URL", _Server.BaseUrl + "WS");
				try
				{
					bool[] locked = null;
					List<string> messages = Run(Page("page.htm", CONST_PAGE), bar =>
					{
						Click(bar, "btnTranslate");
						Click(bar, "btnProperty");
					}, DialogResult.Yes, dialog =>
					{
						locked = new[] { "cbUseTranslationService", "MaximumSizeOftheWebPage" }.Select(name => !dialog.Controls.Find(name, true).Single().Enabled).ToArray();
						Click(dialog, "btnCancel");
					});
					Assert.Contains("(10)", Assert.Single(messages));
					Assert.Equal(new[] { true, true }, locked);
					Assert.Empty(NewRequests());
				}
				finally
				{
					key.SetValue("URL", url);
				}
			}
		}

		/// <summary>Help opens the installed help file in the help viewer.</summary>
		[Fact]
		public void HelpOpensTheInstalledHelpFile()
		{
			SetUp(EProductType.PRO, "0x040C", 1000);
			string viewer = Path.Combine(_Folder, "viewer.sh");
			string opened = Path.Combine(_Folder, "opened.txt");
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
			Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			try
			{
				Run(Page("page.htm", CONST_PAGE), bar => Click(bar, "btnHelp"));
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
			}
			for (int i = 0; i < 50 && !File.Exists(opened); i++)
			{
				Thread.Sleep(100);
			}
			Assert.Equal(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "IEnew.chm"), File.ReadAllText(opened).Trim());
		}

		/// <summary>
		/// About shows the installed About texts; Technical Support opens the support page in the browser (started by
		/// name from the browser's folder), the missing licence agreement is reported.
		/// </summary>
		[Fact]
		public void AboutShowsTheTextsAndOpensTechSupport()
		{
			SetUp(EProductType.PRO, "0x040C", 1000);
			Environment.CurrentDirectory = Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "TCC");
			string url = new CTransConfig().AboutTechSupportURL;
			int[] before = Processes("IExplore.exe " + url);
			string about = null;
			List<string> messages = Run(Page("page.htm", CONST_PAGE), bar => Click(bar, "btnAbout"), DialogResult.OK, dialog =>
			{
				about = dialog.Controls.Find("label2", true).Single().Text;
				Click(dialog, "BtnTechSupport");
				Click(dialog, "BtnLicenseAgreement");
				Click(dialog, "BtnOK");
			});
			Assert.True(EndStarted("IExplore.exe " + url, before));
			Assert.StartsWith("Talnolia Bar sends the web page", about);
			Assert.Single(messages);
		}
	}
}
