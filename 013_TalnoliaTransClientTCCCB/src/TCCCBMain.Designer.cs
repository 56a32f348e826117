namespace Talnolia.TransClient.TCCCB
{
    partial class TCCCBMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TCCCBMain));
            this.imgLLogo = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cmbDP = new System.Windows.Forms.ComboBox();
            this.lblDP = new System.Windows.Forms.Label();
            this.cmbFormality = new System.Windows.Forms.ComboBox();
            this.lblFormality = new System.Windows.Forms.Label();
            this.lblTLImage = new System.Windows.Forms.Label();
            this.imgLFlags = new System.Windows.Forms.ImageList(this.components);
            this.cmbTL = new System.Windows.Forms.ComboBox();
            this.lblTL = new System.Windows.Forms.Label();
            this.lblSLImage = new System.Windows.Forms.Label();
            this.cmbSL = new System.Windows.Forms.ComboBox();
            this.lblSL = new System.Windows.Forms.Label();
            this.btnTranslate = new System.Windows.Forms.Button();
            this.imglTCCButtons = new System.Windows.Forms.ImageList(this.components);
            this.bkUploader = new System.ComponentModel.BackgroundWorker();
            this.bkStatusFinder = new System.ComponentModel.BackgroundWorker();
            this.label2 = new System.Windows.Forms.Label();
            this.tmrTCB = new System.Windows.Forms.Timer(this.components);
            this.bkdownloader = new System.ComponentModel.BackgroundWorker();
            this.lbST = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblStatusVal = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lblStatusImage = new System.Windows.Forms.Label();
            this.imgLStatus = new System.Windows.Forms.ImageList(this.components);
            this.lblDOHImage = new System.Windows.Forms.Label();
            this.imglH2424 = new System.Windows.Forms.ImageList(this.components);
            this.lblSHelp = new System.Windows.Forms.Label();
            this.lblUserVal = new System.Windows.Forms.Label();
            this.lblCUser = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.TranslationEditor = new Talnolia.TransClient.TransEditor.TransHtmlEditor();
            this.SourceEditor = new Talnolia.TransClient.TransEditor.TransHtmlEditor();
            this.lblSplash = new System.Windows.Forms.Label();
            this.tmrSplash = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // imgLLogo
            // 
            this.imgLLogo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLLogo.ImageStream")));
            this.imgLLogo.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageList = this.imgLLogo;
            this.label1.Name = "label1";
            // 
            // cmbDP
            // 
            this.cmbDP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDP, "cmbDP");
            this.cmbDP.FormattingEnabled = true;
            this.cmbDP.Name = "cmbDP";
            // 
            // lblDP
            // 
            resources.ApplyResources(this.lblDP, "lblDP");
            this.lblDP.Name = "lblDP";
            // 
            // cmbFormality
            // 
            this.cmbFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbFormality, "cmbFormality");
            this.cmbFormality.FormattingEnabled = true;
            this.cmbFormality.Name = "cmbFormality";
            this.cmbFormality.SelectedIndexChanged += new System.EventHandler(this.cmbFormality_SelectedIndexChanged);
            // 
            // lblFormality
            // 
            resources.ApplyResources(this.lblFormality, "lblFormality");
            this.lblFormality.Name = "lblFormality";
            // 
            // lblTLImage
            // 
            resources.ApplyResources(this.lblTLImage, "lblTLImage");
            this.lblTLImage.ImageList = this.imgLFlags;
            this.lblTLImage.Name = "lblTLImage";
            // 
            // imgLFlags
            // 
            this.imgLFlags.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLFlags.ImageStream")));
            this.imgLFlags.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLFlags.Images.SetKeyName(0, "0x0809.png");
            this.imgLFlags.Images.SetKeyName(1, "0x0410.png");
            this.imgLFlags.Images.SetKeyName(2, "0x0C0A.png");
            this.imgLFlags.Images.SetKeyName(3, "0x040C.png");
            this.imgLFlags.Images.SetKeyName(4, "0x0407.png");
            this.imgLFlags.Images.SetKeyName(5, "0x0816.png");
            this.imgLFlags.Images.SetKeyName(6, "0x0413.png");
            this.imgLFlags.Images.SetKeyName(7, "0x0001.png");
            this.imgLFlags.Images.SetKeyName(8, "0x041D.png");
            this.imgLFlags.Images.SetKeyName(9, "0x0408.png");
            this.imgLFlags.Images.SetKeyName(10, "0x0419.png");
            this.imgLFlags.Images.SetKeyName(11, "0x7C04.png");
            this.imgLFlags.Images.SetKeyName(12, "0x0411.png");
            this.imgLFlags.Images.SetKeyName(13, "0x0412.png");
            this.imgLFlags.Images.SetKeyName(14, "0x0004.png");
            // 
            // cmbTL
            // 
            this.cmbTL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTL, "cmbTL");
            this.cmbTL.FormattingEnabled = true;
            this.cmbTL.Name = "cmbTL";
            this.cmbTL.SelectedIndexChanged += new System.EventHandler(this.cmbTL_SelectedIndexChanged);
            // 
            // lblTL
            // 
            resources.ApplyResources(this.lblTL, "lblTL");
            this.lblTL.Name = "lblTL";
            // 
            // lblSLImage
            // 
            resources.ApplyResources(this.lblSLImage, "lblSLImage");
            this.lblSLImage.ImageList = this.imgLFlags;
            this.lblSLImage.Name = "lblSLImage";
            // 
            // cmbSL
            // 
            this.cmbSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbSL, "cmbSL");
            this.cmbSL.FormattingEnabled = true;
            this.cmbSL.Name = "cmbSL";
            this.cmbSL.SelectedIndexChanged += new System.EventHandler(this.cmbSL_SelectedIndexChanged);
            // 
            // lblSL
            // 
            resources.ApplyResources(this.lblSL, "lblSL");
            this.lblSL.Name = "lblSL";
            // 
            // btnTranslate
            // 
            resources.ApplyResources(this.btnTranslate, "btnTranslate");
            this.btnTranslate.ImageList = this.imglTCCButtons;
            this.btnTranslate.Name = "btnTranslate";
            this.btnTranslate.UseVisualStyleBackColor = true;
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // imglTCCButtons
            // 
            this.imglTCCButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglTCCButtons.ImageStream")));
            this.imglTCCButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.imglTCCButtons.Images.SetKeyName(0, "Translate.png");
            this.imglTCCButtons.Images.SetKeyName(1, "Remove.png");
            this.imglTCCButtons.Images.SetKeyName(2, "SelectFile.png");
            // 
            // bkUploader
            // 
            this.bkUploader.WorkerReportsProgress = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tmrTCB
            // 
            this.tmrTCB.Enabled = true;
            this.tmrTCB.Interval = 2000;
            this.tmrTCB.Tick += new System.EventHandler(this.tmrTCB_Tick);
            // 
            // bkdownloader
            // 
            this.bkdownloader.WorkerReportsProgress = true;
            // 
            // lbST
            // 
            resources.ApplyResources(this.lbST, "lbST");
            this.lbST.Name = "lbST";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // lblStatusVal
            // 
            resources.ApplyResources(this.lblStatusVal, "lblStatusVal");
            this.lblStatusVal.Name = "lblStatusVal";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // lblStatusImage
            // 
            this.lblStatusImage.ImageList = this.imgLStatus;
            resources.ApplyResources(this.lblStatusImage, "lblStatusImage");
            this.lblStatusImage.Name = "lblStatusImage";
            this.lblStatusImage.Click += new System.EventHandler(this.lblStatusImage_Click);
            // 
            // imgLStatus
            // 
            this.imgLStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLStatus.ImageStream")));
            this.imgLStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLStatus.Images.SetKeyName(0, "Loaded.png");
            this.imgLStatus.Images.SetKeyName(1, "Being_Uploaded.png");
            this.imgLStatus.Images.SetKeyName(2, "Queuing.png");
            this.imgLStatus.Images.SetKeyName(3, "Being_Translated.png");
            this.imgLStatus.Images.SetKeyName(4, "Being_Downloaded.png");
            this.imgLStatus.Images.SetKeyName(5, "Completed.png");
            this.imgLStatus.Images.SetKeyName(6, "Error.png");
            // 
            // lblDOHImage
            // 
            resources.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new System.EventHandler(this.lblDOHImage_Click);
            // 
            // imglH2424
            // 
            this.imglH2424.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglH2424.ImageStream")));
            this.imglH2424.TransparentColor = System.Drawing.Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            this.imglH2424.Images.SetKeyName(1, "check2.png");
            // 
            // lblSHelp
            // 
            resources.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            // 
            // lblUserVal
            // 
            resources.ApplyResources(this.lblUserVal, "lblUserVal");
            this.lblUserVal.Name = "lblUserVal";
            // 
            // lblCUser
            // 
            resources.ApplyResources(this.lblCUser, "lblCUser");
            this.lblCUser.Name = "lblCUser";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // TranslationEditor
            // 
            this.TranslationEditor.BackColor = System.Drawing.Color.LightGray;
            this.TranslationEditor.BodyHtml = null;
            this.TranslationEditor.BodyText = null;
            this.TranslationEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TranslationEditor.DocumentText = resources.GetString("TranslationEditor.DocumentText");
            this.TranslationEditor.EditorBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.TranslationEditor.EditorForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.TranslationEditor.EditorType = Talnolia.TransClient.TransEditor.TransEditorType.SOURCEEDITOR;
            this.TranslationEditor.FontSize = Talnolia.TransClient.TransEditor.FontSize.Two;
            resources.ApplyResources(this.TranslationEditor, "TranslationEditor");
            this.TranslationEditor.Name = "TranslationEditor";
            // 
            // SourceEditor
            // 
            this.SourceEditor.BackColor = System.Drawing.Color.White;
            this.SourceEditor.BodyHtml = null;
            this.SourceEditor.BodyText = null;
            this.SourceEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SourceEditor.DocumentText = resources.GetString("SourceEditor.DocumentText");
            this.SourceEditor.EditorBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.SourceEditor.EditorForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.SourceEditor.EditorType = Talnolia.TransClient.TransEditor.TransEditorType.SOURCEEDITOR;
            this.SourceEditor.FontSize = Talnolia.TransClient.TransEditor.FontSize.Two;
            resources.ApplyResources(this.SourceEditor, "SourceEditor");
            this.SourceEditor.Name = "SourceEditor";
            // 
            // lblSplash
            // 
            this.lblSplash.BackColor = System.Drawing.Color.White;
            this.lblSplash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            resources.ApplyResources(this.lblSplash, "lblSplash");
            this.lblSplash.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lblSplash.Name = "lblSplash";
            // 
            // tmrSplash
            // 
            this.tmrSplash.Interval = 1000;
            this.tmrSplash.Tick += new System.EventHandler(this.tmrSplash_Tick);
            // 
            // TCCCBMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lblSplash);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lblUserVal);
            this.Controls.Add(this.lblCUser);
            this.Controls.Add(this.lblDOHImage);
            this.Controls.Add(this.lblSHelp);
            this.Controls.Add(this.lblStatusImage);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblStatusVal);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lbST);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TranslationEditor);
            this.Controls.Add(this.btnTranslate);
            this.Controls.Add(this.cmbDP);
            this.Controls.Add(this.lblDP);
            this.Controls.Add(this.cmbFormality);
            this.Controls.Add(this.lblFormality);
            this.Controls.Add(this.lblTLImage);
            this.Controls.Add(this.cmbTL);
            this.Controls.Add(this.lblTL);
            this.Controls.Add(this.lblSLImage);
            this.Controls.Add(this.cmbSL);
            this.Controls.Add(this.lblSL);
            this.Controls.Add(this.SourceEditor);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "TCCCBMain";
            this.Load += new System.EventHandler(this.TCCCBMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ImageList imgLLogo;
        private System.Windows.Forms.Label label1;
        private Talnolia.TransClient.TransEditor.TransHtmlEditor SourceEditor;
        private System.Windows.Forms.ComboBox cmbDP;
        private System.Windows.Forms.Label lblDP;
        private System.Windows.Forms.ComboBox cmbFormality;
        private System.Windows.Forms.Label lblFormality;
        private System.Windows.Forms.Label lblTLImage;
        private System.Windows.Forms.ImageList imgLFlags;
        private System.Windows.Forms.ComboBox cmbTL;
        private System.Windows.Forms.Label lblTL;
        private System.Windows.Forms.Label lblSLImage;
        private System.Windows.Forms.ComboBox cmbSL;
        private System.Windows.Forms.Label lblSL;
        private System.Windows.Forms.Button btnTranslate;
        private System.Windows.Forms.ImageList imglTCCButtons;
        private System.ComponentModel.BackgroundWorker bkUploader;
        private System.ComponentModel.BackgroundWorker bkStatusFinder;
        private Talnolia.TransClient.TransEditor.TransHtmlEditor TranslationEditor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer tmrTCB;
        private System.ComponentModel.BackgroundWorker bkdownloader;
        private System.Windows.Forms.Label lbST;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblStatusVal;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label lblStatusImage;
        private System.Windows.Forms.ImageList imgLStatus;
        private System.Windows.Forms.Label lblDOHImage;
        private System.Windows.Forms.ImageList imglH2424;
        private System.Windows.Forms.Label lblSHelp;
        private System.Windows.Forms.Label lblUserVal;
        private System.Windows.Forms.Label lblCUser;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblSplash;
        private System.Windows.Forms.Timer tmrSplash;
    }
}
