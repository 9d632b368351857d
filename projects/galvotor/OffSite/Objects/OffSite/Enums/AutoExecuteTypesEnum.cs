using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.OffSite.Objects.OffSite.Enums {
    /// <summary>
    /// Flags, so values must stay powers of two; Import and Export together is 5.
    /// </summary>
    [Flags]
    public enum AutoExecuteTypesEnum {
        [LanguageDisplayName("Import")] Import = 1,
        [LanguageDisplayName("Validate")] Validate = 2,
        [LanguageDisplayName("Export")] Export = 4,
        // The names the plugin manager uses for the stages to run.
        [LanguageDisplayName("Import")] ExecuteImport = Import,
        [LanguageDisplayName("Validate")] ExecuteValidate = Validate,
        [LanguageDisplayName("Export")] ExecuteExport = Export
    }
}
