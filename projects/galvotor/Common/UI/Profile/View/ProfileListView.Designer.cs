namespace galvotor.Common.UI.Profile.View
{
    partial class ProfileListView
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
            this.threeItemGridControl = new galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar();
            this.SuspendLayout();
            // 
            // threeItemGridControl
            // 
            this.threeItemGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.threeItemGridControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.threeItemGridControl.ForeColor = System.Drawing.Color.Black;
            this.threeItemGridControl.Location = new System.Drawing.Point(0, 0);
            this.threeItemGridControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.threeItemGridControl.Name = "threeItemGridControl";
            this.threeItemGridControl.Size = new System.Drawing.Size(777, 602);
            this.threeItemGridControl.TabIndex = 0;
            // 
            // ProfileListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.threeItemGridControl);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "ProfileListView";
            this.Size = new System.Drawing.Size(777, 602);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.DataGridContainerWithToolbar threeItemGridControl;
    }
}
