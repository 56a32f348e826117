/*
 * A modal Word dialog that reads the words of a Word custom dictionary file and sorts them into
 * two pending lists: one for DNT entries and one for dictionary drafts. Picking a language fills
 * the dictionary combo from the Word application's custom dictionaries. Picking a dictionary loads
 * its file into the source list. The add and remove buttons move words between the source list and
 * the two pending lists. Save writes each pending word through the TDM classes, using the user's
 * email address and the chosen language's culture id.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.Addin.Word
{
	public class LoadFromCustomDictionary : Form
	{
		private System.Windows.Forms.Label LblLanguage;
		private System.Windows.Forms.ComboBox CmbLanguage;
		private System.Windows.Forms.Label LblDictionary;
		private System.Windows.Forms.ComboBox CmbDictionary;
		private System.Windows.Forms.ListBox LstDictionaryEntries;
		private System.Windows.Forms.ListBox LstDNT;
		private System.Windows.Forms.Button BtnSave;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Label LblDictionaryEntry;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Word instance whose CustomDictionaries collection supplies both the dictionary names and
		/// the file paths.
		/// </summary>
		private Microsoft.Office.Interop.Word.Application ObjWordApplication;
		private System.Windows.Forms.ListBox ListEntry;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private Talnolia.TransClient.Common.CTransLanguagePair _TransLanguage;
		private Talnolia.TransClient.Common.CTransLocalization _TransLocalisation;
		private System.Windows.Forms.Button BtnAddDNT;
		private System.Windows.Forms.Button BtnAddEntry;
		private System.Windows.Forms.Button BtnRemoveEntry;
		private System.Windows.Forms.Button BtnRemoveDNT;
		private System.Windows.Forms.HelpProvider helpProvider1;
		/// <summary>
		/// Email address of the user, passed as the owner of every DNT entry and draft created on
		/// save.
		/// </summary>
		private string _UserName;

		public LoadFromCustomDictionary()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Localisation is set up before InitializeComponent so resource strings are ready for
		/// message boxes. The language combo can only be filled after InitializeComponent has
		/// created it.
		/// </summary>
		public LoadFromCustomDictionary(ref Microsoft.Office.Interop.Word.Application ObjWord,Talnolia.TransClient.Common.CTransClientUser pObjUser)
		{
			ObjWordApplication=ObjWord;
			_TransLanguage=new Talnolia.TransClient.Common.CTransLanguagePair(pObjUser.LocalisationLanguageId);
			//set the username for creating new DNT entry and dictionary entry
			_UserName=pObjUser.EmailAddress;
			_TransLocalisation=new Talnolia.TransClient.Common.CTransLocalization();
			_TransLocalisation.SetLocalizationLanguage(pObjUser.LocalisationLanguageId);
			_TransLocalisation.LoadResourceStrings("Talnolia.TransClient.Addin.Word.StringResource");
			InitializeComponent
				();
			CmbLanguage.Items.Clear();
			string[] strLanguages=_TransLanguage.GetSourceLanguageArray();
			// CmbLanguage has Sorted set, so the displayed order follows the text, not the order
			// of this array.
			for(int intCount=0;intCount<strLanguages.Length;intCount++)
			{
				CmbLanguage.Items.Add(strLanguages[intCount]);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoadFromCustomDictionary));
			this.LblLanguage = new System.Windows.Forms.Label();
			this.CmbLanguage = new System.Windows.Forms.ComboBox();
			this.LblDictionary = new System.Windows.Forms.Label();
			this.CmbDictionary = new System.Windows.Forms.ComboBox();
			this.LstDictionaryEntries = new System.Windows.Forms.ListBox();
			this.LstDNT = new System.Windows.Forms.ListBox();
			this.BtnAddDNT = new System.Windows.Forms.Button();
			this.BtnAddEntry = new System.Windows.Forms.Button();
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.LblDictionaryEntry = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.BtnRemoveEntry = new System.Windows.Forms.Button();
			this.BtnRemoveDNT = new System.Windows.Forms.Button();
			this.ListEntry = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// LblLanguage
			// 
			this.LblLanguage.AccessibleDescription = resources.GetString("LblLanguage.AccessibleDescription");
			this.LblLanguage.AccessibleName = resources.GetString("LblLanguage.AccessibleName");
			this.LblLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblLanguage.Anchor")));
			this.LblLanguage.AutoSize = ((bool)(resources.GetObject("LblLanguage.AutoSize")));
			this.LblLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblLanguage.Dock")));
			this.LblLanguage.Enabled = ((bool)(resources.GetObject("LblLanguage.Enabled")));
			this.LblLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblLanguage.Font")));
			this.helpProvider1.SetHelpKeyword(this.LblLanguage, resources.GetString("LblLanguage.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.LblLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblLanguage.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.LblLanguage, resources.GetString("LblLanguage.HelpString"));
			this.LblLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblLanguage.Image")));
			this.LblLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblLanguage.ImageAlign")));
			this.LblLanguage.ImageIndex = ((int)(resources.GetObject("LblLanguage.ImageIndex")));
			this.LblLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblLanguage.ImeMode")));
			this.LblLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblLanguage.Location")));
			this.LblLanguage.Name = "LblLanguage";
			this.LblLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblLanguage.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.LblLanguage, ((bool)(resources.GetObject("LblLanguage.ShowHelp"))));
			this.LblLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblLanguage.Size")));
			this.LblLanguage.TabIndex = ((int)(resources.GetObject("LblLanguage.TabIndex")));
			this.LblLanguage.Text = resources.GetString("LblLanguage.Text");
			this.LblLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblLanguage.TextAlign")));
			this.LblLanguage.Visible = ((bool)(resources.GetObject("LblLanguage.Visible")));
			// 
			// CmbLanguage
			// 
			this.CmbLanguage.AccessibleDescription = resources.GetString("CmbLanguage.AccessibleDescription");
			this.CmbLanguage.AccessibleName = resources.GetString("CmbLanguage.AccessibleName");
			this.CmbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbLanguage.Anchor")));
			this.CmbLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbLanguage.BackgroundImage")));
			this.CmbLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbLanguage.Dock")));
			this.CmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbLanguage.Enabled = ((bool)(resources.GetObject("CmbLanguage.Enabled")));
			this.CmbLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbLanguage.Font")));
			this.helpProvider1.SetHelpKeyword(this.CmbLanguage, resources.GetString("CmbLanguage.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CmbLanguage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbLanguage.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.CmbLanguage, resources.GetString("CmbLanguage.HelpString"));
			this.CmbLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbLanguage.ImeMode")));
			this.CmbLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbLanguage.IntegralHeight")));
			this.CmbLanguage.ItemHeight = ((int)(resources.GetObject("CmbLanguage.ItemHeight")));
			this.CmbLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbLanguage.Location")));
			this.CmbLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbLanguage.MaxDropDownItems")));
			this.CmbLanguage.MaxLength = ((int)(resources.GetObject("CmbLanguage.MaxLength")));
			this.CmbLanguage.Name = "CmbLanguage";
			this.CmbLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbLanguage.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.CmbLanguage, ((bool)(resources.GetObject("CmbLanguage.ShowHelp"))));
			this.CmbLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbLanguage.Size")));
			this.CmbLanguage.Sorted = true;
			this.CmbLanguage.TabIndex = ((int)(resources.GetObject("CmbLanguage.TabIndex")));
			this.CmbLanguage.Text = resources.GetString("CmbLanguage.Text");
			this.CmbLanguage.Visible = ((bool)(resources.GetObject("CmbLanguage.Visible")));
			this.CmbLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbLanguage_SelectedIndexChanged);
			// 
			// LblDictionary
			// 
			this.LblDictionary.AccessibleDescription = resources.GetString("LblDictionary.AccessibleDescription");
			this.LblDictionary.AccessibleName = resources.GetString("LblDictionary.AccessibleName");
			this.LblDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDictionary.Anchor")));
			this.LblDictionary.AutoSize = ((bool)(resources.GetObject("LblDictionary.AutoSize")));
			this.LblDictionary.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDictionary.Dock")));
			this.LblDictionary.Enabled = ((bool)(resources.GetObject("LblDictionary.Enabled")));
			this.LblDictionary.Font = ((System.Drawing.Font)(resources.GetObject("LblDictionary.Font")));
			this.helpProvider1.SetHelpKeyword(this.LblDictionary, resources.GetString("LblDictionary.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.LblDictionary, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDictionary.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.LblDictionary, resources.GetString("LblDictionary.HelpString"));
			this.LblDictionary.Image = ((System.Drawing.Image)(resources.GetObject("LblDictionary.Image")));
			this.LblDictionary.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionary.ImageAlign")));
			this.LblDictionary.ImageIndex = ((int)(resources.GetObject("LblDictionary.ImageIndex")));
			this.LblDictionary.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDictionary.ImeMode")));
			this.LblDictionary.Location = ((System.Drawing.Point)(resources.GetObject("LblDictionary.Location")));
			this.LblDictionary.Name = "LblDictionary";
			this.LblDictionary.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDictionary.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.LblDictionary, ((bool)(resources.GetObject("LblDictionary.ShowHelp"))));
			this.LblDictionary.Size = ((System.Drawing.Size)(resources.GetObject("LblDictionary.Size")));
			this.LblDictionary.TabIndex = ((int)(resources.GetObject("LblDictionary.TabIndex")));
			this.LblDictionary.Text = resources.GetString("LblDictionary.Text");
			this.LblDictionary.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionary.TextAlign")));
			this.LblDictionary.Visible = ((bool)(resources.GetObject("LblDictionary.Visible")));
			// 
			// CmbDictionary
			// 
			this.CmbDictionary.AccessibleDescription = resources.GetString("CmbDictionary.AccessibleDescription");
			this.CmbDictionary.AccessibleName = resources.GetString("CmbDictionary.AccessibleName");
			this.CmbDictionary.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbDictionary.Anchor")));
			this.CmbDictionary.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbDictionary.BackgroundImage")));
			this.CmbDictionary.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbDictionary.Dock")));
			this.CmbDictionary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbDictionary.Enabled = ((bool)(resources.GetObject("CmbDictionary.Enabled")));
			this.CmbDictionary.Font = ((System.Drawing.Font)(resources.GetObject("CmbDictionary.Font")));
			this.helpProvider1.SetHelpKeyword(this.CmbDictionary, resources.GetString("CmbDictionary.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.CmbDictionary, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("CmbDictionary.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.CmbDictionary, resources.GetString("CmbDictionary.HelpString"));
			this.CmbDictionary.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbDictionary.ImeMode")));
			this.CmbDictionary.IntegralHeight = ((bool)(resources.GetObject("CmbDictionary.IntegralHeight")));
			this.CmbDictionary.ItemHeight = ((int)(resources.GetObject("CmbDictionary.ItemHeight")));
			this.CmbDictionary.Location = ((System.Drawing.Point)(resources.GetObject("CmbDictionary.Location")));
			this.CmbDictionary.MaxDropDownItems = ((int)(resources.GetObject("CmbDictionary.MaxDropDownItems")));
			this.CmbDictionary.MaxLength = ((int)(resources.GetObject("CmbDictionary.MaxLength")));
			this.CmbDictionary.Name = "CmbDictionary";
			this.CmbDictionary.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbDictionary.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.CmbDictionary, ((bool)(resources.GetObject("CmbDictionary.ShowHelp"))));
			this.CmbDictionary.Size = ((System.Drawing.Size)(resources.GetObject("CmbDictionary.Size")));
			this.CmbDictionary.TabIndex = ((int)(resources.GetObject("CmbDictionary.TabIndex")));
			this.CmbDictionary.Text = resources.GetString("CmbDictionary.Text");
			this.CmbDictionary.Visible = ((bool)(resources.GetObject("CmbDictionary.Visible")));
			this.CmbDictionary.SelectedIndexChanged += new System.EventHandler(this.CmbDictionary_SelectedIndexChanged);
			// 
			// LstDictionaryEntries
			// 
			this.LstDictionaryEntries.AccessibleDescription = resources.GetString("LstDictionaryEntries.AccessibleDescription");
			this.LstDictionaryEntries.AccessibleName = resources.GetString("LstDictionaryEntries.AccessibleName");
			this.LstDictionaryEntries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LstDictionaryEntries.Anchor")));
			this.LstDictionaryEntries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LstDictionaryEntries.BackgroundImage")));
			this.LstDictionaryEntries.ColumnWidth = ((int)(resources.GetObject("LstDictionaryEntries.ColumnWidth")));
			this.LstDictionaryEntries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LstDictionaryEntries.Dock")));
			this.LstDictionaryEntries.Enabled = ((bool)(resources.GetObject("LstDictionaryEntries.Enabled")));
			this.LstDictionaryEntries.Font = ((System.Drawing.Font)(resources.GetObject("LstDictionaryEntries.Font")));
			this.helpProvider1.SetHelpKeyword(this.LstDictionaryEntries, resources.GetString("LstDictionaryEntries.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.LstDictionaryEntries, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LstDictionaryEntries.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.LstDictionaryEntries, resources.GetString("LstDictionaryEntries.HelpString"));
			this.LstDictionaryEntries.HorizontalExtent = ((int)(resources.GetObject("LstDictionaryEntries.HorizontalExtent")));
			this.LstDictionaryEntries.HorizontalScrollbar = ((bool)(resources.GetObject("LstDictionaryEntries.HorizontalScrollbar")));
			this.LstDictionaryEntries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LstDictionaryEntries.ImeMode")));
			this.LstDictionaryEntries.IntegralHeight = ((bool)(resources.GetObject("LstDictionaryEntries.IntegralHeight")));
			this.LstDictionaryEntries.ItemHeight = ((int)(resources.GetObject("LstDictionaryEntries.ItemHeight")));
			this.LstDictionaryEntries.Location = ((System.Drawing.Point)(resources.GetObject("LstDictionaryEntries.Location")));
			this.LstDictionaryEntries.Name = "LstDictionaryEntries";
			this.LstDictionaryEntries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LstDictionaryEntries.RightToLeft")));
			this.LstDictionaryEntries.ScrollAlwaysVisible = ((bool)(resources.GetObject("LstDictionaryEntries.ScrollAlwaysVisible")));
			this.helpProvider1.SetShowHelp(this.LstDictionaryEntries, ((bool)(resources.GetObject("LstDictionaryEntries.ShowHelp"))));
			this.LstDictionaryEntries.Size = ((System.Drawing.Size)(resources.GetObject("LstDictionaryEntries.Size")));
			this.LstDictionaryEntries.TabIndex = ((int)(resources.GetObject("LstDictionaryEntries.TabIndex")));
			this.LstDictionaryEntries.Visible = ((bool)(resources.GetObject("LstDictionaryEntries.Visible")));
			this.LstDictionaryEntries.SelectedIndexChanged += new System.EventHandler(this.LstDictionaryEntries_SelectedIndexChanged);
			// 
			// LstDNT
			// 
			this.LstDNT.AccessibleDescription = resources.GetString("LstDNT.AccessibleDescription");
			this.LstDNT.AccessibleName = resources.GetString("LstDNT.AccessibleName");
			this.LstDNT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LstDNT.Anchor")));
			this.LstDNT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("LstDNT.BackgroundImage")));
			this.LstDNT.ColumnWidth = ((int)(resources.GetObject("LstDNT.ColumnWidth")));
			this.LstDNT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LstDNT.Dock")));
			this.LstDNT.Enabled = ((bool)(resources.GetObject("LstDNT.Enabled")));
			this.LstDNT.Font = ((System.Drawing.Font)(resources.GetObject("LstDNT.Font")));
			this.helpProvider1.SetHelpKeyword(this.LstDNT, resources.GetString("LstDNT.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.LstDNT, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LstDNT.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.LstDNT, resources.GetString("LstDNT.HelpString"));
			this.LstDNT.HorizontalExtent = ((int)(resources.GetObject("LstDNT.HorizontalExtent")));
			this.LstDNT.HorizontalScrollbar = ((bool)(resources.GetObject("LstDNT.HorizontalScrollbar")));
			this.LstDNT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LstDNT.ImeMode")));
			this.LstDNT.IntegralHeight = ((bool)(resources.GetObject("LstDNT.IntegralHeight")));
			this.LstDNT.ItemHeight = ((int)(resources.GetObject("LstDNT.ItemHeight")));
			this.LstDNT.Location = ((System.Drawing.Point)(resources.GetObject("LstDNT.Location")));
			this.LstDNT.Name = "LstDNT";
			this.LstDNT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LstDNT.RightToLeft")));
			this.LstDNT.ScrollAlwaysVisible = ((bool)(resources.GetObject("LstDNT.ScrollAlwaysVisible")));
			this.helpProvider1.SetShowHelp(this.LstDNT, ((bool)(resources.GetObject("LstDNT.ShowHelp"))));
			this.LstDNT.Size = ((System.Drawing.Size)(resources.GetObject("LstDNT.Size")));
			this.LstDNT.TabIndex = ((int)(resources.GetObject("LstDNT.TabIndex")));
			this.LstDNT.Visible = ((bool)(resources.GetObject("LstDNT.Visible")));
			this.LstDNT.SelectedIndexChanged += new System.EventHandler(this.LstDNT_SelectedIndexChanged);
			// 
			// BtnAddDNT
			// 
			this.BtnAddDNT.AccessibleDescription = resources.GetString("BtnAddDNT.AccessibleDescription");
			this.BtnAddDNT.AccessibleName = resources.GetString("BtnAddDNT.AccessibleName");
			this.BtnAddDNT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnAddDNT.Anchor")));
			this.BtnAddDNT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnAddDNT.BackgroundImage")));
			this.BtnAddDNT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnAddDNT.Dock")));
			this.BtnAddDNT.Enabled = ((bool)(resources.GetObject("BtnAddDNT.Enabled")));
			this.BtnAddDNT.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnAddDNT.FlatStyle")));
			this.BtnAddDNT.Font = ((System.Drawing.Font)(resources.GetObject("BtnAddDNT.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnAddDNT, resources.GetString("BtnAddDNT.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnAddDNT, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnAddDNT.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnAddDNT, resources.GetString("BtnAddDNT.HelpString"));
			this.BtnAddDNT.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddDNT.Image")));
			this.BtnAddDNT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnAddDNT.ImageAlign")));
			this.BtnAddDNT.ImageIndex = ((int)(resources.GetObject("BtnAddDNT.ImageIndex")));
			this.BtnAddDNT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnAddDNT.ImeMode")));
			this.BtnAddDNT.Location = ((System.Drawing.Point)(resources.GetObject("BtnAddDNT.Location")));
			this.BtnAddDNT.Name = "BtnAddDNT";
			this.BtnAddDNT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnAddDNT.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnAddDNT, ((bool)(resources.GetObject("BtnAddDNT.ShowHelp"))));
			this.BtnAddDNT.Size = ((System.Drawing.Size)(resources.GetObject("BtnAddDNT.Size")));
			this.BtnAddDNT.TabIndex = ((int)(resources.GetObject("BtnAddDNT.TabIndex")));
			this.BtnAddDNT.Text = resources.GetString("BtnAddDNT.Text");
			this.BtnAddDNT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnAddDNT.TextAlign")));
			this.BtnAddDNT.Visible = ((bool)(resources.GetObject("BtnAddDNT.Visible")));
			this.BtnAddDNT.Click += new System.EventHandler(this.BtnAdd_Click);
			// 
			// BtnAddEntry
			// 
			this.BtnAddEntry.AccessibleDescription = resources.GetString("BtnAddEntry.AccessibleDescription");
			this.BtnAddEntry.AccessibleName = resources.GetString("BtnAddEntry.AccessibleName");
			this.BtnAddEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnAddEntry.Anchor")));
			this.BtnAddEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnAddEntry.BackgroundImage")));
			this.BtnAddEntry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnAddEntry.Dock")));
			this.BtnAddEntry.Enabled = ((bool)(resources.GetObject("BtnAddEntry.Enabled")));
			this.BtnAddEntry.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnAddEntry.FlatStyle")));
			this.BtnAddEntry.Font = ((System.Drawing.Font)(resources.GetObject("BtnAddEntry.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnAddEntry, resources.GetString("BtnAddEntry.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnAddEntry, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnAddEntry.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnAddEntry, resources.GetString("BtnAddEntry.HelpString"));
			this.BtnAddEntry.Image = ((System.Drawing.Image)(resources.GetObject("BtnAddEntry.Image")));
			this.BtnAddEntry.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnAddEntry.ImageAlign")));
			this.BtnAddEntry.ImageIndex = ((int)(resources.GetObject("BtnAddEntry.ImageIndex")));
			this.BtnAddEntry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnAddEntry.ImeMode")));
			this.BtnAddEntry.Location = ((System.Drawing.Point)(resources.GetObject("BtnAddEntry.Location")));
			this.BtnAddEntry.Name = "BtnAddEntry";
			this.BtnAddEntry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnAddEntry.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnAddEntry, ((bool)(resources.GetObject("BtnAddEntry.ShowHelp"))));
			this.BtnAddEntry.Size = ((System.Drawing.Size)(resources.GetObject("BtnAddEntry.Size")));
			this.BtnAddEntry.TabIndex = ((int)(resources.GetObject("BtnAddEntry.TabIndex")));
			this.BtnAddEntry.Text = resources.GetString("BtnAddEntry.Text");
			this.BtnAddEntry.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnAddEntry.TextAlign")));
			this.BtnAddEntry.Visible = ((bool)(resources.GetObject("BtnAddEntry.Visible")));
			this.BtnAddEntry.Click += new System.EventHandler(this.BtnAddEntry_Click);
			// 
			// BtnSave
			// 
			this.BtnSave.AccessibleDescription = resources.GetString("BtnSave.AccessibleDescription");
			this.BtnSave.AccessibleName = resources.GetString("BtnSave.AccessibleName");
			this.BtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnSave.Anchor")));
			this.BtnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnSave.BackgroundImage")));
			this.BtnSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnSave.Dock")));
			this.BtnSave.Enabled = ((bool)(resources.GetObject("BtnSave.Enabled")));
			this.BtnSave.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnSave.FlatStyle")));
			this.BtnSave.Font = ((System.Drawing.Font)(resources.GetObject("BtnSave.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnSave, resources.GetString("BtnSave.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnSave, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnSave.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnSave, resources.GetString("BtnSave.HelpString"));
			this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
			this.BtnSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSave.ImageAlign")));
			this.BtnSave.ImageIndex = ((int)(resources.GetObject("BtnSave.ImageIndex")));
			this.BtnSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnSave.ImeMode")));
			this.BtnSave.Location = ((System.Drawing.Point)(resources.GetObject("BtnSave.Location")));
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnSave.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnSave, ((bool)(resources.GetObject("BtnSave.ShowHelp"))));
			this.BtnSave.Size = ((System.Drawing.Size)(resources.GetObject("BtnSave.Size")));
			this.BtnSave.TabIndex = ((int)(resources.GetObject("BtnSave.TabIndex")));
			this.BtnSave.Text = resources.GetString("BtnSave.Text");
			this.BtnSave.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSave.TextAlign")));
			this.BtnSave.Visible = ((bool)(resources.GetObject("BtnSave.Visible")));
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.AccessibleDescription = resources.GetString("BtnCancel.AccessibleDescription");
			this.BtnCancel.AccessibleName = resources.GetString("BtnCancel.AccessibleName");
			this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnCancel.Anchor")));
			this.BtnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnCancel.BackgroundImage")));
			this.BtnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnCancel.Dock")));
			this.BtnCancel.Enabled = ((bool)(resources.GetObject("BtnCancel.Enabled")));
			this.BtnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnCancel.FlatStyle")));
			this.BtnCancel.Font = ((System.Drawing.Font)(resources.GetObject("BtnCancel.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnCancel, resources.GetString("BtnCancel.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnCancel.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnCancel, resources.GetString("BtnCancel.HelpString"));
			this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
			this.BtnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.ImageAlign")));
			this.BtnCancel.ImageIndex = ((int)(resources.GetObject("BtnCancel.ImageIndex")));
			this.BtnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnCancel.ImeMode")));
			this.BtnCancel.Location = ((System.Drawing.Point)(resources.GetObject("BtnCancel.Location")));
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnCancel.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnCancel, ((bool)(resources.GetObject("BtnCancel.ShowHelp"))));
			this.BtnCancel.Size = ((System.Drawing.Size)(resources.GetObject("BtnCancel.Size")));
			this.BtnCancel.TabIndex = ((int)(resources.GetObject("BtnCancel.TabIndex")));
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.BtnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.TextAlign")));
			this.BtnCancel.Visible = ((bool)(resources.GetObject("BtnCancel.Visible")));
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// LblDictionaryEntry
			// 
			this.LblDictionaryEntry.AccessibleDescription = resources.GetString("LblDictionaryEntry.AccessibleDescription");
			this.LblDictionaryEntry.AccessibleName = resources.GetString("LblDictionaryEntry.AccessibleName");
			this.LblDictionaryEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblDictionaryEntry.Anchor")));
			this.LblDictionaryEntry.AutoSize = ((bool)(resources.GetObject("LblDictionaryEntry.AutoSize")));
			this.LblDictionaryEntry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblDictionaryEntry.Dock")));
			this.LblDictionaryEntry.Enabled = ((bool)(resources.GetObject("LblDictionaryEntry.Enabled")));
			this.LblDictionaryEntry.Font = ((System.Drawing.Font)(resources.GetObject("LblDictionaryEntry.Font")));
			this.helpProvider1.SetHelpKeyword(this.LblDictionaryEntry, resources.GetString("LblDictionaryEntry.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.LblDictionaryEntry, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("LblDictionaryEntry.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.LblDictionaryEntry, resources.GetString("LblDictionaryEntry.HelpString"));
			this.LblDictionaryEntry.Image = ((System.Drawing.Image)(resources.GetObject("LblDictionaryEntry.Image")));
			this.LblDictionaryEntry.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionaryEntry.ImageAlign")));
			this.LblDictionaryEntry.ImageIndex = ((int)(resources.GetObject("LblDictionaryEntry.ImageIndex")));
			this.LblDictionaryEntry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblDictionaryEntry.ImeMode")));
			this.LblDictionaryEntry.Location = ((System.Drawing.Point)(resources.GetObject("LblDictionaryEntry.Location")));
			this.LblDictionaryEntry.Name = "LblDictionaryEntry";
			this.LblDictionaryEntry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblDictionaryEntry.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.LblDictionaryEntry, ((bool)(resources.GetObject("LblDictionaryEntry.ShowHelp"))));
			this.LblDictionaryEntry.Size = ((System.Drawing.Size)(resources.GetObject("LblDictionaryEntry.Size")));
			this.LblDictionaryEntry.TabIndex = ((int)(resources.GetObject("LblDictionaryEntry.TabIndex")));
			this.LblDictionaryEntry.Text = resources.GetString("LblDictionaryEntry.Text");
			this.LblDictionaryEntry.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblDictionaryEntry.TextAlign")));
			this.LblDictionaryEntry.Visible = ((bool)(resources.GetObject("LblDictionaryEntry.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// BtnRemoveEntry
			// 
			this.BtnRemoveEntry.AccessibleDescription = resources.GetString("BtnRemoveEntry.AccessibleDescription");
			this.BtnRemoveEntry.AccessibleName = resources.GetString("BtnRemoveEntry.AccessibleName");
			this.BtnRemoveEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnRemoveEntry.Anchor")));
			this.BtnRemoveEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnRemoveEntry.BackgroundImage")));
			this.BtnRemoveEntry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnRemoveEntry.Dock")));
			this.BtnRemoveEntry.Enabled = ((bool)(resources.GetObject("BtnRemoveEntry.Enabled")));
			this.BtnRemoveEntry.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnRemoveEntry.FlatStyle")));
			this.BtnRemoveEntry.Font = ((System.Drawing.Font)(resources.GetObject("BtnRemoveEntry.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnRemoveEntry, resources.GetString("BtnRemoveEntry.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnRemoveEntry, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnRemoveEntry.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnRemoveEntry, resources.GetString("BtnRemoveEntry.HelpString"));
			this.BtnRemoveEntry.Image = ((System.Drawing.Image)(resources.GetObject("BtnRemoveEntry.Image")));
			this.BtnRemoveEntry.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnRemoveEntry.ImageAlign")));
			this.BtnRemoveEntry.ImageIndex = ((int)(resources.GetObject("BtnRemoveEntry.ImageIndex")));
			this.BtnRemoveEntry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnRemoveEntry.ImeMode")));
			this.BtnRemoveEntry.Location = ((System.Drawing.Point)(resources.GetObject("BtnRemoveEntry.Location")));
			this.BtnRemoveEntry.Name = "BtnRemoveEntry";
			this.BtnRemoveEntry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnRemoveEntry.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnRemoveEntry, ((bool)(resources.GetObject("BtnRemoveEntry.ShowHelp"))));
			this.BtnRemoveEntry.Size = ((System.Drawing.Size)(resources.GetObject("BtnRemoveEntry.Size")));
			this.BtnRemoveEntry.TabIndex = ((int)(resources.GetObject("BtnRemoveEntry.TabIndex")));
			this.BtnRemoveEntry.Text = resources.GetString("BtnRemoveEntry.Text");
			this.BtnRemoveEntry.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnRemoveEntry.TextAlign")));
			this.BtnRemoveEntry.Visible = ((bool)(resources.GetObject("BtnRemoveEntry.Visible")));
			this.BtnRemoveEntry.Click += new System.EventHandler(this.BtnRemoveEntry_Click);
			// 
			// BtnRemoveDNT
			// 
			this.BtnRemoveDNT.AccessibleDescription = resources.GetString("BtnRemoveDNT.AccessibleDescription");
			this.BtnRemoveDNT.AccessibleName = resources.GetString("BtnRemoveDNT.AccessibleName");
			this.BtnRemoveDNT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnRemoveDNT.Anchor")));
			this.BtnRemoveDNT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnRemoveDNT.BackgroundImage")));
			this.BtnRemoveDNT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnRemoveDNT.Dock")));
			this.BtnRemoveDNT.Enabled = ((bool)(resources.GetObject("BtnRemoveDNT.Enabled")));
			this.BtnRemoveDNT.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnRemoveDNT.FlatStyle")));
			this.BtnRemoveDNT.Font = ((System.Drawing.Font)(resources.GetObject("BtnRemoveDNT.Font")));
			this.helpProvider1.SetHelpKeyword(this.BtnRemoveDNT, resources.GetString("BtnRemoveDNT.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.BtnRemoveDNT, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("BtnRemoveDNT.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.BtnRemoveDNT, resources.GetString("BtnRemoveDNT.HelpString"));
			this.BtnRemoveDNT.Image = ((System.Drawing.Image)(resources.GetObject("BtnRemoveDNT.Image")));
			this.BtnRemoveDNT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnRemoveDNT.ImageAlign")));
			this.BtnRemoveDNT.ImageIndex = ((int)(resources.GetObject("BtnRemoveDNT.ImageIndex")));
			this.BtnRemoveDNT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnRemoveDNT.ImeMode")));
			this.BtnRemoveDNT.Location = ((System.Drawing.Point)(resources.GetObject("BtnRemoveDNT.Location")));
			this.BtnRemoveDNT.Name = "BtnRemoveDNT";
			this.BtnRemoveDNT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnRemoveDNT.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.BtnRemoveDNT, ((bool)(resources.GetObject("BtnRemoveDNT.ShowHelp"))));
			this.BtnRemoveDNT.Size = ((System.Drawing.Size)(resources.GetObject("BtnRemoveDNT.Size")));
			this.BtnRemoveDNT.TabIndex = ((int)(resources.GetObject("BtnRemoveDNT.TabIndex")));
			this.BtnRemoveDNT.Text = resources.GetString("BtnRemoveDNT.Text");
			this.BtnRemoveDNT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnRemoveDNT.TextAlign")));
			this.BtnRemoveDNT.Visible = ((bool)(resources.GetObject("BtnRemoveDNT.Visible")));
			this.BtnRemoveDNT.Click += new System.EventHandler(this.BtnRemoveDNT_Click);
			// 
			// ListEntry
			// 
			this.ListEntry.AccessibleDescription = resources.GetString("ListEntry.AccessibleDescription");
			this.ListEntry.AccessibleName = resources.GetString("ListEntry.AccessibleName");
			this.ListEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ListEntry.Anchor")));
			this.ListEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ListEntry.BackgroundImage")));
			this.ListEntry.ColumnWidth = ((int)(resources.GetObject("ListEntry.ColumnWidth")));
			this.ListEntry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ListEntry.Dock")));
			this.ListEntry.Enabled = ((bool)(resources.GetObject("ListEntry.Enabled")));
			this.ListEntry.Font = ((System.Drawing.Font)(resources.GetObject("ListEntry.Font")));
			this.helpProvider1.SetHelpKeyword(this.ListEntry, resources.GetString("ListEntry.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.ListEntry, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("ListEntry.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.ListEntry, resources.GetString("ListEntry.HelpString"));
			this.ListEntry.HorizontalExtent = ((int)(resources.GetObject("ListEntry.HorizontalExtent")));
			this.ListEntry.HorizontalScrollbar = ((bool)(resources.GetObject("ListEntry.HorizontalScrollbar")));
			this.ListEntry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ListEntry.ImeMode")));
			this.ListEntry.IntegralHeight = ((bool)(resources.GetObject("ListEntry.IntegralHeight")));
			this.ListEntry.ItemHeight = ((int)(resources.GetObject("ListEntry.ItemHeight")));
			this.ListEntry.Location = ((System.Drawing.Point)(resources.GetObject("ListEntry.Location")));
			this.ListEntry.Name = "ListEntry";
			this.ListEntry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ListEntry.RightToLeft")));
			this.ListEntry.ScrollAlwaysVisible = ((bool)(resources.GetObject("ListEntry.ScrollAlwaysVisible")));
			this.helpProvider1.SetShowHelp(this.ListEntry, ((bool)(resources.GetObject("ListEntry.ShowHelp"))));
			this.ListEntry.Size = ((System.Drawing.Size)(resources.GetObject("ListEntry.Size")));
			this.ListEntry.TabIndex = ((int)(resources.GetObject("ListEntry.TabIndex")));
			this.ListEntry.Visible = ((bool)(resources.GetObject("ListEntry.Visible")));
			this.ListEntry.SelectedIndexChanged += new System.EventHandler(this.ListEntry_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.helpProvider1.SetHelpKeyword(this.label2, resources.GetString("label2.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this.label2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this.label2, resources.GetString("label2.HelpString"));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = resources.GetString("helpProvider1.HelpNamespace");
			// 
			// LoadFromCustomDictionary
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ListEntry);
			this.Controls.Add(this.BtnRemoveEntry);
			this.Controls.Add(this.BtnRemoveDNT);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.LblDictionaryEntry);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.BtnAddEntry);
			this.Controls.Add(this.BtnAddDNT);
			this.Controls.Add(this.LstDNT);
			this.Controls.Add(this.LstDictionaryEntries);
			this.Controls.Add(this.CmbDictionary);
			this.Controls.Add(this.LblDictionary);
			this.Controls.Add(this.CmbLanguage);
			this.Controls.Add(this.LblLanguage);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "LoadFromCustomDictionary";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.LoadFromCustomDictionary_Load);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Moves the selected source word into the DNT list. The item is read before RemoveAt
		/// because removing it first would change the selection. The button is enabled only while
		/// LstDictionaryEntries has a selection.
		/// </summary>
		private void BtnAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				LstDNT.Items.Add(LstDictionaryEntries.SelectedItem.ToString());
				LstDictionaryEntries.Items.RemoveAt(LstDictionaryEntries.SelectedIndex);
				enableDisableSave();
			}
			catch(Exception ex)
			{
				_DisplayError(ex.Message);
			}
		}

		/// <summary>
		/// Shows the message in a box whose caption is the localised WordMessage59 string, which
		/// every message box on this form uses.
		/// </summary>
		private void _DisplayError(string pMessage)
		{
			try
			{
				MessageBox.Show(pMessage,_TransLocalisation.GetResourceString ("WordMessage59"));
			}
			catch
			{
				MessageBox.Show(pMessage,_TransLocalisation.GetResourceString ("WordMessage59"));
			}
		}

		/// <summary>
		/// Returns true only when the list box has a selected item, which means SelectedIndex is 0
		/// or more.
		/// </summary>
		private bool _Validate(System.Windows.Forms.ListBox pListBox)
		{
			try
			{
				if(pListBox.SelectedIndex < 0)
					return false;
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Same move as BtnAdd_Click, but into ListEntry, whose words become dictionary drafts on
		/// save.
		/// </summary>
		private void BtnAddEntry_Click(object sender, System.EventArgs e)
		{
			
			ListEntry.Items.Add(LstDictionaryEntries.SelectedItem.ToString());
			LstDictionaryEntries.Items.RemoveAt(LstDictionaryEntries.SelectedIndex);
			enableDisableSave();
		}

		/// <summary>
		/// Returns the selected DNT word to the end of the source list. The button is enabled by
		/// LstDNT_SelectedIndexChanged.
		/// </summary>
		private void BtnRemoveDNT_Click(object sender, System.EventArgs e)
		{
			LstDictionaryEntries.Items.Add(LstDNT.SelectedItem.ToString());
			LstDNT.Items.RemoveAt(LstDNT.SelectedIndex);
			enableDisableSave();
		}

		private void BtnRemoveEntry_Click(object sender, System.EventArgs e)
		{
			LstDictionaryEntries.Items.Add(ListEntry.SelectedItem.ToString());
			ListEntry.Items.RemoveAt(ListEntry.SelectedIndex);
			enableDisableSave();
		}

		/// <summary>
		/// A language and a dictionary must both be selected. Otherwise a localised message is
		/// shown and nothing is written. Each DNT word is saved with "PNOUN" and the word itself as
		/// its second text value. Each draft goes into the dictionary named by CmbDictionary.Text.
		/// A failure on one word is reported and the loop moves on, and the form closes after both
		/// loops whatever their outcome.
		/// </summary>
		private void BtnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CmbLanguage.SelectedIndex >= 0)
				{
					// Turns the displayed language name into the culture id that both store calls
					// expect.
					string strLanguageCode=_TransLanguage.GetCultureInfoId(CmbLanguage.SelectedItem.ToString());
					if(CmbDictionary.SelectedIndex >= 0)
					{
						//make entry in dntlist  and dictionary table
						CDictionaryDNT objCDictDNT=new CDictionaryDNT();
						CDictionaryDrafts objCDS=new CDictionaryDrafts();
						for(int Count=0;Count<LstDNT.Items.Count;Count++)
						{
							try
							{
								objCDictDNT.CreateNewDNTEntry(_UserName,LstDNT.Items[Count].ToString(),"PNOUN",strLanguageCode,
									LstDNT.Items[Count].ToString(),"");
							}
							catch(CTransClientTDMEx exTDM)
							{
								// Error 3001 marks an existing DNT entry and gets a message for
								// that word. Other store errors are shown with their own text, and
								// the loop carries on with the next word.
								if(exTDM.ErrorNo==3001)
								{
									MessageBox.Show("\""+LstDNT.Items[Count].ToString()+"\" "+
										_TransLocalisation.GetResourceString ("WordMessage205"),_TransLocalisation.GetResourceString ("WordMessage59"));
								}
								else
								{
									Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,exTDM);
									MessageBox.Show("\""+LstDNT.Items[Count].ToString()+"\" "+exTDM.ErrorMessage,_TransLocalisation.GetResourceString ("WordMessage59"));
								}
							}
						}
						for(int Count=0;Count<ListEntry.Items.Count;Count++)
						{
							try
							{
								objCDS.CreateDEDraft(_UserName,ListEntry.Items[Count].ToString(),CTDMCommon.SourceApp.Word,CmbDictionary.Text.ToString(),strLanguageCode);
							}
							catch(CTransClientTDMEx exTDM)
							{
								// Error 2001 marks an existing draft. Other store errors are
								// shown in the same way.
								if(exTDM.ErrorNo==2001)
								{
									MessageBox.Show("\""+ListEntry.Items[Count].ToString()+"\" "+
										_TransLocalisation.GetResourceString ("WordMessage204"),_TransLocalisation.GetResourceString ("WordMessage59"));
								}
								else
								{
									Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,exTDM);
									MessageBox.Show("\""+ListEntry.Items[Count].ToString()+"\" "+exTDM.ErrorMessage,_TransLocalisation.GetResourceString ("WordMessage59"));
								}
							}
						}
						// Reached after every word has been tried, so any per-word errors have
						// already been shown by this point.
						this.Close();
					}
					else
					{
						MessageBox.Show(_TransLocalisation.GetResourceString ("WordMessage81"),_TransLocalisation.GetResourceString ("WordMessage59"));
					}
				}
				else
				{
					MessageBox.Show(_TransLocalisation.GetResourceString ("WordMessage82"),_TransLocalisation.GetResourceString ("WordMessage59"));
				}
			}
			catch(Exception ex)
			{
				// Catches failures outside the per-word handlers, for example in GetCultureInfoId
				// or the object constructors.
				Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,ex);
				MessageBox.Show(ex.Message,_TransLocalisation.GetResourceString ("WordMessage59"));
			}
		}
		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Replaces the HelpNamespace read from resources in InitializeComponent with WORDnew.chm
		/// under the directory returned by GetDirectoryNameFromRegistry.
		/// </summary>
		private void LoadFromCustomDictionary_Load(object sender, System.EventArgs e)
		{
			CmbDictionary.Items.Clear();
			helpProvider1.HelpNamespace=Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "/WORDnew.chm";
		}

		/// <summary>
		/// Replaces the source list with the lines of the given file. Any line starting with
		/// "#LID", in any letter case, is skipped. A NullReferenceException is logged and closes
		/// the reader without a message box. Any other exception is logged and shown to the user.
		/// </summary>
		public void DictionaryLoad(string pFileName)
		{
			StreamReader objStreamReader=null;
			try
			{
				objStreamReader=new StreamReader(pFileName);
				LstDictionaryEntries.Items.Clear();
				string strLine=objStreamReader.ReadLine();
				while(strLine != null || !strLine.Trim().Equals(""))
				{
					if(strLine != null)
					{
						if(!strLine.ToUpper().StartsWith("#LID"))
						{
							LstDictionaryEntries.Items.Add(strLine);
						}
					}
					strLine=objStreamReader.ReadLine();
				}
				objStreamReader.Close();
			}
			catch(NullReferenceException nullEx)
			{
				Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,nullEx);
				objStreamReader.Close();
			}
			catch(Exception ex)
			{
				Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,ex);
				MessageBox.Show(ex.Message,_TransLocalisation.GetResourceString ("WordMessage59"));
			}
		}

		/// <summary>
		/// Finds the Word custom dictionary whose name equals the selection and loads the file at
		/// its path joined to its name. If several dictionaries share that name, each is loaded in
		/// turn, and each load clears the list, so the last one loaded stays.
		/// </summary>
		private void CmbDictionary_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			foreach(Microsoft.Office.Interop.Word.Dictionary objCWD in ObjWordApplication.CustomDictionaries)
			{
				if(objCWD.Name.Equals(CmbDictionary.SelectedItem.ToString()))
				{
					DictionaryLoad(objCWD.Path + "\\" + objCWD.Name);
				}
			}
		}

		/// <summary>
		/// Maps a hex language-id string to a WdLanguageID member name, for example "0x040C" gives
		/// "wdFrench". The comparison is case-sensitive, so "0x040c" does not match and, like any
		/// unlisted id, falls back to "wdEnglishUK".
		/// </summary>
		private string _GetLanguage(string pLCID)
		{
			string strCultureInfo=null;
			try
			{
				if(pLCID.Equals("0x0809"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdEnglishUK.ToString();
				}
				else
					if(pLCID.Equals("0x040C"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdFrench.ToString();
				}
				else
					if(pLCID.Equals("0x0407"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdGerman.ToString();
				}
				else
					if(pLCID.Equals("0x0C0A"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdSpanish.ToString();
				}
				else
					if(pLCID.Equals("0x0410"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdItalian.ToString();
				}
				else
					if(pLCID.Equals("0x0816"))
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdPortuguese.ToString();
				}
				else
					if(pLCID=="0x0004")
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdSimplifiedChinese.ToString();
				}
				else
					if(pLCID=="0x7C04")
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdTraditionalChinese.ToString();
				}
				else
				{
					strCultureInfo=Microsoft.Office.Interop.Word.WdLanguageID.wdEnglishUK.ToString();
				}
			}
			catch(Exception ex)
			{
				Talnolia.Common.CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error ,ex);
				throw ex;
			}
			return strCultureInfo;
		}

		/// <summary>
		/// Lists a dictionary when its LanguageID name starts with the mapped name, compared in
		/// lower case. For French, "wdfrench" is the prefix tested. Dictionaries whose LanguageID
		/// is wdLanguageNone are offered for every language.
		/// </summary>
		private void CmbLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strLanguageCode=_TransLanguage.GetCultureInfoId(CmbLanguage.SelectedItem.ToString());
			string strLanguage=_GetLanguage(strLanguageCode);
			// Clears the old list first, so a dictionary that does not match the new language
			// cannot stay selectable.
			CmbDictionary.Items.Clear();
			foreach(Microsoft.Office.Interop.Word.Dictionary objCWD in ObjWordApplication.CustomDictionaries)
			{
				if(objCWD.LanguageID.ToString().ToLower().StartsWith(strLanguage.ToLower()) || objCWD.LanguageID.ToString().ToLower().StartsWith("wdlanguagenone"))
				{
					CmbDictionary.Items.Add(objCWD.Name);
				}
			}
		}

		/// <summary>
		/// Keeps both add buttons usable only while a source word is selected, since their handlers
		/// read SelectedItem.
		/// </summary>
		private void LstDictionaryEntries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(LstDictionaryEntries.SelectedItems.Count  > 0)
			{
				BtnAddDNT.Enabled=true;
				BtnAddEntry.Enabled=true;
			}
			else
			{
				BtnAddDNT.Enabled=false;
				BtnAddEntry.Enabled=false;
			}
		}

		/// <summary>
		/// Save is enabled while at least one pending list holds a word. Each move handler calls
		/// this after changing the lists.
		/// </summary>
		private void enableDisableSave()
		{
			if(LstDNT.Items.Count > 0  ||   ListEntry.Items.Count > 0)
			{
				BtnSave.Enabled=true;
			}
			else
			{
				BtnSave.Enabled=false;
			}
		}

		/// <summary>
		/// Enables the DNT remove button only while a DNT word is selected.
		/// </summary>
		private void LstDNT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(LstDNT.SelectedItems.Count  > 0)
			{
				BtnRemoveDNT.Enabled=true;
			}
			else
			{
				BtnRemoveDNT.Enabled=false;
			}
		}

		/// <summary>
		/// Enables the draft remove button only while a draft word is selected.
		/// </summary>
		private void ListEntry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ListEntry.SelectedItems.Count  > 0)
			{
				BtnRemoveEntry.Enabled=true;
			}
			else
			{
				BtnRemoveEntry.Enabled=false;
			}
		}
	}
}
