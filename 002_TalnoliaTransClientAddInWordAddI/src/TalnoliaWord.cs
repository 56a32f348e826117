/*
 * Wraps one Word application object with helpers for bookmarks, document variables, documents,
 * command bar controls, highlighting and word counts. Document variables serve as counters.
 * SearchInRange reads a counter variable, then for each whole-word match stores a text-and-colour
 * string in a variable named after the counter, adds a bookmark with that same name, increments
 * the counter and applies the highlight. Most methods rethrow what they catch, so COM errors reach
 * the caller. _BookmarkExists, _VariableExists and _GetDocument instead turn failure into false or
 * null. SetLocal must run before GetImage, which reads its resources.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using Talnolia.TransClient.Common.Util;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using System.Reflection;
using Talnolia.TransClient.AddIn.CommonAddIn;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;

namespace Talnolia.TransClient.AddIn.WordAddIn
{
    /// <summary>
    /// This class has MS word realted methods & events to manipulate Ms Word
    /// </summary>
    public class TalnoliaWord
    {
        // Microsoft Word Application object
        private Word.Application _ObjWordApplication;         
        /// <summary>
        /// Scratch object reused by _AddBookMark and _AddVariable, because the interop Add methods
        /// take their value as ref object. It keeps whatever was passed last.
        /// </summary>
        private object _objReference;
        private object _objFindText;
        private object _objReplaceWith;                
        /// <summary>
        /// Boxed true and false, passed by ref wherever a Word method wants an object argument.
        /// </summary>
        private object _objTrue = true;
        private object _objFalse = false;
        /// <summary>
        /// Number of matches handled by the last SearchInRange call. It is reset to 0 at the start
        /// of each call.
        /// </summary>
        private int    _lCount  = 0;
        /// <summary>
        /// Start of the current search window in SearchInRange. Each match moves it to that match's
        /// end.
        /// </summary>
        private int    _lStart  = 0;        
        /// <summary>
        /// Starts at 1 and is incremented before each use, so the first control added gets tag
        /// TalnoliaTag2, the next TalnoliaTag3, and so on for the life of this instance.
        /// </summary>
        private int    _TagCount = 1;      
        private string _TagString = "TalnoliaTag";
        /// <summary>
        /// Passed for optional COM parameters so that Word uses its own default.
        /// </summary>
        private static object defaultParameter = Type.Missing;
        /// <summary>
        /// Stays null until SetLocal is called. GetImage reads its bitmaps through it.
        /// </summary>
        private Common.CTransLocalization _TransLocalisation ;
        
        public TalnoliaWord(Word.Application _pObjWordApplication)
        {
            _ObjWordApplication = _pObjWordApplication;
        }

        /// <summary>
        ///     Get Document bookmark
        /// </summary>
        /// <param name="pSelection">Selection</param>
        /// <param name="pObjReference"></param>
        /// <returns></returns>
        public Word.Bookmark _GetBookMark(Word.Selection pSelection, object pObjReference)
        {
            try
            {
                // Bookmarks.Item accepts a name or an index. A missing bookmark throws, and the
                // exception is passed on.
                return pSelection.Bookmarks.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Get Document bookmark
        /// </summary>
        /// <param name="pDocument">Document</param>
        /// <param name="pObjReference"></param>
        /// <returns></returns>
        public Word.Bookmark _GetBookMark(Word.Document pDocument, object pObjReference)
        {
            try
            {
                // Callers in this class pass a bookmark name as the object. A missing name throws.
                return pDocument.Bookmarks.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        public void SetLocal(Common.CTransLocalization _PTransLocalisation)
        {
            _TransLocalisation = _PTransLocalisation;
        }
        

        #region "Bookmarks"
        /// <summary>
        /// Check whether bookmark exists
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <returns>true if bookmark exists false if bookmark does not exists</returns>
        public bool _BookmarkExists(string pVariableName,Word.Document pDocument)
        {
            try
            {
                // Any exception from the lookup gives false, not only a missing bookmark.
                Word.Bookmark objBookMark = this._GetBookMark(pDocument,pVariableName);                                               
                return true;
            }
            catch
            {    
                return false;
            }
        }

        /// <summary>
        /// Change Bookmark contents
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <returns>true if bookmark exists false if bookmark does not exists</returns>
        public bool _ChangeBookmarkContents(string pVariableName,Word.Document pDocument)
        {
            try
            {
                Word.Bookmark objBookMark = this._GetBookMark(pDocument,pVariableName);                                               
                // The bookmark is selected and then its range is overwritten with the clipboard
                // contents. A failed lookup or a failed paste returns false.
                objBookMark.Select();
                // Copy while caption is already been set
                objBookMark.Range.Paste();
                return true;
            }
            catch
            {    
                return false;
            }
        }

        /// <summary>
        ///     Delete bookmark
        /// </summary>
        /// <param name="pBookmarkName">Bookmark contents</param>
        /// <param name="pDocument">Document</param>
        public void _DeleteBookmark(string pBookmarkName,Word.Document pDocument)
        {
            try
            {
                // This removes only the bookmark marker, not the text it covers. A missing name
                // throws.
                _GetBookMark(pDocument,pBookmarkName).Delete();
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
             
        /// <summary>
        ///     Create new bookmark
        /// </summary>
        /// <param name="pBookMarkName">Bookmark name</param>
        /// <param name="pRangeValue">Range</param>
        /// <param name="pDocument">Document</param>
        /// <returns></returns>
        public Word.Bookmark _AddBookMark(string pBookMarkName,Word.Range pRangeValue,Word.Document pDocument)
        {
            try
            {
                Word.Bookmark objBookmark = null;
                // The range goes through the shared _objReference because Bookmarks.Add takes it
                // by ref.
                _objReference = pRangeValue;
                objBookmark = pDocument.Bookmarks.Add(pBookMarkName,ref _objReference);
                return objBookmark;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
        #endregion

        #region Variables
        /// <summary>
        ///     Increment variable value
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pDocument">Document</param>
        public void _IncrementVariable(string pVariableName,Word.Document pDocument)
        {
            try        
            {
                // The read goes through the two-argument _GetvariableValue, which creates a
                // missing variable as "0". Incrementing a missing variable therefore leaves it at
                // "1". A value that is not numeric makes Convert.ToInt32 throw.
                int lCounter = Convert.ToInt32(_GetvariableValue(pVariableName,pDocument));
                _SetVariable(pVariableName, Convert.ToString(lCounter+1),pDocument);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Reduce variable value
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        public void _DecrementVariable(string pVariableName,Word.Document pDocument)
        {
            try        
            {
                int lCounter = Convert.ToInt32(_GetvariableValue(pVariableName,pDocument));
                // The value never drops below zero. For example, "1" becomes "0", while "0" is
                // left unchanged.
                if (lCounter > 0)
                {
                    _SetVariable(pVariableName,Convert.ToString(lCounter-1),pDocument);
                }                
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Enter new variable
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pVariableValue">Variable Value</param>
        /// <param name="pDocument">Document</param>
        public void _AddVariable(string pVariableName,string pVariableValue,Word.Document pDocument)
        {
            try        
            {
                // The value is boxed into the shared _objReference because Variables.Add takes it
                // by ref.
                this._objReference = pVariableValue;
                pDocument.Variables.Add(pVariableName,ref this._objReference);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Check whether variable exists
        /// </summary>
        /// <param name="pVariable">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <returns></returns>
        public bool _VariableExists(string pVariable,Word.Document pDocument)
        {
            try
            {
                // The Value read forces the lookup, and any failure gives false. Unlike
                // _GetvariableValue, this never creates the variable.
                String lValue = _GetVariable(pDocument,pVariable).Value;
                return true;
            }
            catch
            {                
                return false;
            }
        }        

        /// <summary>
        ///     Get Variable
        /// </summary>
        /// <param name="pDocument">Document</param>
        /// <param name="pObjReference">Variable Name</param>
        /// <returns></returns>
        public Word.Variable _GetVariable(Word.Document pDocument, object pObjReference)
        {
            try
            {
                // Throws when no variable of that name exists. The other variable helpers rely on
                // this throw to detect a miss.
                return pDocument.Variables.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        
        /// <summary>
        ///     Get variable value
        /// </summary>
        /// <param name="pVariable">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <returns></returns>
        public string _GetvariableValue(string pVariable,Word.Document pDocument)
        {
            try
            {
                // A plain read can add a variable to the document as a side effect.
                // _IncrementVariable and SearchInRange depend on that to start counters at "0".
                return _GetVariable(pDocument, pVariable).Value;
            }
            catch 
            {
                // On a miss the variable is created with "0" and "0" is returned. The only
                // exception is the name Talnolia_MSD, which is not created and reads as an empty
                // string.
                if(pVariable != "Talnolia_MSD")
                {
                    _AddVariable(pVariable,"0",pDocument);
                    return "0";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        ///     Get variable value
        /// </summary>
        /// <param name="pVariable">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <param name="pDefault">Default contetns</param>
        /// <returns></returns>
        public string _GetvariableValue(string pVariable,Word.Document pDocument,string pDefault)
        {
            try
            {
                // On any failure the variable is added with pDefault and pDefault is returned. If
                // that add throws as well, the exception escapes, because it happens inside the
                // catch.
                return _GetVariable(pDocument, pVariable).Value;
            }
            catch 
            {
                _AddVariable(pVariable, pDefault, pDocument);
                return pDefault;
            }
        }

        /// <summary>
        ///     Get variable value
        /// </summary>
        /// <param name="pVariable">Variable Name</param>
        /// <param name="pDocument">Document</param>
        /// <param name="pAdd">Add the variable</param>
        /// <returns></returns>
        public string _GetvariableValue(string pVariable,Word.Document pDocument,bool pAdd)
        {
            try
            {
                return _GetVariable(pDocument,pVariable).Value;
            }
            catch 
            {   
                // The stored value and the returned value differ on a miss. For example, with pAdd
                // true and no variable "X", "X" is created as "0" but "" is returned.
                if(pAdd)
                {                    
                    _AddVariable(pVariable,"0",pDocument);
                }
                return "";
            }
        }

        /// <summary>
        ///     Change variable value
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pVariableValue">Variable Value</param>
        /// <param name="pDocument">Document</param>
        public void _SetVariable(string pVariableName,string pVariableValue,Word.Document pDocument)
        {
            try        
            {
                // This only updates an existing variable. A missing name throws rather than
                // creating one.
                _GetVariable(pDocument,pVariableName).Value = pVariableValue;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }


        /// <summary>
        ///     Delete variable from document
        /// </summary>
        /// <param name="pVariableName">Variable Name</param>
        /// <param name="pDocument">Document</param>
        public void _DeleteVariable(string pVariableName,Word.Document pDocument)
        {
            try 
            {
                // Throws if the variable does not exist.
                _GetVariable(pDocument, pVariableName).Delete();
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
        #endregion

        #region "Documents"
        /// <summary>
        ///     New document
        /// </summary>
        /// <param name="pVisibility">Visibility</param>
        /// <returns>newly added docuement</returns>
        public Word.Document _AddDocument(bool pVisibility)
        {
            try
            {
                object objVisible = pVisibility;
                object objDocType = Word.WdNewDocumentType.wdNewBlankDocument;
                // Arguments follow Documents.Add: Template (missing, so Word's default),
                // NewTemplate false, a blank document type, and the requested visibility.
                Word.Document objDoc = _ObjWordApplication.Documents.Add(ref defaultParameter, ref _objFalse, ref objDocType, ref objVisible);                
                return objDoc;                
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Close Document
        /// </summary>
        /// <param name="pDocument">Document</param>
        /// <param name="pSaveChanges">Save changes</param>
        public void _CloseDocument(Word.Document pDocument, bool pSaveChanges)
        {
            try
            {
                object objOriginalFormat = Word.WdOriginalFormat.wdWordDocument;
                object objSaveChanges;            
                objSaveChanges = pSaveChanges;                          
                // Arguments follow Document.Close: SaveChanges from pSaveChanges, the original
                // Word format, and true for RouteDocument.
                pDocument.Close(ref objSaveChanges, ref objOriginalFormat, ref _objTrue);                             
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Get Document
        /// </summary>
        /// <param name="pDocumentName">Document Name</param>
        /// <returns></returns>
        public Word.Document _GetDocument(string pDocumentName)
        {
            try
            {
                object objDocument = pDocumentName;
                // Documents.Item accepts a name or an index. Any failure returns null instead of
                // throwing, so callers must check for null.
                return _ObjWordApplication.Documents.Item(ref objDocument);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///     Save Document
        /// </summary>
        /// <param name="_pObjDoc">Document object</param>
        /// <param name="_pObjDocName">Document Name</param>
        public void _SaveDocumentAs(Word.Document _pObjDoc, object _pObjDocName)
        {
            try
            {
                object objNull = "";
                object objEncodeType = Word.WdOriginalFormat.wdWordDocument;
                // The argument order follows Word's SaveAs signature: file name, format, then
                // LockComments false, an empty password and write password, and false for the
                // remaining flags.
                _pObjDoc.SaveAs(ref _pObjDocName, ref objEncodeType, ref _objFalse, ref objNull, ref _objFalse, 
                    ref objNull, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, 
                    ref _objFalse,ref _objFalse,ref _objFalse,ref _objFalse,
                    ref _objFalse);
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Open Document
        /// </summary>
        /// <param name="pFilePath">Document File Path</param>
        /// <param name="pVisible">Visible</param>
        /// <returns>Opened document</returns>
        public Word.Document _OpenDocument(string pFilePath,bool pVisible)
        {
            try
            {                
                object objVisible       = pVisible;
                object objFileName      = pFilePath;
                object objEncodeType    = "";
                object objOpenFormat    = Word.WdOpenFormat.wdOpenFormatAuto;
                object objFileEncoding  = Office.MsoEncoding.msoEncodingUTF8;
            
                // When the path does not exist, an empty file is created first, so Open always
                // finds a file at pFilePath.
                if(!File.Exists(pFilePath))
                {
                    FileStream lFileStream = File.Create(pFilePath);
                    lFileStream.Close();
                }

                object objDocDirection  = Word.WdDocumentDirection.wdLeftToRight;

                // Positional Open arguments: file name, no conversion prompt, not read-only, not
                // added to recent files, empty passwords, no revert, automatic format, UTF-8
                // encoding, the requested visibility, OpenAndRepair true, left-to-right direction
                // and the encoding dialog flag false.
                Word.Document  objDoc = _ObjWordApplication.Documents.Open(ref objFileName,ref _objFalse,ref _objFalse,
                                        ref _objFalse,ref objEncodeType ,ref objEncodeType,ref _objFalse,ref objEncodeType,
                                        ref objEncodeType, ref objOpenFormat,ref objFileEncoding, ref objVisible, ref _objTrue,
                                        ref objDocDirection,ref _objFalse);                //If ok, return ref to doc.
                return objDoc;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
        #endregion

        #region Tool Bar
        /// <summary>
        /// Get toolbar
        /// </summary>
        /// <returns>CommandBar</returns>
        public Office.CommandBar _GetToolbar()
        {
            // Returns the first command bar named "Talnolia Word", or null when there is none.
            Office.CommandBar objNull = null;

            // Loop through each bar in the collection of bars
            foreach(Office.CommandBar objFindBar in _ObjWordApplication.CommandBars)
            {
                // If bar name is talnolia, then exit
                if(objFindBar.Name == "Talnolia Word")
                {
                    // Only the first bar with that name is returned, even if several match.
                    objNull = objFindBar;
                    break;
                }
            }
            return objNull;
        }


        public Boolean _IsLaunchedFromWord()
        {
            // Returns false when the active document is an e-mail message and true otherwise. With
            // no document open, reading ActiveDocument throws, and this method has no catch.
            if (_ObjWordApplication.ActiveDocument.Kind == Word.WdDocumentKind.wdDocumentEmail)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void _ResetToolbar(Office.CommandBar _pCmdToolBar, Office.CommandBarPopup _pMenuItem,
                                            Office.CommandBar _pCmdToolBarOutlook, Office.CommandBarPopup _pMenuItemOutlook)
        {
            try
            {
                _GetToolbar();
                // Word Toolbar exists, so kill it
                if( _pCmdToolBar != null )
                {
                    // The passed toolbars are deleted outright. The popups themselves are not
                    // deleted here. They only act as a signal to clean up the menu bar below.
                    _pCmdToolBar.Delete();
                }
                
                // Outlook Toolbar exists, so kill it
                if( _pCmdToolBarOutlook != null )
                {
                    _pCmdToolBarOutlook.Delete();
                }

                if(_pMenuItem != null ||_pMenuItemOutlook != null)
                {
                    foreach(Office.CommandBar objCBar in _ObjWordApplication.CommandBars)
                    {
                        if(objCBar.Name == "Menu Bar")
                        {
                            Office.CommandBarControl dynamicPopup;
                            
                            // The third FindControl argument is the tag. Only the first control
                            // carrying each tag is removed.
                            dynamicPopup = objCBar.FindControl(Type.Missing, Type.Missing, "Talnolia", Type.Missing, Type.Missing);
                            if(dynamicPopup != null)
                            {
                                dynamicPopup.Delete(Type.Missing);
                            }

                            dynamicPopup = objCBar.FindControl(Type.Missing, Type.Missing, "MESSAGECOMPOSER_MENUBAR_CBP_TALNOLIA_TAG", Type.Missing, Type.Missing);
                            if(dynamicPopup != null)
                            {
                                dynamicPopup.Delete(Type.Missing);
                                // After a full release the .NET wrapper for this control can no
                                // longer be used.
                                DisposeObject(dynamicPopup);
                            }
                        
                            objCBar.Reset();
                            break;
                        }
                    }
                }

                // Show again
                _ObjWordApplication.CommandBars["Menu Bar"].Reset();
            }
            catch (Exception e)
            {
                throw(e);

            }
        }

        /// <summary>
        /// Executes the ReleaseComObject method to release the Object from memory.
        /// </summary>
        /// <param name="pObject">Pass the Type Object</param>
        private void DisposeObject(Object pObject)
        {
            try
            {
                if (pObject == null)
                    return;

                // ReleaseComObject is called until the reference count reaches zero, so the
                // wrapper is fully released and not just decremented once.
                while (Marshal.ReleaseComObject(pObject) > 0) { }
            }
            catch (Exception)
            {
            }
            finally
            {
                pObject = null;
            }
        }

        public Office.CommandBarPopup _AddCommandBarWordPopup(Office.CommandBarPopup _pMenuItem, string _pCaption,string _pTag)
        {
            try
            {
                Office.CommandBarPopup objDynMenu = null;
                // The final true makes the control temporary, so Word drops it when the
                // application closes.
                objDynMenu = (Office.CommandBarPopup) _pMenuItem.Controls.Add(Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
                objDynMenu.Caption = _pCaption;
                // The counter is shared by all three control adders, so tags stay unique across
                // popups and buttons. For example, the first popup gets TalnoliaTag2 and a button
                // added next gets TalnoliaTag3.
                _TagCount++;
                objDynMenu.Tag = _TagString + _TagCount.ToString();
                return objDynMenu;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }


        public Office.CommandBarButton _AddCommandBarWordButton(Office.CommandBar _pMenuItem, string _pCaption, bool _pBeginGroup,int _pFaceId)
        {
            try
            {
                Office.CommandBarButton objDynButton = null;
                objDynButton = (Office.CommandBarButton) _pMenuItem.Controls.Add( Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                objDynButton.Caption    = _pCaption;                
                objDynButton.BeginGroup = _pBeginGroup;                                
                // The caption is also stored as Parameter, so the button carries its caption in
                // both properties. The button shows an icon only.
                objDynButton.Parameter  = _pCaption;
                objDynButton.Style      = Office.MsoButtonStyle.msoButtonIcon;

                _TagCount++;

                objDynButton.Tag        = _TagString + _TagCount.ToString();
                // A face id of 0 leaves the button with Word's default face.
                if (_pFaceId != 0)
                {
                    objDynButton.FaceId = _pFaceId;
                }
                return objDynButton;
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        
        private Image GetImage(int _PFaceID)
        {
            Image _PImage;
            String _PImageName = "";

            // Each TransClientButtonImage value maps to a bitmap resource name. A value with no
            // case leaves the name unset before the lookup.
            switch (_PFaceID)
            {

                   
                case (int)TransClientButtonImage.dntThisText: 
                        _PImageName = "dnt this text.bmp";
                        break;

                case (int)TransClientButtonImage.highlightDntMarkers:
                        _PImageName = "highlight dnt marker.bmp";
                        break;

                case (int)TransClientButtonImage.deleteDntMarkers:
                        _PImageName = "delete dnt marker.bmp";
                        break;

                case (int)TransClientButtonImage.dntInAnyDocument:
                        _PImageName = "dnt in any document.bmp";
                        break;


                case (int)TransClientButtonImage.translateSelectedText:
                        _PImageName = "translate selected text3.bmp";
                        break;

                case (int)TransClientButtonImage.translate:
                        _PImageName = "translate4.bmp";
                        break;

                case (int)TransClientButtonImage.addSelectedTextToDictionary:
                        _PImageName = "add selected text to dictionary.bmp";
                        break;

                case (int)TransClientButtonImage.customDictionary:
                        _PImageName = "custom dictionary.bmp";
                        break;

                case (int)TransClientButtonImage.detectLanguage:
                        _PImageName = "dectect language3.bmp";
                        break;
                       
                       
                case (int)TransClientButtonImage.properties:
                        _PImageName = "properties.bmp";
                        break;

                case (int)TransClientButtonImage.help:
                        _PImageName = "help.bmp";
                        break;

                case (int)TransClientButtonImage.about:
                        _PImageName = "about.bmp";
                        break;

            }
            // The resource comes through _TransLocalisation, so this call depends on SetLocal
            // having run first.
            _PImage = (Image)_TransLocalisation.GetResourceObject(_PImageName);
            

            return _PImage;
        }

        public Office.CommandBarButton _AddCommandBarWordButton(Office.CommandBarPopup _pMenuItem, string _pCaption, bool _pBeginGroup,string _pParameter ,int _pFaceId)
        {
            try
            {
                Office.CommandBarButton objDynButton = null;
                objDynButton = (Office.CommandBarButton)_pMenuItem.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                objDynButton.Caption = _pCaption;
                
                objDynButton.BeginGroup = _pBeginGroup;                
                objDynButton.Parameter = _pParameter;
                // Unlike the CommandBar overload, this one shows icon and caption, and Parameter
                // comes from the caller instead of repeating the caption.
                objDynButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;

                _TagCount++;

                objDynButton.Tag = _TagString + _TagCount.ToString();
                if (_pFaceId != 0)
                {
                    objDynButton.FaceId = _pFaceId;
                }
                return objDynButton;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        #endregion

        #region " Text Highlight "

        /// <summary>
        ///     Get Color object
        /// </summary>
        /// <param name="colorString">Colour String</param>
        /// <returns></returns>
        public Word.WdColorIndex GetColor(string colorString)
        {
            try
            {
                // Input is trimmed and lowercased, so " Yellow " and "wdYellow" both give
                // wdYellow. A null argument throws when Trim is called.
                colorString = colorString.Trim().ToLower();

		        switch (colorString)
		        {
			        case "wdauto": case "auto": return Word.WdColorIndex.wdAuto;
			        case "wdblack": case "black": return Word.WdColorIndex.wdBlack;
			        case "wdblue": case "blue": return Word.WdColorIndex.wdBlue;
			        case "wdbrightgreen": case "brightgreen": return Word.WdColorIndex.wdBrightGreen;
			        case "wdbyauthor": case "byauthor": return Word.WdColorIndex.wdByAuthor;
			        case "wddarkblue": case "darkblue": return Word.WdColorIndex.wdDarkBlue;
			        case "wddarkred": case "darkred": return Word.WdColorIndex.wdDarkRed;
			        case "wddarkyellow": case "darkyellow": return Word.WdColorIndex.wdDarkYellow;
			        case "wdgray25": case "gray25": return Word.WdColorIndex.wdGray25;
			        case "wdgray50": case "gray50": return Word.WdColorIndex.wdGray50;
			        case "wdgreen": case "green": return Word.WdColorIndex.wdGreen;
			        case "wdnohighlight": case "nohighlight": return Word.WdColorIndex.wdNoHighlight;
			        case "wdpink": case "pink": return Word.WdColorIndex.wdPink;
			        case "wdred": case "red": return Word.WdColorIndex.wdRed;
			        case "wdteal": case "teal": return Word.WdColorIndex.wdTeal;
			        case "wdturquoise": case "turquoise": return Word.WdColorIndex.wdTurquoise;
			        case "wdviolet": case "violet": return Word.WdColorIndex.wdViolet;
			        case "wdwhite": case "white": return Word.WdColorIndex.wdWhite;
			        case "wdyellow": case "yellow": return Word.WdColorIndex.wdYellow;
			        // Any name not listed falls back to wdAuto instead of failing.
			        default: return Word.WdColorIndex.wdAuto;
                }
            }
            catch (Exception e)
            {
                throw(e);
            }
        }

        /// <summary>
        ///     Create string comprising of text and corresponding color
        /// </summary>
        /// <param name="VariableRange">Any range ok</param>
        /// <returns></returns>
        public string CreateTextColorPair(Word.Range VariableRange)
        {
            try
            {
                string lCurrentChar;
                string lCurrentColor;
                string lOldColor = "";
                string lColorHold = "";
                int lColorHoldPos = 0;
                StringBuilder pResult = new StringBuilder("");

                // Word's Characters collection is 1-based, hence the loop from 1 to Count.
                for (int i = 1; i <= VariableRange.Characters.Count; i++)
                {
                    lCurrentChar = VariableRange.Characters.Item(i).Text.ToString();                    
                    // The enum name is used as the colour text, for example "wdYellow".
                    lCurrentColor = VariableRange.Characters.Item(i).HighlightColorIndex.ToString();

                    if (i != 1)
                    {                        
                        if (lOldColor.Trim().ToLower().Equals(lCurrentColor.Trim().ToLower()))
                        {
                            lColorHold = pResult.ToString();
                            lColorHoldPos = lColorHold.LastIndexOf("#");
                            // A character with the same highlight as the one before is inserted
                            // just before the last '#', which extends the current run's text. For
                            // example, "a","b" yellow then "c" unhighlighted gives "a#wdYellow",
                            // then "ab#wdYellow", then "ab#wdYellow|c#wdNoHighlight".
                            pResult.Insert(lColorHoldPos,lCurrentChar);
                        }
                        else
                        {
                            // A colour change starts a new "text#colour" run, separated from the
                            // previous one by '|'.
                            pResult.Append("|" + lCurrentChar + "#" + lCurrentColor);
                        }
                    }
                    else
                    {                      
                        pResult.Append(lCurrentChar + "#" + lCurrentColor);
                    }
                    lOldColor = lCurrentColor;                    
                }                
                return pResult.ToString();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and the string "error" is returned instead of being
                // thrown. The result may therefore be stored as if it were a colour string.
                MessageBox.Show(ex.Message);
                return "error";
            }
        }
       
       /// <summary>
        ///     Search with range
        /// </summary>
        /// <param name="FindText">Search contents</param>
        /// <param name="variableRange">Search Range</param>
        /// <param name="HighlightColor">Highlight color</param>
        /// <param name="variableName">Bookmark Name</param>
        /// <param name="_pDocument">Document</param>
        public void SearchInRange(string FindText,Word.Range variableRange,Word.WdColorIndex HighlightColor,string variableName,Word.Document _pDocument)
       {
            try
            {
                // Searching a duplicate leaves the caller's range where it is. Find moves
                // lFindRange onto each match.
                Word.Range lFindRange = variableRange.Duplicate;
                
                int lCounter = 0;
                _lCount      = 0;
				        
                //With the find object               
                
                lFindRange.Find.Text        = FindText;
                lFindRange.Find.Forward     = true;
                lFindRange.Find.MatchCase   = false;
                lFindRange.Find.MatchWholeWord = true;
                _lStart = lFindRange.Start;

                _objFindText    = FindText;
                _objReplaceWith = FindText;
                
                // Positional Execute arguments: the text, case-insensitive, whole words only, no
                // wildcards, no sounds-like, no word forms, forward, Wrap false so the search
                // stops instead of wrapping, Format true, the same text as replacement, no
                // replace, and false for the remaining options.
                lFindRange.Find.Execute(ref _objFindText, ref _objFalse, ref _objTrue, ref _objFalse, ref _objFalse, ref _objFalse, ref _objTrue, ref _objFalse, ref _objTrue, ref _objReplaceWith, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse);
                
                while (lFindRange.Find.Found == true)
                {                     
                    // _lStart holds the window start from before this search. Once it has passed
                    // the original end, a match is skipped and only the window moves.
                    if (_lStart <= variableRange.End)
                    {
                        lFindRange.Select();
                        // The colour string is captured before the highlight is applied. Otherwise
                        // it would record the new highlight instead of the text's original
                        // highlight.
                        string lTextColorPair = CreateTextColorPair(lFindRange);
                        lCounter = Convert.ToInt32(_GetvariableValue(variableName,_pDocument));
                        // The counter value becomes the suffix. For example, with variableName
                        // "Dnt" holding "2", the match is stored as variable Dnt2 and bookmark
                        // Dnt2, and the counter becomes "3".
                        String vName = variableName + lCounter;
                        _AddVariable(vName,lTextColorPair,_pDocument);
                        _AddBookMark(vName,lFindRange,_pDocument);
                        _IncrementVariable(variableName,_pDocument);
                        lFindRange.HighlightColorIndex = HighlightColor;                                        
                        _lCount = _lCount + 1;
                    } 
                    
                    // Move to the next phrase
                    _lStart         = lFindRange.End;
                    // The window is narrowed to run from just after this match to the original
                    // range end, so the next Execute finds the following occurrence.
                    lFindRange.Start    = _lStart ;
                    lFindRange.End      = (variableRange.End);  
					
                    // Execute the search
                    lFindRange.Find.Execute(ref _objFindText, ref _objFalse, ref _objTrue, ref _objFalse, ref _objFalse, ref _objFalse, ref _objTrue, ref _objFalse, ref _objTrue, ref _objReplaceWith, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse);                  
                }                                
            }
            catch (Exception e)
            {
                throw(e);
            }
        }
        #endregion
        #region "Wordcounts"
        public int GetSelectionWordCount(Word.Selection _pObjWordSelection)
        {
            // Uses Word's own word statistic for the selected range.
            int iWordCount = _pObjWordSelection.Range.ComputeStatistics(Word.WdStatistic.wdStatisticWords);
            int lDntWords = 0;
            
            iWordCount = iWordCount - lDntWords;

            // A result below one is reported as 0.
            if (iWordCount > 0)			
                return iWordCount;
            else
				return 0;
        }

        public int GetDocumentWordCount(Word.Document _pObjWordApplication)
        {
            // Counts words in the whole document content and clamps the result at zero.
            int iWordCount = _pObjWordApplication.Content.ComputeStatistics(Word.WdStatistic.wdStatisticWords);
            if (iWordCount > 0)			
                return iWordCount;
            else
				return 0;

        }
        #endregion

        #region "Pictures"
        /// <summary>
        /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture. The
        /// private constructor prevents any instance from being created.
        /// </summary>
        public sealed class ImageToPictureConverter : AxHost
        {
            private ImageToPictureConverter() : base(null)
            {
            }
            public static stdole.IPictureDisp  Convert(Image image)
            {
                // Converts a .NET Image into the OLE picture interface that COM clients such as
                // command bar buttons accept.
                stdole.IPictureDisp pictureDisp = (stdole.IPictureDisp) GetIPictureDispFromPicture(image);
                return pictureDisp;
            }
            public static void CopyToClipBoard(Image image)
            {
                // Puts the image on the Windows clipboard. Clipboard calls need an STA thread.
                Clipboard.SetDataObject(image); 
            }
        }
        public void SetPicture(Office.CommandBarButton btn, string pictureFileName)
        {
        }
        #endregion
    }
}
