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
        ExportedSuccessfully,

        // The names the service layer uses. A new session is in Work; each stage ends in its Ok_
        // or Error_ value. The stage names say what may run next: ImportOnly and ExportOnly allow
        // only an import, Import an import or a validation, Validate a validation, Export a
        // validation or a send, Aborted and Finished only a send. Values above 4 are the states
        // after validation.
        [LanguageDisplayName( "Initialized" )]
        Work = Created,
        [LanguageDisplayName( "Initialized" )]
        ImportOnly = Created,
        [LanguageDisplayName( "Import failed" )]
        Error_ImportError = ImportedWithError,
        [LanguageDisplayName( "Import failed" )]
        ExportOnly = ImportedWithError,
        [LanguageDisplayName( "Imported" )]
        Ok_BeingValidated = ImportedSuccesfully,
        [LanguageDisplayName( "Imported" )]
        Import = ImportedSuccesfully,
        [LanguageDisplayName( "Validation failed" )]
        Error_ResultNotExported = ValidatedWithError,
        [LanguageDisplayName( "Validation failed" )]
        Validate = ValidatedWithError,
        [LanguageDisplayName( "Validated" )]
        Ok_ResultExported = ValidatedSuccesfully,
        [LanguageDisplayName( "Validated" )]
        Export = ValidatedSuccesfully,
        [LanguageDisplayName( "Send failed" )]
        Error_ResultNotImported = ExportedWithError,
        [LanguageDisplayName( "Send failed" )]
        Aborted = ExportedWithError,
        [LanguageDisplayName( "Send executed" )]
        Ok_ResultImported = ExportedSuccessfully,
        [LanguageDisplayName( "Send executed" )]
        Finished = ExportedSuccessfully
    }
}
