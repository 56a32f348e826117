/*
 * Shows a fixed dialog, kept on top of other windows, after a translation has finished. It
 * displays the source and target file names and folders and lets the user open the target, save a
 * copy of it elsewhere, or close. The three-argument constructor splits each full path at its last
 * backslash into a folder and a name, stores them in fields and fills the cyan labels. The open
 * and save-as handlers rebuild the target path from those stored parts, so they depend on that
 * constructor having run. Save-as chooses its dialog filter from the file type passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Talnolia.Common;

namespace Talnolia.TransClient.TCC
{
    public class frmTranslationComplete : Form
    {
        #region Private Variables
        /// <summary>
        /// Source folder and bare file name, split by the constructor; they are only shown in
        /// labels, not used by the handlers.
        /// </summary>
        private string m_SourceFileName;
        private string m_SourceFilePath;
        /// <summary>
        /// Target name and folder; the open and save-as handlers join them back together with a
        /// backslash.
        /// </summary>
        private string m_TargetFileName;
        private string m_TargetFilePath;
        /// <summary>
        /// File type that selects the save-as filter.
        /// </summary>
        private EFileType m_FileExt;
        #endregion

        #region Event Handlers

        public frmTranslationComplete()
        {
            InitializeComponent();
        }

        public frmTranslationComplete(string SourceFilePath, string TargetFilePath, EFileType FileExt)
        {
            InitializeComponent();
            this.m_FileExt = FileExt;

            // For "C:\out\a.rtf" the last backslash is at index 6, which gives folder "C:\out" and
            // name "a.rtf"; a path with no backslash gives -1, and Substring then throws.
            int indexDivider = SourceFilePath.LastIndexOf("\\");
            this.m_SourceFilePath = SourceFilePath.Substring(0, indexDivider);
            this.m_SourceFileName = SourceFilePath.Substring(indexDivider + 1);

            indexDivider = TargetFilePath.LastIndexOf("\\");
            this.m_TargetFilePath = TargetFilePath.Substring(0, indexDivider);
            this.m_TargetFileName = TargetFilePath.Substring(indexDivider + 1);

            lblSF.Text = m_SourceFileName;
            lblSFP.Text = m_SourceFilePath;

            lblTF.Text = m_TargetFileName;
            lblTFP.Text = m_TargetFilePath;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Passes the rebuilt target path to the shell, which opens it with the program
            // associated with its extension, then closes the dialog.
            System.Diagnostics.Process.Start(this.m_TargetFilePath + "\\" + this.m_TargetFileName);
            Close();
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            string strFilter = string.Empty; ;

            // Types not listed leave the filter empty, so only the All Files entry is offered; for
            // example, RTF yields "Word Document(*.rtf)|*.rtf|All Files|*.*".
            switch (m_FileExt)
            {
                case EFileType.HTML:
                    strFilter = "Html File(*.htm)|*.htm";
                    break;

                case EFileType.TXT:
                    strFilter = "Text File(*.txt)|*.txt";
                    break;

                case EFileType.RTF:
                    strFilter = "Word Document(*.rtf)|*.rtf";
                    break;

                case EFileType.DOC:
                    strFilter = "Word Document(*.doc)|*.doc";
                    break;

                case EFileType.MHT:
                    strFilter = "MHT File(*.mht)|*.mht";
                    break;

                case EFileType.XML:
                    strFilter = "XML File(*.xml)|*.xml";
                    break;
            }

            if (strFilter.Length > 0)
                strFilter += "|All Files|*.*";
            else
                strFilter = "All Files|*.*";

            this.SFDSaveAs.Filter = strFilter;

            // The dialog is shown outside the try, so only the copy and its message are guarded;
            // cancelling skips the copy.
            DialogResult result = SFDSaveAs.ShowDialog();
            try
            {
                if (result == DialogResult.OK && SFDSaveAs.FileName.Length > 0)
                {
                    // Overwrites an existing destination; any failure, such as a missing or locked
                    // file, goes to the catch and shows a generic message.
                    File.Copy(this.m_TargetFilePath + "\\" + this.m_TargetFileName, SFDSaveAs.FileName, true);
                    System.Windows.Forms.MessageBox.Show("File saved successfully");
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("There was an error in saving the file", "Talnolia");
            }
        }
        #endregion Event Handlers
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Each control's text, position and size come from the form's resources through
        /// ApplyResources, keyed by the control's name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTranslationComplete));
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblCSF = new System.Windows.Forms.Label();
            this.lblCSFP = new System.Windows.Forms.Label();
            this.lblCTF = new System.Windows.Forms.Label();
            this.lblCTFP = new System.Windows.Forms.Label();
            this.lblTF = new System.Windows.Forms.Label();
            this.lblTFP = new System.Windows.Forms.Label();
            this.lblCQuestion = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblSF = new System.Windows.Forms.Label();
            this.lblSFP = new System.Windows.Forms.Label();
            this.SFDSaveAs = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // lblCSF
            // 
            resources.ApplyResources(this.lblCSF, "lblCSF");
            this.lblCSF.Name = "lblCSF";
            // 
            // lblCSFP
            // 
            resources.ApplyResources(this.lblCSFP, "lblCSFP");
            this.lblCSFP.Name = "lblCSFP";
            // 
            // lblCTF
            // 
            resources.ApplyResources(this.lblCTF, "lblCTF");
            this.lblCTF.Name = "lblCTF";
            // 
            // lblCTFP
            // 
            resources.ApplyResources(this.lblCTFP, "lblCTFP");
            this.lblCTFP.Name = "lblCTFP";
            // 
            // lblTF
            // 
            resources.ApplyResources(this.lblTF, "lblTF");
            this.lblTF.BackColor = System.Drawing.Color.LightCyan;
            this.lblTF.Name = "lblTF";
            // 
            // lblTFP
            // 
            resources.ApplyResources(this.lblTFP, "lblTFP");
            this.lblTFP.BackColor = System.Drawing.Color.LightCyan;
            this.lblTFP.Name = "lblTFP";
            // 
            // lblCQuestion
            // 
            resources.ApplyResources(this.lblCQuestion, "lblCQuestion");
            this.lblCQuestion.Name = "lblCQuestion";
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSaveAs
            // 
            resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblSF
            // 
            resources.ApplyResources(this.lblSF, "lblSF");
            this.lblSF.BackColor = System.Drawing.Color.LightCyan;
            this.lblSF.Name = "lblSF";
            // 
            // lblSFP
            // 
            resources.ApplyResources(this.lblSFP, "lblSFP");
            this.lblSFP.BackColor = System.Drawing.Color.LightCyan;
            this.lblSFP.Name = "lblSFP";
            // 
            // SFDSaveAs
            // 
            resources.ApplyResources(this.SFDSaveAs, "SFDSaveAs");
            // 
            // frmTranslationComplete
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblSFP);
            this.Controls.Add(this.lblSF);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblCQuestion);
            this.Controls.Add(this.lblTFP);
            this.Controls.Add(this.lblTF);
            this.Controls.Add(this.lblCTFP);
            this.Controls.Add(this.lblCTF);
            this.Controls.Add(this.lblCSFP);
            this.Controls.Add(this.lblCSF);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmTranslationComplete";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label lblCaption;
        private Label lblCSF;
        private Label lblCSFP;
        private Label lblCTF;
        private Label lblCTFP;
        private Label lblTF;
        private Label lblTFP;
        private Label lblCQuestion;
        private Button btnOpen;
        private Button btnSaveAs;
        private Button btnClose;
        private Label lblSF;
        private Label lblSFP;
        private IContainer components;
        private SaveFileDialog SFDSaveAs;

        #endregion
    }
}
