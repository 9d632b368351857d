/*
 * Declares a decimal summary slot for the total of the charge amounts, displayed as Total charge
 * amount with its description.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Total charge amount")]
    [LanguageDescription("This is the total amount of the charges.")]
    public class ImportInsertRecordTotalChargeAmount : ActionDataHolder<ActionDataSummary<decimal>> { }
}
