using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of an unregistered user whose mail has more words than the trial translates.
	/// </summary>
	public class CUnRegAmountOfTextExceededWarningDlg : CTransAlertDlg
	{
		public CUnRegAmountOfTextExceededWarningDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.Outlook, "PurchaseProURL", false)
		{
		}
	}
}
