/*
 * Carries a numeric TDM error together with its text, which is looked up from the assembly's
 * resources in the language of the user named by the email address. The language id selects a
 * resource set, and the error number written as text is the key within it. The localized text is
 * exposed only through ErrorMessage, since nothing passes it to the base exception.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using Talnolia.Common;
using Talnolia.TransClient.Common;


namespace Talnolia.TransClient.TDM
{
	public class CTransClientTDMEx : ApplicationException
	{
        private int _errorNo;
        private string _errorMessage = "";

        private ResourceManager _RMgr;
		
        /// <summary>
        /// The message is resolved at construction, so it reflects the user's language at the time
        /// the exception is created.
        /// </summary>
        public CTransClientTDMEx(int pErrorNo,string pEmailAddress)
		{
			_errorNo=pErrorNo;
            CTransClientUser user = new CTransClientUser();
            user.EmailAddress = pEmailAddress;
            GetLocalizedErrorMsg(user.LocalisationLanguageId);
		}

        public int ErrorNo
        {
            get { return _errorNo; }
        }
        public string ErrorMessage
        {
            get  {  return _errorMessage; }
        }
        private void GetLocalizedErrorMsg(string pLCID)
		{
			string nameSpace=null;
            // Any language id that is not listed below keeps this en-GB default.
            nameSpace="Talnolia.TransClient.TDM.en-GB";

            switch (pLCID)
            {
                case "0x0809":
                    nameSpace = "Talnolia.TransClient.TDM.en-GB";
                    break;
                case "0x040C":
                    nameSpace = "Talnolia.TransClient.TDM.fr-FR";
                    break;
                case "0x0407":
                    nameSpace = "Talnolia.TransClient.TDM.de-DE";
                    break;
                case "0x0410":
                    nameSpace = "Talnolia.TransClient.TDM.it-IT";
                    break;
                case "0x0C0A":
                    nameSpace = "Talnolia.TransClient.TDM.es-ES";
                    break;
                case "0x7C04":
                    nameSpace = "Talnolia.TransClient.TDM.zh-CHT";
                    break;
                case "0x0004":
                    nameSpace = "Talnolia.TransClient.TDM.zh-CHS";
                    break;

            }
            
            try
			{
                Assembly assy = Assembly.GetExecutingAssembly();
                
				_RMgr=new ResourceManager(nameSpace,assy);
				// The key is the decimal error number, so error 2001 is looked up as "2001". If
				// the resource set cannot be loaded, constructing the exception logs and throws
				// that failure instead.
				_errorMessage=_RMgr.GetString(_errorNo.ToString());
			}
			catch( Exception ex )
			{
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
                throw ex;
			}
		}

		
	}
}
