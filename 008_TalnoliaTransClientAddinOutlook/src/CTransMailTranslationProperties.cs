/*
 * Plain data holder for one mail's translation settings: languages, dictionary profile, option
 * flags, subject, body and read-only switches. It has no behaviour of its own.
 */
namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CTransMailTranslationProperties.
	/// </summary>
	public class CTransMailTranslationProperties
	{
		#region Public Data Members
		public string Id;
		public string SourceLanguage;
		public string TargetLanguage;
		public string DictionaryProfile;
		public bool Formality;
		public bool AllowAlternateFlag;
		public bool TranslateSubjectFlag;
		public bool OnlyTranslateNewMessageBlock;
		public string Subject;
		public string Body;
		public bool SourceLanguageReadOnly;
		public bool TargetLanguageReadOnly;
		/// <summary>
		/// Kept apart from the two per-language read-only flags; nothing here links them.
		/// </summary>
		public bool ReadOnly;
		#endregion Public Data Members

		public CTransMailTranslationProperties()
		{
		}
	}
}
