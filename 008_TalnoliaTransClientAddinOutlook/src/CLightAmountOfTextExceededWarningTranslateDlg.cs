using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Translate alert of a Light user whose mail has more words than Light translates.
	/// </summary>
	public class CLightAmountOfTextExceededWarningTranslateDlg : CTransAlertDlg
	{
		public CLightAmountOfTextExceededWarningTranslateDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.TransClient, "PurchaseURL", false)
		{
		}
	}
}
