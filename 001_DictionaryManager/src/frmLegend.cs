using System;

namespace DictionaryManager
{
	/// <summary>
	/// Legend of the tree of the Find panel: what its nodes are and the abbreviations of the
	/// languages in front of each translation.
	/// </summary>
	public class frmLegend : frmHelpText
	{
		public frmLegend()
			: base("Legend", LegendText(), 300)
		{
			this.Name = "frmLegend";
		}

		private static string LegendText()
		{
			System.Text.StringBuilder objSB = new System.Text.StringBuilder();
			objSB.Append("The tree lists what was found:\r\n");
			objSB.Append("- The first node names the list: dictionary entries or do-not-translate (DNT) entries.\r\n");
			objSB.Append("- Below it, each source term (or DNT entry).\r\n");
			objSB.Append("- Below each term, its translations, each after the abbreviation of its language.\r\n");
			objSB.Append("Select a node to see and edit it on the right; right-click it for more.\r\n\r\n");
			objSB.Append("Language abbreviations:\r\n");
			string[] arrLangs = new string[] {
				CTDMClientCommon.CONST_LANG_EN, CTDMClientCommon.CONST_LANG_FR, CTDMClientCommon.CONST_LANG_DE,
				CTDMClientCommon.CONST_LANG_IT, CTDMClientCommon.CONST_LANG_ES, CTDMClientCommon.CONST_LANG_CH,
				CTDMClientCommon.CONST_LANG_PT, CTDMClientCommon.CONST_LANG_NL, CTDMClientCommon.CONST_LANG_SW,
				CTDMClientCommon.CONST_LANG_EL, CTDMClientCommon.CONST_LANG_RU, CTDMClientCommon.CONST_LANG_AR,
				CTDMClientCommon.CONST_LANG_KO, CTDMClientCommon.CONST_LANG_JP };
			foreach (string strLang in arrLangs)
			{
				// Each resource holds "abbreviation|language", the abbreviation being what the tree shows.
				string strText = frmDM.GetResourceString(CTDMClientCommon.Get3LangResourceKey(strLang));
				if (strText != null && strText.Length > 0)
				{
					string[] arrText = strText.Split('|');
					objSB.Append("  " + arrText[0] + " = " + (arrText.Length > 1 ? arrText[1] : "") + "\r\n");
				}
			}
			return objSB.ToString();
		}
	}
}
