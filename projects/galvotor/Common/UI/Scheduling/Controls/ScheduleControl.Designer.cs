namespace galvotor.Common.UI.Scheduling.Controls
{
	partial class ScheduleControl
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
			this._splitContainer = new System.Windows.Forms.SplitContainer();
			this._grid = new galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
			this._configurationControl = new galvotor.Common.UI.Scheduling.Controls.ScheduleConfigurationControl();
			((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
			this._splitContainer.Panel1.SuspendLayout();
			this._splitContainer.Panel2.SuspendLayout();
			this._splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _splitContainer
			// 
			this._splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._splitContainer.Location = new System.Drawing.Point(0, 0);
			this._splitContainer.Name = "_splitContainer";
			this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// _splitContainer.Panel1
			// 
			this._splitContainer.Panel1.Controls.Add(this._grid);
			// 
			// _splitContainer.Panel2
			// 
			this._splitContainer.Panel2.Controls.Add(this._configurationControl);
			this._splitContainer.Size = new System.Drawing.Size(510, 377);
			this._splitContainer.SplitterDistance = 202;
			this._splitContainer.TabIndex = 1;
			// 
			// _grid
			// 
			this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._grid.Font = new System.Drawing.Font("Segoe UI", 10F);
			this._grid.ForeColor = System.Drawing.Color.Black;
			this._grid.Location = new System.Drawing.Point(0, 0);
			this._grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._grid.Name = "_grid";
			this._grid.Size = new System.Drawing.Size(508, 200);
			this._grid.TabIndex = 0;
			// 
			// _configurationControl
			// 
			this._configurationControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._configurationControl.AvailableTasks = null;
			this._configurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._configurationControl.EditEnabled = true;
			this._configurationControl.Font = new System.Drawing.Font("Segoe UI", 10F);
			this._configurationControl.ForeColor = System.Drawing.Color.Black;
			this._configurationControl.Location = new System.Drawing.Point(0, 0);
			this._configurationControl.Margin = new System.Windows.Forms.Padding(0);
			this._configurationControl.Name = "_configurationControl";
			this._configurationControl.Size = new System.Drawing.Size(508, 169);
			this._configurationControl.TabIndex = 0;
			this._configurationControl.Load += new System.EventHandler(this.ScheduleControl_Load);
			// 
			// ScheduleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._splitContainer);
			this.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "ScheduleControl";
			this.Size = new System.Drawing.Size(510, 377);
			this._splitContainer.Panel1.ResumeLayout(false);
			this._splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
			this._splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.SplitContainer _splitContainer;
		private ScheduleConfigurationControl _configurationControl;
		private galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar _grid;
	}
}
