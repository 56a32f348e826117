/*
 * Holds the fixed names this client uses as HTTP header fields, request and settings keys and
 * registry value names, plus a few numeric defaults, locale code strings and the settings given to
 * the Chilkat cipher. Only the four header names are const and so reachable through the type
 * itself. Every other value is a public instance field, so callers must create a CTransConstants,
 * as CTransEncryption does in its constructor, and each new instance starts from these initial
 * values. Nothing here does work; the values matter only where other code matches them exactly.
 */
using System;

namespace Talnolia.TransClient.ALI
{
	/// <summary>
	/// Summary description for CTransConstants.
	/// </summary>
	internal class CTransConstants
	{
        #region Constants Declaration
        #region HTTP Header fileds
		
		/// <summary>
		/// HTTP Header field used to transmit validation codeess to Central site
		/// </summary>
		public const string CONST_TRANS_VALIDATIONCODE_HEADERFIELD="x-trans-validationcode"; 
		
		/// <summary>
		/// HTTP Header field used to transmit E-Mail address to Central site
		/// </summary>
		public const string CONST_TRANS_VALIDATIONCODE_EMAILADDRESS="x-trans-emailaddress";
		
		
        /// <summary>
        /// HTTP Header filed used for EML messges sent from Central site
        /// </summary>
		public const string CONST_TRANS_CENTRALSITE_HEADER="x-from-trans";
		
        /// <summary>
        /// HTTP Body seperator is used to seperate Encrypted body and distionary content while delegate validation
        /// </summary>
		public const string CONST_TRANS_BODYSEPERATOR="<#TRANS_ENCRIPTED#>";

        #endregion

		#region Start Tag Of Constants
		/// <summary>
		/// These are instance fields, not constants, so each is read through an object. Because
		/// they are not readonly, any holder of that object can reassign one, and the change
		/// affects only that object. Code that compares these strings exactly depends on their
		/// spelling and case; for example, "localizationID" starts in lower case, unlike its
		/// neighbours.
		/// </summary>
		public string CONST_REGISTERED_USER="RegisteredUser";
		public string CONST_USER="User";
		public string CONST_TALNOLIA_REQUEST = "TalnoliaRequest";
		public string CONST_HEADER="Header";
		public string CONST_EMAIL_ADDRESS="EMailAddress";
		public string CONST_DELEGATE="Delegate";
		public string CONST_PRODUCT_TYPE="ProductType";
		public string CONST_REQUEST_TYPE="RequestType";
		public string CONST_ACTIVATION_CODE="ActivationCode";
		public string CONST_MACHINE_ID="MachineID";
		/// <summary>
		/// The key written is the value, not the field name: this field holds "UserDateTime", so
		/// search by value when tracing where a key is used.
		/// </summary>
		public string CONST_CLIENT_SUBMITED_DATETIME="UserDateTime";
		public string CONST_LOCALISATION_ID="localizationID";
		public string CONST_DIRECTORY="Directory";
		public string CONST_FILE_TYPE="FileType";
		public string CONST_FILE="File";
		public string CONST_URL="URLString";
		public string CONST_ACTIVATION_DATE="ActivationDate";
		public string CONST_LAST_SENT_MAIL="LastSentMail";
		public string CONST_TIMES_MAIL_SENT="TimesMailSent";
		public string CONST_SUBSCRIBED_LANGUAGE="SubscribedLanguage";
		public string CONST_SOURCE_LANGUAGE="SourceLanguage";
		public string CONST_TARGET_LANGUAGE="TargetLanguage";
		public string CONST_ERROR_ID="ErrorId";
		public string CONST_ERROR_MESSAGE="ErrorMessage";
		public string CONST_ERROR="Error";
		public string CONST_USD_ENTRY_MODE="UsdEntryMode";
		public string CONST_USD_FILE_PATH="UsdFilePath";
		public string CONST_USD_DIRTY="UsdDirty";
        
