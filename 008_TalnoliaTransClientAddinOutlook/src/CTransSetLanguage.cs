/*
 * Lets the user choose a language for one contact: "undefined" or a target language of the user's
 * Outlook source language, preset from the contact's stored SourceLanguage property. Load builds
 * the list and the selection. Save passes the chosen display text to
 * CTransOutlookUtils.SetLanguageForContactItem and closes with OK.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Sets the language of the contact open in a contact window (its SourceLanguage and
	/// SourceLanguageLCID properties), which the add-in then uses for the contact as recipient.
	/// The list offers "undefined" and the target languages of the user's source language, as the
	/// contacts dialogs do.
	/// </summary>
	public class CTransSetLanguage : System.Windows.Forms.Form
	{
		private Label lblContact;
		private Label lblLanguage;
		private ComboBox cmbLanguage;
		private Button btnSave;
		private Button btnCancel;
		private CContactItem _ContactItem;
		private CTransClientUser _TransClientUser;

		public CTransSetLanguage(CContactItem pContactItem, CTransClientUser pTransClientUser)
		{
			_ContactItem = pContactItem;
			_TransClientUser = pTransClientUser;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransSetLanguage));
			this.lblContact = new Label();
			this.lblLanguage = new Label();
			this.cmbLanguage = new ComboBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.lblContact.Location = new Point(12, 12);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new Size(330, 20);
			this.lblLanguage.Location = new Point(12, 43);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new Size(100, 20);
			this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbLanguage.Location = new Point(115, 40);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new Size(227, 21);
			this.cmbLanguage.TabIndex = 0;
			this.btnSave.Location = new Point(186, 76);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(267, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 111);
			this.Controls.Add(this.lblContact);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.cmbLanguage);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransSetLanguage";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			resources.ApplyResources(this.lblContact, "lblContact");
			resources.ApplyResources(this.lblLanguage, "lblLanguage");
			resources.ApplyResources(this.btnSave, "btnSave");
			resources.ApplyResources(this.btnCancel, "btnCancel");
			resources.ApplyResources(this, "$this");
			this.Load += new EventHandler(this.CTransSetLanguage_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the contact's name and its stored language; a contact without one (or with a
		/// language not offered) shows "undefined".
		/// </summary>
		private void CTransSetLanguage_Load(object sender, EventArgs e)
		{
			try
			{
				CTransLanguagePair tLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
				// GetTargetLanguageArray takes the localised name, so the user's stored source
				// language is converted to it first.
				string tSourceLanguage = tLanguagePair.GetLocalisedLanguage(_TransClientUser.SourceLanguageForOutlook);
				cmbLanguage.Items.Add(CTransOutlookUtils.GetResourceString("STR_UNDEFINED"));
				string[] tLanguages = tLanguagePair.GetTargetLanguageArray(tSourceLanguage);
				// The list itself is not Sorted, so sorting the array keeps "undefined" at index
				// 0, ahead of the languages in alphabetical order.
				Array.Sort(tLanguages);
				cmbLanguage.Items.AddRange(tLanguages);
				// Appended to the label text the resources set in InitializeComponent.
				lblContact.Text = lblContact.Text + " " + _ContactItem.FullName;

				string tLanguage = "";
				CMAPI.MAPIProperty tProperty = Connect.Addin.TransOutlookAddin.MAPI.FindProperty(_ContactItem.MAPIOBJECT, "SourceLanguage", false);
				if (tProperty != null && tProperty.Value != null)
				{
					tLanguage = tProperty.Value.ToString();
				}
				// The stored value is matched against the display texts; a miss gives -1, and
				// Math.Max(0, -1) selects index 0.
				cmbLanguage.SelectedIndex = Math.Max(0, cmbLanguage.FindStringExact(tLanguage));
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// The display text itself is passed, "undefined" included. If Load failed before
				// setting a selection, SelectedItem is null, and the resulting exception is logged
				// and shown while the dialog stays open.
				CTransOutlookUtils.SetLanguageForContactItem(_ContactItem.NETContactItem, cmbLanguage.SelectedItem.ToString());
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}
	}
}
