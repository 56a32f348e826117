/*
 * Builds a ControlPart XML element for a translation request, turning each non-null string
 * property of the option objects it receives into an attribute. The constructor creates
 * ControlPart with an Options child inside a caller-supplied XmlDocument. Each public Add method
 * gets the container it needs from a private Add...Node helper, which creates the element on first
 * use, appends it to its parent and caches it in a field so later calls reuse it. Containers are
 * appended the first time they are needed, so the caller's call order decides the order of child
 * elements. General, FromAddress, ReceiveOptions, ExchangeOptions and USD exist once and gather
 * attributes across calls, while email addresses, recipients and attachments get a new element on
 * every call.
 */
using System;
using System.Xml;
using Talnolia.Common;


namespace Talnolia.TransClient.Common
{
    public class CTransControlPart
    {
        /// <summary>
        /// These constants are the element and attribute names written to the XML. Several names,
        /// such as EMailAddresses, DisplayName and Language, repeat in different sections because
        /// each section writes to its own element.
        /// </summary>
        private const string CONST_CONTROLPART = "ControlPart";
        private const string CONST_CONTROLPART_ID = "Id";
        private const string CONST_CONTROLPART_SOURCELANGUAGE = "SourceLanguage";

        private const string CONST_CONTROLPART_OPTIONS = "Options";

        private const string CONST_OPTIONS_GENERAL = "General";
        private const string CONST_GENERAL_ACTIONTYPE = "ActionType";
        private const string CONST_GENERAL_REDIRECTION = "ReDirection";
        private const string CONST_GENERAL_SOURCELANGUAGE = "SourceLanguage";
        private const string CONST_GENERAL_TRANSLATESUBJECTFLAG = "TranslateSubjectFlag";
        private const string CONST_GENERAL_DSDID = "DSDID";
        /// <summary>
        /// The TSDID value is written under the attribute name DictionaryIds, not TSDID; the
        /// attachment constant below does the same.
        /// </summary>
        private const string CONST_GENERAL_TSDID = "DictionaryIds";
        private const string CONST_GENERAL_ALLOWALTERNATEFLAG = "AllowAlternateFlag";
        private const string CONST_GENERAL_FORMALITY = "Formality";
        private const string CONST_GENERAL_TRANSLATEONLYNEWBLOCK = "TranslateOnlyNewBlock";

        private const string CONST_OPTIONS_FROMOPTIONS = "FromAddress";
        private const string CONST_FROMOPTIONS_DISPLAYNAME = "DisplayName";
        private const string CONST_FROMOPTIONS_EMAILID = "EMailId";

        private const string CONST_OPTIONS_EXCHANGEOPTIONS = "ExchangeOptions";
        private const string CONST_EXCHANGEOPTIONS_FROMEMAIL = "FromEMail";
        private const string CONST_EXCHANGEOPTIONS_FROMDISPLAYNAME = "FromDisplayName";
        private const string CONST_EXCHANGEOPTIONS_FROMLANGUAGE = "Language";       
        private const string CONST_EXCHANGEOPTIONS_EMAILADDRESSES = "EMailAddresses";

        private const string CONST_OPTIONS_RECEIVEOPTIONS = "ReceiveOptions";
        private const string CONST_RECEIVEOPTIONS_TARGETLANGUAGE = "TargetLanguage";
        private const string CONST_RECEIVEOPTIONS_EMAILADDRESSES = "EMailAddresses";
        private const string CONST_EMAILADDRESSES_EMAILADDRESS = "EMailAddress";
        private const string CONST_EMAILADDRESS_DISPLAYNAME = "DisplayName";
        private const string CONST_EMAILADDRESS_EMAILID = "EMailId";
        private const string CONST_EMAILADDRESS_MODE = "Mode";
        private const string CONST_EMAILADDRESS_LANGUAGE = "Language";
        private const string CONST_EMAILADDRESS_DNT = "DNT";
        private const string CONST_EMAILADDRESS_SEND = "SEND";

        private const string CONST_OPTIONS_SENDOPTIONS = "SendOptions";

