/*
 * Builds and runs the command menu and toolbar for one Outlook explorer window. CreateMenuToolbar
 * adds every control through CTransInspectorMenu's shared helpers and wires each one to a click
 * handler of this class. SetVisibility then decides which controls show, from the user's state and
 * the kind of folder displayed. It runs again on folder switches, on the add-in's service switch
 * and on activation notices. The constructor subscribes to two static add-in events, so
 * Uninitialize must be called when the explorer closes, to unsubscribe and delete the menu and
 * toolbar.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Exception = System.Exception;

namespace Talnolia.TransClient.Addin.Outlook
{
    using MSOutlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// The main window's "Talnolia" menu (before Help) and "Talnolia Outlook Toolbar": translate
    /// the selected mails, show the selected translated mail's other views (Filter), set the
    /// language of the selected contacts and lists, the dictionary, properties, activation,
    /// delegates and help. Translate and Filter belong to mail folders, Set Language to contact
    /// folders (FolderSwitch); with the service off or for a user who may not translate only
    /// Properties, activation, delegates and help stay.
    /// </summary>
    public class CTransExplorerMenu
    {
        /// <summary>
        /// The explorer whose command bars carry the menu and toolbar, and whose folder and
        /// selection the handlers read.
        /// </summary>
        private CExplorer _Explorer;
        /// <summary>
        /// Deleting this popup in Uninitialize removes every menu button inside it.
        /// </summary>
        private Office.CommandBarPopup _TalnoliaMenu;
        private Office.CommandBar _QualaVel;

        /// <summary>
        /// Menu controls kept so their visibility or enabled state can change later. Controls not
        /// kept, such as Help and About, always stay visible.
        /// </summary>
        private Office.CommandBarButton _TranslateMenuCommandBarButton;
        private Office.CommandBarButton _FilterMenuCommandBarButton;
        private Office.CommandBarButton _SetLanguageMenuCommandBarButton;
        private Office.CommandBarPopup _DictionaryMenuCommandBarPopup;
        private Office.CommandBarButton _PropertiesMenuCommandBarButton;
        private Office.CommandBarButton _ActivateMenuCommandBarButton;
        private Office.CommandBarButton _DelegateMenuCommandBarButton;

        /// <summary>
        /// Toolbar copies of the same commands, which SetVisibility and the Filter methods keep in
        /// step with the menu copies.
        /// </summary>
        private Office.CommandBarButton _TranslateToolbarCommandBarButton;
        private Office.CommandBarButton _FilterToolbarCommandBarButton;
        private Office.CommandBarButton _SetLanguageToolbarCommandBarButton;
        private Office.CommandBarButton _PropertiesToolbarCommandBarButton;
        private Office.CommandBarButton _HelpToolbarCommandBarButton;

        public CTransExplorerMenu(CExplorer Explorer)
        {
            _Explorer = Explorer;
            // The static events hold a reference to this instance until Uninitialize removes the
            // handlers, so a menu that is never uninitialized keeps receiving them.
            CTransOutlookAddin.UseTalnoliaServiceSwitch += new CTransOutlookAddin.UseTalnoliaServiceSwitchHandler(UseTalnoliaServiceSwitch);
            CTransOutlookAddin.ActivationNotification += new CTransOutlookAddin.ActivationChangedHandler(ProductActivated);
        }

        private CTransClientUser TransClientUser
        {
            // Read on each use, so the handlers always see the add-in's current user object.
            get { return Connect.Addin.TransClientUser; }
        }

        public void CreateMenuToolbar()
        {
            try
            {
                _TalnoliaMenu = CTransInspectorMenu.AddTalnoliaMenu(_Explorer.CommandBars);
                Office.CommandBarControls tMenu = _TalnoliaMenu.Controls;
                // Menu and toolbar buttons of the same command get the same click handler, so both
                // entries act alike. The menu buttons pass false to the helper, the toolbar
                // buttons pass true.
                _TranslateMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_TRANSLATE", "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG",
                    CTransInspectorMenu.FACEID_TRANSLATE, false, Translate_Click);
                _FilterMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_FILTER", "TALNOLIA_MENUBAR_CBB_FILTER_TAG",
                    CTransInspectorMenu.FACEID_FILTER, false, Filter_Click);
                _SetLanguageMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_SETLANGUAGE", "TALNOLIA_MENUBAR_CBB_SETLANGUAGE_TAG",
                    CTransInspectorMenu.FACEID_SETLANGUAGE, false, SetLanguage_Click);
                // The Dictionary popup groups the Dictionary Manager and custom-dictionary
                // commands, so hiding it hides both.
                _DictionaryMenuCommandBarPopup = CTransInspectorMenu.AddPopup(tMenu, "CBP_DICTIONARY_CAPTION", "TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG");
                CTransInspectorMenu.AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_DICTIONARYMANAGER", "TALNOLIA_MENUBAR_CBB_DICTIONARYMANAGER_TAG",
                    CTransInspectorMenu.FACEID_DICTIONARYMANAGER, false, DictionaryManager_Click);
                CTransInspectorMenu.AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY", "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG",
                    CTransInspectorMenu.FACEID_CUSTOMDICTIONARY, false, CustomDictionary_Click);
                _PropertiesMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_PROPERTIES", "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG",
                    CTransInspectorMenu.FACEID_PROPERTIES, false, Properties_Click);
                // BeginGroup draws a separator before Properties, and later before Help.
                _PropertiesMenuCommandBarButton.BeginGroup = true;
                _ActivateMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_ACTIVATE", "TALNOLIA_MENUBAR_CBB_ACTIVATE_TAG", 0, false, Activate_Click);
                _DelegateMenuCommandBarButton = CTransInspectorMenu.AddButton(tMenu, "CBB_DELEGATE", "TALNOLIA_MENUBAR_CBB_DELEGATE_TAG", 0, false, Delegate_Click);
                Office.CommandBarButton tHelp = CTransInspectorMenu.AddButton(tMenu, "CBB_HELP", "TALNOLIA_MENUBAR_CBB_HELP_TAG", CTransInspectorMenu.FACEID_HELP, false, Help_Click);
                tHelp.BeginGroup = true;
                CTransInspectorMenu.AddButton(tMenu, "CBB_GETTING_STARTED", "TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG", CTransInspectorMenu.FACEID_HELP, false, GettingStarted_Click);
                CTransInspectorMenu.AddButton(tMenu, "CBB_ABOUT", "TALNOLIA_MENUBAR_CBB_ABOUT_TAG", CTransInspectorMenu.FACEID_ABOUT, false, About_Click);

                _QualaVel = CTransInspectorMenu.AddTalnoliaToolbar(_Explorer.CommandBars);
                Office.CommandBarControls tBar = _QualaVel.Controls;
                _TranslateToolbarCommandBarButton = CTransInspectorMenu.AddButton(tBar, "CBB_TRANSLATE", "QUALAVEL_CBB_TRANSLATE_TAG", CTransInspectorMenu.FACEID_TRANSLATE, true, Translate_Click);
                _FilterToolbarCommandBarButton = CTransInspectorMenu.AddButton(tBar, "CBB_FILTER", "QUALAVEL_CBB_FILTER_TAG", CTransInspectorMenu.FACEID_FILTER, true, Filter_Click);
                _SetLanguageToolbarCommandBarButton = CTransInspectorMenu.AddButton(tBar, "CBB_SETLANGUAGE", "QUALAVEL_CBB_SETLANGUAGE_TAG", CTransInspectorMenu.FACEID_SETLANGUAGE, true, SetLanguage_Click);
                _PropertiesToolbarCommandBarButton = CTransInspectorMenu.AddButton(tBar, "CBB_PROPERTIES", "QUALAVEL_CBB_PROPERTIES_TAG", CTransInspectorMenu.FACEID_PROPERTIES, true, Properties_Click);
                _PropertiesToolbarCommandBarButton.BeginGroup = true;
                _HelpToolbarCommandBarButton = CTransInspectorMenu.AddButton(tBar, "CBB_HELP", "QUALAVEL_CBB_HELP_TAG", CTransInspectorMenu.FACEID_HELP, true, Help_Click);

                // Filter starts disabled and is enabled only through FilterEnable. Visibility is
                // set last, once every button it touches exists.
                FilterDisable();
                SetVisibility();
            }
            catch (Exception ex)
            {
                // A failure part way through is only logged, so the menu may hold only some of its
                // buttons. The null checks in FilterEnable and FilterDisable let them run even
                // then.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Shows the commands of the current folder's kind, for a user who may translate with the
        /// service on; otherwise only Properties, activation, delegates and help.
        /// </summary>
        private void SetVisibility()
        {
            // Example: a valid user with the service on, viewing a contacts folder, gets tOn and
            // tContacts both true. Set Language and the Dictionary popup show, while Translate and
            // Filter are hidden. With the service off, all four are hidden.
            bool tOn = TransClientUser.IsValidUser && TransClientUser.UseTranslationServiceForOutlook;
            bool tContacts = false;
            try
            {
                // If the folder or its item type cannot be read, tContacts stays false and the
                // mail commands are chosen.
                tContacts = _Explorer.CurrentFolder.NETFolder.DefaultItemType == MSOutlook.OlItemType.olContactItem;
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
            // Properties, Activate and Help are never hidden here.
            _TranslateMenuCommandBarButton.Visible = _TranslateToolbarCommandBarButton.Visible = tOn && !tContacts;
            _FilterMenuCommandBarButton.Visible = _FilterToolbarCommandBarButton.Visible = tOn && !tContacts;
            _SetLanguageMenuCommandBarButton.Visible = _SetLanguageToolbarCommandBarButton.Visible = tOn && tContacts;
            _DictionaryMenuCommandBarPopup.Visible = tOn;
            // Delegates follow activation only, independent of the service switch and the folder.
            _DelegateMenuCommandBarButton.Visible = TransClientUser.IsActivatedUser;
        }

        public void FolderSwitch()
        {
            try
            {
                // Disabling Filter on every switch means it starts disabled in each folder shown.
                FilterDisable();
                SetVisibility();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        public void FilterEnable()
        {
            // The null checks allow calls before CreateMenuToolbar has created the buttons, or
            // after it failed part way.
            if (_FilterMenuCommandBarButton != null)
            {
                _FilterMenuCommandBarButton.Enabled = true;
            }
            if (_FilterToolbarCommandBarButton != null)
            {
                _FilterToolbarCommandBarButton.Enabled = true;
            }
        }

        public void FilterDisable()
        {
            if (_FilterMenuCommandBarButton != null)
            {
                _FilterMenuCommandBarButton.Enabled = false;
            }
            if (_FilterToolbarCommandBarButton != null)
            {
                _FilterToolbarCommandBarButton.Enabled = false;
            }
        }

        private void UseTalnoliaServiceSwitch(bool pUseTalnoliaService)
        {
            // The exception is logged here, so it cannot stop the static event from reaching its
            // other subscribers.
            try
            {
                SetVisibility();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void ProductActivated(EProductType pProductType)
        {
            // Reuses the switch handler, so an activation change recomputes visibility, including
            // the Delegate entry, under the same logging.
            UseTalnoliaServiceSwitch(TransClientUser.UseTranslationServiceForOutlook);
        }

        public void Uninitialize()
        {
            try
            {
                // Handlers are removed first, so no visibility update runs on controls that are
                // being deleted.
                CTransOutlookAddin.UseTalnoliaServiceSwitch -= new CTransOutlookAddin.UseTalnoliaServiceSwitchHandler(UseTalnoliaServiceSwitch);
                CTransOutlookAddin.ActivationNotification -= new CTransOutlookAddin.ActivationChangedHandler(ProductActivated);
                if (_TalnoliaMenu != null)
                {
                    _TalnoliaMenu.Delete(true);
                    _TalnoliaMenu = null;
                }
                if (_QualaVel != null)
                {
                    _QualaVel.Delete();
                    _QualaVel = null;
                }
                _Explorer = null;
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        #region Click handlers

        /// <summary>
        /// A Corporate user with the service off may not translate (as in the mail windows).
        /// </summary>
        private bool ServiceBlocked()
        {
            // Only Corporate users are stopped here. For other users, SetVisibility hides these
            // commands while the service is off.
            if (TransClientUser.IsCorpUser && !TransClientUser.UseTranslationServiceForOutlook)
            {
                MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_OUTLOOK_TALNOLIA_SERVICE_STATUS_FOR_USER"),
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // True tells the caller to return at once, after the message has been shown.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every item selected now (the explorer keeps its own selection only while the first
        /// selected item stays the same).
        /// </summary>
        private CSelection CurrentSelection()
        {
            // Builds a new CSelection on each call. The caller owns it and must call Uninitialize
            // on it.
            return new CSelection((MSOutlook.Selection)_Explorer.GetProperty("Selection"), _Explorer);
        }

        /// <summary>
        /// The selected mails go to the translate dialog, which checks them against the user's
        /// limits and sends one request per mail.
        /// </summary>
        private void Translate_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (ServiceBlocked())
                {
                    return;
                }
                CSelection tSelection = CurrentSelection();
                if (tSelection.Count > 0)
                {
                    CTransExplorerTranslate tTranslate = new CTransExplorerTranslate(TransClientUser, tSelection);
                    tTranslate.ShowDialog();
                    // ShowDialog does not dispose a modal form, so the form is disposed explicitly
                    // after it closes.
                    tTranslate.Dispose();
                }
                // Runs whether or not anything was selected, releasing the selection built for
                // this click.
                tSelection.Uninitialize();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Shows the next view (translation, original, other languages) of the selected translated mail.
        /// </summary>
        private void Filter_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // Uses the explorer's own Selection rather than a fresh one, and acts only on the
                // first item. Anything that is not a CMailItem with a TransFilter is ignored.
                CSelection tSelection = _Explorer.Selection;
                if (tSelection != null && tSelection.Count > 0 && tSelection[0] is CMailItem && ((CMailItem)tSelection[0]).TransFilter != null)
                {
                    ((CMailItem)tSelection[0]).TransFilter.ShowFilterStates();
                }
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void SetLanguage_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (ServiceBlocked())
                {
                    return;
                }
                CSelection tSelection = CurrentSelection();
                if (tSelection.Count > 0)
                {
                    // The user is copied into a local so it can be passed by ref. If the dialog
                    // reassigns it, only tUser changes, not the add-in's TransClientUser.
                    CTransClientUser tUser = TransClientUser;
                    CTransSetLanguageForMultipleContacts tSetLanguage = new CTransSetLanguageForMultipleContacts(tSelection, ref tUser);
                    tSetLanguage.ShowDialog();
                    tSetLanguage.Dispose();
                }
                tSelection.Uninitialize();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void DictionaryManager_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                CTransInspectorMenu.StartDictionaryManager();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void CustomDictionary_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                LoadFromCustomDictionary tCustomDictionary = new LoadFromCustomDictionary(TransClientUser);
                tCustomDictionary.ShowDialog();
                tCustomDictionary.Dispose();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// A change of the service switch is passed to every window, as from the mail windows.
        /// </summary>
        private void Properties_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // The switch is read before the dialog. Example: turning the service from on to
                // off and pressing OK calls UseTalnoliaService(false). Pressing OK without a
                // change, or pressing Cancel, broadcasts nothing.
                bool tUseTranslationService = TransClientUser.UseTranslationServiceForOutlook;
                CTransProperties tProperties = new CTransProperties(true, TransClientUser, null);
                if (tProperties.ShowDialog() == DialogResult.OK && tUseTranslationService != TransClientUser.UseTranslationServiceForOutlook)
                {
                    CTransOutlookAddin.UseTalnoliaService(TransClientUser.UseTranslationServiceForOutlook);
                }
                tProperties.Dispose();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void Activate_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // As in SetLanguage_Click, the ref argument is a local copy of the user.
                CTransClientUser tUser = TransClientUser;
                CTransActivate tActivate = new CTransActivate(ref tUser);
                tActivate.ShowDialog();
                tActivate.Dispose();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void Delegate_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // The same local-copy pattern as Activate, so a reassignment inside the dialog
                // does not reach TransClientUser.
                CTransClientUser tUser = TransClientUser;
                CTransDelegate tDelegate = new CTransDelegate(ref tUser);
                tDelegate.ShowDialog();
                tDelegate.Dispose();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void Help_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // The same fixed help topic opens from every folder.
                CTransOutlookUtils.ShowHelp("Translate_from_Read-only_window.htm");
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void GettingStarted_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // Starts IExplore.exe with the getting-started address from the configuration for
                // EProductType.enumEntProd.
                Process.Start("IExplore.exe", new CTransConfig(EProductType.enumEntProd).GettingStartedURL);
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        private void About_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                CTransClientUser tUser = TransClientUser;
                // The About box receives the user's email address and activation code, the version
                // text from the resources and the user's localisation language.
                Talnolia.TransClient.Activation.AboutTalnolia tAbout = new Talnolia.TransClient.Activation.AboutTalnolia(tUser.EmailAddress, tUser.ActivationCode,
                    CTransOutlookUtils.GetResourceString("CBB_ABOUT_US_VERSION"), tUser.LocalisationLanguageId);
                tAbout.ShowDialog();
            }
            catch (Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        #endregion
    }
}
