using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Extensions;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace galvotor.Library.DataProviders.MySql {
	/// <summary>
	/// MySQL is exposed as one database with one unnamed schema that holds every table and view.
	/// </summary>
	public class MySqlDataProvider : DbProviderFactoryDataProvider {
		public MySqlDataProvider() : base(MySqlClientFactory.Instance) {
		}

		/// <summary>
		/// The database the first opened connection points to (see GetOpenConnection).
		/// </summary>
		public IDataProviderDatabase Database { get; private set; }

		// the method to connect to the database, if a connection was successful, connection string will not be Null or empty
		public string Connect(string connectionString) {
			// define database connection
			var Connection = new MySqlConnection { ConnectionString = connectionString };

			// open the database, if this fails the database is inaccessable
			Connection.Open();

			// close the connection, as we will use the connection pool
			Connection.Close();

			// the provider works on this connection string from now on
			this.ConnectionString = connectionString;

			// return the connection string
			return Connection.ConnectionString;
		}

		// the method to retrieve the database information
		public override IEnumerable<IDataProviderDatabase> GetDatabases() {
			// open the database connection
			var Connection = this.GetOpenConnection();

			// return the database that the connection points to
			yield return this.CreateDataProviderDatabase(Connection, Connection.Database);
		}

		// the method to retrieve schemas from the database
		protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase Database, DbConnection Connection) {

			// define the main schema
			var Result = new DataProviderSchema {
				// set the schema name
				Name = nameof(IDataProviderSchema),

				// the schema has no technical name
				TechnicalName = string.Empty,

				// the schema's database is the given database
				Database = Database
			};

			// a schema has tables
			Result.Tables = this.GetTables(Result, Connection);

			// and a schema has views
			Result.Views = this.GetViews(Result, Connection);

			// return the one and only schea that we know of, MySql has no support for extended schemas
			yield return Result;
		}

		/// <summary>
		/// Every caller that opens a connection through this method also fills this.Database on
		/// first use. Later calls keep the first database even if the connection string has changed
		/// since.
		/// </summary>
		public override DbConnection GetOpenConnection() {
			var Connection = base.GetOpenConnection();

			// if the database was not initialized and set, create the database information and set this.Database
			if(this.Database == null) {
				// create the main database and assign it to this.Database
				this.Database = this.CreateDataProviderDatabase(Connection, Connection.Database);
			}

			// return the open connection
			return Connection;
		}

		// returns the rows of the named schema collection, or of the default collection if no name is given
		private static IEnumerable<DataRow> GetSchemaRows(DbConnection Connection, string CollectionName) {
			// A null or empty collection name asks for the default collection list rather than
			// passing an empty name to GetSchema.
			if (string.IsNullOrEmpty(CollectionName)) {
				foreach (DataRow Row in Connection.GetSchema().Rows) {
					yield return Row;
				}
			} else {
				foreach (DataRow Row in Connection.GetSchema(CollectionName).Rows) {
					yield return Row;
				}
			}
		}

		/// <summary>
		/// This is lazy. The tables are read only when enumerated, and each table's columns run
		/// their own query only when those columns are enumerated.
		/// </summary>
		protected override IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema ParentSchema, DbConnection Connection) {
            // the tables of the schema's database (the collection lists those of every database)
            var TableNames = this.GetSchemaDataRow("Tables", Connection).Where(Row => Row.Field<string>(Utilities.DataRowFields.Table.TableSchema) == ParentSchema.Database.TechnicalName).Select(Row => Row.Field<string>(Utilities.DataRowFields.Table.TableName));

            // process all tables
            foreach (var TableName in TableNames) {
                // create the resulting table
                var Result = new DataProviderTable {
                    // assign its name
                    Name = TableName,

                    // assign the parent schema
                    ParentSchema = ParentSchema,

                    // the table's technical name and the fully qualified name of the table identifies it in the database
                    TechnicalName = TableName,
                    FullyQualifiedName = TableName
                };

                // and assign columns
                Result.Columns = this.GetColumns(Result, Connection);

                // return the table
                yield return Result;
            }
        }

		/// <summary>
		/// Returns all schema view information within the given schema defined in the database.
		/// </summary>
		/// <param name="ParentSchema">The schema that contains the views to return.</param>
		/// <param name="Connection">The open connection the views are read from.</param>
		/// <returns>An enumerable that returns all known information about views defined in a schema.</returns>
		protected override IEnumerable<IDataProviderView> GetViews(IDataProviderSchema ParentSchema, DbConnection Connection) {
			// process all views of the schema's database
			foreach (var ViewName in this.GetSchemaDataRow("Views", Connection).Where(Row => Row.Field<string>(Utilities.DataRowFields.View.ViewSchema) == ParentSchema.Database.TechnicalName).Select(Row => Row.Field<string>(Utilities.DataRowFields.View.ViewName))) {
				// Name, technical name and fully qualified name are all the bare view name,
				// because the single schema adds no qualifier.
				var Result = new DataProviderView {
					// assign its name
					Name = ViewName,

					// assign the parent schema
					ParentSchema = ParentSchema,

					// the view's technical name and the fully qualified name of the view identifies it in the database
					TechnicalName = ViewName,
					FullyQualifiedName = ViewName
				};

				// and assign columns
				Result.Columns = this.GetColumns(Result, Connection);

				// return the view
				yield return Result;
			}
		}

		/// <summary>
		/// The given connection is not used here: the query runs on a connection of its own.
		/// Columns are selected by the parent's name alone.
		/// </summary>
		protected override IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView Parent, DbConnection Connection) {
			// Each row of the query describes one column of the table, in column order.
			using (var Reader = this.GetReader(@"SELECT column_name `Name`, ORDINAL_POSITION `Ordinal`, if(character_maximum_length < 0, Null, character_maximum_length) `MaxLength`, IS_NULLABLE `AllowNull`
, data_type `DataType`, Null NumericPrecision, Null NumericScale, Null NumericMaxLength, COLUMN_KEY `Key`, EXTRA Flags, COLUMN_COMMENT Caption
FROM information_schema.COLUMNS c WHERE TABLE_NAME = '" + MySqlHelper.EscapeString(Parent.Name ?? string.Empty) + "'")) {
				// The reader is disposed only when enumeration finishes or the caller stops early,
				// because the using block sits inside an iterator.
				foreach (DataRow Row in Reader.ToDataTable().Rows) {
					// The pattern test always succeeds for a freshly created column, so the parent
					// is set on every yielded entry and the null branch is never taken.
					yield return new DataProviderColumn() {
						Name = Row[MySqlDataProvider.DefaultColumnSchemaFields.Name.Name]?.ToString()?.ToLower(), // names are converted to lower case
						Ordinal = Convert.ToInt32(Row[MySqlDataProvider.DefaultColumnSchemaFields.Name.Ordinal]),
						DataType = System.Type.GetType(Row[MySqlDataProvider.DefaultColumnSchemaFields.Name.DataType].ToString()),
						TechnicalName = Row[MySqlDataProvider.DefaultColumnSchemaFields.Name.Name].ToString()
					} is IDataProviderColumn tColumnInformation ? ((Func<IDataProviderColumn>)(() => {
						tColumnInformation.ParentColumnHolder = Parent;

						return tColumnInformation;
					} ))() : null;
				}
			}
		}

		/// <summary>
		/// `database`.`table` with the row limit written as LIMIT; zero or less reads every row.
		/// </summary>
		public override string GetSelectStatement(IDataProviderTableOrView item, int maxItems) {
			var Query = "SELECT * FROM " + this.GetTableOrViewQualifiedName(item.TechnicalName, item.ParentSchema.TechnicalName, item.ParentSchema.Database.TechnicalName);
			return maxItems > 0 ? Query + " LIMIT " + maxItems : Query;
		}

		// names are quoted with backticks, embedded backticks doubled; an empty part is left out
		protected override string GetTableOrViewQualifiedName(string tableOrViewName, string schemaName, string databaseName) {
			var Names = new[] { databaseName, schemaName }.Where(Part => !string.IsNullOrEmpty(Part)).Concat(new[] { tableOrViewName ?? string.Empty });
			return string.Join(".", Names.Select(Part => "`" + Part.Replace("`", "``") + "`"));
		}

		/// <summary>
		/// field names of the column query in GetColumns
		/// </summary>
		protected static class DefaultColumnSchemaFields {
			public static readonly (string Name, string Ordinal, string DataType) Name = ("Name", "Ordinal", "DataType");
		}

		/// <summary>
		/// field names of MySql.Data's schema collections
		/// </summary>
		private static class Utilities {
			public static class DataRowFields {
				public static class Table {
					public const string TableSchema = "TABLE_SCHEMA";
					public const string TableName = "TABLE_NAME";
				}

				public static class View {
					public const string ViewSchema = "TABLE_SCHEMA";
					public const string ViewName = "TABLE_NAME";
				}
			}
		}
	}
}
