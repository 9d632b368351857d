/*
 * Fills a contract database with two FlagItem rows, the first with Selected left null. It opens
 * the storage viewer on that database, picks the table in the combo box, and checks the rows the
 * grid shows. The form is disposed before the storage it reads.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.UI.Popup;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Tests.Storage;
using Xunit;

namespace galvotor.Tests.Explorer
{
    /// <summary>
    /// The storage viewer (StorageViewerForm) on a contract database (a SQLite file).
    /// </summary>
    [Collection(ExplorerCollection.Name)]
    public class StorageViewerTests
    {
        [Fact]
        public void ShowsTheRowsOfTheChosenTableOfAContractDatabase()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, StorageTests.NewDatabaseFile(), false);
            // The table comes from the FlagItem type registered with the container.
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(FlagItem)));
            storage.Session().InsertEntities(new[]
            {
                new FlagItem { Id = "1", Name = "Ann" },
                new FlagItem { Id = "2", Name = "Bob", Selected = true },
            });

            var form = new StorageViewerForm(storage) { Size = new Size(800, 500) };
            try
            {
                form.Show();
                var tables = ExplorerCollection.Find<ComboBox>(form);
                // The combo box lists table names as strings.
                Assert.Contains("FlagItem", tables.Items.Cast<string>());

                tables.SelectedItem = "FlagItem";
                // Pumping messages lets the selection change fill the grid.
                Application.DoEvents();
                var grid = ExplorerCollection.Find<DataGridView>(form);
                // The new-row placeholder is skipped. A null cell value concatenates as empty, so
                // the first row reads "1|Ann|".
                var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                    .Select(r => r.Cells["Id"].Value + "|" + r.Cells["Name"].Value + "|" + r.Cells["Selected"].Value).ToList();
                Assert.Equal(new[] { "1|Ann|", "2|Bob|True" }, rows);
            }
            finally
            {
                form.Dispose();
                storage.Dispose();
            }
        }
    }
}
