using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

namespace Talnolia.TransClient.Addin.Outlook
{
    /// <summary>
    /// Translation settings for one distribution list. TransRecipients holds its members.
    /// </summary>
    public class CTransDistListProperties
    {
        public string	Id;                     // PR_ENTRY_ID
        public int		Mode;                   // PR_TRANS_TRANSLATE_MODE
        public string	Language;               // PR_TRANS_LANGUAGE
        public string	DisplayName;
        public bool		DNT;
        public string	AddressBookName;
        public ArrayList TransRecipients;	    // PR_TRANS_RECIPIENT_LIST -- /O/Props/*.txt
        public bool		LocalContact;
        public bool		ReadOnly;
    }

    /// <summary>
    /// Translation settings for one recipient, either added directly or expanded from a
    /// distribution list.
    /// </summary>
    public class CTransRecipientProperties
    {
        public string	Id;                     // PR_ENTRY_ID
        public int		Mode;                   // PR_TRANS_TRANSLATE_MODE
        public string	Language;               // PR_TRANS_LANGUAGE
        public string	DisplayName;
        public string	EMailId;
        public bool		DNT;
        public string	AddressBookName;
        public string	AddressType;
        public bool		ReadOnly;

        // True if the recipient was added by the user.  False if the recipient was included
        // because it was a member of a distribution list.
        public bool		LocalContact;
        public string	RecipientEntryId;
    }

    /// <summary>
    /// Translation settings for one mail attachment.
    /// </summary>
    public class CTransAttachmentProperties
    {
        public string Id;
        public long Order;
        public string FileName;
        public int TranslateMode;
        public string SourceLanguage;
        public string TargetLanguage;
        public bool   Formality;
        public string TSDID;
        public bool   AllowAlternateFlag;
        public string Size;
        public bool Translate;

        // We should set this if it is a read-only copy of the user's "sent" message.
        public bool ReadOnly;

        // WordRestore attachment way of determining whether the source and target languages were set via a Save
        // operation in Word.
        //
        // Since we cannot rely on whether the attributes are different from what is configured in the
        // options, we need some other mechanism.
        public bool SourceLanguageSetInWord;
        public bool FormalitySetInWord;

        // We use this to attribute "MoreInfo" to the attachment to allow us to categorize the meaning.
        public ETransAttachmentMoreInfo TransAttachmentMoreInfo;
    }

    public class CTransMAPIConstants
    {
        // PropType
        // user-defined values for cases for the PropType of NULL or where a specific PropType being searched is not found
        public const int								PT_UNSPECIFIED	= 0; // (Reserved for interface use) type doesn't matter to caller
        public const int                                PT_NULL			= 1; // NULL property value
        public const int                                PT_I2			= 2; // Signed 16-bit value
        public const int                                PT_LONG			= 3; // Signed 32-bit value
        public const int                                PT_R4			= 4; // 4-byte floating point
        public const int                                PT_DOUBLE		= 5; // Floating point double
        public const int                                PT_CURRENCY		= 6; // Signed 64-bit int (decimal w/ 4 digits right of decimal pt)
        public const int                                PT_APPTIME		= 7; // Application time
        public const int                                PT_ERROR		= 10; // 32-bit error value
        public const int                                PT_BOOLEAN		= 11; // 16-bit boolean (non-zero true)
        public const int                                PT_OBJECT		= 13; // Embedded object in a property
        public const int                                PT_I8			= 20; // 8-byte signed integer
        public const int                                PT_STRING8		= 30; // Null terminated 8-bit character string
        public const int                                PT_UNICODE		= 31; // Null terminated Unicode string
        public const int                                PT_SYSTIME		= 64; // FILETIME 64-bit int w/ number of 100ns periods since Jan.1,1601
        public const int                                PT_CLSID		= 72; // OLE GUID
        public const int                                PT_BINARY		= 258; // Uninterrupted stream of bytes

        // Known Property Tags Needed By Talnolia Addins.

        // Properties that are needed for TransMail
        public const int PR_TRANSPORT_MESSAGE_HEADERS		= 0x007D0000;				// PR_TRANSPORT_MESSAGE_HEADERS

        public const int PR_SENDER_NAME						= 0x0C1A0000;				// PR_SENDER_NAME

        public const int PR_SENT_REPRESENTING_NAME			= 0x00420000;				// PR_SENT_REPRESENTING_NAME
        public const int PR_SENT_REPRESENTING_EMAIL_ADDRESS	= 0x00650000;				// PR_SENT_REPRESENTING_EMAIL_ADDRESS

        public const int PR_CLIENT_SUBMIT_TIME				= 0x00390040;			// PR_CLIENT_SUBMIT_TIME - PT_SYSTIME

        // PR_SENDER_ENTRYID in Outlook is actually a binary of sorts.
        //	For MAPI, we see a string starting with,
        //		0000002AF69C35B62811CE8E1200AA004BA90B0000
        //  whereas, with SMTP, we see it begin with,
        //      0000000070914070BAE2D0118600AA00B92AC0000
        public const int PR_SENDER_ENTRYID					= 0x0C190102;				// PR_SENDER_ENTRYID - PT_BINARY

        /// <summary>
        /// Type 0x0102 = 258, PT_BINARY, so the value comes back as a byte array, not as a string.
        /// </summary>
        public const int PR_RECORD_KEY						= 0x0FF90102;				// PR_RECORD_KEY - PT_BINARY
        /// <summary>
        /// Type 0x0003 = PT_LONG, the signed 32-bit type that the PT_I4 in the comment refers to.
        /// </summary>
        public const int PR_ICON_INDEX						= 0x10800003;				// PR_ICON_INDEX - PT_I4

        /// <summary>
        /// GUID of the public string named-property set, used when looking up named properties by
        /// string name.
        /// </summary>
        public const string PS_PUBLIC_STRINGS				= "{00020386-0000-0000-C000-000000000046}";
    }

    /// <summary>
    /// A display/value pair for a combo box. Both strings are fixed at construction.
    /// </summary>
    public class CTransComboItem
    {
        private string m_DisplayData;
        private string m_ValueData;

        public CTransComboItem(string strDisplay, string strValue)
        {
            m_DisplayData = strDisplay;
            m_ValueData = strValue;
        }

        public string DisplayData
        {
            get
            {
                return m_DisplayData;
            }
        }

        public string ValueData
        {
            get
            {
                return m_ValueData;
            }
        }
    }

    /// <summary>
    /// Orders CTransComboItem objects by DisplayData, ignoring case. Both arguments must be
    /// CTransComboItem; any other type throws InvalidCastException from the cast.
    /// </summary>
    public class CTransComparer : IComparer
    {
        public int Compare( Object x, Object y)
        {
            CTransComboItem item1 = (CTransComboItem) x;
            CTransComboItem item2 = (CTransComboItem) y;
            // A fresh CaseInsensitiveComparer uses the current thread culture, so the order can
            // change with the user's locale.
            return new CaseInsensitiveComparer().Compare(item1.DisplayData, item2.DisplayData);
        }
    }
}
