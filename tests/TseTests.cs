using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TSE;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// A user of one product, set up through the user store (the activation reply), with a dictionary, made the
	/// current user (HKCU\Software\Talnolia@EMailAddress) as the starts load it; Dispose puts the current user back.
	/// </summary>
	internal class ProductUser : IDisposable
	{
		// Mono's WindowsFormsSynchronizationContext posts every worker's report through one control, made on the
		// first thread that used the class: while a test runs, it is the forms thread's; after it, one of the runner's
		// thread (as the Dictionary Manager's tests, whose windows run on threads of their own, make it).
		private static readonly FieldInfo _InvokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);

		public readonly string Email;
		private readonly object _Previous;

		public ProductUser(string pPrefix, EProductType pProduct)
		{
			Email = pPrefix + "-" + Guid.NewGuid().ToString("N") + "@example.com";
			CTransClientUser user = new CTransClientUser(Email);
			int errorId = 0;
			string errorMessage = "";
			Assert.True(user.ApplyActivationReply(new CTransXMLPacker().CreateActivationResponse(true, pProduct, 0, 0, "", DateTime.Now.AddDays(-3)),
				"CODE", ref errorId, ref errorMessage));
			CTDMFileHandler.CreateUSD(Email, "0x0809");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Talnolia"))
			{
				_Previous = key.GetValue("EMailAddress");
				key.SetValue("EMailAddress", Email);
				key.CreateSubKey(Email).Close();
			}
			TCCUser.LoadCurrentUser();
			TCCConfig.LoadAppConfiguration();
			Assert.Equal(pProduct, TCCUser.UserProductType);
			if (_InvokeControl != null)
			{
				FormsThread.Invoke(() =>
				{
					Control control = new Control();
					control.CreateControl();
					_InvokeControl.SetValue(null, control);
				});
			}
		}

		public void Dispose()
		{
			if (_InvokeControl != null)
			{
				Control control = new Control();
				control.CreateControl();
				_InvokeControl.SetValue(null, control);
			}
			PutBack(_Previous, Email);
		}

		/// <summary>Makes pPrevious the current user again (none when null) and deletes pEmail's settings.</summary>
		public static void PutBack(object pPrevious, string pEmail)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Talnolia"))
			{
				if (pPrevious != null)
				{
					key.SetValue("EMailAddress", pPrevious);
				}
				else
				{
					key.DeleteValue("EMailAddress", false);
				}
				key.DeleteSubKeyTree(pEmail, false);
			}
		}

		public static T Field<T>(object pObject, string pName)
		{
			return (T)pObject.GetType().GetField(pName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
		}

		/// <summary>Answers a message box with its button pAnswer (else its first button); the box's text.</summary>
		public static string Answer(Form pMessageBox, string pAnswer)
		{
			string text = Field<string>(pMessageBox, "msgbox_text");
			Button chosen = null;
			foreach (Control control in pMessageBox.Controls)
			{
				if (control is Button && (chosen == null || control.Text.Replace("&", "") == pAnswer))
				{
					chosen = (Button)control;
				}
			}
			chosen.PerformClick();
			return text;
		}
	}

	/// <summary>
	/// TSE's jobs through frmTSE itself (under Xvfb), against the server stand-in, as a user of the Feature product;
	/// the dialogs it opens are answered as a person would (the OK of the status window, the review, the question).
	/// </summary>
	public class TseTests : IClassFixture<ServerFixture>, IDisposable
	{
		private readonly ServerFixture _Server;
		private readonly ProductUser _User = new ProductUser("tse", EProductType.Feature);

		public TseTests(ServerFixture pServer)
		{
			_Server = pServer;
			TCCConfig.UploadURL = pServer.BaseUrl + "TCCUpload";
			TCCConfig.GetStatusURL = pServer.BaseUrl + "TCCGetStatus";
			TCCConfig.DownloadURL = pServer.BaseUrl + "TCCDownload";
			TCCConfig.SetCompleteURL = pServer.BaseUrl + "TCCSetCompleteJob";
		}

		public void Dispose()
		{
			_User.Dispose();
		}

		private string MailFile(string pAddress)
		{
			string folder = Path.Combine(_Server.DataFolder, "mail", pAddress.ToLowerInvariant());
			return Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0 ? Directory.GetFiles(folder)[0] : null;
		}

		/// <summary>
		/// Writes the mail in frmTSE, presses Send and answers its dialogs until the status window shows its OK (the
		/// mail was sent or the job failed); returns that status line, and the review shown as "subject|body".
		/// </summary>
		private string Send(string pTo, bool pReview, bool pSendCopy, out string pReviewed)
		{
			string status = null, reviewed = null;
			ManualResetEvent done = new ManualResetEvent(false);
			FormsThread.Invoke(() =>
			{
				frmTSE form = new frmTSE();
				ProductUser.Field<System.Windows.Forms.Timer>(form, "tmrTSE").Interval = 200;
				form.Show();
				ProductUser.Field<TextBox>(form, "txtTo").Text = pTo;
				ProductUser.Field<TextBox>(form, "txtSubject").Text = "Hello";
				ProductUser.Field<TransClient.TransEMailEditor.TransEMailEditor>(form, "MailEditor").Document.Body.InnerText = "Dear Anna,\nthank you.";
				ProductUser.Field<ComboBox>(form, "cmbDP").SelectedIndex = 1;
				ProductUser.Field<CheckBox>(form, "chkReview").Checked = pReview;
				ProductUser.Field<CheckBox>(form, "chkSendCopy").Checked = pSendCopy;
				System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
				watch.Tick += delegate
				{
					foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
					{
						if (open is frmJobStatus && ProductUser.Field<Button>(open, "btnOK").Visible)
						{
							status = ProductUser.Field<Label>(open, "lblStatusVal").Text;
							open.Close();
						}
						else if (open is frmReviewTranslation && ProductUser.Field<Label>(open, "lblDummy").Text == "d")
						{
							reviewed = ProductUser.Field<Label>(open, "lblSubject").Text + "|"
								+ ProductUser.Field<TransClient.TransEMailEditor.TransEMailEditor>(open, "ReviewEditor").Document.Body.InnerText;
							open.Close();
						}
						else if (open.GetType().Name.Contains("MessageBox"))
						{
							foreach (Control control in open.Controls)
							{
								if (control is Button && control.Text.Replace("&", "") == "Yes")
								{
									((Button)control).PerformClick();
								}
							}
						}
					}
					if (status != null && !DialogOpen())
					{
						watch.Stop();
						form.Close();
						done.Set();
					}
				};
				watch.Start();
				form.BeginInvoke(new MethodInvoker(ProductUser.Field<Button>(form, "btnSend").PerformClick));
			});
			Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)), "frmTSE did not end its job");
			pReviewed = reviewed;
			return status;
		}

		/// <summary>Whether one of the windows the mail's job opens is still open.</summary>
		private static bool DialogOpen()
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open is frmJobStatus || open is frmReviewTranslation || open.GetType().Name.Contains("MessageBox"))
				{
					return true;
				}
			}
			return false;
		}

		[Fact]
		public void SimpleMailIsSentByTheServerWithACopyToTheUser()
		{
			string reviewed;
			Assert.Equal("Translation completed. Email has been sent to recipients", Send("anna@example.com; bob@example.com", false, true, out reviewed));
			Assert.Null(reviewed);
			Assert.True(TCCUser.GetTSESendCopyPref());
			string mail = File.ReadAllText(MailFile("anna@example.com"));
			Assert.Contains("To: anna@example.com, bob@example.com", mail);
			Assert.Contains("[fr-FR] Dear Anna,", mail);
			Assert.Equal(mail, File.ReadAllText(MailFile("bob@example.com")));
			Assert.Equal(mail, File.ReadAllText(MailFile(_User.Email)));
		}

		[Fact]
		public void ReviewMailIsShownTranslatedThenSentWithoutACopy()
		{
			string reviewed;
			Assert.Equal("Translation completed. Email has been sent to recipients", Send("carl@example.com", true, false, out reviewed));
			Assert.Equal("[fr-FR] Hello|[fr-FR] Dear Anna,\n[fr-FR] thank you.", reviewed);
			Assert.False(TCCUser.GetTSESendCopyPref());
			Assert.Contains("Subject: =?utf-8?B?" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("[fr-FR] Hello")) + "?=", File.ReadAllText(MailFile("carl@example.com")));
			Assert.Null(MailFile(_User.Email));
		}

		[Fact]
		public void UnreachableServerEndsTheJobWithTheConnectionMessage()
		{
			TCCConfig.UploadURL = "http://127.0.0.1:1/TCCUpload";
			string reviewed;
			Assert.Equal("Please check your connection to the internet", Send("dora@example.com", true, false, out reviewed));
			Assert.Null(reviewed);
			Assert.Null(MailFile("dora@example.com"));
		}
	}
}
