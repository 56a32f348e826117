/*
 * Lets a user compose an e-mail, choose its languages, formality and dictionary profile, and send
 * it for translation. btnSend_Click writes the mail to a temporary HTML file and starts
 * bkUploader. It then shows frmJobStatus modally while tmrTSE polls the server through
 * bkStatusFinder, or fetches a finished review job through bkDownloader. objJob is the shared
 * state these handlers read and change: it is non-null only while a job is being followed. Worker
 * completion handlers match their results against objJob before applying them. After the dialog
 * closes, a downloaded review job goes to ReviewAndSend.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.TSE
{
	/// <summary>
	/// The e-mail translation editor: the user writes a mail (recipients, subject, body), picks the languages,
	/// formality and dictionary profile, and sends it for translation. The mail goes to the translation server as
	/// an HTML document (the subject as its title) in a batch package whose header also names the recipients
	/// (MailTo), the kind of job (SEJobType) and whether the user gets a copy (SendCopy, the TSESendCopyPref).
	/// A SimpleEmail job is sent to the recipients by the server once translated; a ReviewEmail job is downloaded
	/// and shown in frmReviewTranslation, and the server sends it when the user agrees (TCCSetCompleteJobURL with
	/// Send=1). frmJobStatus follows the job meanwhile.
	/// </summary>
	public class frmTSE : Form
	{
		/// <summary>The job in flight; null when there is none.</summary>
		private CTransJob objJob = null;
		/// <summary>
		/// Modal window for the job in flight; SetJobStatus pushes every status change into it, and
		/// a Completed status closes it.
		/// </summary>
		private frmJobStatus m_StatusForm;
		/// <summary>
		/// Set only when bkDownloader finishes successfully and reset to null on each send;
		/// ReviewAndSend runs only when it is non-null.
		/// </summary>
		private string m_TranslatedHtml;
		/// <summary>
		/// Normalised recipient list, written on the UI thread before bkUploader starts and read by
		/// that worker when it builds the packet header.
		/// </summary>
		private string m_Recipients;

		private IContainer components = new Container();
		private Label lblFrom = new Label();
		private Label lblFromVal = new Label();
		private Label lblTo = new Label();
		private TextBox txtTo = new TextBox();
		private Label lblSubject = new Label();
		private TextBox txtSubject = new TextBox();
		private Label lblSL = new Label();
		private ComboBox cmbSL = new ComboBox();
		private Label lblTL = new Label();
		private ComboBox cmbTL = new ComboBox();
		private Label lblFormality = new Label();
		private ComboBox cmbFormality = new ComboBox();
		private Label lblDP = new Label();
		private ComboBox cmbDP = new ComboBox();
		private CheckBox chkReview = new CheckBox();
		private CheckBox chkSendCopy = new CheckBox();
		private TransEMailEditor.TransEMailEditor MailEditor = new TransEMailEditor.TransEMailEditor();
		private Button btnSend = new Button();
		private Button btnClear = new Button();
		private Button btnClose = new Button();
		private Timer tmrTSE;
		/// <summary>
		/// bkUploader runs once per send; bkStatusFinder and bkDownloader are started by tmrTSE;
		/// their completion handlers run on the UI thread.
		/// </summary>
		private BackgroundWorker bkUploader = new BackgroundWorker();
		private BackgroundWorker bkStatusFinder = new BackgroundWorker();
		private BackgroundWorker bkDownloader = new BackgroundWorker();

		public frmTSE()
		{
			InitializeComponent();
			// ServicePointManager's callback is process-wide, so it governs every HTTPS request in
			// the process, not only this form's.
			if (TCCConfig.IsSecure)
			{
				CTransCertificate cer = new CTransCertificate();
				ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(cer.RemoteCertificateValidationCallback);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components owns tmrTSE, so disposing it stops the timer; the child controls are
				// disposed through the Controls collection by the base class.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			tmrTSE = new Timer(components);
			SuspendLayout();
			_Place(lblFrom, "From:", 12, 12, 100);
			_Place(lblFromVal, "", 116, 12, 512);
			_Place(lblTo, "To:", 12, 42, 100);
			txtTo.SetBounds(116, 40, 512, 20);
			_Place(lblSubject, "Subject:", 12, 70, 100);
			txtSubject.SetBounds(116, 68, 512, 20);
			_Place(lblSL, "From language:", 12, 102, 100);
			cmbSL.SetBounds(116, 100, 196, 21);
			_Place(lblTL, "To language:", 330, 102, 100);
			cmbTL.SetBounds(434, 100, 194, 21);
			_Place(lblFormality, "Formality:", 12, 132, 100);
			cmbFormality.SetBounds(116, 130, 196, 21);
			_Place(lblDP, "Dictionary profile:", 330, 132, 100);
			cmbDP.SetBounds(434, 130, 194, 21);
			foreach (ComboBox combo in new ComboBox[] { cmbSL, cmbTL, cmbFormality, cmbDP })
			{
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
			}
			chkReview.SetBounds(12, 160, 312, 22);
			chkReview.Text = "Review the translation before it is sent";
			chkSendCopy.SetBounds(330, 160, 298, 22);
			chkSendCopy.Text = "Send me a copy of the translated e-mail";
			chkSendCopy.CheckedChanged += new EventHandler(chkSendCopy_CheckedChanged);
			MailEditor.SetBounds(12, 190, 616, 318);
			MailEditor.BackColor = Color.White;
			MailEditor.BorderStyle = BorderStyle.FixedSingle;
			MailEditor.EditorType = TransEMailEditor.TransEditorType.HTML;
			MailEditor.FontSize = TransEMailEditor.FontSize.Three;
			MailEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtTo.Anchor = txtSubject.Anchor = lblFromVal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_PlaceButton(btnSend, "Send", 391, new EventHandler(btnSend_Click));
			_PlaceButton(btnClear, "Clear", 472, new EventHandler(btnClear_Click));
			_PlaceButton(btnClose, "Close", 553, new EventHandler(btnClose_Click));
			tmrTSE.Interval = 2000;
			tmrTSE.Tick += new EventHandler(tmrTSE_Tick);
			bkUploader.WorkerReportsProgress = true;
			bkUploader.DoWork += new DoWorkEventHandler(bkUploader_DoWork);
			bkUploader.ProgressChanged += new ProgressChangedEventHandler(bkWorker_ProgressChanged);
			bkUploader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkUploader_RunWorkerCompleted);
			bkStatusFinder.DoWork += new DoWorkEventHandler(bkStatusFinder_DoWork);
			bkStatusFinder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkStatusFinder_RunWorkerCompleted);
			bkDownloader.WorkerReportsProgress = true;
			bkDownloader.DoWork += new DoWorkEventHandler(bkDownloader_DoWork);
			bkDownloader.ProgressChanged += new ProgressChangedEventHandler(bkWorker_ProgressChanged);
			bkDownloader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkDownloader_RunWorkerCompleted);
			Controls.AddRange(new Control[] { lblFrom, lblFromVal, lblTo, txtTo, lblSubject, txtSubject, lblSL, cmbSL, lblTL, cmbTL,
				lblFormality, cmbFormality, lblDP, cmbDP, chkReview, chkSendCopy, MailEditor, btnSend, btnClear, btnClose });
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.WhiteSmoke;
			ClientSize = new Size(640, 560);
			MinimumSize = new Size(656, 400);
			StartPosition = FormStartPosition.CenterScreen;
			Name = "frmTSE";
			Text = "Talnolia E-mail Translation";
			Load += new EventHandler(frmTSE_Load);
			ResumeLayout(false);
		}

		private void _Place(Label pLabel, string pText, int pX, int pY, int pWidth)
		{
			// Every label gets the same 18-pixel height and left alignment.
			pLabel.SetBounds(pX, pY, pWidth, 18);
			pLabel.Text = pText;
			pLabel.TextAlign = ContentAlignment.MiddleLeft;
		}

		private void _PlaceButton(Button pButton, string pText, int pX, EventHandler pClick)
		{
			// All buttons share the row at y=520 with width 75, so the x values 391, 472 and 553
			// leave 6-pixel gaps; the bottom-right anchor keeps them in the corner when the form
			// is resized.
			pButton.SetBounds(pX, 520, 75, 26);
			pButton.Text = pText;
			pButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			pButton.Click += pClick;
		}

		#region Lists and defaults

		/// <summary>The user's defaults are those a new CTransJob takes from the TCC settings.</summary>
		private void frmTSE_Load(object sender, EventArgs e)
		{
			lblFromVal.Text = TCCUser.TransClientUser.EmailAddress;
			// The source and target language lists are built for the user's localisation language.
			CTransLanguagePair objPair = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
			ArrayList alSL = new ArrayList();
			// "0" is the blank entry that ValidateForm refuses.
			alSL.Add(new CTransNameValuePair("0", ""));
			CTransCollection slc = objPair.GetSourceLanguages();
			for (int i = 0; i < slc.Count; i++)
			{
				alSL.Add(slc[i]);
			}
			// The handler is attached before binding, so _Bind's SelectedIndex of 0 (the blank
			// entry) fills cmbTL right away, with an empty list.
			cmbSL.SelectedIndexChanged += new EventHandler(cmbSL_SelectedIndexChanged);
			_Bind(cmbSL, alSL, "Value", "Key");

			ArrayList alFormality = new ArrayList();
			// "0" is the blank that ValidateForm refuses; SaveJobXML treats only "1" as formal.
			alFormality.Add(new CTransComboItem("", "0"));
			alFormality.Add(new CTransComboItem("Formal", "1"));
			alFormality.Add(new CTransComboItem("Informal", "2"));
			_Bind(cmbFormality, alFormality, "DisplayData", "ValueData");

			ArrayList alDP = new ArrayList();
			alDP.Add(new CTransComboItem("", "0"));
			CTransJob defaults = null;
			try
			{
				// The profiles of the user's dictionary, which the Dictionary Manager or a dictionary download makes.
				DataSet ds = new CDictionaryProfile().GetProfiles(TCCUser.TransClientUser.EmailAddress);
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					alDP.Add(new CTransComboItem(row["P_Name"].ToString(), row["P_GUID"].ToString()));
				}
				// The defaults are created inside the try, so if the profiles cannot be read,
				// defaults stays null and every combo is left on its blank entry.
				defaults = new CTransJob();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Your dictionary profiles could not be read: " + ex.Message, "Talnolia");
			}
			_Bind(cmbDP, alDP, "DisplayData", "ValueData");
			if (defaults == null)
			{
				return;
			}

			// Setting the source language fires cmbSL_SelectedIndexChanged and rebinds cmbTL, so
			// the target language can only be set after it; the Count check skips an empty target
			// list.
			cmbSL.SelectedValue = defaults.SL ?? "0";
			if (defaults.TL != null && cmbTL.Items.Count > 0)
			{
				cmbTL.SelectedValue = defaults.TL;
			}
			cmbFormality.SelectedValue = defaults.Formality;
			cmbDP.SelectedValue = defaults.DP ?? "0";
			chkReview.Checked = defaults.JobType == CTSEUtils.SEJobType.ReviewEmail;
			// Setting Checked raises CheckedChanged, which writes the same preference straight
			// back.
			chkSendCopy.Checked = TCCUser.GetTSESendCopyPref();
		}

		private void _Bind(ComboBox pCombo, ArrayList pItems, string pDisplay, string pValue)
		{
			// DataSource is cleared first because Items cannot be changed while a combo is
			// data-bound; the members are set before the list is attached again.
			pCombo.DataSource = null;
			pCombo.Items.Clear();
			pCombo.DisplayMember = pDisplay;
			pCombo.ValueMember = pValue;
			pCombo.DataSource = pItems;
			// An empty list leaves nothing selected (-1), so SelectedValue is null.
			pCombo.SelectedIndex = pItems.Count > 0 ? 0 : -1;
		}

		private void cmbSL_SelectedIndexChanged(object sender, EventArgs e)
		{
			ArrayList alTL = new ArrayList();
			// For the blank "0" source or no selection, cmbTL is bound to an empty list, and its
			// null SelectedValue is then refused by ValidateForm.
			if (cmbSL.SelectedValue != null && cmbSL.SelectedValue.ToString() != "0")
			{
				CTransCollection tlc = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId).GetTargetLanguages(cmbSL.SelectedValue.ToString());
				for (int i = 0; i < tlc.Count; i++)
				{
					alTL.Add(tlc[i]);
				}
			}
			_Bind(cmbTL, alTL, "Value", "Key");
		}

		private void chkSendCopy_CheckedChanged(object sender, EventArgs e)
		{
			// The preference is saved on every change; bkUploader_DoWork reads it back from
			// TCCUser rather than from the checkbox.
			TCCUser.SetTSESendCopyPref(chkSendCopy.Checked);
		}

		#endregion

		#region Sending

		private static string[] _SplitRecipients(string pRecipients)
		{
			return pRecipients.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private bool ValidateForm()
		{
			string[] recipients = _SplitRecipients(txtTo.Text);
			bool recipientsValid = recipients.Length > 0;
			foreach (string recipient in recipients)
			{
				// The &= makes one bad entry fail the whole list, and the initial value makes an
				// empty list fail. A trimmed entry needs more than 2 characters, an '@' after the
				// first character and no space: "@x.com" fails, while "a@b" passes.
				recipientsValid &= recipient.Trim().Length > 2 && recipient.Trim().IndexOf('@') > 0 && recipient.Trim().IndexOf(' ') < 0;
			}
			if (!recipientsValid)
			{
				return _Refuse("Please enter the e-mail addresses of the recipients, separated by ';'", txtTo);
			}
			// Only a body with no text at all is refused; a body of spaces passes.
			if (MailEditor.Document.Body.InnerText.Length == 0)
			{
				return _Refuse("Please enter the text of the e-mail", MailEditor);
			}
			if (cmbSL.SelectedValue == null || cmbSL.SelectedValue.ToString() == "0")
			{
				return _Refuse("Please select the Source Language", cmbSL);
			}
			if (cmbTL.SelectedValue == null)
			{
				return _Refuse("Please select the Target Language", cmbTL);
			}
			if (cmbFormality.SelectedValue.ToString() == "0")
			{
				return _Refuse("Please select the Formality", cmbFormality);
			}
			if (cmbDP.SelectedValue.ToString() == "0")
			{
				return _Refuse("Please select the Dictionary Profile", cmbDP);
			}
			return true;
		}

		private bool _Refuse(string pMessage, Control pControl)
		{
			MessageBox.Show(pMessage, "Talnolia");
			// Focus moves to the field that failed, and false is returned so the caller can return
			// it directly.
			pControl.Focus();
			return false;
		}

		/// <summary>
		/// Uploads the mail and follows the job in frmJobStatus until it ends (or the user closes that window); a
		/// review job is then shown for review and sent when the user agrees.
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{
			// A second click while a job is being followed is ignored.
			if (objJob != null || !ValidateForm())
			{
				return;
			}
			// The temporary file has a unique name and is deleted by bkUploader_DoWork whatever
			// the upload's outcome.
			string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".htm");
			// The subject is HTML-encoded into the title, and GetTitle later reads the translated
			// title back as the subject. The body's markup is inserted as is, written as UTF-8
			// without a byte-order mark to match the meta charset.
			File.WriteAllText(filePath, "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><title>"
				+ WebUtility.HtmlEncode(txtSubject.Text) + "</title></head><body>" + MailEditor.Document.Body.InnerHtml + "</body></html>", new UTF8Encoding(false));
			objJob = new CTransJob();
			objJob.SL = cmbSL.SelectedValue.ToString();
			objJob.TL = cmbTL.SelectedValue.ToString();
			objJob.DP = cmbDP.SelectedValue.ToString();
			objJob.Formality = cmbFormality.SelectedValue.ToString();
			objJob.FileName = filePath;
			objJob.FileExt = EFileType.HTML;
			objJob.JobType = chkReview.Checked ? CTSEUtils.SEJobType.ReviewEmail : CTSEUtils.SEJobType.SimpleEmail;
			objJob.Status = CTSEUtils.FileStatus.Loaded;
			m_Recipients = string.Join(";", _SplitRecipients(txtTo.Text)).Replace(" ", "");
			m_TranslatedHtml = null;

			// Kept in a local so the outcome can still be read after objJob is cleared below; the
			// worker gets this same object.
			CTransJob job = objJob;
			m_StatusForm = new frmJobStatus();
			m_StatusForm.JobType = job.JobType;
			m_StatusForm.JobStatus = CTSEUtils.FileStatus.Loaded;
			// The upload and the timer start before ShowDialog, which blocks until the status
			// window closes; its message loop still delivers timer ticks and worker events.
			bkUploader.RunWorkerAsync(job);
			tmrTSE.Enabled = true;
			m_StatusForm.ShowDialog(this);
			tmrTSE.Enabled = false;
			// A job whose status window was closed before it ended is no longer followed.
			objJob = null;

			// A review job needs both a Completed status and downloaded HTML. A simple job that
			// completed clears the mail. An error, or a window closed early, keeps the mail so it
			// can be sent again.
			if (job.Status == CTSEUtils.FileStatus.Completed && job.JobType == CTSEUtils.SEJobType.ReviewEmail && m_TranslatedHtml != null)
			{
				ReviewAndSend(job);
			}
			else if (job.Status == CTSEUtils.FileStatus.Completed)
			{
				ClearMail();
			}
		}

		/// <summary>Shows the downloaded translation, then has the server send it if the user agrees.</summary>
		private void ReviewAndSend(CTransJob pJob)
		{
			string subject = GetTitle(m_TranslatedHtml);
			new frmReviewTranslation(m_TranslatedHtml, subject, pJob.SL, pJob.TL).ShowDialog(this);
			// The question is asked after the review window closes. Answering No still ends the
			// job on the server, only without Send=1.
			bool send = MessageBox.Show(this, "Send the translated e-mail \"" + subject + "\" to " + m_Recipients + "?", "Talnolia",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			string errorText;
			// If the server call fails, the error is shown and the mail stays in the editor.
			if (!SetCompleteJob(pJob.CSQueueId, send, out errorText))
			{
				MessageBox.Show(this, errorText, "Talnolia");
				return;
			}
			if (send)
			{
				// A new frmJobStatus, set to a completed simple job, serves as the confirmation
				// that the mail was sent.
				frmJobStatus sent = new frmJobStatus();
				sent.JobType = CTSEUtils.SEJobType.SimpleEmail;
				sent.JobStatus = CTSEUtils.FileStatus.Completed;
				sent.ShowDialog(this);
				ClearMail();
			}
		}

		/// <summary>The text of the document's title (the translated subject), or "".</summary>
		private static string GetTitle(string pHtml)
		{
			HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
			doc.LoadHtml(pHtml);
			HtmlAgilityPack.HtmlNode title = doc.DocumentNode.SelectSingleNode("//title");
			// DeEntitize turns entities such as "&amp;" back into "&" before trimming.
			return title == null ? "" : HtmlAgilityPack.HtmlEntity.DeEntitize(title.InnerText).Trim();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			ClearMail();
		}

		private void ClearMail()
		{
			txtTo.Text = "";
			txtSubject.Text = "";
			MailEditor.Document.Body.InnerHtml = "";
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Job status

		private void SetJobStatus(CTSEUtils.FileStatus pStatus, string pErrorText)
		{
			// The user may already have closed the status window; later updates are then dropped.
			if (m_StatusForm != null && !m_StatusForm.IsDisposed)
			{
				m_StatusForm.ErrorText = pErrorText;
				m_StatusForm.JobStatus = pStatus;
			}
		}

		private void bkWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// UserState carries the FileStatus being reported; the percentage is not used.
			SetJobStatus((CTSEUtils.FileStatus)e.UserState, "");
		}

		/// <summary>
		/// Every 2 s while a job is followed: a queued or translating job, and a translated simple job (which the
		/// server is sending), asks for its status; a translated review job is downloaded.
		/// </summary>
		private void tmrTSE_Tick(object sender, EventArgs e)
		{
			if (objJob == null)
			{
				return;
			}
			// Loaded, Being_Uploaded, Being_Downloaded, Completed and Error have no case, so ticks
			// do nothing until bkUploader sets Queuing, and nothing once the job has ended.
			switch (objJob.Status)
			{
				case CTSEUtils.FileStatus.Queuing:
				case CTSEUtils.FileStatus.Being_Translated:
					if (!bkStatusFinder.IsBusy)
					{
						bkStatusFinder.RunWorkerAsync(objJob.CSQueueId);
					}
					break;
				case CTSEUtils.FileStatus.TranslationCompleted:
					// A simple job keeps being polled after translation until the server reports
					// status 6 (Completed).
					if (objJob.JobType == CTSEUtils.SEJobType.SimpleEmail && !bkStatusFinder.IsBusy)
					{
						bkStatusFinder.RunWorkerAsync(objJob.CSQueueId);
					}
					else if (objJob.JobType == CTSEUtils.SEJobType.ReviewEmail && !bkDownloader.IsBusy)
					{
						// The status is changed on the UI thread before the worker starts. This
						// keeps the next tick from starting a second download and lets
						// bkStatusFinder_RunWorkerCompleted ignore a late status reply.
						objJob.Status = CTSEUtils.FileStatus.Being_Downloaded;
						bkDownloader.RunWorkerAsync(objJob.CSQueueId);
					}
					break;
			}
		}

		private void bkUploader_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread and changes the job object directly; RunWorkerCompleted
			// hands it back to the UI thread.
			CTransJob job = (CTransJob)e.Argument;
			string packetFile = null;
			try
			{
				((BackgroundWorker)sender).ReportProgress(100, CTSEUtils.FileStatus.Being_Uploaded);
				// The copy preference is read from TCCUser, the same value
				// chkSendCopy_CheckedChanged stores.
				packetFile = SaveJobXML(job, m_Recipients, TCCUser.GetTSESendCopyPref());
				string errorText;
				long queueId;
				if (UploadFile(packetFile, out errorText, out queueId))
				{
					job.CSQueueId = queueId;
					job.Status = CTSEUtils.FileStatus.Queuing;
				}
				else
				{
					job.ErrorText = errorText;
					job.Status = CTSEUtils.FileStatus.Error;
				}
			}
			catch (Exception ex)
			{
				job.ErrorText = ex.Message;
				job.Status = CTSEUtils.FileStatus.Error;
			}
			finally
			{
				// packetFile is still null if SaveJobXML threw; the temporary HTML file is removed
				// in every case.
				foreach (string file in new string[] { packetFile, job.FileName })
				{
					if (file != null && File.Exists(file))
					{
						File.Delete(file);
					}
				}
				e.Result = job;
			}
		}

		private void bkUploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			CTransJob job = (CTransJob)e.Result;
			// Sends Queuing or Error to the status window; from Queuing on, tmrTSE takes over.
			SetJobStatus(job.Status, job.ErrorText);
		}

		private void bkStatusFinder_DoWork(object sender, DoWorkEventArgs e)
		{
			long queueId = (long)e.Argument;
			string errorText;
			// The queue id travels with the result so the completion handler can match it against
			// the current job.
			e.Result = new object[] { queueId, GetCSJobStatus(queueId, out errorText), errorText };
		}

		private void bkStatusFinder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			object[] result = (object[])e.Result;
			// A reply is discarded if the job has ended, if it is for another job, or if it
			// arrives once a download has begun and would otherwise overwrite Being_Downloaded.
			if (objJob == null || objJob.CSQueueId != (long)result[0] || objJob.Status == CTSEUtils.FileStatus.Being_Downloaded)
			{
				return;
			}
			objJob.Status = (CTSEUtils.FileStatus)result[1];
			objJob.ErrorText = (string)result[2];
			SetJobStatus(objJob.Status, objJob.ErrorText);
		}

		private void bkDownloader_DoWork(object sender, DoWorkEventArgs e)
		{
			((BackgroundWorker)sender).ReportProgress(100, CTSEUtils.FileStatus.Being_Downloaded);
			string html, errorText;
			bool downloaded = DownloadJob((long)e.Argument, out html, out errorText);
			e.Result = new object[] { downloaded, html, errorText };
		}

		private void bkDownloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			object[] result = (object[])e.Result;
			if (objJob == null)
			{
				return;
			}
			if ((bool)result[0])
			{
				m_TranslatedHtml = (string)result[1];
				objJob.Status = CTSEUtils.FileStatus.Completed;
			}
			else
			{
				objJob.ErrorText = (string)result[2];
				objJob.Status = CTSEUtils.FileStatus.Error;
			}
			// For a review job, Completed closes the status window.
			SetJobStatus(objJob.Status, objJob.ErrorText);
		}

		#endregion

		#region Translation server

		/// <summary>
		/// The job's batch package with the mail's recipients, job type and copy preference in its header, saved in
		/// the Uploaded folder.
		/// </summary>
		private static string SaveJobXML(CTransJob pJob, string pRecipients, bool pSendCopy)
		{
			CTransClientUser user = TCCUser.TransClientUser;
			string dictionaries = new CDictionaryProfile().GetProfileDictionaries(user.EmailAddress, pJob.DP);
			// Only formality "1" is sent as formal; "2" goes as false. The dictionaries are those
			// of the selected profile.
			Stream stream = new CTransXMLPacker().CreateBatchPackage(user.EmailAddress, user.ProductType, user.ActivationCode, user.MachineId.ToString(),
				user.LocalisationLanguageId, pJob.SL, pJob.TL, pJob.FileName, pJob.FileExt, pJob.Formality == "1", pJob.AAT, dictionaries);
			stream.Position = 0;
			XmlDocument packet = new XmlDocument();
			packet.Load(stream);
			// The mail-specific values are added as attributes of the request header that
			// CreateBatchPackage produced.
			XmlElement header = (XmlElement)packet.SelectSingleNode("/TalnoliaRequest/Header");
			header.SetAttribute("MailTo", pRecipients);
			header.SetAttribute("SEJobType", pJob.JobType.ToString());
			header.SetAttribute("SendCopy", pSendCopy ? "y" : "n");
			Directory.CreateDirectory(TCCUser.UploadDirectory);
			// A fresh GUID name keeps concurrent or leftover packets from colliding;
			// bkUploader_DoWork deletes the file.
			string packetFile = TCCUser.UploadDirectory + "\\" + Guid.NewGuid() + ".xml";
			packet.Save(packetFile);
			return packetFile;
		}

		private static bool UploadFile(string pFileName, out string pErrorText, out long pQueueId)
		{
			pErrorText = "";
			pQueueId = 0;
			try
			{
				WebClient client = new WebClient();
				client.UseDefaultCredentials = true;
				// Both the "?v=2" marker and the Windows credentials of the current user go with
				// the upload.
				byte[] reply = client.UploadFile(TCCConfig.UploadURL + "?v=2", pFileName);
				int errorId = 0;
				string errorMessage = "";
				// The reply is read twice, so each read gets its own MemoryStream over the same
				// bytes.
				if (new CTransXMLPacker().IsError(new MemoryStream(reply), ref errorId, ref errorMessage))
				{
					pErrorText = errorId + " " + errorMessage;
					return false;
				}
				XmlDocument result = new XmlDocument();
				result.XmlResolver = null;
				result.Load(new MemoryStream(reply));
				// A reply without a QueueId yields "", which Convert.ToInt64 rejects with a
				// FormatException; the general catch turns that into the error text.
				pQueueId = Convert.ToInt64(result.DocumentElement.GetAttribute("QueueId"));
				return true;
			}
			catch (WebException ex)
			{
				pErrorText = GetWebExceptionText(ex);
			}
			catch (Exception ex)
			{
				pErrorText = ex.Message;
			}
			return false;
		}

		/// <summary>The job's state from the V=2 status reply: 1 queuing, 2 translating, 3 translated, 6 done, 0 error.</summary>
		private static CTSEUtils.FileStatus GetCSJobStatus(long pQueueId, out string pErrorText)
		{
			pErrorText = "";
			try
			{
				// The e-mail address is escaped for the query string.
				XmlDocument reply = _GetXml(TCCConfig.GetStatusURL + "?EMail=" + Uri.EscapeDataString(TCCUser.TransClientUser.EmailAddress)
					+ "&LocalisationId=" + TCCUser.TransClientUser.LocalisationLanguageId + "&V=2&Q=" + pQueueId);
				// Only children of the root carrying this queue id are checked. The first one with
				// a listed status returns it; otherwise its ErrorText is kept, and the method ends
				// with Error.
				foreach (XmlElement node in reply.DocumentElement.SelectNodes("*[@QueueId='" + pQueueId + "']"))
				{
					switch (node.GetAttribute("Status"))
					{
						case "1":
							return CTSEUtils.FileStatus.Queuing;
						case "2":
							return CTSEUtils.FileStatus.Being_Translated;
						case "3":
							return CTSEUtils.FileStatus.TranslationCompleted;
						case "6":
							return CTSEUtils.FileStatus.Completed;
						case "7":
							return CTSEUtils.FileStatus.Being_Downloaded;
					}
					pErrorText = node.GetAttribute("ErrorText");
				}
				// No matching element, or one with an empty ErrorText, gives a generic failure
				// message.
				if (pErrorText == "")
				{
					pErrorText = "The translation of the e-mail failed.";
				}
			}
			catch (WebException ex)
			{
				pErrorText = GetWebExceptionText(ex);
			}
			catch (Exception ex)
			{
				pErrorText = ex.Message;
			}
			return CTSEUtils.FileStatus.Error;
		}

		/// <summary>The translated mail (HTML) from the job's download packet.</summary>
		private static bool DownloadJob(long pQueueId, out string pHtml, out string pErrorText)
		{
			pHtml = null;
			pErrorText = "";
			try
			{
				XmlDocument packet = _GetXml(TCCConfig.DownloadURL + "?QueueId=" + pQueueId + "&V=2");
				Directory.CreateDirectory(TCCUser.DownloadDirectory);
				// The packet is saved under the queue id because IsError and DecryptInsertedFile
				// work on a file path; it is deleted once read.
				string packetFile = TCCUser.DownloadDirectory + "\\" + pQueueId + ".xml";
				packet.Save(packetFile);
				CTransXMLPacker packer = new CTransXMLPacker();
				string errorId = "", errorMessage = "", fileName = "", directory = "";
				if (packer.IsError(packetFile, ref errorId, ref errorMessage, ref fileName, ref directory))
				{
					pErrorText = errorMessage;
				}
				else
				{
					// The decrypted bytes are read as UTF-8, and a leading byte-order mark is
					// trimmed so the HTML starts with its markup.
					pHtml = Encoding.UTF8.GetString(packer.DecryptInsertedFile(packetFile)).TrimStart('\uFEFF');
				}
				File.Delete(packetFile);
			}
			catch (WebException ex)
			{
				pErrorText = GetWebExceptionText(ex);
			}
			catch (Exception ex)
			{
				pErrorText = ex.Message;
			}
			// Success means HTML was obtained; an error packet or an exception leaves pHtml null.
			return pHtml != null;
		}

		/// <summary>Ends the job on the server; with pSend the server first sends the translated mail.</summary>
		private static bool SetCompleteJob(long pQueueId, bool pSend, out string pErrorText)
		{
			pErrorText = "";
			try
			{
				// The reply's content is not examined; any response that parses as XML without an
				// exception counts as success.
				_GetXml(TCCConfig.SetCompleteURL + "?QueueId=" + pQueueId + (pSend ? "&Send=1" : ""));
				return true;
			}
			catch (WebException ex)
			{
				pErrorText = GetWebExceptionText(ex);
			}
			catch (Exception ex)
			{
				pErrorText = ex.Message;
			}
			return false;
		}

		private static XmlDocument _GetXml(string pUrl)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(pUrl);
			request.UseDefaultCredentials = true;
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, loading fetches no external DTD or entity that the reply
				// refers to.
				doc.XmlResolver = null;
				doc.Load(new StreamReader(response.GetResponseStream(), Encoding.UTF8));
				return doc;
			}
		}

		private static string GetWebExceptionText(WebException pException)
		{
			// Connection and name-resolution failures share one message; all other statuses share
			// a generic one.
			switch (pException.Status)
			{
				case WebExceptionStatus.ConnectFailure:
				case WebExceptionStatus.NameResolutionFailure:
					return "Please check your connection to the internet";
				case WebExceptionStatus.Timeout:
					return "Timeout";
				default:
					return "There has been a problem in connecting to Talnolia Central. Please try again.";
			}
		}

		#endregion
	}
}
