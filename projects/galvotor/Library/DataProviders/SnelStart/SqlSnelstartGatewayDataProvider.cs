using System.Data.Common;
using System.Data.SqlClient;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.SnelStart.Objects;

namespace galvotor.Library.DataProviders.SnelStart
{
    /// <summary>
    /// A SnelStart administration: its connection string holds the gateway login and the
    /// administration (SnelstartConnectionObject); every connection asks the SnelStart gateway for
    /// the administration's SQL Server database and connects to that.
    /// </summary>
    public class SqlSnelstartGatewayDataProvider : DbProviderFactoryDataProvider
    {
        public SqlSnelstartGatewayDataProvider() : base(SqlClientFactory.Instance)
        {
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new SnelstartConnectionStringBuilder();
        }

        protected override DbConnection CreateConnection()
        {
            DbConnection connection = DbProviderFactory.CreateConnection();
            connection.ConnectionString = new SnelstartGatewayCom(this.ConnectionString).GetSqlConnectionStringBuilder().ConnectionString;
            return connection;
        }
    }
}
