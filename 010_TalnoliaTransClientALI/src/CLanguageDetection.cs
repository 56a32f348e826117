using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Runtime.CompilerServices;
using System.Xml;

[assembly: InternalsVisibleTo("Talnolia.Install")]

namespace Talnolia.TransClient.ALI
{
    /// <summary>
    /// Identifies the language of a text with three methods (trigrams, quadgrams, words) against the language
    /// models of one model XML file (written by the installer's AliModelBuilder from sample texts):
    /// <code>
    /// &lt;langdetdata&gt;
    ///   &lt;trigramMethodCharsRange&gt;20 1000000&lt;/trigramMethodCharsRange&gt;  text lengths the method is used for
    ///   &lt;trigramMethodMinimums&gt;10&lt;/trigramMethodMinimums&gt;             fewest items the text must give
    ///   &lt;trigramMethodMaximums&gt;2000&lt;/trigramMethodMaximums&gt;           most items of the text scored
    ///   &lt;trigramCharsRemoved&gt;0123456789.,;:!?&lt;/trigramCharsRemoved&gt;  characters taken out before
    ///   ... the same for quadgram and word ...
    ///   &lt;language code="0x0809" name="English"&gt;
    ///     &lt;specialChars&gt;&lt;/specialChars&gt;                                   the letters beyond a-z it uses
    ///     &lt;trigrams&gt;_th the he_&lt;/trigrams&gt; &lt;trigramProbs&gt;0.021 0.018 0.017&lt;/trigramProbs&gt;
    ///     &lt;quadgrams&gt;...&lt;/quadgrams&gt; &lt;quadgramProbs&gt;...&lt;/quadgramProbs&gt;
    ///     &lt;words&gt;the of and&lt;/words&gt; &lt;wordProbs&gt;0.061 0.032 0.029&lt;/wordProbs&gt;
    ///   &lt;/language&gt;
    /// &lt;/langdetdata&gt;
    /// </code>
    /// Items and probabilities are lists parted by spaces; "_" marks a word's start and end in an n-gram, and the
    /// probabilities are relative frequencies in the language's sample (invariant culture).
    /// </summary>
    public class CLanguageDetection
    {
        private const string CONST_UNKNOWN = "UNK";
        private const string CONST_ERROR_IN_ALI = "ErrorInALI";

        internal static readonly int[] _MethodGramSizes = { 3, 4, 0 };
        // Per method: chars range, minimums, maximums, chars removed, items, probabilities.
        internal static readonly string[][] _MethodNodeNames = {
            new string[] { CAutoLangDetectionConstants.CONST_TRIGRAM_METHOD_CHARS_RANGE_NODE_NAME, CAutoLangDetectionConstants.CONST_TRIGRAM_METHOD_MINIMUMS_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_TRIGRAM_METHOD_MAXIMUMS_NODE_NAME, CAutoLangDetectionConstants.CONST_TRIGRAM_CHARS_REMOVED_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_TRIGRAM_NODE_NAME, CAutoLangDetectionConstants.CONST_TRIGRAM_PROB_NODE_NAME },
            new string[] { CAutoLangDetectionConstants.CONST_QUADGRAM_METHOD_CHARS_RANGE_NODE_NAME, CAutoLangDetectionConstants.CONST_QUADGRAM_METHOD_MINIMUMS_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_QUADGRAM_METHOD_MAXIMUMS_NODE_NAME, CAutoLangDetectionConstants.CONST_QUADGRAM_CHARS_REMOVED_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_QUADGRAM_NODE_NAME, CAutoLangDetectionConstants.CONST_QUADGRAM_PROB_NODE_NAME },
            new string[] { CAutoLangDetectionConstants.CONST_WORD_METHOD_CHARS_RANGE_NODE_NAME, CAutoLangDetectionConstants.CONST_WORD_METHOD_MINIMUMS_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_WORD_METHOD_MAXIMUMS_NODE_NAME, CAutoLangDetectionConstants.CONST_WORD_CHARS_REMOVED_NODE_NAME,
                           CAutoLangDetectionConstants.CONST_WORD_NODE_NAME, CAutoLangDetectionConstants.CONST_WORD_PROB_NODE_NAME } };

        private class CMethod
        {
            public int GramSize;
            public int MinimumChars;
            public int MaximumChars;
            public int MinimumItems;
            public int MaximumItems;
            public string CharsRemoved;
            public double Floor;
        }

