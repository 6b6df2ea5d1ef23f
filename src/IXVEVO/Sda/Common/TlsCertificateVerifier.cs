using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace IXVEVO.Sda.Common
{
    public class TlsCertificateVerifier : ITlsCertificateVerifier
    {
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public Collection<X509Certificate> Certificates { get; set; } = new Collection<X509Certificate>();

        public TlsCertificateVerifier()
        {
            // Registers process-wide: every HTTPS call through ServicePointManager is judged by
            // this instance, and the handler is never removed.
            ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            try
            {
                // There should be a chain and a certificate to continue
                if (chain == null) return false;

                // A certificate issued for another host is refused whoever issued it.
                if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0) return false;

                // A fresh chain is built instead of trusting the supplied one, so the platform's
                // own chain verdict in sslPolicyErrors is ignored.
                var serverChain = new X509Chain
                {
                    // Validate a chain with no revocation checking.
                    ChainPolicy =
                    {
                        RevocationMode = X509RevocationMode.NoCheck,
                        RevocationFlag = X509RevocationFlag.ExcludeRoot,
                        VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority,
                        VerificationTime = DateTime.Now,
                        UrlRetrievalTimeout = TimeSpan.Zero
                    }
                };

                // Load the intermediate certificates into the chain policys extra store for validation
                // Examples: DigiCert, Symantec, Comodo, etc.
                serverChain.ChainPolicy.ExtraStore.AddRange(Certificates.Select(c => new X509Certificate2(c.GetRawCertData())).ToArray());

                // Checked after the store is filled; a null certificate fails the same way as a
                // failed build.
                if (certificate == null)
                {
                    return false;
                }

                // Build the chain for the server certificate and check it against the known certificates
                return serverChain.Build(new X509Certificate2(certificate.GetRawCertData())) && VerifyChainThumbprints(serverChain);
            }
            catch (Exception)
            {
                // Any exception, including a malformed stored certificate, rejects the connection
                // instead of propagating.
                return false;
            }
        }

        private bool VerifyChainThumbprints(X509Chain chain)
        {
            var chainElements = chain.ChainElements.Cast<X509ChainElement>().ToList();

            // A lone self-signed certificate gives a single element and is always rejected.
            if (chainElements.Count <= 1)
            {
                return false;
            }

            // Starts at 1 so the server's own certificate is exempt; every issuer above it, root
            // included, must match a known thumbprint.
            for (var i = 1; i < chainElements.Count; i++)
            {
                if (Certificates.Select(c => new X509Certificate2(c)).All(x => x.Thumbprint != chainElements[i].Certificate.Thumbprint))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
