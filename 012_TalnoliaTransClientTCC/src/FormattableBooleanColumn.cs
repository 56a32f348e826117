using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// The tick-box column of the document grid ("Translate"), whose cells hold TrueValue/FalseValue
    /// (the strings "true"/"false"). The grid's indexer reads and writes the tick as a bool. The form
    /// toggles the tick itself after its checks (frmTCC.DocumentGridAndTransfers.cs), so the column does not edit on its own.
    /// The value mapping and the painting are spelt out so that Mono's DataGrid shows the same.
    /// </summary>
    public class FormattableBooleanColumn : DataGridBoolColumn
    {
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            return true;
        }

        protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
        {
            object value = PropertyDescriptor.GetValue(source.List[rowNum]);
            if (Equals(value, TrueValue))
            {
                return true;
            }
            if (Equals(value, FalseValue))
            {
                return false;
            }
            return DBNull.Value;
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
            object stored = NullValue;
            if (true.Equals(value))
            {
                stored = TrueValue;
            }
            else if (false.Equals(value))
            {
                stored = FalseValue;
            }
            PropertyDescriptor.SetValue(source.List[rowNum], stored);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            g.FillRectangle(backBrush, bounds);
            Rectangle box = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(g, box, true.Equals(GetColumnValueAtRow(source, rowNum)) ? ButtonState.Checked : ButtonState.Normal);
        }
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
