/*
 * Declares a decimal summary slot holding the VAT amount, shown to users under the label Vat.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Vat")]
    [LanguageDescription("Vat amount")]
    public class ImportInsertRecordVATAmount : ActionDataHolder<ActionDataSummary<decimal>> { }
}
