/*
 * Builds the Talnolia menu and toolbar on an Outlook inspector's command bars and wires each
 * button's Click to a handler for the kind of window that is open. Static helpers do the Office
 * work: AddTalnoliaMenu and AddTalnoliaToolbar delete any earlier copy, found by tag or name, and
 * then make a fresh one, and AddPopup, AddButton and AddViewToolbarButton fill it from
 * resource-string keys. The per-window Create methods store the controls they make in the class's
 * fields. The service-switch methods later show or hide controls through those fields, so each
 * toolbar builder calls the switch only after its fields are set. For a compose window that Word
 * edits, nothing is built: buttons already in Word's command bars are found by tag and joined to
 * handlers. Uninitialize deletes the menu and toolbar this class made.
 */
using System;
using System.Diagnostics;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Talnolia.TransClient.Common;
using Exception = System.Exception;

namespace Talnolia.TransClient.Addin.Outlook
{
    /// <summary>
    /// The building half of the inspector menu: the "Talnolia" menu before Help on the window's
    /// menu bar and the "Talnolia Outlook Toolbar", for a read window (Message), a compose window
    /// (Composer), a contact window (Contact), and the Word add-in's bars in a compose window that
    /// Word edits. Tags, captions and face ids are the Word add-in's for the same commands.
    /// </summary>
    public partial class CTransInspectorMenu
    {
        /// <summary>
        /// Set as both the popup's Tag and its DescriptionText. AddTalnoliaMenu searches for this
        /// tag to delete an earlier copy, and CreateWordTalnoliaMenuToolbar searches Word's menu
        /// bar for the same string, so the Word add-in's popup must carry exactly this tag.
        /// </summary>
        public const string CONST_MENU_TAG = "Talnolia Outlook Menu";
        /// <summary>
        /// Compared by exact string equality against every bar's Name, both when old toolbars are
        /// deleted and when Word's toolbar is looked up.
        /// </summary>
        public const string CONST_TOOLBAR_NAME = "Talnolia Outlook Toolbar";

        /// <summary>
        /// FaceId values given to the buttons as built-in Office icon numbers. Each one is passed
        /// for the same command on both the menu and the toolbar, so the two show the same picture.
        /// FACEID_HELP serves both Help and Getting Started.
        /// </summary>
        internal const int FACEID_DNT_THISINSTANCE = 534;
        internal const int FACEID_HIGHLIGHT = 240;
        internal const int FACEID_REMOVE_DNT = 232;
        internal const int FACEID_DNT_ANYDOCUMENT = 533;
        internal const int FACEID_TRANSLATE = 159;
        internal const int FACEID_ADDSELECTEDTEXTTODICTIONARY = 2310;
        internal const int FACEID_CUSTOMDICTIONARY = 1838;
        internal const int FACEID_DETECTLANGUAGE = 329;
        internal const int FACEID_PROPERTIES = 2037;
        internal const int FACEID_HELP = 984;
        internal const int FACEID_ABOUT = 1954;
        internal const int FACEID_SETLANGUAGE = 682;
        internal const int FACEID_FILTER = 1662;
        internal const int FACEID_DICTIONARYMANAGER = 264;
        internal const int FACEID_TRANSLATIONCHECK = 2;

        /// <summary>
        /// The Talnolia popup on a menu bar, before its Help menu (or at its end).
        /// </summary>
        internal static Office.CommandBarPopup AddTalnoliaMenu(Office.CommandBars pCommandBars)
        {
            // The bar is looked up by its name. Any COM failure here reaches the calling Create
            // method, whose catch logs it, and the menu is then not built.
            Office.CommandBar tMenuBar = pCommandBars["Menu Bar"];
            // FindControl matches by control type and tag. It finds a popup left on the bar by an
            // earlier build, so building twice for one window still leaves a single Talnolia menu.
            Office.CommandBarControl tOld = tMenuBar.FindControl(Office.MsoControlType.msoControlPopup, Type.Missing, CONST_MENU_TAG, Type.Missing, Type.Missing);
            if (tOld != null)
            {
                tOld.Delete(true);
            }
            // The bar's Help menu is found by id only, with no type or tag given.
            Office.CommandBarControl tHelp = tMenuBar.FindControl(Type.Missing, Office.CommandBars.CONST_HELP_MENU_ID, Type.Missing, Type.Missing, Type.Missing);
            // Help's Index becomes the Before argument, so the new popup takes Help's place and
            // Help moves one step right. For example, if Help is at index 7, the popup lands at 7
            // and Help moves to 8. When there is no Help menu, Type.Missing appends the popup at
            // the end.
            object tBefore = (tHelp == null) ? (object)Type.Missing : tHelp.Index;
            // The last argument, true, makes the popup temporary, so Office drops it when the
            // application closes rather than keeping it in the saved bar layout.
            Office.CommandBarPopup tMenu = (Office.CommandBarPopup)tMenuBar.Controls.Add(Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, tBefore, true);
            // The caption is read from the string table, so it follows the resource language. The
            // tag set below is what later searches rely on, not the caption.
            tMenu.Caption = CTransOutlookUtils.GetResourceString("CBP_TALNOLIA_CAPTION");
            tMenu.DescriptionText = CONST_MENU_TAG;
            tMenu.Tag = CONST_MENU_TAG;
            return tMenu;
        }

