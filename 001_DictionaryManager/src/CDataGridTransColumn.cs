using System;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// A read-only grid column showing the translation into one language (ctlDictionary adds one
	/// per language of the user's GridColumns).
	/// </summary>
	public class CDataGridTransColumn : System.Windows.Forms.DataGridTextBoxColumn
	{
		public CDataGridTransColumn()
		{
			this.ReadOnly = true;
		}
	}
}
