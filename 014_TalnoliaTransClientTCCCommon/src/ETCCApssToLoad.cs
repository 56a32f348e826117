namespace Talnolia.TransClient.TCCCommon
{
    /// <summary>
    /// The applications the TCC wizard starts and keeps a help preference for; the wizard passes the
    /// values as ints (1 for Outlook, 2 for Word).
    /// </summary>
    public enum ETCCApssToLoad
    {
        Outlook = 1,
        Word = 2
    }
}
