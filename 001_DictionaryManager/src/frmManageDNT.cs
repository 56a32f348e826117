/*
 * A modal dialog that creates a new DNT entry, or edits an existing one, for the signed-in user's
 * current source language. The four-argument constructor records whether it is editing, the entry
 * ID and the entry text, and pre-fills the text box. On Load the form fills a fixed, disabled
 * source-language combo and shows or hides the language bar for that language. Saving checks that
 * the text is non-empty and at most 320 characters and refuses text that already exists as a
 * source dictionary entry. It then saves or creates the entry through CDictionaryDNT and closes,
 * and after a successful create DNTCreated is true so the caller can tell an entry was added.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.Common;
using System.Diagnostics;
namespace DictionaryManager
{
	/// <summary>
	/// Summary description for frmManageDNT.
	/// </summary>
	public class frmManageDNT : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAddDNT;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnDNTClose;
		private System.Windows.Forms.Button btnDNTSaveEntry;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RichTextBox richTxtDNTEntry;
		/// <summary>
		/// A new instance is created on each save attempt rather than once per form.
		/// </summary>
		private Talnolia.TransClient.TDM.CDictionaryDNT _CDictionaryDNT;
		/// <summary>
		/// Set only on the create path after CreateNewDNTEntry succeeds; it stays false for edits,
		/// cancels and failures.
		/// </summary>
		private bool m_DNTCreated;

		/// <summary>
		/// Chooses between SaveDNTEntry with _DNTEntryID and CreateNewDNTEntry when saving.
		/// </summary>
		private bool _EditDNTEntry;

		public string strText="";
		private string _DNTEntryID="";
		private string _DNTEntry="";

        Talnolia.TransClient.Common.CTransClientUser objTransUser = new Talnolia.TransClient.Common.CTransClientUser();
        /// <summary>
        /// Static, so resource strings loaded by any instance's parameterless constructor are
        /// shared by all instances.
        /// </summary>
        private static Talnolia.TransClient.Common.CTransLocalization _TransLocalization = new Talnolia.TransClient.Common.CTransLocalization();
        private System.Windows.Forms.Label lblSL;
        private System.Windows.Forms.ComboBox cmbSL;
        private System.Windows.Forms.Panel pnlNewDNTLB;
        private System.Windows.Forms.Label lblNewDNTLBCaption;
        private System.Windows.Forms.Button btnNewDNTLB;
        private ctlTransLangBar ctlNewDNTTransLangBar;

        public frmManageDNT()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Load resource strings 
            _TransLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
            _TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");

			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
		}

		private void LoadDNTPOS()
		{
			
		}

		public bool DNTCreated
		{
			get{return m_DNTCreated;}
		    set  {m_DNTCreated = value;}
			
		}


		//Pub New DNT
		public frmManageDNT(bool pEditDNTEntry, string pDntID, string pDntEntry, string pDntPOS)
		{
			// This constructor neither loads resource strings nor sets objTransUser.EmailAddress,
			// unlike the parameterless one. InitializeComponent must run before LoadDNTToEdit,
			// which writes into the text box that InitializeComponent creates.
			InitializeComponent();

			_EditDNTEntry = pEditDNTEntry;
			_DNTEntryID = pDntID;
			_DNTEntry = pDntEntry;
			if (_EditDNTEntry)
			{
				LoadDNTToEdit();
			}
		}


		private void LoadDNTToEdit()
		{
				richTxtDNTEntry.Text = _DNTEntry;
		}	
		
		public string DNTText
		{
			get{return strText;}
			set{strText = value;}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageDNT));
				this.lblAddDNT = new System.Windows.Forms.Label();
				this.richTxtDNTEntry = new System.Windows.Forms.RichTextBox();
				this.label5 = new System.Windows.Forms.Label();
				this.btnDNTClose = new System.Windows.Forms.Button();
				this.btnDNTSaveEntry = new System.Windows.Forms.Button();
				this.lblSL = new System.Windows.Forms.Label();
				this.cmbSL = new System.Windows.Forms.ComboBox();
				this.pnlNewDNTLB = new System.Windows.Forms.Panel();
				this.ctlNewDNTTransLangBar = new ctlTransLangBar();
				this.lblNewDNTLBCaption = new System.Windows.Forms.Label();
				this.btnNewDNTLB = new System.Windows.Forms.Button();
				this.pnlNewDNTLB.SuspendLayout();
				this.SuspendLayout();
				// 
				// lblAddDNT
				// 
				this.lblAddDNT.AccessibleDescription = null;
				this.lblAddDNT.AccessibleName = null;
				resources.ApplyResources(this.lblAddDNT, "lblAddDNT");
				this.lblAddDNT.Name = "lblAddDNT";
				// 
				// richTxtDNTEntry
				// 
				this.richTxtDNTEntry.AccessibleDescription = null;
				this.richTxtDNTEntry.AccessibleName = null;
				this.richTxtDNTEntry.AllowDrop = true;
				resources.ApplyResources(this.richTxtDNTEntry, "richTxtDNTEntry");
				this.richTxtDNTEntry.BackgroundImage = null;
				this.richTxtDNTEntry.Name = "richTxtDNTEntry";
				this.richTxtDNTEntry.DragEnter += new System.Windows.Forms.DragEventHandler(this.richTxtDNTEntry_DragEnter);
				this.richTxtDNTEntry.DragDrop += new System.Windows.Forms.DragEventHandler(this.richTxtDNTEntry_DragDrop);
				// 
				// label5
				// 
				this.label5.AccessibleDescription = null;
				this.label5.AccessibleName = null;
				resources.ApplyResources(this.label5, "label5");
				this.label5.Name = "label5";
				// 
				// btnDNTClose
				// 
				this.btnDNTClose.AccessibleDescription = null;
				this.btnDNTClose.AccessibleName = null;
				resources.ApplyResources(this.btnDNTClose, "btnDNTClose");
				this.btnDNTClose.BackColor = System.Drawing.Color.PeachPuff;
				this.btnDNTClose.BackgroundImage = null;
				this.btnDNTClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnDNTClose.Name = "btnDNTClose";
				this.btnDNTClose.UseVisualStyleBackColor = false;
				this.btnDNTClose.Click += new System.EventHandler(this.btnDNTClose_Click);
				// 
				// btnDNTSaveEntry
				// 
				this.btnDNTSaveEntry.AccessibleDescription = null;
				this.btnDNTSaveEntry.AccessibleName = null;
				resources.ApplyResources(this.btnDNTSaveEntry, "btnDNTSaveEntry");
				this.btnDNTSaveEntry.BackColor = System.Drawing.Color.PeachPuff;
				this.btnDNTSaveEntry.BackgroundImage = null;
				this.btnDNTSaveEntry.Name = "btnDNTSaveEntry";
				this.btnDNTSaveEntry.UseVisualStyleBackColor = false;
				this.btnDNTSaveEntry.Click += new System.EventHandler(this.btnDNTSaveEntry_Click);
				// 
				// lblSL
				// 
				this.lblSL.AccessibleDescription = null;
				this.lblSL.AccessibleName = null;
				resources.ApplyResources(this.lblSL, "lblSL");
				this.lblSL.Name = "lblSL";
				// 
				// cmbSL
				// 
				this.cmbSL.AccessibleDescription = null;
				this.cmbSL.AccessibleName = null;
				resources.ApplyResources(this.cmbSL, "cmbSL");
				this.cmbSL.BackgroundImage = null;
				this.cmbSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbSL.Name = "cmbSL";
				// 
				// pnlNewDNTLB
				// 
				this.pnlNewDNTLB.AccessibleDescription = null;
				this.pnlNewDNTLB.AccessibleName = null;
				resources.ApplyResources(this.pnlNewDNTLB, "pnlNewDNTLB");
				this.pnlNewDNTLB.BackgroundImage = null;
				this.pnlNewDNTLB.Controls.Add(this.ctlNewDNTTransLangBar);
				this.pnlNewDNTLB.Font = null;
				this.pnlNewDNTLB.Name = "pnlNewDNTLB";
				// 
				// ctlNewDNTTransLangBar
				// 
				this.ctlNewDNTTransLangBar.AccessibleDescription = null;
				this.ctlNewDNTTransLangBar.AccessibleName = null;
				resources.ApplyResources(this.ctlNewDNTTransLangBar, "ctlNewDNTTransLangBar");
				this.ctlNewDNTTransLangBar.BackColor = System.Drawing.Color.White;
				this.ctlNewDNTTransLangBar.BackgroundImage = null;
				this.ctlNewDNTTransLangBar.Font = null;
				this.ctlNewDNTTransLangBar.Name = "ctlNewDNTTransLangBar";
				this.ctlNewDNTTransLangBar.SourceLanguage = null;
				// 
				// lblNewDNTLBCaption
				// 
				this.lblNewDNTLBCaption.AccessibleDescription = null;
				this.lblNewDNTLBCaption.AccessibleName = null;
				resources.ApplyResources(this.lblNewDNTLBCaption, "lblNewDNTLBCaption");
				this.lblNewDNTLBCaption.Name = "lblNewDNTLBCaption";
				// 
				// btnNewDNTLB
				// 
				this.btnNewDNTLB.AccessibleDescription = null;
				this.btnNewDNTLB.AccessibleName = null;
				resources.ApplyResources(this.btnNewDNTLB, "btnNewDNTLB");
				this.btnNewDNTLB.BackColor = System.Drawing.Color.PeachPuff;
				this.btnNewDNTLB.BackgroundImage = null;
				this.btnNewDNTLB.Font = null;
				this.btnNewDNTLB.Name = "btnNewDNTLB";
				this.btnNewDNTLB.UseVisualStyleBackColor = false;
				this.btnNewDNTLB.Click += new System.EventHandler(this.btnNewDNTLB_Click);
				// 
				// frmManageDNT
				// 
				this.AccessibleDescription = null;
				this.AccessibleName = null;
				resources.ApplyResources(this, "$this");
				this.BackColor = System.Drawing.Color.White;
				this.BackgroundImage = null;
				this.CancelButton = this.btnDNTClose;
				this.Controls.Add(this.btnNewDNTLB);
				this.Controls.Add(this.lblNewDNTLBCaption);
				this.Controls.Add(this.pnlNewDNTLB);
				this.Controls.Add(this.cmbSL);
				this.Controls.Add(this.lblSL);
				this.Controls.Add(this.btnDNTClose);
				this.Controls.Add(this.btnDNTSaveEntry);
				this.Controls.Add(this.label5);
				this.Controls.Add(this.richTxtDNTEntry);
				this.Controls.Add(this.lblAddDNT);
				this.Font = null;
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
				this.Icon = null;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "frmManageDNT";
				this.ShowInTaskbar = false;
				this.Load += new System.EventHandler(this.frmManageDNT_Load);
				this.pnlNewDNTLB.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			#endregion

		/// <summary>
		/// Validates first; each failed check shows a message, returns focus to the text box and
		/// leaves the form open.
		/// </summary>
		private void btnDNTSaveEntry_Click(object sender, System.EventArgs e)
		{
            // Check the entry is not empty
            if (richTxtDNTEntry.Text == "")
            {
                MessageBox.Show (frmDM.GetResourceString("TDMMessage76"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                richTxtDNTEntry.Focus();
                return;
            }

            // The limit is 320 characters, and exactly 320 is accepted.
            if (richTxtDNTEntry.Text.Length > 320)
            {
                MessageBox.Show (frmDM.GetResourceString("TDMMessage77"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                richTxtDNTEntry.Focus();
                return;
            }

			if (_EditDNTEntry)
			{
				// Edit failures are logged and shown, and the form stays open so the user can
				// retry.
				try
				{  
					 // check any terms that has the same source language
					CDictionaryEntry objDictionaryEntry = new CDictionaryEntry();
					// Rejects the text if it already exists as a source entry for this user and
					// source language, before anything is written.
					if(objDictionaryEntry.IsSourceDictionaryEntryExist( CUserClientProperties.strEmailAddress.ToString(), richTxtDNTEntry.Text, CUserClientProperties.strSourceLanguageLCID.ToString()) == true)  
					{
						MessageBox.Show (frmDM.GetResourceString("TDMMessage202"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return ;
					}

					_CDictionaryDNT = new CDictionaryDNT();

					// Updates the entry identified by _DNTEntryID with POS PNOUN. Unlike the
					// create path, success sets no flag and shows no confirmation.
					_CDictionaryDNT.SaveDNTEntry(  CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, _DNTEntryID ,richTxtDNTEntry.Text ,CTDMClientCommon.CONST_POS_PNOUN); 

					Close();

				}
				catch (CTransClientTDMEx ex) 
				{ 
					// Log the error
					CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);  
				
					// Show message
					MessageBox.Show(ex.ErrorMessage);
				}
				catch (Exception ex) 
				{ 
					// Log the error
					CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex); 
                    MessageBox.Show(ex.Message); 	
				 }
					
			}
			else
			{
				// Unlike the edit path, errors here are shown but not logged.
				try
				{

					// need to check the do not translate entries for duplicates ,

					// check any terms that has the same source language
					CDictionaryEntry objDictionaryEntry = new CDictionaryEntry();
					if(objDictionaryEntry.IsSourceDictionaryEntryExist( CUserClientProperties.strEmailAddress.ToString(), richTxtDNTEntry.Text, CUserClientProperties.strSourceLanguageLCID.ToString()) == true)  
					{
						MessageBox.Show (frmDM.GetResourceString("TDMMessage202"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return ;
					}

					_CDictionaryDNT = new CDictionaryDNT();

					// Creates the entry with "PNOUN", the same value as CONST_POS_PNOUN used on
					// the edit path, and passes the entered text in two argument positions.
					_CDictionaryDNT.CreateNewDNTEntry(CUserClientProperties.strEmailAddress.ToString(), richTxtDNTEntry.Text, "PNOUN" , CUserClientProperties.strSourceLanguageLCID.ToString(), richTxtDNTEntry.Text, "" ); 

					MessageBox.Show (frmDM.GetResourceString("TDMMessage182"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					
					// Set only after creation succeeded and the confirmation was shown, so an
					// exception leaves the flag false.
					m_DNTCreated = true;

					Close();

				}
				catch (CTransClientTDMEx ex) 
				{ 
						// Show message

					MessageBox.Show(ex.ErrorMessage);
				}
				catch (Exception ex) 
				{ 
						// Show message
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void btnDNTClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void richTxtDNTEntry_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Ensure that the list item is dragged.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				object item  = e.Data.GetData(typeof(String));

				// Appends the dropped string to the end of the existing text rather than at the
				// caret, then moves the caret to the end.
				richTxtDNTEntry.Text += item.ToString(); 

				richTxtDNTEntry.Focus();
				richTxtDNTEntry.SelectionStart = richTxtDNTEntry.Text.Length;
			}
		}

		/// <summary>
		/// Allows Copy for any dragged data without checking it; non-string drops are filtered out
		/// in DragDrop instead.
		/// </summary>
		private void richTxtDNTEntry_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Allow the user to drop an item such as text and
			// provide an UI indication of the drog/drop effect.
			e.Effect = DragDropEffects.Copy;
		}

        /// <summary>
        /// Binds a one-item list holding only the user's current source language, then disables the
        /// combo so the language can't change.
        /// </summary>
        private void LoadSL()
        {
            // Load source language
            Talnolia.TransClient.Common.CTransLanguagePair objLanguagePair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
            ArrayList alSL = new ArrayList();
            alSL.Add(new CTransComboItem(objLanguagePair.GetLocalisedLanguage(CUserClientProperties.strSourceLanguageLCID), CUserClientProperties.strSourceLanguageLCID));

            // Bind data to combo
            cmbSL.DataSource = null;
            // DataSource is cleared first because Items can't be modified while the combo is
            // data-bound.
            cmbSL.Items.Clear();
            cmbSL.DataSource = alSL;
            // DisplayMember and ValueMember name CTransComboItem properties, and SelectedValue
            // then matches ValueData against the LCID.
            cmbSL.DisplayMember = "DisplayData";
            cmbSL.ValueMember = "ValueData";
            cmbSL.SelectedValue = CUserClientProperties.strSourceLanguageLCID;
            cmbSL.Enabled = false; // can't change
        }

        /// <summary>
        /// For the English and Chinese codes, the panel, caption and help button are hidden and the
        /// bar is never loaded. For any other language they are shown, the panel is set to 50 wide,
        /// and SourceLanguage is set before LoadData so the bar loads for strLang.
        /// </summary>
        private void LoadLanguageBar(string strLang, ref Panel objPanel, ref ctlTransLangBar objBar, ref Label objCaption, ref Button objBtnHelp)
        {
            // If language is English or Chinese, don't display 3 language bar
            if ((strLang == CTDMClientCommon.CONST_LANG_EN) || (strLang == CTDMClientCommon.CONST_LANG_CH))
            {
                // Hide source language caption
                objCaption.Visible = false;

                // Hide comparison panel
                objPanel.Width = 0;
                objPanel.Visible = false;

                // Hide help button
                objBtnHelp.Visible = false;
                return;
            }

            // Set the width of the panel
            objPanel.Width = 50;

            // Show source language caption
            objPanel.Visible = true;
            objCaption.Visible = true;

            // Show help button
            objBtnHelp.Visible = true;

            // Set the source language and load lang bar
            objBar.SourceLanguage = strLang;
            objBar.LoadData();
        }

        private void ShowLangBarHelp()
        {
            // Show help window
            frmLangBarHelp objLanguageHelpform = new frmLangBarHelp();
            objLanguageHelpform.ShowDialog();
        }

        /// <summary>
        /// InitHandler runs before LoadLanguageBar, which may call LoadData on the same bar.
        /// </summary>
        private void frmManageDNT_Load(object sender, System.EventArgs e)
        {
            // Initialise the language bar
            ctlNewDNTTransLangBar.InitHandler();

            // Load SL into combo box
            LoadSL();

            // SL isn't editable, so no need to load language bar when selected SL changed
            LoadLanguageBar(CUserClientProperties.strSourceLanguageLCID, ref pnlNewDNTLB, ref ctlNewDNTTransLangBar, ref lblNewDNTLBCaption, ref btnNewDNTLB);
        }

        /// <summary>
        /// Opens the language-bar help as a modal dialog.
        /// </summary>
        private void btnNewDNTLB_Click(object sender, System.EventArgs e)
        {
            ShowLangBarHelp();
        }
	}
}
