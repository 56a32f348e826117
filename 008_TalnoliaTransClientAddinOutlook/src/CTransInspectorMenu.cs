/*
 * Builds and drives the Talnolia menu and toolbar inside one Outlook inspector window, for three
 * kinds of item: sent mail (read-only), unsent mail being composed, and contacts.
 * CreateMenuToolbar picks the builder from the item type. The constructor subscribes to the
 * add-in's static UseTalnoliaServiceSwitch event, so every open inspector hides or shows its
 * buttons when the service is turned off or on. The click handlers share two pieces of state:
 * _Inspector, which supplies the active flag, the current item and the editor objects, and
 * _TransClientUser, which holds the user's settings. Most handlers do nothing unless the inspector
 * is active, and they log failures instead of rethrowing them. Their work is to open dialogs,
 * translate or detect the language of the mail, add selected text to the dictionary drafts, and
 * create do-not-translate (DNT) entries or bookmarks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.Diagnostics;
using Microsoft.Office.Interop.Word;
using Exception = System.Exception;

namespace Talnolia.TransClient.Addin.Outlook
{
    /// <summary>Represents an outlook item menu. </summary>
    /// <remarks>This class intializes the outlook item menu and toolbar events</remarks>
    public partial class CTransInspectorMenu
    {
        /// <summary>
        /// The inspector wrapper this menu belongs to. Every handler reads ActiveFlag, CurrentItem,
        /// EditorType and the HTML, RTF, plain-text or Word editor objects from it, so it must be
        /// set before any button can fire.
        /// </summary>
        CInspector _Inspector;
        /// <summary>
        /// Copied from Connect.Addin in Initialize. The static add-in calls elsewhere in this class
        /// go through the CTransOutlookAddin type, not through this field.
        /// </summary>
        CTransOutlookAddin _TransOutlookAddin;
        /// <summary>
        /// Settings of the current user. The field can be replaced after construction: the contact
        /// switch rebuilds it from the current email address on every call, the properties handlers
        /// create or fetch it when it is null, and the translation checker receives it by ref and
        /// may swap it.
        /// </summary>
        Common.CTransClientUser _TransClientUser;
        /// <summary>
        /// Set to true in CreateMenuToolbar when the inspector shows a ContactItem. It is never
        /// reset in this class.
        /// </summary>
        bool _blnContactInspector;

        #region "Menu Buttons"

        /// <summary>
        /// The menu and toolbar fields hold COM references to the command bar controls. The switch
        /// methods and the highlight toggle set properties on them directly, so the builders called
        /// from CreateMenuToolbar must have assigned them first; a null field throws inside the
        /// caller's try block.
        /// </summary>
        private Office.CommandBarPopup _TalnoliaMenu;

        //dummy Talnolia Menu
        private Office.CommandBarPopup _TalnoliaDummyMenu;
        /// <summary>
        /// Popup grouping the do-not-translate entries. Only the mail switch hides and shows it,
        /// together with its child buttons.
        /// </summary>
        private Office.CommandBarPopup _DonotTranslateMenuCommandBarPopup;

        //Menu
        private Office.CommandBarButton _DonotTranslateThisInstanceMenuCommandBarButton;
        /// <summary>
        /// Menu entry for adding a DNT entry that applies in every document. The composer handler
        /// for it reads the selection from the HTML, RTF or plain-text editor.
        /// </summary>
        private Office.CommandBarButton _DonotTranslateInAnyDocumentMenuCommandBarButton;
        /// <summary>
        /// Highlight toggle entry. HightLightSwitch_Composer_Click swaps its FaceId and caption on
        /// every click so they reflect the item's DNTHighLightSwitch.
        /// </summary>
        private Office.CommandBarButton _HightLightDntThisInstanceMenuCommandBarButton;
        /// <summary>
        /// Remove-DNT entry. The highlight toggle enables it only while highlighting is on and
        /// disables it when highlighting is turned off.
        /// </summary>
        private Office.CommandBarButton _RemoveDntThisInstanceMenuCommandBarButton;
        /// <summary>
        /// Filter entry. FilterEnable and FilterDisable toggle it and check it for null first,
        /// because it may never have been assigned for the current item kind.
        /// </summary>
        private Office.CommandBarButton _FilterMenuCommandBarButton;
        private Office.CommandBarButton _TranslateMenuCommandBarButton;
        private Office.CommandBarButton _SetLanguageForRecipientMenuCommandBarButton;
        /// <summary>
        /// Set-language entry. Only the contact switch touches it; its click opens
        /// CTransSetLanguage for the current contact.
        /// </summary>
        private Office.CommandBarButton _SetLanguageMenuCommandBarButton;
        private Office.CommandBarPopup _DictionaryMenuCommandBarPopup;
        private Office.CommandBarButton _AddSelectedTextToDictionaryMenuCommandBarButton;
        private Office.CommandBarPopup _ToolsMenuCommandBarPopup;
        /// <summary>
        /// Tools popup as used by the contact inspector. The contact switch hides it when the
        /// service is off and shows it when the service is on.
        /// </summary>
        private Office.CommandBarPopup _ToolBarMenuCommandBarPopup;
        private Office.CommandBarButton _CustomDictionaryMenuCommandBarButton;
        private Office.CommandBarButton _DetectLanguageMenuCommandBarButton;
        private Office.CommandBarButton _PropertiesMenuCommandBarButton;
        /// <summary>
        /// View Toolbar popup. Its entries are check-style buttons whose click handlers flip
        /// between msoButtonUp and msoButtonDown.
        /// </summary>
        private Office.CommandBarPopup _ViewToolbarMenuCommandBarPopup;
        /// <summary>
        /// View Toolbar entry for the custom dictionary, shown by the contact switch when the
        /// service is on. Its handler mirrors the button state into the user's
        /// CustomDictionaryToolbarButtonVisibleForOutlookInspector preference.
        /// </summary>
        private Office.CommandBarButton _CustomDictionaryViewToolbarMenuCommandBarButton;
        private Office.CommandBarButton _HelpMenuCommandBarButton;
        private Office.CommandBarButton _GettingStartedMenuCommandBarButton;
        private Office.CommandBarButton _AboutTalnoliaMenuCommandBarButton;

        #endregion

        #region "Toolbar Buttons"

        private Office.CommandBar _QualaVel;
        /// <summary>
        /// The toolbar buttons mirror the menu entries so that the switch methods can set the menu
        /// and the toolbar in step; each pair is assigned the same visibility in the same branch.
        /// </summary>
        private Office.CommandBarButton _DonotTranslateThisInstanceToolbarCommandBarButton;
        private Office.CommandBarButton _HightLightDntThisInstanceToolbarCommandBarButton;
        private Office.CommandBarButton _RemoveDntThisInstanceToolbarCommandBarButton;
        private Office.CommandBarButton _DonotTranslateInAnyDocumentToolbarCommandBarButton;
        /// <summary>
        /// Contact toolbar counterpart of the set-language menu entry, switched only by
        /// UseTalnoliaServiceSwitch_Contact.
        /// </summary>
        private Office.CommandBarButton _SetLanguageToolbarCommandBarButton;
        private Office.CommandBarButton _FilterToolbarCommandBarButton;
        private Office.CommandBarButton _TranslateToolbarCommandBarButton;
        private Office.CommandBarButton _SetLanguageForRecipientToolbarCommandBarButton;
        private Office.CommandBarButton _AddSelectedTextToDictionaryToolbarCommandBarButton;
        /// <summary>
        /// The switch methods show this button only if the user's
        /// CustomDictionaryToolbarButtonVisibleForOutlookInspector preference is true. The View
        /// Toolbar handlers flip both the button and that preference.
        /// </summary>
        private Office.CommandBarButton _CustomDictionaryToolbarCommandBarButton;
        /// <summary>
        /// Shown or hidden only by DetectLanguageViewToolbarCommandBarButton_Message_Click, which
        /// also stores the choice in the user's
        /// DetectLanguageToolbarButtonVisibleForOutlookInspector preference.
        /// </summary>
        private Office.CommandBarButton _DetectLanguageToolbarCommandBarButton;
        private Office.CommandBarButton _PropertiesToolbarCommandBarButton;
        private Office.CommandBarButton _HelpToolbarCommandBarButton;
        #endregion

        #region "Constructor"

        /// <summary>Constructor</summary>
        /// <param name="Inspector">Represents outlook item inspector window</param>
        public CTransInspectorMenu(CInspector Inspector)
        {
            // The inspector is stored before the event subscription, because the switch handler
            // dereferences _Inspector.CurrentItem as soon as the event is raised.
            _Inspector = Inspector;

            /*Trans Outlook Add-in*/
            CTransOutlookAddin.UseTalnoliaServiceSwitch += new CTransOutlookAddin.UseTalnoliaServiceSwitchHandler(UseTalnoliaServiceSwitch);

            // Initialize runs after the subscription. The static event keeps a delegate to this
            // instance, so the instance stays reachable for as long as it remains subscribed.
            Initialize();
        }

        /// <summary>Initialization of common variables</summary>
        public void Initialize()
        {
            // Both values come from the shared Connect.Addin object. _TransClientUser may still be
            // null afterwards, which is why several handlers fetch or build a user again before
            // using it.
            _TransOutlookAddin = Connect.Addin.TransOutlookAddin;
            _TransClientUser = Connect.Addin.TransClientUser;
        }
        #endregion  
        /// <summary>To set inspector menue/toobar visibility ON/OFF</summary>
        /// <param name="UseTalnoliaService">talnolia service swtiching ON/OFF</param>
        /// <remarks>When service is OFF no talnolia buttons are visible</remarks>
        /// <remarks>When service is ON talnolia buttons are visible</remarks>
        //Switching of UI Elements based on UseTalnoliaService Windows Menu item
        private void UseTalnoliaServiceSwitch(bool UseTalnoliaService)
        {
            // The order of the checks matters. A sent mail must be caught before the plain
            // CMailItem test, so that read-only messages use the message layout and unsent mail
            // falls through to the composer layout. Items of any other type are left untouched.
            if (_Inspector.CurrentItem is CContactItem)
            {
                // A contact inspector has its own smaller set of buttons, so it gets its own
                // visibility rules.
                UseTalnoliaServiceSwitch_Contact(UseTalnoliaService);
            }
            else if (_Inspector.CurrentItem is CMailItem && ((CMailItem)_Inspector.CurrentItem).Sent)
            {
                // A sent mail is handled by UseTalnoliaServiceSwitch_Message, which is not part of
                // this file.
                UseTalnoliaServiceSwitch_Message(UseTalnoliaService);
            }
            else if (_Inspector.CurrentItem is CMailItem)
            {
                // An unsent mail is a composer window and gets the full DNT, dictionary and
                // translate button set.
                UseTalnoliaServiceSwitch_Mail(UseTalnoliaService);
            }
        }

        //Windows->UseTalnoliaService Menu Click

        /// <summary>To set Mail inspector menue/toobar visibility ON/OFF</summary>
        /// <param name="pUseTalnoliaService">talnolia service swtiching ON/OFF</param>
        /// <remarks>When service is OFF no talnolia buttons are visible</remarks>
        /// <remarks>When service is ON talnolia buttons are visible</remarks>
        //Switching of UI Elements based on UseTalnoliaService Windows Menu item
        private void UseTalnoliaServiceSwitch_Mail(bool pUseTalnoliaService)
        {
            // Any failure, such as an unassigned button field throwing NullReferenceException, is
            // logged and swallowed. The assignments after the failing one are then skipped, so the
            // menu can be left partly switched.
            try
            {
                if (_TransClientUser == null)
                {
                    // The user is fetched from the add-in only when missing. It is needed only in
                    // the "on" branch, to read the custom dictionary toolbar preference.
                    _TransClientUser = Connect.Addin.GetTransClientUser();
                }

                // With the service off, every Talnolia feature entry is hidden. Help, Getting
                // Started and About stay visible, so the user can still reach the help pages and
                // the product information.
                if (pUseTalnoliaService == false)
                {
                    //Menu
                    _DonotTranslateMenuCommandBarPopup.Visible = false;
                    _DonotTranslateThisInstanceMenuCommandBarButton.Visible = false;
                    _DonotTranslateInAnyDocumentMenuCommandBarButton.Visible = false;
                    _HightLightDntThisInstanceMenuCommandBarButton.Visible = false;
                    _RemoveDntThisInstanceMenuCommandBarButton.Visible = false;
                    _TranslateMenuCommandBarButton.Visible = false;
                    _SetLanguageForRecipientMenuCommandBarButton.Visible = false;
                    _DictionaryMenuCommandBarPopup.Visible = false;
                    _AddSelectedTextToDictionaryMenuCommandBarButton.Visible = false;
                    _ToolsMenuCommandBarPopup.Visible = false;
                    _CustomDictionaryMenuCommandBarButton.Visible = false;
                    _PropertiesMenuCommandBarButton.Visible = false;
                    _ViewToolbarMenuCommandBarPopup.Visible = false;
                    _CustomDictionaryMenuCommandBarButton.Visible = false;
                    // The help-related entries are set visible in both branches, so turning the
                    // service off never removes them.
                    _HelpMenuCommandBarButton.Visible = true;
                    _GettingStartedMenuCommandBarButton.Visible = true;
                    _AboutTalnoliaMenuCommandBarButton.Visible = true;

                    //Toolbar
                    _DonotTranslateThisInstanceToolbarCommandBarButton.Visible = false;
                    _DonotTranslateInAnyDocumentToolbarCommandBarButton.Visible = false;
                    _HightLightDntThisInstanceToolbarCommandBarButton.Visible = false;
                    _RemoveDntThisInstanceToolbarCommandBarButton.Visible = false;
                    _TranslateToolbarCommandBarButton.Visible = false;
                    _SetLanguageForRecipientToolbarCommandBarButton.Visible = false;
                    _AddSelectedTextToDictionaryToolbarCommandBarButton.Visible = false;
                    _CustomDictionaryToolbarCommandBarButton.Visible = false;
                    _PropertiesToolbarCommandBarButton.Visible = false;
                    _HelpToolbarCommandBarButton.Visible = true;
                    
                }
                else
                {
                    //Menu
                    _DonotTranslateMenuCommandBarPopup.Visible = true;
                    _DonotTranslateThisInstanceMenuCommandBarButton.Visible = true;
                    _DonotTranslateInAnyDocumentMenuCommandBarButton.Visible = true;
                    _HightLightDntThisInstanceMenuCommandBarButton.Visible = true;
                    _RemoveDntThisInstanceMenuCommandBarButton.Visible = true;
                    _TranslateMenuCommandBarButton.Visible = true;
                    _SetLanguageForRecipientMenuCommandBarButton.Visible = true;
                    _DictionaryMenuCommandBarPopup.Visible = true;
                    _AddSelectedTextToDictionaryMenuCommandBarButton.Visible = true;
                    _ToolsMenuCommandBarPopup.Visible = true;
                    _CustomDictionaryMenuCommandBarButton.Visible = true;
                    _PropertiesMenuCommandBarButton.Visible = true;
                    _ViewToolbarMenuCommandBarPopup.Visible = true;
                    _CustomDictionaryMenuCommandBarButton.Visible = true;
                    _HelpMenuCommandBarButton.Visible = true;
                    _GettingStartedMenuCommandBarButton.Visible = true;
                    _AboutTalnoliaMenuCommandBarButton.Visible = true;
                    //Toolbar
                    _DonotTranslateThisInstanceToolbarCommandBarButton.Visible = true;
                    _DonotTranslateInAnyDocumentToolbarCommandBarButton.Visible = true;
                    _HightLightDntThisInstanceToolbarCommandBarButton.Visible = true;
                    _RemoveDntThisInstanceToolbarCommandBarButton.Visible = true;
                    _TranslateToolbarCommandBarButton.Visible = true;
                    _SetLanguageForRecipientToolbarCommandBarButton.Visible = true;
                    _AddSelectedTextToDictionaryToolbarCommandBarButton.Visible = true;

                    // The custom dictionary toolbar button is shown only when the user preference
                    // is true. When the preference is false it is not forced hidden; it keeps
                    // whatever visibility it already had, which after an "off" call is hidden.
                    if (_TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector == true)
                    {
                        _CustomDictionaryToolbarCommandBarButton.Visible = true;
                    }

                    // Properties and Help are shown whatever the user's toolbar preferences are.
                    _PropertiesToolbarCommandBarButton.Visible = true;
                    _HelpToolbarCommandBarButton.Visible = true;
                   
                }
            }
            catch (Exception ex)
            {
                // Errors go to the event log through CTransEvents with the Error entry type; the
                // user sees no message.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>To set contact inspector menue/toobar visibility ON/OFF</summary>
        /// <param name="pUseTalnoliaService">talnolia service swtiching ON/OFF</param>
        //Switching of UI Elements based on UseTalnoliaService Windows Menu item in contact inspector
        private void UseTalnoliaServiceSwitch_Contact(bool pUseTalnoliaService)
        {
            // Declared outside the try block so that it is in scope for the whole method body.
            string strUserEmailAddress = null;
            try
            {
                // Without an inspector there are no buttons to switch, so the method returns
                // without doing anything.
                if (_Inspector == null)
                {
                    return;
                }

                // A new CTransClientUser is built from the current Outlook user's email address on
                // every call, replacing whatever object the field held. The preference read later
                // in this method comes from that new object.
                strUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
                _TransClientUser = new Common.CTransClientUser(strUserEmailAddress);

                // The work is split into four if blocks: menu off, menu on, toolbar off, toolbar
                // on. Because the flag is a bool, exactly one block of each pair runs.
                if (pUseTalnoliaService == false)
                {
                    //Menu
                    _SetLanguageMenuCommandBarButton.Visible = false;

                    //Tools Menu
                    _ToolBarMenuCommandBarPopup.Visible = false;
                    _CustomDictionaryMenuCommandBarButton.Visible = false;
                    // For contacts the Properties entry stays visible even when the service is
                    // off, unlike in the mail composer.
                    _PropertiesMenuCommandBarButton.Visible = true;

                    //View Toolbar
                    _ViewToolbarMenuCommandBarPopup.Visible = false;
                    _CustomDictionaryMenuCommandBarButton.Visible = false;

                    //Help Menu
                    _HelpMenuCommandBarButton.Visible = true;
                    _GettingStartedMenuCommandBarButton.Visible = true;
                    _AboutTalnoliaMenuCommandBarButton.Visible = true;

                }
                if (pUseTalnoliaService == true)
                {
                    //Menu
                    _SetLanguageMenuCommandBarButton.Visible = true;
                    //Tools Menu
                    _ToolBarMenuCommandBarPopup.Visible = true;
                    _CustomDictionaryMenuCommandBarButton.Visible = true;

                    _PropertiesMenuCommandBarButton.Visible = true;

                    //View Toolbar
                    _ViewToolbarMenuCommandBarPopup.Visible = true;
                    // The View Toolbar custom dictionary entry reappears with the service on. The
                    // "off" branch does not touch it, because hiding its parent popup removes it
                    // from view.
                    _CustomDictionaryViewToolbarMenuCommandBarButton.Visible = true;


                    //Help Menu
                    _HelpMenuCommandBarButton.Visible = true;
                    _GettingStartedMenuCommandBarButton.Visible = true;
                    _AboutTalnoliaMenuCommandBarButton.Visible = true;

                }

                if (pUseTalnoliaService == false)
                {
                    //Toolbar
                    _SetLanguageToolbarCommandBarButton.Visible = false;
                    // With the service off, the custom dictionary toolbar button is hidden
                    // whatever the user preference says.
                    _CustomDictionaryToolbarCommandBarButton.Visible = false;
                    
                    _PropertiesToolbarCommandBarButton.Visible = true;
                    _HelpToolbarCommandBarButton.Visible = true;
                }
                if (pUseTalnoliaService == true)
                {

                    //Toolbar
                    _SetLanguageToolbarCommandBarButton.Visible = true;

                    // With the service on, the button comes back only if the newly built user's
                    // preference allows it.
                    if (_TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector == true)
                    {
                        _CustomDictionaryToolbarCommandBarButton.Visible = true;
                    }

                    _PropertiesToolbarCommandBarButton.Visible = true;
                    _HelpToolbarCommandBarButton.Visible = true;
                }
               

            }
            catch (Exception ex)
            {
                // Logged only; a failure part-way through leaves the remaining buttons as they
                // were.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>To set language menu click event of contact outlook item</summary>
        private void SetLanguageCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {

                    // The current item is cast to CContactItem, so this handler expects a contact
                    // inspector. A different item type throws InvalidCastException, which the
                    // catch below logs.
                    CTransSetLanguage objTransLanguageSelection = new CTransSetLanguage((CContactItem)_Inspector.CurrentItem, _TransClientUser);
                    // Shown modally, so the set-language dialog blocks the inspector until it is
                    // closed.
                    objTransLanguageSelection.ShowDialog();

                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Contact Inpsector->Tools->CustomDictionary
        /// <summary>To launch configure tdm custom dictionary window</summary>
        private void CustomDictionaryCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Opens the custom dictionary dialog with the current user's settings,
                    // modally.
                    LoadFromCustomDictionary objCustomDictionary = new LoadFromCustomDictionary(_TransClientUser);
                    objCustomDictionary.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Inspector->Tools->Properties
        /// <summary>To launch properties window</summary>
        private void PropertiesCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            // Entry and exit are traced around the whole handler, including the modal dialog.
            Talnolia.Common.CTransTrace.WriteLine(this, "Function entry");

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    string strUserEmailAddress;

                    // The user is created on demand from the current Outlook email address when
                    // none has been loaded yet.
                    if (_TransClientUser == null)
                    {
                        strUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
                        _TransClientUser = new Common.CTransClientUser(strUserEmailAddress);
                    }
                    // The service setting is captured before the dialog opens, so the code can
                    // tell afterwards whether the dialog changed it.
                    bool blnUseTranslationService = _TransClientUser.UseTranslationServiceForOutlook;
                    CTransProperties objProperties = new CTransProperties(true, _TransClientUser, null);
                    // The first argument is true for the read-only and contact variants; the
                    // composer variants pass false and the current mail item instead of null.
                    DialogResult result=objProperties.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // The service change is passed on only after OK and only if the value
                        // actually changed. Example: captured true, dialog turns it off, so
                        // UseTalnoliaService(false) is called; Cancel, or an unchanged value,
                        // calls nothing.
                        if (blnUseTranslationService != _TransClientUser.UseTranslationServiceForOutlook)
                        {
                            CTransOutlookAddin.UseTalnoliaService(_TransClientUser.UseTranslationServiceForOutlook);
                        }
                    }
                    // The dialog is disposed after its result has been read. The null check and
                    // assignment that follow only clear the local variable.
                    objProperties.Dispose();
                    if (objProperties != null)
                    {
                        objProperties = null;
                    }
               }
           }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }

            // The exit trace is also written when an exception was logged above.
            Talnolia.Common.CTransTrace.WriteLine(this, "Function exit");
        }

        //View Toolbar->CustomDictionary
        /// <summary>To change view the toolbar window</summary>
        private void CustomDictionaryViewToolbarCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                // This is a two-state toggle. A pressed button is released, the toolbar button is
                // hidden and the preference is set to false; a released button is pressed, the
                // toolbar button is shown and the preference is set to true. Any other button
                // state does nothing. This contact variant does not check ActiveFlag.
                if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonDown)
                {
                    //turn it up
                    Ctrl.State = Office.MsoButtonState.msoButtonUp;

                    _CustomDictionaryToolbarCommandBarButton.Visible = false;

                    // The choice is stored on the user object so that the service switch can
                    // respect it later when it shows the toolbar again.
                    _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = false;
                }
                else if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonUp)
                {
                    //turn it down
                    Ctrl.State = Office.MsoButtonState.msoButtonDown;

                    _CustomDictionaryToolbarCommandBarButton.Visible = true;

                    _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = true;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Help-Help
        private void HelpCommandBarButton_Click(Office.CommandBarButton Ctrl,
                      ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Help is opened on the topic for the contact window; the mail variants pass
                    // their own topic names.
                    CTransOutlookUtils.ShowHelp("Working_from_the_Contact_Window.htm");
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Help->About Talnolia
        /// <summary>To launch about tool</summary>
        private void AboutTalnoliaCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // The version title comes from the localized resource strings, like every
                    // other user-facing text in this class.
                    string strTITLE_ABOUT_US_VERSION = CTransOutlookUtils.GetResourceString("CBB_ABOUT_US_VERSION");
                    // The About dialog receives the user's email address, activation code and
                    // localisation language id, so _TransClientUser must be loaded; a null user
                    // throws here and the exception is logged.
                    Talnolia.TransClient.Activation.AboutTalnolia objAbout = new Talnolia.TransClient.Activation.AboutTalnolia(_TransClientUser.EmailAddress, _TransClientUser.ActivationCode,
                                 strTITLE_ABOUT_US_VERSION, _TransClientUser.LocalisationLanguageId);
                    objAbout.ShowDialog();

                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Help->Getting Started
        /// <summary>To launch getting started page</summary>
        private void GettingStartedCommandBarButton_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                if (_Inspector.ActiveFlag == true)
                {
                    // The Getting Started URL is read from a configuration built for the
                    // enumEntProd product type, whatever the user's own product type is.
                    Common.CTransConfig objConfig = new Common.CTransConfig(Talnolia.Common.EProductType.enumEntProd);
                    string strUrl = objConfig.GettingStartedURL;
                    // The URL is opened by starting IExplore.exe with the URL as its argument. If
                    // the process cannot be started, Process.Start throws and the exception is
                    // logged.
                    Process.Start("IExplore.exe", strUrl);
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->Filter
        /// <summary>To show filter states</summary>
        private void FilterCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                     _Inspector.CurrentItem is CMailItem)
                {
                    // The CMailItem test in the condition above makes this cast succeed.
                    CMailItem objMailItem = (CMailItem)_Inspector.CurrentItem;
                    // A mail without a TransFilter has no filter states to show, so the click does
                    // nothing.
                    if (objMailItem.TransFilter != null)
                    {
                        objMailItem.TransFilter.ShowFilterStates();
                    }
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->Translate
        /// <summary>To translate the current mail</summary>
        private void TranslateCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // The blank-mail warning text is loaded before the checks that may need it.
                    string strMSGBX_WARNG_BLKMAIL = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
                    string strMessageBody = null;
                    string strSubject = null;
                    // The read-only path passes false for the show-translate option and mode 0 to
                    // CheckUserProductLimit, together with an empty StructDelegates; the composer
                    // path passes true and mode 1.
                    bool blnShowTranslateOption = false;
                    
                    //--- Corp UserType check - While switched off Talnolia in outlook --- Start

                    if (_TransClientUser.IsCorpUser == true &&
                        _TransClientUser.UseTranslationServiceForOutlook == false)
                    {
                        // A corporate user who has the Outlook service switched off is told so,
                        // and translation stops.
                        System.Windows.Forms.MessageBox.Show(
                            CTransOutlookUtils.GetResourceString("MSGBX_OUTLOOK_TALNOLIA_SERVICE_STATUS_FOR_USER"),
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }

                    //--- Corp UserType check - While switched off Talnolia in outlook --- End

                   
                    ((CMailItem)_Inspector.CurrentItem).Save();
                    // Body and Subject are read after the item's Save call.
                    strMessageBody = ((CMailItem)_Inspector.CurrentItem).Body;
                    strSubject = ((CMailItem)_Inspector.CurrentItem).Subject;

                    int intMessageLength = 0;

                    if (strSubject != null)
                    {
                        strSubject = strSubject.Trim();
                    }

                    if (strMessageBody != null)
                    {
                        // The length is taken before trimming, so intMessageLength is 0 only for a
                        // truly empty body. A body of "   " has length 3 but trims to "", and the
                        // == "" test still treats it as blank.
                        intMessageLength = strMessageBody.Length;
                        strMessageBody = strMessageBody.Trim();
                    }

                    // A mail counts as blank only when both the body and the subject are empty
                    // after trimming. Example: body "" and subject "Hi" passes on to
                    // CheckUserProductLimit; body "" and subject "  " stops with the blank-mail
                    // warning.
                    if ((strMessageBody == null || strMessageBody == "" || intMessageLength == 0))
                    {
                        if ((strSubject == null || strSubject == ""))
                        {
                            System.Windows.Forms.MessageBox.Show(
                                strMSGBX_WARNG_BLKMAIL,
                                CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }
                    }

                    ((CMailItem)_Inspector.CurrentItem).CheckUserProductLimit(0, new Common.StructDelegates(), blnShowTranslateOption);
                }
            }
            catch (System.Exception exceptionObj)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Mail Item Inspector->Talnolia->Dictionary->AddSelectedTextToDictionary
        /// <summary>To add selected text to draft dictionary</summary>
        private void AddSelectedTextToDictionaryCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            // Declared outside the try block so that the TDM catch can put the selected text into
            // its message.
            string strSelectedWord = "";

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                  _Inspector.CurrentItem is CMailItem)
                {
                    // Only the HTML editor is handled in the read-only window; with any other
                    // editor type the click does nothing.
                    if (_Inspector.EditorType == OlEditorType.olEditorHTML)
                    {
                        mshtml.IHTMLTxtRange objMailSubRange = null;
                        mshtml.IHTMLDocument2 objHtmldoc = null;
                        mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                        // The selection is read through the mshtml object model: document, then
                        // selection object, then a text range, then its plain text.
                        objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                        objMessgeSelectionObject = objHtmldoc.selection;
                        objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();
                        strSelectedWord = objMailSubRange.text;


                        // The text is trimmed so that a selection made only of whitespace counts
                        // as no selection.
                        if (strSelectedWord != null)
                        {
                            strSelectedWord = strSelectedWord.Trim();
                        }

                        // With nothing selected the user is told so, and no draft is created.
                        if (strSelectedWord == null || strSelectedWord == "")
                        {
                            string strMsgBoxText = CTransOutlookUtils.GetResourceString("ADDTODICTIONARY_NO_SELECTION");
                            string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");
                            System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                            return;
                        }


                        // A new drafts object is created on every click; the draft uses the user's
                        // email address, the Outlook source-app value, an empty fourth argument
                        // and the message's source language.
                        TDM.CDictionaryDrafts objDictionaryDraft = new TDM.CDictionaryDrafts();

                        objDictionaryDraft.CreateDEDraft(_TransClientUser.EmailAddress, strSelectedWord
           , TDM.CTDMCommon.SourceApp.Windows_Outlook, "",
           ((CMailItem)_Inspector.CurrentItem).MessageProperties.SourceLanguage);
                        
                    }


                }
            }
            catch (Talnolia.TransClient.TDM.CTransClientTDMEx objException)
            {
                // Error number 2001 is answered with the MSGBX_ALREADY_IN_DRAFT message; every
                // other TDM error shows the exception's own ErrorMessage.
                if (objException.ErrorNo == 2001)
                {
                    string strMsgAlreadyDraft = CTransOutlookUtils.GetResourceString("MSGBX_ALREADY_IN_DRAFT");
                    // The <#STRING#> placeholder in the resource text is replaced by the trimmed
                    // selection. Example: selecting " widget " gives a message containing
                    // "widget".
                    strMsgAlreadyDraft = strMsgAlreadyDraft.Replace("<#STRING#>", strSelectedWord);
                    System.Windows.Forms.MessageBox.Show(strMsgAlreadyDraft,
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // TDM errors are shown to the user, not logged.
                    System.Windows.Forms.MessageBox.Show(objException.ErrorMessage,
                        CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (System.Exception exceptionObj)
            {
                // Any non-TDM failure is only logged.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Mail Item Inspector->Talnolia->Dictionary->DictionaryManager
        /// <summary>To launch dictionary manager</summary>
        private void DictionaryManagerCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                if (_Inspector.ActiveFlag == true)
                {
                    // StartDictionaryManager is called only while the inspector is active; the
                    // composer handler uses it the same way.
                    StartDictionaryManager();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->Tools->CustomDictionary
        /// <summary>To launch tdm custom dictionary window</summary>
        private void CustomDictionaryCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Same behaviour as the contact custom dictionary handler: a modal dialog for
                    // the current user.
                    LoadFromCustomDictionary objCustomDictionary = new LoadFromCustomDictionary(_TransClientUser);
                    objCustomDictionary.ShowDialog();

                   

                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->DetectLanguage
        /// <summary>To detect language of the current mail</summary>
        private void DetectLanguageCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // The body is read only to test for blank mail; the detection call below reads
                    // Body again, untrimmed.
                    string strMessageBody = ((CMailItem)_Inspector.CurrentItem).Body;

                    string strMSGBX_DETECT_BLKMAIL = CTransOutlookUtils.GetResourceString("MSGBX_DETECT_BLKMAIL");
                    // Null is kept as null so that the following test covers both a missing body
                    // and a whitespace-only body.
                    strMessageBody = (strMessageBody == null) ? null : strMessageBody.Trim();
                    // Language detection is refused for an empty body. Unlike translation, a
                    // non-empty subject does not count.
                    if (strMessageBody == null || strMessageBody == "")
                    {
                        System.Windows.Forms.MessageBox.Show(
                            strMSGBX_DETECT_BLKMAIL,
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }

                    ((CMailItem)_Inspector.CurrentItem).DetectLanguage(((CMailItem)_Inspector.CurrentItem).Body);

                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->ToolsMenu->DetectLanguage
        /// <summary>To detect language of the current mail</summary>
        private void _DetectLanguageMenuCommandBarButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Menu-entry twin of the toolbar detect-language handler, with identical checks.
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    string strMessageBody = ((CMailItem)_Inspector.CurrentItem).Body;

                    string strMSGBX_DETECT_BLKMAIL = CTransOutlookUtils.GetResourceString("MSGBX_DETECT_BLKMAIL");
                    strMessageBody = (strMessageBody == null) ? null : strMessageBody.Trim();
                    // Whitespace-only and null bodies both stop here with the detect-blank
                    // message.
                    if (strMessageBody == null || strMessageBody == "")
                    {
                        System.Windows.Forms.MessageBox.Show(
                            strMSGBX_DETECT_BLKMAIL,
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }


                    ((CMailItem)_Inspector.CurrentItem).DetectLanguage(((CMailItem)_Inspector.CurrentItem).Body);

                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->ViewToolbar->DetectLanguage
        /// <summary>To chnage the view of detect language button</summary>
        private void DetectLanguageViewToolbarCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Same two-state toggle as the custom dictionary view entry, but it drives the
                    // detect-language toolbar button and its own user preference.
                    if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonDown)
                    {
                        //turn it up
                        Ctrl.State = Office.MsoButtonState.msoButtonUp;

                        _DetectLanguageToolbarCommandBarButton.Visible = false;

                        // Storing false lets later code that reads
                        // DetectLanguageToolbarButtonVisibleForOutlookInspector keep the button
                        // hidden.
                        _TransClientUser.DetectLanguageToolbarButtonVisibleForOutlookInspector = false;
                    }
                    else if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonUp)
                    {
                        //turn it down
                        Ctrl.State = Office.MsoButtonState.msoButtonDown;

                        _DetectLanguageToolbarCommandBarButton.Visible = true;

                        _TransClientUser.DetectLanguageToolbarButtonVisibleForOutlookInspector = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Mail Item Inspector->Talnolia->Properties
        /// <summary>To launch properties window</summary>
        private void PropertiesCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            Talnolia.Common.CTransTrace.WriteLine(this, "Function entry");

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    string strUserEmailAddress;
                    // The user is built on demand before the corporate check, because that check
                    // dereferences it.
                    if (_TransClientUser == null)
                    {
                        strUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
                        _TransClientUser = new Common.CTransClientUser(strUserEmailAddress);
                    }

                    //--- Corp UserType check - While switched off Talnolia in outlook --- Start

                    if (_TransClientUser.IsCorpUser == true &&
                        _TransClientUser.UseTranslationServiceForOutlook == false)
                    {
                        // A corporate user with the service off cannot open the properties from a
                        // read-only mail; the properties handler for contacts has no such check.
                        System.Windows.Forms.MessageBox.Show(CTransOutlookUtils.GetResourceString("MSGBX_OUTLOOK_TALNOLIA_SERVICE_STATUS_FOR_USER"),
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }

                    //--- Corp UserType check - While switched off Talnolia in outlook --- End

                    bool blnUseTranslationService = _TransClientUser.UseTranslationServiceForOutlook;
                    // As in the contact variant: true and no mail item, and the service change is
                    // passed on only after OK with a changed value.
                    CTransProperties objProperties = new CTransProperties(true, _TransClientUser, null);
                   DialogResult result=objProperties.ShowDialog();
                   if (result == System.Windows.Forms.DialogResult.OK)
                   {
                       if (blnUseTranslationService != _TransClientUser.UseTranslationServiceForOutlook)
                       {
                           CTransOutlookAddin.UseTalnoliaService(_TransClientUser.UseTranslationServiceForOutlook);
                       }
                   }
                   // The dialog is disposed whatever result it returned.
                   objProperties.Dispose();
                   if (objProperties != null)
                   {
                       objProperties = null;
                   }
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }

            Talnolia.Common.CTransTrace.WriteLine(this, "Function entry");
        }

        //Mail Item Inspector->View Toolbar->CustomDictionary
        /// <summary>To change the view of toolbar button</summary>
        private void CustomDictionaryViewToolbarCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Read-only mail variant of the custom dictionary view toggle; unlike the
                    // contact version it first requires an active inspector.
                    if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonDown)
                    {
                        //turn it up
                        Ctrl.State = Office.MsoButtonState.msoButtonUp;

                        _CustomDictionaryToolbarCommandBarButton.Visible = false;

                        // The preference is updated along with the button, so both stay in
                        // agreement.
                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = false;
                    }
                    else if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonUp)
                    {
                        //turn it down
                        Ctrl.State = Office.MsoButtonState.msoButtonDown;

                        _CustomDictionaryToolbarCommandBarButton.Visible = true;

                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Mail Item Inspector->Talnolia->Help
        /// <summary>To launch outlook howtouse help</summary>
        private void HelpCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Help topic for the read-only mail window.
                    CTransOutlookUtils.ShowHelp("Working_from_the_Read-only_Window.htm");
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Help->About Talnolia
        /// <summary>To launch AboutTalnolia form</summary>
        private void AboutTalnoliaCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Same About dialog as for contacts, built from the current user's settings.
                    String strTITLE_ABOUT_US_VERSION = CTransOutlookUtils.GetResourceString("CBB_ABOUT_US_VERSION");
                    Talnolia.TransClient.Activation.AboutTalnolia objAbout = new Talnolia.TransClient.Activation.AboutTalnolia(_TransClientUser.EmailAddress, _TransClientUser.ActivationCode,
                        strTITLE_ABOUT_US_VERSION, _TransClientUser.LocalisationLanguageId);
                    objAbout.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Help->Getting Started
        /// <summary>To launch getting started page</summary>
        private void GettingStartedCommandBarButton_Message_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                if (_Inspector.ActiveFlag == true)
                {
                    // Same Getting Started flow as for contacts: the enterprise product
                    // configuration URL opened in IExplore.exe.
                    Common.CTransConfig objConfig = new Common.CTransConfig(Talnolia.Common.EProductType.enumEntProd);
                    string strUrl = objConfig.GettingStartedURL;
                    Process.Start("IExplore.exe", strUrl);
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Composer Add hoc

        /// <summary>To set localization language when the inspector uses the word editor</summary>
        private void SetLocalizationInspectorEvent()
        {
            // Only Word-editor inspectors get the user's localisation language applied; for the
            // other editors this does nothing. There is no try block here, so a null
            // _TransClientUser throws into the calling handler, whose catch logs it.
            if (_Inspector != null &&
                _Inspector.EditorType == OlEditorType.olEditorWord)
            {
                Common.CTransLocalization objSetlocalisation = new Common.CTransLocalization();
                objSetlocalisation.SetLocalizationLanguage(_TransClientUser.LocalisationLanguageId);
            }
        }

        //Mail Item Inspector->Talnolia->Set Language for recipeint
        /// <summary>To set language for the recipients of current mail </summary>
        private void SetLanguageForRecipientCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // The localisation language is set before the dialog is built.
                    SetLocalizationInspectorEvent();

                    // A direct cast, so a non-mail item throws and the exception is logged.
                    CMailItem objMailItem = (CMailItem)_Inspector.CurrentItem;
                    // The item is saved before the recipient-language dialog receives it.
                    objMailItem.Save();


                    // The dialog receives the user and the saved mail item; it is disposed once
                    // ShowDialog returns.
                    CTransSetLanguageForRecipients objSetLanguageForRecipients = new CTransSetLanguageForRecipients(_TransClientUser, objMailItem);
                    objSetLanguageForRecipients.ShowDialog();
                    objSetLanguageForRecipients.Dispose();
                    if (objSetLanguageForRecipients != null)
                    {
                        objSetLanguageForRecipients = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Mail Item Inspector->Talnolia->Dictionary->DictionaryManager
        /// <summary>To launch dictionary manager</summary>
        private void DictionaryManagerCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                if (_Inspector.ActiveFlag == true)
                {
                    // Same dictionary manager launch as in the read-only window.
                    StartDictionaryManager();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->TranslationChecker
        /// <summary>To launch talnolia checker</summary>
        private void TranslationCheckerCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // The localisation language is applied before the checker dialog is created.
                    SetLocalizationInspectorEvent();
                    // The user is passed by ref, so the checker can replace the object held in
                    // _TransClientUser.
                    CTransTranslationCheckUnReg objTranslationCheck = new CTransTranslationCheckUnReg(ref _TransClientUser);
                    objTranslationCheck.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->Talnolia->Tools->CustomDictionary
        /// <summary>To launch configure tdm custom dictionary window</summary>
        private void CustomDictionaryCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    SetLocalizationInspectorEvent();
                    // Same custom dictionary dialog, opened after the localisation language has
                    // been set.
                    LoadFromCustomDictionary objCustomDictionary = new LoadFromCustomDictionary(_TransClientUser);
                    objCustomDictionary.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Mail Item Inspector->ViewToolbar->CustomDictionary
        /// <summary>To change the view of custom dictionary toolbar button</summary>
        private void CustomDictionaryViewToolbarCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    SetLocalizationInspectorEvent();
                    // The Talnolia toolbar is looked up by its name "Talnolia Outlook Toolbar" in
                    // this inspector's command bars, instead of being taken from a field.
                    CommandBars objCommandBars = _Inspector.CommandBars;
                    CommandBar objTalnoliaCommandBar = null;

                    try
                    {
                        // A failed lookup is logged and processing continues with a null toolbar,
                        // so the button state and the user preference are still toggled.
                        objTalnoliaCommandBar = objCommandBars["Talnolia Outlook Toolbar"];
                    }
                    catch (Exception ex)
                    {
                        Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
                    }

                    CommandBarButton _CustomDictionaryCommandBarButton = null;

                    if (objTalnoliaCommandBar != null)
                    {
                        // FindControl searches by control type and tag; the final true asks for a
                        // recursive search, so buttons inside nested popups are found too. The
                        // first match is returned.
                        _CustomDictionaryCommandBarButton = (CommandBarButton)objTalnoliaCommandBar.FindControl(
                             Microsoft.Office.Core.MsoControlType.msoControlButton,
                             Type.Missing,
                             "TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG",
                             Type.Missing,
                             true);
                    }

                    // The pressed/released toggle is applied to the clicked control, while the
                    // found button is hidden or shown only when the lookup succeeded.
                    if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonDown)
                    {
                        //turn it up
                        Ctrl.State = Office.MsoButtonState.msoButtonUp;

                        if (_CustomDictionaryCommandBarButton != null)
                        {
                            _CustomDictionaryCommandBarButton.Visible = false;
                        }


                        // The preference is always updated, even when no toolbar button was found
                        // to hide.
                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = false;
                    }
                    else if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonUp)
                    {
                        //turn it down
                        Ctrl.State = Office.MsoButtonState.msoButtonDown;

                        if (_CustomDictionaryCommandBarButton != null)
                        {
                            _CustomDictionaryCommandBarButton.Visible = true;
                        }


                        // Keeps the stored preference in step with the pressed state of the
                        // clicked control.
                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Composer Help-Help
        /// <summary>To launch outlook weboffice help</summary>
        private void HelpCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                     ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Unlike the other help handlers, this one resolves the help file path and
                    // starts it directly.
                    string strHelpFileName = CTransOutlookUtils.GetHelpFileName();
                    // Process.Start takes the file to open and the topic as its argument string.
                    Process.Start(strHelpFileName, "Working_from_the_Composer_Window.htm");
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Composer Help->Getting Started
        /// <summary>To launch getting started page</summary>
        private void GettingStartedCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                if (_Inspector.ActiveFlag == true)
                {
                    // Same Getting Started flow: the enterprise product URL opened in
                    // IExplore.exe.
                    Common.CTransConfig objConfig = new Common.CTransConfig(Talnolia.Common.EProductType.enumEntProd);
                    string strUrl = objConfig.GettingStartedURL;
                    Process.Start("IExplore.exe", strUrl);
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Composer Help->AboutTalnolia
        /// <summary>To launch AboutTalnolia form</summary>
        private void AboutTalnoliaCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Same About dialog, with the version title loaded from resources first.
                    string strTITLE_ABOUT_US_VERSION = CTransOutlookUtils.GetResourceString("CBB_ABOUT_US_VERSION");

                    Talnolia.TransClient.Activation.AboutTalnolia objAbout = new Talnolia.TransClient.Activation.AboutTalnolia(_TransClientUser.EmailAddress, _TransClientUser.ActivationCode,
                         strTITLE_ABOUT_US_VERSION, _TransClientUser.LocalisationLanguageId);
                    objAbout.ShowDialog();
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }
        }

        //Composer Mail Item Inpsector->Talnolia->DoNotTranslateThisInstance
        /// <summary>To Create Dnt for the selected string in current mail</summary>
        private void DonotTranslateThisInstanceCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                _Inspector.CurrentItem is CMailItem)
                {
                    // This DNT instance action works only in the HTML editor; for the other
                    // editors the user gets an information message and nothing else happens.
                    if (_Inspector.EditorType != OlEditorType.olEditorHTML)
                    {
                        System.Windows.Forms.MessageBox.Show(
                      CTransOutlookUtils.GetResourceString("MSGBX_DNT_ONLY_HTMLEDITOR_NOTALLOWED"),
                      CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Information);

                    }
                    else
                    {
                        mshtml.IHTMLTxtRange objMailSubRange = null;
                        mshtml.IHTMLDocument2 objHtmldoc = null;
                        mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                        string strHtmlText = "";
                        string strText = "";

                        // Both the HTML markup and the plain text of the selection are read from
                        // the same text range.
                        objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                        objMessgeSelectionObject = objHtmldoc.selection;
                        objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();
                        strHtmlText = objMailSubRange.htmlText;
                        strText = objMailSubRange.text;

                        // Only the plain text is trimmed; it is used to test for an empty
                        // selection, while the untrimmed markup is what the bookmark check below
                        // uses.
                        if (strText != null)
                        {
                            strText = strText.Trim();
                        }

                        // A whitespace-only selection counts as no selection and shows the DNT
                        // no-selection message.
                        if (strText == null || strText == "")
                        {
                            string strMsgBoxText = CTransOutlookUtils.GetResourceString("DNT_NO_SELECTION");
                            string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");
                            System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                            return;
                        }

                        bool blnDntValidate;
                        // The mail item checks whether the selection may become a DNT instance,
                        // given the range, the document and the selection object.
                        blnDntValidate = ((CMailItem)_Inspector.CurrentItem).ValidateDnt(
                            objMailSubRange, objHtmldoc, objMessgeSelectionObject);

                        // A bookmark is created only when the selection is valid and has markup.
                        // The CreateBookMark command is given the name "talnolia_dnt1"; while
                        // highlighting is on, the value also carries an escaped quote followed by
                        // a style attribute with background #ff0000, so the bookmark markup gets
                        // that background.
                        if (blnDntValidate == true && strHtmlText != "")
                        {

                            // Red kind Bookmark when highlighting is on
                            if (((CMailItem)_Inspector.CurrentItem).DNTHighLightSwitch == true)
                            {
                                //Bookmark Create with user selected range
                                objMailSubRange.execCommand("CreateBookMark", false, "talnolia_dnt1\"style='BACKGROUND-COLOR: #ff0000'");
                            }
                            else
                            {
                                //Bookmark Create with user selected range
                                objMailSubRange.execCommand("CreateBookMark", false, "talnolia_dnt1");
                            }
                        }
                    }
                }

            }
            catch (System.Exception exceptionObj)
            {
                // Any failure, including an invalid selection, is logged and then reported with
                // the selection-not-allowed message.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);

                System.Windows.Forms.MessageBox.Show(
              CTransOutlookUtils.GetResourceString("MSGBX_DNT_SELECTIONNOTALLOWED"),
              CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
              System.Windows.Forms.MessageBoxButtons.OK,
              System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        //Composer Mail Item Inpsector->Talnolia->DoNotTranslateInAnyDocument
        /// <summary>To Create Dnt for the selected string in current mail</summary>
        private void DonotTranslateInAnyDocumentCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                _Inspector.CurrentItem is CMailItem)
                {
                    // Unlike the DNT instance action, this one accepts the HTML, RTF and
                    // plain-text editors.
                    mshtml.IHTMLTxtRange objMailSubRange = null;
                    mshtml.IHTMLDocument2 objHtmldoc = null;
                    mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                    string strText = "";
                    Redemption.RTFEditor objRtfEditor = null;
                    Redemption.PlainTextEditor objPlainTextEditor = null;
                    // Each editor type has its own way of reading the selected text.
                    if (_Inspector.EditorType == OlEditorType.olEditorHTML)
                    {
                        objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                        objMessgeSelectionObject = objHtmldoc.selection;
                        objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();
                        strText = objMailSubRange.text;

                        if (strText != null)
                        {
                            // Only the HTML selection is trimmed. RTF and plain-text selections
                            // keep their spaces, so "  word " selected in an RTF mail is stored
                            // with its spaces.
                            strText = strText.Trim();
                        }

                    }
                    else if (_Inspector.EditorType == OlEditorType.olEditorRTF)
                    {
                        // The RTF editor object exposes the selection as SelText.
                        objRtfEditor = _Inspector.RTFEditor;
                        strText = objRtfEditor.SelText;
                    }
                    else if (_Inspector.EditorType == OlEditorType.olEditorText)
                    {
                        // The plain-text editor reads the selection the same way as the RTF
                        // editor.
                        objPlainTextEditor = _Inspector.PlainTextEditor;
                        strText = objPlainTextEditor.SelText;
                    }

                    // With any other editor type strText stays "", so the user gets the
                    // no-selection message.
                    if (strText == null || strText == "")
                    {
                        string strMsgBoxText = CTransOutlookUtils.GetResourceString("DNT_NO_SELECTION");
                        string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");
                        System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                        return;
                    }

                    if (_Inspector.EditorType == OlEditorType.olEditorHTML ||
                        _Inspector.EditorType == OlEditorType.olEditorRTF ||
                        _Inspector.EditorType == OlEditorType.olEditorText)
                    {
                        TDM.CDictionaryDNT objDictionaryDNT = new TDM.CDictionaryDNT();
                        // The entry uses the user's email address, the selected text in both text
                        // positions, the part-of-speech value "PNOUN", the message's source
                        // language and an empty last argument.
                        objDictionaryDNT.CreateNewDNTEntry(_TransClientUser.EmailAddress, strText, "PNOUN",
                            ((CMailItem)_Inspector.CurrentItem).MessageProperties.SourceLanguage, strText, "");
                    }

                }
            }
            catch (Talnolia.TransClient.TDM.CTransClientTDMEx exception)
            {
                // A TDM error, such as a rejected entry, is shown with the exception's message and
                // not logged.
                System.Windows.Forms.MessageBox.Show(exception.ErrorMessage.ToString(),
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (System.Exception exceptionObj)
            {
                // Other failures are logged without telling the user.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Composer Mail Item Inpsector->Talnolia->HighLightDnt

        /// <summary>To highlight the dnt created in current mail</summary>
        private void HightLightSwitch_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                    _Inspector.CurrentItem is CMailItem &&
                    _Inspector.EditorType == OlEditorType.olEditorHTML)
                {
                    // The HTML selection objects are gathered and passed to the item, which
                    // applies or removes the highlighting.
                    mshtml.IHTMLTxtRange objMailSubRange = null;
                    mshtml.IHTMLDocument2 objHtmldoc = null;
                    mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                    objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                    objMessgeSelectionObject = objHtmldoc.selection;
                    objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();

                    // The flag is flipped before HighLightDNTThisInstance is called, so that
                    // method sees the new state. Turning it off disables the remove buttons and
                    // sets face FACEID_HIGHLIGHT with the "ON" caption and tooltip; turning it on
                    // enables the remove buttons and sets face 241 with the "OFF" caption and
                    // tooltip.
                    if (((CMailItem)_Inspector.CurrentItem).DNTHighLightSwitch == true)
                    {
                        ((CMailItem)_Inspector.CurrentItem).DNTHighLightSwitch = false;
                        // Removing a DNT instance is allowed only while highlighting is on, so the
                        // remove buttons follow the flag.
                        _RemoveDntThisInstanceMenuCommandBarButton.Enabled = false;
                        _RemoveDntThisInstanceToolbarCommandBarButton.Enabled = false;

                        // Both the menu and the toolbar copies get the same face id so that they
                        // look alike.
                        _HightLightDntThisInstanceMenuCommandBarButton.FaceId = FACEID_HIGHLIGHT;
                        _HightLightDntThisInstanceToolbarCommandBarButton.FaceId = FACEID_HIGHLIGHT;

                        // The menu entry gets a caption and the toolbar button gets a tooltip; the
                        // two are loaded from different resource keys.
                        _HightLightDntThisInstanceMenuCommandBarButton.Caption = CTransOutlookUtils.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                        _HightLightDntThisInstanceToolbarCommandBarButton.TooltipText = CTransOutlookUtils.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");

                        //Highlight OFF
                        ((CMailItem)_Inspector.CurrentItem).HighLightDNTThisInstance(
                            objMailSubRange, objHtmldoc, objMessgeSelectionObject);
                    }
                    else
                    {
                        ((CMailItem)_Inspector.CurrentItem).DNTHighLightSwitch = true;

                        // Highlighting on re-enables DNT removal in both the menu and the toolbar.
                        _RemoveDntThisInstanceMenuCommandBarButton.Enabled = true;
                        _RemoveDntThisInstanceToolbarCommandBarButton.Enabled = true;

                        _HightLightDntThisInstanceMenuCommandBarButton.FaceId = 241;
                        _HightLightDntThisInstanceToolbarCommandBarButton.FaceId = 241;

                        // The captions now offer to turn highlighting off.
                        _HightLightDntThisInstanceMenuCommandBarButton.Caption = CTransOutlookUtils.GetResourceString("CBB_DNT_HIGHLIGHT_OFF_CAPTION");
                        _HightLightDntThisInstanceToolbarCommandBarButton.TooltipText = CTransOutlookUtils.GetResourceString("CBB_DNT_HIGHLIGHT_OFF_TOOLTIP");

                        //Highlight ON
                        ((CMailItem)_Inspector.CurrentItem).HighLightDNTThisInstance(
                            objMailSubRange, objHtmldoc, objMessgeSelectionObject);
                    }
                }
            }
            catch (System.Exception exceptionObj)
            {
                // Failures during the toggle are only logged; the flag and the buttons may already
                // have changed.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Composer Mail Item Inpsector->Talnolia->RemoveDNTInstance
        /// <summary>Removes dnt created for the current mail </summary>
        private void RemoveThisInstanceDnt_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                    _Inspector.CurrentItem is CMailItem &&
                    _Inspector.EditorType == OlEditorType.olEditorHTML)
                {

                    mshtml.IHTMLTxtRange objMailSubRange = null;
                    mshtml.IHTMLDocument2 objHtmldoc = null;
                    mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                    objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                    objMessgeSelectionObject = objHtmldoc.selection;
                    // The current HTML selection is handed to the item, which removes the DNT
                    // instance under it.
                    objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();

                    ((CMailItem)_Inspector.CurrentItem).RemoveDntThisIntance(objMailSubRange, objHtmldoc, objMessgeSelectionObject);
                }
            }
            catch (Exception exceptionObj)
            {
                // A failed removal is logged and the user sees the cannot-remove message.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
                System.Windows.Forms.MessageBox.Show(
                CTransOutlookUtils.GetResourceString("MSGBX_CANNOT_REMOVE_DNT"),
                CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        //Composer Mail Item Inpsector->Talnolia->Translate
        /// <summary>To translate current mail. If delegates option is enabled , if delgate lauches a dialog box</summary>
        private void TranslateCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {

                    // The blank-mail warning text is fetched once, before the checks.
                    string strMSGBX_WARNG_BLKMAIL = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
                    string strMessageBody = null;
                    string strSubject = null;

                    //--- Corp UserType check - While switched off Talnolia in outlook --- Start

                    if (_TransClientUser.IsCorpUser == true &&
                        _TransClientUser.UseTranslationServiceForOutlook == false)
                    {
                        // Same corporate-user gate as in the read-only translate handler.
                        System.Windows.Forms.MessageBox.Show(
                            CTransOutlookUtils.GetResourceString("MSGBX_OUTLOOK_TALNOLIA_SERVICE_STATUS_FOR_USER"),
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    //--- Corp UserType check - While switched off Talnolia in outlook --- End
                    
                    Common.StructDelegates temp = new Common.StructDelegates();
                    // The composer passes true for the show-translate option, unlike the read-only
                    // path, which passes false.
                    bool blnShowTranslateOption = true;
                    CMailItem objMail = null;
                    // The inner catch handles only SystemException. Any other exception reaches
                    // the outer catch; both only log.
                    try
                    {
                        if (_Inspector.CurrentItem is CMailItem)
                        {
                            // objMail is set only for a CMailItem, but the lines below cast
                            // CurrentItem directly as well, so a non-mail item throws there.
                            objMail = (CMailItem)_Inspector.CurrentItem;
                        }

                        ((CMailItem)_Inspector.CurrentItem).Save();
                        strMessageBody = ((CMailItem)_Inspector.CurrentItem).Body;
                        strSubject = ((CMailItem)_Inspector.CurrentItem).Subject;

                        int intMessageLength = 0;

                        if (strSubject != null)
                        {
                            strSubject = strSubject.Trim();
                        }

                        if (strMessageBody != null)
                        {
                            // Length is recorded before trimming, exactly as in the read-only
                            // path.
                            intMessageLength = strMessageBody.Length;
                            strMessageBody = strMessageBody.Trim();
                        }

                        // As in the read-only path, translation is refused only when both the body
                        // and the subject are blank.
                        if (strMessageBody == null || strMessageBody == "" || intMessageLength == 0)
                        {
                            if ((strSubject == null || strSubject == ""))
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    strMSGBX_WARNG_BLKMAIL,
                                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Information);
                                return;
                            }
                        }

                        //CC User Checking----- Start
                        if (objMail.Sender != null)
                        {
                            // The sender is compared with the logged-in user by ID. When they
                            // match, the delegate checks are skipped and temp stays the default
                            // StructDelegates.
                            Redemption.SafeCurrentUser loginUser = new Redemption.SafeCurrentUser();
                            if (objMail.Sender.ID != loginUser.ID)
                            {
                                string strSenderEmail = objMail.Sender.Address;
                                ////Handle X.500 address type
                                if (strSenderEmail.IndexOf("@") == -1 || strSenderEmail.IndexOf("cn=") >= 0)//In some cases "strSenderEmail.IndexOf("cn=")" is needed
                                {
                                    strSenderEmail = CTransOutlookUtils.GetSmtpEmailAddress(objMail.Sender.MAPIOBJECT, strSenderEmail);
                                }
                                // If no usable SMTP address comes back, the method quits without a
                                // message.
                                if (strSenderEmail == null || strSenderEmail == "")
                                {
                                    return;
                                }
                                // Translation on behalf of another sender needs that sender to be
                                // one of this user's delegates.
                                Boolean blnIsDelegate = _TransClientUser.IsDelegate(strSenderEmail);

                                // A non-delegate sender gets the no-translation message and the
                                // translation stops.
                                if (blnIsDelegate == false)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        CTransOutlookUtils.GetResourceString("MSGBX_DELE_NO_TRANSLATION"),
                                        CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                    return;
                                }
                                else
                                {

                                    // A corporate-product user with the service off stops here,
                                    // without a message.
                                    if (_TransClientUser.ProductType == Talnolia.Common.EProductType.enumCorpProd &&
                                          _TransClientUser.UseTranslationServiceForOutlook == false)
                                    {
                                        return;
                                    }

                                    //Setting Sender Product type details to be used for  CheckUserProductLimit function
                                    ArrayList deleList = _TransClientUser.GetDelegates();
                                    // GetDelegate looks up the sender in the delegate list and
                                    // fills temp through its out parameter. Only if it returns
                                    // true does temp reach CheckUserProductLimit, in mode 1 with
                                    // the show-translate option.
                                    Boolean blnCanTranslate = CTransOutlookUtils.GetDelegate(deleList, strSenderEmail, out temp);

                                    if (blnCanTranslate == false)
                                    {
                                        return;
                                    }
                                    string strProductType = temp.ProductTypeOfDelegate.ToString();
                                }
                            }
                        }

                        ((CMailItem)_Inspector.CurrentItem).CheckUserProductLimit(1/*For Translate logic*/, temp, blnShowTranslateOption);
                    }
                    catch (System.SystemException exSys)
                    {
                        // Only system-level exceptions from the translate steps are caught at this
                        // level.
                        Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exSys);
                    }
                }

            }
            catch (System.Exception exceptionObj)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Composer Mail Item Menu Inspector->Talnolia->Dictionary->AddSelectedTextToDictionary
        /// <summary>To add selected text to draft dictionary</summary>
        private void AddSelectedTextToDictionaryCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            // Declared outside the try block so that the TDM catch can insert it into the
            // already-in-draft message.
            string strSelectedWord = "";
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true &&
                 _Inspector.CurrentItem is CMailItem)
                {
                    mshtml.IHTMLTxtRange objMailSubRange = null;
                    mshtml.IHTMLDocument2 objHtmldoc = null;
                    mshtml.IHTMLSelectionObject objMessgeSelectionObject = null;
                    Redemption.RTFEditor objRtfEditor = null;
                    Redemption.PlainTextEditor objPlainTextEditor = null;
                    // Selection reading for all three editor types, as in the DNT-in-any-document
                    // handler.
                    if (_Inspector.EditorType == OlEditorType.olEditorHTML)
                    {
                        objHtmldoc = (mshtml.IHTMLDocument2)_Inspector.HTMLEditor;
                        objMessgeSelectionObject = objHtmldoc.selection;
                        objMailSubRange = (mshtml.IHTMLTxtRange)objMessgeSelectionObject.createRange();
                        strSelectedWord = objMailSubRange.text;
                    }
                    else if (_Inspector.EditorType == OlEditorType.olEditorRTF)
                    {
                        objRtfEditor = _Inspector.RTFEditor;
                        strSelectedWord = objRtfEditor.SelText;
                    }
                    else if (_Inspector.EditorType == OlEditorType.olEditorText)
                    {
                        objPlainTextEditor = _Inspector.PlainTextEditor;
                        strSelectedWord = objPlainTextEditor.SelText;
                    }

                    if (strSelectedWord != null)
                    {
                        // Here the selection is trimmed for every editor type, so a
                        // whitespace-only selection counts as empty for RTF and plain text too.
                        strSelectedWord = strSelectedWord.Trim();
                    }

                    // An empty selection stops with the add-to-dictionary no-selection message.
                    if (strSelectedWord == null || strSelectedWord == "")
                    {
                        string strMsgBoxText = CTransOutlookUtils.GetResourceString("ADDTODICTIONARY_NO_SELECTION");
                        string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");
                        System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                        return;
                    }

                    if (_Inspector.EditorType == OlEditorType.olEditorHTML ||
                        _Inspector.EditorType == OlEditorType.olEditorRTF ||
                        _Inspector.EditorType == OlEditorType.olEditorText)
                    {
                        TDM.CDictionaryDrafts objDictionaryDraft = new TDM.CDictionaryDrafts();
                        // The draft is created with an empty fourth argument; the Word composer
                        // variant passes the selected text in that position.
                        objDictionaryDraft.CreateDEDraft(_TransClientUser.EmailAddress, strSelectedWord
                            , TDM.CTDMCommon.SourceApp.Windows_Outlook, "",
                            ((CMailItem)_Inspector.CurrentItem).MessageProperties.SourceLanguage);
                    }
                }
            }
            catch (Talnolia.TransClient.TDM.CTransClientTDMEx objException)
            {
                // Same 2001 handling as the read-only variant: the already-in-draft message with
                // <#STRING#> replaced by the selection.
                if (objException.ErrorNo == 2001)
                {
                    string strMsgAlreadyDraft = CTransOutlookUtils.GetResourceString("MSGBX_ALREADY_IN_DRAFT");
                    strMsgAlreadyDraft = strMsgAlreadyDraft.Replace("<#STRING#>", strSelectedWord);
                    System.Windows.Forms.MessageBox.Show(strMsgAlreadyDraft,
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // Every other TDM error shows its own message.
                    System.Windows.Forms.MessageBox.Show(objException.ErrorMessage,
                        CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (System.Exception exceptionObj)
            {
                // Non-TDM failures are only logged.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Mail Item Inspector->Tools->Properties
        /// <summary>To launch properties window</summary>
        private void PropertiesCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            Talnolia.Common.CTransTrace.WriteLine(this, "Function entry");

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    string strUserEmailAddress;
                    // The user is created on demand before the corporate check dereferences it.
                    if (_TransClientUser == null)
                    {
                        strUserEmailAddress = CTransOutlookUtils.GetCurrentUserEmailAddress();
                        _TransClientUser = new Common.CTransClientUser(strUserEmailAddress);
                    }

                    //--- Corp UserType check - While switched off Talnolia in outlook --- Start

                    if (_TransClientUser.IsCorpUser == true &&
                        _TransClientUser.UseTranslationServiceForOutlook == false)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            CTransOutlookUtils.GetResourceString("MSGBX_OUTLOOK_TALNOLIA_SERVICE_STATUS_FOR_USER"),
                            CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }

                    //--- Corp UserType check - While switched off Talnolia in outlook --- End
                    
                    bool blnUseTranslationService = _TransClientUser.UseTranslationServiceForOutlook;
                    // The composer variant passes false and the current mail item, so the
                    // properties dialog can work with this message; the cast throws for a non-mail
                    // item.
                    CTransProperties objProperties = new CTransProperties(false, _TransClientUser, (CMailItem)_Inspector.CurrentItem);
                        DialogResult result=objProperties.ShowDialog();
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            // As in the other properties handlers, the service change is passed on
                            // only when the value changed after OK.
                            if (blnUseTranslationService != _TransClientUser.UseTranslationServiceForOutlook)
                            {
                                CTransOutlookAddin.UseTalnoliaService(_TransClientUser.UseTranslationServiceForOutlook);
                            }
                        }
                    
                    // The dialog is disposed once its result has been handled.
                    objProperties.Dispose();
                    if (objProperties != null)
                    {
                        objProperties = null;
                    }

                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }

            Talnolia.Common.CTransTrace.WriteLine(this, "Function exit");
        }

        //Editor Toolbar->CustomDictionary
        /// <summary>To change the view of custom dictionary toolbar button</summary>
        private void CustomDictionaryViewToolBarCommandBarButton_Composer_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Composer variant of the toggle that uses the toolbar button field instead of
                    // looking the button up by tag.
                    if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonDown)
                    {
                        //turn it up
                        Ctrl.State = Office.MsoButtonState.msoButtonUp;

                        _CustomDictionaryToolbarCommandBarButton.Visible = false;

                        // The preference is stored with the button state so that the service
                        // switch can respect it.
                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = false;
                    }
                    else if (Ctrl.State == Microsoft.Office.Core.MsoButtonState.msoButtonUp)
                    {
                        //turn it down
                        Ctrl.State = Office.MsoButtonState.msoButtonDown;

                        _CustomDictionaryToolbarCommandBarButton.Visible = true;

                        _TransClientUser.CustomDictionaryToolbarButtonVisibleForOutlookInspector = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }


        #region "Word Composer Buttons"


        //Composer Menu->Talnolia->Do Not Translate this Instance

        private void DonotTranslateThisInstanceCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {

        }
        //Composer Menu->Talnolia->Hightlight Dnt this Insatnce

        private void HightLightDntThisInstanceCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {

        }
        //Composer Manu->Talnolia->Remove Dnt this Instance
        private void RemoveDntThisInstanceCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {

        }

        //Composer Word Inpsector->Talnolia->DoNotTranslateInAnyDocument
        /// <summary>To Create Dnt for the selected string in current mail</summary>
        private void DonotTranslateInAnyDocumentCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Word composer handlers apply the user's localisation language before doing
                    // anything else.
                    SetLocalizationInspectorEvent();
                    Microsoft.Office.Interop.Word._Document m_Document = null;
                    Microsoft.Office.Interop.Word.Application m_Application = null;
                    
                    CMailItem objMailItem = (CMailItem)_Inspector.CurrentItem;
                    try
                    {
                        // A failure to get the Word editor is swallowed here. m_Document then
                        // stays null and the Application read below throws, and that exception is
                        // logged by the outer catch.
                        m_Document = (Microsoft.Office.Interop.Word.Document)_Inspector.WordEditor;
                    }
                    catch (Exception exWord)
                    {
                        string strMsg = exWord.Message;
                    }

                    try
                    {
                        m_Document = (Microsoft.Office.Interop.Word.Document)_Inspector.WordEditor;
                    }
                    catch (Exception exWord)
                    {
                        string strMsg = exWord.Message;
                    }

                    // The Word application is taken from the document so that its selection can be
                    // read.
                    m_Application = m_Document.Application;
                    string strMsgBoxText = CTransOutlookUtils.GetResourceString("DNT_NO_SELECTION");
                    string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");

                    if (_Inspector.CurrentItem is CMailItem)
                    {
                        TDM.CDictionaryDNT objDictionaryDNT = new TDM.CDictionaryDNT();
                        // A message-properties object is built for the current mail only to obtain
                        // its source language for the DNT entry.
                        CTransMessageProperties objProperties = new CTransMessageProperties((CMailItem)_Inspector.CurrentItem, _TransClientUser, false, false, false);

                        if (_Inspector.EditorType == OlEditorType.olEditorWord)
                        {
                            // Equal Start and End means a collapsed selection, that is a bare
                            // cursor. Example: Start 10 and End 10 shows the no-selection message;
                            // Start 10 and End 15 creates the entry.
                            if(m_Application.Selection.Start == m_Application.Selection.End)
                            {
                                System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                            }
                            else
                            {
                                // The Word selection is trimmed before it is stored, and it is
                                // used in both text positions of the entry, with "PNOUN" and an
                                // empty last argument.
                                string strSelectedText = m_Application.Selection.Text.Trim();
                                objDictionaryDNT.CreateNewDNTEntry(_TransClientUser.EmailAddress, strSelectedText, "PNOUN",
                                            objProperties.SourceLanguage, strSelectedText, "");
                            }
                        }
                    }
                }
            }

            catch (Talnolia.TransClient.TDM.CTransClientTDMEx exception)
            {
                // TDM errors are shown to the user with the exception's message.
                System.Windows.Forms.MessageBox.Show(exception.ErrorMessage.ToString(),
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Other failures, including a missing Word editor, are logged.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }

        }

        //Mail Item Inspector->Talnolia->Translate
        private void TranslateCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                    {
                        // The localisation language is set first, as in the other Word composer
                        // handlers.
                        SetLocalizationInspectorEvent();
                    string strMSGBX_WARNG_BLKMAIL = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
                    string strMessageBody = null;
                    string strSubject = null;
                    Common.StructDelegates temp = new Common.StructDelegates();
                    // The cast happens before the inner try block, so a non-mail item goes
                    // straight to the outer catch.
                    CMailItem objMail = (CMailItem)_Inspector.CurrentItem;

                        try
                        {
                            ((CMailItem)_Inspector.CurrentItem).Save();
                            // Body and subject are read after saving, with the same blank-mail
                            // rule as the other translate paths.
                            strMessageBody = ((CMailItem)_Inspector.CurrentItem).Body;
                            strSubject = ((CMailItem)_Inspector.CurrentItem).Subject;

                            int intMessageLength = 0;

                            if (strSubject != null)
                            {
                                strSubject = strSubject.Trim();
                            }

                            if (strMessageBody != null)
                            {
                                intMessageLength = strMessageBody.Length;
                                strMessageBody = strMessageBody.Trim();
                            }

                            // Translation stops only when both the body and the subject are blank
                            // after trimming.
                            if (strMessageBody == null || strMessageBody == "" || intMessageLength == 0)
                            {
                                if ((strSubject == null || strSubject == ""))
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        strMSGBX_WARNG_BLKMAIL,
                                        CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            //CC User Checking----- Start

                            if (((CMailItem)_Inspector.CurrentItem).Sender != null)
                            {

                                // The delegate checks run only when the mail has a sender whose ID
                                // differs from the logged-in user's.
                                Redemption.SafeCurrentUser loginUser = new Redemption.SafeCurrentUser();

                                if (objMail.Sender.ID != loginUser.ID)
                            {
                                // Addresses without "@", or containing "cn=", are resolved to SMTP
                                // from the sender's MAPIOBJECT before the delegate lookup.
                                string strSenderEmail = ((CMailItem)_Inspector.CurrentItem).Sender.Address;
                                ////Handle X.500 address type
                                if (strSenderEmail.IndexOf("@") == -1 || strSenderEmail.IndexOf("cn=") >= 0)//In some cases "strSenderEmail.IndexOf("cn=")" is needed
                                {
                                    strSenderEmail = CTransOutlookUtils.GetSmtpEmailAddress(((CMailItem)_Inspector.CurrentItem).Sender.MAPIOBJECT, strSenderEmail);
                                }
                                // An unresolved sender address ends the translation without a
                                // message.
                                if (strSenderEmail == null || strSenderEmail == "")
                                {
                                    return;
                                }
                                Boolean blnIsDelegate = _TransClientUser.IsDelegate(strSenderEmail);

                                // A non-delegate sender gets the no-translation message.
                                if (blnIsDelegate == false)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        CTransOutlookUtils.GetResourceString("MSGBX_DELE_NO_TRANSLATION"),
                                        CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                    return;
                                }
                                else
                                {

                                    // A corporate-product user with the service off stops here
                                    // without a message.
                                    if (_TransClientUser.ProductType == Talnolia.Common.EProductType.enumCorpProd &&
                                          _TransClientUser.UseTranslationServiceForOutlook == false)
                                    {
                                        return;
                                    }

                                    //Setting Sender Product type details to be used for  CheckUserProductLimit function
                                    ArrayList deleList = _TransClientUser.GetDelegates();
                                    // temp is filled by GetDelegate for a permitted delegate and
                                    // is then passed to CheckUserProductLimit in mode 1.
                                    Boolean blnCanTranslate = CTransOutlookUtils.GetDelegate(deleList, strSenderEmail, out temp);

                                    if (blnCanTranslate == false)
                                    {
                                        return;
                                    }
                                    string strProductType = temp.ProductTypeOfDelegate.ToString();
                                }
                            }

                        }
                            //CC User Checking----- End
                            ((CMailItem)_Inspector.CurrentItem).CheckUserProductLimit(1/*For Translate logic*/, temp, objMail);
                        }
                        catch (System.SystemException exSys)
                        {
                            // Only system-level exceptions are caught at this level; the outer
                            // catch logs anything else.
                            Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exSys);
                        }
                }

            }
            catch (System.Exception exceptionObj)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exceptionObj);
            }
        }

        //Composer Mail Item Menu Inspector->Talnolia->Dictionary->AddSelectedTextToDictionary
        /// <summary>To add selected text to draft dictionary</summary>
        private void AddSelectedTextToDictionaryCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                    // Word composer variant of adding the selection to the dictionary drafts.
                    SetLocalizationInspectorEvent();
                    Microsoft.Office.Interop.Word._Document m_Document = null;
                    Microsoft.Office.Interop.Word.Application m_Application = null;

                    CMailItem objMailItem = (CMailItem)_Inspector.CurrentItem;
                    try
                    {
                        // A failed Word editor lookup leaves m_Document null, so the Application
                        // read below throws and the exception is logged.
                        m_Document = (Microsoft.Office.Interop.Word.Document)_Inspector.WordEditor;
                    }
                    catch (Exception exWord)
                    {
                        string strMsg = exWord.Message;
                    }

                    try
                    {
                        m_Document = (Microsoft.Office.Interop.Word.Document)_Inspector.WordEditor;
                    }
                    catch (Exception exWord)
                    {
                        string strMsg = exWord.Message;
                    }

                    m_Application = m_Document.Application;
                    string strMsgBoxText = CTransOutlookUtils.GetResourceString("ADDTODICTIONARY_NO_SELECTION");
                    string strMsgBoxCaption = CTransOutlookUtils.GetResourceString("USETALNOLIASERVICE_WARNINGDIALOG_CAPTION");

                    if (_Inspector.CurrentItem is CMailItem)
                    {
                        TDM.CDictionaryDrafts objDictionaryDraft = new TDM.CDictionaryDrafts();
                        CTransMessageProperties objProperties = new CTransMessageProperties(objMailItem, _TransClientUser, false, false, false);

                        if (_Inspector.EditorType == OlEditorType.olEditorWord)
                        {
                            // A collapsed Word selection, where Start equals End, shows the
                            // no-selection message and creates no draft.
                            if (m_Application.Selection.Start == m_Application.Selection.End)
                            {
                                System.Windows.Forms.MessageBox.Show(strMsgBoxText, strMsgBoxCaption);
                            }
                            else
                            {
                                string strSelectedText = m_Application.Selection.Text.Trim();
                                // The trimmed selection is passed as the word and again as the
                                // fourth argument, with the source language taken from the message
                                // properties.
                                objDictionaryDraft.CreateDEDraft(_TransClientUser.EmailAddress, strSelectedText, TDM.CTDMCommon.SourceApp.Windows_Outlook, strSelectedText, objProperties.SourceLanguage);
                            }
                        }
                    }
                }
            }
            catch (Talnolia.TransClient.TDM.CTransClientTDMEx exception)
            {
                // TDM errors, including an entry that is already a draft, show the exception's
                // message here; this variant has no special case for 2001.
                System.Windows.Forms.MessageBox.Show(exception.ErrorMessage.ToString(),
                    CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Other failures are logged.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
        }

        //Mail Item Inspector->Tools->Properties
        /// <summary>To launch properties window</summary>
        private void PropertiesCommandBarButton_ComposerWord_Click(Office.CommandBarButton Ctrl,
                        ref bool CancelDefault)
        {
            Talnolia.Common.CTransTrace.WriteLine(this, "Function entry");

            try
            {
                //Proceed Only when the inspector is active
                if (_Inspector.ActiveFlag == true)
                {
                        // The localisation language is applied before the properties dialog opens.
                        SetLocalizationInspectorEvent();
                        CMailItem objMailItem = (CMailItem)_Inspector.CurrentItem;
                        if (_TransClientUser == null)
                        {
                            // When no user is loaded, this Word variant fetches it from the add-in
                            // instead of building one from the email address, and it has no
                            // corporate-user check.
                            _TransClientUser = Connect.Addin.GetTransClientUser();
                        }

                        bool blnUseTranslationService = _TransClientUser.UseTranslationServiceForOutlook;
                        // Like the other composer variant, it passes false and the current mail
                        // item to the properties dialog.
                        CTransProperties objProperties = new CTransProperties(false, _TransClientUser, objMailItem);
                        DialogResult result = objProperties.ShowDialog();
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            // The service change is passed on only when the value changed after
                            // OK.
                            if (blnUseTranslationService != _TransClientUser.UseTranslationServiceForOutlook)
                            {
                                CTransOutlookAddin.UseTalnoliaService(_TransClientUser.UseTranslationServiceForOutlook);
                            }

                        }
                        // The dialog is disposed once its result has been checked.
                        objProperties.Dispose();
                        if (objProperties != null)
                        {
                            objProperties = null;
                        }
                }
            }
            catch (Exception objException)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, objException);
            }

            // Exit trace, written even after a logged failure.
            Talnolia.Common.CTransTrace.WriteLine(this, "Function exit");
        }
        #endregion

        /// <summary>To create menu and toolbar buttons</summary>
        public void CreateMenuToolbar()
        {
          
            // Builder selection uses the raw Outlook inspector and its item types, not the wrapper
            // types that the click handlers use.
            Microsoft.Office.Interop.Outlook.Inspector m_NETInspector = _Inspector.NETInspector;

            if (m_NETInspector.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
            {
                // A sent mail gets the read-only message menu and toolbar.
                if (((Microsoft.Office.Interop.Outlook.MailItem)m_NETInspector.CurrentItem).Sent == true)
                {
                    CreateMessageTalnoliaMenu();
                    CreateMessageQualaVel();
                }
                else
                {
                    // An unsent mail gets the composer menu and toolbar only when it is not edited
                    // in Word and the user is valid; Word-edited composers get nothing from this
                    // method. _TransClientUser must be loaded here, or this line throws.
                    if (m_NETInspector.EditorType != OlEditorType.olEditorWord && _TransClientUser.IsValidUser)
                    {
                        CreateMessageComposerTalnoliaMenu();
                        CreateMessageComposerQualaVel();
                    }
                }
            }
            else if (m_NETInspector.CurrentItem is Microsoft.Office.Interop.Outlook.ContactItem)
            {
                // The contact flag is set before the contact menu and toolbar are built; items
                // that are neither mail nor contacts get no Talnolia UI.
                _blnContactInspector = true;
                CreateContactTalnoliaMenu();
                CreateContactQualaVel();
            }
        }
        
        /// <summary>To enaable filter buttons</summary>
        public void FilterEnable()
        {
            // The filter buttons stay null until a builder assigns them, so calling this before
            // they exist does nothing.
            if (_FilterMenuCommandBarButton != null)
            {
                _FilterMenuCommandBarButton.Enabled = true;
            }
            if (_FilterToolbarCommandBarButton != null)
            {
                _FilterToolbarCommandBarButton.Enabled = true;
            }

        }
        /// <summary>To disable filter buttons</summary>
        public void FilterDisable()
        {
            // Mirrors FilterEnable, disabling both filter buttons when they exist.
            if (_FilterMenuCommandBarButton != null)
            {
                _FilterMenuCommandBarButton.Enabled = false;
            }
            if (_FilterToolbarCommandBarButton != null)
            {
                _FilterToolbarCommandBarButton.Enabled = false;
            }
        }
    }
}
