/*
 * Starts the desktop client. If another process with the same name is running, it brings that
 * process's main window to the front and exits. Otherwise it loads the current user and the app
 * configuration, and upgrades dictionary encryption for the first non-light user. It then opens
 * one of three main forms, chosen by the user's product type and activation.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TCCCommon;
namespace Talnolia.TransClient.TSE
{
    static class Program
    {
        public const String CONST_TSE = "Talnolia.TransClient.TSE";
        private const int SW_RESTORE = 9;
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern void SetForegroundWindow(IntPtr HWND);
        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            // When more than one process is found, the first entry whose Id differs from this
            // process is used; if none differs, index stays 0.
            Process[] prs = Process.GetProcessesByName(CONST_TSE);
            if (prs.Length > 1)
            {
                int index = 0;
                for (int i = 0; i < prs.Length; i++)
                {
                    if (Process.GetCurrentProcess().Id != prs[i].Id)
                    {
                        index = i;
                        break;
                    }
                }
                // A process without a main window has a zero handle, so nothing is shown; this
                // copy exits either way.
                IntPtr ptr = prs[index].MainWindowHandle;
                if (ptr != IntPtr.Zero)
                {
                    //if window is iconic, show it first
                    if (IsIconic(ptr))
                    {
                        // SW_RESTORE (9) restores the minimized window before it is brought
                        // forward; ShowWindowAsync does not wait for the other process to act.
                        ShowWindowAsync(ptr, SW_RESTORE);
                    }
                    SetForegroundWindow(ptr);
                }
                return;
            }


            //upgrage encyrpt       
            TCCUser.LoadCurrentUser();
            TCCConfig.LoadAppConfiguration();
            CTransClientUser transClientUser = new CTransClientUser();
            // Dictionary encryption is upgraded only when a non-light user name is found; a name
            // that is blank after Trim skips the upgrade.
            string CurrentUser = transClientUser.GetFirstNonLightUser().Trim();
            if (CurrentUser.Length > 0)
                CTDMFileHandler.UpgradeDictionaryEncryption(CurrentUser);

            // Feature and Trial products get the full form; other products get the light form if
            // the user is activated and the unactivated form otherwise.
            if ((TCCUser.UserProductType == EProductType.Feature)
                || (TCCUser.UserProductType == EProductType.Trial))
            {
                #region Activated user
                Application.Run(new frmTSE());
                #endregion
			}
			else if(TCCUser.TransClientUser.IsActivatedUser)
			{
				#region Activated Light user
				Application.Run(new frmActivatedLight());
                #endregion
            }
            else
            {
                #region Inactivated user
                Application.Run(new frmUnActivated());
                #endregion
            }

        }
    }
}