		//Registry Const
		public string CONST_MULTI_MODE_TRANSLATION_FOR_OUTLOOK="MultimodeTranslationForOutlook";
		/// <summary>
		/// Per-host settings come in parallel sets for Outlook, Word and Internet Explorer. Outlook
		/// has no target-language entry in this group, while Word and Internet Explorer do.
		/// </summary>
		public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_OUTLOOK="TranslationServiceRequiredForOutlook";
		public string CONST_FORMALITY_FOR_OUTLOOK="FormalityForOutlook";
		public string CONST_SOURCE_LANGUAGE_FOR_OUTLOOK="SourceLanguageForOutlook";
		public string CONST_MULTI_MODE_TRANSLATION_FOR_WORD="MultimodeTranslationForWord";
		public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_WORD="TranslationServiceRequiredForWord";
		public string CONST_FORMALITY_FOR_WORD="FormalityForWord";
		public string CONST_SOURCE_LANGUAGE_FOR_WORD="SourceLanguageForWord";
		public string CONST_TARGET_LANGUAGE_FOR_WORD="TargetLanguageForWord";
		public string CONST_MULTI_MODE_TRANSLATION_FOR_INTERNET_EXPLORER="MultimodeTranslationForInternetExplorer";
		public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_INTERNET_EXPLORER="TranslationServiceRequiredForInternetExplorer";
		public string CONST_FORMALITY_FOR_INTERNET_EXPLORER="FormalityForInternetExplorer";
		public string CONST_SOURCE_LANGUAGE_FOR_INTERNET_EXPLORER="SourceLanguageForInternetExplorer";
		public string CONST_TARGET_LANGUAGE_FOR_INTERNET_EXPLORER="TargetLanguageForInternetExplorer";
		public string CONST_AUTOMATICALLY_TRANSLATE_RECEIVED_EMAILS="AutomaticallyTranslateReceivedEmails";
		public string CONST_REVIEW_NEW_MESSAGE_BLOCK="ReviewNewMessageBlock";
        public string CONST_DICTIONARY_PROFILE_FOR_OUTLOOK = "DictionaryProfileForOutlook";
        public string CONST_DICTIONARY_PROFILE_FOR_WORD = "DictionaryProfileForWord";
        public string CONST_DICTIONARY_PROFILE_FOR_INTERNET_EXPLORER = "DictionaryProfileForInternetExplorer";
        public string CONST_DICTIONARY_PROFILE_FOR_ATTACHMENT = "DictionaryProfileForAttachment";
        public string CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = "MaximumSizeOfWordDocument";
        /// <summary>
        /// The CONST_VALUE_ integers are numbers, not key names, and each holds 1000. They pair by
        /// name with the key strings beside them, for example
        /// CONST_VALUE_MAXIMUM_SIZE_OF_SENT_MAILS with CONST_MAXIMUM_SIZE_OF_SENT_MAILS.
        /// </summary>
        public int CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = 1000;
        public int CONST_VALUE_MAXIMUM_SIZE_OF_RECEIVED_MAILS = 1000;
        public int CONST_VALUE_MAXIMUM_SIZE_OF_SENT_MAILS = 1000;
        public int CONST_VALUE_SIZE_OF_ATTACHMENT = 1000;
        public string CONST_MAXIMUM_SIZE_OF_SENT_MAILS = "MaximumSizeOfSentMails";
        public string CONST_MAXIMUM_SIZE_OF_RECEIVED_MAILS = "MaximumSizeOfReceivedMails";
        public string CONST_ALLOW_ALTERNATE_TRANSLATION_FOR_ATTACHMENTS = "AllowAlternateTranslationForAttachments";
        public string CONST_SIZE_OF_ATTACHMENT = "SizeOfTheAttachment";
        public string CONST_IS_DELEGATE = "IsDelegate";
        public string CONST_TRANSLATE_ATTACHMENTS = "TranslateAttachments";
        public string CONST_TRANSLATE_SUBJECT = "TranslateSubject";
        public string CONST_TRANS_SELECTED_DOMAIN = "TransSelectedDomain";
        /// <summary>
        /// This value does not follow its field name: CONST_CORP_SELECTED_DOMAIN is stored as
        /// "TransCorpDomain".
        /// </summary>
        public string CONST_CORP_SELECTED_DOMAIN = "TransCorpDomain";
        public string CONST_JOB_STATUS_INTERVAL = "JobStatusInterval";
        public string CONST_DICTIONARY_DOWNLOAD_INTERVAL = "DictionaryDownloadInterval";
        public string CONST_SOFTWARE_INSTALL_INTERVAL = "SoftWareInstallInterval";
        public string CONST_HOURS_MINUTES_SECONDS = "HourMinutesSeconds";
		
		public string CONST_LANGUAGES="Languages";												
		public string CONST_LANGUAGE="Language";																
		public string CONST_LOCALE="Locale";													
		/// <summary>
		/// CONST_SOURCE_LANGUAGE_ID holds "CultureInfo", so that is the key actually used, whatever
		/// the field name suggests.
		/// </summary>
		public string CONST_SOURCE_LANGUAGE_ID="CultureInfo";												
		public string CONST_TARGET_LANGUAGE_IDS="TargetIds";										
		public string CONST_LOCALISED_LANGUAGE_NAME="LocalisedLanguageName";								
		public string CONST_LOCALISED_LANGUAGE_ID="LocalisationLanguageId";
		public string CONST_HOURS_DAYS_WEEKS_INSTALL_SOFTWARE = "HDWInstallSoftware";
		public string CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY = "HDWInstallDictionary";

