using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Translate alert of a Corporate user whose mail has more words than the limit.
	/// </summary>
	public class CCorpUsrAmountOfTextExceededWarningTranslateDlg : CTransAlertDlg
	{
		public CCorpUsrAmountOfTextExceededWarningTranslateDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.Outlook, "PurchaseURL", false)
		{
		}
	}
}
