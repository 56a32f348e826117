// Client proxy of the corporate preferences web service (what a web reference generates): one SOAP call,
// QueryUserPreferences. TCC and the add-ins share it (namespace as TCC names it); the caller sets its address from HKLM\Software\Talnolia\WS@URL.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Talnolia.TransClient.TCC.TalnoliaWS
{
    [WebServiceBinding(Name = "CTransWebServiceSoap", Namespace = CTransWebService.CONST_NAMESPACE)]
    public class CTransWebService : SoapHttpClientProtocol
    {
        public const string CONST_NAMESPACE = "http://talnolia.local/ws";

        /// <summary>
        /// Returns the corporate preference prefId (see CTransEnumerations.QueryUserPref) of the user:
        /// "1"/"0", a number, or "" for an unknown user.
        /// </summary>
        [SoapDocumentMethod(CONST_NAMESPACE + "/QueryUserPreferences", RequestNamespace = CONST_NAMESPACE, ResponseNamespace = CONST_NAMESPACE,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string QueryUserPreferences(string email, int prefId)
        {
            object[] results = this.Invoke("QueryUserPreferences", new object[] { email, prefId });
            return (string)results[0];
        }
    }
}
