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
		private MenuItem mnuCompile;
		private MenuItem mnuCompileStatus;

		public frmDM()
		{
			IsMdiContainer = true;
			Text = GetResourceString("DMTitle");
			Size = new Size(1024, 740);
			StartPosition = FormStartPosition.CenterScreen;
			mnuCompile = new MenuItem(GetResourceString("DMMenuCompileDictionary"), mnuCompile_Click);
			mnuCompileStatus = new MenuItem("") { Enabled = false };
			MenuItem mnuCompilation = new MenuItem(GetResourceString("DMMenuCompilation"), new MenuItem[] { mnuCompile, mnuCompileStatus });
			mnuCompilation.Popup += mnuCompilation_Popup;
			Menu = new MainMenu(new MenuItem[] {
				new MenuItem(GetResourceString("DMMenuFile"), new MenuItem[] {
					new MenuItem(GetResourceString("DMMenuHome"), delegate { _Dictionary.GotoHome(); }),
					new MenuItem(GetResourceString("DMMenuRefresh"), delegate { _Dictionary.RefreshEntries(); }, Shortcut.F5),
					new MenuItem(GetResourceString("DMMenuPrint"), delegate { _Dictionary.PrintEntries(); }, Shortcut.CtrlP),
					new MenuItem(GetResourceString("DMMenuUpload"), delegate { _Dictionary.ShowUpload(); }),
					new MenuItem("-"),
					new MenuItem(GetResourceString("DMMenuExit"), delegate { Close(); }) }),
				new MenuItem(GetResourceString("DMMenuTools"), new MenuItem[] {
					new MenuItem(GetResourceString("DMMenuDrafts"), mnuDrafts_Click),
					new MenuItem(GetResourceString("DMMenuProfiles"), delegate { new frmProfiles().ShowDialog(this); }),
					new MenuItem(GetResourceString("DMMenuChangePassword"), delegate { new frmChangePassword().ShowDialog(this); }) }),
				mnuCompilation,
				new MenuItem(GetResourceString("DMMenuWindow"), new MenuItem[] {
					new MenuItem(GetResourceString("DMMenuCascade"), delegate { LayoutMdi(MdiLayout.Cascade); }) }) { MdiList = true },
				new MenuItem(GetResourceString("DMMenuHelp"), new MenuItem[] {
					new MenuItem(GetResourceString("DMMenuSearchHelp"), delegate { new frmSearchTermHelp().ShowDialog(this); }),
					new MenuItem(GetResourceString("DMMenuLangBarHelp"), delegate { new frmLangBarHelp().ShowDialog(this); }),
					new MenuItem(GetResourceString("DMMenuLegend"), delegate { new frmLegend().ShowDialog(this); }) }) });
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

		/// <summary>Shows the state of the last compilation request from the compilation log.</summary>
		private void mnuCompilation_Popup(object sender, EventArgs e)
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
