using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Talnolia.TransClient.TCCCommon
{
    /// <summary>
    /// Certificate check for the TCC's HTTPS connections (TCCSecure = 1 in Config.xml). It accepts a
    /// certificate that is valid, or one whose only fault is its chain (a translation server with its own,
    /// self-issued certificate); a missing certificate or one issued for another host is refused.
    /// </summary>
    public class CTransCertificate
    {
        public bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return certificate != null && (sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.None;
        }
    }
}
