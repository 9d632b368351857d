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