        private const string CONST_SENDOPTIONS_RECIPIENTS = "Recipients";
        private const string CONST_RECIPIENTS_RECIPIENT = "Recipient";
        private const string CONST_RECIPIENT_MODE = "Mode";
        private const string CONST_RECIPIENT_LANGUAGE = "Language";
        private const string CONST_RECIPIENT_DISPLAYNAME = "DisplayName";
        private const string CONST_RECIPIENT_EMAILID = "EMailId";
        private const string CONST_RECIPIENT_DNT = "DNT";

        private const string CONST_SENDOPTIONS_ATTACHMENTS = "Attachments";
        private const string CONST_ATTACHMENTS_ATTACHMENT = "Attachment";
        private const string CONST_ATTACHMENT_FILENAME = "FileName";
        private const string CONST_ATTACHMENT_TRANSLATEMODE = "TranslateMode";
        private const string CONST_ATTACHMENT_SOURCELANGUAGE = "SourceLanguage";
        private const string CONST_ATTACHMENT_TARGETLANGUAGE = "TargetLanguage";
        private const string CONST_ATTACHMENT_FORMALITY = "Formality";
        private const string CONST_ATTACHMENT_TSDID = "DictionaryIds";
        private const string CONST_ATTACHMENT_ALLOWALTERNATEFLAG = "AllowAlternateFlag";
        private const string CONST_ATTACHMENT_SIZE = "Size";
        private const string CONST_ATTACHMENT_ORDER = "Order";

        private const string CONST_CONTROLPART_DICTIONARY = "Dictionary";
        private const string CONST_DICTIONARY_MSD = "MSD";
        private const string CONST_DICTIONARY_USD = "USD";
        private const string CONST_USD_DIRTY = "Dirty";
        private const string CONST_USD_ID = "Id";

        /// <summary>
        /// Owner document. Every element here is created through it, and GetXML serializes all of
        /// it.
        /// </summary>
        private XmlDocument _ControlPartDoc;
        private XmlElement _ControlPartElement;
        private XmlElement _OptionsElement;

        /// <summary>
        /// Each cached element field stays null until its helper first creates the element. A
        /// non-null field means the element is already appended to its parent, and the helpers rely
        /// on this so they never append a second copy.
        /// </summary>
        private XmlElement _GeneralElement;

        private XmlElement _FromOptionsElement;
        private XmlElement _ReceiveOptionsElement;
        private XmlElement _ExchangeOptionsElement;
        private XmlElement _EMailAddressesElement;
        private XmlElement _ExchangeEMailAddressesElement;

        private XmlElement _SendOptionsElement;
        private XmlElement _RecipientsElement;
        private XmlElement _AttachmentsElement;

        private XmlElement _DictionaryElement;
        private XmlElement _MSDElement;
        private XmlElement _USDElement;

        /// <summary>
        /// These fields mirror the ControlPart attributes of the same name, so the getters return
        /// them without reading the XML.
        /// </summary>
        private string _Id;
        private string _SourceLanguage;

