namespace galvotor.Common.UI.Scheduling.Controls
{
	partial class ScheduleHistoryControl
	{
		private System.ComponentModel.IContainer components = null;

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
			this._dataGrid = new galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
			this.SuspendLayout();
			// 
			// _dataGrid
			// 
			this._dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataGrid.Font = new System.Drawing.Font("Segoe UI", 10F);
			this._dataGrid.ForeColor = System.Drawing.Color.Black;
			this._dataGrid.Location = new System.Drawing.Point(20, 20);
			this._dataGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._dataGrid.Name = "_dataGrid";
			this._dataGrid.Size = new System.Drawing.Size(552, 382);
			this._dataGrid.TabIndex = 0;
			// 
			// ScheduleHistoryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._dataGrid);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "ScheduleHistoryControl";
			this.Padding = new System.Windows.Forms.Padding(20);
			this.Size = new System.Drawing.Size(592, 422);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar _dataGrid;
	}
}
