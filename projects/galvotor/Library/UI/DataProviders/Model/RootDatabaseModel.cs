namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// Groups the databases of a data provider, read from the provider when first shown.
    /// </summary>
    public class RootDatabaseModel : TreeNodeModel
    {
        private readonly IDataProvider dataProvider;

        public RootDatabaseModel(IDataProvider dataProvider)
        {
            this.dataProvider = dataProvider;
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            return this.dataProvider.GetDatabases().Select(x => new DatabaseModel(x));
        }
    }
}
