namespace galvotor.OffSite.Objects.OffSite.Enums
{
    using galvotor.Library.Language.Objects.Attributes;

    /// <summary>
    /// Each member is shown by its language display name; the member name alone is not the
    /// user-facing text.
    /// </summary>
    public enum OffSiteSessionActionClassificationEnum
    {
        [LanguageDisplayName("Import")]
        Import,
        [LanguageDisplayName("Validate")]
        Validate,
        [LanguageDisplayName("Export")]
        Export,
        [LanguageDisplayName("Post import")]
        PostImport,
        [LanguageDisplayName("Enrichment")]
        Enrichment,
        [LanguageDisplayName("Fixed post import")]
        FixedPostImport    
    }
}
