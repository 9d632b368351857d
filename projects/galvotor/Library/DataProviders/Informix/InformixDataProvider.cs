using System.Data.Common;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.Informix.Objects;

namespace galvotor.Library.DataProviders.Informix
{
    /// <summary>
    /// Informix through the IBM Informix .NET provider, which the Informix client installs and
    /// registers with ADO.NET under the invariant name IBM.Data.Informix; every connection is made by
    /// that provider's factory.
    /// </summary>
    public class InformixDataProvider : ADONetDataProviderBase, IConnectionStringBuilderProvider
    {
        public const string ProviderInvariantName = "IBM.Data.Informix";

        private string _connectionString;

        public InformixDataProvider()
        {
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new InformixConnectionStringBuilder();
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
