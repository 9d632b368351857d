namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A table or view of a schema (a view is shown as this class itself); its children are the
    /// columns.
    /// </summary>
    public class TableOrViewModel : DataProviderObjectModel
    {
        public TableOrViewModel(IDataProviderTableOrView tableOrView)
            : base(tableOrView, tableOrView.Name)
        {
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            return ((IDataProviderTableOrView)this.DataProviderObject).Columns.Select(x => new ColumnModel(x));
        }
    }
}
