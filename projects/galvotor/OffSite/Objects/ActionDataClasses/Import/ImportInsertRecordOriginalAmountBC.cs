using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the original amounts in base currency of the imported records.
    /// </summary>
    [LanguageDisplayName("Original BC")]
    [LanguageDescription("Original amount in base currency")]
    public class ImportInsertRecordOriginalAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
