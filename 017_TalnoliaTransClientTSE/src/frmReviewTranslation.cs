/*
 * Displays a translated email for review: the subject, a caption naming the source and target
 * languages in the user's localisation language, and the translated HTML in an editor. Load writes
 * an empty HTML page, then starts a background worker. Its completion changes a hidden label's
 * text, and that label's TextChanged handler writes the review HTML into a new editor document.
 * The review text therefore has to be set, through the constructor or ReviewText, before the form
 * loads.
 */
using System;
using System.Windows.Forms;
using Talnolia.TransClient.TransEMailEditor;
using Talnolia.TransClient.Common;


namespace Talnolia.TransClient.TSE
{
    public partial class frmReviewTranslation : Form
    {
        string m_ReviewText;
        string m_SL;
        string m_TL;
        string m_Subject;

        /// <summary>
        /// Leaves subject and language codes null; only the review text can be supplied afterwards.
        /// </summary>
        public frmReviewTranslation()
        {
            InitializeComponent();
        }

        
        public frmReviewTranslation(string ReviewText, string strSubject, string strSL, string strTL)
        {
            InitializeComponent();            
            m_ReviewText = ReviewText;
            m_SL = strSL;
            m_TL = strTL;
            m_Subject = strSubject;
        }
        

        public string ReviewText
        {
            get { return m_ReviewText; }
            set { m_ReviewText = value; }
        }

        private void frmReviewTranslation_Load(object sender, EventArgs e)
        {
            ReviewEditor.EditorType = TransEditorType.HTML;
            ReviewEditor.Document.Encoding = "UTF-8";
            ReviewEditor.Document.Write("<html><body></body></html>");            
            // Handlers are attached on each Load, and the worker is started once per Load.
            bkReview.DoWork += new System.ComponentModel.DoWorkEventHandler(bkReview_DoWork);
            bkReview.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bkReview_RunWorkerCompleted);
            bkReview.RunWorkerAsync();
            CTransLanguagePair CLP = new CTransLanguagePair(TCCCommon.TCCUser.TransClientUser.LocalisationLanguageId);
            string SL = CLP.GetLocalisedLanguage(m_SL);
            string TL = CLP.GetLocalisedLanguage(m_TL);
            // Any $$SL$$ and $$TL$$ placeholders in the caption are replaced with the localised
            // language names.
            lblCReview.Text = lblCReview.Text.Replace("$$SL$$", SL);
            lblCReview.Text = lblCReview.Text.Replace("$$TL$$", TL);
            lblSubject.Text = m_Subject;
        }

        void bkReview_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Setting the label's text here is what triggers lblDummy_TextChanged to load the
            // review; the value itself is never read.
            lblDummy.Text = "d";
        }

        void bkReview_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The result set below is never read; the worker only delays the review write.
            for (int i = 0; i < 1000; i++)
            {
                Application.DoEvents();
            }
            e.Result = true;
            
        }

        private void lblDummy_TextChanged(object sender, EventArgs e)
        {

            try
            {
                // Clears the empty body written in Load before a fresh document is opened and
                // m_ReviewText is written into it.
                ReviewEditor.Document.Body.InnerHtml = "";
                TransEditor.TransHtmlDocument CReviewDoc = ReviewEditor.Document.OpenNew(true);

                CReviewDoc.Write(m_ReviewText);
                for (int i = 1; i < 100000; i++)
                {
                    Application.DoEvents();
                }
            }
            catch(Exception ex)
            {
                // Failures are shown to the user rather than propagated, leaving the editor empty
                // or partly written.
                MessageBox.Show("Error = " + ex.Message);
            }
            
        }

        private void frmReviewTranslation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the editor as the form closes.
            ReviewEditor.Dispose();
        }
    }
}
