/*
 * Wraps an Outlook inspector window for the add-in. On construction it finds or creates the
 * wrapper for the item being shown and decides whether the window views a stored item or edits a
 * new or draft one. It then builds the Talnolia menu and toolbar, switching Word's customization
 * context around the Word-editor setup. The activate, deactivate, open and close handlers record
 * state in a bit-flag field and show or hide command bars. Close removes the inspector from the
 * application's collection and calls Uninitialize, which releases the item wrapper, the menu and
 * the Word template references. Window properties and methods go by name through the base
 * wrapper's GetProperty and InvokeMethod, and the editors go through a Redemption SafeInspector.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Office = Microsoft.Office.Core;
using Redemption;
using Talnolia.Common;
using System.Diagnostics;
using CTransClientUser = Talnolia.TransClient.Common.CTransClientUser;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;

namespace Talnolia.TransClient.Addin.Outlook
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public partial class CInspector : COutlookBase
    {
        #region Member Variables

        /// <summary>
        /// ENABLED sits in the top bit, apart from the event bits. GetEventFlag reports false for
        /// every flag unless ENABLED is also set.
        /// </summary>
        [Flags]
        public enum EEventFlags : uint
        {
            NONE =  0,
            ACTIVATE        = (1 << 0),
            CLOSE           = (1 << 1),
            DEACTIVATE      = (1 << 2),
            OPEN            = (1 << 3),
            ENABLED         = (UInt32)1 << 31
        }

        /// <summary>
        /// Combination of EEventFlags bits, changed only through SetEventFlag, ResetEventFlag and
        /// ResetEventFlags.
        /// </summary>
        private EEventFlags _EventFlags;
	    private CItem _Item;
        private CTransOutlookAddin TransOutlookAddin;
	    private CTransClientUser TransClientUser;
	    private Boolean _ActiveFlag;
	    /// <summary>
	    /// MODE_NEW_ITEM covers unsaved items and items opened while the active explorer shows the
	    /// Drafts folder. MODE_VIEW_ITEM covers other stored items. Uninitialize releases the item
	    /// wrapper differently for each mode.
	    /// </summary>
	    private enum EMode
	    {
		    MODE_UNDEFINED	= 0,
		    MODE_VIEW_ITEM	= 1,
		    MODE_NEW_ITEM	= 2
	    };
	    private EMode Mode;
	    /// <summary>
	    /// Numeric copy of Mode (1 = view, 2 = new), assigned next to Mode everywhere it changes.
	    /// </summary>
	    public Int32 InsMode;
	    private CTransInspectorMenu _InspectorMenu;	
	    /// <summary>
	    /// Its Item is set to the Outlook inspector in the constructor. PlainTextEditor,
	    /// HTMLEditor, RTFEditor and WordEditor all read through it.
	    /// </summary>
	    private Redemption.SafeInspector _SafeInspector;
	    /// <summary>
	    /// Cached editor type. EditorType refreshes it until the CLOSE flag is set and then keeps
	    /// returning the last value.
	    /// </summary>
	    private Microsoft.Office.Interop.Outlook.OlEditorType _EditorType;
        /// <summary>
        /// Found in Word's Templates collection by name on the first SetWordCustomizationContext
        /// call that can see it. It is released in Uninitialize.
        /// </summary>
        private Microsoft.Office.Interop.Word.Template TalnoliaTemplate;
        /// <summary>
        /// Word's customization context captured on the first SetWordCustomizationContext call and
        /// restored whenever the Talnolia context is switched off.
        /// </summary>
        private Microsoft.Office.Interop.Word.Template DefaultTemplate;

        public delegate void InspectorEvents_OpenEventHandler();
        /// <summary>
        /// Static, so the subscribers are shared by every CInspector instance.
        /// </summary>
        private static InspectorEvents_OpenEventHandler _OpenEventHandlers;
        #endregion

        #region Constructors/Destructor

        /// <summary>
        /// Uses GetInspectorFlag = false, so a new mail or contact item gets its wrapper built
        /// right away.
        /// </summary>
        public CInspector(Outlook.Inspector Inspector) : this(Inspector, false)
        {
            
        }

        /// <summary>
        /// The order of steps matters. The item wrapper and mode are settled first, then the menu
        /// is built, and only then the Word toolbar, which needs _InspectorMenu.
        /// </summary>
        public CInspector(Outlook.Inspector Inspector, 
				          bool GetInspectorFlag	) : base(Inspector)
        {
			Mode				= EMode.MODE_UNDEFINED;
	        InsMode				= 0;
			_ActiveFlag			= false;
            _SafeInspector	    = new Redemption.SafeInspectorClass();
            _SafeInspector.Item = NETInspector;
			TransOutlookAddin	= Connect.Addin.TransOutlookAddin;
			TransClientUser		= Connect.Addin.TransClientUser;
			// Read before the item is examined, because the Word toolbar decision below uses the
			// editor type.
			_EditorType			= (Outlook.OlEditorType)GetProperty("EditorType");
	        Object Item			= Inspector.CurrentItem;
			String EntryID		= CItem.GetEntryID(Item);
            // A null entry ID means the item has never been saved, so the window counts as a new
            // item.
            if (EntryID == null)
            {
                // With GetInspectorFlag true, or for item types other than mail and contact, _Item
                // stays null. AttachItem can fill it later.
                if(!GetInspectorFlag)
                {
                    if(Item is Microsoft.Office.Interop.Outlook.MailItem)
                        _Item = new CMailItem((Microsoft.Office.Interop.Outlook.MailItem)Item, this);
                    else if(Item is Microsoft.Office.Interop.Outlook.ContactItem)
                        _Item = new CContactItem((Microsoft.Office.Interop.Outlook.ContactItem)Item, this);
                    else
                        _Item = null;
                }
                else
                {
                    _Item = null;
                }
                Mode = EMode.MODE_NEW_ITEM;
                InsMode = 2;
            }
            else
            {
                // Looks for the wrapper the explorer selection already holds for the same entry
                // ID, so the inspector shares it. A null selection gives a count of 0 and skips
                // the loop.
                CSelection Objects = Connect.Addin.Application.ActiveExplorer().Selection;
                Int32 Count = (Objects != null) ? Objects.Count : 0;
                for (Int32 Index = 0; Index < Count; Index++)
                {
                    CItem Object = Objects[Index];
                    if(EntryID == Object.EntryID)
                    {
                        _Item = (CItem)Object;
                        break;
                    }
                }

                // An item that isn't in the selection gets its own wrapper, made as the
                // selection makes its wrappers.
                if (_Item == null)
                {
                    _Item = CItem.CreateItem(Item);
                }
                _Item.AttachInspector(this);

                try
                {
                    // The folder checked is the active explorer's current folder, compared
                    // case-insensitively through ToUpper. An item opened while viewing Drafts is
                    // treated as new. Any failure, such as no active explorer, falls back to view
                    // mode.
                    String SubStr = Application.ActiveExplorer().CurrentFolder.Name;
                    if(SubStr.ToUpper() == "DRAFTS")
                    {
                        Mode = EMode.MODE_NEW_ITEM;
                        InsMode = 2;
                    }
                    else
                    {
                        Mode = EMode.MODE_VIEW_ITEM;
                        InsMode = 1;
                    }
                }
                catch(Exception)
                {
                    Mode = EMode.MODE_VIEW_ITEM;
                    InsMode = 1;
                }
            }
		    // Must run before the Word block below, which calls _InspectorMenu.
		    CreateMenuToolbar();

            // The Word toolbar is built only for unsent mail edited in Word, with a valid user and
            // a known Word application. Word is switched to the Talnolia template first, so the
            // toolbar is created in that template.
            if (_Item is CMailItem && ((CMailItem)_Item).Sent == false 
                && EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord
                && TransClientUser.IsValidUser
                && TransOutlookAddin.WordApplication != null)
            {
                this.SetWordCustomizationContext(true);
                _InspectorMenu.CreateWordTalnoliaMenuToolbar();
            }

            // ResetEventFlags also clears ENABLED, so GetEventFlag reports false for every flag
            // until ENABLED is set again.
            ResetEventFlags();
            EnableEvents();

            // Returns Word to its default customization context once setup is done, whether or not
            // the Talnolia toolbar was built.
            if (EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
            {
                this.SetWordCustomizationContext(false);
            }
        }

        /// <summary>
        /// Uninitialize does nothing once _Inspector is null, so finalization after an explicit
        /// close skips the cleanup body.
        /// </summary>
        ~CInspector()
        {
            Uninitialize();
        }

        #endregion

        #region Methods

        private void Initialize()
        {

        }

        /// <summary>
        /// Releases the item wrapper according to Mode, then tears down the menu, the SafeInspector
        /// and the Word templates, and finally disables events and calls the base cleanup.
        /// </summary>
        public override void Uninitialize()
        {
            if (_Inspector != null)
            {
                if (Mode == EMode.MODE_NEW_ITEM)
                {
                    if (_Item != null)
                    {
                        if (_Item is CContactItem)
                        {
                            ((CContactItem)_Item).Uninitialize();
                            _Item = null;
                        }
                        else if (_Item is CMailItem)
                        {
                            Boolean SavedItemFlag = false;
                            // NEW, REPLY, REPLYALL and FORWARD leave SavedItemFlag false, so their
                            // wrapper is uninitialized. Any other action keeps the wrapper alive,
                            // only detached, provided the item has an entry ID.
                            switch (((CMailItem)_Item).EMailAction)
                            {
                                case EMailAction.NEW:
                                    break;
                                case EMailAction.REPLY:
                                    break;
                                case EMailAction.REPLYALL:
                                    break;
                                case EMailAction.FORWARD:
                                    break;
                                default:
                                {
                                    if(!String.IsNullOrEmpty(this._Item.EntryID))
                                        SavedItemFlag = true;
                                    break;
                                }
                            }
                            if (SavedItemFlag)
                            {
                                this._Item.DetachInspector(this);
                            }
                            else
                            {
                                // The mail wrapper is detached only while it still references an
                                // inspector, then uninitialized either way.
                                if (((CMailItem)_Item)._Inspector != null)
                                {
                                    _Item.DetachInspector(this);
                                }
                                ((CMailItem)_Item).Uninitialize();
                                _Item = null;
                            }
                        }
                        else
                        {
                            _Item.Uninitialize();
                            _Item = null;
                        }
                    }
                }
                else if (Mode == EMode.MODE_VIEW_ITEM)
                {
                    // In view mode the wrapper was taken from the explorer selection or made for
                    // this window, so it is detached before it is uninitialized.
                    _Item.DetachInspector(this);
                    // Wrapper types other than mail and contact are detached but not
                    // uninitialized, and _Item keeps them.
                    if (_Item is CMailItem)
                    {
                        ((CMailItem)_Item).Uninitialize();
                        _Item = null;
                    }
                    else if (_Item is CContactItem)
                    {
                        ((CContactItem)_Item).Uninitialize();
                        _Item = null;
                    }
                }

                if (_InspectorMenu != null)
                {
                    // Word is switched to the Talnolia template before the menu is torn down. This
                    // matches the context used when the Word toolbar was created.
                    if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord
                        && Connect.Addin.TransOutlookAddin.WordApplication != null)
                    {
                        SetWordCustomizationContext(true);
                    }
                    _InspectorMenu.Uninitialize();
                    _InspectorMenu = null;
                }

                if (_SafeInspector != null)
                {
                    _SafeInspector = null;
                }

                if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
                {
                    if (TalnoliaTemplate != null)
                    {
                        // Marking the template as saved keeps Word from treating the toolbar
                        // changes as unsaved template edits.
                        TalnoliaTemplate.Saved = true;
                    }
                    SetWordCustomizationContext(false);
                    // The COM references are released only after the default context has been
                    // restored through DefaultTemplate.
                    if (DefaultTemplate != null)
                    {
                        if (Marshal.IsComObject(DefaultTemplate)) Marshal.ReleaseComObject(DefaultTemplate);
                        DefaultTemplate = null;
                    }
                    if (TalnoliaTemplate != null)
                    {
                        if (Marshal.IsComObject(TalnoliaTemplate)) Marshal.ReleaseComObject(TalnoliaTemplate);
                        TalnoliaTemplate = null;
                    }
                }
                DisableEvents();
                base.Uninitialize();
            }
        }
        #endregion
        /// <summary>
        /// Synchronized on a static accessor locks on the type, so adding and removing subscribers
        /// from several threads do not interleave.
        /// </summary>
        public static event InspectorEvents_OpenEventHandler InspectorEvents_Open
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _OpenEventHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _OpenEventHandlers -= value;
            }
        }
        /// <summary>
        /// Invokes every subscriber in order. An exception from one handler stops the remaining
        /// ones and is logged instead of propagating.
        /// </summary>
        public static void InspectorEvents_OpenEventNotification()
        {
            try
            {
                if (_OpenEventHandlers != null)
                {
                    _OpenEventHandlers();
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }
        /// <summary>
        /// true selects the Talnolia template and false selects the default template captured on
        /// the first call. If no Talnolia template was found, true sets the context to null. The
        /// method does nothing without a Word application, and logs any exception.
        /// </summary>
        private void SetWordCustomizationContext(bool blnTalnolia)
        {
            try
            {
                if (Connect.Addin.TransOutlookAddin.WordApplication != null)
                {
                    // Captured only once, so later calls made while the Talnolia context is active
                    // do not overwrite the real default.
                    if (DefaultTemplate == null)
                    {
                        DefaultTemplate = (Microsoft.Office.Interop.Word.Template)Connect.Addin.TransOutlookAddin.WordApplication.CustomizationContext;
                    }
                    if (TalnoliaTemplate == null)
                    {
                        foreach (Microsoft.Office.Interop.Word.Template tmpTemplate in Connect.Addin.TransOutlookAddin.WordApplication.Templates)
                        {
                            // The template is matched by file name without regard to case. If no
                            // template matches, TalnoliaTemplate stays null and the search runs
                            // again on the next call.
                            if (tmpTemplate.Name.ToLower() == "talnolia.dot")
                            {
                                TalnoliaTemplate = tmpTemplate;
                                TalnoliaTemplate.Saved = true;
                                break;
                            }
                        }
                    }
                    if (blnTalnolia)
                    {
                        Connect.Addin.TransOutlookAddin.WordApplication.CustomizationContext = TalnoliaTemplate;
                    }
                    else
                    {
                        Connect.Addin.TransOutlookAddin.WordApplication.CustomizationContext = DefaultTemplate;
                    }
                }
            }
            catch (System.Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }
        /// <summary>
        /// Example: with flags ENABLED|OPEN, GetEventFlag(OPEN) is true. With just OPEN it is
        /// false, because ENABLED is missing.
        /// </summary>
        public Boolean GetEventFlag(EEventFlags Flag)
        {
		    if((_EventFlags & EEventFlags.ENABLED) != 0)
			    if((_EventFlags & Flag) != 0)
				    return true;
			    else
				    return false;
		    else
			    return false;
        }
        /// <summary>
        /// Clears only the given bits. For example, ACTIVATE on ACTIVATE|OPEN leaves OPEN.
        /// </summary>
        public void ResetEventFlag(EEventFlags Flag)
        {
            _EventFlags &= ~Flag;
        }
        /// <summary>
        /// ORs in the given bits. Several flags may be passed at once, and bits already set are
        /// unaffected.
        /// </summary>
        public void SetEventFlag(EEventFlags Flag)
        {
            _EventFlags |= Flag;
        }
        public void ResetEventFlags()
        {
            _EventFlags = EEventFlags.NONE;
        }
        /// <summary>
        /// Marks the window active and registers it with the inspector collection. It then finds
        /// Word, shows the Outlook command bars and hides the Word ones. On any path, including an
        /// exception, it leaves Word in the default customization context.
        /// </summary>
        public void InspectorEvents_ActivateEventHandler()
        {
            try
            {
                this.SetEventFlag(CInspector.EEventFlags.ACTIVATE);
                ResetEventFlag(EEventFlags.DEACTIVATE);
                Application.Inspectors.SetActiveInspector(this);
                try
                {
                    // Word's application is learned lazily from the first Word-edited window that
                    // activates. Failures in this block are ignored so the command bar handling
                    // below still runs.
                    if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord
                        && Connect.Addin.TransOutlookAddin.WordApplication == null)
                    {
                        Microsoft.Office.Interop.Word.Document WordDoc = (Microsoft.Office.Interop.Word.Document)this.WordEditor;
                        if (WordDoc != null)
                        {
                            Connect.Addin.TransOutlookAddin.WordApplication = WordDoc.Application;
                            this.SetWordCustomizationContext(true);
                        }
                        _InspectorMenu.CreateWordTalnoliaMenuToolbar();
                    }
                }
                catch (System.Exception)
                {

                }
                // This is for the purpose of showing Talnolia drop down only for Talnolia enabled Email
                if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
                {
                    this.SetWordCustomizationContext(true);
                }
                Microsoft.Office.Core.CommandBars objCommandBars = CommandBars;
                Microsoft.Office.Core.CommandBar objOLMenuBar = ((Microsoft.Office.Core._CommandBars)objCommandBars)["Menu Bar"];
                // The third FindControl argument is the control's Tag, so the Talnolia popups are
                // matched by tag on the inspector's menu bar. Either may be null.
                Microsoft.Office.Core.CommandBarPopup OutlookMenu = (Microsoft.Office.Core.CommandBarPopup)objOLMenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Type.Missing, "Talnolia Outlook Menu", System.Type.Missing, System.Type.Missing);
                Microsoft.Office.Core.CommandBarPopup WordMenu = (Microsoft.Office.Core.CommandBarPopup)objOLMenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Type.Missing, "Talnolia Word Menu", System.Type.Missing, System.Type.Missing);
                Microsoft.Office.Core.CommandBar OutlookToolbar = null;
                Microsoft.Office.Core.CommandBar WordToolbar = null;
                // Command bars have no tag lookup here, so the toolbars are found by scanning for
                // their exact names.
                foreach (Microsoft.Office.Core.CommandBar tmpToolbar in objCommandBars)
                {
                    if (tmpToolbar != null && tmpToolbar.Name == "Talnolia Outlook Toolbar")
                    {
                        OutlookToolbar = tmpToolbar;
                        break;
                    }
                }
                foreach (Microsoft.Office.Core.CommandBar tmpToolbar in objCommandBars)
                {
                    if (tmpToolbar != null && tmpToolbar.Name == "Talnolia Word Toolbar")
                    {
                        WordToolbar = tmpToolbar;
                        break;
                    }
                }
                // The Outlook menu and toolbar are shown only for a valid user. For other users
                // they keep whatever state they already had.
                if (TransClientUser.IsValidUser)
                {
                    if (OutlookMenu != null)
                    {
                        OutlookMenu.Enabled = true;
                        OutlookMenu.Visible = true;
                    }
                    if (OutlookToolbar != null)
                    {
                        OutlookToolbar.Enabled = true;
                        OutlookToolbar.Visible = true;
                    }
                }
                // The Word menu and toolbar are hidden on every activation, regardless of the
                // user.
                if (WordMenu != null)
                {
                    WordMenu.Enabled = false;
                    WordMenu.Visible = false;
                }
                if (WordToolbar != null)
                {
                    WordToolbar.Enabled = false;
                    WordToolbar.Visible = false;
                }
                if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
                {
                    if (TalnoliaTemplate != null)
                    {
                        TalnoliaTemplate.Saved = true;
                    }
                    this.SetWordCustomizationContext(false);
                }
            }
            catch (Exception )
            {
                if (this.EditorType == Microsoft.Office.Interop.Outlook.OlEditorType.olEditorWord)
                {
                    if (TalnoliaTemplate != null)
                    {
                        TalnoliaTemplate.Saved = true;
                    }
                    this.SetWordCustomizationContext(false);
                }
            }
        }
        /// <summary>
        /// A contact window whose inspector no longer has a current item is treated as closed, and
        /// the close handler runs from here.
        /// </summary>
        public void InspectorEvents_DeactivateEventHandler()
        {
            try
            {
                this.SetEventFlag(CInspector.EEventFlags.DEACTIVATE);
                ResetEventFlag(EEventFlags.ACTIVATE);
                try
                {
                    if (_Item != null
                        && _Item is CContactItem
                        && NETInspector != null
                        && NETInspector.CurrentItem == null)
                    {
                        InspectorEvents_CloseEventHandler();
                    }
                }
                catch (Exception tmpEx)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, tmpEx);
                }
            }
            catch (Exception tmpEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, tmpEx);
            }
        }
        /// <summary>
        /// Sets OPEN, clears CLOSE and enables or disables the filter commands from the mail's
        /// filter state. A mail without a filter disables them. It then clears the collection's
        /// NEW_INSPECTOR flag.
        /// </summary>
        public void InspectorEvent_OpenEventHandler()
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                SetEventFlag(EEventFlags.OPEN);
                ResetEventFlag(EEventFlags.CLOSE);
                
                if (_Item is CMailItem)
                {
                    if (((CMailItem)_Item).TransFilter != null)
                    {
                        if (((CMailItem)_Item).TransFilter.FilteredMailFlag)
                        {
                            _InspectorMenu.FilterEnable();
                        }
                        else
                        {
                            _InspectorMenu.FilterDisable();
                        }
                    }
                    else
                    {
                        _InspectorMenu.FilterDisable();
                    }
                }
                Application.Inspectors.ResetEventFlag(CInspectors.EEventFlags.NEW_INSPECTOR);
            }
            catch (Exception tmpEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, tmpEx);
            }
            CTransTrace.WriteLine(this, "Function exit");
        }
        /// <summary>
        /// For Word mail whose item has not yet seen its own close event, the item's close handler
        /// is invoked here with no cancel. The inspector then leaves the collection and is
        /// uninitialized.
        /// </summary>
        public void InspectorEvents_CloseEventHandler()
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                SetEventFlag(EEventFlags.CLOSE);
                ResetEventFlag(EEventFlags.OPEN);
                if(IsWordMail() && !((CMailItem)_Item).GetEventFlag(CMailItem.EEventFlags.CLOSE))
                {
                    Boolean CancelFlag = false;
                    ((CMailItem)_Item).ItemEvents_Event_Close(ref CancelFlag);
                }
                if (_Inspector != null)
                {
                    Application.Inspectors.Remove(this);
                    this.Uninitialize();
                }
            }
            catch (Exception tmpEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, tmpEx);
            }
            CTransTrace.WriteLine(this, "Function exit");
        }
        #region Properties

        public CApplication Application
        {
            get
            {
                return Connect.Addin.Application;
            }
        }

        public String Caption
        {
			get
			{
				return (String)GetProperty("Caption");
			}
		}

        public Microsoft.Office.Core.CommandBars CommandBars
        {
            get
            {
                return this.NETInspector.CommandBars;
            }
        }

        /// <summary>
        /// For contacts, a change in the window's entry ID replaces the wrapper with a new one for
        /// the current contact, and the old wrapper is uninitialized. Other item types are returned
        /// as stored.
        /// </summary>
        public CItem CurrentItem
        {
        get
        {
            if(_Item is CContactItem)
            {
                Outlook.ContactItem tmpContactItem = (Outlook.ContactItem)NETInspector.CurrentItem;
                if(_Item.EntryID != tmpContactItem.EntryID)
                {
                    _Item.Uninitialize();
                    _Item = null;
                    _Item = new CContactItem(tmpContactItem, this);
                }
            }
            return _Item;
        }
        }
        /// <summary>
        /// Once CLOSE is set, or when reading the property throws, the cached value is returned
        /// instead of querying the window.
        /// </summary>
        public Outlook.OlEditorType EditorType
        {
            get
            {
                try
                {
                    if (!GetEventFlag(EEventFlags.CLOSE))
                    {
                        _EditorType = (Outlook.OlEditorType)GetProperty("EditorType");
                    }
                    return _EditorType;
                }
                catch (Exception)
                {
                    return _EditorType;
                }
            }
        }

        public PlainTextEditor PlainTextEditor
        {
            get
            {
                return _SafeInspector.PlainTextEditor;
            }
        }
        public Object HTMLEditor
        {
            get
            {
                return _SafeInspector.HTMLEditor;
            }
        }
        public RTFEditor RTFEditor
        {
            get
            {
                return _SafeInspector.RTFEditor;
            }
        }

        public Int32 Height
        {
			get
			{
				return (Int32)GetProperty("Height");
			}
		}
		public Int32 Left
        {
			get
			{
				return (Int32)GetProperty("Left");
			}
		}
		public Object ModifiedFormPages
        {
			get
			{
				return  GetProperty("ModifiedFormPages");
			}
		}

		public Int32 Top
        {
			get
			{
				return (Int32)GetProperty("Top");
			}
		}

		public Int32 Width
        {
			get
			{
				return (Int32)GetProperty("Width");
			}
		}

		public Outlook.OlWindowState WindowState
        {
			get
			{
				return (Outlook.OlWindowState)GetProperty("WindowState");
			}
		}

		public Object WordEditor
        {
			get
			{
				return _SafeInspector.WordEditor;
			}
		}
        #endregion

        #region Function Calls

		public void Activate()
        {
            InvokeMethod("Activate", null);
        }

		/// <summary>
		/// Passes the save mode as the single argument to the inspector's Close.
		/// </summary>
		public void Close	(Outlook.OlInspectorClose SaveMode)
        {
			Object[] Args		= new Object[1];
				Args[0]			= SaveMode;
            InvokeMethod("Close", Args);
        }

		/// <summary>
		/// Modal is passed through unchanged as the single argument to Display.
		/// </summary>
		public void Display	(Object Modal)
        {
			Object[] Args		= new Object[1];
				Args[0]			= Modal;
            InvokeMethod("Display", Args);
        }
		
		/// <summary>
		/// Unboxes the result as Boolean, so a non-Boolean return would throw.
		/// </summary>
		public Boolean IsWordMail()
        {
            return (Boolean)InvokeMethod("IsWordMail", null);
        }

		public void SetCurrentFormPage(String PageName)
        {
			Object[] Args		= new Object[1];
				Args[0]			= PageName;
            InvokeMethod("SetCurrentFormPage", Args);
        }

		/// <summary>
		/// Invokes the inspector method named SetFormPage with the page name.
		/// </summary>
		public void ShowFormPage(String PageName)
        {
			Object[] Args		= new Object[1];
				Args[0]			= PageName;
            InvokeMethod("SetFormPage", Args);
        }

        #endregion
        public Boolean ActiveFlag
        {
			get
			{
				return _ActiveFlag;
			}
		}
        /// <summary>
        /// The raw wrapped COM object. Uninitialize and the close handler test it for null before
        /// doing any work.
        /// </summary>
        private object _Inspector
        {
            get
            {
                return NETObject;
            }
        }
        public Outlook.Inspector NETInspector
        {
            get
            {
                return (Outlook.Inspector)NETObject;
            }
        }

        public CTransInspectorMenu InspectorMenu
        {
            get
            {
                return this._InspectorMenu;
            }
        }

        #region Public Member Functions

        /// <summary>
        /// Fills only an empty item slot and switches the window to new-item mode. A null item, or
        /// a second item when one is attached, is ignored.
        /// </summary>
        public void AttachItem(CItem Item)
        {
            if (Item != null)
            {
                if(_Item == null)
                {
                    _Item			= Item;
				    String EntryID	= CItem.GetEntryID(Item);
				    Mode = EMode.MODE_NEW_ITEM;
				    InsMode			= 2;
                }
            }
        }

		/// <summary>
		/// Replaces any existing menu object without uninitializing it.
		/// </summary>
		public void CreateMenuToolbar()
		{
			_InspectorMenu = new CTransInspectorMenu(this);
			_InspectorMenu.CreateMenuToolbar();
		}

		/// <summary>
		/// The only way to change ActiveFlag, which this class otherwise never sets after the
		/// constructor clears it.
		/// </summary>
		public void SetActiveFlag(Boolean Flag)
		{
			_ActiveFlag = Flag;
		}

        #endregion
    }
}
