using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Word
{
    //This has word specific code thus is not implemented as a interface
    public partial class TalnoliaWord
    {
        /// <summary>
        /// Each list ends in a null entry because IsSupportedDocument stops at the first null
        /// rather than at the array length. Any new extension must go before the null, or the scan
        /// runs past the end.
        /// </summary>
        public static string[] ARRAY_DOCUMENT_SUPPORTED =
            {
                ".doc",
                ".docx",
                ".rtf"
                , null
            };

        public static string[] ARRAY_DOCUMENT_SUPPORTED_WORD =
            {
                ".doc",
                ".docx"
                , null
            };

        /// <summary>
        /// Type.Missing is passed by ref wherever a COM argument should take Word's own default.
        /// </summary>
        private static object defaultParameter = Type.Missing;
        private object _objReference;
        /// <summary>
        /// These fields are boxed once so they can be passed by ref to interop calls, which need
        /// object variables rather than literals.
        /// </summary>
        private object _objTrue = true;
        private object _objFalse = false;
        /// <summary>
        /// Raised before each use, so the first tag handed out is TalnoliaTag2. Tags stay unique
        /// only within this instance.
        /// </summary>
        private int _TagCount = 1;
        private string _TagString = "TalnoliaTag";

        //local object references
        private Microsoft.Office.Interop.Word.Application WordApplication;
        private CTransLocalization _TransLocalisation;

        //public interface methods that are exposed to the outside world

        //constructor
        public TalnoliaWord(Microsoft.Office.Interop.Word.Application Application)
        {
            // This instance does not create the Application object. UnInitialise releases every
            // runtime-callable-wrapper reference to it, which affects any other holder of the same
            // wrapper.
            WordApplication = Application;
        }

        //shutdown operation
        public void UnInitialise()
        {
            try
            {
                // The release runs in both the try and the finally. After the first pass the field
                // is null, so the finally pass only does work if the try threw before clearing it.
                if (WordApplication != null)
                {
                    DisposeObject(WordApplication);
                    WordApplication = null;
                }
                // The collect and wait let any remaining wrappers be finalised now, so their COM
                // references go away before shutdown instead of at some later collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
            }
            finally
            {
                if (WordApplication != null)
                {
                    DisposeObject(WordApplication);
                    WordApplication = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        public void SetLocal(CTransLocalization _PTransLocalisation)
        {
            _TransLocalisation = _PTransLocalisation;
        }

        #region Bookmark Functions
        //public functions which are Word specific

        public bool _BookmarkExists(string pVariableName, Document pDocument)
        {
            //try and get a variable that has the same name as pVariableName. If we get return true.
            try
            {
                // The bookmark lookup throws when the name is absent, so the exception itself is
                // the "not found" signal. Any other failure also reads as false.
                _GetBookMark(pDocument, pVariableName);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// The bookmark range gets whatever is on the clipboard, so the caller must copy the new
        /// content first. Any failure, including an empty clipboard or a missing bookmark, returns
        /// false and is not logged.
        /// </summary>
        public bool _ChangeBookmarkContents(string pVariableName, Document pDocument)
        {
            //try and get a variable that has the same name as pVariableName. If we get return true.
            try
            {
                //Simply select the parameter and paste whatever is in the paste buffer into it. Simple as that.
                Bookmark _objBooksmarkPointer = _GetBookMark(pDocument, pVariableName);
                // Select comes before Paste on the bookmark's range.
                _objBooksmarkPointer.Select();
                _objBooksmarkPointer.Range.Paste();
                if (_objBooksmarkPointer != null)
                {
                    // The wrapper is released only on success. If Select or Paste throws, the
                    // reference is left for the garbage collector.
                    _ReleaseComObject(_objBooksmarkPointer);
                    _objBooksmarkPointer = null;
                }

                return true;
            }
            catch
            {
                return false;
            }

        }

        public void _DeleteBookmark(string pBookmarkName, Document pDocument)
        {
            try
            {
                Bookmark _objBooksmarkPointer = _GetBookMark(pDocument, pBookmarkName);
                _objBooksmarkPointer.Delete();
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }
        }

        /// <summary>
        /// The range goes through the shared _objReference field because Bookmarks.Add takes it by
        /// ref. Calls that share this field on one instance must not overlap.
        /// </summary>
        public Bookmark _AddBookMark(string pBookMarkName, Range pRangeValue, Document pDocument)
        {
            try
            {
                _objReference = pRangeValue;
                Bookmark _objBookmark;
                _objBookmark = pDocument.Bookmarks.Add(pBookMarkName, ref _objReference);
                return _objBookmark;
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }
        }

        #region Version Changes - 2.0

        //Instead of having code that increments all the version numbers in another location, they are now
        // a part of the client. This makes better sense than basing it in the web service

        public void _IncrementVariable(string pVariableName, Document pDocument)
        {
            // A missing variable reads as "0" and is created by _GetvariableValue, so the first
            // increment stores "1". A non-numeric value throws FormatException. The rethrow resets
            // the stack trace.
            try
            {
                //conver the cersionnumber to int and then increment by 1
                int VersionInt = Convert.ToInt32(_GetvariableValue(pVariableName, pDocument));
                _SetVariable(pVariableName, Convert.ToString(VersionInt + 1), pDocument);
            }
            catch (Exception exObjError)
            {
                throw (exObjError);
            }
        }

        //Instead of having code that decrements all the version numbers in another location, they are now
        // a part of the client. This makes better sense than basing it in the web service

        public void _DecrementVariable(string pVariableName, Document pDocument)
        {
            try
            {

                // The count never drops below zero. A value of 0 is left unchanged, with no error.
                int VersionInt = Convert.ToInt32(_GetvariableValue(pVariableName, pDocument));
                //conver the cersionnumber to int and then decrement by 1
                if (VersionInt > 0)
                {
                    _SetVariable(pVariableName, Convert.ToString(VersionInt - 1), pDocument);
                }
            }
            catch (Exception exObjError)
            {
                throw (exObjError);
            }
        }

        #endregion

        //The actual variable accesser functions that are a part of this object

        public void _AddVariable(string pVariableName, string pVariableValue, Document pDocument)
        {
            try
            {
                // Document variables take their value by ref as an object, so the value is boxed
                // into the shared field first.
                _objReference = pVariableValue;
                pDocument.Variables.Add(pVariableName, ref _objReference);
            }
            catch (Exception exObjError)
            {
                throw (exObjError);
            }
        }

        public bool _VariableExists(string pVariable, Document pDocument)
        {
            try
            {
                // Reading Value forces the lookup, which throws when the variable is absent. That
                // throw is the only thing that makes the result false.
                string Value = _GetVariable(pDocument, pVariable).Value;
                return true;
            }
            catch (Exception exObjError)
            {
                return false;
            }
        }

        /// <summary>
        /// This read has a side effect. A missing variable is created with "0" and "0" is returned,
        /// except Talnolia_MSD, which is left uncreated and yields "". Any lookup failure, not just
        /// a missing name, takes this path.
        /// </summary>
        public string _GetvariableValue(string pVariable, Document pDocument)
        {
            //see if we can get the variable and its value
            //if we cant then we need to add the variable but only if its nt the MSD variable
            try
            {
                return _GetVariable(pDocument, pVariable).Value;
            }
            catch (Exception exObjError)
            {
                // The comparison is case-sensitive, so only the exact name Talnolia_MSD skips the
                // auto-create.
                if (pVariable != "Talnolia_MSD")
                {
                    //we would only fail when we do a GetValue and the pVariable is version
                    //this means this document has no version number so we add it
                    _AddVariable(pVariable, "0", pDocument);
                    return "0";
                }
                else
                {
                    //we would only fail when we do a GetValue and the pVariable is MSD
                    //this means this document has no style type
                    return "";
                }


            }
        }


        /// <summary>
        /// Any lookup failure adds the variable with pDefault and returns pDefault. If the add also
        /// throws, that exception reaches the caller.
        /// </summary>
        public string _GetvariableValue(string pVariable, Document pDocument, string pDefault)
        {
            //see if we can get the variable and its value
            //if we cant then we need to add the variable
            try
            {
                return _GetVariable(pDocument, pVariable).Value;
            }
            catch (Exception exObjError)
            {
                _AddVariable(pVariable, pDefault, pDocument);
                return pDefault; ;
            }
        }

        /// <summary>
        /// A missing variable always returns "". When pAdd is true it is also created, but with
        /// "0", so the next read returns "0" rather than "".
        /// </summary>
        public string _GetvariableValue(string pVariable, Document pDocument, bool pAdd)
        {
            //see if we can get the variable and its value
            //if we cant then we need to add the variable if pAdd is true
            try
            {
                return _GetVariable(pDocument, pVariable).Value;
            }
            catch (Exception exObjError)
            {
                if (pAdd)
                {
                    _AddVariable(pVariable, "0", pDocument);
                }
                return "";
            }
        }

        /// <summary>
        /// The variable must already exist. Unlike the readers, this setter throws instead of
        /// creating it.
        /// </summary>
        public void _SetVariable(string pVariableName, string pVariableValue, Document pDocument)
        {
            try
            {
                _GetVariable(pDocument, pVariableName).Value = pVariableValue;
            }
            catch (Exception exObjError)
            {
                throw (exObjError);
            }
        }

        public void _DeleteVariable(string pVariableName, Document pDocument)
        {
            try
            {
                _GetVariable(pDocument, pVariableName).Delete();
            }
            catch (Exception exObjError)
            {
                throw (exObjError);
            }
        }



        #endregion

        #region Document Manipulation Functions
        //private functions

        //pvisibility will make the new document visible or inivisble
        public Document _AddDocument(bool pVisibility)
        {
            try
            {
                object visibility = (object)pVisibility;
                object documentType = WdNewDocumentType.wdNewBlankDocument;
                // The second argument is false, so the new document is not created as a template.
                // The visibility flag is the last positional argument.
                Document _objNewDocument = WordApplication.Documents.Add(ref defaultParameter, ref _objFalse, ref documentType, ref visibility);
                return (_objNewDocument);
            }

            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }
        }

        public void _CloseDocument(Document pDocument, bool pSaveChanges)
        {
            try
            {
                // The name says "do not save", but this value is passed as Close's OriginalFormat
                // argument. Whether changes are saved is decided by pSaveChanges.
                object missingDoNotSave = (object)Microsoft.Office.Interop.Word.WdOriginalFormat.wdWordDocument;
                object saveChanges = (object)pSaveChanges;
                // The third argument, RouteDocument, is true.
                pDocument.Close(ref saveChanges, ref missingDoNotSave, ref _objTrue);
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }

        }

        /// <summary>
        /// The file is saved in Word document format. The name stays an object because SaveAs takes
        /// every argument by ref.
        /// </summary>
        public void _SaveDocumentAs(Document _pObjDoc, object _pObjDocName)
        {
            // cast to object because interop marshalling in .net 2.0 has changed

            try
            {
                object oBlank = "";
                object wdFormatDocument = Microsoft.Office.Interop.Word.WdOriginalFormat.wdWordDocument;
                // In order, these are the file name, the format, LockComments false, empty
                // passwords, AddToRecentFiles false, and the remaining options false.
                _pObjDoc.SaveAs(ref _pObjDocName, ref wdFormatDocument,
                    ref _objFalse, ref oBlank, ref _objFalse, ref oBlank,
                    ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse,
                    ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse,
                    ref _objFalse, ref _objFalse);

            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }



        }

        public Document _OpenDocument(string pFilePath, bool pVisible)
        {
            // cast to object because interop marshalling in .net 2.0 has changed

            try
            {

                object visible = (object)pVisible;
                object sFile = pFilePath;
                object sNull = "";
                object format = WdOpenFormat.wdOpenFormatAuto;
                object encoding = (object)MsoEncoding.msoEncodingUTF8; // utf-8

                // A missing path is created as an empty file before opening, so Documents.Open
                // always finds a file. This also leaves a zero-length file on disk even if the
                // open then fails.
                if (!File.Exists(pFilePath))
                {
                    FileStream fs = File.Create(pFilePath);
                    fs.Close();
                }

                object docDirection = WdDocumentDirection.wdLeftToRight;

                // The document is opened read-write, not added to recent files, with the format
                // auto-detected, UTF-8 encoding, the given visibility, repair enabled,
                // left-to-right direction and no encoding dialog.
                Document objNewDocument = WordApplication.Documents.Open(ref sFile, ref _objFalse,
                        ref _objFalse, ref _objFalse, ref sNull, ref sNull,
                        ref _objFalse, ref sNull, ref sNull, ref format, ref encoding,
                        ref visible, ref _objTrue, ref docDirection, ref _objFalse);

                return objNewDocument;
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }

        }

        #endregion

        #region Utilities


        /// <summary>
        /// Only an email-kind active document returns false. The call fails if no document is open.
        /// </summary>
        public bool _IsLaunchedFromWord()
        {
            // This will return false if word has been launched from the add-in.
            if (WordApplication.ActiveDocument.Kind == WdDocumentKind.wdDocumentEmail)
                return false;
            else
                return true;
        }

        /// <summary>
        /// ReleaseComObject is repeated until the wrapper's reference count reaches zero, so every
        /// managed reference to this wrapper, in any holder, stops working afterwards.
        /// </summary>
        private void DisposeObject(object pObject)
        {
            try
            {
                if (pObject != null)
                {
                    int ret_val = 0;

                    do
                    {
                        ret_val = System.Runtime.InteropServices.Marshal.ReleaseComObject(pObject);
                    }
                    while (ret_val > 0);
                }
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
            }
            finally
            {
                // Clearing the parameter affects only the local copy. Callers must null their own
                // field, as UnInitialise does.
                pObject = null;
            }
        }

        /// <summary>
        /// The control is added with Temporary false, so it persists in the host's customisation. A
        /// unique tag is needed because Office links controls that share a tag for events.
        /// </summary>
        public CommandBarPopup _AddCommandBarWordPopup(CommandBarPopup _pMenuItem, string _pCaption, string _pTag)
        {
            try
            {
                CommandBarPopup _objRecentPopup = null;

                _objRecentPopup = (CommandBarPopup)_pMenuItem.Controls.Add(MsoControlType.msoControlPopup,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
                _objRecentPopup.Caption = _pCaption;
                _TagCount++;
                _objRecentPopup.Tag = _TagString + _TagCount.ToString();
                return _objRecentPopup;
            }

            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }
        }

        /// <summary>
        /// This overload puts the caption into Parameter, so click handlers can tell buttons apart
        /// by caption. A FaceId of 0 means no icon is set.
        /// </summary>
        public CommandBarButton _AddCommandBarWordButton(CommandBar _pMenuItem,
            string _pCaption, bool _pBeginGroup, int _pFaceId)
        {
            try
            {
                CommandBarButton _objButton_NewRequest = null;
                _objButton_NewRequest = (CommandBarButton)_pMenuItem.Controls.Add
                    (MsoControlType.msoControlButton,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
                _objButton_NewRequest.Caption = _pCaption;
                _objButton_NewRequest.BeginGroup = _pBeginGroup;
                _objButton_NewRequest.Parameter = _pCaption;
                _objButton_NewRequest.Style = MsoButtonStyle.msoButtonIcon;
                _TagCount++;
                _objButton_NewRequest.Tag = _TagString + _TagCount.ToString();
                if (_pFaceId != 0)
                {
                    _objButton_NewRequest.FaceId = _pFaceId;
                }
                return _objButton_NewRequest;
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }

        }

        /// <summary>
        /// This overload takes a separate Parameter and shows both icon and caption, unlike the
        /// CommandBar overload, which shows only the icon.
        /// </summary>
        public CommandBarButton _AddCommandBarWordButton(CommandBarPopup _pMenuItem, string _pCaption,
            bool _pBeginGroup, string _pParameter, int _pFaceId)
        {
            try
            {
                CommandBarButton _objButton_ChooseFormat = null;
                _objButton_ChooseFormat = (CommandBarButton)_pMenuItem.Controls.Add(MsoControlType.msoControlButton,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, false);
                _objButton_ChooseFormat.Caption = _pCaption;
                _objButton_ChooseFormat.BeginGroup = _pBeginGroup;

                _objButton_ChooseFormat.Parameter = _pParameter;
                _objButton_ChooseFormat.Style = MsoButtonStyle.msoButtonIconAndCaption;
                _TagCount++;
                _objButton_ChooseFormat.Tag = _TagString + _TagCount.ToString();
                if (_pFaceId != 0)
                {
                    _objButton_ChooseFormat.FaceId = _pFaceId;
                }
                return _objButton_ChooseFormat;
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }

        }

        public WdColorIndex GetColor(string colorString)
        {
            try
            {
                // Names are trimmed and case-insensitive, with or without the wd prefix. An
                // unknown name falls back to wdAuto rather than throwing, and a null name throws.
                colorString = colorString.Trim().ToLower();
                switch (colorString)
                {
                    case "wdauto": return WdColorIndex.wdAuto;
                    case "auto": return WdColorIndex.wdAuto;

                    case "wdblack": return WdColorIndex.wdBlack;
                    case "black": return WdColorIndex.wdBlack;

                    case "wdblue": return WdColorIndex.wdBlue;
                    case "blue": return WdColorIndex.wdBlue;

                    case "wdbrightgreen": return WdColorIndex.wdBrightGreen;
                    case "brightgreen": return WdColorIndex.wdBrightGreen;

                    case "wdbyauthor": return WdColorIndex.wdByAuthor;
                    case "byauthor": return WdColorIndex.wdByAuthor;

                    case "wddarkblue": return WdColorIndex.wdDarkBlue;
                    case "darkblue": return WdColorIndex.wdDarkBlue;

                    case "wddarkred": return WdColorIndex.wdDarkRed;
                    case "darkred": return WdColorIndex.wdDarkRed;

                    case "wddarkyellow": return WdColorIndex.wdDarkYellow;
                    case "darkyellow": return WdColorIndex.wdDarkYellow;

                    case "wdgray25": return WdColorIndex.wdGray25;
                    case "gray25": return WdColorIndex.wdGray25;

                    case "wdgray50": return WdColorIndex.wdGray50;
                    case "gray50": return WdColorIndex.wdGray50;

                    case "wdgreen": return WdColorIndex.wdGreen;
                    case "green": return WdColorIndex.wdGreen;

                    // No-highlight names map to wdAuto, the same as the default case.
                    case "wdnohighlight": return WdColorIndex.wdAuto; // not implemented
                    case "nohighlight": return WdColorIndex.wdAuto; // not implemented

                    case "wdpink": return WdColorIndex.wdPink;
                    case "pink": return WdColorIndex.wdPink;

                    case "wdred": return WdColorIndex.wdRed;
                    case "red": return WdColorIndex.wdRed;

                    case "wdteal": return WdColorIndex.wdTeal;
                    case "teal": return WdColorIndex.wdTeal;

                    case "wdturquoise": return WdColorIndex.wdTurquoise;
                    case "turquoise": return WdColorIndex.wdTurquoise;

                    case "wdviolet": return WdColorIndex.wdViolet;
                    case "violet": return WdColorIndex.wdViolet;

                    case "wdwhite": return WdColorIndex.wdWhite;
                    case "white": return WdColorIndex.wdWhite;

                    case "wdyellow": return WdColorIndex.wdYellow;
                    case "yellow": return WdColorIndex.wdYellow;

                    default: return WdColorIndex.wdAuto;
                }
            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                throw (exObjError);
            }
        }


        /// <summary>
        /// The output is runs of text of equal highlight, each as text#colour, with runs joined by
        /// |. For example, "ab" in yellow then "c" in red gives ab#wdYellow|c#wdRed.
        /// </summary>
        public string CreateTextColorPair(Range VariableRange)
        {
            try
            {
                string Character;
                string CharacterColor;
                string LastCharacterColor = "";
                string Data = "";
                int intInsertPosition = 0;

                StringBuilder objSB = new StringBuilder("");

                //traverse all the characters
                for (int i = 1; i <= VariableRange.Characters.Count; i++)
                {

                    //Take the first character
                    Character = VariableRange.Characters[i].Text.ToString();
                    //get the colour associated with that character
                    CharacterColor = VariableRange.Characters[i].HighlightColorIndex.ToString();

                    // Only the first character starts a pair with no leading |. Colours are
                    // compared trimmed and case-insensitive against the previous character.
                    if (i == 1)
                    {
                        //we are dealing with the first character so we basically intialise with this text colo pair
                        objSB.Append(Character + "#" + CharacterColor);
                    }
                    else
                    {
                        //if this characters colour is the same as the last the append it to its colour
                        //otherwise we need to initialise a new text colour pair
                        if (LastCharacterColor.Trim().ToLower().Equals(CharacterColor.Trim().ToLower()))
                        {
                            //Append to the last text colour pair
                            Data = objSB.ToString();
                            // The last # in the builder marks the end of the current run's text,
                            // so inserting there grows the run. A # inside the text itself does
                            // not move this point, because the colour name that follows contains
                            // none.
                            intInsertPosition = Data.LastIndexOf("#");
                            objSB.Insert(intInsertPosition, Character);
                        }
                        else
                        {
                            //new text colour pair
                            objSB.Append("|" + Character + "#" + CharacterColor);
                        }

                    }

                    LastCharacterColor = CharacterColor;

                }

                //now that we have traversed all the characters, we can return the whole string
                return objSB.ToString();

            }
            catch (Exception exObjError)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exObjError);
                // The method shows a message box and returns the literal "error" instead of
                // throwing, so callers must check for that string.
                MessageBox.Show(exObjError.Message, _TransLocalisation.GetResourceString("WordMessage59"));
                return "error";
            }

        }

        #endregion
        #region WordCounts

        public int GetSelectionWordCount(Selection _pObjWordSelection)
        {
            //*******this is where word count from word processor is done
            int translatableWordsInNodeData = _pObjWordSelection.Range.ComputeStatistics(WdStatistic.wdStatisticWords);

            // Nothing is excluded, so the result equals Word's word count, clamped to a minimum of
            // 0.
            int excludableWords = 0;
            int finalWordCount = translatableWordsInNodeData - excludableWords;

            if (finalWordCount > 0)
            {
                return finalWordCount;
            }
            else
            {
                return 0;
            }
        }

        public int GetDocumentWordCount(Document _pObjWordApplication)
        {
            int documentWordCount = _pObjWordApplication.Content.ComputeStatistics(WdStatistic.wdStatisticWords);


            if (documentWordCount > 0)
            {
                return documentWordCount;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region Manage Talnolia supported documents

        internal bool IsSupportedDocument(string Filename, string[] Types)
        {
            bool Return = false;

            string Extension = Path.GetExtension(Filename);
            string Type;

            // The loop ends at the first null entry, not at Types.Length, so the array must be
            // null-terminated.
            for (int i = 0; (Type = Types[i]) != null; i++)
            {
                // The third argument, true, makes the extension comparison case-insensitive, so
                // .DOCX matches. A file with no extension yields "", which matches no entry.
                if (string.Compare(Extension, Type, true) == 0)
                {
                    Return = true;
                    break;
                }
            }

            return Return;
        }

        public bool IsSupportedDocument(string Filename)
        {

            return IsSupportedDocument(Filename, ARRAY_DOCUMENT_SUPPORTED);
        }

        public bool IsSupportedDocumentWord(string Filename)
        {
             return IsSupportedDocument(Filename, ARRAY_DOCUMENT_SUPPORTED_WORD);
        }

        #endregion

    }
}