        /// <summary>
        /// Options is appended to ControlPart, but ControlPart itself is only created by the
        /// document and is not inserted into it. The document's InnerXml holds the tree only after
        /// a caller attaches the element returned by GetControlPart. A null pControlPartDoc raises
        /// a NullReferenceException, which is logged and rethrown.
        /// </summary>
        public CTransControlPart(XmlDocument pControlPartDoc)
        {
            try
            {
                _ControlPartDoc = pControlPartDoc;
                _ControlPartElement = (XmlElement)_ControlPartDoc.CreateElement(CONST_CONTROLPART);
                _OptionsElement = _ControlPartDoc.CreateElement(CONST_CONTROLPART_OPTIONS);

                _ControlPartElement.AppendChild(_OptionsElement);
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
           
        }

        public string Id
        {
            get { return _Id; }
            // Each set overwrites the Id attribute on ControlPart, so the attribute and the field
            // always hold the last value assigned.
            set
            {
                _Id = value;
                _ControlPartElement.SetAttribute(CONST_CONTROLPART_ID, _Id);
            }
        }

        /// <summary>
        /// This is a SourceLanguage attribute on ControlPart itself. It is separate from the
        /// SourceLanguage attribute that AddGeneralOptions writes on the General element.
        /// </summary>
        public string SourceLanguage
        {
            get { return _SourceLanguage; }
            set
            {
                _SourceLanguage = value;
                _ControlPartElement.SetAttribute(CONST_CONTROLPART_SOURCELANGUAGE, _SourceLanguage);
            }
        }

        /// <summary>
        /// Serializes the whole owner document, not just ControlPart, so the result depends on
        /// where the caller placed the element and on anything else in that document.
        /// </summary>
        public string GetXML()
        {
            try
            {
                return (_ControlPartDoc.InnerXml.ToString());
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the live element, not a copy. Add calls made after the caller has inserted it
        /// still show up in the owner document.
        /// </summary>
        public XmlElement GetControlPart()
        {
            return (_ControlPartElement);
        }
        /// <summary>
        /// Null properties are skipped, so a later call can overwrite an attribute but never remove
        /// one. For example, a first call with ActionType "A" and a second with ActionType null and
        /// Formality "F" leave General with both ActionType "A" and Formality "F".
        /// </summary>
        public void AddGeneralOptions(GeneralOptions pGeneralOptions)
        {

            try
            {
                // Only the first call creates and appends General. Later calls add to that same
                // element.
                if(_GeneralElement == null)
                {
                    _GeneralElement = _ControlPartDoc.CreateElement(CONST_OPTIONS_GENERAL);
                    _OptionsElement.AppendChild(_GeneralElement);
                }

                // If pGeneralOptions is null, the NullReferenceException is raised here, after
                // General has been appended, so the failed call still leaves an empty General
                // element in the tree.
                if (pGeneralOptions.ActionType != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_ACTIONTYPE, pGeneralOptions.ActionType);
                }

                if (pGeneralOptions.ReDirection != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_REDIRECTION, pGeneralOptions.ReDirection);
                }

                if (pGeneralOptions.SourceLanguage != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_SOURCELANGUAGE, pGeneralOptions.SourceLanguage);
                }

                if (pGeneralOptions.TranslateSubjectFlag != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_TRANSLATESUBJECTFLAG, pGeneralOptions.TranslateSubjectFlag);
                }


                if (pGeneralOptions.DSDID != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_DSDID, pGeneralOptions.DSDID);
                }

                
                 if (pGeneralOptions.TSDID != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_TSDID, pGeneralOptions.TSDID);
                }

