/*
 * Reads and updates user-level data kept on the RegUser elements of the document from
 * CTDMCommon.GetUSD. Authenticate and ChangePassword both locate the user through FindRegUser,
 * which needs an exact match on both the EmailAddress and the Password attributes. Property reads
 * and writes select the RegUser by email through CTDMFileHandler.XPathLiteral. Writing methods
 * stamp the modified date with CTDMCommon.UpdateModifiedDate before saving with
 * CTDMFileHandler.SaveFile, and every method logs failures through CTransEvents and rethrows them.
 */
using System;
using System.Diagnostics;
using System.Xml;
using Talnolia.TransClient.Common;
using Talnolia.Common;

namespace Talnolia.TransClient.TDM
{
	public class CDictionaryUser
	{
		#region Private Data Members
		/// <summary>
		/// Holds the node last edited by SaveUserProperties.
		/// </summary>
		private XmlNode _RegUserNode;
		private CUserProperties _lUserProperties;
		#endregion

		#region Public Methods
		public CDictionaryUser()
		{}

		/// <summary>
		/// This function will return a boolean whether the user can logged in
		/// </summary>
		/// <param name="pEmailAddress">Email</param>
		/// <param name="pPassword">Password</param>
		/// <returns>true if authencation is true</returns>
		public bool Authenticate(string pEmailAddress, string pPassword)
		{
			try
			{
				XmlDocument objUSD = CTDMCommon.GetUSD();

				XmlNode objNode = FindRegUser(objUSD, pEmailAddress, pPassword);
				
				// Authentication succeeds only when some RegUser has both attributes equal to the
				// arguments, compared case-sensitively.
				if (objNode != null)
					return true;
				else
					return false;
			}
			catch (Exception err)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, err);
				throw err;
			}
		}

		/// <summary>
		/// This function will get the user properties
		/// </summary>
		/// <param name="pEmailAddress"></param>
		/// <returns></returns>
		public CUserProperties GetUserProperties(string pEmailAddress)
		{
			try
			{
				// A new CUserProperties object is returned even when no user matches, left with
				// its default values.
				_lUserProperties = new CUserProperties();
				XmlDocument objUSD = CTDMCommon.GetUSD();
				XmlNode objRegUserNode = objUSD.SelectSingleNode("//Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]");
				if (objRegUserNode != null)
				{
					// All four attributes must be present and PageSize must parse as an integer,
					// otherwise the call throws, and the error is logged and rethrown.
					_lUserProperties.PageSize = Convert.ToInt32(objRegUserNode.Attributes["PageSize"].Value);
					_lUserProperties.SourceLanguage = objRegUserNode.Attributes["SourceLCID"].Value;
					_lUserProperties.UnspecifiedEntryColor = objRegUserNode.Attributes["UnSpecifiedEntry"].Value;
					_lUserProperties.GridColumns = objRegUserNode.Attributes["GridColumns"].Value;
	                return _lUserProperties;
				}
				return _lUserProperties;
			}
			catch (Exception err)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, err);
				throw err;
			}
		}

		/// <summary>
		/// This function will save the user properties
		/// </summary>
		/// <param name="pEmailAddress">Email Address</param>
		/// <param name="pObjUserProp">Object</param>
		/// <returns></returns>
		public bool SaveUserProperties(string pEmailAddress, CUserProperties pObjUserProp)
		{
			try
			{
				XmlDocument objUSD = CTDMCommon.GetUSD();
				_RegUserNode = objUSD.SelectSingleNode("/Dictionaries/RegUser[@EmailAddress=" + CTDMFileHandler.XPathLiteral(pEmailAddress) + "]");
				if (_RegUserNode != null)
				{
					_RegUserNode.Attributes["PageSize"].Value = pObjUserProp.PageSize.ToString();
					_RegUserNode.Attributes["UnSpecifiedEntry"].Value = pObjUserProp.UnspecifiedEntryColor;
					_RegUserNode.Attributes["SourceLCID"].Value = pObjUserProp.SourceLanguage;
					_RegUserNode.Attributes["GridColumns"].Value = pObjUserProp.GridColumns;

					// The modified date is stamped on the same document before saving, so both
					// changes are written together.
					CTDMCommon.UpdateModifiedDate(pEmailAddress, ref objUSD);
					CTDMFileHandler.SaveFile(objUSD, 0);

					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception err)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, err);
				throw err;
			}
		}
	
		/// <summary>
		/// This function will change the password
		/// </summary>
		/// <param name="pEmailAddress"></param>
		/// <param name="pOldPassoword"></param>
		/// <param name="pNewPassword"></param>
		/// <returns></returns>
		public bool ChangePassword(string pEmailAddress, string pOldPassoword, string pNewPassword)
		{
			bool blnRetVal = false;
			try
			{
				XmlDocument objUSD = CTDMCommon.GetUSD();				
				// The old password must match exactly; otherwise the method returns false and
				// nothing is saved.
				XmlNode objRegUserNode = FindRegUser(objUSD, pEmailAddress, pOldPassoword);
				if (objRegUserNode != null)
				{
					objRegUserNode.Attributes["Password"].Value = pNewPassword;
					CTDMCommon.UpdateModifiedDate(pEmailAddress, ref objUSD);
					CTDMFileHandler.SaveFile(objUSD, 0);
					blnRetVal = true;
				}
				else
				{
					blnRetVal = false;
				}
			}
			catch(Exception err)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, err);
				throw err;
			}
			return blnRetVal;	
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Finds the registered user with the given email address and password
		/// </summary>
		private static XmlNode FindRegUser(XmlDocument pUSD, string pEmailAddress, string pPassword)
		{
			// Scans every RegUser in document order and returns the first match. A null argument
			// is compared as an empty string, so a null password matches only a user whose
			// Password attribute is empty.
			foreach (XmlNode objNode in pUSD.SelectNodes("//Dictionaries/RegUser"))
			{
				XmlAttribute objEmail = objNode.Attributes["EmailAddress"];
				XmlAttribute objPassword = objNode.Attributes["Password"];
				if (objEmail != null && objPassword != null
					&& objEmail.Value == (pEmailAddress ?? "") && objPassword.Value == (pPassword ?? ""))
				{
					return objNode;
				}
			}
			return null;
		}
		#endregion

	}
}
