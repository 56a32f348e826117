/*
 * Wraps one Outlook explorer window for the add-in: it builds the add-in menu, tracks the current
 * folder and the item selection, and handles the explorer events routed to its handler methods.
 * Each handler records its event in a bit mask. A folder switch takes two calls: the before-switch
 * handler holds the incoming folder, and the switch handler wraps it as the new current folder.
 * Selection changes decide whether to keep or replace the wrapped selection, then turn the menu's
 * filter state on or off. Closing marks a Word template as saved, purges recorded draft mail,
 * removes this explorer from the application list and releases its COM objects.
 */
using System;
using TransTrace         = Talnolia.Common.CTransTrace;
using TransEvents        = Talnolia.Common.CTransEvents;
using TransOutlookUtils  = Talnolia.TransClient.Addin.Outlook.CTransOutlookUtils;
using WORD               = Microsoft.Office.Interop.Word;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
    using Outlook             = Microsoft.Office.Interop.Outlook;

    public partial class CExplorer : COutlookBase
	{
        /// <summary>
        /// Each event owns a separate bit, so several can be recorded at once; for example ACTIVATE
        /// and FOLDER_SWITCH together give 0x00000011.
        /// </summary>
        [Flags]
        public enum EEventFlags : uint
        {
            NONE                 = 0x00000000,
            ACTIVATE             = 0x00000001,
            BEFORE_FOLDER_SWITCH = 0x00000002,
            CLOSE                = 0x00000004,
            DEACTIVATE           = 0x00000008,
            FOLDER_SWITCH        = 0x00000010,
            SELECTION_CHANGE     = 0x00000020,
            /// <summary>
            /// High bit that gates every query: GetEventFlag reports an event bit only while this
            /// bit is also set.
            /// </summary>
            ENABLED              = 0x80000000,
        }

		#region Declarations

		/// <summary>
		/// Events that fired since the last ResetEventFlags; the constructor starts it at NONE.
		/// </summary>
		private EEventFlags                 _EventFlags;
		private bool                        _ActiveFlag;
        private CTransOutlookAddin          TransOutlookAddin;
        private CTransClientUser            TransClientUser;
        private CTransExplorerMenu          _ExplorerMenu;
		private CSelection                  _Selection;
		/// <summary>
		/// Folder handed over by BeforeFolderSwitch and held until FolderSwitch wraps it; null when
		/// no switch is pending.
		/// </summary>
		private Outlook.MAPIFolder          _NewFolder;
		private CMAPIFolder                 _CurrentFolder;
		/// <summary>
		/// Entry IDs recorded through the EntryID setter without duplicates;
		/// DeleteMailFromDraftsFolder only checks whether any are present.
		/// </summary>
		private System.Collections.Generic.List<string> _EntryID;

		#endregion

		#region Constructor & Destructor

        public CExplorer( Outlook.Explorer Explorer) : base( Explorer)
        {
            _ActiveFlag         = false;
			_NewFolder          = null;
			// The starting folder is read from the explorer by name, because no folder switch has
			// happened yet.
			_CurrentFolder      = new CMAPIFolder((Outlook.MAPIFolder)GetProperty("CurrentFolder"));
			_Selection          = null;
            TransOutlookAddin = Connect.Addin.TransOutlookAddin;
            TransClientUser     = Connect.Addin.TransClientUser;
            _EntryID = new System.Collections.Generic.List<string>();

            // The menu must exist before events are enabled, because the selection handler calls
            // _ExplorerMenu without a null check.
            CreateMenuToolbar();
            Initialize();
			ResetEventFlags();
            EnableEvents();
        }

        /// <summary>
        /// Runs the same teardown as closing; Uninitialize does nothing while _Explorer is null.
        /// </summary>
        ~CExplorer()
        {
            Uninitialize();
        }

		#endregion

		#region Common Methods

		private void Initialize()
        {
        }

		/// <summary>
		/// Each wrapper is released and its field set to null, so a repeated call skips what was
		/// already freed. The whole body is skipped when the underlying explorer object is null.
		/// </summary>
		public override void Uninitialize()
		{
            if(_Explorer != null)
            {
                if(_Selection != null)
                {
                    _Selection.Uninitialize();
                    _Selection = null;
                }
                if(_ExplorerMenu != null)
                {
                    _ExplorerMenu.Uninitialize();
                    _ExplorerMenu = null;
                }
                if(_CurrentFolder != null)
                {
                    _CurrentFolder.Uninitialize();
                    _CurrentFolder = null;
                }
                if(_NewFolder != null)
                {
                    // ReleaseComObject rejects objects that are not COM wrappers, hence the
                    // IsComObject check first.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(_NewFolder)) System.Runtime.InteropServices.Marshal.ReleaseComObject(_NewFolder);
                    _NewFolder = null;
                }

                // Events are disabled after the wrapped objects are released and before the base
                // teardown.
                DisableEvents();
                base.Uninitialize();
            }
        }

		public bool GetEventFlag( EEventFlags Flag)
		{
			// Both the ENABLED bit and the requested bit must be set. For example, mask 0x80000001
			// with ACTIVATE returns true; mask 0x00000001 returns false. With a combined flag, any
			// one matching bit is enough.
			return ((_EventFlags & EEventFlags.ENABLED) != 0 && (_EventFlags & Flag) != 0);
		}

		public void ResetEventFlag( EEventFlags Flag)
		{
			// Clears only the given bits and keeps the rest; for example 0x80000021 without
			// SELECTION_CHANGE becomes 0x80000001.
			_EventFlags = (_EventFlags & ~Flag);
		}

		public void SetEventFlag( EEventFlags Flag)
		{
			_EventFlags |= Flag;
		}

		public void ResetEventFlags()
		{
			// This also clears ENABLED, so every GetEventFlag call returns false until that bit is
			// set again.
			_EventFlags = EEventFlags.NONE;
		}

		#endregion

        #region Outlook Events

        // Triggered when the user activates a contents pane.
        public void ExplorerEvents_ActivateEventHandler()
        {
            try
            {
                // ACTIVATE and DEACTIVATE are kept mutually exclusive; the deactivate handler does
                // the reverse.
                SetEventFlag(EEventFlags.ACTIVATE);
                ResetEventFlag(EEventFlags.DEACTIVATE);
                // Makes this the application's active explorer, then purges any draft mail
                // recorded for it.
                Application.Explorers.SetActiveExplorer(this);
				DeleteMailFromDraftsFolder();
            }
            catch (Exception Error)
            {
                TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
            }
        }

        // Triggered when the user deactivates a contents pane by:
        //  1) selecting another contents pane or
        //  2) closing the explorer window.
        public void ExplorerEvents_DeactivateEventHandler()
        {
            try
            {
                SetEventFlag(EEventFlags.DEACTIVATE);
                ResetEventFlag(EEventFlags.ACTIVATE);
            }
            catch(Exception Error)
            {
                TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
            }
        }

        // Triggered before the user switches to another folder.
        public void ExplorerEvents_BeforeFolderSwitchEventHandler( object NewFolder, ref bool Cancel)
        {
            TransTrace.WriteLine(this, "Function entry");

            try
            {
                SetEventFlag(EEventFlags.BEFORE_FOLDER_SWITCH);

                // A folder from an earlier before-switch call that never reached FolderSwitch is
                // released, so its COM reference is not held twice.
                if(_NewFolder != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(_NewFolder)) System.Runtime.InteropServices.Marshal.ReleaseComObject(_NewFolder);
                    _NewFolder = null;
                }

                _NewFolder = (Outlook.MAPIFolder)NewFolder;

                // The old folder's selection is discarded; its filter state is reset before it is
                // uninitialized.
                if(_Selection != null)
                {
                    _Selection.ResetFilterState();
                    _Selection.Uninitialize();
                    _Selection = null;
                }
            }
            catch(Exception Error)
            {
                TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
            }

            TransTrace.WriteLine(this, "Function exit");
        }

        // Triggered when the user closes a contents pane.
        public void ExplorerEvents_CloseEventHandler()
        {
            TransTrace.WriteLine(this, "Function entry");

            try
            {
                try
                {
                    SetEventFlag(EEventFlags.CLOSE);

                    // Revert our use of the saved changes in Word (which should
                    // be tracked) so we don't get an attempt to save the document to Outlook later.
                    if (TransOutlookAddin.WordApplication != null)
                    {
						// Only the first template whose name matches "talnolia.dot" in any letter
						// case is marked saved.
						foreach(WORD.Template oNormalDOT in TransOutlookAddin.WordApplication.Templates)
						{
							if(oNormalDOT.Name.ToLower() == "talnolia.dot")
							{
								oNormalDOT.Saved = true;
								break;
							}
						}
                    }
                    if (_Explorer != null)
                    {
                        // Only the filter state needs resetting here; Uninitialize below releases
                        // the selection and clears the field.
                        if (_Selection != null)
                        {
                            _Selection.ResetFilterState();
                            _Selection.Uninitialize();
                        }

                        DeleteMailFromDraftsFolder();
                        Application.Explorers.Remove(this);
                        Uninitialize();
                    }
                }
                catch (Exception Error)
                {
                    TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
                }
                // The cleanup is repeated in the finally block so all open emails get closed
                // even when the block above fails.
            }
            finally
            {
                try
                {
                    // Runs whether or not the first block threw. This pass does not reset the
                    // selection's filter state.
                    if (_Explorer != null)
                    {
                        if (_Selection != null)
                        {
                            _Selection.Uninitialize();
                        }

                        DeleteMailFromDraftsFolder();
                        Application.Explorers.Remove(this);
                        Uninitialize();
                    }
                }
                catch (Exception Error)
                {
                    TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
                }
            }

            TransTrace.WriteLine(this, "Function exit");
        }

        public void ExplorerEvents_FolderSwitchEventHandler()
        {
            TransTrace.WriteLine(this, "Function entry");

            try
            {
                SetEventFlag(EEventFlags.FOLDER_SWITCH);

                // A folder held by the before-switch handler becomes the current folder.
                if (_NewFolder != null)
                {
                    if (_CurrentFolder != null)
                    {
                        _CurrentFolder.Uninitialize();
                        _CurrentFolder = null;
                    }
                    // _CurrentFolder takes over the COM object, so _NewFolder is cleared and
                    // no longer releases it.
                    _CurrentFolder = new CMAPIFolder(_NewFolder);
                    _NewFolder = null;
                }
                else
                {
                    // With no held folder, the current folder is read again from the explorer and
                    // replaces the old wrapper.
                    if (_CurrentFolder != null)
                    {
                        _CurrentFolder.Uninitialize();
                    }
                    _CurrentFolder = new CMAPIFolder((Outlook.MAPIFolder)GetProperty("CurrentFolder"));
                }

                // The menu learns of the switch only for a valid user who has the translation
                // service turned on.
                if (TransClientUser.IsValidUser && TransClientUser.UseTranslationServiceForOutlook)
                {
                    ExplorerMenu.FolderSwitch();
                }
            }
            catch (Exception Error)
            {
                TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
            }

            TransTrace.WriteLine(this, "Function exit");
        }

        // Triggered when the user selects the active explorer window.
        public void ExplorerEvents_SelectionChangeEventHandler()
        {
            TransTrace.WriteLine(this, "Function entry");

            try
            {
                SetEventFlag(EEventFlags.SELECTION_CHANGE);

                // A fresh wrapper of the live selection. The branches below either adopt it or
                // uninitialize it, so one selection wrapper remains at most.
                CSelection CheckSelection = new CSelection((Outlook.Selection)GetProperty("Selection"), this);

                // No previous selection: adopt the new one only if it is non-empty, so an empty
                // selection leaves _Selection null.
                if (_Selection == null)
                {
                    if (CheckSelection.Count > 0)
                    {
                        _Selection = CheckSelection;
                    }
                }
                else if (CheckSelection.Count == 0 ||
                         !_Selection.SameItems(CheckSelection))
                {
                    // The selection became empty or holds different items: the old wrapper is
                    // reset and dropped, and the new one is adopted only if it has items.
                    _Selection.ResetFilterState();
                    _Selection.Uninitialize();
                    _Selection = null;

                    if (CheckSelection.Count > 0)
                    {
                        _Selection = CheckSelection;
                    }
                }
                else if (CheckSelection.Count > 0)
                {
                    // Same items as before: for a contact or distribution list, the fresh wrapper
                    // replaces the old one. Here the old wrapper is uninitialized without a filter
                    // reset.
                    if (CheckSelection[0].NETObject is Outlook.ContactItem ||
                        CheckSelection[0].NETObject is Outlook.DistListItem)
                    {
                        _Selection.Uninitialize();
                        _Selection = null;
                        _Selection = CheckSelection;
                    }
                    else
                    {
                        // Same mail or other items: the existing wrapper, with its filter state,
                        // is kept and the fresh copy is released.
                        CheckSelection.Uninitialize();
                        CheckSelection = null;
                    }
                }
                else
                {
                    CheckSelection.Uninitialize();
                    CheckSelection = null;
                }

                // The filter state comes only from the first selected item.
                if (_Selection != null && _Selection.Count > 0)
                {
                    CItem Item = _Selection[0];

                    if (Item is CMailItem)
                    {
                        // The filter is enabled only when the first item is mail, the preview pane
                        // is visible, and the item has a TransFilter whose FilteredMailFlag is
                        // set. Every other case disables it.
                        if (IsPaneVisible(Outlook.OlPane.olPreview))
                        {
                            // Avoid problems with MailItem's that are not saved and therefore will not
                            // have a ValidTransFilter.
                            if (((CMailItem)Item).TransFilter != null)
                            {
                                if (((CMailItem)Item).TransFilter.FilteredMailFlag)
                                {
                                    _ExplorerMenu.FilterEnable();
                                }
                                else
                                {
                                    _ExplorerMenu.FilterDisable();
                                }
                            }
                            else
                            {
                                _ExplorerMenu.FilterDisable();
                            }
                        }
                        else
                        {
                            _ExplorerMenu.FilterDisable();
                        }
                    }
                    else
                    {
                        _ExplorerMenu.FilterDisable();
                    }
                    Item = null;
                }
                else
                {
                    // An empty or absent selection also disables the filter.
                    _ExplorerMenu.FilterDisable();
                }
            }
            catch (Exception Error)
            {
                TransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Error);
            }

            TransTrace.WriteLine(this, "Function exit");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Comes from the add-in's shared Connect object, not from this explorer.
        /// </summary>
        public CApplication Application
        {
            get
            {
                return Connect.Addin.Application;
            }
        }

        public string Caption
        {
            get
            {
                // Read by name from the wrapped explorer through the base class and cast from
                // object.
                return (string)GetProperty("Caption");
            }
        }

        public Microsoft.Office.Core.CommandBars CommandBars
        {
            get
            {
                return (Microsoft.Office.Core.CommandBars)GetProperty("CommandBars");
            }
        }

        public CMAPIFolder CurrentFolder
        {
            get
            {
                return _CurrentFolder;
            }
        }

        public object CurrentView
        {
            get
            {
                return GetProperty("CurrentView");
            }
        }

        public object HTMLDocument
        {
            get
            {
                return GetProperty("HTMLDocument");
            }
        }

        public int Height
        {
            get
            {
                // The unboxing cast throws InvalidCastException if the returned value is not an
                // int; Left, Top and Width work the same way.
                return (int)GetProperty("Height");
            }
        }

        public int Left
        {
            get
            {
                return (int)GetProperty("Left");
            }
        }

        public Outlook.Panes Panes
        {
            get
            {
                return (Outlook.Panes)GetProperty("Panes");
            }
        }

        public CSelection Selection
        {
            get
            {
                return _Selection;
            }
        }

        public int Top
        {
            get
            {
                return (int)GetProperty("Top");
            }
        }

        public object Views
        {
            get
            {
                return GetProperty("Views");
            }
        }

        public int Width
        {
            get
            {
                return (int)GetProperty("Width");
            }
        }

        public Outlook.OlWindowState WindowState
        {
            get
            {
                return (Outlook.OlWindowState)GetProperty("WindowState");
            }
        }
        #endregion

        #region Methods

        public void Activate()
        {
            InvokeMethod("Activate", null);
        }

        public void Close()
        {
            InvokeMethod("Close", null);
        }

        public void Display()
        {
            InvokeMethod("Display", null);
        }

        /// <summary>
        /// The pane is passed in a one-element argument array, and the result is unboxed to bool.
        /// </summary>
        public bool IsPaneVisible(Outlook.OlPane Pane)
        {
            object[] Parameters = new object[1];

            Parameters[0] = Pane;
            return (bool)InvokeMethod("IsPaneVisible", Parameters);
        }

        /// <summary>
        /// The arguments must stay in pane-then-visibility order.
        /// </summary>
        public void ShowPane(Outlook.OlPane Pane, bool Visible)
        {
            object[] Parameters = new object[2];

            Parameters[0] = Pane;
            Parameters[1] = Visible;
            InvokeMethod("ShowPane", Parameters);
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// The raw object held by the base class. The null checks on it gate both Uninitialize and
        /// the close handler.
        /// </summary>
        public object _Explorer
        {
            get
            {
                return NETObject;
            }
        }

        public Outlook.Explorer NETExplorer
        {
            get
            {
                return (Outlook.Explorer)_Explorer;
            }
        }

		public bool ActiveFlag
		{
			get
			{
				return _ActiveFlag;
			}
		}

		public CTransExplorerMenu ExplorerMenu
		{
			get
			{
                return _ExplorerMenu;
			}
		}

        /// <summary>
        /// Write-only; repeated IDs are ignored. Any recorded ID makes the next
        /// DeleteMailFromDraftsFolder call run its purge.
        /// </summary>
        public string EntryID
        {
            set
            {
                if (!_EntryID.Contains(value))
                {
                    _EntryID.Add(value);
                }
            }
        }

        /// <summary>
        /// The recorded IDs are not passed on. Their presence only triggers the two utility purges,
        /// and clearing the list makes later calls do nothing until a new ID is set.
        /// </summary>
        private void DeleteMailFromDraftsFolder()
        {
            if (_EntryID.Count > 0)
            {
                TransOutlookUtils.DeleteSavedTransMailItems();
                TransOutlookUtils.DeleteDeletedTransMailItems();
                _EntryID.Clear();
            }
        }

		#endregion

		#region Methods

		/// <summary>
		/// Called from the constructor; the menu is bound to this explorer before its toolbar is
		/// built.
		/// </summary>
		public void CreateMenuToolbar()
		{
            _ExplorerMenu = new CTransExplorerMenu(this);
            _ExplorerMenu.CreateMenuToolbar();
		}

		/// <summary>
		/// ActiveFlag changes only here and is separate from the ACTIVATE event bit.
		/// </summary>
		public void SetActiveFlag(bool Flag)
		{
			_ActiveFlag  = Flag;
		}

		#endregion
    }
}
