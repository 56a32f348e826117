namespace Talnolia.TransClient.TCC
{
    partial class frmFileLoaderStatus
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileLoaderStatus));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblCData = new System.Windows.Forms.Label();
            this.dgvFileLoader = new System.Windows.Forms.DataGridView();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.bkFileLoader = new System.ComponentModel.BackgroundWorker();
            this.lblMainEvent = new System.Windows.Forms.Label();
            this.imgLStatus = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.bkCaller = new System.ComponentModel.BackgroundWorker();
            this.tmrPGB = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileLoader)).BeginInit();
            this.SuspendLayout();
            // 
            // pgbStatus
            // 
            resources.ApplyResources(this.pgbStatus, "pgbStatus");
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Step = 5;
            this.pgbStatus.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // lblCData
            // 
            this.lblCData.AutoEllipsis = true;
            resources.ApplyResources(this.lblCData, "lblCData");
            this.lblCData.Name = "lblCData";
            // 
            // dgvFileLoader
            // 
            this.dgvFileLoader.AllowUserToAddRows = false;
            this.dgvFileLoader.AllowUserToDeleteRows = false;
            this.dgvFileLoader.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFileLoader.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFileLoader.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFileLoader.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFileLoader.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFileName,
            this.colStatus});
            resources.ApplyResources(this.dgvFileLoader, "dgvFileLoader");
            this.dgvFileLoader.MultiSelect = false;
            this.dgvFileLoader.Name = "dgvFileLoader";
            this.dgvFileLoader.RowHeadersVisible = false;
            this.dgvFileLoader.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // colFileName
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.colFileName.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFileName.FillWeight = 80F;
            resources.ApplyResources(this.colFileName, "colFileName");
            this.colFileName.Name = "colFileName";
            this.colFileName.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.FillWeight = 20F;
            resources.ApplyResources(this.colStatus, "colStatus");
            this.colStatus.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // bkFileLoader
            // 
            this.bkFileLoader.WorkerReportsProgress = true;
            // 
            // lblMainEvent
            // 
            resources.ApplyResources(this.lblMainEvent, "lblMainEvent");
            this.lblMainEvent.Name = "lblMainEvent";
            this.lblMainEvent.TextChanged += new System.EventHandler(this.lblMainEvent_TextChanged);
            // 
            // imgLStatus
            // 
            this.imgLStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLStatus.ImageStream")));
            this.imgLStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLStatus.Images.SetKeyName(0, "Error.png");
            this.imgLStatus.Images.SetKeyName(1, "Completed.png");
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tmrPGB
            // 
            this.tmrPGB.Interval = 500;
            this.tmrPGB.Tick += new System.EventHandler(this.tmrPGB_Tick);
            // 
            // frmFileLoaderStatus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMainEvent);
            this.Controls.Add(this.dgvFileLoader);
            this.Controls.Add(this.lblCData);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.pgbStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileLoaderStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.frmFileLoaderStatus_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFileLoaderStatus_FormClosing);
            this.Load += new System.EventHandler(this.frmFileLoaderStatus_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileLoader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ProgressBar pgbStatus;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblCData;
        private System.Windows.Forms.DataGridView dgvFileLoader;
        private System.ComponentModel.BackgroundWorker bkFileLoader;
        private System.Windows.Forms.Label lblMainEvent;
        private System.Windows.Forms.ImageList imgLStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
        private System.Windows.Forms.DataGridViewImageColumn colStatus;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.BackgroundWorker bkCaller;
        private System.Windows.Forms.Timer tmrPGB;
    }
}
