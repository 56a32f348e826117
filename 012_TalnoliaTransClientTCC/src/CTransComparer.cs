/*
 * Orders CTransComboItem objects by their DisplayData, ignoring case.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.TCC
{
	/// <summary>
	/// Comparer object.
	/// </summary>
	public class CTransComparer : IComparer 
	{
        /// <summary>
        /// Both arguments must be CTransComboItem, or the cast throws; for string DisplayData,
        /// "abc" and "ABC" compare equal and return 0.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            CTransComboItem x1 = ((CTransComboItem)x);
            CTransComboItem y1 = ((CTransComboItem)y);
            return (new CaseInsensitiveComparer().Compare(x1.DisplayData, y1.DisplayData));  
        }
    }
}
