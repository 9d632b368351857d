using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    /// <summary>
    /// Sum of the open amounts in foreign currency of the imported records.
    /// </summary>
    [LanguageDisplayName("Open FC")]
    [LanguageDescription("Open amount in foreign currency")]
    public class ImportInsertRecordOpenAmountFC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
