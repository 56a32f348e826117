using Word = Microsoft.Office.Interop.Word;

namespace Talnolia.TransClient.TCC
{
    public partial class frmTCC : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the document variable named pObjReference; throws when the document has none.
        /// </summary>
        public Word.Variable _GetVariable(Word.Document pDocument, object pObjReference)
        {
            return pDocument.Variables.Item(ref pObjReference);
        }

        /// <summary>
        /// Returns the document variable named pObjReference, or null when the document has none.
        /// </summary>
        public Word.Variable GetVariable(Word.Document pDocument, object pObjReference)
        {
            try
            {
                return pDocument.Variables.Item(ref pObjReference);
            }
            catch
            {
                return null;
            }
        }
    }
}
