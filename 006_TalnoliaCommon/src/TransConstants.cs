/*
 * Declares the shared enumerations for product licences, Office versions, Outlook editors, request
 * types and file types, plus a COM error code. Many members are aliases that share a value with an
 * earlier member, so code using either name compares equal.
 */
namespace Talnolia.Common
{
	#region Public Enumerations
	/// <summary>
	/// Values count up from LIGHT = 1, so PRO is 2, CORP is 3 and enumEntProd is 16. Inserting a
	/// member would shift every later value.
	/// </summary>
	public enum EProductType
	{
		LIGHT = 1,
		PRO,
		CORP,
		Trial,
		Feature,
		TransClient,
		TransClientAddIn,
		TransPro,
		TransPro_Lingotek,
		Outlook,
		PersonalWordAddin,
		TCCCB,
		TCCCBPro,
		TalnoliaStandardTranslationMemory,
		TalnoliaEnterpriseTranslationMemory,
		enumEntProd,
		// Other names of the three licence levels above
		Light = LIGHT,
		CLIENT_STD = LIGHT,
		Pro = PRO,
		Professional = PRO,
		CLIENT_PRO_2005 = PRO,
		Corporate = CORP,
		enumCorpProd = CORP,
		TransClientC = CORP,
		CLIENT_PRO_2007 = CORP
	}

	/// <summary>
	/// Values are Office major version numbers. OFFICE_XP shares 10 with OFFICE_2002, so
	/// NUMBER_OFFICE_VERSIONS counts 9 through 12, that is 12 - 9 + 1 = 4.
	/// </summary>
	public enum EOfficeVersion
	{
		OFFICE_VERSION_UNDEFINED = -1,
		OFFICE_2000 = 9,
		OFFICE_2002 = 10,
		OFFICE_2003 = 11,
		OFFICE_2007 = 12,
		OFFICE_XP= 10,
		OFFICE_MINIMUM = 9,
		OFFICE_MAXIMUM = 12,
		OFFICE_BASELINE = 9,
		NUMBER_OFFICE_VERSIONS = 4
	}

	public enum EOutlookEditor
	{
		OUTLOOK_EDITOR_INTERNAL = 0,  // Whatever Outlook Internal Editor offer and whatever Post solution Offer
		OUTLOOK_EDITOR_WORD = 1,       // Word 2000/XP/2003 => Setup HTML & Text & Rtf Outlook Post Editor
		OUTLOOK_EDITOR = OUTLOOK_EDITOR_INTERNAL,
		WORD_EDITOR = OUTLOOK_EDITOR_WORD,
		WORD = OUTLOOK_EDITOR_WORD
	}
	/// <summary>
	/// Numbered from StandardMail = 1 to Download = 24. Unknown (12), OTHER (16) and NONE (17) are
	/// distinct values, so a check for one does not match the others.
	/// </summary>
	public enum ERequestType
	{
		StandardMail=1,
		SubmitMail,
		CheckerMail,
		WordText,
		WordDoc,
		WordCheck,
		BatchDoc,
		USDUpdate,
		ProductActivation,
		VersionCheckUpdate,
		Web,
		Unknown,
		DSDUpdate,
		CSDUpdate,
		SecureEmail,
		OTHER,
		NONE,
		DICTIONARY_DOWNLOAD,
		AAT_DOCUMENT,
		TCC,
		OutlookAddIn,
		IEAddIn,
		IEAddInWrite,
		Download,
		// Other names of the request types above
		UNKNOWN = Unknown,
		WEB_SITE = Web,
		TextTranslation = WordText,
		TextRequest = WordText,
		REQ_TYPE_WORD_TRANSLATE_TEXT_BY_ADDIN = WordText,
		WORD_DOCUMENT = WordDoc,
		DOCUMENT = WordDoc,
		REQ_TYPE_WORD_TRANSLATE_REQUEST = WordDoc,
		QUALITY = WordCheck,
		REQ_TYPE_WORD_CHECK_REQUEST = WordCheck,
		OutlookClientAddin = OutlookAddIn,
		manUploadIE = IEAddIn
	}


	/// <summary>
	/// Explicit values start at 1 and run to WORD_2007_DOCX = 11, with unknown at 5, so a value of
	/// 0 matches no member.
	/// </summary>
	public enum EFileType:int
	{
		WordDocument = 1,
		PlainText = 2,
		RtfDocument, 
		HtmlDocument,
		unknown,
		PDFDocument,
		ExcelDocument,
		XMLDocument,
        	PPTDocument,
		MHT,
		WORD_2007_DOCX,
		// Other names of the file types above
		DOC = WordDocument,
		DocumentFile = WordDocument,
		TEXT = PlainText,
		TXT = PlainText,
		TextFile = PlainText,
		RTF = RtfDocument,
		HTML = HtmlDocument,
		Web = HtmlDocument,
		PDF = PDFDocument,
		XML = XMLDocument,
		Other = unknown
	}

	/// <summary>
	/// 09/2007: Constants for common COM Errors
	/// </summary>
	public class CCOMErrors
	{
		/// <summary>
		/// Word was in edit mode for a word object (heder, footer etc) a seperate instance of word existed, then the
		/// "Close and return to" instance of word was closed.
		/// document.Revisions.Collection interface is no longer valid).
		/// </summary>
		public const int OFFICE_WORD_OBJECT_DELETED = -2146822463;
	}
	#endregion
}
