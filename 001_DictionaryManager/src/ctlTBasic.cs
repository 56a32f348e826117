/*
 * Edits the target-language side of a dictionary entry: language, part of speech, gender, base
 * form and short and long definitions. InitHandler fills the language and part-of-speech combo
 * boxes from CTDMClientCommon and localised resource strings. The hosting code then pushes values
 * in through the TargetLanguage, POS and Gender setters and reads them back through the getters,
 * most of which reread the controls rather than the backing fields. SetGender rebuilds the gender
 * list from a configuration string for the language and part of speech, and relies on m_TL having
 * been set first. Two buttons open modal dialogs whose results come back through static
 * CUserClientProperties fields, and the base-form and short-description boxes accept dropped text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient ; 
using System.Data;
using System.Text;
using System.Net.Sockets;

using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	public class ctlTBasic : System.Windows.Forms.UserControl
	{ 

		Talnolia.TransClient.Common.CTransClientUser TransClientUser = new Talnolia.TransClient.Common.CTransClientUser();

		/// <summary>
		/// Backing fields. Most getters overwrite them from the matching control on every read, so
		/// they only reflect the last value read or set.
		/// </summary>
		private string m_SL, m_TL, m_POS,m_BF, m_ShortDesc, 
			m_Gender;
		public string m_LongDesc; // expanded definition - Long

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox cmbGender;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtBF;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbPOS;
		private System.Windows.Forms.Label lblPOS;
		private System.Windows.Forms.ComboBox cmbLanguage;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.TextBox txtShortDescription;
		
		private Talnolia.TransClient.Common.CTransLanguagePair _objLanguagePair;
		private string m_SLDisplay, m_POSDisplay, m_GENDisplay;
		public String MapId;
		public String Mode;
		private System.Windows.Forms.TextBox txtLongDefinition;


		public ctlTBasic()
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			// Gender stays disabled until SetGender finds at least one gender code for the current
			// language and part of speech.
			cmbGender.Enabled = false;
		}
		private void PaintConfidence()
		{

		}

		public string LangDisplay
		{
			get
			{
				// Returns the localised name shown in the language box, not its code.
				m_SLDisplay = cmbLanguage.Text;
				return m_SLDisplay;
			}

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

		public string TargetLanguage
		{
			get 
			{
				// Returns an empty string while the language box has no selection. Otherwise it
				// returns the stored m_TL, not the box's current value.
				if(cmbLanguage.SelectedValue == null) { return "";}

				return m_TL;

			}
			set
			{
				m_TL = value;
				if(cmbLanguage !=null)
				{
					// Selecting by code only works once InitHandler has bound the combo to code
					// values. Locking the box keeps the language fixed after it is assigned.
					cmbLanguage.SelectedValue = m_TL;
					cmbLanguage.Enabled = false;
				}
			}
		}
		public string GenderDisplay
		{
			get
			{
				// An empty gender box reports "U", the same code that Gender returns for an empty
				// value.
				m_GENDisplay = cmbGender.Text;
				if(m_GENDisplay == "")
				{
					return "U";
				}
				return m_GENDisplay.ToString();
			}
		}
		public string Gender
		{
			get
			{
				// No selection gives an empty string, while a selected item with an empty value
				// gives "U".
				if(cmbGender.SelectedValue == null) { return "";}
				m_Gender = cmbGender.SelectedValue.ToString();
				
				if(m_Gender == "")
				{
					return "U";
				}
				return m_Gender.ToString();
			}
			set
			{
				m_Gender = value;
				if(this.cmbGender != null)
				{
					cmbGender.SelectedValue =m_Gender;
				}
			}

		}


		public string POSDisplay
		{
			get
			{
				m_POSDisplay = cmbPOS.Text.ToString();
				return m_POSDisplay;
			}
		}
		public string POS
		{
			get
			{
				// Returns the part-of-speech code (for example "NOUN"), not the display text.
				if(cmbPOS.SelectedValue == null) { return "";}

				m_POS = cmbPOS.SelectedValue.ToString();
				return m_POS;
			}
			set
			{
				m_POS = value;
				if(cmbPOS != null)
				{
					cmbPOS.SelectedValue = m_POS;
					// Like the language box, the part-of-speech box is locked once a value is
					// assigned from outside.
					cmbPOS.Enabled = false;
				}

			}
		}
 

		/// <summary>
		/// Capitalises only the first character: "verb" gives "Verb". Strings of length 0 or 1 go
		/// through ToUpper as a whole, so "" stays "".
		/// </summary>
		private string MakeFirstUpper(string name)
		{

			if(name.Length <= 1)
			{
				return name.ToUpper();
			}
			char[] chars = name.ToCharArray();
			chars[0]=Char.ToUpper(chars[0]);
			return new string(chars); 

		}
		public string BaseForm
		{
			get
			{
				m_BF = txtBF.Text;
				return m_BF;
			}
			set
			{
				m_BF = value;
				txtBF.Text = m_BF;
			}

		}
		public string ShortDescription
		{
			get
			{
				m_ShortDesc = txtShortDescription.Text;
				return m_ShortDesc;
			}
			set
			{
				m_ShortDesc = value;
				txtShortDescription.Text = m_ShortDesc;
			}

		}

		public string LongDescription
		{
			get
			{
				m_LongDesc = txtLongDefinition.Text;
				return  m_LongDesc ;
			}
			set
			{
				m_LongDesc = value;
				txtLongDefinition.Text = m_LongDesc ;
			}

		}
		public void SetGender()
		{
			// Both combos must show a selection before the gender configuration can be looked up.
			// The Text checks guard the SelectedValue read below.
			if(cmbLanguage.Text == "")
				return;

			if(cmbPOS.Text == "")
				return;

			string strPOS = cmbPOS.SelectedValue.ToString();
			int i;

			string strGenderConfig=null;
			// The lookup uses m_TL, so TargetLanguage must be set before this call.
			strGenderConfig = CTDMClientCommon.GetGenderConfigValue( m_TL,  strPOS);

			if(strGenderConfig.Length ==0)
			{// No genders found for language and POS
				cmbGender.DataSource =null;
				cmbGender.Items.Clear();
				cmbGender.Enabled = false;
				return;
			}

			string strH = strGenderConfig;
			// The configuration is a '|'-separated list of codes. For example, "M|F" yields two
			// items, labelled from TDMMessage109 and TDMMessage110.
			string[] strSplit = strH.Split('|');
			if(strSplit.Length ==0)
			{
				cmbGender.DataSource =null;
				cmbGender.Items.Clear();
				cmbGender.Enabled = false;
				return;
			}

			ArrayList LangList = new ArrayList();
			for(i=0;i<strSplit.Length;i++)
			{	
				// Codes other than U, M, F and N are skipped without an entry.
				switch(strSplit[i].ToString())
				{
					case "U":
						LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"),"U"));
						break;
					case "M":
						LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"),"M"));
						break;
					case "F":
						LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"),"F"));
						break;
					case "N":
						LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"),"N"));
						break;
				}
			}

			// If no code matched, the combo keeps whatever list it had before.
			if(LangList.Count >0)
			{
				cmbGender.DataSource = LangList;
				cmbGender.DisplayMember = "DisplayData";
				cmbGender.ValueMember ="ValueData";
				// The first configured gender becomes the default selection.
				cmbGender.SelectedIndex =0;
				cmbGender.Enabled = true;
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlTBasic));
			this.cmbGender = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtBF = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbPOS = new System.Windows.Forms.ComboBox();
			this.lblPOS = new System.Windows.Forms.Label();
			this.cmbLanguage = new System.Windows.Forms.ComboBox();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtShortDescription = new System.Windows.Forms.TextBox();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.txtLongDefinition = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// cmbGender
			// 
			this.cmbGender.AccessibleDescription = null;
			this.cmbGender.AccessibleName = null;
			resources.ApplyResources(this.cmbGender, "cmbGender");
			this.cmbGender.BackgroundImage = null;
			this.cmbGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGender.Name = "cmbGender";
			// 
			// label5
			// 
			this.label5.AccessibleDescription = null;
			this.label5.AccessibleName = null;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// txtBF
			// 
			this.txtBF.AccessibleDescription = null;
			this.txtBF.AccessibleName = null;
			this.txtBF.AllowDrop = true;
			resources.ApplyResources(this.txtBF, "txtBF");
			this.txtBF.BackgroundImage = null;
			this.txtBF.Name = "txtBF";
			this.txtBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtBF_DragDrop);
			this.txtBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtBF_DragEnter);
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cmbPOS
			// 
			this.cmbPOS.AccessibleDescription = null;
			this.cmbPOS.AccessibleName = null;
			resources.ApplyResources(this.cmbPOS, "cmbPOS");
			this.cmbPOS.BackgroundImage = null;
			this.cmbPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPOS.Items.AddRange(new object[] {
														resources.GetString("cmbPOS.Items"),
														resources.GetString("cmbPOS.Items1"),
														resources.GetString("cmbPOS.Items2"),
														resources.GetString("cmbPOS.Items3"),
														resources.GetString("cmbPOS.Items4"),
														resources.GetString("cmbPOS.Items5"),
														resources.GetString("cmbPOS.Items6"),
														resources.GetString("cmbPOS.Items7")});
			this.cmbPOS.Name = "cmbPOS";
			this.cmbPOS.SelectedIndexChanged += new System.EventHandler(this.cmbPOS_SelectedIndexChanged);
			// 
			// lblPOS
			// 
			this.lblPOS.AccessibleDescription = null;
			this.lblPOS.AccessibleName = null;
			resources.ApplyResources(this.lblPOS, "lblPOS");
			this.lblPOS.Name = "lblPOS";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.AccessibleDescription = null;
			this.cmbLanguage.AccessibleName = null;
			resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
			this.cmbLanguage.BackgroundImage = null;
			this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
			// 
			// lblLanguage
			// 
			this.lblLanguage.AccessibleDescription = null;
			this.lblLanguage.AccessibleName = null;
			resources.ApplyResources(this.lblLanguage, "lblLanguage");
			this.lblLanguage.Name = "lblLanguage";
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtShortDescription
			// 
			this.txtShortDescription.AccessibleDescription = null;
			this.txtShortDescription.AccessibleName = null;
			this.txtShortDescription.AllowDrop = true;
			resources.ApplyResources(this.txtShortDescription, "txtShortDescription");
			this.txtShortDescription.BackgroundImage = null;
			this.txtShortDescription.Name = "txtShortDescription";
			this.txtShortDescription.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtShortDescription_DragDrop);
			this.txtShortDescription.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtShortDescription_DragEnter);
			// 
			// button4
			// 
			this.button4.AccessibleDescription = null;
			this.button4.AccessibleName = null;
			resources.ApplyResources(this.button4, "button4");
			this.button4.BackColor = System.Drawing.Color.PeachPuff;
			this.button4.BackgroundImage = null;
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.AccessibleDescription = null;
			this.button5.AccessibleName = null;
			resources.ApplyResources(this.button5, "button5");
			this.button5.BackColor = System.Drawing.Color.PeachPuff;
			this.button5.BackgroundImage = null;
			this.button5.Name = "button5";
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// txtLongDefinition
			// 
			this.txtLongDefinition.AccessibleDescription = null;
			this.txtLongDefinition.AccessibleName = null;
			resources.ApplyResources(this.txtLongDefinition, "txtLongDefinition");
			this.txtLongDefinition.BackgroundImage = null;
			this.txtLongDefinition.Font = null;
			this.txtLongDefinition.Name = "txtLongDefinition";
			// 
			// ctlTBasic
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = null;
			this.Controls.Add(this.txtLongDefinition);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.txtShortDescription);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbGender);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtBF);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbPOS);
			this.Controls.Add(this.lblPOS);
			this.Controls.Add(this.cmbLanguage);
			this.Controls.Add(this.lblLanguage);
			this.Font = null;
			this.Name = "ctlTBasic";
			this.Load += new System.EventHandler(this.ctlTBasic_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
 

		private void cmbLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void cmbPOS_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void PaintProgressStyle(Rectangle rect, string sValue, Graphics oGraphics)
		{
			// Draws a bar filled in proportion to sValue, a percentage capped at 100. For a
			// 200-pixel-wide rect and "50", x = 200 / 100 * 50 = 100. A black fill goes in at 98
			// wide, a silver fill at 97, then a lime fill at 96 shifted one pixel further in,
			// giving a border effect.
			double nValue = (double)System.Convert.ToDouble(sValue);
			if (nValue > 100)
			{
				nValue = 100;
			}
			double x = (float) rect.Width;
			x = (x / 100) * nValue;
			rect.Width = (int)x;
			rect.Height -= 2;
			rect.Width -= 2;
			rect.Y += 1;
			rect.X += 1;
			oGraphics.FillRectangle(Brushes.Black, rect);
			rect.Height -= 1;
			rect.Width -= 1;
			oGraphics.FillRectangle(Brushes.Silver, rect);
			Brush brushLine = new SolidBrush(Color.Lime);
			rect.Height -= 1;
			rect.Width -= 1;
			rect.Y += 1;
			rect.X += 1;
			oGraphics.FillRectangle(brushLine, rect);
			brushLine.Dispose();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
 
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			// The dialog takes the current definitions and returns its results through static
			// CUserClientProperties fields, not through its own properties.
			DictionaryManager.frmDefinition dlg = new frmDefinition(this.txtShortDescription.Text,this.txtLongDefinition.Text,"Target");
			dlg.ShowDialog();
			// The text boxes change only when the dialog reports OK. Any other outcome leaves the
			// boxes as they were.
			if (dlg.ViewMode == ViewExpDefinition.OK)
			{
				txtShortDescription.Text = CUserClientProperties.strTargetShortDef;
				txtLongDefinition.Text = CUserClientProperties.strTargetLongDef;
				
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// On OK, the expanded base form is read from a shared static field and replaces the
			// base-form text.
			frmExpBaseForm dlg = new frmExpBaseForm(txtBF.Text.ToString(), false);
			dlg.ShowDialog();
			if (dlg.ViewMode == ViewExpBaseForm.OK)
			{
				txtBF.Text = CUserClientProperties.strExpandedBaseFormResponse.ToString();
			}
		}
		private void FillLangCombo()
		{

			ArrayList LangList =new ArrayList();
			TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress.ToString();
			_objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(TransClientUser.LocalisationLanguageId);
			
			int i;

			string[] strLanguages = CTDMClientCommon.GetSourceLanguages();
			for(i=0;i<strLanguages.Length;i++)
			{
				// This code gets a label from the resource strings instead of a localised language
				// name from the language-pair object.
				if(strLanguages[i] =="0x0004")
				{
					LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198"),strLanguages[i]));
				}
				else
				{
					LangList.Add(new CTransComboItem(_objLanguagePair.GetLocalisedLanguage(strLanguages[i]),strLanguages[i]));
				}
			}
			// Clears the designer items before binding, because a bound combo's Items collection
			// cannot be edited directly.
			cmbLanguage.Items.Clear();
			cmbLanguage.DataSource =LangList;
			cmbLanguage.DisplayMember = "DisplayData";
			cmbLanguage.ValueMember ="ValueData";

		}
		private void FillPOSCombo()
		{
			ArrayList LangList = new ArrayList();
			// Replaces the eight resource-loaded designer items with bound items that pair a
			// localised label with a fixed part-of-speech code. The POS getter and setter work
			// with these codes.
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage112").ToString(),"NOUN"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage113").ToString(),"PNOUN"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage114").ToString(),"VERB"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage115").ToString(),"ADJ"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage116").ToString(),"ADV"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage117").ToString(),"ACRONYM"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage118").ToString(),"CTERM"));
			LangList.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage119").ToString(),"FE"));
			cmbPOS.Items.Clear();
			cmbPOS.DataSource =LangList;
			cmbPOS.DisplayMember = "DisplayData";
			cmbPOS.ValueMember ="ValueData";
		}

		private void ctlTBasic_Load(object sender, System.EventArgs e)
		{
		}
		public void InitHandler()
		{
			// Must run before the language, part-of-speech and gender properties are used, since
			// the constructor leaves the language and part-of-speech combos unbound.
			TransClientUser.EmailAddress = CUserClientProperties.strEmailAddress;
			_objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(TransClientUser.LocalisationLanguageId);
            
			FillLangCombo();
			FillPOSCombo();
		}

		private void LoadDataToCombo(ref System.Windows.Forms.ComboBox pCombo, string[] pValues)
		{
			long lRow = 0;
			pCombo.Items.Clear();
			for (lRow = 0; lRow < pValues.Length; lRow++)
			{
				pCombo.Items.Add(pValues[lRow]);
			}
			// Selects the first value. An empty array would make index 0 invalid.
			pCombo.SelectedIndex =0;

		}


		private void txtBF_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(System.String)))//If the drag-and-drop data contains text,
			{
				Object dropped = e.Data.GetData(typeof(System.String));// Gets the data as a string.
				// DragEnter always sets Copy, so any dropped string reaches this branch. The
				// string is appended, and the caret moves to the end of the text.
				if(e.Effect == DragDropEffects.Copy)
				{
					txtBF.Text += dropped.ToString(); 
					txtBF.Focus();
					txtBF.SelectionStart = txtBF.Text.Length; 
				}
			}
		}

		private void txtBF_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts every drag as a copy, whatever the data. DragDrop then ignores anything that
			// is not a string.
			e.Effect = DragDropEffects.Copy;
		}

		private void txtShortDescription_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(System.String)))//If the drag-and-drop data contains text,
			{
				Object dropped = e.Data.GetData(typeof(System.String));// Gets the data as a string.
				if(e.Effect == DragDropEffects.Copy)
				{
					txtShortDescription.Text += dropped.ToString(); 
					txtShortDescription.Focus();
					txtShortDescription.SelectionStart = txtShortDescription.Text.Length; 
				}
			}
		}

		private void txtShortDescription_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}
	}
}
