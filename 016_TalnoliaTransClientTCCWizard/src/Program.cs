using System;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCCWizard
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // User and configuration must be loaded first, since the checks below read product
            // type, preferences and activation state from them.
            Talnolia.TransClient.TCCCommon.TCCUser.LoadCurrentUser();
            Talnolia.TransClient.TCCCommon.TCCConfig.LoadAppConfiguration();

            ///check to see if the current first non-light user has a permission bit that tells use that they have a
            ///dictionary that needs to be upgraded to plus dot NET
            
            Common.CTransClientUser user = new Common.CTransClientUser();
            // Dictionary encryption is upgraded for the first non-light user, if there is one,
            // before any window opens.
            string firstUser = user.GetFirstNonLightUser().Trim();
            if (firstUser.Length > 0){
                TDM.CTDMFileHandler.UpgradeDictionaryEncryption(firstUser);
            }




            // Translation memory products get the wizard, or the full control centre when the
            // wizard preference is off; every other product gets an activated or an unactivated
            // screen.
            if ((Talnolia.TransClient.TCCCommon.TCCUser.UserProductType == Talnolia.Common.EProductType.TalnoliaStandardTranslationMemory) || (Talnolia.TransClient.TCCCommon.TCCUser.UserProductType == Talnolia.Common.EProductType.TalnoliaEnterpriseTranslationMemory))
            {
                if (Talnolia.TransClient.TCCCommon.TCCUser.GetTCCWizardPref() == true)
                {
                    Application.Run(new frmTalnolia());
                }
                else
                {
                    //Wizard mode has been disabled
                    CTCCWizardUtils.StartApplication("Talnolia.TransClient.TCC", null);
                    // No message loop has been started in this branch, so Main simply ends after
                    // the control centre is launched.
                    Application.Exit();
                }


            }
            else
            {
                if (Talnolia.TransClient.TCCCommon.TCCUser.TransClientUser.IsActivatedUser == true)
                {
                    Application.Run(new Talnolia.TransClient.TCCCommon.frmActivatedLight());
                }
                else
                {
                    Application.Run(new Talnolia.TransClient.TCCCommon.frmUnActivated());
                }


            }
        }
    }
}
