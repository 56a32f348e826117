using System;

namespace DictionaryManager
{
	/// <summary>
	/// Tells how do-not-translate (DNT) entries are moved to the dictionary entries.
	/// </summary>
	public class frmDNTMove : frmHelpText
	{
		public frmDNTMove()
			: base("Move Entries",
				"To move a do-not-translate (DNT) entry to the dictionary entries, select it in the list and click \"Move to Dictionary Entries\". You can then add its translations.",
				80)
		{
			this.Name = "frmDNTMove";
		}
	}
}
