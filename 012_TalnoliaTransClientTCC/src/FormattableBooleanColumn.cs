using System;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// The tick-box column of the document grid ("Translate"); a DataGridBoolColumn holding the
    /// strings "true"/"false".
    /// </summary>
    public class FormattableBooleanColumn : DataGridBoolColumn
    {
    }

    /// <summary>
    /// Arguments of BoolValueChangedEventHandler: the grid row whose tick box changed.
    /// </summary>
    public class BoolValueChangedEventArgs : EventArgs
    {
        public int Row;
    }

    /// <summary>
    /// Arguments of the check-box cell handlers.
    /// </summary>
    public class CDataGridEnableEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Arguments of FormatCellEventHandler.
    /// </summary>
    public class DataGridFormatCellEventArgs : EventArgs
    {
    }
}
