/*
 * Represents one allowance or charge at invoice-line level. It mirrors
 * DebtorInvoiceAllowanceCharge but points at a DebtorInvoiceLine instead of an invoice.
 * DebtorInvoiceLineCode carries ForeignKey("DebtorInvoiceLine", 0), naming the back-reference
 * property that DebtorInvoiceLine.DebtorInvoiceLineAllowanceCharges matches through its
 * CollectionForeignKey. Code and TaxCodeCode override AllowanceCharge members with fields of this
 * class, and all members are plain get/set pairs with no checks.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Debtor invoice lines Allowance/Charge
    /// </summary>
    [LanguageDescription("Debtor invoice lines Allowance/Charge")]
    [LanguageDisplayName("Debtor invoice lines Allowance/Charge")]
    [Entity("ImportDebtorInvoiceLineAllowanceCharge", IsPersistent = false, DisplayGroup = "General")]
    public class DebtorInvoiceLineAllowanceCharge : AllowanceCharge
    {

        public DebtorInvoiceLineAllowanceCharge()
        {
        }


        private string code;


        /// <summary>
        ///     Unique identifier for allowance/charge
        /// </summary>
        [LanguageDescription("Unique identifier for allowance/charge")]
        [LanguageDisplayName("Code")]
        [PrimaryKey(0)]
        [SystemField]
        public override string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }


        /// <summary>
        /// Holds only the parent line's code. It is not read from DebtorInvoiceLine.Code, so
        /// setting the object below leaves this value as it was.
        /// </summary>
        private string debtorInvoiceLineCode;


        [ForeignKey("DebtorInvoiceLine", 0)]
        [SystemField]
        public virtual string DebtorInvoiceLineCode
        {
            get
            {
                return debtorInvoiceLineCode;
            }
            set
            {
                debtorInvoiceLineCode = value;
            }
        }

        private DebtorInvoiceLine debtorInvoiceLine;
        public DebtorInvoiceLine DebtorInvoiceLine
        {
            get
            {
                return debtorInvoiceLine;
            }
            set
            {
                debtorInvoiceLine = value;
            }
        }



        /// <summary>
        /// Own field behind the overridden TaxCodeCode. The attributes are listed in a different
        /// order than in the invoice-level class, but the same ones are applied.
        /// </summary>
        private string taxCodeCode;

        /// <summary>
        ///     A tax category applicable to this allowance or charge.
        /// </summary>
        [ForeignKey("TaxCode", 0)]
        [LanguageDisplayName("Taxcode code")]
        [LanguageDescription("A tax category applicable to this allowance or charge.")]
        [SystemField]
        public override string TaxCodeCode
        {
            get
            {
                return taxCodeCode;
            }
            set
            {
                taxCodeCode = value;
            }
        }

    }
}
