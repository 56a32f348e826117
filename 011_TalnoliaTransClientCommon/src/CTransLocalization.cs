using Talnolia.Common;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Talnolia.TransClient.Common
{
	public class CTransLocalization
	{
		ResourceManager _ResourceStrings;
		
		string _LocaleID;
		#region ---------------public methods--------------
		public CTransLocalization()
		{		
		}
		
		/// <summary>
		/// Sets a hexadecimal locale id (eg. 411) that represents
		/// the language in which this the TransClient should work with.
		/// </summary>
		public bool SetLocalizationLanguage(string pLocaleId)
		{
			// Any parse or culture failure is logged and reported as false; the thread cultures
			// and the stored id stay unchanged when the parse or culture lookup throws.
			try
			{	
				// get a cultureinfo instance from the locale id
				int iLocaleID = Convert.ToInt32(pLocaleId, 16);

				CultureInfo culture = new CultureInfo(iLocaleID);
				
				// sets the language for the current running application
				System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
				// Only the formatting culture is swapped to 0x0804; the UI culture set above keeps
				// the original Chinese LCID, so resources still resolve for it.
				if(culture.TwoLetterISOLanguageName.ToLower()=="zh"){
					// if culture is Chinese, use the simplified Chinese (PRC) culture for formatting.
					culture = new CultureInfo(0x0804);
				}
				// sets the culture at the current running thread
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				// Stored only after both thread cultures are set, so a failed call never records a
				// new id.
				_LocaleID = pLocaleId;
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
				return false;
			}	

			return true;
		}


		/// <summary>
		/// Loads the specified resource file.
		/// </summary>
		public bool LoadResourceStrings(string pResourceFileName)
		{
			bool blnSuccess = true;		

			try
			{
				// GetCallingAssembly resolves the assembly that called this method, so the
				// resources must live in the caller's assembly, not in this one.
				Assembly asm = Assembly.GetCallingAssembly();
				_ResourceStrings = new ResourceManager(pResourceFileName, asm);
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
				blnSuccess = false;
			}	
			
			return blnSuccess;
		}


		/// <summary>
		/// Returns the resource string for the specified identifier string.
		/// This string is part of the resource file that is specified in the LoadResourceStrings method.
		/// </summary>
		public string GetResourceString(string pResourceIdentifier)
		{
			string strReturnValue =  null;
			try
			{
				// Throws if LoadResourceStrings was never called; the failure is logged and "" is
				// returned, while a missing key yields null.
				strReturnValue = _ResourceStrings.GetString(pResourceIdentifier);
			}
			catch(Exception e)
			{
				strReturnValue = "";
				CTransEvents.Log(this, EventLogEntryType.Error,e);
			}

			return strReturnValue;
		}


		/// <summary>
		/// Returns the resource object for the specified identifier.
		/// This may be an object other than a string or image.
		/// </summary>
		public object GetResourceObject(string pResourceIdentifier)
		{
			object objectReturnObject = null;
			try
			{
				// On any failure the result stays null, unlike GetResourceString, which returns
				// "".
				objectReturnObject = _ResourceStrings.GetObject(pResourceIdentifier);
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
			}

			return objectReturnObject;
		}


		/// <summary>
		/// Returns the LocaleID (LCID) of the specified language code.
		/// </summary>
		public string GetLocaleIDFromLanguageCode(string pLanguageCode)
		{
			// {0:x2} gives lowercase hex without a prefix, e.g. LCID 1041 becomes "411", the same
			// form SetLocalizationLanguage parses.
			try
			{
				CultureInfo cultureInfo = new CultureInfo(pLanguageCode);
				
				//the hex representation of the cultureInfo's LCID propert
				return string.Format("{0:x2}", cultureInfo.LCID);
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);

				//the default locale id which is Invariate Culture
				return string.Format("{0:x2}", 0x007f);
			}
		}


		/// <summary>
		/// Returns the culture name from the locale ID.
		/// </summary>
		public string GetLanguageCodeFromLocaleID(string pLocaleID)
		{
			try
			{
				// The id is read as hexadecimal, so "411" is 1041; a decimal string would map to a
				// different culture.
				int iLocaleID = Convert.ToInt32(pLocaleID, 16);
				
				CultureInfo cultureInfo = new CultureInfo(iLocaleID);

				return cultureInfo.Name;
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
				// An empty result means the id could not be parsed or has no culture.
				return "";
			}
		}
		
		/// <summary>
		/// Returns the current operating system’s culture name.
		/// </summary>
		public string GetUserDefaultLanguageCode()
		{
			try
			{
				CultureInfo cultureInfo =CultureInfo.InstalledUICulture;

				return cultureInfo.Name;
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
				return "";
			}
	    }
		
		/// <summary>
		/// Returns the current operating system’s LocaleID (LCID).
		/// </summary>
		public string GetUserDefaultLocaleID()
		{
			try
			{
				CultureInfo cultureInfo =CultureInfo.InstalledUICulture;

				//the hex representation of the cultureInfo's LCID propert
				return string.Format("{0:x2}", cultureInfo.LCID);
			}
			catch(Exception e)
			{
				CTransEvents.Log(this, EventLogEntryType.Error,e);
				
				// Falls back to 0x007f, which formats as "7f", matching
				// GetLocaleIDFromLanguageCode.
				return string.Format("{0:x2}", 0x007f);
			}
		}		
		#endregion
	}
}
