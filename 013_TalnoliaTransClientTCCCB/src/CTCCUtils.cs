/*
 * Shared constants, enums and static helpers for the translation client. They cover the help file
 * names, a per-type loading factor for weighting progress, and a check of an extension against the
 * supported document types. ShowHelp opens a topic from the help file in the install directory
 * stored in the registry. The helpers keep no state, so they can be called in any order.
 */
using System;
using System.Windows.Forms;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;

namespace Talnolia.TransClient.TCCCB
{
    public class CTCCUtils
    {
        /// <summary>
        /// The member names also serve as the accepted extensions in IsFileExtensionSupported, so
        /// adding a type here makes it supported there.
        /// </summary>
        public enum DocType
        {
            RTF,
            HTML,
            DOC,
            TXT,
            HTM
        }

        public enum FileLoadingStatus
        {
            Error,
            Completed
        }

        public enum FileStatus
        {
            Loaded,
            Being_Uploaded,
            Queuing,
            Being_Translated,
            TranslationCompleted,
            Being_Downloaded,
            Completed,
            Error
        }

        public const string CONST_TCC_HELPFILE = "TTC_Help_Files.chm";
        public const string CONST_SCREEN_MAIN = "Talnolia_Text_Translator.htm";
        public const string CONST_USE_HTTPS = "UseHttps";

        //Default Loading Factors
        public const int CONST_NON_SUPPORTED_PROGRESS_FACTOR = 5;
        public const int CONST_TXT_LOADING_FACTOR = 1;
        public const int CONST_HTM_LOADING_FACTOR = 3;
        public const int CONST_DOC_LOADING_FACTOR = 6;
        
        public static void ShowHelp(Control parent, string HelpDocName)
        {
            // The help file is expected directly under the registered directory, joined with a
            // backslash.
            string strHelpPath = CTransRegistry.GetDirectoryNameFromRegistry() +
                @"\" + CONST_TCC_HELPFILE;
            Help.ShowHelp(parent, strHelpPath, HelpNavigator.Topic, HelpDocName);
        }
        /// <summary>
        /// Return the Necessary Loading Factor
        /// 6 - DOC, RTF
        /// 3 - HTM, HTML
        /// 1 - TXT
        /// </summary>
        /// <param name="FileType"></param>
        /// <returns></returns>
        public static int GetLoadingFactor(string FileType)
        {
            // Starts at the TXT factor, so TXT and any unrecognized type both return 1.
            int iLoadingFactor = CONST_TXT_LOADING_FACTOR;
            // Uppercasing makes the match case-insensitive, so "doc" yields 6; a null argument
            // throws.
            switch (FileType.ToUpper())
            {
                case "HTML":
                case "HTM":
                    iLoadingFactor = CONST_HTM_LOADING_FACTOR;
                    break;
                case "DOC":
                case "RTF":
                    iLoadingFactor = CONST_DOC_LOADING_FACTOR;
                    break;
                case "TXT":
                default:
                    break;
            }
            return iLoadingFactor;
        }
        public static bool IsFileExtensionSupported(string strFileExt)
        {
            bool bSupportedFile = false;
            foreach (string strFileType in Enum.GetNames(typeof(CTCCUtils.DocType)))
            {
                // The bare names are compared, so "htm" or "HTM" returns true while ".htm" with a
                // dot does not.
                if (strFileType.ToUpper() == strFileExt.ToUpper())
                {
                    bSupportedFile = true;
                    break;
                }
            }
            return bSupportedFile;
        }
    }
}
