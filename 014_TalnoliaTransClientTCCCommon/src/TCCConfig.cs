/*
 * Loads the client's service addresses and button colours from an encrypted Config.xml into public
 * static fields. LoadAppConfiguration finds the file in the folder the registry names, decrypts it
 * into a stream, parses it, and copies the text of fixed child elements of a Talnolia element into
 * the fields. Until that method runs, the string fields are null and IsSecure is false.
 */
using System.Xml;
using System.IO;
using Talnolia.TransClient.Common;
using Talnolia.Common;

namespace Talnolia.TransClient.TCCCommon
{
    public static class TCCConfig
    {
        /// <summary>
        /// Element names looked up under the Talnolia node. Each one must exist in Config.xml for
        /// the load to reach its end.
        /// </summary>
        private const string CONST_TCCUPLOADURL                     = "TCCUploadURL";
        private const string CONST_TCCGETSTATUSURL                  = "TCCGetStatusURL";
        private const string CONST_TCCCANCELJOBURL                  = "TCCCancelJobURL";
        private const string CONST_TCCSETCOMPLETEJOBURL             = "TCCSetCompleteJobURL";
        private const string CONST_TCCDOWNLOADURL                   = "TCCDownloadURL";
        private const string CONST_TCCDOWNLOADDICTIONARYURL         = "TCCDownloadDictionaryURL";
        private const string CONST_PURCHASE                         = "Purchase";
        private const string CONST_TCCCOMPILATIONURL                = "TCCCompilationURL";
        private const string CONST_TCCCOMPILATIONSTATUSURL          = "TCCCompilationStatusURL";
        private const string CONST_TCCSECURE                        = "TCCSecure";
        private const string CONST_TCCBUTTONBACKCOLOR               = "TCCButtonBackColor";
        private const string CONST_TCCBUTTONBACKCOLOROE             = "TCCButtonBackColorOE";
        private const string CONST_TCCSILENTLOGIN                   = "TCCSilentLoginURL";

        /// <summary>
        /// Filled only by LoadAppConfiguration, holding each element's InnerText exactly as it is,
        /// with no trimming or format checks.
        /// </summary>
        public static string UploadURL;
        public static string GetStatusURL;
        public static string CancelURL;
        public static string SetCompleteURL;
        public static string DownloadURL;
        public static string DownloadDictURL;
        public static string UpgradeToProURL;
        public static string CompilationURL;
        public static string CompilationStatusURL;
        public static string TCCButtonBackColor;
        public static string TCCButtonBackColorOE;
        public static string TCCSilentLoginURL;
        public static bool IsSecure;

        public static void LoadAppConfiguration()
        {
            XmlDocument XMLDom = new XmlDocument();
            Stream XMLFileSream = new MemoryStream();
            // Builds the full path of Config.xml inside the folder read from the registry.
            string DirectoryPath = CTransRegistry.GetDirectoryNameFromRegistry() + "/Config.xml";
            XMLFileSream = CTransEncryption.DecryptAndLoadFileToStream(DirectoryPath);
            // XmlDocument.Load reads from the stream's current position, so rewinding to zero
            // makes it parse the whole decrypted content wherever the decrypt call left the
            // stream.
            XMLFileSream.Position = 0;
            // Every lookup below uses //Talnolia/Name. That matches Name as a direct child of a
            // Talnolia element at any depth, and SelectSingleNode takes the first match in
            // document order.
            XMLDom.Load(XMLFileSream);

            // Every element must be present under a Talnolia node; a missing one makes
            // SelectSingleNode return null and the InnerText read throws, leaving the earlier
            // fields set and the later ones unchanged.
            UploadURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCUPLOADURL).InnerText;
            GetStatusURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCGETSTATUSURL).InnerText;
            CancelURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCCANCELJOBURL).InnerText;
            SetCompleteURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCSETCOMPLETEJOBURL).InnerText;
            DownloadURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCDOWNLOADURL).InnerText;
            DownloadDictURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCDOWNLOADDICTIONARYURL).InnerText;
            // The Purchase element feeds UpgradeToProURL, so the field and element names differ
            // here.
            UpgradeToProURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_PURCHASE).InnerText;
            CompilationURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCCOMPILATIONURL).InnerText;
            CompilationStatusURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCCOMPILATIONSTATUSURL).InnerText;
            TCCSilentLoginURL = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCSILENTLOGIN).InnerText;
            string strSecure = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCSECURE).InnerText;
            // Only the exact text 1 turns IsSecure on. The text 0, true, an empty element, or a 1
            // with spaces around it all leave it false.
            if (strSecure == "1")
            {
                IsSecure = true;
            }
            else
            {
                IsSecure = false;
            }
            // The colours are stored as raw element text, and nothing here checks that they name a
            // valid colour.
            TCCButtonBackColor = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCBUTTONBACKCOLOR).InnerText;
            TCCButtonBackColorOE = XMLDom.SelectSingleNode("//Talnolia/" + CONST_TCCBUTTONBACKCOLOROE).InnerText;
            XMLDom = null;
            // Releases the decrypted stream once every value has been copied out of the document.
            XMLFileSream.Dispose();
        }
    }
}
