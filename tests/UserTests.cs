/*
 * Covers CTransClientUser's per-user state: registry settings, trial usage counting, activation
 * and delegate replies, the Word add-in's job file, and TCCUser's lookup of the current user.
 * Replies are built locally with CTransXMLPacker and applied directly, so no licence server is
 * needed; one test checks the failure path when activation must reach one. Each test uses a fresh
 * address. Dispose removes that address's registry key, its User entries in RegisteredUser.xml and
 * its .Dat request file.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>Per-user settings and licence state; every test has its own mailbox and removes it again.</summary>
	public class UserTests : IDisposable
	{
		private readonly string _Email = "user-" + Guid.NewGuid().ToString("N") + "@example.com";

		public void Dispose()
		{
			// Passing false means no exception when the key was never created.
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Talnolia\\" + _Email, false);
			string userFile = Path.Combine(Path.Combine(CTransRegistry.GetFolderPath(), "Talnolia"), "RegisteredUser.xml");
			XmlDocument users = new XmlDocument();
			users.Load(userFile);
			// Removes every matching User node; the file is saved even when none matched.
			foreach (XmlNode user in users.SelectNodes("RegisteredUser/User[@EMailAddress='" + _Email + "']"))
			{
				user.ParentNode.RemoveChild(user);
			}
			users.Save(userFile);
			File.Delete(Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), _Email + ".Dat"));
		}

		private static Stream Reply(bool active, EProductType type, int mailsSent, int errorId)
		{
			// A non-zero errorId carries a refusal text; the date passed is three days in the
			// past.
			return new CTransXMLPacker().CreateActivationResponse(active, type, mailsSent, errorId, errorId == 0 ? "" : "refused", DateTime.Now.AddDays(-3));
		}

		[Fact]
		public void PreferencesAreKeptInTheUsersRegistryKey()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			// Defaults before any value has been stored.
			Assert.Equal(1000, user.MaximumSizeOfDocumentToBeTranslatedForWord);
			Assert.Equal(10000, user.MaximumSizeOfDocumentToBeTranslatedForTCC);
			user.SourceLanguageForWord = "0x0407";
			user.FormalityForTCC = false;

			// A second instance reads the values back, so the setters must have written them to
			// the registry.
			CTransClientUser again = new CTransClientUser(_Email);
			Assert.Equal("0x0407", again.SourceLanguageForWord);
			Assert.False(again.FormalityForTCC);
			string stored = "";
			new CTransUserRegistry().GetRegistry(_Email, "SourceLanguageForWord", ref stored, "");
			Assert.Equal("0x0407", stored);
		}

		[Fact]
		public void UnactivatedUserCountsTrialUsesAndIsNotPro()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			Assert.Contains(_Email, user.GetUsers());
			Assert.False(user.IsActivatedUser);
			Assert.False(user.IsProUser || user.IsCorpUser || user.IsLightUser);
			// An unactivated user reports LIGHT as its product type even though none of the
			// product flags are set.
			Assert.Equal(EProductType.LIGHT, user.ProductType);

			user.Translate();
			user.Translate();
			// Each Translate adds one to UsageCount, read here through a fresh instance; raising
			// it to the LIGHT limit's TempRegisterRequestCount makes the user invalid.
			Assert.Equal(2, new CTransClientUser(_Email).UsageCount);
			Assert.True(user.IsValidUser);
			user.UsageCount = new CTransProductLimitRule(EProductType.LIGHT).TempRegisterRequestCount;
			Assert.False(user.IsValidUser);
		}

		[Fact]
		public void ActivationReplySetsTheProductFlags()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			int errorId = 0;
			string errorMessage = "";
			// An inactive reply is refused; an active reply with error 7 is refused too and hands
			// 7 back through errorId; only an error-free active reply succeeds.
			Assert.False(user.ApplyActivationReply(Reply(false, EProductType.PRO, 0, 0), "CODE", ref errorId, ref errorMessage));
			Assert.False(user.ApplyActivationReply(Reply(true, EProductType.PRO, 0, 7), "CODE", ref errorId, ref errorMessage));
			Assert.Equal(7, errorId);
			Assert.False(user.IsActivatedUser);

			// Success stores the activation code, sets the PRO flag and takes the reply's count of
			// 3 as UsageCount.
			Assert.True(user.ApplyActivationReply(Reply(true, EProductType.PRO, 3, 0), "CODE", ref errorId, ref errorMessage));
			CTransClientUser pro = new CTransClientUser(_Email);
			Assert.True(pro.IsActivatedUser && pro.IsProUser);
			Assert.False(pro.IsCorpUser || pro.IsLightUser);
			Assert.Equal("CODE", pro.GetAttributeValue(_Email, "ActivationCode"));
			Assert.Equal(3, pro.UsageCount);
			Assert.True(pro.IsValidUser);
		}

		[Fact]
		public void ActivationAndDelegationFailWithoutALicenceServer()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			int errorId = 0;
			string errorMessage = "";
			// Without a reachable licence server, activation returns false with a non-zero error
			// and a message and sets no product flags; AddDelegate fails the same way and adds
			// nothing.
			Assert.False(user.ActivateUser("CODE", ref errorId, ref errorMessage));
			Assert.NotEqual(0, errorId);
			Assert.NotEqual("", errorMessage);
			Assert.False(user.IsActivatedUser || user.IsProUser);

			errorId = 0;
			user.AddDelegate("delegate@example.com", "CODE", ref errorId, ref errorMessage);
			Assert.NotEqual(0, errorId);
			Assert.False(user.IsDelegate("delegate@example.com"));
		}

		[Fact]
		public void DelegatesAreAddedFromTheReplyAndRemoved()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			int errorId = 0;
			string errorMessage = "";
			Assert.True(user.ApplyDelegateReply(Reply(true, EProductType.CORP, 0, 0), "boss@example.com", "BOSS", ref errorId, ref errorMessage));

			// Matches the address regardless of case.
			Assert.True(user.IsDelegate("Boss@Example.com"));
			ArrayList delegates = user.GetDelegates();
			StructDelegates delegateInfo = (StructDelegates)Assert.Single(delegates);
			Assert.Equal("boss@example.com", delegateInfo.EMailAddressOfDelegate);
			Assert.Equal("BOSS", delegateInfo.ActivationCodeOfDelegate);
			Assert.Equal(EProductType.CORP, delegateInfo.ProductTypeOfDelegate);

			user.RemoveDelegate("boss@example.com");
			Assert.False(user.IsDelegate("boss@example.com"));
		}

		[Fact]
		public void CompleteJobsAreReadFromTheWordAddInsJobFile()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			// The bookmark comes before the bracket, and the GuidString and document name follow
			// it, separated by pipes; only the line ending in Y is returned as complete.
			File.WriteAllLines(Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), _Email + ".Dat"),
				new string[] { "Talnolia_TranslateText1[T-a(SelectedText1)|a.doc|N", "Talnolia_TranslateText2[T-b(SelectedText2)|b.doc|Y" });

			CTransJob job = (CTransJob)Assert.Single(user.GetAll_CompleteJobs());
			Assert.Equal("Talnolia_TranslateText2", job.BookMarkName);
			Assert.Equal("T-b(SelectedText2)", job.GuidString);
			Assert.Equal("b.doc", job.DocumentName);
		}

		[Fact]
		public void TccLoadsTheCurrentUsersProduct()
		{
			CTransClientUser user = new CTransClientUser(_Email);
			int errorId = 0;
			string errorMessage = "";
			user.ApplyActivationReply(Reply(true, EProductType.CORP, 0, 0), "CODE", ref errorId, ref errorMessage);
			// Points the shared EMailAddress value at this user for LoadCurrentUser; finally
			// restores the previous value, or deletes it if there was none.
			RegistryKey talnolia = Registry.CurrentUser.CreateSubKey("Software\\Talnolia");
			object current = talnolia.GetValue("EMailAddress");
			try
			{
				talnolia.SetValue("EMailAddress", _Email);
				TCCUser.LoadCurrentUser();
				Assert.Equal(EProductType.CORP, TCCUser.UserProductType);
				Assert.True(TCCUser.TransClientUser.IsCorpUser);
				// The parameterless constructor also resolves to the current address.
				Assert.Equal(_Email, new CTransClientUser().EmailAddress);
			}
			finally
			{
				if (current == null)
				{
					talnolia.DeleteValue("EMailAddress", false);
				}
				else
				{
					talnolia.SetValue("EMailAddress", current);
				}
			}
		}
	}
}
