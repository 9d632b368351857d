using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.Logging;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.NetSuite
{
    /// <summary>
    /// SOAP calls to the NetSuite 2020.2 web services endpoint, signed with a tokenPassport.
    /// </summary>
    public partial class NetsuiteServiceHelper
    {
        /// <summary>
        /// The endpoint used when no service URL is set.
        /// </summary>
        public const string DefaultServiceUrl_v2020_2 = "https://webservices.netsuite.com/services/NetSuitePort_2020_2";

        /// <summary>
        /// Envelope of every request: {0} is the tokenPassport header, {1} the body.
        /// </summary>
        private const string EnvelopeModel_v2020_2 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
            + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
            + "<soap:Header>{0}</soap:Header><soap:Body>{1}</soap:Body></soap:Envelope>";

        private const string MessagesNamespace_v2020_2 = "urn:messages_2020_2.platform.webservices.netsuite.com";

        /// <summary>
        /// Yields the raw SOAP answers of the request: all pages of a search, else the one answer.
        /// </summary>
        public IEnumerable<string> ExecuteWebRequests_v2020_2(NetsuiteServiceHelperHttpRequest customWsRequest, NetsuiteServiceHelperHttpRequest.NetsuiteTokenBasedAccountInfo accountInfo, SoapRequest soapRequest, bool storeHeaders, string serviceUrl)
        {
            string wsPath = string.IsNullOrWhiteSpace(serviceUrl) ? DefaultServiceUrl_v2020_2 : serviceUrl;
            customWsRequest.AccountInfo = accountInfo;
            customWsRequest.SoapAction = soapRequest.SoapAction;
            customWsRequest.RequestBody = soapRequest.RequestBody;
            customWsRequest.FileTitle = soapRequest.FileTitle;

            if (soapRequest.IsSearch)
            {
                return GetCustomerSearchAdvanced(wsPath, EnvelopeModel_v2020_2, "searchMoreWithId", customWsRequest, Method.POST, storeHeaders);
            }
            return new[] { CallNetsuitePostMethod(wsPath, EnvelopeModel_v2020_2, null, customWsRequest, Method.POST, storeHeaders) };
        }

        /// <summary>
        /// Sends one request and returns the answer. A page request (SoapAction "DoSoapActionPage")
        /// is sent as operation payloadName with the body wrapped in that element; any other action
        /// is sent as it is named, with the body as given. A SOAP fault throws.
        /// </summary>
        public string CallNetsuitePostMethod(string wsPath, string modelString, string payloadName, NetsuiteServiceHelperHttpRequest wsRequest, Method methodtype, bool storeHeaders)
        {
            string action = wsRequest.SoapAction;
            string body = wsRequest.RequestBody;
            if (action == "DoSoapActionPage")
            {
                action = payloadName;
                body = "<" + payloadName + " xmlns=\"" + MessagesNamespace_v2020_2 + "\">" + body + "</" + payloadName + ">";
            }
            // NetSuite's SOAP actions start with a lower-case letter, e.g. "search".
            if (!string.IsNullOrEmpty(action))
            {
                action = char.ToLowerInvariant(action[0]) + action.Substring(1);
            }

            RestClient client = new RestClient(wsPath);
            RestRequest request = new RestRequest(methodtype);
            request.AddHeader("SOAPAction", action ?? string.Empty);
            request.AddParameter("text/xml; charset=utf-8", string.Format(modelString, wsRequest.AccountInfo.CreateTokenPassport(), body), ParameterType.RequestBody);

            Logger.Instance.Info("Netsuite request " + action + " for " + wsRequest.FileTitle);
            IRestResponse response = client.Execute(request);
            RestHelper.LogResponse(response);
            if (storeHeaders && response.Headers != null)
            {
                Logger.Instance.Debug(string.Join(Environment.NewLine, response.Headers.Select(h => h.Name + ": " + h.Value)));
            }
            RestHelper.CheckForErrors(client, response);
            return response.Content;
        }

        public XmlDocument GetDocFromSoap(string soapText)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(soapText);
            return document;
        }

        /// <summary>
        /// Reads totalRecords, totalPages, pageIndex and searchId of the searchResult element; false
        /// when there is none or its status is not a success.
        /// </summary>
        public bool ParseNetsuiteSearchResult(XmlDocument document, out NetsuiteServiceHelperHttpRequest.NetsuiteSearchResult result)
        {
            result = null;
            XmlElement searchResult = document.GetElementsByTagName("searchResult", "*").OfType<XmlElement>().FirstOrDefault();
            if (searchResult == null)
            {
                return false;
            }
            XmlElement status = Child(searchResult, "status");
            if (status == null || status.GetAttribute("isSuccess") != "true")
            {
                return false;
            }
            result = new NetsuiteServiceHelperHttpRequest.NetsuiteSearchResult
            {
                totalRecords = ToInt(Child(searchResult, "totalRecords")),
                totalPages = ToInt(Child(searchResult, "totalPages")),
                pageIndex = ToInt(Child(searchResult, "pageIndex")),
                searchId = Child(searchResult, "searchId")?.InnerText
            };
            return true;
        }

        private static XmlElement Child(XmlElement parent, string localName)
        {
            return parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName);
        }

        private static int ToInt(XmlElement element)
        {
            int value;
            return element != null && int.TryParse(element.InnerText, out value) ? value : 0;
        }
    }
}
