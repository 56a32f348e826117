using System;

namespace Talnolia.TransClient.Addin.Outlook
{
    public partial class CTransMessageProperties
    {
        /// <summary>
        /// The document variable of that name, or null when the document has none.
        /// </summary>
        private Microsoft.Office.Interop.Word.Variable GetVariable(Microsoft.Office.Interop.Word.Document Document, string Variable)
        {
            foreach (Microsoft.Office.Interop.Word.Variable lVariable in Document.Variables)
            {
                if (String.Compare(lVariable.Name, Variable, true) == 0)
                {
                    return lVariable;
                }
            }
            return null;
        }
    }
}
