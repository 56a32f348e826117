using System;
using System.Linq;
using Extensibility;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using TDM = Talnolia.TransClient.TDM;
using Talnolia.TransClient.ALI;




namespace Talnolia.TransClient.AddIn.WordAddIn
{
	/// <summary>
	///		The object for implementing an Add-in.
	/// </summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("A1A8D418-E416-42C7-A7DF-84D724670A1B"), ProgId("WordAddIn.Connect")]
	public class Connect:IDTExtensibility2
	{
        /// <summary>
        /// This constant is used to limit the maximum no. of documents at any 
        /// given time in the word.
        /// </summary>
        private const int _CONST_MAXSIZE_OF_DOCUMENTS = 8;

        /// <summary>
        /// Root Word object handed to OnConnection. Every handler reaches the active document, the
        /// selection and the command bars through it, so it must be set before any other member
        /// runs.
        /// </summary>
        public Word.Application _ObjWordApplication;

        /// <summary>
        /// Normal template captured by GetNormalTemplateStatus. It is also made the
        /// CustomizationContext, so menu and toolbar changes made by this class are stored in it.
        /// </summary>
        public Word.Template _thisTemplate;
        /// <summary>
        /// Saved flag of the Normal template as read at connection time. SetNormalTemplateStatus
        /// writes it back after toolbar and menu changes, so those changes alone do not leave the
        /// template marked as modified.
        /// </summary>
        public bool _thisTemplateStatus;

        #region TDMS

        /// <summary>
        /// Dictionary helpers created on first use by CreateDPClass, CreateDNTClass and
        /// CreateDraftClass. Each stays null until its creator has succeeded once, and the matching
        /// _DPCreated, _DNTCreated or _DraftsCreated flag records that success.
        /// </summary>
        public Talnolia.TransClient.TDM.CDictionaryProfile objDP;
        private Talnolia.TransClient.TDM.CDictionaryDNT objDNT;
        private Talnolia.TransClient.TDM.CDictionaryDrafts objDraft;
        
        /// <summary>
        /// Job list shared by the translate, watcher and clean-up code: AddData registers a request
        /// with its bookmark name, file tag and document, GetAll_InCompleteJobs feeds response
        /// matching, remove drops a finished job, and SaveHash is called on disconnect for
        /// registered users.
        /// </summary>
        private SelectedTextJobs _SelectedTextJob;
        /// <summary>
        /// Help viewer started by _BtnHelp_Click. OnDisconnection kills it if it has not exited
        /// yet.
        /// </summary>
        private System.Diagnostics.Process _lProcess;
        /// <summary>
        /// Helper over the Word application for bookmarks, document variables, opening and closing
        /// documents, and command-bar buttons. It is created last in OnConnection and almost every
        /// handler calls it, so a connection that failed earlier leaves those handlers throwing.
        /// </summary>
        private TalnoliaWord _TransWord;

        #endregion

        #region Toolbar & Menu Items

        /// <summary>
        /// Word toolbar, created by _AddCommandBarWord while still null and handed to _ResetToolbar
        /// on disconnect. Several methods declare a local with this same name, which hides this
        /// field and is looked up by toolbar name instead.
        /// </summary>
        CommandBar _CmdToolBar;

        #region Main Menu Items
        //*********************************** START : Main Menu Items Declaration *************************************
        private CommandBar _lcmdMenuBar;
        /// <summary>
        /// Top-level Word menu built by _AddMenuWord. Its tag lets _Doc_Activate and
        /// WordApplication_WindowDeactivate find it again, and OnDisconnection hands it to
        /// _ResetToolbar.
        /// </summary>
        private CommandBarPopup _lMenuItem;
        //*********************************** END : Main Menu Items Declaration ***************************************




        //*********************************** START : Do Not Translate *************************************
        //Popup - Do not translate 
        private CommandBarPopup _PopDoNotTranslate;

        //Button - Mark as DNT in this instance 
        private CommandBarButton _MnuBtnDNTThisInstance;
        private CommandBarButton _BtnDNTThisInstance;
        /// <summary>
        /// Tags copied from each button right after creation. Later code does not use button
        /// references for state changes but finds the controls again with FindControl on these
        /// tags, searching submenus; FindControl returns the first match, so each tag needs to be
        /// unique on its bar.
        /// </summary>
        private string _MnuBtnDNTThisInstanceTag;
        private string _BtnDNTThisInstanceTag;

        //Button - Mark as DNT in this document 
        private CommandBarButton _MnuBtnDNTInAnyDocument;
        private CommandBarButton _BtnDNTInAnyDocument;
        private string _MnuBtnDNTInAnyDocumentTag;
        private string _BtnDNTInAnyDocumentTag;


        //Button - Hight light DNT 
        private CommandBarButton _MnuBtnHightlight;
        private CommandBarButton _BtnHightlight;
        private string _MnuBtnHightlightTag;
        private string _BtnHightlightTag;

        //Button - Remove DNT
        private CommandBarButton _MnuBtnRemove;
        private CommandBarButton _BtnRemove;
        private string _MnuBtnRemoveTag;
        private string _BtnRemoveTag;
        //*********************************** END : Do Not Translate ***************************************




        //*********************************** START : Translate ********************************************
        //Popup - Translate  
        private CommandBarPopup _PopTranslate;

        //Button - Translate selected text 
        private CommandBarButton _MnuBtnTranslateText;
        private CommandBarButton _BtnTranslateText;
        private string _MnuBtnTranslateTextTag;
        private string _BtnTranslateTextTag;

        //Button - Translate Document  
        private CommandBarButton _MnuBtnTranslateDocument;
        private CommandBarButton _BtnTranslateDocument;
        private string _MnuBtnTranslateDocumentTag;
        private string _BtnTranslateDocumentTag;
        //*********************************** END : Translate **********************************************


        // ****************************** Dictionaries ***************************
        private CommandBarPopup _PopDictionary;
        //Button - Add To Dictionary 
        private CommandBarButton _MnuBtnAddTextToDictionary;
        private CommandBarButton _BtnAddTextToDictionary;
        private string _MnuBtnAddTextToDictionaryTag;
        private string _BtnAddTextToDictionaryTag;
        // ***********************************************************************



        // ****************************** Tools ***************************
        private CommandBarPopup _PopTools;
        //Button - Load From Custom Dictionary 
        private CommandBarButton _MnuBtnLoadFromCustomDictionary;
        private CommandBarButton _BtnLoadFromCustomDictionary;
        private string _MnuBtnLoadFromCustomDictionaryTag;
        private string _BtnLoadFromCustomDictionaryTag;

        //Button - Detect Language 
        private CommandBarButton _MnuBtnDetectLanguage;
        private CommandBarButton _BtnDetectLanguage;
        private string _MnuBtnDetectLanguageTag;
        private string _BtnDetectLanguageTag;

        //Button - Properties 
        private CommandBarButton _MnuBtnProperties;
        private CommandBarButton _BtnProperties;
        private string _MnuBtnPropertiesTag;
        private string _BtnPropertiesTag;
        // ***********************************************************************



        // ****************************** View Toolbar *************************
        private CommandBarPopup _PopViewToolBar;
        //Button - Enable Detect Language 
        private CommandBarButton _MnuBtnEnableDetectLanguage;
        /// <summary>
        /// Menu-only toggles with no toolbar twin. Their State, pressed or raised, mirrors whether
        /// the matching toolbar button is visible; _AddCommandBarWord sets it from the profile and
        /// the two Enable handlers flip it.
        /// </summary>
        private string _MnuBtnEnableDetectLanguageTag;
        //Button - Enable Load From Custom Dictionary 
        private CommandBarButton _MnuBtnEnableCustomDictionary;
        private string _MnuBtnEnableCustomDictionaryTag;
        // ***********************************************************************



        //Button - Help 
        private CommandBarButton _MnuBtnHelp;
        private CommandBarButton _BtnHelp;
        private string _MnuBtnHelpTag;
        private string _BtnHelpTag;

        //Button - About 
        private CommandBarButton _BtnAbout;
        private string _BtnAboutTag;

        #endregion

        /// <summary>
        /// Cached active document. Handlers assign it before calling helpers such as
        /// _MarkForDNTThisInstance, _DNTToggleHighlight, _UpdateDictionary,
        /// _DisplayTranslationDialog and _TranslateText, which read this field instead of taking a
        /// parameter, so the assignment has to come first.
        /// </summary>
        private Word.Document _ActiveDocument;
        /// <summary>
        /// User profile: corporate and pro flags, word limit, e-mail address, default languages and
        /// toolbar preferences. Most handlers read it; _SetCorpUserProperties and the two Enable
        /// toggles write to it.
        /// </summary>
        private Talnolia.TransClient.Common.CTransClientUser _ObjUserClass;
        /// <summary>
        /// Turns language codes into localised names and gives the target languages allowed for a
        /// source language; used by language detection and by the completion messages.
        /// </summary>
        private Talnolia.TransClient.Common.CTransLanguagePair _TransLanguage;
        /// <summary>
        /// Source of the bookmark name prefixes (do-not-translate, pending translation, translated
        /// text), the mark counter name and the document variable names for the per-document
        /// settings.
        /// </summary>
        private Talnolia.TransClient.Common.CTransConstants _TransConstants;
        /// <summary>
        /// Used only by _GetError, to read the error fields of a response file.
        /// </summary>
        private Talnolia.Common.CTransXMLPacker _Packer;
        /// <summary>
        /// Resource lookup for every caption and message. _DisplayError also calls it, so it must
        /// be set before any error can be shown.
        /// </summary>
        private Talnolia.TransClient.Common.CTransLocalization _TransLocalisation;
        private string _DirectoryName;
        private string _CurrentWorkingFile = "";
        /// <summary>
        /// Response and request folder paths set in OnConnection. They have no trailing separator,
        /// so file paths are joined to them with a backslash.
        /// </summary>
        private string _ResponseFilePath;
        private string _RequestFilePath;
        /// <summary>
        /// E-mail address used as the key for per-user registry values such as FilesToDelete.
        /// _BtnProperties_Click also copies it back into _ObjUserClass after its dialog.
        /// </summary>
        private string _UserEMailAddress;

        /// <summary>
        /// Add-in object passed to OnConnection, kept as received.
        /// </summary>
        object addInInstance;

        /// <summary>
        /// Per-document settings cache. _GetDocumentSpecificProperties fills it from the document's
        /// variables and _DisplayTranslationDialog overwrites it with the dialog's choices, so it
        /// describes the document last read or shown in the dialog, which is not always the active
        /// one.
        /// </summary>
        private string _DocumentSpecificSourceLanguage;
        private string _DocumentSpecificTargetLanguage;
        private bool _DocumentSpecificFormality;
        private string _DocumentSpecificDictionaryProfile;
        private bool _DocumentSpecificMultiModeTranslation;
       
        /// <summary>
        /// Unregistered-user switch. When true the Word toolbar is never looked up by name,
        /// _EnableOrDisableToolbars and _CleanUp return at once, activation skips the per-document
        /// refresh, and OnDisconnection does not save the job list.
        /// </summary>
        private bool _UnRegUser;

        #region Commandbar Declaration
        //*********************************Outlook Toolbar*************************

        private Microsoft.Office.Core.CommandBar _MessageComposerMenuBar;
        /// <summary>
        /// Menu for Outlook-hosted editing added by _AddMenuOutlook. It starts hidden,
        /// _Doc_Activate hides it for Word-launched windows, and it is found again by its fixed
        /// tag.
        /// </summary>
        private Microsoft.Office.Core.CommandBarPopup _OutlookTalnoliaMenu;

        private Microsoft.Office.Core.CommandBarPopup _DonotTranslateComposerMenuBarCommandBarPopup;
        private Microsoft.Office.Core.CommandBarButton _DonotTranslateThisInstanceComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _HightLightDntThisInstanceComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _RemoveDntThisInstanceComposerMenuBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarButton _TranslateComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _SetLanguageForRecipientComposerMenuBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarPopup _DictionaryComposerMenuBarCommandBarPopup;
        private Microsoft.Office.Core.CommandBarButton _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarPopup _ToolsComposerMenuBarCommandBarPopup;
        private Microsoft.Office.Core.CommandBarButton _CustomDictionaryComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _PropertiesComposerMenuBarCommandBarButton;


        private Microsoft.Office.Core.CommandBarPopup _ViewToolBarComposerMenuBarCommandBarPopup;
        private Microsoft.Office.Core.CommandBarButton _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarButton _HelpComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _AboutTalnoliaComposerMenuBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _GettingStartedContactMenuCommandBarButton;

        /// <summary>
        /// Toolbar for Outlook-hosted editing, reused or created by _AddCommandBarOutlook and
        /// passed to _ResetToolbar on disconnect.
        /// </summary>
        private Microsoft.Office.Core.CommandBar _OutlookQualaVel;

        /// <summary>
        /// Outlook toolbar buttons. The highlight and remove buttons carry the same fixed tags as
        /// their menu twins, so _SetHighlightState and _DNTToggleHighlight find one on the menu bar
        /// and one on this toolbar with a single tag.
        /// </summary>
        private Microsoft.Office.Core.CommandBarButton _DonotTranslateThisInstanceComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _HightLightDntThisInstanceComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _RemoveDntThisInstanceComposerToolBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarButton _TranslateComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _SetLanguageForRecipientComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _AddSelectedTextToDictionaryComposerToolBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarButton _CustomDictionaryComposerToolBarCommandBarButton;
        private Microsoft.Office.Core.CommandBarButton _PropertiesComposerToolBarCommandBarButton;

        private Microsoft.Office.Core.CommandBarButton _HelpComposerToolBarCommandBarButton;

        //************************************Outlook Toolbar ends here*******************************

        #endregion

        private Talnolia.TransClient.Common.CTransUserRegistry _TransReg;

        #region FaceIDs

        /// <summary>
        /// FaceId values given to the menu and toolbar buttons. Help and getting-started use the
        /// same value.
        /// </summary>
        private int _FaceIDDNTSelectedText = 534;
        private int _FaceIDHighlight = 240;
        /// <summary>
        /// Highlight and de-highlight icons double as state: _EnableOrDisableToolbars treats a menu
        /// highlight button whose FaceId equals this value as highlighting being ON, so these two
        /// values must stay different.
        /// </summary>
        private int _FaceIDDeHighlightDNT = 241;
        private int _FaceIDRemoveDNT = 232;
        private int _FaceIDDNTAnyDocument = 533;
        private int _FaceIDTranslateSelText = 10;
        private int _FaceIDTranslateDocument = 159;
        private int _FaceIDAddSelTxtToDict = 2310;
        private int _FaceIDCustomDictionary = 1838;
        private int _FaceIDDetectLanguage = 329;
        private int _FaceIDProperty = 2037;
        private int _FaceIDHelp = 984;
        private int _FaceIDAbout = 1954;
        private int _FaceIDSetLanguageForRecipient = 682;
        private int _FaceIDGettingStarted = 984;

        #endregion

        public enum SourceApp	
		{
			MSWord=1,
			MSOutlook=2
		}

		/// <summary>
		/// Chooses the request _DisplayTranslationDialog builds: the selection copied into a new
		/// file, the saved document as a whole, or a check of the saved document that is also
		/// registered as a C- job. Values start at 1.
		/// </summary>
		private enum eTranslation
		{
			TRANSLATE_TEXT   = 1,
			TRANSLATE_DOCUMENT,
            TRANSLATION_CHECK
		}

        /// <summary>
        /// Dictionary target passed to _UpdateDictionary; only MSD leads on to _UpdateMSD.
        /// </summary>
        private enum eDictionary
        {
            MSD = 1,
            USD
        }

        private bool _IsHelpRunning = false;
    
        /// <summary>
        /// Watches for response files. _TranslateText and _ProcessJobs switch raising on,
        /// _ProcessJobs sets the filter to *.xml with LastWrite notification, and OnDisconnection
        /// switches it off first; _FileWatcher_OnChange has the matching handler signature.
        /// </summary>
        System.IO.FileSystemWatcher _FileWatcher = new System.IO.FileSystemWatcher();
        /// <summary>
        /// Web service client, created with its URL in _SetCorpUserProperties. The translate
        /// handlers and _DisplayTranslationDialog query it for corporate users before that method
        /// runs, so for those users it must exist by then.
        /// </summary>
        private Talnolia.TransClient.AddIn.WordAddIn.TalnoliaWS.CTransWebService _TransWebService = null;
        /// <summary>
        /// Document variable name. Only a value equal to "true" marks a document as already
        /// translated, which turns off the editing commands for it.
        /// </summary>
        private string CONST_TRANSLATED_FLAG = "Trans_Translated";

        /// <summary>
        /// Once-only flags for the lazy dictionary helpers. Each is set only after its constructor
        /// returns, so a constructor that throws is simply tried again on the next click.
        /// </summary>
        private bool _DraftsCreated = false;
        private bool _DPCreated = false;
        private bool _DNTCreated = false;



		/// <summary>
		/// Empty: COM creates the add-in through this public parameterless constructor, and all
		/// set-up happens in OnConnection.
		/// </summary>
		public Connect()
		{
		}

        #region MSDN Code - Do not alter
        /// <summary>
        ///		Implements the OnConnection method of the IDTExtensibility2 interface.
        ///		Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param term='application'>
        ///		Root object of the host application.
        /// </param>
        /// <param term='connectMode'>
        ///		Describes how the Add-in is being loaded.
        /// </param>
        /// <param term='addInInst'>
        ///		Object representing this Add-in.
        /// </param>
        /// <seealso class='IDTExtensibility2' />
        /// 

		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
            // The order matters: the paths are computed first, the application must be stored
            // before GetNormalTemplateStatus reads its Normal template, and _TransWord is built
            // last from that application. Any failure is shown through _DisplayError and leaves
            // every later field unset.
            try
            {
                _ResponseFilePath = _GetResponseFilePath();
                _RequestFilePath = _GetRequestFilePath();
                addInInstance = addInInst;
                _ObjWordApplication = (Word.Application)application;

                this.GetNormalTemplateStatus();
                _TransWord = new TalnoliaWord(_ObjWordApplication);
            }
            catch (Exception exp)
            {
                _DisplayError(exp.Message);
            }
 		}

