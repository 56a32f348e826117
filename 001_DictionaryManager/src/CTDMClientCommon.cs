/*
 * Provides the Dictionary Manager's shared constants and static lookups: part-of-speech codes,
 * language codes, gender letters, term and tree flags, and a NodeType enum. Configuration readers
 * take values from appSettings and from per-language sections named "Lang" plus a source-language
 * code. GetGenderConfigValue builds on GetConfigKeyValue so that it reads a gender key only for
 * parts of speech that the section lists. The remaining methods are switch lookups between list
 * indexes, database POS strings and resource keys, and they return an empty string for anything
 * unmatched. ConvertPOS works the other way, from a localized string back to a constant, through
 * frmDM.GetResourceString.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;

using Talnolia.Common;
using Talnolia.TransClient.Common;


using System.Data.OleDb; 

using System.Windows.Forms;
using Talnolia.Common;

namespace DictionaryManager
{
    /// <summary>
    /// Summary description for CTDMClientCommon.
    /// </summary>
    public class CTDMClientCommon
    {
        /// <summary>
        /// Part-of-speech codes as stored in the database; ConvertPOSByIndex maps list indexes 0 to
        /// 8 onto them in this same order.
        /// </summary>
        public const string CONST_POS_ALL = "ALL";
        public const string CONST_POS_NOUN = "NOUN";
        public const string CONST_POS_PNOUN = "PNOUN";
        public const string CONST_POS_VERB = "VERB";
        public const string CONST_POS_ADJ = "ADJ";
        public const string CONST_POS_ADV = "ADV";
        public const string CONST_POS_ACRONYM = "ACRONYM";
        public const string CONST_POS_CTERM = "CTERM";
        public const string CONST_POS_FE = "FE";

        /// <summary>
        /// Language codes are held as hex-formatted strings, so every comparison with them in this
        /// document is an exact, case-sensitive string match; a code written as "0x040c" matches
        /// none of them.
        /// </summary>
        public const string CONST_LANG_EN = "0x0809";
        public const string CONST_LANG_FR = "0x040C";
        public const string CONST_LANG_DE = "0x0407";
        public const string CONST_LANG_IT = "0x0410";
        public const string CONST_LANG_ES = "0x0C0A";
        public const string CONST_LANG_CH = "0x0004";
        public const string CONST_LANG_PT = "0x0816";
        public const string CONST_LANG_NL = "0x0413";
        public const string CONST_LANG_SW = "0x041D";
        public const string CONST_LANG_EL = "0x0408";
        public const string CONST_LANG_RU = "0x0419";
        public const string CONST_LANG_AR = "0x0001";
        public const string CONST_LANG_KO = "0x0412";
        public const string CONST_LANG_JP = "0x0411";

        //Added for bug 102795 in Talnolia 9
        public const string CONST_GEN_MASCULINE = "M";
        public const string CONST_GEN_FEMININE = "F";
        public const string CONST_GEN_NEUTER = "N";
        public const string CONST_GEN_UNDEFINED = "U";

        /// <summary>
        /// CONST_DICT_USD and CONST_TERMTYPE_DE share the value "1", so a bare "1" can only be read
        /// correctly if the caller knows which of the two it is comparing against.
        /// </summary>
        public const string CONST_DICT_USD = "1";
        public const string CONST_TERMTYPE_DE = "1";
        public const string CONST_TERMTYPE_DNT = "2";

        public const string CONST_CONFIG_DE_POS = "DEPOS";
        public const string CONST_CONFIG_DNT_POS = "DNTPOS";

        /// <summary>
        /// The expand and collapse flags are strings rather than booleans, so they are compared as
        /// text.
        /// </summary>
        public const string CONST_TREE_EXPAND_ALL = "1";
        public const string CONST_TREE_COLLAPSE_ALL = "0";

        /// <summary>Separates the fields of a tree node's tag ("id;type;language").</summary>
        public const string SEMICOLON = ";";


        /// <summary>
        /// Every member is static or const, so no instance is needed, and this constructor has no
        /// body.
        /// </summary>
        public CTDMClientCommon()
        {
        }

        /// <summary>
        /// Reads MaxNodeLength from appSettings. Convert.ToInt32 turns a missing key (null) into 0
        /// and throws FormatException on non-numeric text, so callers can receive a limit of zero.
        /// </summary>
        public static int GetMaxNodeLength()
        {

            int length;
            length = Convert.ToInt32(ConfigurationManager.AppSettings.Get("MaxNodeLength"));
            return length;
        }

        /// <summary>
        /// Looks up strKeyName in the section named "Lang" plus strSL; for example, strSL "0x040C"
        /// reads section "Lang0x040C". A missing section or key surfaces here as a
        /// NullReferenceException, which is logged and turned into an empty string, while any other
        /// exception reaches the caller.
        /// </summary>
        public static string GetConfigKeyValue(string strSL, string strKeyName)
        {

            try
            {
                NameValueCollection section = (NameValueCollection)ConfigurationManager.GetSection("Lang" + strSL);
                string strValue = section.Get(strKeyName).ToString();
                if (strValue == null)
                {
                    return "";
                }
                else
                {
                    return strValue;
                }
            }
            catch (NullReferenceException ex)
            {
                CTransEvents.Log(EventLogEntryType.Error, ex);
                return "";
            }
        }

        public static string[] GetSourceLanguages()
        {
            string strSourceLanguages;
            // Nothing is caught here, unlike in GetConfigKeyValue, so the SourceLanguages key must
            // exist. The value is '|'-separated: "A|B" gives two elements, and a trailing '|' adds
            // an empty last element.
            strSourceLanguages = ConfigurationManager.AppSettings.Get("SourceLanguages").ToString();
            string[] arrSourceLanguages;
            arrSourceLanguages = strSourceLanguages.Split(new char[] { '|' });
            return arrSourceLanguages;
        }

        /// <summary>
        /// Returns the gender setting for a part of speech in two steps. The language section's
        /// GAvailablePOS lists the POS codes that carry gender, and only a listed code leads to a
        /// read of key "G" plus that code. For example, with GAvailablePOS "NOUN|PNOUN", strPOS
        /// "NOUN" returns the value of GNOUN and strPOS "VERB" returns "". The match is exact and
        /// case-sensitive.
        /// </summary>
        public static string GetGenderConfigValue(string strSL, string strPOS)
        {
            string strGenderAvailablePOS = GetConfigKeyValue(strSL, "GAvailablePOS");

            string[] arrPOS;
            int intIndex;
            bool booFound = false;
            //check whether LP need to display gender
            string strTmpPOS = strGenderAvailablePOS;
            // A missing GAvailablePOS comes back as "", which splits into one empty element and so
            // matches no POS constant.
            arrPOS = strTmpPOS.Split(new char[] { '|' });
            if (arrPOS.Length > 0)
            {
                for (intIndex = 0; intIndex < arrPOS.Length; intIndex++)
                {
                    if (arrPOS[intIndex] == strPOS)
                    {
                        booFound = true;
                        break;
                    }
                }
                if (booFound == true)
                {
                    return GetConfigKeyValue(strSL, "G" + strPOS);
                }
                return "";
            }
            return "";
        }


        /// <summary>
        /// Returns strPOS unchanged when it exactly equals one of the nine POS constants and ""
        /// otherwise, so it works as a validator; lower-case "noun" yields "".
        /// </summary>
        public static string GetPOSConstant(string strPOS)
        {
            string strRet = "";

            switch (strPOS)
            {
                case CONST_POS_ALL:
                    strRet = CONST_POS_ALL;
                    break;
                case CONST_POS_NOUN:
                    strRet = CONST_POS_NOUN;
                    break;
                case CONST_POS_PNOUN:
                    strRet = CONST_POS_PNOUN;
                    break;
                case CONST_POS_VERB:
                    strRet = CONST_POS_VERB;
                    break;
                case CONST_POS_ADJ:
                    strRet = CONST_POS_ADJ;
                    break;
                case CONST_POS_ADV:
                    strRet = CONST_POS_ADV;
                    break;
                case CONST_POS_ACRONYM:
                    strRet = CONST_POS_ACRONYM;
                    break;
                case CONST_POS_CTERM:
                    strRet = CONST_POS_CTERM;

                    break;
                case CONST_POS_FE:
                    strRet = CONST_POS_FE;
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// Maps each of the fourteen language constants to a resource key. Any other code,
        /// including a differently cased one, gives "".
        /// </summary>
        public static string Get3LangResourceKey(string strLang)
        {
            string strRet = "";
            switch (strLang)
            {
                case CONST_LANG_DE:
                    strRet = "TDMMessage189";
                    break;
                case CONST_LANG_EN:
                    strRet = "TDMMessage186";
                    break;
                case CONST_LANG_ES:
                    strRet = "TDMMessage188";
                    break;
                case CONST_LANG_IT:
                    strRet = "TDMMessage187";
                    break;
                case CONST_LANG_FR:
                    strRet = "TDMMessage185";
                    break;
                case CONST_LANG_CH:
                    strRet = "TDMMessage190";
                    break;
                case CONST_LANG_PT:
                    strRet = "TDMMessage204";
                    break;
                case CONST_LANG_NL:
                    strRet = "TDMMessage205";
                    break;
                case CONST_LANG_SW:
                    strRet = "TDMMessage206";
                    break;
                case CONST_LANG_EL:
                    strRet = "TDMMessage207";
                    break;
                case CONST_LANG_RU:
                    strRet = "TDMMessage208";
                    break;
                case CONST_LANG_AR:
                    strRet = "TDMMessage209";
                    break;
                case CONST_LANG_KO:
                    strRet = "TDMMessage210";
                    break;
                case CONST_LANG_JP:
                    strRet = "TDMMessage211";
                    break;

            }
            return strRet;
        }

        /// <summary>
        /// Maps a POS constant to its resource key. ConvertPOS reads the keys for PNOUN, ADJ, ADV,
        /// CTERM and FE back, so the two methods must stay in step if any of those keys changes.
        /// </summary>
        public static string GetPOSResourceKey(string strPOS)
        {
            string strRet = "";

            switch (strPOS)
            {
                case CONST_POS_ALL:
                    strRet = "TDMMessage120";
                    break;
                case CONST_POS_NOUN:
                    strRet = "TDMMessage112";
                    break;
                case CONST_POS_PNOUN:
                    strRet = "TDMMessage113";
                    break;
                case CONST_POS_VERB:
                    strRet = "TDMMessage114";
                    break;
                case CONST_POS_ADJ:
                    strRet = "TDMMessage115";
                    break;
                case CONST_POS_ADV:
                    strRet = "TDMMessage116";
                    break;
                case CONST_POS_ACRONYM:
                    strRet = "TDMMessage117";
                    break;
                case CONST_POS_CTERM:
                    strRet = "TDMMessage118";

                    break;
                case CONST_POS_FE:
                    strRet = "TDMMessage119";
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// return related sub dictionaries 
        /// </summary>
        public static string GetSubDictionaries(string pTSDID)
        {
            // Returns the IDs linked to pTSDID as a list in which every ID is followed by '|'.
            // Splitting "15|" on '|' therefore yields "15" plus a trailing empty element. IDs not
            // in the table, such as "1", give "".
            string strReturn = "";
            switch (pTSDID)
            {
                case "2":
                    strReturn = "4|6|8|";
                    break;
                case "3":
                    strReturn = "15|";
                    break;
                case "4":
                    strReturn = "14|13|10|";
                    break;
                case "5":
                    strReturn = "7|5|16|18|";
                    break;
                case "6":
                    strReturn = "3|19|";
                    break;
                case "7":
                    strReturn = "20|1|11|2|17|12|9|";
                    break;
            }

            return strReturn;

        }

        /// <summary>
        /// Convert the tbPartsOfSpeech Index hit by the end user into the string we store in 
        /// the database using the specifications laid out in the CE014 functional specification
        /// </summary>
        public static string ConvertPOSByIndex(int intPOSIndex)
        {
            // Example: index 3 gives VERB. Indexes outside 0 to 8, including negative values, give
            // "".
            string strString = "";

            switch (intPOSIndex)
            {
                case 0:

                    strString = CTDMClientCommon.CONST_POS_ALL;
                    break;

                case 1:

                    strString = CTDMClientCommon.CONST_POS_NOUN;
                    break;

                case 2:

                    strString = CTDMClientCommon.CONST_POS_PNOUN;
                    break;

                case 3:

                    strString = CTDMClientCommon.CONST_POS_VERB;
                    break;

                case 4:

                    strString = CTDMClientCommon.CONST_POS_ADJ;
                    break;

                case 5:
                    strString = CTDMClientCommon.CONST_POS_ADV;
                    break;

                case 6:
                    strString = CTDMClientCommon.CONST_POS_ACRONYM;
                    break;

                case 7:
                    strString = CTDMClientCommon.CONST_POS_CTERM;
                    break;

                case 8:
                    strString = CTDMClientCommon.CONST_POS_FE; ;
                    break;
            }

            return strString;
        }


        /// <summary>
        /// convert the enumerations listed in the Add Dictionary Page to the
        /// Part -of- Speach Enumeration required by the database
        /// </summary>
        public static string ConvertPOS(string strPOS)
        {
            // Upper-cases the input and compares it with the upper-cased localized strings for
            // five POS resource keys, and a match becomes the matching constant. Any other input,
            // such as "noun" or "Verb", passes through only upper-cased; it equals a constant only
            // when the text already spells it. A null strPOS throws at ToUpper.
            string strString = strPOS.ToUpper();

            if (strString == frmDM.GetResourceString("TDMMessage113").ToUpper())
            {
                strString = CONST_POS_PNOUN;
            }
            else if (strString == frmDM.GetResourceString("TDMMessage115").ToUpper())
            {
                strString = CONST_POS_ADJ;
            }
            else if (strString == frmDM.GetResourceString("TDMMessage116").ToUpper())
            {
                strString = CONST_POS_ADV;
            }
            else if (strString == frmDM.GetResourceString("TDMMessage118").ToUpper())
            {
                strString = CONST_POS_CTERM;
            }

            else if (strString == frmDM.GetResourceString("TDMMessage119").ToUpper())
            {
                strString = CONST_POS_FE;
            }

            return strString;

        }

        /// <summary>
        /// Node kinds with explicit numeric values, so each member keeps its number if members are
        /// reordered or added.
        /// </summary>
        public enum NodeType
        {
            Root = 0,
            Term = 1,
            DefsLabel = 2,
            SDEF = 3,
            TransLabel = 4,
            Translation = 5,
            DNTTerm =6
        }
    }
}
