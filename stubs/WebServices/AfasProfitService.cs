// Stand-in of the AFAS Profit GetConnector SOAP service (appconnectorget.asmx), as the AFAS Profit
// provider calls it through galvotor.Webservices.AFAS.Profit: GetData(token, connectorId, filtersXml, skip, take).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace galvotor.Stubs.WebServices
{
    public sealed class AfasProfitService
    {
        public const string Path = "/Profitservices/appconnectorget.asmx";
        private static readonly XNamespace Services = "urn:Afas.Profit.Services";
        private static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";
        private readonly string _token;
        private readonly Dictionary<string, Connector> _connectors = new Dictionary<string, Connector>();

        public AfasProfitService(string token)
        {
            _token = token;
        }

        /// <summary>Every GetData call: connector, skip and take.</summary>
        public ConcurrentQueue<Tuple<string, int, int>> Calls { get; } = new ConcurrentQueue<Tuple<string, int, int>>();

        /// <summary>The filtersXml argument of every GetData call.</summary>
        public ConcurrentQueue<string> Filters { get; } = new ConcurrentQueue<string>();

        /// <summary>Adds a connector; fields are (name, xs type such as "xs:int"), rows hold one value per field (null: element left out).</summary>
        public void AddConnector(string connectorId, IList<Tuple<string, string>> fields, IList<object[]> rows)
        {
            _connectors[connectorId] = new Connector { Fields = fields, Rows = rows };
        }

        public void Register(StubServer server) => server.Map(Path, Handle);

        public StubResponse Handle(StubRequest request)
        {
            var operation = Soap.Operation(request);
            if (operation.Name.LocalName != "GetData")
                return Soap.Fault("Operation not served: " + operation.Name.LocalName);
            var token = Soap.Argument(operation, "token");
            var connectorId = Soap.Argument(operation, "connectorId");
            var skip = int.Parse(Soap.Argument(operation, "skip") ?? "0", CultureInfo.InvariantCulture);
            var take = int.Parse(Soap.Argument(operation, "take") ?? "0", CultureInfo.InvariantCulture);
            Calls.Enqueue(Tuple.Create(connectorId, skip, take));
            // The filters are only recorded here and never applied, so every row of the connector
            // is paged as stored, while Profit returns only the rows that match the filters.
            Filters.Enqueue(Soap.Argument(operation, "filtersXml"));
            if (token != _token)
                return Soap.Fault("Security token is not valid.");
            if (!_connectors.ContainsKey(connectorId ?? ""))
                return Soap.Fault("Connector '" + connectorId + "' does not exist.");
            return Soap.Answer(new XElement(Services + "GetDataResponse",
                new XElement(Services + "GetDataResult", GetConnectorXml(connectorId, skip, take))));
        }

        /// <summary>
        /// The connector's result document: the XSD of the connector, then one element per row
        /// (take 0 gives the XSD only).
        /// </summary>
        public string GetConnectorXml(string connectorId, int skip, int take)
        {
            var connector = _connectors[connectorId];
            var sequence = new XElement(Xs + "sequence",
                connector.Fields.Select(f => new XElement(Xs + "element", new XAttribute("name", f.Item1), new XAttribute("type", f.Item2), new XAttribute("minOccurs", "0"))));
            var schema = new XElement(Xs + "schema",
                new XAttribute("id", "AfasGetConnector"),
                new XAttribute(XNamespace.Xmlns + "xs", Xs.NamespaceName),
                new XElement(Xs + "element", new XAttribute("name", "AfasGetConnector"),
                    new XElement(Xs + "complexType",
                        new XElement(Xs + "choice", new XAttribute("maxOccurs", "unbounded"),
                            new XElement(Xs + "element", new XAttribute("name", connectorId), new XAttribute("AfasBaseApp", connectorId),
                                new XElement(Xs + "complexType", sequence))))));
            var root = new XElement("AfasGetConnector", schema);
            foreach (var row in connector.Rows.Skip(skip).Take(Math.Max(take, 0)))
            {
                var element = new XElement(connectorId);
                for (var i = 0; i < connector.Fields.Count; i++)
                    if (row[i] != null)
                        element.Add(new XElement(connector.Fields[i].Item1, Format(row[i])));
                root.Add(element);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private static string Format(object value)
        {
            if (value is DateTime date) return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (value is bool flag) return flag ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private sealed class Connector
        {
            public IList<Tuple<string, string>> Fields;
            public IList<object[]> Rows;
        }
    }
}
