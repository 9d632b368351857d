/*
 * Declares a decimal summary slot for the VAT amount in base currency, labelled Vat BC for
 * display.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Vat BC")]
    [LanguageDescription("Vat amount in base currency")]
    public class ImportInsertRecordVATAmountBC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
