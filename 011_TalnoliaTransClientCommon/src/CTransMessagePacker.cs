using System;
using System.Xml;
using Talnolia.Common;


namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Owns the XML document of a mail translation message. CTransControlPart, CTransSubjectPart
    /// and CTransBodyPart build their groups in this document, and the packer files them under
    /// ControlParts, SubjectParts and BodyParts, where the Outlook add-in's filter reads them back.
    /// A message that already holds parts (a reply or a resend) keeps them, and the next Control
    /// Id follows on from them.
    /// </summary>
    public class CTransMessagePacker
    {
        private const string CONST_MESSAGE = "TalnoliaMessage";
        private const string CONST_CONTROLPARTS = "ControlParts";
        private const string CONST_CONTROLPARTS_CONTROLPART = "ControlPart";
        private const string CONST_SUBJECTPARTS = "SubjectParts";
        private const string CONST_BODYPARTS = "BodyParts";

        private XmlDocument _MessagePackerDoc;

        public CTransMessagePacker()
        {
            _MessagePackerDoc = new XmlDocument();
            _MessagePackerDoc.AppendChild(_MessagePackerDoc.CreateElement(CONST_MESSAGE));
        }

        public CTransMessagePacker(string pMessageXml)
        {
            try
            {
                _MessagePackerDoc = new XmlDocument();
                _MessagePackerDoc.XmlResolver = null;
                _MessagePackerDoc.LoadXml(pMessageXml);
            }
            catch (SystemException lexpException)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, lexpException);
                throw (lexpException);
            }
        }

        public XmlDocument GetDocumentElement()
        {
            return _MessagePackerDoc;
        }

        /// <summary>
        /// Control Ids count up from 0, one for each ControlPart already in the message.
        /// </summary>
        public int GetNextControlPartId()
        {
            return _MessagePackerDoc.SelectNodes("//" + CONST_CONTROLPARTS + "/" + CONST_CONTROLPARTS_CONTROLPART).Count;
        }

        public void CreateControlPart(XmlElement pControlPart)
        {
            _GetGroup(CONST_CONTROLPARTS).AppendChild(pControlPart);
        }

        public void CreateSubjectPartGroup(XmlElement pSubjectPartGroup)
        {
            _GetGroup(CONST_SUBJECTPARTS).AppendChild(pSubjectPartGroup);
        }

        public void CreateBodyPartGroup(XmlElement pBodyPartGroup)
        {
            _GetGroup(CONST_BODYPARTS).AppendChild(pBodyPartGroup);
        }

        public string GetXML()
        {
            return _MessagePackerDoc.InnerXml;
        }

        private XmlNode _GetGroup(string pGroupName)
        {
            XmlNode lGroup = _MessagePackerDoc.DocumentElement.SelectSingleNode(pGroupName);
            if (lGroup == null)
            {
                lGroup = _MessagePackerDoc.DocumentElement.AppendChild(_MessagePackerDoc.CreateElement(pGroupName));
            }
            return lGroup;
        }
    }
}
