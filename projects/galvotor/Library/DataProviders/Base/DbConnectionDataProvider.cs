using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;


namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// Provider that uses either a fixed DbConnection or a delegate that is called on every
    /// request.
    /// </summary>
    public class	DbConnectionDataProvider : ADONetDataProviderBase
    {

        public delegate DbConnection DbConnectionDelegate();

        private DbConnection _connection = null;
        private DbConnectionDelegate _connectionDelegate = null;

        /// <summary>
        /// ctor
        /// </summary>
        public DbConnectionDataProvider() : base()
        { }

        /// <summary>
        /// ctor with a connection supplied
        /// </summary>
        public DbConnectionDataProvider(DbConnection connection) : base()
        {
            // A fixed connection takes precedence over any delegate.
            _connection = connection;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public DbConnectionDataProvider(DbConnectionDelegate connectionDelegate) : base()
        {
            this._connectionDelegate = connectionDelegate;
        }

        /// <summary>
        /// sets the data provider to use an internal connection
        /// </summary>
        protected void SetConnection(DbConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// gets the open connection
        /// </summary>
        public override DbConnection GetOpenConnection()
        {
            DbConnection conn = null;
            if (this._connection != null)
            {
                conn = this._connection;
            }
            else
            {
                // The delegate runs on every call, and it may return a new connection or the same
                // one each time.
                conn = this._connectionDelegate?.Invoke();
            }

            if (conn == null)
            {
                throw new Exception("Connection not open");
            }

            if (conn.State == ConnectionState.Broken)
            {
                // A broken connection must be closed before it can be opened again.
                conn.Close();
            }

            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }

            return conn;
        }

        public override IDataReader GetReader(string commandText)
        {
            var command = CreateCommand(commandText);
            // These overrides leave out CloseConnection for a fixed connection so that a supplied,
            // shared connection stays open after the reader is disposed.
            return command.ExecuteReader(_connection == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }

        public override IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            var command = CreateCommand(commandText, parameters);
            return command.ExecuteReader(_connection == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }

    }
}
