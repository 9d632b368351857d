using System;
using System.Data.SqlClient;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.OleDb;
using galvotor.Library.DataProviders.Sql;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// SQL Server and OLE DB have no server or provider here: their providers are made as a
    /// configured connection makes them and fail the connection test with their own error.
    /// </summary>
    public class SqlAndOleDbDataProviderTests
    {
        private static IDataProviderTestConnectionResponse TestConnection(Type providerType, string connectionString)
        {
            var provider = (IDataProvider)Activator.CreateInstance(providerType);
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = connectionString;
            return provider.TestConnection();
        }

        [Fact]
        public void SqlServerAndOleDbFailTheConnectionTestWithTheirOwnError()
        {
            // a port on this machine where no server listens
            var sql = TestConnection(typeof(SqlDataProvider), "Data Source=localhost,1;Initial Catalog=shop;User ID=sa;Password=x;Connect Timeout=5");
            Assert.False(sql.Success);
            Assert.IsType<SqlException>(sql.Exception);

            // Mono serves no OLE DB (its OleDbFactory.Instance is null): no connection is made
            var oleDb = TestConnection(typeof(OleDbDataProvider), "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=shop.accdb");
            Assert.False(oleDb.Success);
            Assert.Equal(oleDb.Exception.Message, oleDb.Message);
        }
    }
}
