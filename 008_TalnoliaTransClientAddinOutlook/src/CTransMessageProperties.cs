/*
 * Keeps per-message translation settings for an Outlook mail item: mail-wide options,
 * per-recipient languages and do-not-translate flags, and per-attachment settings. The constructor
 * or Load reads two encrypted XML strings from named MAPI properties on the item, or uses empty
 * templates when they are absent. It then fills in-memory state through LoadMessageProperties,
 * LoadRecipients and, for two product types, LoadAttachments. Recipients and distribution lists
 * are walked recursively through Redemption address entries, and a shared list of e-mail ids marks
 * repeated addresses read-only. Attachments take their settings from the stored XML, from the
 * item's encrypted data, or from a saved copy read through Word or as plain text. Save rebuilds
 * both XML documents from that state, encrypts them, writes them back and saves the item.
 */
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Windows.Forms;
using System.IO;
using System.Reflection; 
using Extensibility;
using Redemption;

using Talnolia.TransClient.Common;
using Talnolia.Common;

using System.Xml;
using System;
using System.Collections;
using System.Diagnostics;

namespace Talnolia.TransClient.Addin.Outlook
{
    public partial class CTransMessageProperties
    {
        #region Constants
        /// <summary>
        /// Empty template for the message document, with a General element for mail-wide options
        /// and an Attachments element for per-attachment nodes. It is used when the item carries no
        /// stored properties, and by Save, which always starts from this template.
        /// </summary>
        private const string CONST_MESSAGEPROPERTIES_HEADER = "<?xml version='1.0' encoding='utf-8' ?>" +
                                                              "<MessageProperties>" +
                                                                "<General></General>" +
                                                                "<Attachments></Attachments>" +
                                                              "</MessageProperties>";

        /// <summary>
        /// Empty template for the recipient document. It is kept apart from the message document
        /// and stored in its own MAPI property. Its single Recipients element receives the
        /// Recipient and DistributionList nodes.
        /// </summary>
        private const string CONST_RECIPIENTPROPERTIES_HEADER = "<?xml version='1.0' encoding='utf-8' ?>" +
                                                                "<RecipientProperties>" +
                                                                    "<Recipients></Recipients>" +
                                                                "</RecipientProperties>";

        /// <summary>
        /// Attribute names on the General element. SaveMessageProperties writes them and
        /// LoadMessageProperties reads them back, so each name must match on both sides or stored
        /// messages stop loading.
        /// </summary>
        private const string CONST_MESSAGEPROPERIES_GENERAL                    = @"General";
        private const string CONST_GENERAL_SOURCELANGUAGE                      = @"SourceLanguage";
        private const string CONST_GENERAL_FORMALITY                            = @"Formality";
		private const string CONST_GENERAL_DICTIONARYPROFILE                  = @"DictionaryProfile";
        private const string CONST_GENERAL_DNT                                  = @"DNT";
        private const string CONST_GENERAL_TRANSLATEONLYNEWBLOCK               = @"TranslateOnlyNewBlock";
        private const string CONST_GENERAL_TRANSLATESUBJECTFLAG               = @"TranslateSubjectFlag";
        private const string CONST_GENERAL_ALLOWALTERNATEFLAG                 = @"AllowAlternateFlag";

        /// <summary>
        /// Names in the recipient document. DistributionList nodes carry only Id and DNT. Recipient
        /// nodes carry the full set below and are looked up by EMailId, not by Id.
        /// </summary>
        private const string CONST_MESSAGEPROPERIES_RECIPIENTS                      = @"Recipients";
        private const string CONST_RECIPIENTS_DISTRIBUTIONLIST                        = @"DistributionList";
        private const string CONST_DISTRIBUTIONLIST_ID                                 = @"Id";
        private const string CONST_DISTRIBUTIONLIST_DNT                                = @"DNT";
        private const string CONST_RECIPIENTS_RECIPIENT                                = @"Recipient";
        private const string CONST_RECIPIENT_ID                                            = @"Id";
        private const string CONST_RECIPIENT_MODE                                         = @"Mode";
        private const string CONST_RECIPIENT_LANGUAGE                                  = @"Language";
        private const string CONST_RECIPIENT_DISPLAYNAME                               = @"DisplayName";
        private const string CONST_RECIPIENT_EMAILID                                    = @"EMailId";  
        private const string CONST_RECIPIENT_DNT                                  = @"DNT";  
        private const string CONST_RECIPIENT_ADDRESSBOOKNAME                       = @"AddressBookName";
        private const string CONST_RECIPIENT_ADDRESSTYPE                               = @"AddressType"; 
        private const string CONST_RECIPIENT_LOCALCONTACT                              = @"LocalContact";

        /// <summary>
        /// Names for Attachment nodes in the message document, which are looked up by Id. The same
        /// names are reused as attribute names when AttachmentPart nodes are read from the item's
        /// encrypted data.
        /// </summary>
        private const string CONST_MESSAGEPROPERIES_ATTACHMENTS                   = @"Attachments";
        private const string CONST_ATTACHMENTS_ATTACHMENT                            = @"Attachment";
        private const string CONST_ATTACHMENT_ID                                         = @"Id";
        private const string CONST_ATTACHMENT_FILENAME                                = @"FileName";
        private const string CONST_ATTACHMENT_TRANSLATEMODE                         = @"TranslateMode"; 
        private const string CONST_ATTACHMENT_SOURCELANGUAGE                       = @"SourceLanguage";              
        private const string CONST_ATTACHMENT_TARGETLANGUAGE                        = @"TargetLanguage";              
        private const string CONST_ATTACHMENT_FORMALITY                              = @"Formality";
        private const string CONST_ATTACHMENT_TSDID                                   = @"TSDID";
        private const string CONST_ATTACHMENT_ALLOWALTERNATEFLAG                      = @"AllowAlternateFlag";
        private const string CONST_ATTACHMENT_SIZE                                     = @"Size";
        private const string CONST_ATTACHMENT_TRANSLATE                                = @"Translate";        
        private const string CONST_ATTACHMENT_READONLY                                 = @"ReadOnly";
        private const string CONST_ATTACHMENT_SOURCELANGUAGESETINWORD          = @"SourceLanguageSetInWord";
        private const string CONST_ATTACHMENT_FORMALITYSETINWORD                = @"FormalitySetInWord";
        private const string CONST_ATTACHMENT_TRANSATTACHMENTMOREINFO        = @"TransAttachmentMoreInfo";

        /// <summary>
        /// Names in the AttachmentPart schema of the decrypted encrypted data. RecordKey matches
        /// the attachment id read from the attachment's MAPI property, and Translated holds "1" for
        /// a part that is already translated.
        /// </summary>
        private const string CONST_ATTACHMENTPART                                = @"AttachmentPart";
        private const string CONST_ATTACHMENTPART_RECORDKEY                      = @"RecordKey";
        private const string CONST_ATTACHMENTPART_SOURCELANGUAGE               = @"SourceLanguage";
        private const string CONST_ATTACHMENTPART_TARGETLANGUAGE                = @"TargetLanguage";
        private const string CONST_ATTACHMENTPART_FORMALITY                      = @"Formality";
        private const string CONST_ATTACHMENTPART_TSDID                           = @"TSDID";
        private const string CONST_ATTACHMENTPART_ALLOWALTERNATEFLAG              = @"AllowAlternateFlag";
        private const string CONST_ATTACHMENTPART_SIZE                             = @"Size";
        private const string CONST_ATTACHMENTPART_TRANSLATED                     = @"Translated";

        #endregion

        private bool DisposedFlag = false;

        #region Properties

        /// <summary>
        /// True when the item had no stored message properties. LoadMessageProperties then takes
        /// the user's defaults, and LoadAttachments skips the stored Attachment lookup in favour of
        /// the encrypted data.
        /// </summary>
        public bool DefaultProperies
        {
            get { return _DefaultProperies; }
            set { _DefaultProperies = value; }
        }

        /// <summary>
        /// True when the item had no stored recipient properties. Recipient languages then come
        /// only from local contacts, and every DNT flag stays false.
        /// </summary>
        public bool RecipientDefaultProperties
        {
            get { return _RecipientDefaultProperties; }
            set { _RecipientDefaultProperties = value; }
        }

        public string SourceLanguage
        {
            get { return _SourceLanguage; }
            set { _SourceLanguage = value; }
        }

        public bool Formality
        {
            get { return _Formality; }
            set { _Formality = value; }
        }

        public string DictionaryProfile
        {
            get { return _DictionaryProfile; }
            set { _DictionaryProfile = value; }
        }

        public bool DNT
        {
            get { return _DNT; }
            set { _DNT = value; }
        }

        public bool TranslateOnlyNewBlock
        {
            get { return _TranslateOnlyNewBlock; }
            set { _TranslateOnlyNewBlock = value; }
        }

        public bool TranslateSubjectFlag
        {
            get { return _TranslateSubjectFlag; }
            set { _TranslateSubjectFlag = value; }
        }

        public bool AllowAlternateFlag
        {
            get { return _AllowAlternateFlag; }
            set { _AllowAlternateFlag = value; }
        }

        /// <summary>
        /// Mixed list of CTransRecipientProperties and CTransDistListProperties, in the item's
        /// recipient order. Every walker here tests the type of each element. LoadRecipients
        /// replaces it with a fresh list on each call.
        /// </summary>
        public ArrayList TransRecipients
        {
            get { return _TransRecipients; }
            set { _TransRecipients = value; }
        }

        public ArrayList TransAttachments
        {
            get { return _TransAttachments; }
            set { _TransAttachments = value; }
        }

        /// <summary>
        /// Distinct languages of writable, non-DNT recipients that differ from the mail source
        /// language. LoadRecipients fills it and UpdateTargetLanguageAfterLanguagePairSupport
        /// rebuilds it. It stays null until LoadRecipients has run.
        /// </summary>
        public ArrayList RecipientsTargetLanguageArray
        {
            get { return _RecipientsTargetLanguageArray; }
        }

        public bool TalnoliaRequired
        {
            get { return _TalnoliaRequired; }
            set { _TalnoliaRequired = value; }
        }

        /// <summary>
        /// Set when any writable recipient's resolved address has no "@". LoadRecipients does not
        /// reset it, so once set it stays true for the object's lifetime.
        /// </summary>
        public bool NonSMTP
        {
            get { return _NonSMTP; }
        }

