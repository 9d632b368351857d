/*
 * Declares the abstract operations a connection implementation supplies to OleDbConnection. They
 * cover building and formatting connection options, opening, closing and cloning, creating,
 * changing and dropping databases, transactions, schema queries and native session access. Most
 * take the owning OleDbConnection as an argument. The only concrete state is a ConnectionState
 * captured at construction.
 */
using fendevio.lib.com;
using System;
using System.Data;
using System.Transactions;
using IsolationLevel = System.Data.IsolationLevel;

namespace fendevio.data.oledb.core
{
    internal abstract class Core_Connection
    {
        #region inheriting

        /// <summary>
        /// The state given here is stored once in a readonly field and never changes for this
        /// instance.
        /// </summary>
        public Core_Connection(ConnectionState cn_state)
        {
            m_cn_state = cn_state;
        }

        #endregion
        #region 1. public abstract methods

        //
        // Init состояний
        //

        public abstract Core_ConnectionOptions GetConnectionOptions();
        public abstract string GetUserConnectionString(Core_ConnectionOptions oledbConnectionOptions);
        public abstract Core_ConnectionOptions CreateNewConnectionOptions(string connectionString);

        //
        // Подключение и управление базой данных
        //

        public abstract void OpenConnection(OleDbConnection ownerConnection, Core_ConnectionOptions connectionOptions);
        public abstract void CreateDatabase(OleDbConnection ownerConnection, Core_ConnectionOptions connectionOptions);
        public abstract IComApiProvider GetComApiProvider(OleDbConnection ownerConnection);
        public abstract void SetComApiProvider(OleDbConnection ownerConnection, IComApiProvider comApiProvider);
        public abstract OleDbServices GetServices(OleDbConnection ownerConnection);
        public abstract void SetServices(OleDbConnection ownerConnection, OleDbServices services);
        public abstract Core_Connection CloneConnection();
        public abstract void CloseConnection(OleDbConnection ownerConnection);
        public abstract void ModifyDatabase(OleDbConnection ownerConnection, string databaseParameters);
        public abstract void DropDatabase(OleDbConnection ownerConnection);

        //
        // Methods database connection & state methods
        //

        public abstract Core_Connection CloneSession();
        /// <summary>
        /// Each subclass computes this, whereas GetState returns the fixed value passed to the
        /// constructor.
        /// </summary>
        public abstract ConnectionState GetConnectionState();
        public abstract string GetDatabase(Core_ConnectionOptions connectionOptions);
        public abstract string GetDataSource(Core_ConnectionOptions connectionOptions);
        public abstract string GetServerVersion(OleDbConnection ownerConnection);
        public abstract void ChangeDatabase(string databaseName);

        //
        // Wrapping trans methods
        //

        public abstract void EnlistTransaction(OleDbConnection ownerConnection, Transaction transaction);
        public abstract OleDbTransaction BeginTransaction(OleDbConnection ownerConnection, IsolationLevel IsoLevel);

        public abstract DataTable GetOleDbSchemaTable(OleDbConnection ownerConnection, Guid schemaID, object[] restrictions);

        public abstract DataTable GetSchema(OleDbConnection ownerConnection, string collectionName, object[] restrictionValues);

        public abstract fendevio.lib.com.t_com_ptr GetNativeSession();
        public abstract void AttachToNativeSession(OleDbConnection ownerConnection, fendevio.lib.com.t_com_ptr_wrapper nativeSession);

        #endregion
        // concrete

        private readonly ConnectionState m_cn_state;
        /// <summary>
        /// Returns the constructor's value unchanged, whatever OpenConnection or CloseConnection
        /// later do.
        /// </summary>
        public ConnectionState GetState() => m_cn_state;
    }
}
