using System;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.UI.Style.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The localized display name of an enum value (its LanguageDisplayName text).
        /// </summary>
        public static ILocalizedString GetDisplayName(this Enum value)
        {
            return LanguageManager.GetDisplayName(value);
        }
    }
}
