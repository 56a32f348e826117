/*
 * Exercises the dictionary library against real user files. Each test's constructor moves the
 * working directory to the DM folder under the install directory and creates a fresh user with
 * CreateUSD. Tests therefore share the TDM.dict, Mappings.dict and TDMLog.dict files but never see
 * each other's entries. Helpers build new entries from NewDictionaryEntry.xml, list entries as XML
 * through GetDictionaryEntriesV2, and decrypt the stored files for direct XPath checks. The tests
 * then take entries, do-not-translate terms, drafts, profiles, compile logs and downloads through
 * create, list, edit, move and delete. They check both the API's answers and what was written to
 * disk.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Xunit;

namespace Talnolia.Tests
{
	/// <summary>
	/// The dictionary library's jobs on the user's dictionary files below CTransRegistry.GetFolderPath()\Talnolia,
	/// each test with a user of its own. Like the dictionary manager, the tests run in its install folder (DM),
	/// where the XSLTs and the entry template are opened by relative path.
	/// </summary>
	public class TdmTests
	{
		private const string CONST_EN = "0x0809";
		private const string CONST_FR = "0x040C";
		private readonly string _Email;

		public TdmTests()
		{
			// SetCurrentDirectory is process-wide, and TemplateEntry's relative Load of the
			// template depends on it having run before every test.
			Directory.SetCurrentDirectory(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "DM"));
			_Email = NewUser();
		}

		private static string NewUser()
		{
			// The Guid in N form keeps every address unique, so entries left by earlier runs or
			// other tests never show up in this user's listings.
			string email = "tdm-" + Guid.NewGuid().ToString("N") + "@example.com";
			CTDMFileHandler.CreateUSD(email, CONST_EN);
			return email;
		}

		/// <summary>Adds a term with one French translation the way the term wizard fills its template.</summary>
		private static void CreateEntry(string pEmail, string pTerm, string pTranslation)
		{
			// One Source block in the English LCID and one Target block with Mode 0 in the French
			// LCID, both with an empty MapID, each wrapping a single Entry built from the
			// template.
			StringBuilder entries = new StringBuilder("<NewEntries><Source LCID='" + CONST_EN + "' MapID=''>");
			entries.Append(TemplateEntry("Source", CONST_EN, pTerm, "a dwelling"));
			entries.Append("</Source><Target LCID='" + CONST_FR + "' Mode='0' MapID=''>");
			entries.Append(TemplateEntry("Target", CONST_FR, pTranslation, "une habitation"));
			entries.Append("</Target></NewEntries>");
			new CDictionaryEntry().CreateNewDictionaryEntry(pEmail, CONST_EN, entries.ToString());
		}

		/// <summary>
		/// Loads a fresh copy of the template on every call and picks the Entry under the Source or
		/// Target element named by pSourceTarget. It sets Type, POS and LCID, puts the term in the
		/// first child with its Gender attribute set to F, and puts the short definition in the
		/// last element of the first child of its last child. Only the Entry element's XML is
		/// returned, for the caller to wrap.
		/// </summary>
		private static string TemplateEntry(string pSourceTarget, string pLCID, string pTerm, string pShortDef)
		{
			XmlDocument template = new XmlDocument();
			template.Load("NewDictionaryEntry.xml");
			XmlNode entry = template.SelectSingleNode("NewEntries/" + pSourceTarget + "/Entry");
			entry.Attributes["Type"].Value = "multi";
			entry.Attributes["POS"].Value = "NOUN";
			entry.Attributes["LCID"].Value = pLCID;
			entry.FirstChild.InnerText = pTerm;
			entry.FirstChild.Attributes["Gender"].Value = "F";
			entry.LastChild.FirstChild.LastChild.InnerText = pShortDef;
			return entry.OuterXml;
		}

		private static XmlDocument FindEntries(string pEmail)
		{
			int total;
			XmlDocument found = new XmlDocument();
			// Filter ALL with an empty search returns the whole listing as an Entries document;
			// the total it reports is discarded.
			found.LoadXml(new CDictionaryEntry().GetDictionaryEntriesV2(pEmail, CONST_EN, "ALL", "", out total));
			return found;
		}

		/// <summary>
		/// Reads one of the user files from the Talnolia folder under GetFolderPath and parses its
		/// decrypted XML, so assertions see what was stored rather than what the API reports.
		/// </summary>
		private static XmlDocument Decrypt(string pFile)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(CTDMFileHandler.GetDecryptedXML(Path.Combine(CTransRegistry.GetFolderPath(), "Talnolia", pFile)));
			return document;
		}

		[Fact]
		public void CreateUsdWritesTheUsersFilesAndTheUpgradeReencryptsOldOnes()
		{
			// Selects this user's RegUser element under the root of each file; the four checks
			// find a French Entries section, the Standard profile, an English mapping and a CLogs
			// node written by CreateUSD.
			string user = "/*/RegUser[@EmailAddress='" + _Email + "']";
			Assert.NotNull(Decrypt("TDM.dict").SelectSingleNode(user + "/Dictionary/Entries[@LCID='" + CONST_FR + "']"));
			Assert.NotNull(Decrypt("TDM.dict").SelectSingleNode(user + "/Profiles/Profile[@P_Name='Standard']"));
			Assert.NotNull(Decrypt("Mappings.dict").SelectSingleNode(user + "/Mappings/Mapping[@SourceLCID='" + CONST_EN + "']"));
			Assert.NotNull(Decrypt("TDMLog.dict").SelectSingleNode(user + "/CLogs"));

			// Rewrite the dictionary file in the old (V1) format; the upgrade writes it back in the current one.
			string file = Path.Combine(CTransRegistry.GetFolderPath(), "Talnolia", "TDM.dict");
			// Re-encrypts the decrypted dictionary with Chilkat Crypt2 using the rijndael
			// algorithm and writes it back, giving UpgradeDictionaryEncryption a V1-format file to
			// convert.
			Chilkat.Crypt2 oldCrypt = new Chilkat.Crypt2();
			oldCrypt.CryptAlgorithm = "rijndael";
			oldCrypt.SecretKey = Encoding.ASCII.GetBytes("YOUR-SECRET-KEY");
			File.WriteAllText(file, oldCrypt.EncryptStringENC(CTDMFileHandler.GetDecryptedXML(file)));
			// Creates the user's registry key, where the DictEncryptUpgraded flag is read back
			// below.
			Registry.CurrentUser.CreateSubKey(@"Software\Talnolia\" + _Email).Close();

			CTDMFileHandler.UpgradeDictionaryEncryption(_Email);

			CTransEncryption encryption = new CTransEncryption();
			// The file must now decrypt with CTransEncryption, and the same instance's Version,
			// read after DecryptBase64, must report V2.
			Assert.Contains(_Email, encryption.DecryptBase64(File.ReadAllText(file)));
			Assert.Equal(CTransEncryption.EEncryptionVersion.ENCRYPTION_VERSION_V2, encryption.Version);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Talnolia\" + _Email))
			{
				Assert.Equal("1", key.GetValue("DictEncryptUpgraded"));
			}
		}

		[Fact]
		public void UserPropertiesOfAnAddressWithAnApostropheAreReadAndSaved()
		{
			// The apostrophe puts a quote character into every lookup built from the address, for
			// reading as well as saving.
			string email = "o'brien-" + Guid.NewGuid().ToString("N") + "@example.com";
			CTDMFileHandler.CreateUSD(email, CONST_EN);
			CDictionaryUser user = new CDictionaryUser();
			CUserProperties properties = user.GetUserProperties(email);
			Assert.Equal(CONST_EN, properties.SourceLanguage);

			// PageSize is read back through a new GetUserProperties call, so the value must have
			// been stored, not only kept on the object.
			properties.PageSize = 50;
			Assert.True(user.SaveUserProperties(email, properties));
			Assert.Equal(50, user.GetUserProperties(email).PageSize);
		}

		[Fact]
		public void DictionaryEntryIsCreatedFoundEditedAndDeleted()
		{
			CreateEntry(_Email, "house", "maison");
			// E_ID and the target's ID are dotted strings; only the part before the first dot is
			// passed to UpdateSourceTerm and matched as the stored Entry ID, so an E_ID of 3.1
			// sends 3.
			XmlNode entry = FindEntries(_Email).SelectSingleNode("/Entries/Entry[@E_Source='house']");
			XmlNode target = entry.SelectSingleNode("Targets/Target[@BF='maison' and @LCID='" + CONST_FR + "']");
			string sourceId = entry.Attributes["E_ID"].Value;
			string targetId = target.Attributes["ID"].Value;

			CDictionaryEntry dictionary = new CDictionaryEntry();
			dictionary.UpdateSourceTerm(_Email, sourceId.Split('.')[0], "home", "U");
			dictionary.UpdateTermDefinitions(_Email, targetId, "un foyer", "");
			string edited = dictionary.GetEditEntry(_Email, CONST_EN, sourceId, targetId);
			Assert.Contains("<BF>home</BF>", edited);
			Assert.Contains("<SDef>un foyer</SDef>", edited);

			// A translation used by nothing else loses its entry along with its mapping.
			int delMode = dictionary.CheckTargetEntryForDeletion(_Email, CONST_FR, sourceId + "|" + targetId);
			// The mode returned by CheckTargetEntryForDeletion, which was given the source and
			// target IDs joined by a pipe, is passed on unchanged.
			dictionary.DeleteTranslationTerm(_Email, sourceId, targetId, delMode);
			Assert.Null(FindEntries(_Email).SelectSingleNode("//Target"));
			// Checked in the decrypted file as well: the target's own Entry element must be gone,
			// not only hidden from the listing.
			Assert.Null(Decrypt("TDM.dict").SelectSingleNode("//RegUser[@EmailAddress='" + _Email + "']//Entry[@ID='" + targetId.Split('.')[0] + "']"));

			// With its translation gone, deleting the source term leaves no Entry at all.
			dictionary.DeleteSourceTerm(_Email, sourceId);
			Assert.Null(FindEntries(_Email).SelectSingleNode("//Entry"));
		}

		[Fact]
		public void DntEntryIsListedUnderTheAllFilterEditedAndDeleted()
		{
			CDictionaryDNT dnt = new CDictionaryDNT();
			dnt.CreateNewDNTEntry(_Email, "Talnolia", "PNOUN", CONST_EN, "", "");
			int total;
			// Page 1 of 25 rows under the All filter; columns 0, 1 and 2 hold the term, its part
			// of speech and the ID that the save, get and delete calls take.
			DataRow row = dnt.GetDictionaryDNT(_Email, CONST_EN, "All", 1, 25, out total).Tables["DNT"].Rows[0];
			Assert.Equal(new object[] { "Talnolia", "PNOUN" }, new object[] { row[0], row[1] });

			dnt.SaveDNTEntry(_Email, CONST_EN, row[2].ToString(), "Talnolia Ltd", "PNOUN");
			Assert.Contains("Talnolia Ltd", dnt.GetDNTEntry(_Email, row[2].ToString(), CONST_EN));

			dnt.DeleteDNTEntry(_Email, row[2].ToString());
			// Once the last DNT term is gone the DataSet holds no tables at all, rather than an
			// empty DNT table.
			Assert.Empty(dnt.GetDictionaryDNT(_Email, CONST_EN, "All", 1, 25, out total).Tables);
		}

		[Fact]
		public void TermMovesToTheDntListWithoutItsTranslationsAndBackAsAProperNounForItsUserOnly()
		{
			// Two users with the same entries (their ids are counted per user): only the second one's moves back.
			string other = NewUser();
			CDictionaryDNT dnt = new CDictionaryDNT();
			int total;
			// Each move drops the entry together with its translation, leaving that user's listing
			// with no Entry.
			foreach (string user in new[] { _Email, other })
			{
				CreateEntry(user, "harbour", "port");
				string sourceId = FindEntries(user).SelectSingleNode("/Entries/Entry[@E_Source='harbour']").Attributes["E_ID"].Value;
				Assert.True(dnt.MoveTermtoDNT(user, CONST_EN, sourceId));
				Assert.Null(FindEntries(user).SelectSingleNode("//Entry"));
			}
			DataRow row = dnt.GetDictionaryDNT(other, CONST_EN, "All", 1, 25, out total).Tables["DNT"].Rows[0];
			Assert.Equal("harbour", row[0]);

			// Moving back with an empty translation and PNOUN recreates the term as a multi entry
			// with no Target, and only for this user, as the last assertion shows.
			new CDictionaryEntry().MoveDNTToDictionaryEntry(other, CONST_EN, row[2].ToString(), "", "PNOUN");
			Assert.Empty(dnt.GetDictionaryDNT(other, CONST_EN, "All", 1, 25, out total).Tables);
			XmlNode entry = Decrypt("TDM.dict").SelectSingleNode("//RegUser[@EmailAddress='" + other + "']//Entry[Base='harbour']");
			Assert.Equal(new[] { "multi", "PNOUN" }, new[] { entry.Attributes["Type"].Value, entry.Attributes["POS"].Value });
			Assert.Null(FindEntries(other).SelectSingleNode("//Target"));
			Assert.Single(dnt.GetDictionaryDNT(_Email, CONST_EN, "All", 1, 25, out total).Tables["DNT"].Rows);
		}

		[Fact]
		public void DraftsArePagedAndDeletedByTheirId()
		{
			CDictionaryDrafts drafts = new CDictionaryDrafts();
			drafts.CreateDEDraft(_Email, "first", CTDMCommon.SourceApp.WORDADDIN, "letter.doc", CONST_EN);
			drafts.CreateDEDraft(_Email, "second", CTDMCommon.SourceApp.Windows_Outlook, "", CONST_EN);

			int total;
			// Page 2 with one row per page holds only the later draft, while total still counts
			// both; the Windows_Outlook source app is listed as the number 2.
			DataTable page = drafts.GetDEDrafts(_Email, 2, 1, out total).Tables["Draft"];
			Assert.Equal(2, total);
			Assert.Equal("second", page.Rows[0]["D_Entry"]);
			Assert.Equal("2", page.Rows[0]["D_SourceApp"]);

			// The drafts view deletes by column 3.
			drafts.DeleteDEDraft(_Email, page.Rows[0][3].ToString());
			// Deleting by the ID in column 3 removes only that draft, so the first one stays and
			// total drops to 1.
			Assert.Equal("first", drafts.GetDEDrafts(_Email, 1, 25, out total).Tables["Draft"].Rows[0]["D_Entry"]);
			Assert.Equal(1, total);
		}

		[Fact]
		public void DraftWithAnApostropheMovesToTheDictionary()
		{
			// The lookup below uses double quotes so the apostrophe in the term can be matched.
			new CDictionaryEntry().MoveDraftToDictionaryEntry(_Email, "O'Brien", "PNOUN", "M", CONST_EN, "a surname", "");

			Assert.NotNull(FindEntries(_Email).SelectSingleNode("/Entries/Entry[@E_Source=\"O'Brien\"]"));
		}

		[Fact]
		public void DuplicateDraftGivesError2001()
		{
			CDictionaryDrafts drafts = new CDictionaryDrafts();
			drafts.CreateDEDraft(_Email, "Word", CTDMCommon.SourceApp.MSWord, "a.doc", CONST_EN);

			// Duplicates are matched regardless of case: WORD from another document collides with
			// Word and raises error 2001.
			CTransClientTDMEx error = Assert.Throws<CTransClientTDMEx>(() => drafts.CreateDEDraft(_Email, "WORD", CTDMCommon.SourceApp.MSWord, "b.doc", CONST_EN));
			Assert.Equal(2001, error.ErrorNo);
			Assert.Equal("Draft entry already exists in the dictionary", error.ErrorMessage);
		}

		[Fact]
		public void ProfileDictionariesAreSavedAndListedForRequests()
		{
			CDictionaryProfile profiles = new CDictionaryProfile();
			// A new user's first profile is Standard; its dictionary list starts as the user's own
			// dictionary GUID followed by three empty pipe-separated fields.
			DataRow standard = profiles.GetProfiles(_Email).Tables["Profile"].Rows[0];
			Assert.Equal("Standard", standard["P_Name"]);
			string dictionaryGuid = "";
			new CDictionaryCompile().GetUserUSD(_Email, ref dictionaryGuid);
			Assert.Equal(dictionaryGuid + "|||", profiles.GetProfileDictionaries(_Email, standard["P_GUID"].ToString()));

			// After saving the string 1;2|4|6|; the last field of the list reads 4,6.
			profiles.SaveProfile(_Email, standard["P_Id"].ToString(), "1;2|4|6|;");

			Assert.Equal(dictionaryGuid + "|||4,6", profiles.GetProfileDictionaries(_Email, standard["P_GUID"].ToString()));
		}

		[Fact]
		public void CompileExportCarriesTheMappingsAndTheLogFollowsTheStatus()
		{
			CreateEntry(_Email, "house", "maison");
			CDictionaryCompile compile = new CDictionaryCompile();
			string dictionaryGuid = "";
			XmlDocument export = new XmlDocument();
			// Returns the export XML and fills dictionaryGuid by ref with a braced GUID; one term
			// with one translation yields two Entry elements, plus a mapping from house to its
			// target.
			export.LoadXml(compile.GetUserUSD(_Email, ref dictionaryGuid));
			Assert.StartsWith("{", dictionaryGuid);
			Assert.Equal(2, export.SelectNodes("/Dictionary/Entries/Entry").Count);
			Assert.NotNull(export.SelectSingleNode("/Dictionary/Mappings/Mapping/Map[@SortColumnVal='house']/TargetMap"));

			// Logs queue id 42 with status 1; GetCompilationStatus returns the latest status with
			// its queue id and follows UpdateCLogStatus to 0.
			compile.CreateCLog(_Email, 42, 1);
			string qid;
			Assert.Equal("1", compile.GetCompilationStatus(_Email, out qid));
			Assert.Equal("42", qid);

			compile.UpdateCLogStatus(_Email, 42, "0", "Compiled");
			DataRow log = compile.GetCLogs(_Email).Tables["CLog"].Rows[0];
			Assert.Equal(new object[] { "42", "0", "Compiled" }, new object[] { log["L_QID"], log["L_Status"], log["L_StatusDesc"] });
			Assert.Equal("0", compile.GetCompilationStatus(_Email, out qid));
		}

		[Fact]
		public void DownloadedDictionaryReplacesTheUsersOwn()
		{
			string other = NewUser();
			CreateEntry(other, "house", "maison");
			CreateEntry(_Email, "garden", "jardin");
			CDictionaryCompile compile = new CDictionaryCompile();
			string dictionaryGuid = "";
			XmlDocument response = new XmlDocument();
			// Built the way a download reply arrives: a header with the source language and the
			// other user's profiles, and a File element holding that user's export encrypted with
			// EncryptBase64.
			response.LoadXml("<TalnoliaResponse><Header SourceLanguage='" + CONST_EN + "'><Profiles>"
				+ compile.GetProfilesForUpload(other) + "</Profiles></Header><File>"
				+ new CTransEncryption().EncryptBase64(compile.GetUserUSD(other, ref dictionaryGuid)) + "</File></TalnoliaResponse>");

			// Replaces this user's entries outright: the downloaded house entry appears and the
			// user's own garden entry is gone.
			CTDMFileHandler.DownloadDictionary(_Email, response);

			XmlDocument found = FindEntries(_Email);
			Assert.Equal("maison", found.SelectSingleNode("/Entries/Entry[@E_Source='house']/Targets/Target/@BF").Value);
			Assert.Null(found.SelectSingleNode("//Entry[@E_Source='garden']"));
		}
	}
}