        private class CLanguageModel
        {
            public string Code;
            public string Name;
            public string SpecialChars;
            public Dictionary<string, double>[] Probabilities = new Dictionary<string, double>[3];
        }

        /// <summary>
        /// Each method whose length range and minimum the text meets names the language that explains its items
        /// best; the language most methods name is the result. The result is "UNK" when no method can be used,
        /// when the methods are split, or when no known language fits; "ErrorInALI" when the model can't be read.
        /// With pUseSpecialChars, a language is left out when more than 2% of the text's letters are letters
        /// beyond a-z that it doesn't use. Web text (pIsWeb) is scored without its addresses; the page markup
        /// (pRawHtml) isn't scored. In test mode the method results also carry their hits and item counts.
        /// </summary>
        public void IdentifyLanguage(string pText, out string pResult, out double pProbability, out string pLanguage,
                                     out string pTrigramResult, out string pQuadgramResult, out string pWordResult,
                                     bool pUseSpecialChars, string pModelXmlPath, bool pIsWeb, string pRawHtml, bool pTestMode)
        {
            pResult = CONST_UNKNOWN;
            pProbability = 0;
            pLanguage = CONST_UNKNOWN;
            string[] methodResults = { CONST_UNKNOWN, CONST_UNKNOWN, CONST_UNKNOWN };
            try
            {
                CMethod[] methods;
                List<CLanguageModel> languages = _LoadModel(pModelXmlPath, out methods);
                string text = (pText ?? "").ToLowerInvariant();
                if (pIsWeb) text = _RemoveAddresses(text);

                List<CLanguageModel> candidates = new List<CLanguageModel>();
                foreach (CLanguageModel language in languages)
                {
                    if (!pUseSpecialChars || !_UsesForeignLetters(text, language.SpecialChars))
                        candidates.Add(language);
                }

                double[] totals = new double[candidates.Count];
                Dictionary<string, int> votes = new Dictionary<string, int>();
                for (int m = 0; m < methods.Length && candidates.Count > 0; m++)
                {
                    CMethod method = methods[m];
                    string cleaned = _GetCleanText(text, method.CharsRemoved);
                    if (cleaned.Length < method.MinimumChars || cleaned.Length > method.MaximumChars) continue;
                    List<string> items = _GetItems(cleaned, method.GramSize);
                    if (items.Count > method.MaximumItems) items.RemoveRange(method.MaximumItems, items.Count - method.MaximumItems);
                    if (items.Count < method.MinimumItems) continue;

                    int best = -1;
                    bool tie = false;
                    double[] scores = new double[candidates.Count];
                    int[] hits = new int[candidates.Count];
                    for (int l = 0; l < candidates.Count; l++)
                    {
                        foreach (string item in items)
                        {
                            double probability;
                            if (candidates[l].Probabilities[m].TryGetValue(item, out probability)) hits[l]++;
                            else probability = method.Floor;
                            scores[l] += Math.Log(probability);
                        }
                        totals[l] += scores[l];
                        if (best < 0 || scores[l] > scores[best]) { best = l; tie = false; }
                        else if (scores[l] == scores[best]) tie = true;
                    }
                    if (tie || hits[best] == 0) continue;

                    string code = candidates[best].Code;
                    methodResults[m] = pTestMode ? code + ":" + hits[best] + "/" + items.Count : code;
                    int count;
                    votes.TryGetValue(code, out count);
                    votes[code] = count + 1;
                }

                int mostVotes = 0;
                foreach (KeyValuePair<string, int> vote in votes)
                {
                    if (vote.Value > mostVotes) { mostVotes = vote.Value; pResult = vote.Key; }
                    else if (vote.Value == mostVotes) pResult = CONST_UNKNOWN;
                }
                for (int l = 0; l < candidates.Count && pResult != CONST_UNKNOWN; l++)
                {
                    if (candidates[l].Code != pResult) continue;
                    double sum = 0;
                    foreach (double total in totals) sum += Math.Exp(total - totals[l]);
                    pProbability = 1 / sum;
                    pLanguage = candidates[l].Name;
                }
            }
            catch
            {
                pResult = CONST_ERROR_IN_ALI;
            }
            pTrigramResult = methodResults[0];
            pQuadgramResult = methodResults[1];
            pWordResult = methodResults[2];
        }

