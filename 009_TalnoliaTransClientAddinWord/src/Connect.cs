/*
 * Connects a COM add-in to Word through IDTExtensibility2 and reacts to command-bar clicks that
 * mark text as do-not-translate, add terms to a dictionary, or translate the current selection.
 * OnConnection must run first, because it stores the Word Application object that every click
 * handler reads. Each handler starts by refreshing _ActiveDocument from
 * WordApplication.ActiveDocument, checks the selection and user limits, and then hands the work to
 * the TalnoliaWord helper, the lazily built dictionary objects or the translation dialog. Errors
 * are logged through CTransEvents and usually shown to the user rather than rethrown to Word.
 * OnDisconnection undoes everything in a fixed order: it releases the COM references, stops the
 * file watcher and any child process, saves the selected-text hash, and forces a garbage
 * collection.
 */
namespace Talnolia.TransClient.Addin.Word
{
    using Extensibility;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Talnolia.Common;
    using Talnolia.TransClient.ALI;
    using Talnolia.TransClient.Common;
    using Talnolia.TransClient.TDM;
    using System.IO;
    using Talnolia.TransClient.Activation;


    [ProgId("Talnolia.TransClient.Addin.Word.Connect"), Guid("A1A8D418-E416-42C7-A7DF-84D724670A1B")]
    public partial class Connect : IDTExtensibility2
    {
        #region Methods

        /// <summary>
        /// Sets RegisteredUser to false, so OnDisconnection skips _SelectedTextJob.SaveHash unless
        /// other code later sets it to true; both command-bar flags also start out false.
        /// </summary>
        public Connect()
        {
            RegisteredUser = false;
            OutlookCommandBars = false;
            WordCommandBars = false;
        }

