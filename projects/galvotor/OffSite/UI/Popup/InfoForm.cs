/*
 * Wraps an Info control in a fixed-size popup that opens centred on its parent and stays out of
 * the taskbar.
 */
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Resources.Properties;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.OffSite.UI.Controls;

namespace galvotor.OffSite.UI.Popup  {
	public class InfoForm : System.Windows.Forms.Form {
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		public InfoForm(SystemClient systemClient, IAccountService accountService, OfflineUserConfigAccount offlineUserConfigAccount, OfflineContractConfig currentContract) {
			// Must come before InitializeComponent, which sets properties on this.info and would
			// hit a null reference if the control were not built yet.
			this.info = new Info(systemClient, accountService, offlineUserConfigAccount, currentContract);
			this.InitializeComponent();
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}

		private void InitializeComponent() {
			base.SuspendLayout();
			this.info.BackColor = System.Drawing.Color.White;
			this.info.Dock = System.Windows.Forms.DockStyle.Fill;
			this.info.Font = new System.Drawing.Font(StringTable.cc(-524051090), 10f);
			base.Icon = Resources.galvotor_tile;
			this.info.ForeColor = System.Drawing.Color.Black;
			this.info.Location = new System.Drawing.Point(0, 0);
			this.info.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.info.Name = StringTable.cc(-524053797);
			this.info.Size = new System.Drawing.Size(868, 488);
			this.info.TabIndex = 0;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(868, 488);
			base.Controls.Add(this.info);
			base.Name = StringTable.cc(-524053801);
			base.ShowInTaskbar = false;
			this.Text = StringTable.cc(-524052227);
			base.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private galvotor.OffSite.UI.Controls.Info info;
	}
}
