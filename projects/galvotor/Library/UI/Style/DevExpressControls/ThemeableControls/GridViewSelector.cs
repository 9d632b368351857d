/*
 * Shows a label and a combo box of grid views for a DataGridContainer. RefreshLayouts rebuilds the
 * list from the container's current view and selects it, and choosing another entry passes that
 * entry's view to SetGridView. While the list is rebuilt, the refreshing flag makes the selection
 * handler ignore the index changes, so filling the box never sets a view back on the container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// "Views:" and a list of the views a DataGridContainer can show its rows in; picking one
    /// shows the rows through it. The stand-in grid has a single view, the container's own.
    /// </summary>
    public class GridViewSelector : ThemeableUserControlBase
    {
        private readonly DataGridContainer dataGridContainer;
        private ThemeableLabel label;
        private ThemeableComboBox comboBox;
        /// <summary>
        /// True only inside RefreshLayouts, so ComboBox_SelectedIndexChanged ignores the changes
        /// caused by Clear and SelectedIndex = 0.
        /// </summary>
        private bool refreshing;

        public GridViewSelector(DataGridContainer dataGridContainer)
        {
            this.dataGridContainer = dataGridContainer;
            InitializeComponent();
            // Must come after InitializeComponent, since UpdateLanguage writes to the label
            // created there.
            UpdateLanguage();
        }

        /// <summary>
        /// Lists the container's views again, the shown one selected.
        /// </summary>
        public void RefreshLayouts()
        {
            refreshing = true;
            try
            {
                comboBox.Items.Clear();
                var view = dataGridContainer.GetGridView();
                // With no data source type, the view's class name is shown instead, for example
                // GridView.
                comboBox.Items.Add(new ViewItem(view, dataGridContainer.DataSourceType?.Name ?? view.GetType().Name));
                comboBox.SelectedIndex = 0;
            }
            finally
            {
                refreshing = false;
            }
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            label.Text = Language<LanguageItems>().GridViewSelectorLabelText;
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking the entry that is already shown does not call SetGridView again.
            if (!refreshing && comboBox.SelectedItem is ViewItem item && item.View != dataGridContainer.GetGridView())
            {
                dataGridContainer.SetGridView(item.View);
            }
        }

        /// <summary>
        /// The label, added last, is docked Left first, and the combo box then fills the remaining
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            label = new ThemeableLabel();
            comboBox = new ThemeableComboBox();
            SuspendLayout();

            label.AutoSize = true;
            label.Dock = DockStyle.Left;
            label.Name = "label";
            label.TabIndex = 0;
            label.TextAlign = ContentAlignment.MiddleLeft;

            comboBox.Dock = DockStyle.Fill;
            comboBox.Name = "comboBox";
            comboBox.TabIndex = 1;
            comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;

            Controls.Add(comboBox);
            Controls.Add(label);
            Name = "GridViewSelector";
            Size = new Size(500, 26);
            ResumeLayout(false);
            PerformLayout();
        }

        private sealed class ViewItem
        {
            public ViewItem(GridView view, string name)
            {
                View = view;
                Name = name;
            }

            public GridView View { get; }

            public string Name { get; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
