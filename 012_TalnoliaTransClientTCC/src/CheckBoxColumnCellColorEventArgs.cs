/*
 * Handler signature that takes a sender, a CDataGridEnableEventArgs and a Brush passed as
 * backBrush.
 */
using System.Drawing;

namespace Talnolia.TransClient.TCC
{
    public delegate void CheckBoxColumnCellColorEventHandler(object sender, CDataGridEnableEventArgs e, Brush backBrush);
}