        /// <summary>
        /// Lower-cases the text and turns white space and the removed characters into single spaces. The model
        /// builder (AliModelBuilder) cleans its samples the same way.
        /// </summary>
        internal static string _GetCleanText(string pText, string pCharsRemoved)
        {
            StringBuilder cleaned = new StringBuilder(pText.Length);
            foreach (char c in pText.ToLowerInvariant())
            {
                bool space = char.IsWhiteSpace(c) || pCharsRemoved.IndexOf(c) >= 0;
                if (!space) cleaned.Append(c);
                else if (cleaned.Length > 0 && cleaned[cleaned.Length - 1] != ' ') cleaned.Append(' ');
            }
            return cleaned.ToString().Trim();
        }

        /// <summary>
        /// The words of a clean text (pGramSize 0), or the n-grams of each word marked "_word_".
        /// </summary>
        internal static List<string> _GetItems(string pCleanText, int pGramSize)
        {
            List<string> items = new List<string>();
            foreach (string word in pCleanText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (pGramSize == 0)
                {
                    items.Add(word);
                    continue;
                }
                string marked = "_" + word + "_";
                for (int i = 0; i + pGramSize <= marked.Length; i++)
                    items.Add(marked.Substring(i, pGramSize));
            }
            return items;
        }

        private static bool _UsesForeignLetters(string pText, string pSpecialChars)
        {
            int letters = 0;
            int foreign = 0;
            foreach (char c in pText)
            {
                if (!char.IsLetter(c)) continue;
                letters++;
                if (c > 'z' && pSpecialChars.IndexOf(c) < 0) foreign++;
            }
            return foreign * 50 > letters;
        }

        private static string _RemoveAddresses(string pText)
        {
            StringBuilder text = new StringBuilder();
            foreach (string word in pText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.Contains("://") || word.StartsWith("www.") || word.Contains("@")) continue;
                text.Append(word).Append(' ');
            }
            return text.ToString();
        }

        private static List<CLanguageModel> _LoadModel(string pModelXmlPath, out CMethod[] pMethods)
        {
            XmlDocument document = new XmlDocument();
            document.Load(pModelXmlPath);
            XmlElement root = document.DocumentElement;
            if (root.Name != CAutoLangDetectionConstants.CONST_MAIN_NODE_NAME)
                throw new XmlException("Not a language model: " + pModelXmlPath);

            pMethods = new CMethod[_MethodNodeNames.Length];
            for (int m = 0; m < pMethods.Length; m++)
            {
                string[] names = _MethodNodeNames[m];
                string[] range = _Split(root[names[0]].InnerText);
                pMethods[m] = new CMethod();
                pMethods[m].GramSize = _MethodGramSizes[m];
                pMethods[m].MinimumChars = int.Parse(range[0], CultureInfo.InvariantCulture);
                pMethods[m].MaximumChars = int.Parse(range[1], CultureInfo.InvariantCulture);
                pMethods[m].MinimumItems = int.Parse(root[names[1]].InnerText, CultureInfo.InvariantCulture);
                pMethods[m].MaximumItems = int.Parse(root[names[2]].InnerText, CultureInfo.InvariantCulture);
                pMethods[m].CharsRemoved = root[names[3]].InnerText;
                pMethods[m].Floor = double.MaxValue;
            }

            List<CLanguageModel> languages = new List<CLanguageModel>();
            foreach (XmlElement node in root.GetElementsByTagName(CAutoLangDetectionConstants.CONST_LANG_NODE_NAME))
            {
                CLanguageModel language = new CLanguageModel();
                language.Code = node.GetAttribute("code");
                language.Name = node.GetAttribute("name");
                XmlElement specialChars = node[CAutoLangDetectionConstants.CONST_SPECIAL_CHARS_NODE_NAME];
                language.SpecialChars = specialChars == null ? "" : specialChars.InnerText;
                for (int m = 0; m < pMethods.Length; m++)
                {
                    string[] items = _Split(node[_MethodNodeNames[m][4]].InnerText);
                    string[] probabilities = _Split(node[_MethodNodeNames[m][5]].InnerText);
                    language.Probabilities[m] = new Dictionary<string, double>();
                    for (int i = 0; i < items.Length; i++)
                    {
                        double probability = double.Parse(probabilities[i], CultureInfo.InvariantCulture);
                        language.Probabilities[m][items[i]] = probability;
                        pMethods[m].Floor = Math.Min(pMethods[m].Floor, probability / 2);
                    }
                }
                languages.Add(language);
            }
            foreach (CMethod method in pMethods)
                if (method.Floor == double.MaxValue) method.Floor = 1e-6;
            return languages;
        }

        private static string[] _Split(string pList)
        {
            return pList.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
