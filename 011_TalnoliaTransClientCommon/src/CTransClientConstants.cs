namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// This module is responsible for
    /// defining the keys for the Word preference values.
    /// </summary>
    public class CTransClientConstants
    {
        /// <summary>
        /// Keys for the stored Word preference values; changing a string orphans values already
        /// saved under the old key.
        /// </summary>
        public const string CONST_SOURCE_LANGUAGE_FOR_WORD = "SourceLanguageForWord";
        public const string CONST_TARGET_LANGUAGE_FOR_WORD = "TargetLanguageForWord";
        public const string CONST_MULTI_MODE_TRANSLATION_FOR_WORD = "MultimodeTranslationForWord";
        public const string CONST_DICTIONARY_PROFILE_FOR_WORD = "DictionaryProfileForWord";
        public const string CONST_FORMALITY_FOR_WORD = "FormalityForWord";
    }
}
