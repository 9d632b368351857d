/*
 * Opens SQLite connections on the file named by FileName and hands out IQToolkit query providers,
 * entity tables and raw data readers over it. FileName must be set before QueryProvider,
 * GetConnection, ExecuteQuery or GetTable is called, since each may open a connection from it
 * through ConnectionHelper. One query provider is cached and reused, and the connection exposed by
 * the connection property is kept apart from the provider's connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using IQToolkit;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using IQToolkit.Data.SQLite;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Storage.Sqlite
{
    /// <summary>
    /// Provides queries and readers on a SQLite store file.
    /// </summary>
    public class StoreReader : IDisposable
    {
        private OrmTypeInfoContainer ormTypeInfoContainer;
        SQLiteQueryProvider queryProvider;
        SQLiteConnection sqliteConnection;
        private string fileName;
        private bool disposed;

        public StoreReader(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            this.ormTypeInfoContainer = ormTypeInfoContainer;
        }

        /// <summary>
        /// The first call builds and caches a provider on a new connection. Later calls with the
        /// same mapping and policy return that cached instance. Calls with a different mapping or
        /// policy get a new, uncached provider on the cached provider's connection.
        /// </summary>
        public SQLiteQueryProvider QueryProvider(QueryMapping mapping, QueryPolicy policy)
        {
            if (queryProvider == null)
            {
                var conn = ConnectionHelper.CreateOpenConnection(FileName);
                queryProvider = new SQLiteQueryProvider(conn, mapping, policy);
            }
            else if (queryProvider.Mapping != mapping || queryProvider.Policy != policy)
                return new SQLiteQueryProvider((SQLiteConnection)queryProvider.Connection,
                                                mapping, policy);
            return queryProvider;
        }

        public SQLiteConnection connection
        {
            get { return sqliteConnection; }
        }

        private void connection_set(SQLiteConnection value)
        {
            sqliteConnection = value;
        }

        /// <summary>
        /// Opens the connection on the first call and returns the same one on later calls.
        /// </summary>
        public SQLiteConnection GetConnection()
        {
            if (connection == null)
            {
                connection_set(ConnectionHelper.CreateOpenConnection(FileName));
            }
            return connection;
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        protected internal IDataReader ExecuteQuery(string sql)
        {
            // Each call opens a new connection and stores it in the field, replacing the one
            // GetConnection would return.
            connection_set(ConnectionHelper.CreateOpenConnection(FileName));
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteReader();
            }
        }

        public IEntityTable<T> GetTable<T>(string tableId, QueryMapping mapping, QueryPolicy policy)
        {
            // Reuses the cached provider when mapping and policy match its own.
            var provider = this.QueryProvider(mapping, policy);
            return provider.GetTable<T>(tableId);
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records disposal, so repeated calls have no further effect.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!disposed)
                disposed = true;
        }

        #endregion
    }
}
