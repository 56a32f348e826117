/*
 * Starts from a fixed template that the constructor parses, then caches the single ValidationCode
 * element found in it. AddValidationCode copies each non-null property of a ValidationCode object
 * onto that element as an attribute. It can be called more than once: later non-null values
 * overwrite earlier ones, and null values leave them as they were. GetXML serializes the document,
 * and GetDocumentElement hands out the document itself. Failures in the constructor and in these
 * methods are logged through CTransEvents and rethrown.
 */
using System;
using System.Xml;
using Talnolia.Common;

namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Builds the XML body of a licence validation request. All values become attributes of the
    /// single ValidationCode element inside the Talnolia root.
    /// </summary>
    public class CTransValidationCode
    {
        /// <summary>
        /// The template holds exactly one ValidationCode element. The "//ValidationCode" lookups
        /// depend on this, since SelectSingleNode returns the first match in document order.
        /// </summary>
        private const string CONST_VALIDATIONCODE_HEADER = "<?xml version='1.0' encoding='utf-8' ?>" +
                                                               "<Talnolia>" +
                                                               "<ValidationCode>" +
                                                               "</ValidationCode>" +
                                                               "</Talnolia>";

        private const string CONST_VALIDATIONCODE = "ValidationCode";
        private const string CONST_VALIDATIONCODE_ACTIVATIONTYPE = "ActivationType";
        private const string CONST_VALIDATIONCODE_REQUESTTYPE = "RequestType";
        private const string CONST_VALIDATIONCODE_LOCALELANGID = "LocaleLangId";
        private const string CONST_VALIDATIONCODE_EMAILADDRESS = "EmailAddress";
        private const string CONST_VALIDATIONCODE_HARDWAREID = "HardwareId";
        private const string CONST_VALIDATIONCODE_ACTIVATIONCODE = "ActivationCode";
        private const string CONST_VALIDATIONCODE_PRODUCTTYPE = "ProductType";
        private const string CONST_VALIDATIONCODE_DATE = "Date";
        private const string CONST_VALIDATIONCODE_FROMCORPADMIN = "FromCorpAdmin";
        
        private XmlDocument _ValidationCodeDoc;
        /// <summary>
        /// Cached ValidationCode element that receives every attribute.
        /// </summary>
        private XmlElement _ValidationCodeNode;

        public CTransValidationCode()
        {
            try
            {
                _ValidationCodeDoc = new XmlDocument();
                _ValidationCodeDoc.LoadXml(CONST_VALIDATIONCODE_HEADER);
                // "//" searches the whole document, so the lookup does not depend on the root
                // element's name.
                string lValidationCodenConstString = "//" + CONST_VALIDATIONCODE;
                _ValidationCodeNode = (XmlElement)_ValidationCodeDoc.SelectSingleNode(lValidationCodenConstString);

            }
            catch (System.Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }

        }

        /// <summary>
        /// The result includes the XML declaration from the template, and attribute values are
        /// escaped when serialized.
        /// </summary>
        public string GetXML()
        {
            try
            {
                return (_ValidationCodeDoc.InnerXml.ToString());
            }
            catch (System.Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the XmlDocument itself, not a copy, so changes made through it also appear in
        /// GetXML.
        /// </summary>
        public XmlDocument GetDocumentElement()
        {
            try
            {
                return (_ValidationCodeDoc);
            }
            catch (System.Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        public void AddValidationCode(ValidationCode pValidationCode)
        {
            try
            {
                // Looks the element up again if the cached field is null, before any attribute is
                // written.
                if (_ValidationCodeNode == null)
                {
                    string ltempConstString = "//" + CONST_VALIDATIONCODE;
                    _ValidationCodeNode = (XmlElement)_ValidationCodeDoc.SelectSingleNode(ltempConstString);                   
                }

                // For example, a first call with ActivationType "A" and a second with
                // ActivationType null and HardwareId "H" leave the element with both attributes. A
                // null pValidationCode raises a NullReferenceException here, which is logged and
                // rethrown.
                if (pValidationCode.ActivationType != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_ACTIVATIONTYPE, pValidationCode.ActivationType);
                }
                if (pValidationCode.RequestType != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_REQUESTTYPE, pValidationCode.RequestType);
                }
                if (pValidationCode.LocaleLangId != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_LOCALELANGID, pValidationCode.LocaleLangId);
                }
                if (pValidationCode.EmailAddress != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_EMAILADDRESS, pValidationCode.EmailAddress);
                }
                if (pValidationCode.HardwareId != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_HARDWAREID, pValidationCode.HardwareId);
                }
                if (pValidationCode.ActivationCode != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_ACTIVATIONCODE, pValidationCode.ActivationCode);
                }
                if (pValidationCode.ProductType != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_PRODUCTTYPE, pValidationCode.ProductType);
                }
                if (pValidationCode.Date != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_DATE, pValidationCode.Date);
                }
                if (pValidationCode.FromCorpAdmin != null)
                {
                    _ValidationCodeNode.SetAttribute(CONST_VALIDATIONCODE_FROMCORPADMIN, pValidationCode.FromCorpAdmin);
                }
            }
            catch (System.Exception e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
    }
}
