/*
 * Part of the Connect add-in class. It links Word's command bar state and per-document settings to
 * the translation service. Button enabling is worked out from the user's service permission and
 * from the active document: whether it is read-only, its file type and its translated flag.
 * Visibility is set through the control fields stored on the class. Per-document languages,
 * formality, multi-mode and dictionary profile are kept as Word document variables; they are
 * seeded from the user's defaults, read into the _DocumentSpecific fields, and passed by
 * _DisplayTranslationDialog to the dialog and the request submission.
 */
using System;
using System.Linq;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnolia.TransClient.Activation;
using Talnolia.TransClient.Common;
using System.Diagnostics;
using Talnolia.Common;
using Talnolia.TransClient.Addin.Word;

namespace Talnolia.TransClient.Addin.Word
{
	// Inside the namespace, so that Word names the interop and not this namespace.
	using Word = Microsoft.Office.Interop.Word;
	public partial class Connect : Extensibility.IDTExtensibility2
	{
		/// <summary>
		/// Computes one enabled state for the add-in's buttons on both the "Menu Bar" and the
		/// "Talnolia Word Toolbar". Buttons are found by tag, so the tags must match the ones used
		/// when the controls were created. The COM objects it takes are released before it returns.
		/// </summary>
		private void _EnableDisableUIControls(bool pValue)
		{
			try
			{
				// When WordCommandBars is false the method returns before any control is looked
				// up, changed or released.
				if (!WordCommandBars)
				{
					return;
				}
				// Type.Missing fills FindControl's optional Id and Visible arguments, so only the
				// control type and tag narrow the search; the final true makes the search
				// recursive.
				object optional = Type.Missing;
				CommandBars cbs = WordApplication.CommandBars;
				CommandBar cb = cbs["Menu Bar"];
				// Both bars are taken from the same CommandBars collection, which is released
				// after them at the end.
				CommandBar myCommandBar = cbs["Talnolia Word Toolbar"];
				CommandBarButton BtnDNTThisInstanceMnu = null;
				CommandBarButton BtnDNTInAnyDocumentMnu = null;
				CommandBarButton BtnHightlightMnu = null;
				CommandBarButton BtnRemoveMnu = null;
				CommandBarButton BtnTranslateTextMnu = null;
				CommandBarButton BtnTranslateDocumentMnu = null;
				CommandBarButton BtnAddTextToDictionaryMnu = null;
				CommandBarButton BtnLoadFromCustomDictionaryMnu = null;
				CommandBarButton BtnDetectLanguageMnu = null;
				CommandBarButton BtnPropertiesMnu = null;
				CommandBarButton BtnEnableDetectLangMnu = null;
				CommandBarButton BtnEnableCustomDictionaryMnu = null;
				CommandBarButton BtnHelpMnu = null;
				CommandBarButton BtnAboutMnu = null;
				// If the menu bar isn't found, every menu button variable stays null.
				if (cb != null)
				{
					BtnDNTThisInstanceMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnDNTThisInstanceTag, optional, true);
					BtnDNTInAnyDocumentMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnDNTInAnyDocumentTag, optional, true);
					BtnHightlightMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnHightlightTag, optional, true);
					BtnRemoveMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnRemoveTag, optional, true);
					BtnTranslateTextMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnTranslateTextTag, optional, true);
					BtnTranslateDocumentMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnTranslateDocumentTag, optional, true);
					BtnAddTextToDictionaryMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnAddTextToDictionaryTag, optional, true);
					BtnLoadFromCustomDictionaryMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnLoadFromCustomDictionaryTag, optional, true);
					BtnDetectLanguageMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnDetectLanguageTag, optional, true);
					BtnPropertiesMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnPropertiesTag, optional, true);
					BtnEnableDetectLangMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnEnableDetectLanguageTag, optional, true);
					BtnEnableCustomDictionaryMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnEnableCustomDictionaryTag, optional, true);
					BtnHelpMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnHelpTag, optional, true);
					BtnAboutMnu = (CommandBarButton)cb.FindControl(MsoControlType.msoControlButton, optional, _MnuBtnAboutTag, optional, true);
				}
				// Only eleven buttons are looked up on the toolbar: none for About or for the two
				// enable switches, which exist only as menu buttons here.
				CommandBarButton BtnDNTThisinstance = null;
				CommandBarButton BtnDNTInAnyDocument = null;
				CommandBarButton BtnHightlight = null;
				CommandBarButton BtnRemove = null;
				CommandBarButton BtnTranslateText = null;
				CommandBarButton BtnTranslateDocument = null;
				CommandBarButton BtnAddTextToDictionary = null;
				CommandBarButton BtnLoadFromCustomDictionary = null;
				CommandBarButton BtnDetectLanguage = null;
				CommandBarButton BtnProperties = null;
				CommandBarButton BtnHelp = null;
				if (myCommandBar != null)
				{
					BtnDNTThisinstance = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnDNTThisInstanceTag, optional, true);
					BtnDNTInAnyDocument = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnDNTInAnyDocumentTag, optional, true);
					BtnHightlight = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnHightlightTag, optional, true);
					BtnRemove = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnRemoveTag, optional, true);
					BtnTranslateText = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnTranslateTextTag, optional, true);
					BtnTranslateDocument = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnTranslateDocumentTag, optional, true);
					BtnAddTextToDictionary = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnAddTextToDictionaryTag, optional, true);
					BtnLoadFromCustomDictionary = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnLoadFromCustomDictionaryTag, optional, true);
					BtnDetectLanguage = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnDetectLanguageTag, optional, true);
					BtnProperties = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnPropertiesTag, optional, true);
					BtnHelp = (CommandBarButton)myCommandBar.FindControl(MsoControlType.msoControlButton, optional, _BtnHelpTag, optional, true);
				}
				// The checks run in order: user permission first, then read-only, then file type;
				// the first one that matches decides isEnabled.
				bool isEnabled = pValue;
				// is user enabled?
				if (!_TransClientUser.UseTranslationServiceForWord)
				{
					isEnabled = false;
				}
				else if (WordApplication.ActiveDocument.ReadOnly)
				{
					isEnabled = false;
				}
				else if (_TransWord.IsSupportedDocument(WordApplication.ActiveDocument.Name))
				{
					// A supported document is enabled unless its translated flag is set.
					isEnabled = (_IsAlreadyTranslated(WordApplication.ActiveDocument)) ? false : true;
				}
				else//special files
				{   //special file extension?
					// Example: "Document1" splits into one part, so a name with no extension is
					// treated like a supported document. "notes.txt" splits into two parts, is not
					// supported, and disables every document-bound button.
					if (WordApplication.ActiveDocument.Name.Split(new char[] { '.' }).Length < 2)
					{
						isEnabled = _IsAlreadyTranslated(WordApplication.ActiveDocument) ? false : true;  //special file
					}
					else
					{
						isEnabled = false;
					}
				}
				// Records which document name this state was computed for.
				_CurrentWorkingFile = WordApplication.ActiveDocument.Name;
				BtnDNTInAnyDocument.Enabled = isEnabled;
				BtnDNTThisinstance.Enabled = isEnabled;
				BtnHightlightMnu.Enabled = isEnabled;
				BtnHightlight.Enabled = isEnabled;
				// Remove follows the highlight toggle. It is enabled only while the highlight menu
				// button shows _FaceIDDeHighlightDNT, and it is always disabled when the
				// document-bound buttons are off.
				if (isEnabled)
				{
					// enable or disable buttons
					if (BtnHightlightMnu.FaceId == _FaceIDDeHighlightDNT)
					{
						BtnRemoveMnu.Enabled = true;
						BtnRemove.Enabled = true;
					}
					else
					{
						BtnRemoveMnu.Enabled = false;
						BtnRemove.Enabled = false;
					}
				}
				else
				{
					BtnRemoveMnu.Enabled = isEnabled;
					BtnRemove.Enabled = isEnabled;
				}
				BtnLoadFromCustomDictionary.Enabled = isEnabled;
				BtnTranslateDocument.Enabled = isEnabled;
				BtnTranslateText.Enabled = isEnabled;
				BtnDetectLanguage.Enabled = isEnabled;
				BtnEnableDetectLangMnu.Enabled = isEnabled;
				BtnAddTextToDictionary.Enabled = isEnabled;
				BtnAddTextToDictionaryMnu.Enabled = isEnabled;
				BtnDNTInAnyDocumentMnu.Enabled = isEnabled;
				BtnDNTThisInstanceMnu.Enabled = isEnabled;
				BtnDetectLanguageMnu.Enabled = isEnabled;
				BtnLoadFromCustomDictionaryMnu.Enabled = isEnabled;
				BtnHightlightMnu.Enabled = isEnabled;
				BtnHightlight.Enabled = isEnabled;
				BtnTranslateDocumentMnu.Enabled = isEnabled;
				BtnTranslateTextMnu.Enabled = isEnabled;
				BtnEnableCustomDictionaryMnu.Enabled = isEnabled;
				// always enable
				BtnHelpMnu.Enabled = true;
				BtnHelp.Enabled = true;
				BtnAboutMnu.Enabled = true;
				BtnPropertiesMnu.Enabled = true;
				BtnProperties.Enabled = true;
				// Writes DefaultTemplateStatus back into the template's Saved flag, so the control
				// changes above don't leave that flag as the edits set it.
				DefaultTemplate.Saved = DefaultTemplateStatus;
				// Each COM object is released in its own try block, so a failure on one is logged
				// and the rest are still released: the toolbar, then the menu bar, then the
				// collection they came from.
				try
				{
					if (myCommandBar != null)
					{
						Marshal.ReleaseComObject(myCommandBar);
						myCommandBar = null;
					}
				}
				catch (Exception ex)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, ex);
				}
				finally
				{
					if (myCommandBar != null)
					{
						TalnoliaWord._ReleaseComObject(myCommandBar);
						myCommandBar = null;
					}
				}
				try
				{
					if (cb != null)
					{
						Marshal.ReleaseComObject(cb);
						cb = null;
					}
				}
				catch (Exception ex)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, ex);
				}
				finally
				{
					try
					{
						if (cb != null)
						{
							Marshal.ReleaseComObject(cb);
							cb = null;
						}
					}
					catch (Exception ex)
					{
						CTransEvents.Log(this, EventLogEntryType.Error, ex);
					}
				}
				try
				{
					if (cbs != null)
					{
						Marshal.ReleaseComObject(cbs);
						cbs = null;
					}
				}
				catch (Exception ex)
				{
					CTransEvents.Log(this, EventLogEntryType.Error, ex);
				}
				finally
				{
					try
					{
						if (cbs != null)
						{
							Marshal.ReleaseComObject(cbs);
							cbs = null;
						}
					}
					catch (Exception ex)
					{
						CTransEvents.Log(this, EventLogEntryType.Error, ex);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors outside the release blocks are logged and rethrown to the caller.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		private void _HideOrShowToolbars(bool pValue)
		{
			try
			{
				// Visibility is set on the stored control instances, not found by tag, so those
				// fields must already hold the created controls. Unlike enabling, Help, About and
				// Properties are hidden along with the rest. The two enable-switch menu buttons
				// are not in this list and keep their visibility.
				bool pState = pValue;
				_BtnDNTInAnyDocument.Visible = pState;
				_BtnDNTThisInstance.Visible = pState;
				_BtnLoadFromCustomDictionary.Visible = pState;
				_MnuBtnHightlight.Visible = pState;
				_BtnHightlight.Visible = pState;
				_MnuBtnRemove.Visible = pState;
				_BtnRemove.Visible = pState;
				_BtnTranslateDocument.Visible = pState;
				_BtnTranslateText.Visible = pState;
				_BtnDetectLanguage.Visible = pState;
				_BtnAddTextToDictionary.Visible = pState;
				_MnuBtnAddTextToDictionary.Visible = pState;
				_MnuBtnDNTInAnyDocument.Visible = pState;
				_MnuBtnDNTThisInstance.Visible = pState;
				_MnuBtnDetectLanguage.Visible = pState;
				_MnuBtnLoadFromCustomDictionary.Visible = pState;
				_MnuBtnTranslateDocument.Visible = pState;
				_MnuBtnTranslateText.Visible = pState;
				_MnuBtnHelp.Visible = pState;
				_BtnHelp.Visible = pState;
				_MnuBtnAbout.Visible = pState;
				_BtnProperties.Visible = pState;
				_MnuBtnProperties.Visible = pState;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		private bool _IsAlreadyTranslated(Word.Document pDocument)
		{
			try
			{
				 // Only the exact string "true" counts as translated. A failed read is logged and
				 // gives false, so the document is treated as not yet translated.
				 if (_TransWord._GetvariableValue(CONST_TRANSLATED_FLAG, pDocument, false) == "true")
				{
					return true;
				}
				else
				{
					return false;  
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				return false;
			}
		}
		
		/// <summary>
		/// Reads the "URL" value under HKLM\Software\Talnolia\WS (where the older versions and TCC read it). It returns "" when the key or
		/// value is missing, or when reading fails.
		/// </summary>
		private string _GetFromRegistry()
		{
			string regCountryCode = "";
			try
			{
				RegistryKey regSoftware = Registry.LocalMachine.OpenSubKey("Software");
				// If the WS key is missing, OpenSubKey yields null and the next line throws, so
				// that case is logged as an error. A missing URL value only makes GetValue return
				// null, which becomes "" without any log entry.
				RegistryKey regVersion = regSoftware.OpenSubKey("Talnolia\\WS");
				regCountryCode = (string)regVersion.GetValue("URL");
				if (regCountryCode == null)
				{
					regCountryCode = "";
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				return "";
			}
			return regCountryCode;
		}
		
		/// <summary>
		/// Fetches the corporate user's Word settings from the corporate web service, as the older
		/// versions do: preference 2 is translation allowed ("1"), 8 the maximum document size, 11
		/// multi-mode and 12 formality. The proxy is created once, on the first call.
		/// </summary>
		private void _SetCorpUserProperties()
		{
			try
			{
				// The registry URL is read only when the proxy is built; later calls reuse that
				// proxy and its URL.
				if (_TransWebService == null)
				{
					_TransWebService = new Talnolia.TransClient.TCC.TalnoliaWS.CTransWebService();
					_TransWebService.Url = _GetFromRegistry();
				}
				// All four queries finish before any user property is written. A failing call, or
				// a size that Convert.ToInt32 can't parse, leaves the user unchanged; the
				// exception is logged and rethrown. A flag is true only for an exact "1": "0", ""
				// or "true" all give false.
				bool _TranslationAllowed = (_TransWebService.QueryUserPreferences(_TransClientUser.EmailAddress, 2).Equals("1")) ? true : false;
				int _MaxDocSize = System.Convert.ToInt32(_TransWebService.QueryUserPreferences(_TransClientUser.EmailAddress, _CONST_MAXSIZE_OF_DOCUMENTS));
				bool _Formality = (_TransWebService.QueryUserPreferences(_TransClientUser.EmailAddress, 12).Equals("1")) ? true : false;
				bool _MultiTrans = (_TransWebService.QueryUserPreferences(_TransClientUser.EmailAddress, 11).Equals("1")) ? true : false;
				if (_TransClientUser.FormalityForWord != _Formality)
				{
					_TransClientUser.FormalityForWord = _Formality;
				}
				if (_TransClientUser.MultiModeTranslationForWord != _MultiTrans)
				{
					_TransClientUser.MultiModeTranslationForWord = _MultiTrans;
				}
				if (_TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord != _MaxDocSize)
				{
					_TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord = _MaxDocSize;
				}
				// Translation permission is written last. It is the value _EnableDisableUIControls
				// and _DisplayTranslationDialog test before allowing any translation.
				if (_TransClientUser.UseTranslationServiceForWord != _TranslationAllowed)
				{
					_TransClientUser.UseTranslationServiceForWord = _TranslationAllowed;
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		private void _GetDocumentSpecificProperties(Word.Document pDocument)
		{
			try
			{
				 // add any new variables that are required        
				if (!_TransWord._VariableExists("SourceLanguageForWord", pDocument))
				{
					// Only SourceLanguageForWord is tested; its presence stands for all five
					// variables, which _AddDocumentSpecificVariables writes together.
					_AddDocumentSpecificVariables(pDocument);
				}
				_DocumentSpecificSourceLanguage = _TransWord._GetvariableValue("SourceLanguageForWord", pDocument);
				_DocumentSpecificTargetLanguage = _TransWord._GetvariableValue("TargetLanguageForWord", pDocument);
				// The booleans were stored with bool.ToString(), which gives "True" or "False".
				// Lowercasing is what lets "True" match "true"; any other text reads as false.
				_DocumentSpecificFormality = (_TransWord._GetvariableValue("FormalityForWord", pDocument).ToLower().Equals("true")) ? true : false;
				_DocumentSpecificMultiModeTranslation = (_TransWord._GetvariableValue("MultimodeTranslationForWord", pDocument).ToLower().Equals("true")) ? true : false;
				_DocumentSpecificDictionaryProfile = _TransWord._GetvariableValue("DictionaryProfileForWord", pDocument);
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		private void _AddDocumentSpecificVariables(Word.Document pDocument)
		{
			try
			{
				// The same test is repeated, so calling this directly on a document that already
				// has its variables changes nothing; the document's own choices win over the
				// user's defaults.
				if (!_TransWord._VariableExists("SourceLanguageForWord", pDocument))
				{
					// Values are copied from the user's current Word defaults, with the two
					// booleans stored as their ToString() text.
					_TransWord._AddVariable("SourceLanguageForWord", _TransClientUser.SourceLanguageForWord, pDocument);
					_TransWord._AddVariable("TargetLanguageForWord", _TransClientUser.TargetLanguageForWord, pDocument);
					_TransWord._AddVariable("FormalityForWord", _TransClientUser.FormalityForWord.ToString(), pDocument);
					_TransWord._AddVariable("DictionaryProfileForWord", _TransClientUser.DictionaryProfileForWord, pDocument);
					_TransWord._AddVariable("MultimodeTranslationForWord", _TransClientUser.MultiModeTranslationForWord.ToString(), pDocument);
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		private void _DisplayError(string pMessage)
		{
			// "?" suppresses the box; any other message, even an empty one, is shown with
			// WordMessage59 as its title.
			if (pMessage != "?")
			{
				MessageBox.Show(pMessage, _TransLocalisation.GetResourceString("WordMessage59"));
			}
		}
		
		private void _DisplayTranslationDialog(eTranslation pTranslationMode)
		{
			try
			{
				// Only corporate users are stopped here by UseTranslationServiceForWord; other
				// users go straight on to the dialog.
				if (_TransClientUser.IsCorpUser)
				{
					bool useTranslationServices = false;
					if (_TransClientUser != null)
					{
						useTranslationServices = _TransClientUser.UseTranslationServiceForWord;
					}
					if (!useTranslationServices)
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage56"));
						return;
					}
				}
				// Settings are re-read from the active document on each call, after seeding any
				// missing variables, so the dialog opens with that document's stored choices.
				_GetDocumentSpecificProperties(_ActiveDocument);
				string formalityString = (_DocumentSpecificFormality) ? _TransLocalisation.GetResourceString("WordMessage55") : _TransLocalisation.GetResourceString("WordMessage56");
				string multiModeTranslationString = (_DocumentSpecificMultiModeTranslation) ? _TransLocalisation.GetResourceString("WordMessage75") : _TransLocalisation.GetResourceString("WordMessage58");
				string tooltip = "";
				// A mode other than these three leaves the tooltip as "".
				switch (pTranslationMode)
				{
					case eTranslation.TRANSLATE_TEXT:
						tooltip = _TransLocalisation.GetResourceString("WordMessage92");
						break;
					case eTranslation.TRANSLATE_DOCUMENT:
						tooltip = _TransLocalisation.GetResourceString("WordMessage93");
						break;
					case eTranslation.TRANSLATION_CHECK:
						tooltip = _TransLocalisation.GetResourceString("WordMessage94");
						break;
				}
				DialogForm dlgSelectPreference = new DialogForm(_ActiveDocument.Name, _DocumentSpecificSourceLanguage, _DocumentSpecificTargetLanguage, _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation, tooltip, _TransClientUser.LocalisationLanguageId, _DocumentSpecificDictionaryProfile, _TransClientUser.EmailAddress);
				dlgSelectPreference.ShowDialog();
				// The dialog's values are copied to the fields however the dialog was closed. They
				// are kept in fields only; this method doesn't write them back to the document
				// variables.
				_DocumentSpecificSourceLanguage = dlgSelectPreference.SourceLanguage;
				_DocumentSpecificTargetLanguage = dlgSelectPreference.TargetLanguage;
				_DocumentSpecificMultiModeTranslation = dlgSelectPreference.MultiModeTranslation;
				_DocumentSpecificFormality = dlgSelectPreference.Formality;
				_DocumentSpecificDictionaryProfile = dlgSelectPreference.DictionaryProfile;
				if (pTranslationMode == eTranslation.TRANSLATE_TEXT)
				{
					if (dlgSelectPreference.Mode == DialogMode.Confirm)
					{
						// The command center is started before each request. Text translation
						// takes the languages, formality and multi-mode straight from the dialog.
						this._StartTalnoliaComandCenter();
						_TranslateText(dlgSelectPreference.SourceLanguage, dlgSelectPreference.TargetLanguage, dlgSelectPreference.Formality, dlgSelectPreference.MultiModeTranslation, _DocumentSpecificDictionaryProfile);
					}
				}
				else if (pTranslationMode == eTranslation.TRANSLATE_DOCUMENT)
				{
					if (dlgSelectPreference.Mode == DialogMode.Confirm)
					{
						this._StartTalnoliaComandCenter();
						// A document request sends the document's full path. The check request
						// below sends the same values plus the plain document name.
						CTransRequestSubmit theRequestSubmit = new CTransRequestSubmit();
						theRequestSubmit.Submit(_TransClientUser.EmailAddress, _DocumentSpecificSourceLanguage, _DocumentSpecificTargetLanguage, _ActiveDocument.FullName, ERequestType.DOCUMENT, _RequestFilePath, _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation, _DocumentSpecificDictionaryProfile);
					}
				}
				else if (pTranslationMode == eTranslation.TRANSLATION_CHECK)
				{
					if (dlgSelectPreference.Mode == DialogMode.Confirm)
					{
						this._StartTalnoliaComandCenter();
						CTransRequestSubmit theRequestSubmit = new CTransRequestSubmit();
						theRequestSubmit.Submit(_TransClientUser.EmailAddress, _DocumentSpecificSourceLanguage, _DocumentSpecificTargetLanguage, _ActiveDocument.FullName, ERequestType.QUALITY, _RequestFilePath, _ActiveDocument.Name, _DocumentSpecificFormality, _DocumentSpecificMultiModeTranslation, _DocumentSpecificDictionaryProfile);
						// The check job is keyed by "C-" plus the name and carries the name as its
						// data, for example "Report.docx" gives the key "C-Report.docx".
						_SelectedTextJob.AddData("check", "C-" + _ActiveDocument.Name, _ActiveDocument.Name);
						// The result is awaited as a selected text's is.
						_FileWatcher.EnableRaisingEvents = true;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and shown with the exception's message, not rethrown, so the
				// caller carries on.
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				_DisplayError(ex.Message);
			}
		}
		
		private bool _CheckForOccurenceInUSD(string pSearchText)
		{
			try
			{
				return false;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		private bool _CheckIfMarkedAsDNT(Word.Document _pDocument)
		{
			try
			{
				 // Find out if the selection is already DNT marked
				string pSelection = "";
				bool okSelection = false;
				try
				{
					// Reading or trimming the selection text can throw, for instance when Text is
					// null. That case is caught and leaves okSelection false.
					pSelection = WordApplication.Selection.Text.Trim();
					okSelection = true;
				}
				catch
				{
				}
				// True means "don't mark": _MarkForDNTThisInstance adds a bookmark only when this
				// returns false. _CheckForOccurenceInUSD returns false for any text, so a readable
				// selection gives false here. An unreadable one shows WordMessage111 and gives
				// true.
				if (okSelection == true)
				{
					if (_CheckForOccurenceInUSD(pSelection))
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage79"));
						return true;
					}
				}
				else
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage111"));
					return true;
				}
				return false; // default
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		
		/// <summary>
		/// A selection counts as DNT when its bookmark name starts with "Talnolia_DNT". Any
		/// failure, including having no bookmark, gives false.
		/// </summary>
		private bool _IsBookMarkedAsDNT(Word.Document _pDocument)
		{
			try
			{
				// The bookmark is fetched through the selection's BookmarkID; only the name found
				// through the selection is tested. The document lookup runs first, so if it throws
				// the result is false too.
				object BookMarkId = WordApplication.Selection.BookmarkID;
				string pBookMakrKey = _TransWord._GetBookMark(_pDocument, BookMarkId).Name;
				if ((_TransWord._GetBookMark(WordApplication.Selection, BookMarkId).Name.StartsWith("Talnolia_DNT")))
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
				// A null bookmark, or one whose name can't be read, ends in the catch and gives
				// false.
				string pBookMakrName = _pBookMark.Name;
				if (pBookMakrName.StartsWith("Talnolia_DNT"))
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
		
		private void _MarkForDNTThisInstance()
		{
			try
			{
				// find out if the selection is in another DNT BookMark
				bool foundLocalDNT = false;
				bool foundTranslatedText = false;
				Word.Selection pCurrentSelection = WordApplication.Selection;
				// Only bookmarks in the selection's Bookmarks collection are inspected. A
				// translated-text bookmark blocks marking before anything is deleted, even when
				// DNT bookmarks are present too.
				if (pCurrentSelection.Bookmarks.Count > 0)
				{
					// check for occurences within local DNT bookmarks
					foreach (Word.Bookmark pBookMark in pCurrentSelection.Bookmarks)
					{
						if (pBookMark.Name.StartsWith("Talnolia_TranslatedText"))
						{
							foundTranslatedText = true;
						}
						else if (pBookMark.Name.StartsWith("Talnolia_DNT"))
						{
							foundLocalDNT = true;
							string pName = pBookMark.Name;
						}
					}
				}
				if (foundTranslatedText)
				{
					_DisplayError(_TransLocalisation.GetResourceString("WordMessage117"));
					return;
				}
				else
				{
					// delete any bookmark in the document (a copy is walked, so that the deletions skip none)
					if (foundLocalDNT)
					{
						foreach (Word.Bookmark pBookMark in pCurrentSelection.Bookmarks.Cast<Word.Bookmark>().ToList())
						{
							if (pBookMark.Name.StartsWith("Talnolia_DNT"))
							{
								// The highlight is turned off while the bookmark still exists; the
								// earlier DNT marks in the selection are then replaced by the
								// single new one.
								_DNTHighlight("OFF", pBookMark);
								pBookMark.Delete();
							}
						}
					}
					if (!_CheckIfMarkedAsDNT(_ActiveDocument))
					{
						Word.Range myRange = pCurrentSelection.Range;
						// A selection that is only whitespace keeps its range unchanged.
						if (pCurrentSelection.Text.Trim().Length > 0)
						{
							// Words is 1-based. If the first word starts after the selection
							// start, the range starts there; otherwise the second word is used.
							// Example: selection start 3 and Words[1].Start 0 gives 3 < 0 false,
							// so Words[2].Start is taken.
							if (Char.IsWhiteSpace(pCurrentSelection.Text[0]))
							{
								if (pCurrentSelection.Start < pCurrentSelection.Words[1].Start)
								{
									myRange.Start = pCurrentSelection.Words[1].Start;
								}
								else
								{
									myRange.Start = pCurrentSelection.Words[2].Start;
								}
							}
							else
							{
								myRange.Start = pCurrentSelection.Words.First.Start;
							}
							// The end is the last word's start plus its trimmed length, which
							// drops trailing spaces. Example: last word "dog " at 4 gives 4 + 3 =
							// 7.
							myRange.End = pCurrentSelection.Words.Last.Start + (pCurrentSelection.Words.Last.Text.Trim().Length);
						}
						// get a unique new bookmark name
						string currentDNTCountName = _TransWord._GetvariableValue("Talnolia_DntCount", _ActiveDocument);
						string newBookMarkName = "Talnolia_DNT" + currentDNTCountName;
						_TransWord._AddBookMark(newBookMarkName, myRange, _ActiveDocument);
						// highlight the text if the HighlightMode is ON
						string highlightMode = _TransWord._GetvariableValue("HighlightMode", _ActiveDocument, "OFF");
						if (highlightMode.Equals("ON"))
						{
							_DNTHighlight("ON", _TransWord._GetBookMark(_ActiveDocument, newBookMarkName));
						}
						// increment the local DNT variable
						_TransWord._IncrementVariable("Talnolia_DntCount", _ActiveDocument);
					}
				}
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		public int GetLastTransCountFromRegistry()
		{
			try
			{
				// Each call increments the stored count and persists it. Example: a stored "41"
				// returns 42 and writes "42".
				int lastTrCount = 0;
				RegistryKey regSoftware = Registry.CurrentUser.OpenSubKey("SOFTWARE");
				// Talnolia is opened writable because CreateSubKey and SetValue below need a
				// writable parent key. If Talnolia itself is missing, the outer catch logs the
				// error and rethrows it.
				RegistryKey regTalnolia = regSoftware.OpenSubKey("Talnolia", true);
				RegistryKey regLastTranslationCount;
				try
				{
					regLastTranslationCount = regTalnolia.OpenSubKey("LastTranslationCount", true);
					lastTrCount = Convert.ToInt32(regLastTranslationCount.GetValue("LastTranslationCount").ToString());
					lastTrCount++;
				}
				catch
				{
					// A missing subkey, a missing value or a non-numeric value all land here.
					// CreateSubKey also opens an existing key, so the count restarts at 1 and
					// overwrites the stored value.
					regLastTranslationCount = regTalnolia.CreateSubKey("LastTranslationCount");
					lastTrCount = 1;
				}
				regLastTranslationCount.SetValue("LastTranslationCount", lastTrCount.ToString());
				return lastTrCount;
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
		public Microsoft.Office.Interop.Word.WdColorIndex GetHighLightColorFromRegistry()
		{
			try
			{
				string highlightColorName = "";
				RegistryKey regSoftware = Registry.CurrentUser.OpenSubKey("SOFTWARE");
				// Talnolia is opened writable so a missing HighlightColor key can be created
				// below.
				RegistryKey regTalnolia = regSoftware.OpenSubKey("Talnolia", true);
				RegistryKey regHighlightColor;
				try
				{
					regHighlightColor = regTalnolia.OpenSubKey("HighlightColor", true);
					highlightColorName = regHighlightColor.GetValue("HighlightColor").ToString();
				}
				catch
				{
					// Any read failure writes "wdTeal" as the stored name and uses it, so later
					// calls find a value. The name is then turned into a colour index by
					// _TransWord.GetColor.
					regHighlightColor = regTalnolia.CreateSubKey("HighlightColor");
					regHighlightColor.SetValue("HighlightColor", "wdTeal");
					highlightColorName = "wdTeal";
				}
				return _TransWord.GetColor(highlightColorName);
			}
			catch (Exception ex)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, ex);
				throw ex;
			}
		}
	}    
}
