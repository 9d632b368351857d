/*
 * Tests the data-connection editing controls by driving their buttons and the dialogs those
 * buttons open. Because the dialogs and message boxes are modal, WhenShown starts a timer before
 * the click that opens them. The timer fires inside the dialog's own message loop, finds the
 * dialog among the open forms and acts on it. Host puts an item control on a plain form,
 * EditDataSource sets a SQLite data source through the connection dialog, and MessageOf reads the
 * text of the message box a button shows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.UI.Config.Editor.Controls;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders.SQLite;
using galvotor.Library.DataProviders.SQLite.Objects;
using galvotor.Library.DataProviders.Text;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Tests.UI;
using Xunit;
using EditorLanguageItems = galvotor.Common.UI.Config.Editor.LanguageItems;

namespace galvotor.Tests.ConfigEditor
{
    /// <summary>
    /// The data-connection item of the config editor: its control as ConfigItemFactory builds it,
    /// "Edit" opening the SQLite connection dialog and "Test" testing the stored connection.
    /// </summary>
    [Collection("UI")]
    public class DataConnectionEditorTests
    {
        static IEnumerable<T> All<T>(Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is T match) yield return match;
                foreach (var nested in All<T>(child)) yield return nested;
            }
        }

        /// <summary>
        /// Runs the action on the first form that opens and matches, e.g. a modal dialog; the
        /// dialog's own message loop runs the timer.
        /// </summary>
        internal static void WhenShown(Func<Form, bool> match, Action<Form> action)
        {
            // A Windows Forms timer ticks on the thread's message loop, so it keeps ticking while
            // ShowDialog or a message box blocks the test.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                // The timer is stopped and disposed before the action runs, so the action runs
                // once even if it opens or closes forms that pump messages.
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>Clicks the button and returns the text of the message box it shows.</summary>
        static string MessageOf(ThemeableButton button)
        {
            string text = null;
            // The watcher is registered before the click because PerformClick does not return
            // until the modal box is closed; if no matching box appears, text stays null.
            WhenShown(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                // The message text is taken from the box's private msgbox_text field by
                // reflection.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            });
            button.PerformClick();
            return text;
        }

        /// <summary>
        /// Shows the item's control at the permission level a configuration of contract settings
        /// gives it, as GroupView does.
        /// </summary>
        static Form Host(ConfigItemControlBase control)
        {
            control.PermissionLevel = PermissionEnum.WriteContract;
            var form = new Form { ClientSize = new System.Drawing.Size(800, 200) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>"Edit": the SQLite dialog opens, the data source is set in its grid, OK.</summary>
        static void EditDataSource(Control editor, string dataSource)
        {
            WhenShown(f => f is ConnectionDialog, dialog =>
            {
                // The dialog's PropertyGrid edits a SQLiteConnectionObject; the data source is set
                // on that object directly rather than through the grid's rows.
                var connection = (SQLiteConnectionObject)All<PropertyGrid>(dialog).Single().SelectedObject;
                connection.DataSource = dataSource;
                // The OK button is found by its DialogResult, not by its text.
                All<ThemeableButton>(dialog).Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            });
            // The watcher above is registered first, because the Edit click blocks while the
            // dialog is open.
            All<ThemeableButton>(editor).Single(b => b.Name == "buttonEdit").PerformClick();
        }

        static string Text(System.Linq.Expressions.Expression<Func<EditorLanguageItems, string>> item)
        {
            // Messages are compared with their translation in the global language code, so the
            // asserts hold whatever that language is.
            return LanguageManager.GetTranslatedItem(item, LanguageSetter.GlobalLanguageCode);
        }

        static DataConnectionConfigItem SQLiteItem()
        {
            var item = new DataConnectionConfigItem();
            item.AddDataProviderType(DataConnectionTypeEnum.SQLite, typeof(SQLiteConnectionDataProvider));
            return item;
        }

        [Fact]
        public void TheEditorStoresTheSqliteConnectionItsDialogEditedAndItsTestSucceeds()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Opening a SQLite connection creates the database file, so the test starts with an
            // empty but existing database.
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
            }

            try
            {
                var item = SQLiteItem();
                var control = ConfigItemFactory.Create(item, true, null, null);
                Assert.IsType<DataConnectionControl>(control);
                using (Host(control))
                {
                    // Before any edit, the item already reports SQLite as its connection type.
                    Assert.Equal(DataConnectionTypeEnum.SQLite, item.DataConnectionType);

                    EditDataSource(control, file);

                    Assert.Contains(file, item.GetConnectionString());
                    // The edited connection string lands both in the item and in the control's
                    // single text box.
                    Assert.Contains(file, All<ThemeableTextBox>(control).Single().Text);
                    var message = MessageOf(All<ThemeableButton>(control).Single(b => b.Name == "buttonTest"));
                    Assert.StartsWith(Text(x => x.DataConnectionEditorTestConnectionWasSuccessfulMessage), message);
                }
            }
            finally
            {
                // ClearAllPools closes pooled SQLite connections that may still hold the file, so
                // that File.Delete can remove it.
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Fact]
        public void TheTestOfAConnectionWhoseFileIsMissingFailsAndCreatesNoFile()
        {
            // A new GUID-based name under the temp folder, so no file of that name is expected to
            // exist.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            var item = SQLiteItem();
            var control = ConfigItemFactory.Create(item, true, null, null);
            using (Host(control))
            {
                EditDataSource(control, file);

                var message = MessageOf(All<ThemeableButton>(control).Single(b => b.Name == "buttonTest"));
                Assert.StartsWith(Text(x => x.DataConnectionEditorTestConnectionFailedMessage), message);
                // The failed test must not leave a database file behind.
                Assert.False(File.Exists(file));
            }
        }

        [Fact]
        public void TheTextFileEditorBuildsItsConnectionStringAfterTheCommentBoxIsCleared()
        {
            using (var editor = new TextFileConnectionEditor())
            {
                var builder = new TextConnectionStringBuilder();
                builder.SetTextConnectionObject(new TextConnectionObject { Delimiter = ';', Comment = '%' });
                // The editor is loaded from a string that carries ';' as the delimiter and '%' as
                // the comment character.
                editor.ConnectionString = builder.ConnectionString;

                ((TextBox)typeof(TextFileConnectionEditor).GetField("themeableTextBox4", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).Text = "";

                // The string is read back after the comment box was emptied: the delimiter is
                // kept, and the comment falls back to the default of a new TextConnectionObject.
                var read = new TextConnectionStringBuilder { ConnectionString = editor.ConnectionString }.GetTextConnectionObject();
                Assert.Equal(';', read.Delimiter);
                Assert.Equal(new TextConnectionObject().Comment, read.Comment);
            }
        }
    }
}
