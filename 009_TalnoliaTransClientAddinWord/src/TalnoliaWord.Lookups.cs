using System;
using Microsoft.Office.Interop.Word;

namespace Talnolia.TransClient.Addin.Word
{
    /// <summary>
    /// The members of TalnoliaWord that only the older copy of the add-in (002's TalnoliaWord) holds:
    /// the bookmark, variable and document look-ups this class and Connect call, and the search that
    /// highlights hits for the Review dialog.
    /// </summary>
    public partial class TalnoliaWord
    {
        private int _lCount = 0;
        private int _lStart = 0;
        private object _objFindText;
        private object _objReplaceWith;

        /// <summary>
        ///     Get Document bookmark
        /// </summary>
        public Bookmark _GetBookMark(Selection pSelection, object pObjReference)
        {
            // Word raises an exception when no bookmark matches. The existence check and
            // callers depend on that exception reaching them.
            try
            {
                return pSelection.Bookmarks.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        ///     Get Document bookmark
        /// </summary>
        public Bookmark _GetBookMark(Document pDocument, object pObjReference)
        {
            try
            {
                return pDocument.Bookmarks.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        ///     Get Variable; throws when the document has no variable of that name.
        /// </summary>
        public Variable _GetVariable(Document pDocument, object pObjReference)
        {
            try
            {
                return pDocument.Variables.Item(ref pObjReference);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        ///     Get Document: the open document of that name, or null when it is not open.
        /// </summary>
        public Document _GetDocument(string pDocumentName)
        {
            try
            {
                object objDocument = pDocumentName;
                return WordApplication.Documents.Item(ref objDocument);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Highlights every whole-word hit of FindText in the range and records each hit as a
        /// bookmark and a variable (variableName + n, holding the text's former colours).
        /// </summary>
        public void SearchInRange(string FindText, Range variableRange, WdColorIndex HighlightColor, string variableName, Document _pDocument)
        {
            try
            {
                Range lFindRange = variableRange.Duplicate;

                int lCounter = 0;
                _lCount = 0;

                lFindRange.Find.Text = FindText;
                lFindRange.Find.Forward = true;
                lFindRange.Find.MatchCase = false;
                lFindRange.Find.MatchWholeWord = true;
                _lStart = lFindRange.Start;

                _objFindText = FindText;
                _objReplaceWith = FindText;

                lFindRange.Find.Execute(ref _objFindText, ref _objFalse, ref _objTrue, ref _objFalse, ref _objFalse, ref _objFalse, ref _objTrue, ref _objFalse, ref _objTrue, ref _objReplaceWith, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse);

                while (lFindRange.Find.Found == true)
                {
                    if (_lStart <= variableRange.End)
                    {
                        lFindRange.Select();
                        string lTextColorPair = CreateTextColorPair(lFindRange);
                        lCounter = Convert.ToInt32(_GetvariableValue(variableName, _pDocument));
                        String vName = variableName + lCounter;
                        _AddVariable(vName, lTextColorPair, _pDocument);
                        _AddBookMark(vName, lFindRange, _pDocument);
                        _IncrementVariable(variableName, _pDocument);
                        lFindRange.HighlightColorIndex = HighlightColor;
                        _lCount = _lCount + 1;
                    }

                    // Move to the next phrase
                    _lStart = lFindRange.End;
                    lFindRange.Start = _lStart;
                    lFindRange.End = (variableRange.End);

                    lFindRange.Find.Execute(ref _objFindText, ref _objFalse, ref _objTrue, ref _objFalse, ref _objFalse, ref _objFalse, ref _objTrue, ref _objFalse, ref _objTrue, ref _objReplaceWith, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse, ref _objFalse);
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Marshal.ReleaseComObject for the objects of a host that may not be COM (the Word stand-in's
        /// are managed, and releasing them throws): only COM objects are released.
        /// </summary>
        internal static void _ReleaseComObject(object pObject)
        {
            if (pObject != null && System.Runtime.InteropServices.Marshal.IsComObject(pObject))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pObject);
            }
        }
    }
}
