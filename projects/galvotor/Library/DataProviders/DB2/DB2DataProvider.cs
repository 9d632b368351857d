using System.Data.Common;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.DB2.Objects;

namespace galvotor.Library.DataProviders.DB2
{
    /// <summary>
    /// DB2 through the IBM Data Server Provider for .NET, which the DB2 client installs and
    /// registers with ADO.NET under the invariant name IBM.Data.DB2; every connection is made by
    /// that provider's factory.
    /// </summary>
    public class DB2DataProvider : ADONetDataProviderBase, IConnectionStringBuilderProvider
    {
        public const string ProviderInvariantName = "IBM.Data.DB2";

        private string _connectionString;

        public DB2DataProvider()
        {
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new DB2ConnectionStringBuilder();
        }

        /// <summary>
        /// A new connection of the registered provider, opened; the caller owns it.
        /// </summary>
        public override DbConnection GetOpenConnection()
        {
            DbConnection connection = DbProviderFactories.GetFactory(ProviderInvariantName).CreateConnection();
            connection.ConnectionString = _connectionString;
            connection.Open();
            return connection;
        }
    }
}
