using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace DictionaryManager
{
	/// <summary>
	/// The signed-in user's settings, shared by every form of the Dictionary Manager. frmDM fills
	/// them at start from the user's dictionary file (CDictionaryUser.GetUserProperties). The
	/// definition dialogs hand their texts back to their callers through the str*Def and
	/// strExpanded* fields.
	/// </summary>
	public static class CUserClientProperties
	{
		public static string strEmailAddress = "";
		/// <summary>The dictionary's source language, "0x0809"-style.</summary>
		public static string strSourceLanguageLCID = "";
		/// <summary>The name of the source language, in the user's language.</summary>
		public static string strSourceLanguage = "";
		/// <summary>Rows per page of the paged lists.</summary>
		public static int intPageSize = 25;
		/// <summary>Extra grid columns, each followed by ";".</summary>
		public static string strGridColumns = "";

		public static string strSourceShortDef = "";
		public static string strSourceLongDef = "";
		public static string strTargetShortDef = "";
		public static string strTargetLongDef = "";
		public static string strExpandedBaseFormResponse = "";
		public static string strExpandedShortDefinition = "";
		public static string strExpandedLongDefinition = "";
		public static string ProfileName = "";

		/// <summary>Loads the settings of the user pEmailAddress from the dictionary file.</summary>
		public static void Load(string pEmailAddress)
		{
			CUserProperties objProperties = new CDictionaryUser().GetUserProperties(pEmailAddress);
			strEmailAddress = pEmailAddress;
			strSourceLanguageLCID = objProperties.SourceLanguage;
			strSourceLanguage = new CTransLanguagePair(new CTransClientUser { EmailAddress = pEmailAddress }.LocalisationLanguageId).GetLocalisedLanguage(strSourceLanguageLCID);
			intPageSize = objProperties.PageSize;
			strGridColumns = objProperties.GridColumns;
		}
	}
}
