/*
 * Launches, or brings to the front, the applications the wizard links to, and opens topics in the
 * product's compiled help file. StartApplication turns an application name into an executable
 * path, checks that Word or Outlook is installed, and then either starts a new process or finds a
 * running one and restores its main window through the user32 imports. If the running application
 * is TCC and its main window is hidden, the window handle is read from a memory-mapped file named
 * "TCCMain". A registered window message is then posted to that handle, using the shared static
 * msg field. ShowHelp builds the help file's path from the install directory stored in the
 * registry.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using System.Runtime.InteropServices;


namespace Talnolia.TransClient.TCCWizard
{
    public class CTCCWizardUtils
    {
        /// <summary>
        /// String given to RegisterWindowMessage; the receiving window must register the same
        /// string to recognise the posted message.
        /// </summary>
        static string msgstr = "1";
        /// <summary>
        /// Values for the nCmdShow argument of ShowWindow and ShowWindowAsync; StartApplication
        /// passes SW_SHOWNORMAL and SW_RESTORE.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOWNOACTIVATE = 4;
        public const int SW_SHOW = 5;
        private const int SW_RESTORE = 9;
        private const int SW_SHOWDEFAULT = 10;

        /// <summary>
        /// Posts the show request to the window's own thread without waiting, so a hung target does
        /// not block the wizard.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool
            ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// True when the window is minimized.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]

    static extern bool

       ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]

      static extern bool

         IsWindowVisible(IntPtr hWnd

          );

        /// <summary>
        /// Queues the message on the target window's thread and returns without waiting for it to
        /// be handled.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)]

        public static extern bool PostMessage(

        IntPtr hhwnd,

        uint msg,

        IntPtr wparam,

        IntPtr lparam

        );

        //msg is a register WM_USER message you get from RegisterWindowMessage.

        [DllImport("user32.dll", CharSet=CharSet.Auto,

        SetLastError=true)]

        static extern uint RegisterWindowMessage(

        string lpString);


        [DllImport("user32.dll")]
        static extern void SetForegroundWindow(IntPtr HWND);

        /// <summary>
        /// Message id returned by RegisterWindowMessage; it is assigned again before each post, and
        /// the same string yields the same id within a session.
        /// </summary>
        private static uint msg;

        /// <summary>
        /// These names serve both as process names for GetProcessesByName and, with ".exe"
        /// appended, as executable names.
        /// </summary>
        public const string CONST_OUTLOOK = "Outlook";
        public const string CONST_TSE = "Talnolia.TransClient.TSE";
        public const string CONST_WINWORD = "WINWORD";
        public const string CONST_IE = "IEXPLORE";
        public const string CONST_TCC = "Talnolia.TransClient.TCC";
        public const string CONST_TCB = "Talnolia.TransClient.TCCCB";
        public const string CONST_ACC_HOME = "ACT_HOME";
        public const string CONST_TCCADDINHELP = "Talnolia.TransClient.TCCAddInHelp";
        public const string CONST_TDM = "DictionaryManager";
        public const string CONST_TDP = "Talnolia.TransClient.TCCDP";

        public const string CONST_TTIP_MSWORD = "Open or Create a MS Word Document then select Translate from Talnolia menu";
        public const string CONST_TTIP_TCC = "Select documents or files in TCC then press the translate button";

        public const string CONST_TCC_HELPFILE = "TTC_Help_Files.chm";

        /// <summary>
        /// Topic page names inside the .chm, passed to ShowHelp as HelpDocName.
        /// </summary>
        public const string CONST_SCREEN_MAIN = "Wizard_Mode_-_Start_Screen.htm";
        public const string CONST_SCREEN_TCCDOC_OPTIONS = "Wizard_Mode_-_Document_Screen.htm";
        public const string CONST_SCREEN_TCCEMAIL_OPTIONS = "Wizard_Mode_-_Email_Screen.htm";
        public const string CONST_SCREEN_TCCDICT_OPTIONS = "Manage_Dictionaries.htm";
        public const string CONST_SCREEN_TCCWEB_OPTIONS = "Wizard_Mode_-_Web_Page_Screen.htm";


        public static void ShowHelp(System.Windows.Forms.Control parent, string HelpDocName)
        {
            // The registry directory is joined with a literal backslash, so it is expected to have
            // no trailing separator.
            String helpFilePath = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() +"\\" + CONST_TCC_HELPFILE;
            System.Windows.Forms.Help.ShowHelp(parent,  helpFilePath, System.Windows.Forms.HelpNavigator.Topic, HelpDocName);
        }

        /// <summary>
        /// For names other than Word, IE and ACT_HOME, a running process with that name is reused
        /// and only a fresh start uses args. Example: "Talnolia.TransClient.TCC" becomes
        /// "Talnolia.TransClient.TCC.exe", which is resolved by the normal process search.
        /// </summary>
        public static void StartApplication(string strAppName, string args)
        {
            string fileName = null;
            if (strAppName == CONST_TDM)
            {
                fileName = System.IO.Path.Combine(Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry(), "DM", strAppName + ".exe");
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
                if (strAppName != null)
                {
                    switch (strAppName)
                    {
                        // A missing Word or Outlook install ends the call with a message and
                        // starts nothing.
                        case CONST_WINWORD:
                            if (!Talnolia.TransClient.TCCCommon.TCCUser.IsWordInstalled())
                            {
                                System.Windows.Forms.MessageBox.Show("MS Word is not installed in your system");
                                return;
                            }
                            break;
                        case CONST_OUTLOOK:
                            if (!Talnolia.TransClient.TCCCommon.TCCUser.IsOutlookInstalled())
                            {
                                System.Windows.Forms.MessageBox.Show("MS Outlook is not installed in your system");
                                return;
                            }
                            break;
                    }
                }
                // Word and IE always get a new process, even when one is already running.
                if (strAppName == CONST_WINWORD || strAppName == CONST_IE)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
                    Process.Start(startInfo);
                    // Help preference 2 (Word) waits about 3 seconds, pumping messages so the
                    // wizard stays responsive, then starts the add-in help with argument "2".
                    if (strAppName == CONST_WINWORD && Talnolia.TransClient.TCCCommon.TCCUser.GetTCCHelpPref(2))
                    {
                        int startTickCount = System.Environment.TickCount;
                        // The difference of two int tick counts stays correct across TickCount
                        // wraparound because C# arithmetic is unchecked by default. For example, a
                        // start of 10000 reaches 3000 elapsed at tick 13000.
                        while ((System.Environment.TickCount - startTickCount) < 3000)
                        {
                            Application.DoEvents();
                        }
                        startInfo = new ProcessStartInfo("Talnolia.TransClient.TCCAddInHelp.exe");
                        startInfo.Arguments = "2";
                        Process.Start(startInfo);
                    }
                }
                else if (strAppName == CONST_ACC_HOME)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
                    // The silent-login URL gets escaped AC and e query parameters; a null
                    // activation code or email is sent as an empty value.
                    startInfo.Arguments = Talnolia.TransClient.TCCCommon.TCCConfig.TCCSilentLoginURL
                        + "?AC=" + Uri.EscapeDataString(Talnolia.TransClient.TCCCommon.TCCUser.TransClientUser.ActivationCode ?? "") +"&e="
                        + Uri.EscapeDataString(Talnolia.TransClient.TCCCommon.TCCUser.TransClientUser.EmailAddress ?? "");
                    Process.Start(startInfo);
                }
                else
                {
                    // Matches by process name without the ".exe" extension.
                    Process[] processes = Process.GetProcessesByName(strAppName);
                    if (processes.Length == 0)
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
                        if (args != null)
                        {
                            startInfo.Arguments = args;
                        }
                        if (strAppName == CONST_TDM)
                        {
                            // The Dictionary Manager runs from its DM folder, the same folder its
                            // executable path was built from.
                            startInfo.WorkingDirectory = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\DM";
                        }
                        Process.Start(startInfo);
                        // Help preference 1 is the Outlook case and passes "1" to the same help
                        // executable after the same 3-second wait.
                        if (strAppName == CONST_OUTLOOK && Talnolia.TransClient.TCCCommon.TCCUser.GetTCCHelpPref(1) == true)
                        {
                            int startTickCount = System.Environment.TickCount;
                            while ((System.Environment.TickCount - startTickCount) < 3000)
                            {
                                Application.DoEvents();
                            }
                            startInfo = new ProcessStartInfo("Talnolia.TransClient.TCCAddInHelp.exe");
                            startInfo.Arguments = "1";
                            Process.Start(startInfo);
                        }
                    }
                    else
                    {
                        // Only the first matching process is used; MainWindowHandle is zero when
                        // that process has no main window.
                        IntPtr hWnd = processes[0].MainWindowHandle;
                        if (strAppName == CONST_TCC)
                        {
                            //check if the TCC main window is open or not
                            if (!IsWindowVisible(hWnd))
                            {
                                //Get the handle from the memory mapped file
                                try
                                {
                                    object m_LockObj = new object();
                                    lock (m_LockObj)
                                    {
                                        // If this read throws, the exception is swallowed and hWnd
                                        // keeps the MainWindowHandle value from above.
                                        hWnd = MemoryMappedFile.ReadHandle("TCCMain");
                                    }
                                }
                                catch (Exception)
                                {

                                }

                                if (hWnd != IntPtr.Zero)
                                {

                                    // A minimized window is shown normally, otherwise restored.
                                    // The registered message is then posted so the TCC process can
                                    // react to the request.
                                    if (IsIconic(hWnd))
                                    {
                                        ShowWindow(hWnd, SW_SHOWNORMAL);
                                    }
                                    else
                                    {
                                        ShowWindow(hWnd, SW_RESTORE);
                                    }

                                    msg = RegisterWindowMessage(msgstr);
                                    PostMessage(hWnd, msg, IntPtr.Zero, IntPtr.Zero);
                                }
                                else
                                {
                                    // With no usable handle the user is told to open TCC from its
                                    // tray icon.
                                    MessageBox.Show("Talnolia Control Centre (Advanced Mode) is either open or running in the background. To invoke the TCC screen, please double click on the TCC icon in the System Tray(This is present on bottom right hand side of your screen).", "Talnolia Information");
                                }

                            }
                            else
                            {

                                // A visible TCC window is only restored if minimized and then
                                // activated, with no message posted.
                                if (IsIconic(hWnd))
                                {
                                    ShowWindowAsync(hWnd, SW_RESTORE);
                                }
                                SetForegroundWindow(hWnd);
                            }
                        }
                        else
                        {
                            if (IsIconic(hWnd))
                            {
                                ShowWindowAsync(hWnd, SW_RESTORE);
                            }
                            SetForegroundWindow(hWnd);
                        }



                    }

                }

            }
            catch (System.IO.FileNotFoundException x)
            {
                // A missing-file error shows only its own message, while any other error also
                // shows the resolved fileName.
                System.Windows.Forms.MessageBox.Show(x.Message);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + ": " + fileName);
            }

        }
    }

}
