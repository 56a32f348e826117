using System;
using System.Drawing;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Fixed special-character bars of the older entry forms (frmDictionaryWizard, frmEditEntry):
	/// one row of 24-pixel character buttons of one language. ctlTransLangBar is the newer bar
	/// that can change its language.
	/// </summary>
	public class ctlLangBarFR : System.Windows.Forms.UserControl
	{
		public ctlLangBarFR()
		{
			this.BackColor = System.Drawing.Color.White;
			this.Name = "ctlLangBarFR";
			this.Size = new System.Drawing.Size(432, 28);
			new CButtonArray(this, CTDMClientCommon.CONST_LANG_FR);
		}
	}

	public class ctlLangBarDE : System.Windows.Forms.UserControl
	{
		public ctlLangBarDE()
		{
			this.BackColor = System.Drawing.Color.White;
			this.Name = "ctlLangBarDE";
			this.Size = new System.Drawing.Size(120, 28);
			new CButtonArray(this, CTDMClientCommon.CONST_LANG_DE);
		}
	}

	public class ctlLangBarIT : System.Windows.Forms.UserControl
	{
		public ctlLangBarIT()
		{
			this.BackColor = System.Drawing.Color.White;
			this.Name = "ctlLangBarIT";
			this.Size = new System.Drawing.Size(264, 28);
			new CButtonArray(this, CTDMClientCommon.CONST_LANG_IT);
		}
	}

	public class ctlLangBarES : System.Windows.Forms.UserControl
	{
		public ctlLangBarES()
		{
			this.BackColor = System.Drawing.Color.White;
			this.Name = "ctlLangBarES";
			this.Size = new System.Drawing.Size(240, 28);
			new CButtonArray(this, CTDMClientCommon.CONST_LANG_ES);
		}
	}
}
