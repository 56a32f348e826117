/*
 * Builds and rebuilds a top-level popup menu on Word's "Menu Bar" command bar, holding buttons and
 * sub-popups for recipient language, translation, dictionary, do-not-translate, tools, properties,
 * a view-toolbar popup, help, getting started and about. AddOutlookMenu first asks FindOutlookMenu
 * for an existing popup carrying the Tag "Talnolia Outlook Menu". It creates a new one next to
 * control 30010 only when none is found, then deletes the popup's children and adds them again.
 * Captions and tooltips come from _TransLocalisation, and each new control is kept in a field of
 * the partial Connect class. COM references are released with Marshal.ReleaseComObject and a
 * forced garbage collection, and every failure is logged through CTransEvents; _EnableOrDisableAll
 * also rethrows.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Extensibility;

//Added References
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

//Word Specific References
using WdApplication = Microsoft.Office.Interop.Word.Application;

//Infrastructural This Project references
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Word
{
    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    public partial class Connect : IDTExtensibility2
    {
        #region Outlook Menu Items

        /// <summary>
        /// Outlook Menu Item
        /// </summary>
        private void AddOutlookMenu()
        {
            // Any exception raised while finding, creating or filling the menu is logged by the
            // outer catch and not passed to the caller, so a failure part way through leaves the
            // popup holding only the items added before it.
            try
            {
                // The menu is looked up by its Tag first, so an existing copy is reused rather
                // than a second top-level popup being created. Whether it was found or just
                // created, any child items it already holds are removed and the items below are
                // added again on every call.
                if ((TalnoliaOutlookMenu = FindOutlookMenu()) == null)
                {
                    // Becomes the Before argument of Controls.Add, the position the new popup
                    // takes on the bar; the controls from that index onward shift one place right.
                    var mbContextMenuPosition = 0;
                    var commandbar = WordApplication.CommandBars["Menu Bar"];
                    // FindControl searches by control Id 30010, with type, tag, visibility and
                    // recursion left as Missing; the trace message below treats this control as
                    // the Help menu, and the call gives null when no such control exists.
                    var cbc = commandbar.FindControl(Type.Missing, 30010, Type.Missing, Type.Missing, Type.Missing);
                    if (cbc == null)
                    {
                        // Fallback when the control is absent, e.g. a bar of 10 controls gives
                        // position 10, so the popup takes the last slot and the former tenth
                        // control moves to 11.
                        mbContextMenuPosition = commandbar.Controls.Count;
                        CTransTrace.WriteLine(this, string.Format("Help menu item not found on MenuBar. Position = {0:N}",
                                              mbContextMenuPosition));
                    }
                    else
                    {
                        // With the Help control at index 9, the popup is inserted at 9 and Help
                        // moves to 10, so the new menu sits directly to its left.
                        mbContextMenuPosition = cbc.Index;
                    }
                    // The last argument is Temporary = false, so the popup is not discarded when
                    // Word closes; a copy can then still be on the bar at the next start, which is
                    // why the Tag lookup above runs before any creation.
                    TalnoliaOutlookMenu =
                        (CommandBarPopup)
                        commandbar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                mbContextMenuPosition, false);
                    {
                        // The caption is localised, but DescriptionText and Tag are fixed strings;
                        // the Tag must stay identical to the literal compared in FindOutlookMenu,
                        // otherwise every call would add another popup to the bar.
                        TalnoliaOutlookMenu.Caption =
                            _TransLocalisation.GetResourceString("CBP_TALNOLIA_CAPTION");
                        TalnoliaOutlookMenu.DescriptionText = "Talnolia Outlook Menu";
                        TalnoliaOutlookMenu.Tag = "Talnolia Outlook Menu";
                        // A newly created popup is left disabled and hidden; nothing in this
                        // method turns it on, so its state has to be changed by other code.
                        TalnoliaOutlookMenu.Enabled = false;
                        TalnoliaOutlookMenu.Visible = false;
                    }
                    // Releases the wrapper for the control found by FindControl; any failure is
                    // only logged so that it cannot stop the menu from being filled, and setting
                    // the variable to null lets the finally block skip a second release.
                    try
                    {
                        if (cbc != null)
                        {
                            Marshal.ReleaseComObject(cbc);
                            cbc = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exc);
                    }
                    finally
                    {
                        try
                        {
                            if (cbc != null)
                            {
                                Marshal.ReleaseComObject(cbc);
                                cbc = null;
                            }
                        }
                        catch (Exception exc)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, exc);
                        }
                    }
                    // Releases the menu bar the same way; the popup is reached through its own
                    // reference, TalnoliaOutlookMenu, which is used below after this release.
                    try
                    {
                        if (commandbar != null)
                        {
                            Marshal.ReleaseComObject(commandbar);
                            commandbar = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, exc);
                    }
                    finally
                    {
                        try
                        {
                            if (commandbar != null)
                            {
                                Marshal.ReleaseComObject(commandbar);
                                commandbar = null;
                            }
                        }
                        catch (Exception exc)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, exc);
                        }
                    }
                }
                // Filling is skipped only when the lookup found nothing and no popup was assigned;
                // both a reused and a new popup go through the same rebuild.
                if (TalnoliaOutlookMenu != null)
                {
                    // Office control collections are 1-based and shrink after each Delete, so
                    // removing index 1 until the count is 0 clears every child; removing by a
                    // rising index would skip every second control.
                    while (TalnoliaOutlookMenu.Controls.Count > 0)
                    {
                        TalnoliaOutlookMenu.Controls[1].Delete(Type.Missing);
                    }

                    #region Set Language For Recipients

                    // No Before position is given, so each Add appends to the end; the order of
                    // the Add calls below is the order the items appear in the menu.
                    _SetLanguageForRecipientComposerMenuBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _SetLanguageForRecipientComposerMenuBarCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_CAPTION");
                        // Every control gets its own Tag string so it can be told apart from the
                        // others, including buttons that share a caption.
                        _SetLanguageForRecipientComposerMenuBarCommandBarButton.Tag =
                            "TALNOLIA_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG";
                        _SetLanguageForRecipientComposerMenuBarCommandBarButton.FaceId =
                            _FaceIDSetLanguageForRecipient;
                        _SetLanguageForRecipientComposerMenuBarCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
                        _SetLanguageForRecipientComposerMenuBarCommandBarButton.Style =
                            MsoButtonStyle.msoButtonIconAndCaption;
                    }

                    #endregion

                    // The Translate button follows the language button directly in the same group,
                    // since it sets no BeginGroup.
                    _TranslateComposerMenuBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _TranslateComposerMenuBarCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_TRANSLATE_CAPTION");
                        _TranslateComposerMenuBarCommandBarButton.Tag = "TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG";
                        _TranslateComposerMenuBarCommandBarButton.FaceId = _FaceIDTranslateDocument;
                        _TranslateComposerMenuBarCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
                        _TranslateComposerMenuBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }

                    #region Dictionary

                    // BeginGroup draws a separator above this popup, which starts a new section of
                    // the menu.
                    _DictionaryComposerMenuBarCommandBarPopup =
                        (CommandBarPopup)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _DictionaryComposerMenuBarCommandBarPopup.Caption =
                            _TransLocalisation.GetResourceString("CBP_DICTIONARY_CAPTION");
                        _DictionaryComposerMenuBarCommandBarPopup.Tag = "TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG";
                        _DictionaryComposerMenuBarCommandBarPopup.BeginGroup = true;
                        {
                            // The popup's only child is this button; its BeginGroup flag is set
                            // even though it is the first item in the sub-menu.
                            _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton =
                                (CommandBarButton)
                                _DictionaryComposerMenuBarCommandBarPopup.Controls.Add(
                                    MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, false);
                            {
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Caption =
                                    _TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_CAPTION");
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Tag =
                                    "TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.BeginGroup = true;
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.FaceId =
                                    _FaceIDAddSelTxtToDict;
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.TooltipText =
                                    _TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
                                _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Style =
                                    MsoButtonStyle.msoButtonIconAndCaption;
                            }
                        }
                    }

                    #endregion

                    #region Do Not Translate Sub Menu

                    // This popup sets no BeginGroup, so it stays in the same section as the
                    // Dictionary popup above it.
                    _DonotTranslateComposerMenuBarCommandBarPopup =
                        (CommandBarPopup)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _DonotTranslateComposerMenuBarCommandBarPopup.Tag =
                            "TALNOLIA_MENUBAR_CBP_DONOTTRANSLATE_TAG";
                        _DonotTranslateComposerMenuBarCommandBarPopup.Caption =
                            _TransLocalisation.GetResourceString("CBP_DONOTTRANSLATE_CAPTION");

                        // The first of four children, added in display order: this instance, any
                        // document, highlight, remove.
                        _DonotTranslateThisInstanceComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                                       Type.Missing, Type.Missing,
                                                                                       Type.Missing, false);
                        {
                            _DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_CAPTION");
                            _DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Tag =
                                "TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG";
                            _DonotTranslateThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDDNTSelectedText;
                            _DonotTranslateThisInstanceComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
                            _DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                        }

                        // A second marking action with its own FaceId and resource keys; it sits
                        // directly under the this-instance button with no separator.
                        _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                                       Type.Missing, Type.Missing,
                                                                                       Type.Missing, false);
                        {
                            _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_CAPTION");
                            _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Tag =
                                "TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG";
                            _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.FaceId =
                                _FaceIDDNTAnyDocument;
                            _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
                            _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                        }

                        // BeginGroup separates the highlight and remove pair from the two marking
                        // buttons above; its caption and tooltip use the "ON" resource keys.
                        _HightLightDntThisInstanceComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                                       Type.Missing, Type.Missing,
                                                                                       Type.Missing, false);
                        {
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.Tag =
                                "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDHighlight;
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                            _HightLightDntThisInstanceComposerMenuBarCommandBarButton.BeginGroup = true;
                        }

                        // This button's Tag uses a different prefix from the other menu tags, so
                        // any search for it must use this exact string.
                        _RemoveDntThisInstanceComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                                       Type.Missing, Type.Missing,
                                                                                       Type.Missing, false);
                        {
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_DNT_REMOVE_CAPTION");
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.Tag =
                                "QUALAVEL_CBB_DNT_REMOVE_TAG";
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDRemoveDNT;
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
                            // Starts disabled on every rebuild, unlike its siblings, which keep
                            // the default enabled state.
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.Enabled = false;
                            _RemoveDntThisInstanceComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                        }
                    }

                    #endregion

                    #region Tools Sub Menu

                    // Tools opens a new section through BeginGroup; its caption key has the CBB_
                    // prefix used by buttons, although it is a popup.
                    _ToolsComposerMenuBarCommandBarPopup =
                        (CommandBarPopup)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _ToolsComposerMenuBarCommandBarPopup.Caption =
                            _TransLocalisation.GetResourceString("CBB_TOOLS_CAPTION");
                        _ToolsComposerMenuBarCommandBarPopup.Tag = "TALNOLIA_MENUBAR_CBP_TOOLS_TAG";
                        _ToolsComposerMenuBarCommandBarPopup.BeginGroup = true;

                        // The Tools popup gets one child, the custom dictionary button.
                        _CustomDictionaryComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _ToolsComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                              Type.Missing, Type.Missing, Type.Missing,
                                                                              false);
                        {
                            _CustomDictionaryComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
                            _CustomDictionaryComposerMenuBarCommandBarButton.Tag =
                                "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG";
                            _CustomDictionaryComposerMenuBarCommandBarButton.FaceId = _FaceIDCustomDictionary;
                            _CustomDictionaryComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                            _CustomDictionaryComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                        }
                    }

                    // Added to the top-level popup, not inside Tools, so Properties appears as a
                    // sibling of the Tools popup.
                    _PropertiesComposerMenuBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _PropertiesComposerMenuBarCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_PROPERTIES_CAPTION");
                        _PropertiesComposerMenuBarCommandBarButton.Tag = "TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG";
                        _PropertiesComposerMenuBarCommandBarButton.FaceId = _FaceIDProperty;
                        _PropertiesComposerMenuBarCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
                        _PropertiesComposerMenuBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }

                    #endregion

                    // A popup with no BeginGroup and one child, placed right after Properties.
                    _ViewToolBarComposerMenuBarCommandBarPopup =
                        (CommandBarPopup)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _ViewToolBarComposerMenuBarCommandBarPopup.Caption =
                            _TransLocalisation.GetResourceString("CBP_VIEWTOOLBAR_CAPTION");
                        _ViewToolBarComposerMenuBarCommandBarPopup.Tag = "TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG";

                        // Unlike the other buttons, this one sets no FaceId, so only its caption
                        // and the default face are shown.
                        _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton =
                            (CommandBarButton)
                            _ViewToolBarComposerMenuBarCommandBarPopup.Controls.Add(MsoControlType.msoControlButton,
                                                                                    Type.Missing, Type.Missing,
                                                                                    Type.Missing, false);
                        {
                            _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Caption =
                                _TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
                            _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Tag =
                                "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG";
                            _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.TooltipText =
                                _TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                            _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Style =
                                MsoButtonStyle.msoButtonIconAndCaption;
                            // msoButtonDown draws the button as pressed, so after every rebuild it
                            // starts in the pressed state.
                            _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.State =
                                MsoButtonState.msoButtonDown;
                        }
                    }

                    // Help, Getting Started and About each set BeginGroup, so each is fenced off
                    // by its own separator at the bottom of the menu.
                    _HelpComposerMenuBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _HelpComposerMenuBarCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_HELP_CAPTION");
                        _HelpComposerMenuBarCommandBarButton.Tag = "TALNOLIA_MENUBAR_CBB_HELP_TAG";
                        _HelpComposerMenuBarCommandBarButton.BeginGroup = true;
                        _HelpComposerMenuBarCommandBarButton.FaceId = _FaceIDHelp;
                        _HelpComposerMenuBarCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
                        _HelpComposerMenuBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }

                    // Placed on this menu even though the field name mentions a contact menu; only
                    // the Tag names it as a menu bar item.
                    _GettingStartedContactMenuCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _GettingStartedContactMenuCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_GETTING_STARTED_CAPTION");
                        _GettingStartedContactMenuCommandBarButton.Tag =
                            "TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG";
                        _GettingStartedContactMenuCommandBarButton.BeginGroup = true;
                        _GettingStartedContactMenuCommandBarButton.FaceId = _FaceIDGettingStarted;
                        _GettingStartedContactMenuCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_GETTING_STARTED_TOOLTIP");
                        _GettingStartedContactMenuCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }

                    // The last item added, so About ends the menu.
                    _AboutTalnoliaComposerMenuBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookMenu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing,
                                                            Type.Missing, false);
                    {
                        _AboutTalnoliaComposerMenuBarCommandBarButton.Caption =
                            _TransLocalisation.GetResourceString("CBB_ABOUT_CAPTION");
                        _AboutTalnoliaComposerMenuBarCommandBarButton.Tag = "TALNOLIA_MENUBAR_CBB_ABOUT_TAG";
                        _AboutTalnoliaComposerMenuBarCommandBarButton.BeginGroup = true;
                        _AboutTalnoliaComposerMenuBarCommandBarButton.FaceId = _FaceIDAbout;
                        _AboutTalnoliaComposerMenuBarCommandBarButton.TooltipText =
                            _TransLocalisation.GetResourceString("CBB_ABOUT_TOOLTIP");
                        _AboutTalnoliaComposerMenuBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    }
                }
                // Forces finalization of runtime wrappers for COM objects this method got but did
                // not release one by one, such as the Controls collections and the returned
                // controls, so Word's references to them are dropped now.
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception exc)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
            catch (Exception exc)
            {
                // Logged with the error level; the method returns normally even when the menu
                // could not be built.
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
            }
        }

        /// <summary>
        /// Returns the popup on the main menu bar whose Tag is "Talnolia Outlook Menu", or null
        /// when there is none. Only top-level controls are searched.
        /// </summary>
        private CommandBarPopup FindOutlookMenu()
        {
            // This local hides the field of the same name, so this method leaves the field
            // unchanged and only returns what it found.
            Microsoft.Office.Core.CommandBarPopup TalnoliaOutlookMenu = null;
            // The bar is fetched by its name; it is released below once the search ends.
            var commandbar = WordApplication.CommandBars["Menu Bar"];
            if (commandbar != null)
            {
                // Only the bar's direct controls are enumerated; items inside popups are not
                // searched.
                foreach (CommandBarControl button in commandbar.Controls)
                {
                    // Tag is cast to string and compared with == for an exact, case-sensitive
                    // match; when several controls carry the Tag, the break keeps the first in bar
                    // order.
                    if (((string) button.Tag) == "Talnolia Outlook Menu")
                    {
                        TalnoliaOutlookMenu = (CommandBarPopup) button;
                        break;
                    }
                }
                // Only the bar wrapper is released; the matched popup is handed to the caller, who
                // keeps using it.
                try
                {
                    Marshal.ReleaseComObject(commandbar);
                    commandbar = null;
                }
                catch (Exception exc)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, exc);
                }
            }
            return TalnoliaOutlookMenu;
        }

        #endregion

        #region Generic Helper

        /// <summary>
        /// Sets one enabled state across the controls handled by _EnableDisableUIControls and five
        /// further help, about and properties controls, passing pValue to each.
        /// </summary>
        private void _EnableOrDisableAll(bool pValue)
        {
            try
            {
                // Runs first, so when it throws, none of the five controls below is changed.
                _EnableDisableUIControls(pValue);
                _MnuBtnHelp.Enabled = pValue;
                _BtnHelp.Enabled = pValue;
                _MnuBtnAbout.Enabled = pValue;
                _BtnProperties.Enabled = pValue;
                _MnuBtnProperties.Enabled = pValue;
            }
            catch (Exception exc)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, exc);
                // Unlike the menu builders above, this method logs the exception and then throws
                // it again, so the caller has to handle a failed update.
                throw exc;
            }
        }

        #endregion
    }
}
