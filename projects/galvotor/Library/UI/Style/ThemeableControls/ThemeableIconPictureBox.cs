/*
 * Picture box that recolors its image to the theme. Image keeps the original, and on every image
 * or theme change a clone is made in which pure white pixels take TargetColor, the theme's
 * IconColor by default; that clone is what the base control shows. The getter returns the
 * original, so recoloring always starts from the unchanged white image.
 */
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Extensions;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableIconPictureBox : PictureBox, IThemeable
	{
		private ITheme _theme;

		private Image _originalPicture;

		public ThemeableIconPictureBox()
			{
			}

		protected virtual Color TargetColor => Theme.IconColor;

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

		protected virtual void SetTheme(ITheme theme)
			{
			this._theme = theme;
			this.SetPicture();
			}


		public virtual new Image Image
			{
			get
				{
				return this._originalPicture;
				}
			set
				{
				this._originalPicture = value;
				SetPicture();
				}
			}

		private void SetPicture()
			{
			Image picToSet = null;
			if (this._originalPicture != null)
				{
				picToSet = (Image)this._originalPicture.Clone();
				ReplaceColor((Bitmap)picToSet);
				}
			base.Image = picToSet;
			}

		protected override void InitLayout()
			{
			base.InitLayout();
			this.Theme = ThemeSetter.GlobalTheme;
			}

		protected virtual void ReplaceColor(Bitmap bitmap)
			{
			if (bitmap == null)
				return;

			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					{
					Color pixelColor = bitmap.GetPixel(x, y);
					// Have to compare the whole color infos because comparing color equality 
					// works for some mysterious reason (e.g. color.opacity != white.opacity)
					if (pixelColor == Color.FromArgb(pixelColor.A, 255, 255, 255))
						{
						// Alpha is kept, so soft edges stay soft: a pixel (128, 255, 255, 255)
						// becomes alpha 128 with TargetColor's red, green and blue. Pixels that
						// are not pure white are left as they are.
						Color newColor = Color.FromArgb(pixelColor.A, TargetColor.R,
							TargetColor.G, TargetColor.B);
						bitmap.SetPixel(x, y, newColor);
						}
					}
			}
		}
	}
