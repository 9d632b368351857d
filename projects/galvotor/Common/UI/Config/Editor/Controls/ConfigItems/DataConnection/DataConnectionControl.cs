/*
 * A config item control that hands the current DataConnectionConfigItem to an embedded
 * DataConnectionEditor whenever the control is refreshed. The constructor creates the editor in
 * InitializeComponent before passing it and the settings lock service to InitControl, so that call
 * always receives a live editor.
 */
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// A control for editing a ConnectionString config item.
    /// </summary>
    public class DataConnectionControl : ConfigItemControlBaseDataConnectionProperties
    {
        private bool isUpdatingControl;
        private DataConnectionConfigItem connectionStringConfigItem;
        private IContainer components;
		private DataConnectionEditor connectionEditor;

		/// <summary>
        /// Constructor.
        /// </summary>
        public DataConnectionControl(ISettingsLockService settingsLockService)
        {
            this.InitializeComponent();
            this.InitControl(this.connectionEditor, settingsLockService);
        }

        /// <summary>
        /// Update the control
        /// </summary>
        protected override void UpdateControl()
        {
            // Guards against re-entry: if refreshing the editor or the base class triggers
            // UpdateControl again, the nested call returns at once. The finally block clears the
            // flag even when a step throws.
            if (this.isUpdatingControl)
            {
                return;
            }

            try
            {
                this.isUpdatingControl = true;
                base.UpdateControl();
                // The as-cast yields null when the item is not a DataConnectionConfigItem, and
                // that null is then passed to the editor.
                this.connectionStringConfigItem = this.ConfigItem as DataConnectionConfigItem;
				this.connectionEditor.DataConnectionConfigItem = this.connectionStringConfigItem;
				this.UpdateLanguage();
            }
            finally
            {
                this.isUpdatingControl = false;
            }
        }

        /// <summary>
        /// Update language
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.connectionEditor = new Controls.ConfigItems.DataConnection.DataConnectionEditor();
			((ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// connectionEditor
			// 
			this.connectionEditor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.connectionEditor.DataConnectionConfigItem = null;
			this.connectionEditor.Font = new Font("Segoe UI", 10F);
			this.connectionEditor.ForeColor = Color.Black;
			this.connectionEditor.Location = new Point(223, 4);
			this.connectionEditor.Name = "connectionEditor";
			this.connectionEditor.Size = new Size(185, 63);
			this.connectionEditor.TabIndex = 1;
			// 
			// DataConnectionControl
			// 
			this.AutoScaleDimensions = new SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.connectionEditor);
			this.Name = "DataConnectionControl";
			this.Size = new Size(458, 73);
			this.Controls.SetChildIndex(this.connectionEditor, 0);
			((ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
