/*
 * Drives the document grid on the form and the traffic with the translation server. A click on the
 * grid either loads the one selected row into the document property editors or toggles a row's
 * translate check box. The editor change handlers write their values back into fixed columns of
 * the Task table row at SelectedRowIndex, and _DoNotTriggerEvent stops those writes while the
 * click handler fills the editors. UploadAddInJobs turns add-in request files into packages, posts
 * each one through _UploadXML and removes the request files according to the outcome. Results that
 * are neither a recognised error nor "True" are recorded in PendingJobs.xml.
 * _DownloadTranslatedFiles fetches results for queue rows in JobStatusDS whose status codes match
 * a fixed set, and _DownloadDictionary fetches the user's dictionary.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Net;
using System.Text;
using System.Configuration;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.TCC
{
    public partial class frmTCC : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles a click on the document grid in one of two modes, chosen by ClickStatus. When it
        /// is true, the selection drives the property editors; otherwise a click on the check
        /// column toggles that row's translation state. Errors from either mode are shown in a
        /// message box.
        /// </summary>
        private void GrdDocument_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag stays set while the editors are filled below. This makes the language
                // change handlers only refresh their lists instead of writing back into the table.
                _DoNotTriggerEvent = true;
                if (ClickStatus == true)
                {
                    bool wFileSelected = false;
                    int wSelectedRow = 0;
                    int j = 0;

                    // Counts the selected rows, and SelectedRowIndex ends on the last selected
                    // one. For example, with rows 1 and 3 selected, j is 2 and SelectedRowIndex is
                    // 3.
                    for (int i = 0; i < m_dataTable.Rows.Count; i++)
                    {
                        if (GrdDocument.IsSelected(i) == true)
                        {
                            wFileSelected = true;
                            wSelectedRow = i;
                            SelectedRowIndex = i;
                            j++;
                        }
                    }
                    // Only a single selected row loads the editors; zero or several selected rows
                    // go to the else branch.
                    if (j == 1)
                    {
                        if (wFileSelected)
                        {
                            DataRow dr = m_dataTable.Rows[wSelectedRow];
                            CboDocumentSourceLanguage.Text = dr["SrcLang"].ToString();

                            // If the combo's text does not end up equal to the row's source
                            // language, ignoring case, the user is warned and the combo is
                            // cleared. This keeps the editor from showing a language other than
                            // the row's.
                            if (CboDocumentSourceLanguage.Text.ToUpper() != dr["SrcLang"].ToString().ToUpper())
                            {
                                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage38") + dr["SrcLang"].ToString() + _TransLocalization.GetResourceString("TCCMessage39"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                CboDocumentSourceLanguage.Text = "";
                            }
                            // Called directly while _DoNotTriggerEvent is set, so the handler only
                            // rebuilds the target language list for this source and does not touch
                            // the row.
                            CboDocumentSourceLanguage_SelectedIndexChanged(sender, e);

                            CboDocumentTargetLanguage.Text = dr["DestLang"].ToString();

                            // An empty formality clears the combo's selection instead of assigning
                            // an empty text.
                            if (dr["Formality"].ToString() != "")
                            {
                                CboDocumentFormality.Text = dr["Formality"].ToString();
                            }
                            else
                            {
                                CboDocumentFormality.SelectedIndex = -1;
                            }

                            // The column holds text, and only the exact string "True" checks the
                            // box. This matches what the check box handler writes back.
                            if (dr["AllowAlternateTranslations"].ToString() == "True")
                            {
                                CboDocumentAllowAlternateTranalation.Checked = true;
                            }
                            else
                            {
                                CboDocumentAllowAlternateTranalation.Checked = false;
                            }

                            CboDocumentDictionaryProfile.Text = dr["DictionaryProfile"].ToString();
                            EnableDisableProperty(true);
                        }
                        else
                            MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage20"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // With no row or several rows selected, every row is unselected and only
                        // SelectedRowIndex is selected again. For example, selecting rows 1 and 3
                        // leaves row 3 selected. The editors are then disabled because they edit
                        // one row.
                        for (int i = 0; i < m_dataTable.Rows.Count; i++)
                        {
                            GrdDocument.UnSelect(i);
                        }
                        GrdDocument.Select(SelectedRowIndex);
                        EnableDisableProperty(false);
                    }
                }
                else
                {
                    // The editors stay disabled in check-box mode.
                    EnableDisableProperty(false);

                    try
                    {
                        // The mouse position is converted to grid coordinates so the hit test
                        // reports which row and column was clicked.
                        Point point = GrdDocument.PointToClient(Control.MousePosition);
                        DataGrid.HitTestInfo ht = GrdDocument.HitTest(point);
                        CurrencyManager cm = (CurrencyManager)this.BindingContext[GrdDocument.DataSource, GrdDocument.DataMember];
                        // afterCurrentCellChanged gates the toggle and is cleared after each
                        // click, so a click acts only once after the current cell has changed. The
                        // hit must also be a data cell in checkCol within the bound row count.
                        if (afterCurrentCellChanged == true)
                        {
                            if (ht.Row < cm.Count && ht.Type == DataGrid.HitTestType.Cell && ht.Column == checkCol)
                            {
                                // Moves the current cell to column 1 of the clicked row before the
                                // check value is flipped.
                                DataGridCell dc = new DataGridCell(ht.Row, 1);
                                GrdDocument.CurrentCell = dc;
                                // The cell is flipped here, in the chosen branch and once more at
                                // the end of this block. It therefore ends flipped when a branch
                                // flips it, and back at its old value when no branch does, as for
                                // a non-pro user on ErrorFlag "1".
                                GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                RefreshRow(ht.Row);

                                int i = ht.Row;
                                {
                                    DataRow dr = m_dataTable.Rows[i];
                                    // The row's Translate text decides the path, and each path
                                    // below sets Translate and ErrorFlag from the row's current
                                    // ErrorFlag and languages.
                                    if (dr["Translate"].ToString() == "true")
                                    {
                                        // ErrorFlag "0" keeps the row marked for translation.
                                        if (dr["ErrorFlag"].ToString() == "0")
                                        {
                                            dr["Translate"] = "true";
                                            GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                            RefreshRow(ht.Row);
                                        }
                                        else if (dr["ErrorFlag"].ToString() == "1")
                                        {
                                            // ErrorFlag "1" is reconsidered only for pro users,
                                            // who confirm using the row's Description. For other
                                            // users the row is left unchanged.
                                            if (TransClientUser.IsProUser == true)
                                            {
                                                DialogResult resultMsgBx = MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage7") + dr["Description"].ToString() + _TransLocalization.GetResourceString("TCCMessage8"),"Talnolia Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                                // On OK the languages are checked again. Equal
                                                // source and target give flag "2". A source that no
                                                // item of CboPropertySourceLanguage starts with
                                                // gives flag "3", since FindString matches prefixes
                                                // and ignores case. In both of these cases Translate
                                                // becomes "false"; otherwise the flag becomes "0"
                                                // and Translate "true".
                                                if (resultMsgBx == DialogResult.OK)
                                                {
                                                    if (dr["SrcLang"].ToString() == dr["DestLang"].ToString())
                                                    {
                                                        MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage28"),"Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                                                        dr["ErrorFlag"] = "2";
                                                        dr["Translate"] = "false";
                                                        GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                        RefreshRow(ht.Row);
                                                    }
                                                    else if (CboPropertySourceLanguage.FindString(dr["SrcLang"].ToString(), 0) < 0) //Source language not present.
                                                    {
                                                        int iSrcLang = CboPropertySourceLanguage.FindString(dr["SrcLang"].ToString(), 0);
                                                        MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage28"),"Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                                                        dr["ErrorFlag"] = "3";
                                                        dr["Translate"] = "false";
                                                        GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                        RefreshRow(ht.Row);
                                                    }
                                                    else
                                                    {
                                                        dr["ErrorFlag"] = "0";
                                                        dr["Translate"] = "true";
                                                        GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                        RefreshRow(ht.Row);
                                                    }
                                                }
                                                else if (resultMsgBx == DialogResult.Cancel)
                                                {
                                                    // Cancel keeps flag "1" and takes the row out of
                                                    // translation.
                                                    dr["ErrorFlag"] = "1";
                                                    dr["Translate"] = "false";
                                                    GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                    RefreshRow(ht.Row);
                                                }
                                            }
                                        }
                                        else if (dr["ErrorFlag"].ToString() == "2")
                                        {
                                            // Flag "2" clears once the source and target languages
                                            // differ. For example, a row edited from EN→EN to
                                            // EN→FR becomes flag "0" and is translated; a row
                                            // still EN→EN stays excluded.
                                            if (dr["SrcLang"].ToString() == dr["DestLang"].ToString())
                                            {
                                                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage28"),"Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Question);
                                                dr["ErrorFlag"] = "2";							//Language is same Error Flag = 2
                                                dr["Translate"] = "false";
                                                GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                RefreshRow(ht.Row);
                                            }
                                            else
                                            {
                                                dr["ErrorFlag"] = "0";
                                                dr["Translate"] = "true";
                                                GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                                RefreshRow(ht.Row);
                                            }
                                        }
                                        else if (dr["ErrorFlag"].ToString() == "3")
                                        {
                                            // Flag "3" is kept either way. Translate is set to
                                            // "false" only when _objLanguagePair returns an empty
                                            // culture id for the source language; otherwise
                                            // Translate is left as it was.
                                            if (_objLanguagePair.GetCultureInfoId(dr["SrcLang"].ToString()) == "")
                                            {
                                                MessageBox.Show("Source language :" + dr["SrcLang"].ToString() + " Not supported language", "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                dr["Translate"] = "false";
                                            }
                                            GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                            RefreshRow(ht.Row);
                                        }
                                        else
                                        {
                                            // Any other flag value is reset to "0" and the row is
                                            // marked for translation.
                                            dr["ErrorFlag"] = "0";
                                            dr["Translate"] = "true";
                                            GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                            RefreshRow(ht.Row);
                                        }
                                    }
                                    else
                                    {
                                        // A Translate value other than "true" is normalised to
                                        // "false".
                                        dr["Translate"] = "false";
                                        GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                        RefreshRow(ht.Row);
                                    }
                                    GrdDocument[ht.Row, checkCol] = !(bool)GrdDocument[ht.Row, checkCol];
                                    RefreshRow(ht.Row);
                                }
                            }
                        }
                        // Cleared after every click handled in this mode, so the next toggle needs
                        // another current cell change first.
                        afterCurrentCellChanged = false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // Cleared after either mode so that editor changes made afterwards by the user
                // write to the table again.
                _DoNotTriggerEvent = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Switches all five document property editors together; GrdDocument_Click enables them
        /// only while exactly one grid row is selected.
        /// </summary>
        private void EnableDisableProperty(bool pFlag)
        {
            CboDocumentSourceLanguage.Enabled = pFlag;
            CboDocumentTargetLanguage.Enabled = pFlag;
            CboDocumentDictionaryProfile.Enabled = pFlag;
            CboDocumentFormality.Enabled = pFlag;
            CboDocumentAllowAlternateTranalation.Enabled = pFlag;
        }

        /// <summary>
        /// Keeps the target language list in step with the document source language. When the
        /// change comes from the user, it also stores the source language in the selected row.
        /// </summary>
        private void CboDocumentSourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // While _DoNotTriggerEvent is set, as during GrdDocument_Click, only the else branch
            // runs, which refreshes the target list without writing the row.
            if (_DoNotTriggerEvent == false)
            {
                if (ClickStatus == true)
                {
                    if (CboDocumentSourceLanguage.SelectedIndex != -1)
                    {

                        string wAlreadySet = "";

                        // The current target is saved and assigned again after the list is
                        // rebuilt, so a target that is still offered for the new source stays
                        // chosen.
                        wAlreadySet = CboDocumentTargetLanguage.Text;

                        LoadDataToCombo(ref CboDocumentTargetLanguage,
                            _objLanguagePair.GetTargetLanguageArray(CboDocumentSourceLanguage.Text));

                        CboDocumentTargetLanguage.Text = wAlreadySet;

                        // Column 2 of the Task row holds the source language. Column 15 is set to
                        // "0" unless it already holds "1", so a "1" survives a language change.
                        m_dataTable = DSSource.Tables["Task"];
                        m_dataTable.Rows[SelectedRowIndex][2] = (CboDocumentSourceLanguage.Text);
                        if (m_dataTable.Rows[SelectedRowIndex][15].ToString() != "1")
                        {
                            m_dataTable.Rows[SelectedRowIndex][15] = "0";
                        }
                        // Rebinding the grid to the table shows the changed row.
                        GrdDocument.DataSource = m_dataTable;
                    }
                    else
                    {
                        CboDocumentSourceLanguage.Focus();
                    }
                }
            }
            else
            {
                string wAlreadySet1 = "";
                wAlreadySet1 = CboDocumentTargetLanguage.Text;
                LoadDataToCombo(ref CboDocumentTargetLanguage, _objLanguagePair.GetTargetLanguageArray(CboDocumentSourceLanguage.Text));
                CboDocumentTargetLanguage.Text = wAlreadySet1;
            }
        }

        /// <summary>
        /// Stores the chosen target in column 3 and writes the source combo into column 2 again, so
        /// both languages of the row match the editors. Column 15 follows the same rule as in the
        /// source handler: it becomes "0" unless it already holds "1".
        /// </summary>
        private void CboDocumentTargetLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_DoNotTriggerEvent == false)
            {
                if (ClickStatus == true)
                {
                    if (CboDocumentTargetLanguage.SelectedIndex != -1)
                    {
                        m_dataTable = DSSource.Tables["Task"];
                        m_dataTable.Rows[SelectedRowIndex][3] = (CboDocumentTargetLanguage.Text);
                        m_dataTable.Rows[SelectedRowIndex][2] = (CboDocumentSourceLanguage.Text);
                        if (m_dataTable.Rows[SelectedRowIndex][15].ToString() != "1")
                        {
                            m_dataTable.Rows[SelectedRowIndex][15] = "0";
                        }
                        GrdDocument.DataSource = m_dataTable;
                    }
                    else
                    {
                        CboDocumentTargetLanguage.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Writes the chosen formality into column 4 of the selected row. It does not check
        /// _DoNotTriggerEvent, so when GrdDocument_Click fills the combo from a row, this handler
        /// can run as well and writes that row's own value back into it.
        /// </summary>
        private void CboDocumentFormality_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ClickStatus == true)
            {
                // With no selection, as after GrdDocument_Click sets SelectedIndex to -1, the row
                // is left unchanged and focus returns to the combo.
                if (CboDocumentFormality.SelectedIndex != -1)
                {
                    m_dataTable = DSSource.Tables["Task"];
                    m_dataTable.Rows[SelectedRowIndex][4] = CboDocumentFormality.Text;
                    GrdDocument.DataSource = m_dataTable;
                }
                else
                    CboDocumentFormality.Focus();
            }
        }

        /// <summary>
        /// Stores the check state as the text "True" or "False" in column 5, the form that
        /// GrdDocument_Click reads back. Like the formality handler, it also runs when the click
        /// handler sets the box.
        /// </summary>
        private void CboDocumentAllowAlternateTranalation_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ClickStatus == true)
            {
                m_dataTable = DSSource.Tables["Task"];
                if (CboDocumentAllowAlternateTranalation.Checked)
                    m_dataTable.Rows[SelectedRowIndex][5] = "True";
                else
                    m_dataTable.Rows[SelectedRowIndex][5] = "False";
                GrdDocument.DataSource = m_dataTable;
            }
        }

        /// <summary>
        /// Rebuilds the property target language list for the chosen property source language while
        /// keeping the current target text. Failures are shown instead of being thrown.
        /// </summary>
        private void CboPropertySourceLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {

                string wAlreadySet = "";
                wAlreadySet = CboPropertyTargetLanguage.Text;

                LoadDataToCombo(ref CboPropertyTargetLanguage,
                    _objLanguagePair.GetTargetLanguageArray(CboPropertySourceLanguage.Text));
                CboPropertyTargetLanguage.Text = wAlreadySet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Posts the given package file to the UploadURL setting and reports the outcome as text.
        /// It returns "True" when the server reply carries no error, "False" after showing the
        /// server's error message, or the WebException message when the request fails.
        /// UploadAddInJobs compares this text against fixed strings, so changing these values
        /// changes its branching. Other exceptions reach the caller.
        /// </summary>
        private string _UploadXML(string pFileNameWithPath)
        {
            try
            {
                string _URI = ConfigurationSettings.AppSettings["UploadURL"];
                WebClient webClient = new WebClient();
                // The request object is created only to reach the default proxy for the URL. When
                // that proxy bypasses local addresses, it is given the logged-on user's default
                // credentials.
                WebRequest myWebRequest = WebRequest.Create(_URI);
                WebProxy wProxy = new WebProxy();
                wProxy = (WebProxy)myWebRequest.Proxy;
                if (wProxy.BypassProxyOnLocal == true)
                {
                    wProxy.Credentials = CredentialCache.DefaultCredentials;
                }

                string uploadFile = pFileNameWithPath.ToString();
                // The reply body is the server's XML answer. The local package file is deleted
                // only after UploadFile returns, so a failed POST leaves it in place.
                byte[] _FinalResult = webClient.UploadFile(_URI, "POST", uploadFile);
                if (File.Exists(uploadFile))
                {
                    File.Delete(uploadFile);
                }
                CTransXMLPacker myXMLPacker = new CTransXMLPacker();
                int ErrCode = 0;
                string ErrMsg = "";
                // The reply bytes are wrapped in a stream rewound to 0, so CTransXMLPacker.IsError
                // reads them from the start and fills ErrCode and ErrMsg.
                System.IO.Stream _xmlStream = new MemoryStream();
                _xmlStream.Write(_FinalResult, 0, _FinalResult.Length);
                _xmlStream.Position = 0;
                bool IsError = myXMLPacker.IsError(_xmlStream, ref ErrCode, ref ErrMsg);
                if (IsError == false)
                {
                    // Only uploads started from the form refresh the job list.
                    // LoadJobStatusRunning stops a refresh from starting while another one runs,
                    // and it is reset even when LoadJobStatus throws.
                    if (Upload == "FromTCC")
                    {
                        try
                        {
                            if (LoadJobStatusRunning == false)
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
                    return "True";
                }
                else
                {
                    MessageBox.Show(ErrMsg, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return "False";
                }

            }
            catch (WebException _wEX)
            {
                return _wEX.Message;
            }
        }


        /// <summary>
        /// Processes each request file that the add-ins leave in Talnolia_Request. For each one it
        /// builds a package with CreateXMLPackerAndSave, uploads XMLFilePath through _UploadXML,
        /// and then removes the files belonging to the request according to the result.
        /// FetchAddInJobsRunning keeps the method from running twice at once; it is cleared on
        /// normal exit and on an exception, which is rethrown.
        /// </summary>
        private void UploadAddInJobs()
        {
            try
            {
                // A call made while a previous run is still active does nothing.
                if (FetchAddInJobsRunning == false)
                {
                    FetchAddInJobsRunning = true;
                    if (Directory.Exists(Talnolia_Request))
                    {
                        CTransRequestSubmit objAddInRequest = new CTransRequestSubmit();
                        objAddInRequest.GetXmlFiles(Talnolia_Request);
                        for (int i = 0; i < objAddInRequest.XmlFiles.Count; i++)
                        {
                            CTransRequestAttributes objRequestAttributes = new CTransRequestAttributes();

                            objRequestAttributes = (CTransRequestAttributes)objAddInRequest.XmlFiles[i];
                            bool saved = CreateXMLPackerAndSave(objRequestAttributes.SourceFilePath.ToString(),
                                objRequestAttributes.EMailAddress.ToString(),
                                objRequestAttributes.SourceLanguage.ToString(), objRequestAttributes.TargetLanguage.ToString(),
                               objRequestAttributes.SubmitType, objRequestAttributes.Formality, objRequestAttributes.MultiModeTranslation,
                                objRequestAttributes.GuidString.ToString(), objRequestAttributes.DictionaryProfile);
                            // Upload is set to "AddInJobs" so that _UploadXML skips the job-list
                            // refresh it performs for uploads from the form.
                            if (saved == true)
                            {
                                Upload = "AddInJobs";
                                UploadXMLRetValue = this._UploadXML(XMLFilePath);
                                // A 400 reply is recognised by the WebException message text,
                                // compared ignoring case; the user is told the file was not sent
                                // and the request is dropped. OutlookAddIn requests lose their
                                // request and response files named by GuidString. IEAddIn and
                                // IEAddInWrite requests lose their source file and request file,
                                // and other types lose only the request file.
                                if (UploadXMLRetValue.ToUpper() == "The remote server returned an error: (400) Bad Request.".ToUpper())
                                {
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage36") + "'" + objRequestAttributes.SourceFilePath.ToString() + "'" + _TransLocalization.GetResourceString("TCCMessage37"),
                                        "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    if (objRequestAttributes.SubmitType == ERequestType.OutlookAddIn)
                                    {
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                        string wXMLResponseFilePath = Talnolia_Response + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLResponseFilePath))
                                        {
                                            File.Delete(wXMLResponseFilePath);
                                        }
                                    }
                                    else if (objRequestAttributes.SubmitType == ERequestType.IEAddIn)
                                    {
                                        if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                        {
                                            File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                    else
                                    {
                                        if (objRequestAttributes.SubmitType == ERequestType.IEAddInWrite)
                                        {
                                            if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                            {
                                                File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                            }
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                }
                                else if (UploadXMLRetValue.ToUpper() == "The remote server returned an error: (502) Bad Gateway.".ToUpper())
                                {
                                    // A 502 reply is handled the same way as a 400 reply, except
                                    // that TCCMessage60 is used as the caption.
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage36") + "'" + objRequestAttributes.SourceFilePath.ToString() + "'" + _TransLocalization.GetResourceString("TCCMessage37"),
                                        _TransLocalization.GetResourceString("TCCMessage60"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    if (objRequestAttributes.SubmitType == ERequestType.OutlookAddIn)
                                    {
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                        string wXMLResponseFilePath = Talnolia_Response + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLResponseFilePath))
                                        {
                                            File.Delete(wXMLResponseFilePath);
                                        }
                                    }
                                    else if (objRequestAttributes.SubmitType == ERequestType.IEAddIn)
                                    {
                                        if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                        {
                                            File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                    else
                                    {
                                        if (objRequestAttributes.SubmitType == ERequestType.IEAddInWrite)
                                        {
                                            if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                            {
                                                File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                            }
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                }
                                else if (UploadXMLRetValue == "True")
                                {
                                    // After a successful upload, OutlookAddIn requests fall into
                                    // the else branch, so their source file is kept and only the
                                    // request file named by GuidString is removed.
                                    if (objRequestAttributes.SubmitType == ERequestType.IEAddIn)
                                    {
                                        if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                        {
                                            File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                    else
                                    {
                                        if (objRequestAttributes.SubmitType == ERequestType.IEAddInWrite)
                                        {
                                            if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                            {
                                                File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                            }
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other result, "False" or another error text, is recorded
                                    // with the source path and XMLFilePath as a child of
                                    // PendingJobs.xml in TempPendingJobDirectory. That file is
                                    // first created with the "NewDataSet" root when it is absent.
                                    // The request files are then removed as on success.
                                    string strTableName = "NewDataSet";
                                    string wFileWithPathPendingJob = TempPendingJobDirectory + "\\PendingJobs.xml";
                                    if (!File.Exists(wFileWithPathPendingJob))
                                    {
                                        CTransXMLPacker objXMLPacker = new CTransXMLPacker();
                                        objXMLPacker.CreateXMLFile(wFileWithPathPendingJob, strTableName);
                                        CreateChildNodes(wFileWithPathPendingJob, strTableName, "Table",
                                            objRequestAttributes.SourceFilePath.ToString(),XMLFilePath);
                                    }
                                    else
                                    {
                                        CreateChildNodes(wFileWithPathPendingJob, strTableName, "Table",
                                            objRequestAttributes.SourceFilePath.ToString(),XMLFilePath);
                                    }

                                    if (objRequestAttributes.SubmitType == ERequestType.IEAddIn)
                                    {
                                        if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                        {
                                            File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                    else
                                    {
                                        if (objRequestAttributes.SubmitType == ERequestType.IEAddInWrite)
                                        {
                                            if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                            {
                                                File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                            }
                                        }
                                        string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                        if (File.Exists(wXMLSourceFilePath))
                                        {
                                            File.Delete(wXMLSourceFilePath);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When no package was saved, nothing is uploaded and the request
                                // files are removed in the same way as after a successful upload.
                                if (objRequestAttributes.SubmitType == ERequestType.IEAddIn)
                                {
                                    if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                    {
                                        File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                    }
                                    string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                    if (File.Exists(wXMLSourceFilePath))
                                    {
                                        File.Delete(wXMLSourceFilePath);
                                    }
                                }
                                else
                                {
                                    if (objRequestAttributes.SubmitType == ERequestType.IEAddInWrite)
                                    {
                                        if (File.Exists(objRequestAttributes.SourceFilePath.ToString()))
                                        {
                                            File.Delete(objRequestAttributes.SourceFilePath.ToString());
                                        }
                                    }
                                    string wXMLSourceFilePath = Talnolia_Request + "\\" + objRequestAttributes.GuidString.ToString();
                                    if (File.Exists(wXMLSourceFilePath))
                                    {
                                        File.Delete(wXMLSourceFilePath);
                                    }
                                }
                            }
                        }
                    }
                    FetchAddInJobsRunning = false;
                }
            }
            catch (Exception ex)
            {
                FetchAddInJobsRunning = false;
                throw (ex);
            }

        }

        /// <summary>
        /// Fetches results for the rows of JobStatusDS table 0 whose QueueStatusID is "3", or "0"
        /// with UnitOfWorkID "1", "6", "16" or "17". Each XML result is stored where its request
        /// type needs it. A failure while handling one row's reply is swallowed and the loop moves
        /// on, but a failure while getting the reply happens outside that try block and leaves the
        /// method.
        /// </summary>
        private void _DownloadTranslatedFiles()
        {
            if (JobStatusDS.Tables.Count > 0)
            {
                for (int _Row = 0; _Row < JobStatusDS.Tables[0].Rows.Count; _Row++)
                {
                    DataRow dr = JobStatusDS.Tables[0].Rows[_Row];
                    // For example, a row with QueueStatusID "0" and UnitOfWorkID "2" is skipped,
                    // while a row with QueueStatusID "3" is fetched whatever its UnitOfWorkID.
                    if (dr["QueueStatusID"].ToString() == "3" ||
                          (dr["QueueStatusID"].ToString() == "0" && dr["UnitOfWorkID"].ToString() == "1" ||
                                (dr["QueueStatusID"].ToString() == "0" && dr["UnitOfWorkID"].ToString() == "6" ||
                                (dr["QueueStatusID"].ToString() == "0" && dr["UnitOfWorkID"].ToString() == "16" ||
                                (dr["QueueStatusID"].ToString() == "0" && dr["UnitOfWorkID"].ToString() == "17")))))
                    {
                        // The queue id is appended to the GetDownloadFilePath setting as a query
                        // argument, for example "?QueueId=42".
                        string _URL = ConfigurationSettings.AppSettings["GetDownloadFilePath"] + "?QueueId=" +
                                            dr["QueueID"].ToString();
                        WebRequest myWebRequest = WebRequest.Create(_URL);
                        WebProxy wProxy = new WebProxy();
                        wProxy = (WebProxy)myWebRequest.Proxy;
                        if (wProxy.BypassProxyOnLocal == true)
                        {
                            wProxy.Credentials = CredentialCache.DefaultCredentials;
                        }
                        WebResponse myWebResponse = myWebRequest.GetResponse();
                        Stream ReceiveStream = myWebResponse.GetResponseStream();
                        Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                        StreamReader sr = new StreamReader(ReceiveStream, encode);
                        try
                        {
                            // The reply is parsed once and saved into a memory stream so that
                            // GetAttributeValue can read RequestType, Directory and FileName.
                            // Before saving, the document is reloaded from that stream, which is
                            // rewound each time.
                            XmlDocument _XMLDoc = new XmlDocument();
                            _XMLDoc.Load(sr);
                            Stream xmlStm = new MemoryStream();
                            _XMLDoc.Save(xmlStm);
                            CTransXMLPacker myXMLPacker = new CTransXMLPacker();
                            xmlStm.Position = 0;
                            myXMLPacker.GetAttributeValue(xmlStm);

                            // IEAddIn and WordText results go to the packer's Directory under "T-"
                            // plus the file name, passed through ChangeFileExtnToXML. For example,
                            // FileName C:\docs\a.doc with Directory C:\docs gives C:\docs\T-a.doc
                            // before that call. The job is then marked complete.
                            if (myXMLPacker.RequestType == ERequestType.IEAddIn || myXMLPacker.RequestType == ERequestType.WordText)
                            {
                                xmlStm.Position = 0;
                                _XMLDoc.Load(xmlStm);
                                string wFileNameWithPath = ChangeFileExtnToXML(myXMLPacker.Directory + "\\T-" + Path.GetFileName(myXMLPacker.FileName));
                                _XMLDoc.Save(wFileNameWithPath);
                                sr.Close();
                                myWebResponse.Close();
                                _SetJobStatusToComplete(dr["QueueID"].ToString());
                            }
                            else if (myXMLPacker.RequestType == ERequestType.OutlookClientAddin || myXMLPacker.RequestType == ERequestType.WordCheck)
                            {
                                // OutlookClientAddin and WordCheck results are saved in
                                // Talnolia_Response under "C-" plus the file name, and the job is
                                // then marked complete.
                                xmlStm.Position = 0;
                                _XMLDoc.Load(xmlStm);
                                string wFileNameWithPath = ChangeFileExtnToXML(Talnolia_Response + "\\C-" + Path.GetFileName(myXMLPacker.FileName));
                                _XMLDoc.Save(wFileNameWithPath);
                                sr.Close();
                                myWebResponse.Close();
                                _SetJobStatusToComplete(dr["QueueID"].ToString());
                            }
                            else
                            {
                                string wFileSave, wFileName;
                                // IEAddInWrite results are saved as QueueID plus ".xml" in
                                // TempDownloadDirectory, which is created when missing. They are
                                // passed to _NotifyUserAboutTranslatedFiles with the "IEAddInJob"
                                // tag, and the job is not marked complete here.
                                if (myXMLPacker.RequestType == ERequestType.IEAddInWrite)
                                {
                                    if (!Directory.Exists(TempDownloadDirectory))
                                        Directory.CreateDirectory(TempDownloadDirectory);
                                    wFileName = TempDownloadDirectory + "\\" + dr["QueueID"] + ".xml";
                                    xmlStm.Position = 0;
                                    _XMLDoc.Load(xmlStm);
                                    _XMLDoc.Save(wFileName);
                                    sr.Close();
                                    myWebResponse.Close();
                                    _NotifyUserAboutTranslatedFiles(wFileName, dr["QueueID"].ToString(), "IEAddInJob");


                                }
                                else
                                {
                                    // All other types are saved the same way. OutlookAddIn results
                                    // always notify the user; other types notify only when
                                    // NotifyMeImmediately is set. A notification error is shown
                                    // and does not stop the loop.
                                    if (!Directory.Exists(TempDownloadDirectory))
                                        Directory.CreateDirectory(TempDownloadDirectory);
                                    wFileSave = TempDownloadDirectory + "\\" + dr["QueueID"].ToString() + ".xml";
                                    xmlStm.Position = 0;
                                    _XMLDoc.Load(xmlStm);
                                    _XMLDoc.Save(wFileSave);
                                    sr.Close();
                                    myWebResponse.Close();
                                    try
                                    {
                                        if (myXMLPacker.RequestType == ERequestType.OutlookAddIn)
                                        {
                                            _NotifyUserAboutTranslatedFiles(wFileSave, dr["QueueID"].ToString());
                                        }
                                        else
                                        {
                                            if (TransClientUser.NotifyMeImmediately == true)
                                            {
                                                _NotifyUserAboutTranslatedFiles(wFileSave, dr["QueueID"].ToString());
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fetches the logged-on user's dictionary from the DownloadDictionaryURL setting and
        /// passes the XML to CTDMFileHandler.DownloadDictionary. Any failure, whether in the
        /// network call or in parsing, is swallowed without a message.
        /// </summary>
        private void _DownloadDictionary()
        {
            try
            {
                // The e-mail is escaped with Uri.EscapeDataString so that characters such as '+'
                // or '@' pass through the query string unchanged.
                string wWebServiceRequest = ConfigurationSettings.AppSettings["DownloadDictionaryURL"] +
                    "?Email=" + Uri.EscapeDataString(LblLogOnUser.Text) +
                    "&RequestType=8&localizationID=" + TransClientUser.LocalisationLanguageId.ToString() +
                    "&ProductType=" + TransClientUser.ProductType.ToString();
                WebClient webClient = new WebClient();

                WebRequest myWebRequest = WebRequest.Create(wWebServiceRequest);
                WebProxy wProxy = new WebProxy();
                wProxy = (WebProxy)myWebRequest.Proxy;
                if (wProxy.BypassProxyOnLocal == true)
                {
                    wProxy.Credentials = CredentialCache.DefaultCredentials;
                }
                WebResponse myWebResponse = myWebRequest.GetResponse();
                Stream ReceiveStream = myWebResponse.GetResponseStream();
                Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                StreamReader sr = new StreamReader(ReceiveStream, encode);

                XmlDocument _XMLDoc = new XmlDocument();
                _XMLDoc.Load(sr);
                // A reply root with no child elements means there is nothing to download; the user
                // is told and nothing is stored.
                if (_XMLDoc.DocumentElement.ChildNodes.Count == 0)
                {
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage40"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // An Error element under TalnoliaResponse carries the server's message in its
                // ErrorMessage attribute. That message is shown instead of storing the dictionary.
                XmlNode _XMLErrorNode = _XMLDoc.SelectSingleNode("//TalnoliaResponse/Error");
                if (_XMLErrorNode != null)
                {
                    MessageBox.Show(_XMLErrorNode.Attributes["ErrorMessage"].Value.ToString(), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    CTDMFileHandler.DownloadDictionary(LblLogOnUser.Text, _XMLDoc);
                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage41"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
