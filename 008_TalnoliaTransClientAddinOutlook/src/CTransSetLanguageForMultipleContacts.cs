/*
 * Shows the Outlook contacts and distribution lists in a selection in a grid, lets the user choose
 * a language for each contact, and writes the chosen languages back to the contacts on Save. The
 * constructor picks a compact layout for one item or a fuller layout for several. The fuller
 * layout adds a combo and an Apply button that set one language on every contact row at once. On
 * Load, MakeContactsDataSet builds one table from the selection and reads each contact's stored
 * language through MAPI. An unedited snapshot is kept for Reset while the grid edits a copy.
 * Clicking a distribution-list row opens a separate dialog whose chosen language is written into
 * that row, and Save stores the language of contact rows only.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;

using CMAPI;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Set language for contacts
	/// </summary>
	public class CTransSetLanguageForMultipleContacts : System.Windows.Forms.Form
	{
		#region Attributes

		/// <summary>
		/// Guards Dispose so that the component and base cleanup run once, even when Dispose is
		/// called again.
		/// </summary>
		private bool DisposedFlag;
		/// <summary>
		/// Set from the running add-in after layout; its MAPI helper reads the language stored on
		/// each contact.
		/// </summary>
		private CTransOutlookAddin _TransOutlookAddin;
		/// <summary>
		/// Taken from the running add-in, not from the constructor argument; the grid column's
		/// language list and the distribution-list dialog use it.
		/// </summary>
		private CTransClientUser _TransClientUser;
		/// <summary>
		/// EntryIDs of the selected items, indexed by selection position and sized one larger than
		/// the selection. They are passed to the distribution-list dialog. Slots for items that are
		/// neither contacts nor lists stay null.
		/// </summary>
		private string[] _ParentItem;
		/// <summary>
		/// Built from the user's localisation language. It supplies the localised source language
		/// name and the target language names that fill both language combos.
		/// </summary>
		private CTransLanguagePair _TransLanguagePair;

		/// <summary>
		/// Unedited snapshot built once at Load; Reset binds a fresh copy of it so that every edit
		/// can be discarded.
		/// </summary>
		private DataSet _InitialContactsDataSet;
		/// <summary>
		/// Editable copy bound to the grid. Cell edits, Apply and the distribution-list dialog
		/// change this copy, and Save reads from it.
		/// </summary>
		private DataSet _ContactsDataSet;
		private System.Windows.Forms.DataGrid GrdContacts;
		private System.Windows.Forms.Button BtnSave;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnReset;
		/// <summary>
		/// Read at Load to build the rows, so it must hold the selection before the form is shown.
		/// </summary>
		private CSelection _OutlookSelection;
		/// <summary>
		/// Created only in the multiple-item layout, like the label, Apply and Reset; all four stay
		/// null when one item is selected.
		/// </summary>
		public System.Windows.Forms.ComboBox CmbApplyLanguage;
		public System.Windows.Forms.Label LblAppplyLanguage;
		private System.Windows.Forms.Button BtnApply;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Its help namespace is set at Load from the add-in's help file name, and each control
		/// gets its help entries from resources.
		/// </summary>
		private System.Windows.Forms.HelpProvider TransMultiContactHelpProvider;
		private System.Windows.Forms.Label lblCaption;
		#endregion

		/// <summary>
		/// Language returned by the most recent distribution-list dialog, copied into that list's
		/// row; starts empty.
		/// </summary>
		private string _SameLanguage = "";
		#region Initialisation

		/// <summary>
		/// Constructor
		/// </summary>
		public CTransSetLanguageForMultipleContacts(CSelection Selection , ref CTransClientUser pTransClientUser)
		{
			// Cleared so that Dispose performs its cleanup the first time it is called.
			DisposedFlag = false;	

			try
			{
				// Created before either layout because the apply combo below and the grid's
				// language column both take their entries from it.
				_TransLanguagePair = new CTransLanguagePair(pTransClientUser.LocalisationLanguageId);

				//---Check if only single contact item is selected, To display the form design for single contact item and multiple contact item
				if(Selection.Count == 1)
				{
					// One item gets the compact layout with only the grid, caption, Save and
					// Cancel. Reset, Apply and the apply combo are not created in this layout, so
					// code that touches them belongs to the multiple-item path.
					InitializeComponentForSingleContact();
				}
				else
				{
					InitializeComponentForMultipleContacts();
					// Apply starts disabled; the combo's SelectedIndexChanged handler is what
					// enables it.
					BtnApply.Enabled = false;
					// to acquire list
					string LocalisedLang = _TransLanguagePair.GetLocalisedLanguage(pTransClientUser.SourceLanguageForOutlook);
					// The user's Outlook source language is first turned into its localised name,
					// and the targets are looked up from that name, so this list matches the one
					// offered in the grid column.
					string[] Languages = _TransLanguagePair.GetTargetLanguageArray(LocalisedLang);
					CmbApplyLanguage.Sorted = true;
					// Switching Sorted on and then off leaves the combo unsorted, so entries keep
					// the order in which they are added and the undefined entry stays first.
					CmbApplyLanguage.Sorted = false;
					// The localised undefined text is the same text MakeContactsDataSet writes for
					// contacts with no stored language.
					CmbApplyLanguage.Items.Add(CTransOutlookUtils.GetResourceString("STR_UNDEFINED"));
					foreach(string lang in Languages)
					{
						CmbApplyLanguage.Items.Add(lang);
					}
					// Preselects the undefined entry at index 0.
					CmbApplyLanguage.SelectedIndex = 0;
				}

				// Stored after layout; Load reads this selection when the form is shown.
				_OutlookSelection = Selection;
				_TransOutlookAddin = Connect.Addin.TransOutlookAddin;
				_TransClientUser = Connect.Addin.TransClientUser;

			}
			catch
			{
				// Any failure while building the form closes it; fields not yet assigned stay
				// null.
				Close();
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The flag turns a second call into a no-op; components are disposed only when called
			// with disposing true.
			if( !DisposedFlag )
			{
				if (disposing && components != null) 
				{
					components.Dispose();
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransSetLanguageForMultipleContacts));
            this.GrdContacts = new System.Windows.Forms.DataGrid();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnReset = new System.Windows.Forms.Button();
            this.CmbApplyLanguage = new System.Windows.Forms.ComboBox();
            this.LblAppplyLanguage = new System.Windows.Forms.Label();
            this.BtnApply = new System.Windows.Forms.Button();
            this.TransMultiContactHelpProvider = new System.Windows.Forms.HelpProvider();
            this.lblCaption = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).BeginInit();
            this.SuspendLayout();
            // 
            // GrdContacts
            // 
            this.GrdContacts.AllowNavigation = false;
            this.GrdContacts.CaptionVisible = false;
            this.GrdContacts.DataMember = "";
            this.GrdContacts.GridLineColor = System.Drawing.SystemColors.WindowText;
            this.GrdContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.GrdContacts, resources.GetString("GrdContacts.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.GrdContacts, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("GrdContacts.HelpNavigator"))));
            resources.ApplyResources(this.GrdContacts, "GrdContacts");
            this.GrdContacts.Name = "GrdContacts";
            this.GrdContacts.ReadOnly = true;
            this.TransMultiContactHelpProvider.SetShowHelp(this.GrdContacts, ((bool)(resources.GetObject("GrdContacts.ShowHelp"))));
            this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
            this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
            // 
            // BtnSave
            // 
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnSave, resources.GetString("BtnSave.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnSave.HelpNavigator"))));
            resources.ApplyResources(this.BtnSave, "BtnSave");
            this.BtnSave.Name = "BtnSave";
            this.TransMultiContactHelpProvider.SetShowHelp(this.BtnSave, ((bool)(resources.GetObject("BtnSave.ShowHelp"))));
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnCancel
            // 
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnCancel, resources.GetString("BtnCancel.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnCancel.HelpNavigator"))));
            resources.ApplyResources(this.BtnCancel, "BtnCancel");
            this.BtnCancel.Name = "BtnCancel";
            this.TransMultiContactHelpProvider.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
            // 
            // BtnReset
            // 
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnReset, resources.GetString("BtnReset.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnReset, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnReset.HelpNavigator"))));
            resources.ApplyResources(this.BtnReset, "BtnReset");
            this.BtnReset.Name = "BtnReset";
            this.TransMultiContactHelpProvider.SetShowHelp(this.BtnReset, ((bool)(resources.GetObject("BtnReset.ShowHelp"))));
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // CmbApplyLanguage
            // 
            this.CmbApplyLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.CmbApplyLanguage, resources.GetString("CmbApplyLanguage.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.CmbApplyLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbApplyLanguage.HelpNavigator"))));
            resources.ApplyResources(this.CmbApplyLanguage, "CmbApplyLanguage");
            this.CmbApplyLanguage.Name = "CmbApplyLanguage";
            this.TransMultiContactHelpProvider.SetShowHelp(this.CmbApplyLanguage, ((bool)(resources.GetObject("CmbApplyLanguage.ShowHelp"))));
            this.CmbApplyLanguage.Sorted = true;
            this.CmbApplyLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbApplyLanguage_SelectedIndexChanged);
            // 
            // LblAppplyLanguage
            // 
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.LblAppplyLanguage, resources.GetString("LblAppplyLanguage.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.LblAppplyLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblAppplyLanguage.HelpNavigator"))));
            resources.ApplyResources(this.LblAppplyLanguage, "LblAppplyLanguage");
            this.LblAppplyLanguage.Name = "LblAppplyLanguage";
            this.TransMultiContactHelpProvider.SetShowHelp(this.LblAppplyLanguage, ((bool)(resources.GetObject("LblAppplyLanguage.ShowHelp"))));
            // 
            // BtnApply
            // 
            this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnApply, resources.GetString("BtnApply.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnApply, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnApply.HelpNavigator"))));
            resources.ApplyResources(this.BtnApply, "BtnApply");
            this.BtnApply.Name = "BtnApply";
            this.TransMultiContactHelpProvider.SetShowHelp(this.BtnApply, ((bool)(resources.GetObject("BtnApply.ShowHelp"))));
            this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // CTransSetLanguageForMultipleContacts
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.BtnApply);
            this.Controls.Add(this.LblAppplyLanguage);
            this.Controls.Add(this.CmbApplyLanguage);
            this.Controls.Add(this.BtnReset);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.GrdContacts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.TransMultiContactHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTransSetLanguageForMultipleContacts";
            this.TransMultiContactHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CTransSetLanguageForMultipleContacts_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CTransSetLanguageForMultipleContacts_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
            this.ResumeLayout(false);

		}



		#endregion
		/// <summary>
		/// Builds the layout for two or more selected items with fixed positions. The caption sits
		/// on top with the grid below it, then one row holds the apply label, the combo and Apply,
		/// and Reset, Save and Cancel run along the bottom. Texts, icon, start position and help
		/// entries come from the form's resources, and every button and the combo is wired to this
		/// form's handlers.
		/// </summary>
		private void InitializeComponentForMultipleContacts()
		{
			// Resource lookups by key give each control its text, help keyword, navigator, help
			// string and show-help flag.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransSetLanguageForMultipleContacts));
			this.GrdContacts = new System.Windows.Forms.DataGrid();
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnReset = new System.Windows.Forms.Button();
			this.CmbApplyLanguage = new System.Windows.Forms.ComboBox();
			this.LblAppplyLanguage = new System.Windows.Forms.Label();
            this.BtnApply = new System.Windows.Forms.Button();
            this.lblCaption = new System.Windows.Forms.Label();
			this.TransMultiContactHelpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).BeginInit();
			this.SuspendLayout();
			// 
			// GrdContacts
			// 
			this.GrdContacts.AllowNavigation = false;
			this.GrdContacts.CaptionVisible = false;
			this.GrdContacts.DataMember = "";
			this.GrdContacts.GridLineColor = System.Drawing.SystemColors.WindowText;
			this.GrdContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.GrdContacts.Location = new System.Drawing.Point(8, 34);
			this.GrdContacts.Name = "GrdContacts";
			this.GrdContacts.Size = new System.Drawing.Size(352, 120);
			this.GrdContacts.TabIndex = 0;
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.GrdContacts, resources.GetString("GrdContacts.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.GrdContacts, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("GrdContacts.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.GrdContacts, resources.GetString("GrdContacts.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.GrdContacts, ((bool)(resources.GetObject("GrdContacts.ShowHelp"))));
			// A mouse click on a row is what opens the distribution-list dialog for list rows.
			this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
			this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
			// 
			// BtnSave
			// 
			this.BtnSave.Location = new System.Drawing.Point(180, 194);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.TabIndex = 5;
			this.BtnSave.Text = resources.GetString("BtnSave.Text");
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnSave, resources.GetString("BtnSave.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnSave.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnSave, resources.GetString("BtnSave.HelpString"));
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Location = new System.Drawing.Point(260, 194);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnCancel, resources.GetString("BtnCancel.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnCancel.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnCancel, resources.GetString("BtnCancel.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnReset
			// 
			this.BtnReset.Location = new System.Drawing.Point(100, 194);
			this.BtnReset.Name = "BtnReset";
			this.BtnReset.TabIndex = 4;
			this.BtnReset.Text = resources.GetString("BtnReset.Text");
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnReset, resources.GetString("BtnReset.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnReset, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnReset.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnReset, resources.GetString("BtnReset.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.BtnReset, ((bool)(resources.GetObject("BtnReset.ShowHelp"))));
			this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
			// 
			// CmbApplyLanguage
			// 
			this.CmbApplyLanguage.Location = new System.Drawing.Point(232, 162);
			this.CmbApplyLanguage.Name = "CmbApplyLanguage";
			this.CmbApplyLanguage.Size = new System.Drawing.Size(112, 21);
			this.CmbApplyLanguage.TabIndex = 2;
			this.CmbApplyLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.CmbApplyLanguage, resources.GetString("CmbApplyLanguage.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.CmbApplyLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbApplyLanguage.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.CmbApplyLanguage, resources.GetString("CmbApplyLanguage.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.CmbApplyLanguage, ((bool)(resources.GetObject("CmbApplyLanguage.ShowHelp"))));
			// Choosing any entry enables Apply.
			this.CmbApplyLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbApplyLanguage_SelectedIndexChanged);
			// 
			// LblAppplyLanguage
			// 
			this.LblAppplyLanguage.Location = new System.Drawing.Point(8, 162);
			this.LblAppplyLanguage.Name = "LblAppplyLanguage";
			this.LblAppplyLanguage.Size = new System.Drawing.Size(208, 23);
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.LblAppplyLanguage, resources.GetString("LblAppplyLanguage.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.LblAppplyLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblAppplyLanguage.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.LblAppplyLanguage, resources.GetString("LblAppplyLanguage.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.LblAppplyLanguage, ((bool)(resources.GetObject("LblAppplyLanguage.ShowHelp"))));
			this.LblAppplyLanguage.Text = resources.GetString("LblAppplyLanguage.Text");
			// 
			// BtnApply
			// 
			this.BtnApply.Location = new System.Drawing.Point(352, 162);
			this.BtnApply.Name = "BtnApply";
			this.BtnApply.TabIndex = 3;
			this.BtnApply.Text = resources.GetString("BtnApply.Text");
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnApply, resources.GetString("BtnApply.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnApply, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnApply.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnApply, resources.GetString("BtnApply.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.BtnApply, ((bool)(resources.GetObject("BtnApply.ShowHelp"))));
			this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
            //label caption
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Text = resources.GetString("lblCaption.text");
            // The later literal assignment is the caption text that is displayed.
            this.lblCaption.Text = "Please click on the language column beside the Name to select a language";
            this.lblCaption.Location = new System.Drawing.Point( 8 , 12);
            this.lblCaption.Size = new System.Drawing.Size(464 , 23);
            //
            // CTransSetLanguageForMultipleContacts
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(434, 225);
            this.Controls.Add(this.BtnApply);
            this.Controls.Add(this.LblAppplyLanguage);
            this.Controls.Add(this.CmbApplyLanguage);
            this.Controls.Add(this.BtnReset);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.GrdContacts);
            this.Controls.Add(this.lblCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTransSetLanguageForContacts";
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TransMultiContactHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.TransMultiContactHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.TransMultiContactHelpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.TransMultiContactHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.CTransSetLanguageForMultipleContacts_Load);
            // Key presses on the form go to a handler that only writes the character to debug
            // output.
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CTransSetLanguageForMultipleContacts_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the compact layout for a single item: caption, grid, Save and Cancel only, with
		/// Save and Cancel placed under the grid and a smaller client area. Grid events are wired
		/// the same way as in the multiple-item layout, so clicking a list row still opens its
		/// dialog.
		/// </summary>
		private void InitializeComponentForSingleContact()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransSetLanguageForMultipleContacts));
			this.GrdContacts = new System.Windows.Forms.DataGrid();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
		    this.lblCaption = new System.Windows.Forms.Label();
			this.TransMultiContactHelpProvider = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).BeginInit();
			this.SuspendLayout();
			// 
			// GrdContacts
			// 
			this.GrdContacts.AllowNavigation = false;
			this.GrdContacts.CaptionVisible = false;
			this.GrdContacts.DataMember = "";
			this.GrdContacts.GridLineColor = System.Drawing.SystemColors.WindowText;
			this.GrdContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.GrdContacts, resources.GetString("GrdContacts.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.GrdContacts, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("GrdContacts.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.GrdContacts, resources.GetString("GrdContacts.HelpString"));
			this.GrdContacts.Location = new System.Drawing.Point(8, 34);
			this.GrdContacts.Name = "GrdContacts";
			this.GrdContacts.Size = new System.Drawing.Size(352, 120);
			this.GrdContacts.TabIndex = 0;
			this.TransMultiContactHelpProvider.SetShowHelp(this.GrdContacts, ((bool)(resources.GetObject("GrdContacts.ShowHelp"))));
			this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
			this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
			// 
			// BtnSave
			// 
			this.BtnSave.Location = new System.Drawing.Point(108, 170);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.TabIndex = 1;
			this.BtnSave.Text = resources.GetString("BtnSave.Text");
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnSave, resources.GetString("BtnSave.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnSave.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnSave, resources.GetString("BtnSave.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.BtnSave, ((bool)(resources.GetObject("BtnSave.ShowHelp"))));
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnCancel
			// 
            this.BtnCancel.Location = new System.Drawing.Point(188, 170);
            this.BtnCancel.Name = "BtnCancel";
			this.TransMultiContactHelpProvider.SetHelpKeyword(this.BtnCancel, resources.GetString("BtnCancel.HelpKeyword"));
			this.TransMultiContactHelpProvider.SetHelpNavigator(this.BtnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnCancel.HelpNavigator"))));
			this.TransMultiContactHelpProvider.SetHelpString(this.BtnCancel, resources.GetString("BtnCancel.HelpString"));
			this.TransMultiContactHelpProvider.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
            this.BtnCancel.TabIndex = 2;
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
		    //label caption
		    this.lblCaption.Name = "lblCaption";
		    this.lblCaption.Text = resources.GetString("lblCaption.text");
		    this.lblCaption.Text = "Please click on the language column beside the Name to select a language";
		    this.lblCaption.Location = new System.Drawing.Point( 8 , 12);
		    this.lblCaption.Size = new System.Drawing.Size(464 , 23);
			// 
			// CTransSetLanguageForMultipleContacts
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(378, 201);
            this.Controls.Add(this.BtnCancel);
		    this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.GrdContacts);
		    this.Controls.Add(this.lblCaption);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransSetLanguageForContacts";
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		    this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
		    this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.CTransSetLanguageForMultipleContacts_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CTransSetLanguageForMultipleContacts_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Form Events
		/// <summary>
		/// Sets the help file and binds the selected contacts to the grid.
		/// </summary>
		private void CTransSetLanguageForMultipleContacts_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The help provider reads help for every control from this file.
				string strHelpFilePath = CTransOutlookUtils.GetHelpFileName();
				TransMultiContactHelpProvider.HelpNamespace = strHelpFilePath;

				// Rows are built once from the selection; a null result means the build failed,
				// and the grid is then left unbound.
				_InitialContactsDataSet = MakeContactsDataSet();
				if(_InitialContactsDataSet != null)
				{
					// The grid binds to a copy so that the snapshot stays unedited for Reset.
					_ContactsDataSet = _InitialContactsDataSet.Copy();				
					GrdContacts.SetDataBinding(_ContactsDataSet, "ContactsDataTable");
				}

				// The currency manager's list is the DataView that the grid shows. Turning off
				// AllowNew and AllowDelete stops the user from adding or removing rows, so the
				// table keeps one row per listed item.
				CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				((DataView)curMgr.List).AllowNew = false;
				((DataView)curMgr.List).AllowDelete = false;
			
				// The style is added after binding; its MappingName equals the bound table's name,
				// so the grid shows these columns instead of the default ones.
				SetContactsTableStyle();

			}
			catch{}
		}
	
		#endregion
		/// <summary>
		/// This function sets all the propreties of the DataGrid which includes the Table Style,
		/// the columns etc.
		/// </summary>
		private void SetContactsTableStyle()
		{
			try
			{
				// Three read-only text columns and one combo column; the custom column types
				// provide the TextBox, ColumnComboBox and ComboBoxEnable members used below.
				CDataGridTextBoxColumn col1 = new CDataGridTextBoxColumn();
				CDataGridTextBoxColumn col2 = new CDataGridTextBoxColumn();
				CDataGridTextBoxColumn col3 = new CDataGridTextBoxColumn();
				CDataGridComboBoxColumn col4 = new CDataGridComboBoxColumn();
				DataGridTableStyle TableStyle = new DataGridTableStyle();
				// Must match the table name used in MakeContactsDataSet, or the grid does not
				// apply this style.
				TableStyle.MappingName = "ContactsDataTable";


				// Filling Combobox
				col4.ColumnComboBox.Sorted = true;
				// to acquire list
				string SourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_TransClientUser.SourceLanguageForOutlook);
				// Same lookup as in the constructor, but through the user taken from the add-in.
				string[] Languages = _TransLanguagePair.GetTargetLanguageArray(SourceLanguage);
				col4.ColumnComboBox.Sorted = false;
				// The undefined entry goes first so that cells holding the undefined text from
				// MakeContactsDataSet show a valid choice; Sorted is turned off before adding so
				// this order holds.
				col4.ColumnComboBox.Items.Add(CTransOutlookUtils.GetResourceString("STR_UNDEFINED"));
				foreach(string lang in Languages)
				{
					col4.ColumnComboBox.Items.Add(lang);
				}

				//Handle the event which perfroms the changes need to be made to enable or disable the
				// Language combo box based on if the Contact item is Mail item or Distribution List item.
				col4.ComboBoxEnable +=new ComboBoxColumnCellEventHandler(_lLanguage_ComboBoxEnable);

				// The hidden ContactItem column keeps the Outlook item in each row for Save and
				// for the distribution-list dialog.
				col1.MappingName = "ContactItem";
				col1.HeaderText = "Contact Item";
				col1.Alignment = HorizontalAlignment.Left;
				// Width 0 hides the column while the value stays available to the code that walks
				// the rows.
				col1.Width = 0;
				col1.ReadOnly = true;
				col1.TextBox.Enabled = false;
				TableStyle.GridColumnStyles.Add(col1);

				col2.MappingName = "Type";
				col2.HeaderText = "Type";
				col2.Alignment = HorizontalAlignment.Left;
				// Hidden the same way; it holds "1" for list rows and "0" for contact rows, and
				// several methods branch on it.
				col2.Width = 0;
				col2.ReadOnly = true;
				col2.TextBox.Enabled = false;
				TableStyle.GridColumnStyles.Add(col2);


				col3.MappingName = "FullName";
				col3.HeaderText = CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDCONTACTSDLG_STR_FULLNAME");
				// The name takes 60% and the language 30% of the width left after the row header.
				// For example, with the 352-pixel grid and a 40-pixel header, (352 - 40) * 0.6 =
				// 187.2 becomes 187, and 312 * 0.3 = 93.6 becomes 94.
				col3.Width = System.Convert.ToInt32((GrdContacts.Width - GrdContacts.RowHeaderWidth) * 0.6);
				col3.Alignment = HorizontalAlignment.Left;
				col3.NullText = "";
				col3.ReadOnly = true;
				col3.TextBox.Enabled = false;
				TableStyle.GridColumnStyles.Add(col3);

				
				col4.MappingName = "Language";
				col4.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_LANGUAGE");
				col4.Width = System.Convert.ToInt32((GrdContacts.Width - GrdContacts.RowHeaderWidth) * 0.3);
				col4.Alignment = HorizontalAlignment.Left;
				col4.NullText = "";
				// This is the only editable column; whether its combo is enabled on a given row is
				// decided by the ComboBoxEnable handler.
				col4.ReadOnly = false;
				col4.TextBox.Enabled = true;
				TableStyle.GridColumnStyles.Add(col4);


				//Add the Tables style which includes all the columns
				GrdContacts.TableStyles.Add(TableStyle);

			}
			catch{}
		}

		/// <summary>
		/// This function creates DataSet with 4 columns named FUllName,
		/// Language,ContactItem and Type. Type is used for distribution lists,
		/// Type = 1 means contact item is DL and Type = 0 means it a contact item.
		/// </summary>
		private DataSet MakeContactsDataSet()
		{
			IEnumerator en;
			Redemption.SafeDistList SafeDistListItem;
			Redemption.SafeContactItem SafeContactItem;
			ContactItem ParentItem;
			DistListItem ParentItemObject;

			DataSet dsContacts;
			DataColumn dcContactItem, dcType, dcLanguage, dcName; 
			System.Type tp;
			// Used only to get System.Object as the type of the ContactItem column, so that the
			// column can hold either kind of Outlook item.
			object o = new object();
			try
			{
				// Creating DataSet
				dsContacts = new DataSet("ContactsDataSet");
				DataTable dtContacts = new DataTable("ContactsDataTable");
				tp = o.GetType();
			
				dcName = new DataColumn("FullName");
				dcLanguage = new DataColumn("Language");
				dcContactItem = new DataColumn("ContactItem" , tp);
				dcType = new DataColumn("Type");

				//Adding Columns
				dtContacts.Columns.Add(dcName);
				dtContacts.Columns.Add(dcLanguage);
				dtContacts.Columns.Add(dcContactItem);
				dtContacts.Columns.Add(dcType);
				
				// Each of these wrappers is handed the current item in the loop, while the rows
				// store the Outlook items themselves.
				SafeContactItem = new SafeContactItemClass();
				SafeDistListItem = new SafeDistListClass();

				en = _OutlookSelection.GetEnumerator();
				// The enumerator is advanced once here and once at the end of each pass, so pass i
				// reads the i-th selected item; the loop runs once per selected item.
				en.MoveNext();

				// One slot per selected item plus one spare; slot i receives the EntryID of item i
				// when that item is a list or a contact.
				_ParentItem = new string[_OutlookSelection.Count+1];
				for(int i = 0; i < _OutlookSelection.Count; i++)
				{
					// An item that is neither a list nor a contact adds no row and no EntryID, so
					// there can be fewer rows than selected items.
					if(en.Current is DistListItem)
					{
						ParentItemObject = (DistListItem) en.Current;
						SafeDistListItem.Item = (DistListItem) en.Current;
						_ParentItem[i] = ParentItemObject.EntryID;
						DataRow dr = dtContacts.NewRow();
						dr["ContactItem"] = ParentItemObject;
						dr["Type"] = "1"; // Type = 1 means Distribution List
						dr["FullName"] = ParentItemObject.DLName;
						// A list row starts with an empty language and gets one only when the
						// distribution-list dialog runs for it.
						dr["Language"] = "";
						dtContacts.Rows.Add(dr);
					}
					if(en.Current is ContactItem)
					{
						ParentItem = (ContactItem) en.Current;

						SafeContactItem.Item = (ContactItem) en.Current;
						_ParentItem[i] = ParentItem.EntryID;

						DataRow dr = dtContacts.NewRow();
						dr["ContactItem"] = ParentItem;
						dr["Type"] = "0"; // Type = 0 means Contact Item
						dr["FullName"] = ParentItem.FullName;

						
						// A contact with no stored language, or one whose read fails, shows the
						// localised undefined text, which is also the first combo entry.
						string strLanguage = GetLanguageFromContactItem(ParentItem);
						if(strLanguage == "")
						{
							dr["Language"] = CTransOutlookUtils.GetResourceString("STR_UNDEFINED");
						}
						else
						{
							dr["Language"] = strLanguage;
						}
						
						dtContacts.Rows.Add(dr);						
					}
					en.MoveNext();
				}
				// The table is added only after all rows are built; any exception drops the whole
				// set and returns null, and Load then leaves the grid unbound.
				dsContacts.Tables.Add(dtContacts);
				return dsContacts;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// This method gets the source language stored on the contact item.
		/// </summary>
		/// <param name="pContactItem">The contact item to read</param>
		private string GetLanguageFromContactItem(ContactItem pContactItem)
		{
			try
			{
				CMAPI.MAPIProperty SourceLanguageProperty;
				
				// The property named "SourceLanguage" is looked up on the item's underlying MAPI
				// object through the add-in's MAPI helper. A missing property, or any error,
				// returns an empty string, which MakeContactsDataSet turns into the undefined
				// text.
				SourceLanguageProperty = _TransOutlookAddin.MAPI.FindProperty(pContactItem.MAPIOBJECT, "SourceLanguage", false);
				if(SourceLanguageProperty == null)
				{
					return "";
				}
				return (string) SourceLanguageProperty.Value;
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Checks whether the given grid row holds a distribution list.
		/// </summary>
		private bool IsdistributionList(int pRowNumber)
		{
			DataRowView TempDataRow;
			IEnumerator IE;
		
			string strType=null;

			try
			{
				// Rows are found by walking the DataView that the grid currently shows, so
				// pRowNumber is a position in the grid's order. For example, pRowNumber 2 stops on
				// the third row and reads its Type. A number outside the view leaves strType null,
				// and the result is false.
				CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				IE = ((DataView)curMgr.List).GetEnumerator();
				IE.MoveNext();

				for(int i=0; i < ((DataView)curMgr.List).Count; i++)
				{	
					TempDataRow = (DataRowView)IE.Current;

					if(i == pRowNumber)
					{
						strType = TempDataRow["Type"].ToString().Trim();
						break;
					}
					IE.MoveNext();
				}
			
				// Only "1", the value MakeContactsDataSet writes for lists, counts as a list; any
				// exception also gives false.
				if(strType == "1")
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Uses the same row walk as the overload above, but also returns the Outlook list stored
		/// in the hidden ContactItem column of the matched row. pDistListItem is null whenever the
		/// result is false.
		/// </summary>
		private bool IsdistributionList(int pRowNumber , out DistListItem pDistListItem)
		{
			DataRowView TempDataRow = null;
			IEnumerator IE;
		
			string strType=null;

			try
			{
			
				CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				IE = ((DataView)curMgr.List).GetEnumerator();
				IE.MoveNext();

				for(int i=0; i < ((DataView)curMgr.List).Count; i++)
				{	
					TempDataRow = (DataRowView)IE.Current;

					if(i == pRowNumber)
					{
						strType = TempDataRow["Type"].ToString().Trim();
						break;
					}
					IE.MoveNext();
				}
			
				if(strType == "1")
				{
					pDistListItem = (DistListItem)TempDataRow["ContactItem"];
					return true;
				}
				pDistListItem = null;
				return false;
			}
			catch
			{
				pDistListItem = null;
				return false;
			}
		}
		
		/// <summary>
		/// Writes _SameLanguage into the Language cell of the row at that grid position, found by
		/// the same DataView walk. It returns true even when no row matches, and false only when an
		/// exception occurs.
		/// </summary>
		private bool SetDistributionListLanguage(int pRowNumber)
		{
			DataRowView TempDataRow;
			IEnumerator IE;

			try
			{
				CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				IE = ((DataView)curMgr.List).GetEnumerator();
				IE.MoveNext();

				for(int i=0; i < ((DataView)curMgr.List).Count; i++)
				{	
					TempDataRow = (DataRowView)IE.Current;

					if(i == pRowNumber)
					{
						TempDataRow["Language"] = _SameLanguage;
						break;
					}
					IE.MoveNext();
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		///  Opens the distribution list dialog when a distribution list row is clicked
		///  and updates the row with the language chosen there.
		/// </summary>
		private void GrdContacts_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int iColumn;
			DistListItem DistListItem=null;
		
			// HitTest maps the click point to a grid cell. Its Row is -1 when the click is not on
			// a row, for example on a header, and iColumn holds that row value.
			DataGrid.HitTestInfo HTInfo = GrdContacts.HitTest(e.X, e.Y);
			iColumn = (int) HTInfo.Row;
			
			if(iColumn != -1)
			{	
				// Only list rows react to a click; contact rows are edited through their language
				// combo instead.
				if(IsdistributionList(iColumn , out DistListItem))
				{
					// A list with members opens the dialog with the list, the user and the
					// selection's EntryIDs. After the dialog closes, its SameLanguage is copied
					// into the clicked row, so Reset can undo it like any other edit. An empty
					// list only shows an information message.
					if(((_DistListItem)(DistListItem)).MemberCount != 0)
					{
						CTransContactsDistributionList child = new CTransContactsDistributionList(DistListItem , ref _TransClientUser, _ParentItem);
						child.ShowDialog(this);
						_SameLanguage = child.SameLanguage;
						SetDistributionListLanguage(iColumn);
					}
					else
					{
						MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_MULTIPLECONTACTS_NOMEMBERS") , CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION") , MessageBoxButtons.OK , MessageBoxIcon.Information);
					}
				}
			}
		}


		/// <summary>
		///  This method handles GrdContacts_KeyPress event
		/// </summary>
		private void GrdContacts_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// This method handles the ComboBoxEnable event of the language column
		/// </summary>
		private void _lLanguage_ComboBoxEnable(object sender, CDataGridEnableEventArgs e)
		{	
			try
			{	
				// Called by the language column for a row. List rows get a disabled combo, so a
				// list's language is not picked in the grid but comes from the dialog opened on
				// click.
				if(IsdistributionList(e.RowNumber) ==  true)
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = false;
				}
				else
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = true;
				}
			}
			catch{}
		}

		/// <summary>
		/// Chooses the back brush for a language cell: list rows are painted in the Save button's
		/// back colour, and other rows keep the brush passed in.
		/// </summary>
		private void _lLanguage_CellColor(object sender, CDataGridEnableEventArgs e,Brush backBrush)
		{
			try
			{
				if(IsdistributionList(e.RowNumber) == true)
				{				
					((CDataGridComboBoxColumn)sender).BackBrush = new SolidBrush(BtnSave.BackColor);
				}
				else
				{
					((CDataGridComboBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch{}
		}

		/// <summary>
		/// Same colouring rule as the language column, applied to the name column's cells.
		/// </summary>
		private void _lFullName_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{
			try
			{
				if(IsdistributionList(e.RowNumber) == true)
				{				
					((CDataGridTextBoxColumn)sender).BackBrush = new SolidBrush(BtnSave.BackColor);
				}
				else
				{
					((CDataGridTextBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch{}
		}

		/// <summary>
		/// Stores the language from each contact row of the edited copy on its Outlook contact,
		/// then closes the form.
		/// </summary>
		private void BtnSave_Click(object sender, System.EventArgs e)
		{
			ContactItem SContactItem;
			string SSelectedLanguage = null;
			DataTable pDataTable = null;

			try
			{
				IEnumerator en;
				en = _ContactsDataSet.Tables.GetEnumerator();
				en.MoveNext();

				// The enumerator is not advanced inside this loop, so pDataTable ends up as the
				// first table, which is ContactsDataTable, the only table in the set.
				for(int j=1 ; j<= _ContactsDataSet.Tables.Count; j++)
				{
					pDataTable = (DataTable)en.Current;
				}

				en = pDataTable.Rows.GetEnumerator();
				en.MoveNext();

				// Rows are read in table order, not grid order. Each row holding an Outlook
				// contact has its Language text written back, including the localised undefined
				// text when nothing was chosen; list rows are skipped.
				for(int i=0 ; i<pDataTable.Rows.Count; i++)
				{
					DataRow pDataRow = (DataRow) en.Current;

					if(pDataRow["ContactItem"] is ContactItem)
					{
						SContactItem = (ContactItem)pDataRow["ContactItem"];
						SSelectedLanguage = pDataRow["Language"].ToString();

						CTransOutlookUtils.SetLanguageForContactItem(SContactItem , SSelectedLanguage);
					}
					en.MoveNext();
				}
				// Closing happens only after every row is written; an exception leaves the form
				// open with no message.
				this.Close();
			}
			catch{}
		}

		/// <summary>
		/// Discards all edits, including languages set from the list dialog, by binding a fresh
		/// copy of the Load snapshot. The table style still applies because the table name is
		/// unchanged, and new rows are blocked again on the new view.
		/// </summary>
		private void BtnReset_Click(object sender, System.EventArgs e)
		{
			try
			{
			_ContactsDataSet = _InitialContactsDataSet.Copy();		

			GrdContacts.SetDataBinding(_ContactsDataSet, "ContactsDataTable");
			CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
			((DataView)curMgr.List).AllowNew = false;
			}
			catch{}
		}

		/// <summary>
		/// Copies the combo's selected language into every contact row (Type "0") of the grid's
		/// view and leaves list rows untouched. The change goes only to the bound copy until Save.
		/// </summary>
		private void BtnApply_Click(object sender, System.EventArgs e)
		{
			DataRowView TempDataRow = null ;
			IEnumerator IE;

			string strType=null;

			try
			{
				CurrencyManager curMgr = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				IE = ((DataView)curMgr.List).GetEnumerator();
				IE.MoveNext();

				for(int i = 0; i < ((DataView)curMgr.List).Count; i++)
				{	
					TempDataRow = (DataRowView)IE.Current;

					strType = TempDataRow["Type"].ToString().Trim();

					if(strType == "0")
					{
						TempDataRow["Language"] = CmbApplyLanguage.SelectedItem.ToString();
					}
					IE.MoveNext();
				}
				// Repaints the grid so the updated language cells show at once.
				GrdContacts.Refresh();
			}
			catch{}
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
			// Closes without writing anything, so no contact is changed.
			this.Close();
			}
			catch{}
		}

		private void CmbApplyLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any change of selection in the apply combo enables Apply.
			BtnApply.Enabled = true;
		}
		private void CTransSetLanguageForMultipleContacts_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Writes the pressed character to debug output and has no other effect.
			Debug.WriteLine(e.KeyChar.ToString());
		}

		private void CTransSetLanguageForMultipleContacts_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
		  try
		     {
		      // Runs two rounds of collection, each followed by waiting for finalizers, so that
		      // objects released by finalizers in the first round can be reclaimed in the second;
		      // any error is ignored.
		      GC.Collect();
		      GC.WaitForPendingFinalizers();
		      GC.Collect();  
		      GC.WaitForPendingFinalizers();
		    }
		  catch (System.Exception)
		      {} 

		} 
	}
}
