using System;
using System.Xml;
using Talnolia.Common;


namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// Builds the BodyPartGroup of a message: the Control Id and Source Language of one part of
    /// the message and a BodyPart element per content language. Like CTransSubjectPart, the group
    /// is not attached to the document; the caller hands GetBodyPartGroup() to the packer.
    /// </summary>
    public class CTransBodyPart
    {
        private const string CONST_BODYPARTGROUP = "BodyPartGroup";
        private const string CONST_BODYPARTGROUP_CONTROLID = "ControlId";
        private const string CONST_BODYPARTGROUP_SOURCELANGUAGE = "SourceLanguage";
        private const string CONST_BODYPARTGROUP_BODYPART = "BodyPart";

        private XmlDocument _MessagePackerDoc;
        private XmlElement _BodyPartGroupElement;
        private string _ControlId;
        private string _SourceLanguage;

        public CTransBodyPart(XmlDocument pMessagePackerDoc)
        {
            _MessagePackerDoc = pMessagePackerDoc;
            _BodyPartGroupElement = _MessagePackerDoc.CreateElement(CONST_BODYPARTGROUP);
        }

        public string ControlId
        {
            get { return _ControlId; }
            set
            {
                _ControlId = value;
                _BodyPartGroupElement.SetAttribute(CONST_BODYPARTGROUP_CONTROLID, _ControlId);
            }
        }

        public string SourceLanguage
        {
            get { return _SourceLanguage; }
            set
            {
                _SourceLanguage = value;
                _BodyPartGroupElement.SetAttribute(CONST_BODYPARTGROUP_SOURCELANGUAGE, _SourceLanguage);
            }
        }

        public XmlElement GetBodyPartGroup()
        {
            return _BodyPartGroupElement;
        }

        /// <summary>
        /// Each call appends a new BodyPart; null fields are left out, as in the sibling parts.
        /// </summary>
        public void AddBodyPart(BodyPart pBodyPart)
        {
            XmlElement lBodyPartElement = _MessagePackerDoc.CreateElement(CONST_BODYPARTGROUP_BODYPART);
            _BodyPartGroupElement.AppendChild(lBodyPartElement);
            string[,] lAttributes = { { "ContentLanguage", pBodyPart.ContentLanguage }, { "ContentType", pBodyPart.ContentType },
                                      { "Charset", pBodyPart.Charset }, { "ContentTransferEncoding", pBodyPart.ContentTransferEncoding },
                                      { "ContentId", pBodyPart.ContentId }, { "Size", pBodyPart.Size } };
            for (int i = 0; i < lAttributes.GetLength(0); i++)
            {
                if (lAttributes[i, 1] != null)
                {
                    lBodyPartElement.SetAttribute(lAttributes[i, 0], lAttributes[i, 1]);
                }
            }
            if (pBodyPart.Body != null)
            {
                lBodyPartElement.AppendChild(_MessagePackerDoc.CreateTextNode(pBodyPart.Body));
            }
        }
    }
}
