/*
 * Runs one of two dictionary jobs against the server in a small topmost dialog, chosen by the job
 * type passed to the constructor: downloading the user's dictionary into the local store, or
 * packaging the local dictionary, uploading it for compilation and then polling the compilation
 * queue. Each network step runs on a BackgroundWorker whose DoWork fills a result object and hands
 * it out through ReportProgress and e.Result. Labels and the status image are therefore changed
 * only on the UI thread, in the ProgressChanged and RunWorkerCompleted handlers. The compile path
 * chains the workers: the upload worker yields a queue id, its completion handler stores it in
 * m_CSQueueId and enables the timer, and each tick starts the status worker until a Completed or
 * Error result switches the timer off. All HTTP calls share the same proxy and default-credential
 * setup and turn WebException statuses into user-facing text through GetWebExceptionStatusText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;
using System.IO;
using System.Net;

using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TCCCommon;
using System.Diagnostics;

using System.Text;

namespace Talnolia.TransClient.TCCDP
{
    public partial class frmTCCDP : Form
    {
        /// <summary>
        /// Constructor to Initialize the Form Object
        /// </summary>
        /// <param name="JobType"></param>
        public frmTCCDP(CTCCDPUtils.DPJob JobType)
        {
            InitializeComponent();
            m_JobType = JobType;
            // When the configuration asks for a secure connection, the check of a
            // CTransCertificate instance replaces ServicePointManager's validation callback, which
            // applies to every HTTPS request in the process, not only to the ones this form makes.
            if (TCCConfig.IsSecure)
            {
                CTransCertificate objCertificate = new CTransCertificate();
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(objCertificate.RemoteCertificateValidationCallback);
            }
        }

        /// <summary>
        /// Read in frmTCCDP_Load to choose which worker starts; values other than DownloadDict and
        /// CompileDict start no worker.
        /// </summary>
        private CTCCDPUtils.DPJob m_JobType;

        private const string CONST_USE_HTTPS = "UseHttps";

        /// <summary>
        /// Queue id returned by the compilation upload. It is set only when the upload worker
        /// finishes in the Queuing state, and it is passed to every status poll; zero means nothing
        /// has been queued yet.
        /// </summary>
        private long m_CSQueueId = 0;

        #region Dictionary Download

        /// <summary>
        /// Runs on a worker thread and must not touch controls, so it reports each stage by passing
        /// the result object to ReportProgress and leaves the final state in e.Result. The
        /// percentage is 100 on every call and carries no meaning; only UserState is read.
        /// </summary>
        private void bkDicDownloader_DoWork(object sender, DoWorkEventArgs e)
        {
            CTCCDPUtils.DownloadDictResult result = new CTCCDPUtils.DownloadDictResult();
            result.ErrorMsg = "";
            BackgroundWorker worker = sender as BackgroundWorker;

            // The job is built in frmTCCDP_Load from the current user's email, localisation id and
            // product type.
            CTCCDPUtils.DownloadDictJob job = (CTCCDPUtils.DownloadDictJob)e.Argument;
            try
            {
                if (job == null)
                {
                    result.Status = CTCCDPUtils.DictDownloadStatus.Error;
                    result.ErrorMsg = "Invalid Job";
                }
                else
                {
                    XmlDocument objRes = null;
                    string ErrorText = "";
                    result.Status = CTCCDPUtils.DictDownloadStatus.Downloading;
                    worker.ReportProgress(100, result);
                    // DownloadUSD returns false for transport errors, for an empty response root
                    // or for an Error element; in each case its ErrorText becomes the message
                    // shown.
                    if (this.DownloadUSD(job.EMail, job.LOCId, job.ProductType, out ErrorText, out objRes))
                    {
                        if (objRes != null)
                        {
                            result.Status = CTCCDPUtils.DictDownloadStatus.Updating;
                            worker.ReportProgress(100, result);
                            // The local store is written only after a successful download with
                            // content. Completed is set only if this call returns without
                            // throwing; an exception here is caught below and reported as Error
                            // instead.
                            CTDMFileHandler.DownloadDictionary(job.EMail, objRes);
                            result.Status = CTCCDPUtils.DictDownloadStatus.Completed;
                        }
                        else
                        {
                            result.Status = CTCCDPUtils.DictDownloadStatus.Error;
                            result.ErrorMsg = "There has been a problem in downloding the dictionary. Please try again.";
                        }
                    }
                    else
                    {
                        result.Status = CTCCDPUtils.DictDownloadStatus.Error;
                        result.ErrorMsg = ErrorText;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the local dictionary update, ends the job as
                // Error with the exception message, so the completion handler still gets a result
                // to display.
                result.Status = CTCCDPUtils.DictDownloadStatus.Error;
                result.ErrorMsg = ex.Message.ToString();
            }
            e.Result = result;
            
        
        }

        /// <summary>
        /// Runs on the UI thread, which makes it the place where intermediate stages such as
        /// Downloading and Updating reach the labels.
        /// </summary>
        private void bkDicDownloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CTCCDPUtils.DownloadDictResult result = (CTCCDPUtils.DownloadDictResult)e.UserState;
            if (result == null)
            {
                return;
            }
            this.SetDownloadStatus(result.Status, result.ErrorMsg);

        }

        /// <summary>
        /// Shows the final Completed or Error state that DoWork left in e.Result.
        /// </summary>
        private void bkDicDownloader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CTCCDPUtils.DownloadDictResult result = e.Result as CTCCDPUtils.DownloadDictResult;
            if (result == null)
            {
                return;
            }
            this.SetDownloadStatus(result.Status, result.ErrorMsg);
        }

        /// <summary>
        /// Maps a download stage to an image from imgLStatus by index and to a status text. The
        /// indices follow the key order set in the designer: 4 is Being_Downloaded, 7 Updating, 5
        /// Completed and 6 Error, so reordering the image list changes what is shown. The OK button
        /// is revealed only for Completed and Error, the two states after which the worker has
        /// finished.
        /// </summary>
        private void SetDownloadStatus(CTCCDPUtils.DictDownloadStatus pStatus, string pErrorText)
        {
            switch (pStatus)
            {
                case CTCCDPUtils.DictDownloadStatus.Downloading:
                    lblStatusImage.Image = this.imgLStatus.Images[4];
                    lblStatusVal.Text = "Being Downloaded";
                    break;
                case CTCCDPUtils.DictDownloadStatus.Updating:
                    lblStatusImage.Image = this.imgLStatus.Images[7];
                    lblStatusVal.Text = "Updating the local dictionary";
                    break;
                case CTCCDPUtils.DictDownloadStatus.Completed:
                    lblStatusImage.Image = this.imgLStatus.Images[5];
                    lblStatusVal.Text = "Dictionary download completed";
                    btnOK.Visible = true;
                    break;
                case CTCCDPUtils.DictDownloadStatus.Error:
                    lblStatusImage.Image = this.imgLStatus.Images[6];
                    // For errors, the message itself replaces the status caption.
                    lblStatusVal.Text = pErrorText;
                    btnOK.Visible = true;
                    break;

            }
        }
        
        #endregion

        #region DownloadXMLFile

        /// <summary>
        /// This method downloads the USD for the user
        /// </summary>
        /// <param name="strEMail"></param>
        /// <returns></returns>
        private bool DownloadUSD(string strEMail, string LOCId, string ProductType,  out string ErrorText, out XmlDocument objRes)
        {
            // Sends a GET request to the download URL with query parameters, loads the UTF-8 reply
            // as XML and decides success from its shape. Only the email is escaped: an address
            // part such as "j doe" becomes "j%20doe", while LOCId and ProductType are appended as
            // given, after RequestType=8. On success objRes holds the reply for
            // CTDMFileHandler.DownloadDictionary.
            bool res = true;
            ErrorText = "";
            objRes = null;

            try
            {
                string strURL = TCCConfig.DownloadDictURL;
                strURL = strURL + "?Email=" + Uri.EscapeDataString(strEMail);
                strURL = strURL + "&RequestType=8&localizationID=" + LOCId;
                strURL = strURL + "&ProductType=" + ProductType;
                WebClient objWeb = new WebClient();
                WebRequest request = WebRequest.Create(strURL);

                IWebProxy objProxy;

                // If a system proxy exists and does not bypass this URL, it is given the logged-on
                // user's credentials so that an authenticating proxy accepts the request.
                objProxy = request.Proxy;
                if (objProxy != null)
                {
                    if (!objProxy.IsBypassed(new Uri(strURL)))
                    {
                        objProxy.Credentials = CredentialCache.DefaultCredentials;
                        request.Proxy = objProxy;
                    }
                }

                request.UseDefaultCredentials = true;  //fix for MBMI20055076 TransClientUI:安全问题将造成一个TransClient用户在未经认证的情况下无法上传或者下载现有或新创建的词典.
                WebResponse response = request.GetResponse();
                Stream s = response.GetResponseStream();
                // The reply is decoded as UTF-8 whatever encoding the response headers name.
                Encoding enc = Encoding.GetEncoding("utf-8");
                StreamReader sr = new StreamReader(s, enc);
                objRes = new XmlDocument();
                objRes.Load(sr);
                response.Close();
                // An empty root element means the server holds no dictionary for this user; that
                // counts as a failure with guidance rather than as an empty download.
                if (objRes.DocumentElement.ChildNodes.Count == 0)
                {
                    ErrorText = "We could not find your dictionary in Talnolia Central. You can compile your dictionary using Talnolia Dictionary Manager.";
                    res = false;
                }
                else
                {

                    XmlNode objErrorNode;

                    // A root with children can still be an error reply. The ErrorMessage attribute
                    // of a TalnoliaResponse/Error element is then returned; objRes stays set, but
                    // the false result keeps callers from using it.
                    objErrorNode = objRes.SelectSingleNode("//TalnoliaResponse/Error");
                    if (objErrorNode != null)
                    {
                        ErrorText = objErrorNode.Attributes["ErrorMessage"].Value.ToString();
                        res = false;
                    }
                }
            }
            catch (WebException webEx)
            {
                // Connection-level failures get short messages chosen by status; any other
                // exception, such as malformed XML, passes its own message.
                res = false;
                ErrorText = GetWebExceptionStatusText(webEx.Status);
            }
            catch (Exception exp)
            {
                res = false;
                ErrorText = exp.Message;
            }
            return res;
        }
        #endregion

        #region Compilation

        /// <summary>
        /// Translates the numeric queue status from the status service into the form's compile
        /// stages. Only 0, 1, 8 and 9 are recognised; any other code, for example 5, keeps the
        /// initial Error value, which also stops the polling timer. A reply with Status "8" yields
        /// Compiling and polling continues, while "9" yields Completed and polling stops.
        /// </summary>
        private CTCCDPUtils.DictCompileStatus ConvertCSQueueStatus(int CSStatus)
        {
            CTCCDPUtils.DictCompileStatus status = CTCCDPUtils.DictCompileStatus.Error;
            switch (CSStatus)
            {
                case 0: //Error
                    status = CTCCDPUtils.DictCompileStatus.Error;
                    break;
                case 1: //Queuing
                    status = CTCCDPUtils.DictCompileStatus.Queuing;
                    break;
                case 8: //Compiling
                    status = CTCCDPUtils.DictCompileStatus.Compiling;
                    break;
                case 9:
                    status = CTCCDPUtils.DictCompileStatus.Completed;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Turns a WebException status into the text shown in the status label. Connection and
        /// name-resolution failures share one message and both proxy statuses share another. Every
        /// status not listed, such as ProtocolError for an HTTP error code, gets the generic
        /// message.
        /// </summary>
        private string GetWebExceptionStatusText(WebExceptionStatus Status) 
        {
            string ErrorText;
            switch (Status) 
            {
                case WebExceptionStatus.ConnectFailure:
                    ErrorText = " Please check your connection to the internet";
                    break;
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    ErrorText = " Proxy problem";
                    break;
                case WebExceptionStatus.RequestProhibitedByProxy:
                    ErrorText = " Proxy problem";
                    break;
                case WebExceptionStatus.Timeout:
                    ErrorText = " Timeout";
                    break;
                case WebExceptionStatus.UnknownError:
                    ErrorText = " Unknown problem";
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    ErrorText = " Please check your connection to the internet";
                    break;
                default:
                    ErrorText = "There has been a problem in connecting to Talnolia Central. Please try again.";
                    break;
            }
            return ErrorText;
        }
        /// <summary>
        /// Compile counterpart of SetDownloadStatus, using image indices 0 Capturing, 1
        /// Being_Uploaded, 2 Queuing, 3 Being_Translated, 5 Completed and 6 Error from the
        /// designer's key order. Capturing and Uploading come from the upload worker, Queuing from
        /// both workers, and Compiling and Completed only from the status worker. As with
        /// downloads, the OK button appears only on Completed or Error.
        /// </summary>
        private void SetJobCompileStatus(CTCCDPUtils.DictCompileStatus pStatus, string pErrorText)
        {
            switch (pStatus)
            {
                case CTCCDPUtils.DictCompileStatus.Capturing:
                    lblStatusImage.Image = this.imgLStatus.Images[0];
                    lblStatusVal.Text = "Capturing your local dictionary";
                    break;
                case CTCCDPUtils.DictCompileStatus.Uploading:
                    lblStatusImage.Image = this.imgLStatus.Images[1];
                    lblStatusVal.Text = "Dictionary being uploaded";
                    break;
                case CTCCDPUtils.DictCompileStatus.Queuing:
                    lblStatusImage.Image = this.imgLStatus.Images[2];
                    lblStatusVal.Text = "Queuing";
                    break;
                case CTCCDPUtils.DictCompileStatus.Compiling:
                    lblStatusImage.Image = this.imgLStatus.Images[3];
                    lblStatusVal.Text = "Dictionary being compiled";
                    break;
                case CTCCDPUtils.DictCompileStatus.Completed:
                    lblStatusImage.Image = this.imgLStatus.Images[5];
                    lblStatusVal.Text = "Dictionary compilation completed";
                    btnOK.Visible = true;
                    break;
                case CTCCDPUtils.DictCompileStatus.Error:
                    lblStatusImage.Image = this.imgLStatus.Images[6];
                    lblStatusVal.Text = pErrorText;
                    btnOK.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Starts the job chosen at construction. The download job is built here on the UI thread
        /// from the current user's profile and passed as the worker argument; the compile worker
        /// needs no argument because GetDictionaryForCompile reads the user itself.
        /// </summary>
        private void frmTCCDP_Load(object sender, EventArgs e)
        {
            switch (m_JobType)
            {
                case CTCCDPUtils.DPJob.DownloadDict:
                    {
                        this.lblCaption.Text = "Please wait while your dictionary is downloaded from Talnolia Central";
                        CTCCDPUtils.DownloadDictJob job = new CTCCDPUtils.DownloadDictJob();
                        job.EMail = TCCUser.TransClientUser.EmailAddress;
                        job.LOCId = TCCUser.TransClientUser.LocalisationLanguageId;
                        job.ProductType = TCCUser.TransClientUser.ProductType.ToString();
                        this.bkDicDownloader.RunWorkerAsync(job);
                    }
                    break;
                case CTCCDPUtils.DPJob.CompileDict:
                    {
                        this.lblCaption.Text = "Please wait while your dictionary is uploaded to Talnolia Central and compiled";
                        this.bkDictUploader.RunWorkerAsync();
                    }
                    break;
            }
        
        }

        /// <summary>
        /// Closes the dialog; the button is made visible by the status setters on Completed or
        /// Error.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the compile request and writes it to a uniquely named XML file, returning its
        /// path in DictFilePath. The user's dictionary XML and its GUID come from
        /// CDictionaryCompile; the XML is encrypted to Base64 for the File element, and user,
        /// licence, language and profile details become Header attributes. On failure it logs the
        /// exception and returns false with ErrorText set, and DictFilePath stays empty because it
        /// is cleared before any work starts.
        /// </summary>
        public bool GetDictionaryForCompile(ref string DictFilePath, ref string ErrorText)
        {
            bool res = true;
            string TransportFilePath = "";
            DictFilePath = TransportFilePath;
            ErrorText = "";
            try
            {
                string strGUID = "";
                CDictionaryCompile obCompile = new CDictionaryCompile();
                string strUSDXML = obCompile.GetUserUSD(TCCUser.TransClientUser.EmailAddress, ref strGUID);
                Talnolia.Common.CTransEncryption objEnc = new Talnolia.Common.CTransEncryption();
                string strEncrypted = objEnc.EncryptBase64(strUSDXML);

                string strForProduct = "";

                // Product code sent in the header: 1 for Light, 2 for Pro, 3 for Corp, tested in
                // that order. A user matching none of them sends an empty ProductType.
                if (TCCUser.TransClientUser.IsLightUser)
                {
                    strForProduct = "1";
                }
                else if (TCCUser.TransClientUser.IsProUser)
                {
                    strForProduct = "2";
                }
                else if (TCCUser.TransClientUser.IsCorpUser)
                {
                    strForProduct = "3";
                }
                string strTLangs = "";
                // Target languages come from the configuration entry for the source language and
                // are stored pipe-separated, so "fr|de|es" becomes "fr,de,es". An empty value
                // leaves TargetLanguage empty.
                string strTargetLangs = CTCCDPUtils.GetConfigKeyValue(TCCUser.TransClientUser.SourceLanguageForTCC, "Targets");
                if (strTargetLangs.Length > 0)
                {
                    strTargetLangs = strTargetLangs.Replace("|", ",");
                }
                strTLangs = strTargetLangs;
                // Local time as month, day, year and 24-hour clock for UserDateTime; in a .NET
                // format string the "/" is replaced by the current culture's date separator.
                string strDateTime = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
                //****MBMI20457736 Compiling errors due to TC username string****//
                StringBuilder Request = new StringBuilder();
                Request.Append("<TalnoliaRequest>");
                // Only the email goes through SecurityElement.Escape, so a quote or ampersand in
                // it stays inside the attribute; the other header values are inserted as they are.
                Request.Append("<Header EMailAddress='" + System.Security.SecurityElement.Escape(TCCUser.TransClientUser.EmailAddress) + "' ");
                Request.Append("ProductType='" + strForProduct + "' ");
                Request.Append("RequestType='8' ");
                Request.Append("EncryptVersion='2' ");
                Request.Append("ActivationCode='" + TCCUser.TransClientUser.ActivationCode + "' ");
                Request.Append("MachineID='" + TCCUser.TransClientUser.MachineId + "' ");
                Request.Append("localizationID='" + TCCUser.TransClientUser.LocalisationLanguageId + "' ");
                Request.Append("SourceLanguage='" + TCCUser.TransClientUser.SourceLanguageForTCC + "' ");
                Request.Append("TargetLanguage='" + strTLangs + "' ");
                Request.Append("GUID='" + strGUID + "' ");
                Request.Append("UserDateTime='" + strDateTime + "' >");
                // The profile XML from CDictionaryCompile is inserted as raw markup inside the
                // Profiles element.
                Request.Append("<Profiles>" + obCompile.GetProfilesForUpload(TCCUser.TransClientUser.EmailAddress) + "</Profiles>"); //MBMI20021220_0096::Don't upload all the TMX files for each profile to TC while compiling a dictionary
                Request.Append("</Header>");
                Request.Append("<File>" + strEncrypted + "</File>");
                Request.Append("</TalnoliaRequest>");

                //****End MBMI20457736 Compiling errors due to TC username string****//
                XmlDocument objRequest = new XmlDocument();
                // Parsing the built string checks that it is well-formed XML; a malformed value
                // makes LoadXml throw, and the general catch turns that into a false result.
                objRequest.LoadXml(Request.ToString());

                string strFLocation = Common.CTransRegistry.GetFolderPath();
                // Transport files live in a Talnolia\Compilation folder under the path from the
                // registry, created on first use; CreateDirectory also creates any missing parent
                // folders.
                string strFLocation1 = strFLocation + @"\Talnolia\Compilation";

                if (Directory.Exists(strFLocation1) == false)
                {
                    Directory.CreateDirectory(strFLocation1);
                }

                // A new GUID per call names the file, so repeated compiles do not overwrite each
                // other; the upload worker deletes the file after its upload attempt.
                Guid objGuid = Guid.NewGuid();
                TransportFilePath = strFLocation1 + @"\" + objGuid + ".xml";
                objRequest.Save(TransportFilePath);

                DictFilePath = TransportFilePath;

            }

            catch (CTransClientTDMEx exp)
            {
                // TDM exceptions supply their display text through ErrorMessage, other exceptions
                // through Message; both paths write to the event log before returning false.
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exp);
                res = false;
                ErrorText = exp.ErrorMessage;
            }

            catch (Exception exp)
            {
                Talnolia.Common.CTransEvents.Log(this, EventLogEntryType.Error, exp);
                res = false;
                ErrorText = exp.Message;

            }

            return res;
        }

        /// <summary>
        /// POSTs the transport file to the compilation URL with WebClient.UploadFile, which sends
        /// it as a multipart form upload, and parses the byte reply as XML. With no Error element,
        /// the root's QueueId attribute is returned in CSQueueId; otherwise the server's
        /// ErrorMessage is returned with false. CSQueueId is reset to 0 first, so a failed call
        /// does not return an old id.
        /// </summary>
        private bool UploadFile(string pFilePath, ref string ErrorText, ref long CSQueueId)
        {
            bool res = true;
            ErrorText = "";
            CSQueueId = 0;

            try
            {
                string URL = TCCConfig.CompilationURL;

                // Create a new WebClient instance.
                WebClient myWebClient = new WebClient();
                IWebProxy objProxy;

                objProxy = myWebClient.Proxy;
                // Same proxy credential handling as the download and status requests.
                if (objProxy != null)
                {
                    if (!objProxy.IsBypassed(new Uri(URL)))
                    {
                        objProxy.Credentials = CredentialCache.DefaultCredentials;
                        myWebClient.Proxy = objProxy;
                    }
                }
                myWebClient.UseDefaultCredentials = true;  //fix for MBMI20055076 TransClientUI:安全问题将造成一个TransClient用户在未经认证的情况下无法上传或者下载现有或新创建的词典.

                byte[] responseArray = myWebClient.UploadFile(URL, "POST", pFilePath);

                // The reply bytes are copied into a stream rewound to the start, so that
                // XmlDocument.Load reads the whole reply and detects its encoding from the bytes.
                Stream objStream = new MemoryStream();
                objStream.Write(responseArray, 0, responseArray.Length);
                objStream.Position = 0;
                XmlDocument objDoc = new XmlDocument();
                objDoc.Load(objStream);

                // Upload errors are looked up under TalnoliaRequest. The download and status
                // parsers look under TalnoliaResponse.
                XmlNode objNode = objDoc.SelectSingleNode("//TalnoliaRequest/Error");
                if (objNode == null)
                {
                    // A missing or non-numeric QueueId throws, and the general catch reports its
                    // message.
                    CSQueueId = System.Convert.ToInt64(objDoc.DocumentElement.Attributes["QueueId"].Value);
                }
                else
                {
                    ErrorText = objNode.Attributes["ErrorMessage"].Value;
                    res = false;
                }
            }


            catch (WebException webEx)
            {
                res = false;
                ErrorText = GetWebExceptionStatusText(webEx.Status);
            }
            catch (Exception exp)
            {
                res = false;
                ErrorText = exp.Message;
            }

            return res;
        }

        /// <summary>
        /// Upload pipeline on a worker thread: capture the dictionary into a transport file, upload
        /// it, record the queue id locally, and leave Queuing as the final result so the completion
        /// handler can start polling. Each stage change is pushed through ReportProgress. e.Result
        /// is assigned in finally, so an exception also ends with an Error result reaching
        /// RunWorkerCompleted.
        /// </summary>
        private void bkDictUploader_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            CTCCDPUtils.DictCompileResult result = new CTCCDPUtils.DictCompileResult();
            try
            {
                string CompileFilePath = "";
                string ErrorText = "";
                result.Status = CTCCDPUtils.DictCompileStatus.Capturing;
                worker.ReportProgress(100, result);
                if (this.GetDictionaryForCompile(ref CompileFilePath, ref ErrorText))
                {
                    result.Status = CTCCDPUtils.DictCompileStatus.Uploading;
                    worker.ReportProgress(100, result);
                    long CSQueueId=0;
                    if (this.UploadFile(CompileFilePath, ref ErrorText, ref CSQueueId))
                    {
                        CDictionaryCompile objCompile = new CDictionaryCompile();
                        // A local compile log entry is created for the queue id, so that later
                        // status polls can update it through UpdateCLogStatus.
                        objCompile.CreateCLog(TCCUser.TransClientUser.EmailAddress, CSQueueId, 1);
                        result.Status = CTCCDPUtils.DictCompileStatus.Queuing;
                        result.CSQueueId = CSQueueId;
                        worker.ReportProgress(100,result);
                        
                    }
                    else
                    {
                        result.Status = CTCCDPUtils.DictCompileStatus.Error;
                        result.ErrorMsg = ErrorText;
                    }
                    // The transport file is removed whether the upload succeeded or failed; it is
                    // only needed for the POST.
                    if (File.Exists(CompileFilePath))
                    {
                        File.Delete(CompileFilePath);
                    }

                }
                else
                {
                    // When capturing fails, no file path was returned, so nothing is deleted.
                    result.Status = CTCCDPUtils.DictCompileStatus.Error;
                    result.ErrorMsg = ErrorText;
                }
            }
            catch (Exception ex)
            {
                result.Status = CTCCDPUtils.DictCompileStatus.Error;
                result.ErrorMsg = ex.Message;
            }
            finally
            {
                e.Result = result;
            }

        }

        /// <summary>
        /// Only a Queuing result, meaning a successful upload, starts the poll. The queue id is
        /// copied to m_CSQueueId before the timer is enabled, so the first tick, ten seconds later
        /// given the designer interval, sends the right id.
        /// </summary>
        private void bkDictUploader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CTCCDPUtils.DictCompileResult result = e.Result as CTCCDPUtils.DictCompileResult;
            if (result == null)
            {
                return;
            }
            this.SetJobCompileStatus(result.Status, result.ErrorMsg);
            
            if (result.Status == CTCCDPUtils.DictCompileStatus.Queuing)
            {
                m_CSQueueId = result.CSQueueId;
                this.tmrJobCompile.Enabled = true;
            }

        }

        /// <summary>
        /// Shows the Capturing, Uploading and Queuing stages on the UI thread as the upload worker
        /// reports them.
        /// </summary>
        private void bkDictUploader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            CTCCDPUtils.DictCompileResult result = e.UserState as CTCCDPUtils.DictCompileResult;
            if (result == null)
            {
                return;
            }
            this.SetJobCompileStatus(result.Status, result.ErrorMsg);

        }
        #endregion

        #region Compilation Status

        /// <summary>
        /// Asks the status service about one queue entry and returns its raw status code and text.
        /// The reply's TalnoliaResponse/Header carries Status: code "0" means the server reports a
        /// failure and its ErrorText is returned, while any other code comes with a
        /// StatusDescription. The method returns true whenever a reply was read, even for "0", and
        /// false only for transport or parsing exceptions, in which case QueueStatus stays empty.
        /// </summary>
        private bool GetStatus(string CSQueueId, ref string QueueStatus, ref string QueueStatusDesc, ref string ErrorText)
        {
            bool res = true;
            ErrorText = "";
            QueueStatus = "";
            QueueStatusDesc = "";
            try
            {
                string strURL = TCCConfig.CompilationStatusURL;
                // For queue id 42 the query becomes ?QueueId=42&Version=1.
                strURL = strURL + "?QueueId=" + CSQueueId + "&Version=1";
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strURL);
                IWebProxy objProxy;

                objProxy = request.Proxy;
                if (objProxy != null)
                {
                    if (!objProxy.IsBypassed(new Uri(strURL)))
                    {
                        objProxy.Credentials = CredentialCache.DefaultCredentials;
                        request.Proxy = objProxy;
                    }
                }
                request.UseDefaultCredentials = true;  //fix for MBMI20055076 TransClientUI:安全问题将造成一个TransClient用户在未经认证的情况下无法上传或者下载现有或新创建的词典.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                Stream s = response.GetResponseStream();
                Encoding enc = Encoding.GetEncoding("utf-8");
                StreamReader sr = new StreamReader(s, enc);
                XmlDocument objRes;
                objRes = new XmlDocument();
                objRes.Load(sr);
                response.Close();

                // The path is relative to the document, so Header must sit directly under a
                // TalnoliaResponse root; a missing node or attribute throws, and its exception
                // message is returned.
                string strQStatus = objRes.SelectSingleNode("TalnoliaResponse/Header").Attributes["Status"].Value;
                QueueStatus = strQStatus;
                if (strQStatus == "0")
                {
                    ErrorText = objRes.SelectSingleNode("TalnoliaResponse/Header").Attributes["ErrorText"].Value;
                }
                else
                {
                    QueueStatusDesc = objRes.SelectSingleNode("TalnoliaResponse/Header").Attributes["StatusDescription"].Value;
                }
            }
            catch (WebException webEx)
            {
                res = false;
                ErrorText = GetWebExceptionStatusText(webEx.Status);

            }
            catch (Exception exp)
            {
                res = false;
                ErrorText = exp.Message;
            }
            return res;
        }

        /// <summary>
        /// Runs one status poll for the queue id passed by the timer tick; the long argument
        /// travels to GetStatus as a string and back to a number for the result. The returned code
        /// is mapped by ConvertCSQueueStatus, and the local compile log gets the code plus either
        /// the error text or the status description, so the log matches what the dialog shows.
        /// </summary>
        private void bkCompileStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            string CSQueueId = e.Argument.ToString();
            CTCCDPUtils.DictCompileResult result = new CTCCDPUtils.DictCompileResult();
            result.CSQueueId = Convert.ToInt64(CSQueueId);
            string QueueStatus="";
            string ErrorMsg="";
            string QueueStatusDesc="";
            try
            {
                if (GetStatus(CSQueueId, ref QueueStatus, ref QueueStatusDesc, ref ErrorMsg))
                {
                    // Convert.ToInt32 throws on a non-numeric code, and the catch turns that into
                    // Error.
                    result.Status = this.ConvertCSQueueStatus(Convert.ToInt32(QueueStatus));
                    result.ErrorMsg = ErrorMsg;
                }
                else
                {
                    result.Status = CTCCDPUtils.DictCompileStatus.Error;
                    result.ErrorMsg = ErrorMsg;
                }

                // After a GetStatus failure QueueStatus is empty, so the log entry is updated with
                // an empty code and the transport error message.
                CDictionaryCompile objCompile = new CDictionaryCompile();
                if (result.Status == CTCCDPUtils.DictCompileStatus.Error)
                {
                    objCompile.UpdateCLogStatus(TCCUser.TransClientUser.EmailAddress, result.CSQueueId, QueueStatus, result.ErrorMsg);
                }
                else
                {
                    objCompile.UpdateCLogStatus(TCCUser.TransClientUser.EmailAddress, result.CSQueueId, QueueStatus, QueueStatusDesc);
                }
            }
            catch (Exception ex)
            {
                result.Status = CTCCDPUtils.DictCompileStatus.Error;
                result.ErrorMsg = ex.Message;
            }
            e.Result = result;


        }

        /// <summary>
        /// Stops polling on Completed or Error before updating the display; Queuing and Compiling
        /// leave the timer running for the next tick.
        /// </summary>
        private void bkCompileStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CTCCDPUtils.DictCompileResult result = e.Result as CTCCDPUtils.DictCompileResult;
            if (result == null)
            {
                return;
            }
            if (result.Status == CTCCDPUtils.DictCompileStatus.Completed || result.Status == CTCCDPUtils.DictCompileStatus.Error)
            {
                this.tmrJobCompile.Enabled = false;
            }
            this.SetJobCompileStatus(result.Status, result.ErrorMsg);

        }

        /// <summary>
        /// Fires every ten seconds while enabled. A poll is skipped if the previous one is still
        /// running, so at most one status request is in flight and RunWorkerAsync is not called on
        /// a busy worker, which would throw.
        /// </summary>
        private void tmrJobCompile_Tick(object sender, EventArgs e)
        {
            if (!this.bkCompileStatus.IsBusy)
            {
                this.bkCompileStatus.RunWorkerAsync(this.m_CSQueueId);
            }
        }
#endregion

    }
}
