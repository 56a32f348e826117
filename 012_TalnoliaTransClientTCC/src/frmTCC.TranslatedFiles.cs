/*
 * Part of the TCC form that receives translated job packets, saves each as a readable document and
 * marks its job complete on the server, then refreshes the job list. It also reads and records the
 * folder for web translations, appends pending-job entries to an XML job file, and reads or
 * creates Word document variables that flag a document as translated. The remaining handlers
 * validate the document-size box, refresh the job grid, show F1 help per tab and push a chosen
 * dictionary profile into the task grid. The field strDirPath is shared: both the packet handler
 * and the path reader overwrite it, so its value reflects whichever ran last. The
 * LoadJobStatusRunning flag is also shared, so two paths never run LoadJobStatus at once.
 */
#region Using Directives
using System;
using System.Configuration;
using System.Net;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using Talnolia.TransClient.Common;
using Talnolia.Common;
using Talnolia.TransClient.ALI;
using ComboDataGridTest;
using Word=Microsoft.Office.Interop.Word ;
using System.Xml;
#endregion

namespace Talnolia.TransClient.TCC
{
	/// <summary>
	/// Maintains the view for the TCC user interface.
	/// </summary>
	public partial class frmTCC:System.Windows.Forms.Form
	{
		#region Event methods

		/// <summary>
		/// Decrypts the packet at pFileName and writes the document bytes to a new file. The file
		/// is named after the packet's inner file name plus the source and target language names.
		/// The packet is then deleted and the result opened with its associated program. The job is
		/// marked complete even when pFileName does not exist. Any failure, including one rethrown
		/// from _SetJobStatusToComplete, ends in an error box, and a failure before that call
		/// leaves the job unmarked.
		/// </summary>
		private void _NotifyUserAboutTranslatedFiles(string pFileName, string  pQueueID , string  pIEAddInJob)
		{
			//Create Physical File at specified folders

			try
			{
				if (System.IO.File.Exists(pFileName))
				{
					string _pFilename = "";
					CTransXMLPacker xmlpak = new CTransXMLPacker() ; 

					//Get the decrypted file
					byte [] doc  ;
					// Both the decrypted bytes and the attribute values come from the same packet
					// file, so it must still exist until the copy is written.
					doc = xmlpak.DecryptInsertedFile(pFileName);
  					
					//Get Attribute values 
					xmlpak.GetAttributeValue(pFileName);


					//Get Source and Target Language description
					string pSourcelanguage = (_getLanguageByCode(xmlpak.SourceLanguage .ToString()));
					string pTargetlanguage = (_getLanguageByCode(xmlpak.TargetLanguage.ToString())) ;
					
					//Extract the document name and document type from downloaded translated file
					string _pPacketFileName = System.IO.Path.GetFileName(xmlpak.FileName);
					// The split uses the last dot, so "report.v2.doc" gives name "report.v2" and
					// type "doc". A name with no dot makes LastIndexOf return -1, Substring
					// throws, and the error box is shown.
					string _pName = _pPacketFileName.Substring(0,_pPacketFileName.LastIndexOf(".",_pPacketFileName.Length)) ; 
					string _pType = _pPacketFileName.Substring(_pPacketFileName.LastIndexOf(".",_pPacketFileName.Length) +1); 

					 // The packet's own Directory attribute replaces whatever the shared field
					 // held before.
					 strDirPath = xmlpak.Directory  ; 


					if( strDirPath.ToString()!="")
					{
						// If directory does not exist, create it
						if (!System.IO.Directory.Exists(strDirPath))
						{
							System.IO.Directory.CreateDirectory(strDirPath);
						}
					}
					

					System.IO.FileStream _objOut  ;


					System.IO.BinaryWriter _objWriter ;
				
					

					if( strDirPath.ToString()!="")
					{
						
						
						// For example, name "report", languages "English" and "French" and type
						// "doc" give "report English-French.doc" in that folder.
						_pFilename = strDirPath + @"\" + _pName  + " " + pSourcelanguage + "-" +pTargetlanguage  +"." +_pType;
						if (System.IO.File.Exists(_pFilename))
						{
							
							// If that name is taken, the queue ID is appended, as in "report
							// English-French-17.doc". An existing file with that longer name is
							// not checked again.
							_pFilename = strDirPath + @"\" + _pName  + " " + pSourcelanguage + "-" +pTargetlanguage  +"-" +pQueueID+"." +_pType;

						}
					}
					else
					{
						
						// An empty packet directory falls back to the Talnolia_Request folder with
						// the same naming rule.
						_pFilename = Talnolia_Request + @"\" + _pName  + " " + pSourcelanguage + "-" +pTargetlanguage  +"." +_pType;

						if (System.IO.File.Exists(_pFilename))
						{
							
							_pFilename = Talnolia_Request + @"\" + _pName  + " " + pSourcelanguage + "-" +pTargetlanguage  +"-" +pQueueID+"." +_pType;

						}
					}



					_objOut = new System.IO.FileStream(_pFilename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
	
					  _objWriter = new System.IO.BinaryWriter(_objOut);
					
					_objWriter.Write(doc) ; 


					
					// Closing the writer before the stream flushes the buffered bytes, so the file
					// is complete before it is opened below.
					_objWriter.Close() ; 
					_objOut.Close() ;

					// The encrypted packet is removed only after its content is safely on disk.
					if (System.IO.File.Exists(pFileName))
					{
						System.IO.File.Delete(pFileName);
					}


					// Opens the saved file with whatever program the shell associates with its
					// extension.
					System.Diagnostics.Process.Start(_pFilename);
				}

				//Update the Job Status to Completed Job Status Screen



				_SetJobStatusToComplete(pQueueID);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
				
		}
		/// <summary>
		/// Returns the folder from CTransRegistry.GetFolderPath and stores it in strDirPath as a
		/// side effect. Any exception yields "" and leaves the field empty.
		/// </summary>
		private string ReadTranslatedFilePathXMLFile()
		{
			try
			{
				strDirPath = "";
				
				string _rigFolder = CTransRegistry.GetFolderPath() ;

				strDirPath  = _rigFolder ;
				return strDirPath;
			}
			catch
			{
				return "";
			}



		}
		void btnTranslatedWebFilePath_Click(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// Shows the current save folder and asks whether to change it. On Yes and a folder choice,
		/// it writes that folder to TranslatedWebFilePath.xml in the registry folder and returns
		/// it. It returns "" on No, on a cancelled dialog or on any error.
		/// </summary>
		private string _SetTranslatedWebFilePath()
		{
			string folderpath = "";
			try
			{
				DialogResult Result ; 
				if(ReadTranslatedFilePathXMLFile() == "")
				{
					// An empty result from the registry read means the Talnolia_Request folder is
					// the one in effect, so that is shown instead.
					Result = System.Windows.Forms.MessageBox.Show("Current Path is :'"+Talnolia_Request +"'\n Do you want to change the path for saving Web translated files","Talnolia Information",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				}
				else
				{
					Result = System.Windows.Forms.MessageBox.Show("Current Path is :'"+ReadTranslatedFilePathXMLFile() +"'\n Do you want to change the path for saving Web translated files","Talnolia Information",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				}

				if(Result == DialogResult.Yes)
				{
					FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
					if(openFileDialog1.ShowDialog() == DialogResult.OK)
					{
						folderpath = openFileDialog1.SelectedPath.ToString();
						string appPath;
						XmlTextWriter xmlTW;

						
						string _rigFolder = CTransRegistry.GetFolderPath() ;

						appPath = _rigFolder+ @"\TranslatedWebFilePath.xml";
						// The writer creates or overwrites the file, and a null encoding makes it
						// write UTF-8.
						xmlTW = new XmlTextWriter(appPath,null);
						xmlTW.Formatting =Formatting.Indented ;

						xmlTW.WriteStartDocument();
						xmlTW.WriteStartElement ("root");
						xmlTW.WriteStartElement ("default");
						xmlTW.WriteElementString ("dirpath",folderpath);
						xmlTW.WriteEndElement();
						// WriteEndDocument closes the still-open root element, giving
						// root/default/dirpath with the chosen folder as text.
						xmlTW.WriteEndDocument ();
						xmlTW.Flush();
						xmlTW.Close();
							
						return folderpath;
						
					}
					else
						return "";
				}
				else
					return "";
			}
			catch
			{
				return "";
			}


		}
		/// <summary>
		/// Calls the SetCompleteJobURL address from the application settings with the queue ID as
		/// the QueueId query value. It then reloads the job list. A failed request shows its
		/// message and is rethrown, so the caller in _NotifyUserAboutTranslatedFiles reports it a
		/// second time.
		/// </summary>
		private void _SetJobStatusToComplete(string pQueueID)
		{
			try
			{
				string URLString = System.Configuration.ConfigurationSettings.AppSettings["SetCompleteJobURL"] + "?QueueId="+pQueueID;

				
				WebRequest objRequest = System.Net.WebRequest.Create(URLString);
				
				WebProxy myProxy = new WebProxy();
				
				myProxy=(WebProxy)(objRequest.Proxy);
				
				// Default credentials are given to the proxy only when it is set to bypass local
				// addresses.
				if (myProxy.BypassProxyOnLocal)
				{
					myProxy.Credentials=CredentialCache.DefaultCredentials ;
				}

				
				WebResponse objResponse = objRequest.GetResponse();
				Stream ReceiveStream = objResponse.GetResponseStream();
				
				Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
				
				StreamReader readStream = new StreamReader( ReceiveStream, encode );
				
				Char[] read = new Char[100];
				
				// The reply is read in 100-character chunks until the end and discarded. Only a
				// successful response matters here.
				int count = readStream.Read( read, 0, 100 );
				while (count > 0)
				{
					string str =  new String(read, 0, count);
					str.ToString();
					count = readStream.Read(read, 0, 100 );
				}
				
				try
				{
					
					// The flag stops a second reload while one is running, and the catch resets it
					// so a failed load does not block later refreshes.
					if(!LoadJobStatusRunning)
					{
						LoadJobStatusRunning = true;
						LoadJobStatus();
						LoadJobStatusRunning=false;
					}
					
				}
				catch
				{
					LoadJobStatusRunning = false;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"",MessageBoxButtons.OK,MessageBoxIcon.Information);
				throw ex;
			}
		}

		/// <summary>
		/// Loads the XML file, finds the first node matching the XPath in pRootNodeName and appends
		/// a new pNodeName element describing a pending translate job. The file is then saved back
		/// in place. If no node matches, AppendChild is called on null and the exception reaches
		/// the caller.
		/// </summary>
		public void CreateChildNodes(string pFileName, string pRootNodeName, string  pNodeName,string  pDocument,string pXMLFilePath)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, loading never fetches external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(pFileName);
				XmlNode ParentNode = doc.SelectSingleNode(pRootNodeName);
				XmlNode ChildNode = doc.CreateElement(pNodeName);
				ParentNode.AppendChild(ChildNode);
				
				XmlNode QueueID = doc.CreateElement("QueueID");
				QueueID.InnerText ="";

				ChildNode.AppendChild(QueueID);

				// Added RequestId 

				XmlNode RequestID = doc.CreateElement("RequestID");
				RequestID.AppendChild(doc.CreateTextNode(""));

				ChildNode.AppendChild(RequestID);

				XmlNode UnitOfWorkID = doc.CreateElement("UnitOfWorkID");
				UnitOfWorkID.AppendChild(doc.CreateTextNode(""));

				ChildNode.AppendChild(UnitOfWorkID);
				
				XmlNode QueueStatus = doc.CreateElement("QueueStatusID");
				// Starts the entry with status ID -1 and text "Pending". Queue, request and
				// unit-of-work IDs stay empty.
				QueueStatus.AppendChild(doc.CreateTextNode("-1"));
				ChildNode.AppendChild(QueueStatus);
				
				XmlNode Status = doc.CreateElement("Status");
				Status.AppendChild(doc.CreateTextNode("Pending"));
				ChildNode.AppendChild(Status);

				XmlNode JobType = doc.CreateElement("JobType");
				JobType.AppendChild(doc.CreateTextNode("Translate"));
				ChildNode.AppendChild(JobType);

				string strDate = _GetDate(DateTime.Now);
				XmlNode Date = doc.CreateElement("Date");
				Date.AppendChild(doc.CreateTextNode(strDate));
				ChildNode.AppendChild(Date);

				string strTime = _GetTime();
				XmlNode Time = doc.CreateElement("Time");
				Time.AppendChild(doc.CreateTextNode(strTime));
				ChildNode.AppendChild(Time);

				XmlNode NodeDocument = doc.CreateElement("Document");
				NodeDocument.AppendChild(doc.CreateTextNode(pDocument));
				ChildNode.AppendChild(NodeDocument);
				// Path of XMl File.
				XmlNode WebDocumentPath1 = doc.CreateElement("UnitOfWorkClientFileName");
				// The same path is stored as both the client file name and the client file path.
				WebDocumentPath1.AppendChild(doc.CreateTextNode(pXMLFilePath));
				ChildNode.AppendChild(WebDocumentPath1);

				XmlNode WebDocumentPath = doc.CreateElement("UnitOfWorkClientFilePath");
				WebDocumentPath.AppendChild(doc.CreateTextNode(pXMLFilePath));
				ChildNode.AppendChild(WebDocumentPath);

				doc.Save(pFileName);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Builds a zero-padded day/month/year string, so day 5 of month 3 gives "05/03/" followed
		/// by the four-digit year.
		/// </summary>
		string _GetDate(DateTime  pDateTime)
		{
			try
			{
				string sDate =(pDateTime.Day).ToString("00") + "/" + (pDateTime.Month).ToString("00") + "/" + (pDateTime.Year).ToString("0000");
				return sDate;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Turns the current time into a 12-hour string with AM or PM. Hour 15 and minute 07 give
		/// "3:07 PM", 12:30 gives "12:30 PM", and 09:30 keeps its zero as "09:30 AM". Midnight
		/// comes out as "00:xx AM".
		/// </summary>
		string _GetTime()
		{
			try
			{
				DateTime objdt=DateTime.Now;
				// The ':' in this format is the culture's time separator, so the split below has
				// to use the right character.
				string dateText= objdt.ToString("dd/MM/yyyy HH:mm");
				string[] dateAndTime= dateText.Split(' ');
				string[] timeParts;
				// For localisation ID 0x0410 the time parts are split on a dot instead of a colon.
				if (TransClientUser.LocalisationLanguageId.ToString()=="0x0410")
				{
					timeParts = dateAndTime[1].Split('.');
				}
				else
				{
					timeParts = dateAndTime[1].Split(':');
				}
				string strHour = timeParts[0];
				string strMins = timeParts[1];
				
				if(Convert.ToInt32(strHour.Trim()) == 12)
				{
					string sTime = (Convert.ToString(Convert.ToInt32(strHour.Trim())) + ":" + strMins.Trim() + " PM");
					return sTime; 
				}

				if(Convert.ToInt32(strHour.Trim()) > 12)
				{
					string sTime = (Convert.ToString(Convert.ToInt32(strHour.Trim()) - 12) + ":" + strMins.Trim() +" PM");
					return sTime; 
				}
				
				string lTime = (strHour.Trim() + ":" + strMins.Trim() + " AM");
				return lTime;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// This function check whether current document is already translated or not
		/// </summary>		
		/// <returns>
		///<b>Boolean</b>, <br>
		///true/false => Document is tranalted /Not translated <br> 
		///</returns>
		private bool _IsAlreadyTranslated(Word.Document pDocument)
		{
			try
			{
				string strtempVarName = "Trans_Translated";
				if (_GetvariableValue(strtempVarName,pDocument)=="0")
					return  false;
				else
					return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
		}

		/// <summary>
		/// This function gets the value represented by variable
		/// </summary>
		/// <param name="pVariable">Variable name</param>
		/// <returns>String which contain value of variable</returns>
		private string _GetvariableValue(string pVariable,Word.Document pDocument)
		{
			try
			{
				return _GetVariable(pDocument,pVariable).Value ;
			}
			catch
			{
				_AddVariable(pVariable,"0",pDocument);
				return "0" ;
			}
		}

		/// <summary>
		/// This function add Variables To  word documents
		/// </summary>
		/// <param name="pVariableName">variable name</param>
		/// <param name="pVariableValue">Variable value</param>
		/// <returns>NONE</returns>
		private void _AddVariable(string pVariableName,string pVariableValue,Word.Document pDocument)
		{
			try
			{
				object _VariableValue = pVariableValue  ; 
				// Word's Variables.Add takes its value by reference as an object, hence the boxed
				// local.
				pDocument.Variables.Add(pVariableName,ref _VariableValue);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// This function gets the value represented by variable
		/// </summary>
		/// <param name="pVariable">Variable name</param>
		/// <returns>String which contain value of variable</returns>
		private string GetVariableValue(string pVariable,Word.Document pDocument)
		{
			try
			{
				Word.Variable _objvariable;
				_objvariable=GetVariable(pDocument,pVariable);
				if( _objvariable != null)
					return _objvariable.Value;
				else
					return "";
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Blocks the decimal point, minus sign and comma, so only whole, non-negative sizes can be
		/// typed.
		/// </summary>
		private void LstPropertyDocumentSize_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if((e.KeyChar == '.' || e.KeyChar == '-' || e.KeyChar == ','))
			{
				e.Handled = true;	
				return;
			}

			e.Handled = false;

		}

		/// <summary>
		/// Cancelling keeps focus in the size box until it holds a whole number no larger than its
		/// Maximum. With a Maximum of 500, typing 600 is rejected with TCCMessage29. Empty or
		/// non-numeric text gets TCCMessage30, and a value beyond the int range is treated like one
		/// above Maximum.
		/// </summary>
		private void LstPropertyDocumentSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{				
				int intDocsize = int.Parse(((NumericUpDown)sender).Text);

				if( (decimal)intDocsize > this.LstPropertyDocumentSize.Maximum )
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage29" ) + " " + this.LstPropertyDocumentSize.Maximum.ToString() , "Talnolia Information"); 
					e.Cancel = true;
				}	
			}
			catch(FormatException)
			{
				System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage30"),"Talnolia Information");
				e.Cancel = true;
			}
			catch(OverflowException)
			{
				System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage29") + " " + this.LstPropertyDocumentSize.Maximum.ToString(),"Talnolia Information"); 
				e.Cancel = true;
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,"");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The button is disabled while the job list loads and re-enabled on every path, so
		/// repeated clicks cannot queue extra loads.
		/// </summary>
		private void BtnRefresh_Click(object sender, System.EventArgs e)
		{	
			_lAllowLoad = true ; 
			try
			{
				

				BtnRefresh.Enabled = false;

				try
				{
					if(!LoadJobStatusRunning)
					{
						LoadJobStatusRunning = true;
						LoadJobStatus();
						LoadJobStatusRunning=false;
					}
				}
				catch
				{
					LoadJobStatusRunning = false;
				}


				BtnRefresh.Enabled = true;
				BtnRefresh.Focus();
			}
			catch
			{
				BtnRefresh.Enabled = true;
				BtnRefresh.Focus();
			}
		}

		

		private void TabControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F1)
			{
				HelpNavigator navigator = HelpNavigator.Topic;

				// Focus moves input focus to that tab page and returns whether it succeeded, so
				// the first page that accepts focus picks the help topic. The popup is always
				// placed at tabDragAndDrop's position.
				if(tabDragAndDrop.Focus())
				{
					Help.ShowPopup(tabDragAndDrop,"This is an help for Document tab",new Point(this.Location.X + tabDragAndDrop.Location.X,this.Location.Y + tabDragAndDrop.Location.Y));
					Help.ShowHelp(this ,helpfile, navigator, "Document.htm");		
				}
				else if(tabJobStatus.Focus())
				{
					Help.ShowPopup(tabDragAndDrop,"This is an help for Job Status tab",new Point(this.Location.X + tabDragAndDrop.Location.X,this.Location.Y + tabDragAndDrop.Location.Y));
					Help.ShowHelp(this,helpfile, navigator, "JobStatus.htm");
				}
				else if(tabDownloadStatus.Focus())
				{
					Help.ShowPopup(tabDragAndDrop,"This is an help for Dictionary Download tab",new Point(this.Location.X + tabDragAndDrop.Location.X,this.Location.Y + tabDragAndDrop.Location.Y));
					Help.ShowHelp(this,helpfile, navigator, "DictionaryDownoad.htm");
				}
				else
				{
					Help.ShowPopup(tabDragAndDrop,"This is an help for Property tab",new Point(this.Location.X + tabDragAndDrop.Location.X,this.Location.Y + tabDragAndDrop.Location.Y));
					Help.ShowHelp(this,helpfile, navigator, "Property.htm");
				}
			}
		}
		/// <summary>
		/// Maps a hex language code, compared in upper case, to a language name, so "0x0c0a"
		/// matches "0X0C0A" and gives "Spanish". Unknown codes return "".
		/// </summary>
		private string _GetLanguage(string _pTempDetectedLanguage)
		{
			string _pLanguage = "";

			switch(_pTempDetectedLanguage.ToUpper())
			{
				case "0X0809":
					_pLanguage = "English";
					break;
				case "0X040C":
					_pLanguage = "French";
					break;
				case "0X0407":
					_pLanguage = "German";
					break;
				case "0X0410":
					_pLanguage = "Italian";
					break;
				case "0X0C0A":
					_pLanguage = "Spanish";
					break;
				case "0X0816":
					_pLanguage = "Portuguese";
					break;
				case "0X0403":
					_pLanguage = "Catalan";
					break;
				case "0X0406":
					_pLanguage = "Dansk";
					break;
				case "0X0413":
					_pLanguage = "Dutch";
					break;
				case "0X0414":
					_pLanguage = "Norwegian";
					break;
				case "0X0418":
					_pLanguage = "Romanian";
					break;
				case "0X041D":
					_pLanguage = "Swedish";
					break;
			}
			return _pLanguage;
		}






		/// <summary>
		/// Only when ClickStatus is set and an item is selected, the profile text is written into
		/// column 8 of the selected row of the Task table, and the grid is rebound to show it.
		/// </summary>
		private void CboDocumentDictionaryProfile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if((ClickStatus == true) && (CboDocumentDictionaryProfile.SelectedIndex!=-1))
			{
				m_dataTable = DSSource.Tables["Task"];
				
				m_dataTable.Rows[SelectedRowIndex][8] = CboDocumentDictionaryProfile.Text;
				GrdDocument.DataSource = m_dataTable;	
				
			}	
		
			
		}

		#endregion
	}
}
