/*
 * Holds the shared compile-time constants for the add-ins: version strings, field and setting
 * names, locale ids in numeric and text form, registry value names, Office command bar tags, email
 * header names and message body markers. Nothing here executes, and every member is a const, so C#
 * copies each value into any assembly that uses it at build time. A change here only reaches that
 * assembly after it is rebuilt. Several values must stay in step with a partner: each LCID integer
 * with its hex string, most menu bar tags with a toolbar tag, and the version strings with each
 * other.
 */
using System;

namespace Talnolia.Common
{
	/// <summary>
	/// Summary description for CTransConstants.
	/// </summary>
	public class CTransConstants
	{
		#region   VERSION_NUMBER

		/// <summary>
		/// Holds the same text as the Pro display version below; they are separate literals, so a
		/// release needs both edited or they drift apart.
		/// </summary>
		public const string CONST_PRODUCT_VERSION		= "2.1.9";

        public const string CONST_PRO_DISPLAY_VERSION = "2.1.9";
        /// <summary>
        /// Carries its own label and number, independent of the two Pro version strings above.
        /// </summary>
        public const string CONST_CORP_DISPLAY_VERSION = "Corp 2.0.0";

        /// <summary>
        /// Kept as strings rather than System.Version, so ordinal string comparison would sort
        /// "10.0" before "2.0"; parse them before comparing versions.
        /// </summary>
        public const string CONST_MSG_ARCH_VERSION = "1.1";
        public const string CONST_MSG_ENCRYPT_VERSION = "2.0";
        
		#endregion	VERSION_NUMBER

		#region   STRING

		public const string CONST_EMPTY_STRING			= "";
        /// <summary>
        /// Booleans are written as single lowercase letters; an ordinal comparison treats "Y" as
        /// neither yes nor no.
        /// </summary>
        public const string CONST_BOOLEAN_YES = "y";
        public const string CONST_BOOLEAN_NO = "n";

        /// <summary>
        /// The values from here on are literal names; if one is used to find data written earlier,
        /// changing its text breaks the match, while renaming the constant itself is harmless.
        /// </summary>
        public const string CONST_REGISTERED_USER	  = "RegisteredUser";
		public const string CONST_USER				  = "User";
		public const string CONST_IS_ACTIVATED_USER	  = "IsActivatedUser";
		public const string CONST_TALNOLIA_REQUEST = "TalnoliaRequest";
		public const string CONST_HEADER			  = "Header";
		public const string CONST_EMAIL_ADDRESS		  = "EMailAddress";
		public const string CONST_DELEGATE			  = "Delegate";
		public const string CONST_PRODUCT_TYPE		  = "ProductType";
		public const string CONST_REQUEST_TYPE		  = "RequestType";
		public const string CONST_ACTIVATION_CODE	  = "ActivationCode";
		public const string CONST_MACHINE_ID		  = "MachineID";
		/// <summary>
		/// The value "UserDateTime" does not match the constant's name, so search for the value
		/// when tracing where this field is read or written.
		/// </summary>
		public const string CONST_CLIENT_SUBMITED_DATETIME = "UserDateTime";
		/// <summary>
		/// Spelled with a lowercase l and a z, unlike the constant name; case-sensitive lookups
		/// must use this exact text.
		/// </summary>
		public const string CONST_LOCALISATION_ID	  = "localizationID";
		public const string CONST_DIRECTORY			  = "Directory";
		public const string CONST_FILE_TYPE			  = "FileType";
		public const string CONST_FILE				  = "File";
		public const string CONST_URL				  = "URLString";

        public const string CONST_ACTIVATION_DATE     = "ActivationDate";
        public const string CONST_LAST_SENT_MAIL      = "LastSentMail";
        public const string CONST_TIMES_MAIL_SENT     = "TimesMailSent";
        public const string CONST_SUBSCRIBED_LANGUAGE = "SubscribedLanguage";
        public const string CONST_SOURCE_LANGUAGE     = "SourceLanguage";
        public const string CONST_TARGET_LANGUAGE     = "TargetLanguage";


		public const string CONST_ERROR_ID			  = "ErrorId";
		public const string CONST_ERROR_MESSAGE		  = "ErrorMessage";
		public const string CONST_ERROR				  = "Error";
        

        public const string CONST_USD_ENTRY_MODE = "UsdEntryMode";
        public const string CONST_USD_FILE_PATH = "UsdFilePath";
        public const string CONST_USD_DIRTY = "UsdDirty";

