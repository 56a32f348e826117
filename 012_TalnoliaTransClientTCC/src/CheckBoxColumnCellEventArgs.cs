/*
 * Handler signature that takes a sender and a CDataGridEnableEventArgs, without the brush
 * argument.
 */
namespace Talnolia.TransClient.TCC
{
    public delegate void CheckBoxColumnCellEventHandler(object sender, CDataGridEnableEventArgs e);
}
