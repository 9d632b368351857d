// Stand-in for Simple.OData.Client, written from its callers in this project (not the original library).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Simple.OData.Client
{
    /// <summary>Where and how the client reaches the service.</summary>
    public class ODataClientSettings
    {
        public ODataClientSettings()
        {
        }

        public ODataClientSettings(Uri baseUri, ICredentials credentials = null)
        {
            BaseUri = baseUri;
            Credentials = credentials;
        }

        public Uri BaseUri { get; set; }
        public ICredentials Credentials { get; set; }
        public TimeSpan RequestTimeout { get; set; } = TimeSpan.FromSeconds(100);
        /// <summary>Called with every request before it is sent (e.g. to add headers).</summary>
        public Action<HttpRequestMessage> BeforeRequest { get; set; }
        /// <summary>The metadata document to use instead of requesting $metadata.</summary>
        public string MetadataDocument { get; set; }
    }

    /// <summary>A request that the service answered with an error status.</summary>
    public class WebRequestException : Exception
    {
        public WebRequestException(string message, HttpStatusCode code, string response) : base(message)
        {
            Code = code;
            Response = response;
        }

        public HttpStatusCode Code { get; }

        /// <summary>The body of the error response.</summary>
        public string Response { get; }
    }

    /// <summary>
    /// Reads entries of an OData (V3 or V4) service as JSON; property values are converted to the
    /// CLR types of the Edm types in the service metadata.
    /// </summary>
    public class ODataClient
    {
        private readonly ODataClientSettings _settings;
        private Dictionary<string, Dictionary<string, string>> _entitySetProperties;

        public ODataClient(ODataClientSettings settings)
        {
            _settings = settings;
        }

        public ODataClient(string baseUri) : this(new ODataClientSettings(new Uri(baseUri)))
        {
        }

        public Task<string> GetMetadataAsStringAsync()
        {
            return Task.Run(() => _settings.MetadataDocument ?? Send("$metadata", "application/xml"));
        }

        /// <summary>The entries that the command (a path relative to the base address, with query options) returns.</summary>
        public Task<IEnumerable<IDictionary<string, object>>> FindEntriesAsync(string commandText)
        {
            return Task.Run(() =>
            {
                JToken json;
                // Dates stay text, so each is converted by its Edm type (offsets kept).
                using (var reader = new JsonTextReader(new StringReader(Send(commandText, "application/json"))) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                    json = JToken.ReadFrom(reader);
                var properties = PropertiesOf(commandText);
                return (IEnumerable<IDictionary<string, object>>)Entries(json).Select(e => ToDictionary(e, properties)).ToList();
            });
        }

        private string Send(string relative, string accept)
        {
            var baseUri = _settings.BaseUri.AbsoluteUri.EndsWith("/") ? _settings.BaseUri : new Uri(_settings.BaseUri.AbsoluteUri + "/");
            using (var handler = new HttpClientHandler { Credentials = _settings.Credentials, PreAuthenticate = _settings.Credentials != null })
            using (var client = new HttpClient(handler) { Timeout = _settings.RequestTimeout })
            using (var request = new HttpRequestMessage(HttpMethod.Get, new Uri(baseUri, relative)))
            {
                request.Headers.Add("Accept", accept);
                _settings.BeforeRequest?.Invoke(request);
                // The request is sent and its body read by blocking on .Result inside Task.Run;
                // the real library awaits its HTTP calls.
                using (var response = client.SendAsync(request).Result)
                {
                    var body = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        throw new WebRequestException(response.ReasonPhrase, response.StatusCode, body);
                    return body;
                }
            }
        }

        private static IEnumerable<JObject> Entries(JToken json)
        {
            // V4 and V3 light: {"value":[...]}; V3 verbose: {"d":{"results":[...]}} or {"d":[...]}; a single entry otherwise.
            var value = json["value"] ?? json["d"]?["results"] ?? (json["d"] is JArray ? json["d"] : null);
            if (value is JArray array) return array.OfType<JObject>();
            var single = json["d"] as JObject ?? json as JObject;
            return single == null ? Enumerable.Empty<JObject>() : new[] { single };
        }

        private static IDictionary<string, object> ToDictionary(JObject entry, Dictionary<string, string> properties)
        {
            var result = new Dictionary<string, object>();
            foreach (var property in entry.Properties())
            {
                if (property.Name.StartsWith("@") || property.Name.StartsWith("odata.") || property.Name.Contains("@odata.") || property.Name == "__metadata")
                    continue;
                string edmType = null;
                properties?.TryGetValue(property.Name, out edmType);
                result[property.Name] = Convert(property.Value, edmType);
            }
            return result;
        }

        private static object Convert(JToken token, string edmType)
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            if (token is JObject obj)
            {
                if (obj["__deferred"] != null) return null;
                // A nested object is converted with no Edm types, so its values keep their JSON
                // types (decimals, text dates), while only top-level properties of a known entity
                // set are converted by the metadata.
                return ToDictionary(obj, null);
            }
            if (token is JArray array) return array.Select(t => Convert(t, null)).ToList();
            var text = token is JValue jvalue ? jvalue.ToString(CultureInfo.InvariantCulture) : token.ToString();
            switch (edmType)
            {
                case "Edm.String": return text;
                case "Edm.Boolean": return token.Value<bool>();
                case "Edm.Byte": return byte.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.SByte": return sbyte.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Int16": return short.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Int64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Decimal": return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case "Edm.Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Single": return float.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Guid": return Guid.Parse(text);
                case "Edm.Binary": return System.Convert.FromBase64String(text);
                case "Edm.DateTimeOffset": return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "Edm.Date": return Microsoft.OData.Edm.Date.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.TimeOfDay": return Microsoft.OData.Edm.TimeOfDay.Parse(text, CultureInfo.InvariantCulture);
                case "Edm.Duration":
                case "Edm.Time": return XmlConvert.ToTimeSpan(text);
                case "Edm.DateTime":
                    if (text.StartsWith("/Date("))
                        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(text.Substring(6, text.IndexOfAny(new[] { ')', '+', '-' }, 7) - 6), CultureInfo.InvariantCulture));
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                // A property that the metadata does not list, or a query whose last path segment
                // names no entity set, keeps its raw JSON value here.
                default: return ((JValue)token).Value;
            }
        }

        /// <summary>The Edm types of the properties of the entity set the command reads (null when unknown).</summary>
        private Dictionary<string, string> PropertiesOf(string commandText)
        {
            // The metadata is read on the first query and kept only in this instance, so each new
            // client requests $metadata again; the real library keeps its metadata in a static
            // cache shared by clients of the same service address.
            if (_entitySetProperties == null)
                _entitySetProperties = ReadMetadata(GetMetadataAsStringAsync().Result);
            var path = commandText.Split('?')[0].TrimEnd('/');
            var last = path.Substring(path.LastIndexOf('/') + 1);
            var paren = last.IndexOf('(');
            if (paren >= 0) last = last.Substring(0, paren);
            Dictionary<string, string> properties;
            return _entitySetProperties.TryGetValue(last, out properties) ? properties : null;
        }

        private static Dictionary<string, Dictionary<string, string>> ReadMetadata(string metadata)
        {
            var document = XDocument.Parse(metadata);
            var schemas = document.Descendants().Where(e => e.Name.LocalName == "Schema").ToList();
            var types = new Dictionary<string, Dictionary<string, string>>();
            foreach (var schema in schemas)
            {
                var names = new[] { (string)schema.Attribute("Namespace"), (string)schema.Attribute("Alias") }.Where(n => n != null);
                foreach (var type in schema.Elements().Where(e => e.Name.LocalName == "EntityType"))
                {
                    var properties = type.Elements().Where(e => e.Name.LocalName == "Property")
                                         .ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Attribute("Type"));
                    foreach (var ns in names)
                        types[ns + "." + (string)type.Attribute("Name")] = properties;
                }
            }
            var sets = new Dictionary<string, Dictionary<string, string>>();
            foreach (var set in document.Descendants().Where(e => e.Name.LocalName == "EntitySet"))
            {
                Dictionary<string, string> properties;
                if (types.TryGetValue((string)set.Attribute("EntityType") ?? "", out properties))
                    sets[(string)set.Attribute("Name")] = properties;
            }
            return sets;
        }
    }
}

namespace Simple.OData.Client.V3.Adapter
{
    /// <summary>The adapter for OData V3 services (the client reads both versions itself).</summary>
    public class ODataAdapter
    {
    }
}

namespace Simple.OData.Client.V4.Adapter
{
    /// <summary>The adapter for OData V4 services (the client reads both versions itself).</summary>
    public class ODataAdapter
    {
    }
}