        /// <summary>
        /// The value is the three-letter "PPT", not the spelled-out name.
        /// </summary>
        public const string CONST_PRODUCT_PACK_TYPE = "PPT";

        public const string CONST_MULTI_MODE_TRANSLATION_FOR_OUTLOOK = "MultimodeTranslationForOutlook";
        public const string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_OUTLOOK = "TranslationServiceRequiredForOutlook";
        public const string CONST_FORMALITY_FOR_OUTLOOK = "FormalityForOutlook";
        public const string CONST_SOURCE_LANGUAGE_FOR_OUTLOOK = "SourceLanguageForOutlook";

        public const string CONST_MULTI_MODE_TRANSLATION_FOR_WORD = "MultimodeTranslationForWord";
        public const string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_WORD = "TranslationServiceRequiredForWord";
        public const string CONST_FORMALITY_FOR_WORD = "FormalityForWord";
        public const string CONST_SOURCE_LANGUAGE_FOR_WORD = "SourceLanguageForWord";
        public const string CONST_TARGET_LANGUAGE_FOR_WORD = "TargetLanguageForWord";

        public const string CONST_MULTI_MODE_TRANSLATION_FOR_INTERNET_EXPLORER = "MultimodeTranslationForInternetExplorer";
        public const string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_INTERNET_EXPLORER = "TranslationServiceRequiredForInternetExplorer";
        public const string CONST_FORMALITY_FOR_INTERNET_EXPLORER = "FormalityForInternetExplorer";
        public const string CONST_SOURCE_LANGUAGE_FOR_INTERNET_EXPLORER = "SourceLanguageForInternetExplorer";
        public const string CONST_TARGET_LANGUAGE_FOR_INTERNET_EXPLORER = "TargetLanguageForInternetExplorer";
        
        public const string CONST_AUTOMATICALLY_TRANSLATE_RECEIVED_EMAILS = "AutomaticallyTranslateReceivedEmails";
        public const string CONST_REVIEW_NEW_MESSAGE_BLOCK = "ReviewNewMessageBlock";

        public const string CONST_DICTIONARY_PROFILE_FOR_OUTLOOK = "DictionaryProfileForOutlook";
		public const string CONST_DICTIONARY_PROFILE_FOR_WORD = "DictionaryProfileForWord";
		public const string CONST_DICTIONARY_PROFILE_FOR_INTERNET_EXPLORER = "DictionaryProfileForInternetExplorer";
		public const string CONST_DICTIONARY_PROFILE_FOR_ATTACHMENT = "DictionaryProfileForAttachment";

        public const string CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = "MaximumSizeOfWordDocument";
        /// <summary>
        /// The numeric default sits beside its string name; this and the three size defaults below
        /// all equal 1000 but are separate constants, so each can change alone.
        /// </summary>
        public const int CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = 1000;

        public const int CONST_VALUE_MAXIMUM_SIZE_OF_RECEIVED_MAILS = 1000;
        public const int CONST_VALUE_MAXIMUM_SIZE_OF_SENT_MAILS = 1000;
        /// <summary>
        /// Its name key below is "SizeOfTheAttachment", worded differently from this constant.
        /// </summary>
        public const int CONST_VALUE_SIZE_OF_ATTACHMENT = 1000;

        /// <summary>
        /// Sent comes before received here, the reverse of the numeric defaults above; pair them by
        /// name, not by position.
        /// </summary>
        public const string CONST_MAXIMUM_SIZE_OF_SENT_MAILS = "MaximumSizeOfSentMails";
        public const string CONST_MAXIMUM_SIZE_OF_RECEIVED_MAILS = "MaximumSizeOfReceivedMails";

        public const string CONST_ALLOW_ALTERNATE_TRANSLATION_FOR_ATTACHMENTS = "AllowAlternateTranslationForAttachments";
        public const string CONST_SIZE_OF_ATTACHMENT = "SizeOfTheAttachment";
        
		public const string CONST_IS_DELEGATE = "IsDelegate";

		public const string CONST_TRANSLATE_ATTACHMENTS = "TranslateAttachments";
		public const string CONST_TRANSLATE_SUBJECT = "TranslateSubject";
        
