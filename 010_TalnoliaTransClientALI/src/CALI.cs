/*
 * Detects the language of an HTML page or of plain text by cleaning the input, cutting it down to
 * a bounded sample and passing that sample to CLanguageDetection.IdentifyLanguage together with a
 * path read from HKLM\SOFTWARE\Talnolia\ALI. Web input has some characters replaced and its script
 * blocks removed, MSHTML then extracts the body text, and one window around the middle of that
 * text is analysed. Text input is analysed whole, as its leading part, or as three samples from
 * the start, middle and end whose results are put to a vote. The constructor sets the size limits
 * and the test flag from CAutoLangDetectionConstants, and the two usage-rule methods can replace
 * them before detection runs. Both Determine methods catch every exception and report failures as
 * result strings instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using mshtml;
using Microsoft.Win32;

namespace Talnolia.TransClient.ALI
{
    public class CALI
    {
        /// <summary>
        /// Text-path thresholds in characters. Inputs shorter than the minimum return UNK, the
        /// maximum sets the sample length, and from the segmentation size onwards three samples are
        /// voted on.
        /// </summary>
        private int _TextMaximumSize;
        private int _TextMinimumSize;
        private int _TextSegmentationSize;
        /// <summary>
        /// Web-path thresholds. Text no longer than the minimum returns UNK, and text longer than
        /// the maximum is cut to a window of about the maximum length around its middle.
        /// </summary>
        private int _WebMaximumSize;
        private int _WebMinimumSize;
        private int _WebSegmentationSize;
        /// <summary>
        /// Shared by both paths and overwritten by whichever usage-rule method ran last. A value of
        /// 1 makes the Determine methods return comma-joined diagnostics and lets the text path
        /// skip its size checks.
        /// </summary>
        private int _TestMode;

        public CALI()
        {
            _TextMinimumSize = CAutoLangDetectionConstants.CONST_ALI_TEXT_USAGE_MIN;
            _TextMaximumSize = CAutoLangDetectionConstants.CONST_ALI_TEXT_USAGE_MAX;
            _TextSegmentationSize = CAutoLangDetectionConstants.CONST_ALI_TEXT_USAGE_SEGMENTATION;
            _WebMinimumSize = CAutoLangDetectionConstants.CONST_ALI_WEB_USAGE_MIN;
            _WebMaximumSize = CAutoLangDetectionConstants.CONST_ALI_WEB_USAGE_MAX;
            _WebSegmentationSize = CAutoLangDetectionConstants.CONST_ALI_WEB_USAGE_SEGMENTATION;
            _TestMode = CAutoLangDetectionConstants.CONST_ALI_TEST_MODE;
        }

        /// <summary>
        /// Each distinct code is recorded once in langPriorities with its number of occurrences,
        /// and the code with the single highest count wins. When the highest count is shared the
        /// result is UNK. Example: en, fr, en gives en, and en, fr, de gives UNK. A single code is
        /// returned as it is, and an empty array returns an empty string.
        /// </summary>
        private string GetSingleMostOccuringLanguage(string[] pLanguageCodes)
        {
            bool uidMatchFlag = false;
            int i = 0;
            int j = 0;
            int uidCount = 0;
            int noOfLangCodes = 0;
            int maxCountValue = 0;
            string mostOccuringLang = "";
            noOfLangCodes = pLanguageCodes.Length;

            CLangPriority[] langPriorities = new CLangPriority[noOfLangCodes];

            if (noOfLangCodes == 1)
                return pLanguageCodes[0];

            for (i = 0; i <= noOfLangCodes - 1; i++)
                langPriorities[i] = new CLangPriority();

            for (i = 0; i <= noOfLangCodes - 1; i++)
            {
                uidMatchFlag = false;

                for (j = 0; j <= noOfLangCodes - 1; j++)
                {
                    // A code seen earlier was already counted in full by the inner loop below, so
                    // it is skipped here.
                    if (pLanguageCodes[i] == langPriorities[j].LangCode)
                    {
                        uidMatchFlag = true;
                        break;
                    }
                }

                if (uidMatchFlag == false)
                {
                    langPriorities[uidCount].LangCode = pLanguageCodes[i];
                    langPriorities[uidCount].MaxCount = 1;
                    // Only later positions are counted, because position i is the first occurrence
                    // and any earlier ones would have matched above.
                    for (j = i + 1; j <= noOfLangCodes - 1; j++)
                    {
                        if (pLanguageCodes[j] == pLanguageCodes[i])
                            langPriorities[uidCount].MaxCount = langPriorities[uidCount].MaxCount + 1;
                    }
                    uidCount++;
                }
            }
            // Unfilled slots keep MaxCount 0 and cannot change the result. An equal count sets
            // UNK, but a later higher count overwrites it, so UNK remains only when the top count
            // is shared. Example: counts 1,1,2 give the third code, and 2,1,2 give UNK.
            for (i = 0; i <= langPriorities.Length - 1; i++)
            {
                if (maxCountValue == langPriorities[i].MaxCount)
                {
                    mostOccuringLang = "UNK";
                }
                else if (maxCountValue < langPriorities[i].MaxCount)
                {
                    maxCountValue = langPriorities[i].MaxCount;
                    mostOccuringLang = langPriorities[i].LangCode;
                }
            }
            return mostOccuringLang;
        }

        /// <summary>
        /// Writes inString to inFile as UTF-16 (Encoding.Unicode), either appending or overwriting
        /// according to appendFlag. The writer is opened and closed on every call.
        /// </summary>
        private void WriteToFile(string inFile, bool appendFlag, bool newlineFlag, string inString)
        {
            StreamWriter sw = new StreamWriter(inFile, appendFlag, Encoding.Unicode);
            if (newlineFlag) sw.WriteLine(inString);
            else sw.Write(inString);
            sw.Close();
        }

        //remove script blocks from the web page
        private string RemoveScriptCode(string pInputHTML)
        {
            string outputHTML = "";
            // This is a prefix match, so any tag name that starts with SCRIPT counts as an opening
            // tag.
            string StartTag = "<SCRIPT";
            string EndTag = "</SCRIPT>";
            int StartIdx;
            int EndIdx;
            int lStartIdx = 0;
            bool LoopEnds;

            outputHTML = pInputHTML;
            StartIdx = 0;
            LoopEnds = false;
            // Each pass finds the next opening tag without regard to case and removes everything
            // up to and including the following closing tag. The search then restarts at the same
            // index, because the text after the removed block has shifted there. Example:
            // "a<script>x</script>b" becomes "ab". An opening tag with no closing tag after it
            // ends the loop, and that block stays in the text.
            while (!LoopEnds)
            {
                StartIdx = lStartIdx;
                lStartIdx = outputHTML.IndexOf(StartTag, StartIdx, StringComparison.OrdinalIgnoreCase);
                if (lStartIdx >= 0)
                {
                    EndIdx = outputHTML.IndexOf(EndTag, lStartIdx, StringComparison.OrdinalIgnoreCase);
                    if (EndIdx < 0)
                    {
                        LoopEnds = true;
                    }
                    else
                    {
                        EndIdx = EndIdx + EndTag.Length;
                        if (EndIdx > lStartIdx)
                        {
                            outputHTML = outputHTML.Remove(lStartIdx, EndIdx - lStartIdx);
                        }
                    }
                }
                else
                {
                    LoopEnds = true;
                }
            }

            return outputHTML;
        }

        /// <summary>
        /// Prepares the HTML in place before text extraction. Spaces are added before closing tags
        /// and around line breaks so that text from neighbouring elements stays separated in
        /// innerText. Only the all-upper and all-lower &lt;BR&gt; spellings are handled.
        /// </summary>
        private void ProcessHTMLforALI(ref string InputHTML)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(InputHTML);

            sb.Replace("</", " </");
            sb.Replace("<BR>", " <BR> ");
            sb.Replace("<br>", " <br> ");

            // replace copyright character
            sb.Replace("©", " ");
            // The bullet and the at sign also become spaces, so the detector sees them as word
            // breaks instead of characters.
            sb.Replace("•", " ");
            sb.Replace("@", " ");

            // Script removal runs after the replacements. The space added before "</" leaves
            // "</SCRIPT>" itself intact, so the end tag is still found.
            InputHTML = RemoveScriptCode(sb.ToString());
        }

        /// <summary>
        /// Loads the HTML into an MSHTML document and returns the innerText of its body. Empty
        /// input, or any exception such as one from a document without a body, gives an empty
        /// string. A null innerText also concatenates to an empty string.
        /// </summary>
        public string GetTextFromHTML(string pRawHTML)
        {
            string OutputString = "";
            if (pRawHTML.Length > 0)
            {
                try
                {
                    IHTMLDocument2 doc = new HTMLDocumentClass();
                    doc.write(new object[] { pRawHTML });
                    doc.close();
                    if (doc != null)
                    {
                        OutputString = OutputString + doc.body.innerText;
                    }
                }
                catch
                {
                }
            }
            return OutputString;
        }

        /// <summary>
        /// Reads HKLM\SOFTWARE\Talnolia\ALI. If any key or the value is missing, the null
        /// dereference is caught and "" is returned, which callers treat as "path not set".
        /// </summary>
        private string _getWebRegistry()
        {
            try
            {
                // get regkey for the ALI settings
                RegistryKey regKeySoftware = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey regKeyTalnolia = regKeySoftware.OpenSubKey("Talnolia");
                RegistryKey regKeyAli = regKeyTalnolia.OpenSubKey("ALI");

                // Get the values that are available 
                return regKeyAli.GetValue("ALIWebXMLPath").ToString();
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Does the same lookup as _getWebRegistry but reads the ALIDocXMLPath value that
        /// DetermineTextLanguage uses. A missing key or value gives an empty string.
        /// </summary>
        private string _getTextRegistry()
        {
            try
            {
                // get regkey for the ALI settings
                RegistryKey regKeySoftware = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey regKeyTalnolia = regKeySoftware.OpenSubKey("Talnolia");
                RegistryKey regKeyAli = regKeyTalnolia.OpenSubKey("ALI");

                // Get the values that are available 
                return regKeyAli.GetValue("ALIDocXMLPath").ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Replaces the text-path thresholds and must be called before DetermineTextLanguage to
        /// take effect. It also sets the shared test flag, which changes DetermineWebLanguage too.
        /// </summary>
        public void CALITextUsageRules(int pMinimumSize, int pMaxinumSize, int pSegmentationSize, int pTestMode)
        {
            _TextMinimumSize = pMinimumSize;
            _TextMaximumSize = pMaxinumSize;
            _TextSegmentationSize = pSegmentationSize;
            _TestMode = pTestMode;
        }

        /// <summary>
        /// Web counterpart of CALITextUsageRules. Its test-mode argument likewise affects both
        /// paths.
        /// </summary>
        public void CALIWebUsageRules(int pMinimumSize, int pMaxinumSize, int pSegmentationSize, int pTestMode)
        {
            _WebMinimumSize = pMinimumSize;
            _WebMaximumSize = pMaxinumSize;
            _WebSegmentationSize = pSegmentationSize;
            _TestMode = pTestMode;
        }

        /// <summary>
        /// Reads the web path, preprocesses the page, extracts and normalises its text, picks a
        /// window and runs the detector on it. Returns PathNotSetInRegistery when the path is
        /// missing, UNK (InputLessThanMinimumSize in test mode) when there is too little text, and
        /// ErrorInUsageRules on any exception. Otherwise it returns the detector's result, or in
        /// test mode the result, word method, probability, language, trigram and quadgram joined by
        /// commas.
        /// </summary>
        public string DetermineWebLanguage(string pInputRawHTML)
        {
            CLanguageDetection LangDetObj = null;
            string InputString = "";
            string xmlFileName;
            string CleanedRawString = "";
            string _language = "";
            string _trigrammethod = "";
            string _quadgrammethod = "";
            string _wordmethod = "";
            string _results = "";
            double _probability = 0;
            int lInputLength = 0;
            int lMaxSize = 0;
            int lSize = 0;
            int lRemainingSize = 0;
            int lBeginIndex = 0;
            int lEndIndex = 0;

            try
            {
                //get registry path
                xmlFileName = _getWebRegistry();
                if (xmlFileName == "")
                {
                    return "PathNotSetInRegistery";
                }
                // pInputRawHTML is replaced by its processed form, so the HTML later passed to
                // IdentifyLanguage already has its scripts removed.
                ProcessHTMLforALI(ref pInputRawHTML);
                CleanedRawString = GetTextFromHTML(pInputRawHTML);
                if (CleanedRawString != null)
                {

                    System.Text.StringBuilder sb2 = new System.Text.StringBuilder(CleanedRawString);
                    // Line breaks are removed without putting a space in their place. The two
                    // passes of double-space replacement shrink runs of up to four spaces to one:
                    // four spaces become two, then one.
                    sb2.Replace("\r", "");
                    sb2.Replace("\n", "");
                    sb2.Replace("  ", " ");
                    sb2.Replace("  ", " ");
                    CleanedRawString = sb2.ToString();
                    CleanedRawString = CleanedRawString.Trim();
                    lInputLength = CleanedRawString.Length;
                }
                else
                {
                    lInputLength = 0;
                }

                // The comparison is inclusive, so with the default minimum of 1, text of zero or
                // one character is rejected.
                if (lInputLength <= _WebMinimumSize)
                    {
                        if(_TestMode == 1)
                            return "InputLessThanMinimumSize";
                        else
                            return "UNK";
                    }
                else if (lInputLength > _WebMaximumSize)
                {
                    // Chooses a window of about the maximum length centred on the middle and
                    // aligned to spaces. Example: 2000 characters with a maximum of 750 gives half
                    // 1000 and half-window 375, so the start is the first space at or after 625.
                    // The end is the first space at or after that start plus 750.
                    lMaxSize = _WebMaximumSize;
                    lRemainingSize = lInputLength / 2;
                    lSize = _WebMaximumSize / 2;
                    // If half the maximum were larger than half the input, the start would become
                    // 0 and the whole text would be used.
                    if (lSize > lRemainingSize)
                    {
                        lSize = lRemainingSize;
                        lMaxSize = lInputLength;
                    }
                    lBeginIndex = lRemainingSize - lSize;
                    if (lBeginIndex < lInputLength)
                        lBeginIndex = CleanedRawString.IndexOf(" ", lBeginIndex);
                    lEndIndex = lBeginIndex + lMaxSize;
                    // The search only runs inside the text. When no space follows, -1 fails the
                    // range check below and the window runs to the end of the text.
                    if (lEndIndex < lInputLength) lEndIndex = CleanedRawString.IndexOf(" ", lEndIndex);

                    // A start of 0, or -1 when no space was found, means the whole cleaned text is
                    // used.
                    if (lBeginIndex > 0)
                    {
                        if (lEndIndex > lBeginIndex && lEndIndex < lInputLength)
                        {
                            InputString = CleanedRawString.Substring(lBeginIndex, lEndIndex - lBeginIndex);
                        }
                        else
                        {
                            InputString = CleanedRawString.Substring(lBeginIndex, (lInputLength - lBeginIndex));
                        }
                    }
                    else
                        InputString = CleanedRawString.Substring(0);
                }
                else
                    InputString = CleanedRawString.Substring(0);

                // determine language
                LangDetObj = new CLanguageDetection();
                // determine language
                if (_TestMode == 1)
                {
                    // The two calls differ only in their last argument, which is true only in test
                    // mode. Trim removes the leading space of a space-aligned window.
                    LangDetObj.IdentifyLanguage(InputString.Trim()
                                                    , out _results, out _probability, out _language
                                                    , out _trigrammethod, out _quadgrammethod, out _wordmethod
                                                    , true, xmlFileName, true, pInputRawHTML, true);
                    return _results.ToString() + ","+_wordmethod + "," +
                                                        _probability.ToString() + "," + _language
                                                            + "," + _trigrammethod + "," + _quadgrammethod;
                }
                else
                {
                    LangDetObj.IdentifyLanguage(InputString.Trim()
                                                , out _results, out _probability, out _language
                                                , out _trigrammethod, out _quadgrammethod, out _wordmethod
                                                , true, xmlFileName, true, pInputRawHTML, false);
                    return _results.ToString();
                }

            }
            catch
            {
                // Any exception from the steps above, including one raised by the detector, is
                // turned into this string instead of being passed on.
                return "ErrorInUsageRules";
            }
        }

        /// <summary>
        /// Text counterpart of DetermineWebLanguage. It normalises the text the same way, then
        /// chooses a plan from the text length and the test flag. Returns PathNotSetInRegistry when
        /// the path is missing (spelled differently from the web method's value), UNK below the
        /// minimum, and ErrorInUsageRules on any exception. Otherwise it returns the result, or in
        /// test mode the result followed by plan 0's diagnostics.
        /// </summary>
        public string DetermineTextLanguage(string pInputText)
        {
            CLanguageDetection LangDetObj = null;
            string InputString = "";
            string[] DetectedLangCode;
            string[] sLanguages;
            string xmlFileName;
            string _language = "";
            string _trigrammethod = "";
            string _quadgrammethod = "";
            string _wordmethod = "";
            string _results = "";
            double _probability = 0;
            int lInputLength = 0;
            int lMaxSize = 0;
            int lBeginIndex = 0;
            int lCntr = 0;
            short lSegmentationPlan = 0;
            short lOnce = 0;
            int lCount = 0;
            int lCntr2 = 0;
            int lBeginIndex1 = 0;
            string sg = "";

            try
            {
                xmlFileName = _getTextRegistry();
                if (xmlFileName == "")
                {
                    return "PathNotSetInRegistry";
                }

                System.Text.StringBuilder sb = new System.Text.StringBuilder(pInputText);
                sb.Replace("\r", "");
                sb.Replace("\n", "");
                sb.Replace("  ", " ");
                sb.Replace("  ", " ");
                pInputText = sb.ToString();
                pInputText = pInputText.Trim();
                lInputLength = pInputText.Length;

                // selection of segmentation plan
                if (_TestMode == 1)
                {
                    // Test mode skips the size checks and analyses the whole text. Plan 0 is the
                    // only plan that fills the diagnostics string sg.
                    lSegmentationPlan = 0;
                }
                else
                {
                    // Unlike the web path, this comparison is strict, so with the default minimum
                    // of 1 only empty text returns UNK.
                    if (lInputLength < _TextMinimumSize)
                    {
                        return "UNK";
                    }

                    // With the defaults, text under 5000 characters gets a single leading sample,
                    // and longer text gets three samples that are voted on.
                    if (lInputLength < _TextSegmentationSize)
                    {
                        lSegmentationPlan = 1;
                    }
                    else
                    {
                        lSegmentationPlan = 2;
                    }
                }

                switch (lSegmentationPlan)
                {
                    case 0:
                        InputString = pInputText.Substring(0);
                        // determine language
                        LangDetObj = new CLanguageDetection();
                        // Blank input skips detection and leaves both _results and sg empty, so
                        // test mode then returns only a comma.
                        if (InputString.Trim() != "")
                        {
                            LangDetObj.IdentifyLanguage(InputString.Trim()
                                                    , out _results, out _probability, out _language
                                                    , out _trigrammethod, out _quadgrammethod, out _wordmethod
                                                    , true, xmlFileName, false, "", true);
                            sg = _wordmethod + "," +
                                                                _probability.ToString() + "," + _language
                                                                    + "," + _trigrammethod + "," + _quadgrammethod;
                        }
                        break;
                    case 1:
                        // Cuts at the first space at or after the maximum so that no word is
                        // split. Example: 1200 characters, a maximum of 750 and a space at 752
                        // keep the first 752 characters. If no later space exists, exactly the
                        // maximum is kept.
                        if (pInputText.Length >= _TextMaximumSize)
                        {
                            lMaxSize = _TextMaximumSize;
                            lMaxSize = pInputText.IndexOf(" ", lMaxSize);
                            if (lMaxSize > 0)
                            {
                                InputString = pInputText.Substring(0, lMaxSize);
                            }
                            else
                            {
                                InputString = pInputText.Substring(0, _TextMaximumSize);
                            }
                        }
                        else
                        {
                            InputString = pInputText.Substring(0);
                        }
                        LangDetObj = new CLanguageDetection();
                        if (InputString.Trim() != "")
                        {
                            LangDetObj.IdentifyLanguage(InputString.Trim()
                                                    , out _results, out _probability, out _language
                                                    , out _trigrammethod, out _quadgrammethod, out _wordmethod
                                                    , true, xmlFileName, false, "", false);
                        }
                        break;

                    case 2:
                        // Three samples are taken from the start, middle and end of the text. Each
                        // one is detected separately, and the results are then voted on.
                        lCount = 3;
                        sLanguages = new string[lCount];
                        lOnce = 0;
                        for (; lOnce <= lCount - 1; lOnce++)
                        {
                            if (lOnce == 0)
                            {
                                lBeginIndex = 0;
                                // The start sample ends at the first space at or after the maximum
                                // length.
                                lMaxSize = pInputText.IndexOf(" ", _TextMaximumSize);
                                if (lMaxSize > 0)
                                {
                                    InputString = pInputText.Substring(lBeginIndex, lMaxSize);
                                }
                                else
                                {
                                    InputString = pInputText.Substring(lBeginIndex, _TextMaximumSize);
                                }
                            }
                            if (lOnce == 1)
                            {
                                // The middle sample starts half a maximum before the centre, moves
                                // forward to a space, and ends at the first space at least a
                                // maximum length later. Example: 6000 characters with a maximum of
                                // 750 start the search at 3000 - 375 = 2625.
                                lBeginIndex = (lInputLength / 2) - (_TextMaximumSize / 2);
                                lBeginIndex1 = pInputText.IndexOf(" ", lBeginIndex);

                                if (lBeginIndex1 > 0)
                                {
                                    lMaxSize = pInputText.IndexOf(" ", (lBeginIndex1 + _TextMaximumSize));
                                    if (lMaxSize > 0)
                                    {
                                        InputString = pInputText.Substring(lBeginIndex1, lMaxSize - lBeginIndex1);
                                    }
                                    else
                                    {
                                        InputString = pInputText.Substring(lBeginIndex1, _TextMaximumSize);
                                    }
                                }
                                else
                                {
                                    lMaxSize = pInputText.IndexOf(" ", (lBeginIndex + _TextMaximumSize));
                                    if (lMaxSize > 0)
                                    {
                                        InputString = pInputText.Substring(lBeginIndex, lMaxSize - lBeginIndex);
                                    }
                                    else
                                    {
                                        InputString = pInputText.Substring(lBeginIndex, _TextMaximumSize);
                                    }
                                }
                            }
                            if (lOnce == 2)
                            {
                                // The end sample is the last stretch of maximum length, moved
                                // forward to a space so that it begins on a word boundary.
                                // Example: 6000 - 750 = 5250.
                                lBeginIndex = lInputLength - _TextMaximumSize;
                                lBeginIndex1 = pInputText.IndexOf(" ", lBeginIndex);
                                if (lBeginIndex1 > 0)
                                {
                                    InputString = pInputText.Substring(lBeginIndex1);
                                }
                                else
                                {
                                    InputString = pInputText.Substring(lBeginIndex);
                                }
                            }
                            LangDetObj = new CLanguageDetection();
                            // A fresh detector is created for each sample. A blank sample is not
                            // detected, and its slot stays null.
                            if (InputString.Trim() != "")
                            {
                                LangDetObj.IdentifyLanguage(InputString.Trim()
                                                        , out _results, out _probability, out _language
                                                        , out _trigrammethod, out _quadgrammethod, out _wordmethod
                                                        , true, xmlFileName, false, "", false);
                                sLanguages[lOnce] = _results;
                            }
                        }
                        // Null slots are counted and dropped so that only real results are voted
                        // on. If all three slots are null, the vote receives an empty array and
                        // returns an empty string.
                        for (lOnce = 0; lOnce <= lCount - 1; lOnce++)
                        {
                            if (sLanguages[lOnce] != null)
                            {
                                lCntr++;
                            }
                        }
                        DetectedLangCode = new string[lCntr];
                        for (lOnce = 0; lOnce <= lCount - 1; lOnce++)
                        {
                            if (sLanguages[lOnce] != null)
                            {
                                DetectedLangCode[lCntr2] = sLanguages[lOnce];
                                lCntr2++;
                            }
                        }
                        lCntr2 = 0;

                        // Example: en, en, fr gives en, and three different results give UNK.
                        _results = GetSingleMostOccuringLanguage(DetectedLangCode);
                        break;
                }
                // Only plan 0 fills sg, and test mode always selects plan 0.
                if (_TestMode.Equals(1))
                {
                    return _results.ToString() + "," + sg;
                }
                else
                    return _results.ToString();

            }
            catch 
            {
                return "ErrorInUsageRules";
            }
        }

        /// <summary>
        /// A vote entry holding a distinct language code and, despite its name, the number of times
        /// that code occurs.
        /// </summary>
        private class CLangPriority
        {
            public string LangCode;
            public int MaxCount;

        }
    }
}
