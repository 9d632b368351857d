/*
 * Wraps a TableLayoutPanel as a themed grid whose rows and columns can grow, shrink and open gaps,
 * and paints each cell's background from the theme. The RowCount and ColumnCount setters store the
 * count and then resize the panel's style collections to match, and AddRow, AddColumn, Clear and
 * InsertRow all go through them. Inserting moves existing controls outward to leave an empty row
 * or column at the index. Cell colors come from _theme and ColumnHeaderRow when the panel raises
 * CellPaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class TableControl : ThemeableUserControlBase
		{
		private System.Int32 _rowCount;
		private Int32 _columnCount;
		private ITheme _theme;
		/// <summary>
		/// Rows above this index get the default back color, this row gets the header color, and
		/// rows below it alternate; a change shows only at the next paint.
		/// </summary>
		private Int32 _columnHeaderRow = 0;
		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel tableLayoutPanel;

		public TableControl()
			{
			InitializeComponent();
			_theme = Theme;
			}

		public Int32 RowCount
			{
			get
				{
				return this._rowCount;
				}
			set
				{
				this._rowCount = value;
				RefreshRowCount();
				}
			}

		/// <summary>
		/// Keeps one RowStyle per row: missing styles are appended as AutoSize, and surplus ones
		/// are removed from the end backwards so each RemoveAt index stays valid.
		/// </summary>
		private void RefreshRowCount()
			{
			this.tableLayoutPanel.RowCount = RowCount;
			if (this.tableLayoutPanel.RowCount > this.tableLayoutPanel.RowStyles.Count)
				{
				for (Int32 i = this.tableLayoutPanel.RowStyles.Count; i < this.tableLayoutPanel.RowCount; i++)
					this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				}
			else if (this.tableLayoutPanel.RowCount < this.tableLayoutPanel.RowStyles.Count)
				{
				for (Int32 i = this.tableLayoutPanel.RowStyles.Count - 1; i >= this.tableLayoutPanel.RowCount; i--)
					this.tableLayoutPanel.RowStyles.RemoveAt(i);
				}
			}

		public Int32 ColumnCount
			{
			get
				{
				return this._columnCount;
				}
			set
				{
				this._columnCount = value;
				RefreshColumnCount();
				}
			}

		public Int32 ColumnHeaderRow
			{
			get
				{
				return this._columnHeaderRow;
				}
			set
				{
				this._columnHeaderRow = value;
				}
			}

		private void RefreshColumnCount()
			{
			this.tableLayoutPanel.ColumnCount = ColumnCount;
			if (this.tableLayoutPanel.ColumnCount > this.tableLayoutPanel.ColumnStyles.Count)
				{
				for (Int32 i = this.tableLayoutPanel.ColumnStyles.Count; i < this.tableLayoutPanel.ColumnCount; i++)
					this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				}
			else if (this.tableLayoutPanel.ColumnCount < this.tableLayoutPanel.ColumnStyles.Count)
				{
				for (Int32 i = this.tableLayoutPanel.ColumnStyles.Count - 1; i >= this.tableLayoutPanel.ColumnCount; i--)
					this.tableLayoutPanel.ColumnStyles.RemoveAt(i);
				}
			}

		public void Clear()
			{
			// The controls are copied to a list first, because removing them while enumerating the
			// collection would change it under the loop.
			this.tableLayoutPanel.Controls.Cast<Control>().ToList().ForEach(this.tableLayoutPanel.Controls.Remove);
			this.RowCount = 0;
			this.ColumnCount = 0;
			}

		public void AddRow()
			{
			this.RowCount++;
			}

		public void InsertRow(Int32 rowIndex)
			{
			// The index is clamped to 0..RowCount, so an index at or past the end just appends an
			// empty row.
			rowIndex = Math.Max(rowIndex, 0);
			rowIndex = Math.Min(rowIndex, this._rowCount);

			int lastIndex = this._rowCount;
			AddRow();

			// Walks from the bottom row up and moves each row's controls one row down (lastIndex
			// is always i + 1), so a control that has been moved is never met again. With 3 rows
			// and rowIndex 1, row 2 goes to 3, row 1 goes to 2, and row 1 is left empty.
			for (int i = lastIndex - 1; i >= rowIndex; i--)
				{
				for (Int32 j = 0; j < this._columnCount; j++)
					{
					System.Windows.Forms.Control ctrl = GetControlFromPosition(j, i);
					if (ctrl != null)
						this.tableLayoutPanel.SetRow(ctrl, lastIndex);
					}
				lastIndex--;
				}
			}

		public void AddColumn()
			{
			this.ColumnCount++;
			}

		public void InsertColumn(Int32 columnIndex)
			{
			columnIndex = Math.Max(columnIndex, 0);
			columnIndex = Math.Min(columnIndex, this._columnCount);

			AddColumn();

			// Every control in columnIndex or to its right shifts one column right: with 2 columns
			// and columnIndex 0, the controls at 0 and 1 move to 1 and 2.
			foreach (Control ctrl in this.tableLayoutPanel.Controls)
				{
				Int32 column = this.tableLayoutPanel.GetColumn(ctrl);
				if (column >= columnIndex)
					this.tableLayoutPanel.SetColumn(ctrl, column + 1);
				}
			}

		public System.Windows.Forms.Control GetControlFromPosition(Int32 column, Int32 row)
			{
			return this.tableLayoutPanel.GetControlFromPosition(column, row);
			}

		public void AddControl(Int32 column, Int32 row, Control control)
			{
			this.tableLayoutPanel.Controls.Add(control, column, row);
			}

		public void SetColumnSpan(Control control, Int32 colspan)
			{
			this.tableLayoutPanel.SetColumnSpan(control, colspan);
			}

		protected override void SetTheme(ITheme theme)
			{
			base.SetTheme(theme);
			_theme = theme;
			// Refresh repaints the panel, so CellPaint runs again with the new theme's colors.
			this.Refresh();
			}

		private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
			{
			Color rowColor;
			if (e.Row < _columnHeaderRow)
				rowColor = _theme.GridViewDefaultBackColor;
			else if (e.Row == _columnHeaderRow)
				rowColor = _theme.GridViewColumnHeaderColor;
			else
				{
				// Alternation counts from the header: with the header at row 0, rows 2, 4 and so
				// on take the alternating color, and rows 1, 3 and so on take the default.
				if ((e.Row - _columnHeaderRow) % 2 == 0)
					{
					rowColor = _theme.AlternatingRowsDefaultBackColor;
					}
				else
					{
					rowColor = _theme.GridViewDefaultBackColor;
					}
				}
			using (SolidBrush b = new SolidBrush(rowColor))
				e.Graphics.FillRectangle(b, e.CellBounds);
			}

		protected override void Dispose(bool disposing)
			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		private void InitializeComponent()
			{
			this.tableLayoutPanel = new TableLayoutPanel();
			this.SuspendLayout();

			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.AutoSize = true;
			this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.Dock = DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel.MinimumSize = new System.Drawing.Size(100, 20);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tableLayoutPanel.Size = new System.Drawing.Size(100, 20);
			this.tableLayoutPanel.TabIndex = 0;
			this.tableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(this.tableLayoutPanel_CellPaint);

			// 
			// ThemeableUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tableLayoutPanel);
			this.Font = new Font("Segoe UI", 10F);
			this.ForeColor = System.Drawing.Color.Black;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ThemeableUserControl";
			this.Size = new System.Drawing.Size(100, 20);
			this.ResumeLayout(false);
			this.PerformLayout();

			}


		}
	}
