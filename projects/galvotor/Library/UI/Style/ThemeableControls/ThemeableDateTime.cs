/*
 * User control that hosts a DateTimePicker anchored to all four sides and passes Format,
 * ShowUpDown, CustomFormat, Value and Text through to it, and it also exposes the picker as the
 * public DateTimePickerCtrl. On a theme change the base handler runs first. Then the picker gets
 * the theme's Normal font, and its calendar title and trailing-day text get the theme's ForeColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Extensions;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableDateTime : ThemeableUserControlBase
	{
		private System.ComponentModel.IContainer components = null;
		public DateTimePicker DateTimePickerCtrl;

		public ThemeableDateTime()
			{
			InitializeComponent();
			}

		protected override void SetTheme(ITheme theme)
			{
			base.SetTheme(theme);
			this.DateTimePickerCtrl.Font = Theme.Normal;
			this.DateTimePickerCtrl.CalendarTitleForeColor = Theme.ForeColor;
			this.DateTimePickerCtrl.CalendarTrailingForeColor = Theme.ForeColor;
			}

		public DateTimePickerFormat Format
			{
			get
				{
				return DateTimePickerCtrl.Format;
				}
			set
				{
				DateTimePickerCtrl.Format = value;
				}
			}

		public bool ShowUpDown
			{
			get
				{
				return DateTimePickerCtrl.ShowUpDown;
				}
			set
				{
				DateTimePickerCtrl.ShowUpDown = value;
				}
			}

		public String CustomFormat
			{
			get
				{
				return DateTimePickerCtrl.CustomFormat;
				}
			set
				{
				DateTimePickerCtrl.CustomFormat = value;
				}
			}

		public DateTime Value
			{
			get
				{
				return DateTimePickerCtrl.Value;
				}
			set
				{
				DateTimePickerCtrl.Value = value;
				}
			}

		public override string Text
			{
			get
				{
				return DateTimePickerCtrl.Text;
				}
			set
				{
				// The picker is written first and is what the getter reads; base.Text is kept in
				// step with it.
				DateTimePickerCtrl.Text = value;
				base.Text = value;
				}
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
			this.DateTimePickerCtrl = new DateTimePicker();
			this.SuspendLayout();

			// 
			// DateTimePicker
			// 
			this.DateTimePickerCtrl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.DateTimePickerCtrl.Location = new Point(0, 0);
			this.DateTimePickerCtrl.Margin = new Padding(0);
			this.DateTimePickerCtrl.Name = "DateTimePicker";
			this.DateTimePickerCtrl.Size = new Size(198, 25);
			this.DateTimePickerCtrl.TabIndex = 0;
			this.DateTimePickerCtrl.Value = new DateTime(2016, 5, 12, 11, 44, 7, 0);
			// 
			// ThemeableDateTime
			// 
			this.AutoScaleDimensions = new SizeF(7F, 17F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.DateTimePickerCtrl);
			this.Font = new Font("Segoe UI", 10F);
			this.ForeColor = Color.Black;
			this.Margin = new Padding(0);
			this.Name = "ThemeableDateTime";
			this.Size = new Size(198, 27);
			this.ResumeLayout(false);
			}
		}
	}
