/*
 * Builds a fixed-size, centred dialog with one message label and an OK button; the button's
 * DialogResult closes the form, and Enter presses it as the accept button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Shown at start when no registered user is known: the user has to register through the
    /// Talnolia add-in for Outlook first. frmTCC exits after it closes.
    /// </summary>
    public class frmOutlook : Form
    {
        private Label lblInfo;
        private Button btnOK;

        public frmOutlook()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnOK = new Button();
            this.lblInfo.Location = new Point(12, 12);
            this.lblInfo.Size = new Size(360, 48);
            this.lblInfo.Text = "You are not registered with Talnolia TransClient. Please register through the Talnolia add-in in Microsoft Outlook, then start the Talnolia Control Centre again.";
            this.btnOK.Location = new Point(297, 70);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(384, 104);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Talnolia Control Centre";
        }
    }
}
