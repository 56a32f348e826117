/*
 * Starts the desktop client. If another instance is already running, it brings that window forward
 * and exits. Otherwise it loads the current user and the application configuration, upgrades
 * dictionary encryption for the first non-light user, and opens a main form chosen by product type
 * and activation state. The Win32 imports are used only to restore and focus the other instance's
 * window.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Talnolia.TransClient.TCCCB
{
    using Talnolia.Common;
    using Talnolia.TransClient.Common;
    using Talnolia.TransClient.TCCCommon;
    using Talnolia.TransClient.TDM;

    static class Program
    {
        public const string CONST_TCB = "Talnolia.TransClient.TCCCB";
        [DllImport("user32.dll")]
        private static extern void SetForegroundWindow(IntPtr HWND);
        private const int SW_RESTORE = 9;
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes before everything
            // else.
            Application.SetCompatibleTextRenderingDefault(false);

            //Single-Instance Check Process
            Process[] processes = Process.GetProcessesByName(CONST_TCB);
            // The list includes this process, so a count above one means another copy is running.
            if (processes.Length > 1)
            {
                int Index = 0;
                for (int n = 0; n < processes.Length; n++)
                {
                    if (Process.GetCurrentProcess().Id != processes[n].Id)
                    {
                        Index = n;
                        break;
                    }
                }
                IntPtr HWND;
                HWND = processes[Index].MainWindowHandle;
                // A zero handle means the other process has no main window, and this instance then
                // just exits.
                if (HWND != IntPtr.Zero)
                {
                    // A minimized window is restored first, since bringing it to the foreground
                    // alone would leave it minimized.
                    if (IsIconic(HWND))
                        ShowWindowAsync(HWND, SW_RESTORE);
                    SetForegroundWindow(HWND);
                }
                return;
            }
            //! Single-Instance Check Process

            TCCUser.LoadCurrentUser();
            TCCConfig.LoadAppConfiguration();

            CTransClientUser objTransClientUser = new CTransClientUser();
            // Trimmed so that a whitespace-only name counts as no user.
            string strNonLightUser = objTransClientUser.GetFirstNonLightUser().Trim();
            if (strNonLightUser.Length > 0)
            {
                CTDMFileHandler.UpgradeDictionaryEncryption(strNonLightUser);
            }

            // Both CB editions open TCCCBMain; every other product picks a form by activation
            // state.
            if (TCCUser.UserProductType == EProductType.TCCCB || TCCUser.UserProductType == EProductType.TCCCBPro)
            {
                Application.Run(new TCCCBMain());
                return;
            }

            if (TCCUser.TransClientUser.IsActivatedUser)
            {
                Application.Run(new frmActivatedLight());
            }
            else
            {
                Application.Run(new frmUnActivated());
            }
        }
    }
}
