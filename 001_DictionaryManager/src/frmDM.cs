using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace DictionaryManager
{
	/// <summary>
	/// The Dictionary Manager's MDI main window. On load it makes the current user's dictionary files ready,
	/// fills CUserClientProperties and shows frmDictionary as its child. Its menus offer frmDictionary's jobs
	/// (home, refresh, print, upload, compile), the profiles, the drafts the add-ins collected, the password and
	/// the help dialogs. GetResourceString serves the string table DictionaryManager.TDMString to every form.
	/// </summary>
	public class frmDM : Form
	{
		/// <summary>The id frmDictionary passes to SetMenuForCompilation for the compile item.</summary>
		private const string CONST_MENU_COMPILE = "1";

		private static CTransLocalization _TransLocalization;

		private frmDictionary _Dictionary;
		private Form _Drafts;
		private ToolStripMenuItem mnuCompile;
		private ToolStripMenuItem mnuCompileStatus;

		public frmDM()
		{
			IsMdiContainer = true;
			Text = GetResourceString("DMTitle");
			Size = new Size(1024, 740);
			StartPosition = FormStartPosition.CenterScreen;
			mnuCompile = new ToolStripMenuItem(GetResourceString("DMMenuCompileDictionary"), null, mnuCompile_Click);
			mnuCompileStatus = new ToolStripMenuItem(GetResourceString("DMCompileNone")) { Enabled = false };
			ToolStripMenuItem mnuCompilation = new ToolStripMenuItem(GetResourceString("DMMenuCompilation"), null, mnuCompile, mnuCompileStatus);
			mnuCompilation.DropDownOpening += mnuCompilation_DropDownOpening;
			ToolStripMenuItem mnuWindow = new ToolStripMenuItem(GetResourceString("DMMenuWindow"), null,
				new ToolStripMenuItem(GetResourceString("DMMenuCascade"), null, delegate { LayoutMdi(MdiLayout.Cascade); }));
			MainMenuStrip = new MenuStrip { MdiWindowListItem = mnuWindow };
			MainMenuStrip.Items.AddRange(new ToolStripItem[] {
				new ToolStripMenuItem(GetResourceString("DMMenuFile"), null,
					new ToolStripMenuItem(GetResourceString("DMMenuHome"), null, delegate { _Dictionary.GotoHome(); }),
					new ToolStripMenuItem(GetResourceString("DMMenuRefresh"), null, delegate { _Dictionary.RefreshEntries(); }, Keys.F5),
					new ToolStripMenuItem(GetResourceString("DMMenuPrint"), null, delegate { _Dictionary.PrintEntries(); }, Keys.Control | Keys.P),
					new ToolStripMenuItem(GetResourceString("DMMenuUpload"), null, delegate { _Dictionary.ShowUpload(); }),
					new ToolStripSeparator(),
					new ToolStripMenuItem(GetResourceString("DMMenuExit"), null, delegate { Close(); })),
				new ToolStripMenuItem(GetResourceString("DMMenuTools"), null,
					new ToolStripMenuItem(GetResourceString("DMMenuDrafts"), null, mnuDrafts_Click),
					new ToolStripMenuItem(GetResourceString("DMMenuProfiles"), null, delegate { new frmProfiles().ShowDialog(this); }),
					new ToolStripMenuItem(GetResourceString("DMMenuChangePassword"), null, delegate { new frmChangePassword().ShowDialog(this); })),
				mnuCompilation,
				mnuWindow,
				new ToolStripMenuItem(GetResourceString("DMMenuHelp"), null,
					new ToolStripMenuItem(GetResourceString("DMMenuSearchHelp"), null, delegate { new frmSearchTermHelp().ShowDialog(this); }),
					new ToolStripMenuItem(GetResourceString("DMMenuLangBarHelp"), null, delegate { new frmLangBarHelp().ShowDialog(this); }),
					new ToolStripMenuItem(GetResourceString("DMMenuLegend"), null, delegate { new frmLegend().ShowDialog(this); })) });
			Controls.Add(MainMenuStrip);
			Load += frmDM_Load;
		}

		/// <summary>A text of the string table DictionaryManager.TDMString, in the localisation language.</summary>
		public static string GetResourceString(string pKey)
		{
			if (_TransLocalization == null)
			{
				CTransLocalization objLocalization = new CTransLocalization();
				objLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
				objLocalization.LoadResourceStrings("DictionaryManager.TDMString");
				_TransLocalization = objLocalization;
			}
			return _TransLocalization.GetResourceString(pKey);
		}

		/// <summary>The dictionary window shown in this main window.</summary>
		public frmDictionary Dictionary
		{
			get { return _Dictionary; }
		}

		/// <summary>Enables or disables a compilation menu item; "1" is the compile item.</summary>
		public void SetMenuForCompilation(string pMenu, bool pEnabled)
		{
			if (pMenu == CONST_MENU_COMPILE)
			{
				mnuCompile.Enabled = pEnabled;
				ShowCompilationStatus();
			}
		}

		/// <summary>
		/// Makes the dictionary files of the user pEmailAddress ready (re-encrypted once, created with the first
		/// source language of the settings when missing), loads the user's settings and shows the dictionary.
		/// </summary>
		public void OpenDictionary(string pEmailAddress)
		{
			CTDMFileHandler.UpgradeDictionaryEncryption(pEmailAddress);
			CTDMFileHandler.CreateUSD(pEmailAddress, CTDMClientCommon.GetSourceLanguages()[0]);
			CUserClientProperties.Load(pEmailAddress);
			Text = GetResourceString("DMTitle") + " - " + pEmailAddress;
			_Dictionary = new frmDictionary();
			_Dictionary.MdiParent = this;
			_Dictionary.Show();
		}

		/// <summary>Shows the drafts (ctlDraft) in a child window of their own, made once.</summary>
		public void ShowDrafts()
		{
			if (_Drafts == null || _Drafts.IsDisposed)
			{
				ctlDraft objDraft = new ctlDraft();
				objDraft.Dock = DockStyle.Fill;
				_Drafts = new Form();
				_Drafts.Text = GetResourceString("DMMenuDrafts").Replace("&", "");
				_Drafts.Size = objDraft.Size + new Size(16, 40);
				_Drafts.Controls.Add(objDraft);
				_Drafts.MdiParent = this;
				objDraft.InitHandler();
				objDraft.FillGrid();
			}
			_Drafts.Show();
			_Drafts.Activate();
		}

		private void frmDM_Load(object sender, EventArgs e)
		{
			try
			{
				string strEmailAddress = new CTransClientUser().EmailAddress;
				if (strEmailAddress == "")
				{
					MessageBox.Show(GetResourceString("DMNoUser"), GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					Close();
					return;
				}
				OpenDictionary(strEmailAddress);
			}
			catch (Exception objEx)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, objEx);
				MessageBox.Show(objEx.Message, GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		private void mnuCompile_Click(object sender, EventArgs e)
		{
			_Dictionary.GetDictionaryForCompile();
		}

		private void mnuDrafts_Click(object sender, EventArgs e)
		{
			try
			{
				ShowDrafts();
			}
			catch (Exception objEx)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, objEx);
				MessageBox.Show(objEx.Message, GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mnuCompilation_DropDownOpening(object sender, EventArgs e)
		{
			ShowCompilationStatus();
		}

		/// <summary>Shows the state of the last compilation request, from the compilation log, in the compilation menu.</summary>
		public void ShowCompilationStatus()
		{
			string strStatus = GetResourceString("DMCompileNone");
			try
			{
				DataSet objLogs = new CDictionaryCompile().GetCLogs(CUserClientProperties.strEmailAddress);
				if (objLogs.Tables.Contains("CLog") && objLogs.Tables["CLog"].Rows.Count > 0)
				{
					DataTable objLog = objLogs.Tables["CLog"];
					DataRow objLast = objLog.Rows[objLog.Rows.Count - 1];
					strStatus = GetResourceString("DMCompileStatus").Replace("$$DT$$", objLast["L_DT"].ToString()).Replace("$$STATUS$$", objLast["L_StatusDesc"].ToString());
				}
			}
			catch (Exception objEx)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, objEx);
			}
			mnuCompileStatus.Text = strStatus;
		}
	}
}
