using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the debit amounts in base currency of the imported records.
    /// </summary>
    [LanguageDisplayName("Debit BC")]
    [LanguageDescription("Debit amount in base currency")]
    public class ImportInsertRecordDebitAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
