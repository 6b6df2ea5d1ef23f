/*
 * Contract for deciding whether a TLS server certificate is accepted.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace IXVEVO.Sda.Common
{
    public interface ITlsCertificateVerifier
    {
        /// <summary>
        /// Matches the RemoteCertificateValidationCallback signature; returning true accepts the
        /// certificate.
        /// </summary>
        bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);
    }
}
