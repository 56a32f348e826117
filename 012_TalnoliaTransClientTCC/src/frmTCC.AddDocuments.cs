/*
 * Handles application start-up and the document-adding side of the TransClient form. Main allows
 * only one running instance and otherwise signals that instance through a timestamp file. The
 * drag-drop and Browse handlers pass each chosen file to _AddFilesToDocumentDG, which counts words
 * and adds a row to the "Task" table with a status flag. Files it rejects as already translated or
 * too large are gathered in shared name lists, shown once per batch and then cleared. The file
 * also cancels or removes a selected job in the job-status grid, and starts a dictionary download.
 */
namespace Talnolia.TransClient.TCC
{
	#region References.
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Net;
	using System.IO;
	using System.Text;
	using System.Data;
	using System.Xml;
	using XPath = System.Xml.XPath;
	using System.Resources;

	using System.Diagnostics;
	using Talnolia.TransClient.Common;
	using System.Collections;
	using Talnolia.TransClient.ALI;

	using System.Windows.Forms.Design;
	using Word = Microsoft.Office.Interop.Word;
	using System.Web.Services;
    #endregion
    /// <summary>
	/// Talnolia TransClient.
	/// </summary>
	public partial class frmTCC : System.Windows.Forms.Form
	{
		#region Main.
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Every exception is swallowed, so a failure while starting or writing the signal file
			// ends the process without any message.
			try
			{
				// The current process is counted in this list, so a length of exactly one means no
				// other instance is running.
				System.Diagnostics.Process[] localByName1 = System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCC");
				if (localByName1.Length == 1)
				{
                    // Any command-line argument selects the true constructor argument, whatever
                    // the argument's value.
                    if (args.Length > 0)
                        Application.Run(new frmTCC(true));
                    else
						Application.Run(new frmTCC(false));
				}
				else if (args.Length <= 0)
				{
					// A second instance started without arguments does not open a window. It
					// writes the current time to a file under the TCC folder of the
					// registry-configured base directory. A second instance started with arguments
					// does nothing.
					string strBaseLocation = CTransRegistry.GetDirectoryNameFromRegistry();

					// The StreamWriter overwrites any existing file, so the file only ever holds
					// the latest timestamp.
					TextWriter tw = new StreamWriter(strBaseLocation + "\\TCC\\TCCFileWatcherToOpen.txt");
					tw.WriteLine(DateTime.Now);
					tw.Close();
				}

			}
			catch (Exception)
			{
			}
		}
		#endregion
        #region frmTCC_Load
        /// <summary>
        /// Runs when the form loads. It either closes the form straight away (when _Exit is set) or
        /// applies the start-up visibility rules.
        /// </summary>
        private void frmTCC_Load(object sender, System.EventArgs e)
        {
            // When _Exit is set, the form closes itself without the instance check or any menu
            // setup.
            if (!_Exit)
            {
                // Check to make sure not other instance of TransClient is already running.
                System.Diagnostics.Process[] localByName1 = System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCC");
                // This is a second check for another instance. If one appears after Main's check,
                // this thread's message loop ends and the tray icon is hidden first so it does not
                // remain behind.
                if (localByName1.Length > 1)
                {
                    notifyIcon1.Visible = false;
                    Application.ExitThread();
                }
                menuItemClose.Enabled = false;
                // The two branches differ only in how the window is first hidden. Both leave Open
                // and Exit enabled and Close disabled.
                if (!_OpenTCCByAddIn)
                {
                    menuItemOpen_Click(sender, e); // Show & Hide Talnolia Services Client automatically when program launches at start-up
                }
                else
                {
                    // Show & Hide Talnolia Services Client automatically when program launches at start-up 
                    this.Opacity = 0;
                    // Opacity is set to 0 before the form is hidden, so it never flashes on screen
                    // while the menu states are switched.
                    this.ShowInTaskbar = true;
                    this.Visible = false;
                    menuItemOpen.Enabled = false;
                    menuItemExit.Enabled = false;
                    menuItemClose.Enabled = true;
                    this.Hide();
                    menuItemOpen.Enabled = true;
                    menuItemExit.Enabled = true;
                    menuItemClose.Enabled = false;
                }
                // _IsFirstTime is cleared only when the translation service is off. Otherwise the
                // flag is left for other code to use.
                if (!ChkPropertyUseTranslationService.Checked)
                {
                    _IsFirstTime = false;
                }
            }
            else
            {
                this.Close();
            }
        }
        #endregion
        #region Remove Row from Job Status DataGrid
        /// <summary>
        /// Acts on the job-status grid, and only when exactly one row is selected. Queued jobs
        /// (status "1" or "2") are cancelled on the server. Local pending jobs (status "-1") are
        /// removed from PendingJobs.xml. Any other status, no selection or a multiple selection
        /// each show a different message.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// Any exception, including web or XML failures, is swallowed silently. The flag reset
			// after the catch still runs.
			try
			{
				// LoadJobStatusRunning stays true for the whole handler so other job-status
				// refreshes are held off. It is cleared at the end and around each explicit
				// refresh.
				LoadJobStatusRunning = true;
				bool flag = false;
				int pos = 0;
				int num = 0;
				if (JobStatusDS.Tables.Count > 0)
				{
					// Counts the selected rows and keeps the index of the last one. Example: if
					// only row 3 of 5 is selected, flag is true, pos is 3 and num is 1.
					for (int i = 0; i < JobStatusDS.Tables[0].Rows.Count; i++)
					{
						if (GrdJobStatus.IsSelected(i))
						{
							flag = true;
							pos = i;
							num++;
						}
					}
				}
				if (flag)
				{
					if (num == 1)
					{
						DataRow localDataRow = JobStatusDS.Tables[0].Rows[pos];
						// Statuses "1" and "2" are jobs known to the server, so cancelling them
						// needs a web request.
						if ((localDataRow["QueueStatusID"].ToString() == "1") || (localDataRow["QueueStatusID"].ToString() == "2"))
						{
							// A non-empty connection status label blocks the cancel and shows
							// TCCMessage24 instead.
							if (lblConnectionStatus.Text.ToString() != "")
							{
								MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage24"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
							else
							{
								DialogResult result1 = MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage3") + localDataRow["Document"].ToString() + " ?", "Talnolia Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
								if (result1 == System.Windows.Forms.DialogResult.Yes)
								{
									// This repeats the selection scan after the confirmation
									// dialog. The cancel goes ahead only if a row is still
									// selected at that point.
									bool b = false;
									if (JobStatusDS.Tables.Count > 0)
									{
										for (int i = 0; i < JobStatusDS.Tables[0].Rows.Count; i++)
										{
											if (GrdJobStatus.IsSelected(i))
											{
												b = true;
											}
										}
									}
									if (b == true)
									{
										// Setup a Web Request 
										string locUrl = System.Configuration.ConfigurationSettings.AppSettings["CancelJobURL"] + "?QueueId=" + localDataRow["QueueID"].ToString();
										WebRequest req = WebRequest.Create(locUrl);

										WebProxy proxyObject = new WebProxy();
										proxyObject = (WebProxy)req.Proxy;
										// Default credentials are given to the proxy only when it
										// bypasses local addresses.
										if (proxyObject.BypassProxyOnLocal)
											proxyObject.Credentials = CredentialCache.DefaultCredentials;

										//  Get the Web Response
										WebResponse webResponse = req.GetResponse();

										//  Read from the Response Stream
										Stream stream = webResponse.GetResponseStream();
										// The response is read as UTF-8 in 100-character chunks
										// until the stream is empty. The text is not kept. Reading
										// it only consumes the response before the grid is
										// refreshed.
										Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
										StreamReader sr = new StreamReader(stream, encoding);
										Char[] read = new Char[100];
										int count = sr.Read(read, 0, 100);
										string data;
										while (count > 0)
										{
											data = new string(read, 0, count);
											data.ToString();// Do not delete
											count = sr.Read(read, 0, 100);
										}
										// The flag is cleared just before its own guard, so the
										// guard always passes here and LoadJobStatus runs with the
										// flag set.
										LoadJobStatusRunning = false;
                                        try
                                        {
                                            if (!LoadJobStatusRunning)
                                            {
                                                LoadJobStatusRunning = true;
                                                LoadJobStatus();
                                                LoadJobStatusRunning = false;
                                            }
                                        }
                                        catch
                                        {
                                            LoadJobStatusRunning = false;
                                        }


										MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage4"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
								}
							}

						}
						else if (localDataRow["QueueStatusID"].ToString() == "-1")
						{
							// Status "-1" is a pending job that exists only in the local
							// PendingJobs.xml file, so no server call is made.
							DialogResult result1 = MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage3") + localDataRow["Document"].ToString() + " ?", "Talnolia Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
							if (result1 == System.Windows.Forms.DialogResult.Yes)
							{
								string pendingJobFileNameWithPath = TempPendingJobDirectory + "\\PendingJobs.xml";
								// If the pending-jobs file does not exist, nothing is removed and
								// the grid is not refreshed.
								if (File.Exists(pendingJobFileNameWithPath))
								{
									XmlDocument document1 = new XmlDocument();
									// A null XmlResolver stops the loaded file from pulling in
									// external resources.
									document1.XmlResolver = null;
									document1.Load(pendingJobFileNameWithPath);
									XPath.XPathNavigator navigator1 = document1.CreateNavigator();
									string xpath = "NewDataSet/Table";
									// Walks every NewDataSet/Table record and matches its
									// UnitOfWorkClientFileName against the selected row. The Date
									// and Time iterators are created but not read.
									XPath.XPathNodeIterator iterator1 = navigator1.Select(navigator1.Compile(xpath));
									while (iterator1.MoveNext())
									{

										XPath.XPathNavigator current1 = iterator1.Current;
										XmlNode node1 = document1.SelectSingleNode("NewDataSet");
										XPath.XPathNodeIterator iterator = current1.SelectChildren("UnitOfWorkClientFileName", "");
										XPath.XPathNodeIterator iterator3 = current1.SelectChildren("Date", "");
										XPath.XPathNodeIterator iterator2 = current1.SelectChildren("Time", "");
										while (iterator.MoveNext())
										{
											if (localDataRow["UnitOfWorkClientFileName"].ToString() == iterator.Current.Value.ToString())
											{
												// CurrentPosition is 1-based, so the third Table
												// record (position 3) is removed as
												// ChildNodes.Item(2). This matches only while Table
												// elements are NewDataSet's only child nodes. The
												// file is saved after each removal.
												XmlNode oldChild = node1.ChildNodes.Item(iterator1.CurrentPosition - 1);
												node1.RemoveChild(oldChild);
												document1.Save(pendingJobFileNameWithPath);
											}
										}
									}

									LoadJobStatusRunning = false;
                                    try
                                    {
                                        if (!LoadJobStatusRunning)
                                        {
                                            LoadJobStatusRunning = true;
                                            LoadJobStatus();
                                            LoadJobStatusRunning = false;
                                        }
                                    }
                                    catch
                                    {
                                        LoadJobStatusRunning = false;
                                    }

								}
							}
						}
						else
						{
							// TCCMessage25 is shown for any status other than "1", "2" or "-1".
							MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage25"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						// More than one selected row is refused with TCCMessage26.
						MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage26"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					// No selected row at all gives TCCMessage5.
					MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage5"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch
			{
			}
			LoadJobStatusRunning = false;

        }
        #endregion
        #region DragEnter Drag Drop 
        /// <summary>
        /// Accepts a drop as a copy only when the dragged data contains files. When the translation
        /// service checkbox is off, the effect is left unchanged.
        /// </summary>
        private void frmTCC_DragEnter(object sender, DragEventArgs e)
        {
            if (ChkPropertyUseTranslationService.Checked)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        /// <summary>
        /// Adds every file under a folder to the document grid, going into every subfolder. Each
        /// subfolder's files are passed on both by the recursive call and by the loop after it. The
        /// second pass adds nothing, because _AddFilesToDocumentDG returns early for a path already
        /// in the table. An I/O error shows its message and stops the scan of that folder.
        /// </summary>
        public void _GetFilesRecursive(string pDirectoryPath)
        {
            try
            {
                foreach (string fileNameWithPath in Directory.GetFiles(pDirectoryPath))
                {
                    _AddFilesToDocumentDG(fileNameWithPath.ToString());
                }
                foreach (string DirectoryPath in Directory.GetDirectories(pDirectoryPath))
                {
                    _GetFilesRecursive(DirectoryPath);
                    foreach (string fileNameWithPath in Directory.GetFiles(DirectoryPath))
                    {
                        _AddFilesToDocumentDG(fileNameWithPath.ToString());
                    }
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message); // Do not delete
            }
        }
        /// <summary>
        /// Dropped folders are expanded recursively and dropped files are added directly. The
        /// handler then reports translated or oversized files, releases Word and refreshes the grid
        /// binding.
        /// </summary>
        private void frmTCC_DragDrop(object sender, DragEventArgs e)
        {
            if (ChkPropertyUseTranslationService.Checked)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {


                    // FileDrop data is an array of full paths. It can mix files and folders.
                    string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                    progressBarXofY.Minimum = 0;
                    // The maximum is one more than the item count, and the value is set to the
                    // 0-based index i. Example: 3 items give Maximum 4 and values 0, 1, 2, so the
                    // bar never reaches full.
                    progressBarXofY.Maximum = FileList.Length + 1;
                    progressBarXofY.Value = 0;

                    for (int i = 0; i <= FileList.Length - 1; i++)
                    {
                        string pFileNameWithPath = FileList[i].ToString();
                        XofY.Text = "Processing " + (i + 1).ToString() + " of " + FileList.Length.ToString();

                        // A folder is expanded with _GetFilesRecursive. Files inside it do not
                        // advance the progress bar on their own.
                        if (Directory.Exists(pFileNameWithPath))
                        {
                            _GetFilesRecursive(pFileNameWithPath);
                            progressBarXofY.Value = i;
                            // After each item the property controls are disabled and the
                            // drag-and-drop tab is brought to the front, so the new rows are
                            // visible.
                            EnableDisableProperty(false);
                            TabControl.SelectedTab = tabDragAndDrop;
                            tabDragAndDrop.Show();
                        }
                        else
                        {
                            try
                            {

                                progressBarXofY.Maximum = FileList.Length + 1;
                                _AddFilesToDocumentDG(pFileNameWithPath);

                                progressBarXofY.Value = i;
                                EnableDisableProperty(false);
                                TabControl.SelectedTab = tabDragAndDrop;
                                tabDragAndDrop.Show();
                            }
                            catch
                            {
                                // If adding a single file throws, the handler returns at once. The
                                // remaining items, the summary message, DisposeWord and the grid
                                // refresh are all skipped.
                                return;
                            }
                        }


                    }
                    // Progress is reset only after every item has been processed.
                    progressBarXofY.Value = 0;
                }
            }

            // _AddFilesToDocumentDG fills _TranslatedFileNames and _BigFileNames while a batch is
            // added. They are reported here once per batch.
            if (_TranslatedFileNames != "" || _BigFileNames != "")
            {
                // localFlag1 records whether already-translated files existed before the oversize
                // list is appended. It decides whether the TCCMessage27 heading goes first.
                bool localFlag1 = false;
                if (_TranslatedFileNames != "")
                {
                    localFlag1 = true;
                }
                if(_BigFileNames != "")
                {
                    if(_TranslatedFileNames != "")
                    {
                        _TranslatedFileNames = _TranslatedFileNames + "\nThe list of files exceeded the size limit: \n" + _BigFileNames ;
                    }
                    else
                    {
                        _TranslatedFileNames = "The list of files exceeded the size limit: \n" + _BigFileNames ;
                    }
                }

                if (localFlag1)
                {
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage27") + "\n" + _TranslatedFileNames, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                else
                {
                    MessageBox.Show(_TranslatedFileNames, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                }

                // All four accumulators are cleared so the next batch starts with empty lists and
                // counts of zero.
                _TranslatedFileNames = "";
                _TranslatedFilesCount = 0;
                _BigFileNames = "";
                _BigFilesCount = 0;
                localFlag1 = false;
            }
            // Word is released after the whole batch, not after each file.
            DisposeWord();
            this.GrdDocument.AllowSorting = false;
            // Mono's DataGrid shows rows added to a view with AllowNew off only after a refresh.
            ((CurrencyManager)this.BindingContext[GrdDocument.DataSource, GrdDocument.DataMember]).Refresh();

        }
        #endregion
        #region _AddFilesToDocumentDG & Browse
        /// <summary>
        /// Checks one path and, when it qualifies, adds a row to the "Task" table, with Translate
        /// and ErrorFlag set from the checks. The flag values are: "0" ready to translate, "1" too
        /// large (pro users), "2" same source and target language, "3" source language with no
        /// culture id. Already-translated files and oversized files for corporate users are not
        /// added. Their names are collected for the caller to report.
        /// </summary>
        private void _AddFilesToDocumentDG(string pFileNameWithPath)
        {
            ArrayList localArrayList = new ArrayList();
            // The duplicate check compares the Description column with the path as an exact
            // string. A path already present, even in another letter case or form, returns without
            // changes.
            for (int i = 0; i < this.m_dataTable.Rows.Count; i++)
            {
                DataRow localDataRow = this.m_dataTable.Rows[i];
                if (localDataRow["Description"].ToString() == pFileNameWithPath)
                {
                    localArrayList.Add(i);
                }
            }
            if (localArrayList.Count > 0)
            {
                return;
            }


            string tmpext = FindFileExtn(pFileNameWithPath);
            _FileExtn = tmpext;
            // Only the doc, rtf, htm, html and txt extensions, in any letter case, are accepted.
            // Anything else, including a file with no matching extension, is ignored silently.
            if (tmpext.ToUpper() != "DOC" && tmpext.ToUpper() != "RTF" && tmpext.ToUpper() != "HTM" && tmpext.ToUpper() != "HTML" && tmpext.ToUpper() != "TXT")
            {
                return;
            }
            else
            {
                // Collect default properties to determine whether to get properties from a document.
                _lSourceLanguage="";
                // The user's TCC defaults are loaded first. When Word is used,
                // GetAttachmentWordCount replaces all of them through its out parameters with
                // values taken from the document.
                _lSourceLanguage = _objLanguagePair.GetLocalisedLanguage(TransClientUser.SourceLanguageForTCC);
                _lTargetLanguage="";
                _lTargetLanguage = _objLanguagePair.GetLocalisedLanguage(TransClientUser.TargetLanguageForTCC);
                _lAllowAlternateTranslations="";
                if (TransClientUser.MultiModeTranslationForTCC == true)
                {
                    _lAllowAlternateTranslations="True";
                }
                else
                {
                    _lAllowAlternateTranslations="False";
                }
                //Get Formality - No default localisation as these are display Strings
               _lFormality="";
                if (TransClientUser.FormalityForTCC == true)
                {
                    _lFormality = "Formal";
                }
                else
                {
                    _lFormality = "Informal";
                }
               _lDictionaryProfile="";
                _lDictionaryProfile = TransClientUser.DictionaryProfileForTCC;
                bool validFile = false;
                _lIsTranslated = false;


                // Word reads doc, rtf and txt files, and only doc passes true. HTML files never go
                // through Word, even when it is available.
                if(IsWordAppAvailable() && tmpext.ToUpper() != "HTML" && tmpext.ToUpper() != "HTM")
                {
                    if (tmpext.ToUpper() == "DOC")
                    {
                        validFile = GetAttachmentWordCount(pFileNameWithPath,true, out _lcount, out _lIsTranslated, out _lSourceLanguage, out _lTargetLanguage, out _lAllowAlternateTranslations, out _lFormality, out _lDictionaryProfile);
                    }
                    else
                    {
                        validFile = GetAttachmentWordCount(pFileNameWithPath,false, out _lcount, out _lIsTranslated, out _lSourceLanguage, out _lTargetLanguage, out _lAllowAlternateTranslations, out _lFormality, out _lDictionaryProfile);
                    }
                }
                else if(tmpext.ToUpper() == "DOC")
                {
                    // Without Word, doc and rtf files are treated as invalid and no row is added.
                    validFile = false;
                }
                else  if (tmpext.ToUpper() == "RTF")
                {
                    validFile = false;
                }
                else if (tmpext.ToUpper() == "HTM" || tmpext.ToUpper() == "HTML")
                {
                    // HTML and (without Word) txt files are counted by
                    // GetCustomAttachmentWordCount, and true marks the HTML case. These files keep
                    // the user defaults and are always valid.
                    _lcount = GetCustomAttachmentWordCount(pFileNameWithPath, true);
                    validFile = true;
                }
                else
                {
                    _lcount = GetCustomAttachmentWordCount(pFileNameWithPath, false);
                    validFile = true;
                }

                if (validFile)
                {
                    if(_lIsTranslated)
                    {
                        // The first ten names are each followed by a newline. From the eleventh
                        // on, names are appended with "..." and no newline. Example: at count 10
                        // the next name is added as "path...".
                        if (_TranslatedFilesCount < 10)
                        {
                            _TranslatedFileNames = _TranslatedFileNames + pFileNameWithPath + "\n";
                        }
                        else if (_TranslatedFilesCount >= 10)
                        {
                            _TranslatedFileNames = _TranslatedFileNames + pFileNameWithPath + "...";
                        }
                        _TranslatedFilesCount++;
                        return;
                    }  
					
                    // Size is the word count compared with the document-size limit control. A
                    // count equal to the limit is still accepted.
                    if (_lcount > LstPropertyDocumentSize.Value)
                    {
						// Pro users still get an oversized row, with Translate "false" and
						// ErrorFlag "1", so the file stays visible but is not translated.
						if (TransClientUser.IsProUser == true)
						{
							Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
							// m_dataTable is pointed at the "Task" table before each insert. The
							// duplicate scan above uses whatever table m_dataTable referred to on
							// entry.
							this.m_dataTable = this.DSSource.Tables["Task"];
							DataRow localDataRow = this.m_dataTable.NewRow();

							// Id is always 1. Each value is written both to its working column and
							// to its Default column, so the row keeps what it was first added
							// with.
							localDataRow["Id"] = 1;
							localDataRow["Description"] = pFileNameWithPath;

							// Collect default properties to determine whether to get properties from a document.
							localDataRow["SrcLang"] = _lSourceLanguage;
							localDataRow["DestLang"] = _lTargetLanguage;
							localDataRow["Formality"] = _lFormality;
							localDataRow["AllowAlternateTranslations"] = _lAllowAlternateTranslations;

							localDataRow["Translate"] = "false";
							localDataRow["Size"] = _lcount; // A Big File 
							localDataRow["DictionaryProfile"] = _lDictionaryProfile;

							localDataRow["DefaultDescription"] = pFileNameWithPath;

							// Collect default properties to determine whether to get properties from a document.
							localDataRow["DefaultSrcLang"] = _lSourceLanguage;
							localDataRow["DefaultDestLang"] = _lTargetLanguage;
							localDataRow["DefaultFormality"] = _lFormality;
							localDataRow["DefaultAllowAlternateTranslations"] = _lAllowAlternateTranslations;
							localDataRow["DefaultSize"] = _lcount; // A Big File 
							localDataRow["DefaultDictionaryProfile"] = _lDictionaryProfile;
							localDataRow["ErrorFlag"] = "1";

							this.m_dataTable.Rows.Add(localDataRow);
							return;
						}
						else if (TransClientUser.IsCorpUser == true)
						{
							// Corporate users get no row. The name goes into the oversize list,
							// with the same ten-name limit as the translated list.
							if (_BigFilesCount < 10)
							{
								_BigFileNames = _BigFileNames + pFileNameWithPath + "\n";
							}
							else if (_BigFilesCount >= 10)
							{
								_BigFileNames = _BigFileNames + pFileNameWithPath + "...";
							}
							_BigFilesCount++;
							return;
						}
                    }
                    else
                    {
                        // A file whose source and target language match is added but not marked
                        // for translation (ErrorFlag "2"). This comparison happens before the
                        // culture check.
                        if (_lSourceLanguage == _lTargetLanguage)
                        {
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            this.m_dataTable = this.DSSource.Tables["Task"];
                            DataRow localDataRow = this.m_dataTable.NewRow();

                            localDataRow["Id"] = 1;
                            localDataRow["Description"] = pFileNameWithPath;

                            // Collect default properties to determine whether to get properties from a document.
                            localDataRow["SrcLang"] = _lSourceLanguage;
                            localDataRow["DestLang"] = _lTargetLanguage;
                            localDataRow["Formality"] = _lFormality;
                            localDataRow["AllowAlternateTranslations"] = _lAllowAlternateTranslations;

                            localDataRow["Translate"] = "false";
                            localDataRow["Size"] = _lcount;
                            localDataRow["DictionaryProfile"] = _lDictionaryProfile;

                            localDataRow["DefaultDescription"] = pFileNameWithPath;

                            // Collect default properties to determine whether to get properties from a document.
                            localDataRow["DefaultSrcLang"] = _lSourceLanguage;
                            localDataRow["DefaultDestLang"] = _lTargetLanguage;
                            localDataRow["DefaultFormality"] = _lFormality;
                            localDataRow["DefaultAllowAlternateTranslations"] = _lAllowAlternateTranslations;
                            localDataRow["DefaultSize"] = _lcount;
                            localDataRow["ErrorFlag"] = "2";
                            localDataRow["DefaultDictionaryProfile"] = _lDictionaryProfile;

                            this.m_dataTable.Rows.Add(localDataRow);
                            return;
                        }
                        else if (_objLanguagePair.GetCultureInfoId(_lSourceLanguage) == "")
                        {
                                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                this.m_dataTable = this.DSSource.Tables["Task"];
                                DataRow localDataRow = this.m_dataTable.NewRow();

                                localDataRow["Id"] = 1;
                                localDataRow["Description"] = pFileNameWithPath;

                                // Collect default properties to determine whether to get properties from a document.
                                localDataRow["SrcLang"] = _lSourceLanguage;
                                localDataRow["DestLang"] = _lTargetLanguage;
                                localDataRow["Formality"] = _lFormality;
                                localDataRow["AllowAlternateTranslations"] = _lAllowAlternateTranslations;

                                localDataRow["Translate"] = "false";
                                localDataRow["Size"] = _lcount;
                                localDataRow["DictionaryProfile"] = _lDictionaryProfile;

                                localDataRow["DefaultDescription"] = pFileNameWithPath;

                                // Collect default properties to determine whether to get properties from a document.
                                localDataRow["DefaultSrcLang"] = _lSourceLanguage;
                                localDataRow["DefaultDestLang"] = _lTargetLanguage;
                                localDataRow["DefaultFormality"] = _lFormality;
                                localDataRow["DefaultAllowAlternateTranslations"] = _lAllowAlternateTranslations;
                                localDataRow["DefaultSize"] = _lcount;
                                localDataRow["ErrorFlag"] = "3";
                                localDataRow["DefaultDictionaryProfile"] = _lDictionaryProfile;

                                this.m_dataTable.Rows.Add(localDataRow);
                                return;
                        }

                        else
                        {
                            // This is the only branch that sets Translate to "true". It applies to
                            // files within the size limit with distinct languages and a known
                            // source culture.
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            this.m_dataTable = this.DSSource.Tables["Task"];
                            DataRow localDataRow = this.m_dataTable.NewRow();

                            localDataRow["Id"] = 1;
                            localDataRow["Description"] = pFileNameWithPath;

                            // Collect default properties to determine whether to get properties from a document.
                            localDataRow["SrcLang"] = _lSourceLanguage;
                            localDataRow["DestLang"] = _lTargetLanguage;
                            localDataRow["Formality"] = _lFormality;
                            localDataRow["AllowAlternateTranslations"] = _lAllowAlternateTranslations;

                            localDataRow["Translate"] = "true";
                            localDataRow["Size"] = _lcount;
                            localDataRow["DictionaryProfile"] = _lDictionaryProfile;

                            localDataRow["DefaultDescription"] = pFileNameWithPath;

                            // Collect default properties to determine whether to get properties from a document.
                            localDataRow["DefaultSrcLang"] = _lSourceLanguage;
                            localDataRow["DefaultDestLang"] = _lTargetLanguage;
                            localDataRow["DefaultFormality"] = _lFormality;
                            localDataRow["DefaultAllowAlternateTranslations"] = _lAllowAlternateTranslations;
                            localDataRow["DefaultSize"] = _lcount;
                            localDataRow["ErrorFlag"] = "0";
                            localDataRow["DefaultDictionaryProfile"] = _lDictionaryProfile;

                            this.m_dataTable.Rows.Add(localDataRow);
                            return;
                        }
                    }
                }
            }
        }
		#endregion
		#region When you click on Download this will download the paths & Extensions of Standard dictionary
		/// <summary>
		/// Starts a dictionary download after two checks: no DictionaryManager process may be
		/// running, and the user must confirm.
		/// </summary>
		private void BtnDictionaryDownload_Click(object sender, System.EventArgs e)
		{
			// Close is disabled for the whole handler and re-enabled on both the error and normal
			// paths.
			menuItemClose.Enabled = false;

			try
			{

				System.Diagnostics.Process[] localByName1 = System.Diagnostics.Process.GetProcessesByName("DictionaryManager");
				// Any running DictionaryManager process blocks the download with TCCMessage33.
				if (localByName1.Length >= 1)
				{
					MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage33"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// With no box ticked, TCCMessage10 is shown. The handler then continues, but
				// nothing more happens because the USD box is unticked.
				if (ChkUSD.Checked == false && ChkDSD.Checked == false && ChkCSD.Checked == false)
				{
					MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage10"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				// Only the USD checkbox leads to _DownloadDictionary. The DSD and CSD boxes take
				// part only in the "nothing selected" check.
				if (ChkUSD.Checked == true)
				{
					DialogResult result1 = MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage11"), "Talnolia Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result1 == System.Windows.Forms.DialogResult.Yes)
					{
						_DownloadDictionary();
					}
				}
			}
			catch (Exception e1)
			{
                menuItemClose.Enabled = true;
				MessageBox.Show(e1.Message); // Do not delete
			}
			menuItemClose.Enabled = true;
		}
		#endregion
		#region When You click on the Browse button Pops a Dialog box based on the Filter string
		/// <summary>
		/// Lets the user pick several files in a dialog and adds each one through
		/// _AddFilesToDocumentDG. The handler then reports translated and oversized files in the
		/// same way as the drag-drop handler. Browse and Close stay disabled until it finishes.
		/// </summary>
		private void BtnBrowse_Click(object sender, System.EventArgs e)
		{
			BtnBrowse.Enabled = false;
			menuItemClose.Enabled = false;
			OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Documents (*.doc)|*.doc|Web pages (*.html)|*.html|Rich Text Format (*.rtf)|*.rtf|Text File (*.txt)|*.txt|All files (*.*)|*.*";
			// FilterIndex is 1-based, so 5 selects the last entry, "All files (*.*)". Unsupported
			// extensions are then filtered out by _AddFilesToDocumentDG.
			dlg.FilterIndex = 5;
			dlg.RestoreDirectory = true;
			dlg.Multiselect = true;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				progressBarXofY.Minimum = 0;
				// The maximum is the file count plus one, so I, which goes from 1 to the count,
				// always stays in range. Example: 4 files give Maximum 5 and values 1 to 4.
				progressBarXofY.Maximum = dlg.FileNames.Length + 1;
				int I = 0;
				progressBarXofY.Value = 0;

				foreach (string pFileNameWithPath in dlg.FileNames)
				{
					I++;
					XofY.Text = "Processing " + I.ToString() + " of " + dlg.FileNames.Length.ToString();
					progressBarXofY.Value = I;
					// Each path is stored in its full form, and that form is what the exact-string
					// duplicate check compares.
					_AddFilesToDocumentDG(Path.GetFullPath(pFileNameWithPath).ToString());
					progressBarXofY.Value = 0;
				}
			}

            // This is the same batch report as the drag-drop handler: translated files, then files
            // over the size limit, followed by clearing the shared lists and counters.
            if (_TranslatedFileNames != "" || _BigFileNames != "")
            {
                bool localFlag1 = false;
                if (_TranslatedFileNames != "")
                {
                    localFlag1 = true;
                }
                if (_BigFileNames != "")
                {
                    if (_TranslatedFileNames != "")
                    {
                        _TranslatedFileNames = _TranslatedFileNames + "\nThe list of files exceeded the size limit: \n" + _BigFileNames;
                    }
                    else
                    {
                        _TranslatedFileNames = "The list of files exceeded the size limit: \n" + _BigFileNames;
                    }
                }

                if (localFlag1)
                {
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage27") + "\n" + _TranslatedFileNames, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                else
                {
                    MessageBox.Show(_TranslatedFileNames, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                }

                _TranslatedFileNames = "";
                _TranslatedFilesCount = 0;
                _BigFileNames = "";
                _BigFilesCount = 0;
                localFlag1 = false;
            }
			// Word is released once after the batch. This also runs when the dialog is cancelled.
			DisposeWord();
			progressBarXofY.Value = 0;
			// The property controls are disabled after every Browse, even when no file was added.
			EnableDisableProperty(false);
			this.GrdDocument.AllowSorting = false;
			((CurrencyManager)this.BindingContext[GrdDocument.DataSource, GrdDocument.DataMember]).Refresh();
			// Both controls are re-enabled only here, so an exception earlier in the handler
			// leaves Browse and Close disabled.
			menuItemClose.Enabled = true;
			BtnBrowse.Enabled = true;
		}
		#endregion
	}
}
