using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Number of imported records.
    /// </summary>
    [LanguageDisplayName("Count")]
    [LanguageDescription("Number of imported records")]
    public class ImportInsertRecordCount : ActionDataHolder<ActionDataSummary<long>> { }
}
