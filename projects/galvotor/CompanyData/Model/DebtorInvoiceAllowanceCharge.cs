/*
 * Describes one allowance or charge attached to a debtor invoice, building on AllowanceCharge.
 * Code and TaxCodeCode are overridden with fields of this class, and the class adds the link back
 * to the invoice. DebtorInvoiceCode is the foreign key whose attribute names the DebtorInvoice
 * property, which is what DebtorInvoice.DebtorInvoiceAllowanceCharges matches through
 * CollectionForeignKey. The code string and the object are stored separately and never synced.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Debtor invoice Allowance/Charge
    /// </summary>
    [LanguageDescription("Debtor invoice Allowance/Charge")]
    [LanguageDisplayName("Debtor invoice Allowance/Charge")]
    [Entity("ImportDebtorInvoiceAllowanceCharge", IsPersistent = false, DisplayGroup = "General")]
    public class DebtorInvoiceAllowanceCharge : AllowanceCharge
    {

        public DebtorInvoiceAllowanceCharge()
        {
        }


        private string code;


        /// <summary>
        ///     Unique identifier for allowance/charge
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("Code")]
        [SystemField]
        [PrimaryKey(0)]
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
        /// Virtual, unlike the DebtorInvoice object property below. It holds only the parent's code
        /// and is not read from DebtorInvoice.Code.
        /// </summary>
        private string debtorInvoiceCode;


        [SystemField]
        [ForeignKey("DebtorInvoice", 0)]
        public virtual string DebtorInvoiceCode
        {
            get
            {
                return debtorInvoiceCode;
            }
            set
            {
                debtorInvoiceCode = value;
            }
        }


        private DebtorInvoice debtorInvoice;


        public DebtorInvoice DebtorInvoice
        {
            get
            {
                return debtorInvoice;
            }
            set
            {
                debtorInvoice = value;
            }
        }



        /// <summary>
        /// TaxCodeCode is overridden to carry this type's own field and ForeignKey("TaxCode", 0).
        /// No TaxCode property is declared in this class itself.
        /// </summary>
        private string taxCodeCode;


        /// <summary>
        ///     A tax category applicable to this allowance or charge.
        /// </summary>
        [LanguageDisplayName("Taxcode code")]
        [LanguageDescription("A tax category applicable to this allowance or charge.")]
        [SystemField]
        [ForeignKey("TaxCode", 0)]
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
