/*
 * Describes one translation job: file, source and target language, formality, dictionary profile,
 * multi-mode flag, word count, status and queue id. A new job takes its starting values from the
 * current user's TCC defaults. Setting a profile name looks up its GUID in the user's profiles
 * straight away. SL, TL, DP and DPName ignore null or empty values and keep the previous setting.
 */
using System;
using System.Data;

using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;

namespace Talnolia.TransClient.TCCCB
{
    using Talnolia.Common;
    using Talnolia.TransClient.TCCCommon;

    public class CTransJob
    {
        private string m_FileName;
        private string m_SL;
        private string m_TL;
        private string m_TFormality;
        private string m_DP;
        private string m_DPName;
        private bool m_AAT;
        private long m_WordCount;
        private long m_FileIndex;
        /// <summary>
        /// The constructor does not set this, so a new job starts as Loaded, the first FileStatus
        /// member.
        /// </summary>
        private CTCCUtils.FileStatus m_Status;
        private string m_Languages;
        private EFileType m_FileExt;
        private string m_ErrorText;
        private long m_CSQueueId;
        private string m_TFilePath;
        private CDictionaryProfile m_objProfile = new CDictionaryProfile();
       
        public CTransJob()
        {
            m_FileName = "";
            m_SL = TCCUser.TransClientUser.SourceLanguageForTCC;
            m_TL = TCCUser.TransClientUser.TargetLanguageForTCC;
            // Formality is stored as a code string: "1" when the user's formality option is on,
            // "2" otherwise.
            if (TCCUser.TransClientUser.FormalityForTCC)
            {
                m_TFormality = "1";
            }
            else
            {
                m_TFormality = "2";
            }
            // This goes through the DPName setter, so the constructor already runs the profile
            // lookup; an empty default name leaves both DP and DPName null.
            DPName = TCCUser.TransClientUser.DictionaryProfileForTCC;
            m_AAT = TCCUser.TransClientUser.MultiModeTranslationForTCC;
            m_WordCount = 0;
            m_ErrorText = "";
            m_TFilePath = "";
        }
        #region "Properties"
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
        /// <summary>
        /// Backed by m_TFilePath, which the constructor sets to an empty string.
        /// </summary>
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
                // Built from SL and TL, not from the stored m_Languages string.
                return m_SL + ";" + m_TL;
            }
            set
            {
                m_Languages = value;
                // Expects "source;target", for example "en;de" gives SL "en" and TL "de". A value
                // without a semicolon throws IndexOutOfRangeException at index 1, and this path
                // skips the empty checks in SL and TL, so "en;" sets TL to an empty string.
                m_SL = m_Languages.Split(';')[0];
                m_TL = m_Languages.Split(';')[1];
            }
        }
        public long FileIndex
        {
            get { return m_FileIndex; }
            set { m_FileIndex = value; }
        }
        public string SL
        {
            get
            {
                return m_SL;
            }
            set
            {
                if (value != "" && value != null)
                {
                    m_SL = value;
                }
            }
        }
        public string TL
        {
            get
            {
                return m_TL;
            }
            set
            {
                if (value != "" && value != null)
                {
                    m_TL = value;
                }
            }
        }
        public string Formality
        {
            get
            {
                return m_TFormality;
            }
            set
            {
                m_TFormality = value;
            }
        }
        public EFileType FileExt
        {
            get { return m_FileExt; }
            set { m_FileExt = value; }
        }
        public string DP
        {
            get
            {
                return m_DP;
            }
            set
            {
                if (value != "" && value != null)
                {
                    m_DP = value;
                }
            }
        }
        public string DPName
        {
            get
            {
                return m_DPName;
            }
            set
            {
                if (value != "" && value != null)
                {
                    m_DPName = value;
                    // The GUID is looked up again on every name change; an unknown name sets DP to
                    // "0".
                    m_DP = GetProfileGuid(value);
                }
            }
        }
        private string GetProfileGuid(string strProfileName)
        {
            string strProfileGuid = "0";
            // Profiles for the current user's email are queried on each call; nothing is cached.
            DataSet dsProfiles = m_objProfile.GetProfiles
                (TCCUser.TransClientUser.EmailAddress);
            DataRow[] drProfiles = dsProfiles.Tables[0].Select
                    (@"P_Name='" + strProfileName.Replace("'", "''") + @"'");
            if (drProfiles != null && drProfiles.Length > 0)
            {
                // When several profiles share the name, the first matching row is used.
                strProfileGuid = drProfiles[0]["P_GUID"].ToString();
            }
            return strProfileGuid;
        }
        public bool AAT
        { 
            get
            {
                return m_AAT;
            }
            set
            {
                m_AAT = value;
            }
        }
        public long WordCount
        {
            get
            {
                return m_WordCount;
            }
            set
            {
                m_WordCount = value;
            }
        }
        #endregion
    }
}