        public const string CONST_TRANS_SELECTED_DOMAIN	= "TransSelectedDomain";
        /// <summary>
        /// The value "TransCorpDomain" differs from the constant name.
        /// </summary>
        public const string CONST_CORP_SELECTED_DOMAIN	= "TransCorpDomain";
		public const string CONST_JOB_STATUS_INTERVAL   = "JobStatusInterval";
		public const string CONST_DICTIONARY_DOWNLOAD_INTERVAL   = "DictionaryDownloadInterval";
		/// <summary>
		/// The capital W in "SoftWare" is part of the value.
		/// </summary>
		public const string CONST_SOFTWARE_INSTALL_INTERVAL   = "SoftWareInstallInterval";
		/// <summary>
		/// The value is "HourMinutesSeconds", with a singular Hour.
		/// </summary>
		public const string CONST_HOURS_MINUTES_SECONDS      = "HourMinutesSeconds";
		public const string CONST_LANGUAGES           = "Languages";
		public const string CONST_LANGUAGE           = "Language";
		public const string CONST_LOCALE           = "Locale";
		/// <summary>
		/// The source language id is stored under the name "CultureInfo", which is not derived from
		/// the constant's name.
		/// </summary>
		public const string CONST_SOURCE_LANGUAGE_ID           = "CultureInfo";
		public const string CONST_TARGET_LANGUAGE_IDS           = "TargetIds";
		public const string CONST_LOCALISED_LANGUAGE_NAME = "LocalisedLanguageName";
		public const string CONST_LOCALISED_LANGUAGE_ID = "LocalisationLanguageId";

		public const string CONST_HOURS_DAYS_WEEKS_INSTALL_SOFTWARE = "HDWInstallSoftware";
		public const string CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY = "HDWInstallDictionary";

		//Corp Constants
		public const string CONST_SELECTED_TEXT_COUNT = "Talnolia_Count";
		/// <summary>
		/// Values in this group share the "Talnolia_" prefix and are distinct from the unprefixed
		/// names above; this one is not "TranslateText".
		/// </summary>
		public const string CONST_TRANSLATE_TEXT = "Talnolia_TranslateText";
		
		public const string CONST_DO_NOT_TRANSLATE = "Talnolia_DNT";
		public const string CONST_DO_NOT_TRANSLATE_COUNT = "Talnolia_DntCount";
		public const string CONST_TRANSLATED_TEXT_COUNT  = "Talnolia_TranslateTextCount";
		public const string CONST_TRANSLATED_TEXT = "Talnolia_TranslatedText";
		public const string CONST_MSD_DICTIONARY = "Talnolia_MSD";
		
		#endregion	STRING

		#region    LCID

		/// <summary>
		/// Windows LCID values: 0x0001 and 0x0004 carry only a primary language with no sublanguage
		/// bits, while most others, such as 0x0409, also encode a region. Comparing a full locale
		/// with the neutral ones therefore needs the primary-language bits, e.g. 0x0401 &amp; 0x3FF
		/// gives 0x0001.
		/// </summary>
		public const int LCID_ARABIC				  = 0x0001;
		public const int LCID_CHINESE_SIMPLIFIED	  = 0x0004;
		public const int LCID_CHINESE_TRADITIONAL	  = 0x7C04;
		public const int LCID_CHINESE_CHINA			  = 0x0804;
		public const int LCID_DUTCH					  = 0x0413;
		/// <summary>
		/// LCID_ENGLISH is 0x0809, a different value from LCID_ENGLISH_US at 0x0409, so the two
		/// never compare equal.
		/// </summary>
		public const int LCID_ENGLISH				  = 0x0809;
		public const int LCID_ENGLISH_US			  = 0x0409;
		public const int LCID_FRENCH				  = 0x040c;
		public const int LCID_GERMAN				  = 0x0407;
		public const int LCID_GREEK					  = 0x0408;
		public const int LCID_ITALIAN				  = 0x0410;
		public const int LCID_JAPANESE				  = 0x0411;
		public const int LCID_KOREAN				  = 0x0412;
		public const int LCID_PORTUGUESE		      = 0x0816;
		public const int LCID_PORTUGUESE_BRAZIL       = 0x0416;
		public const int LCID_RUSSIAN				  = 0x0419;
		public const int LCID_SPANISH			      = 0x0C0A;
		public const int LCID_SWEDISH				  = 0x041d;

