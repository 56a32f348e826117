/*
 * Declares two enumerations whose members carry explicit numeric values starting at 1.
 */
using System.Windows.Forms;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Word
{
    /// <summary>
    /// No member equals zero, so a default-initialized value matches no named mode.
    /// </summary>
    public enum ETranslationMode
    {
        ReplaceTranslatedText = 1,
        SaveAsNewDocument = 2,
        SaveToClipBoard = 3,
        CancelTranslation = 4
    }

    /// <summary>
    /// Also starts at 1, so its default value of zero names no member.
    /// </summary>
    public enum DialogMode
    {
        Confirm = 1,
        Change = 2,
        Cancel = 3
    }
}
