/*
 * Loads an encrypted XML configuration file, whose path is a registry directory plus Config.xml,
 * decrypts it into a stream and parses it once into an XmlDocument with a single XPathNavigator.
 * String settings are read lazily: each property passes an element name to _GetNodeValue, which
 * runs an XPath query under the CONST_TALNOLIA element on every read. Per-product mail limits are
 * read eagerly: the product-type constructor maps the product to a type code and copies the
 * attributes of the matching product element into fields, which the limit properties then return.
 * Errors are logged through CTransEvents and rethrown.
 */
namespace Talnolia.TransClient.Common
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Xml.XPath;
    using Talnolia.Common;

    /// <summary>
    /// Each instance parses the file once in its constructor and keeps that copy, so edits to the
    /// file after construction are not seen by the instance.
    /// </summary>
    public class CTransConfig
    {
        /// <summary>
        /// Loads the configuration but leaves every per-product limit at its default: the int
        /// limits return 0 and CentralSiteMailID returns null, because _PopulatePrivateVariables is
        /// not called on this path.
        /// </summary>
        public CTransConfig()
        {
            _XmlDoc = new XmlDocument();
            _GlobalStream = new MemoryStream();
            TransConstants = new CTransConstants();

            // The file name has to be resolved before decryption; an exception from any of these
            // steps leaves the constructor, so no instance is created without a parsed document.
            _FileName = _GetFileNameFromRegistry();
            _GlobalStream = CTransEncryption.DecryptAndLoadFileToStream(_FileName);
            // Rewinds the decrypted stream so Load parses from its first byte, whatever position
            // decryption left it at.
            _GlobalStream.Position = 0;
            _XmlDoc.Load(_GlobalStream);
            // The navigator is created once here and reused by every later query, so all reads see
            // this parsed snapshot.
            _Navigator = _XmlDoc.CreateNavigator();
        }

        /// <summary>
        /// Same loading steps as the parameterless constructor, followed by a one-time read of the
        /// per-product limits; those limits then stay fixed for the life of the instance.
        /// </summary>
        public CTransConfig(EProductType pProductType)
        {
            _XmlDoc = new XmlDocument();
            _GlobalStream = new MemoryStream();
            // _ProductType is stored before loading but is consulted only by the checks below.
            _ProductType = pProductType;
            TransConstants = new CTransConstants();

            _FileName = _GetFileNameFromRegistry();
            _GlobalStream = CTransEncryption.DecryptAndLoadFileToStream(_FileName);
            _GlobalStream.Position = 0;
            _XmlDoc.Load(_GlobalStream);
            _Navigator = _XmlDoc.CreateNavigator();

            // Each product type maps to the code matched against the product element's type
            // attribute; a type matching none of the three checks loads no limits, leaving them at
            // 0 and null. The checks are separate ifs, but at most one can hold for a single
            // value.
            if (_ProductType == EProductType.CLIENT_PRO_2007)
            {
                _PopulatePrivateVariables("3");
            }
            if (_ProductType == EProductType.CLIENT_PRO_2005)
            {
                _PopulatePrivateVariables("2");
            }
            if (_ProductType == EProductType.CLIENT_STD)
            {
                _PopulatePrivateVariables("1");
            }
        }

        private XmlDocument _XmlDoc;
        private Stream _GlobalStream;
        private XPathNavigator _Navigator;
        /// <summary>
        /// Reassigned by every query in this class, so it only ever holds the results of the most
        /// recent query.
        /// </summary>
        XPathNodeIterator _Iterator;
        private EProductType _ProductType;
        private string _FileName;
        private CTransConstants TransConstants;

        #region Config File Parameters

        /// <summary>
        /// These strings are element names, not setting values: each string property passes one to
        /// _GetNodeValue, which looks it up as a child of the CONST_TALNOLIA element. Changing a
        /// value here changes which element is read.
        /// </summary>
        private string _TalnoliaHeaderFieldName = "TalnoliaHeaderFieldName";
        private string _MailBodySeperator = "MailBodySeperator";
        private string _FilterPropertyName = "FilterPropertyName";
        /// <summary>
        /// RegisterURL, LicenceNoURL, PurchaseURL and PurchaseProURL read these four elements; the
        /// element names lack the URL suffix that the property names carry.
        /// </summary>
        private string _Register = "Register";
        private string _LicenceNo = "LicenceNo";
        private string _Purchase = "Purchase";
        private string _PurchasePro = "PurchasePro";
        private string _GuidePdfURL = "GuidePdfURL";

        private string _ActivationURL = "ActivationURL";
        private string _GettingStartedURL = "GettingStartedURL";
        private string _AboutTechSupportURL = "AboutTechSupportURL";
        private string _ExchangeUrl = "ExchangeUrl";
        private string _MaximumSizeOfTheDocument = "MaximumSizeOfTheDocument";
        private string _SourceLanguage = "SourceLanguage";
        private string _TargetLanguage = "TargetLanguage";

        private string _Formality = "Formality";
        private string _DictionaryProfile = "DictionaryProfile";

        private string _AllowAlternateTranslation = "AllowAlternateTranslation";
        /// <summary>
        /// The ALI sizes are stored in the file as text and parsed to int by their properties on
        /// every read.
        /// </summary>
        private string _ALIMaxSize = "ALIMaxSize";
        private string _ALIMinSize = "ALIMinSize";
        private string _ALISegSize = "ALISegSize";

        /// <summary>
        /// These limits are filled only by _PopulatePrivateVariables from attributes of the
        /// matching product element, and stay at their defaults when that method is not run or
        /// finds no match.
        /// </summary>
        private int _TempRegisterRequestCount;
        private string _CentralSiteMailID;
        private int _MailBodySizeRestriction;
        private int _TotalNumberOFWordRestriction;
        private int _TotalAttachmentSize;
        private int _TotalAttachmentCount;
        private int _TotalNumberOfTransRecipient;
        private int _MailsPerMonth;
        private int _SizeOfSentMail;
        private int _SizeOfReceivedMail;

        #endregion

        #region Properties

        /// <summary>
        /// Every string property below follows one pattern: query on each read, return "" when the
        /// element is missing, and log and then rethrow on any error. Nothing is cached, so each
        /// read reruns the XPath query.
        /// </summary>
        public string TalnoliaHeaderFieldName
        {
            get
            {
                try
                {
                    return _GetNodeValue(_TalnoliaHeaderFieldName);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string MailBodySeperator
        {
            get
            {
                try
                {
                    return _GetNodeValue(_MailBodySeperator);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string FilterPropertyName
        {
            get
            {
                try
                {
                    return _GetNodeValue(_FilterPropertyName);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Reads the Register element; because the property and element names differ, search the
        /// XML for Register, not RegisterURL.
        /// </summary>
        public string RegisterURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_Register);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string LicenceNoURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_LicenceNo);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string PurchaseURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_Purchase);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string PurchaseProURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_PurchasePro);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string GuidePdfURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_GuidePdfURL);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string ActivationURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_ActivationURL);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string GettingStartedURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_GettingStartedURL);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string AboutTechSupportURL
        {
            get
            {
                try
                {
                    return _GetNodeValue(_AboutTechSupportURL);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Returned as raw text; unlike the ALI sizes it is not parsed, so the caller handles
        /// conversion and the "" returned when the element is absent.
        /// </summary>
        public string MaximumSizeOfTheDocument
        {
            get
            {
                try
                {
                    return _GetNodeValue(_MaximumSizeOfTheDocument);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string SourceLanguage
        {
            get
            {
                try
                {
                    return _GetNodeValue(_SourceLanguage);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string TargetLanguage
        {
            get
            {
                try
                {
                    return _GetNodeValue(_TargetLanguage);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string DictionaryProfile
        {
            get
            {
                try
                {
                    return _GetNodeValue(_DictionaryProfile);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Returned as raw element text with no conversion to bool; callers interpret the stored
        /// value themselves.
        /// </summary>
        public string Formality
        {
            get
            {
                try
                {
                    return _GetNodeValue(_Formality);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public string AllowAlternateTranslation
        {
            get
            {
                try
                {
                    return _GetNodeValue(_AllowAlternateTranslation);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public int ALIMaxSize
        {
            get
            {
                try
                {
                    // A missing ALIMaxSize element makes _GetNodeValue return "", and
                    // Convert.ToInt32("") throws FormatException, so the getter logs and rethrows
                    // instead of returning 0. For example, text "500" gives 500, "abc" throws
                    // FormatException, and "9999999999" throws OverflowException.
                    string maxsize = _GetNodeValue(_ALIMaxSize);
                    return Convert.ToInt32(maxsize);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public int ALIMinSize
        {
            get
            {
                try
                {
                    // Parsed the same way as ALIMaxSize; nothing here relates the two values, so
                    // any ordering between minimum and maximum comes only from the file.
                    string minsize = _GetNodeValue(_ALIMinSize);
                    return Convert.ToInt32(minsize);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        public int ALISegSize
        {
            get
            {
                try
                {
                    // Convert.ToInt32 allows leading and trailing white space, so text such as "
                    // 20 " still parses to 20.
                    string segsize = _GetNodeValue(_ALISegSize);
                    return Convert.ToInt32(segsize);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }
        
        public string ExchangeUrl
        {
            get
            {
                try
                {
                    return _GetNodeValue(_ExchangeUrl);
                }
                catch (Exception Ex)
                {
                    CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// From here on the getters return fields filled at construction without querying the
        /// document; unlike the string properties, they do not log.
        /// </summary>
        public int TempRegisterRequestCount
        {
            get
            {
                try
                {
                    return _TempRegisterRequestCount;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Returns null when no product element was loaded, because this field has no initialiser;
        /// a loaded element that lacks the attribute gives "".
        /// </summary>
        public string CentralSiteMailID
        {
            get
            {
                try
                {
                    return _CentralSiteMailID;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int MailBodySizeRestriction
        {
            get
            {
                try
                {
                    return _MailBodySizeRestriction;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int TotalNumberOFWordRestriction
        {
            get
            {
                try
                {
                    return _TotalNumberOFWordRestriction;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int TotalAttachmentSize
        {
            get
            {
                try
                {
                    return _TotalAttachmentSize;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int TotalNumberOfTransRecipient
        {
            get
            {
                try
                {
                    return _TotalNumberOfTransRecipient;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int MailsPerMonth
        {
            get
            {
                try
                {
                    return _MailsPerMonth;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int TotalAttachmentCount
        {
            get
            {
                try
                {
                    return _TotalAttachmentCount;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int SizeOfSentMail
        {
            get
            {
                try
                {
                    return _SizeOfSentMail;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        public int SizeOfReceivedMail
        {
            get
            {
                try
                {
                    return _SizeOfReceivedMail;
                }
                catch (Exception Ex)
                {
                    throw Ex;
                }
            }
        }

        #endregion

        /// <summary>
        /// Public despite its underscore prefix, and called by both constructors before decryption.
        /// Joins the registry directory and Config.xml with a backslash, so a directory C:\Data
        /// gives C:\Data\Config.xml.
        /// </summary>
        public string _GetFileNameFromRegistry()
        {
            try
            {
                string DirectoryName = CTransRegistry.GetDirectoryNameFromRegistry();
                string FileName = DirectoryName + "\\" + "Config.xml";
                return FileName;
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Returns the text of the first element with this name directly under the root element
        /// named by CONST_TALNOLIA. Returns "" when no such element exists, so callers cannot tell
        /// a missing setting from an empty one.
        /// </summary>
        private string _GetNodeValue(string pNodeName)
        {
            try
            {
                // The "//" step matches the CONST_TALNOLIA element at any depth, and the loop
                // returns on its first pass, so only the first matching child in document order
                // counts. Value joins all descendant text, so nested children come back run
                // together. A name that is not a valid XPath step makes Compile throw
                // XPathException, which is logged and rethrown.
                _Iterator = _Navigator.Select(_Navigator.Compile("//" + TransConstants.CONST_TALNOLIA + "/" + pNodeName));
                while (_Iterator.MoveNext())
                {
                    return _Iterator.Current.Value;
                }
                return "";
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        /// <summary>
        /// Returns the Url attribute of the first UrlString element under CONST_TALNOLIA.
        /// GetAttribute returns "" for an absent attribute, so a missing element and a missing
        /// attribute both give "".
        /// </summary>
        public string GetURL()
        {
            try
            {
                _Iterator = _Navigator.Select(_Navigator.Compile("//" + TransConstants.CONST_TALNOLIA + "/UrlString"));

                while (_Iterator.MoveNext())
                {
                    return _Iterator.Current.GetAttribute("Url", "");
                }
                return "";
            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }

        private void _PopulatePrivateVariables(string pProduct)
        {
            try
            {

                // Selects every product element whose CONST_PRODUCT_TYPE attribute equals the
                // code; for example, code "3" adds the predicate ='3' on that attribute. The code
                // is placed into the expression inside single quotes.
                _Iterator = _Navigator.Select(_Navigator.Compile("//" + TransConstants.CONST_TALNOLIA + "/" + TransConstants.CONST_PRODUCT + 
                "[@" + TransConstants.CONST_PRODUCT_TYPE + "='" + pProduct + "']"));


                // Each matching element overwrites all the fields, so when several elements share
                // a code the last one in document order wins; with no match the loop body never
                // runs and the fields keep their defaults.
                while (_Iterator.MoveNext())
                {
                    // CentralSiteMailID is the only limit kept as text, so a missing attribute
                    // here gives "" instead of an exception.
                    _CentralSiteMailID = _Iterator.Current.GetAttribute(TransConstants.CONST_CENTRALSITE_MAIL_ID, "");
                    // Every numeric attribute has to be present and hold an integer: GetAttribute
                    // returns "" for a missing one, and Convert.ToInt32("") throws
                    // FormatException. A failure partway leaves the earlier fields set, but the
                    // exception is rethrown out of the constructor.
                    _MailBodySizeRestriction = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_MAIL_BODY_SIZE_RESTRICTION, "").ToString());
                    _MailsPerMonth = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_MAILS_PER_MONTH, "").ToString());
                    _TotalAttachmentCount = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_TOTAL_ATTACHMENT_COUNT, "").ToString());
                    _TotalAttachmentSize = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_TOTAL_ATTACHMENT_SIZE, "").ToString());
                    _TotalNumberOfTransRecipient = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_NUMBER_OF_TRANS_RECIPIENT, "").ToString());
                    _TotalNumberOFWordRestriction = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_NUMBER_OF_WORD_RESTRICTION, "").ToString());
                    _TempRegisterRequestCount = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_TEMP_REGISTER_REQUEST_COUNT, "").ToString());
                    _SizeOfSentMail = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_SIZE_OF_SENT_MAIL, "").ToString());
                    _SizeOfReceivedMail = Convert.ToInt32(_Iterator.Current.GetAttribute(TransConstants.CONST_SIZE_OF_RECEIVED_MAIL, "").ToString());

                }

            }
            catch (Exception Ex)
            {
                CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, Ex);
                throw Ex;
            }
        }
    }
}
