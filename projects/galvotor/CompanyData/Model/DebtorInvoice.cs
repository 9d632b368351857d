/*
 * Models a debtor invoice as a parent record that links to its child rows in two ways. Lists of
 * lines, tax lines and allowance/charge rows are exposed through properties marked
 * CollectionForeignKey("DebtorInvoice"), which matches the DebtorInvoice back-reference property
 * declared on each child type. Separately, three numbered slots each pair a code string, marked
 * ForeignKey, with a single DebtorInvoiceAllowanceCharge object. All accessors just read or write
 * their fields, so nothing keeps a code, its object and the list consistent.
 */
using System.Collections.Generic;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Invoice of a debtor
    /// </summary>
    [LanguageDescription("Invoice of a debtor")]
    [LanguageDisplayName("Debtor invoice items")]
    [Entity("ImportDebtorInvoice", IsPersistent = false, DisplayGroup = "Debtor Invoices")]
    public class DebtorInvoice : DebtorItem
    {

        public DebtorInvoice()
        {
        }


        /// <summary>
        /// Own backing field for Code. For this type it takes the place of the field behind
        /// DebtorItem.Code, because the getter and setter here never call the base.
        /// </summary>
        private string code;


        /// <summary>
        ///     This is a unique identification of the debtor invoice.
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the debtor invoice.")]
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
        /// Starts null, not empty, so callers that enumerate it must handle null. The setter keeps
        /// the caller's list instance as given.
        /// </summary>
        private IList<DebtorInvoiceLine> debtorInvoiceLines;

        /// <summary>
        ///     This is a reference to the lines of this debtor invoice.
        /// </summary>
        [CollectionForeignKey("DebtorInvoice")]
        public IList<DebtorInvoiceLine> DebtorInvoiceLines
        {
            get
            {
                return this.debtorInvoiceLines;
            }
            set
            {
                this.debtorInvoiceLines = value;
            }
        }


        private IList<DebtorInvoiceTaxLine> debtorInvoiceTaxLines;


        /// <summary>
        /// Like the other collections, this name matches the DebtorInvoice property on
        /// DebtorInvoiceTaxLine, which points back to this invoice.
        /// </summary>
        [CollectionForeignKey("DebtorInvoice")]
        public IList<DebtorInvoiceTaxLine> DebtorInvoiceTaxLines
        {
            get
            {
                return debtorInvoiceTaxLines;
            }
            set
            {
                debtorInvoiceTaxLines = value;
            }
        }

        /// <summary>
        /// Slot 1 of 3. The ForeignKey attribute on the code names the
        /// DebtorInvoiceAllowanceCharge1 property, so each code is paired with its object by
        /// property name. Setting one leaves the other unchanged; for example, a code can be set
        /// while the object stays null.
        /// </summary>
        private string debtorInvoiceAllowanceChargeCode1;
        private DebtorInvoiceAllowanceCharge debtorInvoiceAllowanceCharge1;


        [SystemField]
        [ForeignKey("DebtorInvoiceAllowanceCharge1", 0)]
        public string DebtorInvoiceAllowanceChargeCode1
        {
            get
            {
                return debtorInvoiceAllowanceChargeCode1;
            }
            set
            {
                debtorInvoiceAllowanceChargeCode1 = value;
            }
        }


        public DebtorInvoiceAllowanceCharge DebtorInvoiceAllowanceCharge1
        {
            get
            {
                return debtorInvoiceAllowanceCharge1;
            }
            set
            {
                debtorInvoiceAllowanceCharge1 = value;
            }
        }
        /// <summary>
        /// Slot 2 follows the same pattern as slot 1, with its own code and object fields.
        /// </summary>
        private DebtorInvoiceAllowanceCharge debtorInvoiceAllowanceCharge2;

        private string debtorInvoiceAllowanceChargeCode2;

        [SystemField]
        [ForeignKey("DebtorInvoiceAllowanceCharge2", 0)]
        public string DebtorInvoiceAllowanceChargeCode2
        {
            get
            {
                return debtorInvoiceAllowanceChargeCode2;
            }
            set
            {
                debtorInvoiceAllowanceChargeCode2 = value;
            }
        }

        public DebtorInvoiceAllowanceCharge DebtorInvoiceAllowanceCharge2
        {
            get
            {
                return debtorInvoiceAllowanceCharge2;
            }
            set
            {
                debtorInvoiceAllowanceCharge2 = value;
            }
        }
        private DebtorInvoiceAllowanceCharge debtorInvoiceAllowanceCharge3;
        private string debtorInvoiceAllowanceChargeCode3;

        [SystemField]
        [ForeignKey("DebtorInvoiceAllowanceCharge3", 0)]
        public string DebtorInvoiceAllowanceChargeCode3
        {
            get
            {
                return debtorInvoiceAllowanceChargeCode3;
            }
            set
            {
                debtorInvoiceAllowanceChargeCode3 = value;
            }
        }


        public DebtorInvoiceAllowanceCharge DebtorInvoiceAllowanceCharge3
        {
            get
            {
                return debtorInvoiceAllowanceCharge3;
            }
            set
            {
                debtorInvoiceAllowanceCharge3 = value;
            }
        }

        /// <summary>
        /// Holds any number of allowance/charge rows apart from the three single slots. The shown
        /// code does not require a slotted row to also appear in this list.
        /// </summary>
        private IList<DebtorInvoiceAllowanceCharge> debtorInvoiceAllowanceCharges;
        [CollectionForeignKey("DebtorInvoice")]
        public IList<DebtorInvoiceAllowanceCharge> DebtorInvoiceAllowanceCharges
        {
            get
            {
                return debtorInvoiceAllowanceCharges;
            }
            set
            {
                debtorInvoiceAllowanceCharges = value;
            }
        }
    }
}
