namespace Talnolia.TransClient.Common.Interfaces
{
    /// <summary>
    /// Result of the about box (AboutUS.AboutTCCViewMode); the shared copy for every caller.
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    public enum AboutUSDialogMode
    {
        OK = 1,
        Cancel = 2
    }
}
