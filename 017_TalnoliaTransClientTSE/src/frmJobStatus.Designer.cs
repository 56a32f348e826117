namespace Talnolia.TransClient.TSE
{
    partial class frmJobStatus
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmJobStatus));
            this.lblCStatus = new System.Windows.Forms.Label();
            this.lblStatusImage = new System.Windows.Forms.Label();
            this.imgLStatus = new System.Windows.Forms.ImageList(this.components);
            this.lblStatusVal = new System.Windows.Forms.Label();
            this.lblFormCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCStatus
            // 
            this.lblCStatus.AccessibleDescription = null;
            this.lblCStatus.AccessibleName = null;
            resources.ApplyResources(this.lblCStatus, "lblCStatus");
            this.lblCStatus.Name = "lblCStatus";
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
            this.imgLStatus.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imgLStatus, "imgLStatus");
            this.imgLStatus.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblStatusVal
            // 
            this.lblStatusVal.AccessibleDescription = null;
            this.lblStatusVal.AccessibleName = null;
            resources.ApplyResources(this.lblStatusVal, "lblStatusVal");
            this.lblStatusVal.Name = "lblStatusVal";
            this.lblStatusVal.Click += new System.EventHandler(this.lblStatusVal_Click);
            // 
            // lblFormCaption
            // 
            this.lblFormCaption.AccessibleDescription = null;
            this.lblFormCaption.AccessibleName = null;
            resources.ApplyResources(this.lblFormCaption, "lblFormCaption");
            this.lblFormCaption.Name = "lblFormCaption";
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
            // frmJobStatus
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblFormCaption);
            this.Controls.Add(this.lblStatusVal);
            this.Controls.Add(this.lblStatusImage);
            this.Controls.Add(this.lblCStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmJobStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmJobStatus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCStatus;
        private System.Windows.Forms.Label lblStatusImage;
        private System.Windows.Forms.Label lblStatusVal;
        private System.Windows.Forms.Label lblFormCaption;
        private System.Windows.Forms.ImageList imgLStatus;
        private System.Windows.Forms.Button btnOK;
    }
}
