/*
 * Declares plain value-type records that group mail address, delegate, activation, message part,
 * attachment and option data as public fields, with no methods or checks of their own. Because
 * each is a struct, assigning or passing one copies all its fields, and any field left unset stays
 * null.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Talnolia.TransClient.Common
{
	public struct EmailAddress
	{	
		public string  DisplayName; //optional
		public string EMailId; //manadatory
		public string Mode;			// T - Translation and D - DeliveryCopy
		public string Language;// send mail in specified language
		public string DNT;// 0 - RS, 1 - DNT
	}

	public struct StructDelegates
	{
		public string EMailAddressOfDelegate;
		public string ActivationCodeOfDelegate;
		public string MachineIdOfDelegate;
		/// <summary>
		/// The only field in these structs that is not a string; it is typed by the product enum
		/// from Talnolia.Common.
		/// </summary>
		public Talnolia.Common.EProductType ProductTypeOfDelegate;
	}

	public struct ValidationCode
	{
		public string ActivationType;
		public string RequestType;
		public string LocaleLangId;
		public string EmailAddress;
		public string HardwareId;
		public string ActivationCode;
		public string ProductType;
		public string Date;
		public string FromCorpAdmin;
	}
	public struct USD
	{
		public string Dirty;
		public string Id;
	}

	public struct BodyPart
	{
		public string ContentLanguage;
		public string ContentType;
		public string Charset;
		public string ContentTransferEncoding;
		public string ContentId;
		/// <summary>
		/// Sizes are kept as text here, as in SubjectPart and Attachment, so any arithmetic needs
		/// the caller to parse them first.
		/// </summary>
		public string Size;
		public string Body;
	}
	
	public struct SubjectPart
	{
		public string ContentLanguage;
		public string Charset;
		public string Size;
		public string Subject;
	}
	
	public struct Attachment
	{
		public string Order;
		public string FileName;
		public string TranslateMode;
		public string SourceLanguage;
		public string TargetLanguage;
		public string Formality;
		public string TSDID;
		public string AllowAlternateFlag;
		public string Size;
	}

	public struct GeneralOptions
	{
		public string ActionType;
		public string ReDirection;
		public string SourceLanguage;
		public string TranslateSubjectFlag;
		public string DSDID;
		public string TSDID;
		public string AllowAlternateFlag;
		public string Formality;
		public string TranslateOnlyNewBlock;
	}

	public struct ReceiveOptions
	{
		public string TargetLanguage;
	}

	public struct ExchangeOptions
	{
		public string FromEMail;
		public string FromDisplayName;
		public string Language;
	}

	/// <summary>
	/// Holds the same five fields as EmailAddress in a different order, yet the two are separate
	/// types, so one must be copied into the other field by field.
	/// </summary>
	public struct Recipient
	{
		public string Mode;
		public string Language;
		public string DisplayName;
		public string EMailId;
		public string DNT;
	}
}
