/*
 * Edits a DateTime config item with a DateTimePicker. UpdateControl copies the item's value into
 * the picker, and the picker's ValueChanged handler writes user changes back to ConfigItem.Value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.Theme;
using galvotor.Library.UI.Style;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
	public class DateControl : ConfigItemControlBase<DateTime>
	{
		#region FIELDS
		/// <summary>
		/// Set while UpdateControl pushes the stored value into the picker, so the ValueChanged
		/// raised by that assignment is not written back to the config item.
		/// </summary>
		bool _dontGetSetValue;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		#endregion

		#region CONSTRUCTORS, DESTRUCTORS
		public DateControl(ISettingsLockService settingsLockService)
		{
			InitializeComponent();
			InitControl(this.dateTimePicker1, settingsLockService);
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

		#region METHODS
        protected override void SetTheme(ITheme theme)
		{
			base.SetTheme(theme);
            dateTimePicker1.Font = Theme.Normal;
            dateTimePicker1.CalendarFont = Theme.Normal;
		}

		protected override void UpdateControl()
		{
			try
			{
				_dontGetSetValue = true;
				base.UpdateControl();
				dateTimePicker1.Value = ConfigItem.Value;
			}
			finally
			{
				// Cleared in finally, so that a throwing base call or a value the picker rejects
				// does not leave user changes ignored from then on.
				_dontGetSetValue = false;
			}
		}

		private void InitializeComponent()
		{
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker1.Location = new System.Drawing.Point(223, 4);
			this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.dateTimePicker1.Name = StringResolver.Lookup(-499768565);
			this.dateTimePicker1.Size = new System.Drawing.Size(185, 25);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// DateControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dateTimePicker1);
			this.Name = StringResolver.Lookup(-499768514);
			this.Size = new System.Drawing.Size(458, 34);
			this.Controls.SetChildIndex(this.dateTimePicker1, 0);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region EVENTS
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (!_dontGetSetValue)
            {
                ConfigItem.Value = dateTimePicker1.Value;
            }
        }
		#endregion
	}
}
