/*
 * Enum with OK as 1 and Cancel as 2; it has no member for 0, the default value.
 */
namespace Talnolia.TransClient.TCC
{
    public enum AboutUSDialogMode
    {
        OK = 1,
        Cancel = 2
    }
}
