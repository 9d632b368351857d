namespace galvotor.Library.UI.DataProviders.Controller.Interfaces
{
    #region Using

    using Model;
    using WinForms.Mvc;

    #endregion

    /// <summary>
    /// The view of the DataProviderTree 
    /// </summary>
    public interface IDataProviderTreeView : IView
    {
        /// <summary>
        /// Liegt das Model vor angzeigt zu werden
        /// </summary>
        /// <param name="force">if <c>true</c> [force].</param>
        void SetModel(DataProviderTreeModel model, bool force = false);
    }
}
