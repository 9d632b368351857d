using System.Collections.Generic;
using System.Drawing;

namespace galvotor.Common.Objects.Profile
{
    /// <summary>
    /// Icons of a profile validation result.
    /// </summary>
    public enum IconTypeEnum
    {
        Warning,
        Ok,
    }

    public static class IconTypeEnumExtensions
    {
        private static readonly Dictionary<IconTypeEnum, Image> _images = new Dictionary<IconTypeEnum, Image>();

        /// <summary>
        /// Always returns the same image instance for a value, so results can compare icons by
        /// reference.
        /// </summary>
        public static Image GetImage(this IconTypeEnum iconType)
        {
            lock (_images)
            {
                Image image;
                if (!_images.TryGetValue(iconType, out image))
                {
                    image = (iconType == IconTypeEnum.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
                    _images.Add(iconType, image);
                }
                return image;
            }
        }
    }
}
