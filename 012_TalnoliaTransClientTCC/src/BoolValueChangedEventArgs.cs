/*
 * Handler signature that takes a sender and a BoolValueChangedEventArgs.
 */
namespace Talnolia.TransClient.TCC
{
    public delegate void BoolValueChangedEventHandler(object sender, BoolValueChangedEventArgs e);
}
