/*
 * Lets the user pick one of a fixed set of language codes from a drop-down of names localised into
 * the user's localisation language. The caller sets SourceLanguage before showing the form. Load
 * builds the list and preselects that code when it belongs to the set, and OK writes the chosen
 * code back into the same field.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	/// <summary>
	/// Chooses the language whose special characters the language bar shows. SourceLanguage holds
	/// the language code in and out; it changes only when the user presses OK.
	/// </summary>
	public class frmLangBarChangeLanguage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.ComboBox cmbLanguage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Backs SourceLanguage. It is read in Load and overwritten in btnOK_Click.
		/// </summary>
		private string m_SL;

		/// <summary>Every language that has a character bar, in the order of CTDMClientCommon.</summary>
		private static readonly string[] _BarLanguages = new string[] {
			CTDMClientCommon.CONST_LANG_FR, CTDMClientCommon.CONST_LANG_DE, CTDMClientCommon.CONST_LANG_IT,
			CTDMClientCommon.CONST_LANG_ES, CTDMClientCommon.CONST_LANG_PT, CTDMClientCommon.CONST_LANG_NL,
			CTDMClientCommon.CONST_LANG_SW, CTDMClientCommon.CONST_LANG_EL, CTDMClientCommon.CONST_LANG_RU,
			CTDMClientCommon.CONST_LANG_AR, CTDMClientCommon.CONST_LANG_KO, CTDMClientCommon.CONST_LANG_JP };

		public frmLangBarChangeLanguage()
		{
			InitializeComponent();
		}

		public string SourceLanguage
		{
			get
			{
				return m_SL;
			}
			set
			{
				m_SL = value;
			}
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblLanguage = new System.Windows.Forms.Label();
			this.cmbLanguage = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(12, 12);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(260, 20);
			this.lblLanguage.Text = "Show the special characters of:";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLanguage.Location = new System.Drawing.Point(12, 36);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new System.Drawing.Size(260, 21);
			this.cmbLanguage.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.PeachPuff;
			this.btnOK.Location = new System.Drawing.Point(116, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// frmLangBarChangeLanguage
			// 
			this.AcceptButton = this.btnOK;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 107);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cmbLanguage);
			this.Controls.Add(this.lblLanguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLangBarChangeLanguage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Language Bar";
			this.Load += new System.EventHandler(this.frmLangBarChangeLanguage_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void frmLangBarChangeLanguage_Load(object sender, System.EventArgs e)
		{
			CTransClientUser objTransUser = new CTransClientUser();
			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
			CTransLanguagePair objLang = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
			ArrayList arlLanguages = new ArrayList();
			foreach (string strLang in _BarLanguages)
			{
				string strName = objLang.GetLocalisedLanguage(strLang);
				// A language with no localised name shows its raw code, so every entry still has
				// visible text.
				if (strName == null || strName.Length == 0)
				{
					strName = strLang;
				}
				arlLanguages.Add(new CTransComboItem(strName, strLang));
			}
			cmbLanguage.DataSource = arlLanguages;
			cmbLanguage.DisplayMember = "DisplayData";
			cmbLanguage.ValueMember = "ValueData";
			// A null code, or one outside the set, leaves whatever item the binding selected; OK
			// would then return that item's code instead of the old value.
			if (m_SL != null && Array.IndexOf(_BarLanguages, m_SL) >= 0)
			{
				cmbLanguage.SelectedValue = m_SL;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With no selection the previous code is kept, yet the dialog still ends with OK.
			if (cmbLanguage.SelectedValue != null)
			{
				m_SL = cmbLanguage.SelectedValue.ToString();
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
