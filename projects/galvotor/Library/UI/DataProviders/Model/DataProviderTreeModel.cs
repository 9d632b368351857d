namespace galvotor.Library.UI.DataProviders.Model
{
    /// <summary>
    /// The model of the data-provider tree view: the top node with the data providers.
    /// </summary>
    public class DataProviderTreeModel
    {
        public RootDataProviderModel RootDataProviderModel { get; set; }
    }
}
