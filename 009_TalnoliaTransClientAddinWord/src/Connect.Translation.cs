/*
 * Sends selected Word text to the translation engine and brings the translated text back into
 * Word. _TranslateText copies the selection into a new ".doc" file in the response folder,
 * bookmarks the source text, records a job in _SelectedTextJob and submits the file. _ProcessJobs
 * later matches each pending job to an XML response, decrypts it into the request folder and hands
 * it to _DisplayTranslationComplete. That method puts the text on the clipboard through
 * _SetLanguageOfTranslatedText and then pastes it or replaces the bookmarked text. The other
 * methods clean up old files, start the command center, read Outlook editor settings from the
 * registry, remove DNT bookmarks and offer to save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Talnolia.TransClient.Common;
using CommonLibrary = Talnolia.Common;
using ALILibrary = Talnolia.TransClient.ALI;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
namespace Talnolia.TransClient.Addin.Word
{
    // Inside the namespace, so that Word names the interop and not this namespace.
    using Word = Microsoft.Office.Interop.Word;
    public partial class Connect : IDTExtensibility2
    {
        public enum SourceApp
        {
            MSWord = 1,
            MSOutlook = 2
        }

        /// <summary>
        /// Check if this is TextBased translation request
        /// Get guid of the document
        /// Copy the selected text into a duplicate document
        /// Create a new bookmark
        ///     this is necessary forsubsequent opening of the document from 
        ///     Talnolia command center
        /// Submitt the job to the Talnolia Engine
        /// </summary>
        private void _TranslateText(string _pDocumentSpecificSourceLanguage, string _pDocumentSpecificTargetLanguage
            , bool _pDocumentSpecificFormality, bool _pDocumentSpecificMultiModeTranslation, string _pDocumentSprcificDictionaryProfile)
        {
            try
            {
                // The count read here goes into both the bookmark name and the request file name,
                // which keeps the two paired: a count of 7 gives the bookmark
                // Talnolia_TranslateText7.
                string lstrLastCount = GetLastTransCountFromRegistry().ToString();
                string lstrBookMarkName = "Talnolia_TranslateText" + lstrLastCount;
                string lstrDocumentGuid = "";
                string lstrDocumentName = "";
                lstrDocumentName = _ActiveDocument.Name.ToString();
                // The extension tests are done on a lower-cased copy, so "REPORT.DOC" is trimmed
                // too. "Report.docx" fails the ".doc" test and takes the ".docx" branch, giving
                // "Report". A name with any other extension, or none, is used whole.
                if (lstrDocumentName.ToLower().EndsWith(".doc"))
                {
                    lstrDocumentGuid = lstrDocumentName.Substring(0, lstrDocumentName.ToLower().IndexOf(".doc"));
                }
                else if (lstrDocumentName.ToLower().EndsWith(".docx"))
                {
                    lstrDocumentGuid = lstrDocumentName.Substring(0, lstrDocumentName.ToLower().IndexOf(".docx"));
                }
                else
                {
                    lstrDocumentGuid = lstrDocumentName;
                }
                // With the count 7 this gives "Report(SelectedText7)". Adding ".doc" gives the
                // request file name, and adding the "T-" prefix gives the job name recorded below.
                string lstrDocumentNewName = lstrDocumentGuid + "(SelectedText" + lstrLastCount + ")";
                // The copy is made while the selection is still in the active document, before the
                // request document is opened. The paste below then fills the whole content of the
                // request document with it.
                WordApplication.Selection.Copy();
                Microsoft.Office.Interop.Word.Document lDocumentTextRequest = _TransWord._OpenDocument(_ResponseFilePath + @"\" + lstrDocumentNewName + ".doc", false);
                lDocumentTextRequest.Content.Paste();
                    // The highlight setting is read from the source document, with "OFF" passed as
                    // the fallback, and written to the new document, which has no such variable of
                    // its own.
                    string _Highlight = _TransWord._GetvariableValue("HighlightMode", _ActiveDocument, "OFF");
                    _TransWord._AddVariable("HighlightMode", _Highlight, lDocumentTextRequest);//used to highligh text (the new document has no variable to set yet)
                // The request document is closed before its path is handed to Submit below.
                _TransWord._CloseDocument(lDocumentTextRequest, true);
                // The bookmark covers the current selection in the source document.
                // _DisplayTranslationComplete later looks it up by this name to decide whether the
                // translated text can replace it.
                _TransWord._AddBookMark(lstrBookMarkName, WordApplication.Selection.Range, _ActiveDocument);
                // The job name gets the "T-" prefix. _ProcessJobs builds the response file name
                // from the job name and takes its text branch for names that start with "T-".
                _SelectedTextJob.AddData(lstrBookMarkName, "T-" + lstrDocumentNewName, _ActiveDocument.FullName.ToString());
                _TransWord._IncrementVariable("Talnolia_Count", _ActiveDocument);
                CTransRequestSubmit ObjRequest = new CTransRequestSubmit();
                // The watcher is switched on before submitting, so a response written during or
                // just after submission still raises an event.
                _FileWatcher.EnableRaisingEvents = true;
                ObjRequest.Submit(_TransClientUser.EmailAddress, _pDocumentSpecificSourceLanguage, _pDocumentSpecificTargetLanguage, _ResponseFilePath + @"\" + lstrDocumentNewName + ".doc",
                    CommonLibrary.ERequestType.TextRequest, _RequestFilePath, lstrDocumentNewName, _pDocumentSpecificFormality, _pDocumentSpecificMultiModeTranslation, _pDocumentSprcificDictionaryProfile);
                // The first release sets the variable to null when it succeeds. The repeat in the
                // finally block then does nothing, and it only acts if the first release threw
                // before the null was set. The same pattern appears in the other methods.
                try
                {
                    if (lDocumentTextRequest != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(lDocumentTextRequest);
                        lDocumentTextRequest = null;
                    }
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
                finally
                {
                    try
                    {
                        if (lDocumentTextRequest != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lDocumentTextRequest);
                            lDocumentTextRequest = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                    }
                }
                // Forcing a collection and waiting for finalizers lets any remaining COM wrappers
                // be finalized now rather than at some later collection. The outer finally block
                // does this again even when the method failed.
                try
                {
                    //garbage collection
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and shown to the user but not rethrown, so the caller carries
                // on as if the request had been made.
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                _DisplayError(exc.Message);
            }
            finally
            {
                try
                {
                    //garbage collection
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
        }
        /// <summary>
        /// Leaves the translated text of the given file on the clipboard, where the callers in
        /// _DisplayTranslationComplete expect to find it. No exception leaves this method, so those
        /// callers go on to paste even after a failure.
        /// </summary>
        private void _SetLanguageOfTranslatedText(string pFileNameWithPath)
        {
            Microsoft.Office.Interop.Word.Document lTempDocumentTextResponse = null;
            try
            {
                lTempDocumentTextResponse = _TransWord._OpenDocument(pFileNameWithPath, false);
                object lUnits = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
                object lExt = 1;
                // The last character of the response is deleted and two dashes are appended. The
                // range end below is then computed from the character count after this change,
                // minus three.
                lTempDocumentTextResponse.Characters.Last.Delete(ref lUnits, ref lExt);
                lTempDocumentTextResponse.Characters.Last.InsertAfter("--");
                object lMissing = 0;
                object lExtension;
                long lRangeEnd = (lTempDocumentTextResponse.Characters.Count) - 3;
                lExtension = lRangeEnd;
                Microsoft.Office.Interop.Word.Range ResponseRange = lTempDocumentTextResponse.Range(ref lMissing, ref lExtension);
                // The bookmark name ends with the current millisecond, a value from 0 to 999.
                _TransWord._AddBookMark("Talnolia_TranslatedText" + System.DateTime.Now.Millisecond.ToString(), ResponseRange, lTempDocumentTextResponse);
                lRangeEnd = (lTempDocumentTextResponse.Characters.Count) - 2;
                // The range runs from the start of the document to the same end as the bookmark
                // range. Selecting and copying it is what puts the translated text on the
                // clipboard for the caller.
                Microsoft.Office.Interop.Word.Range lProposalTemplateRange = lTempDocumentTextResponse.Range(ref lMissing, ref lExtension);
                lProposalTemplateRange.Select();
                lProposalTemplateRange.Copy();
                // The temporary document is closed once the copy is made; the text stays on the
                // clipboard.
                _TransWord._CloseDocument(lTempDocumentTextResponse, false);
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                // The failure path closes the document only if it was opened, then shows the
                // error. The caller is not told that the copy did not happen.
                if (lTempDocumentTextResponse != null)
                {
                    _TransWord._CloseDocument(lTempDocumentTextResponse, false);
                }
                _DisplayError(exc.Message);
            }
            finally
            {
                // This uses the same release-then-repeat pattern as in _TranslateText, followed by
                // a forced collection.
                try
                {
                    if (lTempDocumentTextResponse != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(lTempDocumentTextResponse);
                        lTempDocumentTextResponse = null;
                    }
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
                finally
                {
                    try
                    {
                        if (lTempDocumentTextResponse != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lTempDocumentTextResponse);
                            lTempDocumentTextResponse = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                    }
                }
                try
                {
                    //garbage collection
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
        }

        /// <summary>
        /// Process to remove all successfully downloaded files
        /// </summary>
        private void _CleanUp()
        {
            try
            {
                // All of the cleanup is skipped unless WordCommandBars is true.
                if (WordCommandBars)
                {
                    System.Collections.ArrayList lJobs = new System.Collections.ArrayList();
                    // For each completed job known to the user object, the job's request ".doc" is
                    // deleted and its entry is dropped from _SelectedTextJob.
                    lJobs = _TransClientUser.GetAll_CompleteJobs();
                    CTransJob[] lProgressJobs = new CTransJob[lJobs.Count];
                    int lLoopCounter;
                    string lRequestTempTextFile;
                    for (lLoopCounter = 0; lLoopCounter < lJobs.Count; lLoopCounter++)
                    {
                        lProgressJobs[lLoopCounter] = (CTransJob)(lJobs[lLoopCounter]);
                        //remove temporary request file
                        lRequestTempTextFile = _RequestFilePath + @"\" + lProgressJobs[lLoopCounter].GuidString + ".doc";
                        // The file deletion and the job removal share this try block. If the
                        // deletion throws, that job stays in _SelectedTextJob and the loop moves
                        // on to the next job.
                        try
                        {
                            if (File.Exists(lRequestTempTextFile))
                            {
                                File.Delete(lRequestTempTextFile);
                            }
                            //remove the selected text request
                            _SelectedTextJob.remove(lProgressJobs[lLoopCounter].GuidString);
                        }
                        catch { }
                    }
                    // Deletes the files in the request folder that match "~$*.doc". Each deletion
                    // is tried on its own, so a file that is still in use is left in place without
                    // stopping the rest.
                    string[] lTempRequestDocumentFiles = Directory.GetFiles(_RequestFilePath, "~$*.doc");
                    for (int i = 0; i < lTempRequestDocumentFiles.Length; i++)
                    {
                        try
                        {
                            File.Delete(lTempRequestDocumentFiles[i]);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures outside the per-file blocks are logged and rethrown to the caller.
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }
        /// <summary>
        /// Display translated text to the user
        /// If document name is provided, check if the bookmark exists
        /// then give the option of saving the document at the end of the respective text
        /// Option to open the document
        /// </summary>
        private void _DisplayTranslationComplete(string pDisplayText, string pBookMarkname, string pFileNameWithPath, string pDocumentName, CTransClientUser ObjUser, bool pDummyVariable)
        {
            // The form receives the display text and the user's localisation language. The options
            // it offers are then adjusted below, depending on whether the source document and its
            // bookmark can be found.
            try
            {
                Translated lFrmTranslated = new Translated(pDisplayText, _TransClientUser.LocalisationLanguageId);
                Microsoft.Office.Interop.Word.Document lDocumentToBeUpdated;
                bool OpenedDocument = false;
                bool ReadOnlyDocument = false;
                bool WaitStatement = false;
                //first check whether the document is readonly
                lDocumentToBeUpdated = _TransWord._GetDocument(pDocumentName);
                // The counter starts above 5000, so the first failure in the loop shows the
                // message at once and resets the counter to 0. After that, each failure adds one
                // until the counter passes 5000. The message therefore appears again on the 5003rd
                // failure, then every 5002 failures.
                int lWaitLength = 5001;
                // The loop ends when the document is not open, when reading its Name succeeds, or
                // when a COM error other than the one tested below occurs. While that one error
                // keeps occurring, the loop retries without any pause.
                while (WaitStatement == false)
                {
                    lDocumentToBeUpdated = _TransWord._GetDocument(pDocumentName);
                    if (lDocumentToBeUpdated != null)
                    {
                        //this will give you a COM error when the document is open in ReadOnly mode, then catch that exception
                        try
                        {
                            // Reading Name only serves as a probe of whether the document can be
                            // reached; the value itself is never used.
                            string lTest = lDocumentToBeUpdated.Name;
                            WaitStatement = true;
                        }
                        catch (System.Runtime.InteropServices.COMException exc)
                        {
                            if (exc.ErrorCode == -2147417846)
                            {
                                if (lWaitLength > 5000)
                                {
                                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage112"));
                                    lWaitLength = 0;
                                }
                                else
                                {
                                    lWaitLength = lWaitLength + 1;
                                }
                                WaitStatement = false;
                            }
                            else { WaitStatement = true; }
                        }
                    }
                    else
                    {
                        WaitStatement = true;
                    }
                }
                // The document is not open in Word. If the file is missing on disk, only the
                // new-document option is offered. Otherwise the user decides how the file is
                // opened.
                if (lDocumentToBeUpdated == null)
                {
                    if (System.IO.File.Exists(pDocumentName) == false)
                    {
                        lFrmTranslated.OptReplace.Enabled = false;
                        lFrmTranslated.OptNewDocument.Checked = true;
                    }
                    else
                    {
                        if (MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage52"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // After a Yes answer the document is opened and marked OpenedDocument,
                            // so it stays open unless the bookmark turns out to be missing. After
                            // a No answer it is marked ReadOnlyDocument and is closed again at the
                            // end.
                            lDocumentToBeUpdated = _TransWord._OpenDocument(pDocumentName, true);
                            OpenedDocument = true;
                            ReadOnlyDocument = false;
                        }
                        else
                        {
                            lDocumentToBeUpdated = _TransWord._OpenDocument(pDocumentName, false);
                            ReadOnlyDocument = true;
                        }
                    }
                }
                // The replace option is enabled only when the bookmark exists. If the bookmark is
                // missing from a document this method opened, that document is closed at once and
                // the reference is cleared.
                if (lDocumentToBeUpdated != null)
                {
                    //check if the bookmark exists
                    if (_TransWord._BookmarkExists(pBookMarkname, lDocumentToBeUpdated) == false)
                    {
                        lFrmTranslated.OptReplace.Enabled = false;
                        lFrmTranslated.OptNewDocument.Checked = true;
                        if (OpenedDocument)
                        {
                            _TransWord._CloseDocument(lDocumentToBeUpdated, true);
                            lDocumentToBeUpdated = null;
                        }
                    }
                    else
                    {
                        lFrmTranslated.OptReplace.Enabled = true;
                        lFrmTranslated.OptReplace.Checked = true;
                    }
                }
                // Each of the three modes first runs _SetLanguageOfTranslatedText so that the
                // translation is on the clipboard. It then either leaves the text there, pastes it
                // into a new document, or changes the bookmark contents. Any other mode skips
                // straight to the cleanup below.
                lFrmTranslated.ShowDialog();
                if (lFrmTranslated.TranslationMode == ETranslationMode.SaveToClipBoard)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                }

                else if (lFrmTranslated.TranslationMode == ETranslationMode.SaveAsNewDocument)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                    // The new document is added with true passed in, and the clipboard is pasted
                    // into its whole content.
                    Microsoft.Office.Interop.Word.Document lDocumentNew = _TransWord._AddDocument(true);//bring the document to foreground
                    lDocumentNew.Content.Paste();
                }
                else if (lFrmTranslated.TranslationMode == ETranslationMode.ReplaceTranslatedText)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                    _TransWord._ChangeBookmarkContents(pBookMarkname, lDocumentToBeUpdated);
                }
                // The job is removed by its bookmark name whatever mode was chosen, so it is not
                // offered again. The bookmark is then deleted from the document if it is still
                // there.
                _SelectedTextJob.remove(pBookMarkname);//remove the progress job
                if (_TransWord._BookmarkExists(pBookMarkname, lDocumentToBeUpdated))
                {
                    _TransWord._DeleteBookmark(pBookMarkname, lDocumentToBeUpdated);
                }
                // Only a document opened after a No answer is closed here. One opened after a Yes
                // answer, or one that was already open, stays open.
                if (ReadOnlyDocument == true)
                {
                    _TransWord._CloseDocument(lDocumentToBeUpdated, true);
                }
                try
                {
                    if (lDocumentToBeUpdated != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(lDocumentToBeUpdated);
                        lDocumentToBeUpdated = null;
                    }
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
                finally
                {
                    try
                    {
                        if (lDocumentToBeUpdated != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lDocumentToBeUpdated);
                            lDocumentToBeUpdated = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                    }
                }
                try
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
            catch (Exception exc)
            {
                // Unlike _TranslateText, this method logs its errors and rethrows them to its
                // caller.
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
            finally
            {
                try
                {
                    //garbage collection
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
        }
        /// <summary>
        /// Both folders sit under the same base folder read from the registry. With a base of
        /// C:\Data, requests go to C:\Data\Talnolia\Request and responses to
        /// C:\Data\Talnolia\Response.
        /// </summary>
        private string _GetRequestFilePath()
        {
            try
            {
                return CTransRegistry.GetRequestFolder() + @"\Talnolia\Request";
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }
        private string _GetResponseFilePath()
        {
            try
            {
                return CTransRegistry.GetRequestFolder() + @"\Talnolia\Response";
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }
        /// <summary>
        /// Get Talnolia error for the translation such as no. of language not supported.
        /// Such error will only occur in the case of document based translation (such as .doc based translation)
        /// </summary>
        private bool _GetError(string pFileName, string pDocumentName)
        {
            // The packer fills these by reference. Only the error text is used, in the message
            // shown to the user.
            string lnumber;
            string lerror;
            string lsolution;
            string lsource;
            try
            {                
                lnumber = "0";
                lerror = "";
                lsolution = "";
                lsource = "";
                // When the packer reports an error, the message joins localised text, the error
                // text and the document name, and true is returned. Otherwise false is returned
                // and nothing is shown. Exceptions are logged, shown and rethrown.
                if (_Packer.IsError(pFileName, ref lnumber, ref lerror, ref lsolution, ref lsource))
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage87") + " " + lerror + " " + _TransLocalisation.GetResourceString("WordMessage88") + " " + pDocumentName, _TransLocalisation.GetResourceString("WordMessage59"));
                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                _DisplayError(exc.Message);
                throw exc;
            }
        }
        /// <summary>
        /// Process the talnolia complete jobs
        /// Check if the translated document is in response folder
        ///     copy it to the request folder
        ///     set the formatting options
        ///     add a bookmark
        /// Display the translated text to the user
        /// Option to paste the text to a new document
        /// Option to paste the text in the clipboard
        /// Option to replace text between range in the existing document
        /// Remove processed jobs!!!
        /// </summary>
        private void _ProcessJobs()
        {
            try
            {
                // If no documents to translate then return
                if (WordApplication.Documents.Count > 0)
                {                    
                    System.Collections.ArrayList progressJobs = new System.Collections.ArrayList();
                    progressJobs = _SelectedTextJob.GetAll_InCompleteJobs();
                    CTransJob lProgressJob = new CTransJob();
                    //if No progress jobs exist then return
                    if (progressJobs == null) { return; }
                    if (progressJobs.Count > 0)//if there are files in response jobs folder then give the option of opening them
                    {
                        // When jobs are pending, the watcher is limited to last-write changes on
                        // ".xml" files and switched on.
                        _FileWatcher.Filter = "*.xml";
                        _FileWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
                        _FileWatcher.EnableRaisingEvents = true;
                    }
                    string lBookMarkName;
                    string lJobGuid;
                    string lDocumentName;
                    string lResponseFileName;
                    int lLoopCounter;
                    for (lLoopCounter = 0; lLoopCounter < progressJobs.Count; lLoopCounter++)
                    {
                        lProgressJob = (CTransJob)(progressJobs[lLoopCounter]);
                        lBookMarkName = lProgressJob.BookMarkName;
                        lJobGuid = lProgressJob.GuidString;
                        lDocumentName = lProgressJob.DocumentName;
                        // A job name ending in ".doc" has every ".doc" in it replaced, so
                        // "abc.doc" becomes "abc.xml". Any other name gets ".xml" appended, so
                        // "T-Report(SelectedText7)" becomes "T-Report(SelectedText7).xml".
                        if (lJobGuid.EndsWith(".doc"))//just replace the .doc with .xml
                        {
                            lResponseFileName = lJobGuid.Replace(".doc", ".xml");
                        }
                        else { lResponseFileName = lJobGuid + ".xml"; }
                        // _DirectoryName is read from the registry again for each job.
                        _DirectoryName = CTransRegistry.GetDirectoryNameFromRegistry();
                        string lResponseFilePath = _ResponseFilePath + @"\" + lResponseFileName;
                        // The decrypted translation is written to this temporary document in the
                        // request folder, and the document is deleted at the end of the loop pass.
                        string lTempRequestDocument = _RequestFilePath + @"\" + lJobGuid + ".doc";

                        // A job whose response has not arrived yet is not processed. It stays in
                        // _SelectedTextJob for a later pass.
                        if (System.IO.File.Exists(lResponseFilePath))//if the translated file doc is available in the request folder then process it
                        {
                            // When the response reports an error, _GetError has already shown it.
                            // The job then falls through to the deletions below without any
                            // further processing.
                            if (_GetError(lResponseFilePath, lDocumentName))
                            {
                            }
                            else
                            {
                                // The prefix check is done on the upper-cased name. Names starting
                                // with "T-" carry translated text, names starting with "C-" lead
                                // to the review prompt, and any other name is only cleaned up.
                                if (lResponseFileName.ToUpper().StartsWith("T-"))
                                {
                                    CommonLibrary.CTransXMLPacker lPacker = new CommonLibrary.CTransXMLPacker();
                                    // GetAttributeValue is called before SourceLanguage and
                                    // TargetLanguage are read for the message shown to the user.
                                    lPacker.GetAttributeValue(lResponseFilePath);
                                    lPacker.DecryptNodeIntoFile(lResponseFilePath, lTempRequestDocument);
                                    string lDisplayText = _TransLocalisation.GetResourceString("WordMessage101") + "(" + lDocumentName + ") " + _TransLanguage.GetLocalisedLanguage(lPacker.SourceLanguage) + "-" + _TransLanguage.GetLocalisedLanguage(lPacker.TargetLanguage);
                                    _DisplayTranslationComplete(lDisplayText, lBookMarkName, lTempRequestDocument, lDocumentName, _TransClientUser, true);
                                }
                                else if (lResponseFileName.ToUpper().StartsWith("C-"))
                                {
                                    // The review dialog opens only after a Yes answer; the file
                                    // deletion that follows runs whatever the answer.
                                    if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage89") + " " + lDocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        new Talnolia.TransClient.AddIn.WordAddIn.Review(ref WordApplication).ShowDialog();
                                    }
                                    System.IO.File.Delete(lResponseFileName);
                                }
                            }
                        }
                        // The response file is deleted whether it was processed, reported an error
                        // or matched neither prefix, so each response is handled only once.
                        if (System.IO.File.Exists(lResponseFilePath))
                        {
                            System.IO.File.Delete(lResponseFilePath);
                        }
                        // If the temporary document cannot be deleted yet, for example because it
                        // is still in use, its deletion is handed to _DeleteLater.
                        if (System.IO.File.Exists(lTempRequestDocument))
                        {
                            try
                            {
                                System.IO.File.Delete(lTempRequestDocument);
                            }
                            catch
                            { _DeleteLater(lTempRequestDocument); }
                        }
                        if (System.IO.File.Exists(_RequestFilePath + lJobGuid + ".doc"))
                        {
                            System.IO.File.Delete(_RequestFilePath + lJobGuid + ".doc");
                        }
                    }
                    //finally subscribe to File watcher to tell the machine to work on the initiation of events for this folder once again
                    System.Collections.ArrayList remainingProgressJobs = new System.Collections.ArrayList();
                    // The watcher is re-enabled whenever the list is not null, and that includes
                    // an empty list.
                    remainingProgressJobs = _SelectedTextJob.GetAll_InCompleteJobs();
                    if (remainingProgressJobs != null)
                    {
                        _FileWatcher.EnableRaisingEvents = true;
                    }
                }
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }
        public void _StartTalnoliaComandCenter()
        {
            try
            {
                // The command center is started only when no process with this name is running, so
                // repeated calls do not start a second copy.
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCC");
                if (processes.Length < 1)
                {
                    // This changes the current directory of the whole host process. The started
                    // program begins with this folder as its working directory.
                    System.IO.Directory.SetCurrentDirectory(CTransRegistry.GetDirectoryNameFromRegistry() + @"\TCC");
                    // Joined with the system's separator: Mono takes the program's folder from the path as given.
                    System.Diagnostics.Process.Start(Path.Combine(Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "TCC"), "Talnolia.TransClient.TCC.exe"), "Silent");
                }
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        /// <summary>
        /// Returns true only when the detected Outlook version is 9, 10 or 11 and its editor
        /// preference equals 65537, and only after showing a message. An undetected version (an
        /// empty string) is treated as 9. Any other version returns false without the registry
        /// being read.
        /// </summary>
        private bool WordEditor_HTML_RichText_PlaneText()
        {
            int editorType= 0;
            string outlookVersion = GetOutlookVersion();
            if (outlookVersion == "11" || outlookVersion == "10" || outlookVersion == "9" || outlookVersion == "")
            {
                if (outlookVersion == "")
                {
                    outlookVersion = "9";
                }
                string OLEditorPreference = GetOLEditor(outlookVersion);
                // An empty preference value leaves editorType at 0, so the method returns false.
                if(OLEditorPreference != "")
                {
                    editorType = Convert.ToInt32(OLEditorPreference);
                }
                if (editorType == 65537)
                {
                    MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage207"), _TransLocalisation.GetResourceString("WordMessage59"));
                    return true;
                }                
                return false;// to continue with the code
            }
            return false; // to continue with the code
        }
        /// <summary>
        /// Maps "9", "10" and "11" to "9.0", "10.0" and "11.0". Any other input leaves the version
        /// empty, which makes the path read Microsoft\Office\\Outlook\Options\Mail.
        /// </summary>
        private string GetOLEditor(string strOLVer)
        {
            RegistryKey baseKey;

            string strVersion = "";
            switch (strOLVer)
            {
                case "9":
                    strVersion = "9.0";
                    break;

                case "10":
                    strVersion = "10.0";
                    break;

                case "11":
                    strVersion = "11.0";
                    break;

            }
                        
            // The Software key is opened with write access even though this method only reads from
            // it.
            baseKey = Registry.CurrentUser.OpenSubKey("Software", true);

            string optn = @"Microsoft\Office\" + strVersion + @"\Outlook\Options\Mail";
            RegistryKey key = baseKey.OpenSubKey(optn, true);
            return key.GetValue("EditorPreference").ToString();
        }
        private string GetOutlookVersion()
        {

            // Reads the Path value registered for OUTLOOK.EXE and takes the second-to-last segment
            // after splitting on either slash, then drops its first six characters. For a path
            // ending in \OFFICE11\, the last segment is empty, the second-to-last is OFFICE11, and
            // the result is 11.
            RegistryKey baseKey = Registry.LocalMachine.OpenSubKey("Software", false);

            RegistryKey key = baseKey.OpenSubKey(@"Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE", false);

            string name = (key.GetValue("Path").ToString());
            string[] y = name.Split('\\', '/');
            string Version = "";
            if (y.GetLength(0) > 0)
            {
                string name1 = y[y.GetUpperBound(0) - 1];
                Version = name1.Remove(0, 6);
            }
            return Version;

        }
        private enum eDictionary
        {
            MSD = 1,
            USD = 2
        }
        /// <summary>
        /// Update the Personal Dictionary from the menu item invoked process.
        /// </summary>
        private void _UpdateDictionary(eDictionary pDictionaryMode)
        {
            try
            {

                // The selection is trimmed before it is compared with bookmark text. Selecting "
                // word " therefore matches a bookmark whose text is exactly "word".
                string _Selection = WordApplication.Selection.Text.Trim();
                // An empty selection, where start equals end, shows a message and stops. A
                // document that _CheckIfMarkedAsDNT reports as marked is left unchanged.
                if (WordApplication.Selection.Start == WordApplication.Selection.End)
                {
                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage74"));
                    return;
                }
                else if (_CheckIfMarkedAsDNT(_ActiveDocument))
                {
                }
                else
                {
                    bool _DisplayAgain = false;
                    bool _DeleteBookMark = false;
                    // A copy is walked, so that the deletions skip none.
                    foreach (Microsoft.Office.Interop.Word.Bookmark lBookMark in _ActiveDocument.Bookmarks.Cast<Microsoft.Office.Interop.Word.Bookmark>().ToList())
                    {
                        // Only bookmarks whose names start with Talnolia_DNT and whose text equals
                        // the trimmed selection are considered.
                        if (lBookMark.Name.StartsWith("Talnolia_DNT")
                            && lBookMark.Range.Text.Equals(_Selection))
                        {
                            // The user is asked only once, at the first match. A Yes deletes that
                            // bookmark and every later match; a No leaves all of them in place.
                            if (_DisplayAgain == false)
                            {
                                if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage78"), _TransLocalisation.GetResourceString("WordMessage62"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    _TransWord._DeleteBookmark(lBookMark.Name, _ActiveDocument);
                                    _DeleteBookMark = true;
                                }
                                _DisplayAgain = true;
                            }
                            else if (_DeleteBookMark)
                            {
                                _TransWord._DeleteBookmark(lBookMark.Name, _ActiveDocument);
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }

        private enum eTranslation
        {
            TRANSLATE_TEXT = 1,
            TRANSLATE_DOCUMENT = 2,
            TRANSLATION_CHECK = 3
        }
        private void _DisplaySaveDocument(eTranslation pTranslationMode)
        {
            try
            {
                System.Windows.Forms.DialogResult _Result = System.Windows.Forms.DialogResult.None;
                // Document translation uses one prompt text; text translation and translation
                // check both use the other.
                if (pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
                {
                    _Result = System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    _Result = System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage83"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                // Only Yes saves the document. No and Cancel have the same effect here.
                if (_Result == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        _ActiveDocument.Save();
                    }
                    catch (Exception exc)
                    {
                        // A save error whose message is "command failed", in any casing, is
                        // ignored. Other save errors are shown to the user, but they are not
                        // logged or rethrown.
                        if (!exc.Message.ToLower().Equals("command failed"))
                        {
                            _DisplayError(exc.Message);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CommonLibrary.CTransEvents.Log(this, EventLogEntryType.Error, exc);
                throw exc;
            }
        }
    }
}
