/*
 * Group box that applies the global theme in its constructor, as a bold form of the theme's Normal
 * font and the theme's ForeColor. Its Theme getter has no fallback, and a null theme leaves the
 * font and color unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableGroupBox : GroupBox, IThemeable
	{
		private ITheme _theme;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITheme Theme
			{
			get
			{
				return _theme;
			}
			set
			{
				SetTheme(value);
			}
		}

		public ThemeableGroupBox()
			{
			SetTheme(ThemeSetter.GlobalTheme);
			}

		protected virtual void SetTheme(ITheme theme)
			{
			this._theme = theme;
			if (_theme != null)
				{
				this.Font = new Font(_theme.Normal, FontStyle.Bold);
				this.ForeColor = _theme.ForeColor;
				}
			}
		}
	}
