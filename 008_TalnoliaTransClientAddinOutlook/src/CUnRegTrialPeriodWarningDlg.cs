using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of an unregistered user whose trial is over: send untranslated, register or cancel.
	/// </summary>
	public class CUnRegTrialPeriodWarningDlg : CTransAlertDlg
	{
		public CUnRegTrialPeriodWarningDlg()
			: base(new string[0], EProductType.TransClientAddIn, "RegisterURL", false)
		{
		}
	}
}
