using System.Net;
using System.Net.Security;
using galvotor.Stubs.WebServices;

namespace galvotor.Tests.WebProviders
{
    /// <summary>
    /// The web service stand-ins answer over TLS with a self-signed certificate; the tests trust
    /// that one certificate (and what the platform trusts anyway).
    /// </summary>
    internal static class StubTls
    {
        private static readonly string Thumbprint = StubServer.LoadCertificate().Thumbprint;

        public static void Trust()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == SslPolicyErrors.None || (certificate != null && certificate.GetCertHashString() == Thumbprint);
        }
    }
}
