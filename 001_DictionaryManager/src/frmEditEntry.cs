/*
 * Windows Forms dialog for editing one dictionary entry: a source term plus up to four
 * translations, each on its own tab. The constructor gets the entry as XML from
 * CDictionaryEntry.GetEditEntry. It fills the source control and definition grid from
 * /Entry/Source and each target control from /Entry/Targets/Target, storing each target's Id in
 * its tab's Tag, then re-adds only the tabs for languages other than the source. On save it
 * validates every visible tab, then builds one <NewEntries> XML batch in the shared _sb, with
 * CreateNewDictionaryEntry appending one Entry element per source or target, and sends it through
 * UpdateSourceAndTargetEntries. Static CUserClientProperties values carry the source definitions
 * between the constructor, the definition dialog and the save.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml;

using Talnolia.TransClient.TDM;
using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	public class frmEditEntry : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tbNounEdit;
		private System.Windows.Forms.TabPage tbpNounFrench;
		private System.Windows.Forms.TabPage tbpNounItalian;
		private System.Windows.Forms.TabPage tbpNounGerman;
		private System.Windows.Forms.TabPage tbpNounSpanish;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.Button button11;
		private ctlTBasic ctlTBasicENGEdit;
		private ctlTBasic ctlTBasicFRAEdit;
		private ctlTBasic ctlTBasicITAEdit;
		private ctlTBasic ctlTBasicGEREdit;
		private ctlTBasic ctlTBasicSPAEdit;
		private string m_POS;
        private ctlBasic ctlBasicSource;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button btnSaveEditDict;
		private System.Windows.Forms.Button btnCloseEditDict;
		private System.Windows.Forms.Button btnDeleteEditDict;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds all five tab pages in designer order (English, French, Italian, German, Spanish),
		/// so pages removed from tbNounEdit can be re-added; ShowHideTabs indexes it by that order.
		/// </summary>
		private System.Windows.Forms.Control[] arrTControl;
		private System.Windows.Forms.TabPage tbpNounEnglish;
		private CTransDataGrid objTransGrid_old;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private System.Windows.Forms.DataGridBoolColumn dataGridBoolColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Data.DataSet dataSet1;
		private System.Data.DataTable tblDef;
		private System.Data.DataColumn Default;
		private System.Data.DataColumn dataColumn1;
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Semicolon-separated upper-case list of target languages set by PrepareTargetLanguages;
		/// null until then, and still null if the source language is not one of the five.
		/// </summary>
		private string strTLang;
        private Talnolia.TransClient.TDM.CDictionaryEntry _CDictionaryEntry;
		private Talnolia.TransClient.Common.CTransLanguagePair _objLanguagePair;
		/// <summary>
		/// Batch XML under construction during a save; CreateNewDictionaryEntry appends to it, so
		/// it must be created before that method runs.
		/// </summary>
		private StringBuilder _sb;
		/// <summary>
		/// Receives the long definition when the definition dialog ends with OK; the save reads
		/// CUserClientProperties.strSourceLongDef instead.
		/// </summary>
		private string strEditDictLongDef = "";
		private Talnolia.TransClient.Common.CTransClientUser _TransClientUser = new Talnolia.TransClient.Common.CTransClientUser();
		/// <summary>
		/// Source id from the constructor; CreateNewDictionaryEntry splits it on '.', and the
		/// deletion check joins it with a target's tab Tag.
		/// </summary>
		private string strSourceMapId = "";
		private ctlLangBarDE ctlLangBarDE1;
		private ctlLangBarFR ctlLangBarFR1;
		private ctlLangBarIT ctlLangBarIT1;
		private ctlLangBarES ctlLangBarES1;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Position among the visible tabs of the page that failed validation, handed to
		/// SetTabFocus.
		/// </summary>
		private int _indexTabFocus = 0;

		/// <summary>
		/// pSourceId becomes strSourceMapId, and both ids go to GetEditEntry with the user's email
		/// and source LCID. XML errors are shown in a message box and construction carries on with
		/// whatever fields were already set.
		/// </summary>
		public frmEditEntry(string pSourceId,string pTargetIds)
		{
			InitializeComponent();

			strSourceMapId = pSourceId;

			ctlBasicSource.EntryMode = 1;

            Talnolia.TransClient.TDM.CDictionaryEntry objTDM = new Talnolia.TransClient.TDM.CDictionaryEntry();
            string strQuery = objTDM.GetEditEntry(CUserClientProperties.strEmailAddress, CUserClientProperties.strSourceLanguageLCID, pSourceId,pTargetIds);

			try
			{
				XmlDocument myXmlDoc = new XmlDocument();
				// With no resolver, DTDs or external entities in the returned XML are not fetched.
				myXmlDoc.XmlResolver = null;
				myXmlDoc.LoadXml(strQuery);

				string strXPath = "/Entry/Source";
				string strXPath1 = "/Entry/Targets/Target";

				// Source children are read by position: 0 base form, 1 part of speech, 2
				// one-letter gender code, 3 short definition, 4 long definition; a missing Source
				// node leaves myNode null and the catch shows the error.
				XmlNode myNode = myXmlDoc.SelectSingleNode(strXPath);
				ctlBasicSource.SourceLanguage = CUserClientProperties.strSourceLanguage;
				ctlBasicSource.BaseForm = myNode.ChildNodes[0].InnerText;
				ctlBasicSource.POS = myNode.ChildNodes[1].InnerText;
				// SetGender runs before Gender is assigned, and the letter maps to a word: M gives
				// Masculine, F Feminine, U Undefined, anything else empty; GetFirstLetter turns
				// the word back into a letter on save.
				ctlBasicSource.SetGender();
				if (myNode.ChildNodes[2].InnerText == "M")
				{
					ctlBasicSource.Gender = "Masculine";
				}
				else if (myNode.ChildNodes[2].InnerText == "F")
				{
					ctlBasicSource.Gender = "Feminine";
				}
				else if (myNode.ChildNodes[2].InnerText == "U")
				{
					ctlBasicSource.Gender = "Undefined";
				}
				else
				{
					ctlBasicSource.Gender = "";
				}

				// Every target control gets its LCID string and the source part of speech, whether
				// or not the XML holds a translation for it; these strings match the cases of the
				// target switch below.
				ctlTBasicENGEdit.TargetLanguage = "0x0809";
				ctlTBasicENGEdit.POS = myNode.ChildNodes[1].InnerText;
				ctlTBasicFRAEdit.TargetLanguage = "0x040C";
				ctlTBasicFRAEdit.POS = myNode.ChildNodes[1].InnerText;
				ctlTBasicGEREdit.TargetLanguage = "0x0407";
				ctlTBasicGEREdit.POS = myNode.ChildNodes[1].InnerText;
				ctlTBasicITAEdit.TargetLanguage = "0x0410";
				ctlTBasicITAEdit.POS = myNode.ChildNodes[1].InnerText;
				ctlTBasicSPAEdit.TargetLanguage = "0x0C0A";
				ctlTBasicSPAEdit.POS = myNode.ChildNodes[1].InnerText;
				// Now to disable the adding of new rows to the table
				CurrencyManager cm = (CurrencyManager)this.BindingContext[dataGrid1.DataSource];
				((DataView)cm.List).AllowNew = true;
				// AllowNew is switched on so AddNew can create the definition row when the table
				// is empty, then new rows and deletes are locked, so the row that cell (0,1)
				// addresses stays in place.
				if (((DataView)cm.List).Count == 0)
				{
					((DataView)cm.List).AddNew();
				}

				((DataView)cm.List).AllowNew = false;
				((DataView)cm.List).AllowDelete = false;

				DataGridCell myDataGridCell;
				myDataGridCell = new DataGridCell(0,1);
				// Row 0, column 1 is the Short Definition column; column 0 is the read-only
				// Default flag.
				dataGrid1[myDataGridCell] = myNode.ChildNodes[3].InnerText;
				
				//Set the variables
				CUserClientProperties.strSourceShortDef = myNode.ChildNodes[3].InnerText;
				// Kept in static CUserClientProperties so button10_Click and the save can read
				// them later.
				CUserClientProperties.strSourceLongDef = myNode.ChildNodes[4].InnerText;
				
				/* Read all the data from the remaining TargetLanguage Nodes */
				XmlNodeList nodelist = myXmlDoc.SelectNodes(strXPath1);
				if (nodelist.Count > 0)
				{
					// Targets are matched by their LCID attribute and an unknown LCID is ignored;
					// children are read by the same positions as the source, with child 1 left
					// unread.
					foreach (XmlNode node in nodelist)
					{
						switch (node.Attributes["LCID"].Value.ToString())
						{
							case "0x0809": //English
								ctlTBasicENGEdit.BaseForm = node.ChildNodes[0].InnerText;
								ctlTBasicENGEdit.SetGender();
								if (node.ChildNodes[2].InnerText == "M")
								{
									ctlTBasicENGEdit.Gender = "Masculine";
								}
								else if (node.ChildNodes[2].InnerText == "F")
								{
									ctlTBasicENGEdit.Gender = "Feminine";
								}
								else if (node.ChildNodes[2].InnerText == "U")
								{
									ctlTBasicENGEdit.Gender = "Undefined";
								}
								else
								{
									ctlTBasicENGEdit.Gender = "";
								}								
								ctlTBasicENGEdit.ShortDescription = node.ChildNodes[3].InnerText;
								ctlTBasicENGEdit.LongDescription = node.ChildNodes[4].InnerText;
								// The target's Id goes into its tab's Tag: the save treats a
								// non-null Tag as a stored translation to update or remove, and a
								// null Tag as a new one.
								TabPage tabENG = (TabPage)ctlTBasicENGEdit.Parent;
								tabENG.Tag = node.Attributes["Id"].Value;							
								break;
							case "0x040C": //French
								ctlTBasicFRAEdit.BaseForm = node.ChildNodes[0].InnerText;
								ctlTBasicFRAEdit.SetGender();
								if (node.ChildNodes[2].InnerText == "M")
								{
									ctlTBasicFRAEdit.Gender = "Masculine";
								}
								else if (node.ChildNodes[2].InnerText == "F")
								{
									ctlTBasicFRAEdit.Gender = "Feminine";
								}
								else if (node.ChildNodes[2].InnerText == "U")
								{
									ctlTBasicFRAEdit.Gender = "Undefined";
								}
								else
								{
									ctlTBasicFRAEdit.Gender = "";
								}								
								ctlTBasicFRAEdit.ShortDescription = node.ChildNodes[3].InnerText;
								ctlTBasicFRAEdit.LongDescription = node.ChildNodes[4].InnerText;
								TabPage tabFRA = (TabPage)ctlTBasicFRAEdit.Parent;
								tabFRA.Tag = node.Attributes["Id"].Value;	
								break;
							case "0x0407": //German
								ctlTBasicGEREdit.BaseForm = node.ChildNodes[0].InnerText;
								ctlTBasicGEREdit.SetGender();
								if (node.ChildNodes[2].InnerText == "M")
								{
									ctlTBasicGEREdit.Gender = "Masculine";
								}
								else if (node.ChildNodes[2].InnerText == "F")
								{
									ctlTBasicGEREdit.Gender = "Feminine";
								}
								else if (node.ChildNodes[2].InnerText == "U")
								{
									ctlTBasicGEREdit.Gender = "Undefined";
								}
								else
								{
									ctlTBasicGEREdit.Gender = "";
								}								
								ctlTBasicGEREdit.ShortDescription = node.ChildNodes[3].InnerText;
								ctlTBasicGEREdit.LongDescription = node.ChildNodes[4].InnerText;
								TabPage tabGER = (TabPage)ctlTBasicGEREdit.Parent;
								tabGER.Tag = node.Attributes["Id"].Value;																	
								break;
							case "0x0410": //Italian
								ctlTBasicITAEdit.BaseForm = node.ChildNodes[0].InnerText;
								ctlTBasicITAEdit.SetGender();
								if (node.ChildNodes[2].InnerText == "M")
								{
									ctlTBasicITAEdit.Gender = "Masculine";
								}
								else if (node.ChildNodes[2].InnerText == "F")
								{
									ctlTBasicITAEdit.Gender = "Feminine";
								}
								else if (node.ChildNodes[2].InnerText == "U")
								{
									ctlTBasicITAEdit.Gender = "Undefined";
								}
								else
								{
									ctlTBasicITAEdit.Gender = "";
								}								
								ctlTBasicITAEdit.ShortDescription = node.ChildNodes[3].InnerText;
								ctlTBasicITAEdit.LongDescription = node.ChildNodes[4].InnerText;
								TabPage tabITA = (TabPage)ctlTBasicITAEdit.Parent;
								tabITA.Tag = node.Attributes["Id"].Value;	
								break;
							case "0x0C0A": //Spanish
								ctlTBasicSPAEdit.BaseForm = node.ChildNodes[0].InnerText;
								ctlTBasicSPAEdit.SetGender();
								if (node.ChildNodes[2].InnerText == "M")
								{
									ctlTBasicSPAEdit.Gender = "Masculine";
								}
								else if (node.ChildNodes[2].InnerText == "F")
								{
									ctlTBasicSPAEdit.Gender = "Feminine";
								}
								else if (node.ChildNodes[2].InnerText == "U")
								{
									ctlTBasicSPAEdit.Gender = "Undefined";
								}
								else
								{
									ctlTBasicSPAEdit.Gender = "";
								}								
								ctlTBasicSPAEdit.ShortDescription = node.ChildNodes[3].InnerText;
								ctlTBasicSPAEdit.LongDescription = node.ChildNodes[4].InnerText;
                                TabPage tabSPA = (TabPage)ctlTBasicSPAEdit.Parent;
								tabSPA.Tag = node.Attributes["Id"].Value;	
								break;
							default:
								break;
						}
					}
				}					
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
			// Runs after the try, so the source control is configured even when loading failed.
			ctlBasicSource.Configure();
			LoadDefinitions();
			
			//Set the tabs as per source language
			arrTControl = new Control[5];
			// CopyTo needs all five pages, which the designer has added at this point; the array
			// later lets removed pages be re-added.
			tbNounEdit.Controls.CopyTo(arrTControl,0); //Create a copy of the tabControl and its tabs
			try
			{
				// An unrecognised source language leaves strTLang null, so Split in ShowHideTabs
				// throws and this catch shows the message.
				PrepareTargetLanguages(CUserClientProperties.strSourceLanguage); //Prepare the list of languages
				ShowHideTabs(tbNounEdit, arrTControl);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);	
			}
		}

		private void PrepareTargetLanguages(string strSL)
		{
			// Matches case-insensitively and lists the four languages other than the source; the
			// order here becomes the tab order.
			switch (strSL.ToUpper().ToString())
			{
				case "ENGLISH":
					strTLang = "FRENCH;GERMAN;ITALIAN;SPANISH";
					break;
				case "FRENCH":
					strTLang = "ENGLISH;GERMAN;ITALIAN;SPANISH";
					break;
				case "GERMAN":
					strTLang = "ENGLISH;FRENCH;ITALIAN;SPANISH";
					break;
				case "ITALIAN":
					strTLang = "ENGLISH;FRENCH;GERMAN;SPANISH";
					break;
				case "SPANISH":
					strTLang = "ENGLISH;FRENCH;GERMAN;ITALIAN";
					break;
				default:
					break;
			}
		}

		//Function is called to show / hide tabs as per user choice
		private void ShowHideTabs(TabControl objTbc, Control[] arrControl)
		{
			//objTbc = tabsControl, arrControl = copy of tabsControl
			int i;
			// The control is hidden while its pages are cleared and re-added. Example: source
			// "French" gives ENGLISH;GERMAN;ITALIAN;SPANISH, so arrControl entries 0, 3, 2 and 4
			// are added in that order and the French page is left out.
			string[] targetArr = strTLang.Split(';');
			objTbc.Visible = false; //Hide tabControl
			objTbc.Controls.Clear(); //Clear Items
			string strTL;
			
			//Show required ones
			for(i=0;i<targetArr.Length;i++)
			{
				strTL = targetArr.GetValue(i).ToString();
				switch (strTL)
				{
					case "ENGLISH":
						// arrControl follows designer order, so German is index 3 and Italian
						// index 2.
						objTbc.Controls.Add(arrControl[0]);
						break;
					case "FRENCH":
						objTbc.Controls.Add(arrControl[1]);
						break;
					case "GERMAN":
						objTbc.Controls.Add(arrControl[3]);
						break;
					case "ITALIAN":
						objTbc.Controls.Add(arrControl[2]);
						break;
					case "SPANISH":
						objTbc.Controls.Add(arrControl[4]);
						break;
					default:
						break;
				}
			}
			objTbc.Visible = true; //Show tabControl
		}

		private void LoadDefinitions()
		{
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbNounEdit = new System.Windows.Forms.TabControl();
            this.tbpNounEnglish = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.ctlTBasicENGEdit = new DictionaryManager.ctlTBasic();
            this.tbpNounFrench = new System.Windows.Forms.TabPage();
            this.ctlLangBarFR1 = new DictionaryManager.ctlLangBarFR();
            this.ctlTBasicFRAEdit = new DictionaryManager.ctlTBasic();
            this.tbpNounItalian = new System.Windows.Forms.TabPage();
            this.ctlLangBarIT1 = new DictionaryManager.ctlLangBarIT();
            this.ctlTBasicITAEdit = new DictionaryManager.ctlTBasic();
            this.tbpNounGerman = new System.Windows.Forms.TabPage();
            this.ctlLangBarDE1 = new DictionaryManager.ctlLangBarDE();
            this.ctlTBasicGEREdit = new DictionaryManager.ctlTBasic();
            this.tbpNounSpanish = new System.Windows.Forms.TabPage();
            this.ctlLangBarES1 = new DictionaryManager.ctlLangBarES();
            this.ctlTBasicSPAEdit = new DictionaryManager.ctlTBasic();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSaveEditDict = new System.Windows.Forms.Button();
            this.btnCloseEditDict = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctlBasicSource = new DictionaryManager.ctlBasic();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.button10 = new System.Windows.Forms.Button();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.tblDef = new System.Data.DataTable();
            this.Default = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.button11 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.btnDeleteEditDict = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.dataSet1 = new System.Data.DataSet();
            this.tbNounEdit.SuspendLayout();
            this.tbpNounEnglish.SuspendLayout();
            this.tbpNounFrench.SuspendLayout();
            this.tbpNounItalian.SuspendLayout();
            this.tbpNounGerman.SuspendLayout();
            this.tbpNounSpanish.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNounEdit
            // 
            this.tbNounEdit.Controls.Add(this.tbpNounEnglish);
            this.tbNounEdit.Controls.Add(this.tbpNounFrench);
            this.tbNounEdit.Controls.Add(this.tbpNounItalian);
            this.tbNounEdit.Controls.Add(this.tbpNounGerman);
            this.tbNounEdit.Controls.Add(this.tbpNounSpanish);
            this.tbNounEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbNounEdit.Location = new System.Drawing.Point(152, 24);
            this.tbNounEdit.Name = "tbNounEdit";
            this.tbNounEdit.SelectedIndex = 0;
            this.tbNounEdit.Size = new System.Drawing.Size(552, 239);
            this.tbNounEdit.TabIndex = 1;
            // 
            // tbpNounEnglish
            // 
            this.tbpNounEnglish.Controls.Add(this.label4);
            this.tbpNounEnglish.Controls.Add(this.ctlTBasicENGEdit);
            this.tbpNounEnglish.Location = new System.Drawing.Point(4, 24);
            this.tbpNounEnglish.Name = "tbpNounEnglish";
            this.tbpNounEnglish.Size = new System.Drawing.Size(544, 211);
            this.tbpNounEnglish.TabIndex = 5;
            this.tbpNounEnglish.Text = "English";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(352, 16);
            this.label4.Name = "label4";
            this.label4.TabIndex = 2;
            this.label4.Visible = false;
            // 
            // ctlTBasicENGEdit
            // 
            this.ctlTBasicENGEdit.BaseForm = "";
            this.ctlTBasicENGEdit.Gender = "";
            this.ctlTBasicENGEdit.Location = new System.Drawing.Point(8, 8);
            this.ctlTBasicENGEdit.LongDescription = "";
            this.ctlTBasicENGEdit.Name = "ctlTBasicENGEdit";
            this.ctlTBasicENGEdit.POS = "";
            this.ctlTBasicENGEdit.ShortDescription = "";
            this.ctlTBasicENGEdit.Size = new System.Drawing.Size(528, 200);
            this.ctlTBasicENGEdit.SourceLanguage = null;
            this.ctlTBasicENGEdit.TabIndex = 1;
            this.ctlTBasicENGEdit.TargetLanguage = null;
            // 
            // tbpNounFrench
            // 
            this.tbpNounFrench.Controls.Add(this.ctlLangBarFR1);
            this.tbpNounFrench.Controls.Add(this.ctlTBasicFRAEdit);
            this.tbpNounFrench.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbpNounFrench.Location = new System.Drawing.Point(4, 24);
            this.tbpNounFrench.Name = "tbpNounFrench";
            this.tbpNounFrench.Size = new System.Drawing.Size(544, 211);
            this.tbpNounFrench.TabIndex = 1;
            this.tbpNounFrench.Text = "French";
            // 
            // ctlLangBarFR1
            // 
            this.ctlLangBarFR1.Location = new System.Drawing.Point(96, 16);
            this.ctlLangBarFR1.Name = "ctlLangBarFR1";
            this.ctlLangBarFR1.Size = new System.Drawing.Size(432, 28);
            this.ctlLangBarFR1.TabIndex = 1;
            // 
            // ctlTBasicFRAEdit
            // 
            this.ctlTBasicFRAEdit.BaseForm = "";
            this.ctlTBasicFRAEdit.Gender = "";
            this.ctlTBasicFRAEdit.Location = new System.Drawing.Point(8, 8);
            this.ctlTBasicFRAEdit.LongDescription = "";
            this.ctlTBasicFRAEdit.Name = "ctlTBasicFRAEdit";
            this.ctlTBasicFRAEdit.POS = "";
            this.ctlTBasicFRAEdit.ShortDescription = "";
            this.ctlTBasicFRAEdit.Size = new System.Drawing.Size(520, 192);
            this.ctlTBasicFRAEdit.SourceLanguage = null;
            this.ctlTBasicFRAEdit.TabIndex = 0;
            this.ctlTBasicFRAEdit.TargetLanguage = null;
            // 
            // tbpNounItalian
            // 
            this.tbpNounItalian.Controls.Add(this.ctlLangBarIT1);
            this.tbpNounItalian.Controls.Add(this.ctlTBasicITAEdit);
            this.tbpNounItalian.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbpNounItalian.Location = new System.Drawing.Point(4, 24);
            this.tbpNounItalian.Name = "tbpNounItalian";
            this.tbpNounItalian.Size = new System.Drawing.Size(544, 211);
            this.tbpNounItalian.TabIndex = 2;
            this.tbpNounItalian.Text = "Italian";
            // 
            // ctlLangBarIT1
            // 
            this.ctlLangBarIT1.Location = new System.Drawing.Point(256, 16);
            this.ctlLangBarIT1.Name = "ctlLangBarIT1";
            this.ctlLangBarIT1.Size = new System.Drawing.Size(264, 28);
            this.ctlLangBarIT1.TabIndex = 1;
            // 
            // ctlTBasicITAEdit
            // 
            this.ctlTBasicITAEdit.BaseForm = "";
            this.ctlTBasicITAEdit.Gender = "";
            this.ctlTBasicITAEdit.Location = new System.Drawing.Point(8, 8);
            this.ctlTBasicITAEdit.LongDescription = "";
            this.ctlTBasicITAEdit.Name = "ctlTBasicITAEdit";
            this.ctlTBasicITAEdit.POS = "";
            this.ctlTBasicITAEdit.ShortDescription = "";
            this.ctlTBasicITAEdit.Size = new System.Drawing.Size(528, 200);
            this.ctlTBasicITAEdit.SourceLanguage = null;
            this.ctlTBasicITAEdit.TabIndex = 0;
            this.ctlTBasicITAEdit.TargetLanguage = null;
            // 
            // tbpNounGerman
            // 
            this.tbpNounGerman.Controls.Add(this.ctlLangBarDE1);
            this.tbpNounGerman.Controls.Add(this.ctlTBasicGEREdit);
            this.tbpNounGerman.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbpNounGerman.Location = new System.Drawing.Point(4, 24);
            this.tbpNounGerman.Name = "tbpNounGerman";
            this.tbpNounGerman.Size = new System.Drawing.Size(544, 211);
            this.tbpNounGerman.TabIndex = 3;
            this.tbpNounGerman.Text = "German";
            // 
            // ctlLangBarDE1
            // 
            this.ctlLangBarDE1.Location = new System.Drawing.Point(392, 16);
            this.ctlLangBarDE1.Name = "ctlLangBarDE1";
            this.ctlLangBarDE1.Size = new System.Drawing.Size(120, 28);
            this.ctlLangBarDE1.TabIndex = 1;
            // 
            // ctlTBasicGEREdit
            // 
            this.ctlTBasicGEREdit.BaseForm = "";
            this.ctlTBasicGEREdit.Gender = "";
            this.ctlTBasicGEREdit.Location = new System.Drawing.Point(8, 8);
            this.ctlTBasicGEREdit.LongDescription = "";
            this.ctlTBasicGEREdit.Name = "ctlTBasicGEREdit";
            this.ctlTBasicGEREdit.POS = "";
            this.ctlTBasicGEREdit.ShortDescription = "";
            this.ctlTBasicGEREdit.Size = new System.Drawing.Size(528, 200);
            this.ctlTBasicGEREdit.SourceLanguage = null;
            this.ctlTBasicGEREdit.TabIndex = 0;
            this.ctlTBasicGEREdit.TargetLanguage = null;
            // 
            // tbpNounSpanish
            // 
            this.tbpNounSpanish.Controls.Add(this.ctlLangBarES1);
            this.tbpNounSpanish.Controls.Add(this.ctlTBasicSPAEdit);
            this.tbpNounSpanish.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbpNounSpanish.Location = new System.Drawing.Point(4, 24);
            this.tbpNounSpanish.Name = "tbpNounSpanish";
            this.tbpNounSpanish.Size = new System.Drawing.Size(544, 211);
            this.tbpNounSpanish.TabIndex = 4;
            this.tbpNounSpanish.Text = "Spanish";
            // 
            // ctlLangBarES1
            // 
            this.ctlLangBarES1.Location = new System.Drawing.Point(288, 16);
            this.ctlLangBarES1.Name = "ctlLangBarES1";
            this.ctlLangBarES1.Size = new System.Drawing.Size(240, 28);
            this.ctlLangBarES1.TabIndex = 1;
            // 
            // ctlTBasicSPAEdit
            // 
            this.ctlTBasicSPAEdit.BaseForm = "";
            this.ctlTBasicSPAEdit.Gender = "";
            this.ctlTBasicSPAEdit.Location = new System.Drawing.Point(8, 8);
            this.ctlTBasicSPAEdit.LongDescription = "";
            this.ctlTBasicSPAEdit.Name = "ctlTBasicSPAEdit";
            this.ctlTBasicSPAEdit.POS = "";
            this.ctlTBasicSPAEdit.ShortDescription = "";
            this.ctlTBasicSPAEdit.Size = new System.Drawing.Size(536, 200);
            this.ctlTBasicSPAEdit.SourceLanguage = null;
            this.ctlTBasicSPAEdit.TabIndex = 0;
            this.ctlTBasicSPAEdit.TargetLanguage = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbNounEdit);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(40, 376);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(984, 280);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Translations";
            // 
            // btnSaveEditDict
            // 
            this.btnSaveEditDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveEditDict.Location = new System.Drawing.Point(416, 56);
            this.btnSaveEditDict.Name = "btnSaveEditDict";
            this.btnSaveEditDict.Size = new System.Drawing.Size(112, 25);
            this.btnSaveEditDict.TabIndex = 3;
            this.btnSaveEditDict.Text = "Save Entry";
            this.btnSaveEditDict.Click += new System.EventHandler(this.btnSaveEditDict_Click);
            // 
            // btnCloseEditDict
            // 
            this.btnCloseEditDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseEditDict.Location = new System.Drawing.Point(568, 56);
            this.btnCloseEditDict.Name = "btnCloseEditDict";
            this.btnCloseEditDict.Size = new System.Drawing.Size(96, 25);
            this.btnCloseEditDict.TabIndex = 4;
            this.btnCloseEditDict.Text = "Close";
            this.btnCloseEditDict.Click += new System.EventHandler(this.btnCloseEditDict_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(304, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(448, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "Edit Dictionary Entry";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ctlBasicSource);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(40, 88);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1040, 248);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Source Term";
            // 
            // ctlBasicSource
            // 
            this.ctlBasicSource.BaseForm = "";
            this.ctlBasicSource.EntryMode = 0;
            this.ctlBasicSource.Gender = "";
            this.ctlBasicSource.Location = new System.Drawing.Point(8, 32);
            this.ctlBasicSource.Name = "ctlBasicSource";
            this.ctlBasicSource.POS = "";
            this.ctlBasicSource.Size = new System.Drawing.Size(384, 184);
            this.ctlBasicSource.SourceLanguage = "";
            this.ctlBasicSource.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button10);
            this.groupBox3.Controls.Add(this.dataGrid1);
            this.groupBox3.Controls.Add(this.button11);
            this.groupBox3.Controls.Add(this.button7);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(400, 16);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(624, 216);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Definitions";
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(232, 181);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(143, 25);
            this.button10.TabIndex = 5;
            this.button10.Text = "View / Edit Definition";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.DataMember = "";
            this.dataGrid1.DataSource = this.tblDef;
            this.dataGrid1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(16, 24);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(552, 144);
            this.dataGrid1.TabIndex = 10;
            // 
            // tblDef
            // 
            this.tblDef.Columns.AddRange(new System.Data.DataColumn[] {
            this.Default,
            this.dataColumn1});
            this.tblDef.TableName = "tblDef";
            // 
            // Default
            // 
            this.Default.ColumnName = "Default";
            this.Default.DataType = typeof(bool);
            this.Default.DefaultValue = true;
            this.Default.ReadOnly = true;
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Short Definition";
            this.dataColumn1.DefaultValue = "";
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(194, 181);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(120, 23);
            this.button11.TabIndex = 6;
            this.button11.Text = "Advanced Coding";
            this.button11.Visible = false;
            // 
            // button7
            // 
            this.button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.Location = new System.Drawing.Point(352, 181);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(144, 23);
            this.button7.TabIndex = 2;
            this.button7.Text = "View/Edit Translations";
            this.button7.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 40);
            this.label2.Name = "label2";
            this.label2.TabIndex = 8;
            this.label2.Text = "Entry Status";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(96, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 23);
            this.label3.TabIndex = 9;
            this.label3.Text = "Status";
            this.label3.Visible = false;
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.Location = new System.Drawing.Point(176, 40);
            this.button3.Name = "button3";
            this.button3.TabIndex = 10;
            this.button3.Text = "More Info";
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnDeleteEditDict
            // 
            this.btnDeleteEditDict.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteEditDict.Location = new System.Drawing.Point(848, 64);
            this.btnDeleteEditDict.Name = "btnDeleteEditDict";
            this.btnDeleteEditDict.Size = new System.Drawing.Size(112, 25);
            this.btnDeleteEditDict.TabIndex = 11;
            this.btnDeleteEditDict.Text = "Delete Entry";
            this.btnDeleteEditDict.Visible = false;
            this.btnDeleteEditDict.Click += new System.EventHandler(this.btnDeleteEditDict_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(312, 40);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 12;
            this.checkBox1.Text = "Code Entries";
            this.checkBox1.Visible = false;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Locale = new System.Globalization.CultureInfo("en-GB");
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.tblDef});
            // 
            // frmEditEntry
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1012, 646);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.btnDeleteEditDict);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCloseEditDict);
            this.Controls.Add(this.btnSaveEditDict);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmEditEntry";
            this.Text = "Edit Dictionary";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmEditEntry_Load);
            this.tbNounEdit.ResumeLayout(false);
            this.tbpNounEnglish.ResumeLayout(false);
            this.tbpNounFrench.ResumeLayout(false);
            this.tbpNounItalian.ResumeLayout(false);
            this.tbpNounGerman.ResumeLayout(false);
            this.tbpNounSpanish.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		}

		public string POS
		{
			get
			{
				return m_POS;
			}
			set
			{
				m_POS = value;
			}
		}

		private void button13_Click(object sender, System.EventArgs e)
		{
			ShowAdvCoding((string)ctlTBasicFRAEdit.SourceLanguage, 1, ctlTBasicFRAEdit.BaseForm);
		}

		private void ShowAdvCoding(string strLangId, int intEntryType, string strBF)
		{
		}

		private void button16_Click(object sender, System.EventArgs e)
		{
			ShowAdvCoding((string)ctlTBasicSPAEdit.SourceLanguage, 1, ctlTBasicSPAEdit.BaseForm);
		}

		private void button14_Click(object sender, System.EventArgs e)
		{
			ShowAdvCoding((string)ctlTBasicITAEdit.SourceLanguage, 1, ctlTBasicITAEdit.BaseForm);
		}

		private void button15_Click(object sender, System.EventArgs e)
		{
			ShowAdvCoding((string)ctlTBasicGEREdit.SourceLanguage, 1, ctlTBasicGEREdit.BaseForm);
		}

		private void button10_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataGridCell myDataGridCell;
				myDataGridCell = new DataGridCell(0,1);

				// Opens the definition dialog with the grid's current short definition and the
				// stored long definition. On OK the cell and strEditDictLongDef are refilled from
				// CUserClientProperties, not from fDef, so they take whatever those shared values
				// hold once the dialog closes.
				frmDefinition fDef = new frmDefinition(dataGrid1[myDataGridCell].ToString(), CUserClientProperties.strSourceLongDef, "Source");
				fDef.ShowDialog();

				if(fDef.ViewMode == ViewExpDefinition.OK)
				{
					//Set the table cell value
					dataGrid1[myDataGridCell] = CUserClientProperties.strSourceShortDef;
					strEditDictLongDef = CUserClientProperties.strSourceLongDef;
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}


		}

		private void button3_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCloseEditDict_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Capitalises only the first character, e.g. "french" becomes "French", which is how the
		/// save formats the source language name for GetCultureInfoId; a string of length 0 or 1 is
		/// simply upper-cased.
		/// </summary>
		private string MakeFirstUpper(string name)
		{
			if (name.Length <= 1)
			{
				return name.ToUpper();
			}
			char[] arr = name.ToCharArray();
			arr[0] = Char.ToUpper(arr[0]);
			return new String(arr);
		}

		/// <summary>
		/// Returns the first character upper-cased, e.g. "Feminine" gives "F" and "" gives "",
		/// turning the gender word back into the letter code the constructor read.
		/// </summary>
		private string GetFirstLetter(string name)
		{
			if (name.Length <= 1)
			{
				return name.ToUpper();
			}
			char[] arr = name.ToCharArray();
			arr[0] = Char.ToUpper(arr[0]);
			return arr[0].ToString();
		}

		/// <summary>
		/// tabIndex is a position among the visible pages; the page's text picks which page field
		/// to select, so this works whichever languages ShowHideTabs kept.
		/// </summary>
		private void SetTabFocus(int tabIndex)
		{
			if(this.tbNounEdit.TabPages[tabIndex].Text.ToUpper().ToString() == "ENGLISH")
				tbNounEdit.SelectedTab = tbpNounEnglish;
			else if(this.tbNounEdit.TabPages[tabIndex].Text.ToUpper().ToString() == "FRENCH")
				tbNounEdit.SelectedTab = tbpNounFrench;
			else if(this.tbNounEdit.TabPages[tabIndex].Text.ToUpper().ToString() == "GERMAN")
				tbNounEdit.SelectedTab = tbpNounGerman;
			else if(this.tbNounEdit.TabPages[tabIndex].Text.ToUpper().ToString() == "SPANISH")
				tbNounEdit.SelectedTab = tbpNounSpanish;
			else if(this.tbNounEdit.TabPages[tabIndex].Text.ToUpper().ToString() == "ITALIAN")
				tbNounEdit.SelectedTab = tbpNounItalian;

			
		}

		private void btnSaveEditDict_Click(object sender, System.EventArgs e)
		{	//To check source and target fields for containing valid values
			// Validation pass over the visible tabs. Controls[1] on every page is its ctlTBasic,
			// since each page adds one other control first (a label or a language bar).
			for(int i = 0; i < this.tbNounEdit.Controls.Count; i++)
			{
				ctlTBasic objCtlTB = (ctlTBasic)this.tbNounEdit.TabPages[i].Controls[1];
				
				// Rules apply only when a short definition is given: base form required, at most
				// 320 characters for a Fixed Expression and 80 otherwise, short definition at most
				// 60, all counted after trimming. E.g. an 81-character noun base form stops the
				// save and focuses that tab.
				if(objCtlTB.ShortDescription.Trim() != "")
				{
					if(objCtlTB.BaseForm.Trim() == "")
					{
						MessageBox.Show("Please enter the Base Form for the " + this.tbNounEdit.TabPages[i].Text + " Translation","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						_indexTabFocus = i;
						SetTabFocus(_indexTabFocus);
						return;
					}
					else if(objCtlTB.POS == "Fixed Expression" && objCtlTB.BaseForm.Trim().Length > 320)
					{
						MessageBox.Show("Length of the " + this.tbNounEdit.TabPages[i].Text  + " Base Form must not exceed 320 characters","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						_indexTabFocus = i;
						SetTabFocus(_indexTabFocus);
						return;
					}
					else if(objCtlTB.POS != "Fixed Expression" && objCtlTB.BaseForm.Trim().Length > 80)
					{
						MessageBox.Show("Length of the " + this.tbNounEdit.TabPages[i].Text  + " Base Form must not exceed 80 characters","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						_indexTabFocus = i;
						SetTabFocus(_indexTabFocus);
						return;
					}
					else if(objCtlTB.ShortDescription.Trim().Length > 60)
					{
						MessageBox.Show("Length of the " + this.tbNounEdit.TabPages[i].Text  + " Short Definition must not exceed 60 characters","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						_indexTabFocus = i;
						SetTabFocus(_indexTabFocus);
						return;
					}
				}

				// A base form without a short definition borrows the source's short definition.
				if(objCtlTB.BaseForm.Trim() != "" && objCtlTB.ShortDescription.Trim() == "")
				{
					objCtlTB.ShortDescription = CUserClientProperties.strSourceShortDef;
				}
			}

			try
			{
				
				_TransClientUser.EmailAddress = (string)CUserClientProperties.strEmailAddress.ToString(); 
				_objLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
				_sb = new StringBuilder();
				// _sb is rebuilt on each save; the batch is sent only if every step reaches the
				// end without returning.
				_sb.Append("<NewEntries>");
				_sb.Append("<Source LCID='" + _objLanguagePair.GetCultureInfoId((string)MakeFirstUpper(ctlBasicSource.SourceLanguage.ToLower())) + "' MapID='" + strSourceMapId + "' PMapID=''>");

				//Assign the values from the Grid
				DataGridCell myDataGridCell;
				myDataGridCell = new DataGridCell(0,1);
				
				// Re-read from the grid so a definition typed straight into the cell is the one
				// saved.
				CUserClientProperties.strSourceShortDef = dataGrid1[myDataGridCell].ToString();
				
				string longDef = CUserClientProperties.strSourceLongDef;

				// The source Entry is appended inside the Source element; strSourceMapId must
				// contain a '.' for CreateNewDictionaryEntry to split it.
				CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress,
					strSourceMapId,
					_objLanguagePair.GetCultureInfoId((string)MakeFirstUpper(ctlBasicSource.SourceLanguage.ToLower())),
					ctlBasicSource.BaseForm,
					CTDMClientCommon.ConvertPOS(ctlBasicSource.POS.ToUpper()),
					GetFirstLetter(ctlBasicSource.Gender),
					CUserClientProperties.strSourceShortDef,
					longDef,
					"",
					"Source");
				_sb.Append("</Source>");
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}

			
			try
			{
				for(int i = 0; i < tbNounEdit.TabPages.Count; i++)
				{
					ctlTBasic objCtlTB = (ctlTBasic)this.tbNounEdit.TabPages[i].Controls[1];
					// Both fields empty (untrimmed) means remove, but only for tabs whose Tag
					// marks a stored translation; an empty new tab adds nothing.
					if(objCtlTB.BaseForm == "" && objCtlTB.ShortDescription == "")
					{
						if(this.tbNounEdit.TabPages[i].Tag != null)
						{
							//Check if its ok to remove the TL or not.
							if(_CDictionaryEntry == null)
								_CDictionaryEntry = new CDictionaryEntry();
							// CheckTargetEntryForDeletion decides whether the target may go, and
							// any non-zero result allows it. The key joins ids with '|', e.g.
							// source "12.3" and tag "45.6" give "12.3|45.6".
							bool allowDelete = _CDictionaryEntry.CheckTargetEntryForDeletion(CUserClientProperties.strEmailAddress,
								objCtlTB.TargetLanguage,
								strSourceMapId + "|" + this.tbNounEdit.TabPages[i].Tag.ToString()) != 0;
							if(allowDelete == true)
							{
								//Remove a target
								_sb.Append("<Target LCID='" + objCtlTB.TargetLanguage + "' Mode='3' MapID='" + this.tbNounEdit.TabPages[i].Tag + "'>");
			
								CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress,
									this.tbNounEdit.TabPages[i].Tag.ToString(),
									objCtlTB.TargetLanguage,
									objCtlTB.BaseForm,
									CTDMClientCommon.ConvertPOS(objCtlTB.POS.ToUpper()),
									GetFirstLetter(objCtlTB.Gender),
									objCtlTB.ShortDescription,
									objCtlTB.LongDescription,
									"",
									"Target");
								_sb.Append("</Target>");
							}
							else
							{
								// One linked translation ends the whole save; nothing is sent.
								MessageBox.Show("This is a linked Translation.It cannot be deleted.","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
					}
					else if(this.tbNounEdit.TabPages[i].Tag == null)
					{
						//Add a new target 
						try
						{
							int intMode;
							string strSource;
							string strTarget;
							_CDictionaryEntry = new CDictionaryEntry();

							// Lookup by trimmed base form, language, part of speech, gender letter
							// and short definition returns a mode plus matching source and target
							// values; the mode and strSource become this Target element's Mode and
							// MapID.
							_CDictionaryEntry.IsTargetDictionaryEntryExist(CUserClientProperties.strEmailAddress,
								objCtlTB.BaseForm.Trim(),objCtlTB.SourceLanguage,
								CTDMClientCommon.ConvertPOS(objCtlTB.POS.ToUpper()),
								GetFirstLetter(objCtlTB.Gender).ToUpper(),
								objCtlTB.ShortDescription,
								out intMode,out strSource,out strTarget);

							objCtlTB.Mode = intMode.ToString();
							objCtlTB.MapId = strSource;

							// Mode 2 means the base form exists with another definition; answering
							// No keeps the stored definition instead of the typed one.
							if(intMode.ToString() == "2")
							{
								DialogResult res = MessageBox.Show("The entry " + objCtlTB.BaseForm + " with the definition " + strTarget + " already exists. Do you want to replace the definition: " + objCtlTB.ShortDescription + "? ","Talnolia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if(res == DialogResult.No)
									objCtlTB.ShortDescription = strTarget;
							}
							
							_sb.Append("<Target LCID='" + objCtlTB.TargetLanguage+ "' Mode='" + objCtlTB.Mode + "' MapID='" + objCtlTB.MapId + "'>");
						
							CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress,
								objCtlTB.MapId,
								objCtlTB.TargetLanguage,
								objCtlTB.BaseForm,
								CTDMClientCommon.ConvertPOS(objCtlTB.POS.ToUpper()),
								GetFirstLetter(objCtlTB.Gender),
								objCtlTB.ShortDescription,
								objCtlTB.LongDescription,
								"",
								"Target");
							_sb.Append("</Target>");
						
						}
						catch(Exception err)
						{
							// An error on one target is shown and, as for the source, the save stops:
							// the half-built batch is not sent.
							MessageBox.Show(err.Message);
							return;
						}
					}
					else
					{
						//Update an existing entry
						try
						{

							string strPMapId = "";
							int intMode;
							string strSource;
							string strTarget;
							_CDictionaryEntry = new CDictionaryEntry();

							_CDictionaryEntry.IsTargetDictionaryEntryExist(CUserClientProperties.strEmailAddress,
								objCtlTB.BaseForm.Trim(),
								objCtlTB.SourceLanguage,
								CTDMClientCommon.ConvertPOS(objCtlTB.POS.ToUpper()),
								GetFirstLetter(objCtlTB.Gender).ToUpper(),
								objCtlTB.ShortDescription ,
								out intMode,out strSource,out strTarget);

							objCtlTB.Mode = intMode.ToString();
							objCtlTB.MapId = strSource;

							// Update outcomes: mode 0 becomes Mode 4 keeping the tab's own id;
							// mode 1 with a different matching id becomes Mode 5 with the tab's id
							// as PMapId; mode 1 with the same id needs no change, so continue
							// skips the tab and no Target element is written.
							if(intMode.ToString() == "0")
							{
								objCtlTB.Mode = "4";
								objCtlTB.MapId = this.tbNounEdit.TabPages[i].Tag.ToString();
							}
							else if (intMode.ToString() == "1")
							{
								if(strSource != this.tbNounEdit.TabPages[i].Tag.ToString())
								{
									objCtlTB.Mode = "5";
									strPMapId = this.tbNounEdit.TabPages[i].Tag.ToString();
								}
								else 
									continue;
							}
							else if(intMode.ToString() == "2")
							{
								// Answering No keeps the stored definition; Mode stays 2 either
								// way.
								DialogResult res =	MessageBox.Show("The entry '" + objCtlTB.BaseForm + " ' with definition ' " + strTarget + " ' already exists. Do you want to replace the definition: '" + objCtlTB.ShortDescription + "' ? ","Talnolia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if(res == DialogResult.No)
								{
									objCtlTB.ShortDescription = strTarget;
									objCtlTB.Mode = "2";
								}
							}

							_sb.Append("<Target LCID='" + objCtlTB.TargetLanguage+ "' Mode='" + objCtlTB.Mode + "' MapID='" + objCtlTB.MapId + "' PMapId='" + strPMapId + "'>");
							
							CreateNewDictionaryEntry(CUserClientProperties.strEmailAddress,
								objCtlTB.MapId,
								objCtlTB.TargetLanguage,
								objCtlTB.BaseForm,
								CTDMClientCommon.ConvertPOS(objCtlTB.POS.ToUpper()),
								GetFirstLetter(objCtlTB.Gender),
								objCtlTB.ShortDescription,
								objCtlTB.LongDescription,
								"",
								"Target");
							_sb.Append("</Target>");
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
					}
				} //End of For loop
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}
			_sb.Append("</NewEntries>");
			
			//Update the entire data to DB
			try
			{
				_CDictionaryEntry = new CDictionaryEntry();
				// The whole batch goes to the database in one call, with the user's source LCID.
				_CDictionaryEntry.UpdateSourceAndTargetEntries(CUserClientProperties.strEmailAddress,CUserClientProperties.strSourceLanguageLCID,_sb.ToString());
				MessageBox.Show("Changes successfully updated","Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}


		}

		/// <summary>
		/// Fills a fresh copy of the NewDictionaryEntry.xml template, loaded by relative path on
		/// each call, and appends its Entry element for pSourceTarget to _sb. Only the Entry is
		/// appended, so callers write the enclosing Source or Target tags themselves. If the
		/// template has no such Entry, nothing is appended; errors are rethrown to the caller's
		/// catch.
		/// </summary>
		public void CreateNewDictionaryEntry(string pEmailAddress,string pID,string pLCID,string pEntry,string pPos,
			string pGender,string pShortDef,string pLongDef,string pMapid,string pSourceTarget) 
		{			
			try
			{
				//This XMl is created to update the entire changes in a transaction.
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				string strURL = "NewDictionaryEntry.xml";
				xmlDoc.Load(strURL);


				XmlNode xmlNode = xmlDoc.SelectSingleNode("NewEntries/" + pSourceTarget + "/Entry");
			
				if( xmlNode != null)
				{
					xmlNode.Attributes["Type"].Value = "multi";
					xmlNode.Attributes["WSDVer"].Value = "1";
					xmlNode.Attributes["Level"].Value = "bas";	
					// pMapid is written to the template's parent element, which is not part of
					// what gets appended; every caller here passes "".
					xmlNode.ParentNode.Attributes["PMapId"].Value = pMapid;
					xmlNode.Attributes["Status"].Value = "0";
					
					
					// pID is split on '.': e.g. "12.3" gives Entry ID "12" and Active and child ID
					// "3"; an id without '.' makes index 1 throw.
					if(pID != null)
						xmlNode.ChildNodes[1].Attributes["Active"].Value = pID.Split('.')[1];
					else
						xmlNode.ChildNodes[1].Attributes["Active"].Value = "";
					
					if(pID != null)
						xmlNode.ChildNodes[1].ChildNodes[0].Attributes["ID"].Value = pID.Split('.')[1];
					else
						xmlNode.ChildNodes[1].ChildNodes[0].Attributes["ID"].Value = "";
					
					if(pID != null)
						xmlNode.Attributes["ID"].Value = pID.Split('.')[0];
					else
						xmlNode.Attributes["ID"].Value = "";

					xmlNode.Attributes["POS"].Value = pPos;
					xmlNode.Attributes["LCID"].Value = pLCID;
					// The template layout is relied on: the first child holds the base form and
					// its Gender, and the last child's first child holds the long then short
					// definition as its first and last children.
					xmlNode.FirstChild.InnerText = pEntry;
					xmlNode.FirstChild.Attributes["Gender"].Value = pGender;	
					xmlNode.LastChild.FirstChild.FirstChild.InnerText = pLongDef;
					xmlNode.LastChild.FirstChild.LastChild.InnerText = pShortDef;
                 
					_sb.Append(xmlNode.OuterXml);
				}
			}
			catch(Exception err)
			{
				throw err;
			}
		}
		private void frmEditEntry_Load(object sender, System.EventArgs e)
		{
		}


		private void btnDeleteEditDict_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show(" Are you sure you want to delete the entry? ","Talnolia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(dr == DialogResult.Yes)
			{
				MessageBox.Show(strSourceMapId.ToString());
			}
		}

	}
}
