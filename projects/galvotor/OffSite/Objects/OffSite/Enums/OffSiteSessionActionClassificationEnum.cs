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
        FixedPostImport,

        // The names the service layer uses: the import stage runs the import actions, then the
        // post-import actions (Cancel), then the fixed post-import actions (ForceFailed); the fixed
        // post-import actions are the ones every session gets (AutoExecuteAction).
        [LanguageDisplayName("Import")]
        ImportAction = Import,
        [LanguageDisplayName("Post import")]
        Cancel = PostImport,
        [LanguageDisplayName("Fixed post import")]
        ForceFailed = FixedPostImport,
        [LanguageDisplayName("Fixed post import")]
        AutoExecuteAction = FixedPostImport
    }
}
