namespace Talnolia.TransClient.AddIn.Word
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Linq;
	using System.IO;
	using System.Windows.Forms;
	using Extensibility; 
	using Microsoft.Office;
	using Microsoft.Office.Core;
	using Microsoft.Win32;
	using Microsoft.Office.Interop.Word;
	using Talnolia.Common;
	using Talnolia.TransClient.Common;
	using Talnolia.TransClient.TDM;
	using System.Runtime.InteropServices;
	using Talnolia.TransClient.Activation;

	#region Read me for Add-in installation and setup information.
	// When run, the Add-in wizard prepared the registry for the Add-in.
	// At a later time, if the Add-in becomes unavailable for reasons such as:
	//   1) You moved this project to a computer other than which is was originally created on.
	//   2) You chose 'Yes' when presented with a message asking if you wish to remove the Add-in.
	//   3) Registry corruption.
	// you will need to re-register the Add-in by building the SetupTransClientWord project,
	//  right click the project in the Solution Explorer, then choose install.
	#endregion
	
	/// <summary>
	///   The object for implementing an Add-in.
	///   The public class must be named "Connect".
	/// </summary>
	[GuidAttribute("A1A8D418-E416-42C7-A7DF-84D724670A1B"), ProgId("Talnolia.TransClient.AddIn.Word.Connect")]
	public partial class Connect : Object, Extensibility.IDTExtensibility2
	{		
		private const int _CONST_MAXSIZE_OF_DOCUMENTS = 8;
		/// <summary>
		/// Passed to _UpdateDictionary to choose the dictionary mode; MSD is numbered from 1, so
		/// USD is 2.
		/// </summary>
		private enum eDictionary
		{
			MSD = 1,
			USD

		}
		/// <summary>
		/// Chooses the request that _DisplayTranslationDialog builds: TRANSLATE_TEXT submits the
		/// selection through _TranslateText, TRANSLATE_DOCUMENT submits the whole saved file as
		/// request type 5, and TRANSLATION_CHECK submits request type 6 and records a "C-" job for
		/// the watcher.
		/// </summary>
		private enum eTranslation
		{
			TRANSLATE_TEXT = 1,
			TRANSLATE_DOCUMENT,
			TRANSLATION_CHECK

		}
		/// <summary>
		/// These values are cast straight to CTDMCommon.SourceApp when a draft is created, so their
		/// numbers must stay equal to the members of that enum.
		/// </summary>
		public enum SourceApp
		{
			MSWord = 1,
			MSOutlook = 2
		}
 
		/// <summary>
        /// Implements the constructor for the Add-in object.
        /// Please do not place your startup code in the construct
        /// </summary>
		public  Connect()
		{
			
			// The three flags start false. They later decide whether the job list is saved on
			// disconnect, whether window activation reloads document settings, and whether the
			// Word or Outlook toolbar is looked up by name.
			RegisteredUser=false;
			OutlookCommandBars=false;
			WordCommandBars=false;
			
			
		}
		//This is the shared instance of the word application

		/// <summary>
		/// This is the shared instance of the word application.
		/// </summary>
		public	 	Microsoft.Office.Interop.Word.Application WordApplication;//This is the only shared instance of the word application
		
		/// <summary>
		/// This is the shared instance of the add in within which you can access the contents of the add in.
		/// </summary>
		private		object AddinInstance;//This is the shared instance of the add in within which you can access the contents of the add in.


		/// <summary>
		/// Object defining the original template you are using.
		/// </summary>
		private	 	Microsoft.Office.Interop.Word.Template DefaultTemplate;
		
		/// <summary>
		/// Boolean defining the template save state.
		/// </summary>
		private		bool DefaultTemplateStatus;

			
		/// <summary>
		/// Object defining our addin template.
		/// </summary>
		private	 	Microsoft.Office.Interop.Word.AddIn TemplateAddin;//Object defining our addin template.
			

		/// <summary>
		/// Object defining our new Talnolia template.
		/// </summary>
		private	 	Microsoft.Office.Interop.Word.Template TalnoliaTemplate;//Object defining our new Talnolia template.
			

		/// <summary>
		/// Boolean defining existance our new Talnolia template.
		/// </summary>
		private		bool TalnoliaTemplateExists;//Boolean defining existance our new Talnolia template.


		/// <summary>
		/// A shared instance of the dictionary profile.
		/// </summary>
		public 	 CDictionaryProfile objDP;//A shared instance of the dictionary profile.

		/// <summary>
		/// A Shared instance of the CDictionary DNT object.
		/// </summary>
		private 	 CDictionaryDNT objDNT;//A Shared instance of the CDictionary DNT object.


		/// <summary>
		/// A shared instance of the CDictionary Drafts oject.
		/// </summary>
		private 	 CDictionaryDrafts objDraft;//A shared instance of the CDictionary Drafts oject.

		/// <summary>
		/// Holds the submitted jobs, each with a bookmark name, a job file name and a document
		/// name. Incomplete jobs are matched against returned files, an entry is removed once its
		/// result has been shown, and SaveHash persists the list on disconnect for registered
		/// users.
		/// </summary>
		private SelectedTextJobs _SelectedTextJob;//SelectedTextJobs class object
		
		/// <summary>
		/// Description for _lProcess.
		/// </summary>
		private	System.Diagnostics.Process _lProcess;

		/// <summary>
		/// Description for _TransWord.
		/// </summary>
		private TalnoliaWord _TransWord;

		
		/// <summary>
		/// This is as shared variable to keep track of weather the help is already running or not.
		/// </summary>
		private bool _IsHelpRunning;	//Help file Trigger
		
		/// <summary>
		/// Retrieve the active document.
		/// </summary>
		private Microsoft.Office.Interop.Word.Document _ActiveDocument;
		
		/// <summary>
		/// Description for _FileWatcher.
		/// </summary>
		private System.IO.FileSystemWatcher _FileWatcher= new System.IO.FileSystemWatcher();
		
		/// <summary>
		/// Set to the active document's name each time _EnableOrDisableToolbars runs while Word
		/// bars exist.
		/// </summary>
		private string _CurrentWorkingFile="";
		
		
		/// <summary>
		///  Description for _TransWebService.
		/// </summary>
		private Talnolia.TransClient.AddIn.Word.TalnoliaWS.CTransWebService _TransWebService;
		
		
		/// <summary>
		/// Description for _ObjUserClass.
		/// </summary>
		private CTransClientUser _ObjUserClass;	//Talnolia User Class Object
		
		/// <summary>
		///  Description for _TransLanguage
		/// </summary>
		private CTransLanguagePair _TransLanguage;	//Talnolia FindLanguageKeyValpair Object
		private CTransConstants _TransConstants;	//Talnolia Constants Class Object
		/// <summary>
		/// Used by _GetError to test a returned file for an error payload before it is unpacked.
		/// </summary>
		private Talnolia.Common.CTransXMLPacker _Packer;	//XmlPacker object
		private CTransLocalization _TransLocalisation;	//Localisation Object
		/// <summary>
		/// Refreshed from the registry's install directory before each returned file is handled.
		/// </summary>
		private string _DirectoryName;		// Directory Name for file creation
		/// <summary>
		/// Folder where returned .xml files arrive and where the copy of a selected text is saved
		/// before submission; each job's file name is joined to it with a backslash.
		/// </summary>
		private string _ResponseFilePath;	//Response file Path
		/// <summary>
		/// Folder that requests are submitted to; a decrypted translation is written here as the
		/// job name plus ".doc" and deleted after it has been shown.
		/// </summary>
		private string _RequestFilePath;	//Request File Path
		/// <summary>
		/// Key for the per-user FilesToDelete registry value; it is also copied back into the user
		/// object after the Properties dialog closes.
		/// </summary>
		private string _UserEMailAddress;	//Eamil Address of the Talnolia User
		/// <summary>
		/// Filled by _GetDocumentSpecificProperties from the active document's variables. While it
		/// is still null, _BtnDNTInAnyDocument_Click loads the settings first; otherwise the values
		/// from the document loaded last are reused.
		/// </summary>
		private string _DocumentSpecificSourceLanguage;		//Document Specific Source Language
		private string _DocumentSpecificTargetLanguage;		//Document Specific Target Language
		/// <summary>
		/// Parsed from a document variable and counts as true only when its text equals "true" in
		/// any case.
		/// </summary>
		private bool _DocumentSpecificFormality;		//Document Formality
		private string	_DocumentSpecificDictionaryProfile;	//Document Specific Dictionary Profile
		private bool _DocumentSpecificMultiModeTranslation;	//Document MultiModeTranslation
		
		/// <summary>
		/// When false, OnDisconnection does not save the job list and WindowActivate does not
		/// reload document settings, the highlight state or the enabled state of the bars.
		/// </summary>
		private bool RegisteredUser;		//Is the user a registred Talnolia User
		/// <summary>
		/// Only when true is the Outlook-side toolbar looked up by name and its buttons updated by
		/// the highlight methods.
		/// </summary>
		private bool OutlookCommandBars;	//Is Outlook present
		/// <summary>
		/// Only when true is the Word-side toolbar looked up by name and the toolbar and menu
		/// buttons enabled, disabled or relabelled.
		/// </summary>
		private bool WordCommandBars;		//Is Word Present
		/// <summary>
		///  Description for TalnoliaWordMenu.
		/// </summary>
		private CommandBarPopup TalnoliaWordMenu;		//A Command Bar Popup Object TalnoliaWordMenu
		private CommandBarPopup TalnoliaWordDummyMenu;	// Extra Object needed to CBB to position the Talnolia Menu Correctly
		private CommandBarPopup _PopDoNotTranslate;			//CBB DoNotTranslate
		private CommandBarButton _MnuBtnDNTThisInstance;	//CBB DNTThisInstance
		/// <summary>
		/// Each tag field is copied from the control just after it is created and is later passed
		/// to FindControl to reach the same button again, so these strings stay null until the menu
		/// or toolbar has been built.
		/// </summary>
		private string _MnuBtnDNTThisInstanceTag;			// Tag DNTThisIntance
		private CommandBarButton _MnuBtnDNTInAnyDocument;	//CBB DNTANLDocument
		private string _MnuBtnDNTInAnyDocumentTag;			// Tag DNTThisIntance
		private CommandBarButton _MnuBtnHightlight;			//CBB DNT Highlight On Off
		private string _MnuBtnHightlightTag;				//Tag DNT Highlight
		private CommandBarButton _MnuBtnRemove;				// CBB DNT Remove On Off
		private string _MnuBtnRemoveTag;					// Tag DNT Remove
		private CommandBarPopup _PopTranslate;				//CBB Translate
		private CommandBarButton _MnuBtnTranslateText;		//CBB Translate Text Menu
		private string _MnuBtnTranslateTextTag;				// Tag Translate Text Menu
		private CommandBarButton _MnuBtnTranslateDocument;	//CBB Translate Document
		private	string _MnuBtnTranslateDocumentTag;			// Tag Translate Document Menu
		private CommandBarPopup _PopDictionary;				//CBB Dictionary
		private CommandBarButton _MnuBtnAddTextToDictionary;//CBB Selected text to Dictionary
		private string _MnuBtnAddTextToDictionaryTag;		// Add selected Text to Dictionary
		private CommandBarPopup _PopTools;					//CBB Tools
		private CommandBarButton _MnuBtnLoadFromCustomDictionary; //CBB LoadFromCustomDictionary
		private string _MnuBtnLoadFromCustomDictionaryTag;		// TageLoadFromCustomDictionary
		private CommandBarButton _MnuBtnDetectLanguage;			//CBB DetectLanguage
		private string _MnuBtnDetectLanguageTag;				// Tag Detect Language
		private CommandBarButton _MnuBtnProperties;				//CBB Properties
		private string _MnuBtnPropertiesTag;					// Tag Property
		private CommandBarPopup _PopViewToolBar;				//CBB ViewToolbar
		private CommandBarButton _MnuBtnEnableDetectLanguage;	//CBB EnableDetectLanguage
		private string _MnuBtnEnableDetectLanguageTag;			// Tag Enable Detect Language
		private CommandBarButton _MnuBtnEnableCustomDictionary;	//CBB EnableCustomDictionary
		private string _MnuBtnEnableCustomDictionaryTag;		// Tag Enable CustomDictionary
		private CommandBarButton _MnuBtnHelp;					//CBB Help (menu)
		private string _MnuBtnHelpTag;							// Tag Help (Menu)
		private CommandBarButton _MnuBtnAbout;					//CBB About Talnolia
		private string _MnuBtnAboutTag;							// Tag About (Menu)


		/// <summary>
		///  Description for TalnoliaWordToolbar.
		/// </summary>
		private CommandBar TalnoliaWordToolbar;				// The Talnolia Word Toolbar Object
		private CommandBarButton _BtnDNTThisInstance;			//CBB Toolbar DNTThisInstance
		private string _BtnDNTThisInstanceTag;					// Tag DNTThisInstance (Toolbar)
		private CommandBarButton _BtnDNTInAnyDocument;			//CBB Toolbar DNT Any Document
		private string _BtnDNTInAnyDocumentTag;					// Tag DNT Any Document(Toolbar)
		private CommandBarButton _BtnHightlight;				//CBB DNT Highlight On Off (ToolBar)
		private string _BtnHightlightTag;						// Tag DNT Highlight (ToolBar)
		private CommandBarButton _BtnRemove;					//CBB Remove DNT (ToolBar)
		private string _BtnRemoveTag;							// Tag Remove DNT (ToolBar)
		private CommandBarButton _BtnTranslateText;				//CBB Translate Text (ToolBar)
		private string _BtnTranslateTextTag;					// Tag Translate Text (ToolBar)
		private CommandBarButton _BtnTranslateDocument;			//CBB Translate Document (ToolBar)
		private string _BtnTranslateDocumentTag;				// Tag Translate Document (ToolBar)
		private CommandBarButton _BtnAddTextToDictionary;		//CBB AddTextToDictionary (ToolBar)
		private string _BtnAddTextToDictionaryTag;				// Tag Add Selected Text to Dictionary (ToolBar)
		private CommandBarButton _BtnLoadFromCustomDictionary;	//CBB LoadFromCustomDictionary (ToolBar)
		private string _BtnLoadFromCustomDictionaryTag;			//Tag LoadFromCustomDictionary(Toolbar)
		private CommandBarButton _BtnDetectLanguage;			//CBB DetectLanguage (Toolbar)
		private string _BtnDetectLanguageTag;					// Tag Detect Lanauage (Toolbar)
		private CommandBarButton _BtnProperties;				//CBB Properties (ToolBar)
		private string _BtnPropertiesTag;						//Tag Propety (ToolBar)
		private CommandBarButton _BtnHelp;						//CBB Help(ToolBar)
		private string _BtnHelpTag;								// Tag Help	(ToolBar)

		/// <summary>
		/// Description for TalnoliaOutlookMenu.
		/// </summary>
		private CommandBarPopup TalnoliaOutlookMenu;			// Talnolia Outlook Menu
		
		/// <summary>
		/// Description for TalnoliaOutlookDummyMenu.
		/// </summary>
		private CommandBarPopup TalnoliaOutlookDummyMenu;	//Object used for positioning Menu
		
		/// <summary>
		/// Description for _DonotTranslateComposerMenuBarCommandBarPopup.
		/// </summary>
		private CommandBarPopup _DonotTranslateComposerMenuBarCommandBarPopup;

		/// <summary>
		/// Outlook Demo Text : Set Language For Recipient
		/// </summary>
		private CommandBarButton _SetLanguageForRecipientComposerMenuBarCommandBarButton;

		/// <summary>
		/// Outlook Demo Text : Translate
		/// </summary>
		private CommandBarButton _TranslateComposerMenuBarCommandBarButton;

		/// <summary>
		/// Outlook Demo Text : Dictionary
		/// </summary>
		private CommandBarPopup _DictionaryComposerMenuBarCommandBarPopup;

		/// <summary>
		/// Outlook Demo Text : Tools
		/// </summary>
		private CommandBarPopup _ToolsComposerMenuBarCommandBarPopup;
	
		/// <summary>
		/// Outlook Demo Text : ViewToolBar
		/// </summary>
		private CommandBarPopup _ViewToolBarComposerMenuBarCommandBarPopup;
		
		/// <summary>
		/// Outlook Demo Text : Help/ Getting Started With Talnolia
		/// </summary>
		private CommandBarButton _GettingStartedContactMenuCommandBarButton;
		private CommandBarButton _DonotTranslateThisInstanceComposerMenuBarCommandBarButton;
		private CommandBarButton _DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton;
		private CommandBarButton _HightLightDntThisInstanceComposerMenuBarCommandBarButton;
		private CommandBarButton _RemoveDntThisInstanceComposerMenuBarCommandBarButton;
		private CommandBarButton _AddSelectedTextToDictionaryComposerMenuBarCommandBarButton;
		private CommandBarButton _CustomDictionaryComposerMenuBarCommandBarButton;
		private CommandBarButton _CustomDictionaryViewToolBarComposerMenuBarCommandBarButton;
		private CommandBarButton _PropertiesComposerMenuBarCommandBarButton;
		private CommandBarButton _HelpComposerMenuBarCommandBarButton;
		private CommandBarButton _AboutTalnoliaComposerMenuBarCommandBarButton;
		private CommandBar TalnoliaOutlookToolbar;
		private	CommandBarButton _DonotTranslateThisInstanceComposerToolBarCommandBarButton;
		private CommandBarButton _DonotTranslateInAnyDocumentComposerToolBarCommandBarButton;
		private CommandBarButton _HightLightDntThisInstanceComposerToolBarCommandBarButton;
		private CommandBarButton _RemoveDntThisInstanceComposerToolBarCommandBarButton;
		private CommandBarButton _TranslateComposerToolBarCommandBarButton;
		private CommandBarButton _SetLanguageForRecipientComposerToolBarCommandBarButton;
		private CommandBarButton _AddSelectedTextToDictionaryComposerToolBarCommandBarButton;
		private CommandBarButton _CustomDictionaryComposerToolBarCommandBarButton;
		private CommandBarButton _PropertiesComposerToolBarCommandBarButton;
		private CommandBarButton _HelpComposerToolBarCommandBarButton;

		/// <summary>
		/// Name of the document variable whose value "true" marks a document as already translated;
		/// such a document has its translate and do-not-translate actions blocked or disabled.
		/// </summary>
		private string CONST_TRANSLATED_FLAG = "Trans_Translated";

		/// <summary>
		/// Built-in Office icon numbers for the buttons. The highlight and de-highlight icons also
		/// carry state, because _EnableOrDisableToolbars reads the menu toggle's FaceId to decide
		/// whether highlighting is on.
		/// </summary>
		private int _FaceIDDNTSelectedText = 534;
		private int _FaceIDHighlight = 240;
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
		/// <summary>
		/// Each flag lets its Create...Class method build the dictionary object only once. If the
		/// constructor throws, the flag stays false and the next call tries again.
		/// </summary>
		private bool _DraftsCreated = false;	//Description for _DraftsCreated.
		private bool _DPCreated=false;	//Description for _DPCreated.
		private bool _DNTCreated=false;	//Description for _DNTCreated.
		/// <summary>
		/// Per-user registry store, used for the mail-editor warning mode and for the FilesToDelete
		/// list.
		/// </summary>
		private CTransUserRegistry _TransReg=null;	//Description for _TransReg.
		/// <summary>
		/// Implements the OnConnection method of the IDTExtensibility2 interface.
		/// Receives notification that the Add-in is being loaded.
		/// </summary>
		/// <param term='application'>
		///   The maser instance of the Word andapplication object.
		/// </param>
		/// <param term='connectMode'>
		///   Describes how the Add-in is being loaded.
		/// </param>
		/// <param term='addInInst'>
		///   The instance for the Add-in.
		/// </param>
		/// <param term='custom'>
		///   Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
		{
			CTransTrace.WriteLine(this,"Function entry");
			// Any failure here is logged and not rethrown, so the host goes on loading the add-in.
			try
			{
				// Both references are kept for the add-in's lifetime; every handler reaches Word
				// through WordApplication.
				AddinInstance = addInInst;
				WordApplication = (Microsoft.Office.Interop.Word.Application)application;
			
				// When Word loads the add-in at startup, the host raises OnStartupComplete itself.
				// For any other connect mode it does not, so the call is made here to run the same
				// setup.
				if(connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
				{
					OnStartupComplete(ref custom);
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
			CTransTrace.WriteLine(this,"Function exit");
		}
		
		
		/// <summary>
		/// Implements the OnDisconnection method of the IDTExtensibility2 interface.
		/// Receives notification that the Add-in is being unloaded.
		/// </summary>
		/// <param term='disconnectMode'>
		///   Describes how the Add-in is being unloaded.
		/// </param>
		/// <param term='custom'>
		///   Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{
			CTransTrace.WriteLine(this,"Function entry");
			try
			{
				// When Word itself is shutting down, the host calls OnBeginShutdown on its own.
				// For any other unload it does not, so it is called here to take the menus and
				// toolbars away.
				if(disconnectMode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
				{
					OnBeginShutdown(ref custom);
				}
				// The watcher is stopped before anything else, so no returned-file event runs
				// while the add-in is being unloaded.
				_FileWatcher.EnableRaisingEvents = false;

				// Ends a help viewer started by _BtnHelp_Click if it is still running.
				if((_lProcess!=null) && (!_lProcess.HasExited))
				{
					_lProcess.Kill();
					_lProcess.Close();
				}
				// The job list is written out only for registered users; for others
				// _SelectedTextJob is not touched here.
				if(RegisteredUser)
				{
					_SelectedTextJob.SaveHash();
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
			CTransTrace.WriteLine(this,"Function exit");
		}
		
		
		/// <summary>
		/// Description for OnBeginShutdown.
		/// </summary>
	
		public void OnBeginShutdown(ref System.Array custom)
		{
			CTransTrace.WriteLine(this,"Function entry");
			// Customization is pointed at the add-in template before any control is removed, so
			// the deletions below change that template and not the user's default one; the context
			// is pointed back to DefaultTemplate at the end.
			object missing = System.Type.Missing;

			((Microsoft.Office.Interop.Word._Application)WordApplication).CustomizationContext=TalnoliaTemplate;

			// Remove add-in Menubar
			RemoveWordMenuToolbarEvents();
			RemoveOutlookMenuToolbarEvents();
			
			// The toolbars are deleted outright and their fields cleared, so a later start creates
			// new ones.
			if(TalnoliaWordToolbar!=null)
			{
				TalnoliaWordToolbar.Delete();
				TalnoliaWordToolbar=null;
			}
			if(TalnoliaOutlookToolbar!=null)
			{
				TalnoliaOutlookToolbar.Delete();
				TalnoliaOutlookToolbar=null;
			}			
		
			
			// The popups are found again on the menu bar by tag (FindControl's third argument) and
			// not through the fields. Four tags are tried, including the two dummy menus used for
			// positioning, and each control found is deleted for good (Delete(false), not
			// temporary) and its COM reference released.
			if(TalnoliaWordMenu!=null || TalnoliaOutlookMenu!=null)
			{
				CommandBar cb = ((Microsoft.Office.Core._CommandBars)((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars)["Menu Bar"];

				if (cb.Name == "Menu Bar")
				{
					
					CommandBarControl cm;
					cm = cb.FindControl(missing,missing,"Talnolia Word Menu",missing,missing);
					if (cm != null)
					{
						cm.Delete(false);
						Marshal.ReleaseComObject(cm);
						cm=null;
					}
					cm = cb.FindControl(missing,missing,"Talnolia Word dummy menu",missing,missing);
					if (cm != null)
					{
						cm.Delete(false);
						Marshal.ReleaseComObject(cm);
						cm=null;
					}
					cm = cb.FindControl(missing,missing,"Talnolia Outlook Menu",missing,missing);
					if (cm != null)
					{
						cm.Delete(false);
						
						Marshal.ReleaseComObject(cm);
						cm=null;

					}
					cm = cb.FindControl(missing,missing,"Talnolia Outlook dummy menu",missing,missing);
					if (cm != null)
					{
						cm.Delete(false);
						Marshal.ReleaseComObject(cm);
						cm=null;
					}
				}
				TalnoliaWordMenu=null;
				TalnoliaOutlookMenu=null;
				
			}
			// Marking the add-in template as saved keeps Word from asking to save it because of
			// the deletions above.
			TalnoliaTemplate.Saved=true;

			TalnoliaTemplate=null;
			// The context goes back to the default template, so customizations made later by the
			// user land there.
			TemplateAddin =null;
			((Microsoft.Office.Interop.Word._Application)WordApplication).CustomizationContext=DefaultTemplate;

			CTransTrace.WriteLine(this,"Function exit");
		}
		
		
		/// <summary>
		/// Description for OnAddInsUpdate.
		/// </summary>
		public void OnAddInsUpdate(ref System.Array custom)
		{
		
		}
		/// <summary>
		/// Creates the drafts object on first use. A failing constructor is only logged and leaves
		/// objDraft as it was, so the caller's next use of objDraft can raise the
		/// NullReferenceException that the button handlers catch.
		/// </summary>
		void CreateDraftClass()
		{	
			try
			{
				if(_DraftsCreated==false)
				{
					objDraft=new Talnolia.TransClient.TDM.CDictionaryDrafts();
					_DraftsCreated=true;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}

		}
		/// <summary>
		/// Creates the dictionary-profile object on first use, with the same once-only flag and
		/// logging as CreateDraftClass.
		/// </summary>
		void CreateDPClass()
		{	
			try
			{
				if(_DPCreated==false)
				{
					objDP=new Talnolia.TransClient.TDM.CDictionaryProfile();
					_DPCreated=true;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
	
		}
		/// <summary>
		/// Creates the do-not-translate dictionary object on first use; _BtnDNTInAnyDocument_Click
		/// calls it before each new entry.
		/// </summary>
		void CreateDNTClass()
		{	
			try
			{
				if(_DNTCreated==false)
				{
					objDNT=new Talnolia.TransClient.TDM.CDictionaryDNT();
					_DNTCreated=true;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		/// <summary>
		/// Marks the add-in template saved before each document closes, so its bar changes cause no
		/// save prompt; Cancel is never set, so the close goes on.
		/// </summary>
		private void OnDocumentBeforeClose(Microsoft.Office.Interop.Word.Document Document, ref bool Cancel)
		{
			TalnoliaTemplate.Saved=true;
		}
		private void OnQuit()
		{
		}


		#region Button Handler Event
		
		private void _BtnDNTThisInstance_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				
				// When Word is hosting the Outlook mail editor, WordEditor_HTML_RichText_PlaneText
				// checks the mail editor format and, for one setting, shows a message and returns
				// true, which ends the click here.
				if(!_TransWord._IsLaunchedFromWord())
				{
					if(WordEditor_HTML_RichText_PlaneText())
					{
						return;
					}
				}
				

				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;

				
				
				// An already translated document only gets a warning here; the selection check and
				// marking still follow.
				if(_IsAlreadyTranslated(_ActiveDocument))
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage206"),_TransLocalisation.GetResourceString("WordMessage59"));
				}	

				// A collapsed selection, or one holding only a paragraph mark, has nothing to mark
				// and gets WordMessage110; anything else goes to _MarkForDNTThisInstance.
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start == ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End || ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text.Equals("\r"))
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage110"),_TransLocalisation.GetResourceString("WordMessage59"));
				}
				else
				{
					_MarkForDNTThisInstance();
				}
			}
			catch(System.NullReferenceException ex)
			{
				// A NullReferenceException, such as when no document is open, gets the fixed
				// WordMessage111 text; COM errors are only logged, and any other error shows its
				// own message.
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage111"),_TransLocalisation.GetResourceString("WordMessage59"));
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		
		
		/// <summary>
		/// Passes MSD to _UpdateDictionary, which offers to delete every do-not-translate bookmark
		/// whose text equals the trimmed selection.
		/// </summary>
		private void _BtnDNTDocument_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{

				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				
				_UpdateDictionary(eDictionary.MSD);
				
			}
			catch (System.NullReferenceException ex)
			{
				
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage111"),_TransLocalisation.GetResourceString("WordMessage59"));
			}
			catch		(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}


		
		private void _BtnDNTInAnyDocument_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				string _SelectedTextBkp = ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text.Trim();
				if( ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start == ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End || _SelectedTextBkp.Trim().Equals("\u0001") || _SelectedTextBkp.Trim().Equals(""))
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage74"),_TransLocalisation.GetResourceString("WordMessage59"));
				}
				else
				{
					// Document settings are loaded only if no source language has been loaded yet;
					// otherwise the language already held in the field is used.
					if(_DocumentSpecificSourceLanguage==null)
					{
						_GetDocumentSpecificProperties(((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument);
					}				     
					CreateDNTClass();
					// The entry is stored under the user's e-mail address with the trimmed
					// selection passed twice, the literal "PNOUN", the document's source language
					// and an empty last argument.
					objDNT.CreateNewDNTEntry(_ObjUserClass.EmailAddress,_SelectedTextBkp,"PNOUN",_DocumentSpecificSourceLanguage,_SelectedTextBkp,"");

				}
				
		
			}
			catch(System.NullReferenceException ex)
			{
				
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(_TransLocalisation.GetResourceString("WordMessage111"));
			}
			catch(CTransClientTDMEx ex)
			{
				// CTransClientTDMEx carries its own text in ErrorMessage, which is shown instead
				// of Message.
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.ErrorMessage);
			}

			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		
		
		private void _BtnTranslateText_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				
				if(_IsAlreadyTranslated(_ActiveDocument))
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
				}
				else
				{
					// For corporate users, _SetCorpUserProperties runs first; it also creates
					// _TransWebService when that is still null, so the preference-2 query after it
					// has a service object. Any answer other than "1" stops the action with a
					// fixed message.
					if(_ObjUserClass.IsCorpUser)
					{
						_SetCorpUserProperties();
						bool _TranslationAllowed = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,2).Equals("1"))?true:false;
						if(!_TranslationAllowed)
						{
							_DisplayError("Translation of Word document is disabled contact admin.");
							return;
						}
					}
					_GetDocumentSpecificProperties(_ActiveDocument);
					bool PerformTransaltion=true;
					bool IsTranslationBookMarkExists=false;
					string _TranslationBookmarkName="";
					// Only a non-empty selection can be translated. If a bookmark with the
					// translated-text prefix touches it, the last such bookmark found is checked,
					// and when it covers the whole selection the text counts as already
					// translated. Example: bookmark 10–50 and selection 20–30 is refused;
					// selection 5–30 is sent.
					if(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start != ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End)
					{
						foreach(Bookmark b in ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks)
						{
							if(b.Name.StartsWith(_TransConstants.CONST_TRANSLATED_TEXT))
							{
								IsTranslationBookMarkExists=true;
								_TranslationBookmarkName=b.Name;
							}					
						}
						if(IsTranslationBookMarkExists)
						{
							Bookmark _TransBookmark=_TransWord._GetBookMark(_ActiveDocument,_TranslationBookmarkName);
							int TransStart=_TransBookmark.Start;
							int TransEnd=_TransBookmark.End;
							int SelStart=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Range.Start;
							int SelEnd=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Range.End;
							if((TransStart <= SelStart) && (TransEnd >=SelEnd))
							{
								_DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
								PerformTransaltion=false;
							}
						}
						
					}
					else
					{
						PerformTransaltion=false;
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage60"));
					}
					// The word count is compared with the user's limit inclusively. With a limit
					// of 500, 500 words go straight to the dialog, while 501 words ask a pro user
					// to confirm and refuse other users with a message that shows both numbers.
					if(PerformTransaltion)
					{
						if(_TransWord.GetSelectionWordCount(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection)<= _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
						{
							_DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT,Btn);
						}
						else
						{
							if(_ObjUserClass.IsProUser)
							{
								string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetSelectionWordCount(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage67");
								if(System.Windows.Forms.MessageBox.Show(_Question,_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.OKCancel)==System.Windows.Forms.DialogResult.OK)
								{
									_DisplayTranslationDialog(eTranslation.TRANSLATE_TEXT,Btn);
								}
							}
							else
							{
								string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetSelectionWordCount(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68");
								_DisplayError(_Question);
							}	
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _MnuBtnHightlight_Click(CommandBarButton Btn, ref bool val)
		{
			
			// The same mail-editor format check as for marking runs first and can end the click.
			if(!_TransWord._IsLaunchedFromWord())
			{
				if(WordEditor_HTML_RichText_PlaneText())
				{
					return;
				}
			}

			// _DNTToggleHighlight works on _ActiveDocument, so the field is refreshed right before
			// the call.
			_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;

			_DNTToggleHighlight();
		}
		private void _MnuBtnRemove_Click(CommandBarButton Btn, ref bool val)
		{
			if(!_TransWord._IsLaunchedFromWord())
			{
				if(WordEditor_HTML_RichText_PlaneText())
				{
					return;
				}
			}
			_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
			bool _MultiSelectionAllDNT=false;
			bool _StartRemoving=false;
			int _CountOfDNTs=0;
			// Counts the do-not-translate bookmarks touching the selection. With none,
			// WordMessage201 is shown; otherwise each is unhighlighted and deleted.
			foreach(Bookmark _BookMarkList in ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks)
			{
				if(_BookMarkList.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
				{
					_MultiSelectionAllDNT=true;
					_CountOfDNTs++;
				}
			}
			if(_MultiSelectionAllDNT)
			{
				if(_CountOfDNTs > 0)
				{
					_StartRemoving=true;
				}

				if(_StartRemoving)
				{
					// Highlight is cleared before the bookmark is deleted because the range is no
					// longer reachable once the bookmark is gone. A copy is walked, so that the
					// deletions skip none.
					foreach(Bookmark _BookMarkList in ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks.Cast<Bookmark>().ToList())
					{
						if(_BookMarkList.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
						{
							_DNTHighlight("OFF",_BookMarkList);
							_TransWord._DeleteBookmark(_BookMarkList.Name,_ActiveDocument);
						}
					}
				}
			}
			else
			{
				_DisplayError(_TransLocalisation.GetResourceString("WordMessage201"));
			}
		}
		
		private void _BtnTranslateDocument_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				
				if(_IsAlreadyTranslated(_ActiveDocument))
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
				}
				else
				{
					// A corporate user whose preference 2 is not "1" is stopped before any save
					// prompt or size check.
					if(_ObjUserClass.IsCorpUser)
					{
						bool _TranslationAllowed = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,2).Equals("1"))?true:false;
						if(!_TranslationAllowed)
						{
							_DisplayError("Translation of Word document is disabled contact admin.");
							return;
						}
					}
					
					_GetDocumentSpecificProperties(_ActiveDocument);
					// An unsaved document is offered a save. A failed save is swallowed, and the
					// Saved check that follows turns it into WordMessage98.
					if(!_ActiveDocument.Saved)
					{								
						if(System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo)==System.Windows.Forms.DialogResult.Yes)
						{
							try
							{
								_ActiveDocument.Save();
							}
							catch
							{}
						}
					}
					if(_ActiveDocument.Saved)
					{
						// Only files whose full name ends in .doc or .rtf, in any case, are sent;
						// other files get WordMessage100, and a document with no words gets
						// WordMessage91.
						if(_ActiveDocument.FullName.ToLower().EndsWith(".doc") || _ActiveDocument.FullName.ToLower().EndsWith(".rtf"))
						{
							if(_TransWord.GetDocumentWordCount(_ActiveDocument)> 0)
							{
								// Corporate settings are refreshed before the size test, so the
								// server's maximum size is the one compared.
								if(_ObjUserClass.IsCorpUser)
								{
									_SetCorpUserProperties();
								}
								// Inclusive limit test: a document exactly at the maximum size
								// goes straight to the dialog.
								if(_TransWord.GetDocumentWordCount(_ActiveDocument)<= _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
								{
									_DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT,Btn);
								}
								else
								{
									if(_ObjUserClass.IsProUser)
									{
										string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage67");
										if(System.Windows.Forms.MessageBox.Show(_Question,_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.OKCancel)==System.Windows.Forms.DialogResult.OK)
										{
											
											_DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT,Btn);
										}
									}
									else
									{
										
										string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68");
										_DisplayError(_Question);
									}		
								
								
								}
							}
							else
							{
								_DisplayError(_TransLocalisation.GetResourceString("WordMessage91"));
							}
						}
						else
						{
							_DisplayError(_TransLocalisation.GetResourceString("WordMessage100"));
						}
					}
					else
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage98"));
					}
					
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		
		
		private void _BtnAddSelectedTextToDictionary_Click(CommandBarButton Btn, ref bool val)
		{
			
			try
			{
				string _SelectedText;
				_SelectedText=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text;
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start == ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End || _SelectedText.Trim().Equals("\u0001"))
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage102"));
				}
				else
				{
					CreateDraftClass();
					_GetDocumentSpecificProperties(((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument);
					// The draft carries the user's address, the selected text, the MSWord source
					// app cast to the dictionary enum, the document's name and its source
					// language.
					objDraft.CreateDEDraft(_ObjUserClass.EmailAddress,_SelectedText,(CTDMCommon.SourceApp)(SourceApp.MSWord),((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Name.ToString(),_DocumentSpecificSourceLanguage);
				}
			}
			catch(CTransClientTDMEx ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.ErrorMessage);
			}
			catch(System.NullReferenceException ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(_TransLocalisation.GetResourceString("WordMessage102"));
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _BtnDictionaryManager_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				// Only shows the WordMessage6 resource text.
				_DisplayError(_TransLocalisation.GetResourceString("WordMessage6"));
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _BtnTranslationCheck_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				
				_GetDocumentSpecificProperties(_ActiveDocument);
				if(!_ActiveDocument.Saved)
				{								
					if(System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo)==System.Windows.Forms.DialogResult.Yes)
					{
						try
						{
							_ActiveDocument.Save();
						}
						catch
						{}
					}
				}
				if(_ActiveDocument.Saved)
				{
					// Only .doc files are accepted here, and the size test is strict. With a limit
					// of 500, a 500-word document already needs a pro user's confirmation.
					if(_ActiveDocument.FullName.ToLower().EndsWith(".doc"))
					{
						if(_TransWord.GetDocumentWordCount(_ActiveDocument)> 0)
						{
							if(_ObjUserClass.IsCorpUser)
							{
								_SetCorpUserProperties();
							}
							if(_TransWord.GetDocumentWordCount(_ActiveDocument)< _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord)
							{
								_DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK,Btn);
							}
							else
							{
								if(_ObjUserClass.IsProUser)
								{
									string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage85");
									if(System.Windows.Forms.MessageBox.Show(_Question,_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.OKCancel)==System.Windows.Forms.DialogResult.OK)
									{
										_DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK,Btn);
									}
								}
								else
								{
									string _Question=_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68");
									_DisplayError(_Question);
								}		
							
							}
						}
						else
						{
							_DisplayError(_TransLocalisation.GetResourceString("WordMessage91"));
						}
					}
					else
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage100"));
					}
				}
				else
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage98"));
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				// Unlike most other click handlers, this one rethrows the error after logging it.
				throw ex;
			}
		}
		private void _BtnReview_Click(CommandBarButton Btn, ref bool val)
		{
		}
		private void _BtnCustomDictionary_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				// Opens the custom-dictionary form modally, giving it the shared Word application
				// by reference and the current user.
				LoadFromCustomDictionary _LFCDFrom=new LoadFromCustomDictionary(ref WordApplication,_ObjUserClass);
				_LFCDFrom.ShowDialog();

			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _DetectLanguage_Click(CommandBarButton Btn, ref bool val)
		{
			string _LanguageId="";
			string _SourceLanguage="";
			string _SelectedTextBkp="";
			string _DocumentName="";
			try
			{
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				_DocumentName=_ActiveDocument.Name;
				_GetDocumentSpecificProperties(_ActiveDocument);
				Talnolia.TransClient.ALI.CALI _Ali=new Talnolia.TransClient.ALI.CALI ();
				// With no selection, the whole document text is examined; otherwise only the
				// selected text.
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start == ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End)
				{
					_SelectedTextBkp=_ActiveDocument.Content.Text;
				}
				else
				{
					_SelectedTextBkp=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text;
				}
				_LanguageId=_Ali.DetermineTextLanguage(_SelectedTextBkp);
				// The result counts as a language id only when it starts with "0X" in any case;
				// anything else is reported as not detected, and results other than "UNK" are also
				// logged as information first.
				if(!_LanguageId.ToUpper().StartsWith ("0X"))
				{

					if(_LanguageId.ToUpper().ToString() != "UNK")
					{
						CTransEvents.Log(this, EventLogEntryType.Information, "ALI Return = " + _LanguageId.ToString() + ".");
					}
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage103")+ "(" + _ActiveDocument.Name.ToString() + ")" + "\n\n" +_TransLocalisation.GetResourceString("WordMessage203"));
				}
				else
				{
					// A valid id still counts as not detected if GetLocalisedLanguage maps it to
					// an empty string; otherwise the message names the language through the
					// resource keyed by the id itself.
					_SourceLanguage=_TransLanguage.GetLocalisedLanguage(_LanguageId);
					if (_SourceLanguage != "")
					{
						System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103")+ "(" + _ActiveDocument.Name.ToString() + ")" + "\n" +_TransLocalisation.GetResourceString("WordMessage69") + " " + _TransLocalisation.GetResourceString (_LanguageId),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					}	
					else
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage103")+ "(" + _ActiveDocument.Name.ToString() + ")" + "\n\n" +_TransLocalisation.GetResourceString("WordMessage203"));
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				// Uses the document name captured before the failure, which is empty if even
				// reading the active document failed.
				_DisplayError(_TransLocalisation.GetResourceString("WordMessage103")+ "(" + _DocumentName + ")" + "\n\n" +_TransLocalisation.GetResourceString("WordMessage203"));
			}
		}
		private void _BtnProperties_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				if(_ObjUserClass.IsCorpUser)
				{
					_SetCorpUserProperties();
				}
				_ActiveDocument = ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument;
				_GetDocumentSpecificProperties(_ActiveDocument);
				// The dialog gets the user object by reference, the current word count, the five
				// document settings and whether the document is marked as translated.
				Properties objProperties=new Properties(ref _ObjUserClass,
					_TransWord.GetDocumentWordCount(_ActiveDocument),_DocumentSpecificSourceLanguage,
					_DocumentSpecificTargetLanguage,_DocumentSpecificMultiModeTranslation,
					_DocumentSpecificFormality,_DocumentSpecificDictionaryProfile,_IsAlreadyTranslated(_ActiveDocument));
				objProperties.ShowDialog();
				if (objProperties.IsSaveClicked==true)
				{
					// On save, the five settings are written back as document variables, read
					// again into the shared fields, and the bars re-enabled from the user's
					// translation-service flag.
					_TransWord._SetVariable(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD,objProperties.DocumentSpecificSourceLanguage,_ActiveDocument);
					_TransWord._SetVariable(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD,objProperties.DocumentSpecificTargetLanguage,_ActiveDocument);
					_TransWord._SetVariable(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD,objProperties.DocumentSpecificMultiModeTranslationstring,_ActiveDocument);
					_TransWord._SetVariable(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD,objProperties.DocumentSpecificDictionaryProfile,_ActiveDocument);
					_TransWord._SetVariable(_TransConstants.CONST_FORMALITY_FOR_WORD,objProperties.DocumentSpecificFormalityString,_ActiveDocument);
					_GetDocumentSpecificProperties(_ActiveDocument);
					_EnableOrDisableToolbars(_ObjUserClass.UseTranslationServiceForWord);
				}
				// The user's e-mail address is set back from _UserEMailAddress after the dialog
				// returns, saved or not; the dialog received the user object by reference.
				_ObjUserClass.EmailAddress=_UserEMailAddress;

				
				
				
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		private void _BtnEnableCustomDictionary_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				object missing = System.Reflection.Missing.Value;
				CommandBars _bars = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars;
				CommandBar _Bar1= null;
				CommandBar _Bar2=null;
				_Bar1 = _bars["Menu Bar"];
				if(WordCommandBars)
				{
					_Bar2 = _bars["Talnolia Word Toolbar"];
				}
				CommandBarButton _Cbb=null;
				CommandBarButton _Cbb2=null;
				if(_Bar1 != null)
				{
					// The menu item is searched for by tag across the whole menu bar (recursive
					// search), and the toolbar button only on the add-in toolbar, which is looked
					// up only when Word bars exist.
					_Cbb = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnEnableCustomDictionaryTag,missing,true);
				}
				if(_Bar2 != null)
				{
					_Cbb2 = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnLoadFromCustomDictionaryTag,missing,true);
				}
				// The menu item's pressed state is the source of truth: the toolbar button's
				// visibility, when there is one, is switched to match, and the state is stored in
				// the user settings.
				if(_Cbb.State == MsoButtonState.msoButtonDown)
				{
					_Cbb.State =MsoButtonState.msoButtonUp;
					if(_Cbb2 != null)
					{
						_Cbb2.Visible=false;
					}
				}
				else if(_Cbb.State == MsoButtonState.msoButtonUp)
				{
					_Cbb.State =MsoButtonState.msoButtonDown;
					if(_Cbb2 != null)
					{
						_Cbb2.Visible=true;
					}
				}
				// The user setting is written only when it differs from the new pressed state, so
				// an unchanged value is not stored again.
				if(_ObjUserClass.EnableCustomDictionaryForWord != (_Cbb.State == MsoButtonState.msoButtonDown))
				{
					_ObjUserClass.EnableCustomDictionaryForWord=(_Cbb.State == MsoButtonState.msoButtonDown);
				}
			}
			catch (System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _BtnEnableDetectLanguage_Click(CommandBarButton Btn, ref bool val)
		{
			try 
			{
				object missing = System.Reflection.Missing.Value;
				CommandBars _bars = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars;
				CommandBar _Bar1= null;
				CommandBar _Bar2=null;
				_Bar1 = _bars["Menu Bar"];
				if(WordCommandBars)
				{
					_Bar2 = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars["Talnolia Word Toolbar"];
				}
				CommandBarButton _Cbb=null;
				CommandBarButton _Cbb2=null;
				if(_Bar1 != null)
				{
					_Cbb = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnEnableDetectLanguageTag,missing,true);
				}
				if(_Bar2 != null)
				{
					_Cbb2 = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnDetectLanguageTag,missing,true);
				}
				// Same toggle as the custom-dictionary item: a pressed item is released and the
				// toolbar button hidden, a released one is pressed and the button shown, and the
				// setting follows the pressed state.
				if(_Cbb.State == MsoButtonState.msoButtonDown)
				{
					if(_Cbb2 != null)
					{
						_Cbb2.Visible=false;
					}
					_Cbb.State =MsoButtonState.msoButtonUp;
				}
				else if(_Cbb.State == MsoButtonState.msoButtonUp)
				{
					_Cbb.State =MsoButtonState.msoButtonDown;
					if(_Cbb2 != null)
					{
						_Cbb2.Visible=true;
					}
				}
				if(_ObjUserClass.EnableDetectLanguageForWord != (_Cbb.State == MsoButtonState.msoButtonDown))
				{
					_ObjUserClass.EnableDetectLanguageForWord=(_Cbb.State == MsoButtonState.msoButtonDown);
				}
			}
			catch (System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void _BtnAbout_Click(CommandBarButton Btn, ref bool val)
		{
			AboutTalnolia _AboutTalnolia = new Activation.AboutTalnolia(_ObjUserClass.EmailAddress,_ObjUserClass.ActivationCode,"2.0.2",_ObjUserClass.LocalisationLanguageId);
			_AboutTalnolia.ShowDialog();
		}
		private void _BtnHelp_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				// The help file is taken from the install directory found in the registry. The
				// started process is kept in _lProcess, so OnDisconnection can end it.
				string Path = CTransRegistry.GetDirectoryNameFromRegistry() + "\\WORDnew.chm";
				_IsHelpRunning = false;
				if (!_IsHelpRunning)
				{
					_lProcess = new System.Diagnostics.Process() ;
					_lProcess.StartInfo = new ProcessStartInfo(Path) ;
					_lProcess.Start() ;
					_IsHelpRunning = true;
				}
				
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private void SetCustomizationContext(bool blnTalnolia)
		{
			// true makes Word store bar changes in the add-in template, false in the default one;
			// a null template leaves the context as it is.
			if(blnTalnolia)
			{
				if(TalnoliaTemplate != null)
				{
					WordApplication.CustomizationContext=TalnoliaTemplate;
				}
			}
			else
			{
				if(DefaultTemplate != null)
				{
					WordApplication.CustomizationContext=DefaultTemplate;
				}
			}
		}

		private void WordApplication_WindowActivate(Microsoft.Office.Interop.Word.Document Document, Microsoft.Office.Interop.Word.Window Window)
		{
			try
			{
				// Bars are changed inside the add-in template context, which is reset to the
				// default before returning, in the catch block as well.
				SetCustomizationContext(true);

				CommandBars Cbs = WordApplication.CommandBars;
				CommandBar CbBar= Cbs["Menu Bar"] ;
				// Both menus are found by tag on the menu bar. FindControl gives null when one is
				// absent, and each step below checks for that.
				CommandBarPopup CbbTranslwMenu = (CommandBarPopup)CbBar.FindControl(MsoControlType.msoControlPopup,System.Type.Missing,"Talnolia Word Menu",System.Type.Missing,System.Type.Missing);
				CommandBarPopup CbbTranslOMenu = (CommandBarPopup)CbBar.FindControl(MsoControlType.msoControlPopup,System.Type.Missing,"Talnolia Outlook Menu",System.Type.Missing,System.Type.Missing);
				CommandBar _WordQualaVel = FindWordToolbar();
				CommandBar _OutlookQualaVel = FindOutlookToolbar();
					// In stand-alone Word the Word menu and toolbar are shown and the Outlook ones
					// hidden; in the mail editor it is the other way round.
					if(_TransWord._IsLaunchedFromWord())
					{
						if(CbbTranslwMenu!= null)
						{
							CbbTranslwMenu.Enabled=true;
							CbbTranslwMenu.Visible=true;
						}
						
						if(_WordQualaVel != null)
						{
							_WordQualaVel.Enabled=true;
							_WordQualaVel.Visible=true;
						}
						
						if(CbbTranslOMenu!= null)
						{
							CbbTranslOMenu.Enabled=false;
							CbbTranslOMenu.Visible=false;
						}
						
						if(_OutlookQualaVel != null)
						{
							_OutlookQualaVel.Enabled=false;
							_OutlookQualaVel.Visible=false;
						}
						//added for rtf support
						if(Window.Visible && RegisteredUser)
						{
						{
							// Runs only for registered users with a visible window: the document's
							// settings and highlight state are loaded, and the bars are enabled
							// only if the document is not marked as translated.
							_GetDocumentSpecificProperties(Document);
							_SetHighlightState(Document);
							bool _EnableToolBars=false;
							_EnableToolBars = _IsAlreadyTranslated(Document) ? false : true;
							_EnableOrDisableToolbars(_EnableToolBars);
						}
					}
				}
				else
				{
					if(CbbTranslwMenu!= null)
					{
						CbbTranslwMenu.Enabled=false;
						CbbTranslwMenu.Visible=false;
					}
					if(_WordQualaVel != null)
					{
						_WordQualaVel.Enabled=false;
						_WordQualaVel.Visible=false;
					}
					if(CbbTranslOMenu!= null)
					{
						CbbTranslOMenu.Enabled=true;
						CbbTranslOMenu.Visible=true;
					}
					if(_OutlookQualaVel != null)
					{
						_OutlookQualaVel.Enabled=true;
						_OutlookQualaVel.Visible=true;
					}
				}

				// The bar changes above count as template edits, so the template is marked saved
				// to keep Word from asking about it.
				if(TalnoliaTemplate != null)
				{
					TalnoliaTemplate.Saved=true;
				}

				SetCustomizationContext(false);

			}
			catch(System.Exception ex)
			{
				SetCustomizationContext(false);

				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}	

		private void WordApplication_WindowDeactivate(Microsoft.Office.Interop.Word.Document Doc, Microsoft.Office.Interop.Word.Window Wn)
		{
			try
			{
				object missing;
				missing = System.Reflection.Missing.Value;

				SetCustomizationContext(true);

				CommandBars Cbs = WordApplication.CommandBars;
				CommandBar CbBar= Cbs["Menu Bar"] ;
				CommandBarPopup CbbTranslMenu = (CommandBarPopup)CbBar.FindControl(MsoControlType.msoControlPopup,missing,"Talnolia Word Menu",missing,missing);
			
				CommandBar _QualaVel =null;
				if(WordCommandBars)
				{
					// The toolbar is looked up by name only when Word bars were created; in the
					// mail editor nothing is hidden on deactivation.
					_QualaVel = Cbs["Talnolia Word Toolbar"];
				}
				if(_TransWord._IsLaunchedFromWord())
				{

					if(CbbTranslMenu!= null)
					{
						CbbTranslMenu.Visible=false;
					}
					
					if(_QualaVel != null)
					{
						// On deactivation in Word, the menu and toolbar are hidden and the toolbar
						// docked at the top again; WindowActivate shows them for the next window.
						_QualaVel.Position=MsoBarPosition.msoBarTop;
						_QualaVel.Enabled=false;
						_QualaVel.Visible=false;
					}
				}
				
				if(TalnoliaTemplate != null)
				{
					TalnoliaTemplate.Saved=true;
				}

				SetCustomizationContext(false);
			}
			catch(System.Exception ex)
			{
				SetCustomizationContext(false);
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}	
		private bool _IsAddinInstalledInRegistry(string pAddinName)
		{
			bool _ReturnRet=false;
			try
			{
				// Reads the InstalledAddIns string from the vendor's AddIns key under HKLM
				// Software and tests whether the name appears anywhere in it. A missing key makes
				// OpenSubKey return null, and the resulting exception gives false.
				Microsoft.Win32.RegistryKey o1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software") ;
				Microsoft.Win32.RegistryKey o2 = o1.OpenSubKey("Talnolia\\AddIns");
				string _AddInsArray = (string)o2.GetValue("InstalledAddIns");
				if(_AddInsArray==null)
				{
					_AddInsArray="";
				}
				int _FoundAddIn=_AddInsArray.ToString().IndexOf (pAddinName);
				if(_FoundAddIn!=-1)
				{
					_ReturnRet=true;
				}
				return _ReturnRet;
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				return false;
			}
		}
		/// <summary>
		/// This method is used to get the User's EMail Address from the HKCU
		/// Returns The User's EMail Address
		/// </summary>
		private string GetRegistryCurrentUser()
		{
			string _UserEMailAddress="";
			try
			{
				// The "Talnolia" key is created if absent so the following open does not return
				// null on first run; a missing address comes back as an empty string.
				Microsoft.Win32.RegistryKey _RegCU = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
				_RegCU.CreateSubKey("Talnolia");
				Microsoft.Win32.RegistryKey _RegClientCU = _RegCU.OpenSubKey("Talnolia",true); 
				_UserEMailAddress = (string)_RegClientCU.GetValue("EMailAddress"); 

				if(_UserEMailAddress == null)
				{
					_UserEMailAddress = "";
				}
				return _UserEMailAddress;
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				return "";
			}
		}
		
		
		private bool GetWordEditorWarningModeForUser(string pEmailId)
		{
			bool _WarningMode=false;
			try
			{
				// Reads a per-user boolean through _TransReg, with true passed as the last
				// argument; if the call throws, false is returned.
				_TransReg.GetRegistry(pEmailId,"WordEditorWarningModeForUser",ref _WarningMode,true);
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}

			return _WarningMode;
		}
		
		
		private void _Doc_Open(Microsoft.Office.Interop.Word.Document pDocument)
		{

			try
			{
				// With at least one document open, the default template's saved flag is put back
				// to the recorded DefaultTemplateStatus, and the add-in template is marked saved.
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Documents.Count>0)
				{
					DefaultTemplate.Saved=DefaultTemplateStatus;
				}
				TalnoliaTemplate.Saved=true;

			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		
		
		private void testLog(string pLog)
		{
			// Writes straight to the Windows event log, creating the event source first if it does
			// not exist; creating a source needs administrative rights.
			if(!EventLog.SourceExists("Talnolia"))
			{
				EventLog.CreateEventSource("Talnolia","Talnolia");
			}
			EventLog _EventLog=new EventLog();
			_EventLog.Source="Talnolia";
			_EventLog.WriteEntry(pLog);
		}

		private void _SetHighlightState(Microsoft.Office.Interop.Word.Document Document)
		{
			try
			{
				// The HighlightMode variable is read with "OFF" as the default; a null or empty
				// value is replaced by "OFF" and stored in the document.
				string _HighlightMode=_TransWord._GetvariableValue("HighlightMode",Document,"OFF");
				if(_HighlightMode == null || _HighlightMode.Equals(""))
				{
					_HighlightMode="OFF";
					_TransWord._SetVariable("HighlightMode",_HighlightMode,Document);
				}
				bool IsWord = _TransWord._IsLaunchedFromWord();

				CommandBars Cbs = WordApplication.CommandBars;
				CommandBar CbBar= Cbs["Menu Bar"];

				CommandBarButton CbToggleWord=null;
				CommandBarButton CbDelWord=null;

				CommandBarButton CbToggleWordTb=null;
				CommandBarButton CbDelWordToolBar_=null;

				CommandBar _TalnoliaWordToolBar=null;
				if(WordCommandBars)
				{
					_TalnoliaWordToolBar = Cbs["Talnolia Word Toolbar"];
				}

				// Word-side buttons are found by the tags saved when the menu and toolbar were
				// built; the Outlook-side buttons are found by the fixed tag strings that
				// AddOutlookMenu and AddOutlookToolbar assign.
				if (IsWord)
				{
					if(CbBar != null)
					{
						CbToggleWord =(CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_MnuBtnHightlightTag,System.Type.Missing,true);
						CbDelWord= (CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_MnuBtnRemoveTag,System.Type.Missing,true);

					}
					if(_TalnoliaWordToolBar != null)
					{
						CbToggleWordTb =(CommandBarButton)_TalnoliaWordToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_BtnHightlightTag,System.Type.Missing,true);
						CbDelWordToolBar_= (CommandBarButton)_TalnoliaWordToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_BtnRemoveTag,System.Type.Missing,true);
					}
				}

				CommandBarButton CbToggleOutLook_=null;
				CommandBarButton CbDelOutLook_=null;

				CommandBarButton CbToggleOutLookTb=null;
				CommandBarButton CbDelOutLookToolBar_=null;

				CommandBar _TalnoliaOutlookToolBar=null;
				if(OutlookCommandBars)
				{
					_TalnoliaOutlookToolBar =	Cbs["Talnolia Outlook Toolbar"];
				}

				if(!IsWord)
				{
					if(CbBar != null)
					{
						CbToggleOutLook_ =(CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG",System.Type.Missing,true);
						CbDelOutLook_= (CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"QUALAVEL_CBB_DNT_REMOVE_TAG",System.Type.Missing,true);

					}
					if(_TalnoliaOutlookToolBar != null)
					{
						CbToggleOutLookTb =(CommandBarButton)_TalnoliaOutlookToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG",System.Type.Missing,true);
						CbDelOutLookToolBar_= (CommandBarButton)_TalnoliaOutlookToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"QUALAVEL_CBB_DNT_REMOVE_TAG",System.Type.Missing,true);
					}

				}

				// When the stored mode is "ON", the toggle gets the turn-off caption and the
				// de-highlight icon and the Outlook remove buttons are enabled; otherwise it gets
				// the turn-on caption and the highlight icon and the remove buttons are disabled.
				if (_HighlightMode.Equals("ON"))
				{
					if( _IsAlreadyTranslated(_ActiveDocument))
					{
						_HighlightMode="OFF";
					}
					if(!_ObjUserClass.UseTranslationServiceForWord)
					{
						_HighlightMode="OFF";
					}
					if(WordCommandBars)
					{
						if(CbToggleWord != null)
						{
							CbToggleWord.Caption=_TransLocalisation.GetResourceString("WordMessage119");
							CbToggleWord.FaceId=_FaceIDDeHighlightDNT;
						}
						
						if(CbToggleWordTb != null)
						{
							CbToggleWordTb.TooltipText=_TransLocalisation.GetResourceString("WordMessage119ToolTip");
							CbToggleWordTb.FaceId=_FaceIDDeHighlightDNT;
						}
					}
					if(!IsWord && OutlookCommandBars)
					{
						CbToggleOutLook_.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
						CbToggleOutLook_.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
						CbToggleOutLookTb.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
						CbToggleOutLook_.FaceId = _FaceIDDeHighlightDNT;
						CbToggleOutLookTb.FaceId=_FaceIDDeHighlightDNT;
						CbDelOutLook_.Enabled=true;
						CbDelOutLookToolBar_.Enabled=true;
					}

				}
				else
				{
					if(WordCommandBars)
					{
						if(CbToggleWord != null)
						{
							CbToggleWord.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
							CbToggleWord.FaceId=_FaceIDHighlight;
						}
						if(CbToggleWordTb != null)
						{
							CbToggleWordTb.TooltipText=_TransLocalisation.GetResourceString("WordMessage118ToolTip");
							CbToggleWordTb.FaceId=_FaceIDHighlight;
						}
						if(CbDelWord != null)
						{							
							CbDelWord.Enabled=false;
						}
						if(CbDelWordToolBar_ != null)
						{
							CbDelWordToolBar_.Enabled=false;
						}
					}
					if(!IsWord && OutlookCommandBars)
					{
						CbToggleOutLook_.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
						CbToggleOutLook_.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
						CbToggleOutLookTb.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
						CbToggleOutLook_.FaceId = _FaceIDHighlight;
						CbToggleOutLookTb.FaceId=_FaceIDHighlight;
						CbDelOutLook_.Enabled=false;
						CbDelOutLookToolBar_.Enabled=false;
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		private void _DNTToggleHighlight()
		{
			try
			{
				string _Mode=null;
				// The current mode comes from the active document's HighlightMode variable, "OFF"
				// if absent, and is flipped: "OFF" becomes "ON", any other value becomes "OFF".
				string _HighlightMode=_TransWord._GetvariableValue("HighlightMode",_ActiveDocument,"OFF");

				bool IsWord = _TransWord._IsLaunchedFromWord();

				CommandBars Cbs = WordApplication.CommandBars;
				CommandBar CbBar= Cbs["Menu Bar"];

				CommandBarButton CbToggleWord=null;
				CommandBarButton CbDelWord=null;

				CommandBarButton CbToggleWordTb=null;
				CommandBarButton CbDelWordToolBar_=null;

				CommandBar _TalnoliaWordToolBar=null;
				if(WordCommandBars)
				{
					_TalnoliaWordToolBar = Cbs["Talnolia Word Toolbar"];
				}

				if (IsWord)
				{
					if(CbBar != null)
					{
						CbToggleWord =(CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_MnuBtnHightlightTag,System.Type.Missing,true);
						CbDelWord= (CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_MnuBtnRemoveTag,System.Type.Missing,true);

					}
					if(_TalnoliaWordToolBar != null)
					{
						CbToggleWordTb =(CommandBarButton)_TalnoliaWordToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_BtnHightlightTag,System.Type.Missing,true);
						CbDelWordToolBar_= (CommandBarButton)_TalnoliaWordToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,_BtnRemoveTag,System.Type.Missing,true);
					}
				}

				CommandBarButton CbToggleOutLook_=null;
				CommandBarButton CbDelOutLook_=null;

				CommandBarButton CbToggleOutLookTb=null;
				CommandBarButton CbDelOutLookToolBar_=null;

				CommandBar _TalnoliaOutlookToolBar=null;
				if(OutlookCommandBars)
				{
					_TalnoliaOutlookToolBar =	Cbs["Talnolia Outlook Toolbar"];

				}
				if (!IsWord)
				{
					if(CbBar != null)
					{
						CbToggleOutLook_ =(CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG",System.Type.Missing,true);
						CbDelOutLook_= (CommandBarButton)CbBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"QUALAVEL_CBB_DNT_REMOVE_TAG",System.Type.Missing,true);

					}
					if(_TalnoliaOutlookToolBar != null)
					{
						CbToggleOutLookTb =(CommandBarButton)_TalnoliaOutlookToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG",System.Type.Missing,true);
						CbDelOutLookToolBar_= (CommandBarButton)_TalnoliaOutlookToolBar.FindControl(MsoControlType.msoControlButton,System.Type.Missing,"QUALAVEL_CBB_DNT_REMOVE_TAG",System.Type.Missing,true);
					}

				}

				// Turning on shows the turn-off caption and the de-highlight icon and enables the
				// remove buttons, matching the rule in _EnableOrDisableToolbars that remove is
				// enabled only while the de-highlight icon is shown; turning off does the reverse.
				if(_HighlightMode.Equals("OFF"))
				{
					if (IsWord)
					{
						if(WordCommandBars)
						{
							CbToggleWord.Caption=_TransLocalisation.GetResourceString("WordMessage119");
							CbToggleWordTb.TooltipText=_TransLocalisation.GetResourceString("WordMessage119ToolTip");
							CbToggleWord.FaceId=_FaceIDDeHighlightDNT;
							CbToggleWordTb.FaceId=_FaceIDDeHighlightDNT;
							CbDelWordToolBar_.Enabled=true;
							CbDelWord.Enabled=true;
						}
					}
					else
					{
						if(OutlookCommandBars)
						{
							CbToggleOutLook_.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_CAPTION");
							CbToggleOutLook_.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
							CbToggleOutLookTb.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_OFF_TOOLTIP");
							CbToggleOutLook_.FaceId = _FaceIDDeHighlightDNT; 
							CbToggleOutLookTb.FaceId=_FaceIDDeHighlightDNT;
							CbDelOutLook_.Enabled=true;
							CbDelOutLookToolBar_.Enabled=true;

						}
					}
					_Mode="ON";
				}
				else
				{
					if(IsWord)
					{
						if(WordCommandBars)
						{
							CbToggleWord.Caption=_TransLocalisation.GetResourceString("WordMessage118");
							CbToggleWordTb.TooltipText=_TransLocalisation.GetResourceString("WordMessage118ToolTip");
							CbToggleWord.FaceId=_FaceIDHighlight;
							CbToggleWordTb.FaceId=_FaceIDHighlight;
							CbDelWordToolBar_.Enabled=false;
							CbDelWord.Enabled=false;
						}
					}
					else
					{
						if(OutlookCommandBars)
						{
							CbToggleOutLook_.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
							CbToggleOutLook_.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
							CbToggleOutLookTb.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
							CbToggleOutLook_.FaceId = _FaceIDHighlight;
							CbToggleOutLookTb.FaceId=_FaceIDHighlight;
							CbDelOutLook_.Enabled=false;
							CbDelOutLookToolBar_.Enabled=false;
						}
					}
					_Mode="OFF";
				}
				// Bookmarks are recoloured before the new mode is stored, so an exception while
				// recolouring leaves the old mode in the document.
				_DNTHighlight(_Mode);
				_TransWord._SetVariable("HighlightMode",_Mode,_ActiveDocument);
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		private void _DNTHighlight(string _pMode)
		{
	
			
			// Applies the mode to every bookmark in the active document whose name starts with the
			// do-not-translate prefix.
			foreach(Bookmark _pBookMark in ((Microsoft.Office.Interop.Word._Document)_ActiveDocument).Bookmarks)
			{
				if(_pBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
				{
					_DNTHighlight(_pMode,_TransWord._GetBookMark(_ActiveDocument,_pBookMark));
				}
	
			}
		}
		private void _DNTHighlight(string _pMode,Bookmark _pBookMark)
		{
			// "OFF" clears the highlight of the bookmark's range; any other value applies the
			// colour from GetHighLightColorFromRegistry.
			if( _pMode.Equals("OFF"))
			{
				_pBookMark.Range.HighlightColorIndex = WdColorIndex.wdNoHighlight;
			}
			else
			{
				_pBookMark.Range.HighlightColorIndex = GetHighLightColorFromRegistry();
			}
		}
		private void _FileWatcher_OnChange(object source, System.IO.FileSystemEventArgs e)
		{
			try
			{


				// Only returned files whose names start with "T-" (selected-text jobs) or "C-"
				// (check jobs) are handled, compared in any case.
				if(e.Name.ToUpper().StartsWith("T-") || e.Name.ToUpper().StartsWith("C-"))
				{
					// Polls Documents.Count until Word answers. While Word rejects the call with
					// that one COM error code, the loop retries: WordMessage112 is shown on the
					// first rejection (LoopNo starts at 5001) and then once every 5002 rejections.
					// Any other COM error ends the loop.
					bool intLoop=false;
					int LoopNo=5001;
					while(!intLoop)
					{
						try
						{
							int cntDocuments= ((Microsoft.Office.Interop.Word._Application)WordApplication).Documents.Count;
							intLoop=true;
						}
						catch(System.Runtime.InteropServices.COMException _ComException)
						{
							if(_ComException.ErrorCode == -2147417846)
							{
								if(LoopNo > 5000)
								{
									_DisplayError(_TransLocalisation.GetResourceString("WordMessage112"));
									LoopNo=0;
								}
								else
								{	
									LoopNo=LoopNo + 1;
								}
								intLoop=false;
							}
							else
							{
								intLoop=true;
							}
						}
					} 
					if(((Microsoft.Office.Interop.Word._Application)WordApplication).Documents.Count>0)
					{

						// Each incomplete job is checked against the changed file. A job name
						// containing ".doc" after its first character has it replaced by ".xml";
						// otherwise ".xml" is appended, and the comparison ignores case. Example:
						// job "T-Report(SelectedText3)" matches "t-report(selectedtext3).xml".
						ArrayList alJobs=new ArrayList();
						alJobs=_SelectedTextJob.GetAll_InCompleteJobs();
						CTransJob _AllJobs=new CTransJob();
						for(int i=0;i<alJobs.Count;i++)
						{
							_AllJobs=(CTransJob)alJobs[i];
							string BookMarkName=_AllJobs.BookMarkName;
							string DownloadResponse=_AllJobs.GuidString;
							string DocumentName=_AllJobs.DocumentName;
							string TranslationDoc=null;
							if(DownloadResponse.ToLower().IndexOf(".doc") > 0)
							{
								TranslationDoc=DownloadResponse.Replace(".doc",".xml");
							}
							else
							{
								TranslationDoc=DownloadResponse + ".xml";
							}
							if(e.Name.ToLower().Equals(TranslationDoc.ToLower()))
							{	
								_DirectoryName=CTransRegistry.GetDirectoryNameFromRegistry();
													
								// The returned file is read from the response folder and decrypted
								// into the job name plus ".doc" in the request folder.
								string _SaveFile=_ResponseFilePath + "\\" + TranslationDoc;
								string _LoadFile=_RequestFilePath + "\\" + DownloadResponse + ".doc";


								if(File.Exists(_SaveFile))
								{
									// _GetError shows the server's error and returns true for an
									// error payload; then nothing is unpacked, but the files are
									// still cleaned up below.
									if(_GetError(_SaveFile, DocumentName)==false)
									{
										if(TranslationDoc.ToUpper().StartsWith("T-"))
										{
											
											 // The language attributes are read before decrypting,
											 // so the completion message can name the source and
											 // target languages.
											 Talnolia.Common.CTransXMLPacker _XmlPack=new Talnolia.Common.CTransXMLPacker();
											_XmlPack.GetAttributeValue(_SaveFile);
											
											_XmlPack.DecryptNodeIntoFile(_SaveFile,_LoadFile);
											string _LanguageString=_TransLocalisation.GetResourceString("WordMessage101") +  "("
												+ DocumentName + ")" + " " + _TransLanguage.GetLocalisedLanguage(_XmlPack.SourceLanguage) + "-" + _TransLanguage.GetLocalisedLanguage(_XmlPack.TargetLanguage);
											_DisplayTranslationComplete(_LanguageString,BookMarkName,_LoadFile,DocumentName,_ObjUserClass,true);
										}
										else if(TranslationDoc.ToUpper().StartsWith("C-"))
										{

											// A check result is decrypted to an .xml file beside
											// the active document and announced; its returned file
											// is then removed by the cleanup below.
											_SaveFile=_ResponseFilePath + "\\" + TranslationDoc;
											// The check result is written beside the active
											// document with its extension replaced by .xml.
											string _OriFile=Path.ChangeExtension(((Microsoft.Office.Interop.Word._Document)_ActiveDocument).FullName,".xml");
											 Talnolia.Common.CTransXMLPacker _XmlPack=new Talnolia.Common.CTransXMLPacker();
										
											_XmlPack.DecryptNodeIntoFile(_SaveFile,_OriFile);
											System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage89") + " " + DocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo);
											File.Delete(TranslationDoc);
										}
									}
								}
								// The response file is removed; the decrypted file is removed too,
								// and if that throws, its name is queued through _DeleteLater for
								// _DeleteNow to try again.
								if(File.Exists(_SaveFile))
								{
									File.Delete(_SaveFile);
								}
								if(File.Exists(_LoadFile))
								{
									try
									{
										File.Delete(_LoadFile);
									}
									catch
									{
										_DeleteLater(_LoadFile);
									}
								}
								if(File.Exists(_RequestFilePath + DownloadResponse + ".doc"))
								{
									File.Delete(_RequestFilePath + DownloadResponse + ".doc");
								}
							}
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}	
		private void _DeleteLater(string _pFileName)
		{
			string _FilesToDelete="";
			// The full path is passed as GetRegistry's last argument. Only when the value read
			// back differs from it is the list extended with the bare file name, the text after
			// the last backslash, using "|" as separator. Example: stored "a.doc" and path ending
			// "\b.doc" give "a.doc|b.doc"; an empty value gives "b.doc".
			_TransReg.GetRegistry(_UserEMailAddress,"FilesToDelete",ref _FilesToDelete,_pFileName);
			if(_FilesToDelete != _pFileName)
			{
				string[] _FileName=_pFileName.Split('\\');
				if(_FilesToDelete != "")
				{
					_TransReg.SetRegistry(_UserEMailAddress,"FilesToDelete",(_FilesToDelete + "|" + _FileName[_FileName.Length-1]));
				}
				else
				{
					_TransReg.SetRegistry(_UserEMailAddress,"FilesToDelete",_FileName[_FileName.Length-1]);
				}
			}
		}
		private void _DeleteNow()
		{
			// Retries every queued name inside the request folder. Names that still cannot be
			// deleted are written back, names whose files no longer exist are dropped, and the
			// value is cleared when nothing is left. Example: "a.doc|b.doc" with only b.doc locked
			// leaves "b.doc".
			string _FilesToDelete="";
			string _FilesNotDeleted="";
			_TransReg.GetRegistry(_UserEMailAddress,"FilesToDelete",ref _FilesToDelete,"");

			if(_FilesToDelete != "")
			{
				string[] _DeleteFiles=_FilesToDelete.Split('|');
				foreach(string _Files in _DeleteFiles)
				{
					string _AbsolutePath=_RequestFilePath + "\\" + _Files;
					if(File.Exists(_AbsolutePath))
					{
						try
						{
							File.Delete(_AbsolutePath);
						}
						catch
						{
							if(_FilesNotDeleted.Equals(""))
							{
								_FilesNotDeleted=_Files ;
							}
							else
							{
								_FilesNotDeleted=_FilesNotDeleted + "|" + _Files;
							}
						}
					}
				}
				if(!_FilesNotDeleted.Equals(""))
				{
					_TransReg.SetRegistry(_UserEMailAddress,"FilesToDelete",_FilesNotDeleted);
				}
				else
				{
					_TransReg.SetRegistry(_UserEMailAddress,"FilesToDelete","");
				}

			}
		}
		private void AddWordToolbar()
		{
			try
			{
				// An existing toolbar, left in the add-in template by an earlier session, is
				// reused instead of adding a duplicate; the buttons it holds are deleted and added again.
				TalnoliaWordToolbar = FindWordToolbar();
				if (TalnoliaWordToolbar==null)
				{
					// A new bar is added as not temporary, docked at the top, and kept disabled
					// and hidden until its buttons exist.
					TalnoliaWordToolbar = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars.Add("Talnolia Word Toolbar",MsoBarPosition.msoBarTop,System.Type.Missing,false);
					TalnoliaWordToolbar.Position=MsoBarPosition.msoBarTop;
					TalnoliaWordToolbar.Enabled =false;
					TalnoliaWordToolbar.Visible =false;
				}
				if(TalnoliaWordToolbar!=null)
				{
					// Controls are numbered from 1, so index 1 is deleted until the bar is empty,
					// and then every button is added again.
					while(TalnoliaWordToolbar.Controls.Count>0)
						TalnoliaWordToolbar.Controls[1].Delete(System.Type.Missing);
					// Each button's Tag is stored right after it is created, because later code
					// finds the button by that tag and not through the field.
					_BtnDNTThisInstance=_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage51"),true,_FaceIDDNTSelectedText);
					_BtnDNTThisInstanceTag=_BtnDNTThisInstance.Tag;

					_BtnHightlight =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage118"),false,_FaceIDHighlight);
					_BtnHightlightTag = _BtnHightlight.Tag;

					_BtnRemove =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage200"),false,_FaceIDRemoveDNT);
					_BtnRemoveTag = _BtnRemove.Tag;
					// Remove starts disabled; it becomes enabled only while highlighting is on.
					_BtnRemove.Enabled=false;

					_BtnDNTInAnyDocument=_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage2"),false,_FaceIDDNTAnyDocument);
					_BtnDNTInAnyDocumentTag=_BtnDNTInAnyDocument.Tag;

					_BtnTranslateText =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage3"),true,_FaceIDTranslateSelText);
					_BtnTranslateTextTag = _BtnTranslateText.Tag;

					_BtnTranslateDocument=_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage4"),false,_FaceIDTranslateDocument);
					_BtnTranslateDocumentTag= _BtnTranslateDocument.Tag;

					_BtnAddTextToDictionary=_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage5"),true,_FaceIDAddSelTxtToDict);
					_BtnAddTextToDictionaryTag=_BtnAddTextToDictionary.Tag;

					_BtnLoadFromCustomDictionary=_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage37"),true,_FaceIDCustomDictionary);
					_BtnLoadFromCustomDictionaryTag= _BtnLoadFromCustomDictionary.Tag;
					
					_BtnDetectLanguage =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage39"),false,_FaceIDDetectLanguage);
					_BtnDetectLanguageTag=_BtnDetectLanguage.Tag;

					_BtnProperties =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage8"),true,_FaceIDProperty);
					_BtnPropertiesTag = _BtnProperties.Tag;

					_BtnHelp =_TransWord. _AddCommandBarWordButton(TalnoliaWordToolbar,_TransLocalisation.GetResourceString("WordMessage9"),true,_FaceIDHelp);
					_BtnHelpTag = _BtnHelp.Tag;

					// The custom-dictionary and detect-language buttons follow the user's
					// settings, and the matching view items on the menu are pressed to show the
					// same state. Those menu fields are set by AddWordMenu, which must run first;
					// otherwise this throws, the error is logged, and the last two lines that
					// enable and show the bar are skipped.
					_BtnLoadFromCustomDictionary.Visible=_ObjUserClass.EnableCustomDictionaryForWord;
					if(_BtnLoadFromCustomDictionary.Visible)
					{
						_MnuBtnEnableCustomDictionary.State =MsoButtonState.msoButtonDown;
					}
					else
					{
						_MnuBtnEnableCustomDictionary.State =MsoButtonState.msoButtonUp;
					}
					
					_BtnDetectLanguage.Visible=_ObjUserClass.EnableDetectLanguageForWord;
					if(_BtnDetectLanguage.Visible)
					{
						_MnuBtnEnableDetectLanguage.State =MsoButtonState.msoButtonDown;
					}
					else
					{
						_MnuBtnEnableDetectLanguage.State =MsoButtonState.msoButtonUp;
					}
					TalnoliaWordToolbar.Enabled =true;
					TalnoliaWordToolbar.Visible =true;

				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}

		}
		private CommandBar FindWordToolbar()
		{
			// Walks every command bar and returns the first one whose name equals the Word
			// toolbar's name, or null if there is none.
			CommandBar _WordQualaVel=null;
			foreach ( CommandBar cb in ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars)
			{
				if(cb.Name=="Talnolia Word Toolbar")
				{
					_WordQualaVel=cb;
					break;
				}
			}
			return _WordQualaVel;
		}
		private void AddOutlookToolbar()
		{
			try
			{
				TalnoliaOutlookToolbar = FindOutlookToolbar();
				if (TalnoliaOutlookToolbar==null)
				{
					// The Outlook toolbar is added as not temporary with default position, then
					// docked at the top and kept disabled and hidden.
					TalnoliaOutlookToolbar = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars.Add("Talnolia Outlook Toolbar",System.Type.Missing,System.Type.Missing,false);
					TalnoliaOutlookToolbar.Position=MsoBarPosition.msoBarTop;
					TalnoliaOutlookToolbar.Enabled=false;
					TalnoliaOutlookToolbar.Visible =false;
				}
				if(TalnoliaOutlookToolbar != null)
				{
					while(TalnoliaOutlookToolbar.Controls.Count>0)
						TalnoliaOutlookToolbar.Controls[1].Delete(System.Type.Missing);
					// Outlook-side buttons get fixed tag strings, not generated ones.
					// _SetHighlightState and _DNTToggleHighlight find the highlight and remove
					// buttons by these exact strings, so they must stay in step with those
					// methods.
					_DonotTranslateThisInstanceComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_DonotTranslateThisInstanceComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_DNT_THISINSTANCE_TAG";
					_DonotTranslateThisInstanceComposerToolBarCommandBarButton.FaceId = _FaceIDDNTSelectedText;
					_DonotTranslateThisInstanceComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
					_DonotTranslateThisInstanceComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;


					_DonotTranslateInAnyDocumentComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_DNT_ANYDOCUMENT_TAG";					
					_DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.FaceId = _FaceIDDNTAnyDocument;
					_DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
					_DonotTranslateInAnyDocumentComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_HightLightDntThisInstanceComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_HightLightDntThisInstanceComposerToolBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";
					_HightLightDntThisInstanceComposerToolBarCommandBarButton.FaceId = _FaceIDHighlight;
					_HightLightDntThisInstanceComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
					_HightLightDntThisInstanceComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					_HightLightDntThisInstanceComposerToolBarCommandBarButton.BeginGroup=true;

					_RemoveDntThisInstanceComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_RemoveDntThisInstanceComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_DNT_REMOVE_TAG";
					_RemoveDntThisInstanceComposerToolBarCommandBarButton.FaceId = _FaceIDRemoveDNT;
					_RemoveDntThisInstanceComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
					_RemoveDntThisInstanceComposerToolBarCommandBarButton.Enabled=false;
					_RemoveDntThisInstanceComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_TranslateComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_TranslateComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_TRANSLATE_TAG";
					_TranslateComposerToolBarCommandBarButton.FaceId = _FaceIDTranslateDocument;
					_TranslateComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
					_TranslateComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					_TranslateComposerToolBarCommandBarButton.BeginGroup=true;

					_SetLanguageForRecipientComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_SetLanguageForRecipientComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_SETLANGUAGEFORRECIPIENT_TAG";
					_SetLanguageForRecipientComposerToolBarCommandBarButton.FaceId = _FaceIDSetLanguageForRecipient;
					_SetLanguageForRecipientComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
					_SetLanguageForRecipientComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton.BeginGroup=true;
					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton.FaceId = _FaceIDAddSelTxtToDict;
					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
					_AddSelectedTextToDictionaryComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_CustomDictionaryComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_CustomDictionaryComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_CUSTOMDICTIONARY_TAG";
					_CustomDictionaryComposerToolBarCommandBarButton.FaceId = _FaceIDCustomDictionary;
					_CustomDictionaryComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
					_CustomDictionaryComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_PropertiesComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_PropertiesComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_PROPERTIES_TAG";
					_PropertiesComposerToolBarCommandBarButton.FaceId = _FaceIDProperty;
					_PropertiesComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
					_PropertiesComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_HelpComposerToolBarCommandBarButton=(CommandBarButton)TalnoliaOutlookToolbar.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_HelpComposerToolBarCommandBarButton.Tag="QUALAVEL_CBB_HELP_TAG";
					_HelpComposerToolBarCommandBarButton.BeginGroup=true;
					_HelpComposerToolBarCommandBarButton.FaceId = _FaceIDHelp;
					_HelpComposerToolBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
					_HelpComposerToolBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		private CommandBar FindOutlookToolbar()
		{
			CommandBar _OutlookQualaVel=null;
			foreach ( CommandBar cb in ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars)
			{
				if(cb.Name=="Talnolia Outlook Toolbar")
				{
					_OutlookQualaVel=cb;
					break;
				}
			}
			return _OutlookQualaVel;
		}
		private void AddWordMenu()
		{
			
			try
			{
				TalnoliaWordMenu = FindWordMenu();
				if (TalnoliaWordMenu==null)
				{
					CommandBar _MenuBarWord=((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars["Menu Bar"];
					// 30010 is the menu-bar control the trace message refers to as the Help menu;
					// the Talnolia menu is inserted at its index so it sits just before it.
					CommandBarControl _HelpMenu=_MenuBarWord.FindControl(System.Type.Missing, 30010, System.Type.Missing, System.Type.Missing, System.Type.Missing);
					int _Position;
					// If no such control is found, Controls.Count is used as the position, which
					// inserts the menu before the last existing control; for example, with 9
					// controls it goes before the 9th.
					if(_HelpMenu==null)
					{
						_Position=_MenuBarWord.Controls.Count;
						CTransTrace.WriteLine(this,string.Format("Help menu item not found on MenuBar. Position = {0:N}",_Position));
					}
					else
					{
						_Position=_HelpMenu.Index;
					}
					TalnoliaWordMenu = (CommandBarPopup)_MenuBarWord.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, _Position, false);
					TalnoliaWordMenu.Caption=_TransLocalisation.GetResourceString("CBP_TALNOLIA_CAPTION");
					// This tag is what FindWordMenu, WindowActivate and OnBeginShutdown search
					// for, so it must stay equal to the strings used there.
					TalnoliaWordMenu.DescriptionText="Talnolia Word Menu";
					TalnoliaWordMenu.Tag	="Talnolia Word Menu";
					// Kept disabled and hidden until its items are added below; it is enabled and
					// shown at the end of the fill.
					TalnoliaWordMenu.Enabled=false;
					TalnoliaWordMenu.Visible=false;
				}
				if(TalnoliaWordMenu != null)
				{
					while(TalnoliaWordMenu.Controls.Count>0)
						TalnoliaWordMenu.Controls[1].Delete(System.Type.Missing);
					_PopDoNotTranslate=_TransWord. _AddCommandBarWordPopup(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage10"),_TransLocalisation.GetResourceString("WordMessage11"));
					_MnuBtnDNTThisInstance=_TransWord. _AddCommandBarWordButton(_PopDoNotTranslate,_TransLocalisation.GetResourceString("WordMessage12"),false,_TransLocalisation.GetResourceString("WordMessage13"),_FaceIDDNTSelectedText);
					_MnuBtnDNTThisInstanceTag=_MnuBtnDNTThisInstance.Tag;

					_MnuBtnHightlight =_TransWord. _AddCommandBarWordButton(_PopDoNotTranslate,_TransLocalisation.GetResourceString("WordMessage118"),false,_TransLocalisation.GetResourceString("WordMessage118Tag"),_FaceIDHighlight);
					_MnuBtnHightlightTag = _MnuBtnHightlight.Tag;

					_MnuBtnRemove =_TransWord. _AddCommandBarWordButton(_PopDoNotTranslate,_TransLocalisation.GetResourceString("WordMessage200"),false,_TransLocalisation.GetResourceString("WordMessage200Tag"),_FaceIDRemoveDNT);
					_MnuBtnRemoveTag = _MnuBtnRemove.Tag;
					_MnuBtnRemove.Enabled=false;

					_MnuBtnDNTInAnyDocument=_TransWord. _AddCommandBarWordButton(_PopDoNotTranslate,_TransLocalisation.GetResourceString("WordMessage16"),true,_TransLocalisation.GetResourceString("WordMessage17"),_FaceIDDNTAnyDocument);
					_MnuBtnDNTInAnyDocumentTag=_MnuBtnDNTInAnyDocument.Tag;

					_PopTranslate=_TransWord. _AddCommandBarWordPopup(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage18"),_TransLocalisation.GetResourceString("WordMessage19"));
					_MnuBtnTranslateText=_TransWord. _AddCommandBarWordButton(_PopTranslate,_TransLocalisation.GetResourceString("WordMessage20"),false,_TransLocalisation.GetResourceString("WordMessage77"),_FaceIDTranslateSelText);
					_MnuBtnTranslateTextTag=_MnuBtnTranslateText.Tag;
					
					_MnuBtnTranslateDocument=_TransWord. _AddCommandBarWordButton(_PopTranslate,_TransLocalisation.GetResourceString("WordMessage22"),false,_TransLocalisation.GetResourceString("WordMessage23"),_FaceIDTranslateDocument);
					_MnuBtnTranslateDocumentTag=_MnuBtnTranslateDocument.Tag;
					
					_PopDictionary=_TransWord. _AddCommandBarWordPopup(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage24"),_TransLocalisation.GetResourceString("WordMessage25"));
					
					_MnuBtnAddTextToDictionary=_TransWord. _AddCommandBarWordButton(_PopDictionary,_TransLocalisation.GetResourceString("WordMessage26"),true,"Menu" + _TransLocalisation.GetResourceString("WordMessage5"),_FaceIDAddSelTxtToDict);
					_MnuBtnAddTextToDictionaryTag=_MnuBtnAddTextToDictionary.Tag;
					
					_PopTools=_TransWord. _AddCommandBarWordPopup(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage34"),_TransLocalisation.GetResourceString("WordMessage35"));
					_MnuBtnLoadFromCustomDictionary =_TransWord. _AddCommandBarWordButton(_PopTools,_TransLocalisation.GetResourceString("WordMessage36"),true,"Menu" + _TransLocalisation.GetResourceString("WordMessage37"),_FaceIDCustomDictionary);
					_MnuBtnLoadFromCustomDictionaryTag=_MnuBtnLoadFromCustomDictionary.Tag;
					
					_MnuBtnDetectLanguage =_TransWord. _AddCommandBarWordButton(_PopTools,_TransLocalisation.GetResourceString("WordMessage38"),true,"Menu" + _TransLocalisation.GetResourceString("WordMessage39"),_FaceIDDetectLanguage);
					_MnuBtnDetectLanguageTag=_MnuBtnDetectLanguage.Tag;
					
					_MnuBtnProperties =_TransWord. _AddCommandBarWordButton(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage40"),true,_TransLocalisation.GetResourceString("WordMessage41"),_FaceIDProperty);
					_MnuBtnPropertiesTag=_MnuBtnProperties.Tag;
					
					_PopViewToolBar=_TransWord. _AddCommandBarWordPopup(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage42"),_TransLocalisation.GetResourceString("WordMessage43"));
					// The two view items get icon 0 and act as check items; their pressed state is
					// set by AddWordToolbar and switched by the enable click handlers.
					_MnuBtnEnableCustomDictionary =_TransWord. _AddCommandBarWordButton(_PopViewToolBar,_TransLocalisation.GetResourceString("WordMessage36A"),false,_TransLocalisation.GetResourceString("WordMessage44"),0);
					_MnuBtnEnableCustomDictionaryTag=_MnuBtnEnableCustomDictionary.Tag ;
					_MnuBtnEnableDetectLanguage=_TransWord. _AddCommandBarWordButton(_PopViewToolBar,_TransLocalisation.GetResourceString("WordMessage46"),false,_TransLocalisation.GetResourceString("WordMessage45"),0);
					_MnuBtnEnableDetectLanguageTag=_MnuBtnEnableDetectLanguage.Tag ;

					_MnuBtnHelp =_TransWord. _AddCommandBarWordButton(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage47"),true,_TransLocalisation.GetResourceString("WordMessage48"),_FaceIDHelp);
					_MnuBtnHelpTag = _MnuBtnHelp.Tag;
					
					_MnuBtnAbout =_TransWord. _AddCommandBarWordButton(TalnoliaWordMenu,_TransLocalisation.GetResourceString("WordMessage49"),true,_TransLocalisation.GetResourceString("WordMessage50"),_FaceIDAbout);
					_MnuBtnAboutTag =_MnuBtnAbout.Tag;
					
					TalnoliaWordMenu.Enabled=true;
					TalnoliaWordMenu.Visible=true;
  
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}
		}
		private CommandBarPopup FindWordMenu()
		{
			CommandBarPopup _WordMenu=null;
			CommandBar _MenuBarWord=((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars["Menu Bar"];
			// Only the top-level controls of the menu bar are checked, and the match is cast to a
			// popup.
			foreach(CommandBarControl cm in _MenuBarWord.Controls)
			{
				if(cm.Tag =="Talnolia Word Menu")
				{
					_WordMenu=(CommandBarPopup)cm;
					break;
				}

			}
			return _WordMenu;
		}


		private void AddOutlookMenu()
		{

			try
			{
				TalnoliaOutlookMenu = FindOutlookMenu();
				if (TalnoliaOutlookMenu==null)
				{
					CommandBar _MenuBarOutlook=((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars["Menu Bar"];
					// Placed the same way as the Word menu: just before the control with id 30010,
					// or before the last control when that id is not found.
					CommandBarControl _HelpMenu=_MenuBarOutlook.FindControl(System.Type.Missing, 30010, System.Type.Missing, System.Type.Missing, System.Type.Missing);
					int _Position;
					if(_HelpMenu==null)
					{
						_Position=_MenuBarOutlook.Controls.Count;
						CTransTrace.WriteLine(this,string.Format("Help menu item not found on MenuBar. Position = {0:N}",_Position));
					}
					else
					{
						_Position=_HelpMenu.Index;
					}
					TalnoliaOutlookMenu = (CommandBarPopup)_MenuBarOutlook.Controls.Add(MsoControlType.msoControlPopup,  System.Type.Missing, System.Type.Missing, _Position, false);
					TalnoliaOutlookMenu.Caption	= _TransLocalisation.GetResourceString("CBP_TALNOLIA_CAPTION");
					TalnoliaOutlookMenu.DescriptionText="Talnolia Outlook Menu";	
					TalnoliaOutlookMenu.Tag			    = "Talnolia Outlook Menu";
					TalnoliaOutlookMenu.Enabled=false;
					TalnoliaOutlookMenu.Visible=false;
				}
				if(TalnoliaOutlookMenu!= null)
				{
					while(TalnoliaOutlookMenu.Controls.Count>0)
						TalnoliaOutlookMenu.Controls[1].Delete(System.Type.Missing);
					// Every Outlook-side item gets a fixed tag string, an icon, a tooltip and the
					// icon-and-caption style; BeginGroup draws a separator above the grouped
					// items.
					_SetLanguageForRecipientComposerMenuBarCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_SetLanguageForRecipientComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_CAPTION");
					_SetLanguageForRecipientComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_SETLANGUAGEFORRECIPIENT_TAG";
					_SetLanguageForRecipientComposerMenuBarCommandBarButton.FaceId = _FaceIDSetLanguageForRecipient;
					_SetLanguageForRecipientComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_SETLANGUAGEFORRECIPIENT_TOOLTIP");
					_SetLanguageForRecipientComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_TranslateComposerMenuBarCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_TranslateComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_TRANSLATE_CAPTION");
					_TranslateComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_TRANSLATE_TAG";
					_TranslateComposerMenuBarCommandBarButton.FaceId = _FaceIDTranslateDocument;
					_TranslateComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_TRANSLATE_TOOLTIP");
					_TranslateComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_DictionaryComposerMenuBarCommandBarPopup=(CommandBarPopup)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, false );
					_DictionaryComposerMenuBarCommandBarPopup.Caption=_TransLocalisation.GetResourceString("CBP_DICTIONARY_CAPTION");
					_DictionaryComposerMenuBarCommandBarPopup.Tag="TALNOLIA_MENUBAR_CBP_DICTIONARY_TAG";
					_DictionaryComposerMenuBarCommandBarPopup.BeginGroup=true;
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton=(CommandBarButton)_DictionaryComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_CAPTION");
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_ADDSELECTEDTEXTTODICTIONARY_TAG";
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.BeginGroup=true;
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.FaceId = _FaceIDAddSelTxtToDict;
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_ADDSELECTEDTEXTTODICTIONARY_TOOLTIP");
					_AddSelectedTextToDictionaryComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_DonotTranslateComposerMenuBarCommandBarPopup=(CommandBarPopup)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, false );
					_DonotTranslateComposerMenuBarCommandBarPopup.Tag="TALNOLIA_MENUBAR_CBP_DONOTTRANSLATE_TAG";
					_DonotTranslateComposerMenuBarCommandBarPopup.Caption=_TransLocalisation.GetResourceString("CBP_DONOTTRANSLATE_CAPTION");
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton=(CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_CAPTION");
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_DNT_THISINSTANCE_TAG";
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDDNTSelectedText;
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_THISINSTANCE_TOOLTIP");
					_DonotTranslateThisInstanceComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton=(CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_CAPTION");
					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_DNT_ANYDOCUMENT_TAG";
					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.FaceId = _FaceIDDNTAnyDocument;
					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DONOTTRANSLATE_INANYDOCUMENT_TOOLTIP");
					_DonotTranslateInAnyDocumentComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_HightLightDntThisInstanceComposerMenuBarCommandBarButton=(CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_CAPTION");
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_DNT_HIGLIGHT_TAG";
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDHighlight;
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_HIGLIGHT_ON_TOOLTIP");
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					_HightLightDntThisInstanceComposerMenuBarCommandBarButton.BeginGroup=true;

					_RemoveDntThisInstanceComposerMenuBarCommandBarButton=(CommandBarButton)_DonotTranslateComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_DNT_REMOVE_CAPTION");
					// The remove item uses the same fixed tag as the Outlook toolbar's remove
					// button; the highlight methods find it on the menu bar by that tag and start
					// it disabled.
					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.Tag="QUALAVEL_CBB_DNT_REMOVE_TAG";
					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.FaceId = _FaceIDRemoveDNT;
					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_DNT_REMOVE_TOOLTIP");
					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.Enabled=false;

					_RemoveDntThisInstanceComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_ToolsComposerMenuBarCommandBarPopup=(CommandBarPopup)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, false );
					_ToolsComposerMenuBarCommandBarPopup.Caption=_TransLocalisation.GetResourceString("CBB_TOOLS_CAPTION");
					_ToolsComposerMenuBarCommandBarPopup.Tag="TALNOLIA_MENUBAR_CBP_TOOLS_TAG";
					_ToolsComposerMenuBarCommandBarPopup.BeginGroup=true;
					_CustomDictionaryComposerMenuBarCommandBarButton=(CommandBarButton)_ToolsComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_CustomDictionaryComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
					_CustomDictionaryComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_TAG";
					_CustomDictionaryComposerMenuBarCommandBarButton.FaceId = _FaceIDCustomDictionary;
					_CustomDictionaryComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
					_CustomDictionaryComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					_PropertiesComposerMenuBarCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_PropertiesComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_PROPERTIES_CAPTION");
					_PropertiesComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_PROPERTIES_TAG";
					_PropertiesComposerMenuBarCommandBarButton.FaceId = _FaceIDProperty;
					_PropertiesComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_PROPERTIES_TOOLTIP");
					_PropertiesComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					_ViewToolBarComposerMenuBarCommandBarPopup=(CommandBarPopup)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_ViewToolBarComposerMenuBarCommandBarPopup.Caption=_TransLocalisation.GetResourceString("CBP_VIEWTOOLBAR_CAPTION");
					_ViewToolBarComposerMenuBarCommandBarPopup.Tag="TALNOLIA_MENUBAR_CBP_VIEWTOOLBAR_TAG";
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton=(CommandBarButton)_ViewToolBarComposerMenuBarCommandBarPopup.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_CAPTION");
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_CUSTOMDICTIONARY_VIEWTOOLBAR_TAG";
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_CUSTOMDICTIONARY_TOOLTIP");
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
					// This view item starts pressed.
					_CustomDictionaryViewToolBarComposerMenuBarCommandBarButton.State=MsoButtonState.msoButtonDown;
					_HelpComposerMenuBarCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_HelpComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_HELP_CAPTION");
					_HelpComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_HELP_TAG";
					_HelpComposerMenuBarCommandBarButton.BeginGroup=true;
					_HelpComposerMenuBarCommandBarButton.FaceId = _FaceIDHelp;
					_HelpComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_HELP_TOOLTIP");
					_HelpComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_GettingStartedContactMenuCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_GettingStartedContactMenuCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_GETTING_STARTED_CAPTION");
					_GettingStartedContactMenuCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_GETTING_STARTED_TAG";
					_GettingStartedContactMenuCommandBarButton.BeginGroup=true;
					_GettingStartedContactMenuCommandBarButton.FaceId = _FaceIDGettingStarted;
					_GettingStartedContactMenuCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_GETTING_STARTED_TOOLTIP");
					_GettingStartedContactMenuCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

					_AboutTalnoliaComposerMenuBarCommandBarButton=(CommandBarButton)TalnoliaOutlookMenu.Controls.Add( MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
					_AboutTalnoliaComposerMenuBarCommandBarButton.Caption=_TransLocalisation.GetResourceString("CBB_ABOUT_CAPTION");
					_AboutTalnoliaComposerMenuBarCommandBarButton.Tag="TALNOLIA_MENUBAR_CBB_ABOUT_TAG";
					_AboutTalnoliaComposerMenuBarCommandBarButton.BeginGroup=true;
					_AboutTalnoliaComposerMenuBarCommandBarButton.FaceId = _FaceIDAbout;
					_AboutTalnoliaComposerMenuBarCommandBarButton.TooltipText=_TransLocalisation.GetResourceString("CBB_ABOUT_TOOLTIP");
					_AboutTalnoliaComposerMenuBarCommandBarButton.Style= Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
			}

		}

		private CommandBarPopup FindOutlookMenu()
		{
			CommandBarPopup _OutlookMenu=null;
			CommandBar _MenuBarWord=((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars["Menu Bar"];
			// Same top-level search as FindWordMenu, for the Outlook menu's tag.
			foreach(CommandBarControl cm in _MenuBarWord.Controls)
			{
				if(cm.Tag =="Talnolia Outlook Menu")
				{
					_OutlookMenu=(CommandBarPopup)cm;
					break;
				}

			}
			return _OutlookMenu;
		}
		
		
		private bool _IsAlreadyTranslated(Microsoft.Office.Interop.Word.Document pDocument)
		{
			try
			{
				// Reads the translated flag with false as the third argument and compares the
				// result with "true" exactly, in that case; a failing read is logged and counts as
				// not translated.
				if(_TransWord._GetvariableValue(CONST_TRANSLATED_FLAG,pDocument,false)=="true" )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				return false;
			}
		}
		private string _GetFromRegistry()
		{	
			string _URL="";
			try
			{
				// Reads the web service URL from the URL value in the vendor's WS key under HKLM
				// Software; a missing key or value gives an empty string.
				Microsoft.Win32.RegistryKey o1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software") ;
				Microsoft.Win32.RegistryKey o2 = o1.OpenSubKey("Talnolia\\WS");
				_URL = (string)o2.GetValue("URL");
				if(_URL == null)
				{
					_URL = "";
				}
				return _URL;
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				return "";
			}
		}
		private void _SetCorpUserProperties()
		{
			try
			{
				// The service proxy is created once, on first use, with its URL from the registry.
				if(_TransWebService==null)
				{
					
					_TransWebService = new Talnolia.TransClient.AddIn.Word.TalnoliaWS.CTransWebService();
					_TransWebService.Url=_GetFromRegistry();
				}
				// Preferences are queried by number: 2 gives the translation-allowed flag, 8 the
				// maximum document size, 12 formality and 11 multi-mode translation. For the
				// flags, "1" means true.
				bool _TranslationAllowed = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,2).Equals("1"))?true:false;
				int _MaxDocSize=0;
				bool _Formality=false;
				bool _MultiTrans=false;
				_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,8);
				// Convert.ToInt32 throws on a non-numeric answer; that is logged and rethrown to
				// the calling handler.
				_MaxDocSize = System.Convert.ToInt32(_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,8));
				_ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord=_MaxDocSize;
				_Formality = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,12).Equals("1"))?true:false;
				_MultiTrans = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,11).Equals("1"))?true:false;
				
				// Each user property is assigned only when it differs from the server value.
				if(_ObjUserClass.FormalityForWord != _Formality)
				{
					_ObjUserClass.FormalityForWord=_Formality;
				}
				if(_ObjUserClass.MultiModeTranslationForWord != _MultiTrans)
				{
					_ObjUserClass.MultiModeTranslationForWord=_MultiTrans;
				}
				if(_ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord != _MaxDocSize)
				{
					_ObjUserClass.MaximumSizeOfDocumentToBeTranslatedForWord=_MaxDocSize;
				}
				if(_ObjUserClass.UseTranslationServiceForWord != _TranslationAllowed)
				{
					_ObjUserClass.UseTranslationServiceForWord=_TranslationAllowed;
				}
			}
			catch (System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}

		
		private void _GetDocumentSpecificProperties(Microsoft.Office.Interop.Word.Document pDocument)
		{
			try
			{
				// Seeds the document variables from the user's defaults when the source-language
				// variable is missing, then loads all five into the shared fields.
				if (!(_TransWord._VariableExists(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD,pDocument)))
				{
					_AddDocumentSpecificVariables(pDocument);
				}
				_DocumentSpecificSourceLanguage=_TransWord._GetvariableValue(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD,pDocument);
				_DocumentSpecificTargetLanguage=_TransWord._GetvariableValue(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD,pDocument);
				_DocumentSpecificFormality=(_TransWord._GetvariableValue(_TransConstants.CONST_FORMALITY_FOR_WORD,pDocument).ToLower().Equals ("true"))?true:false;
				_DocumentSpecificMultiModeTranslation=(_TransWord._GetvariableValue(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD,pDocument).ToLower().Equals ("true"))?true:false;
				_DocumentSpecificDictionaryProfile=_TransWord._GetvariableValue(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD,pDocument);

			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		
		
		
		private void _AddDocumentSpecificVariables(Microsoft.Office.Interop.Word.Document pDocument)
		{
			try
			{
				// All five variables are added together, and only when the source-language one is
				// absent; the booleans are stored with bool.ToString(), that is "True" or "False",
				// which the loader reads in any case.
				if(!(_TransWord._VariableExists(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD,pDocument)))
				{
					_TransWord._AddVariable(_TransConstants.CONST_SOURCE_LANGUAGE_FOR_WORD,_ObjUserClass.SourceLanguageForWord,pDocument);
					_TransWord._AddVariable(_TransConstants.CONST_TARGET_LANGUAGE_FOR_WORD,_ObjUserClass.TargetLanguageForWord,pDocument);
					_TransWord._AddVariable(_TransConstants.CONST_FORMALITY_FOR_WORD,_ObjUserClass.FormalityForWord.ToString(),pDocument);
					_TransWord._AddVariable(_TransConstants.CONST_DICTIONARY_PROFILE_FOR_WORD,_ObjUserClass.DictionaryProfileForWord,pDocument);
					_TransWord._AddVariable(_TransConstants.CONST_MULTI_MODE_TRANSLATION_FOR_WORD,_ObjUserClass.MultiModeTranslationForWord.ToString(),pDocument);
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}	
		
		private void _DisplayError(string pMessage)
		{
			// Shows the message in a box titled with WordMessage59, except a message of exactly
			// "?", which is not shown.
			if(pMessage != "?")
			{
				System.Windows.Forms.MessageBox.Show(pMessage,_TransLocalisation.GetResourceString("WordMessage59"));
			}
		}
		private void _DisplayTranslationDialog(eTranslation pTranslationMode,CommandBarButton pButton)
		{
			try
			{
				bool _TranslationAllowed=false;
				// The corporate permission is checked against _TransWebService before the dialog
				// opens; any answer other than "1" shows a message and returns.
				if(_ObjUserClass.IsCorpUser)
				{
					_TranslationAllowed = (_TransWebService.QueryUserPreferences(_ObjUserClass.EmailAddress,2).Equals("1"))?true:false;
					if(!_TranslationAllowed)
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage56"));
						return;
					}
				}

				
				_GetDocumentSpecificProperties(_ActiveDocument);
				string _FormalityType="N";
				if(_DocumentSpecificFormality)
				{
					_FormalityType=_TransLocalisation.GetResourceString("WordMessage55");
				}
				else
				{
					_FormalityType=_TransLocalisation.GetResourceString("WordMessage56");
				}
				string _EntryType="S";
				if(_DocumentSpecificMultiModeTranslation)
				{
					_EntryType=_TransLocalisation.GetResourceString("WordMessage75");
				}
				else
				{
					_EntryType=_TransLocalisation.GetResourceString("WordMessage58");
				}
				string _OperationsType="";
				// The operation caption that the dialog shows is taken from one of three resources
				// by mode.
				if(pTranslationMode == eTranslation.TRANSLATE_TEXT)
				{
					_OperationsType=_TransLocalisation.GetResourceString("WordMessage92");
				}
				if(pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
				{
					_OperationsType=_TransLocalisation.GetResourceString("WordMessage93");
				}
				if(pTranslationMode == eTranslation.TRANSLATION_CHECK)
				{
					_OperationsType=_TransLocalisation.GetResourceString("WordMessage94");
				}


				DialogForm _TD=new DialogForm(_ActiveDocument.Name,
					_DocumentSpecificSourceLanguage,
					_DocumentSpecificTargetLanguage,
					_DocumentSpecificFormality,
					_DocumentSpecificMultiModeTranslation,
					_OperationsType,
					_ObjUserClass.LocalisationLanguageId,
					_DocumentSpecificDictionaryProfile,
					_ObjUserClass.EmailAddress);
				_TD.ShowDialog();
				// The dialog's choices overwrite the shared document fields whether or not the
				// user confirmed; they are not written back to the document variables here.
				_DocumentSpecificSourceLanguage=_TD.SourceLanguage;
				_DocumentSpecificTargetLanguage=_TD.TargetLanguage;
				_DocumentSpecificMultiModeTranslation=_TD.MultiModeTranslation;
				_DocumentSpecificFormality = _TD.Formality;
				_DocumentSpecificDictionaryProfile=_TD.DictionaryProfile ;
				if (pTranslationMode == eTranslation.TRANSLATE_TEXT)
				{
					if(_TD.Mode== DialogMode.Confirm)
					{
						// The command-center process is started, if it is not running, before the
						// request is submitted.
						_StartTalnoliaComandCenter();
						_TranslateText(_TD.SourceLanguage,_TD.TargetLanguage,_TD.Formality,_TD.MultiModeTranslation,_DocumentSpecificDictionaryProfile);
					}
				}
				else if(pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
				{
					if(_TD.Mode== DialogMode.Confirm)
					{
						_StartTalnoliaComandCenter();
						
						
						
						CTransRequestSubmit _Package=new CTransRequestSubmit();
						// The whole saved file is submitted by its full path as request type 5
						// with the document's settings.
						_Package.Submit(_ObjUserClass.EmailAddress,_DocumentSpecificSourceLanguage,_DocumentSpecificTargetLanguage,_ActiveDocument.FullName,(ERequestType)5,_RequestFilePath,_DocumentSpecificFormality,_DocumentSpecificMultiModeTranslation,_DocumentSpecificDictionaryProfile);
					}
				}
				else if(pTranslationMode == eTranslation.TRANSLATION_CHECK)
				{
					if(_TD.Mode== DialogMode.Confirm)
					{
						_StartTalnoliaComandCenter();
				
						
						CTransRequestSubmit _Package=new CTransRequestSubmit();
						_Package.Submit(_ObjUserClass.EmailAddress,_DocumentSpecificSourceLanguage,_DocumentSpecificTargetLanguage,_ActiveDocument.FullName,(ERequestType)6,_RequestFilePath,_ActiveDocument.Name,_DocumentSpecificFormality,_DocumentSpecificMultiModeTranslation,_DocumentSpecificDictionaryProfile);
						// The check job is recorded with bookmark name "check" and job name "C-"
						// plus the document name, which is the prefix the file watcher recognises.
						_SelectedTextJob.AddData("check","C-" + _ActiveDocument.Name,_ActiveDocument.Name);
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}
		private bool _CheckForOccurenceInUSD(string pSearchText)
		{
		
			try
			{
				return false;
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}
		private bool _CheckIfMarkedAsDNT(Microsoft.Office.Interop.Word.Document _pDocument)
		{
			try
			{
				// Returns true, after WordMessage111, when the selection text cannot be read;
				// otherwise _CheckForOccurenceInUSD decides. Callers mark or delete only when this
				// returns false.
				string _SelectedTextBkp="";
				bool _SelectionSucceed=false;
				try
				{
					_SelectedTextBkp=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text.Trim();
					_SelectionSucceed=true;
				}
				catch
				{}
				if(_SelectionSucceed)
				{
					if(_CheckForOccurenceInUSD(_SelectedTextBkp))
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage79"));
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage111"));
					return true;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
	
		private bool _IsBookMarkedAsDNT(Microsoft.Office.Interop.Word.Document _pDocument)
		{
			try
			{
				// Resolves the selection's BookmarkID to a bookmark in the document and in the
				// selection, and tests the selection one's name for the do-not-translate prefix;
				// any error, such as no bookmark, gives false.
				object _SelectionBookmarkId;
				_SelectionBookmarkId =((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.BookmarkID;
				Bookmark _SelBkMark=_TransWord._GetBookMark(_pDocument,_SelectionBookmarkId);
				string _BkId=_SelBkMark.Name;
				Bookmark _tmpBookMark=_TransWord._GetBookMark(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection,_SelectionBookmarkId);
				string _tmpBookMarkName=_tmpBookMark.Name;
				if(_tmpBookMarkName.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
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
		
		private bool _IsBookMarkedAsDNT(Microsoft.Office.Interop.Word.Document _pDocument,Microsoft.Office.Interop.Word.Bookmark _pBookMark)
		{
			try
			{
				// Tests one bookmark's name for the do-not-translate prefix; a failing read gives
				// false.
				string _tmpBookMarkName=_pBookMark.Name;
				
				if(_tmpBookMarkName.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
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
		/// This method replaces the marked with their existing clean counterparts if already existing
		/// </summary>
		private void _MarkForDNTThisInstance()
		{
			try
			{
				bool _BookMarkShift=false;
				bool _TranslatedTextExists=false;
				// Scans the bookmarks in the selection. A translated-text bookmark blocks marking
				// with WordMessage117, while existing do-not-translate bookmarks are unhighlighted
				// and deleted, so the new mark replaces them.
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks.Count > 0)
				{
					//Check for translated text.
					foreach(Bookmark _lBookMark in((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks)
					{
						if(_lBookMark.Name.StartsWith(_TransConstants.CONST_TRANSLATED_TEXT))
						{
							_TranslatedTextExists=true;
						}
						if(_lBookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
						{
							_BookMarkShift=true;
						}
					}
				}
				if(_TranslatedTextExists)
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage117"));
				}
				else
				{
					if(_BookMarkShift)
					{
						// A copy is walked, so that the deletions skip none.
						foreach(Bookmark _BookMarkList in((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Bookmarks.Cast<Bookmark>().ToList())
						{
							if(_BookMarkList.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
							{
								_DNTHighlight("OFF",_BookMarkList);
								_BookMarkList.Delete();
							}
						}
					}
					if(!_CheckIfMarkedAsDNT(_ActiveDocument))
					{
						// The new bookmark's name is the do-not-translate prefix plus the
						// document's DNT counter. The counter is incremented only after the
						// bookmark is added, so the next mark gets a new name.
						string _IndexString=_TransWord._GetvariableValue(_TransConstants.CONST_DO_NOT_TRANSLATE_COUNT,_ActiveDocument);
						string _pBookMarkName=_TransConstants.CONST_DO_NOT_TRANSLATE + _IndexString;
					
						_TransWord._AddBookMark(_pBookMarkName,((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Range,_ActiveDocument);

						// A new mark is highlighted at once when the document's mode is "ON", so
						// it looks like the existing marks.
						string _HighlightMode=_TransWord._GetvariableValue("HighlightMode",_ActiveDocument,"OFF");
						if (_HighlightMode.Equals("ON"))
						{
							_DNTHighlight("ON",_TransWord._GetBookMark(_ActiveDocument,_pBookMarkName));
						}
						_TransWord._IncrementVariable(_TransConstants.CONST_DO_NOT_TRANSLATE_COUNT,_ActiveDocument);
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
			
		}

		public  int GetLastTransCountFromRegistry()
		{
			try
			{
				// Keeps a per-user counter in a LastTranslationCount subkey of the vendor key
				// under HKCU: the stored number plus one is written back and returned. If the
				// subkey or value is missing or not numeric, the subkey is created and 1 is used.
				// Example: stored "7" gives 8.
				int retString=0;
				Microsoft.Win32.RegistryKey o1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE");
				Microsoft.Win32.RegistryKey o3 = o1.OpenSubKey("Talnolia",true);
				Microsoft.Win32.RegistryKey o2 ;
				
				try
				{
					o2= o3.OpenSubKey("LastTranslationCount",true);
					retString = Convert.ToInt32(o2.GetValue("LastTranslationCount").ToString());
					retString++;
				}
				catch
				{
					o2= o3.CreateSubKey("LastTranslationCount");
					retString=1;
				}
				
				
					o2.SetValue("LastTranslationCount",	retString.ToString());
	
				return retString;
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		public Microsoft.Office.Interop.Word.WdColorIndex GetHighLightColorFromRegistry()
		{
			try
			{
				// Reads the colour name from a HighlightColor subkey; if it is missing, the subkey
				// is created and "wdTeal" stored and used. _TransWord.GetColor turns the name into
				// a colour index.
				string retString="";
				Microsoft.Win32.RegistryKey o1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE");
				Microsoft.Win32.RegistryKey o3 = o1.OpenSubKey("Talnolia",true);
				Microsoft.Win32.RegistryKey o2 ;
				
				try
				{
					o2= o3.OpenSubKey("HighlightColor",true);
					retString = o2.GetValue("HighlightColor").ToString();
				}
				catch
				{
					o2= o3.CreateSubKey("HighlightColor");
					retString="wdTeal";
					o2.SetValue("HighlightColor","wdTeal");
				}
				return _TransWord.GetColor(retString);
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}



		private void _TranslateText(string _pDocumentSpecificSourceLanguage,string _pDocumentSpecificTargetLanguage,bool _pDocumentSpecificFormality,bool _pDocumentSpecificMultiModeTranslation, string _pDocumentSprcificDictionaryProfile)
		{
			try
			{
				
				// Each request takes a fresh number from the registry counter, used in both the
				// bookmark name and the job file name.
				string currentTn=GetLastTransCountFromRegistry ().ToString  ();
				string _BookMarkName=_TransConstants.CONST_TRANSLATE_TEXT + currentTn;
				string sSaveName="";
				string sFullNameNoExt="";
				sSaveName = _ActiveDocument.Name.ToString(); 

				// A ".doc" in the document name is cut off from its first occurrence; other names
				// are used whole. Example: "Report.doc" with counter 3 gives
				// "Report(SelectedText3)", and "Report.rtf" gives "Report.rtf(SelectedText3)".
				if(sSaveName.ToLower().EndsWith(".doc"))
				{
					sFullNameNoExt = sSaveName.Substring(0, sSaveName.ToLower().IndexOf(".doc" ));
				}
				else
				{
					sFullNameNoExt = sSaveName;
				}
				
				
				string _SelectionFileName= sFullNameNoExt + "(SelectedText" + currentTn + ")"; 
				((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Copy();
				// The selection, just copied to the clipboard, is pasted into a document opened at
				// that name in the response folder, given the source's HighlightMode, and closed
				// with true.
				Microsoft.Office.Interop.Word.Document _pDoc = _TransWord._OpenDocument(_ResponseFilePath + "\\" + _SelectionFileName + ".doc", false);
				_pDoc.Content.Paste();
				string _HighlightMode=_TransWord._GetvariableValue("HighlightMode",_ActiveDocument,"OFF");
				_TransWord._SetVariable("HighlightMode",_HighlightMode,_pDoc);
				_TransWord._CloseDocument(_pDoc,true);
				// The original selection is bookmarked under the job's bookmark name, so the
				// result can later replace exactly this range; the job is recorded with "T-" plus
				// the file name and the document's full path.
				_TransWord._AddBookMark(_BookMarkName,((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Range,_ActiveDocument);
				_SelectedTextJob.AddData(_BookMarkName,"T-" + _SelectionFileName,_ActiveDocument.FullName.ToString());
				_TransWord._IncrementVariable(_TransConstants.CONST_SELECTED_TEXT_COUNT,_ActiveDocument);
				CTransRequestSubmit _Package=new CTransRequestSubmit();	
				// The watcher is switched on before the request is submitted, so a quickly
				// returned file is not missed.
				_FileWatcher.EnableRaisingEvents=true;

				_Package.Submit(_ObjUserClass.EmailAddress,_pDocumentSpecificSourceLanguage,_pDocumentSpecificTargetLanguage,_ResponseFilePath + "\\" + _SelectionFileName + ".doc",(ERequestType)4,_RequestFilePath,_SelectionFileName,_pDocumentSpecificFormality,_pDocumentSpecificMultiModeTranslation,_pDocumentSprcificDictionaryProfile);
			}
			
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}

		}




		private void _EnableOrDisableAll(bool pValue)
		{
			try
			{
				// Applies the toolbar rule first, then sets help, about and properties items to
				// the same value.
				_EnableOrDisableToolbars(pValue);

				_MnuBtnHelp.Enabled=pValue;
				_BtnHelp.Enabled=pValue;
				_MnuBtnAbout.Enabled=pValue;
				_BtnProperties.Enabled=pValue;
				_MnuBtnProperties.Enabled=pValue;
				
				

			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private void _EnableOrDisableToolbars(bool pValue)
		{
			
			try
			{
				// Does nothing unless Word bars exist. Buttons are found again by their saved
				// tags, recursively on the menu bar and on the add-in toolbar.
				if(WordCommandBars)
				{
					object missing = System.Reflection.Missing.Value;
					CommandBars _bars = ((Microsoft.Office.Interop.Word._Application)WordApplication).CommandBars;
					CommandBar _Bar1= null;
					CommandBar _Bar2=null;
					_Bar1 = _bars["Menu Bar"];
					_Bar2 = _bars["Talnolia Word Toolbar"];

					CommandBarButton _DNTThisInstanceMenu=null;
					CommandBarButton _DNTInAnyDocumentMenu=null;
					CommandBarButton _HightlightMenu=null;
					CommandBarButton _RemoveMenu=null;
					CommandBarButton _TranslateToolBarMenu=null;
					CommandBarButton _TranslateDocumentMenu=null;
					CommandBarButton _AddToDictionaryMenu=null;
					CommandBarButton _LoadFromCustomDictionaryMenu=null;
					CommandBarButton _DetectLanguageMenu=null;
					CommandBarButton _PropertiesMenu=null;
					CommandBarButton _EnableDetectLanguageMenu=null;
					CommandBarButton _EnableCustomDictionaryMenu=null;
					CommandBarButton _HelpMenu=null;
					CommandBarButton _AboutMenu=null;
					
					CommandBarButton _DNTThisInstanceToolBarMenu=null;
					CommandBarButton _DNTInAnyDocumentToolBarMenu=null;
					CommandBarButton _HightlightToolBarMenu=null;
					CommandBarButton _RemoveToolBarMenu=null;
					CommandBarButton _TranslateMenu=null;
					CommandBarButton _TranslateDocumentToolBarMenu=null;
					CommandBarButton _AddToDictionaryToolBarMenu=null;
					CommandBarButton _LoadFromCustomDictionaryToolBarMenu=null;
					CommandBarButton _DetectLanguageToolBarMenu=null;
					CommandBarButton _PropertiesToolBarMenu=null;
					CommandBarButton _HelpToolBarMenu=null;
					
					if(_Bar1 != null)
					{
						_DNTThisInstanceMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnDNTThisInstanceTag,missing,true);
						_DNTInAnyDocumentMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnDNTInAnyDocumentTag,missing,true);
						_HightlightMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnHightlightTag,missing,true);
						_RemoveMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnRemoveTag,missing,true);
						_TranslateToolBarMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnTranslateTextTag,missing,true);
						_TranslateDocumentMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnTranslateDocumentTag,missing,true);
						_AddToDictionaryMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnAddTextToDictionaryTag,missing,true);
						_LoadFromCustomDictionaryMenu= (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnLoadFromCustomDictionaryTag,missing,true);
						_DetectLanguageMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnDetectLanguageTag,missing,true);
						_PropertiesMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnPropertiesTag,missing,true);
						_EnableDetectLanguageMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnEnableDetectLanguageTag,missing,true);
						_EnableCustomDictionaryMenu = (CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnEnableCustomDictionaryTag,missing,true);
						_HelpMenu=(CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnHelpTag,missing,true);
						_AboutMenu=(CommandBarButton)_Bar1.FindControl(MsoControlType.msoControlButton,missing,_MnuBtnAboutTag,missing,true);
					
					}
					if(_Bar2 != null)
					{
						_DNTThisInstanceToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnDNTThisInstanceTag,missing,true);
						_DNTInAnyDocumentToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnDNTInAnyDocumentTag,missing,true);
						_HightlightToolBarMenu= (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnHightlightTag,missing,true);
						_RemoveToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnRemoveTag,missing,true);
						_TranslateMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnTranslateTextTag,missing,true);
						_TranslateDocumentToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnTranslateDocumentTag,missing,true);
						_AddToDictionaryToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnAddTextToDictionaryTag,missing,true);
						_LoadFromCustomDictionaryToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnLoadFromCustomDictionaryTag,missing,true);
						_DetectLanguageToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnDetectLanguageTag,missing,true);
						_PropertiesToolBarMenu = (CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnPropertiesTag,missing,true);
						 _HelpToolBarMenu=(CommandBarButton)_Bar2.FindControl(MsoControlType.msoControlButton,missing,_BtnHelpTag,missing,true);
					}
					
					//Added for RTF.
					bool _ToolBarEnable=pValue;
					// The enable value becomes false when the user lacks the translation service
					// or the document is read-only. Otherwise .doc and .rtf names, and names
					// without a dot, are enabled unless marked translated, and any other extension
					// disables them; for example "Report.docx" is disabled.
					if(_ObjUserClass.UseTranslationServiceForWord == false)
					{
						_ToolBarEnable=false;
					}
					else if(((Microsoft.Office.Interop.Word._Application)((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Application).ActiveDocument.ReadOnly==true)                        
					{
						_ToolBarEnable=false;
					}
					else 
					{
					
						if( ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Name.ToLower().EndsWith(".doc") || ((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Name.ToLower().EndsWith(".rtf"))
						{
							_ToolBarEnable = (_IsAlreadyTranslated(((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument))?false:true;
						}
						else
						{
							if(((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Name.Split('.').Length < 2)
							{
								_ToolBarEnable = (_IsAlreadyTranslated(((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument))?false:true;
							}
							else
							{
								_ToolBarEnable=false;
							}
						}
					}
					_CurrentWorkingFile=  ((Microsoft.Office.Interop.Word._Application)((Microsoft.Office.Interop.Word._Application)WordApplication).ActiveDocument.Application).ActiveDocument.Name ;
					
					//_DNTThisInstance Function
					_DNTThisInstanceMenu.Enabled=_ToolBarEnable;
					_DNTThisInstanceToolBarMenu.Enabled=_ToolBarEnable;

					//_DNTInAnyDocument Function
					_DNTInAnyDocumentToolBarMenu.Enabled=_ToolBarEnable;
					_DNTInAnyDocumentMenu.Enabled=_ToolBarEnable;

					//_Highlight Function
					_HightlightMenu.Enabled=_ToolBarEnable;
					_HightlightToolBarMenu.Enabled=_ToolBarEnable;


					//_Remove Function
					if(_ToolBarEnable)
					{
						// With the bars enabled, remove is enabled only while the menu toggle
						// shows the de-highlight icon, that is while highlighting is on.
						if(_HightlightMenu.FaceId == _FaceIDDeHighlightDNT)
						{
							_RemoveToolBarMenu.Enabled=true;
							_RemoveMenu.Enabled=true;
						}
						else
						{
							_RemoveToolBarMenu.Enabled=false;
							_RemoveMenu.Enabled=false;
						}
					}
					else
					{
						
						_RemoveToolBarMenu.Enabled=_ToolBarEnable;
						_RemoveMenu.Enabled=_ToolBarEnable;
					}

					//_LoadFromCustomDictionary Function
					_LoadFromCustomDictionaryMenu.Enabled=_ToolBarEnable;
					_LoadFromCustomDictionaryToolBarMenu.Enabled=_ToolBarEnable;

					//_Translate Function
					_TranslateDocumentMenu.Enabled=_ToolBarEnable;
					_TranslateDocumentToolBarMenu.Enabled=_ToolBarEnable;
					_TranslateToolBarMenu.Enabled=_ToolBarEnable;
					_TranslateMenu.Enabled=_ToolBarEnable;
				
					//_DetectLanguage Function
					_DetectLanguageMenu.Enabled=_ToolBarEnable;
					_DetectLanguageToolBarMenu.Enabled=_ToolBarEnable;
					_EnableDetectLanguageMenu.Enabled = _ToolBarEnable;

					//_ToolBar DNT Heighlight
					_HightlightMenu.Enabled=_ToolBarEnable;
					_HightlightToolBarMenu.Enabled=_ToolBarEnable;

					//_Add Text To Dictionary
					_AddToDictionaryToolBarMenu.Enabled=_ToolBarEnable;
					_AddToDictionaryMenu.Enabled=_ToolBarEnable;
					
					//Enable Custom Dictionary
					_EnableCustomDictionaryMenu.Enabled=_ToolBarEnable;

					// Help, About and Properties are set enabled whatever the computed value.
					_HelpMenu.Enabled=true;
					_HelpToolBarMenu.Enabled=true;
					_AboutMenu.Enabled=true;

					//_Properties
					_PropertiesToolBarMenu.Enabled=true;
					_PropertiesMenu.Enabled=true;

					// Restores the default template's saved flag after the button changes above.
					DefaultTemplate.Saved=DefaultTemplateStatus;
					
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private void _HideOrShowToolbars(bool pValue)
		{
			try
			{
				// Sets Visible on each listed Word-side menu and toolbar item to the same value; a
				// field still null because the bars were not built throws, and that is logged and
				// rethrown.
				bool _Visible=pValue;
				_BtnDNTInAnyDocument.Visible = _Visible;
				_BtnDNTThisInstance.Visible = _Visible;
				_BtnLoadFromCustomDictionary.Visible = _Visible;
				_MnuBtnHightlight.Visible = _Visible;
				_BtnHightlight.Visible = _Visible;
				_MnuBtnRemove.Visible = _Visible;
				_BtnRemove.Visible = _Visible;
				_BtnTranslateDocument.Visible = _Visible;
				_BtnTranslateText.Visible = _Visible;
				_BtnDetectLanguage.Visible = _Visible;
				_BtnAddTextToDictionary.Visible = _Visible;
				_MnuBtnAddTextToDictionary.Visible = _Visible;
				_MnuBtnDNTInAnyDocument.Visible = _Visible;
				_MnuBtnDNTThisInstance.Visible = _Visible;
				_MnuBtnDetectLanguage.Visible = _Visible;
				_MnuBtnLoadFromCustomDictionary.Visible = _Visible;
				_MnuBtnTranslateDocument.Visible = _Visible;
				_MnuBtnTranslateText.Visible = _Visible;


				_MnuBtnHelp.Visible = _Visible;
				_BtnHelp.Visible = _Visible;
				_MnuBtnAbout.Visible = _Visible;
				_BtnProperties.Visible = _Visible;
				_MnuBtnProperties.Visible = _Visible;

			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private void _SetLanguageOfTranslatedText(string pFileNameWithPath)
		{
			try
			{
				// Opens the decrypted translation, deletes its last character, inserts "--",
				// bookmarks the range from 0 to three characters before the end under the
				// translated-text prefix plus the current millisecond, then selects and copies the
				// range ending two characters before the end and closes the file with false.
				Microsoft.Office.Interop.Word.Document _TranslatedDoc = _TransWord._OpenDocument(pFileNameWithPath,false);
				object _MissingUnit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
				object _MissingItem = 1;
				_TranslatedDoc.Characters.Last.Delete(ref _MissingUnit,ref _MissingItem);
				_TranslatedDoc.Characters.Last.InsertAfter("--");
				object _MissingStart = 0;
				object _MissingEnd = _TranslatedDoc.Characters.Count-3;
				Microsoft.Office.Interop.Word.Range _TextRange = _TranslatedDoc.Range(ref _MissingStart, ref _MissingEnd);
				_TransWord._AddBookMark(_TransConstants.CONST_TRANSLATED_TEXT + System.DateTime.Now.Millisecond.ToString(),_TextRange,_TranslatedDoc);
				_MissingEnd = _TranslatedDoc.Characters.Count-2;
				Microsoft.Office.Interop.Word.Range _DisplayRng=_TranslatedDoc.Range(ref _MissingStart, ref _MissingEnd);
				_DisplayRng.Select();
				_DisplayRng.Copy();
				_TransWord._CloseDocument(_TranslatedDoc,false);
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
			}
		}

		

		
		private void _CleanUp()
		{
			try
			{
				if(WordCommandBars)
				{
					// Runs only when Word bars exist. For each completed job, its .doc in the
					// request folder is deleted and the job removed from the selected-text list,
					// with failures ignored per job.
					ArrayList _alJobs=new ArrayList();
					_alJobs=_ObjUserClass.GetAll_CompleteJobs();
					CTransJob[] _AllJobs=new CTransJob[_alJobs.Count];
					for(int i=0;i<_alJobs.Count;i++)
					{
						_AllJobs[i]=(CTransJob)_alJobs[i];
						string _Consolidated=_RequestFilePath + "\\" + _AllJobs[i].GuidString + ".doc";
						string _TranslatedFile=_ResponseFilePath + "\\" + _AllJobs[i].GuidString + ".doc";
						try
						{
							if(File.Exists(_Consolidated))
							{
								File.Delete(_Consolidated);
							}
							_SelectedTextJob.remove(_AllJobs[i].GuidString);
						}
						catch
						{}
					}
					// Word's "~$" owner files in the request folder are deleted one by one,
					// ignoring failures, and then the whole Temp folder under the install
					// directory is removed.
					string[] _Word= Directory.GetFiles(_RequestFilePath,"~$*.doc");
					for( int i = 0; i < _Word.Length; i++)
					{
						try
						{
							File.Delete(_Word[i]);
						}
						catch
						{}
					}	
		
				//cleanup the Working directory Temporary folder
					if(Directory.Exists(CTransRegistry.GetDirectoryNameFromRegistry()+"\\Temp"))
					{
						Directory.Delete(CTransRegistry.GetDirectoryNameFromRegistry()+"\\Temp",true);
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private void _DisplayTranslationComplete(string pDisplayText,string pBookMarkname,string pFileNameWithPath,string pDocumentName,CTransClientUser ObjUser,bool pDummyVariable)
		{
			try
			{
								
				Translated _TD=new Translated(pDisplayText,_ObjUserClass.LocalisationLanguageId);
					
				Microsoft.Office.Interop.Word.Document Doc;
				bool bCloseDoc=false;
				bool _OpenInEditMode=false;
				bool _DocumentChecked=false;
				
				Doc = _TransWord._GetDocument(pDocumentName);
				
				//Check if document is open or not.
				int intLoop=5001;
				// Reading Doc.Name forces a call into Word. While that one COM error code comes
				// back, the loop retries and shows WordMessage112 on the first rejection and then
				// once every 5002 rejections; a null document or any other COM error ends the
				// check.
				while(!_DocumentChecked)
				{
					Doc = _TransWord._GetDocument(pDocumentName);
					if(Doc != null)
					{
						try
						{
							string name = Doc.Name;
							_DocumentChecked=true;
						}
						catch(System.Runtime.InteropServices.COMException _ComException)
						{
							if(_ComException.ErrorCode == -2147417846)
							{
								if(intLoop > 5000)
								{
									_DisplayError(_TransLocalisation.GetResourceString("WordMessage112"));
									intLoop=0;
								}
								else
								{
									intLoop += 1;
								}
								_DocumentChecked=false;
							}
							else
							{
								_DocumentChecked=true;
							}
						}
					}
					else
					{
						_DocumentChecked=true;
					}
				}

				// If the original document is not open and its file is gone, only a new document
				// can take the result. If the file exists, the user chooses to open it for
				// editing, kept open afterwards, or to open it just for the update, closed
				// afterwards.
				if(Doc == null)
				{
					
					if(!(File.Exists(pDocumentName)))
					{
						_TD.OptReplace.Enabled=false;
						_TD.OptNewDocument.Checked=true;
					}
					else
					{
						if(System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage52"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo)==System.Windows.Forms.DialogResult.Yes)
						{
							Doc=_TransWord._OpenDocument(pDocumentName,true);
							_OpenInEditMode=true;
							bCloseDoc=false;
						}
						else
						{
							Doc =_TransWord._OpenDocument(pDocumentName,false);
							bCloseDoc=true;
						}

					}
				}

				if(Doc!=null)
				{
					// Replace is offered only if the job's bookmark still exists; otherwise new
					// document is preselected, and a document opened for editing is closed again.
					if(!_TransWord._BookmarkExists(pBookMarkname,Doc))
					{
						_TD.OptReplace.Enabled=false;
						_TD.OptNewDocument.Checked=true;
						if(_OpenInEditMode)
						{
							_TransWord._CloseDocument(Doc,true);
							Doc = null;
						}
					}
					else
					{
						_TD.OptReplace.Enabled=true;
						_TD.OptReplace.Checked=true;
					}
				}
				_TD.ShowDialog();
				
				// Every mode first prepares the clipboard through _SetLanguageOfTranslatedText;
				// new document pastes it into a fresh document, and replace hands the bookmark to
				// _ChangeBookmarkContents.
				if (_TD.TranslationMode==ETranslationMode.SaveToClipBoard)
				{
					_SetLanguageOfTranslatedText(pFileNameWithPath);
				}
				else if (_TD.TranslationMode==ETranslationMode.SaveAsNewDocument)
				{
					_SetLanguageOfTranslatedText(pFileNameWithPath);
					Microsoft.Office.Interop.Word.Document _NewDoc=_TransWord._AddDocument(true);
					_NewDoc.Content.Paste();
				}
				else if (_TD.TranslationMode==ETranslationMode.ReplaceTranslatedText)
				{
					_SetLanguageOfTranslatedText(pFileNameWithPath);
					_TransWord._ChangeBookmarkContents(pBookMarkname,Doc);
				}
				// The job is removed and its bookmark deleted whatever the user chose, so the same
				// result is not offered again.
				_SelectedTextJob.remove(pBookMarkname);
				if(_TransWord._BookmarkExists(pBookMarkname,Doc))
				{
					_TransWord._DeleteBookmark(pBookMarkname,Doc);
				}

				
				// Only a document that was opened just for this update is closed here.
				if(bCloseDoc)
				{
					_TransWord._CloseDocument(Doc,true);
				}
				
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private string _GetRequestFilePath()
		{
			try
			{
				// Request and response folders are both built under the registry's request folder,
				// in Request and Response subfolders of the vendor folder.
				return CTransRegistry.GetRequestFolder() + "\\Talnolia\\Request";
				
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private string _GetResponseFilePath()
		{
			try
			{
				return CTransRegistry.GetRequestFolder() + "\\Talnolia\\Response";
				
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		private bool _GetError(string pFileName,string pDocumentName)
		{
			try
			{
				string _ErrorId="0";
				string _ErrorData="";
				string _ErrorTitle="";
				string _ErrorStackTrace="";
				// Asks _Packer whether the file holds an error; if so, the error data and the
				// document name are shown and true is returned. A failure is shown, logged and
				// rethrown.
				if(_Packer.IsError(pFileName,ref _ErrorId,ref _ErrorData,ref _ErrorTitle,ref _ErrorStackTrace))
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage87") + " " + _ErrorData + " " + _TransLocalisation.GetResourceString("WordMessage88") + " " + pDocumentName,_TransLocalisation.GetResourceString("WordMessage59"));
					return true;
				}
				else
				{	
					return false;
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				_DisplayError(ex.Message);
				throw ex;
			}
		}
		
		private void _ProcessJobs()
		{
			try
			{
				// Handles results that are already in the response folder, with at least one
				// document open; the watcher is set to last-write changes of *.xml files when jobs
				// are pending.
				if(((Microsoft.Office.Interop.Word._Application)WordApplication).Documents.Count>0)
				{
					ArrayList _alJobs=new ArrayList();
					_alJobs=_SelectedTextJob.GetAll_InCompleteJobs();
					CTransJob _AllJobs=new CTransJob();
					// A null job list ends processing before the watcher is set up.
					if(_alJobs == null)
					{
						return;
					}
					if(_alJobs.Count > 0)
					{
						_FileWatcher.Filter="*.xml";
						_FileWatcher.NotifyFilter=System.IO.NotifyFilters.LastWrite ;
						_FileWatcher.EnableRaisingEvents=true;
					}
					for(int i=0;i<_alJobs.Count;i++)
					{
						_AllJobs=(CTransJob)_alJobs[i];
						string _BookMarkName=_AllJobs.BookMarkName;
						string _DownloadResponse=_AllJobs.GuidString;
						string _DocumentName=_AllJobs.DocumentName;
						string _TranslationDoc=null;
						// Here a job name is changed to .xml only when it ends in ".doc"; "C-"
						// results are only announced and not decrypted beside the document.
						if(_DownloadResponse.EndsWith(".doc"))
						{
							_TranslationDoc=_DownloadResponse.Replace(".doc",".xml");
						}
						else
						{
							_TranslationDoc=_DownloadResponse + ".xml";
						}
							_DirectoryName=CTransRegistry.GetDirectoryNameFromRegistry();

							string _SaveFile=_ResponseFilePath + "\\" + _TranslationDoc;
							string _LoadFile=_RequestFilePath + "\\" + _DownloadResponse + ".doc";
							if(File.Exists(_SaveFile))
							{
								if(_GetError(_SaveFile, _DocumentName)==false)
								{
									{
										if(_TranslationDoc.ToUpper().StartsWith("T-"))
										{
											
											 Talnolia.Common.CTransXMLPacker _XmlPack=new Talnolia.Common.CTransXMLPacker();
											_XmlPack.GetAttributeValue(_SaveFile);
											
											_XmlPack.DecryptNodeIntoFile(_SaveFile,_LoadFile);
											string _LanguageString=_TransLocalisation.GetResourceString("WordMessage101") +  "("
												+ _DocumentName + ")" + " " + _TransLanguage.GetLocalisedLanguage(_XmlPack.SourceLanguage) + "-" + _TransLanguage.GetLocalisedLanguage(_XmlPack.TargetLanguage);
											_DisplayTranslationComplete(_LanguageString,_BookMarkName,_LoadFile,_DocumentName,_ObjUserClass,true);
										}
										else if(_TranslationDoc.ToUpper().StartsWith("C-"))
										{
											System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage89") + " " + _DocumentName + " " + _TransLocalisation.GetResourceString("WordMessage90"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo);
											File.Delete(_TranslationDoc);
										}
									}
								}
								if(File.Exists(_SaveFile))
								{
									File.Delete(_SaveFile);
								}
							}
							if(File.Exists(_LoadFile))
							{
								try
								{
									File.Delete(_LoadFile);
								}
								catch
								{
									_DeleteLater(_LoadFile);
								}
							}
							if(File.Exists(_RequestFilePath + _DownloadResponse + ".doc"))
							{
								File.Delete(_RequestFilePath + _DownloadResponse + ".doc");
							}
					}	

					// The watcher is switched on whenever the job list is not null, even when it
					// is empty.
					ArrayList _OponJobs=new ArrayList();
					_OponJobs=_SelectedTextJob.GetAll_InCompleteJobs();
					if(_OponJobs != null)
					{		
						_FileWatcher.EnableRaisingEvents = true;
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		public void _StartTalnoliaComandCenter()
		{
			try
			{
				// Starts the command-center executable from the TCC folder of the install
				// directory, with the argument "Silent", only when no process of that name is
				// running; the current directory of the whole Word process is changed to that
				// folder first.
				System.Diagnostics.Process[] TCCProcesses = System.Diagnostics.Process.GetProcessesByName("Talnolia.TransClient.TCC");
				if (TCCProcesses.Length < 1) 
				{
					System.IO.Directory.SetCurrentDirectory(CTransRegistry.GetDirectoryNameFromRegistry () + "\\TCC");
					System.Diagnostics.Process.Start(CTransRegistry.GetDirectoryNameFromRegistry () + "\\TCC\\Talnolia.TransClient.TCC.exe","Silent");
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}

		}

		private bool WordEditor_HTML_RichText_PlaneText()
		{
			// Only for Outlook versions 9, 10 and 11, with an empty version taken as 9, is the
			// mail editor preference read; the value 65537 shows WordMessage207 and returns true
			// so the caller stops. Other versions and values return false.
			int nFormat = 0;
			string sOLver = GetOutlookVersion();
			if(sOLver == "11" || sOLver == "10" || sOLver == "9" || sOLver == "")
			{
				if(sOLver == "")
					sOLver = "9";
				string sOLEditor = GetOLEditor(sOLver);
				if(sOLEditor != "")
					nFormat = Convert.ToInt32(sOLEditor);
				if(nFormat == 65537)
				{
					System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage207"),_TransLocalisation.GetResourceString("WordMessage59"));
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}
		private string GetOLEditor(string strOLVer)
		{
			string strVersion = "";
			// Maps "9", "10" and "11" to "9.0", "10.0" and "11.0" and reads EditorPreference from
			// the Outlook mail options key of that Office version under HKCU; a missing key or
			// value throws to the caller.
			switch(strOLVer)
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
				default:
					break;
			}
			Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software",true);
			String strKey = "Microsoft\\Office\\" + strVersion + "\\Outlook\\Options\\Mail";
			Microsoft.Win32.RegistryKey hkOLver = hklm.OpenSubKey(strKey, true);
			string  strEditorValue = hkOLver.GetValue("EditorPreference").ToString();
			return strEditorValue;
		}
		private string GetOutlookVersion()
		{
			// Reads the Path value registered for OUTLOOK.EXE, takes the second-to-last
			// backslash-separated part and drops its first six characters. Example:
			// "C:\Progra~1\Micros~1\Office11\" splits with an empty last part, so "Office11" is
			// used and "11" returned; the path must end with a backslash for this.
			Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
			Microsoft.Win32.RegistryKey hkOLpath = hklm.OpenSubKey("Microsoft\\Windows\\CurrentVersion\\App Paths\\OUTLOOK.EXE");
			string strPath = hkOLpath.GetValue("Path").ToString();
			
			//C:\Progra~1\Micros~1\Office11

			string [] aOLVer = strPath.Split('\\');
			string strTemp = "";
			string strOLVer = "";
			if(aOLVer.GetLength(0) > 0)
			{
				strTemp = aOLVer[aOLVer.GetUpperBound(0)-1];
				strOLVer = strTemp.Remove(0,6);
			}
			return strOLVer;
		}
	 
		private void _UpdateDictionary(eDictionary pDictionaryMode)
		{
			try
			{	
				string _SelectedTextBkp=((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Text.Trim();
				// A collapsed selection gets WordMessage74; otherwise bookmarks are checked only
				// when _CheckIfMarkedAsDNT returns false.
				if( ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.Start == ((Microsoft.Office.Interop.Word._Application)WordApplication).Selection.End)
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage74"));
				}
				else if(!_CheckIfMarkedAsDNT(_ActiveDocument))
				{
					// Finds do-not-translate bookmarks whose untrimmed text equals the trimmed
					// selection. The user is asked once, at the first match, and the answer
					// applies to every later match. Example: three matches and Yes deletes all
					// three; No deletes none.
					bool DuplicateFound=false;
					bool DeleteCheck=false;

					// A copy is walked, so that the deletions skip none.
					foreach(Bookmark _BookMark in ((Microsoft.Office.Interop.Word._Document)_ActiveDocument).Bookmarks.Cast<Bookmark>().ToList())
					{
						if(_BookMark.Name.StartsWith(_TransConstants.CONST_DO_NOT_TRANSLATE))
						{
							if(_BookMark.Range.Text.Equals(_SelectedTextBkp))
							{
								if(!DuplicateFound)
								{
									if(System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage78"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNo)==System.Windows.Forms.DialogResult.Yes)
									{
										_TransWord._DeleteBookmark(_BookMark.Name,_ActiveDocument);
										DeleteCheck=true;
									}
									DuplicateFound=true;
								}
								else
								{
									if(DeleteCheck)
									{
										_TransWord._DeleteBookmark(_BookMark.Name,_ActiveDocument);
									}
								}
							}
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		
		
		
		
		
		private void _DisplaySaveDocument(eTranslation pTranslationMode)
		{
			try
			{
				// Asks with Yes, No and Cancel, with text chosen by mode, and saves only on Yes;
				// No and Cancel both leave the document unsaved.
				System.Windows.Forms.DialogResult _DisplaySave=System.Windows.Forms.DialogResult.None;
				if(pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
				{
					_DisplaySave=System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNoCancel,System.Windows.Forms.MessageBoxIcon.Question);
				}
				else
				{
					_DisplaySave=System.Windows.Forms.MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage83"),_TransLocalisation.GetResourceString("WordMessage62"),System.Windows.Forms.MessageBoxButtons.YesNoCancel,System.Windows.Forms.MessageBoxIcon.Question);
				}
				if(_DisplaySave == System.Windows.Forms.DialogResult.Yes)
				{
					try
					{
						_ActiveDocument.Save();
					}
					catch(System.Exception _Exception)
					{
						// A save error whose message is "command failed", in any case, is not
						// shown; other save errors are.
						if(!_Exception.Message.ToLower().Equals("command failed"))
						{
							_DisplayError(_Exception.Message);
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				CTransEvents.Log(this,EventLogEntryType.Error,ex);
				throw ex;
			}
		}
		#endregion
	}
	
}
