using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Translate alert of an unregistered user who has used up the trial requests.
	/// </summary>
	public class CUnRegUsrTrialPeriodWarningTranslateDlg : CTransAlertDlg
	{
		public CUnRegUsrTrialPeriodWarningTranslateDlg()
			: base(new string[0], EProductType.TransClientAddIn, "RegisterURL", false)
		{
		}
	}
}
