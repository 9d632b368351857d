using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.WingsCloud
{
    /// <summary>
    /// WingsCloud provider.
    /// Supports querying the webservice.
    /// </summary>
    public class WingsCloudDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        /// <summary>
        /// Connectionstring that is passed along by the provider
        /// </summary>
        public string ConnectionString
        {
            // Built fresh on each read from the current connection object, so the result always
            // reflects the latest property values.
            get
            {
                var stringBuilder = new WingsCloudConnectionStringBuilder();
                stringBuilder.SetConnectionObject(connectionObject);
                return stringBuilder.ConnectionString;
            }
            set
            {
                // Setting the string replaces the whole connection object; keys that are left out
                // become null rather than keeping their previous values.
                var stringbuilder = new WingsCloudConnectionStringBuilder(); 
                stringbuilder.ConnectionString = value;
                connectionObject = stringbuilder.GetConnectionObject(); 
            }             
        }
        /// <summary>
        /// Timeout set for the connection.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return commandTimeout;
            }

            set
            {
                commandTimeout = value;
            }
        }
        WingsCloudDatabase _databasesCache;
        /// <summary>
        /// Created lazily on first use and reused afterwards, so every caller of GetDatabases
        /// receives the same database instance bound to this provider.
        /// </summary>
        WingsCloudDatabase databasesCache => _databasesCache ?? (_databasesCache = new WingsCloudDatabase() { DataProvider = this });

        /// <summary>
        /// Default timeout of 1440; it is only stored here and is not passed to the reader.
        /// </summary>
        private int commandTimeout = 1440;
        private WingsCloudConnectionObject connectionObject = new WingsCloudConnectionObject();  
        /// <summary>
        /// Create a connectionstringbuilder object for this connectionstring
        /// </summary>
        public DbConnectionStringBuilder CreateConnectionStringBuilder() 
        {
            return new WingsCloudConnectionStringBuilder();
        }
        /// <summary>
        /// The webservice doesn't support multiple databases so this will just return the one it has construced from the connectionstring.
        /// </summary>
        public IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return new List<IDataProviderDatabase>()
            {
                databasesCache
            };
        }
        /// <summary>
        /// Return a reader for the given command
        /// </summary>
        public IDataReader GetReader(string commandText)
        {
            // Each call creates a new reader from the current connection object, so later changes
            // to the connection string affect only readers created after that change.
            return new WingsCloudDataReader(connectionObject, commandText);
        }
        /// <summary>
        /// Return a reader of preselect entities
        /// not supported
        /// </summary>
        public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            // Parameterised queries are unsupported; callers must embed values directly in the
            // command text.
            throw new NotImplementedException();
        }
        /// <summary>
        /// return a reader for running a select on a table or view and displaying the data
        /// not supported
        /// </summary>
        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns select statement for a table or view.
        /// </summary>
        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            // Placeholder {0} is not present, so maxItems has no effect; for a table named "X" the
            // result is "SELECT COLUMN1, COLUMN2 FROM X".
            return string.Format("SELECT COLUMN1, COLUMN2 FROM {1}", maxItems, item.FullyQualifiedName);
        }
        /// <summary>
        /// Testing the connection is not supported.
        /// </summary>
        public IDataProviderTestConnectionResponse TestConnection()
        {
            // Callers must catch NotImplementedException instead of receiving a failed test
            // result.
            throw new NotImplementedException();
        }
    }


}
