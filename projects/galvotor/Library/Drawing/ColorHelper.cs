using System;
using System.Drawing;

namespace galvotor.Library.Drawing
{
    public static class ColorHelper
    {
        /// <summary>
        /// Of the given text colours, the one that contrasts most with the back colour (contrast
        /// ratio of the relative luminances); the first one wins a tie. Example: on dark red,
        /// white is chosen over black.
        /// </summary>
        public static Color GetHighestContrastTextColor(Color backColor, params Color[] textColors)
        {
            Color best = textColors[0];
            double bestContrast = -1;
            foreach (Color textColor in textColors)
            {
                double contrast = Contrast(backColor, textColor);
                if (contrast > bestContrast)
                {
                    best = textColor;
                    bestContrast = contrast;
                }
            }

            return best;
        }

        private static double Contrast(Color a, Color b)
        {
            double la = Luminance(a), lb = Luminance(b);
            return (Math.Max(la, lb) + 0.05) / (Math.Min(la, lb) + 0.05);
        }

        private static double Luminance(Color color)
        {
            return 0.2126 * Channel(color.R) + 0.7152 * Channel(color.G) + 0.0722 * Channel(color.B);
        }

        private static double Channel(byte value)
        {
            double c = value / 255.0;
            return c <= 0.03928 ? c / 12.92 : Math.Pow((c + 0.055) / 1.055, 2.4);
        }
    }
}
