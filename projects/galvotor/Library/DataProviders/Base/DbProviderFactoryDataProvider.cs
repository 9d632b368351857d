/*
 * Builds ADO.NET connections through an injected DbProviderFactory, so a derived provider picks
 * its database by the factory it passes in. The provider's connection string is copied onto each
 * new connection, and GetOpenConnection returns one ready to use.
 */
using System.Data;
using System.Data.Common;

namespace galvotor.Library.DataProviders.Base
{
    /// <remarks>
    /// More details:
    /// https://stackoverflow.com/questions/5128277/in-adonet-whats-the-difference-between-using-dbconnection-dbcommand-and-dbpr/40540243#40540243
    /// </remarks>
    public abstract class DbProviderFactoryDataProvider : ADONetDataProviderBase, IConnectionStringBuilderProvider
    {
        /// <summary>
        /// The factory is stored without a null check, so a null factory only fails later, when a
        /// connection or builder is created.
        /// </summary>
        public DbProviderFactoryDataProvider(DbProviderFactory dbProviderFactory)
            => this.dbProviderFactory = dbProviderFactory;

        private DbProviderFactory dbProviderFactory;
        public DbProviderFactory DbProviderFactory => dbProviderFactory;

        private string connectionString;
        public override string ConnectionString { get => connectionString; set => connectionString = value; }

        public virtual DbConnectionStringBuilder CreateConnectionStringBuilder()
        => dbProviderFactory.CreateConnectionStringBuilder();

        public override DbConnection GetOpenConnection()
        {
            DbConnection cn = CreateConnection();

            // Closing a Broken connection puts it in the Closed state, so the next check reopens
            // it.
            if (cn.State == ConnectionState.Broken)
            {
                cn.Close();
            }

            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
            }

            return cn;
        }

        protected virtual DbConnection CreateConnection()
        {
            // Each call makes a new connection, which the caller then owns and must dispose.
            DbConnection cn = dbProviderFactory.CreateConnection();
            cn.ConnectionString = this.ConnectionString;
            return cn;
        }
    }
}
