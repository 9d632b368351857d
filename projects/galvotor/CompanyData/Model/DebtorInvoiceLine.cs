/*
 * Models one line of a debtor invoice on top of InvoiceLineBase. Each reference is held twice: as
 * a code string marked ForeignKey that names a sibling property, and as that object. This covers
 * the owning invoice, a carrier debtor and three numbered line allowance/charge slots. A further
 * list, tagged CollectionForeignKey("DebtorInvoiceLine"), matches the DebtorInvoiceLine
 * back-reference on DebtorInvoiceLineAllowanceCharge. Every accessor touches only its own field,
 * so the code that fills a line keeps codes, objects and the list consistent.
 */
using System.Collections.Generic;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Debtor invoice lines
    /// </summary>
    [LanguageDescription("Debtor invoice lines")]
    [LanguageDisplayName("Debtor invoice lines")]
    [Entity("ImportDebtorInvoiceLine", IsPersistent = false, DisplayGroup = "General")]
    public class DebtorInvoiceLine : InvoiceLineBase
    {

        public DebtorInvoiceLine()
        {
        }


        /// <summary>
        /// Backing field for the overridden Code, the line's primary key. It is independent of
        /// DebtorInvoiceCode and is never derived from it.
        /// </summary>
        private string code;


        /// <summary>
        ///     Code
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


        private string debtorInvoiceCode;


        /// <summary>
        /// The attribute names the DebtorInvoice property below. This value ties the line to an
        /// invoice, while DebtorInvoice.DebtorInvoiceLines is the list on the parent side.
        /// </summary>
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
        /// A second debtor reference, separate from the invoice's own DebtorItem.DebtorCode. A line
        /// may name a carrier debtor that differs from the buyer or leave it null, and nothing here
        /// compares the two.
        /// </summary>
        private string carrierDebtorCode;


        /// <summary>
        ///     Carrier debtor code
        /// </summary>
        [LanguageDisplayName("Carrier debtor code")]
        [LanguageDescription("Carrier debtor code")]
        [SystemField]
        [ForeignKey("CarrierDebtor", 0)]
        public virtual string CarrierDebtorCode
        {
            get
            {
                return carrierDebtorCode;
            }
            set
            {
                carrierDebtorCode = value;
            }
        }


        private Debtor carrierDebtor;


        /// <summary>
        /// Non-virtual, as are the other object references in this class, while the code properties
        /// are virtual.
        /// </summary>
        public Debtor CarrierDebtor
        {
            get
            {
                return carrierDebtor;
            }
            set
            {
                carrierDebtor = value;
            }
        }


        /// <summary>
        /// Slots 1 to 3 repeat one pattern: a virtual code property whose ForeignKey names
        /// DebtorInvoiceLineAllowanceChargeN, followed by the non-virtual object property. For
        /// example, setting DebtorInvoiceLineAllowanceChargeCode1 to a code leaves
        /// DebtorInvoiceLineAllowanceCharge1 null until it is assigned separately.
        /// </summary>
        private string debtorInvoiceLineAllowanceChargeCode1;


        [ForeignKey("DebtorInvoiceLineAllowanceCharge1", 0)]
        [SystemField]
        public virtual string DebtorInvoiceLineAllowanceChargeCode1
        {
            get
            {
                return debtorInvoiceLineAllowanceChargeCode1;
            }
            set
            {
                debtorInvoiceLineAllowanceChargeCode1 = value;
            }
        }


        private DebtorInvoiceLineAllowanceCharge debtorInvoiceLineAllowanceCharge1;


        public DebtorInvoiceLineAllowanceCharge DebtorInvoiceLineAllowanceCharge1
        {
            get
            {
                return debtorInvoiceLineAllowanceCharge1;
            }
            set
            {
                debtorInvoiceLineAllowanceCharge1 = value;
            }
        }


        private string debtorInvoiceLineAllowanceChargeCode2;


        [SystemField]
        [ForeignKey("DebtorInvoiceLineAllowanceCharge2", 0)]
        public virtual string DebtorInvoiceLineAllowanceChargeCode2
        {
            get
            {
                return debtorInvoiceLineAllowanceChargeCode2;
            }
            set
            {
                debtorInvoiceLineAllowanceChargeCode2 = value;
            }
        }


        private DebtorInvoiceLineAllowanceCharge debtorInvoiceLineAllowanceCharge2;


        public DebtorInvoiceLineAllowanceCharge DebtorInvoiceLineAllowanceCharge2
        {
            get
            {
                return debtorInvoiceLineAllowanceCharge2;
            }
            set
            {
                debtorInvoiceLineAllowanceCharge2 = value;
            }
        }


        private string debtorInvoiceLineAllowanceChargeCode3;


        [SystemField]
        [ForeignKey("DebtorInvoiceLineAllowanceCharge3", 0)]
        public virtual string DebtorInvoiceLineAllowanceChargeCode3
        {
            get
            {
                return debtorInvoiceLineAllowanceChargeCode3;
            }
            set
            {
                debtorInvoiceLineAllowanceChargeCode3 = value;
            }
        }

        private DebtorInvoiceLineAllowanceCharge debtorInvoiceLineAllowanceCharge3;
        public DebtorInvoiceLineAllowanceCharge DebtorInvoiceLineAllowanceCharge3
        {
            get
            {
                return debtorInvoiceLineAllowanceCharge3;
            }
            set
            {
                debtorInvoiceLineAllowanceCharge3 = value;
            }
        }

        /// <summary>
        /// Starts null and is separate from the three slots. The setter keeps the caller's list
        /// instance as given.
        /// </summary>
        private IList<DebtorInvoiceLineAllowanceCharge> debtorInvoiceLineAllowanceCharges;

        [CollectionForeignKey("DebtorInvoiceLine")]
        public IList<DebtorInvoiceLineAllowanceCharge> DebtorInvoiceLineAllowanceCharges
        {
            get
            {
                return debtorInvoiceLineAllowanceCharges;
            }
            set
            {
                debtorInvoiceLineAllowanceCharges = value;
            }
        }
}
}
