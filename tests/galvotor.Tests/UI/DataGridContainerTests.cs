/*
 * Shows DataGridContainer, DataGridContainerWithToolbar and TreelistContainer on a real form and
 * drives the single DataGridView inside GridControl. Clicks and cell formatting are raised by
 * invoking the grid's non-public OnCellMouseClick and OnCellFormatting. Selection is made by
 * setting CurrentCell and pumping messages. The tests check rows and columns, row-button images
 * and clicks, hiding buttons through ButtonShowing, selection and CSV export, and that the
 * toolbar's Delete and Create buttons change the caller's list. They also check the selected-row
 * colours and the file name the tree list offers for an Excel export. Each test disposes its form
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using Xunit;

namespace galvotor.Tests.UI
{
    /// <summary>
    /// The grid container on the DevExpress stand-in: rows of a list, row buttons, selection and
    /// export, driven through the DataGridView the stand-in shows them in.
    /// </summary>
    [Collection("UI")]
    public class DataGridContainerTests
    {
        /// <summary>
        /// IsOpen serves as the row-button column; Name and Number are the columns checked in the
        /// CSV.
        /// </summary>
        public class Account
        {
            public string Name { get; set; }
            public int Number { get; set; }
            public bool IsOpen { get; set; }
        }

        static List<Account> Accounts()
        {
            // The second name holds a comma, which the CSV export has to quote.
            return new List<Account>
            {
                new Account { Name = "Berlin", Number = 1 },
                new Account { Name = "Hamburg, Nord", Number = 2 },
                new Account { Name = "Köln", Number = 3 }
            };
        }

        /// <summary>
        /// The form is shown and messages are pumped so that handles exist and docking is laid out
        /// before a test reads the grid.
        /// </summary>
        static Form Host(Control control)
        {
            var form = new Form { ClientSize = new Size(800, 500) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static DataGridView GridOf(DataGridContainer container)
        {
            // Single throws unless the grid control holds exactly one DataGridView.
            return container.GetGridView().GridControl.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>A left click on a cell, as the DataGridView reports it.</summary>
        static void Click(DataGridView grid, string columnName, int row)
        {
            // Column index, row, then a point 5,5 inside the cell and a single left click.
            var args = new DataGridViewCellMouseEventArgs(grid.Columns[columnName].Index, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // OnCellMouseClick is protected, so it is invoked by reflection to raise
            // CellMouseClick without real mouse input.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
        }

        [Fact]
        public void TheGridShowsTheRowsRaisesRowButtonAndSelectionEventsAndExportsCsv()
        {
            var accounts = Accounts();
            var container = new DataGridContainer();
            var form = Host(container);
            var csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                // The button column is set before the data source; the third argument is the
                // header text, checked as "Open" in the next test.
                container.SetRowButtonColumn(nameof(Account.IsOpen), new Bitmap(16, 16), null);
                container.SetDataSource(accounts);
                var grid = GridOf(container);

                Assert.Equal(3, grid.RowCount);
                Assert.Equal(nameof(Account.Name), container.GetGridView().Columns[0].FieldName);
                Assert.Equal("Hamburg, Nord", grid[grid.Columns[nameof(Account.Name)].Index, 1].FormattedValue);
                // The button cell holds an image in place of the IsOpen value.
                Assert.IsAssignableFrom<Image>(grid[grid.Columns[nameof(Account.IsOpen)].Index, 2].Value);

                var clicks = new List<RowButtonEventArgs>();
                container.RowButtonClick += (s, e) => clicks.Add(e);
                // Only the click on the button column counts; the click on a Name cell raises no
                // RowButtonClick.
                Click(grid, nameof(Account.IsOpen), 2);
                Click(grid, nameof(Account.Name), 1);
                var click = Assert.Single(clicks);
                // The event hands back the very object from the caller's list, not a copy of its
                // values.
                Assert.Same(accounts[2], click.Row);
                Assert.Equal(nameof(Account.IsOpen), click.FieldName);

                int selectionChanges = 0;
                container.SelectionChanged += (s, e) => selectionChanges++;
                // Making a cell current selects its row; DoEvents lets the selection change reach
                // the container.
                grid.CurrentCell = grid[grid.Columns[nameof(Account.Name)].Index, 1];
                Application.DoEvents();
                Assert.True(selectionChanges > 0);
                Assert.Equal(new object[] { accounts[1] }, container.SelectedRows.ToArray());

                container.ExportToCsvFile(csv);
                var lines = File.ReadAllLines(csv);
                // A header line plus one line per account gives 4.
                Assert.Equal(4, lines.Length);
                Assert.Contains("Name,Number", lines[0]);
                // Line index 2 is the second account: its comma forces quotes, and its Number 2
                // ends the line.
                Assert.EndsWith("\"Hamburg, Nord\",2", lines[2]);
            }
            finally
            {
                form.Dispose();
                File.Delete(csv);
            }
        }

        [Fact]
        public void ARowButtonHiddenByButtonShowingShowsNoImageAndRaisesNoClick()
        {
            var accounts = Accounts();
            var container = new DataGridContainer();
            var form = Host(container);
            try
            {
                // Hides the button for Number 2, which is row index 1.
                container.ButtonShowing += (s, e) => e.Visible = ((Account)e.Row).Number != 2;
                container.SetRowButtonColumn(nameof(Account.IsOpen), new Bitmap(16, 16), "Open");
                container.SetDataSource(accounts);
                var grid = GridOf(container);
                var clicks = new List<object>();
                container.RowButtonClick += (s, e) => clicks.Add(e.Row);

                // A click on the hidden button must be ignored, so of the two clicks only row 0's
                // is recorded.
                Click(grid, nameof(Account.IsOpen), 1);
                Click(grid, nameof(Account.IsOpen), 0);

                // The hidden button leaves its cell without an image.
                Assert.Null(grid[grid.Columns[nameof(Account.IsOpen)].Index, 1].Value);
                Assert.Equal(new object[] { accounts[0] }, clicks.ToArray());
                Assert.Equal("Open", grid.Columns[nameof(Account.IsOpen)].HeaderText);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void DeletingSelectedRowsInTheToolbarRemovesThemFromTheCallersListUnlessCancelled()
        {
            var accounts = Accounts();
            var toolbar = new DataGridContainerWithToolbar { AllowDeleteRows = true, SelectionMode = DataGridContainer.SelectionModeEnum.MultiRow };
            var form = Host(toolbar);
            try
            {
                toolbar.SetDataSource(accounts);
                var grid = toolbar.GridView.GridControl.Controls.OfType<DataGridView>().Single();
                // Controls.Find with true searches nested controls; the button is found by its
                // text "Delete".
                var delete = toolbar.Controls.Find("FlowLayoutPanelButtons", true).Single().Controls.OfType<Button>().Single(b => b.Text == "Delete");
                grid.CurrentCell = grid[grid.Columns[nameof(Account.Name)].Index, 0];
                Application.DoEvents();
                Assert.Equal(new object[] { accounts[0] }, toolbar.SelectedRows.ToArray());

                bool cancel = true;
                var deleting = new List<object>();
                // One handler serves both presses: it records the rows and cancels according to
                // the captured flag.
                toolbar.RowsDeleting += (s, e) => { deleting.AddRange(e.Rows); e.Cancel = cancel; };
                delete.PerformClick();
                // The cancelled press leaves all three accounts in the list.
                Assert.Equal(3, accounts.Count);

                cancel = false;
                var berlin = accounts[0];
                delete.PerformClick();
                // The same row is recorded once per press, so RowsDeleting was raised for the
                // cancelled press as well.
                Assert.Equal(new object[] { berlin, berlin }, deleting.ToArray());
                Assert.DoesNotContain(berlin, accounts);
                Assert.Equal(2, grid.RowCount);
                // After the deletion no row remains selected.
                Assert.Empty(toolbar.SelectedRows);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ARowSuppliedByRowCreatingIsAddedToTheCallersListWithTheToolbarsAddButton()
        {
            var accounts = Accounts();
            var toolbar = new DataGridContainerWithToolbar { AllowAddRows = true };
            var form = Host(toolbar);
            try
            {
                toolbar.SetDataSource(accounts);
                var added = new Account { Name = "Bonn", Number = 4 };
                var created = new List<object>();
                // RowCreating supplies the new object, and RowCreated reports the same object
                // afterwards.
                toolbar.RowCreating += (s, e) => e.NewRow = added;
                toolbar.RowCreated += (s, e) => created.Add(e.NewRow);
                toolbar.Controls.Find("FlowLayoutPanelButtons", true).Single().Controls.OfType<Button>().Single(b => b.Text == "Create").PerformClick();

                // The supplied row is appended to the end of the caller's list, and the grid shows
                // four rows.
                Assert.Same(added, accounts.Last());
                Assert.Equal(new object[] { added }, created.ToArray());
                Assert.Equal(4, toolbar.GridView.GridControl.Controls.OfType<DataGridView>().Single().RowCount);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ASelectedRowOfTheToolbarGridKeepsItsRowColourAndItsTextReadsOnIt()
        {
            var toolbar = new DataGridContainerWithToolbar();
            var form = Host(toolbar);
            try
            {
                toolbar.SetDataSource(Accounts());
                var grid = toolbar.GridView.GridControl.Controls.OfType<DataGridView>().Single();
                int column = grid.Columns[nameof(Account.Name)].Index;
                // The args get a copy of the cell's inherited style, so whatever the handler
                // changes can be read back from args.CellStyle.
                var args = new DataGridViewCellFormattingEventArgs(column, 0, "Berlin", typeof(string), new DataGridViewCellStyle(grid[column, 0].InheritedStyle));
                typeof(DataGridView).GetMethod("OnCellFormatting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });

                // Row 0 is an even row, so its selection background must equal the even-row back
                // colour, with text keeping its normal fore colour and staying distinct from that
                // background.
                Assert.Equal(toolbar.GridView.Appearance.EvenRow.BackColor, args.CellStyle.SelectionBackColor);
                Assert.Equal(args.CellStyle.ForeColor, args.CellStyle.SelectionForeColor);
                Assert.NotEqual(args.CellStyle.SelectionBackColor.ToArgb(), args.CellStyle.SelectionForeColor.ToArgb());
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void TheTreeListsExcelExportOffersAFileNameWithoutPathOrDriveCharacters()
        {
            var container = new TreelistContainer();
            var form = Host(container);
            string offered = null;
            try
            {
                // The save dialog is closed unanswered once its offered name is read.
                ConfigEditor.DataConnectionEditorTests.WhenShown(f => f.GetType().Name == "DialogForm", dialog =>
                {
                    // The dialog form's private "owner" field is read to reach the FileDialog and
                    // the file name it offers.
                    offered = ((FileDialog)dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).FileName;
                    dialog.Close();
                });
                // Type.EmptyTypes selects the parameterless non-public ExportToXlsx overload.
                typeof(TreelistContainer).GetMethod("ExportToXlsx", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(container, null);

                Assert.StartsWith("Auswahlliste_", offered);
                // The offered name must contain no '/', '\\' or ':'.
                Assert.Equal(-1, offered.IndexOfAny(new[] { '/', '\\', ':' }));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