                if (pGeneralOptions.AllowAlternateFlag != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_ALLOWALTERNATEFLAG, pGeneralOptions.AllowAlternateFlag);
                }

                if (pGeneralOptions.Formality != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_FORMALITY, pGeneralOptions.Formality);
                }

                if (pGeneralOptions.TranslateOnlyNewBlock != null)
                {
                    _GeneralElement.SetAttribute(CONST_GENERAL_TRANSLATEONLYNEWBLOCK, pGeneralOptions.TranslateOnlyNewBlock);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

		/// <summary>
		/// Both strings are optional. Calling with both null still creates an empty FromAddress
		/// element, and repeated calls write to that one element.
		/// </summary>
		public void AddFromOptions(string pFromDisplayName,string pFromEmailId)
        {
            try
            {
                AddFromOptionsNode();
                if (pFromDisplayName != null)
                {
                    _FromOptionsElement.SetAttribute(CONST_FROMOPTIONS_DISPLAYNAME, pFromDisplayName);
                }
                if (pFromEmailId != null)
                {
                    _FromOptionsElement.SetAttribute(CONST_FROMOPTIONS_EMAILID, pFromEmailId);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// ReceiveOptions is created even when TargetLanguage is null. Its EMailAddresses child is
        /// filled separately by AddEmailAddress.
        /// </summary>
        public void AddReceiveOptions(ReceiveOptions pReceiveOptions)
        {
            try
            {
                AddReceiveOptionsNode();
                if (pReceiveOptions.TargetLanguage != null)
                {
                    _ReceiveOptionsElement.SetAttribute(CONST_RECEIVEOPTIONS_TARGETLANGUAGE, pReceiveOptions.TargetLanguage);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Sets attributes on the single ExchangeOptions element. AddExchangeEmailAddress may
        /// already have created that element, and in that case these attributes join it.
        /// </summary>
        public void AddExchangeOptions(ExchangeOptions pExchangeOptions)
        {
            try
            {
                AddExchangeOptionsNode();
                if (pExchangeOptions.FromEMail != null)
                {
                    _ExchangeOptionsElement.SetAttribute(CONST_EXCHANGEOPTIONS_FROMEMAIL, pExchangeOptions.FromEMail);
                }

                if (pExchangeOptions.FromDisplayName != null)
                {
                    _ExchangeOptionsElement.SetAttribute(CONST_EXCHANGEOPTIONS_FROMDISPLAYNAME, pExchangeOptions.FromDisplayName);
                }

                if (pExchangeOptions.Language != null)
                {
                    // The Language property is written under the attribute name Language.
                    _ExchangeOptionsElement.SetAttribute(CONST_EXCHANGEOPTIONS_FROMLANGUAGE, pExchangeOptions.Language);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
        /// <summary>
        /// Each call appends a new EMailAddress element with no duplicate check, so two calls with
        /// the same EMailId give two elements. Only Mode, DisplayName and EMailId are written here,
        /// even if the object also carries Language or DNT.
        /// </summary>
        public void AddEmailAddress(EmailAddress pEmailAddress)
        {
            try
            {
                // ReceiveOptions has its own EMailAddresses element, separate from the one under
                // ExchangeOptions that AddExchangeEmailAddress uses.
                AddEMailAddressesNode();

                XmlElement emailaddressElement = _ControlPartDoc.CreateElement(CONST_EMAILADDRESSES_EMAILADDRESS);
                // The element is appended before its attributes are set, so an exception part-way
                // through leaves a partly filled EMailAddress in the tree.
                _EMailAddressesElement.AppendChild(emailaddressElement);

                if (pEmailAddress.Mode != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_MODE, pEmailAddress.Mode);
                }
                if (pEmailAddress.DisplayName != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_DISPLAYNAME, pEmailAddress.DisplayName);
                }
                if (pEmailAddress.EMailId != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_EMAILID, pEmailAddress.EMailId);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Like AddEmailAddress, but it also writes Language and DNT. It writes to the
        /// EMailAddresses element under ExchangeOptions.
        /// </summary>
        public void AddExchangeEmailAddress(EmailAddress pEmailAddress)
        {
            try
            {
                // This also ensures ExchangeOptions exists, so it works whether or not
                // AddExchangeOptions was called first.
                AddExchangeEMailAddressesNode();

                XmlElement emailaddressElement = _ControlPartDoc.CreateElement(CONST_EMAILADDRESSES_EMAILADDRESS);
                // Appends a new element on every call, in call order, with no duplicate check.
                _ExchangeEMailAddressesElement.AppendChild(emailaddressElement);

                if (pEmailAddress.Mode != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_MODE, pEmailAddress.Mode);
                }
                if (pEmailAddress.Language != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_LANGUAGE, pEmailAddress.Language);
                }
                if (pEmailAddress.DisplayName != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_DISPLAYNAME, pEmailAddress.DisplayName);
                }
                if (pEmailAddress.EMailId != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_EMAILID, pEmailAddress.EMailId);
                }
                if (pEmailAddress.DNT != null)
                {
                    emailaddressElement.SetAttribute(CONST_EMAILADDRESS_DNT, pEmailAddress.DNT);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
        /// <summary>
        /// Recipients lives under SendOptions. Each call appends a new Recipient element, whose
        /// attributes are written as Mode, Language, DisplayName, EMailId, DNT.
        /// </summary>
        public void AddRecipient(Recipient pRecipient)
        {
            try
            {
                AddRecipientsNode();

                XmlElement recipientElement = _ControlPartDoc.CreateElement(CONST_RECIPIENTS_RECIPIENT);
                // The element is appended before its attributes are set, so a failure part-way
                // through leaves a partial Recipient behind.
                _RecipientsElement.AppendChild(recipientElement);

                if (pRecipient.Mode != null)
                {
                    recipientElement.SetAttribute(CONST_RECIPIENT_MODE, pRecipient.Mode);
                }
                if (pRecipient.Language != null)
                {
                    recipientElement.SetAttribute(CONST_RECIPIENT_LANGUAGE, pRecipient.Language);
                }
                if (pRecipient.DisplayName != null)
                {
                    recipientElement.SetAttribute(CONST_RECIPIENT_DISPLAYNAME, pRecipient.DisplayName);
                }
                if (pRecipient.EMailId != null)
                {
                    recipientElement.SetAttribute(CONST_RECIPIENT_EMAILID, pRecipient.EMailId);
                }
                if (pRecipient.DNT != null)
                {
                    recipientElement.SetAttribute(CONST_RECIPIENT_DNT, pRecipient.DNT);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Attachments shares the SendOptions element with Recipients. If AddRecipient ran first,
        /// SendOptions holds Recipients and then Attachments; otherwise the order is reversed.
        /// </summary>
        public void AddAttachment(Attachment pAttachment)
        {
            try
            {
                AddAttachmentsNode();
                XmlElement attachmentElement = _ControlPartDoc.CreateElement(CONST_ATTACHMENTS_ATTACHMENT);
                _AttachmentsElement.AppendChild(attachmentElement);

                if (pAttachment.FileName != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_FILENAME, pAttachment.FileName);
                }
                if (pAttachment.TranslateMode != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_TRANSLATEMODE, pAttachment.TranslateMode);
                }
                if (pAttachment.SourceLanguage != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_SOURCELANGUAGE, pAttachment.SourceLanguage);
                }
                if (pAttachment.TargetLanguage != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_TARGETLANGUAGE, pAttachment.TargetLanguage);
                }
                if (pAttachment.Formality != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_FORMALITY, pAttachment.Formality);
                }
                if (pAttachment.TSDID != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_TSDID, pAttachment.TSDID);
                }
               
                	if (pAttachment.AllowAlternateFlag != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_ALLOWALTERNATEFLAG, pAttachment.AllowAlternateFlag);
                }
               
                // Size and Order are copied as strings with no numeric check. Attachment elements
                // stay in call order whatever Order says.
                if (pAttachment.Size != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_SIZE, pAttachment.Size);
                }
                if (pAttachment.Order != null)
                {
                    attachmentElement.SetAttribute(CONST_ATTACHMENT_ORDER, pAttachment.Order);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// USD sits under Dictionary, which is a direct child of ControlPart and a sibling of
        /// Options, not inside Options. There is one USD element, so repeated calls merge their
        /// non-null Dirty and Id values.
        /// </summary>
        public void AddUSD(USD pUSD)
        {
            try
            {
                AddUSDNode();
                if (pUSD.Dirty != null)
                {
                    _USDElement.SetAttribute(CONST_USD_DIRTY, pUSD.Dirty);
                }
                if (pUSD.Id != null)
                {
                    _USDElement.SetAttribute(CONST_USD_ID, pUSD.Id);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

       
        /// <summary>
        /// Makes sure FromAddress exists. The null check on the cached field means calling this any
        /// number of times appends FromAddress only once.
        /// </summary>
        private void AddFromOptionsNode()
        {
            try
            {
                if (_FromOptionsElement == null)
                {
                    _FromOptionsElement = _ControlPartDoc.CreateElement(CONST_OPTIONS_FROMOPTIONS);
                    _OptionsElement.AppendChild(_FromOptionsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddReceiveOptionsNode()
        {
            try
            {
                if (_ReceiveOptionsElement == null)
                {
                    _ReceiveOptionsElement = _ControlPartDoc.CreateElement(CONST_OPTIONS_RECEIVEOPTIONS);
                    _OptionsElement.AppendChild(_ReceiveOptionsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddExchangeOptionsNode()
        {
            try
            {
                if (_ExchangeOptionsElement == null)
                {
                    _ExchangeOptionsElement = _ControlPartDoc.CreateElement(CONST_OPTIONS_EXCHANGEOPTIONS);
                    _OptionsElement.AppendChild(_ExchangeOptionsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
        /// <summary>
        /// Creates EMailAddresses under ExchangeOptions only if it does not exist there yet.
        /// Otherwise the existing one is reused.
        /// </summary>
        private void AddExchangeEMailAddressesNode()
        {
            try
            {
                AddExchangeOptionsNode();

                if (_ExchangeEMailAddressesElement == null)
                {
                    _ExchangeEMailAddressesElement = _ControlPartDoc.CreateElement(CONST_EXCHANGEOPTIONS_EMAILADDRESSES);
                    _ExchangeOptionsElement.AppendChild(_ExchangeEMailAddressesElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
        /// <summary>
        /// Creates EMailAddresses under ReceiveOptions only if it does not exist there yet.
        /// </summary>
        private void AddEMailAddressesNode()
        {
            try
            {
                // The parent must exist before appending, so ReceiveOptions is ensured first and
                // _ReceiveOptionsElement is non-null below.
                AddReceiveOptionsNode();

                if (_EMailAddressesElement == null)
                {
                    _EMailAddressesElement = _ControlPartDoc.CreateElement(CONST_RECEIVEOPTIONS_EMAILADDRESSES);
                    _ReceiveOptionsElement.AppendChild(_EMailAddressesElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Creates the single SendOptions element that AddRecipientsNode and AddAttachmentsNode
        /// both hang their lists under.
        /// </summary>
        private void AddSendOptionsNode()
        {
            try
            {
                if (_SendOptionsElement == null)
                {
                    _SendOptionsElement = _ControlPartDoc.CreateElement(CONST_OPTIONS_SENDOPTIONS);
                    _OptionsElement.AppendChild(_SendOptionsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddRecipientsNode()
        {
            try
            {
                // Ensures SendOptions first, so Recipients always has a parent to attach to.
                AddSendOptionsNode();

                if (_RecipientsElement == null)
                {
                    _RecipientsElement = _ControlPartDoc.CreateElement(CONST_SENDOPTIONS_RECIPIENTS);
                    _SendOptionsElement.AppendChild(_RecipientsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddAttachmentsNode()
        {
            try
            {
                // Ensures SendOptions first. It reuses the same element that Recipients is under.
                AddSendOptionsNode();

                if (_AttachmentsElement == null)
                {
                    _AttachmentsElement = _ControlPartDoc.CreateElement(CONST_SENDOPTIONS_ATTACHMENTS);
                    _SendOptionsElement.AppendChild(_AttachmentsElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Dictionary is appended to ControlPart, not Options. Because the constructor has already
        /// appended Options, Dictionary always comes after it.
        /// </summary>
        private void AddDictionaryNode()
        {
            try
            {
                if (_DictionaryElement == null)
                {
                    _DictionaryElement = _ControlPartDoc.CreateElement(CONST_CONTROLPART_DICTIONARY);
                    _ControlPartElement.AppendChild(_DictionaryElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddMSDNode()
        {
            try
            {
                AddDictionaryNode();

                if (_MSDElement == null)
                {
                    _MSDElement = _ControlPartDoc.CreateElement(CONST_DICTIONARY_MSD);
                    _DictionaryElement.AppendChild(_MSDElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddUSDNode()
        {
            try
            {
                // Ensures Dictionary first, so USD always has a parent to attach to.
                AddDictionaryNode();

                if (_USDElement == null)
                {
                    _USDElement = _ControlPartDoc.CreateElement(CONST_DICTIONARY_USD);
                    _DictionaryElement.AppendChild(_USDElement);
                }
            }
            catch (System.SystemException e)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, e);
                throw e;
            }
        }
    }
}
