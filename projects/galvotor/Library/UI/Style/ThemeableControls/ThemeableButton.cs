using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	/// <summary>
	/// A flat button whose font comes from FontStyle through the current theme.
	/// </summary>
	public class ThemeableButton : Button, IThemeable
	{
		private ITheme _theme;
		private FontStyleEnum _fontStyleEnum;

		public ThemeableButton()
			{
			this.FlatStyle = FlatStyle.Flat;
			this.FontStyle = FontStyleEnum.Normal;
			this.UseCompatibleTextRendering = true;
			}

		[DefaultValue(FontStyleEnum.Normal)]
		public virtual FontStyleEnum FontStyle
			{
			get
			{
				return _fontStyleEnum;
			}

			set
			{
				_fontStyleEnum = value;
				this.SetFontStyle(value);
			}
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ITheme Theme
			{
			set
			{
				SetTheme(value);
			}
			get
			{
				// With no theme set, the getter falls back to the global theme and keeps it.
				if (_theme == null)
					_theme = ThemeSetter.GlobalTheme;

				return _theme;
			}
		}

		/// <summary>
		/// The font is reapplied because SetFontStyle takes its font from the theme, which has just
		/// changed.
		/// </summary>
		protected virtual void SetTheme(ITheme theme)
			{
			_theme = theme;
			this.SetFontStyle(this.FontStyle);
			}

		/// <summary>
		/// The global theme is applied when the control joins a parent, replacing any theme set
		/// earlier.
		/// </summary>
		protected override void InitLayout()
			{
			base.InitLayout();
			this.Theme = ThemeSetter.GlobalTheme;
			}

		private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

		/// <summary>
		/// Mono lays the caption out in the button less 4 pixels a side, at least Font.Height high, and
		/// draws no line taller than that; its line is often a pixel taller than Font.Height, so a 23-pixel
		/// button in the 10-point font stayed blank. There the caption is drawn over the whole button.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
			{
			base.OnPaint(pevent);
			if (OnMono && Math.Max(ClientSize.Height - Padding.Vertical - 8, Font.Height) < pevent.Graphics.MeasureString(Text, Font).Height)
				TextRenderer.DrawText(pevent.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}

		#region Component Designer generated code

		private void InitializeComponent()
			{
			this.SuspendLayout();
			// 
			// ThemeableButton
			// 
			this.UseMnemonic = false;
			this.ResumeLayout(false);

			}

		#endregion
		}
	}
