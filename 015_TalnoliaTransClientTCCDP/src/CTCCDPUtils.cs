/*
 * Shared definitions for dictionary publishing work: the two job kinds, progress states for
 * compiling and downloading, small parameter and result holders, progress captions, and a lookup
 * of per-language settings. GetConfigKeyValue finds an app.config section named after the strSL
 * argument and reads one key from it. It returns an empty string instead of failing when anything
 * is missing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace Talnolia.TransClient.TCCDP
{
    public class CTCCDPUtils
    {
        public enum DPJob
        {
            CompileDict,
            DownloadDict
        }

        public enum DictCompileStatus
        {
            Capturing,
            Uploading,
            Queuing,
            Compiling,
            Completed,
            Error
        }

        public enum DictDownloadStatus
        {
            Downloading,
            Updating,
            Completed,
            Error
        }

        //a job object containing the parameter required for downloading a dictionary from Dictionary Publishing
        public class DownloadDictJob
        {
            public string EMail;
            public string LOCId;
            public string ProductType;
        }

        public class DownloadDictResult
        {
            public DictDownloadStatus Status;
            public string ErrorMsg;
        }

        public class DictCompileResult
        {
            public DictCompileStatus Status;
            public string ErrorMsg;
            public long CSQueueId;
        }

        public const string CONST_DOWNLOAD_CAPTION = "Please wait while your dictionary is downloaded from Talnolia Central";
        public const string CONST_COMPILE_CAPTION = "Please wait while your dictionary is uploaded to Talnolia Central and compiled";

        //used to get the key-value pair from app.config file
        public static string GetConfigKeyValue(string strSL, string strKeyName)
        {
            // Stays empty when the section or key is absent. A missing section leaves nvcLang
            // null, and a missing key makes Get return null; either way the NullReferenceException
            // is caught.
            string strRetVal = "";
            try
            {
                // For strSL "EN", the section looked up is "LangEN".
                NameValueCollection nvcLang = (NameValueCollection)ConfigurationManager.GetSection("Lang" + strSL);
                string retValLang = nvcLang.Get(strKeyName).ToString();
                if (retValLang != null)
                {
                    strRetVal = retValLang;
                }
            }
            catch (NullReferenceException)
            {
            }
            return strRetVal;
        }
    }
}
