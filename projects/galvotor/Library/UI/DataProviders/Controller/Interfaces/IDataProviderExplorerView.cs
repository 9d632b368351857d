namespace galvotor.Library.UI.DataProviders.Controller.Interfaces
{
    #region Using

    using Library.DataProviders;
    using Model;
    using WinForms.Mvc;

    #endregion

    /// <summary>
    /// Interface zur kompletten View
    /// </summary>
    public interface IDataProviderExplorerView : IView
    {
        /// <summary>
        /// The tree part of this view, through which the explorer passes the tree model.
        /// </summary>
        IDataProviderTreeView DataProviderTreeView { get; }

        #region View functionality

        /// <summary>
        /// Liegt das Model vor angzeigt zu werden
        /// </summary>
        /// <param name="model">Das Model</param>
        void SetModel(DataProviderExplorerModel model);

        /// <summary>
        /// Eine Query hinzufügen
        /// </summary>
        /// <param name="dataProvider">Der DataProvider den man dafür nutzt</param>
        /// <param name="query">Das SQL-Query</param>
        void AddQuery(IDataProvider dataProvider, string query);
        #endregion
    }
}
