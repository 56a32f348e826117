/*
 * Keeps the Talnolia menus and toolbars in Word matched to the window that gains or loses focus,
 * and holds small registry, event-log and highlight-state helpers. Each window handler first makes
 * the Talnolia template Word's customization context. It then shows or hides the Word or the
 * Outlook set of controls, depending on whether the add-in was launched from Word. Afterwards it
 * marks the template saved and returns the context to the default template. On activation from
 * Word, the highlight helper reads the document's HighlightMode variable and sets button captions,
 * faces and enabled states to match. COM references are released one by one in separately guarded
 * blocks, and the handlers catch and log failures.
 */
#region Using Directives

using System;
using Extensibility;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using Talnolia.TransClient.Common;
using Talnolia.Common;
using Microsoft.Office.Core;

#endregion

namespace Talnolia.TransClient.Addin.Word
{
    // Inside the namespace, so that Word names the interop and not this namespace.
    using Word = Microsoft.Office.Interop.Word;
    public partial class Connect : IDTExtensibility2
    {

//---------------------------------------------------------
// Start of Window Event Section
//--------------------------------------------------------
        #region Event Section

        // Makes the documents customization context to either the Talnolia Addin 
        // word document or else, the normal word document.
        private void SetCustomizationContext(bool blnTalnolia)
        { 
            // With true, the Talnolia template becomes the target of command-bar changes; with
            // false, the default template does. If the chosen template is null, the context is
            // left as it was. For example, calling this with true while TalnoliaTemplate is null
            // keeps whatever context Word already had.
            if (blnTalnolia)
            {
                if (TalnoliaTemplate != null)
                    WordApplication.CustomizationContext = TalnoliaTemplate;
            }
            else if (DefaultTemplate != null)
            {
                WordApplication.CustomizationContext = DefaultTemplate;
            }
        }

