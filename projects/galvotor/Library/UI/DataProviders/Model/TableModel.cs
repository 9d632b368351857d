namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A table of a schema.
    /// </summary>
    public class TableModel : TableOrViewModel
    {
        public TableModel(IDataProviderTable table)
            : base(table)
        {
        }
    }
}
