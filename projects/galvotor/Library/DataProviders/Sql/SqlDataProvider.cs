/*
 * Builds a data provider for SQL Server by passing the shared SqlClientFactory instance to its
 * factory-based base class.
 */
using galvotor.Library.DataProviders.Base;
using System.Data.SqlClient;

namespace galvotor.Library.DataProviders.Sql
{
    public class SqlDataProvider : DbProviderFactoryDataProvider
    {
        public SqlDataProvider() : base(SqlClientFactory.Instance) { }
    }
}
