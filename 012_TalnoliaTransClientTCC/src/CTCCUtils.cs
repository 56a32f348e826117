/*
 * Holds shared helpers for the TCC client: process-name constants, help-file topics, supported
 * document types and per-type loading weights. StartApplication maps a constant to an executable,
 * checks that Word or Outlook is installed, and then either launches the program or brings its
 * running window to the front. GetDocType, IsFileExtensionSupported and GetLoadingFactor each take
 * an extension with no leading dot and turn it into a type, a yes/no answer or a progress weight.
 * All members are static, so callers use the class without creating an instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO.MemoryMappedFiles;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;

namespace Talnolia.TransClient.TCC
{
    public class CTCCUtils
    {
        /// <summary>
        /// Used together with IsIconic and ShowWindowAsync in StartApplication to focus a window
        /// that is already open rather than starting a second copy of the program.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern void SetForegroundWindow(IntPtr HWND);
        /// <summary>
        /// Static field initialised when the class is first used, so any call into CTCCUtils
        /// creates this object named "TCCMain".
        /// </summary>
        public static MemoryMappedFile sharedMemory = new MemoryMappedFile("TCCMain");

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);
        /// <summary>
        /// Win32 ShowWindow command that restores a minimised window to its earlier size and
        /// position.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Constant for Outlook Process
        /// </summary>
        public const string CONST_OUTLOOK = "Outlook";
        /// <summary>
        /// Constant for Talnolia Service Editor Process
        /// </summary>
        public const string CONST_TSE = "Talnolia.TransClient.TSE";
        /// <summary>
        /// Constant for MSWord Process
        /// </summary>
        public const string CONST_WINWORD = "WINWORD";
        /// <summary>
        /// Constatn for Internet Explorer Process
        /// </summary>
        public const string CONST_IE = "IEXPLORE";
        /// <summary>
        /// Constatn for Tranclient Control Center Process
        /// </summary>
        public const string CONST_TCC = "Talnolia.TransClient.TCC";
        /// <summary>
        /// Constant for Talnolia Control Browser
        /// </summary>
        public const string CONST_TCB = "Talnolia.TransClient.TCCCB";
        /// <summary>
        /// Constant for Talnolia dictionary manager
        /// </summary>
        public const string CONST_TDM = "DictionaryManager";
        /// <summary>
        /// Constant for the Account Page
        /// </summary>
        public const string CONST_ACC_HOME = "ACT_HOME";
        /// <summary>
        /// Constant for Talnolia Terminology Process
        /// </summary>
        public const string CONST_TDP = "Talnolia.TransClient.TCCDP";

        /// <summary>
        /// Constants for the images files names
        /// </summary>
        public const string CONST_ONIMAGE = "ON.png";
        public const string CONST_OFFIMAGE = "OFF.png";

        /// <summary>
        /// Constat for Text of TCC process Link in CTAPopup
        /// </summary>
        public const string CONST_SERVICETEXT = "Talnolia service is turned $$T1$$";

        public const string CONST_USE_HTTPS = "UseHttps";

        /// <summary>
        /// The help file is looked up in the install directory read from the registry; the .htm
        /// names below are topic names inside it, passed to ShowHelp.
        /// </summary>
        public const string CONST_TCC_HELPFILE = "TTC_Help_Files.chm";
        public const string CONST_SCREEN_MAIN = "Talnolia_Control_Centre.htm";
        public const string CONST_SCREEN_TCCDICT_OPTIONS = "Manage_Dictionaries.htm";
        public const string CONST_SCREEN_TCC_PROPERTIES = "TCC_Properties.htm";


        public enum FileStatus
        {
            Loaded, Being_Uploaded, Queuing, Being_Translated, TranslationCompleted, Being_Downloaded, Completed, Error, Warning
        }

        /// <summary>
        /// The member names double as the list of accepted file extensions in
        /// IsFileExtensionSupported, so adding a member here makes that extension supported.
        /// </summary>
        public enum DocType
        {
            RTF = 0, HTML, DOC, TXT, HTM, DOCX, PDF, XML
        }

        public enum FileLoadingStatus
        {
            Error, Completed
        }

        /// <summary>
        /// Joins the registry install directory with the help file name and opens the given topic,
        /// for example CONST_SCREEN_MAIN for the main screen.
        /// </summary>
        public static void ShowHelp(Control parent, String HelpDocName)
        {
            string strFileName = CTransRegistry.GetDirectoryNameFromRegistry() + "\\" + CONST_TCC_HELPFILE;
            Help.ShowHelp(parent, strFileName, HelpNavigator.Topic, HelpDocName);           
        }

        /// <summary>
        /// Resolves strAppName to an executable. DictionaryManager runs from the DM subfolder, the
        /// account page runs IEXPLORE.exe, and any other name gets ".exe" appended, so "Outlook"
        /// becomes "Outlook.exe". Any exception is shown in a message box and never reaches the
        /// caller.
        /// </summary>
        public static void StartApplication(string strAppName, string args)
        {
            string fileName = null;
            if (strAppName == CONST_TDM)
            {
                fileName = System.IO.Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "DM", "DictionaryManager.exe");
            }
            else if (strAppName == CONST_ACC_HOME)
            {
                fileName = "IEXPLORE.exe";
            }
            else
            {
                fileName = strAppName + ".exe";
            }
            try
            {
                switch (strAppName)
                {
                    // Word and Outlook stop here with a message if they are not installed, before
                    // any process is started.
                    case CONST_WINWORD:
                        if( !TCCUser.IsWordInstalled() )
                        {
                            MessageBox.Show("MS Word is not installed in your system");
                            return;
                        }
                        break;
                    case CONST_OUTLOOK:
                        if (!TCCUser.IsOutlookInstalled())
                        {
                            MessageBox.Show("MS Outlook is not installed in your system");
                            return;
                        }
                        break;
                }
                // Word and Internet Explorer start a new process on every call, with no check for
                // a copy that is already running.
                if (strAppName == CONST_WINWORD || strAppName == CONST_IE)
                {
                    System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(fileName);
                    System.Diagnostics.Process.Start(p);
                }
                else if (strAppName == CONST_ACC_HOME)
                {
                    System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(fileName);
                    // Builds the silent-login query from the user's activation code and e-mail
                    // address. Each value is escaped and null becomes empty, so AC "x y" with no
                    // e-mail gives "?AC=x%20y&e=".
                    p.Arguments = TCCConfig.TCCSilentLoginURL +"?AC="+ 
                        Uri.EscapeDataString(TCCUser.TransClientUser.ActivationCode ?? string.Empty) + "&e=" +
                        Uri.EscapeDataString(TCCUser.TransClientUser.EmailAddress ?? string.Empty);
                    System.Diagnostics.Process.Start(p);
                }
                else
                {
                    // Looks for a running copy by process name, which is strAppName with no
                    // ".exe". If none is found, the program starts with the optional args;
                    // otherwise the first match is reused.
                    System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName(strAppName);
                    if (procs.Length == 0)
                    {
                        System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(fileName);
                        if (args != null)
                        {
                            p.Arguments = args;
                        }

                        if (strAppName == CONST_TDM)
                        {
                            // DictionaryManager gets its own DM folder as its working directory,
                            // which matches the path built for fileName above.
                            p.WorkingDirectory = CTransRegistry.GetDirectoryNameFromRegistry() + "\\DM";
                        }
                        System.Diagnostics.Process.Start(p);
                    }
                    else
                    {
                        // The window must be restored before SetForegroundWindow, because a
                        // minimised window that gets focus would stay minimised.
                        IntPtr HWND = (IntPtr)(procs[0].MainWindowHandle);
                        // If window is minimized then restore it
                        if (IsIconic(HWND))
                        {
                            ShowWindowAsync(HWND, SW_RESTORE);
                        }
                        //Set focus to the winodw
                        SetForegroundWindow(HWND);
                    }
                }

            }
            catch (System.IO.FileNotFoundException eFNF)
            {

                MessageBox.Show(eFNF.Message);
            }
            catch (Exception e)
            {
                // Appends the resolved executable path so the message shows which program failed
                // to start.
                MessageBox.Show(e.Message + ": " +fileName);
            }
        }

        /// <summary>
        /// Matches exact upper-case extensions only, so "rtf" or ".RTF" gives Other. DOCX maps to
        /// DOC, HTM and HTML both map to HTML, and anything not listed returns Other.
        /// </summary>
        public static Talnolia.Common.EFileType GetDocType(string FileExt)
        {
            Talnolia.Common.EFileType type = Talnolia.Common.EFileType.Other;
            switch (FileExt)
            {
                case "RTF":
                    type = Talnolia.Common.EFileType.RTF;
                    break;
                case "DOC":
                    type = Talnolia.Common.EFileType.DOC;
                    break;
                case "HTM":
                    type = Talnolia.Common.EFileType.HTML;
                    break;
                case "HTML":
                    type = Talnolia.Common.EFileType.HTML;
                    break;
                case "TXT":
                    type = Talnolia.Common.EFileType.TEXT;
                    break;
                case "DOCX":
                    type = Talnolia.Common.EFileType.DOC;
                    break;
                case "PDF":
                    type = Talnolia.Common.EFileType.PDF;
                    break;
                case "XML":
                    type = Talnolia.Common.EFileType.XML;
                    break;
                default:
                    type = Talnolia.Common.EFileType.Other;
                    break;
            }
            return type;
        }

        public static bool IsFileExtensionSupported(string strFileExt)
        {
            bool retVal = false;
            // Compares against the DocType names ignoring case, so "pdf" and "Docx" are accepted.
            // Because ToUpper is called on the argument, a null extension throws.
            foreach (string strEnumValue in System.Enum.GetNames(typeof(CTCCUtils.DocType)))
            {
                if (strEnumValue.ToUpper() == strFileExt.ToUpper())
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        public const int CONST_NON_SUPPORTED_PROGRESS_FACTOR = 5;
        public const int CONST_TXT_LOADING_FACTOR = 1;
        public const int CONST_HTM_LOADING_FACTOR = 3;
        public const int CONST_DOC_LOADING_FACTOR = 6;
        public const int CONST_PDF_LOADING_FACTOR = 3;
        public const int CONST_XML_LOADING_FACTOR = 3;

        /// <summary>
        /// Upper-cases the input first, so "docx" and "DOCX" both give 6. An extension that is not
        /// listed, such as "ZIP", keeps the starting value of 1, the TXT factor.
        /// </summary>
        public static int GetLoadingFactor(string FileType)
        {
            int retVal = CONST_TXT_LOADING_FACTOR;

            switch (FileType.ToUpper())
            {
                case "HTM":
                    retVal = CONST_HTM_LOADING_FACTOR;
                    break;
                case "HTML":
                    retVal = CONST_HTM_LOADING_FACTOR;
                    break;
                case "TXT":
                    retVal = CONST_TXT_LOADING_FACTOR;
                    break;
                case "DOC":
                    retVal = CONST_DOC_LOADING_FACTOR;
                    break;
                case "DOCX":
                    retVal = CONST_DOC_LOADING_FACTOR;
                    break;
                case "PDF":
                    retVal = CONST_PDF_LOADING_FACTOR;
                    break;
                case "XML":
                    retVal = CONST_XML_LOADING_FACTOR;
                    break;
                // RTF uses the same weight as Word documents, 6, instead of a factor of its own.
                case "RTF":
                    retVal = CONST_DOC_LOADING_FACTOR;
                    break;
            }
            return retVal;
        }
    }
}
