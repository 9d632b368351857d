/*
 * Keeps a tree of data-provider nodes in step with a view and turns user actions on that tree into
 * events. LoadView must run first: it binds the view, builds a fresh model whose root has a
 * translated display name, and re-adds every data source persisted by
 * DataSourceSelectionStorageHelper. Stored or dialog-chosen selections become live providers
 * through GetDataProvider, which maps each connection type to a provider class. AddDataProvider
 * skips duplicates and refreshes the view, while RemoveDataProvider deletes a node from both the
 * store and the tree by its Id. Table, provider and export actions raise QueryRequested or
 * FileCreated for subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DatabasePackageManager;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Advantage;
using galvotor.Library.DataProviders.Btrieve;
using galvotor.Library.DataProviders.CashWin;
using galvotor.Library.DataProviders.DB2;
using galvotor.Library.DataProviders.bridaTor;
using galvotor.Library.DataProviders.Excel;
using galvotor.Library.DataProviders.Firebird;
using galvotor.Library.DataProviders.Informix;
using galvotor.Library.DataProviders.Interbase;
using galvotor.Library.DataProviders.MySql;
using galvotor.Library.DataProviders.Odbc;
using galvotor.Library.DataProviders.OData;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud;
using galvotor.Library.DataProviders.OleDb;
using galvotor.Library.DataProviders.OracleProvider;
using galvotor.Library.DataProviders.PostgreSQL;
using galvotor.Library.DataProviders.SapRfc;
using galvotor.Library.DataProviders.SnelStart;
using galvotor.Library.DataProviders.Sql;
using galvotor.Library.DataProviders.SQLite;
using galvotor.Library.DataProviders.Text;
using galvotor.Library.DataProviders.TextFixedLength;
using galvotor.Library.DataProviders.VisualFoxPro;
using galvotor.Library.DataProviders.WingsCloud;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.UI.DataProviders.Controller.Interfaces;
using galvotor.Library.UI.DataProviders.Helper;
using galvotor.Library.UI.DataProviders.Model;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.Library.UI.WinForms.Mvc;
using galvotor.Library.Language;

namespace galvotor.Library.UI.DataProviders.Controller
{
    public class DataProviderTreeController : IController
    {
        /// <summary>
        /// Backing delegate for QueryRequested; it is null while nothing is subscribed, which is
        /// why the raise methods invoke it with ?.
        /// </summary>
        private EventHandler<QueryEventArgs> queryRequested;
        /// <summary>
        /// Backing delegate for FileCreated, raised only after ExportPackagesToFolder has written a
        /// package.
        /// </summary>
        private EventHandler<FileInfoEventArgs> fileCreated;

        /// <summary>
        /// Used by LoadView for the root model and for translating the root display name.
        /// </summary>
        private string languageCode;
        
        public event EventHandler<QueryEventArgs> QueryRequested
        {
            add => queryRequested += value;
            remove => queryRequested -= value;
        }
        
        public event EventHandler<FileInfoEventArgs> FileCreated
        {
            add => fileCreated += value;
            remove => fileCreated -= value;
        }
        
        /// <summary>
        /// Both this field and model stay null until LoadView runs, so calling AddDataProvider or
        /// the other tree methods earlier throws a NullReferenceException.
        /// </summary>
        private IDataProviderTreeView treeview;
        private DataProviderTreeModel model;

        /// <summary>
        /// primary constructor.
        /// </summary>
        /// <param name="languageCode">Provide the language code to be used for the translated texts.</param>
        /// <remarks>
        ///
        /// Currently supported are the ISO 639-1 language codes, also known as the Alpha-2 codes.
        /// 
        /// *See also:* <see href="https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes" />
        /// </remarks>
        public DataProviderTreeController(string languageCode)
        {
            // Only stored here; nothing is translated until LoadView.
            this.languageCode = languageCode;
        }
        
        /// <summary>
        /// Provide a load method for initializing the treeview.
        /// </summary>
        /// <param name="view">Provide an IDataProviderTreeView instance.</param>
        public void LoadView(IDataProviderTreeView view)
        {
            treeview = view;
            // Hands the view this controller before any model is pushed to it.
            treeview.SetController(this);

            var rootModel = new RootDataProviderModel(languageCode)
            {
                DisplayName = LanguageManager.GetTranslatedItem<LanguageItems>(s => s.RootDataProviderModelDisplayName,
                    languageCode)
            };

            // Each LoadView call replaces the model, so nodes from an earlier load are dropped and
            // only stored sources come back.
            model = new DataProviderTreeModel();
            model.RootDataProviderModel = rootModel;
            
            // Stored sources are added before the providers passed to the second overload, so they
            // take the lowest node numbers.
            PopulateStoredDataSources();
        }

        /// <summary>
        /// Provide a load method for initializing the treeview with an initial list of data providers.
        /// </summary>
        /// <param name="view">Provide an IDataProviderTreeView instance.</param>
        /// <param name="dataProviders">Provide a list of IDataProvider instances tied to the applicaton.</param>
        public void LoadView(IDataProviderTreeView view, IEnumerable<IDataProvider> dataProviders)
        {
            LoadView(view);
            
            // Each provider goes through AddDataProvider without an Id, so nulls and providers
            // already in the tree are skipped.
            foreach (var dataProvider in dataProviders)
                AddDataProvider(dataProvider);
        }
        
        /// <summary>
        /// Add an IDataProvider instance to the dataprovider treeview.
        /// </summary>
        /// <param name="dataProvider">Provide an IDataProvider instance.</param>
        /// <param name="id">Provide an optional Guid to mirror the same node in the database explorer, otherwise set to NULL.</param>
        public void AddDataProvider(IDataProvider dataProvider, Guid? id = null)
        {
            // A null provider is ignored silently rather than throwing.
            if (dataProvider == null)
                return;
            
            // Duplicates are detected by reference, so a second instance with the same settings
            // still gets its own node.
            if (FindDataProviderModel(dataProvider) == null)
            {
                // The prefix is the root's child count before this add, so the first node is
                // labelled "0. DataProvider: SqlDataProvider" and the second starts with "1.".
                var providerModel = new DataProviderModel(
                            dataProvider, $@"{model.RootDataProviderModel.Children.Count()}. DataProvider: {dataProvider?.GetType().Name}", id);
                
                model.RootDataProviderModel.AddChild(providerModel);
                
                // Pushes the whole model again; this passes false, whereas RemoveDataProvider
                // passes true.
                treeview.SetModel(model, false);
            }
        }

        internal DataProviderModel FindDataProviderModel(IDataProvider dataProvider)
        {
            // Reference comparison on the interface; returns null when no node holds this
            // provider.
            return model.RootDataProviderModel.DataProviders.Where(x => x.DataProvider == dataProvider).FirstOrDefault();
        }
        
        internal void RaiseQueryForTableOrView(TableOrViewModel tableOrViewModel)
        {
            // Raises nothing unless the node wraps a table or view whose schema and database both
            // lead to a provider; any null link in that chain stops it.
            if (tableOrViewModel.DataProviderObject is IDataProviderTableOrView tableOrView && tableOrView.ParentSchema?.Database?.DataProvider is { } dataProvider)
            {
                // The provider builds the statement for this table or view, with 100 as its second
                // argument.
                var query = dataProvider.GetSelectStatement(tableOrView, 100);
                queryRequested?.Invoke(this, new QueryEventArgs(dataProvider, query));
            }
        }

        internal void RaiseQueryForProvider(DataProviderModel providerModel)
        {
            if (providerModel.DataProvider != null)
                queryRequested?.Invoke(this, new QueryEventArgs(providerModel.DataProvider, string.Empty));
        }

        internal void RemoveDataProvider(DataProviderModel providerModel)
        {
            if (providerModel != null)
            {
                // Nodes without an Id, such as those added by the LoadView overload, are never
                // removed here.
                if (providerModel.Id != null)
                {
                    // Deletes the persisted entry first so the source does not come back on the
                    // next LoadView.
                    DataSourceSelectionStorageHelper.RemoveDataSourceFromStoreById(providerModel.Id.Value);
                    
                    // Copies the matches to a list before removing, so the loop does not enumerate
                    // the sequence it changes; every node sharing the Id is removed.
                    foreach(var dataProvider in model.RootDataProviderModel.DataProviders.Where(x => x.Id == providerModel.Id).ToList())
                        model.RootDataProviderModel.RemoveChild(dataProvider);
                    
                    treeview.SetModel(model, true);
                }
            }
        }

        internal void AddDataSourceFromDialog()
        {
            var dataSourceSelectionForm = new DataSourceSelectionForm();
            // Modal; SelectedValue stays null when the user picks nothing.
            dataSourceSelectionForm.ShowDialog();

            if (dataSourceSelectionForm.SelectedValue != null)
            {
                // The selection is persisted before its provider is built, so it stays stored even
                // when creation fails and is tried again by PopulateStoredDataSources on a later
                // load.
                DataSourceSelectionStorageHelper.AddDataSourceToStore(dataSourceSelectionForm.SelectedValue);

                try
                {
                    // Any exception from building or adding the provider is swallowed, leaving the
                    // tree unchanged.
                    AddDataProvider(GetDataProvider(dataSourceSelectionForm.SelectedValue),
                        dataSourceSelectionForm.SelectedValue.Id);
                }
                catch
                { //eatit
                }
            }
        }

        /// <summary>
        /// async void, so callers cannot await it; the try block is the only place its exceptions
        /// are handled.
        /// </summary>
        internal async void ExportPackagesToFolder(List<TableOrViewModel> tables)
        {
            var fbd = new ThemeableFolderBrowserWithInput();
            fbd.ShowNewFolderButton = true;
            fbd.ShowFullPathInEditBox = true;
            // Starts browsing in the user's documents folder.
            fbd.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                // The path may be typed into the edit box, so a folder that does not exist yet is
                // created.
                if (!Directory.Exists(fbd.SelectedPath))
                {
                    Directory.CreateDirectory(fbd.SelectedPath);
                }

                var dbPackageManager = new DbPackageManager();
                
                // A cold task is created here and started below, so packaging runs on the thread
                // pool rather than blocking the UI.
                var task = new Task<FileInfo>(() =>
                {
                    var dataTables = new List<IDataProviderTableOrView>();

                    foreach (var model in tables)
                    {
                        // Selected nodes that are not tables or views are skipped silently.
                        if (model.DataProviderObject is IDataProviderTableOrView table) 
                            dataTables.Add(table);
                    }

                    var taskResult =
                        dbPackageManager.CreatePackage(new DirectoryInfo(fbd.SelectedPath), dataTables);

                    return taskResult;
                });

                task.Start();
                // When called from the UI thread, the await resumes there, so the event and any
                // message box run on that thread.
                await task;

                // The task has already completed, so Result returns immediately.
                fileCreated?.Invoke(this, new FileInfoEventArgs(task.Result));
                }
                catch (Exception ex)
                {
                    // Any failure, whether creating the folder or building the package, is shown
                    // only as its message.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void PopulateStoredDataSources()
        {
            // Each stored entry gets its own try, so one unreadable or unreachable source does not
            // stop the rest from loading.
            foreach (var model in DataSourceSelectionStorageHelper.GetStoredDataSources())
            {
                try
                {
                    // The stored Id ties the node to its store entry, which RemoveDataProvider
                    // relies on.
                    AddDataProvider(GetDataProvider(model), model.Id);
                }
                catch
                { //eatit
                }
            }
        }
        
        /// <summary>
        /// Builds a configuration item that carries the stored value together with a table from
        /// connection type to provider class, then asks that item for the provider instance.
        /// </summary>
        private IDataProvider GetDataProvider(DataSourceSelectionModel model)
        {
            var dataConnectionConfigItem = new DataConnectionConfigItem();
            // This stored value is the only input taken from the selection; the item resolves the
            // provider from it.
            dataConnectionConfigItem.Value = model.Value;
            
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Odbc, typeof(OdbcDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.SQL, typeof(SqlDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Oracle, typeof(OracleDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.OLEDB, typeof(OleDbDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Excel, typeof(ExcelDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Text, typeof(TextDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.SapRfc, typeof(SapRfcDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Firebird, typeof(FirebirdDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Interbase, typeof(InterbaseDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.AfasProfit,
                typeof(AfasProfitDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.MySQL, typeof(MySqlDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.TextFixedLength,
                typeof(TextFixedLengthDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Informix,
                typeof(InformixDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.DB2, typeof(DB2DataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.VisualFoxPro,
                typeof(VisualFoxProDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.SnelStart,
                typeof(SqlSnelstartGatewayDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.OData, typeof(ODataDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Advantage,
                typeof(AdvantageDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.WingsCloud,
                typeof(WingsCloudDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.SAPS4HanaCloud,
                typeof(ODataSAPS4HanaCloudDataProvider));

            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.CashWin,
                typeof(CashWinDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.renlariaSQLite,
                typeof(bridaTorDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.PostgreSQL,
                typeof(PostgreSQLDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.SQLite,
                typeof(SQLiteConnectionDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.Btrieve,
                typeof(BtrieveDataProvider));
            dataConnectionConfigItem.AddDataProviderType(DataConnectionTypeEnum.XmlGeneric,
                typeof(XmlGenericDataProvider));
            
            // Any exception from resolving or creating the provider propagates to the callers,
            // which swallow it.
            return dataConnectionConfigItem.GetDataProvider();
        }
    }
}
