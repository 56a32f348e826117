/*
 * Builds an XML fragment describing one part of a message for the web service: a SubjectPartGroup
 * element carrying ControlId and SourceLanguage attributes, with one SubjectPart child holding
 * content language, charset, size and the subject text. The nodes are created by the caller's
 * document but never inserted into it; the caller either takes the string from GetXML or inserts
 * the element from GetSubjectPartGroup. Property setters and AddSubjectPart write straight into
 * the elements, so the output reflects whatever was set before it is read.
 */
using System;
using System.Xml;
using Talnolia.Common;


namespace Talnolia.TransClient.Common
{
    /// <summary>
    /// This class has all the members require to pass the
    /// Control Id and the Source Language to the Talnolia
    /// Web Service for a specific part of a message.
    /// </summary>
    public class CTransSubjectPart
    {
        private const string CONST_SUBJECTPARTGROUP = "SubjectPartGroup";
        private const string CONST_SUBJECTPARTGROUP_CONTROLID = "ControlId";
        private const string CONST_SUBJECTPARTGROUP_SOURCELANGUAGE = "SourceLanguage";
        private const string CONST_SUBJECTPARTGROUP_SUBJECTPART = "SubjectPart";
        private const string CONST_SUBJECTPART_CONTENTLANGUAGE = "ContentLanguage";
        private const string CONST_SUBJECTPART_CHARSET = "Charset";
        private const string CONST_SUBJECTPART_SIZE = "Size";

        private XmlDocument _MessagePackerDoc;
        private XmlElement _SubjectPartGroupElement;
        private XmlElement _SubjectPartElement;
        private string _ControlId;
        private string _SourceLanguage;

        /// <summary>
        /// Because the nodes belong to pMessagePackerDoc, the group element can be appended to that
        /// document directly but would need ImportNode to go into any other document.
        /// </summary>
        public CTransSubjectPart(XmlDocument pMessagePackerDoc)
        {
            try
            {
                _MessagePackerDoc = pMessagePackerDoc;
                _SubjectPartGroupElement = _MessagePackerDoc.CreateElement(CONST_SUBJECTPARTGROUP);
                _SubjectPartElement = _MessagePackerDoc.CreateElement(CONST_SUBJECTPARTGROUP_SUBJECTPART);
                // The SubjectPart child exists from the start, so the group holds one SubjectPart
                // even when AddSubjectPart is never called.
                _SubjectPartGroupElement.AppendChild(_SubjectPartElement);
            }
            catch (SystemException lexpException)
            {
                //Log the event
                CTransEvents.Log(this,
                               System.Diagnostics.EventLogEntryType.Error,
                               lexpException);
                throw (lexpException);
            }
        }

        public string ControlId
        {
            set
            {
                _ControlId = value;
                // The attribute is written at once; setting the property again replaces its value.
                _SubjectPartGroupElement.SetAttribute(CONST_SUBJECTPARTGROUP_CONTROLID, _ControlId);
            }
            get
            {
                return _ControlId;
            }
        }

        public string SourceLanguage
        {
            get
            {
                return _SourceLanguage;
            }
            set
            {
                _SourceLanguage = value;
                _SubjectPartGroupElement.SetAttribute(CONST_SUBJECTPARTGROUP_SOURCELANGUAGE, _SourceLanguage);
            }
        }

        /// <summary>
        /// A property that was never set leaves its attribute out of the output.
        /// </summary>
        public string GetXML()
        {
            try
            {
                // Returns the whole group element, with its ControlId and SourceLanguage
                // attributes and the SubjectPart child.
                return _SubjectPartGroupElement.OuterXml;
            }
            catch (SystemException lexpException)
            {
                //Log the event
                CTransEvents.Log(this,
                               System.Diagnostics.EventLogEntryType.Error,
                               lexpException);
                throw (lexpException);
            }
        }

        /// <summary>
        /// Returns the live element, not a copy; changes made through it appear in later GetXML
        /// output.
        /// </summary>
        public XmlElement GetSubjectPartGroup()
        {
            return _SubjectPartGroupElement;
        }

        public void AddSubjectPart(SubjectPart pSubjectPart)
        {
            try
            {
                // Null fields are skipped, so an attribute set by an earlier call keeps its old
                // value, while non-null fields overwrite it.
                if (pSubjectPart.ContentLanguage != null)
                {
                    _SubjectPartElement.SetAttribute(CONST_SUBJECTPART_CONTENTLANGUAGE, pSubjectPart.ContentLanguage);
                }
                if (pSubjectPart.Charset != null)
                {
                    _SubjectPartElement.SetAttribute(CONST_SUBJECTPART_CHARSET, pSubjectPart.Charset);
                }
                if (pSubjectPart.Size != null)
                {
                    _SubjectPartElement.SetAttribute(CONST_SUBJECTPART_SIZE, pSubjectPart.Size);
                }
                if (pSubjectPart.Subject != null)
                {
                    // Each call appends another text node, so two calls with subjects "A" and "B"
                    // serialize as "AB" inside SubjectPart.
                    XmlText lText = _MessagePackerDoc.CreateTextNode(pSubjectPart.Subject);
                    _SubjectPartElement.AppendChild(lText);
                }
            }
            catch (SystemException lexpException)
            {
                //Log the event
                CTransEvents.Log(this,
                               System.Diagnostics.EventLogEntryType.Error,
                               lexpException);
                throw (lexpException);
            }
        }
    }
}
