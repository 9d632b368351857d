/*
 * Holds the shared fields of one tax summary line: a tax category, its percentage, the taxable
 * base, the tax amount and the amount including tax. Each is a plain property over a private field
 * with no calculation.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.CompanyData.Model;

namespace galvotor.CompanyData.Model
{
    public abstract class InvoiceTaxLineBase : CompanyTableBase
    {
        protected InvoiceTaxLineBase() { }


        /// <summary>
        /// Overriding the inherited Code lets this class attach the PrimaryKey attribute to it.
        /// </summary>
        private string _Code;
        [SystemField]
        [LanguageDisplayName("Code")]
        [PrimaryKey]
        [LanguageDescription("Unique identifier for the record.")]
        public override string Code { get => _Code; set => _Code = value; }


        /// <summary>
        /// Named differently from TaxCodeCode on invoice lines but points at the same "TaxCode"
        /// target; it and the object below are set independently.
        /// </summary>
        private string _TaxCategoryCode;
        [SystemField]
        [ForeignKey("TaxCode")]
        [LanguageDisplayName("Tax category")]
        [LanguageDescription("Tax category code")]
        public virtual string TaxCategoryCode { get => _TaxCategoryCode; set => _TaxCategoryCode = value; }
        private TaxCode _TaxCode;
        public TaxCode TaxCode { get => _TaxCode; set => _TaxCode = value; }

        private decimal? _TaxPercent;
        [SystemField]
        [LanguageDisplayName("Tax Percent")]
        [LanguageDescription("The tax rate for the category, expressed as a percentage.")]
        public virtual decimal? TaxPercent { get => _TaxPercent; set => _TaxPercent = value; }

        /// <summary>
        /// Not multiplied here: a base of 200 at 21 percent yields a tax of 42 only if the caller
        /// stores 42 in TaxAmount.
        /// </summary>
        private decimal? _TaxableAmount;
        [LanguageDisplayName("Taxable amount")]
        [SystemField]
        [LanguageDescription("The net amount to which the tax percent (rate) is applied to calculate the tax amount.")]
        public virtual decimal? TaxableAmount { get => _TaxableAmount; set => _TaxableAmount = value; }

        private decimal? _TaxAmount;
        [LanguageDescription("The amount of tax stated explicitly.")]
        [LanguageDisplayName("Tax amount")]
        [SystemField]
        public virtual decimal? TaxAmount { get => _TaxAmount; set => _TaxAmount = value; }

        /// <summary>
        /// Also stored rather than computed; in the example above it holds 242 only when set
        /// consistently.
        /// </summary>
        private decimal? _AmountIncludingTax;
        [SystemField]
        [LanguageDescription("Amount including tax")]
        [LanguageDisplayName("Amount including tax")]
        public virtual decimal? AmountIncludingTax { get => _AmountIncludingTax; set => _AmountIncludingTax = value; }


    }
}
