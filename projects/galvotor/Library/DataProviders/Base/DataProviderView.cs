/*
 * A view entry that adds no members to DataProviderTableOrView.
 */
namespace galvotor.Library.DataProviders.Base
{
    public class DataProviderView : DataProviderTableOrView, IDataProviderView
    {

    }
}
