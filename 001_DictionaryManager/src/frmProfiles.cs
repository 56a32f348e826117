/*
 * Lets the user pick one of their dictionary profiles and set which dictionaries it contains, and
 * in what order. Profiles come from CDictionaryProfile.GetProfiles for the current user's email
 * and fill lsvProfiles. Clicking a profile rebuilds lsvAvailable with seven built-in entries and
 * moves that profile's dictionaries into lsvPresent. The include, exclude and up/down buttons then
 * edit lsvPresent, and save writes it back through SaveProfile as a ';'-separated string.
 * _ProfileId, _ProfileName and _DictionaryIds are set when a profile is selected and read later by
 * save and by sub-dictionary editing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace DictionaryManager
{
	public class frmProfiles : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPreDictionary;
		private System.Windows.Forms.Label lblAvaDict;

		private System.Windows.Forms.Button btnDictExcludeAll;
		private System.Windows.Forms.Button btnDictIncludeAll;
		private System.Windows.Forms.Button btnDictExclude;
		private System.Windows.Forms.Button btnDictInclude;
		private System.Windows.Forms.ListView lsvPresent;
		private System.Windows.Forms.ListView lsvAvailable;
		public System.Windows.Forms.ColumnHeader DictionaryName;
		private System.Windows.Forms.ColumnHeader DictionaryDesc;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAddProfile;
		private System.Windows.Forms.Label lblProfile;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataSet dtsProfiles1;
		private System.Data.DataTable tblProfile;
		private System.Windows.Forms.Button btnEditProfile;
		private System.Windows.Forms.Button btnCloseManageProfile;
		private System.Windows.Forms.Button btnSaveProfile;

		private System.Data.DataTable _DataTable;
        private ColumnHeader PrDictionaryName;
        private ColumnHeader PrDictionaryDesc;
		private Button btnDown;
		private Button btnUp;
		/// <summary>
		/// Set by FirstTime and SecondTime to the lsvPresent item texts joined with no separator;
		/// frmProfiles_Load resets both to empty.
		/// </summary>
		private string strConcatinateFirstTime;
		private string strConcatinateSecondTime;
		private Label label1;
		private Label label2;
        private ToolTip toolTipProfile;
		private HelpProvider helpProvider1;
		/// <summary>
		/// Holds the selected profile's dictionary list, in the ';'-separated form that
		/// LoadAvailableDicationary parses and btnSaveProfile_Click builds.
		/// </summary>
		private string _DictionaryIds="";
		private string _ProfileId="";
		private string _ProfileName="";
		/// <summary>
		/// Built once per form instance from the registry directory; frmProfiles_HelpRequested
		/// opens a topic in this file.
		/// </summary>
		string helpfile = CTransRegistry.GetDirectoryNameFromRegistry() + @"\DMNew.chm";

        private ListView lsvProfiles;
        private ColumnHeader lsvColProfileName;
        private ColumnHeader lsvColDesc;
        private Label lblProfileHeader;

        private IContainer components;
        public frmProfiles()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Fills lsvProfiles with one row per profile: the name as text and the description as the
		/// second column. Each item's Tag packs P_Id, P_DictIds and P_GUID joined by '%', for
		/// example "12%1;4|X;%g". Every later reader splits the Tag on '%' and takes parts [0], [1]
		/// and [2].
		/// </summary>
		private void LoadProfiles()
		{
			try
			{
				CDictionaryProfile objCDictionaryProfile;
                objCDictionaryProfile = new CDictionaryProfile();
                dtsProfiles1 = objCDictionaryProfile.GetProfiles(CUserClientProperties.strEmailAddress.ToString());
                this._DataTable = new DataTable("Profile");

				this._DataTable = dtsProfiles1.Tables["Profile"];				
			
				// An empty table returns before lsvProfiles.Items.Clear, so any items already in
				// the list stay.
				if(this._DataTable.Rows.Count == 0)
					return ; 
				
                ListViewItem LvItems = null;
                lsvProfiles.Items.Clear();
				foreach(DataRow DataRow1 in this._DataTable.Rows)
				{
					LvItems = lsvProfiles.Items.Add(DataRow1["P_Name"].ToString());
                    LvItems.Tag = DataRow1["P_Id"].ToString() + "%" + DataRow1["P_DictIds"].ToString() + "%" + DataRow1["P_GUID"].ToString();
					LvItems.SubItems.Add(DataRow1["P_Description"].ToString());
				}				
			}
			catch(Exception Ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				MessageBox.Show(Ex.Message);
			}		
		}

        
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

		/// <summary>
		/// Builds every control, applies text and layout from the form's resources and wires each
		/// event handler below. lsvPresent, lsvAvailable and lsvProfiles are set to MultiSelect
		/// false, so each has at most one selected item.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProfiles));
            this.btnEditProfile = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnCloseManageProfile = new System.Windows.Forms.Button();
            this.btnSaveProfile = new System.Windows.Forms.Button();
            this.lblPreDictionary = new System.Windows.Forms.Label();
            this.lblAvaDict = new System.Windows.Forms.Label();
            this.btnDictExcludeAll = new System.Windows.Forms.Button();
            this.btnDictIncludeAll = new System.Windows.Forms.Button();
            this.btnDictExclude = new System.Windows.Forms.Button();
            this.btnDictInclude = new System.Windows.Forms.Button();
            this.lsvPresent = new System.Windows.Forms.ListView();
            this.PrDictionaryName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.PrDictionaryDesc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lsvAvailable = new System.Windows.Forms.ListView();
            this.DictionaryName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.DictionaryDesc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddProfile = new System.Windows.Forms.Button();
            this.lblProfile = new System.Windows.Forms.Label();
            this.dtsProfiles1 = new System.Data.DataSet();
            this.tblProfile = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.toolTipProfile = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblProfileHeader = new System.Windows.Forms.Label();
            this.lsvProfiles = new System.Windows.Forms.ListView();
            this.lsvColProfileName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lsvColDesc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.dtsProfiles1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblProfile)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEditProfile
            // 
            this.btnEditProfile.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnEditProfile, "btnEditProfile");
            this.btnEditProfile.Name = "btnEditProfile";
            this.helpProvider1.SetShowHelp(this.btnEditProfile, ((bool)(resources.GetObject("btnEditProfile.ShowHelp"))));
            this.btnEditProfile.UseVisualStyleBackColor = false;
            this.btnEditProfile.Click += new System.EventHandler(this.btnEditProfile_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.helpProvider1.SetShowHelp(this.btnDown, ((bool)(resources.GetObject("btnDown.ShowHelp"))));
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.helpProvider1.SetShowHelp(this.btnUp, ((bool)(resources.GetObject("btnUp.ShowHelp"))));
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnCloseManageProfile
            // 
            this.btnCloseManageProfile.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnCloseManageProfile, "btnCloseManageProfile");
            this.btnCloseManageProfile.Name = "btnCloseManageProfile";
            this.helpProvider1.SetShowHelp(this.btnCloseManageProfile, ((bool)(resources.GetObject("btnCloseManageProfile.ShowHelp"))));
            this.btnCloseManageProfile.UseVisualStyleBackColor = false;
            this.btnCloseManageProfile.Click += new System.EventHandler(this.btnCloseManageProfile_Click);
            // 
            // btnSaveProfile
            // 
            this.btnSaveProfile.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSaveProfile, "btnSaveProfile");
            this.btnSaveProfile.Name = "btnSaveProfile";
            this.helpProvider1.SetShowHelp(this.btnSaveProfile, ((bool)(resources.GetObject("btnSaveProfile.ShowHelp"))));
            this.btnSaveProfile.UseVisualStyleBackColor = false;
            this.btnSaveProfile.Click += new System.EventHandler(this.btnSaveProfile_Click);
            // 
            // lblPreDictionary
            // 
            resources.ApplyResources(this.lblPreDictionary, "lblPreDictionary");
            this.lblPreDictionary.Name = "lblPreDictionary";
            this.helpProvider1.SetShowHelp(this.lblPreDictionary, ((bool)(resources.GetObject("lblPreDictionary.ShowHelp"))));
            // 
            // lblAvaDict
            // 
            resources.ApplyResources(this.lblAvaDict, "lblAvaDict");
            this.lblAvaDict.Name = "lblAvaDict";
            this.helpProvider1.SetShowHelp(this.lblAvaDict, ((bool)(resources.GetObject("lblAvaDict.ShowHelp"))));
            // 
            // btnDictExcludeAll
            // 
            this.btnDictExcludeAll.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDictExcludeAll, "btnDictExcludeAll");
            this.btnDictExcludeAll.Name = "btnDictExcludeAll";
            this.helpProvider1.SetShowHelp(this.btnDictExcludeAll, ((bool)(resources.GetObject("btnDictExcludeAll.ShowHelp"))));
            this.btnDictExcludeAll.UseVisualStyleBackColor = false;
            this.btnDictExcludeAll.Click += new System.EventHandler(this.btnDictExcludeAll_Click);
            // 
            // btnDictIncludeAll
            // 
            this.btnDictIncludeAll.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDictIncludeAll, "btnDictIncludeAll");
            this.btnDictIncludeAll.Name = "btnDictIncludeAll";
            this.helpProvider1.SetShowHelp(this.btnDictIncludeAll, ((bool)(resources.GetObject("btnDictIncludeAll.ShowHelp"))));
            this.btnDictIncludeAll.UseVisualStyleBackColor = false;
            this.btnDictIncludeAll.Click += new System.EventHandler(this.btnDictIncludeAll_Click);
            // 
            // btnDictExclude
            // 
            this.btnDictExclude.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDictExclude, "btnDictExclude");
            this.btnDictExclude.Name = "btnDictExclude";
            this.helpProvider1.SetShowHelp(this.btnDictExclude, ((bool)(resources.GetObject("btnDictExclude.ShowHelp"))));
            this.btnDictExclude.UseVisualStyleBackColor = false;
            this.btnDictExclude.Click += new System.EventHandler(this.btnDictExclude_Click);
            // 
            // btnDictInclude
            // 
            this.btnDictInclude.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDictInclude, "btnDictInclude");
            this.btnDictInclude.Name = "btnDictInclude";
            this.helpProvider1.SetShowHelp(this.btnDictInclude, ((bool)(resources.GetObject("btnDictInclude.ShowHelp"))));
            this.btnDictInclude.UseVisualStyleBackColor = false;
            this.btnDictInclude.Click += new System.EventHandler(this.btnDictInclude_Click);
            // 
            // lsvPresent
            // 
            this.lsvPresent.BackColor = System.Drawing.Color.SeaShell;
            this.lsvPresent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PrDictionaryName,
            this.PrDictionaryDesc});
            resources.ApplyResources(this.lsvPresent, "lsvPresent");
            this.lsvPresent.ForeColor = System.Drawing.Color.DarkBlue;
            this.lsvPresent.FullRowSelect = true;
            this.lsvPresent.GridLines = true;
            this.lsvPresent.MultiSelect = false;
            this.lsvPresent.Name = "lsvPresent";
            this.helpProvider1.SetShowHelp(this.lsvPresent, ((bool)(resources.GetObject("lsvPresent.ShowHelp"))));
            this.lsvPresent.UseCompatibleStateImageBehavior = false;
            this.lsvPresent.View = System.Windows.Forms.View.Details;
            this.lsvPresent.DoubleClick += new System.EventHandler(this.lsvPresent_DoubleClick);
            this.lsvPresent.SelectedIndexChanged += new System.EventHandler(this.lsvPresent_SelectedIndexChanged);
            // 
            // PrDictionaryName
            // 
            resources.ApplyResources(this.PrDictionaryName, "PrDictionaryName");
            // 
            // PrDictionaryDesc
            // 
            resources.ApplyResources(this.PrDictionaryDesc, "PrDictionaryDesc");
            // 
            // lsvAvailable
            // 
            this.lsvAvailable.BackColor = System.Drawing.Color.SeaShell;
            this.lsvAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DictionaryName,
            this.DictionaryDesc});
            resources.ApplyResources(this.lsvAvailable, "lsvAvailable");
            this.lsvAvailable.ForeColor = System.Drawing.Color.DarkBlue;
            this.lsvAvailable.FullRowSelect = true;
            this.lsvAvailable.GridLines = true;
            this.lsvAvailable.MultiSelect = false;
            this.lsvAvailable.Name = "lsvAvailable";
            this.helpProvider1.SetShowHelp(this.lsvAvailable, ((bool)(resources.GetObject("lsvAvailable.ShowHelp"))));
            this.lsvAvailable.UseCompatibleStateImageBehavior = false;
            this.lsvAvailable.View = System.Windows.Forms.View.Details;
            this.lsvAvailable.DoubleClick += new System.EventHandler(this.lsvAvailable_DoubleClick);
            // 
            // DictionaryName
            // 
            resources.ApplyResources(this.DictionaryName, "DictionaryName");
            // 
            // DictionaryDesc
            // 
            resources.ApplyResources(this.DictionaryDesc, "DictionaryDesc");
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.helpProvider1.SetShowHelp(this.btnRemove, ((bool)(resources.GetObject("btnRemove.ShowHelp"))));
            // 
            // btnAddProfile
            // 
            this.btnAddProfile.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnAddProfile, "btnAddProfile");
            this.btnAddProfile.Name = "btnAddProfile";
            this.helpProvider1.SetShowHelp(this.btnAddProfile, ((bool)(resources.GetObject("btnAddProfile.ShowHelp"))));
            this.btnAddProfile.UseVisualStyleBackColor = false;
            this.btnAddProfile.Click += new System.EventHandler(this.btnAddProfile_Click);
            // 
            // lblProfile
            // 
            resources.ApplyResources(this.lblProfile, "lblProfile");
            this.lblProfile.Name = "lblProfile";
            this.helpProvider1.SetShowHelp(this.lblProfile, ((bool)(resources.GetObject("lblProfile.ShowHelp"))));
            // 
            // dtsProfiles1
            // 
            this.dtsProfiles1.DataSetName = "NewDataSet";
            this.dtsProfiles1.Locale = new System.Globalization.CultureInfo("en-GB");
            this.dtsProfiles1.Tables.AddRange(new System.Data.DataTable[] {
            this.tblProfile});
            // 
            // tblProfile
            // 
            this.tblProfile.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.tblProfile.TableName = "tblProfile";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Profile Name";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Description";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // lblProfileHeader
            // 
            resources.ApplyResources(this.lblProfileHeader, "lblProfileHeader");
            this.lblProfileHeader.Name = "lblProfileHeader";
            this.helpProvider1.SetShowHelp(this.lblProfileHeader, ((bool)(resources.GetObject("lblProfileHeader.ShowHelp"))));
            // 
            // lsvProfiles
            // 
            this.lsvProfiles.BackColor = System.Drawing.Color.SeaShell;
            this.lsvProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lsvColProfileName,
            this.lsvColDesc});
            this.lsvProfiles.ForeColor = System.Drawing.Color.DarkBlue;
            this.lsvProfiles.FullRowSelect = true;
            this.lsvProfiles.GridLines = true;
            this.lsvProfiles.HideSelection = false;
            resources.ApplyResources(this.lsvProfiles, "lsvProfiles");
            this.lsvProfiles.MultiSelect = false;
            this.lsvProfiles.Name = "lsvProfiles";
            this.helpProvider1.SetShowHelp(this.lsvProfiles, ((bool)(resources.GetObject("lsvProfiles.ShowHelp"))));
            this.lsvProfiles.UseCompatibleStateImageBehavior = false;
            this.lsvProfiles.View = System.Windows.Forms.View.Details;
            this.lsvProfiles.Click += new System.EventHandler(this.lsvProfiles_Click);
            // 
            // lsvColProfileName
            // 
            resources.ApplyResources(this.lsvColProfileName, "lsvColProfileName");
            // 
            // lsvColDesc
            // 
            resources.ApplyResources(this.lsvColDesc, "lsvColDesc");
            // 
            // frmProfiles
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lsvProfiles);
            this.Controls.Add(this.lblProfileHeader);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnEditProfile);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnCloseManageProfile);
            this.Controls.Add(this.btnSaveProfile);
            this.Controls.Add(this.lblPreDictionary);
            this.Controls.Add(this.lblAvaDict);
            this.Controls.Add(this.btnDictExcludeAll);
            this.Controls.Add(this.btnDictIncludeAll);
            this.Controls.Add(this.btnDictExclude);
            this.Controls.Add(this.btnDictInclude);
            this.Controls.Add(this.lsvPresent);
            this.Controls.Add(this.lsvAvailable);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddProfile);
            this.Controls.Add(this.lblProfile);
            this.Name = "frmProfiles";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmProfiles_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmProfiles_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmProfiles_KeyDown);
            this.Load += new System.EventHandler(this.frmProfiles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtsProfiles1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblProfile)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Opens frmAddNewProfile modally in add mode, with empty id, name and description. If the
		/// dialog reports ProfileChanged, lsvPresent is emptied and both the available list and the
		/// profile list are rebuilt, because the profile set may now differ.
		/// </summary>
		private void btnAddProfile_Click(object sender, System.EventArgs e)
		{
			try
			{
				CUserClientProperties.ProfileName=""; 
				frmAddNewProfile frmAddNewProfile1 = new frmAddNewProfile(false, "", "", "");
                frmAddNewProfile1.ShowDialog();				
				if(frmAddNewProfile1.ProfileChanged)
				{
					lsvPresent.Items.Clear();
					LoadAvailableDicationary("ALL");
					LoadProfiles();			
				}				
			}
			catch(Exception Ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				MessageBox.Show(Ex.Message);						
			}
		
		}

		/// <summary>
		/// Same flow as adding, but in edit mode. It passes the selected profile's id (Tag part 0),
		/// name and description (second column). It also refreshes _ProfileId, _ProfileName and
		/// _DictionaryIds from that item.
		/// </summary>
		private void btnEditProfile_Click(object sender, System.EventArgs e)
		{
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string _Tag = lsvProfiles.SelectedItems[0].Tag.ToString();
			_ProfileId =_Tag.Split('%')[0].ToString();
			_ProfileName = lsvProfiles.SelectedItems[0].Text.ToString();
			_DictionaryIds =_Tag.Split('%')[1].ToString();
			CUserClientProperties.ProfileName="";
			
			frmAddNewProfile frmAddNewProfile1 = new frmAddNewProfile(true, _ProfileId, _ProfileName, lsvProfiles.SelectedItems[0].SubItems[1].Text.ToString());
            frmAddNewProfile1.ShowDialog();
			
			if(frmAddNewProfile1.ProfileChanged)
			{
				lsvPresent.Items.Clear();
				LoadAvailableDicationary("ALL");
				LoadProfiles();			
			}

		
		}
		private void FirstTime()
		{
			strConcatinateFirstTime ="";
			for(int i=0;i<lsvPresent.Items.Count;i++)
			{
				strConcatinateFirstTime += lsvPresent.Items[i].Text.ToString();
			}
		}
		private void SecondTime()
		{
			strConcatinateSecondTime = "";
			for(int i=0;i<lsvPresent.Items.Count;i++)
			{
				strConcatinateSecondTime += lsvPresent.Items[i].Text.ToString();
			}
		
		}
		/// <summary>
		/// Turns lsvPresent into the stored string. The row whose upper-cased text equals resource
		/// TDMMessage105 becomes "1;". Every other row becomes Tag + "|" + third column + ";". For
		/// example, that row followed by Tag 4 with third column "X" gives "1;4|X;".
		/// </summary>
		private void btnSaveProfile_Click(object sender, System.EventArgs e)
		{			
			bool result = false;			
		
			// Starts at 1 so that a list without the TDMMessage105 row is also rejected by the
			// _Index check below.
			int _Index = 1;
			_DictionaryIds ="";
	
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			
			if(lsvPresent.Items.Count > 0 )
			{
				for(int i=0; i<lsvPresent.Items.Count;i++)
				{					
					if(lsvPresent.Items[i].Text.ToString().ToUpper() == frmDM.GetResourceString("TDMMessage105"))
					{
						_DictionaryIds = _DictionaryIds + "1" + ";";
						result = true;
						_Index = i;
					}					
					else
					{         
                        string sDictId = lsvPresent.Items[i].SubItems[2].Text;
                        _DictionaryIds = _DictionaryIds + lsvPresent.Items[i].Tag.ToString() + "|" + sDictId + ";";
					}		
				}
				if(_DictionaryIds != "")
				{
					// The TDMMessage105 row must be the first row. If it was found at any other
					// index, or not at all, TDMMessage60 is shown and nothing is saved.
					if(_Index != 0)
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage60"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					if(result)
					{
						SaveUserProfile(_DictionaryIds);
					}
					else
					{
						MessageBox.Show(frmDM.GetResourceString("TDMMessage61"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(frmDM.GetResourceString("TDMMessage62"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{ 
				MessageBox.Show(frmDM.GetResourceString("TDMMessage63"), frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Saves the string for _ProfileId. It then rewrites the middle part of the selected
		/// profile's Tag, so clicking the profile again shows the saved list without reloading from
		/// CDictionaryProfile. It depends on the caller having checked that a profile is selected.
		/// </summary>
		private void SaveUserProfile(string pDictionaryIds)
		{
			try
			{

                CDictionaryProfile objCDictionaryProfile;
                objCDictionaryProfile = new CDictionaryProfile();
					objCDictionaryProfile.SaveProfile(CUserClientProperties.strEmailAddress.ToString(),_ProfileId,pDictionaryIds);

				string _Tag = lsvProfiles.SelectedItems[0].Tag.ToString();
				string[] _Value;
				_Value = _Tag.Split('%');
				lsvProfiles.SelectedItems[0].Tag = _Value[0] + "%" + pDictionaryIds + "%" + _Value[2];
				MessageBox.Show(frmDM.GetResourceString("TDMMessage65"), frmDM.GetResourceString("TDMMessage89"),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			catch(Exception Ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				MessageBox.Show(Ex.Message);			
			}			
		}

        
		private void btnCloseManageProfile_Click(object sender, System.EventArgs e)
		{
			Close();		
		}
		/// <summary>
		/// Walks backwards so that RemoveAt does not shift items that are still to be checked.
		/// Every entry whose Tag string equals the id is removed. Tags here may be ints from the
		/// "ALL" build or strings from exclude; both compare through ToString.
		/// </summary>
		private void RemoveAvailableItem(string _lDictId)
		{
			for(int i = lsvAvailable.Items.Count - 1; i >= 0; i--)
			{
				if(_lDictId == lsvAvailable.Items[i].Tag.ToString())
				{
					lsvAvailable.Items.RemoveAt(i);
				}
			}
		}
		/// <summary>
		/// With "ALL", it rebuilds lsvAvailable from resources "1" to "7", each split on '|' into
		/// name and description, with an int Tag. Otherwise it parses a profile list into
		/// lsvPresent and removes each entry from lsvAvailable. It never refills lsvAvailable in
		/// that case, so "ALL" must run first.
		/// </summary>
		private void LoadAvailableDicationary(string pDictIds)
		{
			try
			{
				if(pDictIds == "ALL")
				{
					lsvAvailable.Items.Clear();
					string[] tmp;
					tmp = frmDM.GetResourceString("1").ToString().Split('|');
					ListViewItem lviDefault =  lsvAvailable.Items.Add(tmp[0]);
					lviDefault.Tag = 1;

					lviDefault.SubItems.Add(tmp[1]);					
							
					tmp = frmDM.GetResourceString("2").ToString().Split('|');
					ListViewItem lviMA =  lsvAvailable.Items.Add(tmp[0]);
					lviMA.Tag = 2;
					lviMA.SubItems.Add(tmp[1]);

					tmp = frmDM.GetResourceString("3").ToString().Split('|');
					ListViewItem lviTM =  lsvAvailable.Items.Add(tmp[0]);
					lviTM.Tag = 3;
					lviTM.SubItems.Add(tmp[1]);	

					tmp = frmDM.GetResourceString("4").ToString().Split('|');
					ListViewItem lviUD =  lsvAvailable.Items.Add(tmp[0]);
					lviUD.Tag = 4;
					lviUD.SubItems.Add(tmp[1]);

					tmp = frmDM.GetResourceString("5").ToString().Split('|');
					ListViewItem lviUDS =  lsvAvailable.Items.Add(tmp[0]);
					lviUDS.Tag = 5;
					lviUDS.SubItems.Add(tmp[1]);	

					tmp = frmDM.GetResourceString("6").ToString().Split('|');
					ListViewItem lviSSD =  lsvAvailable.Items.Add(tmp[0]);
					lviSSD.Tag = 6;
					lviSSD.SubItems.Add(tmp[1]);	

					tmp = frmDM.GetResourceString("7").ToString().Split('|');
					ListViewItem lviUTD =  lsvAvailable.Items.Add(tmp[0]);
					lviUTD.Tag = 7;
					lviUTD.SubItems.Add(tmp[1]);	
				}
				else
				{
					lsvPresent.Items.Clear();
					string[] _PDictionaryIds;
					
					_PDictionaryIds = pDictIds.Split(';');
					// Stops one short because the trailing ';' leaves an empty last element. For
					// example, "1;4|X;" splits to ["1", "4|X", ""], and only the first two are
					// processed.
					for(int i=0; i < _PDictionaryIds.Length-1; i++)
					{
						string[] tmp;
						string sDictId = "";
                        tmp = _PDictionaryIds[i].ToString().Split('|');
                        sDictId = tmp[0].ToString();
                        string[] tmpSub = frmDM.GetResourceString(sDictId).ToString().Split('|');
						ListViewItem listItem = lsvPresent.Items.Add(tmpSub[0]);
						listItem.SubItems.Add(tmpSub[1]);
						listItem.Tag = sDictId;
                        // Entry "1" gets no third column, which is why save matches it by text and
                        // the double-click handler skips it.
                        if (sDictId != "1")
                        {
                            // Keeps everything after the first '|', so "4|X|Y" gives "X|Y". If an
                            // entry has no '|', IndexOf returns -1, Substring(0) runs, and the
                            // whole entry is kept.
                            string sSD = _PDictionaryIds[i].ToString().Substring(_PDictionaryIds[i].ToString().IndexOf("|", 0) + 1);
                            listItem.SubItems.Add(sSD);
                        }

						RemoveAvailableItem(sDictId);

					}			
				}
			}
			catch(Exception Ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				MessageBox.Show(Ex.Message);						
			}
			
		}


		/// <summary>
		/// Moves every available entry to the end of lsvPresent and empties lsvAvailable.
		/// </summary>
		private void btnDictIncludeAll_Click(object sender, System.EventArgs e)
		{
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Walking backwards keeps the indices stable while removing items. Each item is
			// inserted at the same position, so they keep their available order.
			int nStart = lsvPresent.Items.Count;
			for( int i = lsvAvailable.Items.Count - 1; i >= 0; i-- ) 
			{
				ListViewItem listItem = lsvPresent.Items.Insert(nStart, lsvAvailable.Items[i].Text);
				listItem.SubItems.Add(lsvAvailable.Items[i].SubItems[1].Text);
				listItem.Tag = lsvAvailable.Items[i].Tag.ToString();
                // Fills the third column that btnSaveProfile_Click writes after the '|' and
                // lsvPresent_DoubleClick edits.
                string sSubDict = CTDMClientCommon.GetSubDictionaries(lsvAvailable.Items[i].Tag.ToString());
                listItem.SubItems.Add(sSubDict);
				lsvAvailable.Items[i].Remove();
			}		
		}

		/// <summary>
		/// With MultiSelect off, at most one item is moved. It is appended to lsvPresent with a
		/// third column from CTDMClientCommon.GetSubDictionaries.
		/// </summary>
		private void btnDictInclude_Click(object sender, System.EventArgs e)
		{
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if(lsvAvailable.SelectedItems.Count > 0 )
			{
                for (int i = 0; i < lsvAvailable.SelectedItems.Count; i++)
                {
                    ListViewItem listItem = lsvPresent.Items.Add(lsvAvailable.SelectedItems[i].Text);
                    listItem.SubItems.Add(lsvAvailable.SelectedItems[i].SubItems[1].Text);
                    listItem.Tag = lsvAvailable.SelectedItems[i].Tag.ToString();
                    string sSubDict = CTDMClientCommon.GetSubDictionaries(lsvAvailable.SelectedItems[i].Tag.ToString());
                    listItem.SubItems.Add(sSubDict);
                    lsvAvailable.SelectedItems[i].Remove();
                }			
			}
		}

		/// <summary>
		/// Moves the selected row back to lsvAvailable with only its name and description. Any
		/// edited third column is dropped, so including the row again takes fresh values from
		/// GetSubDictionaries.
		/// </summary>
		private void btnDictExclude_Click(object sender, System.EventArgs e)
		{
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if(lsvPresent.SelectedItems.Count > 0 )
			{
				for(int i=0; i<lsvPresent.SelectedItems.Count;i++)
				{
					ListViewItem listItem = lsvAvailable.Items.Add(lsvPresent.SelectedItems[i].Text);
					listItem.SubItems.Add(lsvPresent.SelectedItems[i].SubItems[1].Text);
					listItem.Tag = lsvPresent.SelectedItems[i].Tag.ToString();
					lsvPresent.SelectedItems[i].Remove();				
				}
			}
		}

		private void btnDictExcludeAll_Click(object sender, System.EventArgs e)
		{
			if(lsvProfiles.SelectedItems.Count == 0)
			{
				MessageBox.Show(frmDM.GetResourceString("TDMMessage59"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Stops at index 1, so the first row stays in lsvPresent. Because the loop walks
			// backwards and appends, rows return in reverse: [A, B, C] gives C then B in
			// lsvAvailable, and A stays.
			for( int i = lsvPresent.Items.Count - 1; i >= 1; i-- ) 
			{
				ListViewItem listItem = lsvAvailable.Items.Add(lsvPresent.Items[i].Text);
				listItem.SubItems.Add(lsvPresent.Items[i].SubItems[1].Text);
				listItem.Tag = lsvPresent.Items[i].Tag.ToString();
				lsvPresent.Items[i].Remove();
			}

		}

		private void frmProfiles_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			if(lsvPresent.SelectedItems.Count>0)
			{
				MoveListViewItem(ref lsvPresent, true);
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			if(lsvPresent.SelectedItems.Count>0)
			{
				MoveListViewItem(ref lsvPresent, false);
			}
		}

        /// <summary>
        /// Swaps the selected row with its neighbour by exchanging the text of each column and the
        /// Tag, rather than moving ListViewItem objects. It then selects the neighbour, which with
        /// MultiSelect off clears the original row.
        /// </summary>
        private void MoveListViewItem(ref System.Windows.Forms.ListView lv, bool moveUp)
        {
            string sTemp;
            int i = lv.SelectedItems[0].Index;
            String sTemp1;
            if (moveUp)
            {
                // Refuses to move from index 1 upward, so the first row is never displaced.
                if (i == 1) return;// we reached the top

                sTemp1 = lv.Items[i - 1].Tag.ToString();
                for (int j = 0; j < lv.Items[i].SubItems.Count; j++)
                {
                    sTemp = lv.Items[i - 1].SubItems[j].Text;
                    lv.Items[i - 1].SubItems[j].Text = lv.Items[i].SubItems[j].Text;
                    lv.Items[i].SubItems[j].Text = sTemp;
                }
                lv.Items[i - 1].Tag = lv.Items[i].Tag.ToString();
                lv.Items[i].Tag = sTemp1;

                lv.Items[i - 1].Selected = true;
                lv.Refresh();
                lv.Focus();
            }
            else
            {
                // A row already at the last index has nothing below it, so nothing changes.
                if (i == lv.Items.Count - 1) return;// we reached the bottom

                sTemp1 = lv.Items[i + 1].Tag.ToString();
                for (int j = 0; j < lv.Items[i].SubItems.Count; j++)
                {
                    sTemp = lv.Items[i + 1].SubItems[j].Text;
                    lv.Items[i + 1].SubItems[j].Text = lv.Items[i].SubItems[j].Text;
                    lv.Items[i].SubItems[j].Text = sTemp;
                }
                lv.Items[i + 1].Tag = lv.Items[i].Tag.ToString();
                lv.Items[i].Tag = sTemp1;

                lv.Items[i + 1].Selected = true;
                lv.Refresh();
                lv.Focus();
            }
        }

		/// <summary>
		/// Clears any selection of the first row. As a result, that row can never be excluded,
		/// moved or opened for editing by the handlers that act on SelectedItems.
		/// </summary>
		private void lsvPresent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				System.Collections.IList selectedIndices=this.lsvPresent.SelectedIndices; 

				if(selectedIndices.Count>0)
				{
					int index = (int)selectedIndices[0];
					if(index==0)
					{
						lsvPresent.Items[0].Focused=false; 
						lsvPresent.Items[0].Selected=false;					
					}
				}
			}
			catch(Exception Ex)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				MessageBox.Show(Ex.Message);						
			}
						
		}

		/// <summary>
		/// Opens frmSSubDict for the selected available entry's Tag. The dialog's result is not
		/// read back.
		/// </summary>
		private void lsvAvailable_DoubleClick(object sender, System.EventArgs e)
		{
			if(lsvAvailable.SelectedItems.Count == 0)
			{
				return;
			}
			string _DictId = lsvAvailable.SelectedItems[0].Tag.ToString();
			frmSSubDict frmSSubDict1 = new frmSSubDict(_DictId);
           frmSSubDict1.ShowDialog();
		}

		/// <summary>
		/// Edits the third column of the selected lsvPresent row through frmManageSSubDict. Entry
		/// "1" is skipped because it has no third column. A new value takes effect in storage only
		/// when the user saves.
		/// </summary>
		private void lsvPresent_DoubleClick(object sender, System.EventArgs e)
		{
			if(lsvPresent.SelectedItems.Count == 0)
			{
				return;
			}
			string _DictId = lsvPresent.SelectedItems[0].Tag.ToString();
			if(_DictId == "1")
			{
				return;
			}
            string sSSD = lsvPresent.SelectedItems[0].SubItems[2].Text;
            frmManageSSubDict frmSSubDict1 = new frmManageSSubDict(_ProfileName, _DictId, sSSD);
            if (frmSSubDict1.ShowDialog() == DialogResult.OK)
            {
                lsvPresent.SelectedItems[0].SubItems[2].Text = frmSSubDict1.ReturnVal;
            }

		}

		/// <summary>
		/// Loads the profile list and the full available list. lsvPresent stays empty until a
		/// profile is clicked.
		/// </summary>
		private void frmProfiles_Load(object sender, System.EventArgs e)
		{
			LoadProfiles();			
			LoadAvailableDicationary("ALL");
			strConcatinateFirstTime="";
			strConcatinateSecondTime="";
		}

		private void frmProfiles_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// Opens the fixed topic page in the help file built into helpfile.
		/// </summary>
		private void frmProfiles_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			System.Windows.Forms.HelpNavigator navigator = System.Windows.Forms.HelpNavigator.Topic;

			System.Windows.Forms.Help.ShowHelp(this, helpfile ,navigator, "Managing_Dictionary_Profiles.htm");

		}

        /// <summary>
        /// Reads the clicked profile's Tag into _ProfileId and _DictionaryIds, and its text into
        /// _ProfileName. It then runs "ALL" before the profile's own list, because the list branch
        /// only removes entries from lsvAvailable and would otherwise work on a stale set.
        /// </summary>
        private void lsvProfiles_Click(object sender, EventArgs e)
        {
            if (lsvProfiles.SelectedItems.Count == 0)
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage64"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string _Tag = lsvProfiles.SelectedItems[0].Tag.ToString();
            _ProfileId = _Tag.Split('%')[0].ToString();
            _ProfileName = lsvProfiles.SelectedItems[0].Text.ToString();
            _DictionaryIds = _Tag.Split('%')[1].ToString();
            LoadAvailableDicationary("ALL");
            LoadAvailableDicationary(_DictionaryIds);
        }
   }
}
