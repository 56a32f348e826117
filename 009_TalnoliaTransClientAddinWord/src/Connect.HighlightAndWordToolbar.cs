/*
 * Handles the add-in's do-not-translate (DNT) highlighting, translation responses arriving as
 * files, deferred deletion of request files and the building of its Word toolbar. AddWordToolbar
 * creates the toolbar buttons and stores their tags in fields, and _DNTToggleHighlight later uses
 * those tags with FindControl to flip the button captions and icons. It then colours every DNT
 * bookmark through _DNTHighlight and saves the new mode in a document variable.
 * _FileWatcher_OnChange waits until Word answers, matches a "T-" or "C-" response file to an
 * incomplete job and shows the result. Request files that cannot be deleted go into a
 * '|'-separated registry list, which _DeleteNow works through later.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Talnolia.Common;
using Talnolia.TransClient.Common;
namespace Talnolia.TransClient.Addin.Word
{
	/// <summary>
	/// The object for implementing an Add-in.
	/// </summary>
    public partial class Connect : IDTExtensibility2
	{
		// *** DNT Functions

		/// <summary>
		/// Toggle Ignore Selected Text
		/// </summary>
		private void _DNTToggleHighlight()
		{
			// Every failure in the toggle is logged by the outer catch, and the finally block
			// forces a garbage collection even when the toggle fails.
			try
			{
				// The current mode comes from the "HighlightMode" document variable, with "OFF" as
				// the default. Any stored value other than exactly "OFF" is treated as on, so the
				// toggle then switches it to "OFF".
				string _pMode = _TransWord._GetvariableValue( "HighlightMode", _ActiveDocument, "OFF" );
				string _pModeNew = null;

				// This flag decides which button set is looked up and updated: the Word menu and
				// toolbar buttons, or the Outlook-hosted ones.
				bool IsFromWord = _TransWord._IsLaunchedFromWord();

				// Holds a COM reference to the CommandBars collection, which is released
				// explicitly in the clean-up region below.
				Microsoft.Office.Core.CommandBars _MyToolbars = WordApplication.CommandBars;

				// For Menus
				// Change DNT Buttons Status
				Microsoft.Office.Core.CommandBar _MenuBar = _MyToolbars[ "Menu Bar" ]; 
				// The four Word-side button references stay null unless the add-in was launched
				// from Word and the matching bar was found.
				Microsoft.Office.Core.CommandBarButton _MnuBtnToHighlight = null;
				Microsoft.Office.Core.CommandBarButton _ToolBtnToHighlight = null;
				Microsoft.Office.Core.CommandBarButton _MnuBtnToRemove = null;
				Microsoft.Office.Core.CommandBarButton _ToolBtnToRemove = null;

                //Toolbar From Word
                Microsoft.Office.Core.CommandBar _TalnoliaWordToolbar = null;
                // The Word toolbar is fetched by name only when WordCommandBars is set. Otherwise
                // it stays null and its lookups below are skipped.
                if (this.WordCommandBars == true)
                {
                    _TalnoliaWordToolbar = _MyToolbars["Talnolia Word Toolbar"];
                }

				if( IsFromWord )
				{
                    //Main menu From Word
                    if (_MenuBar != null)
                    {
                        // FindControl searches by the tag AddWordToolbar saved. The final argument
                        // true makes the search include controls nested in pop-up menus, so
                        // buttons placed inside a submenu of the menu bar are found.
                        _MnuBtnToHighlight = (Microsoft.Office.Core.CommandBarButton)_MenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, _MnuBtnHightlightTag, Type.Missing, true);
                        _MnuBtnToRemove = (Microsoft.Office.Core.CommandBarButton)_MenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, _MnuBtnRemoveTag, Type.Missing, true);
                    }

                    if (_TalnoliaWordToolbar != null)
                    {
                        // These tags are the fields filled by AddWordToolbar, so the toolbar must
                        // already have been built in this session for the lookup to return the
                        // buttons.
                        _ToolBtnToHighlight = (Microsoft.Office.Core.CommandBarButton)_TalnoliaWordToolbar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, _BtnHightlightTag, Type.Missing, true);
                        _ToolBtnToRemove = (Microsoft.Office.Core.CommandBarButton)_TalnoliaWordToolbar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, _BtnRemoveTag, Type.Missing, true);
                    }
                }

                // The Outlook-side references follow the same pattern but are filled only when the
                // add-in was not launched from Word.
                Microsoft.Office.Core.CommandBarButton _MnuBtnShowHighlightedTextFromOutlook = null;
                Microsoft.Office.Core.CommandBarButton _MnuBtnShowRemoveHightlightedFromOutlook = null;
                Microsoft.Office.Core.CommandBarButton _ToolBtnShowHighlightedTextFromOutlook = null;
                Microsoft.Office.Core.CommandBarButton _ToolBtnShowRemoveHightlightedFromOutlook = null;
                Microsoft.Office.Core.CommandBar _TalnoliaOutlookToolbar = null;
                // The Outlook toolbar is fetched by name only when OutlookCommandBars is set.
                if (OutlookCommandBars == true)
                {
                    _TalnoliaOutlookToolbar = _MyToolbars["Talnolia Outlook Toolbar"];
                }
                if (!IsFromWord)
                {
                    //Main Menu from Outlook
                    if (_MenuBar != null)
                    {
                        // Unlike the Word lookups, the Outlook buttons are located by fixed
                        // literal tags rather than by tags stored in fields.
                        _MnuBtnShowHighlightedTextFromOutlook = (Microsoft.Office.Core.CommandBarButton)_MenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", Type.Missing, true);
                        _MnuBtnShowRemoveHightlightedFromOutlook = (Microsoft.Office.Core.CommandBarButton)_MenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, "QUALAVEL_CBB_DNT_REMOVE_TAG", Type.Missing, true);
                    }

                    //Toolbar from Outlook
                    if (_TalnoliaOutlookToolbar != null)
                    {
                        // The same literal tags are searched on the Outlook toolbar, so the menu
                        // and toolbar copies of each button are updated together.
                        _ToolBtnShowHighlightedTextFromOutlook = (Microsoft.Office.Core.CommandBarButton)_TalnoliaOutlookToolbar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, "TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG", Type.Missing, true);
                        _ToolBtnShowRemoveHightlightedFromOutlook = (Microsoft.Office.Core.CommandBarButton)_TalnoliaOutlookToolbar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, "QUALAVEL_CBB_DNT_REMOVE_TAG", Type.Missing, true);
                    }
                }

				// Word/Outlook Commmon Code
				// Change To Highlight
				if( _pMode.Equals( "OFF" ) )
				{
                    // Word
                    if (IsFromWord)
                    {
                        // Turning highlighting on: mode "OFF" becomes "ON". The highlight button
                        // then shows the de-highlight caption and icon so that its next press
                        // reverses the action, and the Remove buttons become usable.
                        if (this.WordCommandBars == true)
                        {
                            _MnuBtnToHighlight.Caption = _TransLocalisation.GetResourceString("WordMessage119");
                            _ToolBtnToHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage119ToolTip");
                            _MnuBtnToHighlight.FaceId = this._FaceIDDeHighlightDNT;
                            _ToolBtnToHighlight.FaceId = this._FaceIDDeHighlightDNT;
                            // Remove is enabled only while highlighting is on. This matches
                            // AddWordToolbar, which creates Remove disabled to fit the default
                            // "OFF" mode.
                            _ToolBtnToRemove.Enabled = true;
                            _MnuBtnToRemove.Enabled = true;
                        }
                    }
                    // Word//Outlook
                    else
                    {
                        // The Outlook-hosted path sets the caption and tooltip on the menu button
                        // but only the tooltip on the toolbar button.
                        if (this.OutlookCommandBars == true)
                        {
                            _MnuBtnShowHighlightedTextFromOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
                            _MnuBtnShowHighlightedTextFromOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                            _ToolBtnShowHighlightedTextFromOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                            _MnuBtnShowHighlightedTextFromOutlook.FaceId = _FaceIDDeHighlightDNT;
                            _ToolBtnShowHighlightedTextFromOutlook.FaceId = _FaceIDDeHighlightDNT;
                            _MnuBtnShowRemoveHightlightedFromOutlook.Enabled = true;
                            _ToolBtnShowRemoveHightlightedFromOutlook.Enabled = true;
                        }
                    }
                    // The new mode is computed here but applied only after all button updates have
                    // succeeded.
                    _pModeNew = "ON";
				}
				// Change To DeHighlight
				else
				{
                    //Word
                    if (IsFromWord)
                    {
                        if (WordCommandBars == true)
                        {
                            // Turning highlighting off: any mode other than "OFF" becomes "OFF",
                            // and the buttons go back to the highlight caption, tooltip and icon.
                            _MnuBtnToHighlight.Caption = _TransLocalisation.GetResourceString("WordMessage118");
                            _ToolBtnToHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage118ToolTip");
                            _ToolBtnToHighlight.FaceId = this._FaceIDHighlight;
                            _MnuBtnToHighlight.FaceId = this._FaceIDHighlight;
                            // With highlighting off, Remove is disabled on both the toolbar and
                            // the menu.
                            _ToolBtnToRemove.Enabled = false;
                            _MnuBtnToRemove.Enabled = false;
                        }
                    }
                    // Word//Outlook
                    else
                    {
                        if (this.OutlookCommandBars == true)
                        {
                            _MnuBtnShowHighlightedTextFromOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                            _MnuBtnShowHighlightedTextFromOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                            _ToolBtnShowHighlightedTextFromOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                            _MnuBtnShowHighlightedTextFromOutlook.FaceId = _FaceIDHighlight;
                            _ToolBtnShowHighlightedTextFromOutlook.FaceId = _FaceIDHighlight;
                            _MnuBtnShowRemoveHightlightedFromOutlook.Enabled = false;
                            _ToolBtnShowRemoveHightlightedFromOutlook.Enabled = false;
                        }
                    }
                    // The bookmarks are recoloured and the document variable is written only after
                    // the button updates. If any earlier step throws, for example by setting a
                    // property on a button that was not found, the outer catch skips both, and the
                    // stored mode and the highlighting stay as they were.
                    _pModeNew = "OFF";
				}

				// ** Change the highlight
				_DNTHighlight( _pModeNew );

				// ** Change Variable Value
				_TransWord._SetVariable( "HighlightMode", _pModeNew, _ActiveDocument );

				// ** Clean Up
				#region Clean Up

                try
                {
                    // Clean-up releases each COM reference taken above and sets it to null, so
                    // that Office is not held by lingering runtime-callable wrappers.
                    if (_MyToolbars != null)
                    {
                        // ReleaseComObject decrements the wrapper's reference count. The variable
                        // is nulled right after so the guarded repeat in the finally block does
                        // nothing once the release has succeeded.
                        Marshal.ReleaseComObject(_MyToolbars);
                        _MyToolbars = ((Microsoft.Office.Core.CommandBars)(null));
                    }
                }
                catch (Exception _pError)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, _pError);
                }
                finally
                {
                    try
                    {
                        // This repeat runs only when the reference is still set, which happens
                        // only if the release above threw before the variable was nulled.
                        if (_MyToolbars != null)
                        {
                            Marshal.ReleaseComObject(_MyToolbars);
                            _MyToolbars = ((Microsoft.Office.Core.CommandBars)(null));
                        }
                    }
                    catch (Exception _pError)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, _pError);
                    }
                }
                // 1
				try
				{
					// The menu bar reference obtained from the CommandBars collection is released
					// the same way.
					if( _MenuBar != null )
					{
						Marshal.ReleaseComObject( _MenuBar );
						_MenuBar = ((Microsoft.Office.Core.CommandBar)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _MenuBar != null )
						{
							Marshal.ReleaseComObject( _MenuBar );
							_MenuBar = ((Microsoft.Office.Core.CommandBar)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 2
				try
				{
					// The Word menu highlight button is null when the add-in was launched from
					// Outlook, and the null check then skips the release.
					if( _MnuBtnToHighlight != null )
					{
						Marshal.ReleaseComObject( _MnuBtnToHighlight );
						_MnuBtnToHighlight = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _MnuBtnToHighlight != null )
						{
							Marshal.ReleaseComObject( _MnuBtnToHighlight );
							_MnuBtnToHighlight = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 3
				try
				{
                    // The Word toolbar highlight button is likewise null unless it was found on
                    // the Word toolbar.
                    if (_ToolBtnToHighlight != null)
					{
                        Marshal.ReleaseComObject(_ToolBtnToHighlight);
                        _ToolBtnToHighlight = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
                        if (_ToolBtnToHighlight != null)
						{
                            Marshal.ReleaseComObject(_ToolBtnToHighlight);
                            _ToolBtnToHighlight = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 4
				try
				{
					// The Word menu Remove button is released only when it was found.
					if( _MnuBtnToRemove != null )
					{
						Marshal.ReleaseComObject( _MnuBtnToRemove );
						_MnuBtnToRemove = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _MnuBtnToRemove != null )
						{
							Marshal.ReleaseComObject( _MnuBtnToRemove );
							_MnuBtnToRemove = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 5
				try
				{
                    // The Word toolbar Remove button is released only when it was found.
                    if (_ToolBtnToRemove != null)
					{
                        Marshal.ReleaseComObject(_ToolBtnToRemove);
                        _ToolBtnToRemove = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
                        if (_ToolBtnToRemove != null)
						{
                            Marshal.ReleaseComObject(_ToolBtnToRemove);
                            _ToolBtnToRemove = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 6
				try
				{
					// The Word toolbar itself is released only when WordCommandBars caused it to
					// be fetched.
					if( _TalnoliaWordToolbar != null )
					{
						Marshal.ReleaseComObject( _TalnoliaWordToolbar );
						_TalnoliaWordToolbar = ((Microsoft.Office.Core.CommandBar)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _TalnoliaWordToolbar != null )
						{
							Marshal.ReleaseComObject( _TalnoliaWordToolbar );
							_TalnoliaWordToolbar = ((Microsoft.Office.Core.CommandBar)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 7
				try
				{
					// The four Outlook-side references below are null on the Word path, so their
					// blocks do nothing there.
					if ( _MnuBtnShowHighlightedTextFromOutlook != null )
					{
                        Marshal.ReleaseComObject(_MnuBtnShowHighlightedTextFromOutlook);
						_MnuBtnShowHighlightedTextFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
                        if (_MnuBtnShowHighlightedTextFromOutlook != null)
						{
                            Marshal.ReleaseComObject(_MnuBtnShowHighlightedTextFromOutlook);
                            _MnuBtnShowHighlightedTextFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 8
				try
				{
                    // The Outlook menu Remove button is released only when it was found.
                    if (_MnuBtnShowRemoveHightlightedFromOutlook != null)
					{
                        Marshal.ReleaseComObject(_MnuBtnShowRemoveHightlightedFromOutlook);
                        _MnuBtnShowRemoveHightlightedFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
                        if (_MnuBtnShowRemoveHightlightedFromOutlook != null)
						{
                            Marshal.ReleaseComObject(_MnuBtnShowRemoveHightlightedFromOutlook);
                            _MnuBtnShowRemoveHightlightedFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 9
				try
				{
					// The Outlook toolbar highlight button is released only when it was found.
					if( _ToolBtnShowHighlightedTextFromOutlook != null )
					{
						Marshal.ReleaseComObject( _ToolBtnShowHighlightedTextFromOutlook );
						_ToolBtnShowHighlightedTextFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _ToolBtnShowHighlightedTextFromOutlook != null )
						{
							Marshal.ReleaseComObject( _ToolBtnShowHighlightedTextFromOutlook );
							_ToolBtnShowHighlightedTextFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 10
				try
				{
					// The Outlook toolbar Remove button is released only when it was found.
					if( _ToolBtnShowRemoveHightlightedFromOutlook != null )
					{
						Marshal.ReleaseComObject( _ToolBtnShowRemoveHightlightedFromOutlook );
						_ToolBtnShowRemoveHightlightedFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _ToolBtnShowRemoveHightlightedFromOutlook != null )
						{
							Marshal.ReleaseComObject( _ToolBtnShowRemoveHightlightedFromOutlook );
							_ToolBtnShowRemoveHightlightedFromOutlook = ((Microsoft.Office.Core.CommandBarButton)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// 11
				try
				{
					// The Outlook toolbar is released only when OutlookCommandBars caused it to be
					// fetched.
					if( _TalnoliaOutlookToolbar != null )
					{
						Marshal.ReleaseComObject( _TalnoliaOutlookToolbar );
						_TalnoliaOutlookToolbar = ((Microsoft.Office.Core.CommandBar)(null));
					}
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				finally
				{
					try
					{
						if( _TalnoliaOutlookToolbar != null )
						{
							Marshal.ReleaseComObject( _TalnoliaOutlookToolbar );
							_TalnoliaOutlookToolbar = ((Microsoft.Office.Core.CommandBar)(null));
						}
					}
					catch( Exception _pError )
					{
						CTransEvents.Log( this, EventLogEntryType.Error, _pError );
					}
				}

				// A collection followed by waiting for pending finalizers lets any remaining
				// wrappers finalize now, so their COM references are dropped before the method
				// returns.
				try
				{
					// ** Garbage Collector garbish
					//
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
				#endregion Clean Up
			}
			// ** Exception Handling
			//
			catch( Exception _pError )
			{
				CTransEvents.Log( this, EventLogEntryType.Error, _pError );
			}
			finally
			{
				try
				{
					// This repeats the collection in the outer finally, so it also runs when the
					// toggle failed part-way.
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
				}
				catch( Exception _pError )
				{
					CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				}
			}
			// ** END Exception Handling
		}

		/// <summary>
		/// Toggle Hightlights of All Ignore Text, Called By _DNTToggleHighlight
		/// </summary>
		/// <param name="_pMode"></param>
		private void _DNTHighlight( string _pMode )
		{
			// ** Local Variables
			Bookmark _BookMark;

			// ** Highlight/ De Highlight Ignore Text
			foreach( Bookmark _pBookMark in _ActiveDocument.Bookmarks)
			{
				// Find a DNT Bookmark
				if( _pBookMark.Name.StartsWith( "Talnolia_DNT" ) )
				{
					// Only bookmarks whose names start with the DNT prefix are touched, and all
					// other bookmarks in the active document are skipped.
					string _TBookMarkName = _pBookMark.Name;
					// The bookmark is resolved through the _TransWord helper, and the object it
					// returns is the one passed on to be recoloured.
					_BookMark = _TransWord._GetBookMark( _ActiveDocument, _pBookMark );
					// The mode passed in is the new mode. For example, a toggle from "OFF" passes
					// "ON", and each DNT bookmark then receives the highlight colour read from the
					// registry.
					_DNTHighlight( _pMode, _BookMark );
				}
			}
		}

		/// <summary>
		/// Toggle Highlights of All Ignore Text
		/// </summary>
		/// <param name="_pMode"></param>
		/// <param name="_pBookMark"></param>
		private void _DNTHighlight( string _pMode, Bookmark _pBookMark )
		{
			// ** Switch Off
			if( _pMode.Equals( "OFF" ) )
			{
				// ** Switch off hightlights of all Ignore Text
				_pBookMark.Range.HighlightColorIndex = WdColorIndex.wdNoHighlight;
			}
			// ** Switch On
			else
			{
				// ** Switch on hightlights of all Ignore Text
				_pBookMark.Range.HighlightColorIndex = GetHighLightColorFromRegistry();
			}
		}

		// ** Post-Translation Event Handler

		/// <summary>
		/// File Watcher
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void _FileWatcher_OnChange( object source, FileSystemEventArgs e )
		{
			// ** Exception Handling
			//
			try
			{
				// ** Only for Response Files
				//
				if( e.Name.ToUpper().StartsWith( "T-" ) || e.Name.ToUpper().StartsWith( "C-" ) )
				{
					// ** Is Word Busy or Seesion In-active EG, Due to dialog box is open
					//
					bool bInnactive = false;
					// The counter starts above the 5000 threshold so that the very first busy
					// error alerts the user immediately. The counter is then reset to 0 and counts
					// up, so later alerts come on every 5002nd consecutive busy error.
					int _pCounter = 5001;

					// The loop probes Word repeatedly and has no delay between attempts. It ends
					// when a probe succeeds or when a COM error with any other code occurs.
					while( !bInnactive )
					{
						// Reading Documents.Count is only a probe: the value is discarded, and
						// what matters is whether the call throws.
						try
						{
							// ** Call some WordApplication property - fail if Word is busy
							_ = WordApplication.Documents.Count;

							bInnactive = true;
						}
						// ** When Application THINK ITS busy, raises exception
						catch( System.Runtime.InteropServices.COMException _pError )
						{
							// Only this specific COM error code is treated as Word being busy and
							// retried. Other COM errors end the loop, and non-COM exceptions fall
							// through to the outer catch.
							if( _pError.ErrorCode == -2147417846 )
							{
								// ** Is it time alert the user?
								if( _pCounter > 5000 )
								{
									// ** Alert User
									_DisplayError( _TransLocalisation.GetResourceString("WordMessage112") );

									// ** Reset Counter
									_pCounter = 0;
								}
								else
								{
									// ** Add to Counter
									_pCounter++;
								}

								// ** Word in busy, try again
								bInnactive = false;
							}
							// ** Otherwise Ignore Error
							else
							{
								// A different COM error is not retried, and execution continues to
								// the document check below.
								bInnactive = true;
							}
						}
					}

					// ** Are there open documents
					//
					if( WordApplication.Documents.Count > 0 )
					{
						// ** Local Variables
						string _BookMarkName;
						// These locals hold the fields of one job during the loop.
						string _GuidString;
						string _DocumentName;
						string _ResponseFileNameGuidString;
						string _RequestFileName;
						// The list assigned here is replaced at once by the incomplete jobs
						// returned from _SelectedTextJob.
						ArrayList _InCompleteJobs = new ArrayList();
						CTransJob _SelectedTextFileJob = new CTransJob();

						// ** Get all Jobs
						//
						_InCompleteJobs = _SelectedTextJob.GetAll_InCompleteJobs();

						// ** Go Through all Jobs
						//
						for( int i = 0; i < _InCompleteJobs.Count; i++ )
						{
							// ** Grab a Job from Session 
							//
							_SelectedTextFileJob = (CTransJob) _InCompleteJobs[i];

							// ** Get CTransJob property values
							//
							_BookMarkName = _SelectedTextFileJob.BookMarkName;
							// The job's GuidString gives the expected response file name, and
							// DocumentName is used in messages and titles.
							_GuidString = _SelectedTextFileJob.GuidString;
							_DocumentName = _SelectedTextFileJob.DocumentName;

							// ** Complete response file name, using Session Guid and the Document name
							//
							if( _GuidString.ToLower().IndexOf( ".doc" ) > 0 )
							{
								// The response name is derived from the job's GuidString. For
								// example, "T-abc.doc" becomes "T-abc.xml" because ".doc" appears
								// after index 0, and "C-abc" becomes "C-abc.xml" through the else
								// branch. The check is case-insensitive, but Replace matches
								// ".doc" as written.
								_ResponseFileNameGuidString = _GuidString.Replace( ".doc", ".xml" );
							}
							else
							{
								// Without ".doc" in the GuidString, ".xml" is simply appended.
								_ResponseFileNameGuidString = _GuidString + ".xml";
							}

							// ** Is There a Response file in the Work sub directory?
							//
							if( e.Name.ToLower().Equals( _ResponseFileNameGuidString.ToLower() ) )
							{
								// ** Check Regsitry Again
								_DirectoryName = CTransRegistry.GetDirectoryNameFromRegistry();

                                // A fresh packer is created in each branch that needs one.
                                Talnolia.Common.CTransXMLPacker _pTransXmlPacker;

								// ** File Paths
								//
								const string _QuoteBracket = "(";
								const string _QuoteEndBracket = ") ";

								// The watcher reports only the file name, so the full response
								// path is rebuilt from _ResponseFilePath. The request path is
								// rebuilt from _RequestFilePath; for GuidString "T-abc" it ends in
								// "\T-abc.doc".
								string _ResponseFilePathAndName = _ResponseFilePath + "\\" + _ResponseFileNameGuidString;
								// Decrypted selected-text translations are written to this request
								// file, and it is removed after handling.
								_RequestFileName = _RequestFilePath + "\\" + _GuidString + ".doc";

								// ** Check For Errors In Returned File
								//
								if( File.Exists( _ResponseFilePathAndName ) && !_GetError( _ResponseFilePathAndName, _DocumentName ) )
								{
									// ** If Response file relates to selected Text
									//
									if( _ResponseFileNameGuidString.ToUpper().StartsWith( "T-" ) )
									{
										// ** Get languages
										//

                                        _pTransXmlPacker = new Talnolia.Common.CTransXMLPacker();
										// GetAttributeValue is called before the languages are
										// read. SourceLanguage and TargetLanguage are read from
										// the packer later to build the message title.
										_pTransXmlPacker.GetAttributeValue( _ResponseFilePathAndName );

										// ** Decrypt node into a New Word Document
										//
										_pTransXmlPacker.DecryptNodeIntoFile( _ResponseFilePathAndName, _RequestFileName );

										// ** Strings for messageboxes
										//
										string _TalnoliaSevices = _TransLocalisation.GetResourceString("WordMessage101");
                                        // The language values from the packer are turned into
                                        // localised display names for the title.
                                        string _SrcLanguage = _TransLanguage.GetLocalisedLanguage(_pTransXmlPacker.SourceLanguage);
                                        string _TrgLanguage = _TransLanguage.GetLocalisedLanguage(_pTransXmlPacker.TargetLanguage);
										// The title is built as the services caption, then the
										// document name in brackets, then source and target
										// language joined by "-".
										string _DisplayMessageTitle = _TalnoliaSevices + _QuoteBracket + _DocumentName + _QuoteEndBracket + _SrcLanguage + "-" + _TrgLanguage;

										// ** Display translated text
										//
										_DisplayTranslationComplete( _DisplayMessageTitle, _BookMarkName, _RequestFileName, _DocumentName, _TransClientUser, true );
									}
									// ** If Response file is the whole document for translation
									//
									else if( _ResponseFileNameGuidString.ToUpper().StartsWith( "C-" ) )
									{
										// ** Check For Response file in Work directory
										//
										_ResponseFilePathAndName = _ResponseFilePath + "\\" + _ResponseFileNameGuidString;

										// ** Get Document Path
										//
										string _DocumentPath = Path.ChangeExtension( _ActiveDocument.FullName, ".xml" );


                                        // A "C-" response decrypts into an .xml file beside the
                                        // active document, named by changing the document's
                                        // extension.
                                        _pTransXmlPacker = new Talnolia.Common.CTransXMLPacker();

										// ** Decrypt document into
										//
										_pTransXmlPacker.DecryptNodeIntoFile( _ResponseFilePathAndName, _DocumentPath );

										// ** Display Message for user
										//
										string _DisplayMessage = _TransLocalisation.GetResourceString("WordMessage89") +  " " + _DocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90");

										// ** Display Message
										//
										if( MessageBox.Show( _DisplayMessage, _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes )
										{
											// Yes opens the review of the check result, as the older version (002) does
											new Talnolia.TransClient.AddIn.WordAddIn.Review( ref WordApplication ).ShowDialog();
										}
										
										// ** Remove Response File
										//
										File.Delete( _ResponseFileNameGuidString );
									}
								}

								// ** Remove Response File
								//
								if( File.Exists( _ResponseFilePathAndName ) )
								{
									// This deletion runs whether or not the response contained an
									// error or could be processed, so the same response is not
									// handled again.
									File.Delete( _ResponseFilePathAndName );
								}

								// ** Remove Request File
								//
								if( File.Exists( _RequestFileName ) )
								{
									// A request file that cannot be deleted, for example because
									// it is still open, is recorded by _DeleteLater instead of
									// failing the handler.
									try
									{
										File.Delete( _RequestFileName );
									}
									catch
									{
										// _DeleteLater stores only the file name part, and
										// _DeleteNow later rebuilds the full path from
										// _RequestFilePath.
										_DeleteLater( _RequestFileName );
									}
								}
                                // ** When Section is modified , its doesnt delete document in the IT root xmls folder
                                if (File.Exists(_RequestFilePath + _GuidString + ".doc"))
                                {
                                        // This deletes a second candidate path, built by joining
                                        // _RequestFilePath and the GuidString with no separator.
                                        File.Delete(_RequestFilePath + _GuidString + ".doc");                                   
                                }
							}
						}
					}
				}
			}
			// ** Exception Handling
			catch( Exception _pError )
			{
				// Any failure in the handler is both logged and shown to the user. An exception
				// ends the handling of the current event.
				CTransEvents.Log( this, EventLogEntryType.Error, _pError );
				_DisplayError( _pError.Message );
			}
			// ** END Exception Handling
		}
	
		/// <summary>
		/// Add to list of request Files to delete Later
		/// </summary>
		/// <param name="_pFileName"></param>
		private void _DeleteLater( string _pFileName )
		{
			// ** Local Variables
			string _FilesToDelete = "";

			// ** Check Files To Delete Later in Work Directory
			_TransReg.GetRegistry( _UserEMailAddress, "FilesToDelete", ref _FilesToDelete, _pFileName );

			// ** Does it already exist?
			if( _FilesToDelete != _pFileName )
			{
				// Only the last path segment is stored. For example, "C:\w\b.doc" is stored as
				// "b.doc".
				string[] _FileParts = _pFileName.Split( '\\' );

				if( _FilesToDelete != "" )
				{
					// The name is appended with '|' as the separator. For example, a stored
					// "a.doc" becomes "a.doc|b.doc". The duplicate check above compares the whole
					// stored string with the full path.
					_TransReg.SetRegistry( _UserEMailAddress, "FilesToDelete", _FilesToDelete + "|" + _FileParts[_FileParts.Length - 1] );
				}
				else
				{
					// With an empty stored list, the name alone becomes the new value.
					_TransReg.SetRegistry( _UserEMailAddress, "FilesToDelete", _FileParts[_FileParts.Length - 1] );
				}
			}
		}

		/// <summary>
		/// Delete Later Files
		/// </summary>
		private void _DeleteNow()
		{
			// ** Local Variables
			string _FilesToDelete = "";
			// Names whose deletion fails are collected here, in the same '|'-separated format, to
			// be written back.
			string _FilesStillToDelete = "";

			// ** Check Files To Delete Later in Work Directory
			_TransReg.GetRegistry( _UserEMailAddress, "FilesToDelete", ref _FilesToDelete, "" );

			// An empty stored list means nothing is pending, and the registry is then left
			// untouched.
			if( _FilesToDelete != "" )
			{
				// ** Split into sections
				string[] _FileParts = _FilesToDelete.Split( '|' );

				// Each stored name is joined to _RequestFilePath. A name whose file no longer
				// exists is dropped from the list silently.
				foreach( string _TDeleteFile in _FileParts )
				{
					// ** Check File Exists
					string _FileToDeletePathAndName = _RequestFilePath + "\\" + _TDeleteFile;

					// ** Delete
					if( File.Exists( _FileToDeletePathAndName ) )
					{
						try
						{
							// A successful deletion removes the name from the list, because only
							// failed names are written back.
							File.Delete( _FileToDeletePathAndName );
						}
						catch
						{
							// ** Try Later
							if( _FilesStillToDelete.Equals( "" ) )
							{
								// For example, if "a.doc" and "b.doc" both fail, the value written
								// back is "a.doc|b.doc".
								_FilesStillToDelete = _TDeleteFile;
							}
							else
							{
								_FilesStillToDelete = _FilesStillToDelete + "|" + _TDeleteFile;
							}
						}
					}
				}

				// ** Delete Later Option Check
				if( !_FilesStillToDelete.Equals( "" ) )
				{
					// The registry value is overwritten with just the files that are still locked.
					_TransReg.SetRegistry( _UserEMailAddress, "FilesToDelete", _FilesStillToDelete );
				}
				else
				{
					// When every pending file was deleted or was already gone, the list is
					// cleared.
					_TransReg.SetRegistry( _UserEMailAddress, "FilesToDelete", "" );
				}
			}
		}

		/// <summary>
		/// Add Word Toolbar
		/// </summary>
		private void AddWordToolbar()
		{
			// ** Exception Handling
			try
			{
				// ** Only Add One Instance of Talnolia Word Toolbar
				// ** Find Toolbar
				if( (TalnoliaWordToolbar = FindWordToolbar() ) == null )
				{
					// ** Add CommandBar
					TalnoliaWordToolbar = WordApplication.CommandBars.Add( "Talnolia Word Toolbar", MsoBarPosition.msoBarTop, Type.Missing, false );
				
					// ** Move to top of screen
					TalnoliaWordToolbar.Position = MsoBarPosition.msoBarTop;

					// ** Disable and hide until the buttons are added
					TalnoliaWordToolbar.Enabled = false;
					// A newly added toolbar is kept disabled and hidden until all its buttons
					// exist. It is shown at the end only if every step succeeds.
					TalnoliaWordToolbar.Visible = false;
				}

				// The bar is null here only if the add call itself failed without throwing.
				if( TalnoliaWordToolbar != null )
				{
					// ** Delete the buttons a found toolbar already holds before the full set is added
					while( TalnoliaWordToolbar.Controls.Count > 0 )
						TalnoliaWordToolbar.Controls[1].Delete( Type.Missing );

					// ** SelectedText to DNT

					// ** This Instance
					_BtnDNTThisInstance = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage51"), true, _FaceIDDNTSelectedText );

					// ** Save Button Tags
					_BtnDNTThisInstanceTag = _BtnDNTThisInstance.Tag;

					// ** Highlight
					_BtnHightlight = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage118"), false, _FaceIDHighlight );

					// ** Save Button Tags
					_BtnHightlightTag = _BtnHightlight.Tag;

					// ** Remove
					_BtnRemove = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage200"), false, _FaceIDRemoveDNT );

					// ** Save Button Tags
					_BtnRemoveTag = _BtnRemove.Tag;
					// Remove starts disabled, which matches the default "OFF" highlight mode.
					// _DNTToggleHighlight enables it when highlighting is switched on.
					_BtnRemove.Enabled = false;
	
					// ** Any document for this user
					_BtnDNTInAnyDocument = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage2"), false, _FaceIDDNTAnyDocument );
					// ** Save Button Tags
					_BtnDNTInAnyDocumentTag = _BtnDNTInAnyDocument.Tag;

					// ** Translate Selected Text
					_BtnTranslateText = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage3"), true, _FaceIDTranslateSelText );

					// ** Save Button Tags
					_BtnTranslateTextTag = _BtnTranslateText.Tag;

					// ** Translate Document
					_BtnTranslateDocument = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage4"), false, _FaceIDTranslateDocument );

					// ** Save Button Tags
					_BtnTranslateDocumentTag = _BtnTranslateDocument.Tag;

					// ** Custom Dictionary Add Text
					_BtnAddTextToDictionary = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage5"), true, _FaceIDAddSelTxtToDict );

					// ** Save Button Tags
					_BtnAddTextToDictionaryTag = _BtnAddTextToDictionary.Tag;

					// ** Load From Custom Dictionary
					_BtnLoadFromCustomDictionary = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage37"), true, _FaceIDCustomDictionary );

					// ** Save Button Tags
					_BtnLoadFromCustomDictionaryTag = _BtnLoadFromCustomDictionary.Tag;

					// ** Detect Language
					_BtnDetectLanguage = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage39"), false, _FaceIDDetectLanguage );

					// ** Save Button Tags
					_BtnDetectLanguageTag = _BtnDetectLanguage.Tag;

					// ** Properties
					_BtnProperties = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage8"), true, _FaceIDProperty );

					// ** Save Button Tags
					_BtnPropertiesTag = _BtnProperties.Tag;

					// **  Help
					_BtnHelp = _TransWord._AddCommandBarWordButton( TalnoliaWordToolbar, _TransLocalisation.GetResourceString("WordMessage9"), true, _FaceIDHelp );

					// ** Save Button Tags
					_BtnHelpTag = _BtnHelp.Tag;


					// ** Custom Dictionaries Settings and Options

					// ** Toggle Button
					_BtnLoadFromCustomDictionary.Visible = _TransClientUser.EnableCustomDictionaryForWord;

					// ** Ensure Menu Option is set correctly
					if( _BtnLoadFromCustomDictionary.Visible )
					{
						// The menu toggle is pressed (down) when the custom dictionary button is
						// visible and raised (up) otherwise, so the menu mirrors the user setting.
						_MnuBtnEnableCustomDictionary.State = Microsoft.Office.Core.MsoButtonState.msoButtonDown;
					}
					else
					{
						_MnuBtnEnableCustomDictionary.State = Microsoft.Office.Core.MsoButtonState.msoButtonUp;
					}



					// ** Detect Language Settings and Options

					// ** Toggle Button
					_BtnDetectLanguage.Visible = _TransClientUser.EnableDetectLanguageForWord;

					// ** Ensure Menu Option is set correctly
					if( _BtnDetectLanguage.Visible )
					{
						// The detect-language menu toggle is synchronised with the button's
						// visibility in the same way.
						_MnuBtnEnableDetectLanguage.State = Microsoft.Office.Core.MsoButtonState.msoButtonDown;
					}
					else
					{
						_MnuBtnEnableDetectLanguage.State = Microsoft.Office.Core.MsoButtonState.msoButtonUp;
					}

					// ** Make Toolbar visible
					TalnoliaWordToolbar.Enabled = true;
					// The toolbar becomes enabled and visible only here, so a failure while adding
					// buttons leaves a new toolbar hidden.
					TalnoliaWordToolbar.Visible = true;
				}
			}
			// ** Exception Handling
			catch( Exception _pError )
			{
				// Failures are only logged, so the add-in continues without a complete toolbar.
				CTransEvents.Log( this, EventLogEntryType.Error, _pError );
			}
			//** END Exception Handling
		}

		/// <summary>
		/// Find CommandBar
		/// </summary>
		/// <returns></returns>
		private Microsoft.Office.Core.CommandBar FindWordToolbar()
		{
			// ** Local Variables
			Microsoft.Office.Core.CommandBar _MyCommandBar = null;

			// ** Go Through CmdBars
			foreach( Microsoft.Office.Core.CommandBar _CmdBar in WordApplication.CommandBars )
			{
				// ** Find Talnolia CmdBar and Assign
				if( _CmdBar.Name == "Talnolia Word Toolbar" )
				{
					// The first command bar whose name matches exactly is returned. If none
					// matches, the result is null, and AddWordToolbar then creates the bar.
					_MyCommandBar = _CmdBar;
					break;
				}
			}

			//  ** Return
			return _MyCommandBar;
		}
	}
}
