/*
 * Label with a transparent background whose theme comes from ThemeSetter.GlobalTheme, both on the
 * first read of Theme and on layout, before base.InitLayout runs. Each theme change reapplies the
 * current FontStyle, which is Normal by default, through SetFontStyle.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Extensions;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableLabel : Label, IThemeable
	{
		private ITheme _theme;
		private FontStyleEnum _fontStyleEnum;

		public ThemeableLabel()
			{
			this.FontStyle = FontStyleEnum.Normal;
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ITheme Theme
			{
			get
				{
				if (this._theme == null)
					{
					this._theme = ThemeSetter.GlobalTheme;
					}
				return this._theme;
				}
			set
				{
				this.SetTheme(value);
				}
			}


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

		/// <summary>
		/// Private, unlike the virtual SetTheme of the checkbox and the picture box, so subclasses
		/// cannot change what a theme applies here.
		/// </summary>
		private void SetTheme(ITheme theme)
			{
			this._theme = theme;
			this.BackColor = Color.Transparent;
			this.SetFontStyle(this.FontStyle);
			}

		protected override void InitLayout()
			{
			this.Theme = ThemeSetter.GlobalTheme;
			base.InitLayout();
			}

		#region Component Designer generated code

		private void InitializeComponent()
			{
			this.SuspendLayout();
			// 
			// ThemeableLabel
			// 
			this.UseMnemonic = false;
			this.ResumeLayout(false);

			}

		#endregion
		}
	}
