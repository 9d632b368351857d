namespace galvotor.Library.UI.DataProviders.Properties
{
    /// <summary>
    /// The image keys of the node kinds in the icon list of the data-provider tree.
    /// </summary>
    public sealed class StyleSettings
    {
        public static StyleSettings Default { get; } = new StyleSettings();

        public string DataproviderIconName => "DataProvider";

        public string DatabaseIconName => "Database";

        public string TableIconName => "Table";

        public string ColumnIconName => "Column";

        public string SchemaIconName => "Schema";

        public string ViewIconName => "View";
    }
}
