using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// base for all the tabular data providers
    /// </summary>
    public abstract partial class TabularDataProviderBase : BaseDataProvider, IDataProvider
    {
        /// <summary>
        /// Base for file-based tabular sources, which are resolved by name rather than by running
        /// SQL.
        /// </summary>
        protected TabularDataProviderBase()
        { }

        /// <summary>
        /// gets the list of databases for this data provider
        /// </summary>
        public abstract IEnumerable<IDataProviderDatabase> GetDatabases();

        /// <summary>
        /// returns the databases of this provider whose names match one of the given file patterns
        /// (the databases for a list of names come from GetDatabases(IEnumerable&lt;string&gt;))
        /// </summary>
        protected IEnumerable<IDataProviderDatabase> GetDatabasesMatching(IEnumerable<string> filePatterns)
        {
            foreach (string f in filePatterns)
            {
                // Wildcards are turned into a regex. For example, "*.csv" becomes "^.*\.csv$".
                string pattern = "^" + Regex.Escape(f).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                // All databases are enumerated again for each pattern. A database that matches
                // several patterns is yielded once per pattern.
                foreach (var db in this.GetDatabases())
                {
                    if (Regex.IsMatch(db.Name ?? string.Empty, pattern, RegexOptions.IgnoreCase))
                    {
                        yield return db;
                    }
                }
            }
        }

        /// <summary>
        /// connection string to use
        /// </summary>
        public virtual string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
            }
        }
        private string connectionString;

        /// <summary>
        /// timeout for commands
        /// </summary>
        public virtual Int32 CommandTimeout
        {
            get
            {
                // Tabular sources have no command timeout, so both reading and writing it throw.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// gets the schemas on the given database
        /// </summary>
        protected abstract IEnumerable<IDataProviderSchema> GetSchemas(IDataProviderDatabase database);

        /// <summary>
        /// gets the qualified name for the given table or view
        /// </summary>
        protected virtual string GetTableOrViewQualifiedName(String tableOrViewName, string schemaName, string databaseName)
        {
            string qualifiedName = string.Empty;

            if (!string.IsNullOrEmpty(databaseName))
            {
                // Unlike the ADO.NET version, brackets inside names are not escaped here. This
                // string must match the text parsed in GetReader.
                qualifiedName += "[" + databaseName + "].";
            }

            if (!string.IsNullOrEmpty(schemaName))
            {
                qualifiedName += "[" + schemaName + "].";
            }

            qualifiedName += "[" + tableOrViewName + "]";

            return qualifiedName;
        }

        /// <summary>
        /// gets the data reader for the table named in the given command text.
        /// the argument may be
        /// 
        ///  1) a SELECT * FROM statement on the qualified table name
        ///  2) a query expression key
        /// </summary>
        public System.Data.IDataReader GetReader(string commandText)
        {
            string selectKey = null;
            // The pattern is case-sensitive and matches single spaces only. Everything after FROM
            // is taken as the key.
            Regex selectExpression = new Regex(@"SELECT\ \*\ FROM\ (.*)$");
            Regex queryExpression = new Regex(@"(queryExpressionTables|queryExpressionColumns|queryExpressionListColumns)(([0-9]+))$");

            if (selectExpression.IsMatch(commandText))
            {
                selectKey = selectExpression.Matches(commandText)[0].Groups[1].Value;
            }
            else if (queryExpression.IsMatch(commandText))
            {
                // Group 2 is only the trailing digits. For example, "queryExpressionTables12"
                // gives "12".
                selectKey = queryExpression.Matches(commandText)[0].Groups[2].Value;
            }
            else 
            {
                throw new SyntaxErrorException("Select statement not supported for provider: " + commandText);
            }

            foreach (var database in this.GetDatabases())
            {
                foreach (var schema in database.Schemas)
                {
                    foreach (var table in schema.Tables)
                    {
                        // Only tables are searched, not views, and the comparison is exact and
                        // case-sensitive.
                        if (table.FullyQualifiedName == selectKey)
                        {
                            return this.GetReader(table);
                        }
                    }
                }
            }
            throw new Exception("Data not in the provider selector : " + selectKey);
        }

        /// <summary>
        /// returns a data reader from the given command text and parameters
        /// </summary>
        public virtual System.Data.IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// reader for the given object
        /// </summary>
        public abstract System.Data.IDataReader GetReader(IDataProviderTableOrView tableOrView);

        /// <summary>
        /// returns the select statement (as a simple string) necessary to get 
        /// the data for the given table or view
        /// </summary>
        public virtual string GetSelectStatement(IDataProviderTableOrView item, Int32 maxItems)
        {
            string top;

            if (maxItems <= 0)
            {
                top = "*";
            }
            else
            {
                // GetReader accepts only SELECT * FROM and its readers return the whole table, so
                // a limit is not written.
                top = "*";
            }

            string selectStatement = "SELECT " + top + " FROM ";
            selectStatement += this.GetTableOrViewQualifiedName(item.TechnicalName, item.ParentSchema.TechnicalName, item.ParentSchema.Database.TechnicalName);

            return selectStatement;

        }

        /// <summary>
        /// tests whether the data source of this provider can be reached
        /// </summary>
        public abstract IDataProviderTestConnectionResponse TestConnection();

        /// <summary>
        /// key-value hashtable accdesos for extended proeprties, not standard
        /// needed in the data provider
        /// </summary>
        public Dictionary<string, object> ExtendedProperties
        {
            get { return extendedProperties; }
        }
        /// <summary>
        /// A free-form bag for settings specific to one provider. No keys are defined here.
        /// </summary>
        private Dictionary<string, object> extendedProperties = new Dictionary<string, object>();

    }
}