		/// <summary>
		/// Hex text copies of the LCID integers above; edit them together.
		/// Convert.ToInt32("0x040C", 16) accepts the 0x prefix and yields 1036, equal to
		/// LCID_FRENCH, whereas int.Parse with NumberStyles.HexNumber rejects the prefix.
		/// </summary>
		public const string CONST_CODE_FOR_ARABIC				= "0x0001";
		public const string CONST_CODE_FOR_CHINESE_SIMPLIFIED	= "0x0004";
		public const string CONST_CODE_FOR_CHINESE_TRADITIONAL	= "0x7C04";
		public const string CONST_CODE_FOR_CHINESE_CHINA		= "0x0804";
		public const string CONST_CODE_FOR_DUTCH				= "0x0413";
		public const string CONST_CODE_FOR_ENGLISH				= "0x0809";
		public const string CONST_CODE_FOR_ENGLISH_US			= "0x0409";
		/// <summary>
		/// Written with uppercase hex letters, unlike the literal 0x040c above; the numeric values
		/// agree, but an ordinal text comparison of "0x040C" with "0x040c" fails. The Swedish pair
		/// differs the same way.
		/// </summary>
		public const string CONST_CODE_FOR_FRENCH				= "0x040C";
		public const string CONST_CODE_FOR_GERMAN				= "0x0407";
		public const string CONST_CODE_FOR_GREEK				= "0x0408";
		public const string CONST_CODE_FOR_ITALIAN				= "0x0410";
		public const string CONST_CODE_FOR_JAPANESE				= "0x0411";
		public const string CONST_CODE_FOR_KOREAN				= "0x0412";
		public const string CONST_CODE_FOR_PORTUGUESE			= "0x0816";
		public const string CONST_CODE_FOR_PORTUGUESE_BRAZIL	= "0x0416";
		public const string CONST_CODE_FOR_RUSSIAN				= "0x0419";
		public const string CONST_CODE_FOR_SPANISH				= "0x0C0A";
		public const string CONST_CODE_FOR_SWEDISH				= "0x041D";
		#endregion  LCID

        #region CHARACTER ENCODING

        /// <summary>
        /// "zh" is the ISO 639-1 code shared by simplified and traditional Chinese, so matching
        /// CultureInfo.TwoLetterISOLanguageName against it cannot tell the two apart; the LCIDs
        /// above can.
        /// </summary>
        public const string CONST_TWOLETTER_ISO_CODE_FOR_CHINESE = "zh";

        #endregion CHARACTER ENCODING						

		#region ENCRYPTION

		public const string CONST_ASSEMBLY_NAME = "Talnolia.AddIn.Common";
		public const string CONST_PASSWORD = "PASSWORD_PLACEHOLDER";
		public const string CONST_UNLOCK_COMPONENT = "UNLOCK_CODE_PLACEHOLDER";

		/// <summary>
		/// This is the lowercase name of the Rijndael block cipher, the algorithm standardised as
		/// AES; it is a name string, not a type.
		/// </summary>
		public const string CONST_CRYPT_ALGORITHM = "rijndael"; // Symmetric Algorithm      

		#endregion ENCRYPTION
		
		#region Reegistry Constants

		public const string CONST_TALNOLIA   = "Talnolia";
		public const string CONST_PRODUCT		= "Product";
		public const string CONST_PRODUCT_INFORMATION ="ProductInformation";
		/// <summary>
		/// Both marker values end in a lowercase "Markertag".
		/// </summary>
		public const string CONST_BODY_START_TAG = "BodyStartMarkertag";
		public const string CONST_BODY_END_TAG   = "BodyEndMarkertag";
		public const string CONST_CENTRALSITE_MAIL_ID = "CentralSiteMailId";
		public const string CONST_MAIL_BODY_SIZE_RESTRICTION = "MailBodySizeRestriction";
		/// <summary>
		/// The value is spelled "TotalNoOFWordRestriction", with a capital OF.
		/// </summary>
		public const string CONST_NUMBER_OF_WORD_RESTRICTION = "TotalNoOFWordRestriction";
		public const string CONST_TOTAL_ATTACHMENT_SIZE = "TotalAttachmentSize";
		public const string CONST_TOTAL_ATTACHMENT_COUNT = "TotalAttachmentCount";
		public const string CONST_NUMBER_OF_TRANS_RECIPIENT = "TotalNumberOfTransRecipient";
		public const string CONST_MAILS_PER_MONTH = "MailsPerMonth";
		public const string CONST_SIZE_OF_SENT_MAIL = "SizeOfSentMail";
		public const string CONST_SIZE_OF_RECEIVED_MAIL = "SizeOfReceivedMail";
		public const string CONST_TEMP_REGISTER_REQUEST_COUNT = "TempRegisterRequestCount";
		public const string CONST_BOOKMARK_NAME = "BookMark";
		public const string CONST_DOCUMENT_NAME = "Document";
		public const string CONST_GUID_STRING   = "GuidString";
		public const string CONST_JOB           = "Job";
		public const string CONST_JOBS          = "Jobs";
		public const string CONST_DELEGATES		= "Delegates";
		public const string CONST_IS_COMPLETED  = "IsCompleted";
		public const string CONST_IS_PRODUCT_ACTIVE  = "IsProductActive";
		public const string CONST_NUMBER_OF_MAILS_SENT  = "NumberOfMailsSent";
		public const string CONST_LICENSE_START_DATE   = "LicenseStartDate";
		public const string CONST_DICTIONARY_PROFILE   = "DictionaryProfile";
		public const string CONST_DICTIONARY_PROFILE_STANDARD   = "Standard";
		public const string CONST_DICTIONARY_PROFILE_TABLE   = "Profile";
		public const string CONST_DICTIONARY_PROFILE_NAME = "P_Name";
		public const string CONST_DICTIONARY_PROFILE_GUID = "P_GUID";
		
