/*
 * Shows one check box per optional grid column, filled from a CTransClientUser for the given
 * address. On OK it writes every box back to that object and sets ViewMode to OK; any other way of
 * closing changes no setting and leaves ViewMode at Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Lets the user pick which optional columns of the document grid are shown. OK stores the
    /// choice in the user's Display*ColumnForTCC settings, which frmTCC then applies.
    /// </summary>
    public class CustomizeCurrentView : Form
    {
        /// <summary>
        /// Read by the caller after the dialog closes. Only btnOK_Click changes it, so Cancel, Esc
        /// or the title-bar close all report Cancel.
        /// </summary>
        public CustomizeViewDialogMode ViewMode = CustomizeViewDialogMode.Cancel;
        private CTransClientUser _TransClientUser = new CTransClientUser();
        private CheckBox chkSource;
        private CheckBox chkTarget;
        private CheckBox chkFormality;
        private CheckBox chkAlternateTranslations;
        private CheckBox chkSize;
        private Button btnOK;
        private Button btnCancel;

        public CustomizeCurrentView(string pEMailAddress)
        {
            InitializeComponent();
            // The address is assigned before any Display*ColumnForTCC property of this object is
            // read or written.
            _TransClientUser.EmailAddress = pEMailAddress;
            chkSource.Checked = _TransClientUser.DisplaySourceColumnForTCC;
            chkTarget.Checked = _TransClientUser.DisplayTargetColumnForTCC;
            chkFormality.Checked = _TransClientUser.DisplayFormalityColumnForTCC;
            chkAlternateTranslations.Checked = _TransClientUser.DisplayAllowAlternateTranslationsColumnForTCC;
            chkSize.Checked = _TransClientUser.DisplaySizeColumnForTCC;
        }

        /// <summary>
        /// Callers step pTop by 24 (12, 36, 60, 84, 108), so each 20-pixel box leaves a 4-pixel gap
        /// and the last ends at 128, above the buttons at 140.
        /// </summary>
        private CheckBox _NewCheckBox(string pText, int pTop)
        {
            CheckBox chk = new CheckBox();
            chk.Location = new Point(16, pTop);
            chk.Size = new Size(230, 20);
            chk.Text = pText;
            return chk;
        }

        private void InitializeComponent()
        {
            this.chkSource = _NewCheckBox("Source Language", 12);
            this.chkTarget = _NewCheckBox("Target Language", 36);
            this.chkFormality = _NewCheckBox("Formality", 60);
            this.chkAlternateTranslations = _NewCheckBox("Display Alternative Translations", 84);
            this.chkSize = _NewCheckBox("Size", 108);
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnOK.Location = new Point(90, 140);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(171, 140);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(260, 176);
            this.Controls.AddRange(new Control[] { this.chkSource, this.chkTarget, this.chkFormality, this.chkAlternateTranslations, this.chkSize, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Customise Current View";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _TransClientUser.DisplaySourceColumnForTCC = chkSource.Checked;
            _TransClientUser.DisplayTargetColumnForTCC = chkTarget.Checked;
            _TransClientUser.DisplayFormalityColumnForTCC = chkFormality.Checked;
            _TransClientUser.DisplayAllowAlternateTranslationsColumnForTCC = chkAlternateTranslations.Checked;
            _TransClientUser.DisplaySizeColumnForTCC = chkSize.Checked;
            // Set before Close so the caller sees OK once the form has closed; all five values
            // were written above, changed or not.
            ViewMode = CustomizeViewDialogMode.OK;
            this.Close();
        }
    }
}
