/*
 * Shows a database under a provider's databases group and gives it one child, a schemas group
 * named in the tree's language.
 */
namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using Language;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A database of a data provider; its one child groups the database's schemas.
    /// </summary>
    public class DatabaseModel : DataProviderObjectModel
    {
        public DatabaseModel(IDataProviderDatabase database)
            : base(database, database.Name)
        {
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            // The cast holds because the constructor only stores an IDataProviderDatabase as
            // DataProviderObject.
            yield return new RootSchemaModel((IDataProviderDatabase)this.DataProviderObject)
            {
                DisplayName = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.RootSchemaModelDisplayName, this.LanguageCode)
            };
        }
    }
}
