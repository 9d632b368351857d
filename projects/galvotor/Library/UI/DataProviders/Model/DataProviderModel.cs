namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System;
    using System.Collections.Generic;
    using Language;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A data provider in the tree; its one child groups the provider's databases.
    /// </summary>
    public class DataProviderModel : TreeNodeModel
    {
        /// <param name="id">The id of the stored data source the provider was built from, or null.</param>
        public DataProviderModel(IDataProvider dataProvider, string displayName, Guid? id)
        {
            this.DataProvider = dataProvider;
            this.DisplayName = displayName;
            this.Id = id;
        }

        public IDataProvider DataProvider { get; }

        public Guid? Id { get; }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            yield return new RootDatabaseModel(this.DataProvider)
            {
                DisplayName = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.RootDatabaseModelDisplayName, this.LanguageCode)
            };
        }
    }
}
