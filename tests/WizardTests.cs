using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Talnolia.Common;
using Talnolia.TransClient.TCC;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.TCCWizard;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// The wizard's screens (under Xvfb) for a user of the Standard Translation Memory product, set up through the
	/// user store.
	/// </summary>
	public class WizardTests : IDisposable
	{
		private readonly ProductUser _User = new ProductUser("wizard", EProductType.TalnoliaStandardTranslationMemory);

		public void Dispose()
		{
			_User.Dispose();
		}

		[Fact]
		public void StartScreenShowsTheUserKeepsTheModeAndOpensManageDictionaries()
		{
			string user = null, dialog = null;
			bool wizard = false, advanced = true;
			FormsThread.Invoke(() =>
			{
				frmTalnolia form = new frmTalnolia();
				form.Show();
				user = ProductUser.Field<Label>(form, "lblUserVal").Text;
				ProductUser.Field<CheckBox>(form, "chkTCCAdv").Checked = true;
				advanced = !TCCUser.GetTCCWizardPref();
				ProductUser.Field<CheckBox>(form, "chkTCCAdv").Checked = false;
				wizard = TCCUser.GetTCCWizardPref();

				// "Manage dictionaries" opens TCC's frmTCCMD as a dialog; it is closed once shown, as often as it takes.
				Timer watch = new Timer { Interval = 100 };
				watch.Tick += delegate
				{
					foreach (Form open in new ArrayList(Application.OpenForms))
					{
						if (open is frmTCCMD && open.Visible)
						{
							dialog = open.Text;
							open.Close();
						}
					}
				};
				watch.Start();
				ProductUser.Field<Button>(form, "btnSMD").PerformClick();
				watch.Stop();
				form.Close();
			});
			Assert.Equal(_User.Email, user);
			Assert.True(advanced);
			Assert.True(wizard);
			Assert.Equal("Manage Dictionaries", dialog);
		}

		[Fact]
		public void AddInHelpChoiceIsOfferedOnlyWhileTheHelpIsOff()
		{
			bool offeredWhenOn = true, offeredWhenOff = false;
			FormsThread.Invoke(() =>
			{
				frmTCCDocOptions options = new frmTCCDocOptions();
				options.Show();
				offeredWhenOn = ProductUser.Field<CheckBox>(options, "chkTCCWordHelp").Visible;
				options.Close();

				// The add-in help program turns the help off; the document screen then offers to turn it on.
				TCCUser.SetTCCHelpPref(TCCUser.TCC_MODE.TM_WORD, false);
				options = new frmTCCDocOptions();
				options.Show();
				offeredWhenOff = ProductUser.Field<CheckBox>(options, "chkTCCWordHelp").Visible;
				ProductUser.Field<CheckBox>(options, "chkTCCWordHelp").Checked = true;
				options.Close();
			});
			Assert.False(offeredWhenOn);
			Assert.True(offeredWhenOff);
			Assert.True(TCCUser.GetTCCHelpPref(TCCUser.TCC_MODE.TM_WORD));
		}

		[Fact]
		public void ManageDictionariesStartsTheDictionaryManagerFromItsInstallFolder()
		{
			FormsThread.Invoke(() =>
			{
				frmTCCMD dialog = new frmTCCMD();
				dialog.Show();
				dialog.Controls.Cast<Control>().Concat(dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()))
					.OfType<Button>().First(b => "1".Equals(b.Tag)).PerformClick();
			});
			// The program's window, seen by the X server, for the current user; the program is closed again.
			string title = "Talnolia Dictionary Manager - " + _User.Email, windows = "";
			for (int i = 0; i < 600 && !windows.Contains(title); i++)
			{
				Thread.Sleep(100);
				Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
				windows = xwininfo.StandardOutput.ReadToEnd();
				xwininfo.WaitForExit();
			}
			foreach (int process in IeToolbarTests.Processes("DictionaryManager.exe"))
			{
				Process.GetProcessById(process).Kill();
			}
			Assert.Contains(title, windows);
		}
	}
}
