/*
 * Shows a data-provider tree beside a tab strip of query windows. The view takes its language from
 * the model, passes it to the tree and to each new query window, and opens a numbered tab for
 * every query request, including each clone of an open query window.
 */
namespace galvotor.Library.UI.DataProviders.View
{
    #region Using

    using System.Drawing;
    using System.Windows.Forms;
    using Controller;
    using Controller.Interfaces;
    using Controls;
    using Library.DataProviders;
    using Model;
    using Style.Controls;
    using Style.ThemeableControls;
    using WinForms.Mvc;

    #endregion

    /// <summary>
    /// The explorer: the data-provider tree on the left and the query windows, one closable tab
    /// each, on the right.
    /// </summary>
    public class DataProviderExplorerView : ThemeableUserControlBase, IDataProviderExplorerView
    {
        private DataProviderExplorerController controller;

        /// <summary>
        /// Counts the tabs ever opened. It only grows, so closing a tab frees no number: after tabs
        /// 1 to 3, the next tab is still 4.
        /// </summary>
        private int queryCount;

        public DataProviderExplorerView()
        {
            this.InitializeComponent();
            // Tables and views of the tree offer a query in their popup menu.
            this.dataProviderTreeView.AllowQueryRequest = true;
        }

        public IDataProviderTreeView DataProviderTreeView => this.dataProviderTreeView;

        public void SetController(IController controller)
        {
            // The cast means only a DataProviderExplorerController may be passed; any other
            // controller throws InvalidCastException.
            this.controller = (DataProviderExplorerController)controller;
        }

        public void SetModel(DataProviderExplorerModel model)
        {
            this.SelectedLanguage = model.LanguageCode;
            this.dataProviderTreeView.SelectedLanguage = model.LanguageCode;
        }

        /// <summary>
        /// Opens a new tab with a query window for the data provider and the query, and shows it.
        /// A cloned query window opens in a tab of its own.
        /// </summary>
        public void AddQuery(IDataProvider dataProvider, string query)
        {
            var queryControl = new QueryControl
            {
                Dock = DockStyle.Fill,
                SelectedLanguage = this.SelectedLanguage,
                DataProvider = dataProvider,
                Query = query
            };
            // Cloning calls back into this method, so the copy gets the next number and becomes
            // the selected tab.
            queryControl.CloneQueryWindow += (sender, e) => this.AddQuery(e.DataProvider, e.Query);

            this.queryCount++;
            // The count is the first format argument of the translated tab text; with two tabs
            // opened before, this tab gets 3.
            var tabPage = new TabPage(string.Format(this.Language<LanguageItems>().DataProviderExplorerViewQueryTabText, this.queryCount));
            tabPage.Controls.Add(queryControl);
            this.queryTabControl.TabPages.Add(tabPage);
            // Selecting the new tab brings its query window to the front.
            this.queryTabControl.SelectedTab = tabPage;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer;

        private DataProviderTreeView dataProviderTreeView;

        private TabControlWithCloseButton queryTabControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer = new SplitContainer();
            this.dataProviderTreeView = new DataProviderTreeView();
            this.queryTabControl = new TabControlWithCloseButton();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = nameof(splitContainer);
            this.splitContainer.Panel1.Controls.Add(this.dataProviderTreeView);
            this.splitContainer.Panel2.Controls.Add(this.queryTabControl);
            this.splitContainer.Size = new Size(844, 520);
            this.splitContainer.SplitterDistance = 280;
            this.splitContainer.TabIndex = 0;
            // 
            // dataProviderTreeView
            // 
            this.dataProviderTreeView.Dock = DockStyle.Fill;
            this.dataProviderTreeView.Location = new Point(0, 0);
            this.dataProviderTreeView.Name = nameof(dataProviderTreeView);
            this.dataProviderTreeView.TabIndex = 0;
            // 
            // queryTabControl
            // 
            this.queryTabControl.Dock = DockStyle.Fill;
            this.queryTabControl.ItemSize = new Size(120, 24);
            this.queryTabControl.Location = new Point(0, 0);
            this.queryTabControl.Name = nameof(queryTabControl);
            this.queryTabControl.TabIndex = 0;
            // 
            // DataProviderExplorerView
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = nameof(DataProviderExplorerView);
            this.Size = new Size(844, 520);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
