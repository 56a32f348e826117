/*
 * Handles the clicks of the add-in's Word menu items and toolbar buttons, each with the Office
 * CommandBarButton click signature. The translate and translation-check handlers share one path:
 * read the active document into the shared _ActiveDocument field, load its stored settings with
 * _GetDocumentSpecificProperties, offer to save it, check its type and word count against the
 * user's limit, then open the translation dialog. Other handlers add the selection to a dictionary
 * draft, detect the text's language, edit per-document settings, or switch menu items between down
 * and up and release the COM objects they read. Most handlers log errors through CTransEvents and
 * show them with _DisplayError.
 */
using System;
using System.Linq;
using System.Runtime;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Talnolia.Common;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Activation;
using Talnolia.TransClient.Common;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using Extensibility;
using System.Data.OleDb;

namespace Talnolia.TransClient.Addin.Word
{
	/// <summary>
	///   The object for implementing an Add-in.
	///   The public class must be named "Connect".
	/// </summary>
	public partial class Connect : IDTExtensibility2
	{
		/// <summary>
		/// Starts a document translation after a chain of guards, each with its own message: the
		/// document must not already be translated, must be saved, must be a supported type, must
		/// contain words and must be within the user's word limit.
		/// </summary>
		private void _BtnTranslateDocument_Click(CommandBarButton Btn, ref bool val)
		{            
            try
            {
                // Each handler refreshes the shared field from Word first, because the user may
                // have switched documents since the last click.
                _ActiveDocument = WordApplication.ActiveDocument;

                if (_IsAlreadyTranslated(_ActiveDocument))
                {
                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage64"));
                }
                else
                {
                    // A corporate user whose Word translation service is switched off is stopped
                    // here, before the document is read or saved.
                    if(_TransClientUser.IsCorpUser)
                    {
                        if ((_TransClientUser != null ? _TransClientUser.UseTranslationServiceForWord : false) == false)
                        {
                            _DisplayError("Translation of Word document is disabled. Please contact your Administrator.");
                            return;
                        }
                    }

                    // The document's stored language, formality and dictionary settings are loaded
                    // here, before the dialog that is opened below uses them.
                    _GetDocumentSpecificProperties(_ActiveDocument);

                    // An unsaved document prompts a Yes/No question. A failed save is ignored on
                    // purpose, because the Saved test that follows still finds the document
                    // unsaved and shows the matching error.
                    if (!_ActiveDocument.Saved)
                    {
                        DialogResult dr = MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo);
                        if (dr == DialogResult.Yes)
                        {
                            try
                            {
                                _ActiveDocument.Save();
                            }
                            catch
                            {
                            }
                        }
                    }

                    if (_ActiveDocument.Saved)
                    {                        
                        if (_TransWord.IsSupportedDocument(_ActiveDocument.FullName))
                        {
                            // A document with no words stops here with its own message. The count
                            // is read again for each test and message below, not kept in a local.
                            if (_TransWord.GetDocumentWordCount(_ActiveDocument) > 0)
                            {
                                if(_TransClientUser.IsCorpUser)
                                {
                                    _SetCorpUserProperties();
                                }

                                // A count equal to the limit still passes. For example, with a
                                // limit of 5000, a 5000-word document opens the dialog, and a
                                // 7000-word document goes to the branches below.
                                if (_TransWord.GetDocumentWordCount(_ActiveDocument) <= _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord)
                                {
                                    _DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT);
                                }
                                else if (_TransClientUser.IsProUser)
                                {
                                    DialogResult dr = MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage67"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OKCancel);
                                    if (dr == DialogResult.OK)
                                    {
                                        _DisplayTranslationDialog(eTranslation.TRANSLATE_DOCUMENT);
                                    }
                                }
                                else
                                {
                                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage66") + " ( " + _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68"));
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
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                _DisplayError(Ex.Message);
            }
		}

        /// <summary>
        /// Toggles the highlight on the current selection in the active document. When the add-in
        /// was not launched from Word and WordEditor_HTML_RichText_PlaneText returns true, nothing
        /// is done.
        /// </summary>
        private void _MnuBtnHightlight_Click(CommandBarButton Btn, ref bool val)
        {
            if (!(_TransWord._IsLaunchedFromWord()))
            {
                if (WordEditor_HTML_RichText_PlaneText())
                {
                    return;
                }
            }

            _ActiveDocument = this.WordApplication.ActiveDocument;
            _DNTToggleHighlight();
        }

        /// <summary>
        /// Removes the bookmarks in the current selection whose names start with the prefix tested
        /// below, turning off their highlight first. If none are found, the user gets a message.
        /// </summary>
        private void _MnuBtnRemove_Click(CommandBarButton Btn, ref bool val)
        {
            if (!(_TransWord._IsLaunchedFromWord()))
            {
                if (WordEditor_HTML_RichText_PlaneText())
                {
                    return;
                }
            }

            _ActiveDocument = this.WordApplication.ActiveDocument;

            bool IsDNTBookmarksFound = false;
            bool IsStartEndFound = false;
            int NumStart = 0;

            // Only bookmarks inside the current selection are examined, not every bookmark in the
            // document.
            foreach (Bookmark bkms in WordApplication.Selection.Bookmarks)
            {
                if (bkms.Name.StartsWith("Talnolia_DNT"))
                {
                    IsDNTBookmarksFound = true;
                    NumStart = NumStart + 1;
                }
            }

            if (IsDNTBookmarksFound == true)
            {
                // NumStart is at least one whenever a match was found, so in practice this flag is
                // set whenever the outer test passes.
                if (NumStart > 0)
                {
                    IsStartEndFound = true;
                }

                if (IsStartEndFound == true)
                {
                    // The bookmark collection is walked a second time, because the first pass only
                    // counted matches. Each match has its highlight turned off and is then deleted
                    // from the document by name. A copy is walked, so that the deletions skip none.
                    foreach (Bookmark bkms in WordApplication.Selection.Bookmarks.Cast<Bookmark>().ToList())
                    {
                        if (bkms.Name.StartsWith("Talnolia_DNT"))
                        {
                            // The highlight is switched off while the bookmark still exists,
                            // because the bookmark is needed to find the range.
                            _DNTHighlight("OFF", bkms);
                            // remove the bookmark
                            _TransWord._DeleteBookmark(bkms.Name, _ActiveDocument);
                        }
                    }
                }
            }
            else
            {                
                _DisplayError(_TransLocalisation.GetResourceString("WordMessage201"));
            }
        }

		/// <summary>
		/// Sends the selected text to a new dictionary draft, tagged with the user's email, the
		/// Word add-in as source, the document name and the document's source language.
		/// </summary>
		private void _BtnAddSelectedTextToDictionary_Click(CommandBarButton Btn, ref bool val)
		{            
			try
			{
                string TransSrcPhraseSentence = WordApplication.Selection.Text;

                // An empty selection (Start equal to End) is refused, and so is a selection whose
                // trimmed text equals the one-character string compared here.
                if ((WordApplication.Selection.Start == WordApplication.Selection.End) || (TransSrcPhraseSentence.Trim().Equals("\x0001")))
                {
                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage102"));
                }
                else
                {
                    // The draft object is created before it is used below.
                    this.CreateDraftClass();
                    // _DocumentSpecificSourceLanguage is filled by this call, so it has to run
                    // before the draft is created.
                    _GetDocumentSpecificProperties(WordApplication.ActiveDocument);
                    objDraft.CreateDEDraft(_TransClientUser.EmailAddress, TransSrcPhraseSentence, TDM.CTDMCommon.SourceApp.WORDADDIN, WordApplication.ActiveDocument.Name.ToString(), _DocumentSpecificSourceLanguage);
                }
			}
			catch (TDM.CTransClientTDMEx TDMex)
			{
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, TDMex);
                _DisplayError(TDMex.ErrorMessage);
			}
            catch (NullReferenceException nullRef)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, nullRef);
                _DisplayError(_TransLocalisation.GetResourceString("WordMessage102"));
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                _DisplayError(Ex.Message);
            }
        }

