/*
 * Picking a language lists the Proof folder's .dic files that fit it, and picking one of those
 * lists its words. The buttons move the selected words between that list and the two target lists,
 * and Save stores each target word for the chosen language, then closes with OK. _TransLanguage
 * shows the language names and maps the chosen name back to a culture id, both when listing
 * dictionaries and when saving. _UserName is the account every entry is stored under.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Outlook's "Load from custom dictionary": the words of an Office custom dictionary (the
	/// *.dic files of the user's Proof folder, which Outlook's spelling checker shares with Word)
	/// go to the user's do-not-translate list or to the dictionary drafts. As in the Word
	/// add-in's dialog, a dictionary is offered for the chosen language when its "#LID" line
	/// names that language or when it has none.
	/// </summary>
	public class LoadFromCustomDictionary : System.Windows.Forms.Form
	{
		private Label LblLanguage;
		private ComboBox CmbLanguage;
		private Label LblDictionary;
		private ComboBox CmbDictionary;
		private Label LblDictionaryEntry;
		private ListBox LstDictionaryEntries;
		private Button BtnAddDNT;
		private Button BtnAddEntry;
		private Button BtnRemove;
		private Label LblDNT;
		private ListBox LstDNT;
		private Label LblEntry;
		private ListBox ListEntry;
		private Button BtnSave;
		private Button BtnCancel;
		/// <summary>
		/// Kept as a field because Place applies each control's resources and BtnSave_Click reads
		/// its message strings from it.
		/// </summary>
		private System.ComponentModel.ComponentResourceManager resources;
		private CTransLanguagePair _TransLanguage;
		private string _UserName;

		public LoadFromCustomDictionary(CTransClientUser pTransClientUser)
		{
			_TransLanguage = new CTransLanguagePair(pTransClientUser.LocalisationLanguageId);
			_UserName = pTransClientUser.EmailAddress;
			InitializeComponent();
			CmbLanguage.Items.AddRange(_TransLanguage.GetSourceLanguageArray());
		}

		/// <summary>
		/// The folder of the Office custom dictionaries.
		/// </summary>
		public static string ProofFolder
		{
			// Rebuilt on every read from the user's application-data folder, so it follows the
			// current Windows user.
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Microsoft", "Proof")); }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadFromCustomDictionary));
			this.LblLanguage = new Label();
			this.CmbLanguage = new ComboBox();
			this.LblDictionary = new Label();
			this.CmbDictionary = new ComboBox();
			this.LblDictionaryEntry = new Label();
			this.LstDictionaryEntries = new ListBox();
			this.BtnAddDNT = new Button();
			this.BtnAddEntry = new Button();
			this.BtnRemove = new Button();
			this.LblDNT = new Label();
			this.LstDNT = new ListBox();
			this.LblEntry = new Label();
			this.ListEntry = new ListBox();
			this.BtnSave = new Button();
			this.BtnCancel = new Button();
			this.SuspendLayout();
			Place(this.LblLanguage, "LblLanguage", 12, 15, 120, 20);
			Place(this.CmbLanguage, "CmbLanguage", 135, 12, 200, 21);
			Place(this.LblDictionary, "LblDictionary", 12, 42, 120, 20);
			Place(this.CmbDictionary, "CmbDictionary", 135, 39, 200, 21);
			Place(this.LblDictionaryEntry, "LblDictionaryEntry", 12, 72, 200, 16);
			Place(this.LstDictionaryEntries, "LstDictionaryEntries", 12, 90, 200, 212);
			Place(this.BtnAddDNT, "BtnAddDNT", 222, 120, 90, 23);
			Place(this.BtnAddEntry, "BtnAddEntry", 222, 210, 90, 23);
			Place(this.BtnRemove, "BtnRemove", 222, 279, 90, 23);
			Place(this.LblDNT, "LblDNT", 322, 72, 200, 16);
			Place(this.LstDNT, "LstDNT", 322, 90, 200, 95);
			Place(this.LblEntry, "LblEntry", 322, 190, 200, 16);
			Place(this.ListEntry, "ListEntry", 322, 207, 200, 95);
			Place(this.BtnSave, "BtnSave", 366, 314, 75, 23);
			Place(this.BtnCancel, "BtnCancel", 447, 314, 75, 23);
			this.CmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbLanguage.Sorted = true;
			this.CmbLanguage.SelectedIndexChanged += new EventHandler(this.CmbLanguage_SelectedIndexChanged);
			this.CmbDictionary.DropDownStyle = ComboBoxStyle.DropDownList;
			this.CmbDictionary.SelectedIndexChanged += new EventHandler(this.CmbDictionary_SelectedIndexChanged);
			this.LstDictionaryEntries.SelectionMode = SelectionMode.MultiExtended;
			this.LstDictionaryEntries.Sorted = true;
			this.BtnAddDNT.Click += new EventHandler(this.BtnAddDNT_Click);
			this.BtnAddEntry.Click += new EventHandler(this.BtnAddEntry_Click);
			this.BtnRemove.Click += new EventHandler(this.BtnRemove_Click);
			this.BtnSave.Click += new EventHandler(this.BtnSave_Click);
			this.BtnCancel.DialogResult = DialogResult.Cancel;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new Size(534, 349);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadFromCustomDictionary";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		private void Place(Control pControl, string pName, int pX, int pY, int pWidth, int pHeight)
		{
			pControl.Name = pName;
			pControl.Location = new Point(pX, pY);
			pControl.Size = new Size(pWidth, pHeight);
			// The tab order follows the order of the Place calls: LblLanguage gets 0, CmbLanguage
			// 1, and so on. ApplyResources runs last, so resource values win over the coded
			// position, size and text.
			pControl.TabIndex = this.Controls.Count;
			this.Controls.Add(pControl);
			resources.ApplyResources(pControl, pName);
		}
		#endregion

		/// <summary>
		/// The culture id a dictionary file names in its "#LID nnnn" line, or "" when it names none.
		/// </summary>
		public static string GetDictionaryLanguage(string pFileName)
		{
			// The whole file is read. The first "#LID" line with a positive decimal number
			// decides, and "#lid" also matches because of ToUpper. A "#LID" line that does not
			// parse is skipped and the search goes on.
			foreach (string tLine in File.ReadAllLines(pFileName))
			{
				if (tLine.ToUpper().StartsWith("#LID"))
				{
					int tLCID;
					if (int.TryParse(tLine.Substring(4).Trim(), out tLCID) && tLCID > 0)
					{
						return "0x" + tLCID.ToString("X4");
					}
				}
			}
			return "";
		}

		private void CmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				string tLanguage = _TransLanguage.GetCultureInfoId(CmbLanguage.SelectedItem.ToString());
				// Both lists are cleared before the folder check, so a missing Proof folder leaves
				// them empty rather than showing the previous language's files. Words already
				// moved to the DNT and entry lists stay, and Save stores them under the new
				// language.
				CmbDictionary.Items.Clear();
				LstDictionaryEntries.Items.Clear();
				if (!Directory.Exists(ProofFolder))
				{
					return;
				}
				foreach (string tFile in Directory.GetFiles(ProofFolder, "*.dic"))
				{
					string tDictionaryLanguage = GetDictionaryLanguage(tFile);
					if (tDictionaryLanguage == "" || string.Compare(tDictionaryLanguage, tLanguage, true) == 0)
					{
						CmbDictionary.Items.Add(Path.GetFileName(tFile));
					}
				}
			}
			catch (Exception ex)
			{
				// Failures here are only logged; the user sees no message.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		/// <summary>
		/// Lists the dictionary's words; the "#LID" line and blank lines are not words.
		/// </summary>
		private void CmbDictionary_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				LstDictionaryEntries.Items.Clear();
				foreach (string tLine in File.ReadAllLines(Path.Combine(ProofFolder, CmbDictionary.SelectedItem.ToString())))
				{
					string tWord = tLine.Trim();
					// A word already in either target list is not listed again, so switching
					// dictionaries cannot duplicate it. The match is exact and case-sensitive.
					if (tWord != "" && !tWord.ToUpper().StartsWith("#LID") && !LstDNT.Items.Contains(tWord) && !ListEntry.Items.Contains(tWord))
					{
						LstDictionaryEntries.Items.Add(tWord);
					}
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}

		private void MoveWords(ListBox pFrom, ListBox pTo)
		{
			// The selection is copied first, because removing items from pFrom changes
			// SelectedItems while the loop runs.
			object[] tWords = new object[pFrom.SelectedItems.Count];
			pFrom.SelectedItems.CopyTo(tWords, 0);
			foreach (object tWord in tWords)
			{
				pFrom.Items.Remove(tWord);
				// Words going back to LstDictionaryEntries are re-sorted, since that list is
				// Sorted. The target lists keep the order in which words arrived.
				pTo.Items.Add(tWord);
			}
		}

		private void BtnAddDNT_Click(object sender, EventArgs e)
		{
			MoveWords(LstDictionaryEntries, LstDNT);
		}

		private void BtnAddEntry_Click(object sender, EventArgs e)
		{
			MoveWords(LstDictionaryEntries, ListEntry);
		}

		private void BtnRemove_Click(object sender, EventArgs e)
		{
			MoveWords(LstDNT, LstDictionaryEntries);
			MoveWords(ListEntry, LstDictionaryEntries);
		}

		/// <summary>
		/// Words already in the do-not-translate list (3001) or in the drafts (2001) are named and
		/// left; the others are stored for the chosen language.
		/// </summary>
		private void BtnSave_Click(object sender, EventArgs e)
		{
			try
			{
				if (CmbLanguage.SelectedIndex < 0)
				{
					MessageBox.Show(this, resources.GetString("MSG_NO_LANGUAGE"), this.Text);
					return;
				}
				if (CmbDictionary.SelectedIndex < 0)
				{
					MessageBox.Show(this, resources.GetString("MSG_NO_DICTIONARY"), this.Text);
					return;
				}
				string tLanguage = _TransLanguage.GetCultureInfoId(CmbLanguage.SelectedItem.ToString());
				CDictionaryDNT tDNT = new CDictionaryDNT();
				foreach (object tWord in LstDNT.Items)
				{
					try
					{
						// Each word is stored on its own. Error 3001 names the word and the loop
						// goes on. Other CTransClientTDMEx errors skip the word without a message.
						// Any other exception jumps to the outer catch and leaves the dialog open;
						// calls already made for earlier words are not undone here.
						tDNT.CreateNewDNTEntry(_UserName, tWord.ToString(), "PNOUN", tLanguage, tWord.ToString(), "");
					}
					catch (CTransClientTDMEx ex)
					{
						if (ex.ErrorNo == 3001)
						{
							MessageBox.Show(this, "\"" + tWord + "\" " + resources.GetString("MSG_ALREADY_DNT"), this.Text);
						}
					}
				}
				CDictionaryDrafts tDrafts = new CDictionaryDrafts();
				foreach (object tWord in ListEntry.Items)
				{
					try
					{
						// The dictionary's file name (CmbDictionary.Text) is stored with each
						// draft.
						tDrafts.CreateDEDraft(_UserName, tWord.ToString(), CTDMCommon.SourceApp.Windows_Outlook, CmbDictionary.Text, tLanguage);
					}
					catch (CTransClientTDMEx ex)
					{
						if (ex.ErrorNo == 2001)
						{
							MessageBox.Show(this, "\"" + tWord + "\" " + resources.GetString("MSG_ALREADY_DRAFT"), this.Text);
						}
					}
				}
				// Reached only after both loops finish; otherwise the dialog stays open.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				MessageBox.Show(this, ex.Message, this.Text);
			}
		}
	}
}
