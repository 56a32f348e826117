namespace Talnolia.TransClient.TCC
{
    public class CTransEnumerations
    {
        /// <summary>
        /// Preference ids of the corporate web service (CTransWebService.QueryUserPreferences).
        /// 11 and 12 are the ids the Word add-in uses for alternate translations and formality.
        /// </summary>
        public enum QueryUserPref
        {
            Use_Translation_Service_For_TCC = 4,
            MaximumSizeOfDocument = 8,
            Send_Differences_Before_Start_Compositing = 9,
            Send_Differences_Before_Final_Download = 10,
            MultiMode_Translation_For_TCC = 11,
            Formality_For_TCC = 12
        }
    }
}
