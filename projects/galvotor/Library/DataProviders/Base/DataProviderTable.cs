/*
 * A table entry that adds no members to DataProviderTableOrView.
 */
namespace galvotor.Library.DataProviders.Base
{
    public class DataProviderTable : DataProviderTableOrView , IDataProviderTable
    {
    }
}
