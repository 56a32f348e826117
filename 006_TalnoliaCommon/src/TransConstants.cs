namespace Talnolia.Common
{
	#region Public Enumerations
	public enum EProductType
	{
		LIGHT = 1,
		PRO,
		CORP
	}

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
		OUTLOOK_EDITOR_WORD = 1       // Word 2000/XP/2003 => Setup HTML & Text & Rtf Outlook Post Editor
	}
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
		SecureEmail
	}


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
