/*
 * Enum with UpdateToPro as 1 and ContinueAsLight as 2; it has no member for 0.
 */
namespace Talnolia.TransClient.TCC
{
    public enum RegLightResponseMode
    {
        UpdateToPro = 1,
        ContinueAsLight = 2
    }
}
