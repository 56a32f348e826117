/*
 * Shows the progress of a single translation job as an icon and a status line, driven entirely by
 * assigning the JobStatus property. The constructor loads seven status images into the image list
 * in a fixed order. The JobStatus setter picks an image by index and a text, using JobType and
 * ErrorText as they stand at that moment. Depending on the status and job type, the form either
 * closes itself or reveals the OK button so the user can close it.
 */
using System;
using Talnolia.TransClient.TSE.Properties;
using System.Drawing;

namespace Talnolia.TransClient.TSE
{
    public partial class frmJobStatus : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Last status assigned; only the setter acts on it, and the getter just echoes it.
        /// </summary>
        private CTSEUtils.FileStatus m_JobStatus;
        private string m_ErrorText;
        private CTSEUtils.SEJobType m_JobType;

        public frmJobStatus()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the image list is created there.
            AddStatusImages();
        }

        private void AddStatusImages()
        {
            // Clearing first drops any images the designer resources put in the list, so the
            // indices below are exactly 0 to 6.
            imgLStatus.Images.Clear();
            // The insertion order is the index contract the JobStatus setter relies on:
            // Being_Uploaded 1, Queuing 2, Being_Translated 3, Being_Downloaded 4, Completed 5,
            // Error 6. Reordering these lines changes which icon each status shows, and the Loaded
            // image at 0 is not picked by the setter.
            imgLStatus.Images.Add(Resources.Loaded);
            imgLStatus.Images.Add(Resources.Being_Uploaded);
            imgLStatus.Images.Add(Resources.Queuing);
            imgLStatus.Images.Add(Resources.Being_Translated);
            imgLStatus.Images.Add(Resources.Being_Downloaded);
            imgLStatus.Images.Add(Resources.Completed);
            imgLStatus.Images.Add(Resources.Error);
        }

        /// <summary>
        /// Read only when JobStatus is set to Error, so it has to be assigned before that status.
        /// </summary>
        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        /// <summary>
        /// Read by the JobStatus setter for TranslationCompleted and Completed; set it first,
        /// because changing it later does not refresh the labels.
        /// </summary>
        public CTSEUtils.SEJobType JobType
        {
            get { return m_JobType; }
            set { m_JobType = value; }
        }

        public CTSEUtils.FileStatus JobStatus
        {
            get { return m_JobStatus; }
            // Each assignment updates the labels immediately, even when the value equals the
            // previous one.
            set 
            { 
                m_JobStatus = value;
                switch (m_JobStatus)
                {                    
                    case CTSEUtils.FileStatus.Being_Uploaded:
                        lblStatusImage.Image = imgLStatus.Images[1];
                        lblStatusVal.Text = "Being Uploaded";
                        break;
                    case CTSEUtils.FileStatus.Queuing:
                        lblStatusImage.Image = imgLStatus.Images[2];
                        lblStatusVal.Text = "Queuing";
                        break;
                    case CTSEUtils.FileStatus.Being_Translated:
                        lblStatusImage.Image = imgLStatus.Images[3];
                        lblStatusVal.Text = "Being translated";
                        break;
                    // Keeps the translating icon; for job types other than the two handled below,
                    // the status text stays whatever it was.
                    case CTSEUtils.FileStatus.TranslationCompleted:
						lblStatusImage.Image = imgLStatus.Images[3];
                        switch (m_JobType)
                        {
                            case CTSEUtils.SEJobType.ReviewEmail:
                                lblStatusVal.Text = "Being translated";
                                break;
                            case CTSEUtils.SEJobType.SimpleEmail :
                                lblStatusVal.Text = "Sending email to recipients";
                                break;
                        }
                        break;
                    case CTSEUtils.FileStatus.Being_Downloaded:
                        lblStatusImage.Image = imgLStatus.Images[4];
                        lblStatusVal.Text = "Being downloaded";
                        break;
                    case CTSEUtils.FileStatus.Completed:
                        lblStatusImage.Image = imgLStatus.Images[5];
                        switch (m_JobType)
                        {
                            case CTSEUtils.SEJobType.ReviewEmail:
                                lblStatusVal.Text = "Translation completed";
                                // Pumps pending window messages 50,000 times so the completed icon
                                // and text get painted before the form closes itself.
                                for (int i = 0; i < 50000; i++)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                this.Close();
                                break;
                            case CTSEUtils.SEJobType.SimpleEmail :
                                lblStatusVal.Text = "Translation completed. Email has been sent to recipients";
                                // Only here and on Error does the OK button become visible,
                                // leaving the user to dismiss the form.
                                btnOK.Visible = true;
                                break;
                        }
                        break;
                    case CTSEUtils.FileStatus.Error :
                        lblStatusImage.Image = imgLStatus.Images[6];
                        lblStatusVal.Text = m_ErrorText;
                        btnOK.Visible = true;
                        break;
                    default:
                        // Any status not listed above blanks both the icon and the text.
                        lblStatusImage.Image = null;
                        lblStatusVal.Text = "";
                        break;
                }
            }
        }

        private void lblStatusVal_Click(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmJobStatus_Load(object sender, EventArgs e)
        {

        }

    }
}
