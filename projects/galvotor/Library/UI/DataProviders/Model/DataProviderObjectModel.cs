namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A node that stands for an object of a data provider (database, schema, table, view or
    /// column); it is shown under the object's name.
    /// </summary>
    public abstract class DataProviderObjectModel : TreeNodeModel
    {
        protected DataProviderObjectModel(IDataProviderObject dataProviderObject, string displayName)
        {
            this.DataProviderObject = dataProviderObject;
            this.DisplayName = displayName;
        }

        public IDataProviderObject DataProviderObject { get; }
    }
}
