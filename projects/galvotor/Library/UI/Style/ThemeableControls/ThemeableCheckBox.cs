/*
 * Checkbox that takes its theme from ThemeSetter.GlobalTheme on the first read of Theme and again
 * whenever it is laid out. The theme gives it a transparent background, the theme's Normal font
 * and icon color, and the Heading2 font style unless another style is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableCheckBox : CheckBox, IThemeable
	{
		private ITheme _theme;
		private FontStyleEnum _fontStyle;

		public ThemeableCheckBox()
			{
			this.FlatStyle = FlatStyle.Flat;
			this.FontStyle = FontStyleEnum.Heading2;
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITheme Theme
			{
			get
			{
				if (_theme == null)
				{
					_theme = ThemeSetter.GlobalTheme;
				}
				return _theme;
			}
			set
			{
				SetTheme(value);
			}
		}

		public virtual FontStyleEnum FontStyle
			{
			get
			{
				return _fontStyle;
			}
			set
			{
				_fontStyle = value;
				this.SetFontStyle(_fontStyle);
			}
			}

		/// <summary>
		/// Reads Theme instead of the argument, so a null theme falls back to the global theme;
		/// SetFontStyle runs after Font has been assigned.
		/// </summary>
		protected virtual void SetTheme(ITheme theme)
			{
			_theme = theme;
			this.Font = this.Theme.Normal;
			this.BackColor = Color.Transparent;
			this.ForeColor = this.Theme.IconColor;
			this.SetFontStyle(_fontStyle);
			}

		protected override void InitLayout()
			{
			base.InitLayout();
			this.Theme = ThemeSetter.GlobalTheme;
			}

		}
	}
