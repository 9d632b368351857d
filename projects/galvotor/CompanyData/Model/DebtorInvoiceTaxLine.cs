/*
 * Ties a tax line, built on InvoiceTaxLineBase, to its debtor invoice through DebtorInvoiceCode,
 * whose ForeignKey names the DebtorInvoice property. DebtorInvoice.DebtorInvoiceTaxLines is the
 * matching list on the parent side. Unlike its sibling line types, it declares no Code or
 * PrimaryKey of its own.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;

namespace galvotor.CompanyData.Model
{
    [LanguageDescription("Debtor invoice Tax lines")]
    [LanguageDisplayName("Debtor invoice Tax lines")]
    [Entity("ImportDebtorInvoiceTaxLine", IsPersistent = false, DisplayGroup = "General")]
    public class DebtorInvoiceTaxLine : InvoiceTaxLineBase
    {

        public DebtorInvoiceTaxLine()
        {
        }


        private string debtorInvoiceCode;

        [ForeignKey("DebtorInvoice", 0)]
        [SystemField]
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

        /// <summary>
        /// Not updated when DebtorInvoiceCode changes, and changing it does not update
        /// DebtorInvoiceCode.
        /// </summary>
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

    }

}
