using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of an unregistered user: attachments are not translated in the trial; shows the trial mails left.
	/// </summary>
	public class CUnRegAttachmentAlertDlg : CTransAlertDlg
	{
		public CUnRegAttachmentAlertDlg(long pTalnoliaRemainingMailLimit)
			: base(new string[] { CONST_TALNOLIA_REMAINING_MAIL_LIMIT, pTalnoliaRemainingMailLimit.ToString() }, EProductType.Outlook, "PurchaseProURL", true)
		{
		}
	}
}
