namespace Talnolia.TransClient.TCC
{
    partial class frmTranslationProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTranslationProperties));
            this.lblSHelp = new System.Windows.Forms.Label();
            this.lblDOHImage = new System.Windows.Forms.Label();
            this.imglH2424 = new System.Windows.Forms.ImageList(this.components);
            this.imglLogo = new System.Windows.Forms.ImageList(this.components);
            this.lblDHLogo = new System.Windows.Forms.Label();
            this.lblCSL = new System.Windows.Forms.Label();
            this.lblCTL = new System.Windows.Forms.Label();
            this.lblCFormality = new System.Windows.Forms.Label();
            this.lblCAAT = new System.Windows.Forms.Label();
            this.lblCDP = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.cmbSL = new System.Windows.Forms.ComboBox();
            this.cmbTL = new System.Windows.Forms.ComboBox();
            this.cmbFormality = new System.Windows.Forms.ComboBox();
            this.cmbDP = new System.Windows.Forms.ComboBox();
            this.chkAAT = new System.Windows.Forms.CheckBox();
            this.lblISL = new System.Windows.Forms.Label();
            this.imgLFlags = new System.Windows.Forms.ImageList(this.components);
            this.lblITL = new System.Windows.Forms.Label();
            this.lblIFormality = new System.Windows.Forms.Label();
            this.lblIDP = new System.Windows.Forms.Label();
            this.lblIAAT = new System.Windows.Forms.Label();
            this.lblISize = new System.Windows.Forms.Label();
            this.lblCSize = new System.Windows.Forms.Label();
            this.nudSize = new System.Windows.Forms.NumericUpDown();
            this.lblCWords = new System.Windows.Forms.Label();
            this.lblCProperties = new System.Windows.Forms.Label();
            this.lblIService = new System.Windows.Forms.Label();
            this.btnService = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSHelp
            // 
            resources.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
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
            this.imglH2424.Images.SetKeyName(2, "AAT.png");
            this.imglH2424.Images.SetKeyName(3, "DP.png");
            this.imglH2424.Images.SetKeyName(4, "Formality.png");
            this.imglH2424.Images.SetKeyName(5, "warning.png");
            this.imglH2424.Images.SetKeyName(6, "ON.png");
            this.imglH2424.Images.SetKeyName(7, "OFF.png");
            // 
            // imglLogo
            // 
            this.imglLogo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglLogo.ImageStream")));
            this.imglLogo.TransparentColor = System.Drawing.Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            // 
            // lblDHLogo
            // 
            resources.ApplyResources(this.lblDHLogo, "lblDHLogo");
            this.lblDHLogo.ImageList = this.imglLogo;
            this.lblDHLogo.Name = "lblDHLogo";
            // 
            // lblCSL
            // 
            resources.ApplyResources(this.lblCSL, "lblCSL");
            this.lblCSL.Name = "lblCSL";
            // 
            // lblCTL
            // 
            resources.ApplyResources(this.lblCTL, "lblCTL");
            this.lblCTL.Name = "lblCTL";
            // 
            // lblCFormality
            // 
            resources.ApplyResources(this.lblCFormality, "lblCFormality");
            this.lblCFormality.Name = "lblCFormality";
            // 
            // lblCAAT
            // 
            resources.ApplyResources(this.lblCAAT, "lblCAAT");
            this.lblCAAT.Name = "lblCAAT";
            // 
            // lblCDP
            // 
            resources.ApplyResources(this.lblCDP, "lblCDP");
            this.lblCDP.Name = "lblCDP";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cmbSL
            // 
            this.cmbSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSL.FormattingEnabled = true;
            resources.ApplyResources(this.cmbSL, "cmbSL");
            this.cmbSL.Name = "cmbSL";
            this.cmbSL.SelectedIndexChanged += new System.EventHandler(this.cmbSL_SelectedIndexChanged);
            // 
            // cmbTL
            // 
            this.cmbTL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTL.FormattingEnabled = true;
            resources.ApplyResources(this.cmbTL, "cmbTL");
            this.cmbTL.Name = "cmbTL";
            this.cmbTL.SelectedIndexChanged += new System.EventHandler(this.cmbTL_SelectedIndexChanged);
            // 
            // cmbFormality
            // 
            this.cmbFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormality.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFormality, "cmbFormality");
            this.cmbFormality.Name = "cmbFormality";
            // 
            // cmbDP
            // 
            this.cmbDP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDP.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDP, "cmbDP");
            this.cmbDP.Name = "cmbDP";
            // 
            // chkAAT
            // 
            resources.ApplyResources(this.chkAAT, "chkAAT");
            this.chkAAT.Name = "chkAAT";
            this.chkAAT.UseVisualStyleBackColor = true;
            // 
            // lblISL
            // 
            this.lblISL.ImageList = this.imgLFlags;
            resources.ApplyResources(this.lblISL, "lblISL");
            this.lblISL.Name = "lblISL";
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
            // 
            // lblITL
            // 
            this.lblITL.ImageList = this.imgLFlags;
            resources.ApplyResources(this.lblITL, "lblITL");
            this.lblITL.Name = "lblITL";
            // 
            // lblIFormality
            // 
            resources.ApplyResources(this.lblIFormality, "lblIFormality");
            this.lblIFormality.ImageList = this.imglH2424;
            this.lblIFormality.Name = "lblIFormality";
            // 
            // lblIDP
            // 
            resources.ApplyResources(this.lblIDP, "lblIDP");
            this.lblIDP.ImageList = this.imglH2424;
            this.lblIDP.Name = "lblIDP";
            // 
            // lblIAAT
            // 
            resources.ApplyResources(this.lblIAAT, "lblIAAT");
            this.lblIAAT.ImageList = this.imglH2424;
            this.lblIAAT.Name = "lblIAAT";
            // 
            // lblISize
            // 
            resources.ApplyResources(this.lblISize, "lblISize");
            this.lblISize.ImageList = this.imglH2424;
            this.lblISize.Name = "lblISize";
            // 
            // lblCSize
            // 
            resources.ApplyResources(this.lblCSize, "lblCSize");
            this.lblCSize.Name = "lblCSize";
            // 
            // nudSize
            // 
            resources.ApplyResources(this.nudSize, "nudSize");
            this.nudSize.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nudSize.Name = "nudSize";
            // 
            // lblCWords
            // 
            resources.ApplyResources(this.lblCWords, "lblCWords");
            this.lblCWords.Name = "lblCWords";
            // 
            // lblCProperties
            // 
            resources.ApplyResources(this.lblCProperties, "lblCProperties");
            this.lblCProperties.Name = "lblCProperties";
            // 
            // lblIService
            // 
            this.lblIService.ImageList = this.imglH2424;
            resources.ApplyResources(this.lblIService, "lblIService");
            this.lblIService.Name = "lblIService";
            // 
            // btnService
            // 
            this.btnService.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnService, "btnService");
            this.btnService.Name = "btnService";
            this.btnService.UseVisualStyleBackColor = true;
            this.btnService.Click += new System.EventHandler(this.btnService_Click);
            // 
            // frmTranslationProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnService);
            this.Controls.Add(this.lblIService);
            this.Controls.Add(this.lblCProperties);
            this.Controls.Add(this.lblCWords);
            this.Controls.Add(this.nudSize);
            this.Controls.Add(this.lblCSize);
            this.Controls.Add(this.lblISize);
            this.Controls.Add(this.lblIAAT);
            this.Controls.Add(this.lblIDP);
            this.Controls.Add(this.lblIFormality);
            this.Controls.Add(this.lblITL);
            this.Controls.Add(this.lblISL);
            this.Controls.Add(this.chkAAT);
            this.Controls.Add(this.cmbDP);
            this.Controls.Add(this.cmbFormality);
            this.Controls.Add(this.cmbTL);
            this.Controls.Add(this.cmbSL);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblCDP);
            this.Controls.Add(this.lblCAAT);
            this.Controls.Add(this.lblCFormality);
            this.Controls.Add(this.lblCTL);
            this.Controls.Add(this.lblCSL);
            this.Controls.Add(this.lblSHelp);
            this.Controls.Add(this.lblDOHImage);
            this.Controls.Add(this.lblDHLogo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTranslationProperties";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTranslationProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSHelp;
        private System.Windows.Forms.Label lblDOHImage;
        private System.Windows.Forms.ImageList imglLogo;
        private System.Windows.Forms.Label lblDHLogo;
        private System.Windows.Forms.ImageList imglH2424;
        private System.Windows.Forms.Label lblCSL;
        private System.Windows.Forms.Label lblCTL;
        private System.Windows.Forms.Label lblCFormality;
        private System.Windows.Forms.Label lblCAAT;
        private System.Windows.Forms.Label lblCDP;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ComboBox cmbSL;
        private System.Windows.Forms.ComboBox cmbTL;
        private System.Windows.Forms.ComboBox cmbFormality;
        private System.Windows.Forms.ComboBox cmbDP;
        private System.Windows.Forms.CheckBox chkAAT;
        private System.Windows.Forms.Label lblISL;
        private System.Windows.Forms.Label lblITL;
        private System.Windows.Forms.Label lblIFormality;
        private System.Windows.Forms.Label lblIDP;
        private System.Windows.Forms.Label lblIAAT;
        private System.Windows.Forms.ImageList imgLFlags;
        private System.Windows.Forms.Label lblISize;
        private System.Windows.Forms.Label lblCSize;
        private System.Windows.Forms.NumericUpDown nudSize;
        private System.Windows.Forms.Label lblCWords;
        private System.Windows.Forms.Label lblCProperties;
        private System.Windows.Forms.Label lblIService;
        private System.Windows.Forms.Button btnService;
    }
}
