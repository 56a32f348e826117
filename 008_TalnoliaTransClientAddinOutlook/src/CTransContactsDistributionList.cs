/*
 * Shows the members of an Outlook distribution list in a data grid and lets the user set a
 * language for each contact, stored as the MAPI named properties "SourceLanguage" and
 * "SourceLanguageLCID". The constructor picks one of two layouts by member count; Load builds a
 * DataSet from the members, keeps an untouched copy for Reset and binds a working copy to the
 * grid. Each row carries a Type code ("0" contact, "1" nested list, "3" unresolved recipient) and
 * an IsExists flag, and these two decide which language cells are editable, what Apply changes and
 * what Save writes. Clicking a nested-list row opens another instance of this dialog for that
 * list, passing the entry IDs collected here so that items already listed by the opener are marked
 * as existing. The child's SameLanguage is then copied into the clicked row.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Redemption;
using System.Drawing;
using CMAPI;
using System.Diagnostics;


namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Modal dialog form; after it closes, callers read SameLanguage and SameLanguageFlag to learn
	/// whether every contact it wrote received the same language text.
	/// </summary>
	public class CTransContactsDistributionList : Form
	{
		#region Constructor, Destructor
		
		/// <summary>
		/// pParentItem holds entry IDs already shown by an opening dialog; members whose entry ID
		/// is in it are marked IsExists "1" and are not edited or saved here. Only the localisation
		/// and source-language settings of pTransClientUser are read; the stored user and add-in
		/// come from Connect.Addin.
		/// </summary>
		public CTransContactsDistributionList(Microsoft.Office.Interop.Outlook.DistListItem pDistListItem, ref CTransClientUser pTransClientUser, string[] pParentItem)
		{
			DisposedFlag = false;
			
			try
			{
				// A one-member list gets the small layout with only the grid, Save and Cancel, so
				// BtnReset, BtnApply, CmbApplyLanguage and the label stay null in that case.
				if(pDistListItem.MemberCount == 1)
				{
					InitializeComponentForSingleContact();
					_TransLanguagePair = new CTransLanguagePair(pTransClientUser.LocalisationLanguageId);
				}
				else
				{					
					// The DistributionList has more than one member. Show GUI for multiple contacts
					InitializeComponentForMultipleContacts();
					_TransLanguagePair = new CTransLanguagePair(pTransClientUser.LocalisationLanguageId);
									
					string lLocalisedSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(pTransClientUser.SourceLanguageForOutlook);
					string[] lSupportedTargetLanguages = _TransLanguagePair.GetTargetLanguageArray(lLocalisedSourceLanguage);
					// InitializeComponentForMultipleContacts leaves the combo sorted; switching
					// sorting off keeps the "undefined" entry first, followed by the target
					// languages in the order returned.
					CmbApplyLanguage.Sorted = false;
					CmbApplyLanguage.Items.Add(CTransOutlookUtils.GetResourceString("STR_UNDEFINED"));
					
					foreach(string lItem in lSupportedTargetLanguages)
					{
						CmbApplyLanguage.Items.Add(lItem);
					}
					
					// The SelectedIndexChanged handler is already attached, so this selection
					// enables BtnApply; the next line disables it again, leaving Apply available
					// only after the user picks an entry.
					CmbApplyLanguage.SelectedIndex = 0;
					BtnApply.Enabled = false;
				}
				
				// These fields are set only after the layout code has run; an exception in any
				// step above returns early and leaves them unset.
				_DistListItem = pDistListItem;
				_OutlookApplication  = pDistListItem.Application;
				_ParentItem = pParentItem;
				
				_TransOutlookAddin = Connect.Addin.TransOutlookAddin;
				_TransClientUser = Connect.Addin.TransClientUser;						
			}
			catch
			{
				return;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// DisposedFlag makes a second Dispose call do nothing, so components and the base form
			// are released at most once.
			if( !DisposedFlag)
			{		
				if( disposing && components != null )
				{
					components.Dispose();
				}
				base.Dispose( disposing );					
				DisposedFlag = true;		
			}
		}
		#endregion
		
		#region InitializeComponents
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransContactsDistributionList));
			this.GrdContacts = new System.Windows.Forms.DataGrid();
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnReset = new System.Windows.Forms.Button();
			this.BtnApply = new System.Windows.Forms.Button();
			this.LblAppplyLanguage = new System.Windows.Forms.Label();
			this.CmbApplyLanguage = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).BeginInit();
			this.SuspendLayout();
			// 
			// GrdContacts
			// 
			this.GrdContacts.AccessibleDescription = resources.GetString("GrdContacts.AccessibleDescription");
			this.GrdContacts.AccessibleName = resources.GetString("GrdContacts.AccessibleName");
			this.GrdContacts.AllowNavigation = false;
			this.GrdContacts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("GrdContacts.Anchor")));
			this.GrdContacts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GrdContacts.BackgroundImage")));
			this.GrdContacts.CaptionFont = ((System.Drawing.Font)(resources.GetObject("GrdContacts.CaptionFont")));
			this.GrdContacts.CaptionText = resources.GetString("GrdContacts.CaptionText");
			this.GrdContacts.CaptionVisible = false;
			this.GrdContacts.DataMember = "";
			this.GrdContacts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("GrdContacts.Dock")));
			this.GrdContacts.Enabled = ((bool)(resources.GetObject("GrdContacts.Enabled")));
			this.GrdContacts.Font = ((System.Drawing.Font)(resources.GetObject("GrdContacts.Font")));
			this.GrdContacts.GridLineColor = System.Drawing.SystemColors.WindowText;
			this.GrdContacts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.GrdContacts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("GrdContacts.ImeMode")));
			this.GrdContacts.Location = ((System.Drawing.Point)(resources.GetObject("GrdContacts.Location")));
			this.GrdContacts.Name = "GrdContacts";
			this.GrdContacts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("GrdContacts.RightToLeft")));
			this.GrdContacts.Size = ((System.Drawing.Size)(resources.GetObject("GrdContacts.Size")));
			this.GrdContacts.TabIndex = ((int)(resources.GetObject("GrdContacts.TabIndex")));
			this.GrdContacts.Visible = ((bool)(resources.GetObject("GrdContacts.Visible")));
			this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
			this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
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
			this.BtnSave.Image = ((System.Drawing.Image)(resources.GetObject("BtnSave.Image")));
			this.BtnSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnSave.ImageAlign")));
			this.BtnSave.ImageIndex = ((int)(resources.GetObject("BtnSave.ImageIndex")));
			this.BtnSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnSave.ImeMode")));
			this.BtnSave.Location = ((System.Drawing.Point)(resources.GetObject("BtnSave.Location")));
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnSave.RightToLeft")));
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
			this.BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("BtnCancel.Image")));
			this.BtnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.ImageAlign")));
			this.BtnCancel.ImageIndex = ((int)(resources.GetObject("BtnCancel.ImageIndex")));
			this.BtnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnCancel.ImeMode")));
			this.BtnCancel.Location = ((System.Drawing.Point)(resources.GetObject("BtnCancel.Location")));
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnCancel.RightToLeft")));
			this.BtnCancel.Size = ((System.Drawing.Size)(resources.GetObject("BtnCancel.Size")));
			this.BtnCancel.TabIndex = ((int)(resources.GetObject("BtnCancel.TabIndex")));
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.BtnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnCancel.TextAlign")));
			this.BtnCancel.Visible = ((bool)(resources.GetObject("BtnCancel.Visible")));
			// 
			// BtnReset
			// 
			this.BtnReset.AccessibleDescription = resources.GetString("BtnReset.AccessibleDescription");
			this.BtnReset.AccessibleName = resources.GetString("BtnReset.AccessibleName");
			this.BtnReset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnReset.Anchor")));
			this.BtnReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnReset.BackgroundImage")));
			this.BtnReset.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnReset.Dock")));
			this.BtnReset.Enabled = ((bool)(resources.GetObject("BtnReset.Enabled")));
			this.BtnReset.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnReset.FlatStyle")));
			this.BtnReset.Font = ((System.Drawing.Font)(resources.GetObject("BtnReset.Font")));
			this.BtnReset.Image = ((System.Drawing.Image)(resources.GetObject("BtnReset.Image")));
			this.BtnReset.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnReset.ImageAlign")));
			this.BtnReset.ImageIndex = ((int)(resources.GetObject("BtnReset.ImageIndex")));
			this.BtnReset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnReset.ImeMode")));
			this.BtnReset.Location = ((System.Drawing.Point)(resources.GetObject("BtnReset.Location")));
			this.BtnReset.Name = "BtnReset";
			this.BtnReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnReset.RightToLeft")));
			this.BtnReset.Size = ((System.Drawing.Size)(resources.GetObject("BtnReset.Size")));
			this.BtnReset.TabIndex = ((int)(resources.GetObject("BtnReset.TabIndex")));
			this.BtnReset.Text = resources.GetString("BtnReset.Text");
			this.BtnReset.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnReset.TextAlign")));
			this.BtnReset.Visible = ((bool)(resources.GetObject("BtnReset.Visible")));
			this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
			// 
			// BtnApply
			// 
			this.BtnApply.AccessibleDescription = resources.GetString("BtnApply.AccessibleDescription");
			this.BtnApply.AccessibleName = resources.GetString("BtnApply.AccessibleName");
			this.BtnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BtnApply.Anchor")));
			this.BtnApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnApply.BackgroundImage")));
			this.BtnApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BtnApply.Dock")));
			this.BtnApply.Enabled = ((bool)(resources.GetObject("BtnApply.Enabled")));
			this.BtnApply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("BtnApply.FlatStyle")));
			this.BtnApply.Font = ((System.Drawing.Font)(resources.GetObject("BtnApply.Font")));
			this.BtnApply.Image = ((System.Drawing.Image)(resources.GetObject("BtnApply.Image")));
			this.BtnApply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnApply.ImageAlign")));
			this.BtnApply.ImageIndex = ((int)(resources.GetObject("BtnApply.ImageIndex")));
			this.BtnApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BtnApply.ImeMode")));
			this.BtnApply.Location = ((System.Drawing.Point)(resources.GetObject("BtnApply.Location")));
			this.BtnApply.Name = "BtnApply";
			this.BtnApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BtnApply.RightToLeft")));
			this.BtnApply.Size = ((System.Drawing.Size)(resources.GetObject("BtnApply.Size")));
			this.BtnApply.TabIndex = ((int)(resources.GetObject("BtnApply.TabIndex")));
			this.BtnApply.Text = resources.GetString("BtnApply.Text");
			this.BtnApply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BtnApply.TextAlign")));
			this.BtnApply.Visible = ((bool)(resources.GetObject("BtnApply.Visible")));
			this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
			// 
			// LblAppplyLanguage
			// 
			this.LblAppplyLanguage.AccessibleDescription = resources.GetString("LblAppplyLanguage.AccessibleDescription");
			this.LblAppplyLanguage.AccessibleName = resources.GetString("LblAppplyLanguage.AccessibleName");
			this.LblAppplyLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("LblAppplyLanguage.Anchor")));
			this.LblAppplyLanguage.AutoSize = ((bool)(resources.GetObject("LblAppplyLanguage.AutoSize")));
			this.LblAppplyLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("LblAppplyLanguage.Dock")));
			this.LblAppplyLanguage.Enabled = ((bool)(resources.GetObject("LblAppplyLanguage.Enabled")));
			this.LblAppplyLanguage.Font = ((System.Drawing.Font)(resources.GetObject("LblAppplyLanguage.Font")));
			this.LblAppplyLanguage.Image = ((System.Drawing.Image)(resources.GetObject("LblAppplyLanguage.Image")));
			this.LblAppplyLanguage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblAppplyLanguage.ImageAlign")));
			this.LblAppplyLanguage.ImageIndex = ((int)(resources.GetObject("LblAppplyLanguage.ImageIndex")));
			this.LblAppplyLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("LblAppplyLanguage.ImeMode")));
			this.LblAppplyLanguage.Location = ((System.Drawing.Point)(resources.GetObject("LblAppplyLanguage.Location")));
			this.LblAppplyLanguage.Name = "LblAppplyLanguage";
			this.LblAppplyLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("LblAppplyLanguage.RightToLeft")));
			this.LblAppplyLanguage.Size = ((System.Drawing.Size)(resources.GetObject("LblAppplyLanguage.Size")));
			this.LblAppplyLanguage.TabIndex = ((int)(resources.GetObject("LblAppplyLanguage.TabIndex")));
			this.LblAppplyLanguage.Text = resources.GetString("LblAppplyLanguage.Text");
			this.LblAppplyLanguage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("LblAppplyLanguage.TextAlign")));
			this.LblAppplyLanguage.Visible = ((bool)(resources.GetObject("LblAppplyLanguage.Visible")));
			// 
			// CmbApplyLanguage
			// 
			this.CmbApplyLanguage.AccessibleDescription = resources.GetString("CmbApplyLanguage.AccessibleDescription");
			this.CmbApplyLanguage.AccessibleName = resources.GetString("CmbApplyLanguage.AccessibleName");
			this.CmbApplyLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CmbApplyLanguage.Anchor")));
			this.CmbApplyLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CmbApplyLanguage.BackgroundImage")));
			this.CmbApplyLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CmbApplyLanguage.Dock")));
			this.CmbApplyLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbApplyLanguage.Enabled = ((bool)(resources.GetObject("CmbApplyLanguage.Enabled")));
			this.CmbApplyLanguage.Font = ((System.Drawing.Font)(resources.GetObject("CmbApplyLanguage.Font")));
			this.CmbApplyLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CmbApplyLanguage.ImeMode")));
			this.CmbApplyLanguage.IntegralHeight = ((bool)(resources.GetObject("CmbApplyLanguage.IntegralHeight")));
			this.CmbApplyLanguage.ItemHeight = ((int)(resources.GetObject("CmbApplyLanguage.ItemHeight")));
			this.CmbApplyLanguage.Location = ((System.Drawing.Point)(resources.GetObject("CmbApplyLanguage.Location")));
			this.CmbApplyLanguage.MaxDropDownItems = ((int)(resources.GetObject("CmbApplyLanguage.MaxDropDownItems")));
			this.CmbApplyLanguage.MaxLength = ((int)(resources.GetObject("CmbApplyLanguage.MaxLength")));
			this.CmbApplyLanguage.Name = "CmbApplyLanguage";
			this.CmbApplyLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CmbApplyLanguage.RightToLeft")));
			this.CmbApplyLanguage.Size = ((System.Drawing.Size)(resources.GetObject("CmbApplyLanguage.Size")));
			this.CmbApplyLanguage.TabIndex = ((int)(resources.GetObject("CmbApplyLanguage.TabIndex")));
			this.CmbApplyLanguage.Text = resources.GetString("CmbApplyLanguage.Text");
			this.CmbApplyLanguage.Visible = ((bool)(resources.GetObject("CmbApplyLanguage.Visible")));
			this.CmbApplyLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbApplyLanguage_SelectedIndexChanged);
			// 
			// CTransContactsDistributionList
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.BtnApply);
			this.Controls.Add(this.LblAppplyLanguage);
			this.Controls.Add(this.CmbApplyLanguage);
			this.Controls.Add(this.BtnReset);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.GrdContacts);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "CTransContactsDistributionList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.CTransContactsDistributionList_Load);
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Initialize all components required to show the GUI when the DistributionList has multiple contacts.
		/// </summary>		
		private void InitializeComponentForMultipleContacts()
		{
			// Hand-written multi-member layout with fixed positions; only texts, the icon and the
			// start position come from the form's resources.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransContactsDistributionList));
			this.GrdContacts = new System.Windows.Forms.DataGrid();
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnReset = new System.Windows.Forms.Button();
			this.CmbApplyLanguage = new System.Windows.Forms.ComboBox();
			this.LblAppplyLanguage = new System.Windows.Forms.Label();
			this.BtnApply = new System.Windows.Forms.Button();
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
			this.GrdContacts.Location = new System.Drawing.Point(8, 24);
			this.GrdContacts.Name = "GrdContacts";
			this.GrdContacts.Size = new System.Drawing.Size(352, 120);
			this.GrdContacts.TabIndex = 0;
			this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
			this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
			// 
			// BtnSave
			// 
			this.BtnSave.Location = new System.Drawing.Point(180, 184);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.TabIndex = 5;
			this.BtnSave.Text = resources.GetString("BtnSave.Text");
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Location = new System.Drawing.Point(260, 184);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// BtnReset
			// 
			this.BtnReset.Location = new System.Drawing.Point(100, 184);
			this.BtnReset.Name = "BtnReset";
			this.BtnReset.TabIndex = 4;
			this.BtnReset.Text = resources.GetString("BtnReset.Text");
			this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
			// 
			// CmbApplyLanguage
			// 
			this.CmbApplyLanguage.Location = new System.Drawing.Point(232, 152);
			this.CmbApplyLanguage.Name = "CmbApplyLanguage";
			this.CmbApplyLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbApplyLanguage.Size = new System.Drawing.Size(112, 21);
			this.CmbApplyLanguage.TabIndex = 2;
			// This sorting is switched off again by the constructor before the combo is filled.
			this.CmbApplyLanguage.Sorted = true;
			// 
			// LblAppplyLanguage
			// 
			this.LblAppplyLanguage.Location = new System.Drawing.Point(8, 152);
			this.LblAppplyLanguage.Name = "LblAppplyLanguage";
			this.LblAppplyLanguage.Size = new System.Drawing.Size(208, 23);
			this.LblAppplyLanguage.Text = resources.GetString("LblAppplyLanguage.Text");
			// 
			// BtnApply
			// 
			this.BtnApply.Location = new System.Drawing.Point(352, 152);
			this.BtnApply.Name = "BtnApply";
			this.BtnApply.TabIndex = 3;
			this.BtnApply.Text = resources.GetString("BtnApply.Text");
			this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
			// 
			// CTransContactsDistributionList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(434, 215);
			this.Controls.Add(this.BtnApply);
			this.Controls.Add(this.LblAppplyLanguage);
			this.Controls.Add(this.CmbApplyLanguage);
			this.Controls.Add(this.BtnReset);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.GrdContacts);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransContactsDistributionList";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.CTransContactsDistributionList_Load);
			// Attached before the constructor sets SelectedIndex, which is why that assignment
			// raises the event once.
			this.CmbApplyLanguage.SelectedIndexChanged += new System.EventHandler(this.CmbApplyLanguage_SelectedIndexChanged);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CTransContactsDistributionList_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Initialize all components required to show the GUI when the DistributionList has only one contacts.
		/// </summary>
		private void InitializeComponentForSingleContact()
		{
			// Single-member layout: only the grid and the Save and Cancel buttons are created, so
			// any code touching the Apply or Reset controls must check them for null.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CTransContactsDistributionList));
			this.GrdContacts = new System.Windows.Forms.DataGrid();
			this.BtnSave = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			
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
			this.GrdContacts.Location = new System.Drawing.Point(8, 24);
			this.GrdContacts.Name = "GrdContacts";
			this.GrdContacts.Size = new System.Drawing.Size(352, 120);
			this.GrdContacts.TabIndex = 0;
			this.GrdContacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrdContacts_MouseDown);
			this.GrdContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GrdContacts_KeyPress);
			// 
			// BtnSave
			// 
			this.BtnSave.Location = new System.Drawing.Point(108, 160);
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.TabIndex = 1;
			this.BtnSave.Text = resources.GetString("BtnSave.Text");
			this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Location = new System.Drawing.Point(188, 160);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 2;
			this.BtnCancel.Text = resources.GetString("BtnCancel.Text");
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			
			// 
			// CTransContactsDistributionList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// Smaller client area than the multi-member layout, since there is no apply row.
			this.ClientSize = new System.Drawing.Size(370, 191);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.GrdContacts);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransContactsDistributionList";
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.CTransContactsDistributionList_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CTransContactsDistributionList_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		#region OnDistributionListLanguageChange
		
		/// <summary>
		/// Loads the Contacts DataSet into the datagrid
		// Sets the table style
		/// </summary>
		private void CTransContactsDistributionList_Load(object sender, System.EventArgs e)
		{
			// Any failure while loading is swallowed, leaving the dialog open with an empty or
			// partly styled grid.
			try
			{
				// Returns null when building fails; the grid is then left unbound.
				_InitialContactsDataSet = MakeContactsDataSet();
				
				if(_InitialContactsDataSet != null)
				{
					// The grid edits a copy, so _InitialContactsDataSet stays as loaded and
					// BtnReset can restore it.
					_ContactsDataSet = _InitialContactsDataSet.Copy();
					GrdContacts.SetDataBinding(_ContactsDataSet, "ContactsDataTable");
				}
			
				// The currency manager's list is the grid's DataView; switching off AllowNew and
				// AllowDelete stops the user from adding or removing rows.
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				((DataView)BindingManager.List).AllowNew = false;
				((DataView)BindingManager.List).AllowDelete = false;
				// The style maps to "ContactsDataTable", so it must match the table name used in
				// MakeContactsDataSet and in SetDataBinding.
				SetContactsTableStyle();
			}
			catch
			{
			
			}
		}
		
		/// <summary>
		/// Sets the data grid table style
		/// </summary>
		private void SetContactsTableStyle()
		{
			// Builds one table style that hides the three bookkeeping columns and shows FullName
			// as read-only and Language as an editable combo column; exceptions go to the caller.
			try
			{
				CDataGridTextBoxColumn lContactItem, lContactType, lIsExists, lFullName;
				CDataGridComboBoxColumn lLanguage;
				DataGridTableStyle lTableStyle = new DataGridTableStyle();
				lTableStyle.MappingName = "ContactsDataTable";
				
				lLanguage = new CDataGridComboBoxColumn();
				// Sorting is switched off a few lines later, so the "undefined" entry stays first
				// in the column's list.
				lLanguage.ColumnComboBox.Sorted = true;
				
				string lLocalisedSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(_TransClientUser.SourceLanguageForOutlook);
				string[] lSupportedTargetLanguages = _TransLanguagePair.GetTargetLanguageArray(lLocalisedSourceLanguage);
				lLanguage.ColumnComboBox.Sorted = false;
				lLanguage.ColumnComboBox.Items.Add(CTransOutlookUtils.GetResourceString("STR_UNDEFINED"));
				
				foreach(string lItem in lSupportedTargetLanguages)
				{
					lLanguage.ColumnComboBox.Items.Add(lItem);
				}
				// The column raises this event for a row so that _lLanguage_ComboBoxEnable can
				// switch its combo on or off from that row's Type and IsExists.
				lLanguage.ComboBoxEnable  += new ComboBoxColumnCellEventHandler(_lLanguage_ComboBoxEnable);

				lContactItem = new CDataGridTextBoxColumn();
				lContactType = new CDataGridTextBoxColumn();
				lIsExists = new CDataGridTextBoxColumn();
				lFullName = new CDataGridTextBoxColumn();

				lContactItem.MappingName = "ContactItem";
				lContactItem.HeaderText = "ContactItem";
				lContactItem.Alignment = HorizontalAlignment.Left;
				// Width 0 hides the column while keeping the stored object available to code
				// through the row.
				lContactItem.Width = 0;
				lContactItem.ReadOnly = true;
				lContactItem.TextBox.Enabled = false;
				lTableStyle.GridColumnStyles.Add(lContactItem);

				lContactType.MappingName = "Type";
				lContactType.HeaderText = "Type";
				lContactType.Alignment = HorizontalAlignment.Left;
				lContactType.Width = 0;
				lContactType.ReadOnly = true;
				lContactType.TextBox.Enabled = false;
				lTableStyle.GridColumnStyles.Add(lContactType);
			
				lIsExists.MappingName = "IsExists";
				lIsExists.HeaderText = "IsExists";
				lIsExists.Alignment = HorizontalAlignment.Left;
				lIsExists.Width = 0;
				lIsExists.ReadOnly = true;
				lIsExists.TextBox.Enabled = false;
				lTableStyle.GridColumnStyles.Add(lIsExists);
				
				lFullName.MappingName = "FullName";
				lFullName.HeaderText = CTransOutlookUtils.GetResourceString("CLANGUAGEPAIRNOTSUPPORTEDCONTACTSDLG_STR_FULLNAME");
				// Columns share the grid width minus the row header: with a 352-pixel grid and a
				// 35-pixel header, FullName gets 317*0.6=190.2, converted to 190, and Language
				// gets 317*0.3=95.1, converted to 95.
				lFullName.Width = System.Convert.ToInt32((GrdContacts.Width-GrdContacts.RowHeaderWidth)*0.6);
				lFullName.Alignment = HorizontalAlignment.Left;
				lFullName.NullText = "";
				lFullName.ReadOnly = true;
				lFullName.TextBox.Enabled = false;
				lTableStyle.GridColumnStyles.Add(lFullName);

				lLanguage.MappingName = "Language";
				lLanguage.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSSETLANGUAGEFORRECIPIENTS_STR_LANGUAGE");
				lLanguage.Width = System.Convert.ToInt32((GrdContacts.Width-GrdContacts.RowHeaderWidth)*0.3);
				lLanguage.Alignment = HorizontalAlignment.Left;
				lLanguage.NullText = "";
				// Language is the only editable column; whether a given row's cell can actually be
				// changed is decided by IsGreyedOut.
				lLanguage.ReadOnly = false;
				lLanguage.TextBox.Enabled = true;
				lTableStyle.GridColumnStyles.Add(lLanguage);
				
				GrdContacts.TableStyles.Add(lTableStyle);

			}
			catch(Exception lException)
			{
				throw(lException);
			}
		}
		
		/// <summary>
		/// Gets all Contact items of the distribution list and populates the DataSet
		/// </summary>
		private DataSet MakeContactsDataSet()
		{
			// Builds a one-table DataSet with one row per resolvable member, fills _ChildItem with
			// entry IDs for child dialogs and disables the editing controls when no row can be
			// edited. Returns null on any failure.
			SafeDistList lDistributionList = new SafeDistList();
			SafeRecipient lRecipient;
			string lRecipientEntryID;
			CContactItem lContactItem;
			Microsoft.Office.Interop.Outlook.DistListItem lChildDistributionList ;
			CItem lItem;
			DataSet lContactsDataSet;
			DataRow lRow;
			// Counts members whose rows cannot be edited: unresolved recipients, contacts already
			// listed by the opener, and nested lists.
			int _lFoundContacts = 0;
			int count = 0;
			
			DataColumn lCont, lType, lIsExists, lFullName, lLanguage;
			try
			{
				object lObj = new object();
								
				// Declare DataSet property variables.
				lContactsDataSet = new DataSet("ContactsDataSet");
				DataTable lContactsDataTable = new DataTable("ContactsDataTable");
				
				// Typed as object so the column can hold both contact wrappers and Outlook
				// distribution-list objects.
				lCont = new DataColumn("ContactItem", lObj.GetType());
				lType = new DataColumn("Type");
				lIsExists = new DataColumn("IsExists");
				lFullName = new DataColumn("FullName");
				lLanguage = new DataColumn("Language");
				
				lContactsDataTable.Columns.Add(lCont);
				lContactsDataTable.Columns.Add(lType);
				lContactsDataTable.Columns.Add(lIsExists);
				lContactsDataTable.Columns.Add(lFullName);
				lContactsDataTable.Columns.Add(lLanguage);
				
				// The Redemption wrapper supplies members through GetMember, as SafeRecipient
				// objects.
				lDistributionList.Item = _DistListItem;
				
				if(lDistributionList.MemberCount != 0)
				{
					// One slot per member plus room for this list's own entry ID after them; slots
					// not filled stay null and never match in ItemFoundInParentItems.
					_ChildItem = new string[lDistributionList.MemberCount + 2];
					// GetMember is called with 1-based indices, from 1 to MemberCount.
					for(int i=1; i<=lDistributionList.MemberCount; i++)
					{
						lRecipient = lDistributionList.GetMember(i);
						lRecipientEntryID = lRecipient.AddressEntry.ID;
						lItem = GetItemFromRecipientEntryID(lRecipientEntryID);
						
						// No item resolved from the recipient: the row keeps only the display
						// name, has Type "3" and is counted as non-editable.
						if(lItem == null)
						{
							lRow = lContactsDataTable.NewRow();
							lRow["ContactItem"] = System.DBNull.Value;
							lRow["Type"] = "3";
							lRow["IsExists"] = "0";
							lRow["FullName"] = lRecipient.Name;
							lRow["Language"] = "";
							lContactsDataTable.Rows.Add(lRow);
							_lFoundContacts ++;
						}
						else if(lItem is CContactItem)
						{
							lContactItem = (CContactItem)lItem;
							_ChildItem[count] = lContactItem.EntryID;
							count++;
							lRow = lContactsDataTable.NewRow();
							lRow["ContactItem"] = lContactItem;
							lRow["Type"] = "0";
							string lReciItemEntryID = lContactItem.EntryID;
							// A contact already listed by the opener is marked IsExists "1" and
							// counted, so its language cell is greyed out and Save skips it.
							if(ItemFoundInParentItems(_ParentItem, lReciItemEntryID) == true)
							{
								lRow["IsExists"] = "1";
								_lFoundContacts ++;
							}
							else
							{
								lRow["IsExists"] = "0";
							}
							lRow["FullName"] = lContactItem.FullName;
							// An empty or unreadable stored language is shown as the localised
							// "undefined" text.
							string lResult = GetLanguageFromContactItem(lContactItem);
							if(lResult == "")
							{
								lRow["Language"] = CTransOutlookUtils.GetResourceString("STR_UNDEFINED");
							}
							else
							{
								lRow["Language"] = lResult;
							}
							lContactsDataTable.Rows.Add(lRow);
						}
						else if(lItem.NETObject is Microsoft.Office.Interop.Outlook.DistListItem)
						{
							lChildDistributionList = (Microsoft.Office.Interop.Outlook.DistListItem)lItem.NETObject;
							_ChildItem[count] = lChildDistributionList.EntryID; 
							count++;
							lRow = lContactsDataTable.NewRow();

							lRow["ContactItem"] = lChildDistributionList;
							lRow["Type"] = "1";
							string lReciItemEntryID = lChildDistributionList.EntryID;
							if(ItemFoundInParentItems(_ParentItem, lReciItemEntryID) == true)
							{
								lRow["IsExists"] = "1";
							}
							else
							{
								lRow["IsExists"] = "0";
							}
							lRow["FullName"] = lChildDistributionList.DLName;
							lRow["Language"] = "";
							lContactsDataTable.Rows.Add(lRow);
							_lFoundContacts ++;
						}
					}
				// This list's own entry ID follows its members, so a child dialog opened from here
				// marks a row for this list as existing.
				_ChildItem[count] = _DistListItem.EntryID;
				}
				lContactsDataSet.Tables.Add(lContactsDataTable);
				// When every member was counted, nothing can be edited. Example: two members, one
				// unresolved and one contact already listed by the opener, gives 2 == 2, so all
				// buttons are disabled.
				if(lDistributionList.MemberCount == _lFoundContacts)
				{
					// These controls exist only in the multi-member layout, hence the null checks;
					// BtnSave exists in both layouts.
					if(CmbApplyLanguage != null)
					{
						CmbApplyLanguage.Enabled = false;
					}
					if(BtnApply != null)
					{
						BtnApply.Enabled = false;
					}
					if(BtnReset != null)
					{
						BtnReset.Enabled = false;
					}
					BtnSave.Enabled = false;
				}
				
				return lContactsDataSet;
			}
			catch
			{
				return null;
			}
		}
		
		/// <summary>
		/// Gets the value of the user defined field SourceLanguage from the given contact item
		/// </summary>
		private string GetLanguageFromContactItem(CContactItem pContactItem)
		{
			// Reads the "SourceLanguage" named property through the add-in's MAPI helper; a
			// missing property or any error gives an empty string, which MakeContactsDataSet shows
			// as "undefined".
			try
			{
				CMAPI.MAPIProperty lProperty;

				lProperty = _TransOutlookAddin.MAPI.FindProperty(pContactItem.MAPIOBJECT,
																 "SourceLanguage", false);
				
				if (lProperty == null)
				{
					return "";						
				}
				else
				{
				    return (System.String)lProperty.Value;
				}
			}
			catch
			{
				return "";
			}		
		}
		
		/// <summary>
		/// Sets the value of the user defined field SourceLanguage from the given contact item
		/// </summary>
		private bool SetLanguageForContactItem(CContactItem pContactItem, string pLanguage)
		{
			// Finds or creates both string properties, stores the language text and its culture ID
			// from _TransLanguagePair, then saves the contact. Returns false on any error, and
			// BtnSave does not check this result.
			try
			{
				CMAPI.MAPIProperty lSourceLanguageProperty, lSourceLanguageLCIDProperty;
				
				lSourceLanguageProperty = _TransOutlookAddin.MAPI.FindProperty(pContactItem.MAPIOBJECT,
														 "SourceLanguage", false);
				lSourceLanguageLCIDProperty = _TransOutlookAddin.MAPI.FindProperty(pContactItem.MAPIOBJECT,
														 "SourceLanguageLCID", false);
				
				if (lSourceLanguageProperty == null)
				{
					lSourceLanguageProperty =  _TransOutlookAddin.MAPI.CreateProperty(pContactItem.MAPIOBJECT,
																					"SourceLanguage", 
																					CMAPI.EPropertyType.STRING);
				}
				
				if (lSourceLanguageLCIDProperty == null)
				{
					lSourceLanguageLCIDProperty =  _TransOutlookAddin.MAPI.CreateProperty(pContactItem.MAPIOBJECT,
																					"SourceLanguageLCID", 
																					CMAPI.EPropertyType.STRING);
				}
				
				// The LCID property is set from the same text, so both properties always describe
				// the same language after a successful save.
				lSourceLanguageProperty.Value = pLanguage;
				lSourceLanguageLCIDProperty.Value = _TransLanguagePair.GetCultureInfoId(pLanguage);
				pContactItem.Save();
				
				return true;
			}
			catch
			{
				return false;
			}		
		}
		
		/// <summary>
		/// Gets the Contact Item of the recipient
		/// </summary>
		private CItem GetItemFromRecipientEntryID(string pAddressEntryID)
		{
			// Maps an address-entry ID to a contact entry ID and opens that item from the Outlook
			// session. Any failure, including an empty mapped ID, gives null, which
			// MakeContactsDataSet treats as an unresolved recipient.
			string lEntryID;
			
			CItem lContactItem = null;
			
			try
			{	
				try
				{
					lEntryID = CTransOutlookUtils.GetContactEntryID(pAddressEntryID);
				}
				catch
				{
					lEntryID = "";
				}
					
				if(lEntryID != "")
				{
					lContactItem = (CItem)Connect.Addin.Application.Session.GetItemFromID(lEntryID,null);
				}
			}
			catch
			{
			}
			
			return lContactItem;
		}
		
		/// <summary>
		/// Used to decide whether to enable or greyout a particular cell in the Language column
		/// </summary>
		private bool IsGreyedOut(int pRowNumber)
		{
			// Row indices come from the grid and so refer to DataView order; the enumerator is
			// walked to that position. An index past the end leaves both values null and gives
			// false.
			DataRowView RowView;
			string lContactType=null, lIsExists=null;

			try
			{				
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				System.Collections.IEnumerator myEnumerator = ((DataView)BindingManager.List).GetEnumerator();
				// Moves the enumerator onto the first row; it starts before the first element.
				myEnumerator.MoveNext();
				for(int x=0; x < ((DataView)BindingManager.List).Count; x++) 
				{
					RowView = (DataRowView)myEnumerator.Current;
					if(x == pRowNumber)
					{
						lContactType = RowView["Type"].ToString().Trim();
						lIsExists = RowView["IsExists"].ToString().Trim();
						break;
					}
					myEnumerator.MoveNext();
				}
		
				// Nested lists and unresolved recipients are never edited here, and neither are
				// contacts already listed by the opener.
				if(lContactType == "1" || lContactType == "3")
				{
					return true;
				}
				else if(lContactType == "0" && lIsExists =="1")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception lException)
			{
				throw(lException);
			}
			
		}
		
		/// <summary>
		/// To check whether the distribution list has subdistribution lists
		/// </summary>
		private bool IsNewdistributionList(int pRowNumber, out Microsoft.Office.Interop.Outlook.DistListItem pDistListItem)
		{
			// Returns true only for a nested-list row that the opener has not already listed,
			// handing back the list object stored in the hidden ContactItem column. Any error
			// gives false and null.
			DataRowView RowView = null;
			string lContactType=null, lIsExists=null;

			try
			{				
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				System.Collections.IEnumerator myEnumerator = ((DataView)BindingManager.List).GetEnumerator();
				myEnumerator.MoveNext();
				for(int x=0; x < ((DataView)BindingManager.List).Count; x++) 
				{
					RowView = (DataRowView)myEnumerator.Current;
					if(x == pRowNumber)
					{
						lContactType = RowView["Type"].ToString().Trim();
						lIsExists = RowView["IsExists"].ToString().Trim();
						break;
					}
					myEnumerator.MoveNext();
				}
		
				if(lContactType == "1" && lIsExists == "0")
				{
					pDistListItem = (Microsoft.Office.Interop.Outlook.DistListItem)RowView["ContactItem"];
					return true;
				}
				else
				{
					pDistListItem = null;
					return false;
				}
			}
			catch(Exception)
			{
				pDistListItem = null;
				return false;
			}
			
		}
		
		/// <summary>
		/// To check whether a particular item is found in the parent tree
		/// </summary>
		private bool ItemFoundInParentItems(string[] pParentItem, string pItem)
		{
			// Plain string comparison against each collected ID; a null array throws, and the
			// error is logged and treated as "not found".
			try
			{
				foreach(string x in pParentItem)
				{
					if(x == pItem)
					{
						return true;
					}
				}
				return false;
			}
			catch(Exception lexception)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,lexception);
				return false;
			}
		}

		#endregion

		#region Button and Control Events
		/// <summary>
		/// Clicking a row holding an unlisted nested list opens a child dialog for it. Clicks
		/// outside any row report Row -1 and are ignored.
		/// </summary>
		private void GrdContacts_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int RowNumber;
			Microsoft.Office.Interop.Outlook.DistListItem lChildDistributionList = null;
			try
			{
				DataGrid.HitTestInfo HitResult = GrdContacts.HitTest(e.X,e.Y);
				RowNumber = HitResult.Row;
				if(RowNumber != -1 && IsNewdistributionList(RowNumber,out lChildDistributionList)) 
				{					
					// An empty nested list only shows an information message.
					if(lChildDistributionList.MemberCount != 0)
					{
						// The child receives this dialog's collected entry IDs, so its members
						// already shown here are greyed out there.
						CTransContactsDistributionList cTrnaCDL = new CTransContactsDistributionList(lChildDistributionList,ref _TransClientUser,_ChildItem);
						cTrnaCDL.ShowDialog(this);
						// Read after the modal dialog closes; it stays empty if the child was
						// cancelled or its saved contacts got different languages.
						_LocalSameLanguage = cTrnaCDL.SameLanguage;
						SetDistributionListLanguage(RowNumber);
					}
					else
					{
						MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_MULTIPLECONTACTS_NOMEMBERS"),CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),MessageBoxButtons.OK,MessageBoxIcon.Information);
						
					}
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// PreProcess a keypress event
		/// </summary>
		private void GrdContacts_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only writes debug output, and only for the row at index 2.
			if (GrdContacts.CurrentRowIndex == 2)
			{
				Debug.WriteLine(e.KeyChar.ToString());
				Debug.WriteLine("key press");
			}
		}

		/// <summary>
		/// When a cell in the language column is to be enabled or greyed out is decided here
		/// </summary>
		private void _lLanguage_ComboBoxEnable(object sender, CDataGridEnableEventArgs e)
		{
			// Toggles the column's combo box from the row's editability; if IsGreyedOut throws,
			// the combo keeps its previous state.
			try
			{
				if(IsGreyedOut(e.RowNumber))
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = false;
				}
				else
				{
					((CDataGridComboBoxColumn)sender).ColumnComboBox.Enabled = true;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// When a cell in the language column is to be colored or not is decided here
		/// </summary>
		private void _lLanguage_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{
			// Non-editable rows are painted with the Save button's back colour; other rows get the
			// brush passed in.
			try
			{
				if(IsGreyedOut(e.RowNumber))
				{
					((CDataGridComboBoxColumn)sender).BackBrush = new SolidBrush(this.BtnSave.BackColor);
				}
				else
				{
					((CDataGridComboBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch
			{
				// Unable to color the text
			}
		}
		
		/// <summary>
		/// When a cell in the FullName column is to be colored or not is decided here
		/// </summary>
		private void _lFullName_CellColor(object sender, CDataGridEnableEventArgs e, Brush backBrush)
		{
			// Same colouring rule as the language column, applied to the FullName text column.
			try
			{
				if(IsGreyedOut(e.RowNumber))
				{
					((CDataGridTextBoxColumn)sender).BackBrush = new SolidBrush(this.BtnSave.BackColor);
				}
				else
				{
					((CDataGridTextBoxColumn)sender).BackBrush = backBrush;
				}
			}
			catch
			{
				// Unable to color the text
			}
		}

		/// <summary>
		/// On clicking the OK button, the values are stored
		/// </summary>
		private void BtnSave_Click(object sender, System.EventArgs e)
		{
			// Writes the edited language to every contact row with IsExists "0", records whether
			// they all got the same text, and closes. An exception leaves the dialog open.
			DataTable lDataTable=null;
			try
			{
				// The enumerator is not advanced inside the loop, so lDataTable ends as the first
				// table; with the single table added by MakeContactsDataSet this is
				// ContactsDataTable.
				System.Collections.IEnumerator myEnumDataTable = _ContactsDataSet.Tables.GetEnumerator();
				myEnumDataTable.MoveNext();
				
				for(int x=1; x<=  _ContactsDataSet.Tables.Count; x++) 
				{
					lDataTable = (DataTable)myEnumDataTable.Current;
				}

				DataRow lRow;
				// Walks the table's rows in stored order, not the grid view's order.
				myEnumDataTable = lDataTable.Rows.GetEnumerator();
				myEnumDataTable.MoveNext();
				CContactItem lContactItem;
				string lLanguageValue;
				bool lSameLanguageSet = false;
				
				for(int x=0; x < lDataTable.Rows.Count; x++) 
				{
					lRow = (DataRow)myEnumDataTable.Current;
					// Unresolved rows hold DBNull.Value, which is not null, so they pass this
					// check and, like nested-list rows, reach the else branch below.
					if(lRow["ContactItem"] != null)
					{
						if(lRow["ContactItem"] is CContactItem)
						{
							if(lRow["IsExists"].ToString() == "0")
							{
								lContactItem = (CContactItem)lRow["ContactItem"];
								lLanguageValue = lRow["Language"].ToString();
								SetLanguageForContactItem(lContactItem,lLanguageValue);
								// The first contact written sets SameLanguage; a later contact with
								// other text clears it. With two contacts both "German" it ends as "German".
								if(!lSameLanguageSet)
								{
									lSameLanguageSet = true;
									SameLanguage = lLanguageValue;
									SameLanguageFlag = true;
								}
								if(SameLanguage != lLanguageValue)
								{
									SameLanguage = "";
									SameLanguageFlag = false;
								}
							}
						}
						else
						{
							// A non-contact row clears SameLanguage when its Language differs, but
							// leaves SameLanguageFlag as it is. Before the first contact is
							// written, SameLanguage still holds its initial empty text, so an
							// empty Language on such a row changes nothing.
							if(SameLanguage != lRow["Language"].ToString())
							{
								SameLanguage = "";
							}
							
						}
					}
					myEnumDataTable.MoveNext();	
				}
				// Closing happens only after every row has been processed.
				Close();
			}
			catch
			{
				
			}
		}
		
		/// <summary>
		/// On clicking the Reset button, the operations done on the datagrid are reverted
		/// </summary>
		private void BtnReset_Click(object sender, System.EventArgs e)
		{
			// Discards all grid edits by binding a fresh copy of the initial data; edits already
			// saved to contacts are not undone.
			try
			{
				_ContactsDataSet = _InitialContactsDataSet.Copy();
				GrdContacts.SetDataBinding(_ContactsDataSet, "ContactsDataTable");
				
				// The new binding creates a new view, so adding rows has to be switched off again.
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				((DataView)BindingManager.List).AllowNew = false;
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// For a multiple contacts distribution list, the selected language is applied to all the 
		/// selected contacts in the datagrid
		/// </summary>
		private void BtnApply_Click(object sender, System.EventArgs e)
		{
			DataRowView RowView=null;
			string lType=null, lIsExists=null;

			try
			{	
				// Writes the combo's selected text into Language for every contact row not already
				// listed by the opener; changes stay in the working DataSet until Save.
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				System.Collections.IEnumerator myEnumerator = ((DataView)BindingManager.List).GetEnumerator();
				myEnumerator.MoveNext();
				for(int x=0; x < ((DataView)BindingManager.List).Count; x++) 
				{
					RowView = (DataRowView)myEnumerator.Current;
					lType = RowView["Type"].ToString().Trim();
					lIsExists = RowView["IsExists"].ToString().Trim();
					if(lType == "0" && lIsExists !="1")
					{
													
						// Choosing the first entry writes the localised "undefined" text, which
						// Save then stores as the contact's language.
						RowView["Language"] = CmbApplyLanguage.SelectedItem.ToString();
					}
					myEnumerator.MoveNext();
				}
				// Repaints the grid so the changed cells show at once.
				GrdContacts.Refresh();
			}
			catch
			{
				return;
			}
		}
		
		/// <summary>
		/// On clicking the Cancel button, the datagrid exits
		/// </summary>
		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				Close();
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// On Selecting any value of the Apply Language ComboBox
		/// </summary>
		private void CmbApplyLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Apply is enabled only after a selection change, so it can't be clicked before the
			// user picks a language.
			BtnApply.Enabled = true;
		}
		
		/// <summary>
		/// Only writes the pressed key to debug output.
		/// </summary>
		private void CTransContactsDistributionList_KeyPress(object sender, KeyPressEventArgs e)
		{
			Debug.WriteLine(e.KeyChar.ToString());
		}
		
		/// <summary>
		/// Once the list is closed, a single value is put to the "same language" attribute of the distribution list as to the 
		/// individual recipients
		/// </summary>
		private bool SetDistributionListLanguage(int pRowNumber)
		{
			// Copies the child dialog's common language into the Language cell of the nested-list
			// row at pRowNumber in view order. Returns true even when no row has that index, and
			// false only on an exception.
			try
			{
				DataRowView RowView;
				CurrencyManager BindingManager = (CurrencyManager)this.BindingContext[GrdContacts.DataSource, GrdContacts.DataMember];
				System.Collections.IEnumerator myEnumerator = ((DataView)BindingManager.List).GetEnumerator();
				myEnumerator.MoveNext();
			
				for(int x=0; x < ((DataView)BindingManager.List).Count; x++) 
				{
					RowView = (DataRowView)myEnumerator.Current;
					if(x == pRowNumber)
					{
						RowView["Language"] = _LocalSameLanguage;;
						break;
					}
					myEnumerator.MoveNext();
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion
		
		#region Variables
			
		/// <summary>
		/// Set once Dispose has run, so later calls skip the cleanup.
		/// </summary>
		private bool DisposedFlag;

		/// <summary>
		/// Entry IDs handed in by the opener; matching members are marked IsExists "1".
		/// </summary>
		private string[] _ParentItem;
		
		/// <summary>
		/// Entry IDs of this list's resolved members followed by the list's own ID, passed as the
		/// parent IDs to child dialogs.
		/// </summary>
		private string[] _ChildItem;
		
		CTransOutlookAddin _TransOutlookAddin;
		
		CTransClientUser _TransClientUser;
		
		CTransLanguagePair _TransLanguagePair;

		private Microsoft.Office.Interop.Outlook.DistListItem _DistListItem;
		
		private Microsoft.Office.Interop.Outlook.Application _OutlookApplication;
		
		/// <summary>
		/// Snapshot taken at load; only copies of it are bound to the grid.
		/// </summary>
		private DataSet _InitialContactsDataSet;
			
		/// <summary>
		/// Working copy bound to the grid and read by BtnSave.
		/// </summary>
		private DataSet _ContactsDataSet;
		
		private System.Windows.Forms.DataGrid GrdContacts;
		/// <summary>
		/// BtnReset, BtnApply, LblAppplyLanguage and CmbApplyLanguage stay null in the
		/// single-contact layout.
		/// </summary>
		public System.Windows.Forms.Button BtnSave;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnReset;
		private System.Windows.Forms.Button BtnApply;
		private System.Windows.Forms.Label LblAppplyLanguage;
		private System.Windows.Forms.ComboBox CmbApplyLanguage;
			
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Set true when the first contact is written and false when a later contact gets different
		/// text.
		/// </summary>
		public bool SameLanguageFlag;
		/// <summary>
		/// Common language of the contacts written by Save, or empty when they differed; read by
		/// the opener after ShowDialog.
		/// </summary>
		public string SameLanguage = "";
		/// <summary>
		/// Receives a child dialog's SameLanguage before it is written into the nested-list row.
		/// </summary>
		public string _LocalSameLanguage = "";		
				
		#endregion
	}
}
