/*
 * Drives the database explorer the way a user would, through its real controls. Providers are
 * added before the form is shown. The WinForms TreeView is walked node by node, and each node is
 * expanded and the message queue pumped before its children are read. Clicks, popup-menu picks and
 * drops are raised by calling the protected Control event methods through reflection. Modal
 * dialogs are answered by a Timer that ticks inside their message loop. Every test disposes its
 * form in a finally block so that later tests on the shared message loop start clean.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Text;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders.SQLite.Objects;
using galvotor.Library.Language;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.UI.DataProviders;
using galvotor.Library.UI.DataProviders.Controller;
using galvotor.Library.UI.DataProviders.Controls;
using galvotor.Library.UI.DataProviders.Forms;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.Library.Zips;
using galvotor.Tests.DataProviders;
using Xunit;

namespace galvotor.Tests.Explorer
{
    /// <summary>
    /// The database explorer (DbExplorerForm) as a caller opens it: data providers added, the
    /// tree browsed through the tree view the DevExpress stand-in shows it in, query windows and the
    /// package export started from the tree.
    /// </summary>
    [Collection(ExplorerCollection.Name)]
    public class DbExplorerTests
    {
        static IDataProvider CsvProvider(out string location)
        {
            var dir = TestFiles.NewFolder("explorer_csv");
            File.WriteAllText(Path.Combine(dir, "orders.csv"), "1;Ann;10\n2;Bob;20\n3;Cy;30\n");
            location = Path.Combine(dir, "*.csv");
            var connection = new TextConnectionObject { Delimiter = ';' };
            connection.FileLocations.Add(location);
            var builder = new TextConnectionStringBuilder();
            builder.SetTextConnectionObject(connection);
            return new TextDataProvider { ConnectionString = builder.ConnectionString };
        }

        /// <summary>
        /// Providers are added before Show so the first tree is built with them. The DoEvents after
        /// Show lets the form's show and load messages run before any test searches its controls.
        /// Called with no providers, the form still shows whatever data sources it keeps itself, as
        /// the last test relies on.
        /// </summary>
        static DbExplorerForm Open(params IDataProvider[] dataProviders)
        {
            var form = new DbExplorerForm { Size = new Size(1000, 700) };
            foreach (var dataProvider in dataProviders)
                form.AddDataProvider(dataProvider);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Captions are looked up in the form's selected language, so the assertions hold whatever
        /// language that is.
        /// </summary>
        static LanguageItems Texts(DbExplorerForm form)
        {
            return LanguageManager.Language<LanguageItems>(form.SelectedLanguage);
        }

        /// <summary>
        /// Expands only a closed node, then pumps messages so that whatever the expand adds is in
        /// Nodes. Single fails the test when no child, or more than one child, carries the caption.
        /// </summary>
        static TreeNode Child(TreeNode node, string text)
        {
            if (!node.IsExpanded) node.Expand();
            Application.DoEvents();
            return node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        /// <summary>
        /// The first text must match exactly one top-level node, and each further text goes one
        /// level down through Child. The node returned is never expanded here, which lets a test
        /// check whether the form opened it by itself.
        /// </summary>
        static TreeNode NodeAt(TreeView tree, params string[] texts)
        {
            var node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == texts[0]);
            foreach (var text in texts.Skip(1))
                node = Child(node, text);
            return node;
        }

        /// <summary>
        /// Returns the captions in tree order, so array assertions check the order as well as the
        /// content.
        /// </summary>
        static string[] ChildTexts(TreeNode node)
        {
            if (!node.IsExpanded) node.Expand();
            Application.DoEvents();
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>A mouse event of the tree view at the middle of the node, as the user's click raises it.</summary>
        static void Mouse(TreeView tree, TreeNode node, string onEvent, MouseButtons button, int clicks)
        {
            // The centre of the node's bounds, in the tree's client coordinates. For example,
            // bounds at (20, 40) with size 60×18 give the point (50, 49).
            var point = new Point(node.Bounds.Left + node.Bounds.Width / 2, node.Bounds.Top + node.Bounds.Height / 2);
            // The method is looked up on Control, but invoking it still runs any override on the
            // tree's own type, so the tree's handlers fire without any OS message.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new MouseEventArgs(button, clicks, point.X, point.Y, 0) });
        }

        /// <summary>
        /// Right-clicks the node (or, for null, the empty space below the nodes) and clicks the entry
        /// of its popup menu, as the user picks it.
        /// </summary>
        static void PopupMenuClick(DbExplorerForm form, TreeNode node, string caption)
        {
            // The popup menu event comes from the TreeList inside the form, while the click goes
            // to the TreeView. The handler is attached first so it sees the menu being built.
            var treeList = ExplorerCollection.Find<TreeList>(form);
            var found = false;
            PopupMenuShowingEventHandler pick = (s, e) =>
            {
                // The caption is read through non-public reflection, and the first exact match
                // wins.
                var item = e.Menu.Items.FirstOrDefault(i => (string)typeof(DXMenuItem).GetProperty("Caption", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(i) == caption);
                // The menu is emptied whether or not an entry matched.
                e.Menu.Items.Clear();
                if (item == null) return;
                found = true;
                // Raises the entry's click from inside the showing event, as picking it would.
                typeof(DXMenuItem).GetMethod("RaiseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, null);
            };
            treeList.PopupMenuShowing += pick;
            try
            {
                var tree = ExplorerCollection.Find<TreeView>(form);
                // For a null node the right-click lands 5 px in from the left and 5 px above the
                // bottom of the client area, below the last node as long as the nodes don't fill
                // the view.
                if (node != null)
                    Mouse(tree, node, "OnMouseUp", MouseButtons.Right, 1);
                else
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, tree.ClientSize.Height - 5, 0) });
            }
            finally
            {
                // Detaching in finally keeps this pick from running again on a later menu of the
                // same form.
                treeList.PopupMenuShowing -= pick;
            }
            // found is set only inside the handler after a match, so a missing entry and a menu
            // that never showed both fail here.
            Assert.True(found, "no menu entry " + caption);
        }

        [Fact]
        public void ListsAnSQLiteAndACsvDataSourceAsATree()
        {
            var sqliteFile = SQLiteDataProviderTests.CreateDatabase();
            string csvLocation;
            var form = Open(SQLiteDataProviderTests.CreateProvider(sqliteFile), CsvProvider(out csvLocation));
            try
            {
                var texts = Texts(form);
                var tree = ExplorerCollection.Find<TreeView>(form);
                var root = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(texts.RootDataProviderModelDisplayName, root.Text);
                // Provider captions carry the index in AddDataProvider order and the provider's
                // type name.
                Assert.Equal(new[] { "0. DataProvider: SQLiteConnectionDataProvider", "1. DataProvider: TextDataProvider" }, ChildTexts(root));

                // Provider, database and schema levels with a single entry open by themselves.
                var main = NodeAt(tree, root.Text, "0. DataProvider: SQLiteConnectionDataProvider", texts.RootDatabaseModelDisplayName, "main",
                    texts.RootSchemaModelDisplayName, "main");
                // NodeAt expands only the nodes above the one it returns, so this checks the
                // form's own opening.
                Assert.True(main.IsExpanded);
                Assert.Equal(new[] { texts.RootTableModelDisplayName, texts.RootViewModelDisplayName }, ChildTexts(main));
                Assert.Equal(new[] { "balance", "id", "name" }, ChildTexts(Child(Child(main, texts.RootTableModelDisplayName), "customer")));
                Assert.Equal(new[] { "name" }, ChildTexts(Child(Child(main, texts.RootViewModelDisplayName), "rich")));

                // The text provider's database node is named by the wildcard location, and its
                // only schema is "(arbitrary)".
                var csvSchema = NodeAt(tree, root.Text, "1. DataProvider: TextDataProvider", texts.RootDatabaseModelDisplayName, csvLocation,
                    texts.RootSchemaModelDisplayName, "(arbitrary)");
                // Table captions are full file paths.
                var orders = Path.Combine(Path.GetDirectoryName(csvLocation), "orders.csv");
                // The text provider lists its files as tables; it reads their columns only with the rows.
                Assert.Equal(new[] { orders }, ChildTexts(Child(csvSchema, texts.RootTableModelDisplayName)));
                Assert.Empty(ChildTexts(Child(csvSchema, texts.RootViewModelDisplayName)));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RunsTheQueryOfADoubleClickedTableInAQueryWindowAndShowsTheRows()
        {
            string csvLocation;
            var form = Open(CsvProvider(out csvLocation));
            try
            {
                var texts = Texts(form);
                var tree = ExplorerCollection.Find<TreeView>(form);
                var orders = Path.Combine(Path.GetDirectoryName(csvLocation), "orders.csv");
                var table = NodeAt(tree, texts.RootDataProviderModelDisplayName, "0. DataProvider: TextDataProvider", texts.RootDatabaseModelDisplayName,
                    csvLocation, texts.RootSchemaModelDisplayName, "(arbitrary)", texts.RootTableModelDisplayName, orders);

                // Two left clicks at the table node open a query window on it.
                Mouse(tree, table, "OnMouseDoubleClick", MouseButtons.Left, 2);
                var query = ExplorerCollection.Find<QueryControl>(form);
                Assert.Equal("SELECT * FROM [" + csvLocation + "].[(arbitrary)].[" + orders + "]", query.Query);

                // Buttons are found by their localized caption, so Single fails if two buttons
                // share it.
                ExplorerCollection.Descendants(query).OfType<Button>().Single(b => b.Text == texts.QueryControlButtonExecuteText).PerformClick();
                var grid = ExplorerCollection.Find<DataGridContainerWithToolbar>(query).GridView.GridControl.Controls.OfType<DataGridView>().Single();
                // The query runs beside the message loop, so messages are pumped until the three
                // rows arrive or 30 s pass.
                Assert.True(ExplorerCollection.PumpUntil(() => grid.RowCount == 3));
                // The file has no header, so the columns are Column0 to Column2, and "#" holds a
                // row number from 1. The line "1;Ann;10" thus becomes "1|1|Ann|10".
                var rows = Enumerable.Range(0, 3).Select(r => string.Join("|", new[] { "#", "Column0", "Column1", "Column2" }
                    .Select(c => grid[grid.Columns[c].Index, r].FormattedValue))).ToList();
                Assert.Equal(new[] { "1|1|Ann|10", "2|2|Bob|20", "3|3|Cy|30" }, rows);

                // A second window on the same provider opens beside the first and keeps the full text.
                ExplorerCollection.Descendants(query).OfType<Button>().Single(b => b.Text == texts.QueryControlButtonCloneText).PerformClick();
                // The assertions take windows[1] as the clone, relying on the depth-first order of
                // Descendants.
                var windows = ExplorerCollection.Descendants(form).OfType<QueryControl>().ToList();
                Assert.Equal(2, windows.Count);
                Assert.Equal(query.Query, windows[1].Query);
                // Same, not equal: both windows use one provider instance.
                Assert.Same(query.DataProvider, windows[1].DataProvider);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ATableDroppedOnTheQueryEditorIsInsertedAtTheDropPoint()
        {
            var provider = SQLiteDataProviderTests.CreateProvider(SQLiteDataProviderTests.CreateDatabase());
            var form = Open(provider);
            try
            {
                var texts = Texts(form);
                var tree = ExplorerCollection.Find<TreeView>(form);
                var customer = NodeAt(tree, texts.RootDataProviderModelDisplayName, "0. DataProvider: SQLiteConnectionDataProvider", texts.RootDatabaseModelDisplayName, "main",
                    texts.RootSchemaModelDisplayName, "main", texts.RootTableModelDisplayName, "customer");
                Mouse(tree, customer, "OnMouseDoubleClick", MouseButtons.Left, 2);
                var query = ExplorerCollection.Find<QueryControl>(form);
                // The editor is the text box inside the query window that was just opened.
                var editor = ExplorerCollection.Find<FastColoredTextBoxNS.FastColoredTextBox>(query);
                var before = query.Query;
                // The table object comes from the provider itself, the same kind of object the
                // tree's drag carries.
                var table = provider.GetDatabases().SelectMany(d => d.Schemas).SelectMany(s => s.Tables).Single(t => t.Name == "customer");

                // Dropped on the editor's top left corner, in screen coordinates as a drop gives them.
                var point = editor.PointToScreen(new Point(1, 1));
                // The data is stored under the full name of IDataProviderObject as its format. No
                // keys are held, and Copy is both allowed and chosen.
                var drop = new DragEventArgs(new DataObject(typeof(IDataProviderObject).FullName, table), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                // OnDragDrop is called directly, without a DragEnter or DragOver before it.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { drop });

                // Point (1, 1) falls before the first character, so the technical name goes in at
                // offset 0, ahead of the double-click's text, with no separator.
                Assert.Equal(table.TechnicalName + before, query.Query);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ExportsTheCheckedTablesToAPackageInTheChosenFolder()
        {
            var form = Open(SQLiteDataProviderTests.CreateProvider(SQLiteDataProviderTests.CreateDatabase()));
            // A subfolder name under a fresh folder; the test itself does not create the
            // subfolder.
            var folder = Path.Combine(TestFiles.NewFolder("explorer_export"), "new folder");
            // The folder browser is modal, so the test cannot act after opening it. The timer
            // ticks inside the dialog's own loop every 50 ms and fills the dialog in once it
            // appears.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var browser = Application.OpenForms.OfType<ThemeableFolderBrowserWithInput>().FirstOrDefault();
                if (browser == null) return;
                // Stopping before the click keeps later ticks from answering any other dialog.
                timer.Stop();
                browser.SelectedPath = folder;
                browser.AcceptButton.PerformClick();
            };
            try
            {
                var texts = Texts(form);
                var tree = ExplorerCollection.Find<TreeView>(form);
                var main = NodeAt(tree, texts.RootDataProviderModelDisplayName, "0. DataProvider: SQLiteConnectionDataProvider", texts.RootDatabaseModelDisplayName, "main",
                    texts.RootSchemaModelDisplayName, "main");
                var tables = Child(main, texts.RootTableModelDisplayName);

                // Tables can be ticked only in export mode.
                Child(tables, "customer").Checked = true;
                // Outside export mode a tick is dropped again at once.
                Assert.False(Child(tables, "customer").Checked);
                PopupMenuClick(form, tables, texts.ActivateExportMode);
                Child(tables, "customer").Checked = true;
                Assert.True(Child(tables, "customer").Checked, "not ticked in export mode");

                var files = new List<FileInfo>();
                form.FileCreated += (s, e) => files.Add(e.FileInfo);
                // Started just before the menu pick that opens the browser, so the browser is the
                // dialog it finds.
                timer.Start();
                // The export's code after each await runs on this thread, inside PumpUntil's
                // DoEvents.
                using (ExplorerCollection.ContinuationsOnThisThread())
                {
                    PopupMenuClick(form, tables, texts.ExportSelectedTablesAndViews);
                    Assert.True(ExplorerCollection.PumpUntil(() => files.Count == 1), "no package file");
                }

                var package = files.Single();
                Assert.Equal(folder, package.DirectoryName);
                var unpacked = TestFiles.NewFolder("explorer_unpacked");
                // Unpacks the package so the test can list what it holds.
                ZipHandler.ExtractZipFile(package.FullName, package.Name, unpacked);
                // Names are sorted so the assertion doesn't depend on archive order; one checked
                // table yields a .dat and an .info file named schema.table.
                Assert.Equal(new[] { "main.customer.dat", "main.customer.info" }, Directory.GetFiles(unpacked).Select(Path.GetFileName).OrderBy(n => n));
            }
            finally
            {
                // The timer is disposed first so no tick touches a disposed form.
                timer.Dispose();
                form.Dispose();
            }
        }

        [Fact]
        public void KeepsAnAddedDataSourceForTheNextExplorerUntilItIsRemoved()
        {
            var file = SQLiteDataProviderTests.CreateDatabase();
            // The full name is needed because System.Data.SQLite, also imported here, has a type
            // of the same name.
            var builder = new galvotor.Library.DataProviders.SQLite.Objects.SQLiteConnectionStringBuilder();
            builder.SetConnectionObject(new SQLiteConnectionObject { DataSource = file });
            // The store is deleted in finally so the next run starts without stored data sources.
            var store = Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "DataSources.json");
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The data source dialog is modal. The timer picks the SQLite type in the dialog's
            // first combo box and puts the connection string into its first text box.
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<DataSourceSelectionForm>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                ExplorerCollection.Find<ThemeableComboBox>(dialog).SelectedItem = DataConnectionTypeEnum.SQLiteConnection;
                ExplorerCollection.Find<ThemeableTextBox>(dialog).Text = builder.ConnectionString;
                dialog.AcceptButton.PerformClick();
            };
            var forms = new List<DbExplorerForm>();
            try
            {
                var form = Open();
                forms.Add(form);
                var texts = Texts(form);
                var tree = ExplorerCollection.Find<TreeView>(form);
                // Both picks go to the empty space below the nodes, with export mode switched on
                // before the add entry is chosen.
                PopupMenuClick(form, null, texts.ActivateExportMode);
                timer.Start();
                PopupMenuClick(form, null, texts.AddDataSource);
                // The root node appears only now; an explorer without data sources has no nodes at
                // all, as the last assertion shows.
                Assert.Equal(new[] { "0. DataProvider: SQLiteConnectionDataProvider" }, ChildTexts(tree.Nodes[0]));
                // Adding a data source writes the store file.
                Assert.True(File.Exists(store));

                // The second explorer gets no providers, yet it lists the stored one, opened down
                // to its schema as in the first test.
                form = Open();
                forms.Add(form);
                tree = ExplorerCollection.Find<TreeView>(form);
                var provider = Child(tree.Nodes[0], "0. DataProvider: SQLiteConnectionDataProvider");
                Assert.True(NodeAt(tree, tree.Nodes[0].Text, provider.Text, texts.RootDatabaseModelDisplayName, "main", texts.RootSchemaModelDisplayName, "main").IsExpanded);

                // A stored data source can be removed in export mode; it is then gone from the store too.
                PopupMenuClick(form, tree.Nodes[0], texts.ActivateExportMode);
                // Removing needs export mode, switched on just before from the root node.
                PopupMenuClick(form, provider, texts.RemoveDataSource);
                Assert.Empty(ChildTexts(tree.Nodes[0]));
                form = Open();
                forms.Add(form);
                // A third explorer finds nothing in the store and shows an empty tree.
                Assert.Empty(ExplorerCollection.Find<TreeView>(form).Nodes);
            }
            finally
            {
                timer.Dispose();
                // Each opened explorer is disposed, and the store is deleted even when an
                // assertion failed.
                forms.ForEach(f => f.Dispose());
                File.Delete(store);
            }
        }
    }
}
