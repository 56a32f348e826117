/*
 * The constructor keeps the Outlook version and the current EditorPreference. "Use Outlook Editor"
 * writes the changed preference to the registry, and the FormClosed handler records that the
 * dialog was shown, whichever way it closes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Shown once at start-up when Outlook 2000 edits mail in Word: Talnolia's compose menus work
	/// in Outlook's own editor. "Use Outlook Editor" turns the Word bit off in the user's
	/// EditorPreference (the mail format stays) for the next start of Outlook; either button
	/// records that the dialog was shown.
	/// </summary>
	public class OutlookInternalEditor : System.Windows.Forms.Form
	{
		private PictureBox pictInformation;
		private Label lblText;
		private Button btnOutlookEditor;
		private Button btnClose;
		private EOfficeVersion _OutlookVersion;
		private CTransOffice.EEditorPreference _EditorPreference;

		public OutlookInternalEditor(EOfficeVersion pOutlookVersion, CTransOffice.EEditorPreference pEditorPreference)
		{
			_OutlookVersion = pOutlookVersion;
			_EditorPreference = pEditorPreference;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookInternalEditor));
			this.pictInformation = new PictureBox();
			this.lblText = new Label();
			this.btnOutlookEditor = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			this.pictInformation.Image = SystemIcons.Information.ToBitmap();
			this.pictInformation.Location = new Point(12, 12);
			this.pictInformation.Name = "pictInformation";
			this.pictInformation.Size = new Size(32, 32);
			this.lblText.Location = new Point(56, 12);
			this.lblText.Name = "lblText";
			this.lblText.Size = new Size(390, 110);
			this.btnOutlookEditor.DialogResult = DialogResult.OK;
			this.btnOutlookEditor.Location = new Point(196, 132);
			this.btnOutlookEditor.Name = "btnOutlookEditor";
			this.btnOutlookEditor.Size = new Size(130, 23);
			this.btnOutlookEditor.TabIndex = 0;
			this.btnOutlookEditor.Click += new EventHandler(this.btnOutlookEditor_Click);
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(332, 132);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(115, 23);
			this.btnClose.TabIndex = 1;
			this.ClientSize = new Size(459, 167);
			this.Controls.Add(this.pictInformation);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.btnOutlookEditor);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OutlookInternalEditor";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			resources.ApplyResources(this.lblText, "lblText");
			resources.ApplyResources(this.btnOutlookEditor, "btnOutlookEditor");
			resources.ApplyResources(this.btnClose, "btnClose");
			resources.ApplyResources(this, "$this");
			this.FormClosed += new FormClosedEventHandler(this.OutlookInternalEditor_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOutlookEditor_Click(object sender, EventArgs e)
		{
			try
			{
				// The version's number picks the key: a value of 9 gives
				// Software\Microsoft\Office\9.0\Outlook\Options\Mail.
				string tKeyPath = @"Software\Microsoft\Office\" + ((int)_OutlookVersion).ToString() + @".0\Outlook\Options\Mail";
				RegistryKey tKey = Registry.CurrentUser.CreateSubKey(tKeyPath);
				// The EDITOR_MASK bits are cleared and all the others kept. The base is the
				// preference passed to the constructor, not the value now in the registry.
				tKey.SetValue("EditorPreference", (int)_EditorPreference & ~(int)CTransOffice.EEditorPreference.EDITOR_MASK);
				tKey.Close();
			}
			catch (Exception ex)
			{
				// A registry failure is only logged; the button's DialogResult still closes the
				// form with OK.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void OutlookInternalEditor_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				Connect.Addin.TransClientUser.OutlookEditorDialogDisplayed = true;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}
	}
}
