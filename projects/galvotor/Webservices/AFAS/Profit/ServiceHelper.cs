/*
 * Builds SOAP clients for two Profit app-connector endpoints on a given server and forwards calls
 * to them, returning the service's string or byte results. Every public call creates a fresh
 * client through a private factory that assembles an HTTPS URL, configures a transport-secured
 * binding and applies the caller's proxy settings, so no state is shared between calls.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Webservices;
using galvotor.Webservices.AFAS.Profit.AppConnectorGetService;
using galvotor.Webservices.AFAS.Profit.AppConnectorSubjectService;
using System;
using System.ServiceModel;

namespace galvotor.Webservices.AFAS.Profit
{
    public class ServiceHelper
    {
        #region Constructor

        public ServiceHelper()
        {
        }

        #endregion Constructor

        #region Appconnectorget

        /// <summary>
        /// Pass-through to the get connector; skip and take are forwarded unchanged for the service
        /// to page the rows.
        /// </summary>
        public string GetData(string serverName, ProxyConfig proxySettings, string token, string connectorId, string filtersXml, int skip, int take)
        {
            var objectResult = GetAppConnectorGetService(serverName, proxySettings).GetData(token, connectorId, filtersXml, skip, take);

            return objectResult;
        }

        private ConnectorAppGetSoapClient GetAppConnectorGetService(string serverName, Library.ConfigItems.Config.ConfigItems.ProxyConfig proxySettings)
        {
            string serviceLocation = "/Profitservices/appconnectorget.asmx";

            WebserviceContext context = new WebserviceContext();
            context.Url = GetUrl("https", serverName + serviceLocation);
            context.Proxy = proxySettings.GetWebserviceProxy();

            // Transport security requires the endpoint to be HTTPS, which matches the scheme
            // passed to GetUrl.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Name = "Soap";
            // Both timeouts are one hour (1 h, 0 min, 0 s).
            binding.SendTimeout = new TimeSpan(1, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);
            // int.MaxValue is the largest value the property accepts.
            binding.MaxReceivedMessageSize = int.MaxValue;
            // In buffered transfer mode WCF requires MaxBufferSize to equal
            // MaxReceivedMessageSize, so both are set to the same value.
            binding.MaxBufferSize = int.MaxValue;

            EndpointAddress endpoint = new EndpointAddress(context.Url);
            var service = new ConnectorAppGetSoapClient(binding, endpoint);

            // Runs after the client is constructed because the proxy settings are applied to that
            // client instance.
            context.Proxy.SetProxySettings(service);

            return service;
        }

        #endregion Appconnectorget

        #region AppconnectorSubject

        private ConnectorAppSubjectSoapClient GetAppConnectorSubjectService(string serverName, Library.ConfigItems.Config.ConfigItems.ProxyConfig proxySettings)
        {
            string serviceLocation = "/Profitservices/appconnectorsubject.asmx";

            WebserviceContext context = new WebserviceContext();
            serverName = serverName.Replace("https://", "");
            context.Url = GetUrl("https", serverName + serviceLocation);
            context.Proxy = proxySettings.GetWebserviceProxy();

            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Name = "Soap";
            // Messages above 20,000,000 bytes are rejected, while the reader quotas allow strings
            // and arrays of up to 200,000,000.
            binding.MaxBufferPoolSize = 20000000;
            binding.MaxBufferSize = 20000000;
            binding.MaxReceivedMessageSize = 20000000;
            binding.ReaderQuotas.MaxDepth = 32;
            binding.ReaderQuotas.MaxArrayLength = 200000000;
            binding.ReaderQuotas.MaxStringContentLength = 200000000;
            binding.SendTimeout = new TimeSpan(1, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);

            EndpointAddress endpoint = new EndpointAddress(context.Url);
            var service = new ConnectorAppSubjectSoapClient(binding, endpoint);

            context.Proxy.SetProxySettings(service);

            return service;
        }

        public string GetSubjectAttachmentInfo(string serverName, Library.ConfigItems.Config.ConfigItems.ProxyConfig proxySettings, string token, int subjectID)
        {
            var objectResult = GetAppConnectorSubjectService(serverName, proxySettings).GetSubjectAttachmentInfo(token, subjectID);

            return objectResult;
        }

        /// <summary>
        /// Returns the attachment bytes for the given subject and file id exactly as the client
        /// call returns them.
        /// </summary>
        public byte[] GetSubjectAttachment(string serverName, Library.ConfigItems.Config.ConfigItems.ProxyConfig proxySettings, string token, int subjectID, string fileID)
        {
            var objectResult = GetAppConnectorSubjectService(serverName, proxySettings).GetAttachment(token, subjectID, fileID);

            return objectResult;
        }

        #endregion AppconnectorSubject

        #region http helpers

        private string GetUrl(string scheme, string url, int? port = null)
        {
            string portPart = "";

            if (port.HasValue)
            {
                portPart = $":{port}";
            }

            return $"{scheme}://{url}{portPart}";
        }

        #endregion http helpers

        #region Close

        /// <summary>
        /// Returns true without doing any other work.
        /// </summary>
        public bool Close()
        {
            return true;
        }

        #endregion Close
    }
}
