/*
 * Shows a launcher dialog for web pages. Two buttons share one click handler that maps their Tag
 * strings to an application name for CTCCWizardUtils.StartApplication and then closes the form.
 * Both buttons take their hover colors from the ButtonBackColorOE and ButtonBackColor app
 * settings, and a help label opens the web page help screen. Unlike the other option forms, it has
 * no load handler and no help-preference checkbox.
 */
namespace Talnolia.TransClient.TCCWizard
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Windows.Forms;
    using Talnolia.TransClient.TCCCommon;

    public class frmWebOptions : Form
    {
        private IContainer components;

        private ImageList imglLogo;
        private Label lblEOLogo;
        private ImageList imglH2424;
        private Label lblDOHImage;
        private Label lblSHelp;
        private ImageList imgLSO1;
        private Label lblStartOptCaption;
        private Label lblDOSelect;
        private Button btnWOTCC;
        private Button btnWOIE;
        private ImageList imgL;
        private ImageList imgSO2;
        private Button btnClose;

        /// <summary>
        /// The ImageLists belong to components, so disposing it frees their images along with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmWebOptions));
            this.imglLogo = new ImageList(this.components);
            this.lblEOLogo = new Label();
            this.imglH2424 = new ImageList(this.components);
            this.lblDOHImage = new Label();
            this.lblSHelp = new Label();
            this.imgLSO1 = new ImageList(this.components);
            this.lblStartOptCaption = new Label();
            this.lblDOSelect = new Label();
            this.btnWOTCC = new Button();
            this.btnWOIE = new Button();
            this.imgSO2 = new ImageList(this.components);
            this.imgL = new ImageList(this.components);
            this.btnClose = new Button();
            base.SuspendLayout();
            this.imglLogo.ImageStream = (ImageListStreamer)manager.GetObject("imglLogo.ImageStream");
            this.imglLogo.TransparentColor = Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            manager.ApplyResources(this.lblEOLogo, "lblEOLogo");
            this.lblEOLogo.ImageList = this.imglLogo;
            this.lblEOLogo.Name = "lblEOLogo";
            this.imglH2424.ImageStream = (ImageListStreamer)manager.GetObject("imglH2424.ImageStream");
            this.imglH2424.TransparentColor = Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            manager.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new EventHandler(this.lblDOHImage_Click);
            manager.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            this.imgLSO1.ImageStream = (ImageListStreamer)manager.GetObject("imgLSO1.ImageStream");
            this.imgLSO1.TransparentColor = Color.Transparent;
            this.imgLSO1.Images.SetKeyName(0, "magic-wand.png");
            this.imgLSO1.Images.SetKeyName(1, "TCC.png");
            manager.ApplyResources(this.lblStartOptCaption, "lblStartOptCaption");
            this.lblStartOptCaption.Name = "lblStartOptCaption";
            manager.ApplyResources(this.lblDOSelect, "lblDOSelect");
            this.lblDOSelect.ImageList = this.imgLSO1;
            this.lblDOSelect.Name = "lblDOSelect";
            this.btnWOTCC.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnWOTCC, "btnWOTCC");
            this.btnWOTCC.ImageList = this.imgLSO1;
            this.btnWOTCC.Name = "btnWOTCC";
            this.btnWOTCC.Tag = "0";
            this.btnWOTCC.UseVisualStyleBackColor = false;
            this.btnWOTCC.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnWOTCC.Click += new EventHandler(this.TransButton_Click);
            this.btnWOTCC.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            this.btnWOIE.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnWOIE, "btnWOIE");
            this.btnWOIE.ImageList = this.imgSO2;
            this.btnWOIE.Name = "btnWOIE";
            this.btnWOIE.Tag = "1";
            this.btnWOIE.UseVisualStyleBackColor = false;
            this.btnWOIE.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnWOIE.Click += new EventHandler(this.TransButton_Click);
            this.btnWOIE.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            this.imgSO2.ImageStream = (ImageListStreamer)manager.GetObject("imgSO2.ImageStream");
            this.imgSO2.TransparentColor = Color.Transparent;
            this.imgSO2.Images.SetKeyName(0, "ielogo.bmp");
            this.imgL.ColorDepth = ColorDepth.Depth8Bit;
            manager.ApplyResources(this.imgL, "imgL");
            this.imgL.TransparentColor = Color.Transparent;
            this.btnClose.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnWOIE);
            base.Controls.Add(this.btnWOTCC);
            base.Controls.Add(this.lblStartOptCaption);
            base.Controls.Add(this.lblDOSelect);
            base.Controls.Add(this.lblDOHImage);
            base.Controls.Add(this.lblSHelp);
            base.Controls.Add(this.lblEOLogo);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmWebOptions";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public frmWebOptions()
        {
            this.InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The form closes after any click, even when the Tag matches neither case; a null Tag
        /// would throw on ToString.
        /// </summary>
        private void TransButton_Click(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            string str = button.Tag.ToString();
            switch (str)
            {
                case "0":
                    CTCCWizardUtils.StartApplication("Talnolia.TransClient.TCC", null);
                    break;
                case "1":
                    CTCCWizardUtils.StartApplication("IEXPLORE", null);
                    break;
            }
            this.Close();
        }

        /// <summary>
        /// The value is parsed as a decimal integer; a missing key yields 0, which is transparent
        /// black.
        /// </summary>
        private void TransButton_MouseEnter(object sender, EventArgs e)
        {
            this.ApplyBackColor((Button) sender, Convert.ToInt32(ConfigurationManager.AppSettings.Get("ButtonBackColorOE")));
        }

        private void TransButton_MouseLeave(object sender, EventArgs e)
        {
            this.ApplyBackColor((Button) sender, Convert.ToInt32(ConfigurationManager.AppSettings.Get("ButtonBackColor")));
        }

        /// <summary>
        /// The top byte of c is alpha, so a value under 0x01000000 gives a fully transparent color.
        /// </summary>
        private void ApplyBackColor(Button btn, int c)
        {
            btn.BackColor = Color.FromArgb(c);
        }

        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCWizardUtils.ShowHelp(this, "Wizard_Mode_-_Web_Page_Screen.htm");
        }
    }
}
