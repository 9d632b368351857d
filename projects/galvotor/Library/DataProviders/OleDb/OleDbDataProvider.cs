/*
 * Adds OLE DB support to the factory-based data provider base by passing it the OLE DB factory
 * singleton.
 */
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.OleDb
{
    public class OleDbDataProvider : DbProviderFactoryDataProvider
    {
        public OleDbDataProvider() : base(System.Data.OleDb.OleDbFactory.Instance)
        {
        }
    }
}
