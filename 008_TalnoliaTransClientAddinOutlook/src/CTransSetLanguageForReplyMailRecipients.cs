/*
 * Builds an XML list of a mail item's recipients, each tagged with a language, and stores it
 * encrypted in a named MAPI property on that item. The caller constructs the object with the mail
 * item, the Base64-encrypted message XML and a reply flag, then calls
 * LoadAndSaveRecipientProperties. That method first runs LoadEncryptedXml, which decrypts and
 * parses the message XML and keeps the ControlPart with the highest Id in _ControlPartXmlNode. The
 * two language lookups read only from that shared node. If that loading step fails, nothing is
 * written, and errors in the main method are logged rather than rethrown.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Xml.XPath;

using OlDisplayType = Microsoft.Office.Interop.Outlook.OlDisplayType;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	//******************************************************************************************
	// Class Name	:  CTransSetLanguageForReplyMailRecipients
	// Purpose		:  Set the Language for reply mail message recipients
	//******************************************************************************************

	/// <summary>
	/// Summary description for CTransSetLanguageForReplyMailRecipients.
	/// </summary>
	public class CTransSetLanguageForReplyMailRecipients
	{
		#region CONST Values

		/// <summary>
		/// Template loaded into a fresh document on each run; its empty Recipients element is the
		/// parent that every Recipient element is appended to.
		/// </summary>
		private const		string	CONST_RECIPIENTPROPERTIES_HEADER = "<?xml version='1.0' encoding='utf-8' ?><RecipientProperties><Recipients></Recipients></RecipientProperties>";

		private const		string	CONST_MESSAGEPROPERIES_RECIPIENTS = "Recipients";
		private const		string	CONST_RECIPIENTS_DISTRIBUTIONLIST = "DistributionList";
		private const		string	CONST_DISTRIBUTIONLIST_ID = "Id";		 
		private const		string	CONST_DISTRIBUTIONLIST_DNT = "DNT"; 
		private const		string	CONST_RECIPIENTS_RECIPIENT = "Recipient";
		private const		string	CONST_RECIPIENT_ID = "Id";		 
		private const		string	CONST_RECIPIENT_MODE = "Mode"; 
		private const		string	CONST_RECIPIENT_LANGUAGE = "Language"; 
		private const		string	CONST_RECIPIENT_DISPLAYNAME = "DisplayName"; 
		private const		string	CONST_RECIPIENT_EMAILID = "EMailId"; 
		private const		string	CONST_RECIPIENT_DNT = "DNT"; 
		private const		string	CONST_RECIPIENT_ADDRESSBOOKNAME = "AddressBookName"; 
		private const		string	CONST_RECIPIENT_ADDRESSTYPE = "AddressType"; 
		private const		string	CONST_RECIPIENT_LOCALCONTACT = "LocalContact"; 

		private const		string	CONST_CONTROLPARTS = "ControlParts";
		private const		string	CONST_CONTROLPART = "ControlPart";
		private const		string	CONST_CONTROLPART_ID = "Id";		 
		private const		string	CONST_CONTROLPART_SOURCELANGUAGE = "SourceLanguage"; 
		private const		string	CONST_CONTROLPART_RECIPIENTS_RECIPIENT = "Recipient";
		private const		string	CONST_CONTROLPART_RECIPIENT_LANGUAGE = "Language"; 
		private const		string	CONST_CONTROLPART_RECIPIENT_EMAILID = "EMailId"; 
		#endregion CONST Values

		#region member variables

		private CTransOutlookAddin		_TransOutlookAddin;
		private CMailItem				_OutlookMailItem;

		/// <summary>
		/// Base64-encrypted message XML as passed in; an empty string makes LoadEncryptedXml return
		/// false, so nothing is saved.
		/// </summary>
		private string					_EncryptedMessageXml;
		/// <summary>
		/// When true, every recipient gets the sender's source language; when false, only the first
		/// recipient added gets it.
		/// </summary>
		private bool					_ReplyMail;
		private XmlDocument				_MessageXMLDoc;
		private XmlDocument				_RecipientPropertiesDoc;
		private XmlElement				_RecipientsElement;
		/// <summary>
		/// ControlPart chosen by LoadEncryptedXml; it stays null until that succeeds, and while it
		/// is null both language getters return an empty string.
		/// </summary>
		private XmlNode					_ControlPartXmlNode = null;

		#endregion member variables

		//	*******************************************************************
		//	constructor				:	CTransSetLanguageForReplyMailRecipients
		//	input					:	CMailItem MailItem, 
		//								string pEncryptedMessageXml, bool pReplyMail
		//	output					:	-
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	10-Feb-2005
		//	description				:	constructor called to load variables

		public CTransSetLanguageForReplyMailRecipients(CMailItem MailItem,string pEncryptedMessageXml,
													bool pReplyMail)
		{
			// A SystemException raised while storing the values is logged and rethrown, so
			// construction fails rather than leaving a half-filled object; the other methods
			// swallow their errors instead.
			try
			{
				_TransOutlookAddin = Connect.Addin.TransOutlookAddin;
				_OutlookMailItem = MailItem;
				_EncryptedMessageXml = pEncryptedMessageXml;
				_ReplyMail = pReplyMail;
			}
			catch (SystemException x_exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, x_exp);
				throw x_exp;
			}
		}//End of the constructor CTransSetLanguageForReplyMailRecipients
		
		//	*******************************************************************
		//	Function name			:	LoadAndSaveRecipientProperties
		//	input					:	-
		//	output					:	-
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	10-Feb-2005
		//	description				:	load RecipientpropertyXML and save it to message Custom properties
		public void LoadAndSaveRecipientProperties()
		{
			// Written to every Recipient's DNT attribute, so that attribute is always "False".
			const		bool	Contact = false;
			Redemption.AddressEntry	xAddressEntry;
			int				RecipientCnt = 0;
			string			sSourceLang = "";
			int				intEntryIDTag = 0x5FF70102;

			System.Collections.ArrayList xRecipients;
			int intLength;

			System.Xml.XmlElement		recipientXmlElement;
			try
			{
				// Must run first because it fills _ControlPartXmlNode, which the language lookups
				// below read; on failure the method ends without saving anything.
				bool xSuccess = LoadEncryptedXml();
				if (xSuccess == false)
					return;

				xRecipients = new System.Collections.ArrayList();
				_RecipientPropertiesDoc = new XmlDocument();
				_RecipientPropertiesDoc.LoadXml(CONST_RECIPIENTPROPERTIES_HEADER);
				// The XPath resolves to //Recipients, the element supplied by the header constant;
				// the null check guards a header that no longer contains it.
				_RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode("//"+CONST_RECIPIENTS_RECIPIENT+"s");

				if (_RecipientsElement == null)
					return;

				_OutlookMailItem.Save();

				Redemption.SafeRecipients xRecipientColn = _OutlookMailItem.Recipients;
				object oEntryIDStr;


				// A recipient is kept only if its display type is a single user (distribution
				// lists and other types are skipped), its EntryID is not null, and its resolved
				// address is not already in xRecipients.
				foreach (Redemption.SafeRecipient xSafeRecipient in xRecipientColn)
				{
					intLength = xSafeRecipient.DisplayType;
					OlDisplayType xDisplayType = (OlDisplayType)intLength;
					if (xDisplayType == OlDisplayType.olUser)
					{
						string ssExEntryId = xSafeRecipient.EntryID;
						
						if (ssExEntryId != null)
						{
							oEntryIDStr = xSafeRecipient.get_Fields(intEntryIDTag);
							if (oEntryIDStr != null)
								ssExEntryId = CTransOutlookUtils.HrArrayToString(oEntryIDStr);

							xAddressEntry = xSafeRecipient.AddressEntry;
							string recipientEntryId = xAddressEntry.ID;
							string AddressName = xAddressEntry.Address;
							// An address without '@', or one containing 'cn=' (a directory-style
							// address), is replaced by what
							// CTransOutlookUtils.GetRecipientEmailAddress derives from the entry.
							if (AddressName.IndexOf("@") == -1 || AddressName.IndexOf("cn=") >= 0)
								AddressName = CTransOutlookUtils.GetRecipientEmailAddress(xAddressEntry);
						
							int xRecipientType = xSafeRecipient.Type;
							bool xRecipientExist = xRecipients.Contains(AddressName);
							if (xRecipientExist == false)
							{
								xRecipients.Add(AddressName);
								// Example: in a non-reply mail to A, B, A and C, the first A is
								// added with RecipientCnt 0 and gets the sender's source language.
								// The second A is skipped as a duplicate. B and C get the Language
								// stored for their address in the message XML, or an empty string
								// if none is found. In a reply mail, A, B and C all get the
								// sender's source language.
								if (_ReplyMail == true)
								{
									sSourceLang = GetSenderSourceLanguage();
								}
								else
								{
									if (RecipientCnt == 0)
									{
										sSourceLang = GetSenderSourceLanguage();
									}
									else
									{
										sSourceLang = GetRecipientLanguage(AddressName);
									}
								}
								// Id holds the address entry's ID, and Mode holds the recipient
								// type number as text; AddressBookName and LocalContact are always
								// empty.
								recipientXmlElement = _RecipientPropertiesDoc.CreateElement(CONST_RECIPIENTS_RECIPIENT);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_ID,recipientEntryId);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_MODE, xRecipientType.ToString());
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_LANGUAGE, sSourceLang);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_DISPLAYNAME, xAddressEntry.Name);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_EMAILID, AddressName);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_DNT, (Contact).ToString());
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_ADDRESSBOOKNAME, "");
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_ADDRESSTYPE, xAddressEntry.Type);
								recipientXmlElement.SetAttribute(CONST_RECIPIENT_LOCALCONTACT, "");
								_RecipientsElement.AppendChild(recipientXmlElement);
								// Counts only recipients that were actually added, so skipped and
								// duplicate entries do not change which one counts as first.
								RecipientCnt++;
							}
						}
					}
				}
				{
					// GetRecipientXML returns an empty string only on failure; in that case the
					// empty string is stored unencrypted and overwrites any earlier value.
					string strRecipientXML = GetRecipientXML();
					{
						if (strRecipientXML != "")
						{
							CTransEncryption crptXml = new CTransEncryption();
							strRecipientXML = crptXml.EncryptBase64(strRecipientXML);
						}
						// The named property is looked up first and created only if it is absent,
						// so repeated calls overwrite one value instead of adding more properties.
						CMAPI.MAPIProperty xMAPIProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", false);
						if (xMAPIProp == null)
							xMAPIProp = _TransOutlookAddin.MAPI.CreateProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", CMAPI.EPropertyType.STRING);
						xMAPIProp.Value = strRecipientXML;
					}
				}


			}
			catch(Exception exp)
			{
				// Any failure after LoadEncryptedXml is logged and swallowed, so the caller gets
				// no signal; a failure before the property write leaves the stored value
				// unchanged.
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
			}
		}//End of the Function  LoadAndSaveRecipientProperties
					
		
		//	*******************************************************************
		//	Function name			:	LoadEncryptedXml
		//	input					:	-
		//	output					:	bool
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	17-Mar-2005
		//	description				:	decrypt the message XML and locate the control part with the highest Id
		//								return false if there is no message XML or no such control part
		private bool LoadEncryptedXml()
		{
			try
			{
				//Convert to normal Message XMl
				string strEncryptedMessageXMl = this._EncryptedMessageXml;
				if (strEncryptedMessageXMl == "")
				{
					return false;
				}
				CTransEncryption xDecrypt = new CTransEncryption();
				// ReplaceJunkChars runs on the decrypted text before parsing; an empty result
				// after both steps is treated as having no message XML.
				string strTransMessageXMl = xDecrypt.DecryptBase64(strEncryptedMessageXMl);
				strTransMessageXMl = CTransOutlookUtils.ReplaceJunkChars(strTransMessageXMl);
				if (strTransMessageXMl == "")
					return false;
				this._MessageXMLDoc = new XmlDocument();
				// With a null resolver, external DTDs or entities referenced by the XML are not
				// fetched while loading.
				_MessageXMLDoc.XmlResolver = null;
				_MessageXMLDoc.LoadXml(strTransMessageXMl);
				// Example: ControlPart Ids 1, 3 and 2 give "3", and the lookup becomes
				// //ControlPart[@Id='3']. If no ControlPart has an Id, the maximum is "0", so a
				// node is found only if some ControlPart has Id "0". The match compares strings,
				// so an Id written as "03" does not match "3".
				string strMaxValue = GetMaxValue(@"//" + CONST_CONTROLPARTS + @"/" + CONST_CONTROLPART + @"/@" + CONST_CONTROLPART_ID);
				string strXPath = @"//" + CONST_CONTROLPART + @"[@" + CONST_CONTROLPART_ID + @"='" + strMaxValue + @"']";
				_ControlPartXmlNode = _MessageXMLDoc.SelectSingleNode(strXPath);
				if (_ControlPartXmlNode == null)
					return false;
			}
			catch (Exception exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
				// Errors from decryption, parsing or the lookup all end here, so the caller sees
				// only false.
				return false;
			}
			return true;
		}

		//	*******************************************************************
		//	Function name			:	GetMaxValue
		//	input					:	string strXPathExpression
		//	output					:	string
		//	creation date			:	10-Feb-2005 
		//	description				:	return the maximun value of given xpath expression
		private string GetMaxValue(string strXPathExpression)
		{
			// The maximum starts at 0, so negative Ids never win and an empty node set yields "0".
			int intMaxValue = 0;
			try
			{
				XPathNavigator xNav = _MessageXMLDoc.CreateNavigator();
				XPathNodeIterator xControlPARTNODES = xNav.Select(strXPathExpression);
			
				int xControlPartId = 0;
				while (xControlPARTNODES.MoveNext() == true)
				{
					// Convert.ToInt16 limits Ids to -32768..32767. A value outside that range, or
					// a non-numeric or empty value, throws, which stops the loop and returns the
					// maximum found so far.
					xControlPartId = Convert.ToInt16(xControlPARTNODES.Current.Value);
					intMaxValue = Math.Max(intMaxValue, xControlPartId);
				}
			}
			catch (Exception exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
			}
			return intMaxValue.ToString();
		}

		//	*******************************************************************
		//	Function name			:	GetRecipientXML
		//	input					:	-
		//	output					:	string
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	10-Feb-2005
		//	description				:	return recipient XML as string
		private string GetRecipientXML()
		{
			try
			{
				// Serializes the whole document, including the XML declaration, with the Recipient
				// elements in the order they were appended.
				return _RecipientPropertiesDoc.InnerXml.ToString();		
			}
			catch(SystemException x_exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, x_exp);
				return "";
			}
		}

		//	*******************************************************************
		//	Function name			:	GetSenderSourceLanguage
		//	input					:	-
		//	output					:	string
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	10-Feb-2005
		//	description				:	return Sender Source Language from the loaded XML
		private string GetSenderSourceLanguage()
		{
			string strSourceLang = "";
			try
			{
				if (this._ControlPartXmlNode == null)
					return "";
				// Returns the SourceLanguage attribute of the chosen ControlPart, or an empty
				// string if that attribute is missing.
				XmlNode xSourceLangNode = _ControlPartXmlNode.Attributes.GetNamedItem(CONST_CONTROLPART_SOURCELANGUAGE);
				if (xSourceLangNode != null)
				{
					strSourceLang = xSourceLangNode.Value;
				}

			}
			catch(SystemException x_exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, x_exp);
			}
			return strSourceLang;
		}

		//	*******************************************************************
		//	Function name			:	GetRecipientLanguage
		//	input					:	string pEMailId
		//	output					:	string
		//	creation date			:	11-Jan-2005
		//	Date Modified			:	10-Feb-2005
		//	description				:	return Recipient Language from the loaded XML
		private string GetRecipientLanguage(string pEMailId)
		{
			string strRecipientLang = "";
			try
			{
				if (this._ControlPartXmlNode == null)
					return "";
				string strXPath = @"//"+CONST_CONTROLPART_RECIPIENTS_RECIPIENT+@"[@"+CONST_CONTROLPART_RECIPIENT_EMAILID+@"="+ToXPathLiteral(pEMailId)+@"]/@"+CONST_CONTROLPART_RECIPIENT_LANGUAGE;
				XmlNode xRecipientLangNode = _ControlPartXmlNode.SelectSingleNode(strXPath);
				if (xRecipientLangNode != null)
				{
					strRecipientLang = xRecipientLangNode.Value;
				}

			}
			catch(SystemException x_exp)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, x_exp);
			}
			return strRecipientLang;
		}

		//	*******************************************************************
		//	Function name			:	ToXPathLiteral
		//	input					:	string pValue
		//	output					:	string
		//	description				:	return the value quoted as an XPath string literal
		private static string ToXPathLiteral(string pValue)
		{
			// XPath 1.0 string literals have no escape character, so the quote style is chosen by
			// content. A null value becomes ''. O'Neil becomes "O'Neil". A value with both quote
			// kinds, such as a'b"c, becomes concat('a',"'",'b"c').
			if (pValue == null)
				pValue = "";
			if (pValue.IndexOf("'") == -1)
				return "'" + pValue + "'";
			if (pValue.IndexOf("\"") == -1)
				return "\"" + pValue + "\"";
			return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
		}
	}//End of the class CTransSetLanguageForReplyMailRecipients
}//End of the namespace Talnolia.TransClient.Addin.Outlook
