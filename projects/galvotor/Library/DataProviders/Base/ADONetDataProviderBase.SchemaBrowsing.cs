/*
 * Walks an ADO.NET connection's schema catalogue into a lazy tree of databases, schemas, tables,
 * views and columns. GetDatabases opens the connection and yields databases, while the schema,
 * table and view builders read rows by position from the connection passed down to them. Each
 * builder attaches child sequences that are only queried when enumerated. The connection therefore
 * has to stay open while the caller walks the tree, and enumerating a child sequence again reads
 * the catalogue again.
 */
using galvotor.Library.Compilation.Helpers;
using galvotor.Library.DataProviders.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace galvotor.Library.DataProviders.Base
{
    public abstract partial class ADONetDataProviderBase : BaseDataProvider, IDataProvider
    {
		public IEnumerable<IDataProviderDatabase> GetDatabases()
		{
			// Because this is an iterator, the connection is opened only when the caller starts
			// enumerating, and that same connection is handed to every database created below.
			DbConnection conn = GetOpenConnection();

			// Only the first acceptable scheme name is used; when none exists, a single database
			// with a null name stands for the whole connection.
			var scheme = GetAcceptableSchemes(_DatabasesSchemeQuery, conn).FirstOrDefault();
			if(scheme == null)
			{
				yield return CreateDataProviderDatabase(conn, null);
			}
			else
			{
				var table = GetSchemaDataRow(scheme, conn);
				// The first column of each row is the database name, and names in the reserved set
				// are dropped; the list is built up front, so the catalogue is read once here.
				var dbNames = table.Select(p => p.ItemArray[0].ToString()).Where(p => !_ReservedDatabaseNames.Contains(p)).ToList();

				foreach (var dbName in dbNames)
				{
					yield return CreateDataProviderDatabase(conn, dbName);
				}
			}
		}

		private IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase parentDatabase, DbConnection conn)
		{
			var databaseName = parentDatabase?.Name;

			// First throws InvalidOperationException if no acceptable scheme exists for tables or
			// for views.
			var tablesSchema = GetAcceptableSchemes(_TablesSchemeQuery, conn).First();
			var viewsSchema = GetAcceptableSchemes(_ViewsSchemeQuery, conn).First();

			// Catalogue rows are read by position: column 1 is matched against the database name
			// and column 3 is used as the schema name. A null database name matches all rows.
			var dbSchemas = GetSchemaDataRow(tablesSchema, conn).Where(p => databaseName == null || p.ItemArray[1].ToString() == databaseName).Select(p => p.ItemArray[3].ToString());
			var viewSchemas = GetSchemaDataRow(viewsSchema, conn).Where(p => databaseName == null || p.ItemArray[1].ToString() == databaseName).Select(p => p.ItemArray[3].ToString());
			// Union merges the two name sets without duplicates, so a schema that holds only views
			// still appears.
			var allNames = dbSchemas.Distinct().Union(viewSchemas.Distinct()).Distinct().ToList();

			foreach (var schemaName in allNames)
			{
				var schema = new DataProviderSchema()
				{
					Name = schemaName,
					TechnicalName = schemaName,
					Database = parentDatabase
				};
				// Tables and Views are assigned as lazy sequences, so no catalogue query for them
				// runs until they are enumerated.
				schema.Tables = GetTables(schema, conn);
				schema.Views = GetViews(schema, conn);

				yield return schema;
			}
		}

		private IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema parentSchema, DbConnection conn)
		{
			var databaseName = parentSchema?.Database?.Name;
			// The tables catalogue is read again for each schema. Example: a row with column 1
			// "Sales", column 2 "Orders" and column 3 "dbo" becomes table Orders under schema dbo
			// when the database is named Sales.
			var tables = GetSchemaDataRow(GetAcceptableSchemes(_TablesSchemeQuery, conn).First(), conn)
						.Where(p => databaseName == null || p.ItemArray[1].ToString() == databaseName)
						.Where(p => p.ItemArray[3].ToString() == parentSchema?.TechnicalName);

			foreach (var table in tables)
			{
				var newTable = new DataProviderTable
				{
					Name = table.ItemArray[2].ToString(),
					TechnicalName = table.ItemArray[2].ToString(),
					ParentSchema = parentSchema,
					FullyQualifiedName = GetTableOrViewQualifiedName(table.ItemArray[2].ToString(), parentSchema.TechnicalName, parentSchema.Database.TechnicalName)
				};
				newTable.Columns = GetColumns(newTable, conn);

				yield return newTable;
			}
		}

		private IEnumerable<IDataProviderView> GetViews(IDataProviderSchema parentSchema, DbConnection conn)
		{
			var databaseName = parentSchema?.Database?.Name;
			var scheme = GetAcceptableSchemes(_ViewsSchemeQuery, conn).First();
			var views = GetSchemaDataRow(scheme, conn)
						.Where(p => databaseName == null || p.ItemArray[1].ToString() == databaseName)
						.Where(p => p.ItemArray[3].ToString() == parentSchema?.TechnicalName);

			foreach (var table in views)
			{
				// Unlike tables, views are given no FullyQualifiedName here.
				var newView = new DataProviderView
				{
					Name = table.ItemArray[2].ToString(),
					TechnicalName = table.ItemArray[2].ToString(),
					ParentSchema = parentSchema
				};
				newView.Columns = GetColumns(newView, conn);

				yield return newView;
			}
		}

		private IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView tableOrView, DbConnection conn)
		{
			// Column metadata comes from describing the result of a generated select, not from the
			// schema catalogue.
			string selectStatement = GetSelectStatement(tableOrView, 1);

			var descR = DataReaderHelper.GetDataReaderDescription(GetReader(selectStatement));
			foreach (var col in descR)
			{
				// Each description tuple maps Item1 to the name, Item2 to the data type and Item3
				// to the ordinal.
				yield return new DataProviderColumn
				{
					Name = col.Item1,
					TechnicalName = col.Item1,
					Ordinal = col.Item3,
					DataType = col.Item2,
					ParentColumnHolder = tableOrView,
				};
			}
		}

		private IEnumerable<DataRow> GetSchemaDataRow(string schemeName, DbConnection conn)
		{
			DataTable rowTable;
			// With no scheme name, GetSchema returns the list of metadata collections the provider
			// supports rather than any catalogue data.
			if (schemeName == null)
				rowTable = conn.GetSchema();
			else
				rowTable = conn.GetSchema(schemeName);

			foreach (DataRow row in rowTable.Rows)
			{
				yield return row;
			}
		}
	}
}
