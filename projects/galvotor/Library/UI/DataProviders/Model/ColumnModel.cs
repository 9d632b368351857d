namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A column of a table or view.
    /// </summary>
    public class ColumnModel : DataProviderObjectModel
    {
        public ColumnModel(IDataProviderColumn column)
            : base(column, column.Name)
        {
        }
    }
}
