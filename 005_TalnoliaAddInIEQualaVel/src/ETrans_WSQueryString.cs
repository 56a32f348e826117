namespace Talnolia.AddIn.IE.QualaVel
{
	/// <summary>
	/// Preference ids of the corporate web service (CTransWebService.QueryUserPreferences) that the toolbar asks for.
	/// They sit among the ids the other callers use (TCC's CTransEnumerations.QueryUserPref: 4 TCC service, 8 maximum
	/// document size, 9/10 differences, 11 multimode, 12 formality; the Word add-in's 2 Word service).
	/// </summary>
	public enum ETrans_WSQueryString
	{
		/// <summary>"1" when the user may translate web pages.</summary>
		TranslationServiceForIE = 3,
		/// <summary>The most words a page may have, as text.</summary>
		MaximumSizeOfaWebPage = 5,
		/// <summary>The target language for detected pages, such as "0x040C".</summary>
		TargetLanguageForIE = 6
	}
}
