using System;
using Word = Microsoft.Office.Interop.Word;

namespace Talnolia.TransClient.TCC
{
    public partial class frmTCC : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the dictionary download timer at the interval the user set: DictionaryDownloadInterval
        /// hours, days or weeks (HDWInstallDictionary 0, 1 or 2), at most Timer's longest interval.
        /// Nothing runs while no interval is set.
        /// </summary>
        private void _StartDictionaryDownloadTimer()
        {
            int count, unit;
            if (int.TryParse(TransClientUser.DictionaryDownloadInterval, out count) && int.TryParse(TransClientUser.HDWInstallDictionary, out unit) && count > 0)
            {
                long hours = count * (unit == 2 ? 168L : unit == 1 ? 24L : 1L);
                timerDictionaryDownloadInterval.Interval = (int)Math.Min(hours * 3600000L, int.MaxValue);
                timerDictionaryDownloadInterval.Enabled = true;
            }
        }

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
                return _GetVariable(pDocument, pObjReference);
            }
            catch
            {
                return null;
            }
        }
    }
}
