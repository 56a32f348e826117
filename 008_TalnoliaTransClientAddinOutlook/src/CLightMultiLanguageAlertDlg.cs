using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Send alert of a Light user whose recipients want several languages (no attachments): the
	/// same choice as CLightMultiLanguagePlusAttachmentAlertDlg (one target language, purchase or
	/// cancel), with its own caption and texts laid over that dialog's.
	/// </summary>
	public class CLightMultiLanguageAlertDlg : CLightMultiLanguagePlusAttachmentAlertDlg
	{
		public CLightMultiLanguageAlertDlg(CTransLanguagePair pTransLanguagePair, CTransMessageProperties pTransMessageProperties, string pSourceLanguage)
			: base(pTransLanguagePair, pTransMessageProperties, pSourceLanguage)
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CLightMultiLanguageAlertDlg));
			foreach (Control tControl in this.Controls)
			{
				resources.ApplyResources(tControl, tControl.Name);
			}
			resources.ApplyResources(this, "$this");
		}
	}
}
