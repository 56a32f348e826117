namespace Talnolia.TransClient.TCCWizard
{
    partial class frmTalnolia
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTalnolia));
            this.pnlStartIcons = new System.Windows.Forms.Panel();
            this.lblCTCCCB = new System.Windows.Forms.Label();
            this.btnTCCCB = new System.Windows.Forms.Button();
            this.imgLStart = new System.Windows.Forms.ImageList(this.components);
            this.lblSMA = new System.Windows.Forms.Label();
            this.lblSMD = new System.Windows.Forms.Label();
            this.lblSTWP = new System.Windows.Forms.Label();
            this.lblSTEMail = new System.Windows.Forms.Label();
            this.lblSTDoc = new System.Windows.Forms.Label();
            this.btnSMA = new System.Windows.Forms.Button();
            this.btnSMD = new System.Windows.Forms.Button();
            this.btnSTWP = new System.Windows.Forms.Button();
            this.btnSTE = new System.Windows.Forms.Button();
            this.btnSTDoc = new System.Windows.Forms.Button();
            this.lblStartOptCaption = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSHelp = new System.Windows.Forms.Label();
            this.lblSHImage = new System.Windows.Forms.Label();
            this.imgS2424 = new System.Windows.Forms.ImageList(this.components);
            this.chkTCCAdv = new System.Windows.Forms.CheckBox();
            this.imgLLogo = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblUserVal = new System.Windows.Forms.Label();
            this.pnlStartIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlStartIcons
            // 
            resources.ApplyResources(this.pnlStartIcons, "pnlStartIcons");
            this.pnlStartIcons.BackColor = System.Drawing.Color.LightGray;
            this.pnlStartIcons.Controls.Add(this.lblCTCCCB);
            this.pnlStartIcons.Controls.Add(this.btnTCCCB);
            this.pnlStartIcons.Controls.Add(this.lblSMA);
            this.pnlStartIcons.Controls.Add(this.lblSMD);
            this.pnlStartIcons.Controls.Add(this.lblSTWP);
            this.pnlStartIcons.Controls.Add(this.lblSTEMail);
            this.pnlStartIcons.Controls.Add(this.lblSTDoc);
            this.pnlStartIcons.Controls.Add(this.btnSMA);
            this.pnlStartIcons.Controls.Add(this.btnSMD);
            this.pnlStartIcons.Controls.Add(this.btnSTWP);
            this.pnlStartIcons.Controls.Add(this.btnSTE);
            this.pnlStartIcons.Controls.Add(this.btnSTDoc);
            this.pnlStartIcons.Controls.Add(this.lblStartOptCaption);
            this.pnlStartIcons.Controls.Add(this.pictureBox1);
            this.pnlStartIcons.Name = "pnlStartIcons";
            this.pnlStartIcons.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlStartIcons_Paint);
            // 
            // lblCTCCCB
            // 
            resources.ApplyResources(this.lblCTCCCB, "lblCTCCCB");
            this.lblCTCCCB.Name = "lblCTCCCB";
            // 
            // btnTCCCB
            // 
            resources.ApplyResources(this.btnTCCCB, "btnTCCCB");
            this.btnTCCCB.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnTCCCB.ImageList = this.imgLStart;
            this.btnTCCCB.Name = "btnTCCCB";
            this.btnTCCCB.UseVisualStyleBackColor = false;
            this.btnTCCCB.Click += new System.EventHandler(this.btnTCCCB_Click);
            // 
            // imgLStart
            // 
            this.imgLStart.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLStart.ImageStream")));
            this.imgLStart.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLStart.Images.SetKeyName(0, "home.png");
            this.imgLStart.Images.SetKeyName(1, "mail.png");
            this.imgLStart.Images.SetKeyName(2, "manage_dict.png");
            this.imgLStart.Images.SetKeyName(3, "window_earth.png");
            this.imgLStart.Images.SetKeyName(4, "document.png");
            this.imgLStart.Images.SetKeyName(5, "help.png");
            this.imgLStart.Images.SetKeyName(6, "clipboard.png");
            // 
            // lblSMA
            // 
            this.lblSMA.AutoEllipsis = true;
            resources.ApplyResources(this.lblSMA, "lblSMA");
            this.lblSMA.Name = "lblSMA";
            // 
            // lblSMD
            // 
            this.lblSMD.AutoEllipsis = true;
            resources.ApplyResources(this.lblSMD, "lblSMD");
            this.lblSMD.Name = "lblSMD";
            // 
            // lblSTWP
            // 
            this.lblSTWP.AutoEllipsis = true;
            resources.ApplyResources(this.lblSTWP, "lblSTWP");
            this.lblSTWP.Name = "lblSTWP";
            // 
            // lblSTEMail
            // 
            this.lblSTEMail.AutoEllipsis = true;
            resources.ApplyResources(this.lblSTEMail, "lblSTEMail");
            this.lblSTEMail.Name = "lblSTEMail";
            // 
            // lblSTDoc
            // 
            resources.ApplyResources(this.lblSTDoc, "lblSTDoc");
            this.lblSTDoc.Name = "lblSTDoc";
            // 
            // btnSMA
            // 
            resources.ApplyResources(this.btnSMA, "btnSMA");
            this.btnSMA.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSMA.ImageList = this.imgLStart;
            this.btnSMA.Name = "btnSMA";
            this.btnSMA.UseVisualStyleBackColor = false;
            this.btnSMA.Click += new System.EventHandler(this.btnSMA_Click);
            // 
            // btnSMD
            // 
            resources.ApplyResources(this.btnSMD, "btnSMD");
            this.btnSMD.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSMD.ImageList = this.imgLStart;
            this.btnSMD.Name = "btnSMD";
            this.btnSMD.UseVisualStyleBackColor = false;
            this.btnSMD.Click += new System.EventHandler(this.btnSMD_Click);
            // 
            // btnSTWP
            // 
            resources.ApplyResources(this.btnSTWP, "btnSTWP");
            this.btnSTWP.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSTWP.ImageList = this.imgLStart;
            this.btnSTWP.Name = "btnSTWP";
            this.btnSTWP.UseVisualStyleBackColor = false;
            this.btnSTWP.Click += new System.EventHandler(this.btnSTWP_Click);
            // 
            // btnSTE
            // 
            resources.ApplyResources(this.btnSTE, "btnSTE");
            this.btnSTE.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSTE.ImageList = this.imgLStart;
            this.btnSTE.Name = "btnSTE";
            this.btnSTE.UseVisualStyleBackColor = false;
            this.btnSTE.Click += new System.EventHandler(this.btnSTE_Click);
            // 
            // btnSTDoc
            // 
            resources.ApplyResources(this.btnSTDoc, "btnSTDoc");
            this.btnSTDoc.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSTDoc.ImageList = this.imgLStart;
            this.btnSTDoc.Name = "btnSTDoc";
            this.btnSTDoc.UseVisualStyleBackColor = false;
            this.btnSTDoc.Click += new System.EventHandler(this.btnSTDoc_Click);
            // 
            // lblStartOptCaption
            // 
            resources.ApplyResources(this.lblStartOptCaption, "lblStartOptCaption");
            this.lblStartOptCaption.Name = "lblStartOptCaption";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblSHelp
            // 
            resources.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            // 
            // lblSHImage
            // 
            resources.ApplyResources(this.lblSHImage, "lblSHImage");
            this.lblSHImage.ImageList = this.imgS2424;
            this.lblSHImage.Name = "lblSHImage";
            this.lblSHImage.Click += new System.EventHandler(this.lblSHImage_Click);
            // 
            // imgS2424
            // 
            this.imgS2424.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS2424.ImageStream")));
            this.imgS2424.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS2424.Images.SetKeyName(0, "help.png");
            // 
            // chkTCCAdv
            // 
            resources.ApplyResources(this.chkTCCAdv, "chkTCCAdv");
            this.chkTCCAdv.Name = "chkTCCAdv";
            this.chkTCCAdv.UseVisualStyleBackColor = true;
            this.chkTCCAdv.CheckedChanged += new System.EventHandler(this.chkTCCAdv_CheckedChanged);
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
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            // 
            // lblUserVal
            // 
            resources.ApplyResources(this.lblUserVal, "lblUserVal");
            this.lblUserVal.Name = "lblUserVal";
            // 
            // frmTalnolia
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.lblUserVal);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkTCCAdv);
            this.Controls.Add(this.lblSHImage);
            this.Controls.Add(this.lblSHelp);
            this.Controls.Add(this.pnlStartIcons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmTalnolia";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmTalnolia_Paint);
            this.Load += new System.EventHandler(this.frmTalnolia_Load);
            this.pnlStartIcons.ResumeLayout(false);
            this.pnlStartIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlStartIcons;
        private System.Windows.Forms.ImageList imgLStart;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblStartOptCaption;
        private System.Windows.Forms.Button btnSMA;
        private System.Windows.Forms.Button btnSMD;
        private System.Windows.Forms.Button btnSTWP;
        private System.Windows.Forms.Button btnSTE;
        private System.Windows.Forms.Button btnSTDoc;
        private System.Windows.Forms.Label lblSMA;
        private System.Windows.Forms.Label lblSMD;
        private System.Windows.Forms.Label lblSTWP;
        private System.Windows.Forms.Label lblSTEMail;
        private System.Windows.Forms.Label lblSTDoc;
        private System.Windows.Forms.Label lblSHelp;
        private System.Windows.Forms.Label lblSHImage;
        private System.Windows.Forms.ImageList imgS2424;
        private System.Windows.Forms.CheckBox chkTCCAdv;
        private System.Windows.Forms.ImageList imgLLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblUserVal;
        private System.Windows.Forms.Button btnTCCCB;
        private System.Windows.Forms.Label lblCTCCCB;


    }
}
