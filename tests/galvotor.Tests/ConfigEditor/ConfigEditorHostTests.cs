/*
 * Tests the stand-alone config editor against the configuration its host program builds.
 * HostConfiguration reaches the host's non-public static members by reflection, and Show opens a
 * ConfigForm on the result. Open selects a section's tree node and collects the GroupView controls
 * then present, and ControlOf builds on Open to find the control bound to one item. After each
 * programmatic change, Application.DoEvents handles pending window messages so the form reacts
 * before the next assertion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.UI.Config.Editor;
using galvotor.Common.UI.Config.Editor.Controls;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Tests.UI;
using Xunit;

namespace galvotor.Tests.ConfigEditor
{
    /// <summary>
    /// The stand-alone config editor (ConfigEditorHost.exe): the configuration its Main builds,
    /// shown in the ConfigForm it runs, walked section by section through the section tree.
    /// </summary>
    [Collection("UI")]
    public class ConfigEditorHostTests
    {
        /// <summary>The configuration ConfigEditorHost.Main hands to its ConfigForm.</summary>
        static Configuration HostConfiguration()
        {
            var host = Assembly.Load("ConfigEditorHost").GetType("ConfigEditorHost", true);
            // The host's static _cnt is set back to 0 before GetConfiguration runs, so each test
            // starts that call from the same static value whichever tests ran before in the
            // process.
            host.GetField("_cnt", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            return (Configuration)host.GetMethod("GetConfiguration", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        static ConfigForm Show(Configuration configuration)
        {
            var form = new ConfigForm(configuration, new OrmTypeInfoContainer());
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Walks the control tree depth-first and yields each match before its descendants; the
        /// root itself is never yielded.
        /// </summary>
        static IEnumerable<T> All<T>(Control root)
        {
            foreach (Control child in root.Controls)
            {
                if (child is T match) yield return match;
                foreach (var nested in All<T>(child)) yield return nested;
            }
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in Nodes(node.Nodes)) yield return child;
            }
        }

        /// <summary>Selects the section in the editor's tree, as a click on its node does.</summary>
        static List<GroupView> Open(ConfigForm form, ISection section)
        {
            var tree = All<TreeView>(form).Single();
            // Nodes are matched by reference to the section in their Tag; Single throws if the
            // section has no node or more than one.
            tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Tag == section);
            Application.DoEvents();
            // Searches the whole form, so the result holds the group views present once the
            // selection has been processed.
            return All<GroupView>(form).ToList();
        }

        static ConfigItemControlBase ControlOf(ConfigForm form, IConfigItem item)
        {
            // The item's section is opened first so that its control is among the form's controls.
            Open(form, item.Group.Section);
            return All<ConfigItemControlBase>(form).Single(c => c.ConfigItemBase == item);
        }

        [Fact]
        public void TheHostShowsFourSectionsOfThreeGroupsWithFiveItemsEach()
        {
            var configuration = HostConfiguration();
            using (var form = Show(configuration))
            {
                var tree = All<TreeView>(form).Single();
                Assert.Equal(4, tree.Nodes.Count);

                var groupViews = new List<GroupView>();
                var itemControls = new List<ConfigItemControlBase>();
                foreach (var node in Nodes(tree.Nodes).Where(n => configuration.GetGroups((ISection)n.Tag).Any()))
                {
                    var shown = Open(form, (ISection)node.Tag);
                    // One below the other: no group view hides another.
                    Assert.All(shown, g => Assert.DoesNotContain(shown, o => o != g && o.Bounds.IntersectsWith(g.Bounds)));
                    Assert.All(shown, g => Assert.Equal(5, All<ConfigItemControlBase>(g).Count()));
                    groupViews.AddRange(shown);
                    itemControls.AddRange(shown.SelectMany(All<ConfigItemControlBase>));
                }

                // Three group views for each of the four sections: 4 × 3 = 12.
                Assert.Equal(12, groupViews.Count);
                // The group views of the sections left are disposed: only the last section's three stay.
                Assert.Equal(9, groupViews.Count(g => g.IsDisposed));
                // Each of the 12 group views holds 5 item controls, and all 60 are bound to
                // different items, so no item is shown twice.
                Assert.Equal(60, itemControls.Select(c => c.ConfigItemBase).Distinct().Count());
                Assert.Equal(10, itemControls.Count(c => c is ButtonControl<int>));
                // The combo-box count is taken from the configuration, so it follows whatever
                // number of combo items the host defines.
                Assert.Equal(configuration.GetAllConfigItems().Count(i => i.Type == ConfigItemTypeEnum.ComboBox), itemControls.Count(c => c is ComboBoxControl<string>));
            }
        }

        [Fact]
        public void TypingIntoAnEditableItemChangesTheConfiguration()
        {
            var configuration = HostConfiguration();
            // Picks the first single-line text item the user may manage; the test expects its
            // control to be enabled.
            var item = configuration.GetAllConfigItems().OfType<IConfigItem<string>>()
                .First(i => i.Type == ConfigItemTypeEnum.TextSingleLine && i.Permission == PermissionEnum.Manage);
            var readOnlyItem = configuration.GetAllConfigItems().First(i => i.Permission == PermissionEnum.Invariant);

            using (var form = Show(configuration))
            {
                var control = ControlOf(form, item);
                Assert.True(control.Enabled);
                // Setting Text is enough: the item's Value is asserted right after, with no
                // validation step in between.
                All<TextBox>(control).Single().Text = "edited in the editor";

                Assert.Equal("edited in the editor", item.Value);
                // An item with Invariant permission gets a disabled control.
                Assert.False(ControlOf(form, readOnlyItem).Enabled);
            }
        }

        [Fact]
        public void ThePlusFiveAndMinusThirteenButtonsWriteTheirResultIntoTheLastStringItem()
        {
            var configuration = HostConfiguration();
            var items = configuration.GetAllConfigItems().ToList();
            var buttonItem = items.First(i => i.Type == ConfigItemTypeEnum.Button);
            // The target is the last String item that comes before the first Button item, in
            // GetAllConfigItems order.
            var target = (IConfigItem<string>)items.Take(items.IndexOf(buttonItem)).Last(i => i.Type == ConfigItemTypeEnum.String);

            using (var form = Show(configuration))
            {
                // The buttons are searched anew on each call, and only those whose text is
                // "LeftRightButton" count.
                Func<List<ThemeableButton>> buttons = () => All<ThemeableButton>(ControlOf(form, buttonItem)).Where(b => b.Text == "LeftRightButton").ToList();
                Assert.Equal(2, buttons().Count);

                buttons()[0].PerformClick();
                Assert.Equal("Groovix 5 Loog", target.Value);
                buttons()[1].PerformClick();
                // The second click works on the value left by the first: 5 − 13 = −8.
                Assert.Equal("Groovix -8 Loog", target.Value);
            }
        }

        [Fact]
        public void AFileItemWhoseFileIsMissingIsInvalidAndShowsTheErrorNextToItsTextBox()
        {
            var configuration = HostConfiguration();
            var item = configuration.GetAllConfigItems().OfType<IConfigItem<string>>().First(i => i.Type == ConfigItemTypeEnum.File);

            using (var form = Show(configuration))
            {
                var control = ControlOf(form, item);
                var textBox = All<TextBox>(control).Single();
                // The control's error provider is a private field, read by reflection to get the
                // message set for the text box.
                var errors = (ErrorProvider)control.GetType().GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                // Calls the protected OnValidating directly; this raises the Validating event as
                // leaving the control would, without moving focus.
                Action validate = () => typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new CancelEventArgs() });

                validate();
                // Before any edit, the item's value fails validation with this message.
                Assert.Equal("No valid file", errors.GetError(textBox));

                // GetTempFileName creates an empty file, so the path now names an existing file.
                var file = System.IO.Path.GetTempFileName();
                try
                {
                    textBox.Text = file;
                    validate();
                    Assert.True(item.IsValid(out ILocalizedString message));
                    // A valid value clears the error: ErrorProvider reports an empty string for a
                    // control without an error.
                    Assert.Equal(string.Empty, errors.GetError(textBox));
                }
                finally
                {
                    System.IO.File.Delete(file);
                }
            }
        }
    }
}
