/*
 * Shows a small dialog with three action buttons, a close button and a help label. Each action
 * button's Tag string picks the action in TransButton_Click. Download and compile start the
 * dictionary processor with a numeric job type, but only after DPValidation finds neither the
 * manager nor the processor running. Hover handlers swap button back colours using values from
 * TCCConfig, and the dialog closes after any action click.
 */
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    public class frmTCCMD : Form
    {
        /// <summary>
        /// Holds the ImageLists made in InitializeComponent so that Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmTCCMD()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnDictDownload_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Returns false and shows one message if at least one process matches the name checked.
        /// The manager is checked first, so when both are running only the manager message appears.
        /// </summary>
        private bool DPValidation()
        {
            System.Diagnostics.Process[] allProcess = System.Diagnostics.Process.GetProcessesByName("DictionaryManager");
            if (allProcess.Length >= 1)
            {
                System.Windows.Forms.MessageBox.Show("Please close the Talnolia Dictionary Manager", "Talnolia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }

            allProcess = System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCCDP");
            if (allProcess.Length >= 1)
            {
                System.Windows.Forms.MessageBox.Show("Talnolia Dictionary Processor is either downloading or compiling your dictionary." + "Please wait untill the compilation/downloading is completed.", "Talnolia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes JobType as the command-line argument, for example 2 becomes "2". Nothing starts
        /// if validation fails.
        /// </summary>
        private void OpenTCCDP(int JobType)
        {
            if (DPValidation())
            {
                CTCCUtils.StartApplication("Talnolia.TransClient.TCCDP", JobType.ToString());
            }
        }

        /// <summary>
        /// The Tag values "0", "1" and "2" are set in InitializeComponent. Download maps to job
        /// type 2 and compile maps to job type 1, so the Tag is not the job number.
        /// </summary>
        private void TransButton_Click(object sender, System.EventArgs e)
        {
            Button bClicked = (Button)sender;
            // A button whose Tag is not listed falls through with no action. A null Tag would
            // throw here.
            switch (bClicked.Tag.ToString())
            {
                case "0":
                    //New dictionary download
                    OpenTCCDP(2);
                    break;
                case "1":
                    //-- Launch talnolia Dictionary Manager.
                    CTCCUtils.StartApplication("DictionaryManager", null);
                    break;
                case "2":
                    //opens dictionary Compile page
                    OpenTCCDP(1);
                    break;
            }

            // Runs whatever the switch did, so the dialog closes even when DPValidation blocked
            // the launch.
            Close();

        }


        private void TransButton_MouseEnter(object sender, System.EventArgs e)
        {
            ApplyBackColor((Button)sender, System.Convert.ToInt32(Talnolia.TransClient.TCCCommon.TCCConfig.TCCButtonBackColorOE));

        }

        private void TransButton_MouseLeave(object sender, System.EventArgs e)
        {
            ApplyBackColor((Button)sender, System.Convert.ToInt32(Talnolia.TransClient.TCCCommon.TCCConfig.TCCButtonBackColor));
        }

        /// <summary>
        /// FromArgb reads the int as packed ARGB with alpha in the top byte. For example, -16777216
        /// (0xFF000000) gives opaque black.
        /// </summary>
        private void ApplyBackColor(Button btn, int c)
        {
            btn.BackColor = System.Drawing.Color.FromArgb(c);
        }


        /// <summary>
        /// Sets the same colours as the shared TransButton handlers, but is wired only to
        /// btnDictCompile.
        /// </summary>
        private void btnDictCompile_MouseEnter(object sender, System.EventArgs e)
        {
            ApplyBackColor((Button)sender, System.Convert.ToInt32(Talnolia.TransClient.TCCCommon.TCCConfig.TCCButtonBackColorOE));
        }

        private void btnDictCompile_MouseLeave(object sender, System.EventArgs e)
        {
            ApplyBackColor((Button)sender, System.Convert.ToInt32(Talnolia.TransClient.TCCCommon.TCCConfig.TCCButtonBackColor));
        }

        private void lblDOHImage_Click(object sender, System.EventArgs e)
        {
            CTCCUtils.ShowHelp(this, "Manage_Dictionaries.htm");
        }

        /// <summary>
        /// The components container is disposed only when disposing is true. The base class is
        /// always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTCCMD));
            this.imglLogo = new System.Windows.Forms.ImageList(this.components);
            this.lblEOLogo = new System.Windows.Forms.Label();
            this.imglH2424 = new System.Windows.Forms.ImageList(this.components);
            this.lblDOHImage = new System.Windows.Forms.Label();
            this.lblSHelp = new System.Windows.Forms.Label();
            this.imgLSO1 = new System.Windows.Forms.ImageList(this.components);
            this.lblStartOptCaption = new System.Windows.Forms.Label();
            this.lblDOSelect = new System.Windows.Forms.Label();
            this.btnDictDownload = new System.Windows.Forms.Button();
            this.btnOpenTDM = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDictCompile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //imglLogo
            //
            this.imglLogo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglLogo.ImageStream")));
            this.imglLogo.TransparentColor = System.Drawing.Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            //
            //lblEOLogo
            //
            resources.ApplyResources(this.lblEOLogo, "lblEOLogo");
            this.lblEOLogo.ImageList = this.imglLogo;
            this.lblEOLogo.Name = "lblEOLogo";
            //
            //imglH2424
            //
            this.imglH2424.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglH2424.ImageStream")));
            this.imglH2424.TransparentColor = System.Drawing.Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            //
            //lblDOHImage
            //
            resources.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new System.EventHandler(this.lblDOHImage_Click);
            //
            //lblSHelp
            //
            resources.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            //
            //imgLSO1
            //
            this.imgLSO1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLSO1.ImageStream")));
            this.imgLSO1.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLSO1.Images.SetKeyName(0, "magic-wand.png");
            this.imgLSO1.Images.SetKeyName(1, "earth_network.png");
            this.imgLSO1.Images.SetKeyName(2, "book_open2.png");
            this.imgLSO1.Images.SetKeyName(3, "recycle.png");
            //
            //lblStartOptCaption
            //
            resources.ApplyResources(this.lblStartOptCaption, "lblStartOptCaption");
            this.lblStartOptCaption.Name = "lblStartOptCaption";
            //
            //lblDOSelect
            //
            resources.ApplyResources(this.lblDOSelect, "lblDOSelect");
            this.lblDOSelect.ImageList = this.imgLSO1;
            this.lblDOSelect.Name = "lblDOSelect";
            //
            //btnDictDownload
            //
            this.btnDictDownload.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.btnDictDownload, "btnDictDownload");
            this.btnDictDownload.ImageList = this.imgLSO1;
            this.btnDictDownload.Name = "btnDictDownload";
            this.btnDictDownload.Tag = "0";
            this.btnDictDownload.UseVisualStyleBackColor = false;
            this.btnDictDownload.MouseLeave += new System.EventHandler(this.TransButton_MouseLeave);
            this.btnDictDownload.Click += new System.EventHandler(this.TransButton_Click);
            this.btnDictDownload.MouseEnter += new System.EventHandler(this.TransButton_MouseEnter);
            //
            //btnOpenTDM
            //
            this.btnOpenTDM.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.btnOpenTDM, "btnOpenTDM");
            this.btnOpenTDM.ImageList = this.imgLSO1;
            this.btnOpenTDM.Name = "btnOpenTDM";
            this.btnOpenTDM.Tag = "1";
            this.btnOpenTDM.UseVisualStyleBackColor = false;
            this.btnOpenTDM.MouseLeave += new System.EventHandler(this.TransButton_MouseLeave);
            this.btnOpenTDM.Click += new System.EventHandler(this.TransButton_Click);
            this.btnOpenTDM.MouseEnter += new System.EventHandler(this.TransButton_MouseEnter);
            //
            //btnClose
            //
            this.btnClose.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            //btnDictCompile
            //
            this.btnDictCompile.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.btnDictCompile, "btnDictCompile");
            this.btnDictCompile.ImageList = this.imgLSO1;
            this.btnDictCompile.Name = "btnDictCompile";
            this.btnDictCompile.Tag = "2";
            this.btnDictCompile.UseVisualStyleBackColor = false;
            this.btnDictCompile.MouseLeave += new System.EventHandler(this.btnDictCompile_MouseLeave);
            this.btnDictCompile.Click += new System.EventHandler(this.TransButton_Click);
            this.btnDictCompile.MouseEnter += new System.EventHandler(this.btnDictCompile_MouseEnter);
            //
            //frmTCCMD
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.btnDictCompile);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOpenTDM);
            this.Controls.Add(this.btnDictDownload);
            this.Controls.Add(this.lblStartOptCaption);
            this.Controls.Add(this.lblDOSelect);
            this.Controls.Add(this.lblDOHImage);
            this.Controls.Add(this.lblSHelp);
            this.Controls.Add(this.lblEOLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTCCMD";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.ImageList imglLogo;
        private System.Windows.Forms.Label lblEOLogo;
        private System.Windows.Forms.ImageList imglH2424;
        private System.Windows.Forms.Label lblDOHImage;
        private System.Windows.Forms.Label lblSHelp;
        /// <summary>
        /// Shared by lblDOSelect and the three action buttons, which pick their icons from it
        /// through their resources.
        /// </summary>
        private System.Windows.Forms.ImageList imgLSO1;
        private System.Windows.Forms.Label lblStartOptCaption;
        private System.Windows.Forms.Label lblDOSelect;
        private System.Windows.Forms.Button btnDictDownload;
        private System.Windows.Forms.Button btnOpenTDM;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDictCompile;
    }
}
