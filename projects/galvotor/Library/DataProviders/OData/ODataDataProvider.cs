/*
 * Exposes an OData service as a data provider with exactly one database, created on first use and
 * linked back to this provider so that it can build its client from ConnectionString. GetReader
 * accepts SQL or OData query text, converts SQL first, parses out the table name and returns a
 * reader for the first metadata table whose fully qualified name matches; otherwise it logs and
 * throws. TestConnection resets the token, gets a client and fetches the metadata, and turns any
 * exception into a failed response. The overloads that take parameters or a table always throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.OData.Helpers;
using galvotor.Library.DataProviders.OData.Objects;
using galvotor.Library.DataProviders.OData.ODataParser;
using galvotor.Library.Logging;
using Microsoft.Data.Edm.Validation;
using Microsoft.OData;
using Microsoft.OData.Edm;
using Microsoft.Spatial;
using Simple.OData.Client;
using IDataProviderTable = galvotor.Library.DataProviders.IDataProviderTable;

namespace galvotor.Library.DataProviders.OData
{
	public class ODataDataProvider : BaseDataProvider, IDataProvider, IConnectionStringBuilderProvider
	{
		/// <summary>
		/// Cached single database; TestConnection dereferences it directly, so it must be populated
		/// through getDatabase or GetDatabases first.
		/// </summary>
		private ODataDataProviderDatabase _databaseSelected;
		public EdmError _microsoftDataEdm;
		public Microsoft.Data.OData.ODataFormat _microsoftDataOData;
		public Simple.OData.Client.V3.Adapter.ODataAdapter _simpleODataClientV3Adapter;
		public Simple.OData.Client.V4.Adapter.ODataAdapter _simpleODataClientV4Adapter;
		public IContainerBuilder _microsoftODataCore;
		public EdmAction _microsoftODataEdm;
		public GeographyFactory<GeographyCollection> _microsoftSpatial;
		private int _commandTimeout = 1440;

		private string _connectionString = string.Empty;

		public ODataDataProvider()
		{
		}

		/// <summary>
		/// Later calls return the same instance, so its client helper and loaded schemas are shared
		/// by every caller of this provider.
		/// </summary>
		private ODataDataProviderDatabase getDatabase()
		{
			return _databaseSelected ??
			       (_databaseSelected = new ODataDataProviderDatabase {DataProvider = this});
		}

		public string ConnectionString
		{
			get => _connectionString;
			set => _connectionString = value;
		}

		public int CommandTimeout
		{
			get => _commandTimeout;
			set => _commandTimeout = value;
		}

		public DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new ODataConnectionStringBuilder();
		}

		public void ResetOAuthToken()
		{
			// Goes through getDatabase so that a token reset works even before any database has
			// been requested.
			getDatabase().ClientHelper.ResetToken();
		}

		public IEnumerable<IDataProviderDatabase> GetDatabases()
		{
			// Each call allocates a new list, but the list always wraps the same cached database.
			return new List<IDataProviderDatabase> {getDatabase()};
		}

		public IDataReader GetReader(string commandText)
		{
			var sql = commandText;
			// SQL is translated so that ODataQueryParser only ever sees OData query text and can
			// extract the table name.
			if (Utils.GetQueryType(sql) == QueryType.SQL)
			{
				sql = new TSqlToOdata(sql).ToString();
			}

			var queryParser = new ODataQueryParser(sql);
			// Names are compared by exact string equality, and the first match wins. The reader
			// receives the original commandText, not the translated query. Enumerating Schemas may
			// trigger the metadata download.
			var tableName = queryParser.Table;
			// get the table/view

			foreach (var database in GetDatabases())
				foreach (var schema in database.Schemas)
					foreach (IDataProviderTable table in schema.Tables)
						if (table.FullyQualifiedName == tableName)
							return new ODataDataReader(table, commandText);

			// Also reached when metadata failed to load, because Schemas then yields an empty
			// list.
			Logger.Instance.Info("Table not found in database metadata = " + tableName);
			throw new Exception("Table not found in database metadata = " + tableName);
		}

		public IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
		{
			throw new NotSupportedException();
		}

		public IDataReader GetReader(IDataProviderTableOrView tableOrView)
		{
			throw new NotSupportedException();
		}

		public string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
		{
			// Falls back to "*" only when Columns is null, so an empty column list produces an
			// empty select list. For example, columns Id and Name with maxItems 10 give "SELECT
			// TOP(10) Id, Name FROM <name> ORDER BY 1 ASC".
			var lstColNames = "*";
			if (item.Columns != null)
			{
				lstColNames = string.Join(", ",
					item.Columns.Select(column => column.TechnicalName).ToArray());
			}
							
			return $"SELECT TOP({maxItems}) {lstColNames} FROM {item.FullyQualifiedName} ORDER BY 1 ASC";
		}

		public IDataProviderTestConnectionResponse TestConnection()
		{
			try
			{
				// Called for its side effect of creating _databaseSelected, which the following
				// lines use directly.
				GetDatabases();
				_databaseSelected.ClientHelper.ResetToken();
				var testInfo = string.Empty;
				var client = _databaseSelected.ClientHelper.GetClient();
				testInfo += "Retrieved OData client ok." + Environment.NewLine;
				var metadataXml = _databaseSelected.GetMetadataXml();
				// Blank metadata is still reported as success; only a thrown exception produces
				// the failure response.
				if (string.IsNullOrWhiteSpace(metadataXml))
				{
					testInfo += "Metadata did NOT appear to be in expected format." + Environment.NewLine;
				}
				else
				{
					testInfo +=
						"Received metadata with a string length of: " +
						metadataXml.Length + " characters" + Environment.NewLine;
				}

				return new DataProviderTestConnectionResponse(true, testInfo, null);
			}
			catch (Exception ex)
			{
				return new DataProviderTestConnectionResponse(ex);
			}
		}
	}
}
