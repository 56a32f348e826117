/*
 * Runs the Outlook side of a mail translation client. It keeps the add-in's session objects and
 * user, passes state changes to subscribers through static events, and sends mails to a central
 * site for translation. To translate, a mail is forwarded to that site with an encrypted XML
 * package appended to its body between separator markers and tagged with encrypted header
 * properties. The forward is submitted at once, and the original's body is then replaced by a
 * placeholder text. Incoming mail reaches NewMail through the MAPIUtils NewMail event, which
 * Uninitialize unhooks when it releases the Word, MAPI and MAPIUtils objects.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using Outlook = Microsoft.Office.Interop.Outlook;

using Redemption;

using Talnolia.Common;
using Talnolia.TransClient.ALI;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Microsoft.Win32;
using System.Xml.Serialization;
using Talnolia.TransClient.Activation;
using Exception = System.Exception;

namespace Talnolia.TransClient.Addin.Outlook
{
    public partial class CTransOutlookAddin
    {
        #region Constructor / Destructor

        /// <summary>
        /// These static events are shared by every add-in instance in the process. Each is raised
        /// only through the matching static method below, which logs any exception a handler throws
        /// instead of passing it on.
        /// </summary>
        public delegate void UseTalnoliaServiceSwitchHandler(Boolean pUseTalnoliaService);
        public static event UseTalnoliaServiceSwitchHandler UseTalnoliaServiceSwitch;

        public delegate void ActivationChangedHandler(EProductType pProductType);
        public static event ActivationChangedHandler ActivationNotification;

        public delegate void InvalidUserHandler();
        public static event InvalidUserHandler InvalidUserNotification;

        public delegate void SelectionChangeHandler(String EntryID);
        public static event SelectionChangeHandler SelectionChangeNotification;

        public delegate void FilterStateChangedHandler(String EntryID, CTransFilter.EFilterState FilterSatate, Boolean IsThirdFilterState);
        public static event FilterStateChangedHandler FilterStateChangedNotification;

        /// <summary>
        /// Raises UseTalnoliaServiceSwitch with the given flag. With no subscribers, nothing
        /// happens.
        /// </summary>
        public static void UseTalnoliaService(Boolean pUseTalnoliaService)
        {
            try
            {
                // Handlers run in subscription order. If one throws, the handlers after it are not
                // called, and the exception is logged here instead of reaching the caller.
                if (UseTalnoliaServiceSwitch != null) UseTalnoliaServiceSwitch.Invoke(pUseTalnoliaService);
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }

        public static void ProductActivated(EProductType pProductType)
        {
            try
            {
                if (ActivationNotification != null) ActivationNotification.Invoke(pProductType);
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Raises InvalidUserNotification. ValidateUser and ReloadTransClient call it whenever the
        /// user turns out invalid or not activated.
        /// </summary>
        public static void UsageCountOver()
        {
            try
            {
                if (InvalidUserNotification != null) InvalidUserNotification.Invoke();
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }

        public static void SelectionChange(String pEntryID)
        {
            try
            {
                if (SelectionChangeNotification != null) SelectionChangeNotification.Invoke(pEntryID);
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Passes the entry id, filter state and third-state flag unchanged to
        /// FilterStateChangedNotification subscribers.
        /// </summary>
        public static void NotifyFilterStateChange(String EntryID, CTransFilter.EFilterState FilterState, Boolean IsThirdFilterState)
        {
            try
            {
                if (FilterStateChangedNotification != null) FilterStateChangedNotification.Invoke(EntryID, FilterState, IsThirdFilterState);
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Takes the session objects already created by the Connect add-in, so the MAPIUtils
        /// instance and the user are shared with it rather than made anew.
        /// </summary>
        public CTransOutlookAddin(Connect Addin, String ProgID)
        {
            _OutlookVersion = CTransOffice.GetOutlookVersion();
            _ProgID = ProgID;

            _MAPIUtils = Addin.MAPIUtils;
            _TransClientUser = Addin.TransClientUser;
            _CurrentUserEmailAddress = Addin.CurrentUserEmailAddress;

            // The temp path always ends in a backslash, so a file name can be appended directly.
            // For example, a folder path of C:\Data gives C:\Data\Talnolia\Temp\.
            _TalnoliaDirectoryTemp = CTransRegistry.GetFolderPath() + @"\Talnolia\Temp\";

            // get options
            Options = new CTransOutlookOptions(this);

            // The flag must be false before Initialize runs. Initialize comes last so it can use
            // every field set above, including Options.
            _RunUninitialize = false;
            Initialize();
        }

        /// <summary>
        /// Releases the COM objects held by this instance. The flag makes the main release path run
        /// only once, so a second call does nothing.
        /// </summary>
        internal void Uninitialize()
        {
            CTransTrace.WriteLine(this, "Function entry");

            try
            {
                if (!_RunUninitialize)
                {
                    _RunUninitialize = true;

                    // Word is released only if it is a COM object, since the WordApplication
                    // setter accepts any value.
                    if (_WordApplication != null)
                    {
                        if (Marshal.IsComObject(_WordApplication)) Marshal.ReleaseComObject(_WordApplication);
                        _WordApplication = null;
                    }

                    if (_MAPI != null)
                    {
                        _MAPI.Uninitialize();
                        _MAPI = null;
                    }

                    // A new delegate for the same instance and method compares equal to the
                    // subscribed one, so this removes the existing handler. It must run before
                    // Cleanup, while _MAPIUtils is still set.
                    _MAPIUtils.NewMail -= new Redemption.MAPIUtilsEvents_NewMailEventHandler(_MAPIUtils_NewMail);
                    _MAPIUtils.Cleanup();
                    _MAPIUtils = null;
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
            finally
            {
                // If an exception stopped the main path part way, these checks still release MAPI
                // and MAPIUtils. After a clean run both fields are already null, so nothing
                // happens here.
                if (_MAPI != null)
                {
                    _MAPI.Uninitialize();
                    _MAPI = null;
                }
                if (_MAPIUtils != null)
                {
                    _MAPIUtils.Cleanup();
                    _MAPIUtils = null;
                }
            }

            CTransTrace.WriteLine(this, "Function exit");
        }
        #endregion


        #region Private Properties
        /// <summary>
        /// Set once Uninitialize has started and never reset afterwards.
        /// </summary>
        private Boolean _RunUninitialize;

        private EOfficeVersion _OutlookVersion;

        /// <summary>
        /// Created in the constructor with a back reference to this instance, before Initialize
        /// runs.
        /// </summary>
        public CTransOutlookOptions Options;

        private String _ProgID;

        private String _TalnoliaDirectoryTemp;

        private CTransClientUser _TransClientUser;

        private MAPIUtils _MAPIUtils;

        private CMAPI _MAPI;

        /// <summary>
        /// Whatever is assigned here is released and cleared by Uninitialize.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application _WordApplication;
        #endregion


        #region Public Properties
        public CMAPI MAPI
        {
            get
            {
                return _MAPI;
            }
        }

        private String _CurrentUserEmailAddress;

        public ArrayList Message;

        public string TalnoliaDirectoryTemp
        {
            get { return _TalnoliaDirectoryTemp; }
        }

        public EOfficeVersion OutlookVersion
        {
            get
            {
                return _OutlookVersion;
            }
        }

        /// <summary>
        /// Reads the display name of the current Outlook session user through the Connect add-in. A
        /// COMException is logged and gives an empty string, while other exceptions pass to the
        /// caller.
        /// </summary>
        public string GetCurrentUser
        {
            get
            {
                try
                {
                    String CurrentUserName = Connect.Addin.Application.Session.CurrentUser.Name.ToString();
                    return CurrentUserName;
                }
                catch (COMException e)
                {
                    CTransEvents.Log(this, EventLogEntryType.Error, e);
                    return "";
                }
            }
        }

        public Microsoft.Office.Interop.Word.Application WordApplication
        {
            get
            {
                return _WordApplication;
            }
            set
            {
                _WordApplication = value;
            }
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// Acts only when the user is not valid. An unactivated user gets the trial-expired dialog,
        /// and an activated one gets the monthly quota warning unless alerts are suppressed. In
        /// both cases InvalidUserNotification is raised afterwards.
        /// </summary>
        private void ValidateUser()
        {
            try
            {
                if (!_TransClientUser.IsValidUser)
                {
                    if (!_TransClientUser.IsActivatedUser)
                    {
                        CUnRegUsrTrialPeriodExpiredStartUpDlg objCUnRegUsrTrialPeriodExpiredStartUpDlg = new CUnRegUsrTrialPeriodExpiredStartUpDlg();
                        objCUnRegUsrTrialPeriodExpiredStartUpDlg.ShowDialog();
                    }
                    else
                    {
                        Boolean suppressAlertMessages = _TransClientUser.SuppressAlertMessagesForOutlook;

                        if (!suppressAlertMessages)
                        {
                            // The warning shows the next anniversary of the activation date, in
                            // the current culture's short date form.
                            String nextAnniversaryDate = CTransOutlookUtils.GetNextAnniversaryDate(_TransClientUser.ActivationDate).ToShortDateString();

                            CLightMonthlyQuotaExceededWarningStartUpDlg objCLightMonthlyQuotaExceededStartUpDlg = new CLightMonthlyQuotaExceededWarningStartUpDlg(nextAnniversaryDate);
                            objCLightMonthlyQuotaExceededStartUpDlg.ShowDialog();

                            // The choice made in the dialog is stored back on the user, so a
                            // suppressed warning is skipped on later startups.
                            _TransClientUser.SuppressAlertMessagesForOutlook = objCLightMonthlyQuotaExceededStartUpDlg.SuppressAlertMessages;
                        }
                    }
                    UsageCountOver();
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Acts only when the user is unactivated or invalid. It raises InvalidUserNotification,
        /// fetches a fresh user from the Connect add-in and creates the USD file for that user.
        /// </summary>
        public void ReloadTransClient()
        {
            if (!_TransClientUser.IsActivatedUser || !_TransClientUser.IsValidUser)
            {
                UsageCountOver();
                CTransProductLimitRule productLimitRule = new CTransProductLimitRule(EProductType.Professional);

                // The usage count is set to the Professional tier's monthly mail limit on the
                // current user object before the object is replaced by the one fetched next.
                _TransClientUser.UsageCount = productLimitRule.MailsPerMonth;
                _TransClientUser = Connect.Addin.GetTransClientUser();

                // Uses the newly fetched user's address and source language, not the old user's.
                CTDMFileHandler.CreateUSD(_TransClientUser.EmailAddress, _TransClientUser.SourceLanguageForOutlook);
            }

        }

        /// <summary>
        /// Event sink for MAPIUtils NewMail. Exceptions are logged here, so none propagate back
        /// into the COM event source.
        /// </summary>
        private void _MAPIUtils_NewMail(object Item)
        {
            try
            {
                NewMail(Item);
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// A mail from the translation server is looked at as it arrives: its x-from-trans type
        /// CROSSED_MAIL_LIMIT reloads the user (IsMailFromTransServer). The wrapper is let go at
        /// once, so its item event sink does not answer the mail's Reply or Forward a second time.
        /// </summary>
        private void NewMail(Object Item)
        {
            // Items that are not mail items give null through the cast and are ignored.
            Microsoft.Office.Interop.Outlook.MailItem pMailItem = Item as Microsoft.Office.Interop.Outlook.MailItem;
            if (pMailItem != null)
            {
                CMailItem pTransMailItem = new CMailItem(pMailItem);
                pTransMailItem.IsMailFromTransServer();
                pTransMailItem.Uninitialize();
            }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Forwards the mail to the central site with the packed request appended, adds encrypted
        /// header properties and submits it at once. Then it replaces the original's body with a
        /// placeholder. Errors are logged and rethrown.
        /// </summary>
        private void RedirectMailForTranslation(CMailItem MailItem, String pMailSourceLanguageCode, Int64 pSize,
            String pEmailAddress, String pActivationCode, EProductType pProductType)
        {
            CTransTrace.WriteLine(this, "Function entry");

            try
            {
                // pSize is passed unchanged into the packed XML as the body part's Size.
                Int64 UserSelectedTextLength = pSize;


                // get the central mail address
                CTransConfig config = new CTransConfig(_TransClientUser.ProductType);
                // The central address depends on the user's product type through CTransConfig.
                String CentralSiteMailAddress = config.CentralSiteMailID;
                String DummyMessageBody = CTransOutlookUtils.GetResourceString("DummyMessage");
                String ValidationCodeElement = "x-trans-validationcode";
                String EmailAddressElement = "x-trans-emailaddress";
                String ValidationCode = "";

                ValidationCode = CTransOutlookUtils.GetValidationCode(pEmailAddress, pActivationCode, pProductType);

                CTransEncryption encryptText = new CTransEncryption();
                // encrypt the validation code and send it as x-trans header.
                ValidationCode = encryptText.EncryptBase64(ValidationCode);

                Microsoft.Office.Interop.Outlook.MailItem _FwdMailItem = MailItem.Forward().NETMailItem;
                // The forward goes only to the central site. CC and BCC are cleared so that no
                // copy reaches the original recipients.
                _FwdMailItem.To = CentralSiteMailAddress;
                _FwdMailItem.CC = "";
                _FwdMailItem.BCC = "";

                OlBodyFormat nFmt = OlBodyFormat.olFormatPlain;
                // The forward's own body format decides the handling. Any format other than plain,
                // including rich text, takes the HTML branch.
                nFmt = _FwdMailItem.BodyFormat;

                
                String body = MailItem.Body;
                if (body == null)
                {
                    body = "";
                }

                String originalBody = body;
                String contentType = "text/plain";
                String newBody = "";
                if (nFmt == OlBodyFormat.olFormatPlain)
                {
                    _FwdMailItem.Body = MailItem.Body;
                    newBody = PrepareMessageBody(MailItem, pMailSourceLanguageCode, originalBody, UserSelectedTextLength, contentType);
                    // The plain body is the original text followed by the package. The package
                    // starts with CRLF, so the separator lands on its own line.
                    _FwdMailItem.Body = originalBody + newBody;
                }
                else {
                    // In HTML, the package lines are joined with <br> and appended after the
                    // original HTML body. A null HTML body is treated as empty.
                    contentType = "text/html";
                    _FwdMailItem.HTMLBody = MailItem.HTMLBody;
                    originalBody = MailItem.HTMLBody;
                    if (originalBody == null)
                    {
                        originalBody = "";
                    }
                    newBody = PrepareMessageBody(MailItem, pMailSourceLanguageCode, originalBody, UserSelectedTextLength, contentType);
                    _FwdMailItem.HTMLBody = originalBody + newBody;
                }

                // DeleteAfterSubmit keeps the forward out of Sent Items once it is submitted.
                _FwdMailItem.DeleteAfterSubmit = true;

                // Stores the forward with its new recipients and body before the Redemption
                // wrapper takes it over.
                _FwdMailItem.Save();

                // add talnolia headers
                Redemption.SafeMailItem objRDOMailItem = new Redemption.SafeMailItemClass();
                objRDOMailItem.Item = _FwdMailItem;

                // validation code
                int propertyId = objRDOMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", ValidationCodeElement);
                // The low word of a property tag holds its type. OR-ing in 0x1E makes it an 8-bit
                // string property (PT_STRING8).
                propertyId = propertyId | 0x1e;
                objRDOMailItem.Fields[propertyId] = ValidationCode;

                // email address
                String EmailAddress = pEmailAddress;
                // The user's address is encrypted with the same Base64 encryption as the
                // validation code before it becomes a header.
                EmailAddress = encryptText.EncryptBase64(EmailAddress);
                propertyId = objRDOMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", EmailAddressElement);
                propertyId = propertyId | 0x1e;
                objRDOMailItem.Fields[propertyId] = EmailAddress;

                propertyId = objRDOMailItem.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "x-transversion");
                propertyId = propertyId | 0x1e;
                // Fixed version string, written as the x-transversion header.
                objRDOMailItem.Fields[propertyId] = "2.1.9;1.1;2.0";

                _FwdMailItem.Subject = MailItem.Subject;
                _FwdMailItem.Save();  // we need to save now, as if we send now the subject goes missing
                // Sending through the wrapper and then calling DeliverNow pushes the forward out
                // immediately, instead of leaving it for the next scheduled send.
                objRDOMailItem.Send();
                _MAPIUtils.DeliverNow(1, 0);
                // The original mail's body is replaced by the DummyMessage resource text only
                // after the send. If anything above throws, the original is left as it was.
                MailItem.Body = DummyMessageBody;
                MailItem.Save();
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }

            CTransTrace.WriteLine(this, "Function exit");
        }

        /// <summary>
        /// Builds the translation request as an XML package with control, subject and body parts
        /// sharing one control id. The package is then Base64-encrypted and framed by separator
        /// lines. Errors are logged and rethrown.
        /// </summary>
        private String PrepareMessageBody(CMailItem MailItem, String pMailSourceLanguageCode, String pBody, Int64 pSize, String pContentType)
        {
            CTransTrace.WriteLine(this, "Function entry");

            String xmlMessage;
            String seperator = "<#TRANS_ENCRIPTED#>"; 
            
            try
            {
                CTransMessagePacker transMessagePacker;
                CTransEncryption encryptText = new CTransEncryption();

                transMessagePacker = new CTransMessagePacker();
                XmlDocument documentElement = transMessagePacker.GetDocumentElement();
                CTransControlPart controlPart = new CTransControlPart(documentElement);

                // One id from the packer links the control, subject and body parts of this
                // request.
                string controlPartID = transMessagePacker.GetNextControlPartId().ToString();
                controlPart.Id = controlPartID;
                controlPart.SourceLanguage = pMailSourceLanguageCode;

                GeneralOptions generalOptions = new GeneralOptions();
                // Boolean user settings are encoded as "1" or "0". ActionType and ReDirection are
                // always "0", and both DSDID and TSDID are empty.
                generalOptions.ActionType = "0";
                generalOptions.ReDirection = "0";
                generalOptions.SourceLanguage = pMailSourceLanguageCode;
                generalOptions.TranslateSubjectFlag = _TransClientUser.TranslateSubject ? "1" : "0";
                generalOptions.DSDID = "";
                generalOptions.TSDID = "";
                generalOptions.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook ? "1" : "0";
                generalOptions.Formality = _TransClientUser.FormalityForOutlook ? "1" : "0";
                // ReviewNewMessageBlock is written in its ToString form rather than mapped to "1"
                // or "0".
                generalOptions.TranslateOnlyNewBlock = _TransClientUser.ReviewNewMessageBlock.ToString();

                controlPart.AddGeneralOptions(generalOptions);

                Redemption.SafeMailItem objRDOMailItem = new Redemption.SafeMailItemClass();
                objRDOMailItem.Item = MailItem;

                string senderEmailAddress = objRDOMailItem.SenderEmailAddress;

                // An address without @ or containing cn= is resolved through
                // GetRecipientEmailAddress. A null sender address is passed on as null.
                if (senderEmailAddress != null)
                {
                    if (senderEmailAddress.IndexOf("@") == -1 || senderEmailAddress.IndexOf("cn=") >= 0)
                    {
                        senderEmailAddress = CTransOutlookUtils.GetRecipientEmailAddress(objRDOMailItem.Sender);
                    }
                }

                controlPart.AddFromOptions(objRDOMailItem.SenderName, senderEmailAddress);

                ReceiveOptions receiveOptions = new ReceiveOptions();
                // The target language is the user's configured Outlook language, while every
                // source field uses the language code passed in.
                receiveOptions.TargetLanguage = _TransClientUser.SourceLanguageForOutlook;

                controlPart.AddReceiveOptions(receiveOptions);

                EmailAddress emailAddress;
                String re_EmailAddress;

                // Adds one entry per recipient, using the same address resolution as for the
                // sender. Mode is the recipient's Type in its ToString form.
                foreach (Redemption.SafeRecipient item in objRDOMailItem.Recipients)
                {
                    emailAddress = new EmailAddress();
                    emailAddress.DisplayName = item.Name;

                    re_EmailAddress = item.AddressEntry.Address;
                    if (re_EmailAddress.IndexOf("@") == -1 || re_EmailAddress.IndexOf("cn=") >= 0)
                    {
                        re_EmailAddress = CTransOutlookUtils.GetRecipientEmailAddress(item.AddressEntry);
                    }

                    emailAddress.EMailId = re_EmailAddress;
                    emailAddress.Mode = item.Type.ToString();

                    controlPart.AddEmailAddress(emailAddress);
                }

                XmlElement controlPartGroup = controlPart.GetControlPart();
                transMessagePacker.CreateControlPart(controlPartGroup);

                String subject = "";
                if (MailItem.Subject != null)
                {
                    subject = MailItem.Subject;
                }

                CTransSubjectPart subjectPart = new CTransSubjectPart(documentElement);
                subjectPart.ControlId = controlPartID;
                subjectPart.SourceLanguage = pMailSourceLanguageCode;

                SubjectPart subjectPartStruct = new SubjectPart();
                subjectPartStruct.ContentLanguage = pMailSourceLanguageCode;
                subjectPartStruct.Charset = "utf-8";
                // The subject's Size is its word count from GetNumberOfWords, while the body's
                // Size is pSize. A missing subject is counted as an empty string.
                subjectPartStruct.Size = CTransOutlookUtils.GetNumberOfWords(subject).ToString();
                subjectPartStruct.Subject = subject;

                subjectPart.AddSubjectPart(subjectPartStruct);

                XmlElement subjectPartGroup = subjectPart.GetSubjectPartGroup();
                transMessagePacker.CreateSubjectPartGroup(subjectPartGroup);

                CTransBodyPart bodyPart = new CTransBodyPart(documentElement);
                bodyPart.ControlId = controlPartID;
                bodyPart.SourceLanguage = pMailSourceLanguageCode;

                BodyPart bodyPartStruct = new BodyPart();
                bodyPartStruct.ContentLanguage = pMailSourceLanguageCode;
                bodyPartStruct.ContentType = pContentType;
                bodyPartStruct.Charset = "utf-8";
                bodyPartStruct.ContentTransferEncoding = "";
                bodyPartStruct.ContentId = "";
                bodyPartStruct.Size = pSize.ToString();
                
                if (pBody == null)
                { 
                    pBody = "";
                }

                String body = pBody;
                // The package body has the banner removed by RemoveBannerFromBody, whereas the
                // forwarded mail keeps the unaltered body in front of the package.
                bodyPartStruct.Body = CTransOutlookUtils.RemoveBannerFromBody(body);

                bodyPart.AddBodyPart(bodyPartStruct);

                XmlElement bodyPartGroup = bodyPart.GetBodyPartGroup();
                transMessagePacker.CreateBodyPartGroup(bodyPartGroup);

                // For plain text the result is CRLF, separator, CRLF, Base64 text, CRLF,
                // separator, CRLF. For HTML, each CRLF becomes <br>.
                String encryptedXml = transMessagePacker.GetXML();
                encryptedXml = encryptText.EncryptBase64(encryptedXml);
                String NewLine = "\r\n";
                if (pContentType == "text/html")
                {
                    NewLine = "<br>";
                }
                xmlMessage = "";
                xmlMessage += NewLine;
                xmlMessage += seperator;
                xmlMessage += NewLine;
                xmlMessage += encryptedXml;
                xmlMessage += NewLine;
                xmlMessage += seperator;
                xmlMessage += NewLine;
            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }

            CTransTrace.WriteLine(this, "Function exit");

            return xmlMessage;
        }

        /// <summary>
        /// Detects the language of the given text with CALI, using size limits from the product's
        /// configuration, and returns the code. If detection throws, the error is logged and
        /// rethrown.
        /// </summary>
        private String GetMailSourceLanguage(String pMessageBody)
        {
            String mailSourceLanguageCode = "UNK";

            CALI objCALITextLanguageIdentifier = new CALI();
            try
            {


                int nALIMaxSize, nALIMinSize, nALISegSize;

                CTransConfig config = new CTransConfig(_TransClientUser.ProductType);
                nALIMaxSize = config.ALIMaxSize;
                nALIMinSize = config.ALIMinSize;
                nALISegSize = config.ALISegSize;

                // The max, min and segment sizes come from CTransConfig for the user's product
                // type. The fourth argument is always 0.
                objCALITextLanguageIdentifier.CALITextUsageRules(nALIMaxSize, nALIMinSize, nALISegSize, 0);

                mailSourceLanguageCode = objCALITextLanguageIdentifier.DetermineTextLanguage(pMessageBody);
                // A result that starts with 0x (in either case) or equals UNK is returned without
                // logging. Any other code also gets an information log entry.
                if (!mailSourceLanguageCode.ToUpper().StartsWith("0X") && mailSourceLanguageCode != "UNK")
                {
                    CTransEvents.Log(EventLogEntryType.Information, "ALI Return = " + mailSourceLanguageCode.ToString() + ".");
                }

            }
            catch (Exception e)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, e);
                throw e;
            }

            return mailSourceLanguageCode;
        }
        #endregion
    }
}
