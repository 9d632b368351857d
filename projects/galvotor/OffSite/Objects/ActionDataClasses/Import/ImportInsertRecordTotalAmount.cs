/*
 * Declares the action-data slot that carries a decimal total amount summary, labelled Total for
 * display.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.OffSite.Objects.ActionData.BaseClasses;

namespace galvotor.OffSite.Objects.ActionDataClasses.Import {
    [LanguageDisplayName("Total")]
    [LanguageDescription("Total amount")]
    public class ImportInsertRecordTotalAmount : ActionDataHolder<ActionDataSummary<decimal>> { }
}
