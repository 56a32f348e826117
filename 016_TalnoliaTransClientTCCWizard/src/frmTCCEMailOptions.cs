/*
 * Shows a launcher dialog for e-mail with two buttons whose Tag strings pick an application to
 * start through CTCCWizardUtils.StartApplication before the form closes. The buttons share one set
 * of click and hover handlers, so their behaviour differs only by Tag. Hover colors come from the
 * ButtonBackColorOE and ButtonBackColor app settings. On load, a help checkbox is shown only if
 * the stored help preference for the e-mail mode is false, and toggling it saves the new state to
 * that preference.
 */
namespace Talnolia.TransClient.TCCWizard
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Windows.Forms;
    using Talnolia.TransClient.TCCCommon;

    public class frmTCCEMailOptions : Form
    {
        private IContainer components;
        private ImageList imglLogo;
        private Label lblEOLogo;
        private ImageList imgLSO1;
        private Label lblStartOptCaption;
        private Label lblDOSelect;
        private ImageList imglH2424;
        private Label lblDOHImage;
        private Label lblSHelp;
        private Button btnEOSM;
        private Button btnSOOL;
        private ImageList imgLOL;
        private Button btnClose;
        private CheckBox chkTCCOLHelp;

        /// <summary>
        /// Releases the ImageLists held by components; controls in the Controls collection are
        /// disposed by the base Form.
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmTCCEMailOptions));
            this.imglLogo = new ImageList(this.components);
            this.lblEOLogo = new Label();
            this.imgLSO1 = new ImageList(this.components);
            this.lblStartOptCaption = new Label();
            this.lblDOSelect = new Label();
            this.imglH2424 = new ImageList(this.components);
            this.lblDOHImage = new Label();
            this.lblSHelp = new Label();
            this.btnEOSM = new Button();
            this.btnSOOL = new Button();
            this.imgLOL = new ImageList(this.components);
            this.btnClose = new Button();
            this.chkTCCOLHelp = new CheckBox();
            base.SuspendLayout();
            this.imglLogo.ImageStream = (ImageListStreamer)manager.GetObject("imglLogo.ImageStream");
            this.imglLogo.TransparentColor = Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            manager.ApplyResources(this.lblEOLogo, "lblEOLogo");
            this.lblEOLogo.ImageList = this.imglLogo;
            this.lblEOLogo.Name = "lblEOLogo";
            this.imgLSO1.ImageStream = (ImageListStreamer)manager.GetObject("imgLSO1.ImageStream");
            this.imgLSO1.TransparentColor = Color.Transparent;
            this.imgLSO1.Images.SetKeyName(0, "magic-wand.png");
            this.imgLSO1.Images.SetKeyName(1, "TCC.png");
            manager.ApplyResources(this.lblStartOptCaption, "lblStartOptCaption");
            this.lblStartOptCaption.Name = "lblStartOptCaption";
            manager.ApplyResources(this.lblDOSelect, "lblDOSelect");
            this.lblDOSelect.ImageList = this.imgLSO1;
            this.lblDOSelect.Name = "lblDOSelect";
            this.imglH2424.ImageStream = (ImageListStreamer)manager.GetObject("imglH2424.ImageStream");
            this.imglH2424.TransparentColor = Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            manager.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new EventHandler(this.lblDOHImage_Click);
            manager.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            this.btnEOSM.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnEOSM, "btnEOSM");
            this.btnEOSM.ImageList = this.imgLSO1;
            this.btnEOSM.Name = "btnEOSM";
            this.btnEOSM.Tag = "0";
            this.btnEOSM.UseVisualStyleBackColor = false;
            this.btnEOSM.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnEOSM.Click += new EventHandler(this.TransButton_Click);
            this.btnEOSM.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            this.btnSOOL.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnSOOL, "btnSOOL");
            this.btnSOOL.ImageList = this.imgLOL;
            this.btnSOOL.Name = "btnSOOL";
            this.btnSOOL.Tag = "1";
            this.btnSOOL.UseVisualStyleBackColor = false;
            this.btnSOOL.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnSOOL.Click += new EventHandler(this.TransButton_Click);
            this.btnSOOL.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            this.imgLOL.ImageStream = (ImageListStreamer)manager.GetObject("imgLOL.ImageStream");
            this.imgLOL.TransparentColor = Color.Transparent;
            this.imgLOL.Images.SetKeyName(0, "outlooklogo.bmp");
            this.btnClose.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            manager.ApplyResources(this.chkTCCOLHelp, "chkTCCOLHelp");
            this.chkTCCOLHelp.Name = "chkTCCOLHelp";
            this.chkTCCOLHelp.UseVisualStyleBackColor = true;
            this.chkTCCOLHelp.CheckedChanged += new EventHandler(this.chkTCCOLHelp_CheckedChanged);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            base.Controls.Add(this.chkTCCOLHelp);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnSOOL);
            base.Controls.Add(this.btnEOSM);
            base.Controls.Add(this.lblDOHImage);
            base.Controls.Add(this.lblSHelp);
            base.Controls.Add(this.lblStartOptCaption);
            base.Controls.Add(this.lblDOSelect);
            base.Controls.Add(this.lblEOLogo);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmTCCEMailOptions";
            base.Load += new EventHandler(this.frmTCCEMailOptions_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public frmTCCEMailOptions()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Tag "0" starts Talnolia.TransClient.TSE, "1" the mail client; Tag must be non-null
        /// because ToString is called on it, and the form closes whatever the Tag.
        /// </summary>
        private void TransButton_Click(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            string str = button.Tag.ToString();
            switch (str)
            {
                case "0":
                    CTCCWizardUtils.StartApplication("Talnolia.TransClient.TSE", null);
                    break;
                case "1":
                    CTCCWizardUtils.StartApplication("Outlook", null);
                    break;
            }
            this.Close();
        }

        /// <summary>
        /// The highlight color is read from configuration on each entry, so a changed value is
        /// picked up without reopening the form; a non-numeric value throws FormatException.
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
        /// Color.FromArgb takes the alpha in the top byte, so a setting such as 16777215
        /// (0x00FFFFFF) yields a fully transparent white rather than an opaque one.
        /// </summary>
        private void ApplyBackColor(Button btn, int c)
        {
            btn.BackColor = Color.FromArgb(c);
        }

        /// <summary>
        /// Closes without starting anything.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the e-mail screen's help page relative to this form.
        /// </summary>
        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCWizardUtils.ShowHelp(this, "Wizard_Mode_-_Email_Screen.htm");
        }

        /// <summary>
        /// The checkbox is only made visible when the e-mail help preference is false; otherwise it
        /// keeps its designed visibility.
        /// </summary>
        private void frmTCCEMailOptions_Load(object sender, EventArgs e)
        {
            if (!TCCUser.GetTCCHelpPref(TCCUser.TCC_MODE.TM_EMAIL))
            {
                this.chkTCCOLHelp.Visible = true;
            }
        }

        /// <summary>
        /// Writes the preference on each change of Checked, including toggling back.
        /// </summary>
        private void chkTCCOLHelp_CheckedChanged(object sender, EventArgs e)
        {
            TCCUser.SetTCCHelpPref(TCCUser.TCC_MODE.TM_EMAIL, this.chkTCCOLHelp.Checked);
        }
    }
}
