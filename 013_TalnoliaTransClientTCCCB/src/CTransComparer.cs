/*
 * Sorts CTransComboItem objects by DisplayData with a case-insensitive comparison; any other
 * argument type makes the cast throw InvalidCastException.
 */
using System.Collections;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TCCCB
{
    public class CTransComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            CTransComboItem xTemp = (CTransComboItem)x;
            CTransComboItem yTemp = (CTransComboItem)y;

            return (new CaseInsensitiveComparer()).Compare(xTemp.DisplayData, yTemp.DisplayData);
        }

        #endregion
    }
}
