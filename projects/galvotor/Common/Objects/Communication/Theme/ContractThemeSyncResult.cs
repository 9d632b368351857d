using System.Collections.Generic;
using galvotor.OffSite.Objects.OffSite;

namespace galvotor.Common.Objects.Communication.Theme
{
    /// <summary>
    /// The themes of a contract and the metadata of their files that changed on the portal since a
    /// time stamp, as the contract database keeps them.
    /// </summary>
    public class ContractThemeSyncResult
    {
        public List<OffSiteTheme> Themes { get; set; } = new List<OffSiteTheme>();

        public List<OffSiteThemeFile> FileMetas { get; set; } = new List<OffSiteThemeFile>();
    }
}
