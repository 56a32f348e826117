using System;
using System.Diagnostics;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Word
{
    /// <summary>
    /// The start and end of the add-in, which none of its versions holds in full: OnStartupComplete
    /// sets up what the handlers read (user, localisation, language pairs, packer, job table, request
    /// and response folders, templates), builds the menus and toolbars and wires their buttons and
    /// Word's events to the handlers; OnBeginShutdown (from the older version of this class) and the
    /// Remove*Events that it calls take them down again.
    /// </summary>
    public partial class Connect : IDTExtensibility2
    {
        private Talnolia.TransClient.TCC.TalnoliaWS.CTransWebService _TransWebService = null;
        // The translation check and its review have handlers but no button in any version; they
        // get one each in the Translate popup.
        private CommandBarButton _MnuBtnTranslationCheck;
        private CommandBarButton _MnuBtnReview;

        /// <summary>
        /// Host start (or forwarded from OnConnection on a late load): everything is set up for the
        /// current user (HKCU\Software\Talnolia@EMailAddress). Failures are logged, never passed to
        /// the host.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                _TransClientUser = new CTransClientUser();
                _UserEMailAddress = _TransClientUser.EmailAddress;
                // The job table is saved, and the window state refreshed, only for an activated user.
                RegisteredUser = _TransClientUser.IsActivatedUser;

                _TransLocalisation = new CTransLocalization();
                _TransLocalisation.SetLocalizationLanguage(_TransClientUser.LocalisationLanguageId);
                _TransLocalisation.LoadResourceStrings("Talnolia.TransClient.Addin.Word.StringResource");
                _TransLanguage = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
                _Packer = new CTransXMLPacker();
                _TransReg = new CTransUserRegistry(_UserEMailAddress);
                _TransWord = new TalnoliaWord(WordApplication);
                _TransWord.SetLocal(_TransLocalisation);

                // Requests go to the folder TCC reads, responses come back in the one it writes.
                _RequestFilePath = _GetRequestFilePath();
                _ResponseFilePath = _GetResponseFilePath();
                Directory.CreateDirectory(_RequestFilePath);
                Directory.CreateDirectory(_ResponseFilePath);
                _SelectedTextJob = new SelectedTextJobs(_UserEMailAddress);
                // The watcher's path is given with the system's separator (MONO_IOMAP maps file names, not the
                // folder a watcher is set on).
                _FileWatcher.Path = _ResponseFilePath.Replace('\\', Path.DirectorySeparatorChar);
                _FileWatcher.Filter = "*.xml";
                _FileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                _FileWatcher.Changed += new FileSystemEventHandler(_FileWatcher_OnChange);
                // A response is handled on the thread Word started the add-in on, where its dialogs and
                // documents live (a watcher raises its events on a thread of its own).
                System.Windows.Forms.Control wordThread = new System.Windows.Forms.Control();
                wordThread.CreateControl();
                _FileWatcher.SynchronizingObject = wordThread;

                // The Normal template's state is read before the bars change it; the bars are
                // made in the add-in's context.
                DefaultTemplate = WordApplication.NormalTemplate;
                DefaultTemplateStatus = DefaultTemplate.Saved;
                TalnoliaTemplate = DefaultTemplate;
                SetCustomizationContext(true);

                // The menu first: the toolbar sets the state of the menu's View Toolbar items.
                AddWordMenu();
                _AddTranslationCheckMenuItems();
                AddWordToolbar();
                WordCommandBars = true;
                AddOutlookMenu();
                AddOutlookToolbar();
                OutlookCommandBars = true;
                AddWordMenuToolbarEvents();
                AddOutlookMenuToolbarEvents();

                WordApplication.WindowActivate += WordApplication_WindowActivate;
                WordApplication.WindowDeactivate += WordApplication_WindowDeactivate;
                WordApplication.DocumentOpen += OnDocumentOpen;
                WordApplication.DocumentBeforeClose += OnDocumentBeforeClose;
                WordApplication.NewDocument += OnDocumentNew;
                ((ApplicationEvents4_Event)WordApplication).Quit += OnQuit;

                // Jobs finished while Word was closed: their files are removed and their results shown.
                if (RegisteredUser)
                {
                    _CleanUp();
                    _DeleteNow();
                    _ProcessJobs();
                }
                SetCustomizationContext(false);
            }
            catch (Exception exception)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exception);
            }
            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// Host end (or forwarded from OnDisconnection): the events are taken off, the bars are
        /// deleted by their names and tags, and the template is marked saved.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {
            CTransTrace.WriteLine(this, "Function entry");
            object missing = System.Type.Missing;

            WordApplication.CustomizationContext = TalnoliaTemplate;

            RemoveWordMenuToolbarEvents();
            RemoveOutlookMenuToolbarEvents();

            if (TalnoliaWordToolbar != null)
            {
                TalnoliaWordToolbar.Delete();
                TalnoliaWordToolbar = null;
            }
            if (TalnoliaOutlookToolbar != null)
            {
                TalnoliaOutlookToolbar.Delete();
                TalnoliaOutlookToolbar = null;
            }

            if (TalnoliaWordMenu != null || TalnoliaOutlookMenu != null)
            {
                CommandBar cb = WordApplication.CommandBars["Menu Bar"];
                if (cb.Name == "Menu Bar")
                {
                    foreach (string tag in new string[] { "Talnolia Word Menu", "Talnolia Word dummy menu", "Talnolia Outlook Menu", "Talnolia Outlook dummy menu" })
                    {
                        CommandBarControl cm = cb.FindControl(missing, missing, tag, missing, missing);
                        if (cm != null)
                        {
                            cm.Delete(false);
                            TalnoliaWord._ReleaseComObject(cm);
                        }
                    }
                }
                TalnoliaWordMenu = null;
                TalnoliaOutlookMenu = null;
            }
            if (TalnoliaTemplate != null)
            {
                TalnoliaTemplate.Saved = true;
            }
            TalnoliaTemplate = null;
            TemplateAddin = null;
            WordApplication.CustomizationContext = DefaultTemplate;

            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// The Translation Check and Review items of the Translate popup.
        /// </summary>
        private void _AddTranslationCheckMenuItems()
        {
            if (_PopTranslate != null)
            {
                _MnuBtnTranslationCheck = _TransWord._AddCommandBarWordButton(_PopTranslate,
                                                _TransLocalisation.GetResourceString("CBB_TRANSLATIONCHECK_CAPTION"),
                                                true,
                                                _TransLocalisation.GetResourceString("CBB_TRANSLATIONCHECK_CAPTION"),
                                                0);
                _MnuBtnReview = _TransWord._AddCommandBarWordButton(_PopTranslate,
                                                _TransLocalisation.GetResourceString("CBB_REVIEW_CAPTION"),
                                                false,
                                                _TransLocalisation.GetResourceString("CBB_REVIEW_CAPTION"),
                                                0);
            }
        }

        /// <summary>
        /// Wires each button of the Word menu and toolbar to its handler (the View Toolbar items to
        /// the show/hide handlers).
        /// </summary>
        private void AddWordMenuToolbarEvents()
        {
            _WordMenuToolbarEvents(true);
        }

        private void RemoveWordMenuToolbarEvents()
        {
            _WordMenuToolbarEvents(false);
        }

        private void _WordMenuToolbarEvents(bool pAdd)
        {
            _Wire(pAdd, _BtnDNTThisInstance_Click, _MnuBtnDNTThisInstance, _BtnDNTThisInstance);
            _Wire(pAdd, _MnuBtnHightlight_Click, _MnuBtnHightlight, _BtnHightlight);
            _Wire(pAdd, _MnuBtnRemove_Click, _MnuBtnRemove, _BtnRemove);
            _Wire(pAdd, _BtnDNTInAnyDocument_Click, _MnuBtnDNTInAnyDocument, _BtnDNTInAnyDocument);
            _Wire(pAdd, _BtnTranslateText_Click, _MnuBtnTranslateText, _BtnTranslateText);
            _Wire(pAdd, _BtnTranslateDocument_Click, _MnuBtnTranslateDocument, _BtnTranslateDocument);
            _Wire(pAdd, _BtnTranslationCheck_Click, _MnuBtnTranslationCheck);
            _Wire(pAdd, _BtnReview_Click, _MnuBtnReview);
            _Wire(pAdd, _BtnAddSelectedTextToDictionary_Click, _MnuBtnAddTextToDictionary, _BtnAddTextToDictionary);
            _Wire(pAdd, _BtnCustomDictionary_Click, _MnuBtnLoadFromCustomDictionary, _BtnLoadFromCustomDictionary);
            _Wire(pAdd, _DetectLanguage_Click, _MnuBtnDetectLanguage, _BtnDetectLanguage);
            _Wire(pAdd, _BtnProperties_Click, _MnuBtnProperties, _BtnProperties);
            _Wire(pAdd, _BtnEnableCustomDictionary_Click, _MnuBtnEnableCustomDictionary);
            _Wire(pAdd, _BtnEnableDetectLanguage_Click, _MnuBtnEnableDetectLanguage);
            _Wire(pAdd, _BtnHelp_Click, _MnuBtnHelp, _BtnHelp);
            _Wire(pAdd, _BtnAbout_Click, _MnuBtnAbout);
        }

        /// <summary>
        /// Wires the do-not-translate buttons of the Outlook e-mail editor's menu and toolbar (this
        /// instance, highlight, remove); the Outlook add-in handles the others, each button once.
        /// </summary>
        private void AddOutlookMenuToolbarEvents()
        {
            _OutlookMenuToolbarEvents(true);
        }

        private void RemoveOutlookMenuToolbarEvents()
        {
            _OutlookMenuToolbarEvents(false);
        }

        private void _OutlookMenuToolbarEvents(bool pAdd)
        {
            _Wire(pAdd, _BtnDNTThisInstance_Click, _DonotTranslateThisInstanceComposerMenuBarCommandBarButton, _DonotTranslateThisInstanceComposerToolBarCommandBarButton);
            _Wire(pAdd, _MnuBtnHightlight_Click, _HightLightDntThisInstanceComposerMenuBarCommandBarButton, _HightLightDntThisInstanceComposerToolBarCommandBarButton);
            _Wire(pAdd, _MnuBtnRemove_Click, _RemoveDntThisInstanceComposerMenuBarCommandBarButton, _RemoveDntThisInstanceComposerToolBarCommandBarButton);
        }

        private static void _Wire(bool pAdd, _CommandBarButtonEvents_ClickEventHandler pHandler, params CommandBarButton[] pButtons)
        {
            foreach (CommandBarButton button in pButtons)
            {
                if (button == null)
                {
                    continue;
                }
                if (pAdd)
                {
                    button.Click += pHandler;
                }
                else
                {
                    button.Click -= pHandler;
                }
            }
        }
    }
}
