/*
 * Declares a decimal summary slot for the VAT amount in foreign currency, labelled Vat FC for
 * display.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Vat FC")]
    [LanguageDescription("Vat amount in foreign currency")]
    public class ImportInsertRecordVATAmountFC : ActionDataHolder<ActionDataSummary<decimal>> { }
}