		/// <summary>
		/// WindowActivate - Window activate event handler.
		/// </summary>
		private  void  WordApplication_WindowActivate(Word.Document Document, Word.Window Window)
		{
            // The whole body is guarded. Any failure resets the customization context to the
            // default template and is logged. The finally block forces a garbage collection on
            // every exit path, so wrappers left behind by an early throw can still be finalized.
            try
            {
                // Set the customization context to the Talnolia Template. So, that the 
                // the above word document becomes the context for making the toolbar and menu bar changes.
                SetCustomizationContext(true);

                // The CommandBars collection is held in a local so it can be released explicitly
                // at the end. The menu popups are located on the built-in Menu Bar by their tag
                // strings, and FindControl returns null when no control carries that tag, hence
                // the null checks below.
                CommandBars objcommandBars = WordApplication.CommandBars;
                CommandBar objCommandBar = objcommandBars["Menu Bar"];
                // FindControl's arguments are type, id, tag, visible and recursive. Only the type
                // and tag are given here, so the recursive flag keeps its default of false and
                // only the Menu Bar's own top-level controls are searched.
                CommandBarPopup _WordMenuBar = (CommandBarPopup)objCommandBar.FindControl(MsoControlType.msoControlPopup, System.Type.Missing, "Talnolia Word Menu", System.Type.Missing, System.Type.Missing);
                CommandBarPopup _OutlookMenuBar = (CommandBarPopup)objCommandBar.FindControl(MsoControlType.msoControlPopup, System.Type.Missing, "Talnolia Outlook Menu", System.Type.Missing, System.Type.Missing);
                // The standard toolbars come from helper lookups, and each result is null-checked
                // before use.
                CommandBar _WordStandardToolbar = FindWordToolbar();
                CommandBar _OutlookStandardToolbar = FindOutlookToolbar();
                // One set of controls is shown and the other hidden. When the add-in was launched
                // from Word, the Word menu and toolbar are enabled and shown and the Outlook ones
                // hidden; the else branch does the reverse. Each control is both disabled and
                // hidden, so a hidden one cannot be triggered either.
                if (_TransWord._IsLaunchedFromWord())
                {
                    if (_WordMenuBar != null)
                    {
                        _WordMenuBar.Enabled = true;
                        _WordMenuBar.Visible = true;
                    }
                    if (_WordStandardToolbar != null)
                    {
                        _WordStandardToolbar.Enabled = true;
                        _WordStandardToolbar.Visible = true;
                    }
                    if (_OutlookMenuBar != null)
                    {
                        _OutlookMenuBar.Enabled = false;
                        _OutlookMenuBar.Visible = false;
                    }
                    if (_OutlookStandardToolbar != null)
                    {
                        _OutlookStandardToolbar.Enabled = false;
                        _OutlookStandardToolbar.Visible = false;
                    }
                    // Per-document state is refreshed only for a visible window and a registered
                    // user. Otherwise the controls are not updated here and keep the state they
                    // already had.
                    if (Window.Visible && RegisteredUser == true)
                    {
                        /*
                         * Here lies the code to update the hightlight button stettings
                         * for the newly activated window
                         * The object for the new document is sent to the function
                         * So it is not directly activated at that point
                         */

                        // Load the document specific properties
                        _GetDocumentSpecificProperties(Document);
                        // Sets the highlight state
                        _SetHighlightState(Document);
                        // Enable/ Disable UI controls based on the translation status
                        bool blnIsAlreadyTranslated = false; // Variable used for holding the document translation status
                        // Check whether the document is already translated or not
                        blnIsAlreadyTranslated = !_IsAlreadyTranslated(Document);
                        _EnableDisableUIControls(blnIsAlreadyTranslated);
                    }
                }
                else
                {
                    // When the add-in was not launched from Word, the Outlook controls are shown
                    // and the Word ones hidden, and no per-document highlight or translation state
                    // is loaded.
                    if (_WordMenuBar != null)
                    {
                        _WordMenuBar.Enabled = false;
                        _WordMenuBar.Visible = false;
                    }
                    if (_WordStandardToolbar != null)
                    {
                        _WordStandardToolbar.Enabled = false;
                        _WordStandardToolbar.Visible = false;
                    }
                    if (_OutlookMenuBar != null)
                    {
                        _OutlookMenuBar.Enabled = true;
                        _OutlookMenuBar.Visible = true;
                    }
                    if (_OutlookStandardToolbar != null)
                    {
                        _OutlookStandardToolbar.Enabled = true;
                        _OutlookStandardToolbar.Visible = true;
                    }
                }
                // Do not show a prompt userform when the document is closed the next time
                // This is required, to ensure that there is no prompt window appearing, when talnolia
                // is used to close the document. Eg: Save / Save & Close etc.
                if (TalnoliaTemplate != null)
                    TalnoliaTemplate.Saved = true;

                // Make the default template the context for the menu bar and toolbar changes
                SetCustomizationContext(false);

                // Each COM reference is released in its own try block, so a failure on one does
                // not skip the rest. The local is set to null after a successful release, so the
                // finally block only retries when ReleaseComObject itself threw before the null
                // assignment.
                try
                {
                    if (objcommandBars != null)
                    {
                        Marshal.ReleaseComObject(objcommandBars);
                        objcommandBars = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objcommandBars != null)
                        {
                            Marshal.ReleaseComObject(objcommandBars);
                            objcommandBars = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                // The Menu Bar wrapper is a separate COM reference from the CommandBars collection
                // it was taken from and needs its own release.
                try
                {
                    if (objCommandBar != null)
                    {
                        Marshal.ReleaseComObject(objCommandBar);
                        objCommandBar = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objCommandBar != null)
                        {
                            Marshal.ReleaseComObject(objCommandBar);
                            objCommandBar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                // The four control references follow the same guarded pattern. A control left null
                // because FindControl or a toolbar helper found nothing is simply skipped.
                try
                {
                    if (_WordMenuBar != null)
                    {
                        Marshal.ReleaseComObject(_WordMenuBar);
                        _WordMenuBar = null;
                    }

                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_WordMenuBar != null)
                        {
                            Marshal.ReleaseComObject(_WordMenuBar);
                            _WordMenuBar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_WordStandardToolbar != null)
                    {
                        Marshal.ReleaseComObject(_WordStandardToolbar);
                        _WordStandardToolbar = null;
                    }

                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_WordStandardToolbar != null)
                        {
                            Marshal.ReleaseComObject(_WordStandardToolbar);
                            _WordStandardToolbar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_OutlookMenuBar != null)
                    {
                        Marshal.ReleaseComObject(_OutlookMenuBar);
                        _OutlookMenuBar = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_OutlookMenuBar != null)
                        {
                            Marshal.ReleaseComObject(_OutlookMenuBar);
                            _OutlookMenuBar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_OutlookStandardToolbar != null)
                    {
                        Marshal.ReleaseComObject(_OutlookStandardToolbar);
                        _OutlookStandardToolbar = null;
                    }

                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_OutlookStandardToolbar != null)
                        {
                            Marshal.ReleaseComObject(_OutlookStandardToolbar);
                            _OutlookStandardToolbar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }
                // Forcing a collection and waiting for finalizers lets the runtime finalize
                // wrappers still left after the explicit releases. The finally block below repeats
                // this, so on a successful pass the collection runs twice.
                try
                {
                    // Collect garbage
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }


            }
            catch (Exception ex)
            {
                // Make the default template the context again for the menu bar and toolbar changes
                SetCustomizationContext(false);
                // The context is reset before logging, so an exception thrown after the Talnolia
                // template was made the context does not leave later command-bar changes going to
                // that template.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                
            }
            finally
            {
                // Runs on both the success and the failure path, so garbage collection happens
                // even when the body threw before reaching its own collection step.
                try
                {
                    // Collect garbage
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
            }
		}
		/// <summary>
		/// WindowDeactivate - Window deactivate event handler.
		/// </summary>
		private  void  WordApplication_WindowDeactivate(Word.Document Doc, Word.Window Wn)
		{

            // Runs when a Word window loses focus. Only the Word menu and toolbar are handled
            // here, and the Outlook controls are not touched. When the add-in was not launched
            // from Word, no control is changed at all.
            try
            {
                // Missing.Value fills the FindControl arguments this lookup does not use, the same
                // role System.Type.Missing plays in the activate handler.
                object oMissing = System.Reflection.Missing.Value;

                // Set the customization context to the Talnolia Template. So, that the 
                // the above word document becomes the context for making the toolbar and menu bar changes.
                SetCustomizationContext(true);

                CommandBars objcommandBars = WordApplication.CommandBars;
                CommandBar objCommandBar = objcommandBars["Menu Bar"];
                CommandBarPopup _WordMenuBar = (CommandBarPopup)objCommandBar.FindControl(MsoControlType.msoControlPopup, oMissing, "Talnolia Word Menu", oMissing, oMissing);
                // The toolbar is fetched by name only when the WordCommandBars flag is set.
                // Otherwise it stays null and the toolbar steps below are skipped.
                CommandBar _WordStandardToolbar = null;
                if (WordCommandBars)
                {
                    _WordStandardToolbar = objcommandBars["Talnolia Word Toolbar"];
                }

                if (_TransWord._IsLaunchedFromWord())
                {
                    // The menu popup is only hidden here. The toolbar is also disabled and moved
                    // to the top dock.
                    if (_WordMenuBar != null)
                        _WordMenuBar.Visible = false;
                    if (_WordStandardToolbar != null)
                    {
                        _WordStandardToolbar.Position = MsoBarPosition.msoBarTop;
                        _WordStandardToolbar.Enabled = false;
                        _WordStandardToolbar.Visible = false;
                    }
                }

                // Do not show a prompt userform when the document is closed the next time
                // This is required, to ensure that there is no prompt window appearing, when talnolia
                // is used to close the document. Eg: Save / Save & Close etc.
                if (TalnoliaTemplate != null)
                    TalnoliaTemplate.Saved = true;

                // Make the default template the context for the menu bar and toolbar changes
                SetCustomizationContext(false);

                // Releases follow the activate handler's pattern: each reference sits in its own
                // try, and the finally retries only when ReleaseComObject threw before the local
                // was nulled.
                try
                {
                    if (objcommandBars != null)
                    {
                        Marshal.ReleaseComObject(objcommandBars);
                        objcommandBars = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objcommandBars != null)
                        {
                            Marshal.ReleaseComObject(objcommandBars);
                            objcommandBars = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_WordMenuBar != null)
                    {
                        Marshal.ReleaseComObject(_WordMenuBar);
                        _WordMenuBar = null;
                    }
                    
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_WordMenuBar != null)
                        {
                            Marshal.ReleaseComObject(_WordMenuBar);
                            _WordMenuBar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_WordStandardToolbar != null)
                    {
                        Marshal.ReleaseComObject(_WordStandardToolbar);
                        _WordStandardToolbar = null;
                    }

                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_WordStandardToolbar != null)
                        {
                            Marshal.ReleaseComObject(_WordStandardToolbar);
                            _WordStandardToolbar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

            }
            catch (Exception ex)
            {
                // Make the default template the context again for the menu bar and toolbar changes
                SetCustomizationContext(false);
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                // Unlike the activate handler, a failure here is also shown to the user through
                // _DisplayError with the exception message, after it has been logged.
                _DisplayError(ex.Message);
            }
		}
		#endregion

//--------------------------------------------
// End of Window Event Handlers
//--------------------------------------------

		#region User Defined Functions

		////////////////////////////////////
		// Checks for Addin Installation
		///////////////////////////////////
		private bool _IsAddinInstalledInRegistry(string  pAddinName)
		{
            // Reads the InstalledAddIns value under HKLM Software\Talnolia\AddIns and reports
            // whether pAddinName occurs anywhere in it. A missing value is treated as an empty
            // string, which gives false.
            bool _blnInstalled = false;
			try
			{
                // Get the registry key for local machine
				RegistryKey myRegKey1  = Registry.LocalMachine.OpenSubKey("Software");
				// The key path is opened in two steps. OpenSubKey returns null for a key that does
				// not exist, so a missing key makes the next call throw into the catch below.
				RegistryKey myRegKey2 = myRegKey1.OpenSubKey("Talnolia\\AddIns");
				string sAddinInstalled = (string)myRegKey2.GetValue("InstalledAddIns");
                if (sAddinInstalled == null)
                {
                    sAddinInstalled = "";
                }
                // Check for the addin installation
				int iIndex = sAddinInstalled.ToString().IndexOf(pAddinName);
				// IndexOf is a plain substring search over the whole value. With InstalledAddIns
				// "Word;Outlook", a name of "Word" gives index 0 and true, and "Excel" gives -1
				// and false.
				if (iIndex != -1) { _blnInstalled = true;}
			}
			catch(System.Exception ex)
			{
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
				// Any registry failure, including a missing key, is logged and reported as not
				// installed.
				return false;
			}
			return _blnInstalled;
		}

		////////////////////////////////////////////////////////////
		// Retrieves the Email Id of the currently logged in user
		////////////////////////////////////////////////////////////
		private string GetRegistryCurrentUser()
		{
			// Returns the EMailAddress value under HKCU Software\Talnolia, or an empty string when
			// the value is absent or any registry step fails.
			string sEmailId = "";
			try
			{
				// Software is opened writable because CreateSubKey is called on it next.
				// CreateSubKey opens the Talnolia key if it already exists and creates it
				// otherwise, so the following OpenSubKey also finds it on a first run.
				RegistryKey myRegKey1 = Registry.CurrentUser.OpenSubKey("Software", true);
				myRegKey1.CreateSubKey("Talnolia");
				RegistryKey myRegKey2 = myRegKey1.OpenSubKey("Talnolia", true);
				// The cast is to string, so a value stored under a non-string registry type
				// throws, lands in the catch, and yields an empty string.
				sEmailId = (string)myRegKey2.GetValue("EMailAddress");
                if (sEmailId == null)
                {
                    sEmailId = "";
                }
			}
			catch(System.Exception ex)
			{
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
				return "";
			}
			return sEmailId;
		}

		//////////////////////////////////////////////////////////////////////////
		// Retrieves from the registry the warning mode for the current user
		//////////////////////////////////////////////////////////////////////////
		private bool GetWordEditorWarningModeForUser(string pEmailId)
		{
            // Starts as false, so the user is treated as having warning mode off unless the
            // registry helper sets the value through the ref argument.
            bool _blnWarningMode = false;
			try
			{
                _TransReg.GetRegistry(pEmailId, "WordEditorWarningModeForUser", ref _blnWarningMode, true);
			}
			catch(System.Exception ex)
			{
                // A failure is only logged. The method then returns whatever value the ref
                // variable holds at that point.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
			return _blnWarningMode;
		}
        /// <summary>
        /// Writes pLog under the Translog event source. If that source is not yet registered, it
        /// first creates the source together with a log of the same name. Unlike the other helpers,
        /// nothing is caught here.
        /// </summary>
        private void testLog(string pLog)
        {
            if (!EventLog.SourceExists("Translog"))
            {
                EventLog.CreateEventSource("Translog", "Translog");
            }

            EventLog newLog = new EventLog();
            newLog.Source = "Translog";
            // WriteEntry with only a message records it as an information entry.
            newLog.WriteEntry(pLog);
        }

        /// <summary>
        /// Matches the highlight menu items and toolbar buttons to the document's HighlightMode
        /// variable. "ON" shows the turn-off caption and de-highlight face; any other value shows
        /// the turn-on caption and highlight face. Launched from Word, the Word menu and toolbar
        /// buttons are found through tag fields; otherwise the Menu Bar and Outlook toolbar buttons
        /// are found through fixed tag strings.
        /// </summary>
        private void _SetHighlightState(Word.Document Document)
        {
            try
            {
                // Set the highlight state for the hightlight control
                string _Status = _TransWord._GetvariableValue("HighlightMode", Document,"OFF");
                // A missing or empty variable becomes "OFF" and is written back to the document,
                // so later reads find an explicit value.
                if (_Status == null || _Status.Equals(""))
                {
                    _Status = "OFF";
                    _TransWord._SetVariable("HighlightMode", _Status, Document);
                }
                //We gotta see whether Tools Talnolia is used or Talnolia on Word is used
                bool _IsToolsUsed = _TransWord._IsLaunchedFromWord();

                // Get the CommandBars Reference
                CommandBars objcommandBars = WordApplication.CommandBars;
                // Get the Worksheets command bar (The Menu)
                CommandBar objCommandBar = objcommandBars["Menu Bar"];

                // The button locals start null so the release blocks at the end can test each one,
                // whichever branch ran.
                CommandBarButton _MnuBarHighlightButton=null;
                CommandBarButton _BtnHightlightButton=null;
                CommandBarButton _MnuBarRemoveDNT=null;
                CommandBarButton _BtnRemoveDNT=null;

                // The Word toolbar is looked up by name only when WordCommandBars is set;
                // otherwise the toolbar buttons stay null.
                CommandBar objCommandBarForBtn = null;
                // We need cater for Talnolia menu in both Word AND outlook.
                if (WordCommandBars)
                {
                    objCommandBarForBtn = objcommandBars["Talnolia Word Toolbar"];
                }
                if (_IsToolsUsed)
                {
                    if (objCommandBar != null)
                    {
                        // The last FindControl argument asks for a recursive search, so buttons
                        // nested inside the Talnolia popup on the Menu Bar are found, not just
                        // top-level controls.
                        _MnuBarHighlightButton = (CommandBarButton)objCommandBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing, _MnuBtnHightlightTag,System.Type.Missing, true);
                        _MnuBarRemoveDNT = (CommandBarButton)objCommandBar.FindControl(MsoControlType.msoControlButton, System.Type.Missing, _MnuBtnRemoveTag, System.Type.Missing, true);
                    }
                    if (objCommandBarForBtn != null)
                    {
                        _BtnHightlightButton = (CommandBarButton)objCommandBarForBtn.FindControl(MsoControlType.msoControlButton,System.Type.Missing, _BtnHightlightTag, System.Type.Missing, true);
                        _BtnRemoveDNT = (CommandBarButton)objCommandBarForBtn.FindControl(MsoControlType.msoControlButton, System.Type.Missing, _BtnRemoveTag, System.Type.Missing, true);
                    }
                }
                CommandBarButton _MnuBtnHighlight=null;
                CommandBarButton _BtnHighlight = null;
                CommandBarButton _MnuBtnRemoveDNT = null;
                CommandBarButton _BtnRemoveDNTNoDT = null;

                CommandBar objCommandBarOutlookForBtn = null;
                // The Outlook toolbar is looked up by name only when OutlookCommandBars is set,
                // mirroring the Word toolbar lookup above.
                if (OutlookCommandBars)
                {
                    objCommandBarOutlookForBtn = objcommandBars["Talnolia Outlook Toolbar"];
                }

                // Outside Word, the buttons are found by fixed tag strings rather than the tag
                // fields used above. A tag with no matching control leaves its local null.
                if (!_IsToolsUsed)
                {
                    if (objCommandBar != null)
                    {
                        _MnuBtnHighlight = (CommandBarButton)objCommandBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", System.Type.Missing, true);
                        _MnuBtnRemoveDNT = (CommandBarButton)objCommandBar.FindControl(MsoControlType.msoControlButton, System.Type.Missing, "QUALAVEL_CBB_DNT_REMOVE_TAG", System.Type.Missing, true);
                    }
                        

                    if (objCommandBarOutlookForBtn != null)
                    {
                        _BtnHighlight = (CommandBarButton)objCommandBarOutlookForBtn.FindControl(MsoControlType.msoControlButton,System.Type.Missing, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", System.Type.Missing, true);
                        _BtnRemoveDNTNoDT = (CommandBarButton)objCommandBarOutlookForBtn.FindControl(MsoControlType.msoControlButton, System.Type.Missing, "QUALAVEL_CBB_DNT_REMOVE_TAG", System.Type.Missing, true);
                    }
                }

                // Only the exact string "ON" selects this branch. "OFF", a value normalised above,
                // or any other text takes the else branch.
                if (_Status.Equals("ON"))
                {
                    // Turn the highlight status off if the document is already translated
                    // or if the translation service is not used for Word
                    if (_IsAlreadyTranslated(_ActiveDocument))
                    {
                        _Status = "OFF";
                    }
                    if (_TransClientUser.UseTranslationServiceForWord == false)
                    {
                        _Status = "OFF";
                    }

                    // In the ON state, the Word buttons show the de-highlight face and the
                    // turn-off caption and tooltip. The Word remove buttons are not changed in
                    // this branch.
                    if (WordCommandBars)
                    {
                        if (_MnuBarHighlightButton != null)
                        {
                            _MnuBarHighlightButton.Caption = _TransLocalisation.GetResourceString("WordMessage119");
                            _MnuBarHighlightButton.FaceId = _FaceIDDeHighlightDNT;
                        }
                        if (_BtnHightlightButton != null)
                        {
                            _BtnHightlightButton.TooltipText = _TransLocalisation.GetResourceString("WordMessage119ToolTip");
                            _BtnHightlightButton.FaceId = _FaceIDDeHighlightDNT;
                        }
                    }
                    // This block requires all four Outlook-path controls to have been found. A
                    // null one raises an exception that the outer catch logs, and the remaining
                    // updates and releases are then skipped.
                    if (!_IsToolsUsed && OutlookCommandBars)
                    {
                        _MnuBtnHighlight.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
                        _MnuBtnHighlight.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                        _BtnHighlight.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");

                        _MnuBtnHighlight.FaceId = _FaceIDDeHighlightDNT;
                        _BtnHighlight.FaceId = _FaceIDDeHighlightDNT;
                        // With highlighting on, the Outlook-path remove buttons are enabled; the
                        // else branch disables them.
                        _MnuBtnRemoveDNT.Enabled = true;
                        _BtnRemoveDNTNoDT.Enabled = true;
                             
                    }

                }
                else
                {
                    // In the OFF state, the Word buttons show the highlight face and the turn-on
                    // caption, and both Word remove buttons are disabled.
                    if (WordCommandBars)
                    {
                        if (_MnuBarHighlightButton != null)
                        {
                            _MnuBarHighlightButton.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                            _MnuBarHighlightButton.FaceId = _FaceIDHighlight;
                        }
                        if (_BtnHightlightButton != null)
                        {
                            _BtnHightlightButton.TooltipText = _TransLocalisation.GetResourceString("WordMessage118ToolTip");
                            _BtnHightlightButton.FaceId = _FaceIDHighlight;
                        }

                        if (_BtnRemoveDNT != null) { _BtnRemoveDNT.Enabled = false; }
                        if (_MnuBarRemoveDNT != null) { _MnuBarRemoveDNT.Enabled = false; }
                    }
                    // Same precondition as the ON branch: all four Outlook-path controls must
                    // exist. This block sets the turn-on texts and the highlight face and disables
                    // both remove buttons.
                    if (!_IsToolsUsed && OutlookCommandBars)
                    {
                        _MnuBtnHighlight.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                        _MnuBtnHighlight.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                        _BtnHighlight.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");

                        _MnuBtnHighlight.FaceId = _FaceIDHighlight;
                        _BtnHighlight.FaceId = _FaceIDHighlight;
                        _MnuBtnRemoveDNT.Enabled = false;
                        _BtnRemoveDNTNoDT.Enabled = false;

                    }
                }


                // Releases use the same per-reference guarded pattern as the window handlers. A
                // null local, meaning that lookup was skipped or found nothing, is passed over.
                try
                {
                    if (objcommandBars != null)
                    {
                        Marshal.ReleaseComObject(objcommandBars);
                        objcommandBars = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objcommandBars != null)
                        {
                            Marshal.ReleaseComObject(objcommandBars);
                            objcommandBars = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (objCommandBar != null)
                    {
                        Marshal.ReleaseComObject(objCommandBar);
                        objCommandBar = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objCommandBar != null)
                        {
                            Marshal.ReleaseComObject(objCommandBar);
                            objCommandBar = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_MnuBarHighlightButton != null)
                    {
                        Marshal.ReleaseComObject(_MnuBarHighlightButton);
                        _MnuBarHighlightButton = null;
                    }

                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_MnuBarHighlightButton != null)
                        {
                            Marshal.ReleaseComObject(_MnuBarHighlightButton);
                            _MnuBarHighlightButton = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }
                try
                {
                    if (_BtnHightlightButton != null)
                    {
                        Marshal.ReleaseComObject(_BtnHightlightButton);
                        _BtnHightlightButton = null;
                        _BtnHightlightButton = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_BtnHightlightButton != null)
                        {
                            Marshal.ReleaseComObject(_BtnHightlightButton);
                            _BtnHightlightButton = null;
                        }
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_MnuBarRemoveDNT != null)
                    {
                        Marshal.ReleaseComObject(_MnuBarRemoveDNT);
                        _MnuBarRemoveDNT = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_MnuBarRemoveDNT != null)
                        {
                            Marshal.ReleaseComObject(_MnuBarRemoveDNT);
                            _MnuBarRemoveDNT = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_BtnRemoveDNT != null)
                    {
                        Marshal.ReleaseComObject(_BtnRemoveDNT);
                        _BtnRemoveDNT = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_BtnRemoveDNT != null)
                        {
                            Marshal.ReleaseComObject(_BtnRemoveDNT);
                            _BtnRemoveDNT = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                // The Word toolbar fetched by name is released after the buttons taken from it,
                // and the Outlook toolbar is handled the same way further down.
                try
                {
                    if (objCommandBarForBtn != null)
                    {
                        Marshal.ReleaseComObject(objCommandBarForBtn);
                        objCommandBarForBtn = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objCommandBarForBtn != null)
                        {
                            Marshal.ReleaseComObject(objCommandBarForBtn);
                            objCommandBarForBtn = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_MnuBtnHighlight != null)
                    {
                        Marshal.ReleaseComObject(_MnuBtnHighlight);
                        _MnuBtnHighlight = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_MnuBtnHighlight != null)
                        {
                            Marshal.ReleaseComObject(_MnuBtnHighlight);
                            _MnuBtnHighlight = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_MnuBtnRemoveDNT != null)
                    {
                        Marshal.ReleaseComObject(_MnuBtnRemoveDNT);
                        _MnuBtnRemoveDNT = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_MnuBtnRemoveDNT != null)
                        {
                            Marshal.ReleaseComObject(_MnuBtnRemoveDNT);
                            _MnuBtnRemoveDNT = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_BtnHighlight != null)
                    {
                        Marshal.ReleaseComObject(_BtnHighlight);
                        _BtnHighlight = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_BtnHighlight != null)
                        {
                            Marshal.ReleaseComObject(_BtnHighlight);
                            _BtnHighlight = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (_BtnRemoveDNTNoDT != null)
                    {
                        Marshal.ReleaseComObject(_BtnRemoveDNTNoDT);
                        _BtnRemoveDNTNoDT = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (_BtnRemoveDNTNoDT != null)
                        {
                            Marshal.ReleaseComObject(_BtnRemoveDNTNoDT);
                            _BtnRemoveDNTNoDT = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                try
                {
                    if (objCommandBarOutlookForBtn != null)
                    {
                        Marshal.ReleaseComObject(objCommandBarOutlookForBtn);
                        objCommandBarOutlookForBtn = null;
                    }
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
                finally
                {
                    try
                    {
                        if (objCommandBarOutlookForBtn != null)
                        {
                            Marshal.ReleaseComObject(objCommandBarOutlookForBtn);
                            objCommandBarOutlookForBtn = null;
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                }

                // Collecting here, and again in the finally block, gives the runtime a chance to
                // finalize wrappers that were not released explicitly.
                try
                {
                    // Collect garbage
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged here; nothing is shown to the user. The customization
                // context is not reset, since this method never changes it.
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
            finally
            {
                // Runs on every exit, so a collection still happens when an exception skipped the
                // release blocks above.
                try
                {
                    // Collect garbage
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
            }
        }
        #endregion

	}
}
