/*
 * Builds short-lived ECDSA root and server certificates in memory. It checks
 * TlsCertificateVerifier both through its own callback and through ServicePointManager's
 * process-wide callback, which creating a verifier is expected to change. A server signed by the
 * pinned root should pass. A root with a different key, a name mismatch, the root alone, a null
 * chain or a null certificate should fail.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using IXVEVO.Sda.Common;
using Xunit;

namespace Sda.Tests
{
    /// <summary>
    /// All TLS tests stay in this class: the ServicePointManager callback is process-wide.
    /// </summary>
    public class TlsCertificateVerifierTests
    {
        private static X509Certificate2 CreateRoot(string name)
        {
            var request = new CertificateRequest("CN=" + name, ECDsa.Create(), HashAlgorithmName.SHA256);
            // Marks the certificate as a critical CA with no path-length limit, so it can issue
            // the server certificate.
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign, true));
            // The one-day margin on each side makes the root valid at once and during the test.
            return request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        }

        private static X509Certificate2 CreateServer(X509Certificate2 root)
        {
            var request = new CertificateRequest("CN=localhost", ECDsa.Create(), HashAlgorithmName.SHA256);
            // The server's two-hour validity falls inside the root's window, and both ends use the
            // same fixed serial.
            return request.Create(root, DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1), new byte[] { 1, 2, 3, 4 });
        }

        private static bool ValidateThroughServicePointManager(X509Certificate certificate)
        {
            using (var chain = new X509Chain())
            {
                // Calls whatever delegate ServicePointManager holds, with no sender, an empty
                // chain and no policy errors reported.
                return ServicePointManager.ServerCertificateValidationCallback(null, certificate, chain, SslPolicyErrors.None);
            }
        }

        [Fact]
        public void ServerIsAcceptedOnlyWhenItsIssuerIsPinned()
        {
            var root = CreateRoot("Pinned Root");
            var server = CreateServer(root);

            var pinned = new TlsCertificateVerifier();
            pinned.Certificates.Add(root);
            Assert.True(ValidateThroughServicePointManager(server));

            // The newest verifier's verdict is the one the multicast callback returns.
            var unknownIssuer = new TlsCertificateVerifier();
            // A new root with a fresh key did not sign the server, so pinning it must not accept
            // that server.
            unknownIssuer.Certificates.Add(CreateRoot("Other Root"));
            Assert.False(ValidateThroughServicePointManager(server));
        }

        [Fact]
        public void RefusesHostMismatchLoneSelfSignedNullChainAndNullCertificate()
        {
            var root = CreateRoot("Pinned Root");
            var verifier = new TlsCertificateVerifier();
            verifier.Certificates.Add(root);

            using (var chain = new X509Chain())
            {
                // Even with the issuer pinned, a name-mismatch error from the platform should make
                // the result false.
                Assert.False(verifier.ServerCertificateValidationCallback(null, CreateServer(root), chain, SslPolicyErrors.RemoteCertificateNameMismatch));
                // The pinned root presented alone, self-signed, is expected to be refused.
                Assert.False(verifier.ServerCertificateValidationCallback(null, root, chain, SslPolicyErrors.None));
                Assert.False(verifier.ServerCertificateValidationCallback(null, CreateServer(root), null, SslPolicyErrors.None));
                Assert.False(verifier.ServerCertificateValidationCallback(null, null, chain, SslPolicyErrors.None));
            }
        }
    }
}
