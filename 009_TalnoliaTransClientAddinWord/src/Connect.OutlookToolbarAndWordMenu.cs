/*
 * Builds the add-in's command bar interface inside Word: a toolbar of do-not-translate,
 * translation, dictionary, properties and help buttons, and a popup menu on Word's "Menu Bar" with
 * submenus for the same features plus language detection, view items and about. Each Add method
 * first calls its Find partner, which looks up the toolbar by Name or the menu by Tag, and creates
 * the container only when nothing is found. Either way the container's old controls are deleted
 * and the full set is rebuilt, so repeated calls do not duplicate items. The created buttons, and
 * for the menu their tags, are stored in fields of the partial class, and the displayed text comes
 * from _TransLocalisation resource strings. Errors in the Add methods are logged through
 * CTransEvents and not rethrown, and menu creation releases its COM references and forces a
 * garbage collection afterwards.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;

using Exception = System.Exception;
using Extensibility;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Word
{
    // Inside the namespace, so that Word names the interop and not this namespace.
    using Word = Microsoft.Office.Interop.Word;
    public partial class Connect : Extensibility.IDTExtensibility2
    {
		/// <summary>
        ///Apply Talnolia Toolbar for Word Composer.
        /// </summary>
        private void AddOutlookToolbar()
        {
            // Every step runs inside one try, so a COM failure at any point (such as a user
            // without rights to create toolbars) is logged by the catch below and the method
            // returns with whatever buttons were already added; nothing is rethrown to the caller.
            try
            {
                // Check for an existing Talnolia Toolbar
                TalnoliaOutlookToolbar = FindOutlookToolbar();

                // If not present create new toolbar for Word with custom modifications
                if (TalnoliaOutlookToolbar == null)
                {
                    // Create new toolbar.
                    TalnoliaOutlookToolbar = WordApplication.CommandBars.Add("Talnolia Outlook Toolbar",
                                                                        Type.Missing, Type.Missing, false);

                    // Docks the new bar along the top edge of the Word window.
                    TalnoliaOutlookToolbar.Position = MsoBarPosition.msoBarTop;
                    // A newly created bar starts disabled and hidden, and nothing in this method
                    // enables or shows it; a bar found by FindOutlookToolbar keeps whatever
                    // Enabled and Visible state it already had.
                    TalnoliaOutlookToolbar.Enabled = false;
                    TalnoliaOutlookToolbar.Visible = false;

                }

                // Check the work to here. If the toolbar isn't created then the user probably does
                // not have the rights to create a toolbar
                if (TalnoliaOutlookToolbar != null)
                {

                    #region DNT THIS INSTANCE

                    // As with the menu, this block also runs when an existing bar was found, so
                    // the buttons it already holds are deleted before the full set is added.
                    while (TalnoliaOutlookToolbar.Controls.Count > 0)
                        TalnoliaOutlookToolbar.Controls[1].Delete(Type.Missing);
                    // Controls.Add takes type, Id, parameter, position and temporary; Type.Missing
                    // for the position appends each button after the previous one, so the order of
                    // the regions below is the left-to-right order on the bar. The final false
                    // makes the button persistent like the bar, which is why buttons left from
                    // earlier sessions are deleted above.
                    _DonotTranslateThisInstanceComposerToolBarCommandBarButton =
                        (CommandBarButton)TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, 
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
                    // Each toolbar tag is a fixed literal, so the same button gets the same tag
                    // after every rebuild, independent of the localised resource strings.
                    _DonotTranslateThisInstanceComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_DNT_THISINSTANCE_TAG";
                    // Face ids come from fields shared with the menu below, so where a toolbar
                    // button has a menu counterpart both show the same icon.
                    _DonotTranslateThisInstanceComposerToolBarCommandBarButton.FaceId =
                        _FaceIDDNTSelectedText;
                    // Tooltips are looked up by resource key on every rebuild, so they follow the
                    // current _TransLocalisation language.
                    _DonotTranslateThisInstanceComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
                    _DonotTranslateThisInstanceComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region DO NOT TRANSLATE IN ANY DOCUMENT

                    _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton =
                        (CommandBarButton)TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing,
                                                                                 Type.Missing, Type.Missing, false);
                    _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_DNT_ANYDOCUMENT_TAG";
                    _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.FaceId = _FaceIDDNTAnyDocument;
                    _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
                    _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region HIGHLIGHT ON

                    // This tag uses a different prefix from the other toolbar tags; any code that
                    // matches on tags has to use this exact literal.
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton =
                        (CommandBarButton)TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing,
                                                                                 Type.Missing, Type.Missing, false);
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton.Tag = "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton.FaceId =
                        _FaceIDHighlight;
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    // BeginGroup draws a separator before the button. With the four BeginGroup
                    // buttons the bar reads: this instance, any document | highlight, remove |
                    // translate, set language | add to dictionary, custom dictionary, properties |
                    // help.
                    _HightLightDntThisInstanceComposerToolBarCommandBarButton.BeginGroup = true;
                    #endregion
                    #region REMOVE

                    _RemoveDntThisInstanceComposerToolBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton,
                                                               Type.Missing,
                                                               Type.Missing, Type.Missing, false);
                    _RemoveDntThisInstanceComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_DNT_REMOVE_TAG";
                    _RemoveDntThisInstanceComposerToolBarCommandBarButton.FaceId = _FaceIDRemoveDNT;
                    _RemoveDntThisInstanceComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
                    // The remove button is deleted and re-added on every rebuild, so it always
                    // starts disabled here regardless of its state in an earlier session.
                    _RemoveDntThisInstanceComposerToolBarCommandBarButton.Enabled = false;
                    _RemoveDntThisInstanceComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region TRANSLATE

                    _TranslateComposerToolBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing,
                                                               Type.Missing, Type.Missing, false);
                    _TranslateComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_TRANSLATE_TAG";
                    _TranslateComposerToolBarCommandBarButton.FaceId = _FaceIDTranslateDocument;
                    _TranslateComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
                    _TranslateComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    // Starts the translation group, which the set-language button below joins
                    // because it has no BeginGroup of its own.
                    _TranslateComposerToolBarCommandBarButton.BeginGroup = true;
                    #endregion
                    #region SET LANGUAGE FOR RECIPIENT

                    _SetLanguageForRecipientComposerToolBarCommandBarButton =
                        (CommandBarButton)TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing,
                                                                                 Type.Missing, Type.Missing, false);
                    _SetLanguageForRecipientComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_SETLANGUAGEFORRECIPIENT_TAG";
                    _SetLanguageForRecipientComposerToolBarCommandBarButton.FaceId =
                        _FaceIDSetLanguageForRecipient;
                    _SetLanguageForRecipientComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
                    _SetLanguageForRecipientComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region ADD SELECTED TEXT TO DICTIONARY

                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton =
                        (CommandBarButton)TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing,
                                                                                 Type.Missing, Type.Missing, false);
                    // BeginGroup is set before the Tag here, unlike the other buttons; the order
                    // of these property assignments does not change the result.
                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton.BeginGroup = true;
                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Tag =
                        "QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton.FaceId =
                        _FaceIDAddSelTxtToDict;
                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
                    _AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region CUSTOM DICTIONARY

                    // Custom dictionary and Properties continue the group started at the
                    // add-selected-text button.
                    _CustomDictionaryComposerToolBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton,
                                                               Type.Missing,
                                                               Type.Missing, Type.Missing, false);
                    _CustomDictionaryComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_CUSTOMDICTIONARY_TAG";
                    _CustomDictionaryComposerToolBarCommandBarButton.FaceId =
                        _FaceIDCustomDictionary;
                    _CustomDictionaryComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                    _CustomDictionaryComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region PROPERTIES

                    _PropertiesComposerToolBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton,
                                                               Type.Missing,
                                                               Type.Missing, Type.Missing, false);
                    _PropertiesComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_PROPERTIES_TAG";
                    _PropertiesComposerToolBarCommandBarButton.FaceId = _FaceIDProperty;
                    _PropertiesComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
                    _PropertiesComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion
                    #region HELP

                    _HelpComposerToolBarCommandBarButton =
                        (CommandBarButton)
                        TalnoliaOutlookToolbar.Controls.Add(MsoControlType.msoControlButton,
                                                               Type.Missing,
                                                               Type.Missing, Type.Missing, false);
                    _HelpComposerToolBarCommandBarButton.Tag = "QUALAVEL_CBB_HELP_TAG";
                    // Puts help in a group of its own at the end of the bar.
                    _HelpComposerToolBarCommandBarButton.BeginGroup = true;
                    _HelpComposerToolBarCommandBarButton.FaceId = _FaceIDHelp;
                    _HelpComposerToolBarCommandBarButton.TooltipText =
                        _TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
                    _HelpComposerToolBarCommandBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    #endregion

                }
            }
            catch (Exception excep)
            {
                // After logging, TalnoliaOutlookToolbar is either still null (the lookup and
                // creation both failed to produce a bar) or references a bar that may be only
                // partly filled.
                CTransEvents.Log(this, EventLogEntryType.Error, excep);
            }
        }

        /// <summary>
        /// Find an existing Talnolia Toolbar for Outlook Composer.
        /// </summary>
        /// <returns></returns>
        private Microsoft.Office.Core.CommandBar FindOutlookToolbar()
        {
            // We'll use this later so we can return it 
            // if our commandbar is found.
            Microsoft.Office.Core.CommandBar myCommandBar = null;

            // Look through all the toolbars for ours. 
            foreach (Microsoft.Office.Core.CommandBar cmdBar in WordApplication.CommandBars)
            {
                // If the toolbar name is the name you used 
                // above, then you found it.
                if (cmdBar.Name == "Talnolia Outlook Toolbar")
                {
                    // If found it, set the return value and stop looking.
                    myCommandBar = cmdBar;
                    // Stops at the first bar with this name, so only the first match in
                    // CommandBars order is returned; the string must stay identical to the name
                    // passed to CommandBars.Add above or the bar will never be found again.
                    break;
                }
            }
            // Null when no bar matched, which AddOutlookToolbar takes as the signal to create one.
            return myCommandBar;
        }

        /// <summary>
        /// Apply Talnolia Menu to the Word Menu Bar.
        /// </summary>
        private void AddWordMenu()
        {
            // A new menu is created disabled and hidden, filled, and only then enabled and shown,
            // so this path never shows a half-built menu; if an exception interrupts the filling,
            // the enable lines at the end are skipped and a newly created menu stays hidden.
            try
            {
                // Look for an existing menu on the Word Menu Bar. We'll apply this once.
                TalnoliaWordMenu = FindWordMenu();

                // If not present create new menu and insert it in the Menu Bar before the Help menu
                if (TalnoliaWordMenu == null)
                {
                    // The built-in menu bar is fetched by its name; this reference is released
                    // further down once the popup has been added.
                    Microsoft.Office.Core.CommandBar _CustMenuBarCommandBar = WordApplication.CommandBars["Menu Bar"];

                    // The constant is passed as FindControl's Id argument, not as a tag; the
                    // control it finds is used only for its position.
                    const int ControlTag = 30010;
                    // FindControl takes type, Id, tag, visible and recursive; only the Id is
                    // supplied, and the result is the first matching control or null.
                    var helpControl = _CustMenuBarCommandBar.FindControl(Type.Missing, ControlTag, Type.Missing, Type.Missing, Type.Missing);
                    int menuPosition;

                    // Fallback when the control is missing: Before set to Controls.Count inserts
                    // the popup just ahead of the current last control, so with 10 controls the
                    // new menu becomes item 10 and the old last control moves to 11.
                    if (helpControl == null)
                    {
                        // should not happen, but we can never be 100% sure
                        menuPosition = _CustMenuBarCommandBar.Controls.Count;
                        // The "N" format adds grouping and decimals, so in a culture such as en-US
                        // a position of 10 is logged as "10.00".
                        CTransTrace.WriteLine(this, "Help menu item not found on MenuBar. Position = " + menuPosition.ToString("N"));
                    }
                    else
                    {
                        // The popup is inserted before the found control: if it sits at Index 9,
                        // the new menu takes Index 9 and the found control moves to 10.
                        menuPosition = helpControl.Index;
                    }

                    // menuPosition is the Before argument; the final false makes the popup
                    // persistent, which is why FindWordMenu can find it again in a later session.
                    TalnoliaWordMenu = (Microsoft.Office.Core.CommandBarPopup)_CustMenuBarCommandBar.Controls.Add(
                                                             Microsoft.Office.Core.MsoControlType.msoControlPopup,
                                                             Type.Missing, Type.Missing,
                                                             menuPosition, false);

                    // Only the caption is localised; the tag and description below are fixed
                    // strings.
                    TalnoliaWordMenu.Caption = _TransLocalisation.GetResourceString("CBP_TALNOLIA_CAPTION");
                    TalnoliaWordMenu.DescriptionText = "Talnolia Word Menu";
                    // This Tag must match the literal FindWordMenu compares against;
                    // DescriptionText carries the same string but plays no part in the lookup.
                    TalnoliaWordMenu.Tag = "Talnolia Word Menu";
                    // Kept hidden and disabled until all items are added; the end of the fill
                    // block turns both on.
                    TalnoliaWordMenu.Enabled = false;
                    TalnoliaWordMenu.Visible = false;

                    // The control found above is released as soon as its position is known; the
                    // finally repeats the release only if the try did not reach it, and each
                    // attempt logs its own exception instead of failing the method.
                    try
                    {
                        try
                        {
                            if (helpControl != null)
                            {
                                // ReleaseComObject drops this wrapper's reference to the Word
                                // object, and nulling the local stops the finally from releasing
                                // it a second time.
                                Marshal.ReleaseComObject(helpControl);
                                helpControl = null;
                            }
                        }
                        catch (Exception excep)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, excep);
                        }
                    }
                    finally
                    {
                        try
                        {
                            if (helpControl != null)
                            {
                                Marshal.ReleaseComObject(helpControl);
                                helpControl = null;
                            }
                        }
                        catch (Exception excep)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, excep);
                        }
                    }

                    // The same release pattern for the menu bar reference; TalnoliaWordMenu is
                    // still held in its field and is not released here.
                    try
                    {
                        try
                        {
                            if (_CustMenuBarCommandBar != null)
                            {
                                Marshal.ReleaseComObject(_CustMenuBarCommandBar);
                                _CustMenuBarCommandBar = null;
                            }
                        }
                        catch (Exception excep)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, excep);
                        }
                    }
                    finally
                    {
                        try
                        {
                            if (_CustMenuBarCommandBar != null)
                            {
                                Marshal.ReleaseComObject(_CustMenuBarCommandBar);
                                _CustMenuBarCommandBar = null;
                            }
                        }
                        catch (Exception excep)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, excep);
                        }
                    }
                    try
                    {
                        // Collecting and waiting for finalizers makes the wrappers dropped above
                        // finalize now rather than at some later collection.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception excep)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, excep);
                    }

                }

                // This block also runs when an existing menu was found, so the items are added
                // again on each call; old items are deleted first.
                if (TalnoliaWordMenu != null)
                {
                    // Office collections are 1-based, so the first remaining control is always
                    // Controls[1]; each Delete shifts the rest down until Count reaches 0.
                    while (TalnoliaWordMenu.Controls.Count > 0)
                        TalnoliaWordMenu.Controls[1].Delete(Type.Missing);

                    #region DO NOT TRANSLATE MENU ITEMS

                    // _AddCommandBarWordPopup receives the parent and two localised strings and
                    // returns the submenu, which is kept in a field so the buttons below can be
                    // added to it.
                    _PopDoNotTranslate = _TransWord._AddCommandBarWordPopup(TalnoliaWordMenu,
                                                                _TransLocalisation.GetResourceString("WordMessage10"),
                                                                _TransLocalisation.GetResourceString("WordMessage11")
                                                                                );
                    // Each button is created by _AddCommandBarWordButton on the given parent with
                    // two localised strings, a flag and a face id; items appear in the order of
                    // these calls.
                    _MnuBtnDNTThisInstance = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate,
                                                   _TransLocalisation.GetResourceString("WordMessage12"),
                                                   false,
                                                   _TransLocalisation.GetResourceString("WordMessage13"),
                                                   _FaceIDDNTSelectedText
                                                   );
                    // The Tag left on the new button is read back and stored in a companion field
                    // next to the button field.
                    _MnuBtnDNTThisInstanceTag = _MnuBtnDNTThisInstance.Tag;

                    // Highlight and remove follow in this submenu, in the same relative order as
                    // on the toolbar.
                    _MnuBtnHightlight = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate,
                                                                _TransLocalisation.GetResourceString("WordMessage118"),
                                                                false,
                                                                _TransLocalisation.GetResourceString("WordMessage118Tag"),
                                                                _FaceIDHighlight);
                    _MnuBtnHightlightTag = _MnuBtnHightlight.Tag;

                    _MnuBtnRemove = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate,
                                                                _TransLocalisation.GetResourceString("WordMessage200"),
                                                                false,
                                                                _TransLocalisation.GetResourceString("WordMessage200Tag"),
                                                                _FaceIDRemoveDNT);
                    _MnuBtnRemoveTag = _MnuBtnRemove.Tag;
                    // Like its toolbar counterpart, this item is disabled after every rebuild.
                    _MnuBtnRemove.Enabled = false;

                    // This item is last in the do-not-translate submenu, while its toolbar
                    // counterpart sits second; the toolbar and menu orders are set independently.
                    _MnuBtnDNTInAnyDocument = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate,
                                                                _TransLocalisation.GetResourceString("WordMessage16"),
                                                                true,
                                                                _TransLocalisation.GetResourceString("WordMessage17"),
                                                                _FaceIDDNTAnyDocument
                                                                );
                    _MnuBtnDNTInAnyDocumentTag = _MnuBtnDNTInAnyDocument.Tag;
                    #endregion
                    #region TRANSLATE MENU ITEMS

                    // The translate submenu holds one item for selected text and one for the whole
                    // document; only the document item has a toolbar counterpart.
                    _PopTranslate = _TransWord._AddCommandBarWordPopup(TalnoliaWordMenu,
                                                            _TransLocalisation.GetResourceString("WordMessage18"),
                                                            _TransLocalisation.GetResourceString("WordMessage19"));
                    _MnuBtnTranslateText = _TransWord._AddCommandBarWordButton(_PopTranslate,
                                                    _TransLocalisation.GetResourceString("WordMessage20"),
                                                    false,
                                                    _TransLocalisation.GetResourceString("WordMessage77"),
                                                    _FaceIDTranslateSelText
                                                    );
                    _MnuBtnTranslateTextTag = _MnuBtnTranslateText.Tag;
                    _MnuBtnTranslateDocument = _TransWord._AddCommandBarWordButton(_PopTranslate,
                                                    _TransLocalisation.GetResourceString("WordMessage22"),
                                                    false,
                                                    _TransLocalisation.GetResourceString("WordMessage23"),
                                                    _FaceIDTranslateDocument
                                                    );
                    _MnuBtnTranslateDocumentTag = _MnuBtnTranslateDocument.Tag;
                    #endregion
                    #region DICTIONARY MENU ITEMS

                    _PopDictionary = _TransWord._AddCommandBarWordPopup(TalnoliaWordMenu,
                                                        _TransLocalisation.GetResourceString("WordMessage24"),
                                                        _TransLocalisation.GetResourceString("WordMessage25"));
                    // The "Menu" prefix makes the string passed here differ from the bare resource
                    // value, while the toolbar's add-to-dictionary button uses its own literal
                    // tag.
                    _MnuBtnAddTextToDictionary = _TransWord._AddCommandBarWordButton(_PopDictionary,
                                                    _TransLocalisation.GetResourceString("WordMessage26"),
                                                    true,
                                                    "Menu" + _TransLocalisation.GetResourceString("WordMessage5"),
                                                    _FaceIDAddSelTxtToDict
                                                    );
                    _MnuBtnAddTextToDictionaryTag = _MnuBtnAddTextToDictionary.Tag;
                    #endregion
                    #region TOOLS MENU ITEMS

                    // The tools submenu holds custom dictionary loading and language detection.
                    _PopTools = _TransWord._AddCommandBarWordPopup(TalnoliaWordMenu,
                                                _TransLocalisation.GetResourceString("WordMessage34"),
                                                _TransLocalisation.GetResourceString("WordMessage35"));
                    _MnuBtnLoadFromCustomDictionary = _TransWord._AddCommandBarWordButton(_PopTools,
                                                    _TransLocalisation.GetResourceString("WordMessage36"),
                                                    true,
                                                    "Menu" + _TransLocalisation.GetResourceString("WordMessage37"),
                                                    _FaceIDCustomDictionary
                                                    );
                    _MnuBtnLoadFromCustomDictionaryTag = _MnuBtnLoadFromCustomDictionary.Tag;
                    _MnuBtnDetectLanguage = _TransWord._AddCommandBarWordButton(_PopTools,
                                                    _TransLocalisation.GetResourceString("WordMessage38"),
                                                    true,
                                                    "Menu" + _TransLocalisation.GetResourceString("WordMessage39"),
                                                    _FaceIDDetectLanguage
                                                    );
                    _MnuBtnDetectLanguageTag = _MnuBtnDetectLanguage.Tag;
                    // Despite sitting in this region, Properties is added to TalnoliaWordMenu
                    // itself, so it appears as a top-level item after the tools submenu.
                    _MnuBtnProperties = _TransWord._AddCommandBarWordButton(TalnoliaWordMenu,
                                                        _TransLocalisation.GetResourceString("WordMessage40"),
                                                        true,
                                                        _TransLocalisation.GetResourceString("WordMessage41"),
                                                        _FaceIDProperty
                                                        );
                    _MnuBtnPropertiesTag = _MnuBtnProperties.Tag;
                    #endregion
                    #region VIEW MENU ITEMS

                    // The view submenu sits between Properties and Help in the top-level order.
                    _PopViewToolBar = _TransWord._AddCommandBarWordPopup(TalnoliaWordMenu,
                                                            _TransLocalisation.GetResourceString("WordMessage42"),
                                                            _TransLocalisation.GetResourceString("WordMessage43"));
                    // Both view items pass 0 as the face id instead of one of the face fields used
                    // by every other item.
                    _MnuBtnEnableCustomDictionary = _TransWord._AddCommandBarWordButton(_PopViewToolBar,
                                                    _TransLocalisation.GetResourceString("WordMessage36A"),
                                                    false,
                                                    _TransLocalisation.GetResourceString("WordMessage44"),
                                                    0
                                                    );
                    _MnuBtnEnableCustomDictionaryTag = _MnuBtnEnableCustomDictionary.Tag;
                    _MnuBtnEnableDetectLanguage = _TransWord._AddCommandBarWordButton(_PopViewToolBar,
                                                    _TransLocalisation.GetResourceString("WordMessage46"),
                                                    false,
                                                    _TransLocalisation.GetResourceString("WordMessage45"),
                                                    0
                                                    );
                    _MnuBtnEnableDetectLanguageTag = _MnuBtnEnableDetectLanguage.Tag;
                    #endregion
                    #region HELP MENU ITEMS

                    // Help and About are top-level items added after all submenus, so they come
                    // last in the menu.
                    _MnuBtnHelp = _TransWord._AddCommandBarWordButton(TalnoliaWordMenu,
                                                        _TransLocalisation.GetResourceString("WordMessage47"),
                                                        true,
                                                        _TransLocalisation.GetResourceString("WordMessage48"),
                                                        _FaceIDHelp
                                                        );
                    _MnuBtnHelpTag = _MnuBtnHelp.Tag;
                    #endregion
                    #region ABOUT MENU ITEMS

                    _MnuBtnAbout = _TransWord._AddCommandBarWordButton(TalnoliaWordMenu,
                                                        _TransLocalisation.GetResourceString("WordMessage49"),
                                                        true,
                                                        _TransLocalisation.GetResourceString("WordMessage50"),
                                                        _FaceIDAbout
                                                        );
                    _MnuBtnAboutTag = _MnuBtnAbout.Tag;
                    #endregion

                    // Reached for both new and found menus, so a found menu that was hidden is
                    // shown again once it has been refilled.
                    TalnoliaWordMenu.Enabled = true;
                    TalnoliaWordMenu.Visible = true;
                }
            }
            catch (Exception excep)
            {
                // Any failure above skips the enable lines; the finally still runs the collection.
                CTransEvents.Log(this, EventLogEntryType.Error, excep);
            }
            finally
            {
                // Runs on every exit, so on the creation path garbage is collected twice: once
                // after the releases and once here.
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception excep)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, excep);
                }
            }

        }

        /// <summary>
        /// Find an existing Talnolia Menu on the Word Menu Bar.
        /// </summary>
        /// <returns></returns>
        private Microsoft.Office.Core.CommandBarPopup FindWordMenu()
        {
            // We'll use this later so we can return it 
            // if our commandbar is found.
            Microsoft.Office.Core.CommandBarPopup myWordMenu = null;

            // The loop walks this bar's controls in menu order; this reference is not released in
            // this method.
            Microsoft.Office.Core.CommandBar _CustomMenuBarCommandBar = WordApplication.CommandBars["Menu Bar"];

            // Loop each control of the Menu Bar and watch the tags.
            foreach (Microsoft.Office.Core.CommandBarControl ctrl in _CustomMenuBarCommandBar.Controls)
            {
                // If the toolbar Tag is the Tag you used above, then you found it.
                if (ctrl.Tag == "Talnolia Word Menu")
                {
                    // If found it, set the return value and break.
                    myWordMenu = (Microsoft.Office.Core.CommandBarPopup)ctrl;
                    // The first control carrying the tag wins; the cast throws
                    // InvalidCastException if that control is not a popup, and AddWordMenu's catch
                    // then logs it.
                    break;
                }
            }
            // Null when no control carries the tag, which makes AddWordMenu create and insert a
            // new popup.
            return myWordMenu;
        }

    }
}
