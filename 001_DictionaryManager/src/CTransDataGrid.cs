using System;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// The DataGrid of the older entry forms (frmEditEntry keeps one as objTransGrid_old).
	/// </summary>
	public class CTransDataGrid : System.Windows.Forms.DataGrid
	{
		public CTransDataGrid()
		{
		}
	}
}
