/*
 * Handler signature that takes a sender and a DataGridFormatCellEventArgs.
 */
namespace Talnolia.TransClient.TCC
{
    public delegate void FormatCellEventHandler(object sender, DataGridFormatCellEventArgs e);
}