        /// <summary>
        /// Left empty; IDTExtensibility2 requires the member, and this add-in does nothing when the
        /// host's add-in list changes.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Trace entry and exit are written even when the body fails, because the catch swallows
        /// the exception and execution continues to the exit trace.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                // If the host passes something other than a Word Application, this cast throws
                // InvalidCastException; the catch below logs it and WordApplication stays null.
                WordApplication = (Microsoft.Office.Interop.Word.Application)application;
                // Kept as a plain object only so that OnDisconnection can hand it to
                // Marshal.ReleaseComObject.
                WordAddinModule = addInInst;
                // Word calls OnStartupComplete itself only on its own start (ext_cm_Startup); an
                // add-in connected later gets it from here, as the older version does.
                if (connectMode != ext_ConnectMode.ext_cm_Startup)
                {
                    OnStartupComplete(ref custom);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so Word treats the connection as
                // successful even if setup failed here.
                CTransEvents.Log(this, EventLogEntryType.Error, exception);

            }
            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// Refreshes the active document and then rebuilds the MSD dictionary through
        /// _UpdateDictionary. A NullReferenceException is reported with the localized
        /// WordMessage111 text under the WordMessage59 caption, while any other exception shows its
        /// own message. The ref bool parameter comes from the CommandBarButton Click event and is
        /// left unchanged.
        /// </summary>
        private void _BtnDNTDocument_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = WordApplication.ActiveDocument;
                _UpdateDictionary(eDictionary.MSD);

            }
            catch (NullReferenceException exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage111"), _TransLocalisation.GetResourceString("WordMessage59"));
            }
            catch (Exception exception2)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception2);
                _DisplayError(exception2.Message);
            }
        }

        private void _BtnDNTInAnyDocument_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = WordApplication.ActiveDocument;
                // Trimmed once here, so surrounding spaces never reach the DNT entry; for example,
                // a selection of "  Paris " is stored as "Paris".
                string text = WordApplication.Selection.Text.Trim();
                // Rejects three cases with the WordMessage74 notice: a collapsed selection (Start
                // equals End), a selection that is only the U+0001 control character, and a
                // selection that is empty after trimming.
                if (((WordApplication.Selection.Start == WordApplication.Selection.End) || text.Trim().Equals("\x0001")) || text.Trim().Equals(""))
                {
                    MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage74"), _TransLocalisation.GetResourceString("WordMessage59"));
                }
                else
                {
                    // _GetDocumentSpecificProperties runs here only while
                    // _DocumentSpecificSourceLanguage is still null, so once that field holds a
                    // value it is reused as it stands.
                    if (_DocumentSpecificSourceLanguage == null)
                    {
                        _GetDocumentSpecificProperties(WordApplication.ActiveDocument);
                    }
                    // CreateDNTClass logs and swallows constructor failures; objDNT then stays
                    // null, and the call on the next line throws NullReferenceException, which is
                    // reported through the first catch with WordMessage111.
                    CreateDNTClass();
                    // The trimmed text is passed both as the term and as its replacement, with the
                    // user's email address, the "PNOUN" tag and the source language read from the
                    // document.
                    objDNT.CreateNewDNTEntry(_TransClientUser.EmailAddress, text, "PNOUN", _DocumentSpecificSourceLanguage, text, "");
                }
            }
            catch (NullReferenceException exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                _DisplayError(_TransLocalisation.GetResourceString("WordMessage111"));
            }
            catch (CTransClientTDMEx exception2)
            {
                // CTransClientTDMEx carries its own ErrorMessage, which is shown instead of the
                // generic Message property.
                CTransEvents.Log(this, EventLogEntryType.Error, exception2);
                _DisplayError(exception2.ErrorMessage);
            }
            catch (Exception exception3)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception3);
                _DisplayError(exception3.Message);
            }
        }

        private void _BtnDNTThisInstance_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // Returns without doing anything when the add-in was not launched from Word and
                // WordEditor_HTML_RichText_PlaneText reports true; both conditions must hold to
                // skip.
                if (!_TransWord._IsLaunchedFromWord() && WordEditor_HTML_RichText_PlaneText())
                {
                    return;
                }
                _ActiveDocument = WordApplication.ActiveDocument;
                // The WordMessage206 box is only a notice: _MarkForDNTThisInstance still runs
                // afterwards whether or not the document was already translated.
                if (_IsAlreadyTranslated(_ActiveDocument))
                {
                    MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage206"), _TransLocalisation.GetResourceString("WordMessage59"));
                }
                _MarkForDNTThisInstance();
            }
            catch (NullReferenceException exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage111"), _TransLocalisation.GetResourceString("WordMessage59"));
            }
            catch (COMException exception2)
            {
                // COM failures are logged without any message to the user, unlike the other two
                // catch branches.
                CTransEvents.Log(this, EventLogEntryType.Error, exception2);
            }
            catch (Exception exception3)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception3);
                _DisplayError(exception3.Message);
            }
        }

        /// <summary>
        /// Refuses to translate an already-translated document, disabled corporate accounts,
        /// collapsed selections, and selections that lie entirely inside a translated-text
        /// bookmark. A selection that passes these checks goes to the translation dialog if it is
        /// within the user's word limit; over the limit, only pro users get the option to continue.
        /// </summary>
        private void _BtnTranslateText_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = WordApplication.ActiveDocument;
                if (_IsAlreadyTranslated(_ActiveDocument))
                {
                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
                }
                else
                {
                    bool flag;
                    // For corporate users, flag starts as true and is then replaced by
                    // UseTranslationServiceForWord; when that is false, a fixed English message is
                    // shown and the method returns.
                    if (_TransClientUser.IsCorpUser)
                    {
                        flag = true;
                        if (_TransClientUser != null)
                        {
                            flag = _TransClientUser.UseTranslationServiceForWord;
                        }
                        if (!flag)
                        {
                            _DisplayError("Translation of Word document is disabled. Please contact your Administrator.");
                            return;
                        }
                    }
                    // Document properties are reloaded on every translate click, unlike the
                    // do-not-translate handler, which loads them only once.
                    _GetDocumentSpecificProperties(_ActiveDocument);
                    // flag2 means "go on to translate", flag3 means "the selection holds a
                    // translated-text bookmark", and str keeps that bookmark's name.
                    bool flag2 = true;
                    bool flag3 = false;
                    string str = "";
                    if (WordApplication.Selection.Start != WordApplication.Selection.End)
                    {
                        if (WordApplication.Selection.Bookmarks.Count > 0)
                        {
                            // Every bookmark in the selection is scanned without breaking, so when
                            // several names start with "Talnolia_TranslatedText", str ends up
                            // holding the last one in enumeration order.
                            foreach (Bookmark bookmark in WordApplication.Selection.Bookmarks)
                            {
                                if (bookmark.Name.StartsWith("Talnolia_TranslatedText"))
                                {
                                    flag3 = true;
                                    str = bookmark.Name;
                                }
                            }
                        }
                        if (flag3)
                        {
                            Bookmark bookmark2 = _TransWord._GetBookMark(_ActiveDocument, str);
                            // Translation is refused only when the bookmark fully contains the
                            // selection. For example, a bookmark at 100..250 blocks a selection at
                            // 120..180, but a selection at 90..180 only partly overlaps it and is
                            // allowed.
                            if ((bookmark2.Start <= WordApplication.Selection.Range.Start) && (bookmark2.End >= WordApplication.Selection.Range.End))
                            {
                                _DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
                                flag2 = false;
                            }
                        }
                    }
                    else
                    {
                        // A collapsed selection never reaches the word-count check; the user sees
                        // WordMessage60 instead.
                        flag2 = false;
                        _DisplayError(_TransLocalisation.GetResourceString("WordMessage60"));

                    }
                    if (flag2)
                    {
                        // The limit is inclusive. With a limit of 500, a 500-word selection opens
                        // the dialog directly, while 501 words leads to the OK/Cancel prompt for
                        // pro users or to the WordMessage68 error for everyone else.
                        if (_TransWord.GetSelectionWordCount(WordApplication.Selection) <= _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord)
                        {
                            this._DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT);
                        }
                        else if (_TransClientUser.IsProUser)
                        {
                            // The prompt text reads WordMessage65 ( count ) WordMessage66 ( limit
                            // ) WordMessage67, and only an OK answer opens the dialog;
                            // GetSelectionWordCount is called again to build the text.
                            if (MessageBox.Show(string.Concat(new object[] { _TransLocalisation.GetResourceString("WordMessage65"), " ( ", _TransWord.GetSelectionWordCount(WordApplication.Selection), " ) ", _TransLocalisation.GetResourceString("WordMessage66"), " ( ", _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord, " ) ", _TransLocalisation.GetResourceString("WordMessage67") }), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                this._DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT);

                            }
                        }
                        else
                        {
                            _DisplayError(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetSelectionWordCount(WordApplication.Selection) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68"));

                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure in the checks above is logged and its Message is shown; the dialog
                // is not opened.
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                _DisplayError(exception.Message);
            }
        }

        /// <summary>
        /// Builds objDP at most once. _DPCreated is set only after the constructor returns, so a
        /// constructor that throws is logged and tried again on the next call, and until then
        /// callers may find objDP null.
        /// </summary>
        private void CreateDPClass()
        {
            try
            {
                if (!_DPCreated)
                {
                    objDP = new CDictionaryProfile();
                    _DPCreated = true;
                }
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
            }
        }

        /// <summary>
        /// Same once-only pattern as CreateDPClass, guarded by _DNTCreated for objDNT.
        /// </summary>
        private void CreateDNTClass()
        {
            try
            {
                if (!_DNTCreated)
                {
                    objDNT = new CDictionaryDNT();
                    _DNTCreated = true;
                }
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
            }
        }

        /// <summary>
        /// Same once-only pattern as CreateDPClass, guarded by _DraftsCreated for objDraft.
        /// </summary>
        private void CreateDraftClass()
        {
            try
            {
                if (!_DraftsCreated)
                {
                    objDraft = new CDictionaryDrafts();
                    _DraftsCreated = true;
                }
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
            }
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                // In IDTExtensibility2, OnBeginShutdown is raised by the host only at its own
                // shutdown, so an unload for any other reason calls it here before the references
                // are released.
                if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    OnBeginShutdown(ref custom);
                }

                // Each COM field is released inside a try and then again in a finally. A
                // successful release sets the field to null, so the second attempt only does work
                // when the first threw before that assignment. Every failure is logged on its own,
                // so one failing release does not stop the next.
                try
                {
                    try
                    {
                        if (DefaultTemplate != null)
                        {
                            Marshal.ReleaseComObject(DefaultTemplate);
                            DefaultTemplate = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception);
                    }
                }
                finally
                {
                    try
                    {
                        if (DefaultTemplate != null)
                        {
                            Marshal.ReleaseComObject(DefaultTemplate);
                            DefaultTemplate = null;
                        }
                    }
                    catch (Exception exception2)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception2);
                    }
                }
                try
                {
                    try
                    {
                        if (_ActiveDocument != null)
                        {
                            Marshal.ReleaseComObject(_ActiveDocument);
                            _ActiveDocument = null;
                        }
                    }
                    catch (Exception exception3)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception3);
                    }
                }
                finally
                {
                    try
                    {
                        if (_ActiveDocument != null)
                        {
                            Marshal.ReleaseComObject(_ActiveDocument);
                            _ActiveDocument = null;
                        }
                    }
                    catch (Exception exception4)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception4);
                    }

                }
                try
                {
                    // UnInitialise runs before WordApplication is released below, while the Word
                    // object is still referenced.
                    if (this._TransWord != null)
                    {
                        _TransWord.UnInitialise();
                        _TransWord = null;
                    }
                }
                catch (Exception exception5)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, exception5);
                }
                try
                {
                    try
                    {
                        if (WordApplication != null)
                        {
                            Marshal.ReleaseComObject(WordApplication);
                            WordApplication = null;
                        }
                    }
                    catch (Exception exception6)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception6);
                    }
                }
                finally
                {
                    try
                    {
                        if (WordApplication != null)
                        {
                            Marshal.ReleaseComObject(WordApplication);
                            WordApplication = null;
                        }
                    }
                    catch (Exception exception7)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception7);
                    }
                }
                try
                {
                    try
                    {
                        if (WordAddinModule != null)
                        {
                            Marshal.ReleaseComObject(WordAddinModule);
                            WordAddinModule = null;
                        }
                    }
                    catch (Exception exception8)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception8);
                    }
                }
                finally
                {
                    try
                    {
                        if (WordAddinModule != null)
                        {
                            Marshal.ReleaseComObject(WordAddinModule);
                            WordAddinModule = null;
                        }
                    }
                    catch (Exception exception9)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception9);
                    }

                }
                // Stops the watcher from raising events; the watcher object itself was created
                // together with this instance.
                _FileWatcher.EnableRaisingEvents = false;
                // The child process is killed only if it was started and is still running; Close
                // then frees the Process object's handle.
                if ((_lProcess != null) && !_lProcess.HasExited)
                {
                    _lProcess.Kill();
                    _lProcess.Close();
                }
                // The selected-text job hash is saved only when RegisteredUser is true; the
                // constructor starts it as false.
                if (RegisteredUser)
                {
                    _SelectedTextJob.SaveHash();
                }
                // Forcing a collection and waiting for finalizers lets the runtime wrappers of the
                // COM objects released above be finalized now, before Word finishes unloading the
                // add-in.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception exception10)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception10);
            }
            finally
            {
                // The finally repeats the whole release sequence. Fields already set to null are
                // skipped, so this only matters when an exception, for example from Kill or
                // SaveHash, cut the try block short and left references held.
                try
                {
                    try
                    {
                        if (DefaultTemplate != null)
                        {
                            Marshal.ReleaseComObject(DefaultTemplate);
                            DefaultTemplate = null;
                        }
                    }
                    catch (Exception exception11)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception11);
                    }
                }
                finally
                {
                    try
                    {
                        if (DefaultTemplate != null)
                        {
                            Marshal.ReleaseComObject(DefaultTemplate);
                            DefaultTemplate = null;
                        }
                    }
                    catch (Exception exception12)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception12);
                    }
                }
                try
                {
                    try
                    {
                        if (_ActiveDocument != null)
                        {
                            Marshal.ReleaseComObject(_ActiveDocument);
                            _ActiveDocument = null;
                        }
                    }
                    catch (Exception exception13)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception13);
                    }
                }
                finally
                {
                    try
                    {
                        if (_ActiveDocument != null)
                        {
                            Marshal.ReleaseComObject(_ActiveDocument);
                            _ActiveDocument = null;
                        }
                    }
                    catch (Exception exception14)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception14);
                    }
                }
                try
                {
                    try
                    {
                        if (_TransWord != null)
                        {
                            _TransWord.UnInitialise();
                            _TransWord = null;
                        }

                    }
                    catch (Exception exception15)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception15);
                    }
                }
                finally
                {
                    try
                    {
                        if (_TransWord != null)
                        {
                            _TransWord.UnInitialise();
                            _TransWord = null;
                        }
                    }
                    catch (Exception exception16)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception16);
                    }
                }
                try
                {
                    try
                    {
                        if (WordApplication != null)
                        {
                            Marshal.ReleaseComObject(WordApplication);
                            WordApplication = null;
                        }
                    }
                    catch (Exception exception17)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception17);
                    }
                }
                finally
                {
                    try
                    {
                        if (WordApplication != null)
                        {
                            Marshal.ReleaseComObject(WordApplication);
                            WordApplication = null;
                        }
                    }
                    catch (Exception exception18)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception18);
                    }
                }
                try
                {
                    try
                    {
                        if (WordAddinModule != null)
                        {
                            Marshal.ReleaseComObject(WordAddinModule);
                            WordAddinModule = null;
                        }
                    }
                    catch (Exception exception19)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception19);
                    }
                }
                finally
                {
                    try
                    {
                        if (WordAddinModule != null)
                        {
                            Marshal.ReleaseComObject(WordAddinModule);
                            WordAddinModule = null;
                        }
                    }
                    catch (Exception exception20)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exception20);
                    }
                }
                // The final garbage collection has its own catch, so a failure here is logged and
                // the exit trace is still written.
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception exception21)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, exception21);
                }
            }
            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// Marks the Talnolia template as saved whenever a document closes, so Word sees no unsaved
        /// changes in it; the Cancel flag is left untouched and the close goes ahead.
        /// </summary>
        private void OnDocumentBeforeClose(Microsoft.Office.Interop.Word.Document Document, ref bool Cancel)
        {
            TalnoliaTemplate.Saved = true;
        }

        /// <summary>
        /// Left empty; new documents need no template handling here.
        /// </summary>
        private void OnDocumentNew(Microsoft.Office.Interop.Word.Document pDocument)
        {
        }

        private void OnDocumentOpen(Microsoft.Office.Interop.Word.Document pDocument)
        {
            try
            {
                // When at least one document is open, the default template's Saved flag is set
                // back to the stored DefaultTemplateStatus before the Talnolia template is marked
                // saved.
                if (WordApplication.Documents.Count > 0)
                {
                    DefaultTemplate.Saved = DefaultTemplateStatus;
                }
                TalnoliaTemplate.Saved = true;
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
                _DisplayError(exception.Message);
            }
        }

        private void OnQuit()
        {
        }
        #endregion

        #region Definitions
        private const int _CONST_MAXSIZE_OF_DOCUMENTS = 8; 
        private string _CurrentWorkingFile = "";
        /// <summary>
        /// Its Saved flag is overwritten in OnDocumentOpen and the COM reference is released in
        /// OnDisconnection.
        /// </summary>
        private Microsoft.Office.Interop.Word.Template DefaultTemplate;
        public CDictionaryProfile objDP;
        /// <summary>
        /// Created on first use by CreateDNTClass and then used to add do-not-translate entries.
        /// </summary>
        CDictionaryDNT objDNT;
        CDictionaryDrafts objDraft;
        /// <summary>
        /// The value copied into DefaultTemplate.Saved each time a document opens.
        /// </summary>
        private bool DefaultTemplateStatus;
        /// <summary>
        /// Created together with the instance; OnDisconnection only turns off EnableRaisingEvents
        /// and does not dispose it.
        /// </summary>
        private System.IO.FileSystemWatcher _FileWatcher = new System.IO.FileSystemWatcher();
        /// <summary>
        /// SaveHash is called on it during disconnection, but only for registered users.
        /// </summary>
        private SelectedTextJobs _SelectedTextJob;
        /// <summary>
        /// If it is still running at disconnection, it is killed and closed.
        /// </summary>
        private System.Diagnostics.Process _lProcess;
        private Microsoft.Office.Interop.Word.AddIn TemplateAddin;
        /// <summary>
        /// Its Saved flag is forced to true both when a document opens and before a document
        /// closes.
        /// </summary>
        private Microsoft.Office.Interop.Word.Template TalnoliaTemplate;
        /// <summary>
        /// Set in OnConnection and read by every click handler; OnDisconnection releases it and
        /// sets it to null.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application WordApplication;
        private object WordAddinModule;
        /// <summary>
        /// UnInitialise is called on it during disconnection, before the field is cleared.
        /// </summary>
        private TalnoliaWord _TransWord;
        private bool _IsHelpRunning = false;
        /// <summary>
        /// Overwritten at the start of each click handler with the current Word document; the last
        /// value held is released as a COM object at disconnection.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document _ActiveDocument;
        /// <summary>
        /// Supplies the email address, the corporate and pro flags, the Word translation switch and
        /// the maximum word count used by the click handlers.
        /// </summary>
        private CTransClientUser _TransClientUser;
        private CTransLanguagePair _TransLanguage;
        private CTransXMLPacker _Packer;
        /// <summary>
        /// Looks up the localized message and caption texts by resource key.
        /// </summary>
        private CTransLocalization _TransLocalisation;
        private string _DirectoryName;
        private string _ResponseFilePath;
        private string _RequestFilePath;
        private string _UserEMailAddress;
        /// <summary>
        /// Null means "not loaded yet"; _BtnDNTInAnyDocument_Click loads document properties only
        /// while this is null.
        /// </summary>
        private string _DocumentSpecificSourceLanguage =  null;
        private string _DocumentSpecificTargetLanguage;
        private bool _DocumentSpecificFormality;
        private string _DocumentSpecificDictionaryProfile;
        private bool _DocumentSpecificMultiModeTranslation;
        private bool TalnoliaTemplateExists;
        /// <summary>
        /// Controls whether OnDisconnection saves the selected-text hash.
        /// </summary>
        private bool RegisteredUser;
        private bool OutlookCommandBars;
        private bool WordCommandBars;
        private CommandBarPopup TalnoliaWordMenu;
        private CommandBarPopup TalnoliaWordDummyMenu;
        #region TalnoliaWordMenu Commands
        private CommandBarPopup _PopDoNotTranslate;

        private CommandBarButton _MnuBtnDNTThisInstance;
        private string _MnuBtnDNTThisInstanceTag;

        private CommandBarButton _MnuBtnDNTInAnyDocument;
        private string _MnuBtnDNTInAnyDocumentTag;

        private CommandBarButton _MnuBtnHightlight;
        private string _MnuBtnHightlightTag;

        private CommandBarButton _MnuBtnRemove;
        private string _MnuBtnRemoveTag;
        
            
        private CommandBarPopup _PopTranslate;
        private CommandBarButton _MnuBtnTranslateText;
        private string _MnuBtnTranslateTextTag;

        private CommandBarButton _MnuBtnTranslateDocument;
        private string _MnuBtnTranslateDocumentTag;

        private CommandBarPopup _PopDictionary;
        private CommandBarButton _MnuBtnAddTextToDictionary;
        private string _MnuBtnAddTextToDictionaryTag;

        private CommandBarPopup _PopTools;

        private CommandBarButton _MnuBtnLoadFromCustomDictionary;
        private string _MnuBtnLoadFromCustomDictionaryTag;

        private CommandBarButton _MnuBtnDetectLanguage;
        private string _MnuBtnDetectLanguageTag;

        private CommandBarButton _MnuBtnProperties;
        private string _MnuBtnPropertiesTag;


        private CommandBarPopup _PopViewToolBar;

        private CommandBarButton _MnuBtnEnableDetectLanguage;
        private string _MnuBtnEnableDetectLanguageTag;

        private CommandBarButton _MnuBtnEnableCustomDictionary;
        private string _MnuBtnEnableCustomDictionaryTag;

        private CommandBarButton _MnuBtnHelp;
        private string _MnuBtnHelpTag;

        private CommandBarButton _MnuBtnAbout;
        private string _MnuBtnAboutTag;

        #endregion;

        #region TalnoliaWordToolbar Commands
        private CommandBar TalnoliaWordToolbar;
        private CommandBarButton _BtnDNTThisInstance;
        private string _BtnDNTThisInstanceTag;

        private CommandBarButton _BtnDNTInAnyDocument;
        private string _BtnDNTInAnyDocumentTag;

        private CommandBarButton _BtnHightlight;
        private string _BtnHightlightTag;


        private CommandBarButton _BtnRemove;
        private string _BtnRemoveTag;


        private CommandBarButton _BtnTranslateText;
        private string _BtnTranslateTextTag;

        private CommandBarButton _BtnTranslateDocument;
        private string _BtnTranslateDocumentTag;
            
        private CommandBarButton _BtnAddTextToDictionary;
        private string _BtnAddTextToDictionaryTag;

        private CommandBarButton _BtnLoadFromCustomDictionary;
        private string _BtnLoadFromCustomDictionaryTag;

        private CommandBarButton _BtnDetectLanguage;
        private string _BtnDetectLanguageTag;

        private CommandBarButton _BtnProperties;
        private string _BtnPropertiesTag;

        private CommandBarButton _BtnHelp;
        private string _BtnHelpTag;
        #endregion


        private CommandBarPopup TalnoliaOutlookMenu;
        private CommandBarPopup TalnoliaOutlookDummyMenu;

        #region TalnoliaOutlookMenu Commands
        private CommandBarPopup _DonotTranslateComposerMenuBarCommandBarPopup;
        private CommandBarButton _DonotTranslateThisInstanceComposerMenuBarCommandBarButton;
        private CommandBarButton _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton;
        private CommandBarButton _HightLightDntThisInstanceComposerMenuBarCommandBarButton;
        private CommandBarButton _RemoveDntThisInstanceComposerMenuBarCommandBarButton;
        private CommandBarButton _TranslateComposerMenuBarCommandBarButton;
        private CommandBarButton _SetLanguageForRecipientComposerMenuBarCommandBarButton;
        private CommandBarPopup _DictionaryComposerMenuBarCommandBarPopup;
        private CommandBarButton _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton;
        private CommandBarPopup _ToolsComposerMenuBarCommandBarPopup;
        private CommandBarButton _CustomDictionaryComposerMenuBarCommandBarButton;
        private CommandBarButton _PropertiesComposerMenuBarCommandBarButton;
        private CommandBarPopup _ViewToolBarComposerMenuBarCommandBarPopup;
        private CommandBarButton _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton;
        private CommandBarButton _HelpComposerMenuBarCommandBarButton;
        private CommandBarButton _AboutTalnoliaComposerMenuBarCommandBarButton;
        private CommandBarButton _GettingStartedContactMenuCommandBarButton;   
        #endregion

        private CommandBar TalnoliaOutlookToolbar;
        #region TalnoliaOutlookToolbar Commands
        private CommandBarButton _DonotTranslateThisInstanceComposerToolBarCommandBarButton;
        private CommandBarButton _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton;
        private CommandBarButton _HightLightDntThisInstanceComposerToolBarCommandBarButton;
        private CommandBarButton _RemoveDntThisInstanceComposerToolBarCommandBarButton;
        private CommandBarButton _TranslateComposerToolBarCommandBarButton;
        private CommandBarButton _SetLanguageForRecipientComposerToolBarCommandBarButton;
        private CommandBarButton _AddSelectedTextToDictionaryComposerToolBarCommandBarButton;
        private CommandBarButton _CustomDictionaryComposerToolBarCommandBarButton;
        private CommandBarButton _PropertiesComposerToolBarCommandBarButton;
        private CommandBarButton _HelpComposerToolBarCommandBarButton;
        #endregion
            
        private int _FaceIDDNTSelectedText = 534;
        private int _FaceIDHighlight = 240;
        private int _FaceIDDeHighlightDNT = 241;
        private int _FaceIDRemoveDNT = 232;
        private int _FaceIDDNTAnyDocument = 533;
        private int _FaceIDTranslateSelText = 10;
        private int _FaceIDTranslateDocument = 159;
        private int _FaceIDAddSelTxtToDict = 2310;
        private int _FaceIDCustomDictionary = 1838;
        private int _FaceIDDetectLanguage = 329;
        private int _FaceIDProperty = 2037;
        private int _FaceIDHelp = 984;
        private int _FaceIDAbout = 1954;
        private int _FaceIDSetLanguageForRecipient = 682;
        /// <summary>
        /// Holds the same value, 984, as _FaceIDHelp.
        /// </summary>
        private int _FaceIDGettingStarted = 984;
        /// <summary>
        /// This and the next two flags record that the lazily built dictionary objects were
        /// created; each is set only after its constructor has succeeded.
        /// </summary>
        private bool _DraftsCreated;
        private bool _DPCreated;
        private bool _DNTCreated;
        private CTransUserRegistry _TransReg;
        private string CONST_TRANSLATED_FLAG = "Trans_Translated";
        #endregion
    }
}
