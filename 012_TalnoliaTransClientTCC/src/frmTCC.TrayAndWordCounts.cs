/*
 * Drives a form that lives in the system tray: it shows, hides and exits from the tray menu, edits
 * the translation settings, checks the rows of a document grid, counts words and detects languages
 * in attachments, and fetches finished jobs from a job-status grid. One Word automation instance,
 * _WordApplication, is created the first time a Word document is counted, then reused by language
 * detection, and released in DisposeWord when the application exits. GetCustomAttachmentWordCount
 * stores the detected languages and options in the _l fields, and GetAttachmentWordCount then uses
 * those fields as its starting values. The mouse-up handler of the job grid records the clicked
 * row, and the double-click handler that follows reads it to download or unpack that job.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.Office;
using Microsoft.Office.Interop.Word;
using OfficeCore = Microsoft.Office.Core;
using Microsoft.Win32;
using mshtml;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using System.Linq;
using Talnolia.Common;
using Talnolia.AddIn.IE.QualaVel;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// Summary description for frmTCC.
    /// </summary>
    public partial class frmTCC : System.Windows.Forms.Form
    {
        #region Document Grid Events

        /// <summary>
        /// Resets every task row to the values held in its Default columns, then checks each row
        /// again and flags the rows that cannot be translated.
        /// </summary>
        private void btnDocumentRestoreDefaults_Click(object sender, System.EventArgs e)
        {
            EnableDisableProperty(false);
            // The loop bound is read before the first iteration, and every iteration rebinds
            // m_dataTable to the Task table and to the grid, so both must refer to the same rows
            // for the indexes to line up.
            for (int i = 0; i < m_dataTable.Rows.Count; i++)
            {
                m_dataTable = DSSource.Tables["Task"];
                m_dataTable.Rows[i]["Description"] = m_dataTable.Rows[i]["DefaultDescription"];
                m_dataTable.Rows[i]["SrcLang"] = m_dataTable.Rows[i]["DefaultSrcLang"];
                m_dataTable.Rows[i]["DestLang"] = m_dataTable.Rows[i]["DefaultDestLang"];
                m_dataTable.Rows[i]["Formality"] = m_dataTable.Rows[i]["DefaultFormality"];
                m_dataTable.Rows[i]["AllowAlternateTranslations"] = m_dataTable.Rows[i]["DefaultAllowAlternateTranslations"];
                m_dataTable.Rows[i]["Size"] = m_dataTable.Rows[i]["DefaultSize"];
                m_dataTable.Rows[i]["DictionaryProfile"] = m_dataTable.Rows[i]["DefaultDictionaryProfile"];

                // The reset Size must be a numeric string, or Convert.ToDecimal throws. For
                // example, a size of 600 against a limit of 500 in the spinner gives flag "1", and
                // the row is excluded from translation.
                if (Convert.ToDecimal(m_dataTable.Rows[i]["Size"].ToString()) > LstPropertyDocumentSize.Value)
                {
                    m_dataTable.Rows[i]["ErrorFlag"] = "1";
                    m_dataTable.Rows[i]["Translate"] = "false";
                    RefreshRow(i);
                }
                else if (m_dataTable.Rows[i]["SrcLang"].ToString() == m_dataTable.Rows[i]["DestLang"].ToString())
                {
                    m_dataTable.Rows[i]["ErrorFlag"] = "2";
                    m_dataTable.Rows[i]["Translate"] = "false";
                    RefreshRow(i);
                }
                // This check is separate from the two above. A source language that
                // GetCultureInfoId resolves to an empty string sets flag "3", replacing "1" or
                // "2". A row that passes every check keeps whatever ErrorFlag it already had,
                // because nothing here sets it to "0".
                if (_objLanguagePair.GetCultureInfoId(m_dataTable.Rows[i]["SrcLang"].ToString()) == "")
                {
                    m_dataTable.Rows[i]["ErrorFlag"] = "3";
                    m_dataTable.Rows[i]["Translate"] = "false";
                    RefreshRow(i);
                }
                GrdDocument.DataSource = m_dataTable;
            }
        }
        #endregion

        #region Properties Events

        /// <summary>
        /// Copies the property controls into TransClientUser. The button and the Close menu item
        /// are disabled while the copy runs and re-enabled on both the success path and the error
        /// path.
        /// </summary>
        private void btnPropertySave_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnPropertySave.Enabled = false;
                this.menuItemClose.Enabled = false;

                // Corporate users cannot change the service switch or the size limit. The spinner
                // value is truncated to Int32, so 12.7 is stored as 12.
                if (TransClientUser.IsCorpUser != true)
                {
                    if (ChkPropertyUseTranslationService.Checked == true)
                    {
                        TransClientUser.UseTranslationServiceForTCC = true;
                    }
                    else
                    {
                        TransClientUser.UseTranslationServiceForTCC = false;
                    }
                    TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC = Convert.ToInt32(LstPropertyDocumentSize.Value);
                }
                // An empty combo leaves the saved language unchanged. Otherwise the displayed
                // language name is turned into its culture id before it is stored.
                if (CboPropertySourceLanguage.Text.ToString() != "")
                {
                    TransClientUser.SourceLanguageForTCC = _objLanguagePair.GetCultureInfoId(CboPropertySourceLanguage.Text.ToString());
                }

                if (CboPropertyTargetLanguage.Text.ToString() != "")
                {
                    TransClientUser.TargetLanguageForTCC = _objLanguagePair.GetCultureInfoId(CboPropertyTargetLanguage.Text.ToString());
                }

                // Formality is stored as a boolean: only the exact text "Formal" gives true, and
                // any other non-empty text gives false.
                if (TransClientUser.IsCorpUser != true)
                {
                    if (CboPropertyFormality.Text.ToString() != "")
                    {
                        if (CboPropertyFormality.Text.ToString() == "Formal")
                        {
                            TransClientUser.FormalityForTCC = true;
                        }
                        else
                        {
                            TransClientUser.FormalityForTCC = false;
                        }
                    }
                }
                // The dictionary profile is copied even when its text is empty, unlike the
                // language combos.
                TransClientUser.DictionaryProfileForTCC = CboPropertyDictionaryProfile.Text;

                if (TransClientUser.IsCorpUser != true)
                {
                    if (ChkPropertyAllowAlternateTranslation.Checked == true)
                    {
                        TransClientUser.MultiModeTranslationForTCC = true;
                    }
                    else
                    {
                        TransClientUser.MultiModeTranslationForTCC = false;
                    }
                }

                if (chkPropertyNotifyMeImmediately.Checked == true)
                {
                    TransClientUser.NotifyMeImmediately = true;
                }
                else
                {
                    TransClientUser.NotifyMeImmediately = false;
                }

                if (chkDetectLanguage.Checked == true)
                {
                    TransClientUser.DetectLanguageForTCC = true;
                }
                else
                {
                    TransClientUser.DetectLanguageForTCC = false;
                }

                this.menuItemClose.Enabled = true;
                btnPropertySave.Enabled = true;
                btnPropertySave.Focus();
            }
            catch
            {
                this.menuItemClose.Enabled = true;
                btnPropertySave.Enabled = true;
                btnPropertySave.Focus();
            }
        }

       
        /// <summary>
        /// Puts the property controls back to the configured defaults. It does not touch
        /// TransClientUser, so the defaults are saved only when btnPropertySave_Click later reads
        /// these controls.
        /// </summary>
        private void BtnRestoreDefaults_Click(object sender, System.EventArgs e)
        {
            BtnRestoreDefaults.Enabled = false;
            this.menuItemClose.Enabled = false;
            try
            {
                if (TransClientUser.IsCorpUser != true)
                {
                    LstPropertyDocumentSize.DecimalPlaces = 0;
                    // The configured maximum size is rounded to a whole number to match the
                    // spinner, which is set to zero decimal places on the line above.
                    LstPropertyDocumentSize.Value = decimal.Round(Convert.ToDecimal(_CTransConfig.MaximumSizeOfTheDocument), 0);
                }
                // The language pair is rebuilt for the user's localisation language before the
                // lookups below, so the combos receive names in the same language as their items.
                _objLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(TransClientUser.LocalisationLanguageId);
                CboPropertySourceLanguage.SelectedItem = _objLanguagePair.GetLocalisedLanguage(_CTransConfig.SourceLanguage);
                CboPropertyTargetLanguage.SelectedItem = _objLanguagePair.GetLocalisedLanguage(_CTransConfig.TargetLanguage);
                if (TransClientUser.IsCorpUser != true)
                {
                    // Only the exact string "true" selects index 0. Any other configured value,
                    // including "True", selects index 1.
                    if (_CTransConfig.Formality == "true")
                    {
                        CboPropertyFormality.SelectedIndex = 0;
                    }
                    else
                    {
                        CboPropertyFormality.SelectedIndex = 1;
                    }
                }
                if (TransClientUser.IsCorpUser != true)
                {
                    if (_CTransConfig.AllowAlternateTranslation == "true")
                    {
                        ChkPropertyAllowAlternateTranslation.Checked = true;
                    }
                    else
                    {
                        ChkPropertyAllowAlternateTranslation.Checked = false;
                    }
                }
                // These three values are fixed here and do not come from the configuration.
                CboPropertyDictionaryProfile.Text = "Standard";
                chkPropertyNotifyMeImmediately.Checked = true;
                chkDetectLanguage.Checked = false;

            }
            catch (Exception ex)
            {
                this.menuItemClose.Enabled = true;
                BtnRestoreDefaults.Enabled = true;
                throw ex;
            }
            this.menuItemClose.Enabled = true;
            BtnRestoreDefaults.Enabled = true;
            BtnRestoreDefaults.Focus();
        }

        #endregion

        #region chkPropertyNotifyMeImmediately_CheckedChanged
        private void chkPropertyNotifyMeImmediately_CheckedChanged(object sender, System.EventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// Sets the column at index 6 to "true" or "false" to match the check-all box, but only on
        /// rows whose ErrorFlag is "0". Rows flagged by the validation above keep their value.
        /// </summary>
        private void ChkCheckAll_CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_dataTable.Rows.Count; i++)
            {
                if (m_dataTable.Rows[i]["ErrorFlag"].ToString() == "0")
                {
                    if (ChkCheckAll.Checked == true)
                        m_dataTable.Rows[i][6] = "true";
                    else
                        m_dataTable.Rows[i][6] = "false";
                }
            }
        }
        /// <summary>
        /// Restores the form from the tray. Open and Exit are disabled while the form is visible
        /// and Close is enabled, which is the menu state menuItemClose_Click later reverses.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
        {
            // The form is made visible and activated first, and then its window state is set to
            // Normal so that a minimized window is restored.
            this.Opacity = 100;
            this.ShowInTaskbar = true;
            this.Visible = true;
            menuItemOpen.Enabled = false;
            menuItemExit.Enabled = false;
            menuItemClose.Enabled = true;
            this.Activate();
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
        }

        /// <summary>
        /// The Open item is enabled only while the form is hidden. That state decides between
        /// showing the form and simply bringing an already visible form to the front.
        /// </summary>
        private void menuItemOpen_Click(object sender, System.EventArgs e)
        {
            if (menuItemOpen.Enabled == true)
            {
                // When the upgrade flag is set, the form is shown and the upgrade page is opened
                // maximized in IExplore.exe. The flag is then cleared, so this path opens the page
                // only once.
                if (_UpdateToProORContinueAsLight == true)
                {
                    this.Opacity = 100;
                    this.ShowInTaskbar = true;
                    this.Visible = true;
                    menuItemOpen.Enabled = false;
                    menuItemExit.Enabled = false;
                    menuItemClose.Enabled = true;
                    ProcessStartInfo psi = new ProcessStartInfo("IExplore.exe");
                    psi.WindowStyle = ProcessWindowStyle.Maximized;
                    psi.Arguments = "https://www.vendor.example/UpgradetoPro.aspx";
                    Process.Start(psi);
                    _UpdateToProORContinueAsLight = false;
                }
                else
                {
                    this.Opacity = 100;
                    this.ShowInTaskbar = true;
                    this.Visible = true;
                    menuItemOpen.Enabled = false;
                    menuItemExit.Enabled = false;
                    menuItemClose.Enabled = true;
                }
            }
            else
            {
                // The form is already visible here. The upgrade page is opened without clearing
                // the flag, so each click on Open repeats it while the flag stays true.
                if (_UpdateToProORContinueAsLight == true)
                {
                    this.BringToFront();
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    ProcessStartInfo psi = new ProcessStartInfo("IExplore.exe");
                    psi.WindowStyle = ProcessWindowStyle.Maximized;
                    psi.Arguments = "https://www.vendor.example/UpgradetoPro.aspx";
                    Process.Start(psi);
                }
                else
                {
                    this.BringToFront();
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Only hides the form. The process keeps running in the tray, and Open and Exit become
        /// available again.
        /// </summary>
        private void menuItemClose_Click(object sender, System.EventArgs e)
        {
            this.Hide();
            menuItemOpen.Enabled = true;
            menuItemExit.Enabled = true;
            menuItemClose.Enabled = false;
        }

        /// <summary>
        /// Exit does nothing while a job-status load is running. Otherwise Word is released, the
        /// tray icon is removed so it does not linger after exit, and the message loop of this
        /// thread is ended.
        /// </summary>
        private void menuItemExit_Click(object sender, System.EventArgs e)
        {
            if (LoadJobStatusRunning == false)
            {
                if (ChkPropertyUseTranslationService.Checked == true)
                {
                    // Confirmation is asked only when the translation service is on and the
                    // document grid still has rows. The dialog defaults to No, and answering No
                    // leaves the application running.
                    if (m_dataTable.Rows.Count > 0)
                    {
                        DialogResult dr;
                        dr = MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage23"), "Talnolia Information", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            DisposeWord();
                            notifyIcon1.Visible = false;
                            System.Windows.Forms.Application.ExitThread();
                        }
                    }
                    else
                    {
                        DisposeWord();
                        notifyIcon1.Visible = false;
                        System.Windows.Forms.Application.ExitThread();
                    }
                }
                else
                {
                    DisposeWord();
                    notifyIcon1.Visible = false;
                    System.Windows.Forms.Application.ExitThread();
                }
            }
        }

        /// <summary>
        /// The About item stays disabled while the dialog is open and is enabled again only when
        /// the dialog reports the OK mode.
        /// </summary>
        private void menuItemAboutUs_Click(object sender, System.EventArgs e)
        {
            menuItemAboutUs.Enabled = false;
            AboutUS frmAboutUS = new AboutUS(TransClientUser.EmailAddress.ToString(), TransClientUser.ActivationCode.ToString());
            frmAboutUS.ShowDialog();
            if ((frmAboutUS.AboutTCCViewMode == Talnolia.TransClient.Common.Interfaces.AboutUSDialogMode.OK))
            {
                menuItemAboutUs.Enabled = true;
            }
        }
        #region Dispose _WordApplication
        /// <summary>
        /// This method will dispose _WordApplication.
        /// </summary>
        private void DisposeWord()
        {
            // Word is told to quit without saving. The reference is released and cleared so that
            // the next word count creates a new instance.
            try
            {
                if (_WordApplication != null)
                {
                    object optFalse = false;
                    object optMissing = null;
                    // Passing false as the first argument means no open document is saved. The
                    // other two arguments are passed as null.
                    _WordApplication.Quit(ref optFalse, ref optMissing, ref optMissing);
                    // Only the real Word is a COM object; the Word stand-in under Mono is not.
                    if (Marshal.IsComObject(_WordApplication))
                    {
                        Marshal.ReleaseComObject(_WordApplication);
                        Marshal.ReleaseThreadCache();
                    }
                    // The field is cleared whether or not the object was a COM object, so later
                    // calls never reuse an instance that has quit.
                    _WordApplication = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// This function will detect source language and return new source language.
        /// </summary>
        private string _DetectLanguageForTCC(string pSourceLanguage, string pFileType)
        {
            try
            {
                // Detection runs only when the user enabled it. Every other path, including any
                // exception, returns the source language passed in.
                if (TransClientUser.DetectLanguageForTCC)
                {
                    int intMaxCharSize = _CTransConfig.ALIMaxSize;
                    int intMinCharSize = _CTransConfig.ALIMinSize;
                    int intSegCharSize = _CTransConfig.ALISegSize;
                    CALI objCALI = new CALI();
                    string pSourceText = "";

                    // The text of the active document is used only when the selection is
                    // collapsed, meaning Start equals End. Otherwise the detector receives an
                    // empty string.
                    if (_WordApplication.Selection.Start == _WordApplication.Selection.End)
                    {
                        pSourceText = _WordApplication.ActiveDocument.Content.Text.ToString();
                    }
                    string locale = "";
                    // A file type ending in "html" or "htm", in any case, uses the web detector.
                    // "DOC" and other types use the plain-text detector.
                    if (pFileType.ToLower().EndsWith("html") || pFileType.ToLower().EndsWith("htm"))
                    {
                        locale = objCALI.DetermineWebLanguage(pSourceText);
                    }
                    else
                    {
                        locale = objCALI.DetermineTextLanguage(pSourceText);
                    }

                    // Only this lowercase code is rewritten to upper case. Every other code is
                    // passed on exactly as the detector returned it.
                    if (locale.Equals("0x0c0a"))
                    {
                        locale = "0x0C0A";
                    }

                    // A result counts as a locale code only if it begins with "0x" in either case.
                    // Anything else falls back to the language passed in.
                    if (locale.ToUpper().StartsWith("0X"))
                    {
                        return _GetLanguage(locale);
                    }
                    else
                    {
                        return pSourceLanguage;
                    }
                }
                else
                {
                    return pSourceLanguage;
                }
            }
            catch (Exception ex)
            {
                return pSourceLanguage;
            }
        }
        /// <summary>
        /// Works like the overload above, but detects the language of the text passed in instead of
        /// reading it from Word, so it does not need a Word instance.
        /// </summary>
        private string _DetectLanguageForTCC(string pSourcetext, string pSourceLanguage, string pFileType)
        {
            try
            {
                if (TransClientUser.DetectLanguageForTCC)
                {
                    CALI objCALI = new CALI();
                    string locale = "";
                    if (pFileType.ToLower().EndsWith("html") || pFileType.ToLower().EndsWith("htm"))
                    {
                        locale = objCALI.DetermineWebLanguage(pSourcetext);
                    }
                    else
                    {
                        locale = objCALI.DetermineTextLanguage(pSourcetext);
                    }

                    if (locale.Equals("0x0c0a"))
                    {
                        locale = "0x0C0A";
                    }

                    if (locale.ToUpper().StartsWith("0X"))
                    {
                        return _GetLanguage(locale);
                    }
                    else
                    {
                        return pSourceLanguage;
                    }
                }
                else
                {
                    return pSourceLanguage;
                }
            }
            catch (Exception ex)
            {
                return pSourceLanguage;
            }
        }
        /// <summary>
        /// Opens a file read-only in Word and reports its word count, whether it is already
        /// translated, and the language and option values to show for it. Returns true on success
        /// and false on any exception. Every out value starts from the _l fields, so a failure, or
        /// an already translated file, leaves those defaults in place.
        /// </summary>
        internal bool GetAttachmentWordCount(string pFilePath, bool pWord, out Int64 pWordCount, out bool pIsTranslated, out string pSourceLanguage, out string pTargetLanguage, out string pAllowAlternateTranslations, out string pFormality, out string pDictionaryProfile)
        {
            Document doc = null;
            object missing = System.Reflection.Missing.Value;
            object readOnly = true;
            object isvisible = false;
            object hidden = true;
            object fileName = pFilePath;
            pWordCount = 0;
            pIsTranslated = false;
            pSourceLanguage = _lSourceLanguage;
            pTargetLanguage = _lTargetLanguage;
            pAllowAlternateTranslations = _lAllowAlternateTranslations;
            pFormality = _lFormality;
            pDictionaryProfile = _lDictionaryProfile;
            try
            {
                // The Word instance is created once and kept in the field for later calls and for
                // DisposeWord.
                if (_WordApplication == null)
                {
                    _WordApplication = new Microsoft.Office.Interop.Word.ApplicationClass();
                }
                _WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                //Word Version 2003 and later...
                if (_WordApplication.Version != "10.0" && _WordApplication.Version != "9.0")
                {
                    _WordApplication.AutomationSecurity = OfficeCore.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                    _WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    doc = _WordApplication.Documents.Open(ref fileName, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                }
                //Word Version 2002...
                else if (_WordApplication.Version == "10.0")
                {
                    _WordApplication.AutomationSecurity = OfficeCore.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                    _WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    doc = _WordApplication.Documents.Open2002(ref fileName, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                }
                //Word Version 2000...
                else if (_WordApplication.Version == "9.0")
                {
                    _WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    doc = _WordApplication.Documents.Open2000(ref fileName, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref isvisible, ref hidden);
                }
                // The document is marked as already spell- and grammar-checked before its
                // statistics are read.
                doc.SpellingChecked = true;
                doc.GrammarChecked = true;
                // For an already translated document the word count stays 0 and the language and
                // option outs keep their defaults.
                pIsTranslated = _IsAlreadyTranslated(doc);
                if (pIsTranslated == false)
                {
                    pWordCount = doc.Content.ComputeStatistics(WdStatistic.wdStatisticWords);
                    // A Word file first takes its settings from variables stored in the document.
                    // Each empty or missing variable keeps the default. Only the source language
                    // falls back to detection, which reads the text of the document now active in
                    // Word.
                    if (pWord)
                    {
                        // Detect the language here for the word file.
                        string pSourceLanguageInfo = GetVariableValue(TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, doc);
                        if (pSourceLanguageInfo != "" && pSourceLanguageInfo != null)
                        {
                            pSourceLanguage = _objLanguagePair.GetLocalisedLanguage(pSourceLanguageInfo);
                        }
                        else
                        {
                            pSourceLanguage = _DetectLanguageForTCC(pSourceLanguage, "DOC");
                        }
                        string pTargetLanguageInfo = GetVariableValue(TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, doc);
                        if (pTargetLanguageInfo != "" && pTargetLanguageInfo != null)
                        {
                            pTargetLanguage = _objLanguagePair.GetLocalisedLanguage(pTargetLanguageInfo);
                        }
                        string pAlternateMode = GetVariableValue(TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD, doc);
                        if (pAlternateMode != "" && pAlternateMode != null)
                        {
                            pAllowAlternateTranslations = pAlternateMode;
                        }
                        string pDictionaryProfileInfo = GetVariableValue(TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, doc);
                        if (pDictionaryProfileInfo != "" && pDictionaryProfileInfo != null)
                        {
                            pDictionaryProfile = pDictionaryProfileInfo;
                        }
                        string pFormalityInfo = GetVariableValue(TransConstants.CONST_FORMALITY_FOR_WORD, doc);
                        if (pFormalityInfo != "" && pFormalityInfo != null)
                        {
                            // The stored formality variable must be exactly "True" to give
                            // "Formal". Any other non-empty value gives "Informal".
                            if (pFormalityInfo == "True")
                            {
                                pFormality = "Formal";
                            }
                            else
                            {
                                pFormality = "Informal";
                            }
                        }
                    }
                    else
                    {
                        // Other files detect the source language with the current file extension
                        // and take the target language and options from the user's saved settings
                        // instead of from the document.
                        pSourceLanguage = _DetectLanguageForTCC(pSourceLanguage, _FileExtn);
                        pTargetLanguage = _GetLanguage(TransClientUser.TargetLanguageForTCC);
                        if (TransClientUser.FormalityForTCC == true)
                        {
                            pFormality = "Formal";
                        }
                        else
                        {
                            pFormality = "Informal";
                        }
                        pAllowAlternateTranslations = TransClientUser.MultiModeTranslationForTCC.ToString();
                        pDictionaryProfile = TransClientUser.DictionaryProfileForTCC;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs even after a failure, so Word's alerts are switched back on for the user's
                // own Word sessions.
                _WordApplication.DisplayAlerts = WdAlertLevel.wdAlertsAll;
            }
        }
        /// <summary>
        /// Checks whether Word can be automated by starting an instance and quitting it without
        /// saving. Any exception while creating or quitting gives false.
        /// </summary>
        private bool IsWordAppAvailable()
        {
            try
            {
                //declare Word application
                Microsoft.Office.Interop.Word.ApplicationClass WordApp = null;
                WordApp = new Microsoft.Office.Interop.Word.ApplicationClass();

                //validate
                if (WordApp != null)
                {
                    object missing = System.Reflection.Missing.Value;
                    object DoNotSaveChanges = WdSaveOptions.wdDoNotSaveChanges;
                    WordApp.Quit(ref DoNotSaveChanges, ref missing, ref missing);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Counts the words of a text or HTML file read in full from disk, and stores the detected
        /// source language and the user's options in the _l fields that GetAttachmentWordCount
        /// starts from. Any failure returns 0, possibly after some of those fields were already
        /// changed.
        /// </summary>
        private long GetCustomAttachmentWordCount(string pFilePath, bool pIsHtmDoc)
        {
            try
            {
                string strBufferText = "";
                using (StreamReader s = File.OpenText(pFilePath))
                {
                    strBufferText = s.ReadToEnd();
                }

                string pSourceTextOfCustomFile = strBufferText;

                // For HTML only the plain text of the body is counted, so markup is not counted as
                // words.
                if (pIsHtmDoc == true)
                {
                    CTransHtmlParser objCTransHtmlParser = new CTransHtmlParser(strBufferText);
                    strBufferText = objCTransHtmlParser.GetBodyPlainText();
                }
                //Detect language here for custom file.
                _lSourceLanguage = _DetectLanguageForTCC(pSourceTextOfCustomFile, _lSourceLanguage, _FileExtn);
                _lTargetLanguage = _GetLanguage(TransClientUser.TargetLanguageForTCC);
                if (TransClientUser.FormalityForTCC == true)
                {
                    _lFormality = "Formal";
                }
                else
                {
                    _lFormality = "Informal";
                }
                _lAllowAlternateTranslations = TransClientUser.MultiModeTranslationForTCC.ToString();
                _lDictionaryProfile = TransClientUser.DictionaryProfileForTCC;
                return GetNumberOfWords(strBufferText);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Counts the pieces left after splitting on spaces, tabs, line breaks and , ; . : ? ( ).
        /// Empty pieces produced by adjacent separators are skipped. For example, "Hello,
        /// world.\r\n" splits into "Hello", "", "world", "", "", "" and gives 2. "well-known!"
        /// counts as one word because '-' and '!' are not separators. A null body throws.
        /// </summary>
        internal static int GetNumberOfWords(string pBody)
        {
            int WCount = 0;
            string seperators = " ,;.:?\t\r\n()";
            char[] strSep = seperators.ToCharArray();
            string[] buff = null;
            buff = pBody.Split(strSep);
            foreach (string s in buff)
            {
                if (s != "")
                {
                    WCount += 1;
                }
            }
            return WCount;
        }
        /// <summary>
        /// Returns the text after the last dot of the last backslash-separated part.
        /// "C:\docs\a.b.txt" gives "txt". A name with no dot, such as "C:\docs\readme", gives the
        /// whole name "readme", because LastIndexOf returns -1 and Substring(0) keeps everything.
        /// </summary>
        public string FindFileExtn(string pFileNameWithPath)
        {
            string[] SplitPath;
            string strFullPath = "";
            string strDirectory = "";
            string pFilePath = pFileNameWithPath;
            char[] splitter = { '\\' };
            SplitPath = pFilePath.Split(splitter);
            strFullPath = SplitPath[SplitPath.Length - 1].ToString();
            for (int i = 0; i < SplitPath.Length - 1; i++)
            {
                strDirectory = strDirectory + SplitPath[i].ToString() + "\\";
            }
            int dotPosition = strFullPath.LastIndexOf('.');
            string strFileExtn = strFullPath.Substring(dotPosition + 1);

            return strFileExtn.ToString();
        }
        #region GrdJobStatus Events
        /// <summary>
        /// Records which row a click hit for the double-click handler. The flag is cleared first,
        /// so a click outside the row headers and cells leaves it false, and _HitRow keeps its
        /// previous value.
        /// </summary>
        private void GrdJobStatus_MouseUp(object sender, MouseEventArgs e)
        {

            JobStatusClickStatus = false;
            Point myPoint1 = new Point(e.X, e.Y);

            //define where the click was made
            DataGrid.HitTestInfo ht1 = GrdJobStatus.HitTest(myPoint1);

            //in the row header?
            if (ht1.Type == DataGrid.HitTestType.RowHeader)
            {
                JobStatusClickStatus = true;
                _HitRow = ht1.Row;
            }

            //what about in the visible area?
            Point myPoint = new Point(e.X, e.Y);
            DataGrid.HitTestInfo ht = GrdJobStatus.HitTest(myPoint);

            // A click on a cell also moves the current cell and selects the whole row, so the user
            // sees which job a double click will act on.
            if (ht.Type == DataGrid.HitTestType.Cell)
            {
                GrdJobStatus.CurrentCell = new DataGridCell(ht.Row, ht.Column);
                GrdJobStatus.Select(ht.Row);
                _HitRow = ht.Row;
                JobStatusClickStatus = true;
            }
        }

        /// <summary>
        /// Acts on the row recorded by the last mouse-up. Status "7" unpacks a download already
        /// saved in the temp directory, and status "0" fetches the job result and reports any
        /// error. _lAllowLoad is false while the handler runs and is set back on every exit path.
        /// </summary>
        private void GrdJobStatus_DoubleClick(object sender, System.EventArgs e)
        {
            _lAllowLoad = false;
            //Ping the server to check whether the web server is available or not.
            if (!PingToServer())
            {
                MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage42"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _lAllowLoad = true;
                return;
            }
            if (JobStatusClickStatus == true)
            {
                if (JobStatusDS.Tables.Count > 0 && _HitRow != -1)
                {
                    int index = _HitRow;
                    // The recorded index must still be within the rows of the first table. The
                    // grid is refreshed only at the end of this handler.
                    DataRow row = JobStatusDS.Tables[0].Rows[index];
                    {
                        if (row["QueueStatusID"].ToString() == "7")
                        {
                            //Getting file from temp directory
                            DataRow r = JobStatusDS.Tables[0].Rows[index];
                            string sPlusString = "";
                            string _QueueId = "";
                            _QueueId = r["QueueID"].ToString();

                            if (!Directory.Exists(TempDownloadDirectory))
                            {
                                // The directory does not exist, so create the directory.
                                Directory.CreateDirectory(TempDownloadDirectory);
                            }
                            // The package is expected at TempDownloadDirectory\<QueueID>.xml,
                            // which is the same name the status "0" branch below saves to.
                            sPlusString = TempDownloadDirectory + "\\" + _QueueId + ".xml";
                            _NotifyUserAboutTranslatedFiles(sPlusString, _QueueId);
                        }
                        else if (row["QueueStatusID"].ToString() == "0")
                        {
                            // Only a job with no error text is downloaded. A job that carries
                            // error text has the text shown to the user and is marked complete.
                            if (row["ErrorText"].ToString() == "" || row["ErrorText"].ToString() == null)
                            {
                                //Get the file
                                try
                                {
                                    string getDownloadPath = ConfigurationSettings.AppSettings["GetDownloadFilePath"] + "?QueueId=" + row["QueueID"].ToString();
                                    WebRequest wRequest = WebRequest.Create(getDownloadPath);
                                    WebProxy wProxy = new WebProxy();
                                    // The request's default proxy is cast to WebProxy. When that
                                    // proxy bypasses local addresses, it sends the logged-on
                                    // user's default credentials.
                                    wProxy = (WebProxy)wRequest.Proxy;

                                    //If bypass-proxy then set network credentials
                                    if (wProxy.BypassProxyOnLocal == true)
                                        wProxy.Credentials = CredentialCache.DefaultCredentials;
                                    WebResponse wReponse = wRequest.GetResponse();
                                    System.IO.Stream receiveStream = wReponse.GetResponseStream();
                                    System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                                    StreamReader readStream = new StreamReader(receiveStream, encode);

                                    XmlDocument docRead = new XmlDocument();
                                    // With no resolver, references to external resources in the
                                    // downloaded XML are not fetched while it is loaded.
                                    docRead.XmlResolver = null;
                                    docRead.Load(readStream);
                                    // The document is written to a memory stream and loaded again
                                    // from position 0 before it is saved to the temp file named
                                    // after the QueueID.
                                    System.IO.Stream sStream_packedBytes = new System.IO.MemoryStream();
                                    docRead.Save(sStream_packedBytes);
                                    if (!Directory.Exists(TempDownloadDirectory))
                                    {
                                        // The directory does not exist, so create the directory.
                                        Directory.CreateDirectory(TempDownloadDirectory);
                                    }
                                    string sPlusString = TempDownloadDirectory + "\\" + row["QueueID"] + ".xml";
                                    sStream_packedBytes.Position = 0;
                                    docRead.Load(sStream_packedBytes);
                                    docRead.Save(sPlusString);
                                    readStream.Close();
                                    wReponse.Close();

                                    CTransXMLPacker _objXMLPacker = new CTransXMLPacker();
                                    string pSourceLanguage = "";
                                    string pTargetLanguage = "";
                                    string pDownloadUrl = "";
                                    string pInitialPageCount = "";
                                    // IsError fills the ref strings from the saved package. When
                                    // it reports an error, the message shown is the text it placed
                                    // in pTargetLanguage, the job is marked complete and the saved
                                    // file is deleted.
                                    bool isError = _objXMLPacker.IsError(sPlusString, ref pSourceLanguage, ref pTargetLanguage, ref pDownloadUrl, ref pInitialPageCount);
                                    if (isError == true)
                                    {
                                        _SetJobStatusToComplete(row["QueueID"].ToString());
                                        MessageBox.Show(pTargetLanguage, "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        if (System.IO.File.Exists(sPlusString))
                                        {
                                            System.IO.File.Delete(sPlusString);
                                        }
                                    }
                                }
                                catch
                                {
                                    MessageBox.Show(_TransLocalization.GetResourceString("TCCMessage43"), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    _SetJobStatusToComplete(row["QueueID"].ToString());
                                }
                            }
                            else
                            {
                                MessageBox.Show(row["ErrorText"].ToString(), "Talnolia Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                try
                                {
                                    _SetJobStatusToComplete(row["QueueID"].ToString());
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }
            }
            // The grid is reloaded after every path through the ping check, including when no row
            // was recorded.
            BtnRefresh_Click(sender, e);
            GrdJobStatus.Focus();
            _lAllowLoad = true;
        }
        #endregion
        /// <summary>
        /// Reports whether the status URL answers for the logged-on user's e-mail, which is escaped
        /// for use in the query string. Any response counts as reachable. Any exception, including
        /// an HTTP error status, which makes GetResponse throw a WebException, gives false.
        /// </summary>
        private bool PingToServer()
        {
            try
            {
                string url = ConfigurationSettings.AppSettings["GetStatusURL"] + "?EMail=" + Uri.EscapeDataString(LblLogOnUser.Text);
                WebRequest request = WebRequest.Create(url);
                WebProxy wProxy = new WebProxy();
                wProxy = (WebProxy)request.Proxy;

                //If bypass-proxy then set network credentials
                if (wProxy.BypassProxyOnLocal == true)
                    wProxy.Credentials = CredentialCache.DefaultCredentials;
                WebResponse response = request.GetResponse();
                response.Close();
                return true;
            }
            catch (Exception objSoapException)
            {
                return false;
            }
        }
        /// <summary>
        /// Turns a locale code into the short name used in output file names. Matching is exact and
        /// case-sensitive, so "0x0c0a" in lower case gives "UNK", as does any code not listed.
        /// </summary>
        private string _getLanguageByCode(string pLcid)
        {
            string pLanguageName = "";
            switch (pLcid)
            {
                case "0x0809":
                    pLanguageName = "ENG";
                    break;
                case "0x0407":
                    pLanguageName = "DEU";
                    break;
                case "0x0410":
                    pLanguageName = "ITA";
                    break;
                case "0x040C":
                    pLanguageName = "FRA";
                    break;
                case "0x0C0A":
                    pLanguageName = "ESN";
                    break;
                default:
                    pLanguageName = "UNK";
                    break;
            }
            return pLanguageName;
        }
        #region _NotifyUserAboutTranslatedFiles
        /// <summary>
        /// Decrypts a downloaded package, writes the content next to the original file, deletes the
        /// package, shows the completion dialog and marks the job complete. Exceptions are
        /// swallowed. The job is marked complete even when the package file does not exist.
        /// </summary>
        private void _NotifyUserAboutTranslatedFiles(string pFileName, string pQueueID)
        {
            try
            {
                if (System.IO.File.Exists(pFileName))
                {
                    string outputFile = "";
                    CTransXMLPacker _objXMLPacker = new CTransXMLPacker();

                    //Decrypt the file
                    byte[] contentToShow = _objXMLPacker.DecryptInsertedFile(pFileName);
                    // This call reads the package attributes into the packer's SourceLanguage,
                    // TargetLanguage, FileName and Directory properties, which the lines below
                    // use.
                    _objXMLPacker.GetAttributeValue(pFileName);
                    string sourcelanguage = _getLanguageByCode(_objXMLPacker.SourceLanguage.ToString());
                    string targetlanguage = _getLanguageByCode(_objXMLPacker.TargetLanguage.ToString());
                    string packedFileName = Path.GetFileName(_objXMLPacker.FileName);
                    // The name is split at its last dot. With FileName "C:\in\report.docx", source
                    // "0x0809" and target "0x0407", the output becomes "report ENG-DEU.docx".
                    string filename = packedFileName.Substring(0, packedFileName.LastIndexOf(".", packedFileName.Length));
                    string filetype = packedFileName.Substring(packedFileName.LastIndexOf(".", packedFileName.Length) + 1);

                    // The file is written into the original document's folder when that folder
                    // still exists, and into TempDownloadDirectory otherwise.
                    if (!Directory.Exists(_objXMLPacker.Directory))
                    {
                        // The directory does not exist, so use the temp download directory.
                        outputFile = TempDownloadDirectory + "\\" + filename + " " + sourcelanguage + "-" + targetlanguage + "." + filetype;
                    }
                    else
                    {
                        outputFile = _objXMLPacker.Directory + "\\" + filename + " " + sourcelanguage + "-" + targetlanguage + "." + filetype;

                    }
                    //Check file exists or not...
                    if (System.IO.File.Exists(outputFile))
                    {
                        if (!Directory.Exists(_objXMLPacker.Directory))
                        {
                            // The directory does not exist, so use the temp download directory.
                            outputFile = TempDownloadDirectory + "\\" + filename + " " + sourcelanguage + "-" + targetlanguage + "-" + pQueueID + "." + filetype;
                        }
                        else
                        {
                            outputFile = _objXMLPacker.Directory + "\\" + filename + " " + sourcelanguage + "-" + targetlanguage + "-" + pQueueID + "." + filetype;

                        }
                    }
                    FileStream fs = new FileStream(outputFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
                    BinaryWriter binWriter = new BinaryWriter(fs);
                    try
                    {
                        binWriter.Write(contentToShow);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                        binWriter.Close();
                        fs.Close();
                        return;
                    }
                    binWriter.Close();
                    fs.Close();
                    if (System.IO.File.Exists(pFileName))
                    {
                        //Delete the file                              
                        System.IO.File.Delete(pFileName);
                    }
                    // The dialog is shown without blocking, and the main window is restored to its
                    // normal state after it opens.
                    TranslationComplete objTranslationComplete = new TranslationComplete(" Translation of (" + _objXMLPacker.FileName + ") is complete. ", " Please select an Option ", outputFile);
                    objTranslationComplete.Show();
                    this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
                _SetJobStatusToComplete(pQueueID);
            }
            catch
            {

            }
        }
        #endregion
    }
}
