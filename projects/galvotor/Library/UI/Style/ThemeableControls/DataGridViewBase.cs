using System;
using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A plain grid in the theme's grid colours and font. With AllowSelection false no cell stays
    /// selected, so a read-only overview shows no highlight.
    /// </summary>
    public class DataGridViewBase : DataGridView, IThemeable
    {
        private ITheme _theme;
        private bool _allowSelection = true;

        public DataGridViewBase()
        {
            this.RowHeadersVisible = false;
            this.BorderStyle = BorderStyle.None;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ITheme Theme
        {
            get
            {
                if (_theme == null)
                {
                    _theme = ThemeSetter.GlobalTheme;
                }

                return _theme;
            }
            set
            {
                SetTheme(value);
            }
        }

        [DefaultValue(true)]
        public bool AllowSelection
        {
            get
            {
                return _allowSelection;
            }
            set
            {
                _allowSelection = value;
                if (!value)
                {
                    ClearSelection();
                }
            }
        }

        /// <summary>
        /// Adds a text column; fillWeight is the column's share of the width when the columns fill
        /// the grid.
        /// </summary>
        public void AddColumn(string name, string headerText, float fillWeight, bool readOnly)
        {
            var column = new DataGridViewTextBoxColumn
            {
                Name = name,
                HeaderText = headerText,
                FillWeight = fillWeight,
                ReadOnly = readOnly
            };
            Columns.Add(column);
        }

        protected virtual void SetTheme(ITheme theme)
        {
            _theme = theme;
            this.BackgroundColor = _theme.GridViewDefaultBackColor;
            this.DefaultCellStyle.BackColor = _theme.GridViewDefaultBackColor;
            this.DefaultCellStyle.Font = _theme.GridViewFont;
            this.AlternatingRowsDefaultCellStyle.BackColor = _theme.AlternatingRowsDefaultBackColor;
            this.ColumnHeadersDefaultCellStyle.BackColor = _theme.GridViewColumnHeaderColor;
            this.EnableHeadersVisualStyles = false;
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            this.Theme = ThemeSetter.GlobalTheme;
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            // Clearing raises the event again, then with nothing selected.
            if (!_allowSelection && SelectedCells.Count > 0)
            {
                ClearSelection();
            }

            base.OnSelectionChanged(e);
        }
    }
}
