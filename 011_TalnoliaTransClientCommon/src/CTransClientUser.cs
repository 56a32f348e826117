/*
 * Keeps one mailbox user's licence state, usage count, delegates and per-application preferences,
 * and runs the activation exchange with the server. Licence data, counts and delegates go to the
 * user XML file on every access: each reader loads it fresh, and each writer loads it, changes one
 * entry and saves, so nothing is cached between calls. Preferences go through a CTransUserRegistry
 * made on first use and keyed by the address, with defaults from Config.xml, which is read at most
 * once per instance. Activation and delegate requests are split in two: a private sender posts the
 * package and returns the reply as a stream, and the internal Apply...Reply methods read it and
 * store what it grants, so the second half can be driven with a prepared stream. An empty address
 * means no user: preference getters then give defaults, and the preference, attribute and count
 * setters do nothing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Talnolia.Common;

[assembly: InternalsVisibleTo("Talnolia.Tests")]

namespace Talnolia.TransClient.Common
{
	/// <summary>
	/// A Talnolia user, named by the mailbox address, with the licence state and the preferences of every
	/// application.
	/// The preferences live in HKCU\Software\Talnolia\&lt;email&gt; (CTransUserRegistry). The user list and what
	/// the activation server granted live in the user file &lt;GetFolderPath()&gt;\Talnolia\RegisteredUser.xml:
	/// &lt;RegisteredUser&gt;&lt;User EMailAddress IsActivatedUser(y/n) ProductType ActivationCode MachineID
	/// ActivationDate TimesMailSent LastSentMail ...&gt;&lt;Delegates&gt;&lt;Delegate EMailAddress ActivationCode MachineID
	/// ProductType/&gt;&lt;/Delegates&gt;&lt;/User&gt;&lt;/RegisteredUser&gt;.
	/// Only a reply of the activation server (ActivateUser, AddDelegate) makes a user or a delegate activated.
	/// </summary>
	public class CTransClientUser
	{
		/// <summary>
		/// Error id reported when the exchange throws, or when the reply is refused without a
		/// positive server error id; server ids below 1 on a refusal are replaced by it.
		/// </summary>
		private const int CONST_ACTIVATION_FAILED = -1;
		/// <summary>
		/// Default web page size limit when the registry has no value; the other size defaults come
		/// from CTransConstants.
		/// </summary>
		private const int CONST_VALUE_MAXIMUM_SIZE_OF_THE_WEB_PAGE = 1000;

		/// <summary>
		/// Supplies the element, attribute and registry value names used throughout.
		/// </summary>
		private CTransConstants _TransConstants = new CTransConstants();
		/// <summary>
		/// Created on first use by the _Registry property; read it through that property rather
		/// than this field.
		/// </summary>
		private CTransUserRegistry _UserRegistry;
		private CTransConfig _Config;
		/// <summary>
		/// Filled by _GetConfig; the flag records that a read was tried, so a failed read leaves
		/// _Config null and is not tried again.
		/// </summary>
		private bool _ConfigRead;
		/// <summary>
		/// Never null: both constructors and the setter map null to "", and "" is the no-user
		/// marker every helper checks.
		/// </summary>
		private string _EmailAddress = "";

		/// <summary>The current user: HKCU\Software\Talnolia@EMailAddress, or no user when it is not set.</summary>
		public CTransClientUser()
		{
			try
			{
				// A missing Software\Talnolia key or EMailAddress value leaves the address empty;
				// any exception is logged and also leaves it empty.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Talnolia"))
				{
					object value = key == null ? null : key.GetValue("EMailAddress");
					_EmailAddress = value == null ? "" : value.ToString();
				}
			}
			catch (Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, oException);
			}
		}

		/// <summary>The user of this mailbox, entered in the user list (not activated) when new.</summary>
		public CTransClientUser(string pEmailAddress)
		{
			_EmailAddress = pEmailAddress == null ? "" : pEmailAddress;
			if (_EmailAddress != "")
			{
				// The lookup without creation comes first, so the file is written only for an
				// address not yet listed; the second call appends the entry to the same loaded
				// document, which is then saved.
				XmlDocument oDocument = _LoadUsers();
				if (_GetUserElement(oDocument, _EmailAddress, false) == null)
				{
					_GetUserElement(oDocument, _EmailAddress, true);
					_SaveUsers(oDocument);
				}
			}
		}

		#region Identity and licence

		public string EmailAddress
		{
			get { return _EmailAddress; }
			// Changing the address switches which file entry and registry subkey every later call
			// uses; nothing is loaded or written here.
			set { _EmailAddress = value == null ? "" : value; }
		}

		public string LocalisationLanguageId
		{
			// Falls back to the machine's localisation id from CTransRegistry when the user has no
			// value or there is no address.
			get { return _GetString(_TransConstants.CONST_LOCALISED_LANGUAGE_ID, CTransRegistry.GetLocalizationID()); }
			set { _SetString(_TransConstants.CONST_LOCALISED_LANGUAGE_ID, value); }
		}

		public bool IsActivatedUser
		{
			// Only the exact value "y" counts; a missing entry or attribute reads as "" and so as
			// not activated.
			get { return GetAttributeValue(_EmailAddress, _TransConstants.CONST_IS_ACTIVATED_USER) == "y"; }
		}

		/// <summary>The product the server granted; LIGHT until then.</summary>
		public EProductType ProductType
		{
			get
			{
				string value = GetAttributeValue(_EmailAddress, _TransConstants.CONST_PRODUCT_TYPE);
				// A missing entry or attribute gives "" and so LIGHT; the values this class writes
				// are the enum's integer as text.
				return value == "" ? EProductType.LIGHT : CTransXMLPacker.GetProductType(value);
			}
		}

		public bool IsLightUser
		{
			// An unactivated user is never a Light user, even though ProductType reads LIGHT for
			// them.
			get { return IsActivatedUser && ProductType == EProductType.LIGHT; }
		}

		/// <summary>Pro, and the products named as its editions (TransPro, TransPro_Lingotek, TCCCBPro).</summary>
		public bool IsProUser
		{
			get
			{
				EProductType type = ProductType;
				// ProductType is read once here, so the four comparisons share one load of the
				// file.
				return IsActivatedUser && (type == EProductType.PRO || type == EProductType.TransPro
					|| type == EProductType.TransPro_Lingotek || type == EProductType.TCCCBPro);
			}
		}

		public bool IsCorpUser
		{
			get { return IsActivatedUser && ProductType == EProductType.CORP; }
		}

		/// <summary>
		/// Whether the user may still translate: an unactivated user below the trial's TempRegisterRequestCount,
		/// an activated Light user below the Light product's MailsPerMonth (0 in Config.xml means no limit); other
		/// activated products have no monthly limit, as in the Outlook add-in's send check. A configuration that
		/// cannot be read gives false.
		/// </summary>
		public bool IsValidUser
		{
			get
			{
				try
				{
					long limit;
					if (IsActivatedUser)
					{
						// Example: an activated Light user with MailsPerMonth 50 gets true at a
						// UsageCount of 49 and false at 50; an activated Corp user gets limit 0
						// and so true.
						limit = IsLightUser ? new CTransProductLimitRule(EProductType.LIGHT).MailsPerMonth : 0;
					}
					else
					{
						// Unactivated users are held to the Light rule's trial count whatever
						// ProductType says.
						limit = new CTransProductLimitRule(EProductType.LIGHT).TempRegisterRequestCount;
					}
					// A limit of 0 short-circuits, so UsageCount is not read when there is no
					// limit.
					return limit == 0 || UsageCount < limit;
				}
				catch (Exception oException)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, oException);
					return false;
				}
			}
		}

		public string ActivationCode
		{
			get { return GetAttributeValue(_EmailAddress, _TransConstants.CONST_ACTIVATION_CODE); }
		}

		/// <summary>Licence start as the server sent it ("M/D/YYYY|H:M:S"); DateTime.MinValue when not activated.</summary>
		public DateTime ActivationDate
		{
			// An empty or malformed attribute gives MinValue through _StringToDateTime's default.
			get { return _StringToDateTime(GetAttributeValue(_EmailAddress, _TransConstants.CONST_ACTIVATION_DATE), DateTime.MinValue); }
		}

		/// <summary>This machine's id: a Guid made from the machine name.</summary>
		public string MachineId
		{
			get
			{
				// MD5 yields 16 bytes, the length the Guid constructor needs; upper-casing makes
				// the id the same whatever letter case the machine name has, and it is the same on
				// every call.
				using (MD5 oHash = MD5.Create())
				{
					return new Guid(oHash.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpper()))).ToString();
				}
			}
		}

		/// <summary>
		/// Translations counted: in all for an unactivated user (the trial), since the last monthly anniversary
		/// of the activation date for an activated one.
		/// </summary>
		public long UsageCount
		{
			get
			{
				XmlElement oUser = _GetUserElement(_LoadUsers(), _EmailAddress, false);
				// No entry, or no count yet, means zero translations.
				if (oUser == null || oUser.GetAttribute(_TransConstants.CONST_TIMES_MAIL_SENT) == "")
				{
					return 0;
				}
				// For an activated user, a count whose last write falls before the current monthly
				// period is stale and reads as 0; the stored value stays until the next write
				// replaces it.
				if (oUser.GetAttribute(_TransConstants.CONST_IS_ACTIVATED_USER) == "y")
				{
					DateTime lastSent = _StringToDateTime(oUser.GetAttribute(_TransConstants.CONST_LAST_SENT_MAIL), DateTime.MinValue);
					// Example: activated on day 20, now day 10 two months later, so the period
					// starts on day 20 of last month; a last send on day 25 two months back reads
					// 0, while one on day 22 of last month keeps its count.
					if (lastSent < _GetPeriodStart(_StringToDateTime(oUser.GetAttribute(_TransConstants.CONST_ACTIVATION_DATE), DateTime.MinValue)))
					{
						return 0;
					}
				}
				// Convert.ToInt64 throws FormatException on text that is not a number.
				return Convert.ToInt64(oUser.GetAttribute(_TransConstants.CONST_TIMES_MAIL_SENT));
			}
			set
			{
				// Without an address nothing is stored, so Translate does nothing either.
				if (_EmailAddress == "")
				{
					return;
				}
				XmlDocument oDocument = _LoadUsers();
				// Creates the entry when it is missing; the last-sent stamp written with the count
				// is what the getter compares against the period start.
				XmlElement oUser = _GetUserElement(oDocument, _EmailAddress, true);
				oUser.SetAttribute(_TransConstants.CONST_TIMES_MAIL_SENT, value.ToString());
				oUser.SetAttribute(_TransConstants.CONST_LAST_SENT_MAIL, _DateTimeToString(DateTime.Now));
				_SaveUsers(oDocument);
			}
		}

		/// <summary>Counts one translation.</summary>
		public void Translate()
		{
			// At the start of a new monthly period the getter gives 0, so this writes 1 and starts
			// the new period's count; it loads the file twice and saves it once.
			UsageCount = UsageCount + 1;
		}

		/// <summary>
		/// Sends the activation package for this user and code to Config.xml's ActivationURL and applies the
		/// reply. Returns false, with the server's ErrorId/ErrorMessage or CONST_ACTIVATION_FAILED, when the user
		/// was not activated.
		/// </summary>
		public bool ActivateUser(string pActivationCode, ref int pErrorId, ref string pErrorMessage)
		{
			try
			{
				// Any failure of the request or of reading the reply, such as a network error,
				// lands in the catch below.
				Stream oReply = _SendActivationPackage(_EmailAddress, pActivationCode, false);
				return ApplyActivationReply(oReply, pActivationCode, ref pErrorId, ref pErrorMessage);
			}
			catch (Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, oException);
				// A thrown exception always reports CONST_ACTIVATION_FAILED together with the
				// exception's message.
				pErrorId = CONST_ACTIVATION_FAILED;
				pErrorMessage = oException.Message;
				return false;
			}
		}

		/// <summary>The activation path's second half: reads the server's reply and stores what it grants.</summary>
		internal bool ApplyActivationReply(Stream pReply, string pActivationCode, ref int pErrorId, ref string pErrorMessage)
		{
			// Seeded with the current product before the reader receives it by reference, so
			// whatever the reader leaves in place is what gets stored.
			EProductType productType = ProductType;
			int mailsSent = 0;
			string licenseStart = "";
			if (!_ReadActivationReply(pReply, ref productType, ref mailsSent, ref licenseStart, ref pErrorId, ref pErrorMessage))
			{
				return false;
			}
			// The file is loaded only after the reply is accepted, so a refused activation writes
			// nothing.
			XmlDocument oDocument = _LoadUsers();
			XmlElement oUser = _GetUserElement(oDocument, _EmailAddress, true);
			oUser.SetAttribute(_TransConstants.CONST_IS_ACTIVATED_USER, "y");
			oUser.SetAttribute(_TransConstants.CONST_PRODUCT_TYPE, ((int)productType).ToString());
			oUser.SetAttribute(_TransConstants.CONST_ACTIVATION_CODE, pActivationCode);
			oUser.SetAttribute(_TransConstants.CONST_MACHINE_ID, MachineId);
			// Stored as the server's text; _StringToDateTime parses it on reading and falls back
			// to MinValue when it does not match the expected form.
			oUser.SetAttribute(_TransConstants.CONST_ACTIVATION_DATE, licenseStart);
			// The server's count replaces the local one, and the last-sent stamp set to now keeps
			// UsageCount from reading it as a previous period's count, unless the licence start is
			// later than now.
			oUser.SetAttribute(_TransConstants.CONST_TIMES_MAIL_SENT, mailsSent.ToString());
			oUser.SetAttribute(_TransConstants.CONST_LAST_SENT_MAIL, _DateTimeToString(DateTime.Now));
			_SaveUsers(oDocument);
			return true;
		}

		#endregion

		#region Users and the user file

		/// <summary>The user file, for readers of its XML.</summary>
		public Stream StreamGlobal
		{
			get
			{
				// Each get returns a new stream, rewound to 0, that the caller owns; with no user
				// file it holds only the empty root element.
				MemoryStream oStream = new MemoryStream();
				_LoadUsers().Save(oStream);
				oStream.Position = 0;
				return oStream;
			}
		}

		/// <summary>The addresses of the users in the user file.</summary>
		public string[] GetUsers()
		{
			// Order follows the file; an entry without the address attribute gives "".
			XmlNodeList oUsers = _LoadUsers().DocumentElement.SelectNodes(_TransConstants.CONST_USER);
			string[] users = new string[oUsers.Count];
			for (int i = 0; i < oUsers.Count; i++)
			{
				users[i] = ((XmlElement)oUsers[i]).GetAttribute(_TransConstants.CONST_EMAIL_ADDRESS);
			}
			return users;
		}

		/// <summary>The first activated user whose product is not Light, or "".</summary>
		public string GetFirstNonLightUser()
		{
			// The first match in file order wins.
			foreach (XmlElement oUser in _LoadUsers().DocumentElement.SelectNodes(_TransConstants.CONST_USER))
			{
				if (oUser.GetAttribute(_TransConstants.CONST_IS_ACTIVATED_USER) == "y"
					&& CTransXMLPacker.GetProductType(oUser.GetAttribute(_TransConstants.CONST_PRODUCT_TYPE)) != EProductType.LIGHT)
				{
					return oUser.GetAttribute(_TransConstants.CONST_EMAIL_ADDRESS);
				}
			}
			return "";
		}

		/// <summary>An attribute of the user's entry in the user file, or "" when there is none.</summary>
		public string GetAttributeValue(string pEmailAddress, string pAttributeName)
		{
			// Works for any address, not only the current one; the match ignores letter case.
			XmlElement oUser = _GetUserElement(_LoadUsers(), pEmailAddress, false);
			return oUser == null ? "" : oUser.GetAttribute(pAttributeName);
		}

		public string DictionaryDownloadInterval
		{
			get { return GetAttributeValue(_EmailAddress, _TransConstants.CONST_DICTIONARY_DOWNLOAD_INTERVAL); }
			// Creates the entry when it is missing; with no current address the value is dropped.
			set { _SetUserAttribute(_TransConstants.CONST_DICTIONARY_DOWNLOAD_INTERVAL, value); }
		}

		public string HDWInstallDictionary
		{
			get { return GetAttributeValue(_EmailAddress, _TransConstants.CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY); }
			set { _SetUserAttribute(_TransConstants.CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY, value); }
		}

		#endregion

		#region Delegates

		/// <summary>The delegates activated for this user, as StructDelegates.</summary>
		public ArrayList GetDelegates()
		{
			ArrayList delegates = new ArrayList();
			// Only the current user's delegates are read; no entry gives an empty list.
			XmlElement oUser = _GetUserElement(_LoadUsers(), _EmailAddress, false);
			if (oUser == null)
			{
				return delegates;
			}
			foreach (XmlElement oDelegate in oUser.SelectNodes(_TransConstants.CONST_DELEGATES + "/" + _TransConstants.CONST_DELEGATE))
			{
				StructDelegates delegateInfo = new StructDelegates();
				delegateInfo.EMailAddressOfDelegate = oDelegate.GetAttribute(_TransConstants.CONST_EMAIL_ADDRESS);
				delegateInfo.ActivationCodeOfDelegate = oDelegate.GetAttribute(_TransConstants.CONST_ACTIVATION_CODE);
				delegateInfo.MachineIdOfDelegate = oDelegate.GetAttribute(_TransConstants.CONST_MACHINE_ID);
				delegateInfo.ProductTypeOfDelegate = CTransXMLPacker.GetProductType(oDelegate.GetAttribute(_TransConstants.CONST_PRODUCT_TYPE));
				delegates.Add(delegateInfo);
			}
			return delegates;
		}

		public bool IsDelegate(string pEmailAddress)
		{
			// Searches only the current user's delegates; the address is trimmed and matched
			// ignoring letter case.
			return _GetDelegateElement(_LoadUsers(), pEmailAddress) != null;
		}

		/// <summary>
		/// Sends the delegate's address and activation code to the activation server and, when the server
		/// activates it, adds the delegate. pErrorId is the server's ErrorId (0 when added).
		/// </summary>
		public void AddDelegate(string pEmailAddress, string pActivationCode, ref int pErrorId, ref string pErrorMessage)
		{
			try
			{
				// Trimmed here and in the next call, so the address sent to the server, the one
				// stored and the one _GetDelegateElement compares are the same.
				Stream oReply = _SendActivationPackage(pEmailAddress.Trim(), pActivationCode, true);
				// The apply step's result is dropped; callers tell the outcome from pErrorId,
				// which _ReadActivationReply sets to a positive server id or
				// CONST_ACTIVATION_FAILED on failure.
				ApplyDelegateReply(oReply, pEmailAddress.Trim(), pActivationCode, ref pErrorId, ref pErrorMessage);
			}
			catch (Exception oException)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, oException);
				pErrorId = CONST_ACTIVATION_FAILED;
				pErrorMessage = oException.Message;
			}
		}

		/// <summary>The delegate path's second half: reads the server's reply and adds the delegate it activates.</summary>
		internal bool ApplyDelegateReply(Stream pReply, string pEmailAddress, string pActivationCode, ref int pErrorId, ref string pErrorMessage)
		{
			// Seeded, as in ApplyActivationReply, with the owning user's product before the reader
			// receives it.
			EProductType productType = ProductType;
			int mailsSent = 0;
			string licenseStart = "";
			if (!_ReadActivationReply(pReply, ref productType, ref mailsSent, ref licenseStart, ref pErrorId, ref pErrorMessage))
			{
				return false;
			}
			XmlDocument oDocument = _LoadUsers();
			// An already listed delegate is updated in place, so adding the same address twice
			// keeps one element.
			XmlElement oDelegate = _GetDelegateElement(oDocument, pEmailAddress);
			if (oDelegate == null)
			{
				// The owner's entry and the Delegates container are created on first need.
				XmlElement oUser = _GetUserElement(oDocument, _EmailAddress, true);
				XmlNode oDelegates = oUser.SelectSingleNode(_TransConstants.CONST_DELEGATES);
				if (oDelegates == null)
				{
					oDelegates = oUser.AppendChild(oDocument.CreateElement(_TransConstants.CONST_DELEGATES));
				}
				oDelegate = (XmlElement)oDelegates.AppendChild(oDocument.CreateElement(_TransConstants.CONST_DELEGATE));
			}
			oDelegate.SetAttribute(_TransConstants.CONST_EMAIL_ADDRESS, pEmailAddress);
			oDelegate.SetAttribute(_TransConstants.CONST_ACTIVATION_CODE, pActivationCode);
			// The stored machine id is this machine's, the same one sent in the request.
			oDelegate.SetAttribute(_TransConstants.CONST_MACHINE_ID, MachineId);
			oDelegate.SetAttribute(_TransConstants.CONST_PRODUCT_TYPE, ((int)productType).ToString());
			_SaveUsers(oDocument);
			return true;
		}

		public void RemoveDelegate(string pEmailAddress)
		{
			// Only the local entry is removed and nothing is sent to the server; the file is saved
			// only when a delegate matched.
			XmlDocument oDocument = _LoadUsers();
			XmlElement oDelegate = _GetDelegateElement(oDocument, pEmailAddress);
			if (oDelegate != null)
			{
				oDelegate.ParentNode.RemoveChild(oDelegate);
				_SaveUsers(oDocument);
			}
		}

		#endregion

		#region Jobs

		/// <summary>
		/// The Word add-in's selected-text jobs of this user that are marked complete. The add-in keeps them in
		/// &lt;GetRequestFolder()&gt;\Talnolia\&lt;email&gt;.Dat, one "bookmark[guid|document|flag" a line.
		/// </summary>
		public ArrayList GetAll_CompleteJobs()
		{
			ArrayList jobs = new ArrayList();
			string fileName = Path.Combine(Path.Combine(CTransRegistry.GetRequestFolder(), "Talnolia"), _EmailAddress + ".Dat");
			// No address or no file gives an empty list.
			if (_EmailAddress == "" || !File.Exists(fileName))
			{
				return jobs;
			}
			foreach (string line in File.ReadAllLines(fileName))
			{
				// Example: "bm1[g-1|Report.docx|y" splits at the first '[' into "bm1" and
				// "g-1|Report.docx|y", then at '|' into three fields, and the flag "y" passes the
				// upper-cased check. A line without '[' yields no fields and is skipped.
				string[] keyValue = line.Split(new char[] { '[' }, 2);
				string[] fields = keyValue.Length > 1 ? keyValue[1].Split('|') : new string[0];
				// Fields past the third are ignored; lines with fewer than three fields are
				// skipped.
				if (fields.Length > 2 && fields[2].ToUpper() == "Y")
				{
					CTransJob job = new CTransJob();
					job.BookMarkName = keyValue[0];
					job.GuidString = fields[0];
					job.DocumentName = fields[1];
					// Keeps the flag as written, in its original letter case.
					job.IsCompleted = fields[2];
					jobs.Add(job);
				}
			}
			return jobs;
		}

		#endregion

		#region Outlook preferences

		/// <summary>
		/// Every preference below reads and writes the user's registry subkey through the _Get and
		/// _Set helpers; without an address the getter returns the default and the setter does
		/// nothing. Defaults come from Config.xml where a _Default helper is used, otherwise from
		/// the literal.
		/// </summary>
		public string SourceLanguageForOutlook
		{
			get { return _GetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_OUTLOOK, _DefaultSourceLanguage()); }
			set { _SetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_OUTLOOK, value); }
		}

		public bool FormalityForOutlook
		{
			get { return _GetBool(_TransConstants.CONST_FORMALITY_FOR_OUTLOOK, _DefaultFormality()); }
			set { _SetBool(_TransConstants.CONST_FORMALITY_FOR_OUTLOOK, value); }
		}

		public bool MultiModeTranslationForOutlook
		{
			get { return _GetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_OUTLOOK, _DefaultMultiMode()); }
			set { _SetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_OUTLOOK, value); }
		}

		public string DictionaryProfileForOutlook
		{
			get { return _GetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_OUTLOOK, _DefaultDictionaryProfile()); }
			set { _SetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_OUTLOOK, value); }
		}

		public string DictionaryProfileForAttachment
		{
			get { return _GetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_ATTACHMENT, _DefaultDictionaryProfile()); }
			set { _SetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_ATTACHMENT, value); }
		}

		public bool UseTranslationServiceForOutlook
		{
			get { return _GetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_OUTLOOK, true); }
			set { _SetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_OUTLOOK, value); }
		}

		public bool SuppressAlertMessagesForOutlook
		{
			get { return _GetBool(_TransConstants.CONST_SUPPRESS_ALERT_MESSAGES_FOR_OUTLOOK, false); }
			set { _SetBool(_TransConstants.CONST_SUPPRESS_ALERT_MESSAGES_FOR_OUTLOOK, value); }
		}

		public bool ReviewNewMessageBlock
		{
			get { return _GetBool(_TransConstants.CONST_REVIEW_NEW_MESSAGE_BLOCK, false); }
			set { _SetBool(_TransConstants.CONST_REVIEW_NEW_MESSAGE_BLOCK, value); }
		}

		public bool TranslateSubject
		{
			get { return _GetBool(_TransConstants.CONST_TRANSLATE_SUBJECT, true); }
			set { _SetBool(_TransConstants.CONST_TRANSLATE_SUBJECT, value); }
		}

		public int MaximumSizeOfSentMails
		{
			get { return _GetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_SENT_MAILS, _TransConstants.CONST_VALUE_MAXIMUM_SIZE_OF_SENT_MAILS); }
			set { _SetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_SENT_MAILS, value); }
		}

		public bool CustomDictionaryToolbarButtonVisibleForOutlookInspector
		{
			get { return _GetBool(_TransConstants.CONST_CUSTOM_DICTIONARY_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR, true); }
			set { _SetBool(_TransConstants.CONST_CUSTOM_DICTIONARY_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR, value); }
		}

		public bool DetectLanguageToolbarButtonVisibleForOutlookInspector
		{
			get { return _GetBool(_TransConstants.CONST_DETECT_LANGUAGE_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR, true); }
			set { _SetBool(_TransConstants.CONST_DETECT_LANGUAGE_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR, value); }
		}

		public bool OutlookEditorDialogDisplayed
		{
			get { return _GetBool(_TransConstants.CONST_OUTLOOKEDITOR_DIALOG_DISPLAYED, false); }
			set { _SetBool(_TransConstants.CONST_OUTLOOKEDITOR_DIALOG_DISPLAYED, value); }
		}

		#endregion

		#region Word preferences

		public string SourceLanguageForWord
		{
			get { return _GetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, _DefaultSourceLanguage()); }
			set { _SetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, value); }
		}

		public string TargetLanguageForWord
		{
			get { return _GetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, _DefaultTargetLanguage()); }
			set { _SetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, value); }
		}

		public bool FormalityForWord
		{
			get { return _GetBool(_TransConstants.CONST_FORMALITY_FOR_WORD, _DefaultFormality()); }
			set { _SetBool(_TransConstants.CONST_FORMALITY_FOR_WORD, value); }
		}

		public bool MultiModeTranslationForWord
		{
			get { return _GetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD, _DefaultMultiMode()); }
			set { _SetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD, value); }
		}

		public string DictionaryProfileForWord
		{
			get { return _GetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, _DefaultDictionaryProfile()); }
			set { _SetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, value); }
		}

		public bool UseTranslationServiceForWord
		{
			get { return _GetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_WORD, true); }
			set { _SetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_WORD, value); }
		}

		public int MaximumSizeOfDocumentToBeTranslatedForWord
		{
			get { return _GetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD, _TransConstants.CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD); }
			set { _SetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD, value); }
		}

		public bool EnableCustomDictionaryForWord
		{
			get { return _GetBool(_TransConstants.CONST_ENABLE_CUSTOM_DICTIONARY_FOR_WORD, true); }
			set { _SetBool(_TransConstants.CONST_ENABLE_CUSTOM_DICTIONARY_FOR_WORD, value); }
		}

		public bool EnableDetectLanguageForWord
		{
			get { return _GetBool(_TransConstants.CONST_ENABLE_DETECT_LANGUAGE_FOR_WORD, true); }
			set { _SetBool(_TransConstants.CONST_ENABLE_DETECT_LANGUAGE_FOR_WORD, value); }
		}

		#endregion

		#region Internet Explorer preferences

		public string TargetLanguageForInternetExplorer
		{
			get { return _GetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_INTERNET_EXPLORER, _DefaultTargetLanguage()); }
			set { _SetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_INTERNET_EXPLORER, value); }
		}

		public bool FormalityForInternetExplorer
		{
			get { return _GetBool(_TransConstants.CONST_FORMALITY_FOR_INTERNET_EXPLORER, _DefaultFormality()); }
			set { _SetBool(_TransConstants.CONST_FORMALITY_FOR_INTERNET_EXPLORER, value); }
		}

		public bool MultiModeTranslationForInternetExplorer
		{
			get { return _GetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_INTERNET_EXPLORER, _DefaultMultiMode()); }
			set { _SetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_INTERNET_EXPLORER, value); }
		}

		public bool UseTranslationServiceForInternetExplorer
		{
			get { return _GetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_INTERNET_EXPLORER, true); }
			set { _SetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_INTERNET_EXPLORER, value); }
		}

		public int MaximumSizeOftheWebPage
		{
			get { return _GetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_WEB_PAGE, CONST_VALUE_MAXIMUM_SIZE_OF_THE_WEB_PAGE); }
			set { _SetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_WEB_PAGE, value); }
		}

		#endregion

		#region TCC preferences

		/// <summary>
		/// The TCC preferences follow the same pattern; among this group's fixed-default switches
		/// only DetectLanguageForTCC starts off.
		/// </summary>
		public string SourceLanguageForTCC
		{
			get { return _GetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_TCC, _DefaultSourceLanguage()); }
			set { _SetString(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_TCC, value); }
		}

		public string TargetLanguageForTCC
		{
			get { return _GetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_TCC, _DefaultTargetLanguage()); }
			set { _SetString(_TransConstants.CONST_TARGET_LANGUAGE_FOR_TCC, value); }
		}

		public bool FormalityForTCC
		{
			get { return _GetBool(_TransConstants.CONST_FORMALITY_FOR_TCC, _DefaultFormality()); }
			set { _SetBool(_TransConstants.CONST_FORMALITY_FOR_TCC, value); }
		}

		public bool MultiModeTranslationForTCC
		{
			get { return _GetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_TCC, _DefaultMultiMode()); }
			set { _SetBool(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_TCC, value); }
		}

		public string DictionaryProfileForTCC
		{
			get { return _GetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_TCC, _DefaultDictionaryProfile()); }
			set { _SetString(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_TCC, value); }
		}

		public bool UseTranslationServiceForTCC
		{
			get { return _GetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_TRANSLATION_SERVICE_REQUIRED_FOR_TCC, value); }
		}

		public int MaximumSizeOfDocumentToBeTranslatedForTCC
		{
			get { return _GetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_TCC, _TransConstants.CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_TCC); }
			set { _SetInt(_TransConstants.CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_TCC, value); }
		}

		public bool NotifyMeImmediately
		{
			get { return _GetBool(_TransConstants.CONST_NOTIFY_ME_IMMEDIATELY_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_NOTIFY_ME_IMMEDIATELY_FOR_TCC, value); }
		}

		public bool DetectLanguageForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DETECT_LANGUAGE_FOR_TCC, false); }
			set { _SetBool(_TransConstants.CONST_DETECT_LANGUAGE_FOR_TCC, value); }
		}

		public bool DisplaySourceColumnForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DISPLAY_SOURCE_COLUMN_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_DISPLAY_SOURCE_COLUMN_FOR_TCC, value); }
		}

		public bool DisplayTargetColumnForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DISPLAY_TARGET_COLUMN_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_DISPLAY_TARGET_COLUMN_FOR_TCC, value); }
		}

		public bool DisplayFormalityColumnForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DISPLAY_FORMALITY_COLUMN_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_DISPLAY_FORMALITY_COLUMN_FOR_TCC, value); }
		}

		public bool DisplayAllowAlternateTranslationsColumnForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DISPLAY_ALLOW_ALTERNATE_TRANSLATION_COLUMN_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_DISPLAY_ALLOW_ALTERNATE_TRANSLATION_COLUMN_FOR_TCC, value); }
		}

		public bool DisplaySizeColumnForTCC
		{
			get { return _GetBool(_TransConstants.CONST_DISPLAY_SIZE_COLUMN_FOR_TCC, true); }
			set { _SetBool(_TransConstants.CONST_DISPLAY_SIZE_COLUMN_FOR_TCC, value); }
		}

		#endregion

		#region Private helpers

		/// <summary>Posts the activation package to Config.xml's ActivationURL and returns the reply.</summary>
		private Stream _SendActivationPackage(string pEmailAddress, string pActivationCode, bool pIsDelegate)
		{
			// ProductType, MachineId and LocalisationLanguageId are the current user's and this
			// machine's even for a delegate request; only the address and code come from the
			// arguments.
			Stream oPackage = new CTransXMLPacker().CreateActivatePackage(pEmailAddress, ProductType, pActivationCode, MachineId, LocalisationLanguageId, pIsDelegate);
			MemoryStream oBody = new MemoryStream();
			// Rewound so the copy starts at the first byte, whatever position the packer left the
			// stream at.
			oPackage.Position = 0;
			oPackage.CopyTo(oBody);
			using (WebClient oClient = new WebClient())
			{
				oClient.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
				// A new CTransConfig is read for each request instead of the one cached by
				// _GetConfig, so a configuration that cannot be read throws into the caller's
				// catch. UploadData throws WebException on HTTP errors; the reply bytes are
				// wrapped in a MemoryStream, so the stream outlives the disposed WebClient.
				return new MemoryStream(oClient.UploadData(new CTransConfig().ActivationURL, "POST", oBody.ToArray()));
			}
		}

		/// <summary>True when the reply has no error and says the product is active.</summary>
		private bool _ReadActivationReply(Stream pReply, ref EProductType pProductType, ref int pMailsSent, ref string pLicenseStart, ref int pErrorId, ref string pErrorMessage)
		{
			bool isActive = false;
			// Preset to CONST_ACTIVATION_FAILED before the reader runs.
			pErrorId = CONST_ACTIVATION_FAILED;
			new CTransXMLPacker().GetActivationResponseValues(pReply, ref isActive, ref pProductType, ref pMailsSent, ref pErrorId, ref pErrorMessage, ref pLicenseStart);
			// Example: error id 0 and active gives true; error id 0 and not active gives false
			// with -1; a server error id of 12 is kept and gives false whatever isActive says.
			if (pErrorId < 1 && isActive)
			{
				return true;
			}
			if (pErrorId < 1)
			{
				pErrorId = CONST_ACTIVATION_FAILED;
			}
			return false;
		}

		private XmlDocument _LoadUsers()
		{
			XmlDocument oDocument = new XmlDocument();
			string fileName = _GetUserFileName();
			if (File.Exists(fileName))
			{
				// XmlDocument.Load throws XmlException on a malformed file, and this method does
				// not catch it.
				oDocument.Load(fileName);
			}
			else
			{
				// A missing file gives an in-memory root only; the file is first written by
				// _SaveUsers.
				oDocument.AppendChild(oDocument.CreateElement(_TransConstants.CONST_REGISTERED_USER));
			}
			return oDocument;
		}

		private void _SaveUsers(XmlDocument pDocument)
		{
			string fileName = _GetUserFileName();
			// Creates the Talnolia folder on the first save; it does nothing when the folder
			// already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			pDocument.Save(fileName);
		}

		private string _GetUserFileName()
		{
			return Path.Combine(Path.Combine(CTransRegistry.GetFolderPath(), _TransConstants.CONST_TALNOLIA), _TransConstants.CONST_REGISTERED_USER + ".xml");
		}

		/// <summary>The user's entry, matched without regard to case; added (not activated) when pCreate is set.</summary>
		private XmlElement _GetUserElement(XmlDocument pDocument, string pEmailAddress, bool pCreate)
		{
			// Ordinal match ignoring letter case, so addresses that differ only in case share one
			// entry; the first match wins.
			foreach (XmlElement oUser in pDocument.DocumentElement.SelectNodes(_TransConstants.CONST_USER))
			{
				if (string.Equals(oUser.GetAttribute(_TransConstants.CONST_EMAIL_ADDRESS), pEmailAddress, StringComparison.OrdinalIgnoreCase))
				{
					return oUser;
				}
			}
			// A null or empty address is never added, so a caller asking for creation can still
			// get null.
			if (!pCreate || pEmailAddress == null || pEmailAddress == "")
			{
				return null;
			}
			XmlElement oNewUser = (XmlElement)pDocument.DocumentElement.AppendChild(pDocument.CreateElement(_TransConstants.CONST_USER));
			oNewUser.SetAttribute(_TransConstants.CONST_EMAIL_ADDRESS, pEmailAddress);
			oNewUser.SetAttribute(_TransConstants.CONST_IS_ACTIVATED_USER, "n");
			// The product is stored as the enum's integer text, the form ProductType and
			// GetProductType read back.
			oNewUser.SetAttribute(_TransConstants.CONST_PRODUCT_TYPE, ((int)EProductType.LIGHT).ToString());
			return oNewUser;
		}

		private XmlElement _GetDelegateElement(XmlDocument pDocument, string pEmailAddress)
		{
			// Delegates are looked up only under the current user's entry.
			XmlElement oUser = _GetUserElement(pDocument, _EmailAddress, false);
			if (oUser == null || pEmailAddress == null)
			{
				return null;
			}
			foreach (XmlElement oDelegate in oUser.SelectNodes(_TransConstants.CONST_DELEGATES + "/" + _TransConstants.CONST_DELEGATE))
			{
				if (string.Equals(oDelegate.GetAttribute(_TransConstants.CONST_EMAIL_ADDRESS), pEmailAddress.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return oDelegate;
				}
			}
			return null;
		}

		private void _SetUserAttribute(string pName, string pValue)
		{
			if (_EmailAddress == "")
			{
				return;
			}
			XmlDocument oDocument = _LoadUsers();
			_GetUserElement(oDocument, _EmailAddress, true).SetAttribute(pName, pValue);
			_SaveUsers(oDocument);
		}

		/// <summary>The latest monthly anniversary of the activation date that is not after now.</summary>
		private static DateTime _GetPeriodStart(DateTime pActivationDate)
		{
			DateTime now = DateTime.Now;
			// MinValue (no licence start) and a future date are returned unchanged; with a future
			// start every last-sent stamp falls before it, so UsageCount gives 0.
			if (pActivationDate == DateTime.MinValue || pActivationDate > now)
			{
				return pActivationDate;
			}
			// Example: activated on day 20, now day 10 two months later: months is 2, day 20 of
			// this month is after now, so the start steps back to day 20 of last month. AddMonths
			// clamps day 31 to the end of a shorter month.
			int months = (now.Year - pActivationDate.Year) * 12 + now.Month - pActivationDate.Month;
			DateTime start = pActivationDate.AddMonths(months);
			return start > now ? pActivationDate.AddMonths(months - 1) : start;
		}

		/// <summary>The "M/D/YYYY|H:M:S" form the registry store and the activation reply use.</summary>
		private static string _DateTimeToString(DateTime pDateTime)
		{
			// No zero padding: 9:05:07 on day 3 of month 4 gives "4/3/<year>|9:5:7", which
			// _StringToDateTime reads back.
			return pDateTime.Month + "/" + pDateTime.Day + "/" + pDateTime.Year + "|" + pDateTime.Hour + ":" + pDateTime.Minute + ":" + pDateTime.Second;
		}

		private static DateTime _StringToDateTime(string pValue, DateTime pDefault)
		{
			// Example: "" splits into one date part and fails the length check, giving the
			// default; a value with no '|' gets midnight. Out-of-range numbers such as month 13
			// pass the parse and reach the DateTime constructor, which throws
			// ArgumentOutOfRangeException.
			string[] parts = pValue.Split('|');
			string[] date = parts[0].Split('/');
			string[] time = parts.Length > 1 ? parts[1].Split(':') : new string[] { "0", "0", "0" };
			int month, day, year, hour, minute, second;
			if (date.Length != 3 || time.Length != 3 || !int.TryParse(date[0], out month) || !int.TryParse(date[1], out day)
				|| !int.TryParse(date[2], out year) || !int.TryParse(time[0], out hour) || !int.TryParse(time[1], out minute)
				|| !int.TryParse(time[2], out second))
			{
				return pDefault;
			}
			return new DateTime(year, month, day, hour, minute, second);
		}

		private CTransUserRegistry _Registry
		{
			get
			{
				// Created on first use, so instances that only touch the user file never open the
				// registry store.
				if (_UserRegistry == null)
				{
					_UserRegistry = new CTransUserRegistry();
				}
				return _UserRegistry;
			}
		}

		private string _GetString(string pKey, string pDefault)
		{
			// With no address the default is returned without touching the registry.
			if (_EmailAddress == "")
			{
				return pDefault;
			}
			string value = "";
			_Registry.GetRegistry(_EmailAddress, pKey, ref value, pDefault);
			return value;
		}

		private void _SetString(string pKey, string pValue)
		{
			if (_EmailAddress != "")
			{
				// A null value is stored as "".
				_Registry.SetRegistry(_EmailAddress, pKey, pValue == null ? "" : pValue);
			}
		}

		private bool _GetBool(string pKey, bool pDefault)
		{
			if (_EmailAddress == "")
			{
				return pDefault;
			}
			bool value = false;
			_Registry.GetRegistry(_EmailAddress, pKey, ref value, pDefault);
			return value;
		}

		private void _SetBool(string pKey, bool pValue)
		{
			if (_EmailAddress != "")
			{
				_Registry.SetRegistry(_EmailAddress, pKey, pValue);
			}
		}

		private int _GetInt(string pKey, int pDefault)
		{
			if (_EmailAddress == "")
			{
				return pDefault;
			}
			int value = 0;
			_Registry.GetRegistry(_EmailAddress, pKey, ref value, pDefault);
			return value;
		}

		private void _SetInt(string pKey, int pValue)
		{
			if (_EmailAddress != "")
			{
				_Registry.SetRegistry(_EmailAddress, pKey, pValue);
			}
		}

		/// <summary>Config.xml, read once for the defaults of new preferences; null when it cannot be read.</summary>
		private CTransConfig _GetConfig()
		{
			if (!_ConfigRead)
			{
				// Set before the attempt, so a failing read is logged once and later defaults fall
				// back to built-in values without retrying.
				_ConfigRead = true;
				try
				{
					_Config = new CTransConfig();
				}
				catch (Exception oException)
				{
					CTransEvents.Log(this, EventLogEntryType.Warning, oException);
				}
			}
			return _Config;
		}

		private string _DefaultSourceLanguage()
		{
			CTransConfig oConfig = _GetConfig();
			// No configuration, or an empty source language, falls back to CONST_CODE_FOR_ENGLISH.
			return oConfig == null || oConfig.SourceLanguage == "" ? _TransConstants.CONST_CODE_FOR_ENGLISH : oConfig.SourceLanguage;
		}

		private string _DefaultTargetLanguage()
		{
			CTransConfig oConfig = _GetConfig();
			// No configuration, or an empty target language, falls back to the literal code
			// "0x040C".
			return oConfig == null || oConfig.TargetLanguage == "" ? "0x040C" : oConfig.TargetLanguage;
		}

		private bool _DefaultFormality()
		{
			CTransConfig oConfig = _GetConfig();
			// Compared lower-cased, so any letter case of "true" counts; other text or no
			// configuration gives false.
			return oConfig != null && oConfig.Formality.ToLower() == "true";
		}

		private bool _DefaultMultiMode()
		{
			CTransConfig oConfig = _GetConfig();
			return oConfig != null && oConfig.AllowAlternateTranslation.ToLower() == "true";
		}

		private string _DefaultDictionaryProfile()
		{
			CTransConfig oConfig = _GetConfig();
			// With no configuration the profile is "".
			return oConfig == null ? "" : oConfig.DictionaryProfile;
		}

		#endregion
	}
}
