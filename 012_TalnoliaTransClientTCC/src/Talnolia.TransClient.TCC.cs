/*
 * Packs a user's document into an XML request file for upload, sets up the document grid and
 * language combo boxes, and polls a status service for the user's translation jobs. Both
 * CreateXMLPackerAndSave overloads work the same way: they take the extension from the path, pick
 * a CTransXMLPacker method, load the returned stream into an XmlDocument and save it, leaving the
 * saved path in the XMLFilePath field. LoadJobStatus reads job status XML into JobStatusDS and
 * keeps a copy in JobStatusDSTemp. It retries uploads listed in PendingJobs.xml and uses
 * lblConnectionStatus to decide when to swap the tray icon. If the status call fails, it rebuilds
 * the grid from the copy plus the pending list. LoadDocumentDataGrid sets cboHMS.SelectedIndex, so
 * cboHMS must already hold its items, such as the three LoadCombobox adds.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using Talnolia.Common;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using System.Configuration;
using office = Microsoft.Office.Core;

namespace Talnolia.TransClient.TCC
{
	public partial class frmTCC : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds a batch package for a .doc, .rtf, .htm, .html or .txt file and saves it under
		/// TempUploadDirectory with a fresh GUID name. It returns true only once the file is
		/// written; callers read the saved path from XMLFilePath. An unsupported extension shows a
		/// message and returns false without writing anything.
		/// </summary>
		private bool CreateXMLPackerAndSave(string pFileNameWithPath,string pEmailAdd,string pSourceLang,string pTargetLang,string pSubmitType,bool pFormality,bool pMultiModeTranslation,string pDictionaryProfile)
		{
			string [] paths;
			string path = "";
			string filepath = "";
			string pFileName = pFileNameWithPath;
			int i = 0;
			int j=0;
			string Extension ="";
			CTransXMLPacker objXMLPacker;
			Stream xMLPackage;
			string returnValue;
			XmlDocument Newdoc;
			Guid myguid;
			// Splits on the backslash only, so a path with forward slashes stays one segment.
			// Example: "C:\docs\report.v2.doc" gives ["C:", "docs", "report.v2.doc"], and the last
			// segment becomes path.
			paths=pFileName.Split((char)(92));
			path=paths[paths.Length-1].ToString();
			for(i=0;i<paths.Length-1;i++)
			{
				filepath=filepath+paths[i].ToString()+"\\";
			}
			// LastIndexOf takes the text after the final dot: "report.v2.doc" gives j = 9 and
			// Extension "doc". With no dot, j is -1 and Substring(0) returns the whole name, which
			// then fails every extension test.
			j = path.LastIndexOf('.');
			Extension=path.Substring(j+1);
			objXMLPacker=new CTransXMLPacker();
			string pActivationCode ="";

			// The activation code is looked up among the stored attributes of the user whose name
			// the logon label shows.
			pActivationCode=TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_ACTIVATION_CODE.ToString());
			xMLPackage = new MemoryStream();
			returnValue="";

			// ToUpper makes the match case-insensitive, so "Report.Doc" and "report.DOC" both take
			// this branch.
			if(Extension.ToUpper()=="DOC" || Extension.ToUpper()=="RTF")
			{
				xMLPackage=objXMLPacker.CreateBatchPackage(pEmailAdd,TransClientUser.ProductType,
					pActivationCode,TransClientUser.MachineId.ToString(),
					TransClientUser.LocalisationLanguageId,pSourceLang,pTargetLang,
					pFileNameWithPath,EFileType.DocumentFile,pFormality,pMultiModeTranslation,pDictionaryProfile);
				returnValue="Ok";
			}
			else if(Extension.ToUpper()=="HTM" || Extension.ToUpper()=="HTML")
			{
				xMLPackage=objXMLPacker.CreateBatchPackage(pEmailAdd,TransClientUser.ProductType,
					pActivationCode,TransClientUser.MachineId.ToString(),TransClientUser.LocalisationLanguageId,
					pSourceLang,pTargetLang,
					pFileNameWithPath,EFileType.Web,pFormality,pMultiModeTranslation,pDictionaryProfile);
				returnValue="Ok";
			}
			else if(Extension.ToUpper()=="TXT")
			{
				xMLPackage=objXMLPacker.CreateBatchPackage(pEmailAdd,TransClientUser.ProductType,
					pActivationCode,TransClientUser.MachineId.ToString(),TransClientUser.LocalisationLanguageId,
					pSourceLang,pTargetLang,pFileNameWithPath,
					EFileType.TextFile,pFormality,pMultiModeTranslation,pDictionaryProfile);
				returnValue="Ok";
			}
			else
			{
				// The extension is shown between two localized message parts. returnValue stays
				// empty, so the method returns false below.
				MessageBox.Show(this._TransLocalization.GetResourceString("TCCMessage21") + Extension.ToString() + this._TransLocalization.GetResourceString("TCCMessage22"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
				returnValue="";
			}
			// "Ok" marks that one of the packer branches produced a stream.
			if (returnValue.ToString()!="")
			{
				// Rewinds the stream so XmlDocument.Load reads the package from its first byte,
				// whatever position the packer left it at.
				xMLPackage.Position=0;
				Newdoc=new XmlDocument();
				// Load sits outside the try, so a stream that is not well-formed XML throws to the
				// caller instead of returning false.
				Newdoc.Load(xMLPackage);
				try 
				{
					if(!Directory.Exists(TempUploadDirectory)) 
					{
						Directory.CreateDirectory(TempUploadDirectory);
					}
					// A new GUID per call gives each package its own file name, so earlier
					// packages waiting in the folder are not overwritten.
					myguid=System.Guid.NewGuid();
					XMLFilePath=TempUploadDirectory+"\\"+myguid+".xml";
					Newdoc.Save(XMLFilePath);
					return true;
				} 
				catch
				{
					return false;
				}
				
			}	
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Builds a package for a queued request and saves it in Talnolia_Response under the
		/// caller's pGUIDString. For .doc and .rtf files the request type selects the packer:
		/// TextTranslation gives a text package, WordCheck a word-check package, and any other type
		/// a word package. .htm and .html files get a web package. Unlike the other overload, .txt
		/// is not accepted and gets the unsupported-type message.
		/// </summary>
		private bool CreateXMLPackerAndSave(string pFileNameWithPath,string pEmailAdd,string pSourceLang,string pTargetLang,ERequestType pSubmitType,bool pFormality,bool pMultiModeTranslation,string pGUIDString,string pDictionaryProfile)
		{
			string [] paths;
			string path = "";
			string filepath = "";
			string pFileName = pFileNameWithPath;
			int i = 0;
			int j=0;
			string Extension ="";
			CTransXMLPacker objXMLPacker;
			Stream xMLPackage;
			string returnValue;
			XmlDocument Newdoc;
			paths=pFileName.Split((char)(92));
			path=paths[paths.Length-1].ToString();
			for(i=0;i<paths.Length-1;i++)
			{
				filepath=filepath+paths[i].ToString()+"\\";
			}
			j = path.LastIndexOf('.');
			Extension=path.Substring(j+1);
			objXMLPacker=new CTransXMLPacker();
			string pActivationCode ="";

			pActivationCode=TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_ACTIVATION_CODE.ToString());
			xMLPackage = new MemoryStream();
			returnValue="";

			// A request whose document is gone is dropped, as one TCC can't send; the packer's FileNotFoundException
			// would leave UploadAddInJobs and, at TCC's start, end TCC without a word.
			if(!File.Exists(pFileNameWithPath))
			{
				// Because this check runs before the extension test, a missing file returns false
				// without showing the unsupported-type message, whatever its extension.
				return false;
			}
			if(Extension.ToUpper()=="DOC" || Extension.ToUpper()=="RTF")
			{
				if(pSubmitType==ERequestType.TextTranslation)
				{
					xMLPackage=objXMLPacker.CreateTextPackage(pEmailAdd,TransClientUser.ProductType,
						pActivationCode,TransClientUser.MachineId.ToString(),TransClientUser.LocalisationLanguageId,
						pSourceLang,pTargetLang,
						pFileNameWithPath,pFormality,pMultiModeTranslation,pDictionaryProfile);
					returnValue="Ok";
				}
				else if(pSubmitType==ERequestType.WordCheck)
				{
					xMLPackage=objXMLPacker.CreateWordCheckPackage(pEmailAdd,TransClientUser.ProductType,
						pActivationCode,TransClientUser.MachineId.ToString(),TransClientUser.LocalisationLanguageId,
						pSourceLang,pTargetLang,
						pFileNameWithPath,pFormality,pMultiModeTranslation,pDictionaryProfile);
					returnValue="Ok";
				}
				else
				{
					xMLPackage=objXMLPacker.CreateWordPackage(pEmailAdd,TransClientUser.ProductType,
						pActivationCode,
						TransClientUser.MachineId.ToString(),
						TransClientUser.LocalisationLanguageId,
						pSourceLang,pTargetLang,
						pFileNameWithPath,pFormality,pMultiModeTranslation,pDictionaryProfile);
					returnValue="Ok";
				}
				
			}
			else if(Extension.ToUpper()=="HTM" || Extension.ToUpper()=="HTML")
			{
				// The web package gets a fixed host string as its last argument rather than
				// anything taken from the request.
				xMLPackage=objXMLPacker.CreateWebPackage(pEmailAdd,
					TransClientUser.ProductType,
					pActivationCode,
					TransClientUser.MachineId.ToString(),
					TransClientUser.LocalisationLanguageId,
					pSourceLang,pTargetLang,
					pFileNameWithPath,
					"www.msn.com");
				returnValue="Ok";
			}
			else
			{
				MessageBox.Show(this._TransLocalization.GetResourceString("TCCMessage21") + Extension.ToString() + this._TransLocalization.GetResourceString("TCCMessage22"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
				returnValue="";
			}
			if (returnValue.ToString()!="")
			{
				xMLPackage.Position=0;
				Newdoc=new XmlDocument();
				Newdoc.Load(xMLPackage);
				try 
				{
					if(!Directory.Exists(Talnolia_Response)) 
					{
						Directory.CreateDirectory(Talnolia_Response);
					}
					// pGUIDString is used as the full file name with no extension added, so the
					// caller decides the name, including any ".xml".
					XMLFilePath=Talnolia_Response+"\\"+pGUIDString;
					Newdoc.Save(XMLFilePath);
					return true;
				} 
				catch
				{
					return false;
				}
				
			}	
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the three time units to cboHMS; each call adds them again. Their order sets the
		/// index meaning used in LoadDocumentDataGrid: 0 Hours, 1 Minutes, 2 Seconds. The property
		/// controls are enabled while their combos are filled and disabled again afterwards.
		/// </summary>
		private void LoadCombobox()
		{
			cboHMS.Items.Add("Hours");
			cboHMS.Items.Add("Minutes");
			cboHMS.Items.Add("Seconds");
			if(this.LblLogOnUser.ToString()!="")
			{
				EnableDisableProperty(true);
				this._objLanguagePair = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);
				// LoadDataToCombo selects the first entry. The next line then replaces that with
				// the user's saved source language, localized for display.
				this.LoadDataToCombo(ref this.CboPropertySourceLanguage,this._objLanguagePair.GetSourceLanguageArray());
				this.CboPropertySourceLanguage.Text = this._objLanguagePair.GetLocalisedLanguage(TransClientUser.SourceLanguageForTCC);
				// The target list depends on the source text set on the line above, so these two
				// steps must stay in this order. Only targets offered for that source are loaded
				// before the saved target is applied.
				this.LoadDataToCombo(ref this.CboPropertyTargetLanguage,this._objLanguagePair.GetTargetLanguageArray(this.CboPropertySourceLanguage.Text));
				this.CboPropertyTargetLanguage.Text = this._objLanguagePair.GetLocalisedLanguage(TransClientUser.TargetLanguageForTCC);
				this.LoadDataToCombo(ref this.CboDocumentSourceLanguage,this._objLanguagePair.GetSourceLanguageArray());
				EnableDisableProperty(false);
			}
		}

		/// <summary>
		/// Clears the combo, adds each value in order and selects the first. An empty array makes
		/// SelectedIndex = 0 throw ArgumentOutOfRangeException, because the combo has no items.
		/// </summary>
		private void LoadDataToCombo(ref System.Windows.Forms.ComboBox pCombo,string[] pValues)
		{
			long i = 0;
			pCombo.Items.Clear();
			for (i = 0; i < pValues.Length; i++) 
			{
				pCombo.Items.Add(pValues[i]);
			}
			pCombo.SelectedIndex=0;
		}

		/// <summary>
		/// Snaps the checkbox column back to 40 pixels whenever it is resized, so the user cannot
		/// widen or hide it.
		/// </summary>
		public void MyIDColumnWidthChanged(object sender, EventArgs e)
		{
			DataGridColumnStyle dgcs=(DataGridColumnStyle)sender;
			dgcs.Width=40;
		}

		/// <summary>
		/// Caps the document column at 420 pixels but allows it to narrow. Example: dragging it to
		/// 500 sets 420, while 300 stays as it is. Any error, such as a sender that is not a column
		/// style, is swallowed.
		/// </summary>
		public void DocumentColumnWidthChanged(object sender, EventArgs e)
		{
			try
			{
				DataGridColumnStyle dgcs=(DataGridColumnStyle)sender;
				if(dgcs.Width>=420)
				{
					dgcs.Width=420;
				}
			}
			catch
			{
			}
			
		}

		/// <summary>
		/// When a checkbox in the Translate column changes, this commits that cell (EndEdit with
		/// abort false) and repaints the rest of the row. It then puts the cell back into edit mode
		/// so the user can keep toggling. Errors appear in a message box.
		/// </summary>
		private void BoolValueChanged(object sender, BoolValueChangedEventArgs e)
		{
			try
			{
				GrdDocument.EndEdit(GrdDocument.TableStyles[0].GridColumnStyles["Translate"],e.Row,
					false);
				RefreshRow(e.Row);
				GrdDocument.BeginEdit(GrdDocument.TableStyles[0].GridColumnStyles["Translate"],e.Row);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// Invalidates from the right edge of column 0 across the grid's width at the row's height,
		/// so the cells to the right of the first column in that row redraw.
		/// </summary>
		private void RefreshRow(int row)
		{
			Rectangle rowBounds= GrdDocument.GetCellBounds(row,0);
			Rectangle invalidateBounds = new Rectangle(rowBounds.Right, rowBounds.Top, GrdDocument.Width, rowBounds.Height);
			GrdDocument.Invalidate(invalidateBounds);
		}

		/// <summary>
		/// Creates the "Task" table and the grid's column styles, binds the grid, and loads the
		/// admin settings into their controls. The table has 17 columns but only 14 get a style.
		/// Id, DictionaryProfile and DefaultDictionaryProfile stay in the data without being shown,
		/// because a table style with columns limits the grid to those columns.
		/// </summary>
		private void LoadDocumentDataGrid()
		{
			DSSource = new DataSet();
			// The name "Task" must match dgts.MappingName and the Tables["Task"] lookup at
			// binding, or the style would not apply.
			m_dataTable= new DataTable( "Task" );
			m_dataTable.Columns.Add( new DataColumn( "Id", System.Type.GetType( "System.UInt32" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "Description", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "SrcLang", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "DestLang", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "Formality", System.Type.GetType( "System.String" ) ));
			m_dataTable.Columns.Add( new DataColumn( "AllowAlternateTranslations", System.Type.GetType( "System.String" )) );
			// Translate holds strings rather than booleans; the checkbox column maps them through
			// its TrueValue and FalseValue.
			m_dataTable.Columns.Add( new DataColumn( "Translate", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "Size", System.Type.GetType( "System.String" ) ));
			m_dataTable.Columns.Add( new DataColumn( "DictionaryProfile", System.Type.GetType( "System.String" )) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultDescription", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultSrcLang", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultDestLang", System.Type.GetType( "System.String" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultFormality", System.Type.GetType( "System.String" ) ));
			m_dataTable.Columns.Add( new DataColumn( "DefaultAllowAlternateTranslations", System.Type.GetType( "System.String" )) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultSize", System.Type.GetType( "System.String" ) ));
			m_dataTable.Columns.Add( new DataColumn( "ErrorFlag", System.Type.GetType( "System.UInt32" ) ) );
			m_dataTable.Columns.Add( new DataColumn( "DefaultDictionaryProfile", System.Type.GetType( "System.String" )) );
			DSSource.Tables.Add(m_dataTable);
			// Grid1..
			dgts.MappingName="Task";
			//==============================================================
			FormattableBooleanColumn pProperty = new FormattableBooleanColumn();
			pProperty.MappingName="Translate";
			pProperty.HeaderText="   ";
			pProperty.Alignment=HorizontalAlignment.Center;
			pProperty.Width=40;
			pProperty.ReadOnly = false;
			// With AllowNull off, the checkbox toggles between just two states and never shows an
			// indeterminate one.
			pProperty.AllowNull = false;
			// Ticking a box stores the text "true" in the row and unticking stores "false", so
			// code that reads Translate must compare against these strings.
			pProperty.TrueValue = "true";
			pProperty.FalseValue = "false";
			pProperty.WidthChanged+=new EventHandler(MyIDColumnWidthChanged);
			dgts.GridColumnStyles.Add(pProperty);
			// From here on, styles are addressed by index, so the order of the Add calls fixes the
			// numbers. Inserting a column would shift every index below it.
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[1].MappingName="Description";
			dgts.GridColumnStyles[1].HeaderText="Document";
			dgts.GridColumnStyles[1].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[1].Width=420;
			dgts.GridColumnStyles[1].ReadOnly=true;
			dgts.GridColumnStyles[1].NullText = string.Empty;
			// AllowSorting is set on the table style that owns this column, so it applies to the
			// whole table, alongside the grid-level setting at binding.
			dgts.GridColumnStyles[1].DataGridTableStyle.AllowSorting = false;
			dgts.GridColumnStyles[1].WidthChanged+=new EventHandler(DocumentColumnWidthChanged);
			//================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[2].MappingName="SrcLang";
			dgts.GridColumnStyles[2].HeaderText="Source Language";
			dgts.GridColumnStyles[2].Alignment=HorizontalAlignment.Left;
			// Optional columns are hidden by setting width 0 rather than removed. They stay in the
			// style at the same index and stay bound to the data.
			if(TransClientUser.DisplaySourceColumnForTCC)
			{
				dgts.GridColumnStyles[2].Width=100;
			}
			else
			{
				dgts.GridColumnStyles[2].Width=0;
			}
			dgts.GridColumnStyles[2].ReadOnly=true;
			dgts.GridColumnStyles[2].NullText = string.Empty;
			//==================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[3].MappingName="DestLang";
			dgts.GridColumnStyles[3].HeaderText="Target Language";
			dgts.GridColumnStyles[3].Alignment=HorizontalAlignment.Left;
			if(TransClientUser.DisplayTargetColumnForTCC)
			{
				dgts.GridColumnStyles[3].Width=100;
			}
			else
			{
				dgts.GridColumnStyles[3].Width=0;
			}
			dgts.GridColumnStyles[3].ReadOnly=true;
			dgts.GridColumnStyles[3].NullText = string.Empty;
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[4].MappingName="Formality";
			dgts.GridColumnStyles[4].HeaderText="Formality";
			dgts.GridColumnStyles[4].Alignment=HorizontalAlignment.Left;
			if(TransClientUser.DisplayFormalityColumnForTCC)
			{
				dgts.GridColumnStyles[4].Width=52;
			}
			else
			{
				dgts.GridColumnStyles[4].Width=0;
			}
			dgts.GridColumnStyles[4].ReadOnly=true;
			dgts.GridColumnStyles[4].NullText = string.Empty;
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[5].MappingName="AllowAlternateTranslations";
			dgts.GridColumnStyles[5].HeaderText="Display Alternative Translations";
			dgts.GridColumnStyles[5].Alignment=HorizontalAlignment.Left;
			if(TransClientUser.DisplayAllowAlternateTranslationsColumnForTCC)
			{
				dgts.GridColumnStyles[5].Width=170;
			}
			else
			{
				dgts.GridColumnStyles[5].Width=0;
			}
			dgts.GridColumnStyles[5].ReadOnly=true;
			dgts.GridColumnStyles[5].NullText = string.Empty;
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[6].MappingName="Size";
			dgts.GridColumnStyles[6].HeaderText="Size";
			dgts.GridColumnStyles[6].Alignment=HorizontalAlignment.Left;
			if(TransClientUser.DisplaySizeColumnForTCC)
			{
				dgts.GridColumnStyles[6].Width=50;
			}
			else
			{
				dgts.GridColumnStyles[6].Width=0;
			}
			dgts.GridColumnStyles[6].ReadOnly=true;
			dgts.GridColumnStyles[6].NullText = string.Empty;
			//=================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[7].MappingName="DefaultDescription";
			dgts.GridColumnStyles[7].HeaderText="Default Document";
			dgts.GridColumnStyles[7].Alignment=HorizontalAlignment.Left;
			// The Default* columns are always 0 wide. They carry each row's default values in the
			// grid without showing them.
			dgts.GridColumnStyles[7].Width=0;
			dgts.GridColumnStyles[7].ReadOnly=true;
			dgts.GridColumnStyles[7].NullText = string.Empty;
			//====================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[8].MappingName="DefaultSrcLang";
			dgts.GridColumnStyles[8].HeaderText="Default Source Language";
			dgts.GridColumnStyles[8].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[8].Width=0;
			dgts.GridColumnStyles[8].ReadOnly=true;
			dgts.GridColumnStyles[8].NullText = string.Empty;
			//=================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[9].MappingName="DefaultDestLang";
			dgts.GridColumnStyles[9].HeaderText="Default Target Language";
			dgts.GridColumnStyles[9].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[9].Width=0;
			dgts.GridColumnStyles[9].ReadOnly=true;
			dgts.GridColumnStyles[9].NullText = string.Empty;
		
			//==================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[10].MappingName="DefaultFormality";
			dgts.GridColumnStyles[10].HeaderText="Default Formality";
			dgts.GridColumnStyles[10].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[10].Width=0;
			dgts.GridColumnStyles[10].ReadOnly=true;
			dgts.GridColumnStyles[10].NullText = string.Empty;

			//==================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[11].MappingName="DefaultAllowAlternateTranslations";
			dgts.GridColumnStyles[11].HeaderText="Default Allow Alternate Translations";
			dgts.GridColumnStyles[11].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[11].Width=0;
			dgts.GridColumnStyles[11].ReadOnly=true;
			dgts.GridColumnStyles[11].NullText = string.Empty;
			//==================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			dgts.GridColumnStyles[12].MappingName="DefaultSize";
			dgts.GridColumnStyles[12].HeaderText="Default Size";
			dgts.GridColumnStyles[12].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[12].Width=0;
			dgts.GridColumnStyles[12].ReadOnly=true;
			dgts.GridColumnStyles[12].NullText = string.Empty;

			//==================================================================================
			dgts.GridColumnStyles.Add(new DataGridTextBoxColumn());
			// ErrorFlag is always hidden; the value travels with the row for code that reads it.
			dgts.GridColumnStyles[13].MappingName="ErrorFlag";
			dgts.GridColumnStyles[13].HeaderText="ErrorFlag";
			dgts.GridColumnStyles[13].Alignment=HorizontalAlignment.Left;
			dgts.GridColumnStyles[13].Width=0;
			dgts.GridColumnStyles[13].ReadOnly=true;
			dgts.GridColumnStyles[13].NullText = string.Empty;
			//==================================================================================
			GrdDocument.TableStyles.Add(dgts);
			GrdDocument.AllowSorting=false;
			GrdDocument.DataSource=DSSource.Tables["Task"];
			// Gets the DataView behind the grid binding (a bound DataTable is listed through its
			// default view) and turns off adding and deleting. The user cannot create or remove
			// rows from the grid, so rows must be added and removed in code.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[GrdDocument.DataSource,GrdDocument.DataMember];
			DataView dv = (DataView)cm.List;
			dv.AllowNew=false;
			dv.AllowDelete=false;


			//Admin Settings
			this.TxtJobStatusTimeInterval.Text=TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_JOB_STATUS_INTERVAL.ToString());
			// Only a non-empty stored value is applied. Int32.Parse throws FormatException on
			// non-numeric text, and the index must fall within cboHMS's items. Example: "1"
			// selects Minutes.
			if(TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_HOURS_MINUTES_SECONDS.ToString())!="")
			{
				this.cboHMS.SelectedIndex=Int32.Parse(TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_HOURS_MINUTES_SECONDS.ToString()));
			}
			this.TxtDictionaryDownloadInterval.Text=TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_DICTIONARY_DOWNLOAD_INTERVAL.ToString());
			// Same rule for the dictionary install unit: an empty value leaves the selection
			// alone, and any other value is parsed and must fall within the combo's items.
			if(TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY.ToString())!="")
			{
				this.CboHDWInstallDictionary.SelectedIndex=Int32.Parse(TransClientUser.GetAttributeValue(((System.Windows.Forms.Control)this.LblLogOnUser).Text.ToString(),TransConstants.CONST_HOURS_DAYS_WEEKS_INSTALL_DICTIONARY.ToString()));
			}
			((System.Windows.Forms.Button)this.btnApplySettings).Enabled = false;
		}

		/// <summary>
		/// Writes pLog to the event log under the "Talnolia Log" source, creating that source, in a
		/// log of the same name, if it does not exist yet. Any failure, including lacking rights to
		/// create the source, is shown in a message box rather than thrown.
		/// </summary>
		private void _EventLog(string pLog)
		{
			try
			{
				if(!System.Diagnostics.EventLog.SourceExists("Talnolia Log"))
				{
					System.Diagnostics.EventLog.CreateEventSource("Talnolia Log","Talnolia Log");
				}
				System.Diagnostics.EventLog myEventLog=new System.Diagnostics.EventLog();
				myEventLog.Source = "Talnolia Log";
				myEventLog.WriteEntry(pLog);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}

		/// <summary>
		/// Refreshes the job status grid from the status service, retries pending uploads, and
		/// updates the tray icon and connection label. On any failure it falls back to the last
		/// good status data plus the pending list. It then downloads translated files whether or
		/// not the status call worked. When _lAllowLoad is false, only the download part runs.
		/// </summary>
		public void LoadJobStatus()
		{
			string strWeb;
			System.Net.WebRequest myWebRequest;
			System.Net.WebProxy myProxy;
			System.Net.WebResponse myWebResponse;
			Stream jobstatusObjStream;
			Encoding jobstatusEnc;
			StreamReader jobstatusReader;
			try
			{
				
				if(this._lAllowLoad)
				{
					// Example: a logon label of "a b" is sent as EMail=a%20b, followed by the
					// user's localization id.
					strWeb=ConfigurationSettings.AppSettings["GetStatusURL"]+"?EMail="+Uri.EscapeDataString(((System.Windows.Forms.Control)this.LblLogOnUser).Text)+"&LocalisationId="+this.TransClientUser.LocalisationLanguageId.ToString();
					myWebRequest = System.Net.WebRequest.Create(strWeb);
					myProxy = new System.Net.WebProxy();
					myProxy = (System.Net.WebProxy)myWebRequest.Proxy;
					// Default credentials are given to the proxy only when it bypasses local
					// addresses.
					if (myProxy.BypassProxyOnLocal==true)
					{  
						myProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
					}
					myWebResponse = myWebRequest.GetResponse();   
					// The data set is cleared only after GetResponse succeeds, so a failed request
					// leaves the previous rows in place. Clearing before ReadXml stops rows piling
					// up across polls.
					JobStatusDS.Clear();
					jobstatusObjStream = myWebResponse.GetResponseStream();
					jobstatusEnc = System.Text.Encoding.GetEncoding("utf-8");
					jobstatusReader=new StreamReader(jobstatusObjStream,jobstatusEnc);
					JobStatusDS.ReadXml(jobstatusReader);
					if(JobStatusDS.Tables.Count>0)
					{
						if(JobStatusDS.Tables[0].Rows.Count>=1)
						{
							// Snapshots the result as a clone of the schema plus imported copies
							// of the rows; the failure path uses it to rebuild the grid. The
							// snapshot is replaced only when at least one row arrived, so an empty
							// reply keeps the older one.
							JobStatusDSTemp=JobStatusDS.Clone();
							System.Data.DataRow [] rows = JobStatusDS.Tables[0].Select();
							DataTable Table3 = JobStatusDSTemp.Tables[0];
							foreach (DataRow row in rows)
							{
								Table3.ImportRow(row);
							}
						}
					}
					jobstatusReader.Close();
					myWebResponse.Close();
					// The grid is rebound with the table it shows. (Setting DataSource alone makes
					// Mono's DataGrid drop DataMember and the "Table" style's columns.)
					GrdJobStatus.SetDataBinding(JobStatusDS,GrdJobStatus.DataMember);
					if(JobStatusDS.Tables.Count>0)
					{
						if(JobStatusDS.Tables[0].Rows.Count>=1)
						{
							// "Table" is the table name ReadXml gives to repeated Table elements,
							// the same shape the pending list uses. The grid is pointed at it only
							// when it has rows.
							GrdJobStatus.DataMember="Table";
						}
					}
					
					string pendingxml;
					// PendingJobs.xml lists request files that were not yet uploaded. Each
					// UnitOfWorkClientFileName under NewDataSet/Table is passed to _UploadXML
					// again, and the list file is deleted after one pass, whatever each upload
					// returned.
					pendingxml=this.TempPendingJobDirectory +"\\PendingJobs.xml";
					if (File.Exists(pendingxml))
					{
						XmlDocument xmlDoc;
						XPathNavigator navigator ;
						string xpathExp;
						XPathNodeIterator nodeIter;
						xmlDoc = new XmlDocument();
						xmlDoc.Load(pendingxml);
						navigator = xmlDoc.CreateNavigator();
						xpathExp = "NewDataSet/Table";
						nodeIter = navigator.Select(navigator.Compile(xpathExp));
						while(nodeIter.MoveNext()) 
						{
							XPathNavigator curNav = nodeIter.Current;
							
							XPathNodeIterator filters=curNav.SelectChildren("UnitOfWorkClientFileName","");
							while(filters.MoveNext())
							{
								// The upload result is compared as text against the web exception
								// message for HTTP 400, ignoring case.
								this.UploadXMLRetValue=this._UploadXML(filters.Current.Value.ToString());
								if(this.UploadXMLRetValue.ToUpper()=="The remote server returned an error: (400) Bad Request.".ToUpper())
								{
									XmlDocument filepath;
									Stream xmlstream;
									CTransXMLPacker objXMLPacker;
									filepath=new XmlDocument();
									filepath.Load(filters.Current.Value.ToString());
									xmlstream=new MemoryStream();
                					// The request file is copied into memory and rewound before
                					// GetAttributeValue reads it. That call fills
                					// objXMLPacker.Directory, which the message then shows.
                					filepath.Save(xmlstream);
									objXMLPacker=new CTransXMLPacker();
									xmlstream.Position=0;
									objXMLPacker.GetAttributeValue(xmlstream);
									MessageBox.Show(this._TransLocalization.GetResourceString("TCCMessage36") + "'" + objXMLPacker.Directory + "'" + this._TransLocalization.GetResourceString("TCCMessage37"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
								}
							}
						}
						File.Delete(pendingxml);
					}

					try
					{
						// A non-empty label means the previous poll failed, so the normal icon
						// comes back only on the first success after a failure. Clearing the label
						// below resets that state.
						if(((Label)lblConnectionStatus).Text!="")
						{
							string directory = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry();
							// Both branches build the same path whether or not the registry
							// directory ends with a backslash. Example: "C:\App" and "C:\App\"
							// both give "C:\App\TCC\TTCC.ico". Icon errors are ignored.
							if(directory.EndsWith(@"\"))
							{
								notifyIcon1.Icon=new Icon(directory+@"TCC\TTCC.ico");
							}
							else
							{
								notifyIcon1.Icon=new Icon(directory+@"\TCC\TTCC.ico");
							}
						}
					}
					catch
					{
					}

					((Label)lblConnectionStatus).Text="";	
				}
			}
			catch(System.Exception ex)
			{
				// The error text goes to the event log before the connection state and the grid
				// are updated.
				_EventLog(ex.Message);
				try
				{
					// The label is empty until this failure is shown, so the icon changes on the
					// first failed poll.
					if(((Label)lblConnectionStatus).Text=="")
					{
						string directory = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry();
						if(directory.EndsWith(@"\"))
						{
							notifyIcon1.Icon=new Icon(directory+@"TCC\TCC_NoConnection.ico");
						}
						else
						{
							notifyIcon1.Icon=new Icon(directory+@"\TCC\TCC_NoConnection.ico");
						}
					}
				}
				catch
				{
				}
				((Label)lblConnectionStatus).Text="Connection Failed !!!";
				//=========================================================================================
				string pendingxml;
				// Offline, the grid is rebuilt from the last good snapshot when a pending list
				// exists. Because JobStatusDS is replaced with a new clone, the grid must be
				// rebound to the new instance.
				pendingxml=this.TempPendingJobDirectory +"\\PendingJobs.xml";
				if (File.Exists(pendingxml))
				{
					JobStatusDS.Clear();
					if(JobStatusDSTemp.Tables.Count>0)
					{
						if(JobStatusDSTemp.Tables[0].Rows.Count>=1)
						{
							JobStatusDS=JobStatusDSTemp.Clone();
							System.Data.DataRow [] rows = JobStatusDSTemp.Tables[0].Select();
							DataTable Table3 = JobStatusDS.Tables[0];
							foreach (DataRow row in rows)
							{
								Table3.ImportRow(row);
							}
						}
					}
					GrdJobStatus.SetDataBinding(JobStatusDS,GrdJobStatus.DataMember);
					if(JobStatusDS.Tables.Count>0)
					{
						if(JobStatusDS.Tables[0].Rows.Count>=1)
						{
							GrdJobStatus.DataMember="Table";
						}
					}
					// ReadXml adds the pending entries to the restored rows, so the grid shows the
					// last known jobs plus the queued ones. The grid is rebound afterwards to pick
					// them up.
					JobStatusDS.ReadXml(pendingxml);
					GrdJobStatus.SetDataBinding(JobStatusDS,GrdJobStatus.DataMember);
					if(JobStatusDS.Tables.Count>0)
					{
						if(JobStatusDS.Tables[0].Rows.Count>=1)
						{
							GrdJobStatus.DataMember="Table";
						}
					}
				}
				//=========================================================================================
			} 
			//=======================================================================================
			//Downloading Translate Documents....
			//=======================================================================================
			try
			{
				// The flag keeps a second call from starting a download while one is still marked
				// running; such a call simply skips it.
				if(!(DownloadTranslatedFilesRunning))
				{
					DownloadTranslatedFilesRunning=true;
					this._DownloadTranslatedFiles();
					DownloadTranslatedFilesRunning=false;
				}
			}
			catch
			{
				// Clearing the flag on failure stops one exception from blocking every later
				// download.
				DownloadTranslatedFilesRunning=false;
			}
			//=======================================================================================
			//Downloading Ends Here....
			//======================================================================================
		}
	}
}
