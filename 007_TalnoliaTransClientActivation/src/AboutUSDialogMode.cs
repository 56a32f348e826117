/*
 * Defines two named results, OK and Cancel, for a dialog mode.
 */
using System;
using System.Windows.Forms;
using Talnolia.TransClient.Common;
using Talnolia.Common;


namespace Talnolia.TransClient.Activation
{
    #region Dialog Mode
    /// <summary>
    /// Type Dialog Mode
    /// </summary>
    public enum AboutUSDialogMode
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches neither member.
        /// </summary>
        OK = 1,
        /// <summary>
        /// Cancel takes the next implicit value, 2.
        /// </summary>
        Cancel
    }

    #endregion
}
