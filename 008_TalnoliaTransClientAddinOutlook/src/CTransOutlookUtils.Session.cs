using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;

using Talnolia.Common;
using Talnolia.TransClient.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
    /// <summary>
    /// The add-in's helpers that work on the current Outlook session: the MAPI utilities handed
    /// over by Connect, the user and the localized strings.
    /// </summary>
    public partial class CTransOutlookUtils
    {
        #region Member Variables
        private static Redemption.MAPIUtils _MAPIUtils = null;
        private static CTransClientUser _TransClientUser = null;
        private static CTransLocalization _TransLocalization = null;

        private const int PR_EMAIL_ADDRESS = 0x3003001E;
        private const int PR_SMTP_ADDRESS = 0x39FE001E;

        private const string CONST_ENCRYPTED_TAG = "<#TRANS_ENCRIPTED#>";
        #endregion

        #region Initialize
        /// <summary>
        /// The MAPI utilities come first, because the current user's address is read through them.
        /// </summary>
        public static void Initialize(Redemption.MAPIUtils pMAPIUtils)
        {
            _MAPIUtils = pMAPIUtils;
        }

        public static void Initialize(CTransClientUser pTransClientUser, CTransLocalization pTransLocalization)
        {
            _TransClientUser = pTransClientUser;
            _TransLocalization = pTransLocalization;
        }
        #endregion

        #region Session
        /// <summary>
        /// The SMTP address of the profile's current user. It is also recorded as the current
        /// Talnolia user (HKCU\Software\Talnolia@EMailAddress), as the other programs read it.
        /// </summary>
        public static string GetCurrentUserEmailAddress()
        {
            string lEmailAddress = "";
            try
            {
                Redemption.SafeCurrentUser lCurrentUser = new Redemption.SafeCurrentUserClass();
                lEmailAddress = lCurrentUser.Address;
                if (lEmailAddress == null || lEmailAddress.IndexOf("@") == -1 || lEmailAddress.IndexOf("cn=") >= 0)
                {
                    lEmailAddress = GetRecipientEmailAddress(_MAPIUtils.GetAddressEntryFromID(lCurrentUser.ID));
                }
                lCurrentUser.Cleanup();

                if (lEmailAddress != null && lEmailAddress != "")
                {
                    SetRegistryCurrentUser(lEmailAddress);
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
            return lEmailAddress;
        }

        /// <summary>
        /// An address entry's SMTP address: its own address when that is one, else the SMTP
        /// address MAPI holds for it.
        /// </summary>
        public static string GetRecipientEmailAddress(Redemption.AddressEntry pAddressEntry)
        {
            if (pAddressEntry == null)
            {
                return "";
            }
            string lAddress = pAddressEntry.Address;
            if (lAddress != null && lAddress.IndexOf("@") != -1 && lAddress.IndexOf("cn=") == -1)
            {
                return lAddress;
            }
            return GetSmtpEmailAddress(pAddressEntry.MAPIOBJECT, lAddress);
        }

        /// <summary>
        /// Reads PR_SMTP_ADDRESS, then PR_EMAIL_ADDRESS when that is an SMTP address; the given
        /// address is returned when neither is.
        /// </summary>
        public static string GetSmtpEmailAddress(object pMAPIOBJECT, string pEmailAddress)
        {
            try
            {
                object lValue = GetMapiProperty(pMAPIOBJECT, PR_SMTP_ADDRESS);
                if (lValue != null && lValue.ToString().IndexOf("@") != -1)
                {
                    return lValue.ToString();
                }
                lValue = GetMapiProperty(pMAPIOBJECT, PR_EMAIL_ADDRESS);
                if (lValue != null && lValue.ToString().IndexOf("@") != -1)
                {
                    return lValue.ToString();
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
            return pEmailAddress;
        }

        /// <summary>
        /// One property of a MAPI object by its tag, or null when the object has none.
        /// </summary>
        public static object GetMapiProperty(object pMAPIOBJECT, int pPropTag)
        {
            try
            {
                if (pMAPIOBJECT != null)
                {
                    return _MAPIUtils.HrGetOneProp(pMAPIOBJECT, pPropTag);
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
            return null;
        }

        public static string HrArrayToString(object pValue)
        {
            return _MAPIUtils.HrArrayToString(pValue);
        }

        /// <summary>
        /// Sends what waits in the outbox now.
        /// </summary>
        public static void DeliverNow()
        {
            _MAPIUtils.DeliverNow(1, 0);
        }

        /// <summary>
        /// The name of the address book an entry comes from: the global address list for an
        /// Exchange entry (the entry id holds the Exchange provider's record key), else the
        /// contacts. pUseGAL tells the caller which.
        /// </summary>
        public static string GetAddressBookName(string pEntryId, ref bool pUseGAL, string pEmailAddress)
        {
            pUseGAL = false;
            if (pEntryId != null && pEntryId.Length > 0 && GetContactEntryID(pEntryId) == ""
                && (pEmailAddress == null || pEmailAddress.IndexOf("@") == -1))
            {
                pUseGAL = true;
                return "Global Address List";
            }
            return "Contacts";
        }

        /// <summary>
        /// Stores the contact's language (its name as the language lists show it) in the named
        /// property SourceLanguage and its code in SourceLanguageLCID, as the contacts dialogs and
        /// the recipients' languages of a mail read them back.
        /// </summary>
        public static void SetLanguageForContactItem(Microsoft.Office.Interop.Outlook.ContactItem pContactItem, string pLanguage)
        {
            CMAPI lMAPI = Connect.Addin.TransOutlookAddin.MAPI;
            object lMAPIOBJECT = pContactItem.MAPIOBJECT;

            CMAPI.MAPIProperty lProperty = lMAPI.FindProperty(lMAPIOBJECT, "SourceLanguage", false);
            if (lProperty == null)
            {
                lProperty = lMAPI.CreateProperty(lMAPIOBJECT, "SourceLanguage", CMAPI.EPropertyType.STRING);
            }
            lProperty.Value = pLanguage;

            lProperty = lMAPI.FindProperty(lMAPIOBJECT, "SourceLanguageLCID", false);
            if (lProperty == null)
            {
                lProperty = lMAPI.CreateProperty(lMAPIOBJECT, "SourceLanguageLCID", CMAPI.EPropertyType.STRING);
            }
            lProperty.Value = new CTransLanguagePair(_TransClientUser.LocalisationLanguageId).GetCultureInfoId(pLanguage);

            pContactItem.Save();
        }
        #endregion

        #region Resources and help
        /// <summary>
        /// A text of the add-in's string table in the user's interface language.
        /// </summary>
        public static string GetResourceString(string pKey)
        {
            if (_TransLocalization == null)
            {
                _TransLocalization = new CTransLocalization();
                _TransLocalization.LoadResourceStrings("Talnolia.TransClient.Addin.Outlook.TransOutlookAddInResources");
            }
            string lText = _TransLocalization.GetResourceString(pKey);
            return (lText == null) ? "" : lText;
        }

        /// <summary>
        /// The add-in's help file in the Talnolia directory.
        /// </summary>
        public static string GetHelpFileName()
        {
            return System.IO.Path.Combine(CTransRegistry.GetDirectoryNameFromRegistry(), "TalnoliaOutlookAddin.chm");
        }

        /// <summary>
        /// Opens a topic of the help file; nothing happens when there is no help file.
        /// </summary>
        public static void ShowHelp(string pTopic)
        {
            try
            {
                string lHelpFile = GetHelpFileName();
                if (System.IO.File.Exists(lHelpFile))
                {
                    System.Windows.Forms.Help.ShowHelp(null, lHelpFile, pTopic);
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }
        #endregion

        #region Licence
        /// <summary>
        /// The validation code that travels (encrypted) with every request to the central site.
        /// </summary>
        public static string GetValidationCode(string pEmailAddress, string pActivationCode, EProductType pProductType)
        {
            CTransValidationCode lValidationCode = new CTransValidationCode();
            ValidationCode lCode = new ValidationCode();
            lCode.EmailAddress = pEmailAddress;
            lCode.ActivationCode = (pActivationCode == null) ? "" : pActivationCode;
            lCode.ProductType = ((int)pProductType).ToString();
            lCode.RequestType = "Outlook";
            lCode.LocaleLangId = (_TransClientUser != null) ? _TransClientUser.LocalisationLanguageId : "";
            lCode.Date = DateTime.Now.ToString("yyyy-MM-dd");
            lValidationCode.AddValidationCode(lCode);
            return lValidationCode.GetXML();
        }

        /// <summary>
        /// Whether the given address belongs to a corporate licence: its user record says so.
        /// </summary>
        public static bool IsCorporateUser(string pEmailAddress)
        {
            try
            {
                if (pEmailAddress == null || pEmailAddress == "")
                {
                    return false;
                }
                return new CTransClientUser(pEmailAddress).IsCorpUser;
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
                return false;
            }
        }
        #endregion

        #region Bodies and packets
        /// <summary>
        /// Drops characters that XML does not allow, which a decrypted packet may carry after its
        /// end (padding) or within.
        /// </summary>
        public static string ReplaceJunkChars(string pXml)
        {
            if (pXml == null)
            {
                return pXml;
            }
            System.Text.StringBuilder lText = new System.Text.StringBuilder(pXml.Length);
            foreach (char c in pXml)
            {
                if (c == '\t' || c == '\n' || c == '\r' || (c >= ' ' && c != '\uFFFE' && c != '\uFFFF'))
                {
                    lText.Append(c);
                }
            }
            string lXml = lText.ToString();
            int lEnd = lXml.LastIndexOf('>');
            return (lEnd == -1) ? lXml : lXml.Substring(0, lEnd + 1);
        }

        /// <summary>
        /// Whether the packet holds the body in its source language (the original) besides any
        /// translation, so the original can be shown.
        /// </summary>
        public static bool NonTranslatedBody(string pEncryptedData)
        {
            try
            {
                CTransEncryption lTransEncryption = new CTransEncryption();
                XmlDocument lXmlDoc = new XmlDocument();
                lXmlDoc.XmlResolver = null;
                lXmlDoc.LoadXml(ReplaceJunkChars(lTransEncryption.DecryptBase64(pEncryptedData)));
                foreach (XmlElement lGroup in lXmlDoc.SelectNodes("//BodyParts/BodyPartGroup"))
                {
                    string lSourceLanguage = lGroup.GetAttribute("SourceLanguage");
                    foreach (XmlElement lPart in lGroup.SelectNodes("BodyPart"))
                    {
                        if (String.Compare(lPart.GetAttribute("ContentLanguage"), lSourceLanguage, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
            return false;
        }

        /// <summary>
        /// The text before the reply banner (BODYSEPERATOR), with the encrypted block taken out: the
        /// part of a body that is new and is to be translated.
        /// </summary>
        public static string RemoveBannerFromBody(string pBody)
        {
            if (pBody == null)
            {
                return "";
            }
            string lBody = pBody;
            int lStart = lBody.IndexOf(CONST_ENCRYPTED_TAG);
            if (lStart != -1)
            {
                int lEnd = lBody.IndexOf(CONST_ENCRYPTED_TAG, lStart + CONST_ENCRYPTED_TAG.Length);
                if (lEnd != -1)
                {
                    lBody = lBody.Remove(lStart, lEnd + CONST_ENCRYPTED_TAG.Length - lStart);
                }
            }
            string lBanner = GetResourceString("BODYSEPERATOR");
            if (lBanner != "")
            {
                lBody = lBody.Replace(lBanner, "");
            }
            return lBody;
        }

        /// <summary>
        /// Writes characters outside ASCII in an HTML body as numeric character references, so
        /// they survive the transport's encoding.
        /// </summary>
        public static string SetSpecialChars(string pHtml)
        {
            if (pHtml == null)
            {
                return pHtml;
            }
            System.Text.StringBuilder lText = new System.Text.StringBuilder(pHtml.Length);
            foreach (char c in pHtml)
            {
                if (c > 127)
                {
                    lText.Append("&#").Append((int)c).Append(';');
                }
                else
                {
                    lText.Append(c);
                }
            }
            return lText.ToString();
        }

        /// <summary>
        /// The value of one header line ("name: value") of the transport headers, or "".
        /// </summary>
        public static string GetHeader(string pHeaders, string pHeaderName)
        {
            if (pHeaders == null)
            {
                return "";
            }
            foreach (string lLine in pHeaders.Replace("\r\n", "\n").Split('\n'))
            {
                int lColon = lLine.IndexOf(':');
                if (lColon > 0 && String.Compare(lLine.Substring(0, lColon).Trim(), pHeaderName, true) == 0)
                {
                    return lLine.Substring(lColon + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// The language all members of a distribution list share, or "" when they differ.
        /// </summary>
        public static string GetDistListLanguage(ArrayList pTransRecipients)
        {
            string lLanguage = null;
            foreach (object lRecipient in pTransRecipients)
            {
                string lMemberLanguage;
                if (lRecipient is CTransDistListProperties)
                {
                    lMemberLanguage = ((CTransDistListProperties)lRecipient).Language;
                }
                else
                {
                    lMemberLanguage = ((CTransRecipientProperties)lRecipient).Language;
                }
                if (lLanguage == null)
                {
                    lLanguage = lMemberLanguage;
                }
                else if (lLanguage != lMemberLanguage)
                {
                    return "";
                }
            }
            return (lLanguage == null) ? "" : lLanguage;
        }

        /// <summary>
        /// Each recipient (distribution lists by their members) with its mode, language and DNT
        /// flag, both in the exchange options and in the send options of the control part.
        /// </summary>
        public static void AddRecipients(CTransMessageProperties pTransMessageProperties, CTransControlPart pTransControlPart)
        {
            AddRecipients(pTransMessageProperties.TransRecipients, pTransControlPart);
        }

        private static void AddRecipients(ArrayList pTransRecipients, CTransControlPart pTransControlPart)
        {
            if (pTransRecipients == null)
            {
                return;
            }
            foreach (object lItem in pTransRecipients)
            {
                if (lItem is CTransDistListProperties)
                {
                    AddRecipients(((CTransDistListProperties)lItem).TransRecipients, pTransControlPart);
                }
                else if (lItem is CTransRecipientProperties)
                {
                    CTransRecipientProperties lRecipientProperties = (CTransRecipientProperties)lItem;

                    EmailAddress lEmailAddress = new EmailAddress();
                    lEmailAddress.DisplayName = lRecipientProperties.DisplayName;
                    lEmailAddress.EMailId = lRecipientProperties.EMailId;
                    lEmailAddress.Mode = lRecipientProperties.Mode.ToString();
                    lEmailAddress.Language = lRecipientProperties.Language;
                    lEmailAddress.DNT = lRecipientProperties.DNT ? "1" : "0";
                    pTransControlPart.AddExchangeEmailAddress(lEmailAddress);

                    Recipient lRecipient = new Recipient();
                    lRecipient.DisplayName = lRecipientProperties.DisplayName;
                    lRecipient.EMailId = lRecipientProperties.EMailId;
                    lRecipient.Mode = lRecipientProperties.Mode.ToString();
                    lRecipient.Language = lRecipientProperties.Language;
                    lRecipient.DNT = lRecipientProperties.DNT ? "1" : "0";
                    pTransControlPart.AddRecipient(lRecipient);
                }
            }
        }

        /// <summary>
        /// The attachments to translate, with their languages and sizes; only products that
        /// translate attachments send them.
        /// </summary>
        public static void AddAttachments(CTransMessageProperties pTransMessageProperties, CTransControlPart pTransControlPart, CTransClientUser pTransClientUser)
        {
            if (pTransMessageProperties.TransAttachments == null)
            {
                return;
            }
            foreach (CTransAttachmentProperties lAttachmentProperties in pTransMessageProperties.TransAttachments)
            {
                if (!lAttachmentProperties.Translate)
                {
                    continue;
                }
                Attachment lAttachment = new Attachment();
                lAttachment.Order = lAttachmentProperties.Order.ToString();
                lAttachment.FileName = lAttachmentProperties.FileName;
                lAttachment.TranslateMode = lAttachmentProperties.TranslateMode.ToString();
                lAttachment.SourceLanguage = lAttachmentProperties.SourceLanguage;
                lAttachment.TargetLanguage = lAttachmentProperties.TargetLanguage;
                lAttachment.Formality = lAttachmentProperties.Formality ? "1" : "0";
                lAttachment.TSDID = lAttachmentProperties.TSDID;
                lAttachment.AllowAlternateFlag = lAttachmentProperties.AllowAlternateFlag ? "1" : "0";
                lAttachment.Size = lAttachmentProperties.Size;
                pTransControlPart.AddAttachment(lAttachment);
            }
        }
        #endregion

        #region Draft copies
        /// <summary>
        /// The subject the add-in gives its own copies of mail (replies and forwards closed
        /// without sending, Outlook's discarded responses) before they are removed.
        /// </summary>
        private const string CONST_MARKED_SUBJECT = "***Talnolia***";

        /// <summary>
        /// Removes the add-in's marked copies from the Drafts folder.
        /// </summary>
        public static void DeleteSavedTransMailItems()
        {
            DeleteTransMailItems(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderDrafts);
        }

        /// <summary>
        /// Removes the add-in's marked copies from the Deleted Items folder.
        /// </summary>
        public static void DeleteDeletedTransMailItems()
        {
            DeleteTransMailItems(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderDeletedItems);
        }

        private static void DeleteTransMailItems(Microsoft.Office.Interop.Outlook.OlDefaultFolders pFolder)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder lFolder = ((Microsoft.Office.Interop.Outlook.NameSpace)Connect.Addin.Application.Session.NETObject).GetDefaultFolder(pFolder);
                ArrayList lDelete = new ArrayList();
                foreach (object lItem in lFolder.Items)
                {
                    if (lItem is Microsoft.Office.Interop.Outlook.MailItem && ((Microsoft.Office.Interop.Outlook.MailItem)lItem).Subject == CONST_MARKED_SUBJECT)
                    {
                        lDelete.Add(lItem);
                    }
                }
                foreach (Microsoft.Office.Interop.Outlook.MailItem lItem in lDelete)
                {
                    lItem.Delete();
                }
            }
            catch (Exception e)
            {
                CTransEvents.Log(EventLogEntryType.Error, e);
            }
        }
        #endregion
    }
}
