/*
 * Greets a Pro user by address, and on OK, if the box is ticked, records in the user registry that
 * the welcome is not to be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Welcome dialog shown to Pro users at start. Ticking "Do not show this message again" stores
    /// WelcomeMSG=FALSE for the user, which frmTCC reads before showing it.
    /// </summary>
    public class frmPro : Form
    {
        private Label lblWelcome;
        private CheckBox chkDoNotShow;
        private Button btnOK;
        private string _EMailAddress;

        public frmPro(string pEMailAddress)
        {
            // Must come before InitializeComponent, which builds the welcome text from
            // _EMailAddress; swapped, the label would lack the address.
            _EMailAddress = pEMailAddress;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblWelcome = new Label();
            this.chkDoNotShow = new CheckBox();
            this.btnOK = new Button();
            this.lblWelcome.Location = new Point(12, 12);
            this.lblWelcome.Size = new Size(360, 60);
            this.lblWelcome.Text = "Welcome to the Talnolia Control Centre, " + _EMailAddress + ".\n\nDrop documents on the Document tab or use Select Files, then press Translate. Finished translations are fetched for you.";
            this.chkDoNotShow.Location = new Point(12, 80);
            this.chkDoNotShow.Size = new Size(250, 20);
            this.chkDoNotShow.Text = "Do not show this message again";
            this.btnOK.Location = new Point(297, 78);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(384, 112);
            this.Controls.AddRange(new Control[] { this.lblWelcome, this.chkDoNotShow, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Talnolia Control Centre";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An unticked box writes nothing, so an earlier FALSE is never reset here.
            if (chkDoNotShow.Checked)
            {
                new CTransUserRegistry().SetRegistry(_EMailAddress, "WelcomeMSG", "FALSE");
            }
            this.Close();
        }
    }
}
