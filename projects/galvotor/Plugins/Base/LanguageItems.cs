/*
 * Declares the plugin base's interface texts as string properties of a LanguageItemsBase subclass,
 * with the English default wording held in each property's attribute. Most entries are short group
 * titles. A few label single settings. The last ones are message formats with numbered
 * placeholders that report on imported records.
 */
using galvotor.Library.Language;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;

namespace galvotor.Plugins.Base
{
    /// <summary>
    /// Keys for interface text; each attribute carries the default English wording for the
    /// property.
    /// </summary>
    public class LanguageItems : LanguageItemsBase
    {
        [LanguageItem("General")]
        public string DisplayNameGeneralGroup { get; set; }

        [LanguageItem("Filters")]
        public string DisplayNameFiltersGroup { get; set; }

        [LanguageItem("Queries")]
        public string DisplayNameQueriesGroup { get; set; }

        [LanguageItem("Options")]
        public string DisplayNameOptionsGroup { get; set; }

        [LanguageItem("Connection")]
        public string DisplayNameConnectionGroup { get; set; }

        [LanguageItem("Account")]
        public string DisplayNameAccountGroup { get; set; }

        [LanguageItem("Import filters")]
        public string DisplayNameImportFiltersGroup { get; set; }

        [LanguageItem("Export filters")]
        public string DisplayNameExportFiltersGroup { get; set; }

        [LanguageItem("Debtors")]
        public string DisplayNameDebtorsGroup { get; set; }

        [LanguageItem("Debtor open items")]
        public string DisplayNameDebtorOpenItemsGroup { get; set; }

        [LanguageDisplayName("Debtor invoice items")]
        public string DisplayNameDebtorInvoicesGroup { get; set; }

        [LanguageItem("Creditors")]
        public string DisplayNameCreditorsGroup { get; set; }

        [LanguageDisplayName("Debtor master data and open items")]
        public string DisplayNameDebtorsAndOpenItemsGroup { get; set; }

        [LanguageItem("Debtor selection")]
        public string DisplayNameDebtorSelectionGroup { get; set; }

        [LanguageItem("Creditor selection")]
        public string DisplayNameCreditorSelectionGroup { get; set; }

        [LanguageItem("Address selection")]
        public string DisplayNameAddressSelectionGroup { get; set; }

        [LanguageItem("Country selection")]
        public string DisplayNameCountrySelectionGroup { get; set; }

        [LanguageItem("Currency selection")]
        public string DisplayNameCurrencySelectionGroup { get; set; }

        [LanguageItem("Parameters")]
        public string DisplayNameParametersGroup { get; set; }

        /// <summary>
        /// The three texts from here label individual settings such as name, plugin code and
        /// enabled state, rather than naming a group.
        /// </summary>
        [LanguageItem("Name")]
        public string GeneralGroupConfigItemName { get; set; }

        [LanguageItem("Plugin code")]
        public string GeneralGroupConfigItemPluginCode { get; set; }

        [LanguageItem("Is enabled")]
        public string GeneralGroupConfigItemIsEnabled { get; set; }

        [LanguageItem("Field selection")]
        public string DisplayNameFieldSelectionGroup { get; set; }

        [LanguageItem("Debug options")]
        public string DisplayNameDebugOptionsGroup { get; set; }

        [LanguageItem("Custom options")]
        public string DisplayNameCustomOptionsGroup { get; set; }

        [LanguageItem("Export selection")]
        public string DisplayNameExportSelectionGroup { get; set; }

        [LanguageItem("Import selection")]
        public string DisplayNameImportSelectionGroup { get; set; }

        /// <summary>
        /// Format placeholders: {0} record count, {1} property name, {2} sample record codes.
        /// </summary>
        [LanguageItem("{0} records have a property '{1}' with an unexpected null value (e.g. records with code {2})")]
        public string PostImportActionUnexpectedNullValueInProperty { get; set; }

        /// <summary>
        /// Format placeholders: {0} records read, {1} records matched.
        /// </summary>
        [LanguageItem("{0} records read, {1} matched. ")]
        public string PostImportActionMatchingProcessMessage { get; set; }

        /// <summary>
        /// Format placeholders: {0} open amount, {1} original amount, {2} VAT amount (foreign currency).
        /// </summary>
        [LanguageItem("Sums (FC): open amount {0}, original amount {1}, VAT amount {2}.")]
        public string PostImportActionMatchingSumWriteInfoMessage { get; set; }

        [LanguageItem("Test options")]
        public string DisplayNameTestOptionsGroup { get; set; }
    }
}
