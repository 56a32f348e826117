using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of a Corporate user whose mail and attachments have more words than the limit.
	/// </summary>
	public class CCorpAmountOfTextExceededWarningDlg : CTransAlertDlg
	{
		public CCorpAmountOfTextExceededWarningDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.Outlook, "PurchaseURL", false)
		{
		}
	}
}
