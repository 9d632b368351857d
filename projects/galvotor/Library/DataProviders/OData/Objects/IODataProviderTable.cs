/*
 * Extends the provider table interfaces with one read-only EntityName string.
 */
using galvotor.Library.DataProviders;
namespace galvotor.Library.DataProviders.OData.Objects {
    public
    interface
    IODataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject {string EntityName {get;}}
}
