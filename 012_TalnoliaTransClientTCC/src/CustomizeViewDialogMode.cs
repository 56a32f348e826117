/*
 * Enum with OK as 1 and Cancel as 2; an unset value is 0, which matches neither member.
 */
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    public enum CustomizeViewDialogMode
    {
        OK = 1,
        Cancel = 2
    }
}
