/*
 * Holds the settings for one translation job: the source and target language, formality,
 * dictionary profile, multi-mode flag, file data and status. The constructor seeds the languages,
 * formality, profile and AAT flag from the TCCUser.TransClientUser defaults. Setting DPName looks
 * up the profile's GUID through CDictionaryProfile and stores it in DP. Languages reads and writes
 * the pair as one "SL;TL" string, and its getter falls back to the user defaults when the current
 * pair fails ValidateLanguages.
 */
using System;
using System.Data;

using Talnolia.TransClient.TDM;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TCCCommon;

namespace Talnolia.TransClient.TCC
{
    /// <summary>
    /// This class hold the translation options for a job
    /// Encapsulate the source and Target lang, descriptor and profile, source file etc.
    /// </summary>
    public class CTranslationOptions
    {
        string m_FileName;
        string m_SL;
        string m_TL;
        string m_TFormality;

        string m_DP;
        string m_DPName;
        CDictionaryProfile m_objProfile = new CDictionaryProfile();

        bool m_AAT;

        long m_WordCount;
        long m_FileIndex;
        CTCCUtils.FileStatus m_Status;

        string m_Languages;

        EFileType m_FileExt;
        string m_ErrorText;
        long m_CSQueueId;
        string m_TFilePath;
        string m_DPDicts;

        ERequestType m_ReqType;
        
        public CTranslationOptions()
        {
            m_FileName = "";
            m_SL = TCCUser.TransClientUser.SourceLanguageForTCC;
            m_TL = TCCUser.TransClientUser.TargetLanguageForTCC;

            // Formality is kept as a string code: "1" when the user's FormalityForTCC flag is
            // true, "2" otherwise.
            if (TCCUser.TransClientUser.FormalityForTCC == true)
            {
                m_TFormality = "1";
            }
            else
            {
                m_TFormality = "2";
            }

            // Assigning through the DPName property rather than the field runs its filter and GUID
            // lookup, so m_DP is filled too; if the default name is null, empty or "0", both stay
            // null.
            this.DPName = TCCUser.TransClientUser.DictionaryProfileForTCC;
            m_AAT = TCCUser.TransClientUser.MultiModeTranslationForTCC;
            m_WordCount = 0;
            m_ErrorText = "";
            m_TFilePath = "";
            m_DPDicts = "";
        }

        public long CSQueueId 
        { 
            get { return m_CSQueueId; }
            set { m_CSQueueId = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string DPDicts
        {
            get { return m_DPDicts; }
            set { m_DPDicts = value; }
        }

        public Talnolia.Common.ERequestType ReqType
        {
            get { return m_ReqType; }
            set { m_ReqType = value; }
        }

        public string TranslationFileName
        {
            get { return m_TFilePath; }
            set { m_TFilePath = value; }
        }

        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        public CTCCUtils.FileStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public string Languages
        {
            get
            {
                // The getter has a side effect: an invalid stored pair is overwritten with the
                // user defaults before joining, and those defaults are not checked again.
                if (!ValidateLanguages())
                {
                    m_SL = TCCUser.TransClientUser.SourceLanguageForTCC;
                    m_TL = TCCUser.TransClientUser.TargetLanguageForTCC;
                }
                return (m_SL + ";" + m_TL);
            }
            set
            {
                m_Languages = value;
                // For example, "EN;FR" gives SL "EN" and TL "FR". Parts after the second are
                // ignored, a value with no ';' throws IndexOutOfRangeException, and unlike the SL
                // and TL setters, empty or "0" parts are stored as they are.
                m_SL = (m_Languages.Split(';'))[0];
                m_TL = (m_Languages.Split(';'))[1];
            }
        }

        /// <summary>
        /// Returns false when either code is empty or "0", when both codes match, or when
        /// CTransLanguagePair rejects the pair for the user's localisation language. Any exception,
        /// such as a null m_SL, also yields false.
        /// </summary>
        private bool ValidateLanguages()
        {
            bool bValid = true;

            try
            {
                if (m_SL.Length == 0)
                {
                    bValid = false;
                }
                else if (m_SL == "0")
                {
                    bValid = false;
                }
                else if (m_TL.Length == 0)
                {
                    bValid = false;
                }
                else if (m_TL == "0")
                {
                    bValid = false;
                }
                else if (m_SL == m_TL)
                {
                    bValid = false;
                }

                CTransLanguagePair LanguagePair = new CTransLanguagePair(TCCUser.TransClientUser.LocalisationLanguageId);
                
                if (!LanguagePair.IsValidLanguagePair(m_SL, m_TL))
                {
                    bValid = false;
                }
            }
            catch (Exception)
            {
                bValid = false;
            }

            return bValid;
        }

        public long FileIndex
        {
            get { return m_FileIndex; }
            set { m_FileIndex = value; }
        }
        
        public string SL
        {
            get { return m_SL; }
            set
            {
                // A null, empty or "0" value is silently ignored, so the previous code stays in
                // place.
                if ((value != null) & (value != "") & (value != "0"))
                {
                    m_SL = value;
                }
            }
        }

        
        public string TL
        {
            get { return m_TL; }
            set
            {
                if ((value != null) & (value != "") & (value != "0"))
                {
                    m_TL = value;
                }
            }
        }
        
        public string Formality
        {
            get { return m_TFormality; }
            set { m_TFormality = value; }
        }
        
        public EFileType FileExt
        {
            get { return m_FileExt; }
            set { m_FileExt = value; }
        }
        
        public string DP
        {
            get { return m_DP; }
            set
            {
                // A null or empty value is ignored and the previous GUID is kept; no lookup or
                // check against the profile list happens here.
                if ((value != null) & (value != ""))
                {
                    m_DP = value;
                }
            }
        }

        public string DPName
        {
            get { return m_DPName; }
            set
            {
                // Only names that pass this filter change anything. A name that matches no profile
                // still replaces m_DPName but sets m_DP to "0".
                if ((value != null) && (value != "") && (value.Length > 0) && (value != "0"))
                {
                    m_DPName = value;
                    m_DP = GetProfileGuid(value);
                }
            }
        }

        private string GetProfileGuid(string strProfileName)
        {
            string strReturnValue = "0";
            // The full profile list for the user's email address is fetched again on every lookup.
            DataSet dsProfiles = m_objProfile.GetProfiles(TCCUser.TransClientUser.EmailAddress);
            // Single quotes are doubled, so a name containing an apostrophe stays a valid
            // DataTable.Select string literal. If several rows share the name, the first one wins.
            DataRow[] arrRecords = dsProfiles.Tables[0].Select("P_Name='" + strProfileName.Replace("'", "''") + "'");

            if ((arrRecords != null) && (arrRecords.Length > 0))
            {
                strReturnValue = arrRecords[0]["P_GUID"].ToString();
            }

            return strReturnValue;
        }

        public bool AAT
        {
            get { return m_AAT; }
            set { m_AAT = value; }
        }

        public long WordCount
        {
            get { return m_WordCount; }
            set { m_WordCount = value; }
        }
    }
}
