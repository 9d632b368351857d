namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System;
    using ConfigItems.Config.ConfigItems;

    #endregion

    /// <summary>
    /// A data source the user added to the explorer: its id and the connection (kind, provider
    /// type and connection string) its data provider is built from.
    /// </summary>
    public class DataSourceSelectionModel
    {
        public Guid Id { get; set; }

        public DataConnectionProperties Value { get; set; }
    }
}
