/*
 * Holds the settings of one translation job: file name and path, source and target language,
 * formality code, dictionary profile, multi-mode flag, word count, status, queue id and job type.
 * A new job takes its language, formality, profile and multi-mode defaults from the current TCC
 * user. The profile name is turned into a profile GUID by looking it up in that user's profile
 * list. Most members are plain get/set properties, and only the language, profile and formality
 * members apply rules of their own.
 */
using System;
using System.Linq;
using System.Data;
using Talnolia.Common;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TCCCommon;
namespace Talnolia.TransClient.TSE
{
    public class CTransJob
    {
        private string m_FileName;
        private string m_SL;
        private string m_TL;
        private string m_TFormality;
        private string m_DP;
        private string m_DPName;
        private Boolean m_AAT;
        private Int64 m_WordCount;
        private Int64 m_FileIndex;
        private CTSEUtils.FileStatus m_Status;
        private string m_Languages;
        private EFileType m_FileExt;
        private string m_ErrorText;
        private Int64 m_CSQueueId;
        private string m_TFilePath;
        private CTSEUtils.SEJobType m_JobType;
        /// <summary>
        /// Created by the field initializer, so it exists before the constructor body sets DPName
        /// and starts the profile lookup.
        /// </summary>
        private CDictionaryProfile m_objProfile = new CDictionaryProfile();
        public CTransJob()
        {
            m_FileName = "";
            m_SL = TCCUser.TransClientUser.SourceLanguageForTCC;
            m_TL = TCCUser.TransClientUser.TargetLanguageForTCC;
            // The user's formality flag is stored as a string code: "1" when set, "2" otherwise.
            if (TCCUser.TransClientUser.FormalityForTCC)
            {
                m_TFormality = "1";
            }
            else
            {
                m_TFormality = "2";
            }
            // Assigned through the property rather than the field, so DP also gets the matching
            // profile GUID; an empty or null profile name leaves both unset.
            this.DPName = TCCUser.TransClientUser.DictionaryProfileForTCC;
            m_AAT = TCCUser.TransClientUser.MultiModeTranslationForTCC;
            m_WordCount = 0;
            m_ErrorText = "";
            m_TFilePath = "";
            m_JobType = CTSEUtils.SEJobType.ReviewEmail;
        }

        public Int64 CSQueueId
        {
            get { return m_CSQueueId; }
            set { m_CSQueueId = value; }
        }
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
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
        public CTSEUtils.FileStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }


        public string Languages
        {
            // Built from SL and TL rather than the stored m_Languages, so later changes to SL or
            // TL show up here.
            get { return m_SL + ";" + m_TL; }
            set 
            {
                m_Languages = value;
                // Expects "source;target": "en;fr" gives SL "en" and TL "fr", and any parts after
                // the second are ignored; the value must contain a ';' or index [1] is out of
                // range. Unlike the SL and TL setters, empty parts are taken as they are.
                m_SL = m_Languages.Split(';')[0];
                m_TL = m_Languages.Split(';')[1]; 
            }
        }

        public Int64 FileIndex
        {
            get { return m_FileIndex; }
            set { m_FileIndex = value; }
        }
        public string SL
        {
            get { return m_SL; }
            // Null or empty values are ignored and the previous language is kept; TL and DP follow
            // the same rule.
            set { if (value != "" && value != null) m_SL = value; }
        }
        public string TL
        {
            get { return m_TL; }
            set { if (value != "" && value != null)m_TL = value; }
        }
        public string Formality
        {
            get { return m_TFormality; }
            set { m_TFormality = value; }
        }

        public EFileType FileExt
        {
            get {return m_FileExt;}
            set { m_FileExt = value; }
        }
        public string DP
        {
            get { return m_DP; }
            set { if (value != "" && value != null) m_DP = value; }
        }

        public string DPName
        {
            get { return m_DPName; }
            set
            {
                if (value != "" && value != null)
                {
                    m_DPName = value;
                    m_DP = GetProfileGuid(value);
                }
            }
        }
        /// <summary>
        /// Reads the user's profiles, keyed by email address, on every call and returns the P_GUID
        /// of the first row whose P_Name matches, or "0" when no row does.
        /// </summary>
        private string GetProfileGuid(string strProfileName)
        {
            string strReturn = "0";

            DataSet pData = m_objProfile.GetProfiles(TCCUser.TransClientUser.EmailAddress);
            // Single quotes are doubled so the name fits inside the quoted filter expression: a
            // name Tech's becomes P_Name='Tech''s'.
            DataRow[] drProfile = pData.Tables[0].Select("P_Name='" + strProfileName.Replace("'", "''") + "'");
            if (drProfile != null && drProfile.Length > 0)
            {
                strReturn = drProfile[0]["P_GUID"].ToString();
            }
            return strReturn;
        }
        public Boolean AAT
        {
            get { return m_AAT; }
            set { m_AAT = value; }
        }
        public Int64 WordCount
        {
            get { return m_WordCount; }
            set { m_WordCount = value; }
        }
        public CTSEUtils.SEJobType JobType
        {
            get { return m_JobType; }
            set { m_JobType = value; }
        }
    }
}
