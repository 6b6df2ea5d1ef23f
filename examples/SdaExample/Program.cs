/*
 * A small console tool with two modes. "tls URL CERTFILE..." loads each file as a certificate into
 * a TlsCertificateVerifier, then tries an HTTP request to URL and prints whether it went through.
 * Any other arguments load the Sda settings, store one value when the arguments are exactly "set
 * NAME VALUE", then print three settings and the ServerAddresses list.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using IXVEVO.Sda.Common;
using SdaMinClient;

namespace SdaExample
{
    /// <summary>
    /// Prints the settings and servers, saves a setting with "set NAME VALUE", or pins a server's
    /// certificate with "tls URL CERTFILE...".
    /// </summary>
    public static class Program
    {
        private static readonly string[] Names = { "ServerAddresses", "WellKnownServerName", "DeviceMonitorDelay" };

        public static void Main(string[] args)
        {
            // Two arguments are enough, so a bare URL runs with no certificates loaded.
            if (args.Length >= 2 && args[0] == "tls")
            {
                var verifier = new TlsCertificateVerifier();
                // The Select is lazy, so each file is read while CopyToCollection enumerates it. A
                // missing or unreadable file throws here, before any request is made.
                Utils.CopyToCollection(verifier.Certificates, args.Skip(2).Select(X509CertificateLoader.LoadCertificateFromFile));
                try
                {
                    // Only a WebException is reported as rejected; any other exception propagates.
                    using (WebRequest.Create(args[1]).GetResponse())
                    {
                        Console.WriteLine("accepted");
                    }
                }
                catch (WebException e)
                {
                    Console.WriteLine("rejected: " + e.Message);
                }

                return;
            }

            var settings = new SdaAppConfigurationSettings();
            settings.Load();
            // Any argument shape other than exactly three with "set" first skips straight to
            // printing.
            if (args.Length == 3 && args[0] == "set")
            {
                settings.SetSetting(args[1], args[2]);
                settings.Save();
            }

            foreach (var name in Names)
            {
                Console.WriteLine(name + "=" + settings.GetSetting(name));
            }

            var servers = new Servers();
            // RemoveEmptyEntries drops blank pieces, so "a,,b," yields a and b, and an empty
            // setting yields no servers. Spaces are not trimmed, so "a, b" gives " b".
            Utils.CopyToCollection(servers, settings.GetSetting("ServerAddresses").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (var server in servers)
            {
                Console.WriteLine(server);
            }
        }
    }
}
