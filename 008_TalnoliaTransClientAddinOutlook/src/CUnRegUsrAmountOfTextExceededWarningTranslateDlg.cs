using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Translate alert of an unregistered user whose mail has more words than the trial translates.
	/// </summary>
	public class CUnRegUsrAmountOfTextExceededWarningTranslateDlg : CTransAlertDlg
	{
		public CUnRegUsrAmountOfTextExceededWarningTranslateDlg(long pTalnoliaLimit, long pEmailWordCount)
			: base(new string[] { CONST_TALNOLIA_WORD_LIMIT, pTalnoliaLimit.ToString(), CONST_EMAIL_WORD_COUNT, pEmailWordCount.ToString() }, EProductType.Outlook, "PurchaseProURL", false)
		{
		}
	}
}
