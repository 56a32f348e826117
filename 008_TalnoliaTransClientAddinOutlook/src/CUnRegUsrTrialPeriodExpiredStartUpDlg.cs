using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Startup alert of an unregistered user whose trial is over (CTransOutlookAddin.ValidateUser).
	/// </summary>
	public class CUnRegUsrTrialPeriodExpiredStartUpDlg : CTransAlertDlg
	{
		public CUnRegUsrTrialPeriodExpiredStartUpDlg()
			: base(new string[0], EProductType.TransClientAddIn, "RegisterURL", false)
		{
		}
	}
}
