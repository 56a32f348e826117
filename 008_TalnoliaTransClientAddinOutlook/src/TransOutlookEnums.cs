using System;

using Talnolia.Common;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// How a mail item came to be: received (READ), written new, or a response to another mail.
	/// Stored on the item (TransMailAction), so the numbers must stay.
	/// </summary>
	public enum EMailAction
	{
		UNDEFINED	= 0,
		NEW			= 1,
		READ		= 2,
		REPLY		= 3,
		REPLYALL	= 4,
		FORWARD		= 5
	}

	/// <summary>
	/// The kind of mail the central site sends, as its x-from-trans header gives the number: 0 a
	/// translation, ERROR_MAIL a failed request, TALNOLIA_CHECKER_MAIL a translation check,
	/// SUBMITTED_MAIL a notice of a request taken, SUBMITTED_MAIL_FROMDRAFT a request the client
	/// is to forward to its blind-copy recipients, CROSSED_MAIL_LIMIT the user's quota reached.
	/// </summary>
	public enum EMailType
	{
		UNPROCESSED_MAIL			= 0,
		ERROR_MAIL					= 1,
		TALNOLIA_CHECKER_MAIL		= 2,
		SUBMITTED_MAIL				= 3,
		SUBMITTED_MAIL_FROMDRAFT	= 4,
		CROSSED_MAIL_LIMIT			= 5
	}

	/// <summary>
	/// The format a body was saved in, to put it back the same way.
	/// </summary>
	public enum EBodyFormat
	{
		UNKNOWN		= 0,
		UNSPECIFIED	= 1,
		PLAINTEXT	= 2,
		HTML		= 3,
		RTF			= 4
	}

	/// <summary>
	/// The request sent to the central site; the packet's ActionType carries the number.
	/// </summary>
	public enum ETransActionType
	{
		NEW					= 0,
		REPLY				= 1,
		FORWARD				= 2,
		TRANSLATE			= 3,
		TRANSLATIONCHECK	= 4
	}

	/// <summary>
	/// Whether the source language can be translated into the recipients' languages: into none,
	/// some or all of them.
	/// </summary>
	public enum ELanguagePairSupport
	{
		NONE	= 0,
		SOME	= 1,
		YES		= 2
	}

	/// <summary>
	/// Why an attachment is not offered for translation as it is.
	/// </summary>
	public enum ETransAttachmentMoreInfo
	{
		NONE								= 0,
		DOCUMENT_ALREADY_TRANSLATED			= 1,
		DOCUMENT_FORMAT_NOT_SUPPORTED		= 2,
		DOCUMENT_PROPERTIES_ALREADY_SET		= 3
	}

	/// <summary>
	/// The window a translate request starts from, as the menus pass it to
	/// CMailItem.CheckUserProductLimit: the read window's Message menu (0) or the composer's (1).
	/// </summary>
	public enum EValidationDialog
	{
		VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_RIBBONER		= 0,
		VALIDATE_FOR_TRANSLATE_FROM_COMPOSER_CALLED_FROM_OFFICERIBBONER	= 1
	}

	/// <summary>
	/// The attachment types the add-in translates; each list ends with null.
	/// </summary>
	public class CTransOutlookConstants
	{
		public static readonly string[] ARRAY_DOCUMENT_SUPPORTED = { ".doc", ".docx", ".rtf", ".htm", ".html", ".txt", null };

		public static readonly string[] ARRAY_DOCUMENT_SUPPORTED_WORD = { ".doc", ".docx", ".rtf", null };

		public static readonly string[] ARRAY_DOCUMENT_SUPPORTED_HTML = { ".htm", ".html", null };
	}

	/// <summary>
	/// The product whose settings (the purchase pages) the add-in's dialogs open.
	/// </summary>
	public class CTransCommon
	{
		public const EProductType TransClient = EProductType.PRO;
	}
}
