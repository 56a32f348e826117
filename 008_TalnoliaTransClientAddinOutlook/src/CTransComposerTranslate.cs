/*
 * Shows a dialog that gathers translation settings for an Outlook mail item: source and target
 * language, formality, dictionary profile, and flags for the subject, alternate translations and
 * the new message block. The mail constructor saves the item and counts the words in its body, and
 * the Load handler fills the controls. For a new message (_WhatDialog 0) the user picks the
 * source, and the only target is the localised form of the user's SourceLanguageForOutlook.
 * Otherwise the source comes from stored message properties and the user picks a target. On
 * Translate, CheckWordLimit turns the word count and licence state into a code, and the click
 * handler either shows a limit dialog or copies the selections into _lTransMsgProp. The public
 * fields _ProcessMail and _lTransMsgProp carry the outcome out of the form.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Resources;
using System.Text;
using Microsoft.Win32;
using System.Security;
using System.Windows.Forms;

using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CTransComposerTranslate.
	/// </summary>

	public class CTransComposerTranslate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox cmbDictionaryProfile;
		private System.Windows.Forms.ComboBox cmbFormality;
		private System.Windows.Forms.Label lblDictionaryProfile;
		private System.Windows.Forms.Label lblFormality;
		private System.Windows.Forms.Button btnTranslate;
		private System.Windows.Forms.Button bntCancel;
		private System.Windows.Forms.Label lblSourceLanguage;
		private System.Windows.Forms.ComboBox cmbTargetLanguage;
		private System.Windows.Forms.Label lblTargetLanguage;
		private System.Windows.Forms.Panel pnlTranslate;
		private System.Windows.Forms.CheckBox chkOnlyTranslateNewMessageBlock;
		private System.Windows.Forms.CheckBox chkAllowAlternateTranslation;
		private System.Windows.Forms.CheckBox chkTranslateSubjectField;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.ComboBox cmbSource;
		private System.Windows.Forms.HelpProvider TransComposerHelpProvider;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Makes Dispose run only once; the Translate and Cancel handlers call Dispose right after
		/// Close.
		/// </summary>
		private bool DisposedFlag = false;

		CTransClientUser	_TransClientUser;
		CMailItem			_TransMailItem;
		/// <summary>
		/// Word count of the trimmed body, set in the mail constructor; CheckWordLimit adds the
		/// subject's words before comparing against the limit.
		/// </summary>
		int					_WordCount = 0;

		CTransLanguagePair  _TransLanguagePair;
		/// <summary>
		/// 0 selects the new-message layout, where the source is picked in cmbSource; 1 reads the
		/// source from lblSource when settings are copied; Load treats any non-zero value like 1.
		/// </summary>
		int					_WhatDialog = 0;

		CDictionaryProfile _DictionaryProfile;
		DataSet _DictionaryProfileDataSet;
		DataView _DictionaryProfileDataView;

		/// <summary>
		/// Sets up only the language-pair and profile helpers. The mail item stays unset and
		/// _WhatDialog keeps 0. Failures are logged rather than thrown, which leaves those fields
		/// null.
		/// </summary>
		public CTransComposerTranslate(CTransClientUser	pTransClientUser)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_TransClientUser = pTransClientUser;

			try
			{
				this._TransLanguagePair = new CTransLanguagePair(this._TransClientUser.LocalisationLanguageId);
				this._DictionaryProfile = new CDictionaryProfile();
			}
			catch(Exception ex)
			{
				// Exception handling
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		/// <summary>
		/// pDialog becomes _WhatDialog, and pComposerWindow chooses the caption that Load later
		/// compares against to pick help topics.
		/// </summary>
		public CTransComposerTranslate(CTransClientUser	pTransClientUser, CMailItem pTransMailItem, int pDialog, bool pComposerWindow)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The composer caption on btnTranslate is what Load tests; leaving it unchanged makes
			// Load switch every control to the read-only window help topic.
			if (pComposerWindow)
			{
				this.Text = CTransOutlookUtils.GetResourceString("CBB_TRANSLATE_COMPOSER_CAPTION");
				btnTranslate.Text = CTransOutlookUtils.GetResourceString("CBB_TRANSLATE_COMPOSER_CAPTION");
			}
			
			this._WhatDialog = pDialog;

			_TransClientUser = pTransClientUser;

			this._TransLanguagePair = new CTransLanguagePair(this._TransClientUser.LocalisationLanguageId);
			this._DictionaryProfile = new CDictionaryProfile();

			this._TransMailItem = pTransMailItem;
			// The item is saved before Body is read, so the word count is taken from the saved
			// item.
			this._TransMailItem.Save();

			string pBodyText = this._TransMailItem.Body;
			this._WordCount = 0;
			
			// A null body leaves the count at 0, which the Translate handler rejects unless the
			// subject is being translated.
			if (pBodyText != null)
			{
				pBodyText = pBodyText.Trim();
				this._WordCount = CTransOutlookUtils.GetNumberOfWords(pBodyText);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( this.DisposedFlag )
				return;

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			this.DisposedFlag = true;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransComposerTranslate));
			this.btnTranslate = new System.Windows.Forms.Button();
			this.bntCancel = new System.Windows.Forms.Button();
			this.lblSourceLanguage = new System.Windows.Forms.Label();
			this.cmbTargetLanguage = new System.Windows.Forms.ComboBox();
			this.lblTargetLanguage = new System.Windows.Forms.Label();
			this.cmbDictionaryProfile = new System.Windows.Forms.ComboBox();
			this.cmbFormality = new System.Windows.Forms.ComboBox();
			this.lblDictionaryProfile = new System.Windows.Forms.Label();
			this.lblFormality = new System.Windows.Forms.Label();
			this.pnlTranslate = new System.Windows.Forms.Panel();
			this.chkOnlyTranslateNewMessageBlock = new System.Windows.Forms.CheckBox();
			this.chkAllowAlternateTranslation = new System.Windows.Forms.CheckBox();
			this.chkTranslateSubjectField = new System.Windows.Forms.CheckBox();
			this.cmbSource = new System.Windows.Forms.ComboBox();
			this.lblSource = new System.Windows.Forms.Label();
			this.TransComposerHelpProvider = new System.Windows.Forms.HelpProvider();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlTranslate.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnTranslate
			// 
			resources.ApplyResources(this.btnTranslate, "btnTranslate");
			this.TransComposerHelpProvider.SetHelpKeyword(this.btnTranslate, resources.GetString("btnTranslate.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.btnTranslate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnTranslate.HelpNavigator"))));
			this.btnTranslate.Name = "btnTranslate";
			this.TransComposerHelpProvider.SetShowHelp(this.btnTranslate, ((bool)(resources.GetObject("btnTranslate.ShowHelp"))));
			this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
			// 
			// bntCancel
			// 
			this.bntCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.bntCancel, "bntCancel");
			this.TransComposerHelpProvider.SetHelpKeyword(this.bntCancel, resources.GetString("bntCancel.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.bntCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("bntCancel.HelpNavigator"))));
			this.bntCancel.Name = "bntCancel";
			this.TransComposerHelpProvider.SetShowHelp(this.bntCancel, ((bool)(resources.GetObject("bntCancel.ShowHelp"))));
			this.bntCancel.Click += new System.EventHandler(this.bntCancel_Click);
			// 
			// lblSourceLanguage
			// 
			resources.ApplyResources(this.lblSourceLanguage, "lblSourceLanguage");
			this.TransComposerHelpProvider.SetHelpKeyword(this.lblSourceLanguage, resources.GetString("lblSourceLanguage.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.lblSourceLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSourceLanguage.HelpNavigator"))));
			this.lblSourceLanguage.Name = "lblSourceLanguage";
			this.TransComposerHelpProvider.SetShowHelp(this.lblSourceLanguage, ((bool)(resources.GetObject("lblSourceLanguage.ShowHelp"))));
			// 
			// cmbTargetLanguage
			// 
			this.cmbTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbTargetLanguage, "cmbTargetLanguage");
			this.TransComposerHelpProvider.SetHelpKeyword(this.cmbTargetLanguage, resources.GetString("cmbTargetLanguage.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.cmbTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbTargetLanguage.HelpNavigator"))));
			this.cmbTargetLanguage.Name = "cmbTargetLanguage";
			this.TransComposerHelpProvider.SetShowHelp(this.cmbTargetLanguage, ((bool)(resources.GetObject("cmbTargetLanguage.ShowHelp"))));
			this.cmbTargetLanguage.Sorted = true;
			// 
			// lblTargetLanguage
			// 
			resources.ApplyResources(this.lblTargetLanguage, "lblTargetLanguage");
			this.TransComposerHelpProvider.SetHelpKeyword(this.lblTargetLanguage, resources.GetString("lblTargetLanguage.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.lblTargetLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblTargetLanguage.HelpNavigator"))));
			this.lblTargetLanguage.Name = "lblTargetLanguage";
			this.TransComposerHelpProvider.SetShowHelp(this.lblTargetLanguage, ((bool)(resources.GetObject("lblTargetLanguage.ShowHelp"))));
			// 
			// cmbDictionaryProfile
			// 
			this.cmbDictionaryProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbDictionaryProfile, "cmbDictionaryProfile");
			this.TransComposerHelpProvider.SetHelpKeyword(this.cmbDictionaryProfile, resources.GetString("cmbDictionaryProfile.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.cmbDictionaryProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbDictionaryProfile.HelpNavigator"))));
			this.cmbDictionaryProfile.Name = "cmbDictionaryProfile";
			this.TransComposerHelpProvider.SetShowHelp(this.cmbDictionaryProfile, ((bool)(resources.GetObject("cmbDictionaryProfile.ShowHelp"))));
			this.cmbDictionaryProfile.SelectedIndexChanged += new System.EventHandler(this.cmbDictionaryProfile_SelectedIndexChanged);
			// 
			// cmbFormality
			// 
			this.cmbFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbFormality, "cmbFormality");
			this.TransComposerHelpProvider.SetHelpKeyword(this.cmbFormality, resources.GetString("cmbFormality.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.cmbFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbFormality.HelpNavigator"))));
			this.cmbFormality.Items.AddRange(new object[] {
															  resources.GetString("cmbFormality.Items"),
															  resources.GetString("cmbFormality.Items1")});
			this.cmbFormality.Name = "cmbFormality";
			this.TransComposerHelpProvider.SetShowHelp(this.cmbFormality, ((bool)(resources.GetObject("cmbFormality.ShowHelp"))));
			// 
			// lblDictionaryProfile
			// 
			resources.ApplyResources(this.lblDictionaryProfile, "lblDictionaryProfile");
			this.TransComposerHelpProvider.SetHelpKeyword(this.lblDictionaryProfile, resources.GetString("lblDictionaryProfile.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.lblDictionaryProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblDictionaryProfile.HelpNavigator"))));
			this.lblDictionaryProfile.Name = "lblDictionaryProfile";
			this.TransComposerHelpProvider.SetShowHelp(this.lblDictionaryProfile, ((bool)(resources.GetObject("lblDictionaryProfile.ShowHelp"))));
			// 
			// lblFormality
			// 
			resources.ApplyResources(this.lblFormality, "lblFormality");
			this.TransComposerHelpProvider.SetHelpKeyword(this.lblFormality, resources.GetString("lblFormality.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.lblFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblFormality.HelpNavigator"))));
			this.lblFormality.Name = "lblFormality";
			this.TransComposerHelpProvider.SetShowHelp(this.lblFormality, ((bool)(resources.GetObject("lblFormality.ShowHelp"))));
			// 
			// pnlTranslate
			// 
			this.pnlTranslate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTranslate.Controls.Add(this.chkOnlyTranslateNewMessageBlock);
			this.pnlTranslate.Controls.Add(this.chkAllowAlternateTranslation);
			this.pnlTranslate.Controls.Add(this.chkTranslateSubjectField);
			this.pnlTranslate.Controls.Add(this.cmbFormality);
			this.pnlTranslate.Controls.Add(this.lblFormality);
			this.pnlTranslate.Controls.Add(this.lblDictionaryProfile);
			this.pnlTranslate.Controls.Add(this.cmbDictionaryProfile);
			this.pnlTranslate.Controls.Add(this.lblSourceLanguage);
			this.pnlTranslate.Controls.Add(this.lblTargetLanguage);
			this.pnlTranslate.Controls.Add(this.cmbTargetLanguage);
			this.pnlTranslate.Controls.Add(this.cmbSource);
			this.pnlTranslate.Controls.Add(this.lblSource);
			this.TransComposerHelpProvider.SetHelpKeyword(this.pnlTranslate, resources.GetString("pnlTranslate.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.pnlTranslate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pnlTranslate.HelpNavigator"))));
			resources.ApplyResources(this.pnlTranslate, "pnlTranslate");
			this.pnlTranslate.Name = "pnlTranslate";
			this.TransComposerHelpProvider.SetShowHelp(this.pnlTranslate, ((bool)(resources.GetObject("pnlTranslate.ShowHelp"))));
			this.pnlTranslate.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTranslate_Paint);
			// 
			// chkOnlyTranslateNewMessageBlock
			// 
			resources.ApplyResources(this.chkOnlyTranslateNewMessageBlock, "chkOnlyTranslateNewMessageBlock");
			this.TransComposerHelpProvider.SetHelpKeyword(this.chkOnlyTranslateNewMessageBlock, resources.GetString("chkOnlyTranslateNewMessageBlock.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.chkOnlyTranslateNewMessageBlock, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkOnlyTranslateNewMessageBlock.HelpNavigator"))));
			this.chkOnlyTranslateNewMessageBlock.Name = "chkOnlyTranslateNewMessageBlock";
			this.TransComposerHelpProvider.SetShowHelp(this.chkOnlyTranslateNewMessageBlock, ((bool)(resources.GetObject("chkOnlyTranslateNewMessageBlock.ShowHelp"))));
			// 
			// chkAllowAlternateTranslation
			// 
			resources.ApplyResources(this.chkAllowAlternateTranslation, "chkAllowAlternateTranslation");
			this.TransComposerHelpProvider.SetHelpKeyword(this.chkAllowAlternateTranslation, resources.GetString("chkAllowAlternateTranslation.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.chkAllowAlternateTranslation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkAllowAlternateTranslation.HelpNavigator"))));
			this.chkAllowAlternateTranslation.Name = "chkAllowAlternateTranslation";
			this.TransComposerHelpProvider.SetShowHelp(this.chkAllowAlternateTranslation, ((bool)(resources.GetObject("chkAllowAlternateTranslation.ShowHelp"))));
			// 
			// chkTranslateSubjectField
			// 
			resources.ApplyResources(this.chkTranslateSubjectField, "chkTranslateSubjectField");
			this.TransComposerHelpProvider.SetHelpKeyword(this.chkTranslateSubjectField, resources.GetString("chkTranslateSubjectField.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.chkTranslateSubjectField, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTranslateSubjectField.HelpNavigator"))));
			this.chkTranslateSubjectField.Name = "chkTranslateSubjectField";
			this.TransComposerHelpProvider.SetShowHelp(this.chkTranslateSubjectField, ((bool)(resources.GetObject("chkTranslateSubjectField.ShowHelp"))));
			// 
			// cmbSource
			// 
			this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbSource, "cmbSource");
			this.TransComposerHelpProvider.SetHelpKeyword(this.cmbSource, resources.GetString("cmbSource.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this.cmbSource, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbSource.HelpNavigator"))));
			this.cmbSource.Name = "cmbSource";
			this.TransComposerHelpProvider.SetShowHelp(this.cmbSource, ((bool)(resources.GetObject("cmbSource.ShowHelp"))));
			this.cmbSource.Sorted = true;
			this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
			// 
			// lblSource
			// 
			resources.ApplyResources(this.lblSource, "lblSource");
			this.lblSource.Name = "lblSource";
			this.TransComposerHelpProvider.SetShowHelp(this.lblSource, ((bool)(resources.GetObject("lblSource.ShowHelp"))));
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.TransComposerHelpProvider.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.TransComposerHelpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// CTransComposerTranslate
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pnlTranslate);
			this.Controls.Add(this.bntCancel);
			this.Controls.Add(this.btnTranslate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.TransComposerHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.TransComposerHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransComposerTranslate";
			this.TransComposerHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CTransComposerTranslate_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CTransComposerTranslate_FormClosed);
			this.pnlTranslate.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Set initial field values from client properties.
		/// </summary>
		/// 
		private void GetGlobalProperties()
		{
			// FindStringExact returns -1 when no item matches; Math.Max turns that into 0 so the
			// first source is chosen instead of clearing the selection.
			this.cmbSource.SelectedIndex = Math.Max(0, this.cmbSource.FindStringExact(this._TransLanguagePair.GetLocalisedLanguage(this._TransClientUser.SourceLanguageForOutlook)));
			this.cmbTargetLanguage.SelectedIndex = 0;
			
			// Formality uses index 0 for true and 1 for false, the same mapping the Translate
			// handler reads back.
			if (this._TransClientUser.FormalityForOutlook)
			{
				this.cmbFormality.SelectedIndex = 0;
			}
			else
			{
				this.cmbFormality.SelectedIndex = 1;
			}

			// FindStringExact with start index 0 begins its search at the item after index 0 and
			// wraps around; no exact match gives -1, which clears the selection.
			this.cmbDictionaryProfile.SelectedIndex = this.cmbDictionaryProfile.FindStringExact(this._TransClientUser.DictionaryProfileForOutlook, 0);
			this.chkTranslateSubjectField.Checked = this._TransClientUser.TranslateSubject;
			this.chkAllowAlternateTranslation.Checked = this._TransClientUser.MultiModeTranslationForOutlook;
		}

		/// <summary>
		/// Outcome flag: false unless a path in CheckWordLimit or one of the limit dialogs sets it,
		/// and the Cancel path always clears it.
		/// </summary>
		public bool _ProcessMail = false;

		/// <summary>
		/// Returns 2 when the caller should go on, leaving _ProcessMail to decide; 3 for an
		/// unregistered user over the limit; and 4, 5 or 6 for Light, Professional or Corporate
		/// users over the limit. Example: limit 500, body 480 words and a 30-word subject with the
		/// subject box checked gives 510 &gt; 500, so a Light user gets 4.
		/// </summary>
		private int CheckWordLimit()
		{
			if (this.chkTranslateSubjectField.Checked)
			{
				int pSubLength = 0;
				// A blank or whitespace-only subject adds nothing; otherwise the untrimmed subject
				// is counted.
				if (this._TransMailItem.Subject != null)
				{
					pSubLength = this._TransMailItem.Subject.Trim().Length;
					if (pSubLength != 0)
					{
						this._WordCount = this._WordCount + CTransOutlookUtils.GetNumberOfWords(this._TransMailItem.Subject);
					}
				}
			}

			if(this._TransClientUser.IsActivatedUser)
			{
				if (this._TransClientUser.MaximumSizeOfSentMails < this._WordCount)
				{
					if (this._TransClientUser.ProductType == EProductType.Light)
					{
						return 4;
					}
					else if (this._TransClientUser.ProductType == EProductType.Professional)
					{
						return 5;
					}
					else if (this._TransClientUser.ProductType == EProductType.Corporate)
					{
						return 6;
					}
					else
					{
						// An activated user whose product type is none of the three named ones
						// goes on even when over the limit.
						this._ProcessMail = true;
						return 2;
					}
				}
				else
				{
					this._ProcessMail = true;
					return 2;
				}
			}
			else
			{
				//Check for UnRegistered user
				CTransProductLimitRule aCTransProductLimitRule = new CTransProductLimitRule(EProductType.Light);

				// Unregistered over the limit: returns 3 without showing the usage dialog.
				if(this._TransClientUser.MaximumSizeOfSentMails < this._WordCount)
				{
					return 3;
				}
				else
				{
					// Remaining uses before registration is needed. Example: a
					// TempRegisterRequestCount of 30 and a UsageCount of 10 give 30 - 10 - 1 = 19,
					// and that number is passed to the alert dialog.
					long aIntUsageCount = aCTransProductLimitRule.TempRegisterRequestCount - this._TransClientUser.UsageCount - 1;

					CUnRegProductUsageAlertDlg pCUnRegProductUsageAlertDlg = new CUnRegProductUsageAlertDlg(aIntUsageCount);
					pCUnRegProductUsageAlertDlg.ShowDialog();
					
					// The alert dialog's choice decides whether the mail goes on, although the
					// method still returns 2.
					this._ProcessMail		= pCUnRegProductUsageAlertDlg.ProcessSendMail;
				}
				
				return 2;
			}
		}

		private void btnTranslate_Click(object sender, System.EventArgs e)
		{
			// For a new message a source language must be chosen; the dialog stays open so the
			// user can pick one.
			if(this._WhatDialog == 0 && this.cmbSource.Text == "")
			{
				string pWarningMsg = CTransOutlookUtils.GetResourceString("MSGBX_SOURCELANGUAGE_BLANK");
				MessageBox.Show(this, pWarningMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				this._ProcessMail   = false;

				this.cmbSource.SelectedText = "";
				this.cmbSource.Focus();
				
				return;
			}
			
			// An empty body is only accepted when the subject is being translated.
			if(this._WordCount == 0 && chkTranslateSubjectField.Checked == false)
			{
				string pWarningMsg = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
				MessageBox.Show(pWarningMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// CheckWordLimit is reached only after both checks pass, so the subject words are
			// added to _WordCount once per dialog.
			int pReturn = this.CheckWordLimit();

			switch(pReturn)
			{
				// Over the limit on Light: the warning is shown and the mail never goes on.
				case 4:
					// Light Edition 
					CLightAmountOfTextExceededWarningTranslateDlg pCLightAmountOfTextExceededWarningTranslateDlg = new CLightAmountOfTextExceededWarningTranslateDlg(this._TransClientUser.MaximumSizeOfSentMails, this._WordCount);
					pCLightAmountOfTextExceededWarningTranslateDlg.ShowDialog();
					this._ProcessMail		= false;
					break;

				// Over the limit on Professional: the warning dialog can still let the mail go on,
				// and then the same settings are copied as in case 2.
				case 5:
					// Pro Edition 
					CProUsrAmountOfTextExceededWarningTranslateDlg pCProUsrAmountOfTextExceededWarningTranslateDlg = new CProUsrAmountOfTextExceededWarningTranslateDlg(this._TransClientUser.MaximumSizeOfSentMails, this._WordCount);
					pCProUsrAmountOfTextExceededWarningTranslateDlg.ShowDialog();
					this._ProcessMail		= pCProUsrAmountOfTextExceededWarningTranslateDlg.ProcessSendMail;

					if(this._ProcessMail)
					{
						if(this._WhatDialog == 0) // New Message
						{
							// The source language is stored as a culture id, converted from the
							// localised name shown in cmbSource or lblSource.
							this._lTransMsgProp.SourceLanguage = this._TransLanguagePair.GetCultureInfoId(this.cmbSource.SelectedItem.ToString());
						}
						else if(this._WhatDialog == 1)
						{
							// "Replying Message"
							this._lTransMsgProp.SourceLanguage = this._TransLanguagePair.GetCultureInfoId(this.lblSource.Text.ToString());
						}

						this._lTransMsgProp.TargetLanguage = this._TransLanguagePair.GetCultureInfoId(this.cmbTargetLanguage.SelectedItem.ToString());

						if(this.cmbFormality.SelectedIndex == 0)
						{
							this._lTransMsgProp.Formality = true;
						}
						else
						{
							this._lTransMsgProp.Formality = false;
						}

						this._lTransMsgProp.TranslateSubjectFlag = this.chkTranslateSubjectField.Checked;
						this._lTransMsgProp.AllowAlternateFlag = this.chkAllowAlternateTranslation.Checked;
						this._lTransMsgProp.OnlyTranslateNewMessageBlock = this.chkOnlyTranslateNewMessageBlock.Checked;

						// With no profile selected, DictionaryProfile keeps the GUID string stored
						// by the profile selection handler, or stays unset.
						if(this.cmbDictionaryProfile.SelectedValue != null)
						{
							this._lTransMsgProp.DictionaryProfile = this._DictionaryProfile.GetProfileDictionaries(this._TransClientUser.EmailAddress, this.cmbDictionaryProfile.SelectedValue.ToString());
						}
					}
					break;

				case 6:
					// Corp Edition 
					CCorpUsrAmountOfTextExceededWarningTranslateDlg pCCorpUsrAmountOfTextExceededWarningTranslateDlg = new CCorpUsrAmountOfTextExceededWarningTranslateDlg(this._TransClientUser.MaximumSizeOfSentMails, this._WordCount);
					pCCorpUsrAmountOfTextExceededWarningTranslateDlg.ShowDialog();
					this._ProcessMail		= false;
					break;

				// The unregistered over-limit dialog clears _ProcessMail only when its register
				// option is used; no settings are copied on this path.
				case 3:
					// UnRegUser
					CUnRegUsrAmountOfTextExceededWarningTranslateDlg pCUnRegUsrAmountOfTextExceededWarningTranslateDlg = new CUnRegUsrAmountOfTextExceededWarningTranslateDlg(this._TransClientUser.MaximumSizeOfSentMails, this._WordCount);
					pCUnRegUsrAmountOfTextExceededWarningTranslateDlg.ShowDialog();
					if(pCUnRegUsrAmountOfTextExceededWarningTranslateDlg.RegisterClick)
					{
						this._ProcessMail = false;
					}
					break;

				// Reached both by activated users within the limit and by unregistered users after
				// the usage alert.
				case 2:
					// Valid user. Allow to send mail
					if(this._ProcessMail)
					{
						if(this._WhatDialog == 0) // New Message
						{
							this._lTransMsgProp.SourceLanguage = this._TransLanguagePair.GetCultureInfoId(this.cmbSource.SelectedItem.ToString());
						}
						else if(this._WhatDialog == 1)
						{
							this._lTransMsgProp.SourceLanguage = this._TransLanguagePair.GetCultureInfoId(this.lblSource.Text.ToString());
						}

						this._lTransMsgProp.TargetLanguage = this._TransLanguagePair.GetCultureInfoId(this.cmbTargetLanguage.SelectedItem.ToString());

						if(this.cmbFormality.SelectedIndex == 0)
						{
							this._lTransMsgProp.Formality = true;
						}
						else
						{
							this._lTransMsgProp.Formality = false;
						}

						this._lTransMsgProp.TranslateSubjectFlag = this.chkTranslateSubjectField.Checked;
						this._lTransMsgProp.AllowAlternateFlag = this.chkAllowAlternateTranslation.Checked;
						this._lTransMsgProp.OnlyTranslateNewMessageBlock = this.chkOnlyTranslateNewMessageBlock.Checked;

						if(this.cmbDictionaryProfile.SelectedValue != null)
						{
							this._lTransMsgProp.DictionaryProfile = this._DictionaryProfile.GetProfileDictionaries(this._TransClientUser.EmailAddress, this.cmbDictionaryProfile.SelectedValue.ToString());
						}
					}
					break;
			}
			// Every path past the two input checks closes and disposes the form, including the
			// refusals over the limit.
			this.Close();
			this.Dispose(); 
		}

		/// <summary>
		/// Stays false while Load binds and preselects the profile combo, so the profile handler
		/// does not write into _lTransMsgProp during setup.
		/// </summary>
		bool _FormLoaded = false;

		private void CTransComposerTranslate_Load(object sender, System.EventArgs e)
		{
			bool pHasNoSignature = false;

			try
			{
				string lFilePath = CTransOutlookUtils.GetHelpFileName();
				this.TransComposerHelpProvider.HelpNamespace = lFilePath;
				string HelpKeyWord;
				// The composer caption is set only by the mail constructor with pComposerWindow
				// true; any other caption gets the read-only window topic on every control.
				if (this.btnTranslate.Text != CTransOutlookUtils.GetResourceString("CBB_TRANSLATE_COMPOSER_CAPTION"))
				{
					HelpKeyWord = "Translate_from_Read-only_window.htm";
					this.TransComposerHelpProvider.SetHelpKeyword(this, HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.btnTranslate, HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.bntCancel, HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.lblSourceLanguage, HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.cmbTargetLanguage,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.lblTargetLanguage,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.cmbDictionaryProfile,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.cmbFormality,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.cmbFormality,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.lblDictionaryProfile,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.lblFormality,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.pnlTranslate,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.cmbSource,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.chkOnlyTranslateNewMessageBlock,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.chkAllowAlternateTranslation,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.chkTranslateSubjectField,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.lblSource,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.label1,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this.label2,HelpKeyWord);
					this.TransComposerHelpProvider.SetHelpKeyword(this,HelpKeyWord);
				}

				// _lTransMsgProp is created here, so the source and profile handlers, which write
				// into it, depend on Load having run.
				_lTransMsgProp = new CTransMailTranslationProperties();
				string pLocalisedLanguage	= _TransLanguagePair.GetLocalisedLanguage(this._TransClientUser.SourceLanguageForOutlook);

				string pEncryptedData = _TransMailItem.EncryptedData;
				// With no encrypted data the new-block option is disabled and unchecked, and
				// pHasNoSignature stops both branches below from turning it back on.
				if (pEncryptedData == null || pEncryptedData == "" || pEncryptedData.Length == 0)
				{
					chkOnlyTranslateNewMessageBlock.Enabled = false;
					chkOnlyTranslateNewMessageBlock.Checked = false;
					pHasNoSignature				= true;
				}
				
				// Profiles for the user's e-mail address come from the first table, sorted by
				// P_Name; the combo shows P_Name and yields P_GUID as its value.
				this._DictionaryProfileDataSet = this._DictionaryProfile.GetProfiles(this._TransClientUser.EmailAddress);
				this._DictionaryProfileDataView = new DataView(this._DictionaryProfileDataSet.Tables[0]);
				this._DictionaryProfileDataView.Sort = "P_Name";

				this.cmbDictionaryProfile.DataSource = this._DictionaryProfileDataView;
				this.cmbDictionaryProfile.DisplayMember = "P_Name";
				this.cmbDictionaryProfile.ValueMember = "P_GUID";
				// With no profile rows, nothing is selected and the dictionary profile stays unset.
				if(this.cmbDictionaryProfile.Items.Count > 0)
				{
					this.cmbDictionaryProfile.SelectedIndex = 0;
				}

				// New message: the target list gets a single disabled entry, and the source list
				// is filled from the language pair.
				if(this._WhatDialog == 0)
				{
					this.cmbTargetLanguage.Enabled = false;
					this.cmbSource.Visible = true;
					this.lblSource.Visible = false;
					this.cmbSource.Enabled = true;
					this.cmbSource.SelectedText = "  ";
					this.cmbSource.Focus();

					// adding items to source language combo box
					string[] psourceLanguageList = _TransLanguagePair.GetSourceLanguageArray();

					foreach(string pitem in psourceLanguageList)
					{
						this.cmbSource.Items.Add(pitem);
					}
					// The target must have a selected item before any source is chosen, because
					// cmbSource_SelectedIndexChanged reads cmbTargetLanguage.SelectedItem.
					this.cmbTargetLanguage.Items.Add(pLocalisedLanguage);
					this.cmbTargetLanguage.SelectedIndex = 0;

					if(this._TransClientUser.FormalityForOutlook)
					{
						this.cmbFormality.SelectedIndex = 0;
					}
					else
					{
						this.cmbFormality.SelectedIndex = 1;
					}

					this.cmbDictionaryProfile.SelectedValue = this._TransClientUser.DictionaryProfileForOutlook;
					this.chkTranslateSubjectField.Checked = this._TransClientUser.TranslateSubject;
					this.chkAllowAlternateTranslation.Checked = this._TransClientUser.MultiModeTranslationForOutlook;
					if (!pHasNoSignature)
					{
						chkOnlyTranslateNewMessageBlock.Enabled = true;
						chkOnlyTranslateNewMessageBlock.Checked = this._TransClientUser.ReviewNewMessageBlock;
					}

					// An empty stored profile shows the STR_STANDARD resource text instead of a
					// profile value.
					if(this._TransClientUser.DictionaryProfileForOutlook != "")
					{
						this.cmbDictionaryProfile.SelectedValue = this._TransClientUser.DictionaryProfileForOutlook;
					}
					else
					{
						this.cmbDictionaryProfile.Text = CTransOutlookUtils.GetResourceString("STR_STANDARD");
					}
				}
				else
				{
					// Reply or read path: source language, formality, profile and flags come from
					// the stored properties of the mail item, and the source is shown in a label,
					// not the combo.
					CTransMessageProperties pCTransMessageProperties = new CTransMessageProperties(this._TransMailItem, this._TransClientUser, false, false, false);

					pLocalisedLanguage = this._TransLanguagePair.GetLocalisedLanguage(pCTransMessageProperties.SourceLanguage);
					
					this.cmbSource.Visible = false;
					this.lblSource.Visible = true;
					this.lblSource.Text = pLocalisedLanguage;

					string[] pTargetLanguageList = this._TransLanguagePair.GetTargetLanguageArray(pLocalisedLanguage);
					
					foreach(string pitem in pTargetLanguageList)
					{
						this.cmbTargetLanguage.Items.Add(pitem);
						// Selecting index 0 inside the loop leaves the first target selected; an
						// empty target list leaves nothing selected.
						this.cmbTargetLanguage.SelectedIndex = 0;
					}

					this.cmbTargetLanguage.Focus();

					if (pCTransMessageProperties.Formality)
					{
						this.cmbFormality.SelectedIndex = 0;
					}
					else
					{
						this.cmbFormality.SelectedIndex = 1;
					}

					this.cmbDictionaryProfile.SelectedValue = pCTransMessageProperties.DictionaryProfile;
					this.chkTranslateSubjectField.Checked = pCTransMessageProperties.TranslateSubjectFlag;
					this.chkAllowAlternateTranslation.Checked = pCTransMessageProperties.AllowAlternateFlag;
					if (!pHasNoSignature)
					{
						chkOnlyTranslateNewMessageBlock.Enabled = true;
						chkOnlyTranslateNewMessageBlock.Checked = pCTransMessageProperties.TranslateOnlyNewBlock;
					}

					if(pCTransMessageProperties.DictionaryProfile != "")
					{
						this.cmbDictionaryProfile.SelectedValue = pCTransMessageProperties.DictionaryProfile;
					}
					else
					{
						this.cmbDictionaryProfile.Text = CTransOutlookUtils.GetResourceString("STR_STANDARD");
					}
				}				
				// Set only when setup finishes, which enables the profile handler.
				this._FormLoaded = true;
			}
			catch(Exception ex)
			{
				// Exception handling
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				// After a setup failure Translate is disabled, so the only way out is Cancel,
				// which sets _ProcessMail to false.
				this._ProcessMail = false;
				this.btnTranslate.Enabled = false;
			}
		}
		
		/// <summary>
		/// Result settings: created in Load, filled by the source and profile handlers and by the
		/// Translate handler.
		/// </summary>
		public	CTransMailTranslationProperties _lTransMsgProp;

		private void bntCancel_Click(object sender, System.EventArgs e)
		{		
			this._ProcessMail = false;
			this.Close();
			this.Dispose(); 
		}
		
		/// <summary>
		/// Checks that the target language currently selected is offered for the newly picked
		/// source. If it is, the source's culture id is stored in _lTransMsgProp; if not, the user
		/// is alerted and the combo goes back to the last accepted source, or is cleared.
		/// </summary>
		private void cmbSource_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool lIsSupport = false;
			// Clearing the selection below fires this handler again with -1, and this return ends
			// that call.
			if(this.cmbSource.SelectedIndex == -1)
			{
				return;
			}
			string lCurrentSourceLanguage = this.cmbSource.SelectedItem.ToString();
			string lSourceLanguage = _TransLanguagePair.GetCultureInfoId(lCurrentSourceLanguage);

			string[] pArrLang = _TransLanguagePair.GetTargetLanguageArray(lCurrentSourceLanguage);						
								
			string lTargetLanguage = this.cmbTargetLanguage.SelectedItem.ToString();
			
			foreach(string pitem in pArrLang)			
			{
				if(pitem == lTargetLanguage)
				{
					lIsSupport = true;
					break;
				}
			}

			if(!lIsSupport)
			{
				// this message belongs to composing alert message.
				string lWarningMsg = CTransOutlookUtils.GetResourceString("MSGBX_LANGUAGE_PAIR_NOT_SUPPORTED");

				// The resource message carries <#SOURCE#> and <#TARGET#> placeholders, which are
				// filled with the localised names.
				lWarningMsg = lWarningMsg.Replace("<#SOURCE#>", lCurrentSourceLanguage);
				lWarningMsg = lWarningMsg.Replace("<#TARGET#>", lTargetLanguage);

				MessageBox.Show(this, lWarningMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Stop);

				// let user return to previous state. 
				if(this._lTransMsgProp.SourceLanguage != null && this._lTransMsgProp.SourceLanguage.Trim().Length != 0)
				{
					string lOrgLanguage = this._TransLanguagePair.GetLocalisedLanguage(this._lTransMsgProp.SourceLanguage);
	
					// FindString matches the first item that starts with the text; -1 leaves the
					// unsupported choice selected.
					int lValue = this.cmbSource.FindString(lOrgLanguage);
						
					if(lValue != -1)
					{
						this.cmbSource.SelectedIndex = lValue;
					}
				}
				else
				{
					// With no previously accepted source, the selection is cleared.
					this.cmbSource.SelectedIndex = -1;
				}
			}
			else
			{
				// no problem found with source and target language pair. move on
				this._lTransMsgProp.SourceLanguage = lSourceLanguage;
			}
		}

		/// <summary>
		/// Stores the selected profile's P_GUID as a string; for Professional over-limit or case 2
		/// results the Translate handler later replaces it with the result of
		/// GetProfileDictionaries.
		/// </summary>
		private void cmbDictionaryProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!this._FormLoaded)
				{
					return;
				}

				// Both guards skip events fired while the selection is empty, such as during data
				// binding.
				if(this.cmbDictionaryProfile.SelectedIndex == -1)
				{
					return;
				}

				if(this.cmbDictionaryProfile.SelectedItem == null)
				{
					return;
				}
				
				this._lTransMsgProp.DictionaryProfile = this.cmbDictionaryProfile.SelectedValue.ToString();
			}
			catch(Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		private void pnlTranslate_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		#region method(s) related to improving performance of code while computing garbage collection
		/// <summary>
		/// After the dialog closes, forces two collect-and-finalise cycles; any exception from them
		/// is swallowed.
		/// </summary>
		private void CTransComposerTranslate_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch(Exception)
			{ }
		}
		#endregion
	}

}