		/// <summary>
		/// The codes are kept as text in hexadecimal notation with a 0x prefix and four upper-case
		/// digits. To match one as text, a caller holding an integer must format it the same way,
		/// for example "0x040C", not "0x40c".
		/// </summary>
		public string CONST_CODE_FOR_ENGLISH="0x0809";
		public string CONST_CODE_FOR_FRENCH="0x040C";
		public string CONST_CODE_FOR_GERMAN="0x0407";
		public string CONST_CODE_FOR_ITALIAN="0x0410";
		public string CONST_CODE_FOR_SPANISH="0x0C0A";
		public string CONST_CODE_FOR_PORTUGUESE="0x0816";
		
		public string CONST_ASSEMBLY_NAME="Talnolia.AddIn.Common";


		//For Encryption & Decrypton
		public string CONST_PASSWORD="<ENCRYPTION_PASSWORD>";
		/// <summary>
		/// CTransEncryption turns CONST_PASSWORD into its secret key at one byte per character and
		/// passes CONST_UNLOCK_COMPONENT to Crypt2.UnlockComponent. Changing the password string
		/// changes the key for all data, so files already written with the old key would no longer
		/// decrypt.
		/// </summary>
		public string CONST_UNLOCK_COMPONENT="<CHILKAT_UNLOCK_CODE>";
		/// <summary>
		/// This name is assigned to Crypt2.CryptAlgorithm before every CTransEncryption operation,
		/// so encryption and decryption in that class always agree on it.
		/// </summary>
		public string CONST_CRYPT_ALGORITHM="rijndael";
        public string CONST_TALNOLIA = "Talnolia";
		#endregion

		#region For CentralSite Settings				
		public string CONST_PRODUCT="Product";
		public string CONST_PRODUCT_INFORMATION="ProductInformation";
		#endregion

		#region For CentralSite/Website
		public string CONST_BODY_START_TAG="BodyStartMarkertag";
		public string CONST_BODY_END_TAG="BodyEndMarkertag";
		#endregion
        #region Finishing Constants

        /// <summary>
        /// These limit and counter names are plain strings that code compares as given, so the
        /// capital "OF" in "TotalNoOFWordRestriction" is part of the key.
        /// </summary>
        public string CONST_CENTRALSITE_MAIL_ID = "CentralSiteMailId";   
        public string CONST_MAIL_BODY_SIZE_RESTRICTION = "MailBodySizeRestriction";
        public string CONST_NUMBER_OF_WORD_RESTRICTION = "TotalNoOFWordRestriction";
        public string CONST_TOTAL_ATTACHMENT_SIZE = "TotalAttachmentSize";
        public string CONST_TOTAL_ATTACHMENT_COUNT = "TotalAttachmentCount";
        public string CONST_NUMBER_OF_TRANS_RECIPIENT = "TotalNumberOfTransRecipient";
        public string CONST_MAILS_PER_MONTH = "MailsPerMonth";
        public string CONST_TEMP_REGISTER_REQUEST_COUNT = "TempRegisterRequestCount";
        #endregion
        #region OUTLOOK CENTRALSITE CONSTANTS
        /// <summary>
        /// TRANS: BOOKMARK NAME
        /// </summary>
        public string CONST_BOOKMARK_NAME = "BookMark";
        
        /// <summary>
        /// TRANS: DOCUMENT NAME
        /// </summary>
        public string CONST_DOCUMENT_NAME = "Document";
        /// <summary>
        /// TRANS: GUID STRING
        /// </summary>
        public string CONST_GUID_STRING = "GuidString";
        /// <summary>
        /// TRANS: JOB
        /// </summary>
        public string CONST_JOB = "Job";
        /// <summary>
        /// TRANS: JOBS
        /// </summary>
        public string CONST_JOBS = "Jobs";
        /// <summary>
        /// TRANS: DELEGATES
        /// </summary>
        public string CONST_DELEGATES = "Delegates";
        /// <summary>
        /// TRANS: COMPLETED
        /// </summary>
        public string CONST_IS_COMPLETED = "IsCompleted";
        public string CONST_IS_PRODUCT_ACTIVE = "IsProductActive";
        public string CONST_NUMBER_OF_MAILS_SENT = "NumberOfMailsSent";
        public string CONST_LICENSE_START_DATE = "LicenseStartDate";
        public string CONST_DICTIONARY_PROFILE = "DictionaryProfile";
        #endregion
        #endregion
    }
}
