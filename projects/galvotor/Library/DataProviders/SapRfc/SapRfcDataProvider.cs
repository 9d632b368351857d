/*
 * Exposes an SAP system as a data source. Connection settings live in one SapRfcConnectionObject,
 * which ConnectionString converts to and from text through SapRfcConnectionStringBuilder.
 * GetReader parses a SQL SELECT, turns its fields, table and WHERE text into
 * RfcReadTableParameters and opens a SapRfcDataReader with them; the other reader overloads end in
 * that same method. TestConnection briefly registers an SAPSystemConnect built from the same
 * settings and pings the destination named in them.
 */
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.SapRfc.RfcFunctions;
using Laan.Sql.Parser;
using Laan.Sql.Parser.Entities;
using Laan.Sql.Parser.Expressions;
using SAP.Middleware.Connector;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.SapRfc
{
    /// <summary>
    /// Sap RFC data provider.
    /// </summary>
    public class SapRfcDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        /// <summary>
        /// NAME value marking a connection given by host alone; GetReader then builds the reader
        /// from ASHOST instead of the full settings object.
        /// </summary>
        private const string HostOnlyConnectionName = "<host-only>";

        private SapRfcConnectionObject connectionBuilder = new SapRfcConnectionObject();

        public SapRfcDataProvider() { }

        /// <summary>
        /// Each get and set goes through a new builder; setting replaces the whole settings object
        /// rather than merging into it.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                SapRfcConnectionStringBuilder connectionStringBuilder = new SapRfcConnectionStringBuilder();
                connectionStringBuilder.SetSapRfcConnectionObject(this.connectionBuilder);
                return connectionStringBuilder.ConnectionString;
            }
            set
            {
                SapRfcConnectionStringBuilder connectionStringBuilder = new SapRfcConnectionStringBuilder();
                connectionStringBuilder.ConnectionString = value;
                this.connectionBuilder = connectionStringBuilder.GetSapRfcConnectionObject();
            }
        }

        public void Set(SapRfcConnectionObject obj)
        {
            this.connectionBuilder = obj;
        }

        public IDataReader GetReader(string commandText)
        {
            // Parsing happens first, so a syntax error is thrown before any reader is created.
            var modifiedCommandText = GetModifiedCommandText(commandText, this.connectionBuilder.RFC_READ_TABLE_FUNCTION_NAME);
            SapRfcDataReader reader;
            if (this.connectionBuilder.NAME == HostOnlyConnectionName)
            {
                reader = new SapRfcDataReader(this.connectionBuilder.ASHOST, modifiedCommandText);
            }
            else
            {
                reader = new SapRfcDataReader(this.connectionBuilder, modifiedCommandText);
            }
            return reader;
        }

        /// <summary>
        /// Parse failures are rethrown as SyntaxErrorException carrying only the query text. For
        /// example, "SELECT MATNR AS M, WERKS FROM MARC" gives table MARC and the alias map M →
        /// MATNR; the field list and WHERE text are wrapped into CRLF-separated lines by
        /// StringHelpers.
        /// </summary>
        private RfcReadTableParameters GetModifiedCommandText(string query, string functionName)
        {
            // A null, empty or blank configured name falls back to RFC_READ_TABLE.
            if (string.IsNullOrWhiteSpace(functionName))
            {
                functionName = "RFC_READ_TABLE";
            }

            List<IStatement> statements = new List<IStatement>();
            try
            {
                statements = ParserFactory.Execute(query);
            }
            catch
            {
                throw new SyntaxErrorException($"'{query}' is incorrect supported query for this provider.");
            }

            RfcReadTableParameters p = new RfcReadTableParameters();
            p.Delimiter = string.Empty;
            p.FunctionName = functionName;

            p.WhereClause = string.Empty;
            p.RowCount = 0;
            p.RowSkips = 0;



            // Only the first statement is used; anything but a SELECT returns the defaults with
            // FieldNames and Table never set.
            if (!(statements.FirstOrDefault() is SelectStatement select))
            {
                return p;
            }


            // Distinct, so a field selected twice is requested only once.
            var sapFields = select.Fields.Select(x => x.Value).Distinct().ToArray();
            var aliasses = select.Fields.Where(x => x.PartCount == 2).Select(x => (Alias)x);

            int index = 0;
            foreach (var sapField in select.Fields.Select(x => x.Raw))
            {
                p.AllFields.Add(sapField.Trim());
                // Keyed by untrimmed raw text; Dictionary.Add throws if the same raw item appears
                // twice in the select list.
                p.QueryFieldIndexes.Add(sapField, index);
                index++;
            }

            // Throws when an alias name is used a second time, or when an alias differs from its
            // field and equals one of the selected field values. An alias equal to its own field
            // is accepted the first time it appears.
            foreach (Alias alias in aliasses)
            {
                if (!alias.Name.Equals(alias.Parent.Value) || p.Aliasses.ContainsKey(alias.Name))
                {
                    if (p.Aliasses.ContainsKey(alias.Name) || sapFields.Contains(alias.Name))
                    {
                        throw new SyntaxErrorException($"Query not possible due to problems with alias '{alias.Name}'");
                    }
                }

                p.Aliasses.Add(alias.Name, alias.Parent.Value);
            }

            // Built after all aliases are in, so a field aliased twice lists both names.
            p.SapToAlias = p.Aliasses.ToLookup(x => x.Value, x => x.Key);
            var modifiedFieldNames = string.Join(" , ", sapFields);
            // Split at separators into lines of about 70 characters, the helper's default size.
            p.FieldNames = StringHelpers.StringSplitToLinesForSapRfcParameterLimitations(modifiedFieldNames);
            // Only the first FROM item is read; any further tables are not passed on.
            p.Table = select.From.FirstOrDefault().Name;
            // A query without WHERE gives an empty clause, since the helper returns empty for
            // null.
            p.WhereClause = StringHelpers.StringSplitToLinesForSapRfcParameterLimitations(select.Where?.Value);
            return p;
        }

        private int commandTimeout = 100;

        public int CommandTimeout
        {
            get { return this.commandTimeout; }
            set { this.commandTimeout = value; }
        }

        /// <summary>
        /// RFC reads take no parameters; the command is read as it is.
        /// </summary>
        public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            return GetReader(commandText);
        }

        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            return GetReader(GetSelectStatement(tableOrView, 0));
        }

        /// <summary>
        /// One database, the system, with one schema; the system lists no tables.
        /// </summary>
        public IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            var database = new DataProviderDatabase();
            // Named by system ID when one is set, otherwise by the connection name.
            database.Name = string.IsNullOrEmpty(this.connectionBuilder.SYSID) ? this.connectionBuilder.NAME : this.connectionBuilder.SYSID;
            database.TechnicalName = database.Name;
            database.DataProvider = this;
            // Table and view lists are empty but not null, so callers can enumerate them directly.
            var schema = new DataProviderSchema() { Name = string.Empty, TechnicalName = string.Empty, Database = database };
            schema.Tables = new List<IDataProviderTable>();
            schema.Views = new List<IDataProviderView>();
            database.Schemas = new List<IDataProviderSchema>() { schema };
            yield return database;
        }

        /// <summary>
        /// SELECT with the item's columns (all fields: *) FROM the table; RFC_READ_TABLE is not
        /// limited in rows here.
        /// </summary>
        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            // Example: columns MATNR and WERKS on MARA give "SELECT MATNR, WERKS FROM MARA"; null
            // or no columns give "SELECT * FROM MARA".
            var columns = item.Columns?.Select(x => x.Name).ToArray();
            string fields = columns != null && columns.Length > 0 ? string.Join(", ", columns) : "*";
            return "SELECT " + fields + " FROM " + item.FullyQualifiedName;
        }

        /// <summary>
        /// Pings the system through the connector with the stored settings.
        /// </summary>
        public IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                var systemConnect = new SAPSystemConnect(this.connectionBuilder);
                // GetParameters ignores the destination name, so NAME only has to match what
                // GetDestination looks up next.
                RfcDestinationManager.RegisterDestinationConfiguration(systemConnect);
                try
                {
                    RfcDestinationManager.GetDestination(this.connectionBuilder.NAME).Ping();
                }
                finally
                {
                    // Unregistered in finally so a failing Ping does not leave this configuration
                    // registered.
                    RfcDestinationManager.UnregisterDestinationConfiguration(systemConnect);
                }
                return new DataProviderTestConnectionResponse(true, string.Empty, null);
            }
            catch (Exception ex)
            {
                // Any failure, whether building, registering or pinging, becomes a failed response
                // instead of an exception.
                return new DataProviderTestConnectionResponse(ex);
            }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SapRfcConnectionStringBuilder();
        }
    }
}
