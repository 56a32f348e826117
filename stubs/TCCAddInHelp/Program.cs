// Stand-in for the add-in help program that the wizard (016 CTCCWizardUtils.StartApplication) starts a few seconds
// after MS Outlook ("1") or MS Word ("2"): the help pages themselves can't be had here, so a plain window says which
// add-in help was asked for. Its "Don't show this help again" box turns the user's help preference off
// (TCCUser.SetTCCHelpPref, HKCU\Software\Talnolia\<email>\TCCHelpOLPref or TCCHelpWordPref), which the wizard's
// option screens then offer to turn on again.
//   mono Talnolia.TransClient.TCCAddInHelp.exe 1|2
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.TransClient.TCCCommon;

namespace Talnolia.TransClient.TCCAddInHelp
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] pArgs)
		{
			Application.EnableVisualStyles();
			int pAppType = 0;
			if (pArgs.Length > 0)
			{
				int.TryParse(pArgs[0], out pAppType);
			}
			string pAddIn = pAppType == (int)ETCCApssToLoad.Outlook ? "MS Outlook" : (pAppType == (int)ETCCApssToLoad.Word ? "MS Word" : null);

			Form pForm = new Form();
			pForm.Text = "Talnolia add-in help";
			pForm.ClientSize = new Size(420, 150);
			pForm.FormBorderStyle = FormBorderStyle.FixedDialog;
			pForm.MaximizeBox = false;
			pForm.StartPosition = FormStartPosition.CenterScreen;
			Label pText = new Label();
			pText.SetBounds(12, 12, 396, 60);
			pText.Text = pAddIn == null
				? "No add-in help was asked for (argument \"" + (pArgs.Length > 0 ? pArgs[0] : "") + "\"; 1 is MS Outlook, 2 is MS Word)."
				: "Help for the Talnolia add-in for " + pAddIn + " (argument " + pAppType + "): open a "
					+ (pAppType == (int)ETCCApssToLoad.Word ? "document" : "mail") + " in " + pAddIn + " and choose Translate from the Talnolia menu.";
			CheckBox pDontShow = new CheckBox();
			pDontShow.SetBounds(12, 80, 396, 24);
			pDontShow.Text = "Don't show this help again";
			pDontShow.Enabled = pAddIn != null;
			Button pClose = new Button();
			pClose.SetBounds(333, 115, 75, 23);
			pClose.Text = "Close";
			pClose.Click += delegate { pForm.Close(); };
			pForm.Controls.AddRange(new Control[] { pText, pDontShow, pClose });
			pForm.FormClosed += delegate
			{
				if (pDontShow.Checked)
				{
					TCCUser.LoadCurrentUser();
					TCCUser.SetTCCHelpPref(pAppType, false);
				}
			};
			Application.Run(pForm);
		}
	}
}
