using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCC;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.TCCDP;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// TCC's jobs, as a Pro user set up through the user store, against the server stand-in.
	/// </summary>
	public class TccTests : IClassFixture<ServerFixture>, IDisposable
	{
		private readonly ServerFixture _Server;
		// TCC sends every request in the user's Request folder at its start: what other runs left there is set aside
		// while a test runs and put back after it.
		private readonly string _Requests = Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Request");
		private readonly string _SetAside;

		public TccTests(ServerFixture pServer)
		{
			_Server = pServer;
			_SetAside = _Requests + "." + Path.GetRandomFileName();
			Directory.CreateDirectory(_Requests);
			Directory.Move(_Requests, _SetAside);
			Directory.CreateDirectory(_Requests);
		}

		public void Dispose()
		{
			foreach (string file in Directory.GetFiles(_SetAside))
			{
				if (!File.Exists(Path.Combine(_Requests, Path.GetFileName(file))))
				{
					File.Move(file, Path.Combine(_Requests, Path.GetFileName(file)));
				}
			}
			Directory.Delete(_SetAside, true);
		}

		/// <summary>
		/// The add-in path: a request the Word add-in queues in the Request folder is sent by TCC at its start ("Silent",
		/// as the add-ins start it), translated, fetched and saved next to the document; one whose document is gone is
		/// dropped. TCC runs as its own program from a
		/// copy whose app.config points at this test's server. The user's address has a plus sign, which the status
		/// requests carry as written.
		/// </summary>
		[Fact]
		public void AddInRequestIsSentTranslatedAndFetched()
		{
			using (ProductUser user = new ProductUser("tcc+status", EProductType.PRO))
			{
				string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				Directory.CreateDirectory(folder);
				string source = Path.Combine(folder, "letter.doc");
				File.WriteAllText(source, "<WordDocument><Paragraph>Dear Sir</Paragraph></WordDocument>");
				string requests = Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), "Request");
				Directory.CreateDirectory(requests);
				// A request whose document is gone since is dropped; it stops neither TCC's start nor the other requests.
				string gone = Path.Combine(folder, "gone.doc");
				File.WriteAllText(gone, "<WordDocument><Paragraph>Gone</Paragraph></WordDocument>");
				new CTransRequestSubmit().Submit(user.Email, "0x0809", "0x040C", gone, ERequestType.WordDoc, requests, false, false, "Standard");
				File.Delete(gone);
				new CTransRequestSubmit().Submit(user.Email, "0x0809", "0x040C", source, ERequestType.WordDoc, requests, false, false, "Standard");

				string program = Path.Combine(folder, "TCC");
				Directory.CreateDirectory(program);
				string built = Path.Combine(ServerFixture.RepoFolder(), "012_TalnoliaTransClientTCC/bin/Debug");
				foreach (string file in Directory.GetFiles(built))
				{
					File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
				}
				string config = Path.Combine(program, "Talnolia.TransClient.TCC.exe.config");
				File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8417/", _Server.BaseUrl));
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Talnolia"))
				{
					// The current user is read by the other program from the stored registry.
					key.Flush();
				}
				using (Process tcc = ServerFixture.StartProgram(Path.Combine(program, "Talnolia.TransClient.TCC.exe"), "Silent"))
				{
					string result = Path.Combine(folder, "letter ENG-FRA.doc");
					for (int i = 0; i < 600 && !File.Exists(result); i++)
					{
						Thread.Sleep(100);
					}
					Thread.Sleep(500);
					if (!tcc.HasExited)
					{
						tcc.Kill();
						tcc.WaitForExit();
					}
					Assert.Contains("[fr-FR] Dear Sir", File.ReadAllText(result));
					Assert.Empty(Directory.GetFiles(requests));
				}
				Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// Documents dropped on TCC (files and folders, as the Document tab takes them) get a row each with their word
		/// count: one longer than the size limit is flagged 1 and not ticked, a type TCC can't translate gets no row, nor
		/// does a file dropped again.
		/// </summary>
		[Fact]
		public void DroppedDocumentsAreCountedAndTheTooBigOnesFlagged()
		{
			using (ProductUser user = new ProductUser("tcc-drop", EProductType.PRO))
			{
				CTransClientUser preferences = new CTransClientUser(user.Email);
				preferences.SourceLanguageForTCC = "0x0809";
				preferences.TargetLanguageForTCC = "0x040C";
				preferences.MaximumSizeOfDocumentToBeTranslatedForTCC = 5;
				string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				Directory.CreateDirectory(folder);
				string letter = Path.Combine(folder, "letter.txt");
				File.WriteAllText(letter, "Dear Sir");
				File.WriteAllText(Path.Combine(folder, "data.xyz"), "Dear Sir");
				string report = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
				File.WriteAllText(report, "The harbour is busy and the port is full today");

				frmTCC form = null;
				System.Data.DataTable rows = null;
				FormsThread.Invoke(() =>
				{
					form = new frmTCC(true);
					// The document grid's window, which the drop's refresh of the grid needs; the form stays unshown.
					Assert.NotEqual(IntPtr.Zero, ProductUser.Field<Control>(form, "GrdDocument").Handle);
					DataObject files = new DataObject(DataFormats.FileDrop, new[] { folder, report, letter });
					typeof(frmTCC).GetMethod("frmTCC_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(form, new object[] { form, new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
					rows = ProductUser.Field<System.Data.DataTable>(form, "m_dataTable").Copy();
					form.Dispose();
				});
				Assert.Equal(new[] { letter + " 2 0 true", report + " 10 1 false" }, rows.Select().Select(row =>
					row["Description"] + " " + row["Size"] + " " + row["ErrorFlag"] + " " + row["Translate"]).ToArray());
				Directory.Delete(folder, true);
				File.Delete(report);
			}
		}

		/// <summary>A ticked document whose request can't be saved for upload (its folder can't be made) keeps its row.</summary>
		[Fact]
		public void DocumentThatCannotBePackedKeepsItsRow()
		{
			using (ProductUser user = new ProductUser("tcc-keep", EProductType.PRO))
			{
				CTransClientUser preferences = new CTransClientUser(user.Email);
				preferences.SourceLanguageForTCC = "0x0809";
				preferences.TargetLanguageForTCC = "0x040C";
				string letter = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
				File.WriteAllText(letter, "Dear Sir");

				int rows = -1;
				FormsThread.Invoke(() =>
				{
					frmTCC tcc = new frmTCC(true);
					Assert.NotEqual(IntPtr.Zero, ProductUser.Field<Control>(tcc, "GrdDocument").Handle);
					DataObject files = new DataObject(DataFormats.FileDrop, new[] { letter });
					typeof(frmTCC).GetMethod("frmTCC_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(tcc, new object[] { tcc, new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
					// The upload folder lies under a file, so it can't be made and the request isn't saved.
					typeof(frmTCC).GetField("TempUploadDirectory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tcc, Path.Combine(letter, "Uploaded"));
					typeof(frmTCC).GetMethod("BtnUploadToCS_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tcc, new object[] { tcc, EventArgs.Empty });
					rows = ProductUser.Field<System.Data.DataTable>(tcc, "m_dataTable").Rows.Count;
					tcc.Dispose();
				});
				Assert.Equal(1, rows);
				File.Delete(letter);
			}
		}

		/// <summary>
		/// The job worker of TCC's newer main window: a document that can't be packed for upload (gone since it was
		/// added) is marked in error with the packer's own message.
		/// </summary>
		[Fact]
		public void DocumentThatCannotBePackedIsMarkedWithWhy()
		{
			using (ProductUser user = new ProductUser("tcc-pack", EProductType.PRO))
			{
				string letter = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
				string reported = null;
				FormsThread.Invoke(() =>
				{
					frmTCCMain form = new frmTCCMain(false);
					System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
					worker.ProgressChanged += (sender, e) =>
					{
						Type job = e.UserState.GetType();
						reported = job.GetProperty("Status").GetValue(e.UserState, null) + " " + job.GetProperty("ErrorText").GetValue(e.UserState, null);
					};
					CTranslationOptions options = new CTranslationOptions { FileName = letter, FileIndex = 1 };
					typeof(frmTCCMain).GetMethod("bkJobWorker_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(form, new object[] { worker, new System.ComponentModel.DoWorkEventArgs(new System.Collections.ArrayList { options }) });
					form.Dispose();
				});
				Assert.Equal("Error File not found", reported);
			}
		}

		/// <summary>
		/// A corporate user whom the web service does not know is told so and TCC stops there: the add-in request
		/// queued for the user stays in the Request folder, unsent.
		/// </summary>
		[Fact]
		public void CorporateUserTheServiceRejectsSendsNothing()
		{
			using (ProductUser user = new ProductUser("tcc-corp", EProductType.CORP))
			{
				File.WriteAllText(Path.Combine(_Server.DataFolder, "UserPreferences.xml"), "<UserPreferences/>");
				string source = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
				File.WriteAllText(source, "<WordDocument><Paragraph>Dear Sir</Paragraph></WordDocument>");
				new CTransRequestSubmit().Submit(user.Email, "0x0809", "0x040C", source, ERequestType.WordDoc, _Requests, false, false, "Standard");
				string message = null;
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Talnolia\WS"))
				{
					object url = key.GetValue("URL");
					key.SetValue("URL", _Server.BaseUrl + "WS");
					try
					{
						FormsThread.Invoke(() =>
						{
							System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
							watch.Tick += delegate
							{
								foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
								{
									if (open.GetType().Name.Contains("MessageBox"))
									{
										message = message ?? ProductUser.Field<string>(open, "msgbox_text");
										open.Close();
									}
								}
							};
							watch.Start();
							new frmTCC(true).Dispose();
							watch.Dispose();
						});
					}
					finally
					{
						key.SetValue("URL", url);
					}
				}
				Assert.Equal("The User : " + user.Email + " is not valid. Please contact Administrator", message);
				Assert.Single(Directory.GetFiles(_Requests));
				File.Delete(source);
			}
		}

		/// <summary>The licence gate: a user the activation server never answered for is turned away at the start.</summary>
		[Fact]
		public void UnregisteredUserIsTurnedAway()
		{
			using (ProductUser user = new ProductUser("tcc-light", EProductType.LIGHT))
			{
				string email = "tcc-new-" + Guid.NewGuid().ToString("N") + "@example.com";
				new CTransClientUser(email);
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Talnolia"))
				{
					key.SetValue("EMailAddress", email);
				}
				frmTCC form = null;
				FormsThread.Invoke(() => form = new frmTCC(true));
				FormsThread.Invoke(() => form.Dispose());
				Assert.True(ProductUser.Field<bool>(form, "_Exit"));
			}
		}

		/// <summary>Runs pJob on the forms thread, answering OK to each message box it shows; returns the last one's text.</summary>
		private static string Answering(Action pJob)
		{
			string message = null;
			FormsThread.Invoke(() =>
			{
				System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 100 };
				watch.Tick += delegate
				{
					foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
					{
						if (open.GetType().Name.Contains("MessageBox"))
						{
							message = ProductUser.Answer(open, "OK");
						}
					}
				};
				watch.Start();
				pJob();
				watch.Dispose();
			});
			return message;
		}

		/// <summary>
		/// TCC's translation properties, opened with a stored target that the stored source doesn't offer (so no target
		/// is shown): Save stores the other settings and says so.
		/// </summary>
		[Fact]
		public void PropertiesAreSavedWhenNoTargetIsShown()
		{
			using (ProductUser user = new ProductUser("tcc-props", EProductType.PRO))
			{
				CTransClientUser preferences = new CTransClientUser(user.Email);
				preferences.SourceLanguageForTCC = "0x0416";
				preferences.TargetLanguageForTCC = "0x040C";
				preferences.MultiModeTranslationForTCC = false;
				string message = Answering(() =>
				{
					frmTranslationProperties form = new frmTranslationProperties();
					form.Show();
					ProductUser.Field<CheckBox>(form, "chkAAT").Checked = true;
					ProductUser.Field<Button>(form, "btnSave").PerformClick();
					form.Dispose();
				});
				Assert.Equal("TCC properties saved successfully", message);
				Assert.True(new CTransClientUser(user.Email).MultiModeTranslationForTCC);
			}
		}

		/// <summary>
		/// A light user whose address has a plus sign and an ampersand gets, at the download timer, the dictionary that
		/// TCCDP compiled for it on the server.
		/// </summary>
		[Fact]
		public void LightUserWithAPlusAndAnAmpersandInTheAddressDownloadsItsDictionary()
		{
			using (ProductUser user = new ProductUser("tcc&light+dict", EProductType.LIGHT))
			{
				TCCConfig.CompilationURL = _Server.BaseUrl + "TCCCompilation";
				TCCConfig.CompilationStatusURL = _Server.BaseUrl + "TCCCompilationStatus";
				Assert.Equal("Dictionary compilation completed", TccdpTests.Run(CTCCDPUtils.DPJob.CompileDict));
				// The download URL points at this test's server: set in the settings Mono has loaded.
				ServerFixture.LoadedAppSettings().Add("DownloadDictionaryURL", _Server.BaseUrl + "DownloadDictionaryURL");
				string message = Answering(() =>
				{
					frmTCC form = new frmTCC(true);
					typeof(frmTCC).GetMethod("timerDictionaryDownloadInterval_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
					form.Dispose();
				});
				Assert.Equal("Your user dictionary has been downloaded.", message);
			}
		}
	}
}
