/*
 * Holds the default size limits and test flag that the CALI constructor reads, together with other
 * numeric constants and node names.
 */
namespace Talnolia.TransClient.ALI
{
	public class CAutoLangDetectionConstants
	{
        public const int CONST_NULL_VALUE = -2;
	    public const int CONST_ERR_LOGGED_EVENT = 50600;
    	
		
        public const int CONST_ALI_URL_IDENTIFIERS_LEVEL = 3;
        /// <summary>
        /// Text-path defaults in characters. Text shorter than 1 character returns UNK, samples are
        /// about 750 characters long, and from 5000 characters on, three samples are voted on.
        /// </summary>
        public const int CONST_ALI_TEXT_USAGE_MIN = 1;
        public const int CONST_ALI_TEXT_USAGE_MAX = 750;
        public const int CONST_ALI_TEXT_USAGE_SEGMENTATION = 5000;
        /// <summary>
        /// Web-path defaults. Text of at most 1 character returns UNK, and text longer than 750
        /// characters is cut to a window of about 750 around its middle.
        /// </summary>
        public const int CONST_ALI_WEB_USAGE_MIN = 1;
        public const int CONST_ALI_WEB_USAGE_MAX = 750;
        public const int CONST_ALI_WEB_USAGE_SEGMENTATION = 5000;
        /// <summary>
        /// 0 leaves test mode off. CALI compares this flag against 1 to turn on comma-joined
        /// diagnostic results.
        /// </summary>
        public const int CONST_ALI_TEST_MODE = 0;

        /// <summary>
        /// Node names in the language data, with one set for each detection method (trigram,
        /// quadgram and word). Each set covers the method's table, probabilities, character range,
        /// minimums, maximums and removed characters.
        /// </summary>
        public const string CONST_MAIN_NODE_NAME  =  "langdetdata"; 
        public const string CONST_LANG_NODE_NAME  =  "language";
        public const string CONST_TRIGRAM_NODE_NAME  =  "trigrams";
        public const string CONST_TRIGRAM_PROB_NODE_NAME = "trigramProbs";
        public const string CONST_QUADGRAM_NODE_NAME = "quadgrams";
        public const string CONST_QUADGRAM_PROB_NODE_NAME = "quadgramProbs";
        public const string CONST_WORD_NODE_NAME = "words";
        public const string CONST_WORD_PROB_NODE_NAME = "wordProbs";
        public const string CONST_SPECIAL_CHARS_NODE_NAME = "specialChars";
        public const string CONST_TRIGRAM_METHOD_CHARS_RANGE_NODE_NAME = "trigramMethodCharsRange";
        public const string CONST_TRIGRAM_METHOD_MINIMUMS_NODE_NAME = "trigramMethodMinimums";
        public const string CONST_TRIGRAM_METHOD_MAXIMUMS_NODE_NAME = "trigramMethodMaximums";
        public const string CONST_TRIGRAM_CHARS_REMOVED_NODE_NAME = "trigramCharsRemoved";
        public const string CONST_QUADGRAM_METHOD_CHARS_RANGE_NODE_NAME = "quadgramMethodCharsRange";
        public const string CONST_QUADGRAM_METHOD_MINIMUMS_NODE_NAME = "quadgramMethodMinimums";
        public const string CONST_QUADGRAM_METHOD_MAXIMUMS_NODE_NAME = "quadgramMethodMaximums";
        public const string CONST_QUADGRAM_CHARS_REMOVED_NODE_NAME = "quadgramCharsRemoved";
        public const string CONST_WORD_METHOD_CHARS_RANGE_NODE_NAME = "wordMethodCharsRange";
        public const string CONST_WORD_METHOD_MINIMUMS_NODE_NAME = "wordMethodMinimums";
        public const string CONST_WORD_METHOD_MAXIMUMS_NODE_NAME = "wordMethodMaximums";
        public const string CONST_WORD_CHARS_REMOVED_NODE_NAME = "wordCharsRemoved";



	}
}
