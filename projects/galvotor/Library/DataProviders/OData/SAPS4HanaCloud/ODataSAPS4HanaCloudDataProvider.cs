/*
 * Exposes an OData service as a data provider. The connection settings live in one connection
 * object. The ConnectionString property replaces that object on set and serialises it on get, each
 * time through a fresh string builder. GetReader translates command text into OData form when it
 * is classified as SQL, then opens a reader with the current connection object. GetDatabases
 * offers a single database entry that is created lazily and points back at this provider.
 */
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers;
using System.Data;
using System.Data.Common;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class ODataSAPS4HanaCloudDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
    {
        public ODataSAPS4HanaCloudDataProvider()
        {

        }

        private int _CommandTimeout = 1440;
        /// <summary>
        /// Starts with the connection object's defaults (Basic scheme, no endpoint) until
        /// ConnectionString is set.
        /// </summary>
        private ODataSAPS4HanaCloudConnectionObject _ODataSAPS4HanaCloudConnectionObject = new ODataSAPS4HanaCloudConnectionObject();

        #region Properties
        /// <summary>
        /// A string that (optionally) holds all connection related values (such as username, password, etc.)
        /// </summary>
        public string ConnectionString
        {
            set
            {
                // The setter is the place where the connection details are parsed
                ODataSAPS4HanaCloudConnectionStringBuilder tmpODataSAPS4HanaCloudConnectionStringBuilder = new ODataSAPS4HanaCloudConnectionStringBuilder();
                // Parsing fills the builder's key/value pairs, which GetConnectionObject then
                // copies into a new object. Keys absent from value fall back to defaults rather
                // than keeping earlier settings.
                tmpODataSAPS4HanaCloudConnectionStringBuilder.ConnectionString = value;
                _ODataSAPS4HanaCloudConnectionObject = tmpODataSAPS4HanaCloudConnectionStringBuilder.GetConnectionObject();
            }
            get
            {
                ODataSAPS4HanaCloudConnectionStringBuilder tmpODataSAPS4HanaCloudConnectionStringBuilder = new ODataSAPS4HanaCloudConnectionStringBuilder();
                // SetConnectionObject writes only the active scheme's credentials, so reading this
                // back can return less than was set. For example, a user name is dropped when the
                // scheme is APIKey.
                tmpODataSAPS4HanaCloudConnectionStringBuilder.SetConnectionObject(_ODataSAPS4HanaCloudConnectionObject);
                return tmpODataSAPS4HanaCloudConnectionStringBuilder.ConnectionString;
            }
        }

        /// <summary>
        /// The number of seconds for the operation to complete.
        /// The default value is 1440 seconds (= 24 minutes).
        /// </summary>
        public int CommandTimeout
        {
            set { this._CommandTimeout = value; }
            get { return this._CommandTimeout; }
        }
        #endregion

        private ProviderDatabase _ODataSAPS4HanaCloudDataProviderDatabase;

        private ProviderDatabase GetODataSAPS4HanaCloudDataProviderDatabase()
        {
            // Created on first request and cached, so every GetDatabases call returns a list
            // holding the same instance.
            if (_ODataSAPS4HanaCloudDataProviderDatabase == null)
            {
                _ODataSAPS4HanaCloudDataProviderDatabase = new ProviderDatabase
                {
                    DataProvider = this
                };
            }

            return _ODataSAPS4HanaCloudDataProviderDatabase;
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new ODataSAPS4HanaCloudConnectionStringBuilder();
        }

        public IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return new List<IDataProviderDatabase>
            {
                GetODataSAPS4HanaCloudDataProviderDatabase()
            };
        }

        public IDataReader GetReader(string commandText)
        {
            string commandTextInternal = commandText;

            // Text classified as SQL is translated into OData form first; any other text reaches
            // the reader unchanged.
            if (Utils.GetQueryType(commandText) == QueryType.SQL)
            {
                ODataParser.TSqlToOdata parser = new ODataParser.TSqlToOdata(commandText);
                commandTextInternal = parser.ToString();
            }

            return new ODataSapDataReader(_ODataSAPS4HanaCloudConnectionObject, commandTextInternal);
        }

        public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            throw new NotImplementedException();
        }

        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            throw new NotImplementedException();
        }

        public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            throw new NotImplementedException();
        }

        public IDataProviderTestConnectionResponse TestConnection()
        {
            throw new NotImplementedException();
        }
    }
}
