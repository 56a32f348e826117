/*
 * Drives the Dictionary Manager's main window and its dialogs from xUnit tests, then checks what
 * each job left in the dictionary, draft, profile, log and user stores. Each test instance
 * activates a fresh Pro user under a random address, points the per-user registry value at it and
 * aims the compilation settings at the fixture's server. Dispose puts back the earlier registry
 * address when there was one. Run starts one lasting UI thread with a message loop on first use
 * and queues each job onto it. There it shows the main window, runs the job once it is shown, and
 * closes every modal window that opens meanwhile, returning their type names for the tests to
 * assert on.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DictionaryManager;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// The Dictionary Manager's jobs through its own windows under Xvfb, started as the program starts them: in its
	/// install folder (DM), with its settings (the test project's config is 001's App.config), for the current user
	/// (a Pro user of its own, set up through the user store); compilation goes to the server stand-in the test starts.
	/// </summary>
	public class DictionaryManagerTests : IClassFixture<ServerFixture>, IDisposable
	{
		/// <summary>
		/// The English language code; CreateEntry uses it by default, and the start-up test expects
		/// it as the user's source language.
		/// </summary>
		private const string CONST_EN = "0x0809";
		/// <summary>
		/// A new address per test instance, so the user and everything stored under it are not
		/// shared with other tests or runs.
		/// </summary>
		private readonly string _Email = "dm-" + Guid.NewGuid().ToString("N") + "@example.com";
		/// <summary>
		/// The registry address before the constructor replaced it; null when none was set, in
		/// which case Dispose leaves the test's address in place.
		/// </summary>
		private readonly object _PreviousUser;

		public DictionaryManagerTests(ServerFixture pServer)
		{
			// Set before anything else, because CreateEntry loads NewDictionaryEntry.xml by a
			// relative path and the program is started from its DM folder.
			Directory.SetCurrentDirectory(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "DM"));
			int errorId = 0;
			string errorMessage = "";
			// Activation must succeed before any window opens; the Light test later applies a
			// second reply with another product type to this same address.
			Stream reply = new CTransXMLPacker().CreateActivationResponse(true, EProductType.PRO, 0, 0, "", DateTime.Now.AddDays(-3));
			Assert.True(new CTransClientUser(_Email).ApplyActivationReply(reply, "CODE", ref errorId, ref errorMessage));
			// CreateSubKey opens the key if it exists and creates it otherwise, so this works on
			// an empty registry too.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Talnolia"))
			{
				_PreviousUser = key.GetValue("EMailAddress");
				key.SetValue("EMailAddress", _Email);
			}
			// The compilation URLs point at this test's server, polled every 0.1 s: set in the settings Mono has loaded.
			KeyValueConfigurationCollection settings = ServerFixture.LoadedAppSettings();
			settings["CompilationURL"].Value = pServer.BaseUrl + "CompilationURL";
			settings["CompilationStatusURL"].Value = pServer.BaseUrl + "CompilationStatusURL";
			settings["CSPingInterval"].Value = "100";
		}

		/// <summary>
		/// Restores only the registry address, and only when one existed before; the settings
		/// changed in the constructor are set again by the next test's constructor.
		/// </summary>
		public void Dispose()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Talnolia"))
			{
				if (_PreviousUser != null)
				{
					key.SetValue("EMailAddress", _PreviousUser);
				}
			}
		}

		/// <summary>
		/// The tests' UI thread, with one message loop for all of them: Mono's WinForms keeps state from the first UI
		/// threads (the synchronization context's control, the message queues that timers need), so it must not end.
		/// </summary>
		private static Control _UiThread;

		/// <summary>
		/// Shows the main window on the tests' UI thread and runs pJob once it shows. Every modal window the job opens
		/// (message boxes, dialogs) is handed to pDialog, when given, then closed; their types are returned.
		/// </summary>
		private static List<string> Run(Action<frmDM> pJob, Action<Form> pDialog = null)
		{
			// _UiThread is static, so the thread is created on the first call and every later call
			// reuses it.
			if (_UiThread == null)
			{
				ManualResetEvent ready = new ManualResetEvent(false);
				// The control is created on the new thread so that its handle, and with it
				// BeginInvoke, belongs to that thread; ready is set only after this, because
				// BeginInvoke on a control without a handle throws.
				Thread thread = new Thread(() =>
				{
					_UiThread = new Control();
					_UiThread.CreateControl();
					ready.Set();
					// Application.Run with no form keeps the loop going for the life of the
					// process.
					Application.Run();
				});
				// A background thread, so the endless loop does not keep the test process alive;
				// STA as WinForms expects of a UI thread.
				thread.IsBackground = true;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				ready.WaitOne();
			}
			List<string> dialogs = new List<string>();
			Exception error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// BeginInvoke queues the work on the UI thread and returns at once; the test thread
			// then blocks on done.
			_UiThread.BeginInvoke((MethodInvoker)delegate
			{
				HashSet<Form> seen = new HashSet<Form>();
				// A WinForms timer ticks on the UI thread every 100 ms, including inside a modal
				// window's own message loop, so it can close dialogs while the job is blocked in
				// ShowDialog.
				System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
				closer.Tick += delegate
				{
					// Copied to a list because closing a form changes Application.OpenForms while
					// it is being walked; seen keeps a form that is still listed from being
					// handled again on a later tick.
					foreach (Form form in new List<Form>(EnumerateForms()))
					{
						// Only this thread's windows: other tests' windows may be left in the list.
						if (!form.InvokeRequired && form.Modal && seen.Add(form))
						{
							// The type name is what tests compare, for example MessageBoxForm or
							// frmTermWizard.
							dialogs.Add(form.GetType().Name);
							if (pDialog != null)
							{
								pDialog(form);
							}
							form.Close();
						}
					}
				};
				closer.Start();
				try
				{
					// Built inside the try so that a constructor failure is reported through error
					// at once, rather than leaving done unset until the 60 s wait runs out.
					frmDM main = new frmDM();
					// The job runs from Shown; whether it threw or not, the timer stops and the
					// window closes before done releases the test thread.
					main.Shown += delegate
					{
						try
						{
							pJob(main);
						}
						catch (Exception e)
						{
							error = e;
						}
						closer.Stop();
						main.Close();
						done.Set();
					};
					main.Show();
				}
				catch (Exception e)
				{
					error = e;
					done.Set();
				}
			});
			// Sixty seconds bounds a job that never returns; an exception caught on the UI thread
			// fails the test here, on the test thread.
			Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "the Dictionary Manager did not finish the job");
			Assert.Null(error);
			return dialogs;
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form form in Application.OpenForms)
			{
				yield return form;
			}
		}

		/// <summary>Adds a noun the way the term wizard fills the entry template.</summary>
		private void CreateEntry(string pTerm, string pLCID = CONST_EN)
		{
			// Fills the first Source/Entry of the program's template as a multi-word noun with the
			// language and, in its first child, the term. Then it wraps that single entry in a
			// NewEntries/Source element with an empty MapID.
			XmlDocument template = new XmlDocument();
			template.Load("NewDictionaryEntry.xml");
			XmlNode entry = template.SelectSingleNode("NewEntries/Source/Entry");
			entry.Attributes["Type"].Value = "multi";
			entry.Attributes["POS"].Value = "NOUN";
			entry.Attributes["LCID"].Value = pLCID;
			entry.FirstChild.InnerText = pTerm;
			new CDictionaryEntry().CreateNewDictionaryEntry(_Email, pLCID, "<NewEntries><Source LCID='" + pLCID + "' MapID=''>" + entry.OuterXml + "</Source></NewEntries>");
		}

		/// <summary>The main window's menu of that title (resource key).</summary>
		private static ToolStripMenuItem Menu(frmDM pMain, string pKey)
		{
			// Compares each top-level item's text with the localised string for the key, so the
			// lookup follows the program's current language; null when nothing matches.
			foreach (ToolStripItem item in pMain.MainMenuStrip.Items)
			{
				if (item.Text == frmDM.GetResourceString(pKey))
				{
					return (ToolStripMenuItem)item;
				}
			}
			return null;
		}

		private static TreeNode Root(frmDM pMain)
		{
			// Reads the dictionary child's private tree; its first node is the root, and the
			// root's children are the listed entries.
			return ProductUser.Field<TreeView>(pMain.Dictionary, "trvDictionary").Nodes[0];
		}

		[Fact]
		public void StartOpensTheCurrentUsersDictionaryToSearch()
		{
			List<string> dialogs = Run(main =>
			{
				Assert.Equal(_Email, CUserClientProperties.strEmailAddress);
				Assert.Equal(CONST_EN, CUserClientProperties.strSourceLanguageLCID);
				Assert.Same(main, main.Dictionary.MdiParent);
				// An empty root shows that the fresh address has no entries yet, which the next
				// assertions rely on.
				Assert.Equal(0, Root(main).Nodes.Count);

				CreateEntry("house");
				main.Dictionary.RefreshEntries();
				Assert.Equal("house", Root(main).Nodes[0].Text);

				new CDictionaryDNT().CreateNewDNTEntry(_Email, "Talnolia Ltd", "PNOUN", CONST_EN, "Talnolia Ltd", "");
				// The term type value "2" and a click on btnFTerm redo the search, after which the
				// CDictionaryDNT entry is the first node.
				ProductUser.Field<ComboBox>(main.Dictionary, "cmbTermType").SelectedValue = "2";
				ProductUser.Field<Button>(main.Dictionary, "btnFTerm").PerformClick();
				Assert.Equal("Talnolia Ltd", Root(main).Nodes[0].Text);
			});
			Assert.Empty(dialogs);
		}

		[Fact]
		public void AddTranslationOffersGendersOnceATargetLanguageHasThem()
		{
			Run(main =>
			{
				// A French noun: its first target, English, has no genders; German has.
				frmAddTranslation form = new frmAddTranslation();
				form.SourceTermLanguage = "0x040C";
				form.SourceTermPOS = "NOUN";
				form.PresentTranslationLanguages = "";
				form.Show();
				ComboBox languages = ProductUser.Field<ComboBox>(form, "cmbATNTLang");
				ComboBox genders = ProductUser.Field<ComboBox>(form, "cmbATNTGender");
				Assert.Equal("0x0809", languages.SelectedValue);
				Assert.False(genders.Enabled);
				languages.SelectedValue = "0x0407";
				Assert.True(genders.Enabled);
				form.Close();
			});
		}

		[Fact]
		public void EditEntryOfAGermanDictionaryShowsATabForEachOtherLanguage()
		{
			const string CONST_DE = "0x0407";
			// The German dictionary must exist before an entry can be added to it; the entry's id
			// is then found by listing all its entries and matching the source term.
			CTDMFileHandler.CreateUSD(_Email, CONST_DE);
			CreateEntry("Haus", CONST_DE);
			int total;
			XmlDocument found = new XmlDocument();
			found.LoadXml(new CDictionaryEntry().GetDictionaryEntriesV2(_Email, CONST_DE, "ALL", "", out total));
			string sourceId = found.SelectSingleNode("/Entries/Entry[@E_Source='Haus']").Attributes["E_ID"].Value;
			List<string> tabs = new List<string>();
			List<string> dialogs = Run(main =>
			{
				frmEditEntry form = new frmEditEntry(sourceId, "");
				form.Show();
				foreach (TabPage page in ProductUser.Field<TabControl>(form, "tbNounEdit").TabPages)
				{
					tabs.Add(page.Text);
				}
				form.Close();
			});
			Assert.Empty(dialogs);
			// One tab per other language, in this order, without German itself.
			Assert.Equal(new[] { "English", "French", "Italian", "Spanish" }, tabs);
		}

		[Fact]
		public void ALightUserCreatesEntriesUpToFifty()
		{
			int errorId = 0;
			string errorMessage = "";
			// Reactivates the same address as Light, replacing the constructor's Pro activation
			// for this test.
			Stream reply = new CTransXMLPacker().CreateActivationResponse(true, EProductType.LIGHT, 0, 0, "", DateTime.Now.AddDays(-3));
			Assert.True(new CTransClientUser(_Email).ApplyActivationReply(reply, "CODE", ref errorId, ref errorMessage));
			CTDMFileHandler.CreateUSD(_Email, CONST_EN);
			// DNT entries count toward the limit as translated terms do.
			CDictionaryDNT dnt = new CDictionaryDNT();
			// i runs from 1 to 49, making 49 entries, one short of the fifty in the test's name.
			for (int i = 1; i < 50; i++)
			{
				dnt.CreateNewDNTEntry(_Email, "Name" + i, "PNOUN", CONST_EN, "Name" + i, "");
			}
			// The handler is private, so it is called by reflection on the dictionary child, with
			// a null sender and empty arguments.
			MethodInfo createEntry = typeof(frmDictionary).GetMethod("mnuCreateDictEntry_Click", BindingFlags.NonPublic | BindingFlags.Instance);
			Action<frmDM> create = main => createEntry.Invoke(main.Dictionary, new object[] { null, EventArgs.Empty });
			// With 49 entries, the term wizard opens as a modal window and Run closes it.
			Assert.Equal(new[] { "frmTermWizard" }, Run(create));
			// The fiftieth entry.
			dnt.CreateNewDNTEntry(_Email, "Name50", "PNOUN", CONST_EN, "Name50", "");
			// The limit is reached: a message instead of the term wizard.
			Assert.Equal(new[] { "MessageBoxForm" }, Run(create));
		}

		[Fact]
		public void CompileSendsTheDictionaryAndTheCompileMenuFollowsItsStatus()
		{
			Compile(_Email);
		}

		[Fact]
		public void CompileSendsTheDictionaryOfAnAddressWithAnApostrophe()
		{
			// The address holds an apostrophe; lastStatus quotes it with double quotes in its
			// XPath, so the quote does not end the string.
			using (ProductUser user = new ProductUser("o'dm", EProductType.PRO))
			{
				Compile(user.Email);
			}
		}

		private void Compile(string pEmail)
		{
			Func<string> lastStatus = () =>
			{
				// The last CLog in document order under this user's RegUser gives the status; an
				// empty string stands for no log yet.
				XmlNode log = CTDMCommon.GetLogs().SelectSingleNode("//RegUser[@EmailAddress=\"" + pEmail + "\"]/CLogs/CLog[last()]");
				return log == null ? "" : log.Attributes["L_Status"].Value;
			};
			List<string> dialogs = Run(main =>
			{
				ToolStripMenuItem compilation = Menu(main, "DMMenuCompilation");
				ToolStripItem compile = compilation.DropDownItems[0];
				// The first item of the compilation menu starts a compile; the message box it
				// shows is closed by Run.
				compile.PerformClick();
				// The status is polled in the background until the server reports the dictionary compiled (9).
				for (int i = 0; i < 300 && !(compile.Enabled && lastStatus() == "9"); i++)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}
				Assert.True(compile.Enabled);
				// The second item of the menu carries the status text.
				Assert.EndsWith(": Compiled", compilation.DropDownItems[1].Text);
			});
			// The compile's single message box is the only modal window of the whole job.
			Assert.Equal(new[] { "MessageBoxForm" }, dialogs);
			Assert.Equal("9", lastStatus());
			string queueId;
			// Once the dictionary is compiled, the status call reports "0"; queueId is not
			// checked.
			Assert.Equal("0", new CDictionaryCompile().GetCompilationStatus(pEmail, out queueId));
		}

		[Fact]
		public void PrintShowsTheEntriesFoundInAPrintPreview()
		{
			CTDMFileHandler.CreateUSD(_Email, CONST_EN);
			CreateEntry("house");
			CreateEntry("garden");
			PreviewPageInfo[] pages = null;
			// When the preview dialog appears, its document is printed to a
			// PreviewPrintController, which renders pages in memory instead of on a printer, and
			// the pages are kept for the count.
			Run(main => main.Dictionary.PrintEntries(), dialog =>
			{
				PrintDocument document = ProductUser.Field<PrintDocument>(dialog, "reportDocument");
				PreviewPrintController preview = new PreviewPrintController();
				document.PrintController = preview;
				document.Print();
				pages = preview.GetPreviewPageInfo();
			});
			// Both entries fit on one page.
			Assert.Equal(1, pages.Length);
		}

		[Fact]
		public void DraftsShowTheWordsTheAddInsCollected()
		{
			CTDMFileHandler.CreateUSD(_Email, CONST_EN);
			new CDictionaryDrafts().CreateDEDraft(_Email, "teapot", CTDMCommon.SourceApp.MSWord, "a.doc", CONST_EN);
			Run(main =>
			{
				// The tools menu's first item opens the drafts view as the active MDI child; its
				// first control is the ctlDraft.
				Menu(main, "DMMenuTools").DropDownItems[0].PerformClick();
				ctlDraft drafts = (ctlDraft)main.ActiveMdiChild.Controls[0];
				DataView rows = (DataView)ProductUser.Field<DataGrid>(drafts, "dgDictEntryDrafts").DataSource;
				Assert.Equal("teapot", rows[0]["D_Entry"]);
			});
		}

		[Fact]
		public void DeleteRemovesTheDraftSelectedWithoutAClickOnTheGrid()
		{
			CTDMFileHandler.CreateUSD(_Email, CONST_EN);
			CDictionaryDrafts drafts = new CDictionaryDrafts();
			drafts.CreateDEDraft(_Email, "teapot", CTDMCommon.SourceApp.MSWord, "a.doc", CONST_EN);
			drafts.CreateDEDraft(_Email, "kettle", CTDMCommon.SourceApp.MSWord, "a.doc", CONST_EN);
			string selected = null;
			Run(main =>
			{
				Menu(main, "DMMenuTools").DropDownItems[0].PerformClick();
				ctlDraft control = (ctlDraft)main.ActiveMdiChild.Controls[0];
				DataGrid grid = ProductUser.Field<DataGrid>(control, "dgDictEntryDrafts");
				// The second row, selected as the keyboard does, without the grid's Click.
				grid.Select(1);
				selected = ((DataView)grid.DataSource)[1]["D_Entry"].ToString();
				ProductUser.Field<Button>(control, "btnDeleteDraftEntry").PerformClick();
			}, dialog => ProductUser.Answer(dialog, "Yes"));
			int total;
			DataTable left = drafts.GetDEDrafts(_Email, 1, 25, out total).Tables["Draft"];
			Assert.Equal(1, left.Rows.Count);
			// The remaining draft differs from the selected one, so the deletion followed the
			// selection rather than the first row.
			Assert.NotEqual(selected, left.Rows[0]["D_Entry"]);
		}

		[Fact]
		public void IncludeAllIntoAProfileWithoutDictionariesKeepsTheDefaultFirstAndSaves()
		{
			CTDMFileHandler.CreateUSD(_Email, CONST_EN);
			CDictionaryProfile profiles = new CDictionaryProfile();
			// Saves the first profile with an empty third argument, giving the profile this test
			// starts from.
			profiles.SaveProfile(_Email, profiles.GetProfiles(_Email).Tables["Profile"].Rows[0]["P_Id"].ToString(), "");
			Run(main =>
			{
				frmProfiles form = new frmProfiles();
				form.Show();
				ProductUser.Field<ListView>(form, "lsvProfiles").Items[0].Selected = true;
				// Setting Selected does not raise Click, so the private click handler is invoked
				// by reflection after selecting the first item.
				typeof(frmProfiles).GetMethod("lsvProfiles_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
				ProductUser.Field<Button>(form, "btnDictIncludeAll").PerformClick();
				ProductUser.Field<Button>(form, "btnSaveProfile").PerformClick();
				form.Close();
			});
			Assert.StartsWith("1;2|", profiles.GetProfiles(_Email).Tables["Profile"].Rows[0]["P_DictIds"].ToString());
		}

		[Fact]
		public void ChangePasswordRefusesAWrongOrShortOneAndSavesAValidOne()
		{
			// Reads this user's Password attribute afresh on each call, so every change is checked
			// after its OK.
			Func<string> password = () => CTDMCommon.GetUSD().SelectSingleNode("//RegUser[@EmailAddress='" + _Email + "']").Attributes["Password"].Value;
			Run(main =>
			{
				// Old password, new one, the password kept: the first two are refused.
				foreach (string[] change in new string[][] { new[] { "wrong", "secret1", "password" }, new[] { "password", "short", "password" }, new[] { "password", "secret1", "secret1" } })
				{
					frmChangePassword form = new frmChangePassword();
					form.Show();
					ProductUser.Field<TextBox>(form, "txtOldPwdChangePwd").Text = change[0];
					ProductUser.Field<TextBox>(form, "txtNewPwdChangePwd").Text = change[1];
					ProductUser.Field<TextBox>(form, "txtConfirmNewPwdChangePwd").Text = change[1];
					ProductUser.Field<Button>(form, "btnOKChangePassword").PerformClick();
					form.Close();
					Assert.Equal(change[2], password());
				}
			});
		}
	}
}