		#endregion Registry Constants

		#region MISC

		/// <summary>
		/// This is the event log name. The event helpers write under the source "TalnoliaPro",
		/// which is a different string.
		/// </summary>
		public const string CONST_EVENTLOG_NAME = "Translog";

		/// <summary>
		/// Contains a space, so it cannot stand in for the event source "TalnoliaPro" set in
		/// CTransEvents.Initialize.
		/// </summary>
		public const string CONST_PRODUCT_NAME   = "Talnolia Pro";

		#endregion MISC

		#region OfficeAddin

		/// <summary>
		/// Must match the Office main menu bar's name exactly, including the space and capitals.
		/// </summary>
		public const string CONST_OFFICE_MENUBAR_NAME = "Menu Bar";
		
		/// <summary>
		/// Tag values are matched as whole strings, and their prefixes vary from pair to pair, so
		/// always refer to the constant rather than retyping the text.
		/// </summary>
		public const string CONST_MENUBAR_CBP_DONOTTRANSLATE_TAG			= "TALNOLIA_MENUBAR_CBP_DONOTTRANSLATE_TAG";
		public const string CONST_MENUBAR_CBP_DICTIONARY_TAG				= "TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG";
		public const string CONST_MENUBAR_CBP_TOOLS_TAG						= "TALNOLIA_MENUBAR_CBP_TOOLS_TAG";
		public const string CONST_MENUBAR_CBP_VIEWTOOLBAR_TAG				= "TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG";
		
		public const string CONST_MENUBAR_CBB_DNT_THISINSTANCE_TAG			= "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG";
		public const string CONST_TOOLBAR_CBB_DNT_THISINSTANCE_TAG				= "QUALAVEL_CBB_DNT_THISINSTANCE_TAG";
		
		public const string CONST_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG			= "TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG";
		public const string CONST_TOOLBAR_CBB_DNT_ANYDOCUMENT_TAG				= "QUALAVEL_CBB_DNT_ANYDOCUMENT_TAG";

		public const string CONST_MENUBAR_CBB_DNT_HIGLIGHT_TAG				= "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";
		public const string CONST_TOOLBAR_CBB_DNT_HIGLIGHT_TAG				= "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";

		public const string CONST_MENUBAR_CBB_DNT_REMOVE_TAG				= "QUALAVEL_CBB_DNT_REMOVE_TAG";
		public const string CONST_TOOLBAR_CBB_DNT_REMOVE_TAG				= "QUALAVEL_CBB_DNT_REMOVE_TAG";
		
		public const string CONST_MENUBAR_CBB_TRANSLATE_TAG					= "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG";
		public const string CONST_TOOLBAR_CBB_TRANSLATE_TAG					= "QUALAVEL_CBB_TRANSLATE_TAG";
		
		public const string CONST_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG	= "TALNOLIA_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG";
		public const string CONST_TOOLBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG	= "QUALAVEL_CBB_SETLANGUAGEFORRECIPIENT_TAG";
		
		public const string CONST_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG = "TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
		public const string CONST_TOOLBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG = "QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";

		public const string CONST_MENUBAR_CBB_CUSTOMDICTIONARY_TAG			= "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG";
		public const string CONST_TOOLBAR_CBB_CUSTOMDICTIONARY_TAG			= "QUALAVEL_CBB_CUSTOMDICTIONARY_TAG";
		/// <summary>
		/// Has no toolbar partner, unlike the other commands here.
		/// </summary>
		public const string CONST_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG			= "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG";
		
