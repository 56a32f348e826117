/*
 * Holds one translation request's values as public fields; CTransRequestSubmit fills them from a
 * request file's Header attributes and sets GuidString to the file name.
 */
namespace Talnolia.TransClient.Common
{
	public class CTransRequestAttributes
	{
        public CTransRequestAttributes()
		{
			
		}

        #region Request Member Variables

        public string GuidString;
        public Talnolia.Common.ERequestType SubmitType;
        public string SourceFilePath;
        public string SourceLanguage;
        public string TargetLanguage;
        public string EMailAddress;
        public bool Formality;
        public bool MultiModeTranslation;
        public string DictionaryProfile;

        #endregion
	}
}
