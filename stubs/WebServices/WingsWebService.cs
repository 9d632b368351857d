// Stand-in of the WingsCloud "WingsWeb" SOAP service, as galvotor.Webservices.WingsCloud.WingsWeb calls it for the WingsCloud
// provider: Login, SendWAIFile (a base64 WAI XML with an SQL statement), GetSQLResult, GetErrorAsERR,
// Logout. SELECT statements are answered from the tables added here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace galvotor.Stubs.WebServices
{
    public sealed class WingsWebService
    {
        public const string Path = "/soap";
        private static readonly XNamespace Intf = "urn:WingsWebIntf-IWingsWeb";
        private readonly string _user;
        private readonly string _password;
        private readonly Dictionary<string, Table> _tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _results = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<int, string> _errors = new ConcurrentDictionary<int, string>();
        private int _lastHandle = 100;

        public WingsWebService(string user, string password)
        {
            _user = user;
            _password = password;
        }

        /// <summary>The WAI files received (decoded), in order.</summary>
        public ConcurrentQueue<string> WaiFiles { get; } = new ConcurrentQueue<string>();

        /// <summary>Adds a table; columns are (name, xsd type such as "xsd:int"), rows hold one value per column (null: element left out).</summary>
        public void AddTable(string name, IList<Tuple<string, string>> columns, IList<object[]> rows)
        {
            _tables[name] = new Table { Columns = columns, Rows = rows };
        }

        public void Register(StubServer server) => server.Map(Path, Handle);

        public StubResponse Handle(StubRequest request)
        {
            var operation = Soap.Operation(request);
            var name = operation.Name.LocalName;
            var handleText = Soap.Argument(operation, "Handle");
            var handle = handleText == null ? 0 : int.Parse(handleText, CultureInfo.InvariantCulture);
            if (name != "Login" && (handle <= 100 || handle > _lastHandle))
                return Soap.Fault("Invalid session handle " + handle);
            switch (name)
            {
                case "Login":
                    if (Soap.Argument(operation, "User") != _user || Soap.Argument(operation, "Pswd") != _password)
                        return Soap.Fault("Invalid user name or password");
                    return Answer(name, System.Threading.Interlocked.Increment(ref _lastHandle).ToString(CultureInfo.InvariantCulture));
                case "Logout":
                case "KeepAlive":
                    return Answer(name, "true");
                case "SendWAIFile":
                    return Answer(name, SendWaiFile(handle, Encoding.UTF8.GetString(Convert.FromBase64String(Soap.Argument(operation, "EncodedContents")))) ? "true" : "false");
                case "GetSQLResult":
                    string result;
                    if (!_results.TryRemove(Soap.Argument(operation, "FileName") ?? "", out result))
                        return Soap.Fault("Result file not found");
                    return Answer(name, Convert.ToBase64String(Encoding.UTF8.GetBytes(result)));
                case "GetErrorAsERR":
                    string error;
                    _errors.TryGetValue(handle, out error);
                    return Answer(name, error == null ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(error)));
                default:
                    return Soap.Fault("Operation not served: " + name);
            }
        }

        private bool SendWaiFile(int handle, string wai)
        {
            WaiFiles.Enqueue(wai);
            // The WAI file comes as UTF-8 with a byte order mark.
            var sql = XDocument.Parse(wai.TrimStart('\uFEFF')).Root.Element("Session").Element("SQL");
            var statement = sql.Element("SQLStatement").Value;
            // Only "SELECT columns FROM table" is understood. A WHERE, ORDER BY or JOIN clause, or
            // a column expression such as COUNT(*), ends in an ERR entry, where SQL would run it.
            var match = Regex.Match(statement, @"^\s*SELECT\s+(?<columns>.+?)\s+FROM\s+(?<table>\w+)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Table table;
            if (!match.Success)
            {
                _errors[handle] = "ERR: SQL statement not understood: " + statement;
                return false;
            }
            if (!_tables.TryGetValue(match.Groups["table"].Value, out table))
            {
                _errors[handle] = "ERR: Table " + match.Groups["table"].Value + " does not exist";
                return false;
            }
            var wanted = match.Groups["columns"].Value.Trim() == "*"
                ? Enumerable.Range(0, table.Columns.Count).ToList()
                : match.Groups["columns"].Value.Split(',').Select(c => table.Columns.ToList().FindIndex(t => string.Equals(t.Item1, c.Trim(), StringComparison.OrdinalIgnoreCase))).ToList();
            if (wanted.Contains(-1))
            {
                _errors[handle] = "ERR: Unknown column in " + statement;
                return false;
            }
            _results[sql.Element("ResultFile").Value] = ResultXml(wanted.Select(i => table.Columns[i]).ToList(),
                                                                  table.Rows.Select(r => wanted.Select(i => r[i]).ToArray()).ToList());
            return true;
        }

        /// <summary>
        /// A result in the WAI XML layout the provider reads: METADATA with one TYPE (name, type)
        /// per column, then one ROWS element per row.
        /// </summary>
        public static string ResultXml(IList<Tuple<string, string>> columns, IList<object[]> rows)
        {
            var result = new XElement("SQLResult",
                new XElement("METADATA", columns.Select(c => new XElement("TYPE", new XAttribute("name", c.Item1), new XAttribute("type", c.Item2)))));
            foreach (var row in rows)
            {
                var element = new XElement("ROWS");
                for (var i = 0; i < columns.Count; i++)
                    if (row[i] != null)
                        element.Add(new XElement(columns[i].Item1, Format(row[i])));
                result.Add(element);
            }
            return new XElement("WingsAccounting", result).ToString(SaveOptions.DisableFormatting);
        }

        private static string Format(object value)
        {
            if (value is DateTime date) return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (value is bool flag) return flag ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static StubResponse Answer(string operation, string value)
            => Soap.Answer(new XElement(Intf + (operation + "Response"), new XElement(Intf + "return", value)));

        private sealed class Table
        {
            public IList<Tuple<string, string>> Columns;
            public IList<object[]> Rows;
        }
    }
}