        /// <summary>
        /// The window's Talnolia toolbar, made anew and shown.
        /// </summary>
        internal static Office.CommandBar AddTalnoliaToolbar(Office.CommandBars pCommandBars)
        {
            // The loop checks every bar, so several leftover bars with the same name are all
            // deleted, not only the first one found.
            foreach (Office.CommandBar tBar in pCommandBars)
            {
                if (tBar.Name == CONST_TOOLBAR_NAME)
                {
                    tBar.Delete();
                }
            }
            // The arguments are the name, a place at the top, no menu-bar role (Type.Missing) and
            // Temporary set to true, so Office drops the bar when the application closes.
            Office.CommandBar tToolbar = pCommandBars.Add(CONST_TOOLBAR_NAME, Office.MsoBarPosition.msoBarTop, Type.Missing, true);
            // A bar made by CommandBars.Add starts hidden, so it is shown here. The caller then
            // fills it through its Controls collection.
            tToolbar.Visible = true;
            return tToolbar;
        }

        /// <summary>
        /// pCaptionKey is a complete resource key. This differs from AddButton's pKey, which gets
        /// suffixes added. The popup is temporary and appended at the end of pControls, so the
        /// order of calls sets the order on screen.
        /// </summary>
        internal static Office.CommandBarPopup AddPopup(Office.CommandBarControls pControls, string pCaptionKey, string pTag)
        {
            Office.CommandBarPopup tPopup = (Office.CommandBarPopup)pControls.Add(Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            tPopup.Caption = CTransOutlookUtils.GetResourceString(pCaptionKey);
            tPopup.Tag = pTag;
            return tPopup;
        }

        /// <summary>
        /// A button whose caption and tooltip are the string table's pKey_CAPTION and pKey_TOOLTIP;
        /// toolbar buttons show their caption beside the icon.
        /// </summary>
        internal static Office.CommandBarButton AddButton(Office.CommandBarControls pControls, string pKey, string pTag, int pFaceId,
            bool pToolbar, Office._CommandBarButtonEvents_ClickEventHandler pClick)
        {
            // The button is appended at the end and is temporary, so the order of the builders'
            // AddButton calls is the left-to-right or top-to-bottom order the user sees.
            Office.CommandBarButton tButton = (Office.CommandBarButton)pControls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            // Two keys are derived from one stem. For example, pKey "CBB_FILTER" reads
            // CBB_FILTER_CAPTION for the caption and CBB_FILTER_TOOLTIP for the tooltip.
            tButton.Caption = CTransOutlookUtils.GetResourceString(pKey + "_CAPTION");
            tButton.TooltipText = CTransOutlookUtils.GetResourceString(pKey + "_TOOLTIP");
            tButton.Tag = pTag;
            tButton.FaceId = pFaceId;
            // Menu entries keep Office's default style. Only toolbar buttons are switched to show
            // their caption as well as the icon.
            if (pToolbar)
            {
                tButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
            }
            // The handler is attached directly because the button was just made and cannot have a
            // subscription yet. Join, by contrast, detaches first because it works on existing
            // buttons.
            tButton.Click += pClick;
            return tButton;
        }

        /// <summary>
        /// A View Toolbar entry: pressed while the toolbar button it governs is shown.
        /// </summary>
        private static Office.CommandBarButton AddViewToolbarButton(Office.CommandBarControls pControls, string pKey, string pTag, bool pVisible,
            Office._CommandBarButtonEvents_ClickEventHandler pClick)
        {
            // Passes FaceId 0 and pToolbar false, so the entry is a plain menu item with the given
            // caption and tooltip.
            Office.CommandBarButton tButton = AddButton(pControls, pKey, pTag, 0, false, pClick);
            // The pressed state reflects the visibility flag only at build time. The click
            // handlers that change the flag must also change this state and the governed button's
            // Visible, or the two will disagree.
            tButton.State = pVisible ? Office.MsoButtonState.msoButtonDown : Office.MsoButtonState.msoButtonUp;
            return tButton;
        }

        /// <summary>
        /// Help, Getting Started and About at the end of a Talnolia menu.
        /// </summary>
        private void AddHelpButtons(Office.CommandBarControls pControls, Office._CommandBarButtonEvents_ClickEventHandler pHelp,
            Office._CommandBarButtonEvents_ClickEventHandler pGettingStarted, Office._CommandBarButtonEvents_ClickEventHandler pAbout)
        {
            // Stored in fields so that CreateWordTalnoliaMenuToolbar and other code can reach the
            // same three commands. Because they are added after every other item, they always end
            // the menu.
            _HelpMenuCommandBarButton = AddButton(pControls, "CBB_HELP", "TALNOLIA_MENUBAR_CBB_HELP_TAG", FACEID_HELP, false, pHelp);
            // BeginGroup draws a separator above Help, setting the three help entries apart from
            // the commands above.
            _HelpMenuCommandBarButton.BeginGroup = true;
            _GettingStartedMenuCommandBarButton = AddButton(pControls, "CBB_GETTING_STARTED", "TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG", FACEID_HELP, false, pGettingStarted);
            _AboutTalnoliaMenuCommandBarButton = AddButton(pControls, "CBB_ABOUT", "TALNOLIA_MENUBAR_CBB_ABOUT_TAG", FACEID_ABOUT, false, pAbout);
        }

        #region Read window

        /// <summary>
        /// Builds the read window's menu, whose items call the _Message handlers. The popups and
        /// buttons stored here are the ones UseTalnoliaServiceSwitch_Message hides when the service
        /// is off.
        /// </summary>
        private void CreateMessageTalnoliaMenu()
        {
            // A COM failure part way through leaves the controls already added in place. Fields
            // not reached keep their previous values.
            try
            {
                // Stored in _TalnoliaMenu so that Uninitialize can delete the whole menu, children
                // included, in one call.
                _TalnoliaMenu = AddTalnoliaMenu(_Inspector.CommandBars);
                Office.CommandBarControls tMenu = _TalnoliaMenu.Controls;
                _FilterMenuCommandBarButton = AddButton(tMenu, "CBB_FILTER", "TALNOLIA_MENUBAR_CBB_FILTER_TAG", FACEID_FILTER, false, FilterCommandBarButton_Message_Click);
                _TranslateMenuCommandBarButton = AddButton(tMenu, "CBB_TRANSLATE", "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG", FACEID_TRANSLATE, false, TranslateCommandBarButton_Message_Click);

                // Child buttons go into the popup's own Controls collection, so hiding the popup
                // also hides them.
                _DictionaryMenuCommandBarPopup = AddPopup(tMenu, "CBP_DICTIONARY_CAPTION", "TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG");
                _AddSelectedTextToDictionaryMenuCommandBarButton = AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_ADDSELECTEDTEXTTODICTIONARY",
                    "TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG", FACEID_ADDSELECTEDTEXTTODICTIONARY, false, AddSelectedTextToDictionaryCommandBarButton_Message_Click);
                // This button is not kept in a field. It is shown or hidden only together with its
                // popup.
                AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_DICTIONARYMANAGER", "TALNOLIA_MENUBAR_CBB_DICTIONARYMANAGER_TAG", FACEID_DICTIONARYMANAGER, false,
                    DictionaryManagerCommandBarButton_Message_Click);

                // The Tools popup is one of the controls the read window's service switch hides.
                _ToolsMenuCommandBarPopup = AddPopup(tMenu, "CBB_TOOLS_CAPTION", "TALNOLIA_MENUBAR_CBP_TOOLS_TAG");
                _CustomDictionaryMenuCommandBarButton = AddButton(_ToolsMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY", "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG",
                    FACEID_CUSTOMDICTIONARY, false, CustomDictionaryCommandBarButton_Message_Click);
                _DetectLanguageMenuCommandBarButton = AddButton(_ToolsMenuCommandBarPopup.Controls, "CBB_DETECTLANGUAGE", "TALNOLIA_MENUBAR_CBB_DETECTLANGUAGE_TAG",
                    FACEID_DETECTLANGUAGE, false, _DetectLanguageMenuCommandBarButton_Click);
                _PropertiesMenuCommandBarButton = AddButton(tMenu, "CBB_PROPERTIES", "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, false, PropertiesCommandBarButton_Message_Click);

                _ViewToolbarMenuCommandBarPopup = AddPopup(tMenu, "CBP_VIEWTOOLBAR_CAPTION", "TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG");
                // The View Toolbar entries start pressed from the same user flags that set the
                // toolbar buttons' Visible in CreateMessageQualaVel, so menu and toolbar begin in
                // step.
                _CustomDictionaryViewToolbarMenuCommandBarButton = AddViewToolbarButton(_ViewToolbarMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY",
                    "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG", _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector,
                    CustomDictionaryViewToolbarCommandBarButton_Message_Click);
                AddViewToolbarButton(_ViewToolbarMenuCommandBarPopup.Controls, "CBB_DETECTLANGUAGE", "TALNOLIA_MENUBAR_CBB_DETECTLANGUAGE_VIEWTOOLBAR_TAG",
                    _TransClientUser.DetectLanguageToolbarButtonVisibleForOutlookInspector, DetectLanguageViewToolbarCommandBarButton_Message_Click);

                // The read window's own Help, Getting Started and About handlers are passed in,
                // which keeps the menu's help entries on the _Message handler set.
                AddHelpButtons(tMenu, HelpCommandBarButton_Message_Click, GettingStartedCommandBarButton_Message_Click, AboutTalnoliaCommandBarButton_Message_Click);
            }
            catch (Exception ex)
            {
                // The error is logged with this instance as its source and not rethrown, so
                // opening the window continues without the menu.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Builds the read window's toolbar, sets the filter's enabled state from the open item,
        /// and then applies the service switch.
        /// </summary>
        private void CreateMessageQualaVel()
        {
            try
            {
                // Stored in _QualaVel so that Uninitialize can delete the bar.
                _QualaVel = AddTalnoliaToolbar(_Inspector.CommandBars);
                Office.CommandBarControls tBar = _QualaVel.Controls;
                // The toolbar uses QUALAVEL_ tags, distinct from the menu's TALNOLIA_MENUBAR_
                // tags, so a search by tag tells the menu copy of a command from the toolbar copy.
                _FilterToolbarCommandBarButton = AddButton(tBar, "CBB_FILTER", "QUALAVEL_CBB_FILTER_TAG", FACEID_FILTER, true, FilterCommandBarButton_Message_Click);
                _TranslateToolbarCommandBarButton = AddButton(tBar, "CBB_TRANSLATE", "QUALAVEL_CBB_TRANSLATE_TAG", FACEID_TRANSLATE, true, TranslateCommandBarButton_Message_Click);
                _AddSelectedTextToDictionaryToolbarCommandBarButton = AddButton(tBar, "CBB_ADDSELECTEDTEXTTODICTIONARY", "QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG",
                    FACEID_ADDSELECTEDTEXTTODICTIONARY, true, AddSelectedTextToDictionaryCommandBarButton_Message_Click);
                // BeginGroup puts a separator before the dictionary and tools group. Further
                // separators set off Help.
                _AddSelectedTextToDictionaryToolbarCommandBarButton.BeginGroup = true;
                _CustomDictionaryToolbarCommandBarButton = AddButton(tBar, "CBB_CUSTOMDICTIONARY", "QUALAVEL_CBB_CUSTOMDICTIONARY_TAG", FACEID_CUSTOMDICTIONARY, true,
                    CustomDictionaryCommandBarButton_Message_Click);
                // Hidden according to the user's flag. UseTalnoliaServiceSwitch_Message, called at
                // the end, works this out again from the same flag together with the service
                // setting.
                _CustomDictionaryToolbarCommandBarButton.Visible = _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector;
                _DetectLanguageToolbarCommandBarButton = AddButton(tBar, "CBB_DETECTLANGUAGE", "QUALAVEL_CBB_DETECTLANGUAGE_TAG", FACEID_DETECTLANGUAGE, true,
                    DetectLanguageCommandBarButton_Message_Click);
                _DetectLanguageToolbarCommandBarButton.Visible = _TransClientUser.DetectLanguageToolbarButtonVisibleForOutlookInspector;
                _PropertiesToolbarCommandBarButton = AddButton(tBar, "CBB_PROPERTIES", "QUALAVEL_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, true, PropertiesCommandBarButton_Message_Click);
                _HelpToolbarCommandBarButton = AddButton(tBar, "CBB_HELP", "QUALAVEL_CBB_HELP_TAG", FACEID_HELP, true, HelpCommandBarButton_Message_Click);
                _HelpToolbarCommandBarButton.BeginGroup = true;

                // The filter cycles the views of a translated mail only.
                CMailItem tMailItem = _Inspector.CurrentItem as CMailItem;
                // All three tests must pass. The item must be a CMailItem (the as cast gives null
                // for any other item type), it must have a TransFilter, and that filter's
                // FilteredMailFlag must be set. If any test fails, the disable branch runs.
                if (tMailItem != null && tMailItem.TransFilter != null && tMailItem.TransFilter.FilteredMailFlag)
                {
                    FilterEnable();
                }
                else
                {
                    FilterDisable();
                }
                // Runs last because it reads the fields set above. If the menu has not been built
                // yet, its fields are null and the switch skips them.
                UseTalnoliaServiceSwitch_Message(_TransClientUser.UseTranslationServiceForOutlook);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// The read window's share of the service switch: with the service off only Help,
        /// Getting Started, About and Properties (where it is turned on again) stay.
        /// </summary>
        private void UseTalnoliaServiceSwitch_Message(bool pUseTalnoliaService)
        {
            // One array covers both menu and toolbar controls. Null entries are skipped, so the
            // switch works whether one bar or both have been built. Properties and the help
            // entries are left out and therefore never hidden.
            foreach (Office.CommandBarControl tControl in new Office.CommandBarControl[] { _FilterMenuCommandBarButton, _TranslateMenuCommandBarButton,
                _DictionaryMenuCommandBarPopup, _ToolsMenuCommandBarPopup, _ViewToolbarMenuCommandBarPopup, _FilterToolbarCommandBarButton,
                _TranslateToolbarCommandBarButton, _AddSelectedTextToDictionaryToolbarCommandBarButton })
            {
                if (tControl != null)
                {
                    // Hiding a popup also hides everything inside it, so the dictionary, tools and
                    // View Toolbar entries follow their popups.
                    tControl.Visible = pUseTalnoliaService;
                }
            }
            if (_CustomDictionaryToolbarCommandBarButton != null)
            {
                // Two conditions decide visibility. For example, service on with the user flag
                // false gives hidden, and service off gives hidden whatever the flag says. Only
                // both true shows the button.
                _CustomDictionaryToolbarCommandBarButton.Visible = pUseTalnoliaService && _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector;
            }
            if (_DetectLanguageToolbarCommandBarButton != null)
            {
                _DetectLanguageToolbarCommandBarButton.Visible = pUseTalnoliaService && _TransClientUser.DetectLanguageToolbarButtonVisibleForOutlookInspector;
            }
        }

        #endregion

        #region Compose window

        /// <summary>
        /// Builds the compose window's menu, whose items call the _Composer handlers. It adds the
        /// Do-not-translate popup and the Set Language For Recipient command, which the read window
        /// does not have.
        /// </summary>
        private void CreateMessageComposerTalnoliaMenu()
        {
            try
            {
                _TalnoliaMenu = AddTalnoliaMenu(_Inspector.CommandBars);
                Office.CommandBarControls tMenu = _TalnoliaMenu.Controls;
                _SetLanguageForRecipientMenuCommandBarButton = AddButton(tMenu, "CBB_SETLANGUAGEFORRECIPIENT", "TALNOLIA_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG",
                    FACEID_SETLANGUAGE, false, SetLanguageForRecipientCommandBarButton_Composer_Click);
                _TranslateMenuCommandBarButton = AddButton(tMenu, "CBB_TRANSLATE", "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG", FACEID_TRANSLATE, false, TranslateCommandBarButton_Composer_Click);

                _DictionaryMenuCommandBarPopup = AddPopup(tMenu, "CBP_DICTIONARY_CAPTION", "TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG");
                _AddSelectedTextToDictionaryMenuCommandBarButton = AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_ADDSELECTEDTEXTTODICTIONARY",
                    "TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG", FACEID_ADDSELECTEDTEXTTODICTIONARY, false, AddSelectedTextToDictionaryCommandBarButton_Composer_Click);
                AddButton(_DictionaryMenuCommandBarPopup.Controls, "CBB_DICTIONARYMANAGER", "TALNOLIA_MENUBAR_CBB_DICTIONARYMANAGER_TAG", FACEID_DICTIONARYMANAGER, false,
                    DictionaryManagerCommandBarButton_Composer_Click);

                // The Do-not-translate commands live in their own popup. Their four buttons have
                // toolbar twins in CreateMessageComposerQualaVel that share the same handlers.
                _DonotTranslateMenuCommandBarPopup = AddPopup(tMenu, "CBP_DONOTTRANSLATE_CAPTION", "TALNOLIA_MENUBAR_CBP_DONOTTRANSLATE_TAG");
                Office.CommandBarControls tDnt = _DonotTranslateMenuCommandBarPopup.Controls;
                _DonotTranslateThisInstanceMenuCommandBarButton = AddButton(tDnt, "CBB_DONOTTRANSLATE_THISINSTANCE", "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG",
                    FACEID_DNT_THISINSTANCE, false, DonotTranslateThisInstanceCommandBarButton_Composer_Click);
                _DonotTranslateInAnyDocumentMenuCommandBarButton = AddButton(tDnt, "CBB_DONOTTRANSLATE_INANYDOCUMENT", "TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG",
                    FACEID_DNT_ANYDOCUMENT, false, DonotTranslateInAnyDocumentCommandBarButton_Composer_Click);
                // The caption is taken from the _ON stem at build time.
                _HightLightDntThisInstanceMenuCommandBarButton = AddButton(tDnt, "CBB_DNT_HIGLIGHT_ON", "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG",
                    FACEID_HIGHLIGHT, false, HightLightSwitch_Composer_Click);
                // The menu entry carries the QUALAVEL_ remove tag, the same tag the toolbar twin
                // uses. CreateWordTalnoliaMenuToolbar looks up Word's menu entry under that tag as
                // well.
                _RemoveDntThisInstanceMenuCommandBarButton = AddButton(tDnt, "CBB_DNT_REMOVE", "QUALAVEL_CBB_DNT_REMOVE_TAG", FACEID_REMOVE_DNT, false,
                    RemoveThisInstanceDnt_Composer_Click);
                // Starts disabled. Nothing in these builders enables it.
                _RemoveDntThisInstanceMenuCommandBarButton.Enabled = false;

                _ToolsMenuCommandBarPopup = AddPopup(tMenu, "CBB_TOOLS_CAPTION", "TALNOLIA_MENUBAR_CBP_TOOLS_TAG");
                _CustomDictionaryMenuCommandBarButton = AddButton(_ToolsMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY", "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG",
                    FACEID_CUSTOMDICTIONARY, false, CustomDictionaryCommandBarButton_Composer_Click);
                // The translation check is the unregistered user's.
                Office.CommandBarButton tCheck = AddButton(_ToolsMenuCommandBarPopup.Controls, "CBB_TRANSLATIONCHECK", "TALNOLIA_MENUBAR_CBB_TRANSLATIONCHECK_TAG",
                    FACEID_TRANSLATIONCHECK, false, TranslationCheckerCommandBarButton_Composer_Click);
                // Visibility is decided once, when the menu is built, from IsActivatedUser.
                tCheck.Visible = !_TransClientUser.IsActivatedUser;
                _PropertiesMenuCommandBarButton = AddButton(tMenu, "CBB_PROPERTIES", "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, false, PropertiesCommandBarButton_Composer_Click);

                _ViewToolbarMenuCommandBarPopup = AddPopup(tMenu, "CBP_VIEWTOOLBAR_CAPTION", "TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG");
                // The compose window's View Toolbar popup holds only the custom dictionary entry.
                _CustomDictionaryViewToolbarMenuCommandBarButton = AddViewToolbarButton(_ViewToolbarMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY",
                    "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG", _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector,
                    CustomDictionaryViewToolbarCommandBarButton_Composer_Click);

                // The compose window's own handlers are passed for the three help entries.
                AddHelpButtons(tMenu, HelpCommandBarButton_Composer_Click, GettingStartedCommandBarButton_Composer_Click, AboutTalnoliaCommandBarButton_Composer_Click);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Builds the compose window's toolbar with the Do-not-translate buttons first, then
        /// translation, then dictionary, properties and help, each group separated by BeginGroup.
        /// </summary>
        private void CreateMessageComposerQualaVel()
        {
            try
            {
                _QualaVel = AddTalnoliaToolbar(_Inspector.CommandBars);
                Office.CommandBarControls tBar = _QualaVel.Controls;
                _DonotTranslateThisInstanceToolbarCommandBarButton = AddButton(tBar, "CBB_DONOTTRANSLATE_THISINSTANCE", "QUALAVEL_CBB_DNT_THISINSTANCE_TAG",
                    FACEID_DNT_THISINSTANCE, true, DonotTranslateThisInstanceCommandBarButton_Composer_Click);
                _DonotTranslateInAnyDocumentToolbarCommandBarButton = AddButton(tBar, "CBB_DONOTTRANSLATE_INANYDOCUMENT", "QUALAVEL_CBB_DNT_ANYDOCUMENT_TAG",
                    FACEID_DNT_ANYDOCUMENT, true, DonotTranslateInAnyDocumentCommandBarButton_Composer_Click);
                // This toolbar button carries the menu-style highlight tag, the same tag as its
                // menu twin. A search by that tag with recursion can therefore match either copy.
                _HightLightDntThisInstanceToolbarCommandBarButton = AddButton(tBar, "CBB_DNT_HIGLIGHT_ON", "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", FACEID_HIGHLIGHT, true,
                    HightLightSwitch_Composer_Click);
                _HightLightDntThisInstanceToolbarCommandBarButton.BeginGroup = true;
                _RemoveDntThisInstanceToolbarCommandBarButton = AddButton(tBar, "CBB_DNT_REMOVE", "QUALAVEL_CBB_DNT_REMOVE_TAG", FACEID_REMOVE_DNT, true,
                    RemoveThisInstanceDnt_Composer_Click);
                // Starts disabled, like its menu twin.
                _RemoveDntThisInstanceToolbarCommandBarButton.Enabled = false;
                _TranslateToolbarCommandBarButton = AddButton(tBar, "CBB_TRANSLATE", "QUALAVEL_CBB_TRANSLATE_TAG", FACEID_TRANSLATE, true, TranslateCommandBarButton_Composer_Click);
                _TranslateToolbarCommandBarButton.BeginGroup = true;
                _SetLanguageForRecipientToolbarCommandBarButton = AddButton(tBar, "CBB_SETLANGUAGEFORRECIPIENT", "QUALAVEL_CBB_SETLANGUAGEFORRECIPIENT_TAG",
                    FACEID_SETLANGUAGE, true, SetLanguageForRecipientCommandBarButton_Composer_Click);
                _AddSelectedTextToDictionaryToolbarCommandBarButton = AddButton(tBar, "CBB_ADDSELECTEDTEXTTODICTIONARY", "QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG",
                    FACEID_ADDSELECTEDTEXTTODICTIONARY, true, AddSelectedTextToDictionaryCommandBarButton_Composer_Click);
                _AddSelectedTextToDictionaryToolbarCommandBarButton.BeginGroup = true;
                // The compose window's View Toolbar entry finds this button by its tag.
                _CustomDictionaryToolbarCommandBarButton = AddButton(tBar, "CBB_CUSTOMDICTIONARY", "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG", FACEID_CUSTOMDICTIONARY, true,
                    CustomDictionaryCommandBarButton_Composer_Click);
                // Hidden according to the user's flag, the same flag that sets its View Toolbar
                // entry's pressed state.
                _CustomDictionaryToolbarCommandBarButton.Visible = _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector;
                _PropertiesToolbarCommandBarButton = AddButton(tBar, "CBB_PROPERTIES", "QUALAVEL_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, true, PropertiesCommandBarButton_Composer_Click);
                _HelpToolbarCommandBarButton = AddButton(tBar, "CBB_HELP", "QUALAVEL_CBB_HELP_TAG", FACEID_HELP, true, HelpCommandBarButton_Composer_Click);
                _HelpToolbarCommandBarButton.BeginGroup = true;
                // Applied last, once every field the switch may read has been set by the builders.
                UseTalnoliaServiceSwitch_Mail(_TransClientUser.UseTranslationServiceForOutlook);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        #endregion

        #region Contact window

        /// <summary>
        /// Builds the contact window's menu: set language, a Tools popup with the custom
        /// dictionary, properties, View Toolbar and the help entries. All use the handlers without
        /// a window suffix.
        /// </summary>
        private void CreateContactTalnoliaMenu()
        {
            try
            {
                _TalnoliaMenu = AddTalnoliaMenu(_Inspector.CommandBars);
                Office.CommandBarControls tMenu = _TalnoliaMenu.Controls;
                _SetLanguageMenuCommandBarButton = AddButton(tMenu, "CBB_SETLANGUAGE", "TALNOLIA_MENUBAR_CBB_SETLANGUAGE_TAG", FACEID_SETLANGUAGE, false, SetLanguageCommandBarButton_Click);
                // Stored in _ToolBarMenuCommandBarPopup, not in _ToolsMenuCommandBarPopup as the
                // read and compose windows do.
                _ToolBarMenuCommandBarPopup = AddPopup(tMenu, "CBB_TOOLS_CAPTION", "TALNOLIA_MENUBAR_CBP_TOOLS_TAG");
                _CustomDictionaryMenuCommandBarButton = AddButton(_ToolBarMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY", "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG",
                    FACEID_CUSTOMDICTIONARY, false, CustomDictionaryCommandBarButton_Click);
                _PropertiesMenuCommandBarButton = AddButton(tMenu, "CBB_PROPERTIES", "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, false, PropertiesCommandBarButton_Click);
                _ViewToolbarMenuCommandBarPopup = AddPopup(tMenu, "CBP_VIEWTOOLBAR_CAPTION", "TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG");
                _CustomDictionaryViewToolbarMenuCommandBarButton = AddViewToolbarButton(_ViewToolbarMenuCommandBarPopup.Controls, "CBB_CUSTOMDICTIONARY",
                    "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG", _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector,
                    CustomDictionaryViewToolbarCommandBarButton_Click);
                // The help entries are wired to the contact window's handlers.
                AddHelpButtons(tMenu, HelpCommandBarButton_Click, GettingStartedCommandBarButton_Click, AboutTalnoliaCommandBarButton_Click);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Builds the contact window's toolbar, then applies the contact window's service switch
        /// once the fields are set.
        /// </summary>
        private void CreateContactQualaVel()
        {
            try
            {
                _QualaVel = AddTalnoliaToolbar(_Inspector.CommandBars);
                Office.CommandBarControls tBar = _QualaVel.Controls;
                _SetLanguageToolbarCommandBarButton = AddButton(tBar, "CBB_SETLANGUAGE", "QUALAVEL_CBB_SETLANGUAGE_TAG", FACEID_SETLANGUAGE, true, SetLanguageCommandBarButton_Click);
                _CustomDictionaryToolbarCommandBarButton = AddButton(tBar, "CBB_CUSTOMDICTIONARY", "QUALAVEL_CBB_CUSTOMDICTIONARY_TAG", FACEID_CUSTOMDICTIONARY, true,
                    CustomDictionaryCommandBarButton_Click);
                _CustomDictionaryToolbarCommandBarButton.Visible = _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector;
                _PropertiesToolbarCommandBarButton = AddButton(tBar, "CBB_PROPERTIES", "QUALAVEL_CBB_PROPERTIES_TAG", FACEID_PROPERTIES, true, PropertiesCommandBarButton_Click);
                _HelpToolbarCommandBarButton = AddButton(tBar, "CBB_HELP", "QUALAVEL_CBB_HELP_TAG", FACEID_HELP, true, HelpCommandBarButton_Click);
                _HelpToolbarCommandBarButton.BeginGroup = true;
                // The switch runs after every toolbar field here has been assigned.
                UseTalnoliaServiceSwitch_Contact(_TransClientUser.UseTranslationServiceForOutlook);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        #endregion

        #region Compose window edited in Word

        /// <summary>
        /// A compose window that Word edits shows the Word add-in's Outlook menu and toolbar (made in
        /// Word's command bars); their buttons, found by tag, are joined to the Word composer
        /// handlers. Joined again on each call without doubling.
        /// </summary>
        public void CreateWordTalnoliaMenuToolbar()
        {
            try
            {
                // When no Word application is known, the method returns without joining anything
                // and leaves every field as it was.
                Microsoft.Office.Interop.Word.Application tWord = _TransOutlookAddin.WordApplication;
                if (tWord == null)
                {
                    return;
                }
                Office.CommandBars tBars = tWord.CommandBars;
                // If the popup is absent, FindControl gives null and the cast keeps it null. Each
                // Join on the menu then returns null.
                Office.CommandBarPopup tMenu = (Office.CommandBarPopup)tBars["Menu Bar"].FindControl(Office.MsoControlType.msoControlPopup, Type.Missing, CONST_MENU_TAG, Type.Missing, Type.Missing);
                Office.CommandBar tToolbar = null;
                // Every bar is checked, and the last one with the name wins if several match.
                foreach (Office.CommandBar tBar in tBars)
                {
                    if (tBar.Name == CONST_TOOLBAR_NAME)
                    {
                        tToolbar = tBar;
                    }
                }

                // Each field is overwritten with Word's button, or with null when none has the
                // tag. Later code that works through these fields then acts on Word's controls.
                // Some commands are joined to the _ComposerWord handlers and others to the
                // _Composer ones.
                _SetLanguageForRecipientMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG", SetLanguageForRecipientCommandBarButton_Composer_Click);
                _TranslateMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG", TranslateCommandBarButton_ComposerWord_Click);
                _AddSelectedTextToDictionaryMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG", AddSelectedTextToDictionaryCommandBarButton_ComposerWord_Click);
                _DonotTranslateThisInstanceMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG", DonotTranslateThisInstanceCommandBarButton_ComposerWord_Click);
                _DonotTranslateInAnyDocumentMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG", DonotTranslateInAnyDocumentCommandBarButton_ComposerWord_Click);
                _HightLightDntThisInstanceMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", HightLightDntThisInstanceCommandBarButton_ComposerWord_Click);
                _RemoveDntThisInstanceMenuCommandBarButton = Join(tMenu, "QUALAVEL_CBB_DNT_REMOVE_TAG", RemoveDntThisInstanceCommandBarButton_ComposerWord_Click);
                _CustomDictionaryMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG", CustomDictionaryCommandBarButton_Composer_Click);
                _CustomDictionaryViewToolbarMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG", CustomDictionaryViewToolBarCommandBarButton_Composer_Click);
                _PropertiesMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG", PropertiesCommandBarButton_ComposerWord_Click);
                _HelpMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_HELP_TAG", HelpCommandBarButton_Composer_Click);
                _GettingStartedMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG", GettingStartedCommandBarButton_Composer_Click);
                _AboutTalnoliaMenuCommandBarButton = Join(tMenu, "TALNOLIA_MENUBAR_CBB_ABOUT_TAG", AboutTalnoliaCommandBarButton_Composer_Click);

                // When Word has no toolbar by that name, tToolbar is null and every Join below
                // returns null.
                _DonotTranslateThisInstanceToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_DNT_THISINSTANCE_TAG", DonotTranslateThisInstanceCommandBarButton_ComposerWord_Click);
                _DonotTranslateInAnyDocumentToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_DNT_ANYDOCUMENT_TAG", DonotTranslateInAnyDocumentCommandBarButton_ComposerWord_Click);
                _HightLightDntThisInstanceToolbarCommandBarButton = Join(tToolbar, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", HightLightDntThisInstanceCommandBarButton_ComposerWord_Click);
                _RemoveDntThisInstanceToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_DNT_REMOVE_TAG", RemoveDntThisInstanceCommandBarButton_ComposerWord_Click);
                _TranslateToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_TRANSLATE_TAG", TranslateCommandBarButton_ComposerWord_Click);
                _SetLanguageForRecipientToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_SETLANGUAGEFORRECIPIENT_TAG", SetLanguageForRecipientCommandBarButton_Composer_Click);
                _AddSelectedTextToDictionaryToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG", AddSelectedTextToDictionaryCommandBarButton_ComposerWord_Click);
                _CustomDictionaryToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_CUSTOMDICTIONARY_TAG", CustomDictionaryCommandBarButton_Composer_Click);
                _PropertiesToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_PROPERTIES_TAG", PropertiesCommandBarButton_ComposerWord_Click);
                _HelpToolbarCommandBarButton = Join(tToolbar, "QUALAVEL_CBB_HELP_TAG", HelpCommandBarButton_Composer_Click);
                // Both checks guard against null because Join returns null for a missing bar or
                // tag.
                if (_CustomDictionaryToolbarCommandBarButton != null)
                {
                    _CustomDictionaryToolbarCommandBarButton.Visible = _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector;
                }
                if (_CustomDictionaryViewToolbarMenuCommandBarButton != null)
                {
                    // Word's bar is not rebuilt, so its entry may hold a state left from before.
                    // It is brought into line with the user's flag here.
                    _CustomDictionaryViewToolbarMenuCommandBarButton.State = _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector ?
                        Office.MsoButtonState.msoButtonDown : Office.MsoButtonState.msoButtonUp;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// The button of that tag in a bar or popup (null when there is none), joined to pClick once.
        /// </summary>
        private static Office.CommandBarButton Join(object pBarOrPopup, string pTag, Office._CommandBarButtonEvents_ClickEventHandler pClick)
        {
            // pBarOrPopup is typed object so that both a CommandBar and a CommandBarPopup can be
            // passed. Null or any other type matches neither test and gives null.
            Office.CommandBarControl tControl = null;
            if (pBarOrPopup is Office.CommandBar)
            {
                // The last argument, true, makes the search recursive, so buttons inside nested
                // popups such as Dictionary or Do not translate are found from the top bar.
                tControl = ((Office.CommandBar)pBarOrPopup).FindControl(Office.MsoControlType.msoControlButton, Type.Missing, pTag, Type.Missing, true);
            }
            else if (pBarOrPopup is Office.CommandBarPopup)
            {
                tControl = ((Office.CommandBarPopup)pBarOrPopup).FindControl(Office.MsoControlType.msoControlButton, Type.Missing, pTag, Type.Missing, true);
            }
            // A control with the tag that is not a button gives null here rather than an invalid
            // cast.
            Office.CommandBarButton tButton = tControl as Office.CommandBarButton;
            if (tButton != null)
            {
                // Removing first means a subscription left by an earlier call for this window is
                // replaced rather than added to, so each click runs pClick once.
                tButton.Click -= pClick;
                tButton.Click += pClick;
            }
            return tButton;
        }

        #endregion

        /// <summary>
        /// Takes the Talnolia menu and toolbar off the window (a Word-edited window keeps the Word
        /// add-in's bars, whose buttons are let go) and stops following the service switch.
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                // A new delegate for the same method and instance compares equal to the one
                // subscribed, so this removes it. The static event then no longer calls, or holds
                // on to, this instance.
                CTransOutlookAddin.UseTalnoliaServiceSwitch -= new CTransOutlookAddin.UseTalnoliaServiceSwitchHandler(UseTalnoliaServiceSwitch);
                if (_TalnoliaMenu != null)
                {
                    // Deleting the popup removes all of its children with it.
                    _TalnoliaMenu.Delete(true);
                    // The field is set to null so that a second call skips the deletion.
                    _TalnoliaMenu = null;
                }
                if (_QualaVel != null)
                {
                    // The toolbar is deleted and the field set to null, as for the menu.
                    _QualaVel.Delete();
                    _QualaVel = null;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Starts the Dictionary Manager from its install folder, as TCC's dictionary dialog does;
        /// a running one is left as it is.
        /// </summary>
        internal static void StartDictionaryManager()
        {
            // The test is by process name, without ".exe", so a running copy started from any
            // folder also counts.
            if (Process.GetProcessesByName("DictionaryManager").Length > 0)
            {
                return;
            }
            // Path.Combine, not backslashes: under Mono the folder above a backslash path became
            // the program's application base, where its libraries are not.
            string tFolder = System.IO.Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "DM");
            ProcessStartInfo tStart = new ProcessStartInfo(System.IO.Path.Combine(tFolder, "DictionaryManager.exe"));
            // The working directory is set to the program's folder, so relative paths inside it
            // resolve there.
            tStart.WorkingDirectory = tFolder;
            // This method has no catch, so a failure to start reaches its caller.
            Process.Start(tStart);
        }
    }
}