        /// <summary>
        /// Shows only a fixed localised message and opens no dictionary manager.
        /// </summary>
        private void _BtnDictionaryManager_Click(CommandBarButton Btn, ref bool val)
        {            
            try
            {
                _DisplayError(_TransLocalisation.GetResourceString("WordMessage6"));
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                _DisplayError(Ex.Message);
            }
        }
		
		/// <summary>
		/// Runs a translation check along the same path as the translate handler, with its own
		/// messages and without the already-translated and disabled-service guards.
		/// </summary>
		private void _BtnTranslationCheck_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
                _ActiveDocument = WordApplication.ActiveDocument;

                _GetDocumentSpecificProperties(_ActiveDocument);

                if (!_ActiveDocument.Saved)
                {
                    DialogResult dr = MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage61"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            _ActiveDocument.Save();
                        }
                        catch
                        {                            
                        }
                    }
                }

                if (_ActiveDocument.Saved)
                {
                    if (_TransWord.IsSupportedDocument(_ActiveDocument.FullName))
                    {
                        if (_TransWord.GetDocumentWordCount(_ActiveDocument) > 0)
                        {
                            if (_TransClientUser.IsCorpUser)
                            {
                                _SetCorpUserProperties();
                            }

                            // This test is strict: with a limit of 5000, a 5000-word document goes
                            // to the over-limit branch here, while the translate handler lets it
                            // through.
                            if (_TransWord.GetDocumentWordCount(_ActiveDocument) < _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord)
                            {
                                _DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK);
                            }
                            else if (_TransClientUser.IsProUser)
                            {
                                DialogResult dr = MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage85"), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OKCancel);
                                if (dr == DialogResult.OK)
                                {
                                    _DisplayTranslationDialog(eTranslation.TRANSLATION_CHECK);
                                }
                            }
                            else
                            {
                                _DisplayError(_TransLocalisation.GetResourceString("WordMessage65") + " ( " + _TransWord.GetDocumentWordCount(_ActiveDocument) + " ) " + _TransLocalisation.GetResourceString("WordMessage84") + " ( " + _TransClientUser.MaximumSizeOfDocumentToBeTranslatedForWord + " ) " + _TransLocalisation.GetResourceString("WordMessage68"));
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
			catch (Exception Ex)
			{
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				// Unlike most other handlers, this one logs the error and then throws it again, so
				// it reaches the caller of the Click event instead of a message box.
				throw Ex;
			}
		}


        /// <summary>
        /// Shows the review of the active document's check result docked at the right edge of the
        /// screen, with Word resized to the width left over, as the older version (002) does.
        /// </summary>
        private void _BtnReview_Click(CommandBarButton Btn, ref bool val)
        {
            try
            {
                // The Review form gets the Word application by reference, and its width decides
                // the layout. On a 1920-pixel-wide screen with a 400-wide form, the form's left
                // edge is 1520 and Word is resized to 1520 wide at full screen height.
                Talnolia.TransClient.AddIn.WordAddIn.Review msg = new Talnolia.TransClient.AddIn.WordAddIn.Review(ref WordApplication);
                msg.StartPosition = FormStartPosition.Manual;
                msg.Left = (Screen.PrimaryScreen.Bounds.Right - msg.Size.Width);
                // Word is taken out of a maximized or minimized state before Resize, and then
                // redrawn before the modal form opens.
                WordApplication.WindowState = WdWindowState.wdWindowStateNormal;
                WordApplication.Resize(Screen.PrimaryScreen.Bounds.Width - msg.Width, Screen.PrimaryScreen.Bounds.Height);
                WordApplication.ScreenRefresh();
                msg.ShowDialog();
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                _DisplayError(Ex.Message);
            }
        }

		/// <summary>
		/// Opens the custom-dictionary loader as a modal form, passing it the Word application and
		/// the current user.
		/// </summary>
		private void _BtnCustomDictionary_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{
				LoadFromCustomDictionary customDictionary = new LoadFromCustomDictionary(ref WordApplication, _TransClientUser);
				customDictionary.ShowDialog();
			}
			catch (Exception Ex)
			{
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				_DisplayError(Ex.Message);
			}
		}

		/// <summary>
		/// Finds the language of the selection, or of the whole document when nothing is selected,
		/// and reports it in a message box.
		/// </summary>
		private void _DetectLanguage_Click(CommandBarButton Btn, ref bool val)
		{
			string AliSource = "";
			string LocalisedDescription = "";
			string TextData = "";
			// DocumentName is filled early so that the catch block can still name the document
			// when a later step fails.
			string DocumentName = "";
			try
			{
                _ActiveDocument = WordApplication.ActiveDocument;
                DocumentName = _ActiveDocument.Name;

                _GetDocumentSpecificProperties(_ActiveDocument);

				CALI objALI = new CALI();

				// A collapsed selection (Start equal to End) means nothing is selected, so the
				// whole document text is examined instead.
				if (WordApplication.Selection.Start == WordApplication.Selection.End)
				{
					TextData = _ActiveDocument.Content.Text;
				}
				else
				{
					TextData = WordApplication.Selection.Text;
				}

				AliSource = objALI.DetermineTextLanguage(TextData);

				// Only a result that starts with "0X", compared case-insensitively after ToUpper,
				// is treated as a language code and looked up. Any other result means the language
				// could not be found.
				if (AliSource.ToUpper().StartsWith("0X"))
				{
					LocalisedDescription = _TransLanguage.GetLocalisedLanguage(AliSource);

					// The localised description decides only which message is shown. The text
					// displayed is the resource string keyed by the ALI result itself.
					if (LocalisedDescription != "")
					{
                        MessageBox.Show(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() +  ")\n" + _TransLocalisation.GetResourceString("WordMessage69") + " " + _TransLocalisation.GetResourceString(AliSource), _TransLocalisation.GetResourceString("WordMessage62"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						_DisplayError(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() +  ")\n\n" + _TransLocalisation.GetResourceString("WordMessage203"));
					}
				}
				else
				{
                    // An "UNK" result gets only the user message. Any other result that is not a
                    // code is also written to the event log as information.
                    if (AliSource.ToUpper().ToString() != "UNK")
                    {
                        CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Information, "ALI Return = " + AliSource.ToString() + ".");
                    }

                    _DisplayError(_TransLocalisation.GetResourceString("WordMessage103") + "(" + _ActiveDocument.Name.ToString() +  ")\n\n" + _TransLocalisation.GetResourceString("WordMessage203"));
				}
			}
			catch (Exception Ex)
			{
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                // This message names the document read at the start of the try block; with no
                // document open the name stays empty.
                _DisplayError(_TransLocalisation.GetResourceString("WordMessage103") + "(" + DocumentName +  ")\n\n" + _TransLocalisation.GetResourceString("WordMessage203"));
			}
		}

		/// <summary>
		/// Opens the per-document properties form with the document's word count, its stored
		/// settings and its translated state. On save, the five values are written to document
		/// variables, read back into the shared fields, and the UI controls are enabled or disabled
		/// to match the user's translation-service setting.
		/// </summary>
		private void _BtnProperties_Click(CommandBarButton Btn, ref bool val)
		{            
            try
            {
                // For corporate users this runs before the form is built, so the form receives the
                // user object after that call.
                if(_TransClientUser.IsCorpUser)
                {
                    _SetCorpUserProperties();
                }

                _ActiveDocument = WordApplication.ActiveDocument;

                _GetDocumentSpecificProperties(_ActiveDocument);

				Properties TransProperties = new Properties(ref _TransClientUser, _TransWord.GetDocumentWordCount(_ActiveDocument)
                    , _DocumentSpecificSourceLanguage, _DocumentSpecificTargetLanguage, _DocumentSpecificMultiModeTranslation, _DocumentSpecificFormality
					, _DocumentSpecificDictionaryProfile, _IsAlreadyTranslated(_ActiveDocument));

				TransProperties.ShowDialog();

				if (TransProperties.IsSaveClicked)
				{
                    _TransWord._SetVariable("SourceLanguageForWord", TransProperties.DocumentSpecificSourceLanguage, _ActiveDocument);
                    _TransWord._SetVariable("TargetLanguageForWord", TransProperties.DocumentSpecificTargetLanguage, _ActiveDocument);
                    _TransWord._SetVariable("MultimodeTranslationForWord", TransProperties.DocumentSpecificMultiModeTranslationstring, _ActiveDocument);
                    _TransWord._SetVariable("DictionaryProfileForWord", TransProperties.DocumentSpecificDictionaryProfile, _ActiveDocument);
                    _TransWord._SetVariable("FormalityForWord", TransProperties.DocumentSpecificFormalityString, _ActiveDocument);

					// Reading the properties again after writing them keeps the shared
					// _DocumentSpecific fields the same as the variables just stored.
					_GetDocumentSpecificProperties(_ActiveDocument);

                    _EnableDisableUIControls(_TransClientUser.UseTranslationServiceForWord);
				}

                // The user's email address is reset from the stored _UserEMailAddress after the
                // form closes, whether or not Save was clicked.
                _TransClientUser.EmailAddress = _UserEMailAddress;
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
            }
        }

		/// <summary>
		/// Toggles the custom dictionary menu item between down and up. The toolbar button is shown
		/// only in the down state, and the user setting follows the item's state.
		/// </summary>
		private void _BtnEnableCustomDictionary_Click(CommandBarButton Btn, ref bool val)
		{
			// Missing.Value fills FindControl's unused Id and Visible arguments, and the last
			// argument makes the search recursive, so the item is found inside submenus.
			object missing = System.Reflection.Missing.Value;
			CommandBars WordCommandBar= null;
			CommandBar WordMenu = null;
			CommandBar QualaVel = null;
			CommandBarButton btn_EnableCustomDictionary = null;
			CommandBarButton btn_CustomDictionary = null;

			try
			{
				try
				{
					WordCommandBar = WordApplication.CommandBars;
					WordMenu = WordCommandBar["Menu Bar"];

					// The add-in's toolbar is looked up only when the WordCommandBars flag is set.
					// Otherwise the toolbar button stays null and only the menu item changes.
					if (WordCommandBars)
					{
						QualaVel = WordCommandBar["Talnolia Word Toolbar"];
					}

					if (WordMenu != null)
					{
						btn_EnableCustomDictionary = (CommandBarButton)WordMenu.FindControl(MsoControlType.msoControlButton, missing, _MnuBtnEnableCustomDictionaryTag, missing, true);
					}

					if (QualaVel != null)
					{
						btn_CustomDictionary = (CommandBarButton)QualaVel.FindControl(MsoControlType.msoControlButton, missing, _BtnLoadFromCustomDictionaryTag, missing, true);
					}

					// The menu item is used without a null check. If its lookup failed, the outer
					// catch logs the error and shows it to the user. The toolbar button, when
					// there is one, follows the item's state.
					if (btn_EnableCustomDictionary.State == MsoButtonState.msoButtonDown)
					{
						btn_EnableCustomDictionary.State = MsoButtonState.msoButtonUp;
						if (btn_CustomDictionary != null)
						{
							btn_CustomDictionary.Visible = false;
						}
					}
					else
					{
						// Only the down and up states are switched. An item in any other state is
						// left as it is, and the setting below then follows that unchanged state.
						if (btn_EnableCustomDictionary.State == MsoButtonState.msoButtonUp)
						{
							btn_EnableCustomDictionary.State = MsoButtonState.msoButtonDown;
							if (btn_CustomDictionary != null)
							{
								btn_CustomDictionary.Visible = true;
							}
						}
					}

					// The setting is written only when it differs from the item's state, so an
					// unchanged value is not assigned again.
					if (_TransClientUser.EnableCustomDictionaryForWord != (btn_EnableCustomDictionary.State == MsoButtonState.msoButtonDown))
					{
						_TransClientUser.EnableCustomDictionaryForWord = (btn_EnableCustomDictionary.State == MsoButtonState.msoButtonDown);
					}

					// Each COM reference is released and set to null. The finally block releases
					// it again only if the first release threw before the variable was cleared, so
					// each object is released at most once on the normal path.
					try
					{
						if (btn_EnableCustomDictionary != null)
						{
							Marshal.ReleaseComObject(btn_EnableCustomDictionary);
							btn_EnableCustomDictionary = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (btn_EnableCustomDictionary != null)
							{
								Marshal.ReleaseComObject(btn_EnableCustomDictionary);
								btn_EnableCustomDictionary = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (btn_CustomDictionary != null)
						{
							Marshal.ReleaseComObject(btn_CustomDictionary);
							btn_CustomDictionary = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (btn_CustomDictionary != null)
							{
								Marshal.ReleaseComObject(btn_CustomDictionary);
								btn_CustomDictionary = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					// The menu and toolbar objects are released after the buttons found in them,
					// and the CommandBars collection is released last.
					try
					{
						if (WordMenu != null)
						{
							Marshal.ReleaseComObject(WordMenu);
							WordMenu = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (WordMenu != null)
							{
								Marshal.ReleaseComObject(WordMenu);
								WordMenu = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (QualaVel != null)
						{
							Marshal.ReleaseComObject(QualaVel);
							QualaVel = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (QualaVel != null)
							{
								Marshal.ReleaseComObject(QualaVel);
								QualaVel = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (WordCommandBar != null)
						{
							Marshal.ReleaseComObject(WordCommandBar);
							WordCommandBar = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (WordCommandBar != null)
							{
								Marshal.ReleaseComObject(WordCommandBar);
								WordCommandBar = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					// A forced collection followed by waiting for finalizers clears any remaining
					// runtime wrappers around the Office objects. On success this runs twice, here
					// and again in the outer finally.
					try
					{
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
				}
				catch (Exception Ex)
				{
					CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					_DisplayError(Ex.Message);
				}
			}
			finally
			{
				try
				{
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
				}
				catch (Exception Ex)
				{
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				}
			}
		}

		/// <summary>
		/// Switches the detect-language menu item between down and up. The toolbar's
		/// detect-language button is shown only in the down state, and EnableDetectLanguageForWord
		/// is set to match; the COM objects are then released just as in the custom-dictionary
		/// handler.
		/// </summary>
		private void _BtnEnableDetectLanguage_Click(CommandBarButton Btn, ref bool val)
		{
            object missing = System.Reflection.Missing.Value;
			CommandBars WordCommandBar = null;
			CommandBar WordMenu = null;
			CommandBar QualaVel = null;
			CommandBarButton btn_EnableDetectLanguage = null;
			CommandBarButton btn_DetectLanguage = null;

			try
			{
				try
				{
					WordCommandBar = WordApplication.CommandBars;
					WordMenu = WordCommandBar["Menu Bar"];

					if (WordCommandBars)
					{
						QualaVel = WordCommandBar["Talnolia Word Toolbar"];
					}

					if (WordMenu != null)
					{
						btn_EnableDetectLanguage = (CommandBarButton)WordMenu.FindControl(MsoControlType.msoControlButton, missing, _MnuBtnEnableDetectLanguageTag, missing, true);
					}

					if (QualaVel != null)
					{
						btn_DetectLanguage = (CommandBarButton)QualaVel.FindControl(MsoControlType.msoControlButton, missing, _BtnDetectLanguageTag, missing, true);
					}

					// The menu item is used without a null check. A failed lookup ends in the
					// outer catch. The toolbar button, when there is one, follows its state.
					if (btn_EnableDetectLanguage.State == MsoButtonState.msoButtonDown)
					{
						// When the item is switched off, the toolbar button is hidden before the
						// item's state changes. When it is switched on, the state changes first
						// and the button is shown afterwards.
						if (btn_DetectLanguage != null)
						{
							btn_DetectLanguage.Visible = false;
						}
						btn_EnableDetectLanguage.State = MsoButtonState.msoButtonUp;
					}
					else
					{
						if (btn_EnableDetectLanguage.State == MsoButtonState.msoButtonUp)
						{
							btn_EnableDetectLanguage.State = MsoButtonState.msoButtonDown;
							if (btn_DetectLanguage != null)
							{
								btn_DetectLanguage.Visible = true;
							}
						}
					}

					// The user setting is assigned only when it differs from the item's new state.
					if (_TransClientUser.EnableDetectLanguageForWord != (btn_EnableDetectLanguage.State == MsoButtonState.msoButtonDown))
					{
						_TransClientUser.EnableDetectLanguageForWord = (btn_EnableDetectLanguage.State == MsoButtonState.msoButtonDown);
					}

					// The same release pattern as above: release, clear, and release again in
					// finally only if the variable is still set.
					try
					{
						if (btn_EnableDetectLanguage != null)
						{
							Marshal.ReleaseComObject(btn_EnableDetectLanguage);
							btn_EnableDetectLanguage = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (btn_EnableDetectLanguage != null)
							{
								Marshal.ReleaseComObject(btn_EnableDetectLanguage);
								btn_EnableDetectLanguage = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (btn_DetectLanguage != null)
						{
							Marshal.ReleaseComObject(btn_DetectLanguage);
							btn_DetectLanguage = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (btn_DetectLanguage != null)
							{
								Marshal.ReleaseComObject(btn_DetectLanguage);
								btn_DetectLanguage = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (WordMenu != null)
						{
							Marshal.ReleaseComObject(WordMenu);
							WordMenu = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (WordMenu != null)
							{
								Marshal.ReleaseComObject(WordMenu);
								WordMenu = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (QualaVel != null)
						{
							Marshal.ReleaseComObject(QualaVel);
							QualaVel = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (QualaVel != null)
							{
								Marshal.ReleaseComObject(QualaVel);
								QualaVel = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						if (WordCommandBar != null)
						{
							Marshal.ReleaseComObject(WordCommandBar);
							WordCommandBar = null;
						}
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
					finally
					{
						try
						{
							if (WordCommandBar != null)
							{
								Marshal.ReleaseComObject(WordCommandBar);
								WordCommandBar = null;
							}
						}
						catch (Exception Ex)
						{
							CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
						}
					}

					try
					{
						System.GC.Collect();
						System.GC.WaitForPendingFinalizers();
					}
					catch (Exception Ex)
					{
						CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					}
				}
				catch (Exception Ex)
				{
					CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
					_DisplayError(Ex.Message);
				}
			}
			finally
			{
				try
				{
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
				}
				catch (Exception Ex)
				{
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				}
			}
		}

		/// <summary>
		/// Opens the help file by starting a process for a .chm file in the directory read from the
		/// registry. Windows opens it with the program that handles that file type.
		/// </summary>
		private void _BtnHelp_Click(CommandBarButton Btn, ref bool val)
		{
			try
			{				
                string sHelpPath = CTransRegistry.GetDirectoryNameFromRegistry() + "\\WORDnew.chm";
                _IsHelpRunning = false;

				if (_IsHelpRunning == false)
				{
					// The process object is kept in the _lProcess field and _IsHelpRunning is set
					// after a successful start. A failed start is logged and shown to the user.
					_lProcess = new System.Diagnostics.Process();
                    _lProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(sHelpPath);

					_lProcess.Start();

					_IsHelpRunning = true;
				}
			}
			catch (Exception Ex)
			{
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
				_DisplayError(Ex.Message);
			}
		}

		/// <summary>
		/// Shows the About form with the user's email address, activation code, a fixed version
		/// string and the localisation language. This handler has no try block, so an error here is
		/// not logged or shown by it.
		/// </summary>
		private void _BtnAbout_Click(CommandBarButton Btn, ref bool val)
		{
			AboutTalnolia frmAbout = new AboutTalnolia(_TransClientUser.EmailAddress, _TransClientUser.ActivationCode, "2.1.9", _TransClientUser.LocalisationLanguageId);            
            frmAbout.ShowDialog();
		}
	}
}
