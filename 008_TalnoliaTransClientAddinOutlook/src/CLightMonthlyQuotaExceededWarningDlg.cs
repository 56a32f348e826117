using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send and translate alert of a Light user who has used this month's quota; shows the day the quota starts again.
	/// </summary>
	public class CLightMonthlyQuotaExceededWarningDlg : CTransAlertDlg
	{
		public CLightMonthlyQuotaExceededWarningDlg(string pTalnoliaActualDate)
			: base(new string[] { CONST_TALNOLIA_ACTUAL_DATE, pTalnoliaActualDate }, EProductType.PersonalWordAddin, "PurchaseURL", false)
		{
		}
	}
}
