/*
 * Each string property here is a translatable text, and its LanguageItem attribute carries the
 * text itself. Tree nodes read a text through LanguageManager.GetTranslatedItem, passing a
 * selector of the property and the node's LanguageCode. DataProviderModel does this to name its
 * databases group, and DatabaseModel to name its schemas group.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.UI.DataProviders
{
    /// <summary>
    /// Texts of the database explorer: the data-provider tree, its popup menu, the query windows
    /// and the data-source dialog. The property names are the lookup keys.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        #region DbExplorerForm

        [LanguageItem("Database explorer")]
        public string DbExplorerFormText { get; set; }

        /// <summary>
        /// {0} is the running number of the query window.
        /// </summary>
        [LanguageItem("Query {0}")]
        public string DataProviderExplorerViewQueryTabText { get; set; }

        #endregion

        #region Tree

        [LanguageItem("Data providers")]
        public string RootDataProviderModelDisplayName { get; set; }

        /// <summary>
        /// Names the one child that DataProviderModel creates, which groups the provider's
        /// databases.
        /// </summary>
        [LanguageItem("Databases")]
        public string RootDatabaseModelDisplayName { get; set; }

        /// <summary>
        /// Names the one child that DatabaseModel creates over the database's schemas.
        /// </summary>
        [LanguageItem("Schemas")]
        public string RootSchemaModelDisplayName { get; set; }

        [LanguageItem("Tables")]
        public string RootTableModelDisplayName { get; set; }

        [LanguageItem("Views")]
        public string RootViewModelDisplayName { get; set; }

        #endregion

        #region Tree popup menu

        [LanguageItem("Query")]
        public string TreeListPopupMenuQuery { get; set; }

        /// <summary>
        /// Holds the same text as DataSourceSelectionFormText but under its own key, so the menu
        /// entry and the dialog title can be translated separately.
        /// </summary>
        [LanguageItem("Add data source")]
        public string AddDataSource { get; set; }

        [LanguageItem("Remove data source")]
        public string RemoveDataSource { get; set; }

        [LanguageItem("Select tables and views for export")]
        public string ActivateExportMode { get; set; }

        [LanguageItem("Export selected tables and views")]
        public string ExportSelectedTablesAndViews { get; set; }

        #endregion

        #region QueryControl

        [LanguageItem("Execute (F5)")]
        public string QueryControlButtonExecuteText { get; set; }

        [LanguageItem("Clone window")]
        public string QueryControlButtonCloneText { get; set; }

        #endregion

        #region DataSourceSelectionForm

        [LanguageItem("Add data source")]
        public string DataSourceSelectionFormText { get; set; }

        [LanguageItem("Connection type")]
        public string DataSourceSelectionFormConnectionTypeLabel { get; set; }

        [LanguageItem("Connection string")]
        public string DataSourceSelectionFormConnectionStringLabel { get; set; }

        [LanguageItem("OK")]
        public string DataSourceSelectionFormButtonOk { get; set; }

        [LanguageItem("Cancel")]
        public string DataSourceSelectionFormButtonCancel { get; set; }

        #endregion
    }
}
