using System;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCCDP
{
    using Talnolia.TransClient.TCCCommon;

    static class Program
    {
        /// <summary>
        /// The start of Talnolia.TransClient.TCCDP.exe. The caller (frmTCCMD.OpenTCCDP) passes the
        /// job as text: "1" compiles the dictionary, "2" downloads it. Any other argument starts
        /// nothing.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CTCCDPUtils.DPJob JobType;
            if (args.Length > 0 && args[0] == "1")
            {
                JobType = CTCCDPUtils.DPJob.CompileDict;
            }
            else if (args.Length > 0 && args[0] == "2")
            {
                JobType = CTCCDPUtils.DPJob.DownloadDict;
            }
            else
            {
                return;
            }

            TCCUser.LoadCurrentUser();
            TCCConfig.LoadAppConfiguration();
            Application.Run(new frmTCCDP(JobType));
        }
    }
}
