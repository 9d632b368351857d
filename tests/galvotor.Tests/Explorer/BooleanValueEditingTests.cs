/*
 * Builds a database with a FlagItem table and a TempOffSiteJoin table, shows the editor's control
 * on a form and counts the rows of the grids in its TableLayoutPanel. A timer waits for the
 * name-list dialog, types two names and presses OK; the apply button then stores the flag, and the
 * grids are reread after the events are pumped.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.Helper;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.UI.Controls;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using galvotor.Tests.Storage;
using Xunit;

namespace galvotor.Tests.Explorer
{
    /// <summary>
    /// The flag editor (BooleanValueEditingControl) on a contract database: the rows sorted by
    /// the flag into three grids, and the flag of listed items set and stored.
    /// </summary>
    [Collection(ExplorerCollection.Name)]
    public class BooleanValueEditingTests
    {
        /// <summary>
        /// Finds the grid container at the given panel cell and counts its DataGridView rows,
        /// leaving out the blank new-row line.
        /// </summary>
        static int RowCount(TableLayoutPanel panel, int column, int row)
        {
            var grid = (DataGridContainerWithToolbar)panel.GetControlFromPosition(column, row);
            return grid.GridView.GridControl.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        [Fact]
        public void SetsTheFlagOfTheListedItemsAndStoresIt()
        {
            var container = new OrmTypeInfoContainer();
            IStorage storage = new Database(container, StorageTests.NewDatabaseFile(), false);
            // The same type info serves as both table arguments of the editor below.
            var flagItem = container.TryGetAndRegisterOrmType(typeof(FlagItem));
            storage.CreateTable(flagItem);
            storage.CreateTable(container.TryGetAndRegisterOrmType(typeof(TempOffSiteJoin)));
            // Ann and Bob leave Selected unset (Bob's later shows as empty), and Cy's is false, so
            // no row starts true.
            storage.Session().InsertEntities(new[]
            {
                new FlagItem { Id = "1", Name = "Ann" },
                new FlagItem { Id = "2", Name = "Bob" },
                new FlagItem { Id = "3", Name = "Cy", Selected = false },
            });

            var editor = new BooleanValueEditingControl(storage, flagItem, flagItem, nameof(FlagItem.Selected), LanguageSetter.GlobalLanguageCode);
            var form = new Form { Size = new Size(1000, 700) };
            // The click on the list button does not return while the dialog is open, so the dialog
            // is filled from a timer tick, polled every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var list = Application.OpenForms.OfType<frmBooleanValueEditingList>().FirstOrDefault();
                // Keeps polling until the dialog has opened.
                if (list == null) return;
                timer.Stop();
                ExplorerCollection.Descendants(list).OfType<TextBox>().Single().Text = "Ann; Cy";
                ExplorerCollection.Descendants(list).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            };
            try
            {
                var control = editor.GetControl();
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                // Lets the form lay out and load the grids before they are counted.
                Application.DoEvents();
                var panel = (TableLayoutPanel)control.Controls[0];
                // Two unset rows (Ann, Bob) at cell (0,1), none true at (0,3), one false (Cy) at
                // (2,3).
                Assert.Equal(2, RowCount(panel, 0, 1));
                Assert.Equal(0, RowCount(panel, 0, 3));
                Assert.Equal(1, RowCount(panel, 2, 3));

                // The items to set are listed by name in the dialog of "Manage manual items".
                var apply = (Button)panel.GetControlFromPosition(1, 2);
                // Apply stays disabled until items have been listed.
                Assert.False(apply.Enabled);
                timer.Start();
                ((Button)panel.GetControlFromPosition(3, 0)).PerformClick();
                Assert.True(apply.Enabled);
                apply.PerformClick();

                var stored = storage.Session().GetTable<FlagItem>().ToList().OrderBy(i => i.Id).Select(i => i.Name + "=" + i.Selected).ToList();
                // Bob was not listed, so his flag stays unset, while Ann and Cy, both listed,
                // become true.
                Assert.Equal(new[] { "Ann=True", "Bob=", "Cy=True" }, stored);
                // The join table is empty again after the apply.
                Assert.Empty(storage.Session().GetTable<TempOffSiteJoin>().ToList());
                // Counts waited for until the grids refresh: Ann and Cy are now true, Bob is still
                // unset, and no row is false.
                Assert.True(ExplorerCollection.PumpUntil(() => RowCount(panel, 0, 3) == 2));
                Assert.Equal(1, RowCount(panel, 0, 1));
                Assert.Equal(0, RowCount(panel, 2, 3));
            }
            finally
            {
                // Runs in finally, so a failed assertion still releases the timer, the form and
                // the database.
                timer.Dispose();
                form.Dispose();
                storage.Dispose();
            }
        }
    }
}
