using System;

namespace DictionaryManager
{
	/// <summary>
	/// Tells how dictionary entries are moved to the do-not-translate (DNT) list.
	/// </summary>
	public class frmDictionaryMove : frmHelpText
	{
		public frmDictionaryMove()
			: base("Move Entries",
				"To move dictionary entries to the do-not-translate (DNT) list, select them in the list and click \"Move to DNT Entries\". A moved entry loses its translations.",
				80)
		{
			this.Name = "frmDictionaryMove";
		}
	}
}
