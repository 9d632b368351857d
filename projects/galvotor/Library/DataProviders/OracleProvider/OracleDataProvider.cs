/*
 * Reads Oracle metadata through the ADO.NET GetSchema collections and reader schema tables, and
 * exposes it as a tree of databases, a single "APP" schema, tables, views and columns. Databases
 * come from the distinct catalog names in the TABLES collection. Tables and views are the TABLES
 * and VIEWS rows whose OWNER matches. Columns come from the schema table of a reader over each
 * table or view. Each level is an iterator, so child lists are deferred sequences whose metadata
 * queries run only when, and each time, they are enumerated.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using galvotor.Library.DataProviders.Base;
using System.Linq;

namespace galvotor.Library.DataProviders.OracleProvider
{
	public sealed class OracleDataProvider : DbProviderFactoryDataProvider
	{
        public OracleDataProvider() : base(OracleClientFactory.Instance)
        {
        }

        /// <summary>
        /// Always yields exactly one schema named "APP", whatever the database. GetTables then
        /// filters tables by that name.
        /// </summary>
        protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
        {
            this.GetOpenConnection();
            DataProviderSchema schema = new DataProviderSchema
            {
                Name = "APP",
                TechnicalName = string.Empty,
                Database = database
            };
            schema.Tables = this.GetTables(schema, connection);
            schema.Views = this.GetViews(schema, connection);
            yield return schema;
        }


        /// <summary>
        /// A null or empty name returns the list of collections; any other name, such as "TABLES",
        /// returns that collection's rows. GetSchema runs only when the result is first enumerated.
        /// </summary>
        protected override IEnumerable<DataRow> GetSchemaDataRow(string databaseName, DbConnection dbConnection)
        {
            if (!string.IsNullOrEmpty(databaseName))
            {
                foreach (DataRow row in dbConnection.GetSchema(databaseName).Rows)
                {
                    yield return row;
                }
            }
            else
            {
                // These rows list the metadata collections returned by GetSchema() with no
                // argument.
                foreach (DataRow row in dbConnection.GetSchema().Rows)
                {
                    yield return row;
                }
            }
        }

        protected override IEnumerable<IDataProviderView> GetViews(IDataProviderSchema parentSchema, DbConnection connection)
        {
            // The views owned by "APP", from the VIEWS metadata rows; no row gives no view.
            var viewNames = this.GetSchemaDataRow("VIEWS", connection)
.Where(dr => dr["OWNER"].ToString().Equals("APP"))
.Select(dr => dr["VIEW_NAME"].ToString());

            foreach (string viewName in viewNames)
            {
                var view = new DataProviderView();
                view.Name = viewName;
                view.TechnicalName = viewName;
                view.ParentSchema = parentSchema;
                view.Columns = this.GetColumns(view, connection);
                yield return view;
            }
        }
        /// <summary>
        /// Builds a select over the holder, opens a reader on it and turns each row of the reader's
        /// schema table into a column. The reader stays open until enumeration ends or the
        /// enumerator is disposed.
        /// </summary>
        protected override IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView columnHolder, DbConnection connection)
        {
            string selectStatement = this.GetSelectStatement(columnHolder, 0);
            using (IDataReader dr = this.GetReader(selectStatement))
            {
                foreach (DataRow row in dr.GetSchemaTable().Rows)
                {
                    var column = new DataProviderColumn();
                    column.Name = row["ColumnName"].ToString();
                    column.Ordinal = Convert.ToInt32(row["ColumnOrdinal"]);
                    column.DataType = Type.GetType(row["DataType"].ToString());
                    column.TechnicalName = row["ColumnName"].ToString();
                    column.ParentColumnHolder = columnHolder;
                    yield return column;
                }
            }
        }

        public override IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            var connection = this.GetOpenConnection();
            // Catalogs that repeat across many TABLES rows are kept once by Distinct. Each becomes
            // a database built from the same open connection.
            foreach (string catalog in this.GetSchemaDataRow("TABLES", connection).Select(dr => dr["catalog_name"].ToString()).Distinct())
            {
                yield return this.CreateDataProviderDatabase(connection, catalog);
            }
        }


        protected override IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema parentSchema, DbConnection connection)
        {
            // The owner must equal the schema name exactly, with ordinal comparison, so an owner
            // "app" would not match the schema "APP".
            IEnumerable<string> tableNames = from r in GetSchemaDataRow("TABLES", connection) where r["OWNER"].ToString().Equals(parentSchema.Name) select r["TABLE_NAME"].ToString();
            foreach (string tableName in tableNames)
            {
                var table = new DataProviderTable();
                table.Name = tableName;
                table.ParentSchema = parentSchema;
                table.TechnicalName = tableName;
                // The qualified name carries no owner prefix, so it equals the plain table name.
                table.FullyQualifiedName = tableName;
                table.Columns = this.GetColumns(table, connection);

                yield return table;
            }
        }
    }
}
