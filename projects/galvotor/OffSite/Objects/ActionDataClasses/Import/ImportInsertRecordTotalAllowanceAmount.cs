using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the allowance amounts of the imported records.
    /// </summary>
    [LanguageDisplayName("Allowance")]
    [LanguageDescription("Total allowance amount")]
    public class ImportInsertRecordTotalAllowanceAmount : ActionDataHolder<ActionDataSummary<decimal>> { }
}
