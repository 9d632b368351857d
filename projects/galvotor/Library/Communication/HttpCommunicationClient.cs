using System;
using System.Net.Http;
using System.Net.Security;

namespace galvotor.Library.Communication
{
    public class HttpCommunicationClient : CommunicationClientBase
    {
        public HttpCommunicationClient(string url)
        {
            var theHandler = new WebRequestHandler();

            // Only certificates with no SSL policy errors are accepted; any name mismatch, chain
            // error or missing certificate makes the request fail.
            theHandler.ServerCertificateValidationCallback = (request, certificate, chain, errors) =>
            {
                return errors == SslPolicyErrors.None;
            };

            // With the proxy off, requests go straight to the server, so hosts reachable only
            // through a proxy will fail.
            theHandler.UseProxy = false; //REMOVES proxy lookup. This fails when switch ENVIRONMENT is missing and would cause a timeout.

            HttpClient = new HttpClient(theHandler)
            {
                BaseAddress = new Uri(url)
            };
        }


        /// <summary>
        /// The HttpClient and handler are left undisposed here.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
