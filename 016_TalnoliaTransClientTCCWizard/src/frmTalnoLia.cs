/*
 * Main start screen of the wizard: on load it shows the current user's e-mail address, and it
 * paints raised 3D borders around the form and its icon panel. Each start button either opens a
 * modal options dialog or hands an application key to CTCCWizardUtils.StartApplication, and the
 * checkbox stores a wizard preference through TCCUser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.TransClient.TCC;

namespace Talnolia.TransClient.TCCWizard
{
    /// <summary>
    /// Provides the Talnolia home screen in the Wizard Mode which provides the main options 
    /// to the user such as MD, MA, Start Web Page Translation and E-Mail translation	
    /// </summary>
    public partial class frmTalnolia : Form
    {
        public frmTalnolia()
        {
            // Must run first, because it creates the controls and subscribes the Load, Paint,
            // CheckedChanged and Click handlers below.
            InitializeComponent();
        }

        private void frmTalnolia_Load(object sender, EventArgs e)
        {
            // Set only here, so the label keeps the address read at load time.
            lblUserVal.Text = Talnolia.TransClient.TCCCommon.TCCUser.TransClientUser.EmailAddress;
        }

        private void frmTalnolia_Paint(object sender, PaintEventArgs e)
        {
            Rectangle outer = ClientRectangle;
            // Inflating by zero keeps the full client area, so the border traces the form's edge.
            outer.Inflate(0, 0);
            ControlPaint.DrawBorder3D(e.Graphics, outer, Border3DStyle.Raised);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }
      
        private void pnlStartIcons_Paint(object sender, PaintEventArgs e)
        {
            Rectangle outer = pnlStartIcons.ClientRectangle;
            outer.Inflate(0, 0);
            ControlPaint.DrawBorder3D(e.Graphics, outer, Border3DStyle.Raised);
        }

        private void btnSTDoc_Click(object sender, EventArgs e)
        {
            frmTCCDocOptions osd = new frmTCCDocOptions();
            // Modal, so the start screen takes no input until this dialog closes.
            osd.ShowDialog();
        }

        private void btnSTE_Click(object sender, EventArgs e)
        {
            frmTCCEMailOptions osd = new frmTCCEMailOptions();
            osd.ShowDialog();
            
        }

        private void btnSTWP_Click(object sender, EventArgs e)
        {
            frmWebOptions osd = new frmWebOptions();

            osd.ShowDialog();
        }

        private void btnSMD_Click(object sender, EventArgs e)
        {
            frmTCCMD dialog = new frmTCCMD ();
            dialog.ShowDialog();
        }

       
        private void chkTCCAdv_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every change of Checked, so each toggle saves the preference at once.
            Talnolia.TransClient.TCCCommon.TCCUser.SetTCCWizardPref(chkTCCAdv.Checked);
        }

        private void btnTCCCB_Click(object sender, EventArgs e)
        {
            CTCCWizardUtils.StartApplication("Talnolia.TransClient.TCCCB",null);
        }

        private void btnSMA_Click(object sender, EventArgs e)
        {
            CTCCWizardUtils.StartApplication("ACT_HOME",null);
        }

        private void lblSHImage_Click(object sender, EventArgs e)
        {
            // The form is the owner of the help window, and the argument names the topic page.
            CTCCWizardUtils.ShowHelp(this, "Wizard_Mode_-_Start_Screen.htm");
        }
  
    }
}
