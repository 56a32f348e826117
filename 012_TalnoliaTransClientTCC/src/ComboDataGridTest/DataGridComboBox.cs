/*
 * Binds a ComboBox to a DataTable when it is built, showing one column while yielding another as
 * its value, and blocks typed text so only rows from the table can be chosen.
 */
using System.Windows.Forms;
using System.Data;
namespace ComboDataGridTest
{
	//Create a class derived from ComboBox
	public class DataGridComboBox : System.Windows.Forms.ComboBox
	{
		public bool isInEditOrNavigateMode = true;
		/// <summary>
		/// Initializes a new instance of the <see cref="DataGridComboBox"/> class.
		/// </summary>
		/// <param name="DataSource">The data source.</param>
		/// <param name="DisplayMember">The display member.</param>
		/// <param name="ValueMember">The value member.</param>
		public DataGridComboBox(DataTable DataSource, string DisplayMember, string ValueMember)
		{
			this.DataSource = DataSource;
			this.DisplayMember = DisplayMember;
			this.ValueMember = ValueMember;
			// DropDownList allows no free text, so the selection always comes from a row in the
			// bound table.
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}


	}
}
