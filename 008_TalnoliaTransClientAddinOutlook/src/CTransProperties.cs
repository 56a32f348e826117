/*
 * Edits the user's translation settings and, when a mail is given, that mail's own settings, in
 * two groups of controls built the same way. InitializeComponent builds both groups through
 * LayOut. On Load the language and dictionary profile lists are filled and the stored values are
 * shown through ShowSettings, and EnableControls ties each control's enabled state to the
 * switches. Save writes the controls back to the CTransClientUser and, only if the mail group was
 * loaded, to a CTransMessageProperties that it then saves. The resource manager held in a field
 * supplies the control texts and the formality and question strings.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// The Talnolia properties of Outlook: the user's settings for every mail (the translation
	/// service switch, source language, formality, dictionary profile, subject, alternate
	/// translations, new message block) and, opened from a compose window (pUserOnly false with
	/// the mail), the same settings of that mail, kept in its TransMailProperties. Save closes with
	/// DialogResult.OK; the callers then compare UseTranslationServiceForOutlook with the value
	/// before and switch the menus.
	/// </summary>
	public class CTransProperties : System.Windows.Forms.Form
	{
		private GroupBox grpUser;
		private CheckBox chkUseTranslationService;
		private Label lblSourceLanguage;
		private ComboBox cmbSourceLanguage;
		private Label lblFormality;
		private ComboBox cmbFormality;
		private Label lblDictionaryProfile;
		private ComboBox cmbDictionaryProfile;
		private CheckBox chkTranslateSubject;
		private CheckBox chkAllowAlternateTranslation;
		private CheckBox chkOnlyTranslateNewMessageBlock;
		private GroupBox grpMessage;
		private CheckBox chkMessageDNT;
		private Label lblMessageSourceLanguage;
		private ComboBox cmbMessageSourceLanguage;
		private Label lblMessageFormality;
		private ComboBox cmbMessageFormality;
		private Label lblMessageDictionaryProfile;
		private ComboBox cmbMessageDictionaryProfile;
		private CheckBox chkMessageTranslateSubject;
		private CheckBox chkMessageAllowAlternateTranslation;
		private CheckBox chkMessageOnlyTranslateNewMessageBlock;
		private Button btnSave;
		private Button btnCancel;
		/// <summary>
		/// Kept as a field rather than a local, because LayOut and the service switch handler read
		/// strings from it.
		/// </summary>
		private System.ComponentModel.ComponentResourceManager resources;

		private CTransClientUser _TransClientUser;
		private CMailItem _TransMailItem;
		/// <summary>
		/// Created in Load only when the mail group is shown; btnSave_Click writes mail settings
		/// only when this is non-null.
		/// </summary>
		private CTransMessageProperties _TransMessageProperties;
		/// <summary>
		/// Set in Load; ShowSettings and btnSave_Click use it to turn stored language ids into
		/// localised list texts and back.
		/// </summary>
		private CTransLanguagePair _TransLanguagePair;
		private bool _UserOnly;

		public CTransProperties(bool pUserOnly, CTransClientUser pTransClientUser, CMailItem pTransMailItem)
		{
			// Without a mail there is nothing to edit, so the form falls back to user-only even if
			// the caller asked for the mail group.
			_UserOnly = pUserOnly || pTransMailItem == null;
			_TransClientUser = pTransClientUser;
			_TransMailItem = pTransMailItem;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The handlers are attached here, before Load, so setting Checked in Load raises them
		/// whenever the value changes. Save has no DialogResult, so Enter runs btnSave_Click and
		/// the form closes only if the save succeeds. Cancel and Escape close with
		/// DialogResult.Cancel and write nothing.
		/// </summary>
		private void InitializeComponent()
		{
			resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransProperties));
			this.grpUser = new GroupBox();
			this.chkUseTranslationService = new CheckBox();
			this.lblSourceLanguage = new Label();
			this.cmbSourceLanguage = new ComboBox();
			this.lblFormality = new Label();
			this.cmbFormality = new ComboBox();
			this.lblDictionaryProfile = new Label();
			this.cmbDictionaryProfile = new ComboBox();
			this.chkTranslateSubject = new CheckBox();
			this.chkAllowAlternateTranslation = new CheckBox();
			this.chkOnlyTranslateNewMessageBlock = new CheckBox();
			this.grpMessage = new GroupBox();
			this.chkMessageDNT = new CheckBox();
			this.lblMessageSourceLanguage = new Label();
			this.cmbMessageSourceLanguage = new ComboBox();
			this.lblMessageFormality = new Label();
			this.cmbMessageFormality = new ComboBox();
			this.lblMessageDictionaryProfile = new Label();
			this.cmbMessageDictionaryProfile = new ComboBox();
			this.chkMessageTranslateSubject = new CheckBox();
			this.chkMessageAllowAlternateTranslation = new CheckBox();
			this.chkMessageOnlyTranslateNewMessageBlock = new CheckBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			LayOut(this.grpUser, this.chkUseTranslationService, this.lblSourceLanguage, this.cmbSourceLanguage, this.lblFormality, this.cmbFormality,
				this.lblDictionaryProfile, this.cmbDictionaryProfile, this.chkTranslateSubject, this.chkAllowAlternateTranslation, this.chkOnlyTranslateNewMessageBlock, 12);
			LayOut(this.grpMessage, this.chkMessageDNT, this.lblMessageSourceLanguage, this.cmbMessageSourceLanguage, this.lblMessageFormality, this.cmbMessageFormality,
				this.lblMessageDictionaryProfile, this.cmbMessageDictionaryProfile, this.chkMessageTranslateSubject, this.chkMessageAllowAlternateTranslation, this.chkMessageOnlyTranslateNewMessageBlock, 402);
			this.chkUseTranslationService.CheckedChanged += new EventHandler(this.chkUseTranslationService_CheckedChanged);
			this.chkMessageDNT.CheckedChanged += new EventHandler(this.chkMessageDNT_CheckedChanged);
			this.cmbSourceLanguage.Sorted = true;
			this.cmbMessageSourceLanguage.Sorted = true;
			this.btnSave.Location = new Point(632, 262);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 23);
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(713, 262);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(800, 297);
			this.Controls.Add(this.grpUser);
			this.Controls.Add(this.grpMessage);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransProperties";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			foreach (Control tControl in new Control[] { this.grpUser, this.grpMessage, this.btnSave, this.btnCancel })
			{
				resources.ApplyResources(tControl, tControl.Name);
			}
			resources.ApplyResources(this, "$this");
			this.Load += new EventHandler(this.CTransProperties_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// One settings group: a switch on top, three labelled lists and three tick boxes below.
		/// </summary>
		private void LayOut(GroupBox pGroup, CheckBox pSwitch, Label pSourceLabel, ComboBox pSource, Label pFormalityLabel, ComboBox pFormality,
			Label pProfileLabel, ComboBox pProfile, CheckBox pSubject, CheckBox pAlternate, CheckBox pNewBlock, int pLeft)
		{
			// pLeft is 12 for the user group and 402 for the mail group; at width 386 the first
			// group ends at x 398, leaving a 4-pixel gap.
			pGroup.Location = new Point(pLeft, 8);
			pGroup.Size = new Size(386, 244);
			pGroup.Name = pGroup == this.grpUser ? "grpUser" : "grpMessage";
			// The built names match the field names, for example "lbl" + "Message" +
			// "SourceLanguage" gives lblMessageSourceLanguage, and they are the resource keys for
			// each control.
			string tPrefix = pGroup == this.grpUser ? "" : "Message";
			Control[] tControls = new Control[] { pSwitch, pSourceLabel, pSource, pFormalityLabel, pFormality, pProfileLabel, pProfile, pSubject, pAlternate, pNewBlock };
			string[] tNames = new string[] { pGroup == this.grpUser ? "chkUseTranslationService" : "chkMessageDNT", "lbl" + tPrefix + "SourceLanguage", "cmb" + tPrefix + "SourceLanguage",
				"lbl" + tPrefix + "Formality", "cmb" + tPrefix + "Formality", "lbl" + tPrefix + "DictionaryProfile", "cmb" + tPrefix + "DictionaryProfile",
				"chk" + tPrefix + "TranslateSubject", "chk" + tPrefix + "AllowAlternateTranslation", "chk" + tPrefix + "OnlyTranslateNewMessageBlock" };
			// One top per entry of tControls, in the same order; each label is 3 pixels lower than
			// the list beside it (53 against 50).
			int[] tTops = new int[] { 20, 53, 50, 81, 78, 109, 106, 140, 166, 192 };
			for (int i = 0; i < tControls.Length; i++)
			{
				tControls[i].Name = tNames[i];
				// Tab order follows the list order, from top to bottom.
				tControls[i].TabIndex = i;
				if (tControls[i] is ComboBox)
				{
					tControls[i].Location = new Point(140, tTops[i]);
					tControls[i].Size = new Size(230, 21);
					((ComboBox)tControls[i]).DropDownStyle = ComboBoxStyle.DropDownList;
				}
				else if (tControls[i] is Label)
				{
					tControls[i].Location = new Point(12, tTops[i]);
					tControls[i].Size = new Size(125, 20);
				}
				else
				{
					tControls[i].Location = new Point(12, tTops[i]);
					tControls[i].Size = new Size(358, 22);
				}
				pGroup.Controls.Add(tControls[i]);
				// Applied after the layout above, so any property the resources define for this
				// name replaces the value set in code.
				resources.ApplyResources(tControls[i], tNames[i]);
			}
			// Item order matters: ShowSettings and btnSave_Click read index 0 as formal and index
			// 1 as informal.
			pFormality.Items.Add(resources.GetString("STR_FORMAL"));
			pFormality.Items.Add(resources.GetString("STR_INFORMAL"));
		}
		#endregion

		private void CTransProperties_Load(object sender, EventArgs e)
		{
			try
			{
				_TransLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
				string[] tLanguages = _TransLanguagePair.GetSourceLanguageArray();
				// The view over the first table of the returned profiles is sorted by P_Name for
				// display.
				DataView tProfiles = new DataView(new CDictionaryProfile().GetProfiles(_TransClientUser.EmailAddress).Tables[0]);
				tProfiles.Sort = "P_Name";
				Fill(cmbSourceLanguage, cmbDictionaryProfile, tLanguages, tProfiles);

				// The box starts unticked, so only a stored true raises the handler here, and that
				// only refreshes the enabled states.
				chkUseTranslationService.Checked = _TransClientUser.UseTranslationServiceForOutlook;
				ShowSettings(cmbSourceLanguage, cmbFormality, cmbDictionaryProfile, chkTranslateSubject, chkAllowAlternateTranslation, chkOnlyTranslateNewMessageBlock,
					_TransClientUser.SourceLanguageForOutlook, _TransClientUser.FormalityForOutlook, _TransClientUser.DictionaryProfileForOutlook,
					_TransClientUser.TranslateSubject, _TransClientUser.MultiModeTranslationForOutlook, _TransClientUser.ReviewNewMessageBlock);

				// User-only: the mail group is hidden and the form narrowed to the user group;
				// _TransMessageProperties stays null.
				if (_UserOnly)
				{
					grpMessage.Visible = false;
					// 410 = 12 + 386 + 12; Cancel at 323 + 75 ends at 398, the group's right edge,
					// and Save sits 6 pixels to its left (242 + 75 + 6 = 323).
					this.ClientSize = new Size(410, 297);
					btnSave.Left = 242;
					btnCancel.Left = 323;
				}
				else
				{
					// A second DataView over the same table gives the mail list its own binding
					// position; bound to the same view, both lists would share one selection.
					Fill(cmbMessageSourceLanguage, cmbMessageDictionaryProfile, tLanguages, new DataView(tProfiles.Table, "", "P_Name", DataViewRowState.CurrentRows));
					_TransMessageProperties = new CTransMessageProperties(_TransMailItem, _TransClientUser, false, false, true);
					chkMessageDNT.Checked = _TransMessageProperties.DNT;
					ShowSettings(cmbMessageSourceLanguage, cmbMessageFormality, cmbMessageDictionaryProfile, chkMessageTranslateSubject, chkMessageAllowAlternateTranslation,
						chkMessageOnlyTranslateNewMessageBlock, _TransMessageProperties.SourceLanguage, _TransMessageProperties.Formality, _TransMessageProperties.DictionaryProfile,
						_TransMessageProperties.TranslateSubjectFlag, _TransMessageProperties.AllowAlternateFlag, _TransMessageProperties.TranslateOnlyNewBlock);
				}
				// Called once every value is shown, so the enabled states match both switches and
				// the Corporate rule.
				EnableControls();
			}
			catch (Exception ex)
			{
				// A failure is only logged; the form still opens with whatever had been filled so
				// far.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void Fill(ComboBox pLanguages, ComboBox pProfiles, string[] pLanguageNames, DataView pProfileView)
		{
			// The names arrive already localised; the list is Sorted, so they show alphabetically
			// whatever the array order.
			pLanguages.Items.AddRange(pLanguageNames);
			// SelectedValue then yields the row's P_GUID, the value stored as the dictionary
			// profile.
			pProfiles.DataSource = pProfileView;
			pProfiles.DisplayMember = "P_Name";
			pProfiles.ValueMember = "P_GUID";
		}

		private void ShowSettings(ComboBox pSource, ComboBox pFormality, ComboBox pProfile, CheckBox pSubject, CheckBox pAlternate, CheckBox pNewBlock,
			string pSourceLanguage, bool pFormal, string pDictionaryProfile, bool pTranslateSubject, bool pAllowAlternate, bool pOnlyNewBlock)
		{
			// Stored id to localised name to list index; if the name is not listed,
			// FindStringExact returns -1, nothing is selected, and btnSave_Click keeps the stored
			// language.
			pSource.SelectedIndex = pSource.FindStringExact(_TransLanguagePair.GetLocalisedLanguage(pSourceLanguage));
			// true gives index 0 (formal) and false gives index 1, matching the item order set in
			// LayOut.
			pFormality.SelectedIndex = pFormal ? 0 : 1;
			// A null or empty profile leaves the list's current selection as it is.
			if (pDictionaryProfile != null && pDictionaryProfile != "")
			{
				pProfile.SelectedValue = pDictionaryProfile;
			}
			pSubject.Checked = pTranslateSubject;
			pAlternate.Checked = pAllowAlternate;
			pNewBlock.Checked = pOnlyNewBlock;
		}

		/// <summary>
		/// With the service off nothing else can be set; a mail marked not to be translated has
		/// no settings of its own; a Corporate user's formality and alternate translations are
		/// the company's.
		/// </summary>
		private void EnableControls()
		{
			bool tOn = chkUseTranslationService.Checked;
			foreach (Control tControl in grpUser.Controls)
			{
				if (tControl != chkUseTranslationService)
				{
					tControl.Enabled = tOn;
				}
			}
			// Disabling the group disables its children too, so the service switch overrides DNT
			// for the mail controls.
			grpMessage.Enabled = tOn;
			foreach (Control tControl in grpMessage.Controls)
			{
				if (tControl != chkMessageDNT)
				{
					// This follows DNT alone: with the service on and DNT ticked, only the DNT box
					// stays usable in the mail group.
					tControl.Enabled = !chkMessageDNT.Checked;
				}
			}
			// Applied after the loops so that it wins over them; these four controls stay off even
			// with the service on.
			if (_TransClientUser.IsCorpUser)
			{
				cmbFormality.Enabled = chkAllowAlternateTranslation.Enabled = false;
				cmbMessageFormality.Enabled = chkMessageAllowAlternateTranslation.Enabled = false;
			}
		}

		/// <summary>
		/// Turning the service off is asked once more; No puts the tick back.
		/// </summary>
		private void chkUseTranslationService_CheckedChanged(object sender, EventArgs e)
		{
			// Only unticking asks. No, which is also the default button, ticks the box again; that
			// raises this handler once more with Checked true, which refreshes the controls, and
			// the return skips a second refresh.
			if (!chkUseTranslationService.Checked && this.Visible)
			{
				if (MessageBox.Show(this, resources.GetString("MSG_SERVICE_OFF"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					chkUseTranslationService.Checked = true;
					return;
				}
			}
			EnableControls();
		}

		private void chkMessageDNT_CheckedChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// User settings are always written, even when the service has just been switched
				// off.
				_TransClientUser.UseTranslationServiceForOutlook = chkUseTranslationService.Checked;
				// SelectedItem is null when ShowSettings found no matching language; the stored
				// value is then kept.
				if (cmbSourceLanguage.SelectedItem != null)
				{
					_TransClientUser.SourceLanguageForOutlook = _TransLanguagePair.GetCultureInfoId(cmbSourceLanguage.SelectedItem.ToString());
				}
				// Index 0 gives true (formal); index 1 gives false.
				_TransClientUser.FormalityForOutlook = cmbFormality.SelectedIndex == 0;
				if (cmbDictionaryProfile.SelectedValue != null)
				{
					_TransClientUser.DictionaryProfileForOutlook = cmbDictionaryProfile.SelectedValue.ToString();
				}
				_TransClientUser.TranslateSubject = chkTranslateSubject.Checked;
				_TransClientUser.MultiModeTranslationForOutlook = chkAllowAlternateTranslation.Checked;
				_TransClientUser.ReviewNewMessageBlock = chkOnlyTranslateNewMessageBlock.Checked;

				// Non-null only when Load showed the mail group.
				if (_TransMessageProperties != null)
				{
					_TransMessageProperties.DNT = chkMessageDNT.Checked;
					if (cmbMessageSourceLanguage.SelectedItem != null)
					{
						_TransMessageProperties.SourceLanguage = _TransLanguagePair.GetCultureInfoId(cmbMessageSourceLanguage.SelectedItem.ToString());
					}
					_TransMessageProperties.Formality = cmbMessageFormality.SelectedIndex == 0;
					if (cmbMessageDictionaryProfile.SelectedValue != null)
					{
						_TransMessageProperties.DictionaryProfile = cmbMessageDictionaryProfile.SelectedValue.ToString();
					}
					_TransMessageProperties.TranslateSubjectFlag = chkMessageTranslateSubject.Checked;
					_TransMessageProperties.AllowAlternateFlag = chkMessageAllowAlternateTranslation.Checked;
					_TransMessageProperties.TranslateOnlyNewBlock = chkMessageOnlyTranslateNewMessageBlock.Checked;
					_TransMessageProperties.Save();
				}
				// The dialog closes only after every write above has succeeded.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				// On failure the dialog stays open; values assigned before the exception remain on
				// the objects.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}
	}
}
