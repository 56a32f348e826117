/*
 * Edits the source side of a dictionary entry: a language list and a part-of-speech list, both
 * filled once at construction, a base-form text box, and a gender list that depends on the other
 * two. Any change of language or part of speech raises SelectedIndexChanged, which reruns
 * SetGender; SetGender rebuilds the genders from configuration and tries to keep the gender
 * already chosen. The owner sets EntryMode, then calls Configure, and exchanges values through the
 * string properties. The base form can also be edited in frmExpBaseForm, whose result comes back
 * through CUserClientProperties.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	/// <summary>
	/// Source-term editor of the older entry forms, the source counterpart of ctlTBasic: language,
	/// part of speech, base form and gender. SourceLanguage, POS and Gender give and take the texts
	/// shown (a language name, "Noun", "Masculine"); the setters also take the codes ("0x040C",
	/// "NOUN", "M"). EntryMode is 1 for an existing entry, whose language and part of speech
	/// Configure then locks, and 0 (ObjState.nul) for a new one.
	/// </summary>
	public class ctlBasic : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.ComboBox cmbLanguage;
		private System.Windows.Forms.Label lblPOS;
		private System.Windows.Forms.ComboBox cmbPOS;
		private System.Windows.Forms.Label lblBF;
		private System.Windows.Forms.TextBox txtBF;
		private System.Windows.Forms.Button btnExpBF;
		private System.Windows.Forms.Label lblGender;
		private System.Windows.Forms.ComboBox cmbGender;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read only by Configure. Setting it has no visible effect until Configure runs.
		/// </summary>
		private int m_EntryMode = 0;

		public ctlBasic()
		{
			InitializeComponent();
			if (!DesignMode)
			{
				// Languages and parts of speech are bound before SetGender, because the gender
				// list is read from their selected values.
				FillLangCombo();
				FillPOSCombo();
				SetGender();
			}
		}

		public int EntryMode
		{
			get
			{
				return m_EntryMode;
			}
			set
			{
				m_EntryMode = value;
			}
		}

		public string SourceLanguage
		{
			get
			{
				return cmbLanguage.Text;
			}
			set
			{
				// A value that matches no item leaves the previous language. A value that changes
				// the selection raises SelectedIndexChanged and so refreshes the genders.
				SelectItem(cmbLanguage, value);
			}
		}

		public string POS
		{
			get
			{
				return cmbPOS.Text;
			}
			set
			{
				SelectItem(cmbPOS, value);
			}
		}

		public string Gender
		{
			get
			{
				return cmbGender.Text;
			}
			set
			{
				// Only genders that SetGender has already listed can match, so set SourceLanguage
				// and POS before Gender.
				SelectItem(cmbGender, value);
			}
		}

		public string BaseForm
		{
			get
			{
				return txtBF.Text;
			}
			set
			{
				txtBF.Text = value;
			}
		}

		/// <summary>
		/// Locks language and part of speech of an existing entry and refreshes the genders.
		/// </summary>
		public void Configure()
		{
			// Only 0 leaves the combos editable. SetGender reruns so the genders match the
			// language and part of speech now shown, even when neither selection changed.
			cmbLanguage.Enabled = (m_EntryMode == 0);
			cmbPOS.Enabled = (m_EntryMode == 0);
			SetGender();
		}

		/// <summary>
		/// Lists the genders the configuration gives for the language and part of speech shown
		/// (Lang&lt;LCID&gt; G&lt;POS&gt;), keeping the one chosen if it is still offered.
		/// </summary>
		public void SetGender()
		{
			// The current code is captured before the data source is cleared so that it can be
			// reselected. For example, with "F" chosen and a new config of "M|F", F stays chosen;
			// with "M|N" it cannot be found and the binding's own selection remains.
			string strSelected = cmbGender.SelectedValue == null ? "" : cmbGender.SelectedValue.ToString();
			string strConfig = "";
			// If either selection is missing, strConfig stays "". Splitting it yields one empty
			// code, which no case matches, so the gender combo ends empty and disabled.
			if (cmbLanguage.SelectedValue != null && cmbPOS.SelectedValue != null)
			{
				strConfig = CTDMClientCommon.GetGenderConfigValue(cmbLanguage.SelectedValue.ToString(), cmbPOS.SelectedValue.ToString());
			}
			ArrayList arlGender = new ArrayList();
			// Codes must be exact upper-case letters. Unknown codes are skipped, and configuration
			// order is kept: "M|F|N" gives three items in that order.
			foreach (string strCode in strConfig.Split('|'))
			{
				switch (strCode)
				{
					case "U":
						arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"), "U"));
						break;
					case "M":
						arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"), "M"));
						break;
					case "F":
						arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"), "F"));
						break;
					case "N":
						arlGender.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"), "N"));
						break;
				}
			}
			// The data source must be detached before Items.Clear, because WinForms rejects
			// changes to Items while a DataSource is bound.
			cmbGender.DataSource = null;
			cmbGender.Items.Clear();
			cmbGender.Enabled = arlGender.Count > 0;
			if (arlGender.Count > 0)
			{
				cmbGender.DataSource = arlGender;
				cmbGender.DisplayMember = "DisplayData";
				cmbGender.ValueMember = "ValueData";
				SelectItem(cmbGender, strSelected);
			}
		}

		/// <summary>
		/// Selects the item whose text or code is pValue; a gender name is also found by its first
		/// letter ("Masculine" finds "M"). An unknown value leaves the selection as it is.
		/// </summary>
		private void SelectItem(ComboBox pCombo, string pValue)
		{
			// The empty check also keeps pValue.Substring(0, 1) below from failing on "".
			if (pValue == null || pValue.Length == 0 || pCombo.Items.Count == 0)
			{
				return;
			}
			for (int i = 0; i < pCombo.Items.Count; i++)
			{
				// Every list built in this control holds CTransComboItem, so the cast holds for
				// all three combos.
				CTransComboItem objItem = (CTransComboItem)pCombo.Items[i];
				// Names and codes compare case-insensitively, and the first matching item in list
				// order wins. The first-letter rule applies to cmbGender alone; for example,
				// "female" becomes "F".
				if (String.Compare(objItem.DisplayData, pValue, true) == 0 || String.Compare(objItem.ValueData, pValue, true) == 0
					|| (pCombo == cmbGender && objItem.ValueData == pValue.Substring(0, 1).ToUpper()))
				{
					pCombo.SelectedIndex = i;
					return;
				}
			}
		}

		private void FillLangCombo()
		{
			// Language names are localised into the localisation language of the user identified
			// by the stored email address.
			CTransClientUser objTransUser = new CTransClientUser();
			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
			CTransLanguagePair objLanguagePair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
			ArrayList arlLanguages = new ArrayList();
			foreach (string strLang in CTDMClientCommon.GetSourceLanguages())
			{
				// This one code takes its display name from a resource string instead of the
				// localised-language lookup.
				if (strLang == CTDMClientCommon.CONST_LANG_CH)
				{
					arlLanguages.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198"), strLang));
				}
				else
				{
					arlLanguages.Add(new CTransComboItem(objLanguagePair.GetLocalisedLanguage(strLang), strLang));
				}
			}
			cmbLanguage.DataSource = arlLanguages;
			cmbLanguage.DisplayMember = "DisplayData";
			cmbLanguage.ValueMember = "ValueData";
			// Preselects the user's stored source-language code.
			cmbLanguage.SelectedValue = CUserClientProperties.strSourceLanguageLCID;
		}

		private void FillPOSCombo()
		{
			ArrayList arlPOS = new ArrayList();
			// The list and its order are fixed here. Display names come from resources through
			// GetPOSResourceKey, and the values remain the CONST_POS codes that the POS setter
			// also matches.
			string[] arrPOS = new string[] { CTDMClientCommon.CONST_POS_NOUN, CTDMClientCommon.CONST_POS_PNOUN, CTDMClientCommon.CONST_POS_VERB,
				CTDMClientCommon.CONST_POS_ADJ, CTDMClientCommon.CONST_POS_ADV, CTDMClientCommon.CONST_POS_ACRONYM,
				CTDMClientCommon.CONST_POS_CTERM, CTDMClientCommon.CONST_POS_FE };
			foreach (string strPOS in arrPOS)
			{
				arlPOS.Add(new CTransComboItem(frmDM.GetResourceString(CTDMClientCommon.GetPOSResourceKey(strPOS)), strPOS));
			}
			cmbPOS.DataSource = arlPOS;
			cmbPOS.DisplayMember = "DisplayData";
			cmbPOS.ValueMember = "ValueData";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblLanguage = new System.Windows.Forms.Label();
			this.cmbLanguage = new System.Windows.Forms.ComboBox();
			this.lblPOS = new System.Windows.Forms.Label();
			this.cmbPOS = new System.Windows.Forms.ComboBox();
			this.lblBF = new System.Windows.Forms.Label();
			this.txtBF = new System.Windows.Forms.TextBox();
			this.btnExpBF = new System.Windows.Forms.Button();
			this.lblGender = new System.Windows.Forms.Label();
			this.cmbGender = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(8, 11);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(100, 16);
			this.lblLanguage.Text = "Language";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLanguage.Location = new System.Drawing.Point(112, 8);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new System.Drawing.Size(200, 21);
			this.cmbLanguage.TabIndex = 0;
			this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
			// 
			// lblPOS
			// 
			this.lblPOS.Location = new System.Drawing.Point(8, 43);
			this.lblPOS.Name = "lblPOS";
			this.lblPOS.Size = new System.Drawing.Size(100, 16);
			this.lblPOS.Text = "Part of Speech";
			// 
			// cmbPOS
			// 
			this.cmbPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPOS.Location = new System.Drawing.Point(112, 40);
			this.cmbPOS.Name = "cmbPOS";
			this.cmbPOS.Size = new System.Drawing.Size(200, 21);
			this.cmbPOS.TabIndex = 1;
			this.cmbPOS.SelectedIndexChanged += new System.EventHandler(this.cmbPOS_SelectedIndexChanged);
			// 
			// lblBF
			// 
			this.lblBF.Location = new System.Drawing.Point(8, 75);
			this.lblBF.Name = "lblBF";
			this.lblBF.Size = new System.Drawing.Size(100, 16);
			this.lblBF.Text = "Base Form";
			// 
			// txtBF
			// 
			this.txtBF.AllowDrop = true;
			this.txtBF.Location = new System.Drawing.Point(112, 72);
			this.txtBF.Name = "txtBF";
			this.txtBF.Size = new System.Drawing.Size(200, 20);
			this.txtBF.TabIndex = 2;
			this.txtBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtBF_DragDrop);
			this.txtBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtBF_DragEnter);
			// 
			// btnExpBF
			// 
			this.btnExpBF.BackColor = System.Drawing.Color.PeachPuff;
			this.btnExpBF.Location = new System.Drawing.Point(318, 71);
			this.btnExpBF.Name = "btnExpBF";
			this.btnExpBF.Size = new System.Drawing.Size(28, 22);
			this.btnExpBF.TabIndex = 3;
			this.btnExpBF.Text = "...";
			this.btnExpBF.UseVisualStyleBackColor = false;
			this.btnExpBF.Click += new System.EventHandler(this.btnExpBF_Click);
			// 
			// lblGender
			// 
			this.lblGender.Location = new System.Drawing.Point(8, 107);
			this.lblGender.Name = "lblGender";
			this.lblGender.Size = new System.Drawing.Size(100, 16);
			this.lblGender.Text = "Gender";
			// 
			// cmbGender
			// 
			this.cmbGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGender.Location = new System.Drawing.Point(112, 104);
			this.cmbGender.Name = "cmbGender";
			this.cmbGender.Size = new System.Drawing.Size(200, 21);
			this.cmbGender.TabIndex = 4;
			// 
			// ctlBasic
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.cmbGender);
			this.Controls.Add(this.lblGender);
			this.Controls.Add(this.btnExpBF);
			this.Controls.Add(this.txtBF);
			this.Controls.Add(this.lblBF);
			this.Controls.Add(this.cmbPOS);
			this.Controls.Add(this.lblPOS);
			this.Controls.Add(this.cmbLanguage);
			this.Controls.Add(this.lblLanguage);
			this.Name = "ctlBasic";
			this.Size = new System.Drawing.Size(384, 184);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void cmbLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also fires while the combos are bound in the constructor, when the other combo may
			// still have no data; SetGender's null checks cover that case.
			SetGender();
		}

		private void cmbPOS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetGender();
		}

		private void btnExpBF_Click(object sender, System.EventArgs e)
		{
			// The result is read from CUserClientProperties only when the dialog ends with
			// ViewMode OK, so cancelling keeps the current text.
			frmExpBaseForm dlg = new frmExpBaseForm(txtBF.Text, false);
			dlg.ShowDialog();
			if (dlg.ViewMode == ViewExpBaseForm.OK)
			{
				txtBF.Text = CUserClientProperties.strExpandedBaseFormResponse;
			}
		}

		private void txtBF_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(System.String)))
			{
				// Dropped text is appended rather than replacing the box, and the caret moves to
				// the end.
				txtBF.Text += e.Data.GetData(typeof(System.String)).ToString();
				txtBF.Focus();
				txtBF.SelectionStart = txtBF.Text.Length;
			}
		}

		private void txtBF_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Copy is offered for any data; DragDrop then ignores anything that is not a string.
			e.Effect = DragDropEffects.Copy;
		}
	}
}