        /// <summary>
        /// True when at least one target language other than the source is needed. Reading it
        /// before LoadRecipients has created the list throws NullReferenceException. Example:
        /// source A with recipients B and A gives the list [B], so this is true.
        /// </summary>
        public bool RecipientTalnoliaRequired
        {
            get
            {
                if (_RecipientsTargetLanguageArray.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True with two or more distinct target languages. Example: recipients B, C and B against
        /// source A give the list [B, C], whose count is 2, so this is true.
        /// </summary>
        public bool RecipientMultipleTalnoliaRequired
        {
            get
            {
                if (_RecipientsTargetLanguageArray.Count > 1)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// LoadAttachments sets this true when an attachment will be translated for some recipient.
        /// No shown code resets it to false.
        /// </summary>
        public bool AttachmentTranslationRequired
        {
            get { return _AttachmentTranslationRequired; }
        }

        /// <summary>
        /// Sum of the word counts of the attachments marked Translate, computed by LoadAttachments.
        /// A size that cannot be parsed adds zero.
        /// </summary>
        public long TotalAttachmentSize
        {
            get { return _TotalAttachmentSize; }
        }

        /// <summary>
        /// GetTransRecipientData clears this when a recipient's language cannot be reached from the
        /// source. The constructor sets it true, and LoadRecipients does not reset it.
        /// </summary>
        public bool RecipientsLanguagePairSupport
        {
            get { return _RecipientsLanguagePairSupport; }
            set { _RecipientsLanguagePairSupport = value; }
        }

        /// <summary>
        /// Recipients whose language pair is unsupported, keyed by e-mail id. LoadRecipients resets
        /// it to null, and it is created only for the first unsupported recipient, so null means
        /// none was found.
        /// </summary>
        public Hashtable NoLanguagePairSupportRecipients
        {
            get { return _NoLanguagePairSupportRecipients; }
            set { _NoLanguagePairSupportRecipients = value; }
        }

        /// <summary>
        /// True unless an attachment could not be saved or read, or LoadAttachments met a writable
        /// attachment that is not marked Translate.
        /// </summary>
        public bool TranslateAllAttachments
        {
            get { return _TranslateAllAttachments; }
        }

        #endregion /Properties
        #region Constructor-Destructor

        /// <summary>
        /// Builds all state from the mail item. pReadFromGAL controls address book lookups for
        /// recipients, while pProcessAttachments and pFromProperties decide whether attachments are
        /// loaded. Any exception is logged and rethrown to the caller.
        /// </summary>
        public CTransMessageProperties(CMailItem MailItem, CTransClientUser pTransClientUser, bool pProcessAttachments,
                                       bool pReadFromGAL, bool pFromProperties)
        {
            CTransTrace.WriteLine(this, "Function entry");
            try
            {
                _OutlookMailItem = MailItem;
                _TransOutlookAddin = Connect.Addin.TransOutlookAddin;
                _TransClientUser = Connect.Addin.TransClientUser;
                _ReadFromGAL = pReadFromGAL;
                _RecipientsLanguagePairSupport = true;

                _DefaultProperies = true;
                string lTransMailProperties = "";
                // The stored message properties are Base64 text produced by EncryptBase64 in Save.
                // A missing or empty property keeps _DefaultProperies true. Otherwise the
                // decrypted text has junk characters replaced before it is parsed below.
                CMAPI.MAPIProperty lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailProperties", false);
                if (lProp != null)
                {
                    lTransMailProperties = (string)lProp.Value;
                    if (lTransMailProperties != "")
                    {
                        CTransEncryption lEncryption = new CTransEncryption();
                        lTransMailProperties = lEncryption.DecryptBase64(lTransMailProperties);
                        lTransMailProperties = CTransOutlookUtils.ReplaceJunkChars(lTransMailProperties);
                        _DefaultProperies = false;
                    }
                }


                _RecipientDefaultProperties = true;
                string lTransMailRecipientsProperties = "";
                // Same steps for the recipient document, which is kept in its own property. Unlike
                // the message text, it is parsed without ReplaceJunkChars.
                lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", false);
                if (lProp != null)
                {
                    lTransMailRecipientsProperties = (string)lProp.Value;
                    if (lTransMailRecipientsProperties != "")
                    {
                        CTransEncryption lEncryption = new CTransEncryption();
                        lTransMailRecipientsProperties = lEncryption.DecryptBase64(lTransMailRecipientsProperties);
                        _RecipientDefaultProperties = false;
                    }
                }

                // Each document is either the stored XML or the empty template. LoadXml throws on
                // malformed stored text, and the outer catch logs and rethrows that exception.
                _MessagePropertiesDoc = new XmlDocument();
                if (_DefaultProperies)
                {
                    _MessagePropertiesDoc.LoadXml(CONST_MESSAGEPROPERTIES_HEADER);
                }
                else
                {
                    _MessagePropertiesDoc.LoadXml(lTransMailProperties);
                }


                _RecipientPropertiesDoc = new XmlDocument();
                if (_RecipientDefaultProperties)
                {
                    _RecipientPropertiesDoc.LoadXml(CONST_RECIPIENTPROPERTIES_HEADER);
                }
                else
                {
                    _RecipientPropertiesDoc.LoadXml(lTransMailRecipientsProperties);
                }

                // The three element lookups are nested. If any element is missing, the constructor
                // ends without loading anything and leaves the recipient and attachment lists
                // null.
                _GeneralElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//General");

                if (_GeneralElement != null)
                {
                    _RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode(@"//Recipients");

                    if (_RecipientsElement != null)
                    {
                        _AttachmentsElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//Attachments");

                        if (_AttachmentsElement != null)
                        {
                            // A modified item, or any item edited in Word, is saved before
                            // loading, so the recipients and attachments read below come from the
                            // stored item.
                            if ((!_OutlookMailItem.Saved) || (_OutlookMailItem.IsWordEditor))  
                            {
                                _OutlookMailItem.Save();
                            }

                            LoadMessageProperties();
                            LoadRecipients(false);
 
                            // Attachments are handled only for these two product types. Example:
                            // with stored properties present and pProcessAttachments true,
                            // attachments load. With no stored properties, they load only when
                            // pFromProperties is true.
                            if ((_TransClientUser.ProductType == EProductType.TransPro) ||
                                (_TransClientUser.ProductType == EProductType.TransPro_Lingotek))
                            {
                                if ((!DefaultProperies && pProcessAttachments != false) || pFromProperties)
                                    LoadAttachments();
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
            CTransTrace.WriteLine(this,"Function exit");
        }
		
		~CTransMessageProperties() { }

        #endregion

        #region Methods
        /// <summary>
        /// Rewrites the stored properties from in-memory state. Both documents are reset to their
        /// templates first, so anything in the previous XML that is not regenerated from the
        /// current lists and fields is dropped.
        /// </summary>
        public void Save()
        {
            try
            {
                // Reloading the templates makes the old element references stale, which is why all
                // three are looked up again before any writer runs.
                _MessagePropertiesDoc.LoadXml(CONST_MESSAGEPROPERTIES_HEADER);
                _RecipientPropertiesDoc.LoadXml(CONST_RECIPIENTPROPERTIES_HEADER);

                _GeneralElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//General");

                if (_GeneralElement == null) return;

                _RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode(@"//Recipients");

                if (_RecipientsElement == null) return;

                _AttachmentsElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//Attachments");

                if (_AttachmentsElement == null) return;

                // Each writer appends to an element found above. Message options and attachments
                // go to the message document; recipients go to the recipient document.
                SaveMessageProperties();
                SaveRecipients();
 
                // Attachments are written only for the same two product types that load them.
                if ((_TransClientUser.ProductType == EProductType.TransPro) ||
                    (_TransClientUser.ProductType == EProductType.TransPro_Lingotek))
                    {
                    SaveAttachments();
                }

                // An empty serialization is stored as it is. Non-empty text is Base64-encrypted,
                // which is the form the constructor and Load decrypt.
                string lTransMailProperties;
                lTransMailProperties = GetXML();
                
                if (lTransMailProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    lTransMailProperties = lEncryption.EncryptBase64(lTransMailProperties);
                }

                // The named property is created as a string on the first save and reused
                // afterwards.
                CMAPI.MAPIProperty lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailProperties", false);
                if (lProp == null)
                {
                    lProp = _TransOutlookAddin.MAPI.CreateProperty(_OutlookMailItem.MAPIOBJECT, "TransMailProperties", CMAPI.EPropertyType.STRING);
                }
                lProp.Value = lTransMailProperties;

                string lTransMailRecipientsProperties;
                lTransMailRecipientsProperties = GetRecipientXML();

                if (lTransMailRecipientsProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    lTransMailRecipientsProperties = lEncryption.EncryptBase64(lTransMailRecipientsProperties);
                }

                CMAPI.MAPIProperty lRecipientsProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", false);
                if (lRecipientsProp == null)
                {
                    lRecipientsProp = _TransOutlookAddin.MAPI.CreateProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", CMAPI.EPropertyType.STRING);
                }
                lRecipientsProp.Value = lTransMailRecipientsProperties;

                // Saving the item persists both property values written above.
                _OutlookMailItem.Save();
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Rewrites only the recipient document and its property, then saves the item. The stored
        /// message properties are left untouched.
        /// </summary>
        public void SaveRecipientProperties()
        {
            try
            {
                _RecipientPropertiesDoc.LoadXml(CONST_RECIPIENTPROPERTIES_HEADER);
                _RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode(@"//Recipients");
                if (_RecipientsElement == null) return;
                SaveRecipients();
                string lTransMailRecipientsProperties = GetRecipientXML();
                if (lTransMailRecipientsProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    lTransMailRecipientsProperties = lEncryption.EncryptBase64(lTransMailRecipientsProperties);
                }

                CMAPI.MAPIProperty lRecipientsProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", false);
                if (lRecipientsProp == null)
                {
                    lRecipientsProp = _TransOutlookAddin.MAPI.CreateProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", CMAPI.EPropertyType.STRING);
                }
                lRecipientsProp.Value = lTransMailRecipientsProperties;
                _OutlookMailItem.Save();
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the serialized message document as last loaded, or as last built by Save.
        /// Exceptions are logged and rethrown.
        /// </summary>
        public string GetXML()
        {
            try
            {
                return _MessagePropertiesDoc.InnerXml.ToString();
            }
            catch (SystemException e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Unlike GetXML, a failure here is logged and reported as an empty string, which Save then
        /// stores unencrypted.
        /// </summary>
        public string GetRecipientXML()
        {
            try
            {
                return _RecipientPropertiesDoc.InnerXml.ToString();
            }
            catch (SystemException e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                return "";
            }
        }

        /// <summary>
        /// Returns the live message document itself, so changes a caller makes appear in the next
        /// GetXML.
        /// </summary>
        public XmlDocument GetDocumentElement()
        {
            try
            {
                return _MessagePropertiesDoc;
            }
            catch (SystemException e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Reloads everything from the item's stored properties, as the constructor does. It does
        /// not save the item first and has no try block, so exceptions from its own steps, such as
        /// LoadXml, reach the caller without being logged here. Attachments load only when some
        /// recipient needs a target language.
        /// </summary>
        public void Load()
        {
            //load MessageProperties
            _DefaultProperies = true;
            string lTransMailProperties = "";
            CMAPI.MAPIProperty lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailProperties", false);
            if (lProp != null)
            {
                lTransMailProperties = (string)lProp.Value;
                if (lTransMailProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    lTransMailProperties = lEncryption.DecryptBase64(lTransMailProperties);
                    lTransMailProperties = CTransOutlookUtils.ReplaceJunkChars(lTransMailProperties);
                    _DefaultProperies = false;
                }
            }


            //load RecipientProperties
            _RecipientDefaultProperties = true;
            string lTransMailRecipientsProperties = "";
            lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailRecipientsProperties", false);
            if (lProp != null)
            {
                lTransMailRecipientsProperties = (string)lProp.Value;
                if (lTransMailRecipientsProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    lTransMailRecipientsProperties = lEncryption.DecryptBase64(lTransMailRecipientsProperties);
                    _RecipientDefaultProperties = false;
                }
            }

            _MessagePropertiesDoc = new XmlDocument();
            if (_DefaultProperies)
            {
                _MessagePropertiesDoc.LoadXml(CONST_MESSAGEPROPERTIES_HEADER);
            }
            else
            {
                _MessagePropertiesDoc.LoadXml(lTransMailProperties);
            }

            _RecipientPropertiesDoc = new XmlDocument();
            if (_RecipientDefaultProperties)
            {
                _RecipientPropertiesDoc.LoadXml(CONST_RECIPIENTPROPERTIES_HEADER);
            }
            else
            {
                _RecipientPropertiesDoc.LoadXml(lTransMailRecipientsProperties);
            }

            _GeneralElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//General");
            // A missing element ends the reload early and leaves the previous recipient and
            // attachment lists as they were.
            if (_GeneralElement == null) return;
            _RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode(@"//Recipients");
            if (_RecipientsElement == null) return;
            _AttachmentsElement = (XmlElement)_MessagePropertiesDoc.SelectSingleNode(@"//Attachments");
            if (_AttachmentsElement == null) return;

            LoadMessageProperties();
            LoadRecipients(false);

            // The recipient check reads the list that LoadRecipients has just rebuilt, so the two
            // calls must stay in this order.
            if (RecipientTalnoliaRequired)
            {
                if ((_TransClientUser.ProductType == EProductType.TransPro) ||
                    (_TransClientUser.ProductType == EProductType.TransPro_Lingotek))
                {
                    LoadAttachments ();
                }
            }

        }

        /// <summary>
        /// Fills the seven general options either from the user's Outlook defaults, when nothing
        /// was stored, or from the attributes of the General element.
        /// </summary>
        public void LoadMessageProperties()
        {
            try
            {
                if (_DefaultProperies)
                {
                    SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                    Formality = _TransClientUser.FormalityForOutlook;
	             DictionaryProfile = _TransClientUser.DictionaryProfileForOutlook;
                    // DNT has no user default, so it always starts false for a message without
                    // stored properties.
                    DNT = false;
                    TranslateOnlyNewBlock = _TransClientUser.ReviewNewMessageBlock;
                    TranslateSubjectFlag = _TransClientUser.TranslateSubject;
                    AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                }
                else
                {
                    // XmlElement.GetAttribute returns an empty string, not null, for a missing
                    // attribute, so these null checks always pass. A missing boolean attribute
                    // therefore reaches Boolean.Parse and throws, and the catch logs and rethrows
                    // it. A stored General element needs every boolean attribute present.
                    string lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_SOURCELANGUAGE);
                    if (lAttribute != null)
                    {
                        SourceLanguage = lAttribute;
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_FORMALITY);
                    if (lAttribute != null)
                    {
                        // Boolean.Parse accepts the "True" and "False" text that
                        // SaveMessageProperties writes with bool.ToString, in any letter case.
                        Formality = Boolean.Parse(lAttribute);
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_DICTIONARYPROFILE);
                    if (lAttribute != null)
                    {
                        DictionaryProfile = lAttribute;
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_DNT);
                    if (lAttribute != null)
                    {
                        DNT = Boolean.Parse(lAttribute);
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_TRANSLATEONLYNEWBLOCK);
                    if (lAttribute != null)
                    {
                        TranslateOnlyNewBlock = Boolean.Parse(lAttribute);
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_TRANSLATESUBJECTFLAG);
                    if (lAttribute != null)
                    {
                        TranslateSubjectFlag = Boolean.Parse(lAttribute);
                    }

                    lAttribute = _GeneralElement.GetAttribute(CONST_GENERAL_ALLOWALTERNATEFLAG);
                    if (lAttribute != null)
                    {
                        AllowAlternateFlag = Boolean.Parse(lAttribute);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Rebuilds the recipient list from the item's resolved recipients. With pRestoreDefaults,
        /// a stored reply recipient document first replaces the current one, and its languages and
        /// DNT flags are then read as stored settings.
        /// </summary>
        public void LoadRecipients(bool pRestoreDefaults)
        {
            try
            {
                string lTransMailReplyRecipientsProperties = "";
                CMAPI.MAPIProperty lProp;

                //Restore Default Settings
                if (pRestoreDefaults)
                {
                    lTransMailReplyRecipientsProperties = "";
                    // The reply document is decrypted without ReplaceJunkChars. When it is
                    // present, _RecipientDefaultProperties becomes false even if it was true, so
                    // GetTransRecipientData looks recipients up in this document.
                    lProp = _TransOutlookAddin.MAPI.FindProperty(_OutlookMailItem.MAPIOBJECT, "TransMailReplyRecipientsProperties", false);
                    if (lProp != null)
                    {
                        lTransMailReplyRecipientsProperties = (string)lProp.Value;
                        if (lTransMailReplyRecipientsProperties != "")
                        {
                            CTransEncryption lEncryption = new CTransEncryption();
                            lTransMailReplyRecipientsProperties = lEncryption.DecryptBase64(lTransMailReplyRecipientsProperties);
                            _RecipientDefaultProperties = false;

                            _RecipientPropertiesDoc = new XmlDocument();
                            _RecipientPropertiesDoc.LoadXml(lTransMailReplyRecipientsProperties);
                            _RecipientsElement = (XmlElement)_RecipientPropertiesDoc.SelectSingleNode(@"//Recipients");

                            // If the reply document lacks a Recipients element, the method returns
                            // before touching the lists and leaves the previous lists in place.
                            if (_RecipientsElement == null) return;
                        }
                    }
                }


                CTransRecipientProperties lTransRecipientProperties;
                CTransDistListProperties lTransDistListProperties;
                // Fresh lists are created on each call. lRecipientsEmailIdArray and
                // lDistListsEntryIdArray are shared across the whole walk, nested lists included,
                // so the second and later occurrences are marked read-only.
                _RecipientsTargetLanguageArray = new ArrayList();
                _TransRecipients = new ArrayList();
                ArrayList lRecipientsEmailIdArray = new ArrayList();
                ArrayList lDistListsEntryIdArray = new ArrayList();
                int lRecipientDisplayType;
                Microsoft.Office.Interop.Outlook.OlDisplayType lDisplayType;
                string lRecipientEntryId;

                Redemption.AddressEntry lRecipientOrDistList;
                object OlPrivateProperties;
                // MAPI property tag read from each recipient. When the property is present, its
                // value replaces the entry id passed to the data readers.
                Int32 OlProperty = 0x5FF70102;

                // A resolve failure is only logged, and unresolved recipients are still walked
                // below.
                try
                {
                    _OutlookMailItem.Recipients.ResolveAll();
                }
                catch (Exception e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }

                Redemption.SafeRecipients lOutlookRecipients = _OutlookMailItem.Recipients;
                // Reset before the walk, because GetTransRecipientData creates the table lazily
                // and sets this flag for every non-DNT recipient.
                _NoLanguagePairSupportRecipients = null;

                TalnoliaRequired = false;
                foreach (Redemption.SafeRecipient lRecipient in lOutlookRecipients)
                {
                    lRecipientEntryId = lRecipient.EntryID;
                    // A recipient with no entry id is skipped entirely and does not appear in
                    // TransRecipients.
                    if (lRecipientEntryId != null)
                    {
                        lRecipientDisplayType = lRecipient.DisplayType;
                        lDisplayType = (Microsoft.Office.Interop.Outlook.OlDisplayType)lRecipientDisplayType;
                        lRecipientOrDistList = lRecipient.AddressEntry;
                        OlPrivateProperties = lRecipient.get_Fields(OlProperty);
                        if (OlPrivateProperties != null)
                        {
                            lRecipientEntryId = CTransOutlookUtils.HrArrayToString(OlPrivateProperties);
                        }
                        // Only users, distribution lists and private distribution lists are kept;
                        // other display types are dropped. Users are read with local-contact
                        // lookup enabled.
                        if (lDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olUser)
                        {
                            lTransRecipientProperties = GetTransRecipientData(lRecipientOrDistList, lRecipient.Type, true, ref lRecipientsEmailIdArray, lRecipientEntryId);
                            _TransRecipients.Add(lTransRecipientProperties);
                        }
                        else if (lDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olDistList)
                        {
                            // A global distribution list is walked with pPrivateDistList false, so
                            // its members get no language from local contacts. A repeat of the
                            // same list id is marked read-only but is still added.
                            lTransDistListProperties = GetTransDistListData(lRecipientOrDistList, lRecipient.Type, false, ref lRecipientsEmailIdArray, lRecipientEntryId);
                            if (lDistListsEntryIdArray.Contains(lRecipientOrDistList.ID))
                            {
                                lTransDistListProperties.ReadOnly = true;
                            }
                            else
                            {
                                lDistListsEntryIdArray.Add(lRecipientOrDistList.ID);
                            }
                            _TransRecipients.Add(lTransDistListProperties);
                        }
                        else if (lDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olPrivateDistList)
                        {
                            // A private distribution list passes true, so its members can take
                            // their language from a local contact.
                            lTransDistListProperties = GetTransDistListData(lRecipientOrDistList, lRecipient.Type, true, ref lRecipientsEmailIdArray, lRecipientEntryId);
                            if (lDistListsEntryIdArray.Contains(lRecipientOrDistList.ID))
                            {
                                lTransDistListProperties.ReadOnly = true;
                            }
                            else
                            {
                                lDistListsEntryIdArray.Add(lRecipientOrDistList.ID);
                            }
                            _TransRecipients.Add(lTransDistListProperties);
                        }
                    }
                } //foreach
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Classifies the non-DNT recipients against a target list supplied by the caller. It
        /// returns YES when no recipient is unsupported, NONE when some are unsupported and none is
        /// supported, and SOME otherwise. Example: recipients B (in the list) and C (not in it)
        /// against source A give SOME; C alone gives NONE; recipients that read A only give YES.
        /// </summary>
        public ELanguagePairSupport CheckLanguagePairSupport(string pSourceLanguage, string[] pTargetLanguageArray, Hashtable pNoLanguagePairSupport)
        {
            // Both flags start true. CheckLanguagePairSupportForRecipient clears the first on an
            // unsupported recipient and the second on a supported one. Skipped recipients change
            // neither flag.
            bool lCheckLanguagePairSupport = true;
            bool lNoLanguagePairSupportForAllRecipients = true;

            try
            {
                foreach (object o in _TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        if (!lTransRecipientProperties.DNT)
                        {
                            // DNT is checked here only for top-level entries. Inside a list,
                            // CheckLanguagePairSupportForDistList checks each member regardless of
                            // its own DNT.
                            CheckLanguagePairSupportForRecipient(pSourceLanguage, lTransRecipientProperties, pTargetLanguageArray, pNoLanguagePairSupport, ref lCheckLanguagePairSupport, ref lNoLanguagePairSupportForAllRecipients);
                        }
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        if (!lTransDistListProperties.DNT)
                        {
                            CheckLanguagePairSupportForDistList(pSourceLanguage, (CTransDistListProperties)o, 
                                                                pTargetLanguageArray, pNoLanguagePairSupport, 
                                                                ref lCheckLanguagePairSupport, ref lNoLanguagePairSupportForAllRecipients);
                        }
                    }
                }

                if (lCheckLanguagePairSupport)
                {
                    return ELanguagePairSupport.YES;
                }
                else if (lNoLanguagePairSupportForAllRecipients)
                {
                    return ELanguagePairSupport.NONE;
                }
                else
                {
                    return ELanguagePairSupport.SOME;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }
        #region Attachments
        /// <summary>
        /// Builds TransAttachments in attachment order. Each attachment takes its settings from one
        /// source: the stored Attachment node, the item's encrypted data, or a copy of the file
        /// saved to the temp directory and read through Word or as text. The results then feed the
        /// translation-required flag, the total size and the translate-all flag.
        /// </summary>
        public void LoadAttachments()
        {
            CTransTrace.WriteLine(this, "Function entry");
            CTransAttachmentProperties lTransAttachmentProperties;

            string lAttachmentFileName;
            object lOlPrivateAttachmentProperties;
            string lId = "";
            int lOrder;

            bool lIsInEncryptedXml = false;
            string lAttachmentFullPath = "";
            string lAttachmentPath;
            string lAttachmentTransAttachmentMoreInfo;
            ETransAttachmentMoreInfo lTransAttachmentMoreInfo;
            CTransAttachmentProperties lAttachmentPropertiesFromAttachment;

            bool lFoundInMessageXml = false;

            // The size total restarts on each call. _AttachmentTranslationRequired is only ever
            // set here, never cleared.
            _TotalAttachmentSize = 0;
            long lAttachmentSize = 0;

            try
            {
                _TransAttachments = new ArrayList();
                bool lWordInstalled = false;
                bool lWordStarted  = false;
                bool lIsInHtmlFormat = false;
                // Stays 0 until Word availability has been checked. IsWordAppAvailable catches its
                // own errors, so the check runs at most once per call and its result is reused for
                // later attachments.
                int lLoadWordStatus = 0;
                _TranslateAllAttachments = true;
                // Decrypts the item's encrypted data once, up front, into _MessageXMLDoc. It
                // returns false when the data is absent or unreadable.
                bool lIsEncrypted = LoadEncryptedXml();

                foreach (Microsoft.Office.Interop.Outlook.Attachment lAttachment in _OutlookMailItem.Attachments)
                {
                    // The attachment id comes from a MAPI property tag on the attachment. It is
                    // the key shared by the stored Attachment nodes and the RecordKey of encrypted
                    // AttachmentPart nodes.
                    lOlPrivateAttachmentProperties = CTransOutlookUtils.GetMapiProperty(lAttachment.MAPIOBJECT, 0x0FF90102);
                    if (lOlPrivateAttachmentProperties != null)
                    {
                        lId = CTransOutlookUtils.HrArrayToString(lOlPrivateAttachmentProperties);
                    }

                    lTransAttachmentProperties = new CTransAttachmentProperties();

                    lAttachmentFileName = lAttachment.FileName;
                    lOrder = lAttachment.Index;

                    lTransAttachmentProperties.Id = lId;
                    lTransAttachmentProperties.Order = lOrder;
                    lTransAttachmentProperties.FileName = lAttachmentFileName;
                    // Every attachment starts untranslated, in mode 0. Mode 1 is set at the end
                    // only when a target language was found.
                    lTransAttachmentProperties.TranslateMode = 0;
                    lTransAttachmentProperties.Translate = false;
                    lTransAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.NONE;

                    // An unsupported extension skips every lookup and falls to the read-only
                    // branch at the end of this if.
                    if (IsSupportedDocument(lAttachmentFileName))
                    {
                        lTransAttachmentProperties.ReadOnly = false;

                        // The stored XML is searched only when the item had stored properties, and
                        // the encrypted data only when it had none, so at most one of the two
                        // sources applies.
                        if (!_DefaultProperies)
                        {
                            lFoundInMessageXml = FindAttachmentInMessageXml(lId);
                        }

                        if (_DefaultProperies)
                        {
                            if (lIsEncrypted)
                            {
                                lIsInEncryptedXml = IsInEncryptedXml(lId);
                            }
                        }

                        if (lFoundInMessageXml)
                        {
                            // Each boolean attribute goes through bool.Parse, so a stored node
                            // missing one of them throws and the outer catch ends the whole load.
                            // The values round-trip with what AddAttachmentNode writes.
                            lTransAttachmentProperties.SourceLanguage = GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_SOURCELANGUAGE);
                            lTransAttachmentProperties.TargetLanguage = GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_TARGETLANGUAGE);
                            lTransAttachmentProperties.Formality = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_FORMALITY));
                            lTransAttachmentProperties.TSDID = GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_TSDID);
                            lTransAttachmentProperties.AllowAlternateFlag = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_ALLOWALTERNATEFLAG));
                            lTransAttachmentProperties.Size = GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_SIZE);
                            lTransAttachmentProperties.Translate = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_TRANSLATE));
                            lTransAttachmentProperties.ReadOnly = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_READONLY));
                            lTransAttachmentProperties.SourceLanguageSetInWord = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_SOURCELANGUAGESETINWORD));
                            lTransAttachmentProperties.FormalitySetInWord = bool.Parse(GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_FORMALITYSETINWORD));
                            lAttachmentTransAttachmentMoreInfo = GetAttachmentAttributeFromMessageXml(lId, CONST_ATTACHMENT_TRANSATTACHMENTMOREINFO);
                            lTransAttachmentMoreInfo = ETransAttachmentMoreInfo.NONE;
                            // Maps the enum name that AddAttachmentNode wrote back to its value.
                            // Any other text, including NONE, gives NONE.
                            if (lAttachmentTransAttachmentMoreInfo == "DOCUMENT_FORMAT_NOT_SUPPORTED")
                            {
                                lTransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_FORMAT_NOT_SUPPORTED;
                            }
                            else if (lAttachmentTransAttachmentMoreInfo == "DOCUMENT_ALREADY_TRANSLATED")
                            {
                                lTransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED;
                            }
                            else if (lAttachmentTransAttachmentMoreInfo == "DOCUMENT_PROPERTIES_ALREADY_SET")
                            {
                                lTransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                            }
                            lTransAttachmentProperties.TransAttachmentMoreInfo = lTransAttachmentMoreInfo;
                        }
                        else if (lIsInEncryptedXml)
                        {
                            // GetAttachmentPropertiesFromEncryptedXml returns a filled object or
                            // throws.
                            lAttachmentPropertiesFromAttachment = GetAttachmentPropertiesFromEncryptedXml(lId);
                            if (lAttachmentPropertiesFromAttachment != null)
                            {
                                lTransAttachmentProperties.SourceLanguage = lAttachmentPropertiesFromAttachment.SourceLanguage;
                                lTransAttachmentProperties.TargetLanguage = lAttachmentPropertiesFromAttachment.TargetLanguage;
                                lTransAttachmentProperties.Formality = lAttachmentPropertiesFromAttachment.Formality;
                                lTransAttachmentProperties.TSDID = lAttachmentPropertiesFromAttachment.TSDID;
                                lTransAttachmentProperties.AllowAlternateFlag = lAttachmentPropertiesFromAttachment.AllowAlternateFlag;
                                lTransAttachmentProperties.Size = lAttachmentPropertiesFromAttachment.Size;
                                lTransAttachmentProperties.Translate = lAttachmentPropertiesFromAttachment.Translate;
                                lTransAttachmentProperties.ReadOnly = lAttachmentPropertiesFromAttachment.ReadOnly;
                                lTransAttachmentProperties.TransAttachmentMoreInfo = lAttachmentPropertiesFromAttachment.TransAttachmentMoreInfo;

                                // A Word document that the encrypted data does not already mark as
                                // translated is opened in Word, only to see whether the document
                                // itself says it was translated. The other values from the
                                // encrypted data are kept.
                                if (IsSupportedDocumentWord(lAttachmentFileName) &&
                                    lTransAttachmentProperties.TransAttachmentMoreInfo != ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED)
                                {
                                    if (lLoadWordStatus == 0)
                                    {
                                        try
                                        {
                                            lWordInstalled = IsWordAppAvailable();
                                            lLoadWordStatus = 1;
                                        }
                                        catch (Exception e)
                                        {
                                            CTransEvents.Log(this, EventLogEntryType.Error, e);
                                        }
                                    }

                                    if (lWordInstalled)
                                    {
                                        // Temp copies are named by attachment index plus file
                                        // name, for example "3_report.docx" for index 3, so two
                                        // attachments with the same name do not collide.
                                        // GetAttachmentProperties deletes the copy when it is
                                        // done.
                                        lAttachmentPath = _TransOutlookAddin.TalnoliaDirectoryTemp;
                                        if (!Directory.Exists(lAttachmentPath))
                                        {
                                            Directory.CreateDirectory(lAttachmentPath);
                                        }
                                        lAttachmentFileName = lAttachment.Index.ToString() + "_" + Path.GetFileName(lAttachment.FileName);
                                        lAttachmentFullPath = lAttachmentPath + @"\" + lAttachmentFileName;
                                        lAttachment.SaveAsFile(lAttachmentFullPath);

                                        // Only DOCUMENT_ALREADY_TRANSLATED is taken from the Word
                                        // result here; any other flag it reports is ignored.
                                        lAttachmentPropertiesFromAttachment = GetAttachmentProperties(lAttachmentFullPath);
                                        if (lAttachmentPropertiesFromAttachment != null)
                                        {
                                            if (lAttachmentPropertiesFromAttachment.TransAttachmentMoreInfo == ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED)
                                            {
                                                lTransAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without Word, a Word document cannot be inspected, so it
                                        // is locked and reported as an unsupported format.
                                        lTransAttachmentProperties.ReadOnly = true;
                                        lTransAttachmentProperties.Translate = false;
                                        lTransAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_FORMAT_NOT_SUPPORTED;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // There are no stored or encrypted settings for this attachment, so it
                            // is read from a saved copy.
                            lAttachmentPath = _TransOutlookAddin.TalnoliaDirectoryTemp;
                            if (!Directory.Exists(lAttachmentPath))
                            {
                                Directory.CreateDirectory(lAttachmentPath);
                            }
                            lAttachmentFileName = lAttachment.Index.ToString() + "_" + Path.GetFileName(lAttachment.FileName);
                            lAttachmentFullPath = lAttachmentPath + @"\" + lAttachmentFileName;

                            try
                            {
                                // lWordStarted only records that SaveAsFile succeeded. On failure,
                                // the user's defaults are filled in, the attachment is locked and
                                // the translate-all flag is cleared. TSDID here uses the
                                // attachment dictionary profile rather than the Outlook one.
                                lAttachment.SaveAsFile(lAttachmentFullPath);
                                lWordStarted = true;
                            }
                            catch (Exception e)
                            {
                                CTransEvents.Log(this, EventLogEntryType.Error, e);
                                lTransAttachmentProperties.SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                                lTransAttachmentProperties.TargetLanguage = "";
                                lTransAttachmentProperties.Formality = _TransClientUser.FormalityForOutlook;
                                lTransAttachmentProperties.TSDID = _TransClientUser.DictionaryProfileForAttachment;
                                lTransAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                                lTransAttachmentProperties.Size = "";
                                lTransAttachmentProperties.ReadOnly = true;
                                _TranslateAllAttachments = false;
                                lWordStarted = false;
                            }

                            if (lWordStarted)
                            {
                                if (IsSupportedDocumentWord(lAttachmentFileName))
                                {
                                    if (lLoadWordStatus == 0)
                                    {
                                        try
                                        {
                                            lWordInstalled = IsWordAppAvailable();
                                            lLoadWordStatus = 1;
                                        }
                                        catch (Exception e)
                                        {
                                            CTransEvents.Log(this, EventLogEntryType.Error, e);
                                        }
                                    }

                                    if (lWordInstalled)
                                    {
                                        // On the Word path, all settings come from the document's
                                        // own variables and statistics. Translate is not copied,
                                        // so it stays false.
                                        lAttachmentPropertiesFromAttachment = GetAttachmentProperties(lAttachmentFullPath);
                                        if (lAttachmentPropertiesFromAttachment != null)
                                        {
                                            lTransAttachmentProperties.TransAttachmentMoreInfo = lAttachmentPropertiesFromAttachment.TransAttachmentMoreInfo;                                            
                                            lTransAttachmentProperties.SourceLanguage = lAttachmentPropertiesFromAttachment.SourceLanguage;
                                            lTransAttachmentProperties.TargetLanguage = lAttachmentPropertiesFromAttachment.TargetLanguage;
                                            lTransAttachmentProperties.Formality = lAttachmentPropertiesFromAttachment.Formality;
                                            lTransAttachmentProperties.TSDID = lAttachmentPropertiesFromAttachment.TSDID;
                                            lTransAttachmentProperties.AllowAlternateFlag = lAttachmentPropertiesFromAttachment.AllowAlternateFlag;
                                            lTransAttachmentProperties.Size = lAttachmentPropertiesFromAttachment.Size;
                                            lTransAttachmentProperties.ReadOnly = lAttachmentPropertiesFromAttachment.ReadOnly;
                                            lTransAttachmentProperties.SourceLanguageSetInWord = lAttachmentPropertiesFromAttachment.SourceLanguageSetInWord;
                                            lTransAttachmentProperties.FormalitySetInWord = lAttachmentPropertiesFromAttachment.FormalitySetInWord;
                                        }
                                        else
                                        {
                                            lTransAttachmentProperties.SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                                            lTransAttachmentProperties.TargetLanguage = "";
                                            lTransAttachmentProperties.Formality = _TransClientUser.FormalityForOutlook;
                                            // A null or empty Outlook dictionary profile falls
                                            // back to the localized resource string for the
                                            // standard profile.
                                            if (_TransClientUser.DictionaryProfileForOutlook == null ||
                                                _TransClientUser.DictionaryProfileForOutlook == "")
                                            {
                                                lTransAttachmentProperties.TSDID = CTransOutlookUtils.GetResourceString("STR_STANDARD");
                                            }
                                            else
                                            {
                                                lTransAttachmentProperties.TSDID = _TransClientUser.DictionaryProfileForOutlook;
                                            }
                                            lTransAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                                            lTransAttachmentProperties.Size = "";
                                            lTransAttachmentProperties.ReadOnly = false;
                                        }
                                    }
                                    else
                                    {
                                        lTransAttachmentProperties.ReadOnly = true;
                                        lTransAttachmentProperties.Translate = false;
                                        lTransAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_FORMAT_NOT_SUPPORTED;
                                    }
                                } //IsSupportedDocumentWord
                                else
                                {
                                    // The file is supported but is not a Word format. Defaults
                                    // come from the user's settings, and the size is a word count
                                    // of the text, or of the body text for HTML.
                                    lTransAttachmentProperties.SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                                    lTransAttachmentProperties.TargetLanguage = "";
                                    lTransAttachmentProperties.Formality = _TransClientUser.FormalityForOutlook;
                                    if (_TransClientUser.DictionaryProfileForOutlook == null ||
                                        _TransClientUser.DictionaryProfileForOutlook == "")
                                    {
                                        lTransAttachmentProperties.TSDID = CTransOutlookUtils.GetResourceString("STR_STANDARD");
                                    }
                                    else
                                    {
                                        lTransAttachmentProperties.TSDID = _TransClientUser.DictionaryProfileForOutlook;
                                    }
                                    lTransAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;

                                    lTransAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                                    lIsInHtmlFormat = IsSupportedDocumentHTML(lAttachmentFileName);
                                    // GetCustomAttachmentWordCount returns 0 on any read failure,
                                    // which gives a size of "0".
                                    lTransAttachmentProperties.Size = GetCustomAttachmentWordCount(lAttachmentFullPath, lIsInHtmlFormat).ToString();
                                    lTransAttachmentProperties.ReadOnly = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        lTransAttachmentProperties.ReadOnly = true;
                        lTransAttachmentProperties.Translate = false;
                        lTransAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_FORMAT_NOT_SUPPORTED;
                    }

                    // A known target language switches the attachment to mode 1. Example: target
                    // "" leaves mode 0, and any non-empty target gives mode 1.
                    if (lTransAttachmentProperties.TargetLanguage != null &&
                        lTransAttachmentProperties.TargetLanguage != "")
                    {
                        lTransAttachmentProperties.TranslateMode = 1;
                    }

                    // Mode 1 with Translate always requires translation. Mode 0 with Translate
                    // also needs a source language that is set and differs from the mail source,
                    // and then only counts if some recipient language is reachable from it.
                    // Example: mail source A, attachment source B and a recipient target C that is
                    // listed for B give true.
                    if (lTransAttachmentProperties.TranslateMode == 1 &&
                        lTransAttachmentProperties.Translate)
                    {
                        _AttachmentTranslationRequired = true;
                    }
                    else if (lTransAttachmentProperties.TranslateMode == 0 &&
                             lTransAttachmentProperties.Translate &&
                             lTransAttachmentProperties.SourceLanguage != null &&
                             lTransAttachmentProperties.SourceLanguage != "" &&
                             lTransAttachmentProperties.SourceLanguage != _SourceLanguage)
                    {
                        if (CheckAttachmentTranslationRequiredForRecipients(lTransAttachmentProperties.SourceLanguage))
                        {
                            _AttachmentTranslationRequired = true;
                        }
                    }

                    // Only attachments to be translated count toward the total. Example: sizes
                    // "120", "abc" and "30" on translated attachments give 150; the "abc" parse
                    // failure is logged and counted as 0.
                    if (lTransAttachmentProperties.Translate &&
                        lTransAttachmentProperties.Size != null &&
                        lTransAttachmentProperties.Size != "")
                    {
                        try
                        {
                            lAttachmentSize = Int64.Parse(lTransAttachmentProperties.Size);
                        }
                        catch (Exception e)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, e);
                            lAttachmentSize = 0;
                        }
                        _TotalAttachmentSize += lAttachmentSize;
                    }

                    // Read-only attachments never clear the flag, but one writable attachment left
                    // untranslated does. Example: a locked attachment plus a writable attachment
                    // with Translate false leave the flag false.
                    if (!lTransAttachmentProperties.ReadOnly &&
                        !lTransAttachmentProperties.Translate)
                    {
                        _TranslateAllAttachments = false;
                    }
                    _TransAttachments.Add(lTransAttachmentProperties);
                } //foreach _OutlookMailItem.Attachments
            } //try
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
            CTransTrace.WriteLine(this, "Function exit");

        }

        /// <summary>
        /// Checks the file against the general list of supported extensions.
        /// </summary>
        private bool IsSupportedDocument(string Filename)
        {
            return IsSupportedDocument(Filename, CTransOutlookConstants.ARRAY_DOCUMENT_SUPPORTED);
        }

        /// <summary>
        /// Compares the file's extension case-insensitively against Types. Path.GetExtension
        /// returns the extension with its leading dot. The loop stops at the first null entry, so
        /// each array passed in must end with null. Example: "Report.DOCX" gives ".DOCX", which
        /// equals ".docx" when case is ignored.
        /// </summary>
        private bool IsSupportedDocument(string Filename, String[] Types)
        {
            bool Supported = false;
            string Type = null, Extension = Path.GetExtension(Filename);
            for (int i = 0; (Type = Types[i]) != null; i++)
                if (String.Compare(Extension, Type, true) == 0)
                {
                    Supported = true;
                    break;
                }
            return Supported;
        }

        private bool IsSupportedDocumentWord(string Filename)
        {
            return IsSupportedDocument(Filename, CTransOutlookConstants.ARRAY_DOCUMENT_SUPPORTED_WORD);
        }

        private bool IsSupportedDocumentHTML(string Filename)
        {
            return IsSupportedDocument(Filename, CTransOutlookConstants.ARRAY_DOCUMENT_SUPPORTED_HTML);
        }

        /// <summary>
        /// Writes the seven general options as attributes on the freshly created General element.
        /// Booleans are written as bool.ToString text, which LoadMessageProperties parses back.
        /// </summary>
        private void SaveMessageProperties()
        {
            try
            {
                _GeneralElement.SetAttribute(CONST_GENERAL_SOURCELANGUAGE, _SourceLanguage);
                _GeneralElement.SetAttribute(CONST_GENERAL_FORMALITY, _Formality.ToString());
                _GeneralElement.SetAttribute(CONST_GENERAL_DICTIONARYPROFILE, _DictionaryProfile);
                _GeneralElement.SetAttribute(CONST_GENERAL_DNT, _DNT.ToString());
                _GeneralElement.SetAttribute(CONST_GENERAL_TRANSLATEONLYNEWBLOCK, _TranslateOnlyNewBlock.ToString());
                _GeneralElement.SetAttribute(CONST_GENERAL_TRANSLATESUBJECTFLAG, _TranslateSubjectFlag.ToString());
                _GeneralElement.SetAttribute(CONST_GENERAL_ALLOWALTERNATEFLAG, _AllowAlternateFlag.ToString());
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }


        /// <summary>
        /// Builds one recipient entry and updates shared state: the e-mail id list used to spot
        /// repeats, the target-language list, the non-SMTP flag and the unsupported-pair table. The
        /// first occurrence of an address is writable. Later occurrences, in any list or position,
        /// are read-only and skip every shared-state update.
        /// </summary>
        private CTransRecipientProperties GetTransRecipientData(Redemption.AddressEntry pAddressEntry, int pRecipientType, bool pPrivateContact, ref ArrayList pRecipientsEmailIdArray, string pRecipientEntryId)
        {
            CTransRecipientProperties lTransRecipientProperties;
            string lRecipientEMailId;
            string lRecipientId;
            string lRecipientLanguage = "";
            bool lDNT = false;

            bool lFound = false;
            bool lUseGAL = true;

            string lAddressBookName = "";

            try
            {
                lTransRecipientProperties = new CTransRecipientProperties();
                lRecipientId = pAddressEntry.ID;
                lRecipientEMailId = pAddressEntry.Address;
                // An address with no "@", or one containing "cn=", is replaced by the address that
                // CTransOutlookUtils.GetRecipientEmailAddress derives from the entry. The result
                // is the key for spotting repeats and for stored lookups.
                if (lRecipientEMailId.IndexOf("@") == -1 || lRecipientEMailId.IndexOf("cn=") >= 0)
                {
                    lRecipientEMailId = CTransOutlookUtils.GetRecipientEmailAddress(pAddressEntry);
                }

                // Repeats are judged against pRecipientsEmailIdArray, which is passed by reference
                // through nested lists, so the whole walk shares it.
                if (pRecipientsEmailIdArray.Contains(lRecipientEMailId))
                {
                    lTransRecipientProperties.ReadOnly = true;
                }
                else
                {
                    pRecipientsEmailIdArray.Add(lRecipientEMailId);
                }

                object lPrivateContact = null;
                // A local contact is fetched only when an entry id for it can be derived from the
                // recipient's entry id.
                string lRecipientContactEntryId = CTransOutlookUtils.GetContactEntryID(pRecipientEntryId);
                if (lRecipientContactEntryId != null && lRecipientContactEntryId != "")
                {
                    // The Redemption session is cast to the Outlook NameSpace so the contact item
                    // can be opened by entry id.
                    lPrivateContact = ((Microsoft.Office.Interop.Outlook.NameSpace)pAddressEntry.Session).GetItemFromID(lRecipientContactEntryId, null);
                }
                if (!_RecipientDefaultProperties)
                {
                    lFound = FindRecipientInXml(lRecipientEMailId);
                }

                lTransRecipientProperties.Id = lRecipientId;
                lTransRecipientProperties.Mode = pRecipientType;
                lTransRecipientProperties.RecipientEntryId = pRecipientEntryId;

                // The language comes from the stored node whenever one is found. With no stored
                // recipient document, or no stored node for this address, it comes from the local
                // contact's SourceLanguageLCID named property. That happens only when contact
                // lookup is enabled and the contact exists; otherwise the language stays empty.
                if (_RecipientDefaultProperties || !lFound)
                {
                    if (pPrivateContact && lPrivateContact != null)
                    {
                        Microsoft.Office.Interop.Outlook.ContactItem lContactItem = (Microsoft.Office.Interop.Outlook.ContactItem)lPrivateContact;
                        CMAPI.MAPIProperty lProperty = _TransOutlookAddin.MAPI.FindProperty(lContactItem.MAPIOBJECT, "SourceLanguageLCID", false);
                        if (lProperty != null)
                        {
                            lRecipientLanguage = (string)lProperty.Value;
                        }
                    }
                }
                else
                {
                    lRecipientLanguage = GetRecipientAttribute(lRecipientEMailId, CONST_RECIPIENT_LANGUAGE);
                }

                lTransRecipientProperties.Language = lRecipientLanguage;
                lTransRecipientProperties.DisplayName = pAddressEntry.Name;
                lTransRecipientProperties.EMailId = lRecipientEMailId;
                lTransRecipientProperties.AddressBookName = lAddressBookName;
                // Stored DNT is read only for writable recipients that have a stored node. An
                // empty attribute keeps false, while other non-boolean text makes bool.Parse throw
                // into the catch below.
                if (!lTransRecipientProperties.ReadOnly)
                {
                    if (!_RecipientDefaultProperties && lFound)
                    {
                        string lDNTString = GetRecipientAttribute(lRecipientEMailId, CONST_RECIPIENT_DNT);
                        if (lDNTString != "")
                        {
                            lDNT = bool.Parse(lDNTString);
                        }
                    }
                }

                lTransRecipientProperties.DNT = lDNT;

                // lAddressBookName is still empty at this point, so the address book name is
                // looked up whenever _ReadFromGAL is set.
                if (lAddressBookName == "" && _ReadFromGAL)
                {
                    lTransRecipientProperties.AddressBookName = CTransOutlookUtils.GetAddressBookName(pRecipientEntryId, ref lUseGAL, lTransRecipientProperties.EMailId);
                }

                lTransRecipientProperties.AddressType = pAddressEntry.Type;

                // LocalContact shows whether a contact item was found. It is true even when the
                // contact's language was not used, because contact lookup was disabled or a stored
                // node existed.
                if (lPrivateContact != null)
                    lTransRecipientProperties.LocalContact = true;
                else
                    lTransRecipientProperties.LocalContact = false;

                // The shared-state updates below run only for the first occurrence of an address.
                if (!lTransRecipientProperties.ReadOnly)
                {
                    if (lRecipientEMailId.IndexOf("@") == -1)
                        _NonSMTP = true;

                    // A non-DNT recipient always marks the message as needing processing. A
                    // language that is set and differs from the source is added once to the target
                    // list. An empty or source-equal language instead records that some recipient
                    // reads the source language, which
                    // CheckAttachmentTranslationRequiredForRecipients uses.
                    if (lDNT == false)
                    {
                        if (lRecipientLanguage != "" && lRecipientLanguage != _SourceLanguage)
                        {
                            if (!_RecipientsTargetLanguageArray.Contains(lRecipientLanguage))
                            {
                                _RecipientsTargetLanguageArray.Add(lRecipientLanguage);
                            }
                        }
                        else
                        {
                            _RecipientLanguageAsMailSourceLanguage = true;
                        }
                        TalnoliaRequired = true;
                    }

                    // An unsupported pair clears RecipientsLanguagePairSupport and records the
                    // recipient. Empty and source-equal languages always count as supported.
                    if ((!lDNT) && (!CheckLanguagePairSupport(lRecipientLanguage)))
                    {
                        _RecipientsLanguagePairSupport = false;
                        if (_NoLanguagePairSupportRecipients == null)
                        {
                            _NoLanguagePairSupportRecipients = new Hashtable();
                        }
                        // Keyed by email id, which a recipient that is not ReadOnly holds alone.
                        _NoLanguagePairSupportRecipients.Add(lRecipientEMailId, lTransRecipientProperties);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
            return lTransRecipientProperties;
        }

        /// <summary>
        /// Builds a distribution list entry with an empty language. DNT comes from the stored
        /// DistributionList node with this list id when stored properties exist, and members are
        /// gathered recursively using the same shared e-mail id list.
        /// </summary>
        private CTransDistListProperties GetTransDistListData(Redemption.AddressEntry pAddressEntry, int pRecipientType, bool pPrivateDistList, ref ArrayList pRecipientsEmailIdArray, string pRecipientEntryId)
        {
            CTransDistListProperties lTransDistListProperties;
            string lRecipientId;
            bool lDNT = false;

            bool lUseGAL = true;

            try
            {
                lTransDistListProperties = new CTransDistListProperties();
                lRecipientId = pAddressEntry.ID;
                lTransDistListProperties.Id = lRecipientId;
                lTransDistListProperties.Mode = pRecipientType;
                lTransDistListProperties.Language = "";
                lTransDistListProperties.DisplayName = pAddressEntry.Name;

                if (!_RecipientDefaultProperties)
                {
                    // Save writes a DistributionList node only for root lists, so a nested list
                    // finds no stored node and keeps DNT false here.
                    string lDNTString = GetDistListAttribute(lRecipientId, CONST_DISTRIBUTIONLIST_DNT);
                    if (lDNTString != "")
                    {
                        lDNT = bool.Parse(lDNTString);
                    }
                }

                lTransDistListProperties.DNT = lDNT;

                if (_ReadFromGAL)
                {
                    lTransDistListProperties.AddressBookName = CTransOutlookUtils.GetAddressBookName(pRecipientEntryId, ref lUseGAL, "");
                }

                // pPrivateDistList is passed through unchanged, so members of nested lists inherit
                // the outermost list's contact-lookup setting.
                lTransDistListProperties.TransRecipients = GetDistListRecipients(pAddressEntry, pRecipientType, pPrivateDistList, ref pRecipientsEmailIdArray);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
            return lTransDistListProperties;
        }

        /// <summary>
        /// Walks a list's members; an entry with no Members gives an empty list. Users become
        /// recipient entries, and nested lists recurse through GetTransDistListData, each using its
        /// own ID as the entry id. Other display types are dropped.
        /// </summary>
        private ArrayList GetDistListRecipients(Redemption.AddressEntry pAddressEntry, int pRecipientType, bool pPrivateDistList, ref ArrayList pRecipientsEmailIdArray)
        {
            CTransRecipientProperties lTransRecipientProperties;
            CTransDistListProperties lTransDistListProperties;
            int lDisplayType;
            Microsoft.Office.Interop.Outlook.OlDisplayType lRecipientOLDisplayType;
            ArrayList lTransRecipients = new ArrayList();

            try
            {
                object lObject = pAddressEntry.Members;
                if (lObject == null)
                {
                    return lTransRecipients;
                }
                Redemption.AddressEntries lRecipientsOrDistList = (Redemption.AddressEntries)pAddressEntry.Members;
                foreach (Redemption.AddressEntry lRecip in lRecipientsOrDistList)
                {
                    lDisplayType = lRecip.DisplayType;

                    lRecipientOLDisplayType = (Microsoft.Office.Interop.Outlook.OlDisplayType)lDisplayType;

                    if (lRecipientOLDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olUser)
                    {
                        lTransRecipientProperties = GetTransRecipientData(lRecip, pRecipientType, pPrivateDistList, ref pRecipientsEmailIdArray, lRecip.ID);
                        lTransRecipients.Add(lTransRecipientProperties);
                    }
                    else if (lRecipientOLDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olDistList)
                    {
                        lTransDistListProperties = GetTransDistListData(lRecip, pRecipientType, pPrivateDistList, ref pRecipientsEmailIdArray, lRecip.ID);
                        lTransRecipients.Add(lTransDistListProperties);
                    }
                    else if (lRecipientOLDisplayType == Microsoft.Office.Interop.Outlook.OlDisplayType.olPrivateDistList)
                    {
                        lTransDistListProperties = GetTransDistListData(lRecip, pRecipientType, pPrivateDistList, ref pRecipientsEmailIdArray, lRecip.ID);
                        lTransRecipients.Add(lTransDistListProperties);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }

            return lTransRecipients;
        }

        /// <summary>
        /// Writes the top-level entries in list order. Each distribution list writes its own node,
        /// then its members are flattened directly under Recipients.
        /// </summary>
        private void SaveRecipients()
        {
            try
            {
                foreach (object o in _TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        AddRecipientNode(lTransRecipientProperties);
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        AddDistListNode(lTransDistListProperties, true);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// A read-only repeat writes nothing, so a repeated address produces no second node for
        /// FindRecipientInXml to meet.
        /// </summary>
        private void AddRecipientNode(CTransRecipientProperties pTransRecipientProperties)
        {
            XmlElement lTransRecipient;
            try
            {
                if (pTransRecipientProperties.ReadOnly)
                    return;

                lTransRecipient = _RecipientPropertiesDoc.CreateElement(CONST_RECIPIENTS_RECIPIENT);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_ID, pTransRecipientProperties.Id);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_MODE, pTransRecipientProperties.Mode.ToString());
                lTransRecipient.SetAttribute(CONST_RECIPIENT_LANGUAGE, pTransRecipientProperties.Language);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_DISPLAYNAME, pTransRecipientProperties.DisplayName);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_EMAILID, pTransRecipientProperties.EMailId);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_DNT, pTransRecipientProperties.DNT.ToString());
                lTransRecipient.SetAttribute(CONST_RECIPIENT_ADDRESSBOOKNAME, pTransRecipientProperties.AddressBookName);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_ADDRESSTYPE, pTransRecipientProperties.AddressType);
                lTransRecipient.SetAttribute(CONST_RECIPIENT_LOCALCONTACT, pTransRecipientProperties.LocalContact.ToString());

                _RecipientsElement.AppendChild(lTransRecipient);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// pRootDistList is true only for top-level lists; nested lists write no node of their own.
        /// Every member, nested ones included, takes the root list's DNT, and this also overwrites
        /// the DNT of the member objects in memory. Example: a root list with DNT true containing a
        /// user with DNT false saves that user as DNT True and leaves it true in memory.
        /// </summary>
        private void AddDistListNode(CTransDistListProperties pTransDistListProperties, bool pRootDistList)
        {
            XmlElement lTransDistList;

            try
            {
                if (pRootDistList)
                {
                    lTransDistList = _RecipientPropertiesDoc.CreateElement(CONST_RECIPIENTS_DISTRIBUTIONLIST);
                    lTransDistList.SetAttribute(CONST_DISTRIBUTIONLIST_ID, pTransDistListProperties.Id);                    
                    lTransDistList.SetAttribute(CONST_DISTRIBUTIONLIST_DNT, pTransDistListProperties.DNT.ToString());
                    _RecipientsElement.AppendChild(lTransDistList);
                }

                foreach (object o in pTransDistListProperties.TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        lTransRecipientProperties.DNT = pTransDistListProperties.DNT;
                        AddRecipientNode(lTransRecipientProperties);
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        lTransDistListProperties.DNT = pTransDistListProperties.DNT;
                        AddDistListNode(lTransDistListProperties, false);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Returns true as soon as any writable, non-DNT recipient, at top level or inside any
        /// list, has a set language that differs from SourceLanguage. Errors are logged and return
        /// the result so far.
        /// </summary>
        public bool CheckRecipientTranslationRequired()
        {
            bool lRecipientTranslationRequired = false;

            string lSourceLanguage = SourceLanguage;

            try
            {
                foreach (object o in TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        lRecipientTranslationRequired = CheckRecipientTranslationRequired(lSourceLanguage, lTransRecipientProperties);
                        if (lRecipientTranslationRequired)
                        {
                            return lRecipientTranslationRequired;
                        }
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        lRecipientTranslationRequired = CheckDistListTranslationRequired(lSourceLanguage, lTransDistListProperties);
                        if (lRecipientTranslationRequired)
                        {
                            return lRecipientTranslationRequired;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lRecipientTranslationRequired;
        }

        /// <summary>
        /// Read-only, DNT and empty-language recipients never need translation. A plain string
        /// comparison with the source decides the rest.
        /// </summary>
        private bool CheckRecipientTranslationRequired(string pSourceLanguage, CTransRecipientProperties pTransRecipientProperties)
        {
            try
            {
                if (pTransRecipientProperties.ReadOnly)
                {
                    return false;
                }

                if (pTransRecipientProperties.DNT)
                {
                    return false;
                }

                if (pTransRecipientProperties.Language == null || pTransRecipientProperties.Language == "")
                {
                    return false;
                }

                if (pSourceLanguage != pTransRecipientProperties.Language)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return false;
        }

        /// <summary>
        /// Walks members depth-first and stops at the first one that needs translation. The list's
        /// own DNT is not consulted here, only each member's.
        /// </summary>
        private bool CheckDistListTranslationRequired(string pSourceLanguage, CTransDistListProperties pTransDistListProperties)
        {
            bool lRecipientTranslationRequired = false;

            try
            {
                foreach (object o in pTransDistListProperties.TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        lRecipientTranslationRequired = CheckRecipientTranslationRequired(pSourceLanguage, lTransRecipientProperties);
                        if (lRecipientTranslationRequired)
                        {
                            return lRecipientTranslationRequired;
                        }
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        lRecipientTranslationRequired = CheckDistListTranslationRequired(pSourceLanguage, (CTransDistListProperties)o);
                        if (lRecipientTranslationRequired)
                        {
                            return lRecipientTranslationRequired;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lRecipientTranslationRequired;
        }

        /// <summary>
        /// Returns true when a recipient language can be reached from the message source. Empty and
        /// source-equal languages pass at once. Otherwise both languages are localised and the
        /// recipient's localised name is searched for in the source's target list. Any exception is
        /// logged and counts as unsupported.
        /// </summary>
        private bool CheckLanguagePairSupport(string pRecipientLanguage)
        {
            // A new language-pair helper is built on each call for the user's localisation
            // language.
            CTransLanguagePair lLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);

            try
            {
                string lLocalisedRecipientLanguage = pRecipientLanguage;
                string lDisplayLanguage;
                string[] lTargetLanguageArray;

                if (lLocalisedRecipientLanguage == null || lLocalisedRecipientLanguage == "")
                {
                    return true;
                }

                if (lLocalisedRecipientLanguage == SourceLanguage)
                {
                    return true;
                }

                lLocalisedRecipientLanguage = lLanguagePair.GetLocalisedLanguage(lLocalisedRecipientLanguage);
                lDisplayLanguage = lLanguagePair.GetLocalisedLanguage(SourceLanguage);

                // The target list is fetched for the localised source name and compared with the
                // localised recipient name, so both sides go through GetLocalisedLanguage.
                lTargetLanguageArray = lLanguagePair.GetTargetLanguageArray(lDisplayLanguage);
                foreach (string s in lTargetLanguageArray)
                {
                    if (s == lLocalisedRecipientLanguage)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            finally
            {
                lLanguagePair = null;
            }

            return false;
        }

        /// <summary>
        /// Clears pNoLanguagePairSupportForAllRecipients for a supported recipient. For an
        /// unsupported one, it records the recipient by display name and clears
        /// pCheckLanguagePairSupport. An empty language is replaced by the field _SourceLanguage
        /// before it is compared with the pSourceLanguage argument.
        /// </summary>
        private void CheckLanguagePairSupportForRecipient(string pSourceLanguage, CTransRecipientProperties pTransRecipientProperties, string[] pTargetLanguageArray, Hashtable pNoLanguagePairSupport, ref bool pCheckLanguagePairSupport, ref bool pNoLanguagePairSupportForAllRecipients)
        {
            CTransLanguagePair lLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);

            try
            {
                if (pTransRecipientProperties.ReadOnly)
                {
                    return;
                }

                string lRecipientLanguage = pTransRecipientProperties.Language;

                if (lRecipientLanguage == null || lRecipientLanguage == "")
                {
                    lRecipientLanguage = _SourceLanguage;
                }

                if (lRecipientLanguage == pSourceLanguage)
                {
                    return;
                }

                // Only the recipient side is localised here, so pTargetLanguageArray must already
                // hold localised names.
                lRecipientLanguage = lLanguagePair.GetLocalisedLanguage(lRecipientLanguage);

                foreach (string s in pTargetLanguageArray)
                {
                    if (s == lRecipientLanguage)
                    {
                        pNoLanguagePairSupportForAllRecipients = false;
                        return;
                    }
                }

                // Entries here are keyed by display name, unlike the table that
                // GetTransRecipientData fills, which is keyed by e-mail id.
                pNoLanguagePairSupport.Add(pTransRecipientProperties.DisplayName, pTransRecipientProperties);
                pCheckLanguagePairSupport = false;
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            finally
            {
                lLanguagePair = null;
            }
        }

        /// <summary>
        /// Recurses through members and nested lists with the same flags and table, so a list's
        /// members count exactly like top-level recipients.
        /// </summary>
        private void CheckLanguagePairSupportForDistList(string pSourceLanguage, CTransDistListProperties pTransDistListProperties, string[] pTargetLanguageArray, Hashtable pNoLanguagePairSupport, ref bool pCheckLanguagePairSupport, ref bool pNoLanguagePairSupportForAllRecipients)
        {
            try
            {
                foreach (object o in pTransDistListProperties.TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        CheckLanguagePairSupportForRecipient(pSourceLanguage, lTransRecipientProperties, 
                            pTargetLanguageArray, pNoLanguagePairSupport, 
                            ref pCheckLanguagePairSupport, ref pNoLanguagePairSupportForAllRecipients);
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperites = (CTransDistListProperties)o;
                        CheckLanguagePairSupportForDistList(pSourceLanguage, (CTransDistListProperties)o, 
                            pTargetLanguageArray, pNoLanguagePairSupport, 
                            ref pCheckLanguagePairSupport, ref pNoLanguagePairSupportForAllRecipients);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Rebuilds the target-language list from the recipients' current languages and DNT flags,
        /// for use after they have been edited. The list must already exist, so LoadRecipients has
        /// to have run; Clear sits outside the try.
        /// </summary>
        public void UpdateTargetLanguageAfterLanguagePairSupport()
        {
            _RecipientsTargetLanguageArray.Clear();

            try
            {
                foreach (object o in TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        if (!lTransRecipientProperties.ReadOnly && !lTransRecipientProperties.DNT)
                        {
                            string lRecipientLanguage = lTransRecipientProperties.Language;
                            if (lRecipientLanguage != null && lRecipientLanguage != "" &&
                                lRecipientLanguage != _SourceLanguage &&
                                !_RecipientsTargetLanguageArray.Contains(lRecipientLanguage))
                            {
                                _RecipientsTargetLanguageArray.Add(lRecipientLanguage);
                            }
                        }
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        // A DNT list is skipped together with all its members, matching how Save
                        // gives members their list's DNT.
                        if (!lTransDistListProperties.DNT)
                        {
                            UpdateTargetLanguageAfterLanguagePairSupportForDistList(lTransDistListProperties);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
        }

        private void UpdateTargetLanguageAfterLanguagePairSupportForDistList(CTransDistListProperties pTransDistListProperties)
        {
            try
            {
                foreach (object o in pTransDistListProperties.TransRecipients)
                {
                    if (o is CTransRecipientProperties)
                    {
                        CTransRecipientProperties lTransRecipientProperties = (CTransRecipientProperties)o;
                        if (!lTransRecipientProperties.ReadOnly && !lTransRecipientProperties.DNT)
                        {
                            string lRecipientLanguage = lTransRecipientProperties.Language;
                            if (lRecipientLanguage != null && lRecipientLanguage != "" &&
                                lRecipientLanguage != _SourceLanguage && !_RecipientsTargetLanguageArray.Contains(lRecipientLanguage))
                            {
                                _RecipientsTargetLanguageArray.Add(lRecipientLanguage);
                            }
                        }
                    }
                    else if (o is CTransDistListProperties)
                    {
                        CTransDistListProperties lTransDistListProperties = (CTransDistListProperties)o;
                        if (!lTransDistListProperties.DNT)
                        {
                            UpdateTargetLanguageAfterLanguagePairSupportForDistList(lTransDistListProperties);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Probes for Word by starting an instance and quitting it without saving. Any failure,
        /// including a missing installation, is logged and reported as false.
        /// </summary>
        private bool IsWordAppAvailable()
        {
            Microsoft.Office.Interop.Word.ApplicationClass lWord = null;

            try
            {
                lWord = new Microsoft.Office.Interop.Word.ApplicationClass();

                if (lWord != null)
                {
                    object lMissing = System.Type.Missing;
                    object wdDoNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
                    lWord.Quit(ref wdDoNotSaveChanges, ref lMissing, ref lMissing); 
                }
            } 
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts the words in a saved copy. File.OpenText decodes the whole file as UTF-8 text,
        /// and for HTML the text is reduced to its body text first. Any failure gives 0.
        /// </summary>
        private long GetCustomAttachmentWordCount(string pFilePath, bool pIsHtmDoc)
        {
            try
            {
                string lString = "";
                using (StreamReader lStreamReader = File.OpenText(pFilePath))
                {
                    lString = lStreamReader.ReadToEnd();
                }

                if (pIsHtmDoc)
                {
                    CTransHTMLParser lTransHTMLParser = new CTransHTMLParser(lString);
                    lString = lTransHTMLParser.BodyText;
                }
                return CTransOutlookUtils.GetNumberOfWords(lString);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                return 0;
            }
        }

        /// <summary>
        /// Returns true when the attachment's source language can be translated into a language
        /// that some recipient reads. The mail source language counts as a recipient language only
        /// when some recipient reads it; after that, each distinct target language is tried.
        /// Example: attachment source B, a recipient reading mail source A, and A listed among B's
        /// targets give true.
        /// </summary>
        private bool CheckAttachmentTranslationRequiredForRecipients(string pAttachmentSourceLanguage)
        {
            CTransLanguagePair lLanguagePair = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId);

            try
            {
                string[] lTargetLanguageArray = lLanguagePair.GetTargetLanguageArray(pAttachmentSourceLanguage);
                string lDisplayLanguage;
                string lLocalisedRecipient;

                if (_RecipientLanguageAsMailSourceLanguage)
                {
                    lDisplayLanguage = lLanguagePair.GetLocalisedLanguage(_SourceLanguage);
                    foreach (string s in lTargetLanguageArray)
                    {
                        if (s == lDisplayLanguage)
                        {
                            return true;
                        }
                    }
                }

                foreach (Object o in RecipientsTargetLanguageArray)
                {

                    lLocalisedRecipient = lLanguagePair.GetLocalisedLanguage(o.ToString());
                    foreach (string s in lTargetLanguageArray)
                    {
                        if (s == lLocalisedRecipient)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            finally
            {
                lLanguagePair = null;
            }

            return false;
        }

        /// <summary>
        /// Reads the item's EncryptedData text, decrypts it and replaces junk characters, then
        /// loads the result into _MessageXMLDoc. It returns false when the text is absent, decrypts
        /// to empty or fails to parse; failures are logged, not thrown.
        /// </summary>
        private bool LoadEncryptedXml()
        {
            CTransTrace.WriteLine(this, "Function entry");

            bool lXmlLoaded = false;
            try
            {
                string lEncryptedProperties = _OutlookMailItem.EncryptedData;
                if (lEncryptedProperties != null && lEncryptedProperties != "")
                {
                    CTransEncryption lEncryption = new CTransEncryption();
                    string lMailProperties = lEncryption.DecryptBase64(lEncryptedProperties); 
                    lMailProperties = CTransOutlookUtils.ReplaceJunkChars(lMailProperties);
                    if (lMailProperties != "")
                    {
                        // The document is replaced only when the decrypted text is non-empty.
                        _MessageXMLDoc = new XmlDocument();
                        _MessageXMLDoc.LoadXml(lMailProperties);
                        lXmlLoaded = true;
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
			
			CTransTrace.WriteLine(this,"Function exit");
            return lXmlLoaded;
        }

        /// <summary>
        /// Returns true when the decrypted data holds an AttachmentPart whose RecordKey equals the
        /// attachment id, and false when no data was loaded.
        /// </summary>
        private bool IsInEncryptedXml(string pRecordKey)
        {
            try
            {
                if (_MessageXMLDoc == null)
                {
                    return false;
                }

                string lXmlQuery = @"//AttachmentPart[@RecordKey='" + pRecordKey + @"']";
                XmlNode lNode = _MessageXMLDoc.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        /// <summary>
        /// Converts an AttachmentPart into attachment settings. Formality and AllowAlternateFlag
        /// are false only for "0"; any other value, including an empty one, gives true. Translated
        /// "1" makes the part read-only, not to be translated and already translated; any other
        /// value leaves it writable and marked for translation.
        /// </summary>
        private CTransAttachmentProperties GetAttachmentPropertiesFromEncryptedXml(string pRecordKey)
        {
            CTransAttachmentProperties lAttachmentPropertiesFromAttachment;

            try
            {
                lAttachmentPropertiesFromAttachment = new CTransAttachmentProperties();
                lAttachmentPropertiesFromAttachment.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.NONE;

                lAttachmentPropertiesFromAttachment.SourceLanguage = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_SOURCELANGUAGE);
                lAttachmentPropertiesFromAttachment.TargetLanguage = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_TARGETLANGUAGE);
                string lFormality = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_FORMALITY);
                if (lFormality == "0")
                {
                    lAttachmentPropertiesFromAttachment.Formality = false;
                }
                else
                {
                    lAttachmentPropertiesFromAttachment.Formality = true;
                }

                lAttachmentPropertiesFromAttachment.TSDID = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_TSDID);
                string lAllowAlternateFlag = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_ALLOWALTERNATEFLAG);

                if (lAllowAlternateFlag == "0")
                {
                    lAttachmentPropertiesFromAttachment.AllowAlternateFlag = false;
                }
                else
                {
                    lAttachmentPropertiesFromAttachment.AllowAlternateFlag = true;
                }

                lAttachmentPropertiesFromAttachment.Size = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENT_SIZE);

                string lTranslated = GetAttachmentAttributeFromEncryptedXml(pRecordKey, CONST_ATTACHMENTPART_TRANSLATED);
                bool lReadOnly = (lTranslated.Equals("1")) ? true : false;
                lAttachmentPropertiesFromAttachment.Translate = !lReadOnly;
                lAttachmentPropertiesFromAttachment.ReadOnly = lReadOnly;

                if (lReadOnly)
                {
                    lAttachmentPropertiesFromAttachment.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
            return lAttachmentPropertiesFromAttachment;
        }

        /// <summary>
        /// Reads one attribute of the AttachmentPart with this RecordKey. A missing node, a missing
        /// attribute or a failed query all give an empty string.
        /// </summary>
        private string GetAttachmentAttributeFromEncryptedXml(string pRecordKey, string pAttributeName)
        {
            string lAttributeValue = "";

            try
            {
                string lXmlQuery = @"//AttachmentPart[@RecordKey='" + pRecordKey + @"']/@" + pAttributeName;
                XmlNode lNode = _MessageXMLDoc.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lAttributeValue = lNode.Value;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lAttributeValue;
        }


        /// <summary>
        /// Opens a saved attachment copy in Word to read its translation settings from document
        /// variables, along with its word count. Any setting stored in the document marks it
        /// DOCUMENT_PROPERTIES_ALREADY_SET, and a true Trans_Translated overrides that with
        /// DOCUMENT_ALREADY_TRANSLATED. On failure it returns the user's defaults marked read-only
        /// and clears the translate-all flag. Word is quit and the file deleted in finally, which
        /// also runs after the early return.
        /// </summary>
        private CTransAttachmentProperties GetAttachmentProperties(string pFilePath)
        {
            CTransAttachmentProperties lAttachmentProperties;
            Microsoft.Office.Interop.Word.Document lWordDoc = null;
            object _missing = System.Reflection.Missing.Value;
            // Passed as the third Documents.Open argument, which Word treats as ReadOnly, so the
            // copy opens read-only.
            object lVisible = true;
            // Passed as the second ComputeStatistics argument, so footnotes and endnotes are
            // included in the word count.
            object lReadOnly = true;

            object lWdDoNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            object lFilename = pFilePath;
            Microsoft.Office.Interop.Word.ApplicationClass lWord = null;

            lAttachmentProperties = new CTransAttachmentProperties();

            try
            {
                lWord = new Microsoft.Office.Interop.Word.ApplicationClass();
                lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.NONE;

                lWord.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;

                // Macros are forced off only while the document opens; the previous automation
                // security setting is restored right after.
                Microsoft.Office.Core.MsoAutomationSecurity lWordSecurity = lWord.AutomationSecurity;
                lWord.AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable;


                lWordDoc = lWord.Documents.Open(ref lFilename, ref _missing, ref lVisible, ref _missing, ref _missing,
                    ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, 
                    ref _missing, ref _missing, ref _missing);

                lWord.AutomationSecurity = lWordSecurity;

                lWordDoc.Activate();
                long lNoOfWords = lWordDoc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticWords, ref lReadOnly);

                // The settings come from five document variables, and GetVariableValue gives an
                // empty string for an absent one.
                string lSourceLanguage = GetVariableValue(lWordDoc, "SourceLanguageForWord");
                string lTargetLanguage = GetVariableValue(lWordDoc, "TargetLanguageForWord");
                string lFormality = GetVariableValue(lWordDoc, "FormalityForWord");
                string lMultiModeTranslationFlag = GetVariableValue(lWordDoc, "MultimodeTranslationForWord");
                string lDictionaryProfile = GetVariableValue(lWordDoc, "DictionaryProfileForWord");

                // With no stored source language, Word's detected language is used when detection
                // ran: the enum name of the content's LanguageID is looked up as a resource
                // string. An empty result falls back to the user's Outlook source language, and
                // this path does not set SourceLanguageSetInWord.
                if (lSourceLanguage == "")
                {
                    try
                    {
                        if (lWordDoc.LanguageDetected)
                        {
                            lSourceLanguage = lWordDoc.Content.LanguageID.ToString();

                            if (lSourceLanguage != null && lSourceLanguage != "")
                            {
                                lSourceLanguage = CTransOutlookUtils.GetResourceString(lSourceLanguage);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                    }
                    if (lSourceLanguage == null || lSourceLanguage == "")
                    {
                        lAttachmentProperties.SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                    }
                    else
                    {
                        lAttachmentProperties.SourceLanguage = lSourceLanguage;
                    }
                }
                else
                {
                    lAttachmentProperties.SourceLanguage = lSourceLanguage;
                    lAttachmentProperties.SourceLanguageSetInWord = true;
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                }

                if (lTargetLanguage == "")
                {
                    lAttachmentProperties.TargetLanguage = "";
                }
                else
                {
                    lAttachmentProperties.TargetLanguage = lTargetLanguage;
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                }

                if (lFormality == "")
                {
                    lAttachmentProperties.Formality = _TransClientUser.FormalityForOutlook;
                }
                else
                {
                    // "true" in any letter case gives true; every other non-empty text gives
                    // false.
                    lAttachmentProperties.Formality = (lFormality.ToLower().Equals("true")) ? true : false;
                    lAttachmentProperties.FormalitySetInWord = true;
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                }

                if (lDictionaryProfile == "")
                {
                    if (_TransClientUser.DictionaryProfileForOutlook == null ||
                        _TransClientUser.DictionaryProfileForOutlook == "")
                    {
                        lAttachmentProperties.TSDID = CTransOutlookUtils.GetResourceString("STR_STANDARD");
                    }
                    else
                    {
                        lAttachmentProperties.TSDID = _TransClientUser.DictionaryProfileForOutlook;
                    }
                }
                else
                {
                    lAttachmentProperties.TSDID = lDictionaryProfile;
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                }

                
                if (lMultiModeTranslationFlag == "")
                {
                    lAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                }
                else
                {
                    lAttachmentProperties.AllowAlternateFlag = (lMultiModeTranslationFlag.ToLower().Equals("true")) ? true : false;
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_PROPERTIES_ALREADY_SET;
                }

                // A word count of zero is stored as an empty size, which LoadAttachments leaves
                // out of the total.
                if (lNoOfWords != 0)
                {
                    lAttachmentProperties.Size = lNoOfWords.ToString();
                }
                else
                {
                    lAttachmentProperties.Size = "";
                }

                // This document variable marks a translated document. An empty value leaves the
                // attachment writable, while text that bool.Parse rejects throws into the catch,
                // and the attachment gets the read-only defaults.
                string lVariable = "Trans_Translated";
                string lTranslated = GetVariableValue(lWordDoc, lVariable);
                bool lReadOnly2 = false;
                if (lTranslated != null && lTranslated != "")
                {
                    lReadOnly2 = bool.Parse(lTranslated);
                }
                lAttachmentProperties.ReadOnly = lReadOnly2;

                if (lReadOnly2)
                {
                    lAttachmentProperties.TransAttachmentMoreInfo = ETransAttachmentMoreInfo.DOCUMENT_ALREADY_TRANSLATED;

                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                // The failure defaults use the attachment dictionary profile, not the Outlook one,
                // and lock the attachment.
                lAttachmentProperties.SourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                lAttachmentProperties.TargetLanguage = "";
                lAttachmentProperties.Formality = _TransClientUser.FormalityForOutlook;
                lAttachmentProperties.TSDID = _TransClientUser.DictionaryProfileForAttachment;
                lAttachmentProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                lAttachmentProperties.Size = "";
                lAttachmentProperties.ReadOnly = true;
                _TranslateAllAttachments = false;
                return lAttachmentProperties;
            }
            finally
            {
                // Cleanup runs only when Word started. Word is set to show alerts again, quit
                // without saving and released. The temp copy is deleted whether quitting succeeded
                // or not.
                if (lWord != null)
                {
                    try
                    {
                        lWord.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsAll;
                        try
                        {
                            lWord.Quit(ref lWdDoNotSaveChanges, ref _missing, ref _missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lWord);
                            lWord = null;
                        }
                        catch (Exception e)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, e);
                        }
                        System.IO.File.Delete(pFilePath);
                    }

                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                        System.IO.File.Delete(pFilePath);
                    }
                }
            }
            return lAttachmentProperties;
        }

        /// <summary>
        /// Counts words in a saved copy through Word, and uses the text-based count if Word fails.
        /// This relies on the catch reading the file before finally deletes it.
        /// </summary>
        private string GetAttachmentWordCount(string pFilePath, string pFileExtension)
        {
            Microsoft.Office.Interop.Word.Document lWordDoc = null ;
            object _missing = System.Reflection.Missing.Value;
            object lVisible = true;
            object lFilename = pFilePath;
            long lNoOfWords = 0;
            object lReadOnly = true;

            object lWdDoNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
            Microsoft.Office.Interop.Word.ApplicationClass lWord = null;
            
            try
            {    
                lWord = new Microsoft.Office.Interop.Word.ApplicationClass();
                lWord.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;

                lWordDoc = lWord.Documents.Open(ref lFilename, ref _missing, ref lVisible, ref _missing, ref _missing,
                    ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
                    ref _missing, ref _missing, ref _missing);
 
                lWordDoc.Activate();
                lNoOfWords = lWordDoc.ComputeStatistics(Microsoft.Office.Interop.Word.WdStatistic.wdStatisticWords, ref lReadOnly);

                return lNoOfWords.ToString();
            }
            catch (Exception e)
            {
                // IsSupportedDocumentHTML is given the full path, which still ends in the file's
                // extension.
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                bool lIsInHtmlFormat = IsSupportedDocumentHTML(pFilePath);
                return GetCustomAttachmentWordCount(pFilePath, lIsInHtmlFormat).ToString();
            }
            finally
            {
                if (lWord != null)
                {
                    try
                    {
                        lWord.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsAll;
                        try
                        {
                            lWord.Quit(ref lWdDoNotSaveChanges, ref _missing, ref _missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(lWord);
                            lWord = null;
                        }
                        catch (Exception e)
                        {
                            CTransEvents.Log(this, EventLogEntryType.Error, e);
                        }

                        System.IO.File.Delete(pFilePath);
                    }
                    catch (Exception e)
                    {
                        CTransEvents.Log(this, EventLogEntryType.Error, e);
                        System.IO.File.Delete(pFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the named variable's value. It gives an empty string when the variable is absent
        /// or when the COM call fails with the one error code checked below, and null after any
        /// other failure, which is logged.
        /// </summary>
        private string GetVariableValue(Microsoft.Office.Interop.Word.Document Document, string Variable)
        {
            string Value = null;
            try
            {
                Microsoft.Office.Interop.Word.Variable lVariable = GetVariable(Document, Variable);

                if (lVariable == null)
                    Value = "";
                else
                    Value = lVariable.Value;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Only this one COM error code is treated as an absent variable; any other code is
                // logged.
                if (e.ErrorCode == -2146822463)
                {
                    Value = "";
                }
                else
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            return Value;
        }

        /// <summary>
        /// Writes one Attachment node per attachment, and does nothing when attachments were never
        /// loaded.
        /// </summary>
        private void SaveAttachments()
        {
            try
            {
                if (_TransAttachments == null) return;
                foreach (object o in _TransAttachments)
                {
                    if (o is CTransAttachmentProperties)
                    {
                        CTransAttachmentProperties lTransAttachmentProperties = (CTransAttachmentProperties)o;
                        AddAttachmentNode(lTransAttachmentProperties);
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }
        }

        private void AddAttachmentNode(CTransAttachmentProperties pTransAttachmentProperties)
        {
            XmlElement lAttachment;
            try
            {
                // Read-only attachments with an unsupported format are not stored. Read-only
                // attachments that are already translated are still stored, so their state
                // survives a reload.
                if (pTransAttachmentProperties.ReadOnly &&
                    pTransAttachmentProperties.TransAttachmentMoreInfo == ETransAttachmentMoreInfo.DOCUMENT_FORMAT_NOT_SUPPORTED)
                    return;

                lAttachment = _MessagePropertiesDoc.CreateElement(CONST_ATTACHMENTS_ATTACHMENT);
                lAttachment.SetAttribute(CONST_ATTACHMENT_ID, pTransAttachmentProperties.Id);
                lAttachment.SetAttribute(CONST_ATTACHMENT_FILENAME, pTransAttachmentProperties.FileName);
                lAttachment.SetAttribute(CONST_ATTACHMENT_TRANSLATEMODE, pTransAttachmentProperties.TranslateMode.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_SOURCELANGUAGE, pTransAttachmentProperties.SourceLanguage);
                lAttachment.SetAttribute(CONST_ATTACHMENT_TARGETLANGUAGE, pTransAttachmentProperties.TargetLanguage);
                lAttachment.SetAttribute(CONST_ATTACHMENT_FORMALITY, pTransAttachmentProperties.Formality.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_TSDID, pTransAttachmentProperties.TSDID);
                lAttachment.SetAttribute(CONST_ATTACHMENT_ALLOWALTERNATEFLAG, pTransAttachmentProperties.AllowAlternateFlag.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_SIZE, pTransAttachmentProperties.Size);
                lAttachment.SetAttribute(CONST_ATTACHMENT_TRANSLATE, pTransAttachmentProperties.Translate.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_READONLY, pTransAttachmentProperties.ReadOnly.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_SOURCELANGUAGESETINWORD, pTransAttachmentProperties.SourceLanguageSetInWord.ToString());
                lAttachment.SetAttribute(CONST_ATTACHMENT_FORMALITYSETINWORD, pTransAttachmentProperties.FormalitySetInWord.ToString());
                // The enum name is written, and the loader maps it back for its three named
                // values.
                lAttachment.SetAttribute(CONST_ATTACHMENT_TRANSATTACHMENTMOREINFO, pTransAttachmentProperties.TransAttachmentMoreInfo.ToString());

                _AttachmentsElement.AppendChild(lAttachment);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }

        }

        /// <summary>
        /// Reads one attribute of the Recipient node with this e-mail id. The leading // searches
        /// the whole recipient document, not only _RecipientsElement. A missing node or attribute
        /// gives an empty string.
        /// </summary>
        private string GetRecipientAttribute(string pEMailId, string pAttributeName)
        {
            string lAttributeValue = "";

            try
            {
                string lXmlQuery = @"//Recipient[@EMailId='" + pEMailId + @"']/@" + pAttributeName;
                XmlNode lNode = _RecipientsElement.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lAttributeValue = lNode.Value;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lAttributeValue;
        }

        /// <summary>
        /// Same lookup for a DistributionList node by Id. Nested lists have no node, so they get an
        /// empty string.
        /// </summary>
        private string GetDistListAttribute(string pEntryId, string pAttributeName)
        {
            string lAttributeValue = "";

            try
            {
                string lXmlQuery = @"//DistributionList[@Id='" + pEntryId + @"']/@" + pAttributeName;
                XmlNode lNode = _RecipientsElement.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lAttributeValue = lNode.Value;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lAttributeValue;
        }

        /// <summary>
        /// Returns true when the recipient document holds a Recipient node for this address. A
        /// failed query is logged and gives false.
        /// </summary>
        private bool FindRecipientInXml(string pEMailId)
        {
            bool lIsRecipientFound = false;

            try
            {
                string lXmlQuery = @"//Recipient[@EMailId='" + pEMailId + @"']";
                XmlNode lNode = _RecipientsElement.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lIsRecipientFound = true;
                }

            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            return lIsRecipientFound;
        }

        /// <summary>
        /// Returns true when the message document holds an Attachment node with this id, which
        /// LoadAttachments then reads attribute by attribute.
        /// </summary>
        private bool FindAttachmentInMessageXml(string pAttachmentId)
        {
            bool lIsAttachmentFound = false;
            try
            {
                string lXmlQuery = @"//Attachment[@Id='" + pAttachmentId + @"']";
                XmlNode lNode = _AttachmentsElement.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lIsAttachmentFound = true;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lIsAttachmentFound;
        }

        /// <summary>
        /// Reads one attribute of the stored Attachment node. A missing attribute gives an empty
        /// string, which callers using bool.Parse cannot accept.
        /// </summary>
        private string GetAttachmentAttributeFromMessageXml(string pAttachmentId, string pAttributeName)
        {
            string lAttributeValue = "";

            try
            {
                string lXmlQuery = @"//Attachment[@Id='" + pAttachmentId + @"']/@" + pAttributeName;
                XmlNode lNode = _AttachmentsElement.SelectSingleNode(lXmlQuery);

                if (lNode != null)
                {
                    lAttributeValue = lNode.Value;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }

            return lAttributeValue;
        }

        #endregion
        #endregion 

        #region Private Variables

        /// <summary>
        /// The item whose named MAPI properties, recipients and attachments every load and save
        /// here reads and writes.
        /// </summary>
        private CMailItem _OutlookMailItem;
        private CTransOutlookAddin _TransOutlookAddin;
        private CTransClientUser _TransClientUser;
        /// <summary>
        /// When true, recipient and list entries get an address book name from
        /// CTransOutlookUtils.GetAddressBookName.
        /// </summary>
        private bool _ReadFromGAL;


        //Properties
        private XmlDocument _MessagePropertiesDoc;
        /// <summary>
        /// These three point into the current documents and must be looked up again whenever a
        /// document is reloaded, as Save, Load and the constructor do.
        /// </summary>
        private XmlElement _GeneralElement;
        private XmlElement _RecipientsElement;
        private XmlElement _AttachmentsElement;


        /// <summary>
        /// General options, loaded by LoadMessageProperties and written by SaveMessageProperties.
        /// _SourceLanguage is also the reference that every recipient and attachment language is
        /// compared with.
        /// </summary>
        private string _SourceLanguage;
        private bool _Formality;
        private string _DictionaryProfile;
        private bool _DNT;
        private bool _TranslateOnlyNewBlock;
        private bool _TranslateSubjectFlag;
        private bool _AllowAlternateFlag;

        private ArrayList _TransRecipients;
        private ArrayList _TransAttachments;
        private bool _TalnoliaRequired;
        private bool _NonSMTP;
        private ArrayList _RecipientsTargetLanguageArray;
        private bool _AttachmentTranslationRequired;
        private long _TotalAttachmentSize;

        /// <summary>
        /// Decrypted AttachmentPart data from the item's encrypted data, set only by
        /// LoadEncryptedXml. It keeps its last value when a later load fails.
        /// </summary>
        private XmlDocument _MessageXMLDoc;
        /// <summary>
        /// Recipient settings, stored separately from _MessagePropertiesDoc in their own MAPI
        /// property.
        /// </summary>
        private XmlDocument _RecipientPropertiesDoc;

        private bool _DefaultProperies;
        private bool _RecipientDefaultProperties;

        private bool _RecipientsLanguagePairSupport;
        private Hashtable _NoLanguagePairSupportRecipients;

        private bool _TranslateAllAttachments;
        /// <summary>
        /// Set by GetTransRecipientData when a non-DNT recipient reads the mail source language. No
        /// shown code clears it.
        /// </summary>
        private bool _RecipientLanguageAsMailSourceLanguage;

        #endregion
    }
}
