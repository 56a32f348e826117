/*
 * Declares an empty public class with no members or behavior.
 */
namespace Talnolia.TransClient.Activation
{
    public class ActivationStub
    {
    }
}
