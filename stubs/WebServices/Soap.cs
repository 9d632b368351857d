/*
 * Reads and writes SOAP 1.1 envelopes; every fault uses faultcode soap:Server, even for bad
 * credentials, for which SOAP 1.1 defines soap:Client.
 */
using System;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace galvotor.Stubs.WebServices
{
    /// <summary>Reading SOAP 1.1 requests and writing answers and faults.</summary>
    public static class Soap
    {
        public static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>The operation element, the first child of the body.</summary>
        public static XElement Operation(StubRequest request)
        {
            var document = XDocument.Parse(request.Body);
            return document.Root.Element(Envelope + "Body").Elements().First();
        }

        /// <summary>The text of a parameter of the operation, found by local name; null when absent.</summary>
        public static string Argument(XElement operation, string name)
            => operation.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

        public static StubResponse Answer(XElement content)
        {
            var envelope = new XElement(Envelope + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Envelope.NamespaceName),
                new XElement(Envelope + "Body", content));
            return StubResponse.Text(200, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        }

        public static StubResponse Fault(string message)
        {
            var body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Envelope.NamespaceName + "\"><soap:Body><soap:Fault>"
                     + "<faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(message) + "</faultstring>"
                     + "</soap:Fault></soap:Body></soap:Envelope>";
            return StubResponse.Text(500, body, "text/xml; charset=utf-8");
        }
    }
}
