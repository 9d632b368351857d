/*
 * Edits a filter config item as a text box plus button. UpdateControl shows a one-line rendering
 * of the filter expression and caches the root ORM type and type info container from the item. The
 * button opens FilterEditorForm seeded with those cached values and the current filter. A
 * confirmed dialog replaces ConfigItem.Value with a new FilterConfig, and cancelling leaves it
 * unchanged. Only an item whose exact type is FilterConfigItem is handled.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.UI.Style;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
	public class EntityFilterControl : TextAndButtonControlBase<FilterConfig>
	{
		#region FIELDS
        /// <summary>
        /// Root type handed to the filter editor; refreshed on each UpdateControl and null when the
        /// item is not a FilterConfigItem.
        /// </summary>
        private Type _rootOrmType;
        private OrmTypeInfoContainer _ormTypeInfoContainer;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region CONSTRUCTORS, DESTRUCTORS
        public EntityFilterControl(ISettingsLockService settingsLockService)
            : base(settingsLockService)
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region PROPERTIES
		public OrmTypeInfoContainer OrmTypeInfoContainer
		{
			get { return _ormTypeInfoContainer; }
			set { _ormTypeInfoContainer = value; }
		}
		#endregion

		#region METHODS
		protected override void UpdateControl()
		{
			SetValuesToGui();
			base.UpdateControl();
            FilterConfigItem filterConfigItem = ConfigItem as FilterConfigItem;

            if (filterConfigItem == null)
            {
                _rootOrmType = null;
                _ormTypeInfoContainer = null;
                return;
            }
            
            _rootOrmType = filterConfigItem.RootOrmType;
            // A null container on the item keeps the previous one, including one assigned through
            // the OrmTypeInfoContainer property.
            if (filterConfigItem.OrmTypeInfoContainer != null)
            {
                _ormTypeInfoContainer = filterConfigItem.OrmTypeInfoContainer;
            }
		}

		private void SetValuesToGui()
		{
			string displayText = null;
			// Exact type match, so a subclass of FilterConfigItem falls through and displays the
			// text null.
			if (ConfigItem.GetType() == typeof(FilterConfigItem))
			{
                if (ConfigItem.Value == null)
                {
                    ConfigItem.Value = new FilterConfig();
                }
				displayText = ConfigItem.Value.DevExpressFormat;
			}

			if (string.IsNullOrEmpty(displayText))
			{
				displayText = "null";
			}
			else
			{
				// Split on both characters yields an empty piece between a CRLF pair, so A\r\nB
				// becomes A, empty, B before JoinToString merges them into one line.
				displayText = displayText.Split(new[] {'\r', '\n'}).JoinToString();
			}

			DisplayText = displayText;
		}

        protected override void ButtonClick()
        {
            if (ConfigItem.GetType() == typeof(FilterConfigItem))
            {
                if (ConfigItem.Value == null)
                {
                    ConfigItem.Value = new FilterConfig();
                }
                UI.Mapping.Editor.FilterEditorForm editor = new UI.Mapping.Editor.FilterEditorForm();
                editor.Expression = ConfigItem.Value.DevExpressFormat;
                editor.RootOrmType = _rootOrmType;
                editor.DynamicLinqFilter = ConfigItem.Value.DynamicLinqFormat;
                editor.PropertyCollectionHolder = ConfigItem.Value.PropertyCollectionHolder;
                editor.OrmTypeInfoContainer = _ormTypeInfoContainer;
                // The new FilterConfig is built only on OK, and only from the three values the
                // editor exposes.
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    FilterConfig config = new FilterConfig();
                    config.DevExpressFormat = editor.Expression;
                    config.DynamicLinqFormat = editor.DynamicLinqFilter;
                    config.PropertyCollectionHolder = editor.PropertyCollectionHolder;
                    ConfigItem.Value = config;
                }
            }
            else
            {
                // Any other item type reaching the button handler fails loudly here rather than
                // opening the editor.
                throw new Exception("Invalid ConfigItem for this ConfigControl type.");
            }
        }

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// EntityFilterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = StringResolver.Lookup(-499768338);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
