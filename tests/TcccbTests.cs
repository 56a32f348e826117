/*
 * Drives the TCCCBMain form on the shared Windows Forms thread. Each test first points the static
 * TCCConfig upload, status and download URLs at the ServerFixture's base address. Run then opens
 * the form and fills it through ProductUser.Field, and the test's action clicks its buttons. Run
 * blocks the test thread on an event that a polling timer on the form thread sets once a message
 * box appears or the translation editor has text. The timer also closes that message box and hands
 * its text back, so assertions run only after the form's job settles.
 */
extern alias TCCCB;
using System.Threading;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.TCCCommon;
using TCCCB::Talnolia.TransClient.TCCCB;
using TCCCB::Talnolia.TransClient.TransEditor;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// The text translator's jobs through TCCCBMain itself (under Xvfb), against the server stand-in, as a user of
	/// the TCCCB product; its message boxes are read and closed as a person would.
	/// </summary>
	public class TcccbTests : IClassFixture<ServerFixture>, System.IDisposable
	{
		/// <summary>
		/// Held for the life of the test instance and disposed in Dispose; xUnit creates a new
		/// instance for every test, so each test gets its own.
		/// </summary>
		private readonly ProductUser _User = new ProductUser("tcccb", EProductType.TCCCB);

		/// <summary>
		/// The URLs are static settings, so every test reassigns them before it opens a form.
		/// </summary>
		public TcccbTests(ServerFixture pServer)
		{
			TCCConfig.UploadURL = pServer.BaseUrl + "TCCUpload";
			TCCConfig.GetStatusURL = pServer.BaseUrl + "TCCGetStatus";
			TCCConfig.DownloadURL = pServer.BaseUrl + "TCCDownload";
		}

		public void Dispose()
		{
			_User.Dispose();
		}

		/// <summary>
		/// Opens TCCCBMain with the source HTML and the profile chosen (index), runs pAction on it, and waits until
		/// the translation is shown or a message box comes up; returns the form's state after that.
		/// </summary>
		private void Run(string pSourceHtml, int pProfile, System.Action<TCCCBMain> pAction, out string pMessage, out TCCCBMain pForm)
		{
			string message = null;
			TCCCBMain form = null;
			ManualResetEvent done = new ManualResetEvent(false);
			FormsThread.Invoke(() =>
			{
				form = new TCCCBMain();
				// Shortens the form's tmrTCB interval to 200 ms so its timed work advances well
				// within the 60-second wait below.
				ProductUser.Field<System.Windows.Forms.Timer>(form, "tmrTCB").Interval = 200;
				form.Show();
				// Source HTML and profile are set before pAction runs, so the action sees an
				// already filled form.
				ProductUser.Field<TransHtmlEditor>(form, "SourceEditor").DocumentText = pSourceHtml;
				ProductUser.Field<ComboBox>(form, "cmbDP").SelectedIndex = pProfile;
				System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
				watch.Tick += delegate
				{
					// Application.OpenForms is copied first because Close removes a form from that
					// collection while it is being enumerated.
					foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
					{
						if (open.GetType().Name.Contains("MessageBox"))
						{
							// Message boxes are recognised by type name; their text comes from the
							// msgbox_text field, and setting done lets Run return with it.
							message = ProductUser.Field<string>(open, "msgbox_text");
							open.Close();
							done.Set();
						}
					}
					// A non-empty translation body also ends the wait, with message left null.
					if (ProductUser.Field<TransHtmlEditor>(form, "TranslationEditor").Document.Body.InnerText.Length > 0)
					{
						done.Set();
					}
				};
				watch.Start();
				// pAction runs in the same Invoke after the watch timer has started, so a box
				// raised by its click is caught by a later tick.
				pAction(form);
			});
			// Waits on the test thread, not the form thread, so the form keeps pumping messages;
			// after 60 seconds the test fails.
			Assert.True(done.WaitOne(60000), "TCCCBMain showed neither a translation nor a message.");
			// The tests read the returned form's controls after it has been closed here.
			FormsThread.Invoke(() => form.Close());
			pMessage = message;
			pForm = form;
		}

		[Fact]
		public void TextIsTranslatedInTheChosenLanguagesWithItsDoNotTranslateMarkers()
		{
			// Starts true so the assertion below fails if the action never ran.
			bool translateEnabledWhileBusy = true;
			int targets = 0;
			string message;
			TCCCBMain form;
			Run("<html><body><p>Gardez <a name=\"talnolia_1\">TransClient</a> tel quel.</p></body></html>", 1, f =>
			{
				ProductUser.Field<ComboBox>(f, "cmbSL").SelectedValue = "0x040C";
				targets = ProductUser.Field<ComboBox>(f, "cmbTL").Items.Count;
				ProductUser.Field<ComboBox>(f, "cmbTL").SelectedValue = "0x0409";
				ProductUser.Field<ComboBox>(f, "cmbFormality").SelectedValue = "2";
				ProductUser.Field<Button>(f, "btnTranslate").PerformClick();
				// Read right after the click, while the job is still in flight.
				translateEnabledWhileBusy = ProductUser.Field<Button>(f, "btnTranslate").Enabled;
			}, out message, out form);

			Assert.Null(message);
			// Counted after the source language is chosen, so it is the number of targets offered
			// for that source.
			Assert.Equal(6, targets);
			Assert.False(translateEnabledWhileBusy);
			FormsThread.Invoke(() =>
			{
				TransHtmlEditor translation = ProductUser.Field<TransHtmlEditor>(form, "TranslationEditor");
				Assert.Equal("[en-US] Gardez [en-US] TransClient [en-US] tel quel.", translation.Document.Body.InnerText);
				// The anchor went to the server as the do-not-translate span.
				Assert.Contains("<span class=\"systran_dnt_paragraph\" action=\"set\">", translation.Document.Body.InnerHtml);
				Assert.Equal("Translation completed", ProductUser.Field<Label>(form, "lblStatusVal").Text);
				Assert.True(ProductUser.Field<Button>(form, "btnTranslate").Enabled);

				// Clear empties both editors.
				ProductUser.Field<Button>(form, "btnClear").PerformClick();
				Assert.Equal("", ProductUser.Field<TransHtmlEditor>(form, "SourceEditor").Document.Body.InnerText);
				Assert.Equal("", translation.Document.Body.InnerText);
			});
		}

		[Fact]
		public void AnIncompleteFormIsRefused()
		{
			string message;
			TCCCBMain form;
			Run("<p>Hello</p>", 0, f => ProductUser.Field<Button>(f, "btnTranslate").PerformClick(), out message, out form);

			// With profile index 0 the form refuses before any job starts, so objJob is still
			// null.
			Assert.Equal("Please select the Dictionary Profile", message);
			Assert.Null(ProductUser.Field<object>(form, "objJob"));
		}
	}
}
