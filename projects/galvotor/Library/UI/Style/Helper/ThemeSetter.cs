using galvotor.Library.UI.Style.Theme;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.Helper
{
    /// <summary>
    /// Pushes one theme to every IThemeable control under a window.
    /// </summary>
    public static class ThemeSetter
    {
        private static ITheme globalTheme;

        public static ITheme GlobalTheme
        {
            get
            {
                // With nothing set, or after null is set, the theme reads as a new DefaultTheme.
                if (globalTheme == null)
                {
                    globalTheme = new DefaultTheme();
                }
                return globalTheme;
            }
            set { globalTheme = value; }
        }

        private static Control TopLevelControl;

        public static void SetMainTheme(Control control, ITheme theme)
        {
            GlobalTheme = theme;


            // A control not yet in a form falls back to the window remembered from an earlier
            // call.
            if (control.TopLevelControl != null)
            {
                TopLevelControl = control.TopLevelControl;
            }
            if (TopLevelControl != null)
            {
                ChangeTheme(TopLevelControl);
            }

            // The detached control's own topmost parent is themed as well so its children follow.
            if (control.TopLevelControl == null && (TopLevelControl != control))
            {
                ChangeTheme(control.GetTopMostParent());
            }
        }

        private static void ChangeTheme(Control TopLevelControl)
        {
            foreach (Control item in TopLevelControl.GetSubControls().Where(c=>c is IThemeable).ToList())
            {
                var themeable = (IThemeable)item;
                themeable.Theme = GlobalTheme;
            }
        }
        /// <summary>
        /// Convert the white pixels of the image to the icon color of the theme, the image passed as an argument will be replaced with the result of this method (so there is no need to take the result and assign it to another variable, just pass it to the method and it will automaticly change for you).
        /// </summary>
        public static Image ConvertImageColors(Image image, ITheme theme)
        {
            // The image must be a Bitmap, or the cast throws.
            ConvertImageColors((Bitmap)image, Color.White, theme.IconColor);
            return image;
        }
        /// <summary>
        /// Convert the white pixels of the image to any color, the image passed as an argument will be replaced with the result of this method (so there is no need to take the result and assign it to another variable, just pass it to the method and it will automaticly change for you).
        /// </summary>
        public static Image ConvertImageColors(Image image, Color color)
        {
            ConvertImageColors((Bitmap)image,Color.White,color);
            return image;
        }
        /// <summary>
        /// Convert the image color to any color needed (source color to destination color), the image passed as an argument will be replaced with the result of this method (so there is no need to take the result and assign it to another variable, just pass it to the method and it will automaticly change for you).
        /// </summary>
        public static Image ConvertImageColors (Image image, Color source,Color destination)
        {
            ConvertImageColors((Bitmap)image, source, destination);
            return image;
        }

        private static void ConvertImageColors(Bitmap image, Color source, Color destination)
        {
            if (image == null)
                return;

            for (int i = 0; i < image.Width; i++)
            {
                for (int j = 0; j < image.Height; j++)
                {
                    Color pixel = image.GetPixel(i, j);
                    // Compares only RGB and keeps each pixel's alpha, so anti-aliased white edges
                    // are recoloured with their transparency intact.
                    if (pixel == Color.FromArgb(pixel.A, source.R, source.G, source.B))
                    {
                        Color newColor = Color.FromArgb(pixel.A, destination.R, destination.G, destination.B);
                        (image).SetPixel(i, j, newColor);
                    }
                }
            }
        }
    }
}
