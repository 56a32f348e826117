using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send and translate alert of an unregistered user: shows the trial mails left.
	/// </summary>
	public class CUnRegProductUsageAlertDlg : CTransAlertDlg
	{
		public CUnRegProductUsageAlertDlg(long pTalnoliaRemainingMailLimit)
			: base(new string[] { CONST_TALNOLIA_REMAINING_MAIL_LIMIT, pTalnoliaRemainingMailLimit.ToString() }, EProductType.Outlook, "PurchaseProURL", true)
		{
		}
	}
}
