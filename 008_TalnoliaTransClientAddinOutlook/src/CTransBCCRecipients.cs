/*
 * Adds BCC recipients to an outgoing mail from control data stored encrypted on the mail item.
 * AddBCCRecipients first calls LoadEncryptedXml, which decrypts the Base64 data, strips characters
 * and parses the XML into _MessageXMLDoc. It then picks the ControlPart with the highest numeric
 * Id through GetMaxValue and stores it in _ControlPartXmlNode. Each EMailAddress with Mode 3 under
 * that part becomes an SMTP BCC recipient on the Redemption safe item. GetMaxValue depends on
 * _MessageXMLDoc, so it works only after the document has loaded. Errors are logged and swallowed,
 * except in the constructor, which rethrows them.
 */
using System;
using Microsoft.Office.Interop.Outlook ;
using System.Xml ;
using System.Xml.XPath;
using Talnolia.Common;
using System.Diagnostics;
using Redemption;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for CTransBCCRecipients.
	/// </summary>
	public class CTransBCCRecipients
	{
		
		#region Private Data Members
		private CTransOutlookAddin TransOutlookAddin ;
		private CMailItem _OutlookMailItem ;
		private Redemption.SafeMailItem _SafeNewMailItem ;

		private XmlDocument _MessageXMLDoc ;
		private XmlNode _ControlPartXmlNode ;

		private const string CONST_CONTROLPARTS = "ControlParts" ;

		private const string CONST_CONTROLPART = "ControlPart" ;
		private const string CONST_CONTROLPART_ID = "Id" ;

		private const string CONST_CONTROLPART_EMAILADDRESSES_EMAILADDRESS = "EMailAddress" ;
		private const string CONST_CONTROLPART_EMAILADDRESS_MODE = "Mode" ;
		private const string CONST_CONTROLPART_EMAILADDRESS_DISPLAYNAME = "DisplayName" ;
		private const string CONST_CONTROLPART_EMAILADDRESS_EMAILID = "EMailId" ;
		
		#endregion Private Data Members

		public CTransBCCRecipients(CMailItem MailItem, Redemption.SafeMailItem SafeNewMailItem)
		{
			try
			{
				TransOutlookAddin = Connect.Addin.TransOutlookAddin ;
				_OutlookMailItem = MailItem ;
				_SafeNewMailItem = SafeNewMailItem ;
			}
			catch (System.SystemException SysEx)
			{
                CTransEvents.Log(this, EventLogEntryType.Error, SysEx);
				// The caller sees the failure, so no half-built instance is returned.
				throw SysEx ;
			}
		}

		public void AddBCCRecipients()
		{
			try
			{
                // Any load failure (no data, empty decrypted text, parse error, no matching
                // ControlPart) returns false, and then no recipient is added.
                bool LoadEncryptedXMLFlag = LoadEncryptedXml();
                if (!LoadEncryptedXMLFlag)
                {
                    return;
                }
                // continue only if Encrypted XML has NOT failed 

                if (_ControlPartXmlNode == null)
                    return;
                
				// The ".//" path searches only inside the chosen ControlPart, so addresses in
				// older control parts are ignored.
				string strXPathExpression = ".//EMailAddress[@Mode='3']";
				XmlNodeList ControlPartXmlNodeList = _ControlPartXmlNode.SelectNodes(strXPathExpression) ;

				if (ControlPartXmlNodeList == null)
					return ;

				XmlNode DisplayNameXmlAttr ;
				XmlNode EMailXmlAttr ;
				string DisplayName ;
				string EMailId ;

				foreach(XmlNode ControlPartXmlNode1 in ControlPartXmlNodeList)
				{
					// Reset for each node, so a missing attribute does not carry over the previous
					// address's value.
					DisplayName = "" ;
					EMailId = "" ;

					DisplayNameXmlAttr = ControlPartXmlNode1.Attributes.GetNamedItem(CONST_CONTROLPART_EMAILADDRESS_DISPLAYNAME);
					if (DisplayNameXmlAttr != null)
					{
						DisplayName = DisplayNameXmlAttr.Value ;
					}
					EMailXmlAttr = ControlPartXmlNode1.Attributes.GetNamedItem(CONST_CONTROLPART_EMAILADDRESS_EMAILID);
					// Entries without an EMailId are skipped; a missing DisplayName adds the
					// recipient with an empty name.
					if (EMailXmlAttr != null)
					{
						EMailId = EMailXmlAttr.Value ;
						_SafeNewMailItem.Recipients.AddEx(DisplayName, EMailId, "SMTP", (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olBCC);
					}
				}
			}
			catch(System.Exception ex)
			{
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
			}
		}

		#region Interpreter
		private bool LoadEncryptedXml()
		{
			try
			{
				string EncryptedData = _OutlookMailItem.EncryptedData ;
				if (EncryptedData == null || EncryptedData == "")
				{
					return false;
				}

				CTransEncryption Encryption = new CTransEncryption() ;
				string EncryptedData1 = Encryption.DecryptBase64(EncryptedData) ;
				EncryptedData1 = CTransOutlookUtils.ReplaceJunkChars(EncryptedData1);

				if (EncryptedData1 == "")
 					return false;

                _MessageXMLDoc = new XmlDocument();
				// A null resolver stops external DTDs and entities from being fetched while
				// parsing.
				_MessageXMLDoc.XmlResolver = null;
				_MessageXMLDoc.LoadXml(EncryptedData1);

				// For example, ControlPart Ids 1, 3 and 2 give "3", which builds the path
				// //ControlPart[@Id='3'].
				string strControlPartId1 = GetMaxValue("//ControlParts/ControlPart/@Id") ;
				string strControlPartXpathExpression = "//ControlPart[@Id='" + strControlPartId1 + "']" ;
				_ControlPartXmlNode = _MessageXMLDoc.SelectSingleNode(strControlPartXpathExpression) ;
				if (_ControlPartXmlNode == null)
					return false ;

			}
			catch(System.Exception ex)
			{
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
				return false ;
			}
			return true ;
		}

        private string GetMaxValue(string strXPathExpression)
        {
            // Starting at 0 means that with no Ids, or with only negative Ids, the result is "0".
            int MaxValue = 0;
            
            try
            {
                XPathNavigator nav = _MessageXMLDoc.CreateNavigator();
                   XPathNodeIterator iterator = nav.Select(strXPathExpression);
                int iValue = 0 ;
                while (iterator.MoveNext())
                {
                    // A non-numeric Id, or one outside the Int16 range, throws; the catch below
                    // logs it and returns the maximum found up to that point.
                    iValue = Convert.ToInt16(iterator.Current.Value);
                    MaxValue = Math.Max(MaxValue, iValue);
                }
            }
            catch (System.Exception ex)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, ex);
            }
            
            return (MaxValue.ToString());
        }
		#endregion Interpreter
	}
}
