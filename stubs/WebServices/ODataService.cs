// Stand-in of an OData service for the OData providers (OData V4) and the SAP S/4HANA Cloud provider (SAP
// S/4HANA Cloud, OData V2 JSON): $metadata and entity set feeds with $top, $skip, $select,
// $orderby, $filter (comparisons joined by "and") and $inlinecount, behind Basic authentication or
// an API key header.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace galvotor.Stubs.WebServices
{
    public sealed class ODataService
    {
        private readonly string _path;
        private readonly int _version;
        private readonly List<EntitySet> _sets = new List<EntitySet>();

        /// <param name="path">Service root path, e.g. "/odata".</param>
        /// <param name="version">4 (V4 JSON, {"value":[..]}) or 2 (V2 JSON, {"d":{"__count":..,"results":[..]}}).</param>
        public ODataService(string path, int version)
        {
            _path = path.TrimEnd('/');
            _version = version;
        }

        /// <summary>When set, requests need these Basic credentials.</summary>
        public Tuple<string, string> BasicCredentials { get; set; }

        /// <summary>When set, requests need this value in the "APIKey" header.</summary>
        public string ApiKey { get; set; }

        /// <summary>The entity set requests (path and query), in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        /// <summary>Adds an entity set whose entity type has the same name; properties are (name, Edm type, nullable), the first is the key.</summary>
        public void AddEntitySet(string name, IList<Tuple<string, string, bool>> properties, IList<object[]> rows)
        {
            _sets.Add(new EntitySet { Name = name, Properties = properties, Rows = rows });
        }

        public void Register(StubServer server) => server.Map(_path + "/", Handle);

        public StubResponse Handle(StubRequest request)
        {
            var refused = CheckCredentials(request);
            if (refused != null) return refused;
            var relative = request.Path.Substring(_path.Length + 1);
            if (relative == "$metadata")
                return StubResponse.Text(200, Metadata(), "application/xml");
            // Only whole entity sets are matched here. A key segment such as Products(1) gets 404,
            // while OData serves the single entity addressed by its key.
            var set = _sets.FirstOrDefault(s => s.Name == Uri.UnescapeDataString(relative));
            if (set == null)
                return Error(404, "Resource not found for the segment '" + relative + "'.");
            Requests.Enqueue(request.RawUrl.Substring(_path.Length + 1));
            try
            {
                return Feed(set, request.Query);
            }
            catch (FormatException ex)
            {
                return Error(400, ex.Message);
            }
        }

        private StubResponse CheckCredentials(StubRequest request)
        {
            if (BasicCredentials != null)
            {
                var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(BasicCredentials.Item1 + ":" + BasicCredentials.Item2));
                if (request.Header("Authorization") != expected)
                {
                    var response = Error(401, "Authentication failed.");
                    response.Headers["WWW-Authenticate"] = "Basic realm=\"stub\"";
                    return response;
                }
            }
            if (ApiKey != null && request.Header("APIKey") != ApiKey)
                return Error(401, "The API key is missing or not valid.");
            return null;
        }

        private StubResponse Error(int status, string message)
        {
            var body = new JObject(new JProperty("error", new JObject(new JProperty("code", status.ToString(CultureInfo.InvariantCulture)), new JProperty("message", message))));
            return StubResponse.Text(status, body.ToString(Formatting.None), "application/json");
        }

        private string Metadata()
        {
            XNamespace edmx = _version == 4 ? "http://docs.oasis-open.org/odata/ns/edmx" : "http://schemas.microsoft.com/ado/2007/06/edmx";
            XNamespace edm = _version == 4 ? "http://docs.oasis-open.org/odata/ns/edm" : "http://schemas.microsoft.com/ado/2008/09/edm";
            var schema = new XElement(edm + "Schema", new XAttribute("Namespace", "Stub"));
            foreach (var set in _sets)
                schema.Add(new XElement(edm + "EntityType", new XAttribute("Name", set.Name),
                    new XElement(edm + "Key", new XElement(edm + "PropertyRef", new XAttribute("Name", set.Properties[0].Item1))),
                    set.Properties.Select(p => new XElement(edm + "Property", new XAttribute("Name", p.Item1), new XAttribute("Type", p.Item2), new XAttribute("Nullable", p.Item3 ? "true" : "false")))));
            schema.Add(new XElement(edm + "EntityContainer", new XAttribute("Name", "Container"),
                _sets.Select(s => new XElement(edm + "EntitySet", new XAttribute("Name", s.Name), new XAttribute("EntityType", "Stub." + s.Name)))));
            var root = new XElement(edmx + "Edmx", new XAttribute("Version", _version == 4 ? "4.0" : "1.0"),
                new XAttribute(XNamespace.Xmlns + "edmx", edmx.NamespaceName),
                new XElement(edmx + "DataServices", schema));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + root.ToString(SaveOptions.DisableFormatting);
        }

        private StubResponse Feed(EntitySet set, Dictionary<string, string> query)
        {
            IEnumerable<object[]> rows = set.Rows;
            string value;
            if (query.TryGetValue("$filter", out value))
                rows = rows.Where(Filter(set, value));
            if (query.TryGetValue("$orderby", out value))
            {
                // Only the first property and its direction are used, and an unknown property
                // leaves the order as it is. OData accepts a comma-separated list of properties
                // and answers an unknown one with 400.
                var parts = value.Trim().Split(' ');
                var index = IndexOf(set, parts[0]);
                if (index >= 0)
                    rows = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                        ? rows.OrderByDescending(r => r[index])
                        : rows.OrderBy(r => r[index]);
            }
            var all = rows.ToList();
            var page = all.AsEnumerable();
            if (query.TryGetValue("$skip", out value)) page = page.Skip(int.Parse(value, CultureInfo.InvariantCulture));
            if (query.TryGetValue("$top", out value)) page = page.Take(int.Parse(value, CultureInfo.InvariantCulture));
            var columns = Enumerable.Range(0, set.Properties.Count).ToList();
            if (query.TryGetValue("$select", out value) && value.Trim() != "*")
            {
                columns = value.Split(',').Select(c => IndexOf(set, c.Trim())).ToList();
                if (columns.Contains(-1)) throw new FormatException("Unknown property in $select: " + value);
            }

            var entries = new JArray();
            foreach (var row in page)
            {
                var entry = new JObject();
                if (_version != 4)
                    entry.Add("__metadata", new JObject(new JProperty("uri", "Stub/" + set.Name), new JProperty("type", "Stub." + set.Name)));
                foreach (var c in columns)
                    entry.Add(set.Properties[c].Item1, ToJson(row[c], set.Properties[c].Item2));
                entries.Add(entry);
            }
            JObject body;
            if (_version == 4)
                body = new JObject(new JProperty("@odata.context", "$metadata#" + set.Name), new JProperty("value", entries));
            else
            {
                var d = new JObject();
                if (query.TryGetValue("$inlinecount", out value) && value == "allpages")
                    d.Add("__count", all.Count.ToString(CultureInfo.InvariantCulture));
                d.Add("results", entries);
                body = new JObject(new JProperty("d", d));
            }
            return StubResponse.Text(200, body.ToString(Formatting.None), "application/json");
        }

        private static int IndexOf(EntitySet set, string property)
            => set.Properties.ToList().FindIndex(p => p.Item1 == property);

        private static JToken ToJson(object value, string edmType)
        {
            if (value == null) return JValue.CreateNull();
            switch (edmType)
            {
                case "Edm.Date": return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case "Edm.DateTimeOffset": return ((DateTimeOffset)value).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
                case "Edm.DateTime": return "/Date(" + (long)((DateTime)value - new DateTime(1970, 1, 1)).TotalMilliseconds + ")/";
                case "Edm.Decimal": return new JValue((decimal)value);
                default: return new JValue(value);
            }
        }

        /// <summary>"Prop op literal [and Prop op literal ...]" with eq, ne, gt, ge, lt, le.</summary>
        private static Func<object[], bool> Filter(EntitySet set, string filter)
        {
            var tests = new List<Func<object[], bool>>();
            foreach (var part in Regex.Split(filter.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase))
            {
                var m = Regex.Match(part.Trim(), @"^(\w+)\s+(eq|ne|gt|ge|lt|le)\s+(.+)$");
                if (!m.Success) throw new FormatException("Syntax error in $filter: " + filter);
                var index = IndexOf(set, m.Groups[1].Value);
                if (index < 0) throw new FormatException("Unknown property in $filter: " + m.Groups[1].Value);
                var op = m.Groups[2].Value;
                var literal = m.Groups[3].Value.Trim();
                // Quotes are only trimmed, so a doubled quote, which is OData's escape for a quote
                // inside a string literal, stays doubled. The split on "and" above also cuts
                // inside quoted literals, which an OData parser keeps whole, and or, not and
                // functions end in 400 here.
                object constant = literal.StartsWith("'") ? (object)literal.Trim('\'')
                                : literal == "true" || literal == "false" ? (object)(literal == "true")
                                : decimal.Parse(literal, CultureInfo.InvariantCulture);
                tests.Add(row =>
                {
                    var v = row[index];
                    int cmp;
                    if (v == null) cmp = constant == null ? 0 : -1;
                    else if (constant is decimal d) cmp = Convert.ToDecimal(v, CultureInfo.InvariantCulture).CompareTo(d);
                    else cmp = Comparer<object>.Default.Compare(v is string || v is bool ? v : Convert.ToString(v, CultureInfo.InvariantCulture), constant);
                    switch (op)
                    {
                        case "eq": return cmp == 0;
                        case "ne": return cmp != 0;
                        case "gt": return cmp > 0;
                        case "ge": return cmp >= 0;
                        case "lt": return cmp < 0;
                        default: return cmp <= 0;
                    }
                });
            }
            return row => tests.All(t => t(row));
        }

        private sealed class EntitySet
        {
            public string Name;
            public IList<Tuple<string, string, bool>> Properties;
            public IList<object[]> Rows;
        }
    }
}
