/*
 * Choices for TranslationComplete, numbered Open 1, SaveAs 2 and Cancel 3; that form's Mode field
 * starts at Cancel.
 */
namespace Talnolia.TransClient.TCC
{
	public enum DialogMode
	{
		Open=1,
		SaveAs=2,
		Cancel=3
	}
}
