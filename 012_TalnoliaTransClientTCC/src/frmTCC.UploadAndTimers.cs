/*
 * Handles the document grid, tray window and settings events of the translation client form. The
 * upload and delete buttons both work from rows of m_dataTable whose Translate column reads
 * "true", and they remove rows while walking a list of their indices. An upload that returns an
 * unrecognised result is recorded in PendingJobs.xml under TempPendingJobDirectory, and that
 * file's presence makes timerTCC_Tick poll job status. The tick works out its interval from
 * TxtJobStatusTimeInterval and cboHMS, and uses LoadJobStatusRunning so that only one load runs at
 * a time. The _Exit flag links WndProc to frmTCC_Closing, which otherwise hides the form to the
 * tray.
 */
using System;
using System.IO;

using System.Drawing;
using System.Collections;
using System.IO.Compression; 
using System.ComponentModel;
using System.Windows.Forms; 
using Microsoft.Win32;
using System.Data;
using System.Data.SqlClient;
using Talnolia.Common;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCC.TalnoliaWS;
using Talnolia.TransClient.TDM;
using System.Drawing.Printing;
namespace Talnolia.TransClient.TCC
{
	public partial class frmTCC : System.Windows.Forms.Form
	{
        /// <summary>
        /// Sends each checked, error-free document row to the translation service, one at a time,
        /// and removes every row whose upload did not fail. The upload and close controls are
        /// disabled for the whole batch and enabled again on each exit path shown here.
        /// </summary>
        private void BtnUploadToCS_Click(object sender, System.EventArgs e)
		{
			try
			{
				BtnUploadToCS.Enabled = false;       
                menuItemClose.Enabled = false;

                // Indices are collected before anything is sent, because the second pass deletes
                // rows while it walks the list. Translate is compared with lowercase "true" and
                // ErrorFlag with "0", both as strings.
                System.Collections.ArrayList checked_row_lst= new System.Collections.ArrayList();
                for(int i=0; i<m_dataTable.Rows.Count; i++)
                {
                    DataRow dr= m_dataTable.Rows[i];                  
                    if(dr["Translate"].ToString()=="true" && dr["ErrorFlag"].ToString()=="0" )
                    {
                        checked_row_lst.Add(i);                        
                    }
                }

                if(checked_row_lst.Count >0)
                {
                                   
                    for(int i=0; i<checked_row_lst.Count; i++)
                    {
                        int checked_row_n=Convert.ToInt32(checked_row_lst[i]);
                        DataRow dr=m_dataTable.Rows[checked_row_n];

                        // If the source document is no longer on disk, a message is shown and the
                        // row stays in the grid; the loop moves on to the next row.
                        if(!File.Exists(dr["Description"].ToString()))
                        {
                            MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage34")+" '"+dr["Description"].ToString()+"' "+_TransLocalization.GetResourceString("TCCMessage35"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information); 
                            continue;  
                        }
                     
                        // Users who are not corporate are always allowed to send; corporate users
                        // must pass two preference checks made through the web service.
                        bool bIsAllowTranslate = true; 
                        if (TransClientUser.IsCorpUser)
                        {
                            try
                            {
                                // A new service client is built for every row, and its URL is read
                                // again through _GetFromRegistry each time.
                                _lws = new CTransWebService();
                                _lws.Url = _GetFromRegistry();
                                // The translation-service preference must be exactly "1"; any
                                // other returned text blocks the row.
                                if (_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.Use_Translation_Service_For_TCC) != "1")  // Corp User can send for translation
                                {
                                    bIsAllowTranslate = false; 
                                }
                                else
                                {
                                    // The row's Size must not exceed the maximum-size preference
                                    // after rounding to a whole number. decimal.Round uses
                                    // banker's rounding, so "10.5" becomes 10 and "10.6" becomes
                                    // 11. A size of 11 then passes against 11 but fails against
                                    // 10. A preference that is not numeric makes Convert.ToDecimal
                                    // throw, which lands in the catch below.
                                    if (Convert.ToDecimal(dr["Size"]) > decimal.Round(Convert.ToDecimal(_lws.QueryUserPreferences(TransClientUser.EmailAddress, (int)CTransEnumerations.QueryUserPref.MaximumSizeOfDocument)), 0)) //  Max doc size
                                    {
                                        bIsAllowTranslate = false; 
                                    }
                                } 
                            }
                            catch
                            {
                                // Any failure in the preference queries ends the whole batch here.
                                // Rows after this one are not processed, and rows already uploaded
                                // stay deleted. GrdDocument.Refresh and the
                                // afterCurrentCellChanged reset at the end are skipped.
                                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage42"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                menuItemClose.Enabled = true;                       
                                BtnUploadToCS.Enabled = true;
                                return;
                            }                               
                        }

                        if (bIsAllowTranslate )
                        {

                            string  srcLanguageCode = ""; 
                            // Source and target language names from the row are mapped to culture
                            // ids by _objLanguagePair.
                            srcLanguageCode=_objLanguagePair.GetCultureInfoId(dr["SrcLang"].ToString()) ;                         

                            string destLanguageCode = ""; 
                            destLanguageCode=_objLanguagePair.GetCultureInfoId(dr["DestLang"].ToString());                        

                            bool Formality ;
                            // Formality is true only when the column text is exactly "Formal".
                            if(dr["Formality"].ToString()=="Formal")
                                Formality =true; 
                            else
                                Formality =false; 

                            bool AllowAlternativeTranslation;
                            // This column is compared with capitalised "True", unlike the
                            // lowercase "true" used for the Translate column.
                            if (dr["AllowAlternateTranslations"].ToString() == "True")
                                AllowAlternativeTranslation = true;
                            else
                                AllowAlternativeTranslation = false;


                            string dictionaryname = dr["DictionaryProfile"].ToString() ;                           
                            string currentProfileName = CboDocumentDictionaryProfile.Text; 
                            // The profile combo works as a lookup here. Setting its Text to the
                            // row's profile name selects that item, so SelectedValue yields the
                            // value behind it. objDP then expands that value into the profile's
                            // dictionaries. The combo is left showing this row's profile
                            // afterwards.
                            CboDocumentDictionaryProfile.Text = dictionaryname;

                            dictionaryname = CboDocumentDictionaryProfile.SelectedValue.ToString();
                            dictionaryname = objDP.GetProfileDictionaries(this.TransClientUser.EmailAddress, dictionaryname);

                            // The document type is fixed to "Word". When this returns false, the
                            // upload is skipped and the row is kept.
                            bool RetStatus = CreateXMLPackerAndSave(dr["Description"].ToString() , this.LblLogOnUser.Text.ToString() ,srcLanguageCode ,destLanguageCode ,"Word" 
                                ,Formality,AllowAlternativeTranslation, dictionaryname);

                            // bIsXMLUploadError determine if skip the move processing.

                            bool bIsXMLUploadError = !RetStatus;
                            if (RetStatus == true)
                            {
                                Upload = "FromTCC"; 
                                UploadXMLRetValue=_UploadXML(XMLFilePath);
                                // The returned text and the expected message are both upper-cased,
                                // so this match ignores case. It catches the exact text of a 400
                                // error; the row is kept and a message names the document.
                                if(UploadXMLRetValue.ToUpper()=="The remote server returned an error: (400) Bad Request.".ToUpper())
                                {
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage36")+"'"+dr["Description"].ToString()+"'"+_TransLocalization.GetResourceString("TCCMessage37"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                                    bIsXMLUploadError = true;
                                }
                                else if(UploadXMLRetValue.ToUpper()=="The remote server returned an error: (502) Bad Gateway.".ToUpper())
                                {
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage36")+"'"+dr["Description"].ToString()+"'"+_TransLocalization.GetResourceString("TCCMessage37"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                                    bIsXMLUploadError = true;
                                }
                                else if(UploadXMLRetValue =="False")
                                {
                                    bIsXMLUploadError = true;
                                }
                                else if(UploadXMLRetValue !="True")
                                {
                                    String NewDataSet = "NewDataSet";
                                    String PendingJobXMLFilePath=TempPendingJobDirectory+"\\PendingJobs.xml";
                              
                                    // The pending-jobs file is created with a NewDataSet root on
                                    // first use; in both branches a Table entry is then appended
                                    // for this document.
                                    if(!File.Exists(PendingJobXMLFilePath))
                                    {
                                        CTransXMLPacker path =new CTransXMLPacker();
                                        path.CreateXMLFile(PendingJobXMLFilePath,NewDataSet);
                                        CreateChildNodes(PendingJobXMLFilePath,NewDataSet,"Table",dr["Description"].ToString(),XMLFilePath);
                                    }
                                    else
                                    {
                                        CreateChildNodes(PendingJobXMLFilePath,NewDataSet,"Table",dr["Description"].ToString(),XMLFilePath);
                                    }
                                }
                            }

                            // After a Delete, each later stored index is lowered by one, so it
                            // still points at the same row. For example, with checked indices {2,
                            // 5}, deleting row 2 turns the list into {2, 4}.
                            if (false == bIsXMLUploadError)
                            {
                                int row=Convert.ToInt32(checked_row_lst[i]);                   
                                m_dataTable.Rows[row].Delete(); 

                                for(int j=i+1; j<checked_row_lst.Count; j++)
                                {
                                    checked_row_lst[j] =(int) checked_row_lst[j]-1; 
                                }
                            }
                        
                        }
                        else
                        {
                            // A disallowed row keeps its place in the grid, and this message is
                            // fixed English text rather than a localized resource.
                            MessageBox.Show("Can not send "+ dr["Description"].ToString()+ " for Translation. Please contact administrator", "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);             
                        }
                       
                    }

                    GrdDocument.Refresh();

                    // Once the grid is empty, EnableDisableProperty(false) switches off property
                    // editing.
                    if(m_dataTable.Rows.Count==0)
                    {  
                        EnableDisableProperty(false);
                    }
                }
                else
                {
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage1"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
                  
                // This flag is set to true by GrdDocument_CurrentCellChanged and is cleared only
                // when the batch finishes normally.
                afterCurrentCellChanged = false;
                menuItemClose.Enabled = true;              
                BtnUploadToCS.Enabled = true;       
				
			}
			catch (System.Exception)
			{
				menuItemClose.Enabled = true;           
                BtnUploadToCS.Enabled = true;
			}
		}

        private void btnDownload_Click(object sender, System.EventArgs e)
        {
         
        }

        /// <summary>
        /// Swaps the extension of a backslash-separated path for ".xml" and keeps the folder part;
        /// for example, C:\Docs\report.v2.doc becomes C:\Docs\report.v2.xml. Only the last dot is
        /// replaced. An empty input returns "". A file name with no dot makes LastIndexOf return
        /// -1, and Substring then throws.
        /// </summary>
        private string ChangeFileExtnToXML(string pFileNameWithPath)
        {
            if (pFileNameWithPath != "")
            {
                System.String[] Slot; 
                String FileName="";
                String FilePath="";
                String ReturnValue="";

                String FileExtension =pFileNameWithPath;
                Slot=FileExtension.Split('\\');
                FileName=Slot[Slot.Length-1].ToString();

                // Rebuilds the folder part with a trailing backslash after each segment, so a bare
                // file name gives an empty folder.
                for(int i=0;i<Slot.Length-1;i++)
                {
                    FilePath=FilePath+Slot[i].ToString()+"\\";
                }
                int FileIndix; 
                FileIndix =FileName.LastIndexOf('.');
                ReturnValue = FilePath + FileName.Substring(0,FileIndix) + ".xml";
                return ReturnValue;
            
            }    
            else
            {
                return ""; 
            }
        }

        /// <summary>
        /// Deletes every row whose Translate column reads "true", whatever its ErrorFlag, after a
        /// Yes/No confirmation. Answering No leaves the table untouched. The button and close menu
        /// are disabled until the end of the method, which has no exception handler.
        /// </summary>
        private void BtnDelete_Click(object sender, System.EventArgs e)
        {
            BtnDelete.Enabled = false;       
            menuItemClose.Enabled = false;
            
            System.Collections.ArrayList checked_row_lst= new System.Collections.ArrayList();
            for(int i=0; i<m_dataTable.Rows.Count; i++)
            {
                DataRow dr= m_dataTable.Rows[i];
                if(dr["Translate"].ToString()=="true")
                {
                    checked_row_lst.Add(i);
                }
            }

            if(checked_row_lst.Count >0)
            {
                DialogResult dr1 =System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage13"),"Talnolia Information",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if(dr1==System.Windows.Forms.DialogResult.Yes)
                {
                    for(int i=0; i<checked_row_lst.Count; i++)
                    {
                        int row=Convert.ToInt32(checked_row_lst[i]);
                     
                        m_dataTable.Rows[row].Delete(); 
                     
                        // The same index shift as in the upload loop keeps the remaining stored
                        // indices in step after each removal.
                        for(int j=i+1; j<checked_row_lst.Count; j++)
                        {
                            checked_row_lst[j] =(int) checked_row_lst[j]-1; 
                        }
                    }
                    GrdDocument.Refresh();   
                    // An emptied grid switches off property editing, as it does after an upload.
                    if(m_dataTable.Rows.Count==0)
                    {
                        EnableDisableProperty(false);
                    }
                }
                   
            }
            else
            {
                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage14"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            menuItemClose.Enabled = true;       
            BtnDelete.Enabled = true;
        }

        /// <summary>
        /// Closing a visible form is cancelled unless _Exit is set. The form only hides, and the
        /// tray menu offers Open and Exit while Close is disabled. A form that is already hidden,
        /// or one with _Exit set, ends the UI thread with ExitThread after the tray icon is hidden.
        /// </summary>
        private void frmTCC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if( this.Visible && !this._Exit)
            {
                this.Hide();                 
                e.Cancel = true;
                menuItemOpen.Enabled=true;
                menuItemExit.Enabled =true;
                menuItemClose.Enabled =false; 
            }
            else
            {   notifyIcon1.Visible = false; 
                Application.ExitThread (); 
            }
        }

        /// <summary>
        /// For message 0x0011, _Exit is set before base processing so that the Close call
        /// afterwards takes the exit branch of frmTCC_Closing instead of hiding the form.
        /// </summary>
        protected override void WndProc(ref Message m) 
        {
            if(m.Msg==0x0011) 
            {
                this._Exit = true; 
            }
            base.WndProc (ref m); 
            if(m.Msg==0x0011) 
            {
                this.Close(); 
            }
        }

        /// <summary>
        /// Polls job status for users who are not light users. The timer is disabled while the tick
        /// runs and enabled again at its end, so no new tick fires while a message box or
        /// LoadJobStatus is still open.
        /// </summary>
        private void timerTCC_Tick(object sender, System.EventArgs e)
        {
            timerTCC.Enabled =false; 

            String PendingJobXMLFilePath=TempPendingJobDirectory+"\\PendingJobs.xml";

            // Light users skip all polling, but the timer is still re-armed below.
            if(!TransClientUser.IsLightUser)
            {
                if(File.Exists(PendingJobXMLFilePath))
                {
                    try
                    {
                        // The interval is recomputed on every tick from the current settings
                        // controls, so a changed value takes effect after the next tick. Index 0
                        // multiplies by 3,600,000, so 2 gives 7,200,000 ms; index 1 multiplies by
                        // 60,000, so 5 gives 300,000 ms; index 2 multiplies by 1,000. Any other
                        // index leaves the interval unchanged.
                        if(this.cboHMS.SelectedIndex==0)
                        {
                            this.timerTCC.Interval = int.Parse(this.TxtJobStatusTimeInterval.Text)*60*60*1000;
                        }
                        else if(this.cboHMS.SelectedIndex==1)
                        {
                            this.timerTCC.Interval =int.Parse(this.TxtJobStatusTimeInterval.Text)*60*1000;
                        }
                        else if(this.cboHMS.SelectedIndex==2)
                        {
                            this.timerTCC.Interval =int.Parse(this.TxtJobStatusTimeInterval.Text)*1000;
                        }

                        try
                        {

                            // LoadJobStatusRunning stops a second load from starting while one is
                            // in progress. The catch resets it, so a failed load does not block
                            // later ticks.
                            if(LoadJobStatusRunning==false)
                            {
                                LoadJobStatusRunning=true;
                                this.LoadJobStatus(); 
                                LoadJobStatusRunning=false;
                            }
                        }
                        catch
                        {
                            LoadJobStatusRunning=false;
                        }


                    }
                    catch
                    {
                        // This outer catch is reached mainly when the interval text does not parse
                        // as an integer. Load failures are swallowed by the inner catch instead.
                        MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage15"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // Without a pending-jobs file, polling depends on the cached JobStatusDS.
                    if(JobStatusDS.Tables.Count>0)
                    {
                        if(JobStatusDS.Tables[0].Rows.Count>0)
                        {
                            for(int i=0; i<JobStatusDS.Tables[0].Rows.Count; i++)
                            {
                                DataRow dr= JobStatusDS.Tables[0].Rows[i];
                                // Any row with QueueStatusID 1, 2 or 3 sets
                                // _lGetJobStatusFromCentralSite. The flag is cleared only after a
                                // load attempt, so it survives ticks where a load was already
                                // running.
                                if(dr["QueueStatusID"].ToString()=="1" || dr["QueueStatusID"].ToString()=="2" ||dr["QueueStatusID"].ToString()=="3")
                                {
                                    _lGetJobStatusFromCentralSite=true;
                                }
                            }
                        
                            if(_lGetJobStatusFromCentralSite)
                            {
                                try
                                {
                                    if(this.cboHMS.SelectedIndex==0)
                                    {
                                        this.timerTCC.Interval = int.Parse(this.TxtJobStatusTimeInterval.Text)*60*60*1000;
                                    }
                                    else if(this.cboHMS.SelectedIndex==1)
                                    {
                                        this.timerTCC.Interval =int.Parse(this.TxtJobStatusTimeInterval.Text)*60*1000;
                                    }
                                    else if(this.cboHMS.SelectedIndex==2)
                                    {
                                        this.timerTCC.Interval =int.Parse(this.TxtJobStatusTimeInterval.Text)*1000;
                                    }

                                    try
                                    {
                                        if(LoadJobStatusRunning==false)
                                        {
                                            LoadJobStatusRunning=true;
                                            LoadJobStatus();
                                            _lGetJobStatusFromCentralSite=false;
                                            LoadJobStatusRunning=false;
                                        }
                                    }
                                    catch
                                    {
                                        LoadJobStatusRunning=false;
                                        _lGetJobStatusFromCentralSite=false;
                                    }
                                }
                                catch
                                {
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage15"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information); 
                                }
                            }
                        }
                        else
                        {
                            // With an empty table, a flag left set by an earlier tick still
                            // triggers a load. The flag is not cleared here, so it stays set until
                            // the row-scanning branch clears it.
                            if(_lGetJobStatusFromCentralSite)
                            {
                                try
                                {
                                    if(LoadJobStatusRunning==false)
                                    {
                                        LoadJobStatusRunning=true;
                                        LoadJobStatus();
                                        LoadJobStatusRunning=false;
                                    }
                                }
                                catch
                                {
                                    LoadJobStatusRunning=false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no tables at all, the same leftover flag decides whether to load,
                        // again without clearing it.
                        if(_lGetJobStatusFromCentralSite)
                        {
                            try
                            {
                                if(LoadJobStatusRunning==false)
                                {
                                    LoadJobStatusRunning=true;
                                    LoadJobStatus();
                                    LoadJobStatusRunning=false;
                                }
                            }
                            catch
                            {
                                LoadJobStatusRunning=false;
                            }
                        }

                    }

                }
            }

            this.timerTCC.Enabled =true; 
        }

        /// <summary>
        /// Dictionary downloads on this timer happen only for light users.
        /// </summary>
        private void timerDictionaryDownloadInterval_Tick(object sender, System.EventArgs e)
        {
            if(TransClientUser.IsLightUser)
            {            
                _DownloadDictionary();
            }
        }

        private void timerUploadAddInJobs_Tick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Hides the form to the tray with the same menu states as a cancelled close, without going
        /// through the closing event.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {   
            this.Hide(); 
            menuItemOpen.Enabled=true;
            menuItemExit.Enabled =true;
            menuItemClose.Enabled =false; 
        }

        private void btnCancelSettings_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Sets the bounds of the job-status interval to match the unit chosen. Index 0 allows 1–23
        /// and every other index allows 1–59. At the top of that range, 59 with index 1 gives
        /// 3,540,000 ms in timerTCC_Tick.
        /// </summary>
        private void cboHMS_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.btnApplySettings.Enabled=true;
            if(this.cboHMS.SelectedIndex==0)
            {
                this.TxtJobStatusTimeInterval.Minimum =1;
                this.TxtJobStatusTimeInterval.Maximum =23;
            }
            else if(this.cboHMS.SelectedIndex==1)
            {                           
                this.TxtJobStatusTimeInterval.Minimum =1;
                this.TxtJobStatusTimeInterval.Maximum =59;
            }
            else
            {
                this.TxtJobStatusTimeInterval.Minimum =1;
                this.TxtJobStatusTimeInterval.Maximum =59;
            }
        }

        /// <summary>
        /// Each unit index gets its own upper bound for the dictionary download interval: 23, 6, 5
        /// or 11 for indices 0–3, and 10 for any other. The lower bound is always 1.
        /// </summary>
        private void CboHDWInstallDictionary_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.btnApplySettings.Enabled=true;
            if(this.CboHDWInstallDictionary.SelectedIndex==0)
            {
                this.TxtDictionaryDownloadInterval.Minimum =1;
                this.TxtDictionaryDownloadInterval.Maximum =23;
            }
            else if(this.CboHDWInstallDictionary.SelectedIndex==1)
            {
                this.TxtDictionaryDownloadInterval.Minimum =1;
                this.TxtDictionaryDownloadInterval.Maximum =6;
            }
            else if(this.CboHDWInstallDictionary.SelectedIndex==2)
            {
                this.TxtDictionaryDownloadInterval.Minimum =1;
                this.TxtDictionaryDownloadInterval.Maximum =5;
            }
            else if(this.CboHDWInstallDictionary.SelectedIndex==3)
            {
                this.TxtDictionaryDownloadInterval.Minimum =1;
                this.TxtDictionaryDownloadInterval.Maximum =11;
            }
            else
            {
                this.TxtDictionaryDownloadInterval.Minimum =1;
                this.TxtDictionaryDownloadInterval.Maximum =10;
            }

        }

        /// <summary>
        /// Any change to an interval enables the Apply button, as the unit combos do.
        /// </summary>
        private void TxtJobStatusTimeInterval_ValueChanged(object sender, System.EventArgs e)
        {
            this.btnApplySettings.Enabled=true;
        }

        private void TxtDictionaryDownloadInterval_ValueChanged(object sender, System.EventArgs e)
        {
            this.btnApplySettings.Enabled=true;
        }

        /// <summary>
        /// Unchecking asks for confirmation with No as the default button. The close menu is
        /// disabled while the dialog is open.
        /// </summary>
        private void ChkPropertyUseTranslationService_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!ChkPropertyUseTranslationService.Checked)
            {
                this._IsFirstTime = false;
                menuItemClose.Enabled = false;
                DialogResult drYes = 
                    System.Windows.Forms.MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage16"),
                    "Talnolia Information",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);  
                menuItemClose.Enabled = true;
                // Yes disables every property control, removes the drag-and-drop tab and shows the
                // property tab.
                if (drYes == System.Windows.Forms.DialogResult.Yes)
                {
                    CboPropertySourceLanguage.Enabled = false;
                    CboPropertyTargetLanguage.Enabled = false;
                    LstPropertyDocumentSize.Enabled = false;
                    CboPropertyFormality.Enabled = false;
                    CboPropertyFormality.Enabled = false;
                    CboPropertyDictionaryProfile.Enabled = false;
                    ChkPropertyAllowAlternateTranslation.Enabled = false;
                    chkPropertyNotifyMeImmediately.Enabled = false;
                    chkDetectLanguage.Enabled = false;
                    TabControl.Controls.Remove(tabDragAndDrop);
                    TabControl.SelectedTab = tabProperty;
                    BtnBrowse.Enabled = false;  
                }
                else if (drYes == System.Windows.Forms.DialogResult.No)
                {
                    // Setting Checked back to true raises CheckedChanged again, which runs the
                    // else branch below. That branch rebuilds the tabs and selects tabProperty,
                    // because _IsFirstTime was already cleared above.
                    ChkPropertyUseTranslationService.Checked = true;
                    CboPropertySourceLanguage.Enabled = true;
                    CboPropertyTargetLanguage.Enabled = true;
                    LstPropertyDocumentSize.Enabled = true;
                    CboPropertyFormality.Enabled = true;
                    CboPropertyDictionaryProfile.Enabled = true;
                    ChkPropertyAllowAlternateTranslation.Enabled = true;
                    chkPropertyNotifyMeImmediately.Enabled = true;
                    chkDetectLanguage.Enabled = true;
                    TabControl.SelectedTab = tabProperty;
                    BtnBrowse.Enabled = true;   
                }
              
              
            }
            else
            {
                CboPropertySourceLanguage.Enabled = true;
                CboPropertyTargetLanguage.Enabled = true;
                LstPropertyDocumentSize.Enabled = true;
                CboPropertyFormality.Enabled = true;
                CboPropertyDictionaryProfile.Enabled = true;
                ChkPropertyAllowAlternateTranslation.Enabled = true;
                chkPropertyNotifyMeImmediately.Enabled = true;
                chkDetectLanguage.Enabled = true;
                BtnBrowse.Enabled = true;   
                // Every tab is removed and then added back in a fixed order: drag-and-drop, job
                // status, download status, property. This avoids duplicates and keeps the order
                // stable. Light users get only the download status tab.
                TabControl.Controls.Remove(tabDragAndDrop);
                TabControl.Controls.Remove(tabJobStatus);
                TabControl.Controls.Remove(tabDownloadStatus);
                TabControl.Controls.Remove(tabProperty);
                if(!TransClientUser.IsLightUser) 
                {                 
                    TabControl.Controls.Add(tabDragAndDrop);
                    TabControl.Controls.Add(tabJobStatus);
                }
                TabControl.Controls.Add(tabDownloadStatus);
                if (!TransClientUser.IsLightUser) 
                {
                    TabControl.Controls.Add(tabProperty);
                }
                // The first call selects the drag-and-drop tab, and later calls select the
                // property tab.
                if (_IsFirstTime)
                {
                    TabControl.SelectedTab = tabDragAndDrop;
                }
                else
                {
                    TabControl.SelectedTab = tabProperty;
                }
                _IsFirstTime = false;
            }
            TabControl.Refresh();
        }
        /// <summary>
        /// Validates and saves only the dictionary download settings, then restarts that timer. The
        /// job-status interval is not stored here; timerTCC_Tick reads its controls directly.
        /// </summary>
        private void btnApplySettings_Click(object sender, System.EventArgs e)
        {
            try
            {
                int DictionaryDownloadInterval =int.Parse(this.TxtDictionaryDownloadInterval.Text);
                // Zero is rejected with its own message. Text that does not parse jumps to the
                // outer catch.
                if(DictionaryDownloadInterval !=0)
                {
                    // The minimum is inclusive but the maximum is exclusive. With Maximum 23, a
                    // value of 22 is saved but 23 is rejected and focus returns to the box.
                    if(DictionaryDownloadInterval  >= (int)this.TxtDictionaryDownloadInterval.Minimum  && DictionaryDownloadInterval  <(int)this.TxtDictionaryDownloadInterval.Maximum  )
                    {
                        try
                        {
                        
                            // Both values are stored as strings on TransClientUser before
                            // _StartDictionaryDownloadTimer runs, and Apply is disabled only when
                            // that succeeds.
                            this.TransClientUser.DictionaryDownloadInterval=this.TxtDictionaryDownloadInterval.Text.ToString();
                            this.TransClientUser.HDWInstallDictionary =this.CboHDWInstallDictionary.SelectedIndex.ToString();
                            _StartDictionaryDownloadTimer();
                            this.btnApplySettings.Enabled=false;
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show(ex.Message,"",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage17"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        this.TxtDictionaryDownloadInterval.Focus();
                    }
                }
                else
                {
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage18"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
            }
            catch
            {
                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage19"),"Talnolia Information",MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Records the hit test in hti for GrdDocument_DoubleClick. A click on a row header sets
        /// ClickStatus. A click on a cell moves the current cell to column 1 of the clicked row.
        /// Column-header clicks change nothing.
        /// </summary>
        private void GrdDocument_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                this.ClickStatus = false;
                Point pt = new Point(e.X,e.Y);
                this.hti = GrdDocument.HitTest(pt);
                if(this.hti.Type == DataGrid.HitTestType.RowHeader)
                {
                    this.ClickStatus = true;
                }
                else if(this.hti.Type !=DataGrid.HitTestType.ColumnHeader)
                {
                    DataGridCell cell = new DataGridCell(hti.Row,1);
                    GrdDocument.CurrentCell = cell;
                    int selectedIndex = 0;
                    bool FoundStatus = false;
                    // The loop keeps the last selected index it finds, so only the highest
                    // selected row is unselected.
                    for(int st=0; st<this.m_dataTable.Rows.Count; st++)
                    {
                        if(GrdDocument.IsSelected(st))
                        {
                            selectedIndex =st;
                            FoundStatus = true;
                        }
                    }
                    if(FoundStatus)
                    {
                        GrdDocument.UnSelect(selectedIndex);
                    }
                }
            }
            catch(System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Relies on hti from the preceding MouseDown. When the double-click lands on a column
        /// border, that column's style width is capped at 420. A bad column index or a missing
        /// style throws, and the error is swallowed.
        /// </summary>
        private void GrdDocument_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.hti.Type == DataGrid.HitTestType.ColumnResize)
            {
                try
                {
                    int col = this.hti.Column;
                    DataGridColumnStyle ColStyle = this.dgts.GridColumnStyles[col];
                    if (ColStyle != null)
                    {
                        if (ColStyle.Width >= 420)
                        {
                            ColStyle.Width = 420;
                        }
                    }
                }
                catch
                { }
            }
    }

        /// <summary>
        /// When the current row's checkCol cell is true, the current cell is moved onto checkCol. A
        /// DBNull value is not null, so the Boolean cast throws and its message is shown.
        /// </summary>
        private void GrdDocument_CurrentCellChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.GrdDocument[this.GrdDocument.CurrentRowIndex, checkCol] != null)
                    if ((Boolean)this.GrdDocument[this.GrdDocument.CurrentRowIndex, checkCol])
                        GrdDocument.CurrentCell = new DataGridCell(GrdDocument.CurrentRowIndex, checkCol);
                // Marks that the current cell has changed; BtnUploadToCS_Click clears this flag
                // after a batch.
                this.afterCurrentCellChanged = true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
