/*
 * Windows Forms dialog that shows one dictionary entry in a fixed target language and lets the
 * user edit its base form, gender and short and long definitions. The caller sets TargetLCID and
 * TargetEntryID before showing it, because the Load handler uses both to fetch the entry XML
 * through CDictionaryEntry.GetEditEntry. Load then fills the read-only language and part-of-speech
 * combos, the gender combo, the text boxes and the language bar, in that order. Update checks
 * field lengths, saves the source term and then the definitions, sets TargetUpdated and closes, so
 * the caller can read TargetUpdated afterwards. All three text boxes accept dragged text, which is
 * appended.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using System.Xml.XPath;

namespace DictionaryManager
{
	public class frmViewEditTranslation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblVETHeader;
		private System.Windows.Forms.Label lblVETBF;
		private System.Windows.Forms.Label lblVETLanguage;
		private System.Windows.Forms.Label lblVETPOS;
		private System.Windows.Forms.Label lblVETGender;
		private System.Windows.Forms.Label lblVETSDef;
		private System.Windows.Forms.Label lblVETLDef;
		private System.Windows.Forms.TextBox txtVETBF;
		private System.Windows.Forms.ComboBox cmbVETLanguage;
		private System.Windows.Forms.ComboBox cmbVETPOS;
		private System.Windows.Forms.ComboBox cmbVETGender;
		private System.Windows.Forms.TextBox txtVETSDef;
		private System.Windows.Forms.TextBox txtVETLDef;
		private System.Windows.Forms.Button btnVETUpdate;
		private System.Windows.Forms.Button btnVETCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Language code string, compared with "0x0004" and "0x0809" when the combo and the
		/// language bar are built; it must be set before the form loads.
		/// </summary>
		private string m_TargetLCID = null;
		/// <summary>
		/// The whole ID goes to GetEditEntry and UpdateTermDefinitions, but only the part before
		/// the first '.' goes to UpdateSourceTerm.
		/// </summary>
		private string m_TargetEntryId = null;
		private System.Windows.Forms.Panel pnlVETLB;
		private System.Windows.Forms.Label lblVETLBCaption;
		private System.Windows.Forms.Button btnVETLB;
		private ctlTransLangBar ctlVETTransLangBar;
		/// <summary>
		/// Becomes true only after UpdateSourceTerm succeeds in the Update handler.
		/// </summary>
		private bool m_TargetUpdated = false;

		/// <summary>
		/// Static, so all instances share it; each constructor sets its language again and reloads
		/// the resource strings.
		/// </summary>
		static private Talnolia.TransClient.Common.CTransLocalization _TransLocalization   = new Talnolia.TransClient.Common.CTransLocalization();
		private Talnolia.TransClient.Common.CTransClientUser objTransUser = new Talnolia.TransClient.Common.CTransClientUser();

		public frmViewEditTranslation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_TransLocalization.SetLocalizationLanguage(Talnolia.TransClient.Common.CTransRegistry.GetLocalizationID());
			_TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");
			// The email address is copied once, at construction, from the static client
			// properties.
			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string TargetLCID 
		{
			get 
			{
				return m_TargetLCID;
			}
			set 
			{
				m_TargetLCID = value;
			}
		}

		public string TargetEntryID 
		{
			get 
			{
				return m_TargetEntryId;
			}
			set 
			{
				m_TargetEntryId = value;
			}
		}

		public bool TargetUpdated 
		{
			get 
			{
				return m_TargetUpdated;
			}
			set 
			{
				m_TargetUpdated = value;
			}
		}

		/// <summary>
		/// Designer-generated layout: most sizes and texts come from the form's resources, and the
		/// drag, click and load handlers are wired here.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewEditTranslation));
			this.lblVETHeader = new System.Windows.Forms.Label();
			this.lblVETBF = new System.Windows.Forms.Label();
			this.lblVETLanguage = new System.Windows.Forms.Label();
			this.lblVETPOS = new System.Windows.Forms.Label();
			this.lblVETGender = new System.Windows.Forms.Label();
			this.lblVETSDef = new System.Windows.Forms.Label();
			this.lblVETLDef = new System.Windows.Forms.Label();
			this.txtVETBF = new System.Windows.Forms.TextBox();
			this.cmbVETLanguage = new System.Windows.Forms.ComboBox();
			this.cmbVETPOS = new System.Windows.Forms.ComboBox();
			this.cmbVETGender = new System.Windows.Forms.ComboBox();
			this.txtVETSDef = new System.Windows.Forms.TextBox();
			this.txtVETLDef = new System.Windows.Forms.TextBox();
			this.btnVETUpdate = new System.Windows.Forms.Button();
			this.btnVETCancel = new System.Windows.Forms.Button();
			this.pnlVETLB = new System.Windows.Forms.Panel();
			this.ctlVETTransLangBar = new ctlTransLangBar();
			this.lblVETLBCaption = new System.Windows.Forms.Label();
			this.btnVETLB = new System.Windows.Forms.Button();
			this.pnlVETLB.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblVETHeader
			// 
			this.lblVETHeader.AccessibleDescription = null;
			this.lblVETHeader.AccessibleName = null;
			resources.ApplyResources(this.lblVETHeader, "lblVETHeader");
			this.lblVETHeader.Name = "lblVETHeader";
			// 
			// lblVETBF
			// 
			this.lblVETBF.AccessibleDescription = null;
			this.lblVETBF.AccessibleName = null;
			resources.ApplyResources(this.lblVETBF, "lblVETBF");
			this.lblVETBF.Font = null;
			this.lblVETBF.Name = "lblVETBF";
			// 
			// lblVETLanguage
			// 
			this.lblVETLanguage.AccessibleDescription = null;
			this.lblVETLanguage.AccessibleName = null;
			resources.ApplyResources(this.lblVETLanguage, "lblVETLanguage");
			this.lblVETLanguage.Font = null;
			this.lblVETLanguage.Name = "lblVETLanguage";
			// 
			// lblVETPOS
			// 
			this.lblVETPOS.AccessibleDescription = null;
			this.lblVETPOS.AccessibleName = null;
			resources.ApplyResources(this.lblVETPOS, "lblVETPOS");
			this.lblVETPOS.Font = null;
			this.lblVETPOS.Name = "lblVETPOS";
			// 
			// lblVETGender
			// 
			this.lblVETGender.AccessibleDescription = null;
			this.lblVETGender.AccessibleName = null;
			resources.ApplyResources(this.lblVETGender, "lblVETGender");
			this.lblVETGender.Font = null;
			this.lblVETGender.Name = "lblVETGender";
			// 
			// lblVETSDef
			// 
			this.lblVETSDef.AccessibleDescription = null;
			this.lblVETSDef.AccessibleName = null;
			resources.ApplyResources(this.lblVETSDef, "lblVETSDef");
			this.lblVETSDef.Font = null;
			this.lblVETSDef.Name = "lblVETSDef";
			// 
			// lblVETLDef
			// 
			this.lblVETLDef.AccessibleDescription = null;
			this.lblVETLDef.AccessibleName = null;
			resources.ApplyResources(this.lblVETLDef, "lblVETLDef");
			this.lblVETLDef.Font = null;
			this.lblVETLDef.Name = "lblVETLDef";
			// 
			// txtVETBF
			// 
			this.txtVETBF.AccessibleDescription = null;
			this.txtVETBF.AccessibleName = null;
			this.txtVETBF.AllowDrop = true;
			resources.ApplyResources(this.txtVETBF, "txtVETBF");
			this.txtVETBF.BackgroundImage = null;
			this.txtVETBF.Font = null;
			this.txtVETBF.Name = "txtVETBF";
			this.txtVETBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtVETBF_DragDrop);
			this.txtVETBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtVETBF_DragEnter);
			// 
			// cmbVETLanguage
			// 
			this.cmbVETLanguage.AccessibleDescription = null;
			this.cmbVETLanguage.AccessibleName = null;
			resources.ApplyResources(this.cmbVETLanguage, "cmbVETLanguage");
			this.cmbVETLanguage.BackgroundImage = null;
			this.cmbVETLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVETLanguage.Font = null;
			this.cmbVETLanguage.Name = "cmbVETLanguage";
			// 
			// cmbVETPOS
			// 
			this.cmbVETPOS.AccessibleDescription = null;
			this.cmbVETPOS.AccessibleName = null;
			resources.ApplyResources(this.cmbVETPOS, "cmbVETPOS");
			this.cmbVETPOS.BackgroundImage = null;
			this.cmbVETPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVETPOS.Font = null;
			this.cmbVETPOS.Name = "cmbVETPOS";
			// 
			// cmbVETGender
			// 
			this.cmbVETGender.AccessibleDescription = null;
			this.cmbVETGender.AccessibleName = null;
			resources.ApplyResources(this.cmbVETGender, "cmbVETGender");
			this.cmbVETGender.BackgroundImage = null;
			this.cmbVETGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbVETGender.Font = null;
			this.cmbVETGender.Name = "cmbVETGender";
			// 
			// txtVETSDef
			// 
			this.txtVETSDef.AccessibleDescription = null;
			this.txtVETSDef.AccessibleName = null;
			this.txtVETSDef.AllowDrop = true;
			resources.ApplyResources(this.txtVETSDef, "txtVETSDef");
			this.txtVETSDef.BackgroundImage = null;
			this.txtVETSDef.Font = null;
			this.txtVETSDef.Name = "txtVETSDef";
			this.txtVETSDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtVETSDef_DragDrop);
			this.txtVETSDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtVETSDef_DragEnter);
			// 
			// txtVETLDef
			// 
			this.txtVETLDef.AccessibleDescription = null;
			this.txtVETLDef.AccessibleName = null;
			this.txtVETLDef.AllowDrop = true;
			resources.ApplyResources(this.txtVETLDef, "txtVETLDef");
			this.txtVETLDef.BackgroundImage = null;
			this.txtVETLDef.Font = null;
			this.txtVETLDef.Name = "txtVETLDef";
			this.txtVETLDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtVETLDef_DragDrop);
			this.txtVETLDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtVETLDef_DragEnter);
			// 
			// btnVETUpdate
			// 
			this.btnVETUpdate.AccessibleDescription = null;
			this.btnVETUpdate.AccessibleName = null;
			resources.ApplyResources(this.btnVETUpdate, "btnVETUpdate");
			this.btnVETUpdate.BackColor = System.Drawing.Color.PeachPuff;
			this.btnVETUpdate.BackgroundImage = null;
			this.btnVETUpdate.Font = null;
			this.btnVETUpdate.Name = "btnVETUpdate";
			this.btnVETUpdate.UseVisualStyleBackColor = false;
			this.btnVETUpdate.Click += new System.EventHandler(this.btnVETUpdate_Click);
			// 
			// btnVETCancel
			// 
			this.btnVETCancel.AccessibleDescription = null;
			this.btnVETCancel.AccessibleName = null;
			resources.ApplyResources(this.btnVETCancel, "btnVETCancel");
			this.btnVETCancel.BackColor = System.Drawing.Color.PeachPuff;
			this.btnVETCancel.BackgroundImage = null;
			this.btnVETCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnVETCancel.Font = null;
			this.btnVETCancel.Name = "btnVETCancel";
			this.btnVETCancel.UseVisualStyleBackColor = false;
			this.btnVETCancel.Click += new System.EventHandler(this.btnVETCancel_Click);
			// 
			// pnlVETLB
			// 
			this.pnlVETLB.AccessibleDescription = null;
			this.pnlVETLB.AccessibleName = null;
			resources.ApplyResources(this.pnlVETLB, "pnlVETLB");
			this.pnlVETLB.BackgroundImage = null;
			this.pnlVETLB.Controls.Add(this.ctlVETTransLangBar);
			this.pnlVETLB.Font = null;
			this.pnlVETLB.Name = "pnlVETLB";
			// 
			// ctlVETTransLangBar
			// 
			this.ctlVETTransLangBar.AccessibleDescription = null;
			this.ctlVETTransLangBar.AccessibleName = null;
			resources.ApplyResources(this.ctlVETTransLangBar, "ctlVETTransLangBar");
			this.ctlVETTransLangBar.BackColor = System.Drawing.Color.White;
			this.ctlVETTransLangBar.BackgroundImage = null;
			this.ctlVETTransLangBar.Font = null;
			this.ctlVETTransLangBar.Name = "ctlVETTransLangBar";
			this.ctlVETTransLangBar.SourceLanguage = null;
			// 
			// lblVETLBCaption
			// 
			this.lblVETLBCaption.AccessibleDescription = null;
			this.lblVETLBCaption.AccessibleName = null;
			resources.ApplyResources(this.lblVETLBCaption, "lblVETLBCaption");
			this.lblVETLBCaption.Font = null;
			this.lblVETLBCaption.Name = "lblVETLBCaption";
			// 
			// btnVETLB
			// 
			this.btnVETLB.AccessibleDescription = null;
			this.btnVETLB.AccessibleName = null;
			resources.ApplyResources(this.btnVETLB, "btnVETLB");
			this.btnVETLB.BackColor = System.Drawing.Color.PeachPuff;
			this.btnVETLB.BackgroundImage = null;
			this.btnVETLB.Font = null;
			this.btnVETLB.Name = "btnVETLB";
			this.btnVETLB.UseVisualStyleBackColor = false;
			this.btnVETLB.Click += new System.EventHandler(this.btnVETLB_Click);
			// 
			// frmViewEditTranslation
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = null;
			this.CancelButton = this.btnVETCancel; 
			this.Controls.Add(this.btnVETLB);
			this.Controls.Add(this.lblVETLBCaption);
			this.Controls.Add(this.pnlVETLB);
			this.Controls.Add(this.btnVETCancel);
			this.Controls.Add(this.btnVETUpdate);
			this.Controls.Add(this.txtVETLDef);
			this.Controls.Add(this.txtVETSDef);
			this.Controls.Add(this.txtVETBF);
			this.Controls.Add(this.cmbVETGender);
			this.Controls.Add(this.cmbVETPOS);
			this.Controls.Add(this.cmbVETLanguage);
			this.Controls.Add(this.lblVETLDef);
			this.Controls.Add(this.lblVETSDef);
			this.Controls.Add(this.lblVETGender);
			this.Controls.Add(this.lblVETPOS);
			this.Controls.Add(this.lblVETLanguage);
			this.Controls.Add(this.lblVETBF);
			this.Controls.Add(this.lblVETHeader);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmViewEditTranslation";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmViewEditTranslation_Load);
			this.pnlVETLB.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The designer also sets this button as CancelButton with DialogResult.Cancel, so Escape
		/// closes the form as well; TargetUpdated keeps its current value.
		/// </summary>
		private void btnVETCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void LoadLanguage() 
		{
			Talnolia.TransClient.Common.CTransLanguagePair objLang;
			objLang = new Talnolia.TransClient.Common.CTransLanguagePair(objTransUser.LocalisationLanguageId);

			ArrayList objData = new ArrayList();
			// The code "0x0004" gets a label from the resource strings instead of a localised
			// language name.
			if(m_TargetLCID == "0x0004") 
			{
				objData.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198"), m_TargetLCID));
			} 
			else 
			{
				objData.Add(new CTransComboItem(objLang.GetLocalisedLanguage(m_TargetLCID).ToString(), m_TargetLCID));
			} 
			
			// Populate the language combo
			cmbVETLanguage.DataSource = null;
			// DataSource is cleared first because WinForms does not allow Items to be changed
			// while the combo is data-bound.
			cmbVETLanguage.Items.Clear();
			
			cmbVETLanguage.DataSource = objData;
			cmbVETLanguage.DisplayMember = "DisplayData";
			cmbVETLanguage.ValueMember = "ValueData";
            
			// Select the target language
			cmbVETLanguage.SelectedValue = m_TargetLCID;
			// The list holds only the target language and is disabled, so the language cannot be
			// changed here.
			cmbVETLanguage.Enabled = false;
		}

		private void LoadPOS(string strSelPOS) 
		{
			ArrayList objData = new ArrayList();
			// A single item whose value is the POS constant for the loaded part of speech.
			objData.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey(strSelPOS)), CTDMClientCommon.GetPOSConstant(strSelPOS)));
			
			// Populate the part of speech combo
			cmbVETPOS.DataSource = null;
			cmbVETPOS.Items.Clear();
			
			cmbVETPOS.DataSource = objData;
			cmbVETPOS.DisplayMember = "DisplayData";
			cmbVETPOS.ValueMember = "ValueData";
            
			// Select the given part of speech
			cmbVETPOS.SelectedValue = strSelPOS;
			// Disabled like the language combo; the part of speech is shown but never edited.
			cmbVETPOS.Enabled = false;
		}

		private void LoadGender(string strSelValue) 
		{
			int i;
			string strVal = null;

			// Reads the selected part of speech, so LoadPOS must run first. The config value is a
			// '|' list; for example "M|F" yields two items.
			strVal = CTDMClientCommon.GetGenderConfigValue(m_TargetLCID, cmbVETPOS.SelectedValue.ToString());
			
			if(strVal.Length == 0) 
			{
				cmbVETGender.DataSource = null;
				cmbVETGender.Items.Clear();
				cmbVETGender.Enabled = false;
				return;
			}
			
			string[] strArray = strVal.Split(new char[1]{'|'});
			if(strArray.Length == 0) 
			{
				cmbVETGender.DataSource = null;
				cmbVETGender.Items.Clear();
				cmbVETGender.Enabled = false;
				return;
			}
			
			var objData = new ArrayList();
			for ( i = 0;i < strArray.Length;i++) 
			{
				// Codes other than U, M, F and N are skipped without an item.
				switch(strArray[i].ToString()) 
				{
					case "U":
						objData.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"), "U"));
						break;
					case "M":
						objData.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"), "M"));
						break;
					case "F":
						objData.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"), "F"));
						break;
					case "N":
						objData.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"), "N"));
						break;
				}
			}

			cmbVETGender.DataSource = null;
			cmbVETGender.Items.Clear();

			cmbVETGender.DataSource = objData;
			cmbVETGender.DisplayMember = "DisplayData";
			cmbVETGender.ValueMember = "ValueData";
            
			// An empty stored gender selects "U".
			if(strSelValue.Length == 0)
			{
				cmbVETGender.SelectedValue = "U";
			}
			else
			{
				cmbVETGender.SelectedValue = strSelValue;
			}
		}

		private void LoadLanguageBar(string strLang, ref System.Windows.Forms.Panel objPanel, ref ctlTransLangBar objBar, ref System.Windows.Forms.Label objCaption, ref System.Windows.Forms.Button objBtnHelp) 
		{
			// For these two codes the caption, help button and panel are hidden and the panel
			// width is set to 0; any other code shows them at width 50 and loads the bar for that
			// language.
			if(strLang == "0x0809" || strLang == "0x0004") 
			{
				objCaption.Visible = false;
				objPanel.Width = 0;
				objPanel.Visible = false;
				objBtnHelp.Visible = false;
			} 
			else 
			{
				objPanel.Width = 50;
				objPanel.Visible = true;
				objCaption.Visible = true;
				objBtnHelp.Visible = true;
				objBar.SourceLanguage = strLang;
				objBar.LoadData();
			}
		}

		private void ShowLangBarHelp() 
		{
			frmLangBarHelp objLangBarHelp = new frmLangBarHelp();
			objLangBarHelp.ShowDialog();
		}

		/// <summary>
		/// Only string data is accepted, and only when the effect is Copy, which each DragEnter
		/// handler sets. The text is appended, not inserted, and the caret moves to the end.
		/// </summary>
		private void HandleDrop(System.Windows.Forms.DragEventArgs e, ref System.Windows.Forms.TextBox objTarget)
		{
			object objData;
			if (e.Data.GetDataPresent(typeof(string)))
			{
				 objData = e.Data.GetData(typeof(string));
				if (e.Effect == DragDropEffects.Copy)
				{
					objTarget.Text += objData.ToString();
					objTarget.Focus();
					objTarget.SelectionStart = objTarget.Text.Length ;
				}
			} 
		}

		private void frmViewEditTranslation_Load(object sender, System.EventArgs e)
		{
			// The bar is initialised before LoadLanguageBar later sets its language and loads its
			// data.
			ctlVETTransLangBar.InitHandler();
			CDictionaryEntry objEntry = new CDictionaryEntry();
			string strEntry = objEntry.GetEditEntry(CUserClientProperties.strEmailAddress, m_TargetLCID, m_TargetEntryId, "");
			XmlDocument objXML = new XmlDocument();
			objXML.LoadXml(strEntry);
			// Source fields are read by child position: 0 base form, 1 part of speech, 2 gender, 3
			// short and 4 long definition. Reordering the XML would break this.
			XmlNode objNode = objXML.SelectSingleNode("/Entry/Source");

			// Order matters: LoadGender reads the POS combo, and LoadLanguageBar reads the
			// language combo.
			LoadLanguage();
			LoadPOS(objNode.ChildNodes[1].InnerText);
			LoadGender(objNode.ChildNodes[2].InnerText);
			txtVETBF.Text = objNode.ChildNodes[0].InnerText;
			txtVETSDef.Text = objNode.ChildNodes[3].InnerText;
			txtVETLDef.Text = objNode.ChildNodes[4].InnerText;
			LoadLanguageBar(cmbVETLanguage.SelectedValue.ToString(), ref pnlVETLB, ref ctlVETTransLangBar, ref lblVETLBCaption, ref btnVETLB);
		}

		private void btnVETUpdate_Click(object sender, System.EventArgs e)
		{
			// Lengths are checked on trimmed text, but the untrimmed text is saved.
			if(txtVETBF.Text.Trim() == "") 
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage177"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtVETBF.Focus();
				return;
			} 

			// Part of speech "FE" allows up to 320 characters and any other allows 80. For
			// example, a 100-character term passes only with "FE".
			if(cmbVETPOS.SelectedValue.ToString() == "FE" && txtVETBF.Text.Trim().Length > 320) 
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage25"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtVETBF.Focus();
				return;
			} 
			
			if(cmbVETPOS.SelectedValue.ToString() != "FE" && txtVETBF.Text.Trim().Length > 80) 
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage26"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtVETBF.Focus();
				return;
			} 

			// Stays empty when the gender combo has no selection, for example when it was disabled
			// by LoadGender.
			string strGender = "";
			if(cmbVETGender.SelectedValue != null)
			{
				strGender = cmbVETGender.SelectedValue.ToString();
			}

			// An empty short definition takes the base form. A 70-character base form then fails
			// the 60-character check below, and the copied text stays in the box.
			if(txtVETSDef.Text.Trim() == "") 
			{
				txtVETSDef.Text = txtVETBF.Text;
			}

			if(txtVETSDef.Text.Trim().Length > 60) 
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage27"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtVETSDef.Focus();
				return;
			}

			if(txtVETLDef.Text.Trim().Length > 2000) 
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage28"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				txtVETLDef.Focus();
				return;
			}
			
			try 
			{
				CDictionaryEntry objEntry = new CDictionaryEntry();
				// For example, the ID "123.4" sends "123" here. If this returns false, nothing is
				// shown and the dialog stays open.
				if(objEntry.UpdateSourceTerm(CUserClientProperties.strEmailAddress, m_TargetEntryId.Split('.')[0].ToString(), txtVETBF.Text, strGender)) 
				{
					// The success message appears only when both updates succeed. Once the source
					// term is saved, the form is marked updated and closed whatever this call
					// returns.
					if(objEntry.UpdateTermDefinitions(CUserClientProperties.strEmailAddress, m_TargetEntryId, txtVETSDef.Text, txtVETLDef.Text))
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage178"),frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					m_TargetUpdated = true;
					this.Close();
				}
			} 
			catch(Exception ex) 
			{
				// Any exception from either update is shown as a plain message, and the dialog
				// stays open for another try.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Opens the language-bar help as a modal dialog.
		/// </summary>
		private void btnVETLB_Click(object sender, System.EventArgs e)
		{
			ShowLangBarHelp();
		}

		/// <summary>
		/// Setting Copy here is what lets HandleDrop accept the drop; the same pattern repeats for
		/// the two definition boxes.
		/// </summary>
		private void txtVETBF_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void txtVETBF_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			HandleDrop(e, ref txtVETBF);
		}

		private void txtVETSDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void txtVETSDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			HandleDrop(e, ref txtVETSDef);
		}

		private void txtVETLDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void txtVETLDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			HandleDrop(e, ref txtVETLDef);
		}
	}
}
