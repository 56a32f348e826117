/*
 * Shows a small launcher dialog for documents. Each of its two buttons carries a Tag string that
 * TransButton_Click maps to an application name for CTCCWizardUtils.StartApplication, after which
 * the form closes. Hover handlers recolor the buttons from two app settings, and the help label
 * opens a fixed help page. A checkbox, made visible only when the stored help preference for the
 * word mode is off, writes its state back to that preference.
 */
namespace Talnolia.TransClient.TCCWizard
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Windows.Forms;
    using Talnolia.TransClient.TCCCommon;

    public class frmTCCDocOptions : Form
    {
        private IContainer components;
        private Label lblDOHImage;
        private Label lblSHelp;
        private ImageList imglH2424;
        private Label lblDHLogo;
        private ImageList imglLogo;
        private Button btnDOWord;
        private ImageList imgLDO;
        private ImageList imgLDO1;
        private Button btnDOTCC;
        private Label lblDOSelect;
        private Label lblStartOptCaption;
        private Button btnClose;
        private ToolTip ttpObject;
        private CheckBox chkTCCWordHelp;

        /// <summary>
        /// The ImageLists and the ToolTip were created with components as their container, so
        /// disposing it releases them; the labels and buttons are disposed through the base Form's
        /// control collection.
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmTCCDocOptions));
            this.lblDOHImage = new Label();
            this.imglH2424 = new ImageList(this.components);
            this.lblSHelp = new Label();
            this.lblDHLogo = new Label();
            this.imglLogo = new ImageList(this.components);
            this.btnDOWord = new Button();
            this.imgLDO = new ImageList(this.components);
            this.imgLDO1 = new ImageList(this.components);
            this.btnDOTCC = new Button();
            this.lblDOSelect = new Label();
            this.lblStartOptCaption = new Label();
            this.btnClose = new Button();
            this.ttpObject = new ToolTip(this.components);
            this.chkTCCWordHelp = new CheckBox();
            base.SuspendLayout();
            manager.ApplyResources(this.lblDOHImage, "lblDOHImage");
            this.lblDOHImage.ImageList = this.imglH2424;
            this.lblDOHImage.Name = "lblDOHImage";
            this.lblDOHImage.Click += new EventHandler(this.lblDOHImage_Click);
            this.imglH2424.ImageStream = (ImageListStreamer)manager.GetObject("imglH2424.ImageStream");
            this.imglH2424.TransparentColor = Color.Transparent;
            this.imglH2424.Images.SetKeyName(0, "help.png");
            manager.ApplyResources(this.lblSHelp, "lblSHelp");
            this.lblSHelp.Name = "lblSHelp";
            manager.ApplyResources(this.lblDHLogo, "lblDHLogo");
            this.lblDHLogo.ImageList = this.imglLogo;
            this.lblDHLogo.Name = "lblDHLogo";
            this.imglLogo.ImageStream = (ImageListStreamer)manager.GetObject("imglLogo.ImageStream");
            this.imglLogo.TransparentColor = Color.Transparent;
            this.imglLogo.Images.SetKeyName(0, "TCC Logo2.jpg");
            this.btnDOWord.AutoEllipsis = true;
            this.btnDOWord.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnDOWord, "btnDOWord");
            this.btnDOWord.ImageList = this.imgLDO;
            this.btnDOWord.Name = "btnDOWord";
            this.btnDOWord.Tag = "0";
            this.ttpObject.SetToolTip(this.btnDOWord, manager.GetString("btnDOWord.ToolTip"));
            this.btnDOWord.UseVisualStyleBackColor = false;
            this.btnDOWord.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnDOWord.Click += new EventHandler(this.TransButton_Click);
            this.btnDOWord.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            this.imgLDO.ImageStream = (ImageListStreamer)manager.GetObject("imgLDO.ImageStream");
            this.imgLDO.TransparentColor = Color.Transparent;
            this.imgLDO.Images.SetKeyName(0, "msword_logo.gif");
            this.imgLDO1.ImageStream = (ImageListStreamer)manager.GetObject("imgLDO1.ImageStream");
            this.imgLDO1.TransparentColor = Color.Transparent;
            this.imgLDO1.Images.SetKeyName(0, "clipboard.png");
            this.imgLDO1.Images.SetKeyName(1, "TCC.png");
            this.imgLDO1.Images.SetKeyName(2, "magic-wand.png");
            this.btnDOTCC.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnDOTCC, "btnDOTCC");
            this.btnDOTCC.ImageList = this.imgLDO1;
            this.btnDOTCC.Name = "btnDOTCC";
            this.btnDOTCC.Tag = "1";
            this.ttpObject.SetToolTip(this.btnDOTCC, manager.GetString("btnDOTCC.ToolTip"));
            this.btnDOTCC.UseVisualStyleBackColor = false;
            this.btnDOTCC.MouseLeave += new EventHandler(this.TransButton_MouseLeave);
            this.btnDOTCC.Click += new EventHandler(this.TransButton_Click);
            this.btnDOTCC.MouseEnter += new EventHandler(this.TransButton_MouseEnter);
            manager.ApplyResources(this.lblDOSelect, "lblDOSelect");
            this.lblDOSelect.ImageList = this.imgLDO1;
            this.lblDOSelect.Name = "lblDOSelect";
            manager.ApplyResources(this.lblStartOptCaption, "lblStartOptCaption");
            this.lblStartOptCaption.Name = "lblStartOptCaption";
            this.btnClose.BackColor = Color.LightGray;
            manager.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            manager.ApplyResources(this.ttpObject, "ttpObject");
            manager.ApplyResources(this.chkTCCWordHelp, "chkTCCWordHelp");
            this.chkTCCWordHelp.Name = "chkTCCWordHelp";
            this.chkTCCWordHelp.UseVisualStyleBackColor = true;
            this.chkTCCWordHelp.CheckedChanged += new EventHandler(this.chkTCCWordHelp_CheckedChanged);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            base.Controls.Add(this.chkTCCWordHelp);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.lblStartOptCaption);
            base.Controls.Add(this.lblDOSelect);
            base.Controls.Add(this.btnDOTCC);
            base.Controls.Add(this.btnDOWord);
            base.Controls.Add(this.lblDHLogo);
            base.Controls.Add(this.lblDOHImage);
            base.Controls.Add(this.lblSHelp);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmTCCDocOptions";
            base.Load += new EventHandler(this.frmTCCDocOptions_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public frmTCCDocOptions()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Tag "0" and "1" select the two application names below; any other Tag launches nothing,
        /// but the form still closes, and a null Tag would throw on ToString.
        /// </summary>
        private void TransButton_Click(object sender, EventArgs e)
        {
            Button button = (Button) sender;
            string str = button.Tag.ToString();
            switch (str)
            {
                case "0":
                    CTCCWizardUtils.StartApplication("WINWORD", null);
                    break;
                case "1":
                    CTCCWizardUtils.StartApplication("Talnolia.TransClient.TCC", null);
                    break;
            }
            this.Close();
        }

        /// <summary>
        /// The setting is read and parsed on every hover; a missing key gives 0 through
        /// Convert.ToInt32, while a non-numeric value throws FormatException.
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
        /// c is a packed ARGB integer, so -1 (0xFFFFFFFF) gives opaque white and 0 gives fully
        /// transparent black.
        /// </summary>
        private void ApplyBackColor(Button btn, int c)
        {
            btn.BackColor = Color.FromArgb(c);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Visibility is only ever switched on here, when the preference reads false; nothing in
        /// this form hides the box again.
        /// </summary>
        private void frmTCCDocOptions_Load(object sender, EventArgs e)
        {
            if (!TCCUser.GetTCCHelpPref(TCCUser.TCC_MODE.TM_WORD))
            {
                this.chkTCCWordHelp.Visible = true;
            }
        }

        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCWizardUtils.ShowHelp(this, "Wizard_Mode_-_Document_Screen.htm");
        }

        /// <summary>
        /// Runs on every toggle, so the stored preference follows the box at once rather than when
        /// the dialog closes.
        /// </summary>
        private void chkTCCWordHelp_CheckedChanged(object sender, EventArgs e)
        {
            TCCUser.SetTCCHelpPref(TCCUser.TCC_MODE.TM_WORD, this.chkTCCWordHelp.Checked);
        }
    }
}
