using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Raised by CDataGridComboBoxColumn before its combo box is shown in a cell, so the form can
	/// enable or disable the combo for that row.
	/// </summary>
	public delegate void ComboBoxColumnCellEventHandler(object sender, CDataGridEnableEventArgs e);

	/// <summary>
	/// Raised by CDataGridTextBoxColumn before a cell is painted; the handler may set the column's
	/// BackBrush for that row (backBrush is the grid's own brush).
	/// </summary>
	public delegate void TextBoxColumnCellColorEventHandler(object sender, CDataGridEnableEventArgs e, Brush backBrush);

	/// <summary>
	/// Raised by CDataGridComboBoxColumn before a cell is painted, as TextBoxColumnCellColorEventHandler.
	/// </summary>
	public delegate void ComboColumnCellColorEventHandler(object sender, CDataGridEnableEventArgs e, Brush backBrush);

	/// <summary>
	/// Raised by DataGridBoolColumnEx before a tick box cell is painted or edited.
	/// </summary>
	public delegate void EnableCellEventHandler(object sender, DataGridEnableEventArgs e);

	/// <summary>
	/// The grid row of a cell event of the text and combo columns.
	/// </summary>
	public class CDataGridEnableEventArgs : EventArgs
	{
		public int RowNumber;

		public CDataGridEnableEventArgs(int pRowNumber)
		{
			RowNumber = pRowNumber;
		}
	}

	/// <summary>
	/// The grid row of a tick box cell; the handler sets Enable (false keeps the tick as it is) and
	/// may give the cell a BackBrush.
	/// </summary>
	public class DataGridEnableEventArgs : EventArgs
	{
		public int Row;
		public bool Enable = true;
		public Brush BackBrush;

		public DataGridEnableEventArgs(int pRow)
		{
			Row = pRow;
		}
	}

	/// <summary>
	/// The DataGrid of the add-in's dialogs. TransHitTestInfo is where the last mouse button went
	/// down (the forms read it in their click handlers); SingleSelect keeps one row selected;
	/// SetCheckBoxClicked lets a click on a tick box column toggle it.
	/// </summary>
	public class CTransDataGrid : System.Windows.Forms.DataGrid
	{
		private DataGrid.HitTestInfo _HitTestInfo = DataGrid.HitTestInfo.Nowhere;
		private bool _SetCheckBoxClicked;
		private bool _SingleSelect;

		public CTransDataGrid()
		{
			// Mono's grid starts editing its first cell as soon as it is bound, in the column styles
			// it makes itself; the form's table style, added after the binding, left that edit box
			// (with the row's data object) over the grid. It goes when a table style comes.
			TableStyles.CollectionChanged += delegate
			{
				foreach (Control tControl in Controls)
				{
					if (tControl is TextBox)
					{
						tControl.Hide();
					}
				}
			};
		}

		public DataGrid.HitTestInfo TransHitTestInfo
		{
			get { return _HitTestInfo; }
		}

		public bool SetCheckBoxClicked
		{
			get { return _SetCheckBoxClicked; }
			set { _SetCheckBoxClicked = value; }
		}

		public bool SingleSelect
		{
			get { return _SingleSelect; }
			set { _SingleSelect = value; }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			_HitTestInfo = HitTest(e.X, e.Y);
			base.OnMouseDown(e);
			if (_HitTestInfo.Row < 0 || DataSource == null)
			{
				return;
			}
			// A click on a cell that can be edited edits it; selecting the row would end the edit
			// (under Mono the language list of such a cell never opened).
			if (_SingleSelect && (_HitTestInfo.Type == HitTestType.RowHeader || (_HitTestInfo.Type == HitTestType.Cell && !IsEditable(_HitTestInfo.Column))))
			{
				CurrencyManager tManager = (CurrencyManager)BindingContext[DataSource, DataMember];
				for (int i = 0; i < tManager.Count; i++)
				{
					UnSelect(i);
				}
				Select(_HitTestInfo.Row);
			}
			if (_SetCheckBoxClicked && _HitTestInfo.Type == HitTestType.Cell && TableStyles.Count > 0)
			{
				DataGridBoolColumnEx tColumn = TableStyles[0].GridColumnStyles[_HitTestInfo.Column] as DataGridBoolColumnEx;
				if (tColumn != null)
				{
					tColumn.Toggle(_HitTestInfo.Row);
				}
			}
		}

		private bool IsEditable(int pColumn)
		{
			return TableStyles.Count > 0 && pColumn < TableStyles[0].GridColumnStyles.Count && !TableStyles[0].GridColumnStyles[pColumn].ReadOnly;
		}
	}

	/// <summary>
	/// A text column whose cell colour the form chooses per row (CellColor).
	/// </summary>
	public class CDataGridTextBoxColumn : DataGridTextBoxColumn
	{
		public event TextBoxColumnCellColorEventHandler CellColor;
		private Brush _BackBrush;

		public Brush BackBrush
		{
			get { return _BackBrush; }
			set { _BackBrush = value; }
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			_BackBrush = backBrush;
			if (CellColor != null)
			{
				CellColor(this, new CDataGridEnableEventArgs(rowNum), backBrush);
			}
			base.Paint(g, bounds, source, rowNum, _BackBrush == null ? backBrush : _BackBrush, foreBrush, alignToRight);
		}
	}

	/// <summary>
	/// A column edited through a drop-down list (ColumnComboBox) laid over the cell; the chosen
	/// item's text is the cell value. ComboBoxEnable lets the form disable the list per row and
	/// CellColor colour the cell per row.
	/// </summary>
	public class CDataGridComboBoxColumn : DataGridTextBoxColumn
	{
		public event ComboBoxColumnCellEventHandler ComboBoxEnable;
		public event ComboColumnCellColorEventHandler CellColor;
		private ComboBox _ColumnComboBox;
		private Brush _BackBrush;
		private CurrencyManager _Source;
		private int _RowNum = -1;

		public CDataGridComboBoxColumn()
		{
			_ColumnComboBox = new ComboBox();
			_ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_ColumnComboBox.Visible = false;
			// Any change of the list's choice, also by the keyboard (Mono raises SelectionChangeCommitted
			// only for the mouse).
			_ColumnComboBox.SelectedIndexChanged += new EventHandler(ColumnComboBox_SelectionChangeCommitted);
			_ColumnComboBox.Leave += new EventHandler(ColumnComboBox_Leave);
		}

		public ComboBox ColumnComboBox
		{
			get { return _ColumnComboBox; }
		}

		public Brush BackBrush
		{
			get { return _BackBrush; }
			set { _BackBrush = value; }
		}

		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn(value);
			if (value != null && _ColumnComboBox.Parent != value)
			{
				value.Controls.Add(_ColumnComboBox);
			}
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
			TextBox.Visible = false;
			_Source = null;
			_RowNum = rowNum;
			_ColumnComboBox.Enabled = true;
			if (ComboBoxEnable != null)
			{
				ComboBoxEnable(this, new CDataGridEnableEventArgs(rowNum));
			}
			if (!cellIsVisible || ReadOnly || readOnly)
			{
				_ColumnComboBox.Visible = false;
				return;
			}
			object tValue = GetColumnValueAtRow(source, rowNum);
			_ColumnComboBox.SelectedIndex = _ColumnComboBox.FindStringExact(tValue == null || tValue is DBNull ? "" : tValue.ToString());
			_Source = source;
			_ColumnComboBox.Bounds = bounds;
			_ColumnComboBox.Visible = true;
			_ColumnComboBox.BringToFront();
			if (_ColumnComboBox.Enabled)
			{
				_ColumnComboBox.Focus();
			}
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			_ColumnComboBox.Visible = false;
			return base.Commit(dataSource, rowNum);
		}

		protected override void Abort(int rowNum)
		{
			_ColumnComboBox.Visible = false;
			base.Abort(rowNum);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			_BackBrush = backBrush;
			if (CellColor != null)
			{
				CellColor(this, new CDataGridEnableEventArgs(rowNum), backBrush);
			}
			base.Paint(g, bounds, source, rowNum, _BackBrush == null ? backBrush : _BackBrush, foreBrush, alignToRight);
		}

		/// <summary>
		/// Writes the chosen language into the row at once, so a Save without leaving the cell
		/// keeps it.
		/// </summary>
		private void ColumnComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (_Source == null || _RowNum < 0 || _RowNum >= _Source.Count || _ColumnComboBox.SelectedItem == null)
			{
				return;
			}
			SetColumnValueAtRow(_Source, _RowNum, _ColumnComboBox.SelectedItem.ToString());
			// The grid's commit writes the edit box's text: it is the choice too.
			TextBox.Text = _ColumnComboBox.SelectedItem.ToString();
			Invalidate();
		}

		private void ColumnComboBox_Leave(object sender, EventArgs e)
		{
			_ColumnComboBox.Visible = false;
		}
	}

	/// <summary>
	/// A tick box column that asks the form per row whether the tick may change (CheckCellEnabled)
	/// and in which colour the cell is drawn.
	/// </summary>
	public class DataGridBoolColumnEx : DataGridBoolColumn
	{
		public event EnableCellEventHandler CheckCellEnabled;
		private DataGrid _DataGrid;

		public DataGridBoolColumnEx(DataGrid pDataGrid)
		{
			_DataGrid = pDataGrid;
		}

		private DataGridEnableEventArgs CellEnabled(int pRow)
		{
			DataGridEnableEventArgs tArgs = new DataGridEnableEventArgs(pRow);
			if (CheckCellEnabled != null)
			{
				CheckCellEnabled(this, tArgs);
			}
			return tArgs;
		}

		/// <summary>
		/// Turns the tick of a row over when its cell is enabled (the grid's SetCheckBoxClicked).
		/// </summary>
		public void Toggle(int pRow)
		{
			if (ReadOnly || !CellEnabled(pRow).Enable)
			{
				return;
			}
			CurrencyManager tSource = (CurrencyManager)_DataGrid.BindingContext[_DataGrid.DataSource, _DataGrid.DataMember];
			object tValue = GetColumnValueAtRow(tSource, pRow);
			SetColumnValueAtRow(tSource, pRow, Equals(tValue, true) || Equals(tValue, TrueValue) ? FalseValue : TrueValue);
			_DataGrid.Invalidate();
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			if (CellEnabled(rowNum).Enable)
			{
				base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
			}
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			DataGridEnableEventArgs tArgs = CellEnabled(rowNum);
			base.Paint(g, bounds, source, rowNum, tArgs.BackBrush == null ? backBrush : tArgs.BackBrush, foreBrush, alignToRight);
		}
	}
}
