using System;
using System.Diagnostics;
using Microsoft.Win32;
using Talnolia.Common;

namespace Talnolia.TransClient.Common
{
	/// <summary>
	/// The folders and the language the installation set up: the install folder and the user interface language
	/// are kept in HKLM\SOFTWARE\Talnolia\TalnoliaDirectory (the key CTransXMLPacker reads too); the user's data
	/// (dictionaries, requests, responses) lives below the user's application data folder.
	/// </summary>
	public class CTransRegistry
	{
		// English (UK), the English of the product's localised texts (AboutUS, the TDM error texts, the TCC language
		// names): their switches know 0x0809 and no 0x0409.
		private const string CONST_DEFAULT_LOCALIZATION_ID = "0x0809";

		/// <summary>The install folder, or "" when the installation is missing.</summary>
		public static string GetDirectoryNameFromRegistry()
		{
			return _GetTalnoliaDirectoryValue("TalnoliaDirectory", "");
		}

		/// <summary>The root of the user's data; "\Talnolia\..." below it holds the user's files.</summary>
		public static string GetFolderPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		}

		/// <summary>The root below which the add-ins queue requests in "\Talnolia\Request", the folder TCC reads.</summary>
		public static string GetRequestFolder()
		{
			return GetFolderPath();
		}

		/// <summary>The user interface language as a hex LCID such as "0x0809".</summary>
		public static string GetLocalizationID()
		{
			return _GetTalnoliaDirectoryValue("LocalizationID", CONST_DEFAULT_LOCALIZATION_ID);
		}

		private static string _GetTalnoliaDirectoryValue(string pName, string pDefault)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Talnolia\\TalnoliaDirectory"))
				{
					object value = key == null ? null : key.GetValue(pName);
					return value == null ? pDefault : value.ToString();
				}
			}
			catch (Exception oException)
			{
				CTransEvents.Log(EventLogEntryType.Error, oException);
				return pDefault;
			}
		}
	}
}