		/// <summary>
		///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
		///     Receives notification that the Add-in is being unloaded.
		/// </summary>
		/// <param term='disconnectMode'>
		///     Describes how the Add-in is being unloaded.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
        
        

		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
            try
            {
                // Stops response events first, so no response is handled while the toolbars are
                // being reset and the help process is ended.
                _FileWatcher.EnableRaisingEvents = false;
                // Failures while resetting the toolbars are ignored, so the help process and the
                // job list are still dealt with.
                try
                {
                    _TransWord._ResetToolbar(_CmdToolBar, _lMenuItem, _OutlookQualaVel, _OutlookTalnoliaMenu);
                }
                catch
                {
                }
                if (_lProcess != null)
                {
                    // Only a viewer that is still running is killed and released; one the user
                    // already closed is left alone.
                    if (_lProcess.HasExited == false)
                    {
                        _lProcess.Kill();
                        _lProcess.Close();
                    }
                }
                // Persists the pending-job list for registered users so later sessions can pick it
                // up; for unregistered users this step is skipped.
                if (!_UnRegUser)
                {
                    _SelectedTextJob.SaveHash();
                }
            }
            catch (Exception exp)
            {
                _DisplayError(exp.Message);
            }
            }

        /// <summary>
        /// Must run before any command-bar change: it records the Normal template's Saved flag and
        /// points CustomizationContext at that template, so added menus and toolbars are stored
        /// there. SetNormalTemplateStatus later writes the recorded flag back.
        /// </summary>
        public void GetNormalTemplateStatus()
        {
            _thisTemplate = _ObjWordApplication.NormalTemplate;
            _thisTemplateStatus = _thisTemplate.Saved;
            _ObjWordApplication.CustomizationContext = _thisTemplate;   // assignment to blank Normal.dot template
        }

		/// <summary>
		///      Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
		///      Receives notification that the collection of Add-ins has changed.
		/// </summary>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnAddInsUpdate(ref System.Array custom)
		{
		}

        /// <summary>
        /// Creates the drafts helper once. A constructor failure is shown with the WordMessage202
        /// caption and objDraft stays null, so the caller's next use throws NullReferenceException,
        /// which _BtnAddSelectedTextToDictionary_Click reports with WordMessage102.
        /// </summary>
        private void CreateDraftClass()
        {
            try
            {
                if (!_DraftsCreated)
                {
                    objDraft = new TDM.CDictionaryDrafts();
                    _DraftsCreated = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, _TransLocalisation.GetResourceString("WordMessage202"));
            }
        }

        /// <summary>
        /// Same once-only pattern for the dictionary profile helper; after a failure objDP stays
        /// null and _DPCreated stays false, so the next call tries again.
        /// </summary>
        private void CreateDPClass()
        {
            try
            {
                if (!_DPCreated)
                {
                    objDP = new TDM.CDictionaryProfile();
                    _DPCreated = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, _TransLocalisation.GetResourceString("WordMessage202"));
            }
        }

        /// <summary>
        /// Same once-only pattern for the do-not-translate helper used by
        /// _BtnDNTInAnyDocument_Click; after a failure objDNT stays null and that handler's
        /// NullReferenceException branch shows WordMessage111.
        /// </summary>
        private void CreateDNTClass()
        {
            try
            {
                if (!_DNTCreated)
                {
                    objDNT = new TDM.CDictionaryDNT();
                    _DNTCreated = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, _TransLocalisation.GetResourceString("WordMessage202"));
            }
            
        }
		/// <summary>
		///      Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///      Receives notification that the host application is being unloaded.
		/// </summary>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref System.Array custom)
		{
		}
        #endregion
        #endregion

        #region Event Handlers
        /// Fire by an event handler
        /// <summary>
        ///  Event handler function, executed if the DoNotTranslate Menu button is clicked.
        /// </summary>
        private void _BtnDNTThisInstance_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // Outside Word the editor format is checked first;
                // WordEditor_HTML_RichText_PlaneText returns true after telling the user the
                // format cannot hold the markup, and the click then stops.
                if ( !_TransWord._IsLaunchedFromWord() )
                {
                    if (WordEditor_HTML_RichText_PlaneText())
                        return;
                }
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                Word.Selection selection = _ObjWordApplication.Selection;

                // Nothing is marked when the selection is only a caret or only a paragraph mark;
                // selecting just an empty paragraph, for example, gives the text "\r".
                if (_ObjWordApplication.Selection.Start.Equals(_ObjWordApplication.Selection.End) || 
                                _ObjWordApplication.Selection.Text == "\r")
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage110"),
                                                        _TransLocalisation.GetResourceString("WordMessage62"));
                }
                else
                {
                    // _ActiveDocument was assigned above because _MarkForDNTThisInstance reads the
                    // field rather than taking the document as a parameter.
                    _MarkForDNTThisInstance();
                }
            }
            catch (NullReferenceException)
            {
                // A null anywhere in the chain, such as a helper that was never created, is
                // reported with WordMessage111; COM errors are ignored without a message and
                // anything else goes to _DisplayError.
                System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage111"),
                                                    _TransLocalisation.GetResourceString("WordMessage62"));
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (Exception ex)
            {
                _DisplayError(ex.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the DoNotTranslate Menu button is clicked.
        /// </summary>
        private void _BtnDNTDocument_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // _UpdateDictionary reads _ActiveDocument, so it is refreshed first; the MSD mode
                // is what lets _UpdateDictionary go on to _UpdateMSD.
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                _UpdateDictionary(eDictionary.MSD);
            }
            catch (NullReferenceException)
            {
                System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage111"),
                                                    _TransLocalisation.GetResourceString("WordMessage62"));
            }
            catch (Exception ex)
            {
                _DisplayError(ex.Message);
            }
        }

        /// <summary>
        /// Handles the Click event of the _BtnDNTInAnyDocument control.
        /// </summary>
        /// <param name="Btn">The _BtnDNTInAnyDocument.</param>
        /// <param name="val">if set to <c>true</c> [val].</param>
        private void _BtnDNTInAnyDocument_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                // The trimmed selection is stored as both the term and its replacement, with the
                // fixed category "PNOUN", the user's address and the document's source language.
                string selectionText = _ObjWordApplication.Selection.Text.Trim();
                if (_ObjWordApplication.Selection.Start.Equals(_ObjWordApplication.Selection.End))
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage74"),
                                                        _TransLocalisation.GetResourceString("WordMessage59"));
                }
                else
                {
                    // Document properties are loaded only while the source-language cache is still
                    // null; once any document has filled it, the cached value is used as it
                    // stands, whichever document it came from.
                    if (_DocumentSpecificSourceLanguage == null)
                    {
                        _GetDocumentSpecificProperties(_ObjWordApplication.ActiveDocument);
                    }

                    // Creates the helper on first use; if creation fails objDNT stays null and the
                    // next line throws NullReferenceException, reported with WordMessage111.
                    CreateDNTClass();
                    objDNT.CreateNewDNTEntry(_ObjUserClass.EmailAddress, selectionText, "PNOUN", _DocumentSpecificSourceLanguage, selectionText, "");
                }
            }
            catch (NullReferenceException) 
            {
                System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage111"),
                                                    _TransLocalisation.GetResourceString("WordMessage62"));
            }
            catch (TDM.CTransClientTDMEx tdmex)
            {
                _DisplayError(tdmex.ErrorMessage);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Translate selection Menu button is clicked.
        /// </summary>
        private void _BtnTranslateText_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                bool _CurrentStatus;

                // Corporate users must have preference 2 on the web service equal to "1"; any
                // other value blocks translation before the document is looked at.
                if (_ObjUserClass.IsCorpUser == true)
                {
                    _CurrentStatus = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        2).Equals(
                        "1")) ? true : false;

                    if (_CurrentStatus == false)
                    {
                        System.Windows.Forms.MessageBox.Show("Translation of Word document is disabled contact admin.",
                            _TransLocalisation.GetResourceString("WordMessage59"));
                        return;
                    }
                }

                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                // Refreshes the per-document cache so the dialog later opens with this document's
                // settings.
                _GetDocumentSpecificProperties(_ActiveDocument);
                bool _ContinueProcess = true;
                bool _AlreadyTranslationRequestExistis = false;
                bool _IsReTranslate = false;
                string _BookMarkNameTranslated = "";

                // A caret-only selection gives nothing to translate and falls to the WordMessage60
                // branch.
                if (_ObjWordApplication.Selection.Start.Equals(_ObjWordApplication.Selection.End) == false)
                {
                    if (_ObjUserClass.IsCorpUser == true)
                    {
                        // Pulls the word limit and flags from the web service before the size test
                        // below uses them.
                        _SetCorpUserProperties();
                    }

                    if (_ObjWordApplication.Selection.Bookmarks.Count > 0)
                    {
                        // Every bookmark touching the selection is checked: a pending-request
                        // prefix blocks a new request, and a translated-text prefix marks a
                        // possible re-translation, keeping the last such name found.
                        foreach (Word.Bookmark _ObjBookMark in _ObjWordApplication.Selection.Bookmarks)
                        {
                            //if checkbook marename starts with translate then under process translation
                            // dont allow the translation
                            // and also ask the user to view the Translation if any Translated Document  is there.

                            if (_ObjBookMark.Name.StartsWith(_TransConstants.CONST_TRANSLATE_TEXT))
                            {
                                _AlreadyTranslationRequestExistis = true;
                            }
                            if (_ObjBookMark.Name.StartsWith(_TransConstants.CONST_TRANSLATED_TEXT))
                            {
                                _IsReTranslate = true;
                                _BookMarkNameTranslated = _ObjBookMark.Name;
                            }
                        }
                    }

                    // A pending request takes priority; the re-translation test runs only when
                    // none was found.
                    if (_AlreadyTranslationRequestExistis == true)
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage54"),
                                _TransLocalisation.GetResourceString("WordMessage59"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        _ContinueProcess = false;
                    }

                    else if (_IsReTranslate == true)
                    {
                        Word.Bookmark _CurrentTranslatedBookMark = _TransWord._GetBookMark(_ActiveDocument, _BookMarkNameTranslated);
                        // Refuses when the translated bookmark fully covers the selection. For
                        // example a bookmark spanning 100-200 blocks a selection of 120-150, but a
                        // selection of 90-150 reaches outside it and goes ahead.
                        if ((_CurrentTranslatedBookMark.Start <= _ObjWordApplication.Selection.Range.Start) &&
                            (_CurrentTranslatedBookMark.End >= _ObjWordApplication.Selection.Range.End))
                        {
                            System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage64"),
                                _TransLocalisation.GetResourceString("WordMessage62"));
                            _ContinueProcess = false;
                        }
                    }
                }
                else
                {
                    _ContinueProcess = false;
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage60"),
                                        _TransLocalisation.GetResourceString("WordMessage59"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (_ContinueProcess)
                {
                    // Counts equal to the limit are allowed. With a limit of 500, a 480-word
                    // selection opens the dialog; 520 words ask a pro user to confirm with
                    // OK/Cancel, and other users are only told about the limit.
                    if (_TransWord.GetSelectionWordCount(_ObjWordApplication.Selection) <= _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
                    {
                        _DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT, Btn);
                    }
                    else
                    {
                        if (_ObjUserClass.IsProUser)
                        {
                            if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetSelectionWordCount(_ObjWordApplication.Selection)
                            + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                            " ) " + _TransLocalisation.GetResourceString("WordMessage67"), _TransLocalisation.GetResourceString("WordMessage59"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                _DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT, Btn);
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument)
                                + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                                " ) " + _TransLocalisation.GetResourceString("WordMessage68"), _TransLocalisation.GetResourceString("WordMessage59"));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        private void _MnuBtnHightlight_Click(CommandBarButton Btn, ref bool val)
        {
            // Same editor-format gate as the mark handler, for windows not launched from Word.
            if (!_TransWord._IsLaunchedFromWord())
            {
                if (WordEditor_HTML_RichText_PlaneText())
                    return;
            }

            _ActiveDocument = _ObjWordApplication.ActiveDocument;
            // _DNTToggleHighlight works on _ActiveDocument, assigned just before.
            _DNTToggleHighlight();
        }

        /// <summary>
        /// Function executed when the Remove Word, 'CBButton', is clicked
        /// </summary>
        private void _MnuBtnRemove_Click(CommandBarButton Btn, ref bool val)
        {
            if (!_TransWord._IsLaunchedFromWord())
            {
                if (WordEditor_HTML_RichText_PlaneText())
                    return;
            }

            Word.Selection _ObjSelection = _ObjWordApplication.Selection;
            _ActiveDocument = _ObjWordApplication.ActiveDocument;
            bool _IsDNT = false;
            bool _IsCorrectSelection = false;
            int _BookMarkCount = 0;
            // Counts the do-not-translate bookmarks that touch the selection; any count of one or
            // more allows removal.
            foreach (Word.Bookmark bmk in this._ObjWordApplication.Selection.Bookmarks)
            {
                if (bmk.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                {
                    _IsDNT = true;
                    _BookMarkCount = _BookMarkCount + 1;
                }
            }
            if (_IsDNT)
            {
                if (_BookMarkCount > 1)
                {
                    _IsCorrectSelection = true;
                }
                else if (_BookMarkCount == 1)
                {
                    _IsCorrectSelection = true;
                }

                if (_IsCorrectSelection)
                {
                    // A copy is walked, so that the deletions skip none.
                    foreach (Word.Bookmark bmk in this._ObjWordApplication.Selection.Bookmarks.Cast<Word.Bookmark>().ToList())
                    {
                        if (bmk.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                        {
                            // Highlight is cleared before deletion because the colour belongs to
                            // the text, not to the bookmark, and would remain after the bookmark
                            // is gone.
                            _DNTHighlight("OFF", bmk);
                            _TransWord._DeleteBookmark(bmk.Name, _ActiveDocument);
                        }
                    }
                }
            }
            else
            {
                // Reached when no do-not-translate bookmark touches the selection.
                System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage201"),
                    _TransLocalisation.GetResourceString("WordMessage62"));
            }

            
        }
        
        /// <summary>
        ///  Event handler function, executed if the Translate Document Menu button is clicked.
        /// </summary>
        private void _BtnTranslateDocument_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                bool _CurrentStatus;

                // Same corporate gate as for selected text: preference 2 must be "1".
                if (_ObjUserClass.IsCorpUser == true)
                {
                    _CurrentStatus = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        2).Equals(
                        "1")) ? true : false;

                    if (_CurrentStatus == false)
                    {
                        System.Windows.Forms.MessageBox.Show("Translation of Word document is disabled contact admin.",
                            _TransLocalisation.GetResourceString("WordMessage59"));
                        return;
                    }
                }

                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                _GetDocumentSpecificProperties(_ActiveDocument);

                // An unsaved document is offered a save; a failed save is ignored, and the Saved
                // test below then sends it to WordMessage98.
                if (_ActiveDocument.Saved == false)
                {
                    if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),
                        _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            this._ActiveDocument.Save();
                        }
                        catch
                        { }
                    }
                }

                if (_ActiveDocument.Saved == true)
                {
                    // Only names ending in ".doc" in any case go on: "Plan.DOC" passes, while
                    // "Plan.docx" or "Plan.rtf" gets WordMessage100.
                    if (_ActiveDocument.FullName.ToLower().EndsWith(".doc"))
                    {
                        // An empty document gets WordMessage91 instead of a request.
                        if (_TransWord.GetDocumentWordCount(_ActiveDocument) > 0)
                        {
                            if (_ObjUserClass.IsCorpUser == true)
                            {
                                _SetCorpUserProperties();
                            }

                            // Same limit rule as for selected text, counting the whole document:
                            // equal to the limit is allowed, above it needs a pro user's
                            // confirmation.
                            if (_TransWord.GetDocumentWordCount(_ActiveDocument) <= _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
                            {
                                _DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT, Btn);
                            }
                            else
                            {
                                if (_ObjUserClass.IsProUser)
                                {
                                    if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument)
                                        + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                                        " ) " + _TransLocalisation.GetResourceString("WordMessage67"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                                    {
                                        _DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT, Btn);
                                    }
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument)
                                        + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                                        " ) " + _TransLocalisation.GetResourceString("WordMessage68"), _TransLocalisation.GetResourceString("WordMessage59"));
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage91"), _TransLocalisation.GetResourceString("WordMessage59"));
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage100"),
                                _TransLocalisation.GetResourceString("WordMessage62"));
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage98"), _TransLocalisation.GetResourceString("WordMessage62"));
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Add To Dictionary Menu button is clicked.
        /// </summary>
        private void _BtnAddSelectedTextToDictionary_Click(CommandBarButton Btn, ref bool val)
        {
            // Saves the untrimmed selection as a dictionary draft, tagged with the document name
            // and the document's source language.
            try
            {
                // A caret-only selection shows WordMessage102 and nothing is saved.
                if (_ObjWordApplication.Selection.Start.Equals(_ObjWordApplication.Selection.End))
                {
                    System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage102"),
                                                        _TransLocalisation.GetResourceString("WordMessage59"));
                }

                else
                {
                    string CurrentSeletion = _ObjWordApplication.Selection.Text;
                  

                    // The drafts helper must exist before use; a failed creation surfaces as the
                    // NullReferenceException branch below.
                    CreateDraftClass();
                    _GetDocumentSpecificProperties(_ObjWordApplication.ActiveDocument);
                    objDraft.CreateDEDraft(_ObjUserClass.EmailAddress,
								CurrentSeletion, 
								TDM.CTDMCommon.SourceApp.MSWORD,
                                ((Word._Document)_ObjWordApplication.ActiveDocument).Name.ToString(),
                                _DocumentSpecificSourceLanguage);
                }
            }
            catch (Talnolia.TransClient.TDM.CTransClientTDMEx excp)
            {
                _DisplayError(excp.ErrorMessage);
            }
            catch (NullReferenceException)
            {
                System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage102"),
                                                     _TransLocalisation.GetResourceString("WordMessage62"));
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Dictionary Manager Menu button is clicked.
        /// </summary>
        private void _BtnDictionaryManager_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // Shows only the WordMessage6 notice; no dictionary manager is opened from here.
                System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage6"), _TransLocalisation.GetResourceString("WordMessage59"));
            }
            catch (Exception tcc)
            {
                _DisplayError(tcc.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Translation Check Menu button is clicked.
        /// </summary>
        private void _BtnTranslationCheck_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // Same save, extension and empty-document checks as a document translation; errors
                // in this handler are rethrown to the caller rather than shown.
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                _GetDocumentSpecificProperties(_ActiveDocument);

                if (_ActiveDocument.Saved == false)
                {
                    if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),
                        _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            this._ActiveDocument.Save();
                        }
                        catch
                        { }
                    }
                }

                if (_ActiveDocument.Saved == true)
                {
                    if (this._ActiveDocument.FullName.ToLower().EndsWith(".doc"))
                    {
                        if (_TransWord.GetDocumentWordCount(_ActiveDocument) > 0)
                        {
                            if (_ObjUserClass.IsCorpUser == true)
                            {
                                _SetCorpUserProperties();
                            }

                            // Unlike the translate handlers, this uses a strict comparison: with a
                            // limit of 500, a 500-word document already goes to the over-limit
                            // branch.
                            if (_TransWord.GetDocumentWordCount(_ActiveDocument) < _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
                            {
                                _DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK, Btn);
                            }
                            else
                            {
                                if (_ObjUserClass.IsProUser)
                                {
                                    if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument)
                                        + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                                        " ) " + _TransLocalisation.GetResourceString("WordMessage85"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                                    {
                                        _DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK, Btn);
                                    }
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument)
                                        + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord +
                                        " ) " + _TransLocalisation.GetResourceString("WordMessage68"), _TransLocalisation.GetResourceString("WordMessage59"));
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage91"), _TransLocalisation.GetResourceString("WordMessage59"));
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage100"),
                            _TransLocalisation.GetResourceString("WordMessage62"));
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage98"), _TransLocalisation.GetResourceString("WordMessage62"));
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Review Menu button is clicked.
        /// </summary>
        private void _BtnReview_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // The review form is placed against the right edge of the primary screen: with a
                // 1920-pixel screen and a 400-pixel form its left edge lands at 1520.
                Review msg = new Review(ref this._ObjWordApplication);
                msg.StartPosition = FormStartPosition.Manual;
                msg.Left = (Screen.PrimaryScreen.Bounds.Right - msg.Size.Width);

                // Word must be in the normal window state before Resize can change its size.
                _ObjWordApplication.WindowState = Word.WdWindowState.wdWindowStateNormal;
                int width = (Screen.PrimaryScreen.Bounds.Width - msg.Width);
                int height = (Screen.PrimaryScreen.Bounds.Height);
                // Word is given the width left beside the form and the full screen height, so the
                // two sit side by side.
                _ObjWordApplication.Resize(width, height);
                int width2 = (Screen.PrimaryScreen.Bounds.Width - msg.Width);
                int msgWidth = msg.Width;
                _ObjWordApplication.ScreenRefresh();
                msg.ShowDialog();
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Custom Dictionary Menu button is clicked.
        /// </summary>
        private void _BtnCustomDictionary_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // The custom dictionary form gets the application by reference and the user
                // profile, and is placed flush with the right edge of the primary screen.
                LoadFromCustomDictionary msg = new LoadFromCustomDictionary(ref _ObjWordApplication, this._ObjUserClass);
                msg.StartPosition = FormStartPosition.Manual;
                msg.Left = (Screen.PrimaryScreen.Bounds.Right - msg.Size.Width);
                msg.ShowDialog();
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Detect Language Menu button is clicked.
        /// </summary>
        private void _DetectLanguage_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                _GetDocumentSpecificProperties(_ActiveDocument);
                string _Text = "";
                CALI _ALI = new CALI();
                
                // With no selection the whole document text is examined; otherwise only the
                // selected text.
                if ( this._ObjWordApplication.Selection.Start.Equals(this._ObjWordApplication.Selection.End) )
                {
                    _Text = _ActiveDocument.Content.Text;
                }
                else
                {
                    _Text = _ObjWordApplication.Selection.Text;
                }

                string detectedLanguageCode = _ALI.DetermineTextLanguage(_Text);
                // A result that does not start with "0X" in any case counts as no language found
                // and gets the WordMessage203 notice.
                if (!detectedLanguageCode.ToUpper().StartsWith("0X"))
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() + ")" +
                                        "\n\n" + _TransLocalisation.GetResourceString("WordMessage203"), _TransLocalisation.GetResourceString("WordMessage59"));
                }
                else if (detectedLanguageCode.ToUpper() == "0X0809" || 
                        detectedLanguageCode.ToUpper() == "0X040C" ||
                        detectedLanguageCode.ToUpper() == "0X0407" ||
                        detectedLanguageCode.ToUpper() == "0X0410" ||
                        detectedLanguageCode.ToUpper() == "0X0C0A" )
                {
                    // Only this one of the five listed codes is rewritten to mixed case before it
                    // is used as a lookup key and stored; the other four keep the case the
                    // detector returned.
                    if (detectedLanguageCode.ToUpper() == "0X0C0A")
                    {
                        detectedLanguageCode = "0x0C0A";
                    }

                    bool targetLanguageEqualError = false;
                    // Checks whether the document's target language is among the targets offered
                    // for the detected language, comparing localised names.
                    foreach (string s in _TransLanguage.GetTargetLanguageArray(_TransLanguage.GetLocalisedLanguage(detectedLanguageCode)))
                    {
                        if (s.Equals(_TransLanguage.GetLocalisedLanguage(_DocumentSpecificTargetLanguage)))
                        {
                            targetLanguageEqualError = true;
                        }
                    }
                    // When the pair is allowed, the user may store the detected code as the
                    // document's source language; otherwise, and for any code outside the five,
                    // only a notice naming both languages is shown.
                    if ( targetLanguageEqualError )
                    {
                        // The detected code itself is used as the resource key that names the
                        // language in this message.
                        if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() + ")" +
                            "\n" + _TransLocalisation.GetResourceString("WordMessage69") + " " + _TransLocalisation.GetResourceString(detectedLanguageCode) +
                            "\n\n" + _TransLocalisation.GetResourceString("WordMessage71") + "?",
                            _TransLocalisation.GetResourceString("WordMessage59"),
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            _TransWord._SetVariable(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, detectedLanguageCode, _ActiveDocument);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() + ")" +
                            "\n" + _TransLocalisation.GetResourceString("WordMessage69") + " " + _TransLanguage.GetLocalisedLanguage(detectedLanguageCode) +
                            "\n" + _TransLocalisation.GetResourceString("WordMessage70") + " " + _TransLanguage.GetLocalisedLanguage(_DocumentSpecificTargetLanguage) +
                            "\n\n" + _TransLocalisation.GetResourceString("WordMessage72"),
                            _TransLocalisation.GetResourceString("WordMessage59") );
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() + ")" +
                            "\n" + _TransLocalisation.GetResourceString("WordMessage69") + " " + _TransLanguage.GetLocalisedLanguage(detectedLanguageCode) +
                            "\n" + _TransLocalisation.GetResourceString("WordMessage70") + " " + _TransLanguage.GetLocalisedLanguage(_DocumentSpecificTargetLanguage) +
                            "\n\n" + _TransLocalisation.GetResourceString("WordMessage72"),
                            _TransLocalisation.GetResourceString("WordMessage59"));
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Properties Menu button is clicked.
        /// </summary>
        private void _BtnProperties_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                _ActiveDocument = _ObjWordApplication.ActiveDocument;
                _GetDocumentSpecificProperties(_ActiveDocument);

                // The dialog receives the profile by reference, the document's word count and
                // current settings, and whether the document is already translated.
                Properties msg = new Properties(ref this._ObjUserClass, _TransWord.GetDocumentWordCount(_ActiveDocument), _DocumentSpecificSourceLanguage,
                    _DocumentSpecificTargetLanguage, _DocumentSpecificMultiModeTranslation, _DocumentSpecificFormality, _DocumentSpecificDictionaryProfile,
                    _IsAlreadyTranslated(_ActiveDocument));

                msg.StartPosition = FormStartPosition.Manual;
                msg.Left = (Screen.PrimaryScreen.Bounds.Right - msg.Size.Width);
                msg.ShowDialog();

                // On save all five document variables are rewritten, the cache is reloaded from
                // them and the toolbars are re-evaluated.
                if (msg.IsSaveClicked == true)
                {
                    _TransWord._SetVariable(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, msg.DocumentSpecificSourceLanguage, this._ActiveDocument);
                    _TransWord._SetVariable(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, msg.DocumentSpecificTargetLanguage, this._ActiveDocument);

                    _TransWord._SetVariable(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD,
                                            msg.DocumentSpecificMultiModeTranslationstring, this._ActiveDocument);
                    _TransWord._SetVariable(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, msg.DocumentSpecificDictionaryProfile, this._ActiveDocument);
                    _TransWord._SetVariable(_TransConstants.CONST_FORMALITY_FOR_WORD, msg.DocumentSpecificFormalityString, this._ActiveDocument);
                    
                    _GetDocumentSpecificProperties(_ActiveDocument);

                    _EnableOrDisableToolbars(_ObjUserClass.UseTranslationServiceForWord);
                }

                // Runs whether or not the dialog was saved, putting the stored address back into
                // the profile after the dialog had it by reference.
                _ObjUserClass.EmailAddress = _UserEMailAddress;
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Enable Custom Dictionary Menu button is clicked.
        /// </summary>
        private void _BtnEnableCustomDictionary_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                object misValue = System.Reflection.Missing.Value;
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                CommandBar _MenuBar = null;
                CommandBar _CmdToolBar = null;
                _MenuBar = _CommandBars["Menu Bar"];
                // For unregistered users the toolbar is not looked up, so the toolbar button below
                // stays null.
                if (!_UnRegUser)
                    _CmdToolBar = _CommandBars["Talnolia Word"];
                CommandBarButton _BtnMenuEnableCustomDictionary = null;
                CommandBarButton _BtnToolEnableCustomDictionary = null;
                if (_MenuBar != null)
                    _BtnMenuEnableCustomDictionary = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnEnableCustomDictionaryTag, misValue, true);

                if (_CmdToolBar != null)
                    _BtnToolEnableCustomDictionary = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnLoadFromCustomDictionaryTag, misValue, true);
                

                // Flips both controls together: a pressed menu toggle becomes raised and hides the
                // toolbar button, a raised one becomes pressed and shows it. Any other State value
                // changes nothing.
                if (_BtnMenuEnableCustomDictionary.State == MsoButtonState.msoButtonDown)
                {
                    _BtnMenuEnableCustomDictionary.State = MsoButtonState.msoButtonUp;
                    _BtnToolEnableCustomDictionary.Visible = false;
                }
                else if (_BtnMenuEnableCustomDictionary.State == MsoButtonState.msoButtonUp)
                {
                    _BtnMenuEnableCustomDictionary.State = MsoButtonState.msoButtonDown;
                    _BtnToolEnableCustomDictionary.Visible = true;
                }
                // The toolbar button's visibility is what gets stored as the preference, and it is
                // written only when it changed.
                if (_ObjUserClass.EnableCustomDictionaryForWord != _BtnToolEnableCustomDictionary.Visible)
                {
                    _ObjUserClass.EnableCustomDictionaryForWord = _BtnToolEnableCustomDictionary.Visible;
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Enable Detect Language Menu button is clicked.
        /// </summary>
        private void _BtnEnableDetectLanguage_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                object misValue = System.Reflection.Missing.Value;
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                CommandBar _MenuBar = null;
                CommandBar _CmdToolBar = null;
                _MenuBar = _CommandBars["Menu Bar"];
                if (!_UnRegUser)
                    _CmdToolBar = _CommandBars["Talnolia Word"];
                
                CommandBarButton _BtnMenuEnableDetectLanguage = null;
                CommandBarButton _BtnToolEnableDetectLanguage = null;
                if (_MenuBar != null)
                    _BtnMenuEnableDetectLanguage = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnEnableDetectLanguageTag, misValue, true);

                if (_CmdToolBar != null)
                    _BtnToolEnableDetectLanguage = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnDetectLanguageTag, misValue, true);

                // Same flip as the custom dictionary toggle, for the language detection button.
                if (_BtnMenuEnableDetectLanguage.State == MsoButtonState.msoButtonDown)
                {
                    _BtnToolEnableDetectLanguage.Visible = false;
                    _BtnMenuEnableDetectLanguage.State = MsoButtonState.msoButtonUp;
                }
                else if (_BtnMenuEnableDetectLanguage.State == MsoButtonState.msoButtonUp)
                {
                    _BtnMenuEnableDetectLanguage.State = MsoButtonState.msoButtonDown;
                    _BtnToolEnableDetectLanguage.Visible = true;
                }
                // Stores the new visibility in the profile only when it differs.
                if (_ObjUserClass.EnableDetectLanguageForWord != _BtnToolEnableDetectLanguage.Visible)
                {
                    _ObjUserClass.EnableDetectLanguageForWord = _BtnToolEnableDetectLanguage.Visible;
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the About Menu button is clicked.
        /// </summary>
        private void _BtnAbout_Click(CommandBarButton Btn, ref bool val)
        {
            // Shows the about box with the profile's address and activation code.
            AboutUS msg = new AboutUS( this._ObjUserClass.EmailAddress, this._ObjUserClass.ActivationCode );
            msg.ShowDialog();
        }

        /// Fired by an event handler
        /// <summary>
        ///  Event handler function, executed if the Help Menu button is clicked.
        /// </summary>
        private void _BtnHelp_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // The help file sits in the install directory read from the registry; the process
                // is kept in _lProcess so OnDisconnection can end it.
                string _HelpFile = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\WORDnew.chm";
                _IsHelpRunning = false;
                if (!_IsHelpRunning)
                {
                    _lProcess = new System.Diagnostics.Process();
                    _lProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(_HelpFile);
                    _lProcess.Start();
                    _IsHelpRunning = true;
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }
        #endregion

        #region Word Events
        /// <summary>
        /// Event executed, when a document window is activated.
        /// </summary>
        private void _Doc_Activate(Word.Document pDocument, Word.Window pWindow)
        {
            // Every error in this handler is swallowed, so a failed lookup leaves menus and
            // toolbars as they were.
            try
            {
                object misValue = System.Reflection.Missing.Value;
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                // The Word menu and the Outlook menu are found by tag anywhere on the menu bar;
                // either can be null.
                CommandBarPopup _MenuWord =
                    (CommandBarPopup)_CommandBars["Menu Bar"].FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlPopup, misValue, "Talnolia", misValue, misValue);

                CommandBarPopup _MenuMessageComposer =
                    (CommandBarPopup)_CommandBars["Menu Bar"].FindControl(
                    Microsoft.Office.Core.MsoControlType.msoControlPopup, misValue, "MESSAGECOMPOSER_MENUBAR_CBP_TALNOLIA_TAG", misValue, misValue);

                CommandBar _CmdToolBar = null;
                // The Word toolbar is looked up only for registered users; the Outlook toolbar
                // always.
                if (!_UnRegUser)
                    _CmdToolBar = _CommandBars["Talnolia Word"];
                CommandBar _CmdToolBarOutlook = _CommandBars["Talnolia Outlook"];

                // Word-launched windows show the Word menu and toolbar and hide the Outlook ones;
                // other windows only hide the Word menu and toolbar.
                if (_TransWord._IsLaunchedFromWord())
                {
                    if (_MenuWord != null)
                    {
                        _MenuWord.Visible = true;
                    }

                    if (_MenuMessageComposer != null)
                    {
                        _MenuMessageComposer.Visible = false;
                    }
                    if (_CmdToolBar != null)
                    {
                        _CmdToolBar.Position = MsoBarPosition.msoBarTop;
                        _CmdToolBar.Enabled = true;
                        _CmdToolBar.Visible = true;
                    }
                    if (_CmdToolBarOutlook != null)
                    {
                        // Changing the Outlook toolbar can fail; the failure is ignored.
                        try
                        {
                            _CmdToolBarOutlook.Enabled = false;
                            _CmdToolBarOutlook.Visible = false;
                        }
                        catch
                        {
                            //User hidden it
                        }
                    }
                    // Document state is refreshed only for visible windows of registered users:
                    // settings first, then highlight buttons, then the enabled state.
                    if (pWindow.Visible && !_UnRegUser)
                    {
                        _GetDocumentSpecificProperties(pDocument);
                        _SetHighlightState(pDocument);
                        bool _IsTranslated = false;
                        // Holds the opposite of already translated. _EnableOrDisableToolbars
                        // computes its own value on every branch, so this argument does not decide
                        // the result.
                        _IsTranslated = !_IsAlreadyTranslated(pDocument);
                        _EnableOrDisableToolbars(_IsTranslated);
                    }
                }
                else
                {
                    if (_MenuWord != null)
                    {
                        _MenuWord.Visible = false;
                    }
                    if (_CmdToolBar != null)
                    {
                        _CmdToolBar.Enabled = false;
                        _CmdToolBar.Visible = false;
                    }
                }
            }           
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True when pAddinName occurs anywhere in HKLM Software\Talnolia\AddIns\InstalledAddIns.
        /// Because this is a substring test, a name that is part of a longer entry also matches. A
        /// missing key or any other failure gives false.
        /// </summary>
        private bool _IsAddinInstalledInRegistry(string pAddinName)
        {
            bool _AddinCurrentStatus = false;
            try
            {
                RegistryKey _LocalMachine = Registry.LocalMachine.OpenSubKey("Software");
                RegistryKey _Info = _LocalMachine.OpenSubKey("Talnolia\\AddIns");
                string strValue = (string)_Info.GetValue("InstalledAddIns");
                if (strValue == null)
                {
                    strValue = "";
                }
                // IndexOf with a string argument compares with the current culture and is
                // case-sensitive, so "word" does not match "Word".
                int index = strValue.ToString().IndexOf(pAddinName);
                if (index != -1)
                {
                    _AddinCurrentStatus = true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return _AddinCurrentStatus;
        }

        /// <summary>
        /// Returns the stored e-mail address, or "" when it is missing or unreadable. It creates
        /// HKCU\Software\Talnolia if needed, which the counter and colour methods rely on.
        /// </summary>
        private string GetRegistryCurrentUser()
        {
            string strValue = "";
            try
            {
                RegistryKey key1 = Registry.CurrentUser.OpenSubKey("Software", true);
                // CreateSubKey opens the key when it already exists, so repeating it changes
                // nothing.
                key1.CreateSubKey("Talnolia");
                RegistryKey key2 = key1.OpenSubKey("Talnolia", true);
                strValue = (string)key2.GetValue("EMailAddress");
                if (strValue == null)
                    strValue = "";
            }
            catch(Exception)
            {
                return "";
            }
            return strValue;
        }

        /// <summary>
        /// Gets the word editor warning mode for user.
        /// </summary>
        /// <param name="pEmailId">The EmailId.</param>
        /// <returns>Boolean</returns>
        private bool GetWordEditorWarningModeForUser(string pEmailId)
        {
            bool _WordEditorWarningMode = false;
            try
            {
                // Any failure leaves the default false.
                _TransReg.GetRegistry(pEmailId, "WordEditorWarningModeForUser", ref _WordEditorWarningMode, true);
            }
            catch (Exception)
            {
            }
            return _WordEditorWarningMode;
        }
        /// <summary>
        /// Hides the Word menu and toolbar when a Word-launched window loses focus; _Doc_Activate
        /// shows them again for the next Word window. Errors are shown through _DisplayError.
        /// </summary>
        private void WordApplication_WindowDeactivate(Word.Document Doc, Word.Window Wn)
        {
            try
            {
                object misValue = System.Reflection.Missing.Value;
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                CommandBarPopup _MenuWord =
                    (CommandBarPopup)_CommandBars["Menu Bar"].FindControl(
                    Microsoft.Office.Core.MsoControlType.msoControlPopup, misValue, "Talnolia", misValue, misValue);

                CommandBar _CmdToolBar = null;
                if (!_UnRegUser)
                    _CmdToolBar = _CommandBars["Talnolia Word"];

                if (_TransWord._IsLaunchedFromWord())
                {
                    if (_MenuWord != null)
                    {
                        _MenuWord.Visible = false;
                    }
                    if (_CmdToolBar != null)
                    {
                        _CmdToolBar.Position = MsoBarPosition.msoBarTop;
                        _CmdToolBar.Enabled = false;
                        _CmdToolBar.Visible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// <summary>
        /// For an opened document the highlight buttons are set from its HighlightMode variable,
        /// then the Normal template's saved flag is restored because those button changes mark it
        /// modified.
        /// </summary>
        private void _Doc_Open(Word.Document pDocument)
        {
            try
            {
                if (_ObjWordApplication.Documents.Count > 0)
                {
                    _SetHighlightState(pDocument);
                    bool yesNo;
                    if (!_UnRegUser)
                    {
                        yesNo = _ObjUserClass.UseTranslationServiceForWord;
                    }
                    SetNormalTemplateStatus();
                }
            }
            catch (Exception exp)
            {
                _DisplayError(exp.Message);
            }
        }

        /// <summary>
        /// Writes a message to the Windows event log under its own source, creating the source and
        /// a log of the same name when missing; creating a source needs administrative rights.
        /// </summary>
        private void testLog(string pLog)
        {
            if (!EventLog.SourceExists("Talnolia"))
            {
                EventLog.CreateEventSource("Talnolia", "Talnolia");
            }
            EventLog MyLog = new EventLog();
            MyLog.Source = "Talnolia";
            MyLog.WriteEntry(pLog);
        }
        #endregion

        #region Do Not Translate
        /// <summary>
        /// Makes the highlight and remove buttons match the document's stored highlight mode,
        /// without changing any bookmark colours. Word buttons are found by the stored tags,
        /// Outlook buttons by fixed tags.
        /// </summary>
        private void _SetHighlightState(Word.Document pDocument)
        {
            string _HighlightMode = "";
            try
            {
                // A failed read leaves the empty string, which is treated like a missing value
                // below.
                _HighlightMode = _TransWord._GetvariableValue("HighlightMode", pDocument, "OFF");
            }
            catch { }
            // An empty or missing mode is written back as "OFF", so later reads and toggles always
            // see a definite value.
            if (_HighlightMode == null || _HighlightMode.Equals(""))
            {
                _HighlightMode = "OFF";
                _TransWord._SetVariable("HighlightMode", _HighlightMode, pDocument);
            }
            
            object misValue = System.Reflection.Missing.Value;
            bool _IsLaunchedFromWord = _TransWord._IsLaunchedFromWord();
            CommandBars _CommandBars = _ObjWordApplication.CommandBars;
            CommandBar _MenuBar = null;
            CommandBar _CmdToolBar = null;
            _MenuBar = _CommandBars["Menu Bar"];
            // Word buttons are looked up only for Word-launched windows, and the Word toolbar only
            // for registered users.
            if (_IsLaunchedFromWord && !_UnRegUser)
                _CmdToolBar = _CommandBars["Talnolia Word"];

            CommandBarButton _BtnMenuHighlight = null;
            CommandBarButton _BtnToolBarHighlight = null;
            CommandBarButton _BtnMenuRemove = null;
            CommandBarButton _BtnToolBarRemove = null;
            if (_IsLaunchedFromWord)
            {
                if (_MenuBar != null)
                {
                    _BtnMenuHighlight = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnHightlightTag, misValue, true);

                    _BtnMenuRemove = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnRemoveTag, misValue, true);
                }

                if (_CmdToolBar != null)
                {
                    _BtnToolBarHighlight = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnHightlightTag, misValue, true);

                    _BtnToolBarRemove = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnRemoveTag, misValue, true);
                }
            }

            CommandBarButton _BtnMenuHighlightOutlook = null;
            CommandBarButton _BtnToolBarHighlightOutlook = null;
            CommandBarButton _BtnMenuRemoveOutlook = null;
            CommandBarButton _BtnToolBarRemoveOutlook = null;
            CommandBar _CmdToolBarOutlook = _CommandBars["Talnolia Outlook"];

            // Outlook-hosted windows use the fixed tags of the Outlook menu and toolbar instead.
            if (!_IsLaunchedFromWord)
            {
                if (_MenuBar != null)
                {
                    _BtnMenuHighlightOutlook = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_HIGLIGHT_ON_TAG", misValue, true);

                    _BtnMenuRemoveOutlook = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_REMOVE_TAG", misValue, true);
                }
                if (_CmdToolBarOutlook != null)
                {
                    _BtnToolBarHighlightOutlook = (CommandBarButton)_CmdToolBarOutlook.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_HIGLIGHT_ON_TAG", misValue, true);

                    _BtnToolBarRemoveOutlook = (CommandBarButton)_CmdToolBarOutlook.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_REMOVE_TAG", misValue, true);
                }
            }

            // Mode OFF: the highlight buttons offer switching on with the highlight icon, and the
            // remove buttons are disabled. Any other stored value is treated as ON.
            if (_HighlightMode.Equals("OFF"))
            {
                // Toolbar Item
                if (_IsLaunchedFromWord && !_UnRegUser)
                {
                    if(_BtnMenuHighlight != null)
                    {
                        _BtnMenuHighlight.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                        _BtnMenuHighlight.FaceId = _FaceIDHighlight;
                    }
                    if (_BtnToolBarHighlight != null)
                    {
                        _BtnToolBarHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage118ToolTip");
                        _BtnToolBarHighlight.FaceId = _FaceIDHighlight;
                    }
                    
                    if (_BtnToolBarRemove != null)
                    {
                        _BtnToolBarRemove.Enabled = false;
                    }

                    if (_BtnMenuRemove != null)
                    {
                        _BtnMenuRemove.Enabled = false;
                    }
                }

                //Outlook
                if (!_IsLaunchedFromWord)
                {
                    _BtnMenuHighlightOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                    _BtnMenuHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    _BtnToolBarHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    _BtnMenuHighlightOutlook.FaceId = _FaceIDHighlight;
                    _BtnToolBarHighlightOutlook.FaceId = _FaceIDHighlight;

                    _BtnMenuRemoveOutlook.Enabled = false;
                    _BtnToolBarRemoveOutlook.Enabled = false;
                }
            }
            else
            {
                // Toolbar Item
                if (_IsLaunchedFromWord && !_UnRegUser)
                {
                    // In the ON state the Word remove buttons are not touched; only captions and
                    // icons change. The Outlook remove buttons are enabled.
                    if (_BtnMenuHighlight != null)
                    {
                        _BtnMenuHighlight.Caption = _TransLocalisation.GetResourceString("WordMessage119");
                        _BtnMenuHighlight.FaceId = _FaceIDDeHighlightDNT;
                        
                    }
                    if (_BtnToolBarHighlight != null)
                    {
                        _BtnToolBarHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage119ToolTip");
                        _BtnToolBarHighlight.FaceId = _FaceIDDeHighlightDNT;
                    }
                }

                //Outlook
                if (!_IsLaunchedFromWord)
                {
                    _BtnMenuHighlightOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
                    _BtnMenuHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                    _BtnToolBarHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                    _BtnMenuHighlightOutlook.FaceId = _FaceIDDeHighlightDNT;
                    _BtnToolBarHighlightOutlook.FaceId = _FaceIDDeHighlightDNT;

                    _BtnMenuRemoveOutlook.Enabled = true;
                    _BtnToolBarRemoveOutlook.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Switches the active document between highlighted and plain do-not-translate marks:
        /// buttons change caption, icon and removal state, every mark is recoloured, and the new
        /// mode is stored in the document.
        /// </summary>
        private void _DNTToggleHighlight()
        {
            string _NewHighlightMode;
            // Current mode with "OFF" as the default; the UI and all marks move to the opposite
            // state.
            string _CurrentHighlightMode = _TransWord._GetvariableValue("HighlightMode", _ActiveDocument, "OFF");
            
            object misValue = System.Reflection.Missing.Value;
            bool _IsLaunchedFromWord = _TransWord._IsLaunchedFromWord();
            CommandBars _CommandBars = _ObjWordApplication.CommandBars;
            CommandBar _MenuBar = null;
            CommandBar _CmdToolBar = null;
            _MenuBar = _CommandBars["Menu Bar"];
            if (_IsLaunchedFromWord && !_UnRegUser)
                _CmdToolBar = _CommandBars["Talnolia Word"];
            

            CommandBarButton _BtnMenuHighlight = null;
            CommandBarButton _BtnToolBarHighlight = null;
            CommandBarButton _BtnMenuRemove = null;
            CommandBarButton _BtnToolBarRemove = null;
            if (_IsLaunchedFromWord)
            {
                if (_MenuBar != null)
                {
                    _BtnMenuHighlight = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnHightlightTag, misValue, true);

                    _BtnMenuRemove = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnRemoveTag, misValue, true);
                }

                if (_CmdToolBar != null)
                {
                    _BtnToolBarHighlight = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnHightlightTag, misValue, true);

                    _BtnToolBarRemove = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnRemoveTag, misValue, true);
                }
            }

            CommandBarButton _BtnMenuHighlightOutlook = null;
            CommandBarButton _BtnToolBarHighlightOutlook = null;
            CommandBarButton _BtnMenuRemoveOutlook = null;
            CommandBarButton _BtnToolBarRemoveOutlook = null;
            CommandBar _CmdToolBarOutlook = _CommandBars["Talnolia Outlook"];

            if (!_IsLaunchedFromWord)
            {
                if (_MenuBar != null)
                {
                    _BtnMenuHighlightOutlook = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_HIGLIGHT_ON_TAG", misValue, true);

                    _BtnMenuRemoveOutlook = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_REMOVE_TAG", misValue, true);
                }
                if (_CmdToolBarOutlook != null)
                {
                    _BtnToolBarHighlightOutlook = (CommandBarButton)_CmdToolBarOutlook.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_HIGLIGHT_ON_TAG", misValue, true);

                    _BtnToolBarRemoveOutlook = (CommandBarButton)_CmdToolBarOutlook.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, "CBB_DNT_REMOVE_TAG", misValue, true);
                }
            }

            // OFF becomes ON: buttons offer switching off, use the de-highlight icon and enable
            // removal. Any other current value becomes OFF with the reverse changes.
            if (_CurrentHighlightMode.Equals("OFF"))
            {
                // Toolbar Item
                if (_IsLaunchedFromWord && !_UnRegUser)
                {
                    _BtnMenuHighlight.Caption = _TransLocalisation.GetResourceString("WordMessage119");
                    _BtnToolBarHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage119ToolTip");

                    _BtnMenuHighlight.FaceId = _FaceIDDeHighlightDNT;
                    _BtnToolBarHighlight.FaceId = _FaceIDDeHighlightDNT;

                    _BtnToolBarRemove.Enabled = true;
                    _BtnMenuRemove.Enabled = true;
                }
                
                //Outlook
                if (!_IsLaunchedFromWord)
                {
                    _BtnMenuHighlightOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
                    _BtnMenuHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
                    _BtnToolBarHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");

                    _BtnMenuHighlightOutlook.FaceId = _FaceIDDeHighlightDNT;
                    _BtnToolBarHighlightOutlook.FaceId = _FaceIDDeHighlightDNT;

                    _BtnMenuRemoveOutlook.Enabled = true;
                    _BtnToolBarRemoveOutlook.Enabled = true;
                }

                _NewHighlightMode = "ON";
            }
            else
            {
                // Toolbar Item
                if (_IsLaunchedFromWord && !_UnRegUser)
                {
                    _BtnMenuHighlight.Caption = _TransLocalisation.GetResourceString("WordMessage118");
                    _BtnToolBarHighlight.TooltipText = _TransLocalisation.GetResourceString("WordMessage118ToolTip");
                    _BtnToolBarHighlight.FaceId = _FaceIDHighlight;
                    _BtnMenuHighlight.FaceId = _FaceIDHighlight;
                    _BtnToolBarRemove.Enabled = false;
                    _BtnMenuRemove.Enabled = false;
                }

                //Outlook
                if (!_IsLaunchedFromWord)
                {
                    _BtnMenuHighlightOutlook.Caption = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                    _BtnMenuHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    _BtnToolBarHighlightOutlook.TooltipText = _TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    _BtnMenuHighlightOutlook.FaceId = _FaceIDHighlight;
                    _BtnToolBarHighlightOutlook.FaceId = _FaceIDHighlight;

                    _BtnMenuRemoveOutlook.Enabled = false;
                    _BtnToolBarRemoveOutlook.Enabled = false;
                }

                _NewHighlightMode = "OFF";
            }

            // Marks are recoloured before the new mode is stored in the document variable.
            _DNTHighlight(_NewHighlightMode);
            _TransWord._SetVariable("HighlightMode", _NewHighlightMode, _ActiveDocument);
        }

        private void _DNTHighlight(string _pMode)
        {
            // Only bookmarks whose names start with the do-not-translate prefix are recoloured;
            // each is fetched again through _TransWord before colouring.
            foreach (Word.Bookmark _ObjLocalBookMark in _ActiveDocument.Bookmarks)
            {
                if (_ObjLocalBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                {
                    string _BookMarkName = _ObjLocalBookMark.Name;
                    _DNTHighlight(_pMode, _TransWord._GetBookMark(_ActiveDocument, (object)_ObjLocalBookMark));
                }
            }
        }

        private void _DNTHighlight(string _pMode, Word.Bookmark _pBookMark)
        {
            // Only the exact string "OFF" clears highlighting; any other mode, such as "ON",
            // applies the colour from the registry, teal by default.
            if (_pMode.Equals("OFF"))
            {
                _pBookMark.Range.HighlightColorIndex = Word.WdColorIndex.wdNoHighlight;
            }
            else
            {
                _pBookMark.Range.HighlightColorIndex = this.GetHighLightColorFromRegistry();
            }
        }
        #endregion

        #region FileWatcher
        /// <summary>
        /// Handles a changed response file: it waits until Word accepts calls, finds the incomplete
        /// job whose expected response name equals the file name, then decrypts and offers the
        /// result and deletes the used files.
        /// </summary>
        private void _FileWatcher_OnChange(object source, System.IO.FileSystemEventArgs e)
        {
            try
            {
                // Only file names beginning with T- or C- in any case are handled; these are the
                // tags _TranslateText and the check request register.
                if (e.Name.ToUpper().StartsWith("T-") || e.Name.ToUpper().StartsWith("C-"))
                {
                    bool notStarted = false;
                    // Waits while Word rejects calls with one specific COM error code. Starting at
                    // 5001 makes the first rejection show WordMessage112 at once; the counter then
                    // restarts at 0 and the message returns after 5001 further rejections. Any
                    // other COM error ends the wait.
                    int iteration = 5001;
                    while (notStarted == false)
                    {
                        try
                        {
                            int temp = _ObjWordApplication.Documents.Count;
                            notStarted = true;
                        }
                        catch (System.Runtime.InteropServices.COMException cex)
                        {
                            if (cex.ErrorCode == -2147417846)
                            {
                                if (iteration > 5000)
                                {
                                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage112"),
                                                                    _TransLocalisation.GetResourceString("WordMessage62"));
                                    iteration = 0;
                                }
                                else
                                {
                                    iteration++;
                                }
                                notStarted = false;
                            }
                            else
                                notStarted = true;
                        }
                    }
                    if (_ObjWordApplication.Documents.Count > 0)
                    {
                        string _BookMarkName;
                        string _GuidString;
                        string _DocumentName;
                        string _DocumentNameWithoutTagT;
                        string _ResponseFileNameToUpper;
                        string _RequestFileNameToUpper;
                        System.Collections.ArrayList _Jobs = new System.Collections.ArrayList();
                        // Each incomplete job is checked against the changed file's name.
                        _Jobs = _SelectedTextJob.GetAll_InCompleteJobs();
                        Talnolia.TransClient.Common.CTransJob _CurrentJob = new Talnolia.TransClient.Common.CTransJob();
                        for (int i = 0; i < _Jobs.Count; i++)
                        {
                            _CurrentJob = (Talnolia.TransClient.Common.CTransJob)_Jobs[i];
                            _BookMarkName = _CurrentJob.BookMarkName;
                            _GuidString = _CurrentJob.GuidString;
                            _DocumentName = _CurrentJob.DocumentName;

                            // The expected response name is the job tag with ".doc" turned into
                            // ".xml", or the tag plus ".xml" when it has no ".doc" after the first
                            // character; "T-Report(SelectedText7)" becomes
                            // "T-Report(SelectedText7).xml".
                            if (_GuidString.ToLower().IndexOf(".doc") > 0)
                            {
                                _DocumentNameWithoutTagT = _GuidString.Replace(".doc", ".xml");
                            }
                            else
                            {
                                _DocumentNameWithoutTagT = _GuidString + ".xml";
                            }

                            // The event name is compared with the expected name, both lower-cased.
                            // A job matches whatever case the file system reports for the name.
                            // For example, "t-report(selectedtext7).xml" matches the job above.
                            if (e.Name.ToLower().Equals(_DocumentNameWithoutTagT.ToLower()))
                            {
                                _DirectoryName = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry();
                                // The response is looked up in the response folder, and the
                                // decrypted result goes to the tag plus ".doc" in the request
                                // folder.
                                _ResponseFileNameToUpper = _ResponseFilePath + "\\" + _DocumentNameWithoutTagT;
                                _RequestFileNameToUpper = _RequestFilePath + "\\" + _GuidString + ".doc";

                                // Only an existing response without an error is processed;
                                // _GetError shows its own message for an error response. The files
                                // are deleted below either way.
                                if (System.IO.File.Exists(_ResponseFileNameToUpper) && !_GetError(_ResponseFileNameToUpper, _DocumentName))
                                {
                                    if (_DocumentNameWithoutTagT.ToUpper().StartsWith("T-"))
                                    {
                                        // GetAttributeValue reads the language pair first, which
                                        // the message uses; the payload is then decrypted into the
                                        // request-folder .doc that _DisplayTranslationComplete
                                        // opens.
                                        Talnolia.Common.CTransXMLPacker Packer = new Talnolia.Common.CTransXMLPacker();
                                        Packer.GetAttributeValue(_ResponseFileNameToUpper);
                                        Packer.DecryptNodeIntoFile(_ResponseFileNameToUpper, _RequestFileNameToUpper);
                                        string _DisplayText = _TransLocalisation.GetResourceString("WordMessage101") +
                                                    "(" + _DocumentName + ") " + _TransLanguage.GetLocalisedLanguage(Packer.SourceLanguage) + "-" +
                                                    _TransLanguage.GetLocalisedLanguage(Packer.TargetLanguage);
                                        _DisplayTranslationComplete(_DisplayText, _BookMarkName, _RequestFileNameToUpper,
                                                _DocumentName, this._ObjUserClass, true);
                                    }
                                    else if (_DocumentNameWithoutTagT.ToUpper().StartsWith("C-"))
                                    {
                                        _ResponseFileNameToUpper = _ResponseFilePath + "\\" + _DocumentNameWithoutTagT;
                                        // A check result is written next to the active document,
                                        // with the extension swapped. For example,
                                        // "C:\Docs\Plan.doc" becomes "C:\Docs\Plan.xml". Only the
                                        // extension is changed. This uses the document that is
                                        // active now, which may not be the one that was checked.
                                        string _RequestTempFileNameToUpper = System.IO.Path.ChangeExtension(this._ActiveDocument.FullName, ".xml");

                                        // copy the Response translated file into Request File.
                                        Talnolia.Common.CTransXMLPacker Packer = new Talnolia.Common.CTransXMLPacker();
                                        Packer.DecryptNodeIntoFile(_ResponseFileNameToUpper, _RequestTempFileNameToUpper);

                                        System.Windows.Forms.DialogResult _userResult =
                                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage89") + " " + _DocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90"),
                                            _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo);

                                        // Yes opens the review form; either answer ends with
                                        // removal of the files.
                                        if (_userResult == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            Review msg = new Review(ref this._ObjWordApplication);
                                            msg.ShowDialog();
                                        }

                                        System.IO.File.Delete(_DocumentNameWithoutTagT);
                                    }
                                }

                                // remove from Response File
                                if (System.IO.File.Exists(_ResponseFileNameToUpper))
                                {
                                    System.IO.File.Delete(_ResponseFileNameToUpper);
                                }

                                if (System.IO.File.Exists(_RequestFileNameToUpper))
                                {
                                    // A request file that cannot be deleted, for example one still
                                    // open in Word, is queued by name through _DeleteLater
                                    // instead.
                                    try
                                    {
                                        System.IO.File.Delete(_RequestFileNameToUpper);
                                    }
                                    catch (Exception)
                                    {
                                        _DeleteLater(_RequestFileNameToUpper);
                                    }
                                }

                                // remove from Request File
                                if (System.IO.File.Exists(_RequestFilePath + _GuidString + ".doc"))
                                {
                                    System.IO.File.Delete(_RequestFilePath + _GuidString + ".doc");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _DisplayError(exp.Message);
            }
        }

        /// <summary>
        /// Queues a file name in the per-user FilesToDelete registry value, for _DeleteNow to
        /// retry.
        /// </summary>
        private void _DeleteLater(string _pFileName)
        {
            string _FilesToDelete = "";
            // Reads the current list, passing the file path as the last argument; when the value
            // read equals that path exactly, nothing is written.
            _TransReg.GetRegistry(this._UserEMailAddress, "FilesToDelete", ref _FilesToDelete, _pFileName);
            if (_FilesToDelete != _pFileName)
            {
                string _RequestFileNameToUpper = _pFileName;
                string[] _DocumentName = _RequestFileNameToUpper.Split(new char[] { '\\' });

                // Only the file name after the last backslash is stored, joined with '|'. With
                // "a.doc" already stored, "C:\R\b.doc" makes the list "a.doc|b.doc"; with an empty
                // list it becomes just "b.doc".
                if (_FilesToDelete != "")
                    _TransReg.SetRegistry(this._UserEMailAddress, "FilesToDelete", _FilesToDelete + "|" + _DocumentName[_DocumentName.Length - 1]);
                else
                    _TransReg.SetRegistry(this._UserEMailAddress, "FilesToDelete", _DocumentName[_DocumentName.Length - 1]);
            }
        }

        /// <summary>
        /// Retries every queued name inside the request folder and writes back only those that
        /// still could not be deleted.
        /// </summary>
        private void _DeleteNow()
        {
            string _FilesToDelete = "";
            string _NewFilesToDelete = "";

            // Files already gone are dropped, files that still fail are kept; with "a.doc|b.doc",
            // a deleted and b locked, the list becomes "b.doc".
            _TransReg.GetRegistry(this._UserEMailAddress, "FilesToDelete", ref _FilesToDelete, "");
            if (_FilesToDelete != "")
            {
                string[] _DocumentNames = _FilesToDelete.Split(new char[] { '|' });
                string _FileName;

                foreach (string _DocumentName in _DocumentNames)
                {
                    _FileName = _RequestFilePath + "\\" + _DocumentName;
                    if (System.IO.File.Exists(_FileName))
                    {
                        try
                        {
                            System.IO.File.Delete(_FileName);
                        }
                        catch (Exception)
                        {
                            if (_NewFilesToDelete.Equals(""))
                                _NewFilesToDelete = _DocumentName;
                            else
                                _NewFilesToDelete = _NewFilesToDelete + "|" + _DocumentName;
                        }
                    }
                }

                // The list is always written back, as an empty string when nothing is left.
                if (!_NewFilesToDelete.Equals(""))
                    _TransReg.SetRegistry(this._UserEMailAddress, "FilesToDelete", _NewFilesToDelete);
                else
                    _TransReg.SetRegistry(this._UserEMailAddress, "FilesToDelete", "");
            }

        }
        #endregion

        #region Utility functions
        /// Checks whether the document has been already translated.
        private bool _IsAlreadyTranslated(Word.Document pDocument)
        {
            try
            {
                // Only a value equal to "true" counts; a missing variable or any error gives
                // false.
                if (this._TransWord._GetvariableValue(this.CONST_TRANSLATED_FLAG, pDocument, false) == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the web service URL from HKLM Software\Talnolia\WS, or "" when it is missing or
        /// unreadable.
        /// </summary>
        private string _GetFromRegistry()
        {
            string strValue = "";
            try
            {
                RegistryKey _LocalMachine = Registry.LocalMachine.OpenSubKey("Software");
                RegistryKey _Info = _LocalMachine.OpenSubKey("Talnolia\\WS");
                strValue = (string)_Info.GetValue("URL");
                if (strValue == null)
                {
                    strValue = "";
                }
            }
            catch (Exception)
            {
                return "";
            }
            return strValue;
        }

        /// <summary>
        /// Refreshes the corporate user's settings from the web service and copies them into the
        /// profile, so the limit and flags the callers test next are current.
        /// </summary>
        private void _SetCorpUserProperties()
        {
            try
            {
                if (_TransWebService == null)
                {
                    _TransWebService =
                    new Talnolia.TransClient.AddIn.WordAddIn.TalnoliaWS.CTransWebService();

                    // The URL comes from HKLM Software\Talnolia\WS\URL. A missing key or value
                    // gives an empty URL.
                    _TransWebService.Url = _GetFromRegistry();
                }

                // Preference numbers read: 2 for whether Word translation is allowed, 8 for the
                // word limit, 12 for formality and 11 for multi-mode; the flags are true only for
                // "1".
                bool _CurrentStatus = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        2).Equals(
                        "1")) ? true : false;

                int _intMaximumSizeOfDocumentToBeTranslatedForWord = 0;
                bool _FormalityForWord = false;
                bool _MultiModeTranslationForWord = false;

                string _TempMaximumSizeOfDocumentToBeTranslatedForWord = _TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        8);

                // Convert.ToInt32 gives 0 for a null string and throws for text that is not a
                // whole number; the exception is rethrown to the caller.
                _intMaximumSizeOfDocumentToBeTranslatedForWord = System.Convert.ToInt32(_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        8)); 
                
                _FormalityForWord = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        12).Equals(
                        "1")) ? true : false;
                
                _MultiModeTranslationForWord = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        11).Equals(
                        "1")) ? true : false;

                // Each profile value is written only when it changed.
                if (_ObjUserClass.FormalityForWord != _FormalityForWord)
                {
                    _ObjUserClass.FormalityForWord = _FormalityForWord;
                }

                if (_ObjUserClass.MultiModeTranslationForWord != _MultiModeTranslationForWord)
                {
                    _ObjUserClass.MultiModeTranslationForWord = _MultiModeTranslationForWord;
                }

                if (_ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord != _intMaximumSizeOfDocumentToBeTranslatedForWord)
                {
                    _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord = _intMaximumSizeOfDocumentToBeTranslatedForWord;
                }

                if (_ObjUserClass.UseTranslationServiceForWord != _CurrentStatus)
                {
                    _ObjUserClass.UseTranslationServiceForWord = _CurrentStatus;
                }

            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Loads the five per-document settings into the cache fields; every handler that shows a
        /// dialog or submits a request calls it first.
        /// </summary>
        private void _GetDocumentSpecificProperties(Word.Document pDocument)
        {
            try
            {
                // The source-language variable marks a document as set up; when it is missing, all
                // five variables are added from the profile's defaults before reading.
                if (!_TransWord._VariableExists(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, pDocument))
                {
                    _AddDocumentSpecificVariables(pDocument);
                }
                _DocumentSpecificSourceLanguage = _TransWord._GetvariableValue(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, pDocument);
                _DocumentSpecificTargetLanguage = _TransWord._GetvariableValue(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, pDocument);
                // Boolean settings match "true" in any case, so the "True" written by
                // bool.ToString in _AddDocumentSpecificVariables reads back as true.
                _DocumentSpecificFormality = (_TransWord._GetvariableValue(_TransConstants.CONST_FORMALITY_FOR_WORD, pDocument).ToLower().Equals("true")) ? true : false;
                _DocumentSpecificMultiModeTranslation = (_TransWord._GetvariableValue(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD, pDocument).ToLower().Equals("true")) ? true : false;
                _DocumentSpecificDictionaryProfile = _TransWord._GetvariableValue(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, pDocument);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _AddDocumentSpecificVariables(Word.Document pDocument)
        {
            try
            {
                // Only the source-language variable is tested: if it exists, the other four are
                // taken as present and are not added even when missing.
                if (!_TransWord._VariableExists(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, pDocument))
                {
                    _TransWord._AddVariable(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD, this._ObjUserClass.SourceLanguageForWord, pDocument);
                    _TransWord._AddVariable(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD, this._ObjUserClass.TargetLanguageForWord, pDocument);
                    _TransWord._AddVariable(_TransConstants.CONST_FORMALITY_FOR_WORD, this._ObjUserClass.FormalityForWord.ToString(), pDocument);
                    _TransWord._AddVariable(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD, _ObjUserClass.DictionaryProfileForWord, pDocument);
                    _TransWord._AddVariable(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD, this._ObjUserClass.MultiModeTranslationForWord.ToString(), pDocument);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _DisplayError(string pMessage)
        {
            try
            {
                // A message of exactly "?" is not shown.
                if (pMessage != "?")
                {
                    System.Windows.Forms.MessageBox.Show(pMessage, _TransLocalisation.GetResourceString("WordMessage59"));
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(pMessage, _TransLocalisation.GetResourceString("WordMessage59"));
            }
        }

        /// <summary>
        /// Shows the confirmation dialog for one of the three request kinds and, when confirmed,
        /// starts the command center and submits the request with the chosen settings.
        /// </summary>
        private void _DisplayTranslationDialog(eTranslation pTranslationMode, CommandBarButton pButton)
        {
            try
            {
                // Corporate gate again, since any of the three handlers can reach this method:
                // preference 2 must be "1".
                if (_ObjUserClass.IsCorpUser == true)
                {
                    bool _CurrentStatus = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,
                        2).Equals(
                        "1")) ? true : false;

                    if (_CurrentStatus == false)
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage56"),
                            _TransLocalisation.GetResourceString("WordMessage56"));
                        return;
                    }
                }
                string CurrentSessionFormality;
                string CurrentSessionMultiMode;

                // Reloads the cache for _ActiveDocument so the dialog starts from the document's
                // stored settings.
                _GetDocumentSpecificProperties(_ActiveDocument);

                if (_DocumentSpecificFormality)
                {
                    CurrentSessionFormality = _TransLocalisation.GetResourceString("WordMessage55");
                }
                else
                {
                    CurrentSessionFormality = _TransLocalisation.GetResourceString("WordMessage56");
                }

                if (_DocumentSpecificMultiModeTranslation)
                {
                    CurrentSessionMultiMode = _TransLocalisation.GetResourceString("WordMessage75");
                }
                else
                {
                    CurrentSessionMultiMode = _TransLocalisation.GetResourceString("WordMessage58");
                }

                string _Message = "";
                // The prompt text depends on the mode; exactly one of the three resources is
                // picked.
                if (pTranslationMode == Connect.eTranslation.TRANSLATE_TEXT)
                {
                    _Message = _TransLocalisation.GetResourceString("WordMessage92");
                }
                if (pTranslationMode == Connect.eTranslation.TRANSLATE_DOCUMENT)
                {
                    _Message = _TransLocalisation.GetResourceString("WordMessage93");
                }
                if (pTranslationMode == Connect.eTranslation.TRANSLATION_CHECK)
                {
                    _Message = _TransLocalisation.GetResourceString("WordMessage94");
                }

                DialogForm messsgeBox = new DialogForm(this._ActiveDocument.Name, _DocumentSpecificSourceLanguage, _DocumentSpecificTargetLanguage,
                     _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation,
                    _Message,
                    _ObjUserClass.LocalisationLanguageId, _DocumentSpecificDictionaryProfile, this._ObjUserClass.EmailAddress);
                messsgeBox.ShowDialog();
                // The dialog's choices replace the cache whether or not the user confirmed.
                _DocumentSpecificSourceLanguage = messsgeBox.SourceLanguage;
                _DocumentSpecificTargetLanguage = messsgeBox.TargetLanguage;
                _DocumentSpecificMultiModeTranslation = messsgeBox.MultiModeTranslation;
                _DocumentSpecificFormality = messsgeBox.Formality;
                _DocumentSpecificDictionaryProfile = messsgeBox.DictionaryProfile;

                // Work starts only on DialogMode.Confirm. The command-center process is started
                // first in every mode, then the request is built.
                if (pTranslationMode == eTranslation.TRANSLATE_TEXT)
                {
                    if (messsgeBox.Mode == DialogMode.Confirm)
                    {
                        this._StartTalnoliaComandCenter();
                        // Selected text goes through _TranslateText, which copies the selection
                        // into its own file and registers the job.
                        _TranslateText(messsgeBox.SourceLanguage, messsgeBox.TargetLanguage, messsgeBox.Formality, messsgeBox.MultiModeTranslation,
                            _DocumentSpecificDictionaryProfile);
                    }
                }
                else if (pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
                {
                    if (messsgeBox.Mode == DialogMode.Confirm)
                    {
                        this._StartTalnoliaComandCenter();
                        Talnolia.TransClient.Common.CTransRequestSubmit submitJob = new Talnolia.TransClient.Common.CTransRequestSubmit();
                        // A whole-document request submits the saved document's full path; no job
                        // is registered for it here.
                        submitJob.Submit(this._ObjUserClass.EmailAddress, _DocumentSpecificSourceLanguage,
                            _DocumentSpecificTargetLanguage, _ActiveDocument.FullName, Talnolia.Common.ERequestType.REQ_TYPE_WORD_TRANSLATE_REQUEST, _RequestFilePath,
                            _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation, _DocumentSpecificDictionaryProfile);
                    }
                }
                else if (pTranslationMode == eTranslation.TRANSLATION_CHECK)
                {
                    if (messsgeBox.Mode == DialogMode.Confirm)
                    {
                        this._StartTalnoliaComandCenter();
                        Talnolia.TransClient.Common.CTransRequestSubmit submitJob = new Talnolia.TransClient.Common.CTransRequestSubmit();
                        submitJob.Submit(this._ObjUserClass.EmailAddress, _DocumentSpecificSourceLanguage,
                            _DocumentSpecificTargetLanguage, _ActiveDocument.FullName, Talnolia.Common.ERequestType.REQ_TYPE_WORD_CHECK_REQUEST, 
                            _RequestFilePath, this._ActiveDocument.Name, _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation, 
                            _DocumentSpecificDictionaryProfile);

                        // A check is registered with bookmark name "check" and tag "C-" plus the
                        // document name; for "Plan.doc" the tag is "C-Plan.doc" and the response
                        // handlers look for "C-Plan.xml".
                        _SelectedTextJob.AddData("check", "C-" + this._ActiveDocument.Name, this._ActiveDocument.Name);
                    }
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }
        
        private bool _CheckForOccurenceInMSD(string pSearchText, Word.Document _pDocument)
        {
            try
            {
                _LoadMSD(_pDocument);

                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private bool _CheckForOccurenceInUSD(string pSearchText)
        {
            try
            {
                return false;
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        private bool _CheckIfMarkedAsDNT(Word.Document _pDocument)
        {
            try
            {
                string _SearchText = "";
                bool _IsContinue = false;
                // Reading the selection text is isolated: if it fails, the user sees
                // WordMessage111 and true is returned, which stops the caller as if the text were
                // already marked.
                try
                {
                    _SearchText = _ObjWordApplication.Selection.Text.Trim();
                    _IsContinue = true;
                }
                catch { }

                // True from either dictionary check shows its message and stops the caller; false
                // lets the caller continue.
                if (_IsContinue)
                {
                    if (_CheckForOccurenceInUSD(_SearchText))
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage79"), _TransLocalisation.GetResourceString("WordMessage59"));
                        return true;
                    }

                    if (_CheckForOccurenceInMSD(_ObjWordApplication.Selection.Text.Trim(), _pDocument))
                    {
                        System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage80"), _TransLocalisation.GetResourceString("WordMessage59"));
                        return true;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage111"),
                                                        _TransLocalisation.GetResourceString("WordMessage59"));
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private bool _IsBookMarkedAsDNT(Word.Document _pDocument)
        {
            try
            {
                // Finds the bookmark at the selection by BookmarkID and tests its prefix; any
                // failure gives false.
                object _BookMarkID = _ObjWordApplication.Selection.BookmarkID;
                string _CurrentBookMarkname = _TransWord._GetBookMark(_pDocument, _BookMarkID).Name;
                Word.Bookmark _CurrentBookMark = _TransWord._GetBookMark(_ObjWordApplication.Selection, _BookMarkID);
                if (_CurrentBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        private bool _IsBookMarkedAsDNT(Word.Document _pDocument, Word.Bookmark _pBookMark)
        {
            try
            {
                // Prefix test on the given bookmark's name; an error gives false.
                string _CurrentBookMarkname = _pBookMark.Name;
                if (_CurrentBookMarkname.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Marks the current selection as do-not-translate with a numbered bookmark, replacing
        /// older marks inside it and refusing text that carries a translated-text bookmark.
        /// </summary>
        private void _MarkForDNTThisInstance()
        {
            try
            {
                bool _IsAlreadyDoNotTranslate = false;
                bool _IsAlreadyTranslated = false;
                // Looks at every bookmark touching the selection: a translated-text prefix blocks
                // marking, and a do-not-translate prefix means an old mark to replace.
                if (_ObjWordApplication.Selection.Bookmarks.Count > 0)
                {
                    Word.Selection _ObjSelection = _ObjWordApplication.Selection;
                    foreach (Word.Bookmark _ObjBookMark in _ObjWordApplication.Selection.Bookmarks)
                    {
                        if (_ObjBookMark.Name.StartsWith(_TransConstants.CONST_TRANSLATED_TEXT))
                        {
                            _IsAlreadyTranslated = true;
                        }
                        if (_ObjBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                        {
                            _IsAlreadyDoNotTranslate = true;
                            string _BookMarkname = _ObjBookMark.Name;
                        }
                    }
                }

                // Already translated text cannot be marked; the user gets WordMessage117.
                if (_IsAlreadyTranslated)
                {
                    System.Windows.Forms.MessageBox.Show( _TransLocalisation.GetResourceString("WordMessage117"),
                       _TransLocalisation.GetResourceString("WordMessage62"));
                    return;
                }

                if (_IsAlreadyDoNotTranslate)
                {
                    // Old marks in the selection are unhighlighted and deleted first, so the new
                    // mark replaces them instead of overlapping.
                    Word.Selection _ObjSelection = _ObjWordApplication.Selection;
                    // A copy is walked, so that the deletions skip none.
                    foreach (Word.Bookmark _ObjBookMark in _ObjWordApplication.Selection.Bookmarks.Cast<Word.Bookmark>().ToList())
                    {
                        if (_ObjBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
                        {
                            _DNTHighlight("OFF", _ObjBookMark);
                            _ObjBookMark.Delete();
                        }
                    }
                }

                // Marking goes ahead only when _CheckIfMarkedAsDNT returns false.
                if (!_CheckIfMarkedAsDNT(_ActiveDocument))
                {
                    string _BookMarkCount = _TransWord._GetvariableValue(_TransConstants.CONST_DO_NOT_TRANSLATE_COUNT, _ActiveDocument);
                    // The bookmark name is the prefix plus the document's counter variable, which
                    // is then incremented; with a counter of "3" this mark ends in 3 and the next
                    // uses 4, keeping names distinct in the document.
                    string _BookMarkName = _TransConstants.CONST_DO_NOT_TRANSLATE + _BookMarkCount;
                    _TransWord._AddBookMark(_BookMarkName, _ObjWordApplication.Selection.Range, _ActiveDocument);
                    string _CurrentMode = _TransWord._GetvariableValue("HighlightMode", _ActiveDocument, "OFF");
                    // A new mark is coloured at once only when the document's highlight mode is
                    // ON.
                    if (_CurrentMode.Equals("ON"))
                    {
                        this._DNTHighlight("ON", _TransWord._GetBookMark(_ActiveDocument, _BookMarkName));
                    }
                    _TransWord._IncrementVariable(_TransConstants.CONST_DO_NOT_TRANSLATE_COUNT, _ActiveDocument);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        #endregion

        /// <summary>
        /// Returns the next translation counter from HKCU\SOFTWARE\Talnolia\LastTranslationCount
        /// and stores it back. The first call, or any failure to read or parse the value, starts
        /// again at 1. Needs HKCU\SOFTWARE\Talnolia to exist already; GetRegistryCurrentUser
        /// creates it.
        /// </summary>
        public int GetLastTransCountFromRegistry()
        {
            try
            {
                int intValue = 0;
                RegistryKey key1 = Registry.CurrentUser.OpenSubKey("SOFTWARE");
                RegistryKey key2 = key1.OpenSubKey("Talnolia", true);
                RegistryKey key3;
                try
                {
                    key3 = key2.OpenSubKey("LastTranslationCount", true);
                    intValue = System.Convert.ToInt32(key3.GetValue("LastTranslationCount").ToString());
                    // For example a stored "41" returns 42 and stores "42".
                    intValue = intValue + 1;
                }
                catch
                {
                    key3 = key2.CreateSubKey("LastTranslationCount");
                    intValue = 1;   // for the first time set the value to 1.
                }
                key3.SetValue("LastTranslationCount", intValue.ToString());
                return intValue;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Reads the DNT highlight colour name from HKCU\SOFTWARE\Talnolia\HighlightColor. If the
        /// value is missing or unreadable, it stores "wdTeal" and uses that. The name is turned
        /// into a Word colour by GetColor.
        /// </summary>
        public Word.WdColorIndex GetHighLightColorFromRegistry()
        {
            try
            {
                string strValue = "";
                RegistryKey key1 = Registry.CurrentUser.OpenSubKey("SOFTWARE");
                RegistryKey key2 = key1.OpenSubKey("Talnolia", true);
                RegistryKey key3;
                try
                {
                    key3 = key2.OpenSubKey("HighlightColor", true);
                    strValue = key3.GetValue("HighlightColor").ToString();
                }
                catch
                {
                    key3 = key2.CreateSubKey("HighlightColor");
                    key3.SetValue("HighlightColor", "wdTeal");
                    strValue = "wdTeal"; // for the first time set the value to wdTeal
                }
                return this._TransWord.GetColor(strValue);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Sends the current selection for translation: it copies the text into its own document in
        /// the response folder, bookmarks the source, registers a T- job and submits the file.
        /// </summary>
        private void _TranslateText(string _pDocumentSpecificSourceLanguage, string _pDocumentSpecificTargetLanguage, bool _pDocumentSpecificFormality,
                                        bool _pDocumentSpecificMultiModeTranslation, string _pDocumentSprcificDictionaryProfile)
        {
            try
            {
                // Numbers both the bookmark and the file. With document "Report.DOC" and counter
                // 7, the bookmark is the pending-translation prefix plus "7" and the file is
                // "Report(SelectedText7)".
                string _SelectedTextCount = GetLastTransCountFromRegistry().ToString();
                string _BookMarkName = _TransConstants.CONST_TRANSLATE_TEXT + _SelectedTextCount;
                string _DocumentNameWithoutdotdoc = "";
                string _DocumentName = "";
                _DocumentName = _ActiveDocument.Name.ToString();
                if (_DocumentName.ToLower().EndsWith(".doc"))
                {
                    // Cuts at the first ".doc" in any case, so "A.doc.doc" becomes "A"; names such
                    // as "Notes.docx" are kept whole.
                    _DocumentNameWithoutdotdoc = _DocumentName.Substring(0, _DocumentName.ToLower().IndexOf(".doc"));
                }
                else
                {
                    _DocumentNameWithoutdotdoc = _DocumentName;
                }

                string _FileName = _DocumentNameWithoutdotdoc + "(SelectedText" + _SelectedTextCount + ")";

                // The selection travels through the clipboard: it is copied, pasted into a new
                // document at the response-folder path, and that document is closed with true as
                // its second argument. Whatever was on the clipboard before is replaced.
                _ObjWordApplication.Selection.Copy();
                Word.Document _ObjLocalDocument = _TransWord._OpenDocument(_ResponseFilePath + "\\" + _FileName + ".doc", false);
                _ObjLocalDocument.Content.Paste();

                string _UpdatedHighlightMode = _TransWord._GetvariableValue("HighlightMode", _ActiveDocument, "OFF");
                // The temporary document gets the source's highlight mode, so it carries the same
                // setting.
                _TransWord._SetVariable("HighlightMode", _UpdatedHighlightMode, _ObjLocalDocument);
 
                _TransWord._CloseDocument(_ObjLocalDocument, true);

                
                // The source text is bookmarked with the pending name; _BtnTranslateText_Click
                // refuses new requests over it, and _DisplayTranslationComplete replaces or
                // deletes it when the response arrives.
                _TransWord._AddBookMark(_BookMarkName, _ObjWordApplication.Selection.Range, _ActiveDocument);

                // The job links the bookmark, the tag "T-" plus the file name and the source's
                // full path; the watcher matches the tag and _DisplayTranslationComplete reopens
                // the source by that path.
                _SelectedTextJob.AddData(_BookMarkName, "T-" + _FileName, this._ActiveDocument.FullName.ToString());

                _TransWord._IncrementVariable(_TransConstants.CONST_SELECTED_TEXT_COUNT, _ActiveDocument);

                Talnolia.TransClient.Common.CTransRequestSubmit submitJob = new Talnolia.TransClient.Common.CTransRequestSubmit();
                // Raising is switched on before Submit, so a response written quickly still raises
                // an event.
                _FileWatcher.EnableRaisingEvents = true;
                submitJob.Submit( this._ObjUserClass.EmailAddress, 
                                    _pDocumentSpecificSourceLanguage,
                                    _pDocumentSpecificTargetLanguage, 
                                    _ResponseFilePath + "\\" + _FileName + ".doc", 
                                    Talnolia.Common.ERequestType.REQ_TYPE_WORD_TRANSLATE_TEXT_BY_ADDIN, 
                                    _RequestFilePath, _FileName, 
                                    _pDocumentSpecificFormality,
                                    _pDocumentSpecificMultiModeTranslation, 
                                    _pDocumentSprcificDictionaryProfile);

            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        private void _EnableOrDisableAll(bool pValue)
        {
            try
            {
                // Unlike _EnableOrDisableToolbars, which always enables help, about and
                // properties, this then sets those buttons to pValue as well.
                _EnableOrDisableToolbars(pValue);

                this._MnuBtnHelp.Enabled = pValue;
                this._BtnHelp.Enabled = pValue;
                this._BtnAbout.Enabled = pValue;
                this._BtnProperties.Enabled = pValue;
                this._MnuBtnProperties.Enabled = pValue;
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        private void _EnableOrDisableToolbars(bool pValue)
        {
            try
            {
                // Unregistered users have no Word toolbar, so nothing is changed.
                if (_UnRegUser)
                    return;
                object misValue = System.Reflection.Missing.Value;
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                CommandBar _MenuBar = null;
                CommandBar _CmdToolBar = null;
                _MenuBar = _CommandBars["Menu Bar"];
                _CmdToolBar = _CommandBars["Talnolia Word"];

                CommandBarButton _BtnMenuDNT1 = null;
                CommandBarButton _BtnMenuDNT2 = null;
                CommandBarButton _BtnMenuDNT3 = null;
                CommandBarButton _BtnMenuDNT4 = null;
                CommandBarButton _BtnMenuDT1 = null;
                CommandBarButton _BtnMenuDT2 = null;
                CommandBarButton _BtnMenuDict1 = null;
                CommandBarButton _BtnMenuDict2 = null;
                CommandBarButton _BtnMenuTol1 = null;
                CommandBarButton _BtnMenuTol2 = null;
                CommandBarButton _BtnMenuTol3 = null;
                CommandBarButton _BtnMenuVT1 = null;
                CommandBarButton _BtnMenuHelp = null;
                CommandBarButton _BtnMenuAbout = null;

                // Every button is found again by its stored tag, searching submenus; a button that
                // is not found makes the assignments below throw, and the exception is rethrown to
                // the caller.
                if (_MenuBar != null)
                {
                    _BtnMenuDNT1 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnDNTThisInstanceTag, misValue, true);

                    _BtnMenuDNT2 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnDNTInAnyDocumentTag, misValue, true);

                    _BtnMenuDNT3 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnHightlightTag, misValue, true);

                    _BtnMenuDNT4 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnRemoveTag, misValue, true);

                    _BtnMenuDT1 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnTranslateTextTag, misValue, true);

                    _BtnMenuDT2 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnTranslateDocumentTag, misValue, true);

                    _BtnMenuDict1 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnAddTextToDictionaryTag, misValue, true);

                    _BtnMenuDict2 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnLoadFromCustomDictionaryTag, misValue, true);

                    _BtnMenuTol1 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnDetectLanguageTag, misValue, true);

                    _BtnMenuTol2 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnPropertiesTag, misValue, true);

                    _BtnMenuTol3 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnEnableDetectLanguageTag, misValue, true);

                    _BtnMenuVT1 = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnEnableCustomDictionaryTag, misValue, true);

                    _BtnMenuHelp = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _MnuBtnHelpTag, misValue, true);

                    _BtnMenuAbout = (CommandBarButton)_MenuBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnAboutTag, misValue, true);
                }

                CommandBarButton _BtnToolBarDNT1 = null;
                CommandBarButton _BtnToolBarDNT2 = null;
                CommandBarButton _BtnToolBarDNT3 = null;
                CommandBarButton _BtnToolBarDNT4 = null;
                CommandBarButton _BtnToolBarDT1 = null;
                CommandBarButton _BtnToolBarDT2 = null;
                CommandBarButton _BtnToolBarDict1 = null;
                CommandBarButton _BtnToolBarDict2 = null;
                CommandBarButton _BtnToolBarTol1 = null;
                CommandBarButton _BtnToolBarTol2 = null;
                CommandBarButton _BtnToolBarHelp = null;
                if (_CmdToolBar != null)
                {
                    _BtnToolBarDNT1 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnDNTThisInstanceTag, misValue, true);

                    _BtnToolBarDNT2 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnDNTInAnyDocumentTag, misValue, true);

                    _BtnToolBarDNT3 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnHightlightTag, misValue, true);

                    _BtnToolBarDNT4 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnRemoveTag, misValue, true);

                    _BtnToolBarDT1 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnTranslateTextTag, misValue, true);

                    _BtnToolBarDT2 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnTranslateDocumentTag, misValue, true);

                    _BtnToolBarDict1 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnAddTextToDictionaryTag, misValue, true);

                    _BtnToolBarDict2 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnLoadFromCustomDictionaryTag, misValue, true);

                    _BtnToolBarTol1 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnDetectLanguageTag, misValue, true);

                    _BtnToolBarTol2 = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnPropertiesTag, misValue, true);

                    _BtnToolBarHelp = (CommandBarButton)_CmdToolBar.FindControl(
                        Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, _BtnHelpTag, misValue, true);
                }

                // Every branch below assigns yesNo, so pValue never decides the result. Service
                // off or read-only gives false; a name ending in ".doc", or with no dot at all
                // such as an unsaved "Document1", gives not-yet-translated; any other extension,
                // such as ".docx", gives false.
                bool yesNo = pValue;
                if (!(this._ObjUserClass.UseTranslationServiceForWord))
                {
                    yesNo = false;
                }
                else if ((((Word._Document)(this._ObjWordApplication).ActiveDocument)).ReadOnly)
                {
                    yesNo = false;
                }
                else if (((Word._Document)(this._ObjWordApplication).ActiveDocument).Name.ToLower().EndsWith(".doc"))
                {
                    yesNo = !_IsAlreadyTranslated(this._ObjWordApplication.ActiveDocument);
                }
                else if (((Word._Document)(this._ObjWordApplication).ActiveDocument).Name.Split(new char[] { '.' }).Length < 2)
                {
                    yesNo = !_IsAlreadyTranslated(this._ObjWordApplication.ActiveDocument);
                }
                else
                {
                    yesNo = false;
                }

                _CurrentWorkingFile = ((Microsoft.Office.Interop.Word._Document)(this._ObjWordApplication.ActiveDocument)).Name;

                _BtnToolBarDNT2.Enabled = yesNo;
                _BtnToolBarDNT1.Enabled = yesNo;

                _BtnMenuDNT3.Enabled = yesNo;
                _BtnToolBarDNT3.Enabled = yesNo;
                // Remove buttons follow the highlight state: enabled only when commands are
                // enabled and the menu highlight button shows the de-highlight icon, that is,
                // highlighting is ON.
                if (yesNo)
                {
                    if (_BtnMenuDNT3.FaceId == this._FaceIDDeHighlightDNT)
                    {
                        _BtnMenuDNT4.Enabled = true;
                        _BtnToolBarDNT4.Enabled = true;
                    }
                    else
                    {
                        _BtnMenuDNT4.Enabled = false;
                        _BtnToolBarDNT4.Enabled = false;
                    }
                }
                else
                {
                    _BtnMenuDNT4.Enabled = yesNo;
                    _BtnToolBarDNT4.Enabled = yesNo;
                }


                _BtnToolBarDict2.Enabled = yesNo;
                _BtnToolBarDT2.Enabled = yesNo;
                _BtnToolBarDT1.Enabled = yesNo;
                _BtnToolBarTol1.Enabled = yesNo;
                _BtnMenuTol3.Enabled = yesNo;
                _BtnToolBarDict1.Enabled = yesNo;
                _BtnMenuDict1.Enabled = yesNo;
                _BtnMenuDNT2.Enabled = yesNo;
                _BtnMenuDNT1.Enabled = yesNo;
                _BtnMenuTol1.Enabled = yesNo;
                _BtnMenuDict2.Enabled = yesNo;
                _BtnMenuDNT3.Enabled = yesNo;
                _BtnToolBarDNT3.Enabled = yesNo;
                _BtnMenuDT2.Enabled = yesNo;
                _BtnMenuDT1.Enabled = yesNo;
                _BtnMenuVT1.Enabled = yesNo;
                
                // Help, about and properties stay enabled in every case.
                _BtnMenuHelp.Enabled = true;
                _BtnToolBarHelp.Enabled = true;
                _BtnMenuAbout.Enabled = true;
                _BtnToolBarTol2.Enabled = true;
                _BtnMenuTol2.Enabled = true;

                // The button changes mark the Normal template modified, so its recorded saved flag
                // is written back.
                this.SetNormalTemplateStatus();
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void SetNormalTemplateStatus()
        {
            // Needs GetNormalTemplateStatus to have run, since _thisTemplate and the flag are set
            // there.
            this._thisTemplate.Saved = this._thisTemplateStatus;
        }

        private void _HideOrShowToolbars(bool pValue)
        {
            try
            {
                bool _BoolValue = pValue;

                // Works on the stored button fields, so both _AddMenuWord and _AddCommandBarWord
                // must have run; the two view toggles are not included.
                this._BtnDNTInAnyDocument.Visible = _BoolValue;
                this._BtnDNTThisInstance.Visible = _BoolValue;
                this._BtnLoadFromCustomDictionary.Visible = _BoolValue;
                this._MnuBtnHightlight.Visible = _BoolValue;
                this._BtnHightlight.Visible = _BoolValue;
                this._MnuBtnRemove.Visible = _BoolValue;
                this._BtnRemove.Visible = _BoolValue;
                this._BtnTranslateDocument.Visible = _BoolValue;
                this._BtnTranslateText.Visible = _BoolValue;
                this._BtnDetectLanguage.Visible = _BoolValue;
                this._BtnAddTextToDictionary.Visible = _BoolValue;
                this._MnuBtnAddTextToDictionary.Visible = _BoolValue;
                this._MnuBtnDNTInAnyDocument.Visible = _BoolValue;
                this._MnuBtnDNTThisInstance.Visible = _BoolValue;
                this._MnuBtnDetectLanguage.Visible = _BoolValue;
                this._MnuBtnLoadFromCustomDictionary.Visible = _BoolValue;
                this._MnuBtnTranslateDocument.Visible = _BoolValue;
                this._MnuBtnTranslateText.Visible = _BoolValue;
                this._MnuBtnHelp.Visible = _BoolValue;
                this._BtnHelp.Visible = _BoolValue;
                this._BtnAbout.Visible = _BoolValue;
                this._BtnProperties.Visible = _BoolValue;
                this._MnuBtnProperties.Visible = _BoolValue;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _SetLanguageOfTranslatedText(string pFileNameWithPath)
        {
            try
            {
                Word.Document _OLDDocument = _TransWord._OpenDocument(pFileNameWithPath, false);
                // The whole translated content gets a translated-text bookmark named with the
                // current millisecond (0 to 999) before it is copied, so text pasted from the
                // clipboard can carry it; _BtnTranslateText_Click and _MarkForDNTThisInstance
                // check for this prefix.
                _TransWord._AddBookMark(_TransConstants.CONST_TRANSLATED_TEXT + System.DateTime.Now.Millisecond.ToString(), _OLDDocument.Content, _OLDDocument);
                // The clipboard is how callers receive the text: they paste it into a new document
                // or into the source bookmark, or leave it there for the user.
                _OLDDocument.Content.Copy();
                _TransWord._CloseDocument(_OLDDocument, false);
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        private void _CleanUp()
        {
            try
            {
                // Unregistered users keep their files.
                if (_UnRegUser)
                    return;
                string CurrentRequestFileNameToUpper;
                string CurrentResponseFileNameToUpper;
                // For every completed job the request .doc named by its tag is deleted and the job
                // removed; an error on one job skips only that job.
                System.Collections.ArrayList _Jobs = _ObjUserClass.GetAll_CompleteJobs();
                Talnolia.TransClient.Common.CTransJob[] _AllCompleteJobs = new Talnolia.TransClient.Common.CTransJob[_Jobs.Count];
                for (int i = 0; i < (_Jobs.Count); i++)
                {
                    _AllCompleteJobs[i] = (Talnolia.TransClient.Common.CTransJob)_Jobs[i];
                    CurrentRequestFileNameToUpper = _RequestFilePath + "\\" + _AllCompleteJobs[i].GuidString + ".doc";
                    CurrentResponseFileNameToUpper = _ResponseFilePath + "\\" + _AllCompleteJobs[i].GuidString + ".doc";

                    try
                    {
                        if (System.IO.File.Exists(CurrentRequestFileNameToUpper))
                        {
                            System.IO.File.Delete(CurrentRequestFileNameToUpper);
                        }
                        _SelectedTextJob.remove(_AllCompleteJobs[i].GuidString);
                    }
                    catch
                    { }
                }

                // Word owner files matching "~$*.doc" in the request folder are removed; files
                // still in use are left for a later run.
                string[] _RemoveExtraFiles = System.IO.Directory.GetFiles(_RequestFilePath, "~$*.doc");
                for (int i = 0; i < _RemoveExtraFiles.Length; i++)
                {
                    try
                    {
                        System.IO.File.Delete(_RemoveExtraFiles[i]);
                    }
                    catch
                    {
                        //file could not be deleted, no problem, it will be deleted next time which ever time
                    }
                }

                // The Temp folder under the install directory is removed with all its contents.
                if (System.IO.Directory.Exists(Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\Temp"))
                {
                    System.IO.Directory.Delete(Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\Temp", true);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Lets the user place a finished translation: into the clipboard, into a new document, or
        /// over the pending bookmark in the source document, which it finds open or opens by path.
        /// </summary>
        private void _DisplayTranslationComplete(string pDisplayText, string pBookMarkname, string pFileNameWithPath,
                string pDocumentName, Talnolia.TransClient.Common.CTransClientUser ObjUser, bool pDummyVariable)
        {
            try
            {
                Translated objTranslated = new Translated(pDisplayText, ref _TransLocalisation);
                bool _SelectDocument = false;
                bool _OpenedDocument = false;
                bool _notStartedDocument = false;
                // This local hides the _ActiveDocument field; the field is left unchanged.
                Word.Document _ActiveDocument;

                _ActiveDocument = _TransWord._GetDocument(pDocumentName);
                // Same wait as in _FileWatcher_OnChange: the open document is looked up by name
                // and its Name read until Word stops rejecting calls with the specific COM error.
                // A document that is not open ends the loop with null.
                int iteration = 5001;
                while (_notStartedDocument == false)
                {
                    _ActiveDocument = _TransWord._GetDocument(pDocumentName);
                    if (_ActiveDocument != null)
                    {
                        try
                        {
                            String _DocumentName = _ActiveDocument.Name;
                            _notStartedDocument = true;
                        }
                        catch (System.Runtime.InteropServices.COMException cex)
                        {
                            if (cex.ErrorCode == -2147417846)
                            {
                                if (iteration > 5000)
                                {
                                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage112"),
                                                                    _TransLocalisation.GetResourceString("WordMessage62"));
                                    iteration = 0;
                                }
                                else
                                {
                                    iteration++;
                                }
                                _notStartedDocument = false;
                            }
                            else
                                _notStartedDocument = true;
                        }
                    }
                    else
                    {
                        _notStartedDocument = true;
                    }
                }
                // If the source is not open, a missing file leaves only the new-document option;
                // an existing file is opened after asking, with true on Yes, when it stays open,
                // and with false on No, when it is closed at the end.
                if (_ActiveDocument == null)
                {
                    if (!System.IO.File.Exists(pDocumentName))
                    {
                        objTranslated.OptReplace.Enabled = false;
                        objTranslated.OptNewDocument.Checked = true;
                    }
                    else
                    {
                        if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage52"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            _ActiveDocument = _TransWord._OpenDocument(pDocumentName, true);
                            _OpenedDocument = true;
                            _SelectDocument = false;
                        }
                        else
                        {
                            _ActiveDocument = _TransWord._OpenDocument(pDocumentName, false);
                            _SelectDocument = true;
                        }
                    }
                }

                if (_ActiveDocument != null)
                {
                    // Without the pending bookmark the text cannot be replaced, so only a new
                    // document is offered and a document opened just for this is closed again.
                    // With it, replacing is enabled and preselected.
                    if (!_TransWord._BookmarkExists(pBookMarkname, _ActiveDocument))
                    {
                        objTranslated.OptReplace.Enabled = false;
                        objTranslated.OptNewDocument.Checked = true;
                        if (_OpenedDocument == true)
                        {
                            _TransWord._CloseDocument(_ActiveDocument, true);
                            _ActiveDocument = null;
                        }
                    }
                    else
                    {
                        objTranslated.OptReplace.Enabled = true;
                        objTranslated.OptReplace.Checked = true;
                    }
                }

                objTranslated.ShowDialog();
                // All three modes first put the bookmarked translation on the clipboard;
                // new-document mode pastes it into a new document and replace mode hands the
                // bookmark to _ChangeBookmarkContents. Any other result does nothing more.
                if (objTranslated.TranslationMode == ETranslationMode.SaveToClipBoard)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                }
                else if (objTranslated.TranslationMode == ETranslationMode.SaveAsNewDocument)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                    Word.Document _NewDocument = _TransWord._AddDocument(true);
                    _NewDocument.Content.Paste();
                }
                else if (objTranslated.TranslationMode == ETranslationMode.ReplaceTranslatedText)
                {
                    _SetLanguageOfTranslatedText(pFileNameWithPath);
                    _TransWord._ChangeBookmarkContents(pBookMarkname, _ActiveDocument);
                }

                // The job is removed by bookmark name, and the pending bookmark is deleted if
                // still present, whatever the user chose.
                _SelectedTextJob.remove(pBookMarkname);
                if (_TransWord._BookmarkExists(pBookMarkname, _ActiveDocument))
                {
                    _TransWord._DeleteBookmark(pBookMarkname, _ActiveDocument);
                }

                // A document opened after the user answered No is closed again.
                if (_SelectDocument)
                {
                    _TransWord._CloseDocument(_ActiveDocument, true);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        // For getting the location of the Request Directory
        private string _GetRequestFilePath()
        {
            // The Request and Response folders are both under GetRequestFolder()\Talnolia.
            // Watchers and file names are built on these paths.
            try
            {
                return Talnolia.TransClient.Common.CTransRegistry.GetRequestFolder() + "\\Talnolia\\Request";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // For getting the location of the Response Directory
        private string _GetResponseFilePath()
        {
            try
            {
                return Talnolia.TransClient.Common.CTransRegistry.GetRequestFolder() + "\\Talnolia\\Response";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private bool _GetError(string pFileName, string pDocumentName)
        {
            string _ErrorCode;
            string _SourceLanguage;
            string _TargetLanguage;
            string _ErrorMessage;
            try
            {
                _ErrorCode = "0";
                _SourceLanguage = "";
                _TargetLanguage = "";
                _ErrorMessage = "";
                // The shared packer reads the error fields; an error shows a message with the
                // source language and document name and returns true, so callers skip the content
                // but still delete the files.
                if (_Packer.IsError(pFileName, ref _ErrorCode, ref _SourceLanguage, ref _TargetLanguage, ref _ErrorMessage))
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage87") + " " +
                        _SourceLanguage + " " + _TransLocalisation.GetResourceString("WordMessage88") + " " + pDocumentName, _TransLocalisation.GetResourceString("WordMessage59"));
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                // An exception is shown here and then rethrown, so the caller's own handler sees
                // it too.
                _DisplayError(exception.Message);
                throw exception;
            }
        }

        private void _ProcessJobs()
        {
            try
            {
                // Processes every incomplete job whose response already exists, without waiting
                // for a watcher event, then leaves the watcher on for later responses.
                if (_ObjWordApplication.Documents.Count > 0)
                {
                    System.Collections.ArrayList _Jobs = new System.Collections.ArrayList();
                    _Jobs = _SelectedTextJob.GetAll_InCompleteJobs();
                    Talnolia.TransClient.Common.CTransJob _CurrentJob = new Talnolia.TransClient.Common.CTransJob();
                    if (_Jobs == null)
                    {
                        return;
                    }

                    if (_Jobs.Count > 0)
                    {
                        // Filter and notification kind are set only when jobs exist; raising is
                        // switched on here and again at the end.
                        _FileWatcher.Filter = "*.xml";
                        _FileWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
                        _FileWatcher.EnableRaisingEvents = true;
                    }
                    string _BookMarkName;
                    string _GuidString;
                    string _DocumentName;
                    string _DocumentNameWithoutTagT;
                    string _ResponseFileNameToUpper;
                    string _RequestFileNameToUpper;

                    for (int i = 0; i < _Jobs.Count; i++)
                    {
                        _CurrentJob = (Talnolia.TransClient.Common.CTransJob)_Jobs[i];
                        _BookMarkName = _CurrentJob.BookMarkName;
                        _GuidString = _CurrentJob.GuidString;
                        _DocumentName = _CurrentJob.DocumentName;

                        // Here the tag is tested with a case-sensitive EndsWith, while the watcher
                        // tests a lower-cased IndexOf; for tags ending in lower-case ".doc", or
                        // without ".doc", both give the same response name.
                        if (_GuidString.EndsWith(".doc"))
                        {
                            _DocumentNameWithoutTagT = _GuidString.Replace(".doc", ".xml");
                        }
                        else
                        {
                            _DocumentNameWithoutTagT = _GuidString + ".xml";
                        }

                        _DirectoryName = Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry();
                        _ResponseFileNameToUpper = _ResponseFilePath + "\\" + _DocumentNameWithoutTagT;
                        _RequestFileNameToUpper = _RequestFilePath + "\\" + _GuidString + ".doc";

                        if (System.IO.File.Exists(_ResponseFileNameToUpper) && !_GetError(_ResponseFileNameToUpper, _DocumentName))
                        {
                            // T- responses are decrypted into the request-folder .doc and offered
                            // through _DisplayTranslationComplete, as in the watcher.
                            if (_DocumentNameWithoutTagT.ToUpper().StartsWith("T-"))
                            {
                                Talnolia.Common.CTransXMLPacker Packer = new Talnolia.Common.CTransXMLPacker();
                                Packer.GetAttributeValue(_ResponseFileNameToUpper);

                                Packer.DecryptNodeIntoFile(_ResponseFileNameToUpper, _RequestFileNameToUpper);


                                string _DisplayText = _TransLocalisation.GetResourceString("WordMessage101") +
                                                    "(" + _DocumentName + ") " + _TransLanguage.GetLocalisedLanguage(Packer.SourceLanguage) + "-" +
                                                    _TransLanguage.GetLocalisedLanguage(Packer.TargetLanguage);
                                _DisplayTranslationComplete(_DisplayText, _BookMarkName, _RequestFileNameToUpper,
                                        _DocumentName, this._ObjUserClass, true);
                            }
                            else if (_DocumentNameWithoutTagT.ToUpper().StartsWith("C-"))
                            {
                                // C- responses here offer the review form.
                                System.Windows.Forms.DialogResult _userResult = System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage89") + " "
                                    + _DocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90"),
                                    _TransLocalisation.GetResourceString("WordMessage62"), System.Windows.Forms.MessageBoxButtons.YesNo);

                                if (_userResult == System.Windows.Forms.DialogResult.Yes)
                                {
                                    Review msg = new Review(ref this._ObjWordApplication);
                                    msg.ShowDialog();
                                }

                                System.IO.File.Delete(_DocumentNameWithoutTagT);
                            }

                        }

                        // Files are removed as in the watcher: the response always, the request
                        // file directly or through _DeleteLater when it is locked.
                        if (System.IO.File.Exists(_ResponseFileNameToUpper))
                        {
                            System.IO.File.Delete(_ResponseFileNameToUpper);
                        }

                        if (System.IO.File.Exists(_RequestFileNameToUpper))
                        {
                            try
                            {
                                System.IO.File.Delete(_RequestFileNameToUpper);
                            }
                            catch (Exception)
                            {
                                _DeleteLater(_RequestFileNameToUpper);
                            }
                        }

                        if (System.IO.File.Exists(_RequestFilePath + _GuidString + ".doc"))
                        {
                            System.IO.File.Delete(_RequestFilePath + _GuidString + ".doc");
                        }
                    }

                    System.Collections.ArrayList _LocalJobs = new System.Collections.ArrayList();
                    _LocalJobs = _SelectedTextJob.GetAll_InCompleteJobs();
                    // The watcher is switched on whenever the job store returns a list, even an
                    // empty one.
                    if (_LocalJobs != null)
                    {
                        _FileWatcher.EnableRaisingEvents = true;
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void _StartTalnoliaComandCenter()
        {
            try
            {
                System.Diagnostics.Process[] _ObjProcess =
                            System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCC");

                // Starts the command-center executable with the argument "Silent" only when no
                // process of that name runs. The current directory of the whole Word process is
                // changed to its folder first, which also affects relative paths used later in
                // this process.
                if (_ObjProcess.Length < 1)
                {
                    System.IO.Directory.SetCurrentDirectory(Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\TCC");
                    System.Diagnostics.Process.Start(Talnolia.TransClient.Common.CTransRegistry.GetDirectoryNameFromRegistry() + "\\TCC\\Talnolia.TransClient.TCC.exe","Silent");
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Builds the Word toolbar buttons and records their tags; it uses the menu toggle fields,
        /// so _AddMenuWord must run before it.
        /// </summary>
        private void _AddCommandBarWord()
        {
            try
            {
                _TransWord._GetToolbar();
                // A missing toolbar is added at the top; the last argument of CommandBars.Add
                // marks it temporary, so Word does not keep it after closing.
                if (_CmdToolBar == null)
                {
                    _CmdToolBar = _ObjWordApplication.CommandBars.Add("Talnolia Word", MsoBarPosition.msoBarTop, System.Reflection.Missing.Value, true);
                    _CmdToolBar.Position = MsoBarPosition.msoBarTop;
                }

                if (_CmdToolBar != null)
                {
                    // Buttons are created in this order and each tag is captured at once for later
                    // lookups. The remove button starts disabled because highlighting starts off.
                    this._BtnDNTThisInstance = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage51"), true, this._FaceIDDNTSelectedText);
                    this._BtnDNTThisInstanceTag = this._BtnDNTThisInstance.Tag;
                    this._BtnHightlight = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage118"), false, this._FaceIDHighlight);
                    this._BtnHightlightTag = this._BtnHightlight.Tag;
                    this._BtnRemove = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage200"), false, this._FaceIDRemoveDNT);
                    this._BtnRemove.Enabled = false;
                    this._BtnRemoveTag = this._BtnRemove.Tag;
                    this._BtnDNTInAnyDocument = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage2"), false, this._FaceIDDNTAnyDocument);
                    this._BtnDNTInAnyDocumentTag = this._BtnDNTInAnyDocument.Tag;
                    this._BtnTranslateText = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage3"), true, this._FaceIDTranslateSelText);
                    this._BtnTranslateTextTag = this._BtnTranslateText.Tag;
                    this._BtnTranslateDocument = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage4"), false, this._FaceIDTranslateDocument);
                    this._BtnTranslateDocumentTag = this._BtnTranslateDocument.Tag;
                    this._BtnAddTextToDictionary = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage5"), true, this._FaceIDAddSelTxtToDict);
                    this._BtnAddTextToDictionaryTag = this._BtnAddTextToDictionary.Tag;
                    this._BtnLoadFromCustomDictionary = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage37"), true, this._FaceIDCustomDictionary);
                    this._BtnLoadFromCustomDictionaryTag = this._BtnLoadFromCustomDictionary.Tag;
                    this._BtnDetectLanguage = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage39"), false, this._FaceIDDetectLanguage);
                    this._BtnDetectLanguageTag = this._BtnDetectLanguage.Tag;
                    this._BtnProperties = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage8"), true, this._FaceIDProperty);
                    this._BtnPropertiesTag = this._BtnProperties.Tag;
                    this._BtnHelp = _TransWord._AddCommandBarWordButton(_CmdToolBar, _TransLocalisation.GetResourceString("WordMessage9"), true, this._FaceIDHelp);
                    this._BtnHelpTag = this._BtnHelp.Tag;

                    // Visibility of the two optional buttons comes from the profile, and the menu
                    // toggles are pressed or raised to match.
                    this._BtnLoadFromCustomDictionary.Visible = this._ObjUserClass.EnableCustomDictionaryForWord;
                    if (this._BtnLoadFromCustomDictionary.Visible)
                    {
                        this._MnuBtnEnableCustomDictionary.State = MsoButtonState.msoButtonDown;
                    }
                    else
                    {
                        this._MnuBtnEnableCustomDictionary.State = MsoButtonState.msoButtonUp;
                    }
                    this._BtnDetectLanguage.Visible = this._ObjUserClass.EnableDetectLanguageForWord;
                    if (this._BtnDetectLanguage.Visible)
                    {
                        this._MnuBtnEnableDetectLanguage.State = MsoButtonState.msoButtonDown;
                    }
                    else
                    {
                        this._MnuBtnEnableDetectLanguage.State = MsoButtonState.msoButtonUp;
                    }
                }
                _CmdToolBar.Enabled = true;
                _CmdToolBar.Visible = true;
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// <summary>
        /// Reuses the "Talnolia Outlook" toolbar if it exists, otherwise creates a temporary one.
        /// It starts hidden and disabled; _Doc_Activate shows it only for Outlook-hosted windows.
        /// </summary>
        private void _AddCommandBarOutlook()
        {
            try
            {
                _OutlookQualaVel = null;
                
                String CBARTAG1 = "Talnolia Outlook";
                CommandBars _CommandBars = _ObjWordApplication.CommandBars;
                // Looks for an existing bar by exact name first, so a bar still present is reused.
                foreach (CommandBar _ObjCommandBar in _CommandBars)
                {
                    if (_ObjCommandBar != null)
                    {
                        if (_ObjCommandBar.Name == CBARTAG1)
                        {
                            _OutlookQualaVel = _ObjCommandBar;
                            break;
                        }
                    }
                }
                object misValue = System.Reflection.Missing.Value;
                if (_OutlookQualaVel == null)
                {
                    // CommandBars.Add with the last argument true makes the bar temporary.
                    _OutlookQualaVel = _CommandBars.Add(CBARTAG1, misValue, misValue, true);
                    _OutlookQualaVel.Position = MsoBarPosition.msoBarTop;
                }
                _OutlookQualaVel.Enabled = false;
                _OutlookQualaVel.Visible = false;

                if (_OutlookQualaVel != null)
                {
                    // Controls.Add with Temporary true adds temporary buttons. Their tags are
                    // fixed strings that _SetHighlightState and _DNTToggleHighlight search for.
                    this._DonotTranslateThisInstanceComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._DonotTranslateThisInstanceComposerToolBarCommandBarButton.Tag = "CBB_DONOTTRANSLATE_THISINSTANCE_TAG";
                    this._DonotTranslateThisInstanceComposerToolBarCommandBarButton.FaceId = this._FaceIDDNTSelectedText;
                    this._DonotTranslateThisInstanceComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
                    this._DonotTranslateThisInstanceComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //***************************************

                    this._DonotTranslateInAnyDocumentComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Tag = "CBB_DONOTTRANSLATE_INANYDOCUMENT_TAG";
                    this._DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.FaceId = this._FaceIDDNTAnyDocument;
                    this._DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
                    this._DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //***************************************
                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton.Tag = "CBB_DNT_HIGLIGHT_ON_TAG";
                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton.FaceId = this._FaceIDHighlight;
                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    // BeginGroup draws a separator before the button.
                    this._HightLightDntThisInstanceComposerToolBarCommandBarButton.BeginGroup = true;

                    //***************************************
                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton.Tag = "CBB_DNT_REMOVE_TAG";
                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton.FaceId = this._FaceIDRemoveDNT;
                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
                    // Removal starts disabled, matching highlight mode OFF.
                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton.Enabled = false;
                    this._RemoveDntThisInstanceComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //***************************************
                    this._TranslateComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._TranslateComposerToolBarCommandBarButton.Tag = "CBB_TRANSLATE_TAG";
                    this._TranslateComposerToolBarCommandBarButton.FaceId = this._FaceIDTranslateDocument;
                    this._TranslateComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
                    this._TranslateComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    this._TranslateComposerToolBarCommandBarButton.BeginGroup = true;

                    //***************************************
                    this._SetLanguageForRecipientComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._SetLanguageForRecipientComposerToolBarCommandBarButton.Tag = "CBB_SETLANGUAGEFORRECIPIENT_TAG";
                    this._SetLanguageForRecipientComposerToolBarCommandBarButton.FaceId = this._FaceIDSetLanguageForRecipient;
                    this._SetLanguageForRecipientComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
                    this._SetLanguageForRecipientComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //****************************************
                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton.BeginGroup = true;
                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Tag = "CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton.FaceId = this._FaceIDAddSelTxtToDict;
                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
                    this._AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //**********************************

                    this._CustomDictionaryComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._CustomDictionaryComposerToolBarCommandBarButton.Tag = "CBB_CUSTOMDICTIONARY_TAG";
                    this._CustomDictionaryComposerToolBarCommandBarButton.FaceId = this._FaceIDCustomDictionary;
                    this._CustomDictionaryComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                    this._CustomDictionaryComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //**********************************
                    this._PropertiesComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._PropertiesComposerToolBarCommandBarButton.Tag = "CBB_PROPERTIES_TAG";
                    this._PropertiesComposerToolBarCommandBarButton.FaceId = this._FaceIDProperty;
                    this._PropertiesComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
                    this._PropertiesComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                    //***************************************
                    this._HelpComposerToolBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)_OutlookQualaVel.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                    this._HelpComposerToolBarCommandBarButton.Tag = "CBB_HELP_TAG";
                    this._HelpComposerToolBarCommandBarButton.BeginGroup = true;
                    this._HelpComposerToolBarCommandBarButton.FaceId = this._FaceIDHelp;
                    this._HelpComposerToolBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
                    this._HelpComposerToolBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
                }
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// <summary>
        /// Adds the Word "Talnolia" menu at position 9 on the menu bar and stores each button's Tag
        /// for later FindControl lookups.
        /// </summary>
        private void _AddMenuWord()
        {
            try
            {
                _lcmdMenuBar = _ObjWordApplication.CommandBars["Menu Bar"];
                // The popup is inserted before the current ninth control of the menu bar;
                // Temporary is left missing here.
                _lMenuItem = (CommandBarPopup)_lcmdMenuBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, 9, System.Type.Missing);

                // The ampersand marks the following letter, r, as the access key.
                this._lMenuItem.Caption = "T&ranslution";
                // _Doc_Activate and WordApplication_WindowDeactivate find this menu by the tag
                // "Talnolia".
                this._lMenuItem.Tag = "Talnolia";
                this._lMenuItem.Visible = true;


                this._PopDoNotTranslate = _TransWord._AddCommandBarWordPopup(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage10"), _TransLocalisation.GetResourceString("WordMessage11"));
                this._MnuBtnDNTThisInstance = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate, _TransLocalisation.GetResourceString("WordMessage12"), false, _TransLocalisation.GetResourceString("WordMessage13"), this._FaceIDDNTSelectedText);
                this._MnuBtnDNTThisInstanceTag = this._MnuBtnDNTThisInstance.Tag;
                this._MnuBtnHightlight = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate, _TransLocalisation.GetResourceString("WordMessage118"), false, _TransLocalisation.GetResourceString("WordMessage118Tag"), this._FaceIDHighlight);
                this._MnuBtnHightlightTag = this._MnuBtnHightlight.Tag;
                this._MnuBtnRemove = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate, _TransLocalisation.GetResourceString("WordMessage200"), false, _TransLocalisation.GetResourceString("WordMessage200Tag"), this._FaceIDRemoveDNT);
                this._MnuBtnRemoveTag = this._MnuBtnRemove.Tag;
                // Removal starts disabled, matching highlight mode OFF.
                this._MnuBtnRemove.Enabled = false;
                this._MnuBtnDNTInAnyDocument = _TransWord._AddCommandBarWordButton(_PopDoNotTranslate, _TransLocalisation.GetResourceString("WordMessage16"), true, _TransLocalisation.GetResourceString("WordMessage17"), this._FaceIDDNTAnyDocument);
                this._MnuBtnDNTInAnyDocumentTag = this._MnuBtnDNTInAnyDocument.Tag;
                this._PopTranslate = _TransWord._AddCommandBarWordPopup(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage18"), _TransLocalisation.GetResourceString("WordMessage19"));
                this._MnuBtnTranslateText = _TransWord._AddCommandBarWordButton(_PopTranslate, _TransLocalisation.GetResourceString("WordMessage20"), false, _TransLocalisation.GetResourceString("WordMessage77"), this._FaceIDTranslateSelText);
                this._MnuBtnTranslateTextTag = this._MnuBtnTranslateText.Tag;
                this._MnuBtnTranslateDocument = _TransWord._AddCommandBarWordButton(_PopTranslate, _TransLocalisation.GetResourceString("WordMessage22"), false, _TransLocalisation.GetResourceString("WordMessage23"), this._FaceIDTranslateDocument);
                this._MnuBtnTranslateDocumentTag = this._MnuBtnTranslateDocument.Tag;
                this._PopDictionary = _TransWord._AddCommandBarWordPopup(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage24"), _TransLocalisation.GetResourceString("WordMessage25"));
                // Some tags are built as "Menu" plus a resource string; FindControl searches the
                // whole bar including submenus and returns the first match, so each tag has to
                // differ from every other tag on the bar.
                this._MnuBtnAddTextToDictionary = _TransWord._AddCommandBarWordButton(_PopDictionary, _TransLocalisation.GetResourceString("WordMessage26"), true, ("Menu" + _TransLocalisation.GetResourceString("WordMessage5")), this._FaceIDAddSelTxtToDict);
                this._MnuBtnAddTextToDictionaryTag = this._MnuBtnAddTextToDictionary.Tag;
                this._PopTools = _TransWord._AddCommandBarWordPopup(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage34"), _TransLocalisation.GetResourceString("WordMessage35"));
                this._MnuBtnLoadFromCustomDictionary = _TransWord._AddCommandBarWordButton(_PopTools, _TransLocalisation.GetResourceString("WordMessage36"), true, ("Menu" + _TransLocalisation.GetResourceString("WordMessage37")), this._FaceIDCustomDictionary);
                this._MnuBtnLoadFromCustomDictionaryTag = this._MnuBtnLoadFromCustomDictionary.Tag;
                this._MnuBtnDetectLanguage = _TransWord._AddCommandBarWordButton(_PopTools, _TransLocalisation.GetResourceString("WordMessage38"), true, ("Menu" + _TransLocalisation.GetResourceString("WordMessage39")), this._FaceIDDetectLanguage);
                this._MnuBtnDetectLanguageTag = this._MnuBtnDetectLanguage.Tag;
                this._MnuBtnProperties = _TransWord._AddCommandBarWordButton(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage40"), true, _TransLocalisation.GetResourceString("WordMessage41"), this._FaceIDProperty);
                this._MnuBtnPropertiesTag = this._MnuBtnProperties.Tag;
                this._PopViewToolBar = _TransWord._AddCommandBarWordPopup(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage42"), _TransLocalisation.GetResourceString("WordMessage43"));
                // The view-toolbar toggles get FaceId 0; _AddCommandBarWord later sets their
                // pressed state from the profile.
                this._MnuBtnEnableCustomDictionary = _TransWord._AddCommandBarWordButton(_PopViewToolBar, _TransLocalisation.GetResourceString("WordMessage36A"), false, _TransLocalisation.GetResourceString("WordMessage44"), 0);
                this._MnuBtnEnableCustomDictionaryTag = this._MnuBtnEnableCustomDictionary.Tag;
                this._MnuBtnEnableDetectLanguage = _TransWord._AddCommandBarWordButton(_PopViewToolBar, _TransLocalisation.GetResourceString("WordMessage46"), false, _TransLocalisation.GetResourceString("WordMessage45"), 0);
                this._MnuBtnEnableDetectLanguageTag = this._MnuBtnEnableDetectLanguage.Tag;
                this._MnuBtnHelp = _TransWord._AddCommandBarWordButton(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage47"), true, _TransLocalisation.GetResourceString("WordMessage48"), this._FaceIDHelp);
                this._MnuBtnHelpTag = this._MnuBtnHelp.Tag;
                this._BtnAbout = _TransWord._AddCommandBarWordButton(_lMenuItem, _TransLocalisation.GetResourceString("WordMessage49"), true, _TransLocalisation.GetResourceString("WordMessage50"), this._FaceIDAbout);
                this._BtnAboutTag = this._BtnAbout.Tag;
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        private void _AddMenuOutlook()
        {
            try
            {
                
                object misValue = System.Reflection.Missing.Value;
                _MessageComposerMenuBar = _ObjWordApplication.CommandBars["Menu Bar"];
                // The popup is inserted before the current last control: with 10 controls it
                // becomes the tenth and the old last one moves to eleventh. Controls here are
                // added with Temporary true.
                int menuBarControlsCount = _MessageComposerMenuBar.Controls.Count;

                this._OutlookTalnoliaMenu = (Microsoft.Office.Core.CommandBarPopup)
                                                this._MessageComposerMenuBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, 
                                                    misValue, misValue, menuBarControlsCount, true);

                this._OutlookTalnoliaMenu.Caption = this._TransLocalisation.GetResourceString("CBP_TALNOLIA_CAPTION");
                // _Doc_Activate finds this menu by this fixed tag.
                this._OutlookTalnoliaMenu.Tag = "MESSAGECOMPOSER_MENUBAR_CBP_TALNOLIA_TAG";
                // Starts hidden; _Doc_Activate only hides it for Word-launched windows.
                this._OutlookTalnoliaMenu.Visible = false;

                //***************************************
                this._SetLanguageForRecipientComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._SetLanguageForRecipientComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_CAPTION");
                this._SetLanguageForRecipientComposerMenuBarCommandBarButton.Tag = "CBB_SETLANGUAGEFORRECIPIENT_TAG";
                this._SetLanguageForRecipientComposerMenuBarCommandBarButton.FaceId = this._FaceIDSetLanguageForRecipient;
                this._SetLanguageForRecipientComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
                this._SetLanguageForRecipientComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //***************************************
                this._TranslateComposerMenuBarCommandBarButton = 
                    (Microsoft.Office.Core.CommandBarButton)_OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._TranslateComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_TRANSLATE_CAPTION");
                this._TranslateComposerMenuBarCommandBarButton.Tag = "CBB_TRANSLATE_TAG";
                this._TranslateComposerMenuBarCommandBarButton.FaceId = this._FaceIDTranslateDocument;
                this._TranslateComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
                this._TranslateComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //*********************************
                this._DictionaryComposerMenuBarCommandBarPopup = (Microsoft.Office.Core.CommandBarPopup)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup,
                                                                    misValue, misValue, misValue, true);
                
                this._DictionaryComposerMenuBarCommandBarPopup.Caption = this._TransLocalisation.GetResourceString("CBB_DICTIONARY_CAPTION");
                this._DictionaryComposerMenuBarCommandBarPopup.Tag = "CBB_DICTIONARY_TAG";
                this._DictionaryComposerMenuBarCommandBarPopup.BeginGroup = true;

                //**************************
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_DictionaryComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);
                
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_CAPTION");
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Tag = "CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.BeginGroup = true;
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.FaceId = this._FaceIDAddSelTxtToDict;
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
                this._AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;



                //******************************
                this._DonotTranslateComposerMenuBarCommandBarPopup = (Microsoft.Office.Core.CommandBarPopup)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup,
                                                                    misValue, misValue, misValue, true);

                this._DonotTranslateComposerMenuBarCommandBarPopup.Tag = "CBP_DONOTTRANSLATE_TAG";
                this._DonotTranslateComposerMenuBarCommandBarPopup.Caption = this._TransLocalisation.GetResourceString("CBP_DONOTTRANSLATE_CAPTION");

                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_CAPTION");
                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Tag = "CBB_DONOTTRANSLATE_THISINSTANCE_TAG";
                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton.FaceId = this._FaceIDDNTSelectedText;
                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
                this._DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //*********************************

                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_CAPTION");
                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Tag = "CBB_DONOTTRANSLATE_INANYDOCUMENT_TAG";
                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.FaceId = this._FaceIDDNTAnyDocument;
                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
                this._DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //*********************************
                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton = 
                    (Microsoft.Office.Core.CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
                // Same fixed tag as the Outlook toolbar's highlight button, so both are found with
                // one tag.
                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.Tag = "CBB_DNT_HIGLIGHT_ON_TAG";
                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.FaceId = this._FaceIDHighlight;
                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                this._HightLightDntThisInstanceComposerMenuBarCommandBarButton.BeginGroup = true;

                //*********************************
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton = 
                    (Microsoft.Office.Core.CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_DNT_REMOVE_CAPTION");
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.Tag = "CBB_DNT_REMOVE_TAG";
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.FaceId = this._FaceIDRemoveDNT;
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
                // Removal starts disabled, matching highlight mode OFF.
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.Enabled = false;
                this._RemoveDntThisInstanceComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //***********************************
                this._ToolsComposerMenuBarCommandBarPopup = (Microsoft.Office.Core.CommandBarPopup)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup,
                                                                    misValue, misValue, misValue, true);

                this._ToolsComposerMenuBarCommandBarPopup.Caption = this._TransLocalisation.GetResourceString("CBB_TOOLS_CAPTION");
                this._ToolsComposerMenuBarCommandBarPopup.Tag = "CBB_TOOLS_TAG";
                this._ToolsComposerMenuBarCommandBarPopup.BeginGroup = true;


                //*************************
                this._CustomDictionaryComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_ToolsComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._CustomDictionaryComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
                this._CustomDictionaryComposerMenuBarCommandBarButton.Tag = "CBB_CUSTOMDICTIONARY_TAG";
                this._CustomDictionaryComposerMenuBarCommandBarButton.FaceId = this._FaceIDCustomDictionary;
                this._CustomDictionaryComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                this._CustomDictionaryComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //*************************
                this._PropertiesComposerMenuBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._PropertiesComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_PROPERTIES_CAPTION");
                this._PropertiesComposerMenuBarCommandBarButton.Tag = "CBB_PROPERTIES_TAG";
                this._PropertiesComposerMenuBarCommandBarButton.FaceId = this._FaceIDProperty;
                this._PropertiesComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
                this._PropertiesComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
                
                //***************************

                this._ViewToolBarComposerMenuBarCommandBarPopup = (Microsoft.Office.Core.CommandBarPopup)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup,
                                                                    misValue, misValue, misValue, true);

                this._ViewToolBarComposerMenuBarCommandBarPopup.Caption = this._TransLocalisation.GetResourceString("CBP_VIEWTOOLBAR_CAPTION");
                this._ViewToolBarComposerMenuBarCommandBarPopup.Tag = "CBP_VIEWTOOLBAR_TAG";

                //**************************
                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton =
                    (Microsoft.Office.Core.CommandBarButton)_ViewToolBarComposerMenuBarCommandBarPopup.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Tag = "CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG";
                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                // The custom dictionary toggle starts pressed.
                this._CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.State = Microsoft.Office.Core.MsoButtonState.msoButtonDown;

                //********************************
                this._HelpComposerMenuBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._HelpComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_HELP_CAPTION");
                this._HelpComposerMenuBarCommandBarButton.Tag = "CBB_HELP_TAG";
                this._HelpComposerMenuBarCommandBarButton.BeginGroup = true;
                this._HelpComposerMenuBarCommandBarButton.FaceId = this._FaceIDHelp;
                this._HelpComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
                this._HelpComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

                //***************************
                this._GettingStartedContactMenuCommandBarButton
                    = (Microsoft.Office.Core.CommandBarButton)
                        _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._GettingStartedContactMenuCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_GETTING_STARTED_CAPTION");
                this._GettingStartedContactMenuCommandBarButton.Tag = "CBB_GETTING_STARTED_TAG";
                this._GettingStartedContactMenuCommandBarButton.BeginGroup = true;
                this._GettingStartedContactMenuCommandBarButton.FaceId = this._FaceIDGettingStarted;
                this._GettingStartedContactMenuCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_GETTING_STARTED_TOOLTIP");
                this._GettingStartedContactMenuCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;


                //*************************

                this._AboutTalnoliaComposerMenuBarCommandBarButton = (Microsoft.Office.Core.CommandBarButton)
                                                                    _OutlookTalnoliaMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, misValue, misValue, misValue, true);

                this._AboutTalnoliaComposerMenuBarCommandBarButton.Caption = this._TransLocalisation.GetResourceString("CBB_ABOUT_CAPTION");
                this._AboutTalnoliaComposerMenuBarCommandBarButton.Tag = "CBB_ABOUT_TAG";
                this._AboutTalnoliaComposerMenuBarCommandBarButton.BeginGroup = true;
                this._AboutTalnoliaComposerMenuBarCommandBarButton.FaceId = this._FaceIDAbout;
                this._AboutTalnoliaComposerMenuBarCommandBarButton.TooltipText = this._TransLocalisation.GetResourceString("CBB_ABOUT_TOOLTIP");
                this._AboutTalnoliaComposerMenuBarCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
            }
            catch (Exception exception)
            {
                _DisplayError(exception.Message);
            }
        }

        /// <summary>
        /// Returns true, after a warning, when the mail editor preference has one of two listed
        /// values; true tells the caller to stop.
        /// </summary>
        private bool WordEditor_HTML_RichText_PlaneText()
        {
            int _WordEditorStatus = 0;
            string _OutlookVersion = "9";
            _OutlookVersion = GetOutlookVersion();
            // Only version strings "9", "10", "11" or an empty one, taken as "9", are checked; any
            // other version gives false without reading the preference.
            if (_OutlookVersion == "11" || _OutlookVersion == "10" || _OutlookVersion == "9" || _OutlookVersion == "")
            {
                if (_OutlookVersion == "")
                {
                    _OutlookVersion = "9";
                }
                string _Count = GetOLEditor(_OutlookVersion);
                if (_Count != "")
                {
                    // An empty preference counts as 0, which matches neither value.
                    _WordEditorStatus = System.Convert.ToInt32(_Count);
                }
                if ((_WordEditorStatus == 196609) || (_WordEditorStatus == 65537))
                {
                    System.Windows.Forms.MessageBox.Show("This message is in a format which does not currently support DNT mark-up. If you wish to mark text as DNT please change to HTML format, alternatively please add the text to your dictionary as a DNT term using the Talnolia Dictionary Manager", _TransLocalisation.GetResourceString("WordMessage59"));
                    return true;
                }
                return false;
            }
            return false;
        }

        private string GetOLEditor(string strOLVer)
        {
            string strVersion = "";
            // Maps "9", "10" and "11" to the Office registry version folder; other strings leave
            // it empty.
            switch (strOLVer)
            {
                case "9":
                    strVersion = "9.0";
                    break;
                case "10":
                    strVersion = "10.0";
                    break;
                case "11":
                    strVersion = "11.0";
                    break;
            }
            // Reads EditorPreference under HKCU
            // Software\Microsoft\Office\<version>\Outlook\Options\Mail; a missing key or value
            // throws to the caller.
            RegistryKey LocalMachine = Registry.CurrentUser.OpenSubKey("Software", true);
            string keyE1 = "Microsoft\\Office\\" + strVersion + "\\Outlook\\Options\\Mail";
            RegistryKey key1 = LocalMachine.OpenSubKey(keyE1, true);
            return key1.GetValue("EditorPreference").ToString();

        }

        private string GetOutlookVersion()
        {
            // Takes the version from the folder in the App Paths entry: for "C:\Program
            // Files\Microsoft Office\OFFICE11\" the second-to-last part is "OFFICE11", and
            // dropping six characters leaves "11". This relies on the trailing backslash, and a
            // part shorter than six characters throws.
            RegistryKey LocalMachine = Registry.LocalMachine.OpenSubKey("Software");
            RegistryKey key1 = LocalMachine.OpenSubKey("Microsoft\\Windows\\CurrentVersion\\App Paths\\OUTLOOK.EXE");
            string pathName = key1.GetValue("Path").ToString();
            string[] Paths = pathName.Split(new char[] { '\\' });
            string strPath = "";
            if (Paths.GetLength(0) > 0)
            {
                string s = Paths[Paths.GetUpperBound(0) - 1];
                strPath = s.Remove(0, 6);
            }
            return strPath;
        }
        //********************************************************
        private void _UpdateDictionary(eDictionary pDictionaryMode)
        {
            try
            {
                // The trimmed selection is the text compared with existing marks.
                string _SearchText = _ObjWordApplication.Selection.Text.Trim();
                if (_ObjWordApplication.Selection.Start.Equals(_ObjWordApplication.Selection.End))
                {
                    System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage74"),
                                                        _TransLocalisation.GetResourceString("WordMessage59"));
                }
                else if (!_CheckIfMarkedAsDNT(this._ActiveDocument))
                {
                    bool _PromptForExistingBookMarkAlso = false;
                    bool _USDBookMarkWarning = false;
                    bool _IsDeleteBookmark = false;

                    // A copy is walked, so that the deletions skip none.
                    foreach (Word.Bookmark _ObjLocalBookMark in _ActiveDocument.Bookmarks.Cast<Word.Bookmark>().ToList())
                    {
                        // Matches do-not-translate bookmarks whose text equals the trimmed
                        // selection exactly and case-sensitively; a bookmark whose text ends with
                        // a space does not match.
                        if (_ObjLocalBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE) &&
                            _ObjLocalBookMark.Range.Text.Equals(_SearchText))
                        {
                            // The user is asked once, at the first match. Yes deletes that mark
                            // and every later match; No keeps them all and blocks the dictionary
                            // update. With three matches and Yes, one prompt removes all three.
                            if (!_USDBookMarkWarning)
                            {
                                if (System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage78"),
                                        _TransLocalisation.GetResourceString("WordMessage59"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    _TransWord._DeleteBookmark(_ObjLocalBookMark.Name, _ActiveDocument);
                                    _PromptForExistingBookMarkAlso = false;
                                    _IsDeleteBookmark = true;
                                }
                                else
                                {
                                    _PromptForExistingBookMarkAlso = true;
                                }
                                _USDBookMarkWarning = true;
                            }
                            else
                            {
                                if (_IsDeleteBookmark)
                                {
                                    _TransWord._DeleteBookmark(_ObjLocalBookMark.Name, _ActiveDocument);
                                }
                            }
                        }
                    }

                    // The dictionary is updated unless the user kept the existing marks, and only
                    // for MSD mode.
                    if (!_PromptForExistingBookMarkAlso && pDictionaryMode == eDictionary.MSD)
                    {
                        _UpdateMSD(_ActiveDocument);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _LoadMSD(Word.Document _pDocument)
        {
            try
            {
                string _DictionaryXML = _TransWord._GetvariableValue(_TransConstants.CONST_MSD_DICTIONARY, _pDocument);
                if (_DictionaryXML.Equals("0"))
                {
                    _DictionaryXML = "";
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _UpdateMSD(Word.Document _pDocument)
        {
            try
            {
                System.IO.Stream fs = new System.IO.MemoryStream();
                fs.Position = 0;
                System.Xml.XmlDocument DictionaryDocument = new System.Xml.XmlDocument();
                DictionaryDocument.Load(fs);

                _TransWord._SetVariable(_TransConstants.CONST_MSD_DICTIONARY, DictionaryDocument.InnerXml.ToString(), _pDocument);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void _DisplaySaveDocument(eTranslation pTranslationMode)
        {
            try
            {
                // Document mode asks with WordMessage61, other modes with WordMessage83, both
                // Yes/No/Cancel; only Yes saves, and No or Cancel change nothing.
                System.Windows.Forms.DialogResult _userResult = System.Windows.Forms.DialogResult.None;
                if (pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
                {
                    _userResult = System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),
                                                                        _TransLocalisation.GetResourceString("WordMessage62"), System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                                                                        System.Windows.Forms.MessageBoxIcon.Question);
                }
                else
                {
                    _userResult = System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage83"),
                                                                        _TransLocalisation.GetResourceString("WordMessage62"), System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                                                                        System.Windows.Forms.MessageBoxIcon.Question);
                }

                if (_userResult == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        this._ActiveDocument.Save();
                    }
                    catch (Exception ex)
                    {
                        // A save error whose message is "command failed" in any case is not shown;
                        // other errors go to _DisplayError.
                        if (!ex.Message.ToLower().Equals("command failed"))
                        {
                            _DisplayError(ex.Message);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
