using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of a Light user: attachments are not translated.
	/// </summary>
	public class CLightAttachmentAlertDlg : CTransAlertDlg
	{
		public CLightAttachmentAlertDlg()
			: base(new string[0], EProductType.TransClient, "PurchaseURL", true)
		{
		}
	}
}
