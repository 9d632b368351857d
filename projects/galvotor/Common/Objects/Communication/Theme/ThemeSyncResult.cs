using System.Collections.Generic;
using galvotor.Common.Objects.Account;

namespace galvotor.Common.Objects.Communication.Theme
{
    /// <summary>
    /// Themes and the metadata of their files that changed on the portal since a time stamp.
    /// </summary>
    public class ThemeSyncResult
    {
        public List<OfflineTheme> Themes { get; set; } = new List<OfflineTheme>();

        public List<OfflineThemeFile> FileMetas { get; set; } = new List<OfflineThemeFile>();
    }
}
