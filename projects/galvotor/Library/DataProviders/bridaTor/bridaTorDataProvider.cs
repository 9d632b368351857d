/*
 * Exposes an ADO.NET data provider whose connection settings live in a bridaTorConnectionObject,
 * converted to and from a connection string through a fresh bridaTorConnectionStringBuilder on
 * each property get or set. GetOpenConnection reuses the conn field when it is set; otherwise it
 * takes a file name from that connection string and opens it through ConnectionHelper.
 * GetSelectStatement builds a quoted SELECT for a table or view with an optional row limit.
 */
using galvotor.Library.DataProviders.Base;
using galvotor.Storage.Sqlite;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace galvotor.Library.DataProviders.bridaTor
{
    public class bridaTorDataProvider
        : ADONetDataProviderBase, IDataProvider, IConnectionStringBuilderProvider
    {
        /// <summary>
        /// Parsed connection settings, replaced whenever ConnectionString is assigned and read back
        /// whenever it is requested.
        /// </summary>
        private bridaTorConnectionStringBuilder.bridaTorConnectionObject _bridaTorConnectionObject =
            new bridaTorConnectionStringBuilder.bridaTorConnectionObject();

        private DbConnection conn = null;

        public bridaTorDataProvider()
            : base()
        {
        }

        public override string ConnectionString
        {
            get
            {
                bridaTorConnectionStringBuilder builder =
                    new bridaTorConnectionStringBuilder();
                builder.SetbridaTorConnectionObject(this._bridaTorConnectionObject);
                return builder.ConnectionString;
            }
            set
            {
                bridaTorConnectionStringBuilder builder =
                    new bridaTorConnectionStringBuilder();
                builder.ConnectionString = value;
                this._bridaTorConnectionObject = builder.GetbridaTorConnectionObject();
            }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new bridaTorConnectionStringBuilder();
        }

        public override DbConnection GetOpenConnection()
        {
            DbConnection conn = null;
            if (this.conn != null)
            {
                conn = this.conn;
            }
            else
            {
                // Takes the text between the first and second '=', so Data Source="a.db" yields
                // "a.db" with its quotes; a string with no '=' makes the index throw.
                string fileName = this.ConnectionString.Split('=')[1];
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    fileName = fileName.TrimStart('"').TrimEnd('"');
                }
                conn = ConnectionHelper.CreateOpenConnection(fileName);
            }
            if (conn == null)
            {
                throw new Exception("bridaTorDataProvider.GetOpenConnection(): Could not get an open database connection!");
            }
            // A broken connection is closed first so the following check reopens it.
            if (conn.State == System.Data.ConnectionState.Broken)
            {
                conn.Close();
            }
            if (conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }
            return conn;
        }

        public override string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            string schema = string.Empty;
            if (!string.IsNullOrEmpty(item.ParentSchema.Name))
            {
                // Embedded double quotes are doubled to escape the identifier, so schema main and
                // table a"b give "main"."a""b".
                schema = schema + "\"" + item.ParentSchema.Name.Replace("\"", "\"\"") + "\".";
            }
            schema = schema + "\"" + (item.Name ?? string.Empty).Replace("\"", "\"\"") + "\"";
            string query = "SELECT * FROM " + schema;
            // Zero or a negative maxItems leaves the query without a LIMIT clause.
            if (maxItems > 0)
            {
                query += string.Format(" LIMIT {0}", maxItems);
            }
            return query;
        }
    }
}
