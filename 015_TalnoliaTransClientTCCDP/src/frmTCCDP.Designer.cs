namespace Talnolia.TransClient.TCCDP
{
    partial class frmTCCDP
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTCCDP));
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblStatusVal = new System.Windows.Forms.Label();
            this.lblStatusImage = new System.Windows.Forms.Label();
            this.imgLStatus = new System.Windows.Forms.ImageList(this.components);
            this.lblCStatus = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.bkDicDownloader = new System.ComponentModel.BackgroundWorker();
            this.bkDictUploader = new System.ComponentModel.BackgroundWorker();
            this.bkCompileStatus = new System.ComponentModel.BackgroundWorker();
            this.tmrJobCompile = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.AccessibleDescription = null;
            this.lblCaption.AccessibleName = null;
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Font = null;
            this.lblCaption.Name = "lblCaption";
            // 
            // lblStatusVal
            // 
            this.lblStatusVal.AccessibleDescription = null;
            this.lblStatusVal.AccessibleName = null;
            resources.ApplyResources(this.lblStatusVal, "lblStatusVal");
            this.lblStatusVal.Name = "lblStatusVal";
            // 
            // lblStatusImage
            // 
            this.lblStatusImage.AccessibleDescription = null;
            this.lblStatusImage.AccessibleName = null;
            resources.ApplyResources(this.lblStatusImage, "lblStatusImage");
            this.lblStatusImage.Font = null;
            this.lblStatusImage.ImageList = this.imgLStatus;
            this.lblStatusImage.Name = "lblStatusImage";
            // 
            // imgLStatus
            // 
            this.imgLStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLStatus.ImageStream")));
            this.imgLStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLStatus.Images.SetKeyName(0, "Capturing.png");
            this.imgLStatus.Images.SetKeyName(1, "Being_Uploaded.png");
            this.imgLStatus.Images.SetKeyName(2, "Queuing.png");
            this.imgLStatus.Images.SetKeyName(3, "Being_Translated.png");
            this.imgLStatus.Images.SetKeyName(4, "Being_Downloaded.png");
            this.imgLStatus.Images.SetKeyName(5, "Completed.png");
            this.imgLStatus.Images.SetKeyName(6, "Error.png");
            this.imgLStatus.Images.SetKeyName(7, "Updating.png");
            // 
            // lblCStatus
            // 
            this.lblCStatus.AccessibleDescription = null;
            this.lblCStatus.AccessibleName = null;
            resources.ApplyResources(this.lblCStatus, "lblCStatus");
            this.lblCStatus.Name = "lblCStatus";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bkDicDownloader
            // 
            this.bkDicDownloader.WorkerReportsProgress = true;
            this.bkDicDownloader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkDicDownloader_DoWork);
            this.bkDicDownloader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkDicDownloader_RunWorkerCompleted);
            this.bkDicDownloader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkDicDownloader_ProgressChanged);
            // 
            // bkDictUploader
            // 
            this.bkDictUploader.WorkerReportsProgress = true;
            this.bkDictUploader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkDictUploader_DoWork);
            this.bkDictUploader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkDictUploader_RunWorkerCompleted);
            this.bkDictUploader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkDictUploader_ProgressChanged);
            // 
            // bkCompileStatus
            // 
            this.bkCompileStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkCompileStatus_DoWork);
            this.bkCompileStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkCompileStatus_RunWorkerCompleted);
            // 
            // tmrJobCompile
            // 
            this.tmrJobCompile.Interval = 10000;
            this.tmrJobCompile.Tick += new System.EventHandler(this.tmrJobCompile_Tick);
            // 
            // frmTCCDP
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblStatusVal);
            this.Controls.Add(this.lblStatusImage);
            this.Controls.Add(this.lblCStatus);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "frmTCCDP";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmTCCDP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblStatusVal;
        private System.Windows.Forms.Label lblStatusImage;
        private System.Windows.Forms.Label lblCStatus;
        private System.Windows.Forms.ImageList imgLStatus;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.BackgroundWorker bkDicDownloader;
        private System.ComponentModel.BackgroundWorker bkDictUploader;
        private System.ComponentModel.BackgroundWorker bkCompileStatus;
        private System.Windows.Forms.Timer tmrJobCompile;
    }
}
