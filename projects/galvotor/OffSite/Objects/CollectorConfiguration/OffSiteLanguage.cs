namespace galvotor.OffSite.Objects.CollectorConfiguration
{
    /// <summary>
    /// Default texts of the collector settings.
    /// </summary>
    internal static class OffSiteLanguage
    {
        /// <summary>
        /// Default name of the settings, the same text as the settings' display name.
        /// </summary>
        internal static string Name
        {
            get { return "Collector"; }
        }
    }
}
