using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.OffSite.Objects.OffSite.Enums {
    /// <summary>
    /// Session status through import, validation and sending; each step has a failure value and a
    /// success value.
    /// </summary>
    public enum OffSiteDatabaseSessionStatusEnum {
        [LanguageDisplayName( "Initialized" )]
        Created,
        [LanguageDisplayName( "Import failed" )]
        ImportedWithError,
        [LanguageDisplayName( "Imported" )]
        ImportedSuccesfully,
        [LanguageDisplayName( "Validation failed" )]
        ValidatedWithError,
        [LanguageDisplayName( "Validated" )]
        ValidatedSuccesfully,
        [LanguageDisplayName( "Send failed" )]
        ExportedWithError,
        /// <summary>
        /// The display text calls the export step "send".
        /// </summary>
        [LanguageDisplayName( "Send executed" )]
        ExportedSuccessfully
    }
}
