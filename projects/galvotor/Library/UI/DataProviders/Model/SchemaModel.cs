/*
 * Turns a schema into a tree node with two fixed children, one grouping its tables and one its
 * views, each with a name translated into the tree's language.
 */
namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using Language;
    using Library.DataProviders;

    #endregion

    /// <summary>
    /// A schema of a database; its two children group the schema's tables and views.
    /// </summary>
    public class SchemaModel : DataProviderObjectModel
    {
        public SchemaModel(IDataProviderSchema schema)
            : base(schema, schema.Name)
        {
        }

        protected override IEnumerable<TreeNodeModel> CreateChildren()
        {
            // The cast holds because the only constructor takes an IDataProviderSchema. This
            // iterator runs when the base node first reads the children, so LanguageCode is looked
            // up through the parents at that time.
            var schema = (IDataProviderSchema)this.DataProviderObject;
            yield return new RootTableModel(schema)
            {
                DisplayName = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.RootTableModelDisplayName, this.LanguageCode)
            };
            yield return new RootViewModel(schema)
            {
                DisplayName = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.RootViewModelDisplayName, this.LanguageCode)
            };
        }
    }
}
