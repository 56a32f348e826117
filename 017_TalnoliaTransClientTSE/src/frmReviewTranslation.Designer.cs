namespace Talnolia.TransClient.TSE
{
    partial class frmReviewTranslation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReviewTranslation));
            this.lblCReview = new System.Windows.Forms.Label();
            this.lblDummy = new System.Windows.Forms.Label();
            this.bkReview = new System.ComponentModel.BackgroundWorker();
            this.ReviewEditor = new Talnolia.TransClient.TransEMailEditor.TransEMailEditor();
            this.lblCSubject = new System.Windows.Forms.Label();
            this.lblCBody = new System.Windows.Forms.Label();
            this.lblSubject = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCReview
            // 
            this.lblCReview.AccessibleDescription = null;
            this.lblCReview.AccessibleName = null;
            resources.ApplyResources(this.lblCReview, "lblCReview");
            this.lblCReview.Font = null;
            this.lblCReview.Name = "lblCReview";
            // 
            // lblDummy
            // 
            this.lblDummy.AccessibleDescription = null;
            this.lblDummy.AccessibleName = null;
            resources.ApplyResources(this.lblDummy, "lblDummy");
            this.lblDummy.Font = null;
            this.lblDummy.Name = "lblDummy";
            this.lblDummy.TextChanged += new System.EventHandler(this.lblDummy_TextChanged);
            // 
            // ReviewEditor
            // 
            this.ReviewEditor.AccessibleDescription = null;
            this.ReviewEditor.AccessibleName = null;
            resources.ApplyResources(this.ReviewEditor, "ReviewEditor");
            this.ReviewEditor.BackColor = System.Drawing.Color.White;
            this.ReviewEditor.BackgroundImage = null;
            this.ReviewEditor.BodyHtml = null;
            this.ReviewEditor.BodyText = null;
            this.ReviewEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReviewEditor.DocumentText = "<HTML></HTML>";
            this.ReviewEditor.EditorBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ReviewEditor.EditorForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ReviewEditor.EditorType = Talnolia.TransClient.TransEMailEditor.TransEditorType.HTML;
            this.ReviewEditor.FontName = null;
            this.ReviewEditor.FontSize = Talnolia.TransClient.TransEMailEditor.FontSize.Three;
            this.ReviewEditor.Name = "ReviewEditor";
            // 
            // lblCSubject
            // 
            this.lblCSubject.AccessibleDescription = null;
            this.lblCSubject.AccessibleName = null;
            resources.ApplyResources(this.lblCSubject, "lblCSubject");
            this.lblCSubject.Name = "lblCSubject";
            // 
            // lblCBody
            // 
            this.lblCBody.AccessibleDescription = null;
            this.lblCBody.AccessibleName = null;
            resources.ApplyResources(this.lblCBody, "lblCBody");
            this.lblCBody.Name = "lblCBody";
            // 
            // lblSubject
            // 
            this.lblSubject.AccessibleDescription = null;
            this.lblSubject.AccessibleName = null;
            resources.ApplyResources(this.lblSubject, "lblSubject");
            this.lblSubject.Font = null;
            this.lblSubject.Name = "lblSubject";
            // 
            // frmReviewTranslation
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = null;
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.lblCBody);
            this.Controls.Add(this.lblCSubject);
            this.Controls.Add(this.ReviewEditor);
            this.Controls.Add(this.lblDummy);
            this.Controls.Add(this.lblCReview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReviewTranslation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReviewTranslation_FormClosing);
            this.Load += new System.EventHandler(this.frmReviewTranslation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCReview;
        private System.Windows.Forms.Label lblDummy;
        private System.ComponentModel.BackgroundWorker bkReview;
        private TransClient.TransEMailEditor.TransEMailEditor ReviewEditor;
        private System.Windows.Forms.Label lblCSubject;
        private System.Windows.Forms.Label lblCBody;
        private System.Windows.Forms.Label lblSubject;
    }
}
