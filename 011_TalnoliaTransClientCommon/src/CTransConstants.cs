/*
 * Holds a flat set of text names and a few integer sizes as public instance fields of one class,
 * so code reads them through an instance, for example new CTransConstants().CONST_USER. The fields
 * are neither const, static nor readonly, so every new instance starts with the values shown, but
 * any holder can reassign the fields of its own copy. Most names fall into groups that share a
 * suffix, and a few groups pair a text name with an int field of the same stem. No method is
 * declared; the class only supplies values.
 */
using System;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Because the members are instance fields and not compile-time constants, they cannot serve as
    /// case labels in a switch or as attribute arguments.
    /// </summary>
    public class CTransConstants
    {
        /// <summary>
        /// A field name and its text often differ, so anything that compares against these values
        /// must match the string itself, not the field name.
        /// </summary>
        public string CONST_REGISTERED_USER = "RegisteredUser";
        public string CONST_USER = "User";
        public string CONST_IS_ACTIVATED_USER = "IsActivatedUser";
        public string CONST_TALNOLIA_REQUEST = "TalnoliaRequest";
        public string CONST_HEADER = "Header";
        public string CONST_EMAIL_ADDRESS = "EMailAddress";
        public string CONST_DELEGATE = "Delegate";
        public string CONST_PRODUCT_TYPE = "ProductType";
        public string CONST_REQUEST_TYPE = "RequestType";
        public string CONST_ACTIVATION_CODE = "ActivationCode";
        public string CONST_MACHINE_ID = "MachineID";
        /// <summary>
        /// The text starts with a lower-case letter and spells localization with a z, unlike the
        /// field name, so a case-sensitive comparison against "LocalizationID" would not match it.
        /// </summary>
        public string CONST_LOCALISATION_ID = "localizationID";
        public string CONST_DIRECTORY = "Directory";
        public string CONST_FILE_TYPE = "FileType";
        public string CONST_FILE = "File";
        /// <summary>
        /// Holds "URLString", not "URL", so a lookup must use the full text.
        /// </summary>
        public string CONST_URL = "URLString";
        public string CONST_ACTIVATION_DATE = "ActivationDate";
        public string CONST_LAST_SENT_MAIL = "LastSentMail";
        public string CONST_TIMES_MAIL_SENT = "TimesMailSent";
        public string CONST_SUBSCRIBED_LANGUAGE = "SubscribedLanguage";
        public string CONST_SOURCE_LANGUAGE = "SourceLanguage";
        public string CONST_TARGET_LANGUAGE = "TargetLanguage";
        public string CONST_ERROR_ID = "ErrorId";
        public string CONST_ERROR_MESSAGE = "ErrorMessage";
        public string CONST_ERROR = "Error";
        public string CONST_USD_ENTRY_MODE = "UsdEntryMode";
        public string CONST_USD_FILE_PATH = "UsdFilePath";
        public string CONST_USD_DIRTY = "UsdDirty";
       
        public string CONST_MULTI_MODE_TRANSLATION_FOR_OUTLOOK = "MultimodeTranslationForOutlook";
        public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_OUTLOOK = "TranslationServiceRequiredForOutlook";
        public string CONST_FORMALITY_FOR_OUTLOOK = "FormalityForOutlook";
        public string CONST_SOURCE_LANGUAGE_FOR_OUTLOOK = "SourceLanguageForOutlook";
        public string CONST_SUPPRESS_ALERT_MESSAGES_FOR_OUTLOOK = "SuppressAlertMessagesForOutlook";


        public string CONST_MULTI_MODE_TRANSLATION_FOR_WORD = "MultimodeTranslationForWord";
        public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_WORD = "TranslationServiceRequiredForWord";
        public string CONST_FORMALITY_FOR_WORD = "FormalityForWord";
        public string CONST_SOURCE_LANGUAGE_FOR_WORD = "SourceLanguageForWord";
        public string CONST_TARGET_LANGUAGE_FOR_WORD = "TargetLanguageForWord";
        /// <summary>
        /// Paired by stem with the int on the next line; the text says WordDocument, and the TCC
        /// pair further down reuses that same WordDocument stem.
        /// </summary>
        public string CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = "MaximumSizeOfWordDocument";
        /// <summary>
        /// The int carries no unit in this class and is one tenth of the 10000 held by the TCC
        /// counterpart below.
        /// </summary>
        public int CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_WORD = 1000;
        public string CONST_DICTIONARY_PROFILE_FOR_WORD = "DictionaryProfileForWord";


        public string CONST_MULTI_MODE_TRANSLATION_FOR_TCC = "MultimodeTranslationForTCC";
        public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_TCC = "TranslationServiceRequiredForTCC";
        public string CONST_FORMALITY_FOR_TCC = "FormalityForTCC";
        public string CONST_SOURCE_LANGUAGE_FOR_TCC = "SourceLanguageForTCC";
        public string CONST_TARGET_LANGUAGE_FOR_TCC = "TargetLanguageForTCC";
        public string CONST_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_TCC = "MaximumSizeOfWordDocumentForTCC";
        /// <summary>
        /// Ten times the 1000 held for the other WordDocument name above.
        /// </summary>
        public int CONST_VALUE_MAXIMUM_SIZE_OF_THE_DOCUMENT_TO_BE_TRANSLATED_FOR_TCC = 10000;
        public string CONST_DICTIONARY_PROFILE_FOR_TCC = "DictionaryProfileForTCC";


        public string CONST_NOTIFY_ME_IMMEDIATELY_FOR_TCC = "NotifyMeImmediatelyForTCC";
        public string CONST_DETECT_LANGUAGE_FOR_TCC = "DetectLanguageForTCC";
        public string CONST_DISPLAY_SOURCE_COLUMN_FOR_TCC = "DisplaySourceColumnForTCC";
        public string CONST_DISPLAY_TARGET_COLUMN_FOR_TCC = "DisplayTargetColumnForTCC";
        public string CONST_DISPLAY_FORMALITY_COLUMN_FOR_TCC = "DisplayFormalityColumnForTCC";
        /// <summary>
        /// The text uses the plural AlternateTranslations while the field name is singular, so the
        /// text must be matched as written.
        /// </summary>
        public string CONST_DISPLAY_ALLOW_ALTERNATE_TRANSLATION_COLUMN_FOR_TCC = "DisplayAllowAlternateTranslationsColumnForTCC";
        public string CONST_DISPLAY_SIZE_COLUMN_FOR_TCC = "DisplaySizeColumnForTCC";



        public string CONST_MULTI_MODE_TRANSLATION_FOR_INTERNET_EXPLORER = "MultimodeTranslationForInternetExplorer";
        public string CONST_TRANSLATION_SERVICE_REQUIRED_FOR_INTERNET_EXPLORER = "TranslationServiceRequiredForInternetExplorer";
        public string CONST_FORMALITY_FOR_INTERNET_EXPLORER = "FormalityForInternetExplorer";
        public string CONST_SOURCE_LANGUAGE_FOR_INTERNET_EXPLORER = "SourceLanguageForInternetExplorer";
        public string CONST_TARGET_LANGUAGE_FOR_INTERNET_EXPLORER = "TargetLanguageForInternetExplorer";
        public string CONST_AUTOMATICALLY_TRANSLATE_RECEIVED_EMAILS = "AutomaticallyTranslateReceivedEmails";
        public string CONST_REVIEW_NEW_MESSAGE_BLOCK = "ReviewNewMessageBlock";
        /// <summary>
        /// The name for the Outlook dictionary profile sits among the Internet Explorer names, so
        /// grouping by block position does not always follow the suffix.
        /// </summary>
        public string CONST_DICTIONARY_PROFILE_FOR_OUTLOOK = "DictionaryProfileForOutlook";
        public string CONST_DICTIONARY_PROFILE_FOR_INTERNET_EXPLORER = "DictionaryProfileForInternetExplorer";
        public string CONST_DICTIONARY_PROFILE_FOR_ATTACHMENT = "DictionaryProfileForAttachment";

        /// <summary>
        /// The three ints share the value 1000 but are separate fields, so changing one on an
        /// instance leaves the other two unchanged.
        /// </summary>
        public int CONST_VALUE_MAXIMUM_SIZE_OF_RECEIVED_MAILS = 1000;
        public int CONST_VALUE_MAXIMUM_SIZE_OF_SENT_MAILS = 1000;
        public int CONST_VALUE_SIZE_OF_ATTACHMENT = 1000;


       
        public string CONST_MAXIMUM_SIZE_OF_SENT_MAILS = "MaximumSizeOfSentMails";
        public string CONST_MAXIMUM_SIZE_OF_RECEIVED_MAILS = "MaximumSizeOfReceivedMails";
        public string CONST_ALLOW_ALTERNATE_TRANSLATION_FOR_ATTACHMENTS = "AllowAlternateTranslationForAttachments";
        public string CONST_SIZE_OF_ATTACHMENT = "SizeOfTheAttachment";
        public string CONST_TRANSLATE_ATTACHMENTS = "TranslateAttachments";
        public string CONST_TRANSLATE_SUBJECT = "TranslateSubject";
        public string CONST_TRANS_SELECTED_DOMAIN = "TransSelectedDomain";
        /// <summary>
        /// The field says CORP_SELECTED_DOMAIN, but the text is "TransCorpDomain", without
        /// "Selected".
        /// </summary>
        public string CONST_CORP_SELECTED_DOMAIN = "TransCorpDomain";   

      
        public string CONST_JOB_STATUS_INTERVAL = "JobStatusInterval";
        public string CONST_DICTIONARY_DOWNLOAD_INTERVAL = "DictionaryDownloadInterval";
        /// <summary>
        /// The text has a capital W in "SoftWare", so a case-sensitive match must keep it.
        /// </summary>
        public string CONST_SOFTWARE_INSTALL_INTERVAL = "SoftWareInstallInterval";
        /// <summary>
        /// The text uses the singular "Hour" even though the field name says HOURS.
        /// </summary>
        public string CONST_HOURS_MINUTES_SECONDS = "HourMinutesSeconds";

        public string CONST_LANGUAGES = "Languages";
        public string CONST_LANGUAGE = "Language";
        public string CONST_LOCALE = "Locale";
        /// <summary>
        /// Named as a source language id, yet its text is "CultureInfo"; the next field likewise
        /// holds the shorter "TargetIds".
        /// </summary>
        public string CONST_SOURCE_LANGUAGE_ID = "CultureInfo";
        public string CONST_TARGET_LANGUAGE_IDS = "TargetIds";
        public string CONST_LOCALISED_LANGUAGE_NAME = "LocalisedLanguageName";
        public string CONST_LOCALISED_LANGUAGE_ID = "LocalisationLanguageId";
        /// <summary>
        /// Both this and the next text use the short form "HDW" rather than spelling out hours,
        /// days and weeks.
        /// </summary>
        public string CONST_HOURS_DAYS_WEEKS_INSTALL_SOFTWARE = "HDWInstallSoftware";
        public string CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY = "HDWInstallDictionary";
        /// <summary>
        /// Unlike the other texts this one contains dots; here it is still only a string value.
        /// </summary>
        public string CONST_ASSEMBLY_NAME = "Talnolia.AddIn.Common";
        public string CONST_TALNOLIA = "Talnolia";
        public string CONST_PRODUCT = "Product";
        public string CONST_PRODUCT_INFORMATION = "ProductInformation";
        public string CONST_BODY_START_TAG = "BodyStartMarkertag";
        public string CONST_BODY_END_TAG = "BodyEndMarkertag";
        public string CONST_CENTRALSITE_MAIL_ID = "CentralSiteMailId";
        public string CONST_MAIL_BODY_SIZE_RESTRICTION = "MailBodySizeRestriction";
        /// <summary>
        /// The text has an upper-case "OF" in "TotalNoOFWordRestriction", so its exact casing
        /// matters in case-sensitive comparisons.
        /// </summary>
        public string CONST_NUMBER_OF_WORD_RESTRICTION = "TotalNoOFWordRestriction";
        public string CONST_TOTAL_ATTACHMENT_SIZE = "TotalAttachmentSize";
        public string CONST_TOTAL_ATTACHMENT_COUNT = "TotalAttachmentCount";
        public string CONST_NUMBER_OF_TRANS_RECIPIENT = "TotalNumberOfTransRecipient";
        public string CONST_MAILS_PER_MONTH = "MailsPerMonth";
        public string CONST_SIZE_OF_SENT_MAIL = "SizeOfSentMail";
        public string CONST_SIZE_OF_RECEIVED_MAIL = "SizeOfReceivedMail";
        public string CONST_TEMP_REGISTER_REQUEST_COUNT = "TempRegisterRequestCount";
        public string CONST_BOOKMARK_NAME = "BookMark";
        public string CONST_DOCUMENT_NAME = "Document";
        public string CONST_GUID_STRING = "GuidString";
        public string CONST_JOB = "Job";
        public string CONST_JOBS = "Jobs";
        public string CONST_DELEGATES = "Delegates";
        public string CONST_IS_COMPLETED  = "IsCompleted";
        public string CONST_IS_PRODUCT_ACTIVE = "IsProductActive";
        public string CONST_NUMBER_OF_MAILS_SENT = "NumberOfMailsSent";


        /// <summary>
        /// Both texts here drop the ForWord ending of their field names and read as plain
        /// "EnableCustomDictionary" and "EnableDetectLanguage".
        /// </summary>
        public string CONST_ENABLE_CUSTOM_DICTIONARY_FOR_WORD = "EnableCustomDictionary";
        public string CONST_ENABLE_DETECT_LANGUAGE_FOR_WORD = "EnableDetectLanguage";

        public string CONST_EXPLORER_TOOLBAR_ENABLED_FOR_OUTLOOK = "ExplorerToolbarEnabledForOutlook";
        public string CONST_COMPOSER_TOOLBAR_ENABLED_FOR_OUTLOOK = "ComposerToolbarEnabledForOutlook";
        public string CONST_READ_ONLY_TOOLBAR_ENABLED_FOR_OUTLOOK = "ReadOnlyToolbarEnabledForOutlook";
        public string CONST_CONTACTS_TOOLBAR_ENABLED_FOR_OUTLOOK = "ContactsToolbarEnabledForOutlook";
        public string CONST_CUSTOM_DICTIONARY_TOOLBAR_ENABLED_FOR_OUTLOOK = "CustomDictionaryToolbarButtonEnabledForOutlook";
        public string CONST_DETECT_LANGUAGE_ENABLED_FOR_OUTLOOK = "DetectLanguageToolbarButtonEnabledForOutlook";
        /// <summary>
        /// The field name says OPTION_ENABLED, but the text says ToolbarButtonVisible; the same
        /// holds on the next line.
        /// </summary>
        public string CONST_CUSTOM_DICTIONARY_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR = "CustomDictionaryToolbarButtonVisibleForOutlookInspector";
        public string CONST_DETECT_LANGUAGE_OPTION_ENABLED_FOR_OUTLOOK_INSPECTOR = "DetectLanguageToolbarButtonVisibleForOutlookInspector";
        public string CONST_MAXIMUM_SIZE_OF_THE_WEB_PAGE = "MaximumSizeOftheWebPage";
        /// <summary>
        /// Holds only the three letters "TCC", so it is much shorter than the other names.
        /// </summary>
        public string CONST_TCC_PROCESS_NAME = "TCC";
        public string CONST_OUTLOOKEDITOR_DIALOG_DISPLAYED = "OutlookEditorDialogDisplayed";

        // Word add-in bookmark and document variable names.
        public string CONST_SELECTED_TEXT_COUNT = "Talnolia_Count";
        /// <summary>
        /// The texts in this block all start with one shared prefix and an underscore, and the
        /// count name just above ends in plain "Count" although its field name says
        /// SELECTED_TEXT_COUNT.
        /// </summary>
        public string CONST_TRANSLATE_TEXT = "Talnolia_TranslateText";
        public string CONST_DO_NOT_TRANSLATE = "Talnolia_DNT";
        public string CONST_DO_NOT_TRANSLATE_COUNT = "Talnolia_DntCount";
        public string CONST_TRANSLATED_TEXT = "Talnolia_TranslatedText";
        public string CONST_MSD_DICTIONARY = "Talnolia_MSD";

        /// <summary>
        /// Each code is text with a "0x" prefix and four hex digits, so numeric use needs
        /// hexadecimal parsing, for example Convert.ToInt32(CONST_CODE_FOR_FRENCH, 16), which
        /// accepts the prefix.
        /// </summary>
        public string CONST_CODE_FOR_ENGLISH = "0x0809";
        public string CONST_CODE_FOR_FRENCH = "0x040C";
        public string CONST_CODE_FOR_GERMAN = "0x0407";
        public string CONST_CODE_FOR_ITALIAN = "0x0410";
        public string CONST_CODE_FOR_SPANISH = "0x0C0A";
        public string CONST_CODE_FOR_PORTUGUESE = "0x0816";
    }

}
