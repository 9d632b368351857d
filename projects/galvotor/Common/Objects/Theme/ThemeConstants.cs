using System;

namespace galvotor.Common.Objects.Theme
{
    public static class ThemeConstants
    {
        /// <summary>
        /// Id of the portal's default theme, the one the program shows before a contract's own theme
        /// applies.
        /// </summary>
        public static readonly Guid DefaultGalvotorThemeId = new Guid("70000000-0000-4000-8000-000000000001");
    }
}
