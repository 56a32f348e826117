using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of a Pro user whose mail and attachments have more words than the limit; the user may translate anyway.
	/// </summary>
	public class CProAmountOfTextExceededWarningDlg : CTransAlertDlg
	{
		public CProAmountOfTextExceededWarningDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.Outlook, "PurchaseURL", true)
		{
		}
	}
}
