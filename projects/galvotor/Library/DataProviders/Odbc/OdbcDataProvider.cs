using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Extensions;

namespace galvotor.Library.DataProviders.Odbc
{
	public class OdbcDataProvider : DbProviderFactoryDataProvider
	{
		public OdbcDataProvider() : base(OdbcFactory.Instance)
		{
		}

		protected override DbCommand CreateCommand(string commandText, IList<CommandParameter> parameters)
		{
			var command = CreateCommand(commandText);
			// ODBC binds parameters by position to the '?' markers, so the list order must match
			// their order in the query text; names are not set.
			foreach (var parameter in parameters)
			{
				var sqlParameter = command.CreateParameter();

				sqlParameter.Value = parameter.Value;
				command.Parameters.Add(sqlParameter);
			}

			return command;
		}

		/// <summary>
		/// Drivers (by their file name) whose database writes the row limit as LIMIT; the others
		/// get TOP, as the base writes it.
		/// </summary>
		private static readonly string[] _LimitDrivers = { "psqlodbc", "maodbc", "myodbc", "sqliteodbc", "sqlite3odbc" };

		/// <summary>
		/// "schema"."table" quoted with the driver's identifier quote (the database part is left
		/// out) and the row limit as the driver's database takes it.
		/// </summary>
		public override string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
		{
			using (var connection = (OdbcConnection)GetOpenConnection())
			{
				var builder = new OdbcCommandBuilder();
				string name = builder.QuoteIdentifier(item.TechnicalName ?? string.Empty, connection);
				if (!string.IsNullOrEmpty(item.ParentSchema.TechnicalName))
				{
					name = builder.QuoteIdentifier(item.ParentSchema.TechnicalName, connection) + "." + name;
				}

				// Zero or a negative value means no row limit.
				if (maxItems <= 0)
				{
					return "SELECT * FROM " + name;
				}
				if (_LimitDrivers.Any(driver => connection.Driver.IndexOf(driver, StringComparison.OrdinalIgnoreCase) >= 0))
				{
					return string.Format("SELECT * FROM {0} LIMIT {1}", name, maxItems);
				}
				return string.Format("SELECT TOP {1} * FROM {0}", name, maxItems);
			}
		}

		/// <summary>
		/// The schemas that hold the tables and views that GetTables and GetViews find (the first
		/// of their INFORMATION_SCHEMA queries that runs), in name order; the ODBC catalog of
		/// GetSchema() is not served on Mono.
		/// </summary>
		protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
		{
			var names = new SortedSet<string>(StringComparer.Ordinal);
			foreach (var queries in new[] { _TablesSchemeQuery, _ViewsSchemeQuery })
			{
				foreach (string query in queries)
				{
					try
					{
						names.UnionWith(GetReader(query).ToDataTable().Rows.Cast<DataRow>().Select(row => row["SchemaName"].ToString()));
						break;
					}
					catch
					{
					}
				}
			}

			foreach (string name in names)
			{
				DataProviderSchema schema = new DataProviderSchema();
				schema.Database = database;
				schema.Name = name;
				schema.TechnicalName = name;
				schema.Tables = GetTables(schema, connection);
				schema.Views = GetViews(schema, connection);
				yield return schema;
			}
		}
	}
}
