/*
 * Asks a light user whether to upgrade. Each button stores its choice in _RegLightResponseMode and
 * closes the form, and the caller reads the field afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Shown at start to users of the light version: they may go on as light users (dictionary
    /// download only) or choose to upgrade to Pro, which frmTCC answers by opening the upgrade page.
    /// </summary>
    public class frmRegLight : Form
    {
        /// <summary>
        /// Closing by the title bar leaves this default, so it counts as continuing as light.
        /// </summary>
        public RegLightResponseMode _RegLightResponseMode = RegLightResponseMode.ContinueAsLight;
        private Label lblInfo;
        private Button btnUpdateToPro;
        private Button btnContinueAsLight;

        public frmRegLight()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnUpdateToPro = new Button();
            this.btnContinueAsLight = new Button();
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Size = new Size(360, 48);
            this.lblInfo.Text = "You are using Talnolia TransClient Light, which downloads your dictionary only. Upgrade to Talnolia TransClient Pro to translate documents.";
            this.btnUpdateToPro.Location = new Point(136, 70);
            this.btnUpdateToPro.Size = new Size(110, 23);
            this.btnUpdateToPro.Text = "Upgrade to Pro";
            this.btnUpdateToPro.Click += new EventHandler(this.btnUpdateToPro_Click);
            this.btnContinueAsLight.Location = new Point(252, 70);
            this.btnContinueAsLight.Size = new Size(120, 23);
            this.btnContinueAsLight.Text = "Continue as Light";
            this.btnContinueAsLight.Click += new EventHandler(this.btnContinueAsLight_Click);
            this.AcceptButton = this.btnContinueAsLight;
            this.ClientSize = new Size(384, 104);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.btnUpdateToPro, this.btnContinueAsLight });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Talnolia Control Centre";
        }

        private void btnUpdateToPro_Click(object sender, EventArgs e)
        {
            _RegLightResponseMode = RegLightResponseMode.UpdateToPro;
            this.Close();
        }

        /// <summary>
        /// Enter also fires this button, as it is the AcceptButton; no CancelButton is set, so Esc
        /// does not close the form.
        /// </summary>
        private void btnContinueAsLight_Click(object sender, EventArgs e)
        {
            _RegLightResponseMode = RegLightResponseMode.ContinueAsLight;
            this.Close();
        }
    }
}
