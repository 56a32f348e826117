namespace Talnolia.TransClient.TCC
{
}
