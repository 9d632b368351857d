/*
 * Declares a decimal summary slot for the total amount in base currency, shown under the label
 * Total BC.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Total BC")]
    [LanguageDescription("Total amount in base currency")]
    public class ImportInsertRecordTotalAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
