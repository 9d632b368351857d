using System;
using galvotor.Library.DataProviders;
using galvotor.Library.UI.DataProviders.Controller.Interfaces;
using galvotor.Library.UI.DataProviders.Model;
using galvotor.Library.UI.WinForms.Mvc;

namespace galvotor.Library.UI.DataProviders.Controller
{
    /// <summary>
    /// Controller of the explorer view: the tree part is driven by a DataProviderTreeController,
    /// whose query requests open query windows in the view and whose exported package files are
    /// passed on through FileCreated.
    /// </summary>
    public class DataProviderExplorerController : IController
    {
        private readonly string languageCode;
        private readonly DataProviderTreeController treeController;
        private IDataProviderExplorerView view;
        private EventHandler<FileInfoEventArgs> fileCreated;

        public event EventHandler<FileInfoEventArgs> FileCreated
        {
            add => fileCreated += value;
            remove => fileCreated -= value;
        }

        /// <param name="languageCode">The ISO 639-1 code of the language of the texts.</param>
        public DataProviderExplorerController(string languageCode)
        {
            this.languageCode = languageCode;
            treeController = new DataProviderTreeController(languageCode);
            treeController.QueryRequested += (sender, e) => AddQuery(e.DataProvider, e.Query);
            treeController.FileCreated += (sender, e) => fileCreated?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the explorer in the view; the tree starts with the stored data sources, and a
        /// second call starts it over.
        /// </summary>
        public void LoadView(IDataProviderExplorerView view)
        {
            this.view = view;
            view.SetController(this);
            view.SetModel(new DataProviderExplorerModel(languageCode));
            treeController.LoadView(view.DataProviderTreeView);
        }

        public void AddDataProvider(IDataProvider dataProvider)
        {
            treeController.AddDataProvider(dataProvider);
        }

        /// <summary>
        /// Opens a query window for the data provider with the query text (which may be empty).
        /// </summary>
        public void AddQuery(IDataProvider dataProvider, string query)
        {
            view.AddQuery(dataProvider, query);
        }
    }
}
