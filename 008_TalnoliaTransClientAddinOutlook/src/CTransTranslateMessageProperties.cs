/*
 * Carries the translation settings for one Outlook mail item and user: source and target language,
 * formality, dictionary profile, and flags for new-block-only, subject translation, alternates and
 * DNT. The constructor only stores the two references. Every setting is a plain read-write
 * property with no checks, left null or false until a caller sets it.
 */
using System;
using System.Diagnostics;

using Talnolia.Common;
using Talnolia.TransClient.Common;


namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for TransTranslateMessageProperties.
	/// </summary>
	public class CTransTranslateMessageProperties
	{
		private CMailItem _OutlookMailItem;
		private CTransClientUser _TransClientUser;
		
		private string _SourceLanguage;
		private string _TargetLanguage;
		private bool _Formality;
		private string _DictionaryProfile;
		/// <summary>
		/// These flags default to false; nothing in this class reads them.
		/// </summary>
		private bool _TranslateOnlyNewBlock;
		private bool _TranslateSubjectFlag;
		private bool _AllowAlternateFlag;
		private bool _DNT;

		/// <summary>
		/// Constructor
		/// </summary>

		public CTransTranslateMessageProperties(CMailItem MailItem, CTransClientUser TransClientUser)
		{
			// A SystemException here is logged through CTransEvents and rethrown to the caller.
			try
			{
				_OutlookMailItem = MailItem;
				_TransClientUser = TransClientUser;
			}
			catch(System.SystemException excep)
			{
				CTransEvents.Log(this, EventLogEntryType.Error, excep);
				throw excep;
			}

		}
		~CTransTranslateMessageProperties()
		{

		}

		/// <summary>
		/// Stored as given; no language code is checked or normalized.
		/// </summary>
		public string SourceLanguage
		{
			set
			{
				_SourceLanguage = value;
			}
			get
			{
				return _SourceLanguage;
			}
		}

		public string TargetLanguage
		{
			set
			{
				_TargetLanguage = value;
			}
			get
			{
				return _TargetLanguage;
			}
		}

		public bool Formality
		{
			set
			{
				_Formality = value;
			}
			get
			{
				return _Formality;
			}
		}

		public string DictionaryProfile
		{
			set
			{
				_DictionaryProfile = value;
			}
			get
			{
				return _DictionaryProfile;
			}
		}

		public bool TranslateOnlyNewBlock
		{
			set
			{
				_TranslateOnlyNewBlock = value;
			}
			get
			{
				return _TranslateOnlyNewBlock;
			}
		}

		public bool TranslateSubjectFlag
		{
			set
			{
				_TranslateSubjectFlag = value;
			}
			get
			{
				return _TranslateSubjectFlag;
			}
		}

		public bool AllowAlternateFlag
		{
			set
			{
				_AllowAlternateFlag = value;
			}
			get
			{
				return _AllowAlternateFlag;
			}
		}

		public bool DNT
		{
			set
			{
				_DNT = value;
			}
			get
			{
				return _DNT;
			}
		}

	}
}