		public const string CONST_MENUBAR_CBB_PROPERTIES_TAG				= "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG";
		public const string CONST_TOOLBAR_CBB_PROPERTIES_TAG				= "QUALAVEL_CBB_PROPERTIES_TAG";
		
		public const string CONST_MENUBAR_CBB_GETTING_STARTED_TAG			= "TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG";
		public const string CONST_TOOLBAR_CBB_GETTING_STARTED_TAG			= "QUALAVEL_CBB_GETTING_STARTED_TAG";
		
		public const string CONST_MENUBAR_CBB_HELP_TAG						= "TALNOLIA_MENUBAR_CBB_HELP_TAG";
		public const string CONST_TOOLBAR_CBB_HELP_TAG						= "QUALAVEL_CBB_HELP_TAG";
		
		public const string CONST_MENUBAR_CBB_ABOUT_TAG						= "TALNOLIA_MENUBAR_CBB_ABOUT_TAG";
		public const string CONST_TOOLBAR_CBB_ABOUT_TAG						= "QUALAVEL_CBB_ABOUT_TAG";


		#endregion OfficeAddin

        #region /* Delegate details are stored in Email pre-Header section */

        /// <summary>
        /// These are custom x- header names in lowercase; mail header names are case-insensitive,
        /// so reading them back should not depend on exact case.
        /// </summary>
        public const string CONST_EMAIL_HEADER_DRAFTS						= "x-drafts";
		public const string CONST_EMAIL_HEADER_EMAILADDRESS					= "x-trans-emailaddress";
        public const string CONST_EMAIL_HEADER_FROM_TRANS                   = "x-from-trans";
        public const string CONST_EMAIL_HEADER_LOCALEID                     = "x-localeid";
		public const string CONST_EMAIL_HEADER_PRODUCTTYPE					= "x-producttype";
		public const string CONST_EMAIL_HEADER_VALIDATIONCODE				= "x-trans-validationcode";
		/// <summary>
		/// No hyphen between trans and version here, unlike "x-trans-emailaddress" and
		/// "x-trans-validationcode".
		/// </summary>
		public const string CONST_EMAIL_HEADER_VERSION						= "x-transversion";

		#endregion /* Delegate details are stored in Email pre-Header section */


		#region * Talnolia Body Seperator *

		//Talnolia readable text is prefixed with the seperator tag
		public const string CONST_TALNOLIA_BODYSEPERATOR					= "<#TRANS_ENCRIPTED#>";
		/// <summary>
		/// Two begin/end marker pairs exist; a search for the marked section finds text written
		/// with either pair only if it tries both pairs.
		/// </summary>
		public const string CONST_TALNOLIA_BEGIN_TAG_V1                  = "******Start TALNOLIA******";
		public const string CONST_TALNOLIA_END_TAG_V1                    = "******End TALNOLIA******";

        /// <summary>
        /// These are plain English phrases, unlike the asterisk-fenced first pair, so they can also
        /// appear in ordinary message text.
        /// </summary>
        public const string CONST_TALNOLIA_BEGIN_TAG_V2                  = "Beginning of the original message";
        public const string CONST_TALNOLIA_END_TAG_V2                    = "End of the original message";

		#endregion

		#region Corp

		//Constants For Outlook Office Addin

		public const string CONST_OUTLOOK_MENUBAR_NAME = "Talnolia Outlook Menu";
		public const string CONST_OUTLOOK_TOOLBAR_NAME = "Talnolia Outlook Toolbar";
		public const string CONST_OUTLOOK_DUMMY_MENU = "Talnolia Outlook dummy menu";
		public const int    CONST_OUTLOOK_MENUBAR_HELP_ID	= 30010; // "Help" word id
		
		//Constants for Word Office Addin

		public const string CONST_TEMPLATE_NORMAL_DOT = "normal.dot";
		public const string CONST_TEMPLATE_TALNOLIA_DOT = "talnolia.dot";
		public const string CONST_WORD_MENUBAR_NAME = "Talnolia Word Menu";
		public const string CONST_WORD_TOOLBAR_NAME = "Talnolia Word Toolbar";
		public const string CONST_WORD_DUMMY_MENU = "Talnolia Word dummy menu";
		/// <summary>
		/// Same value as the Outlook Help id above.
		/// </summary>
		public const int   CONST_WORD_MENUBAR_HELP_ID		= 30010; // "Help" word id

		#endregion
	}
}
