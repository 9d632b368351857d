using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the open amounts in base currency of the imported records.
    /// </summary>
    [LanguageDisplayName("Open BC")]
    [LanguageDescription("Open amount in base currency")]
    public class ImportInsertRecordOpenAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
