using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the credit amounts in base currency of the imported records.
    /// </summary>
    [LanguageDisplayName("Credit BC")]
    [LanguageDescription("Credit amount in base currency")]
    public class ImportInsertRecordCreditAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
