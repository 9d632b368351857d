/*
 * Defines the shared shape of a debtor's open or closed item on top of AccountItemBase;
 * DebtorInvoice and DebtorClosedItem derive from it. It links to two debtors, an originator and a
 * buyer, each as a foreign-key code plus the referenced Debtor object. It also stores direct-debit
 * details and a dunning level as plain values. Every accessor only reads or writes its own field,
 * with no validation, defaults or syncing between a code and its object.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;
using galvotor.Library.Orm;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Open and or closed item of a debtor
    /// </summary>
    [LanguageDescription("Open and or closed item of a debtor")]
    [LanguageDisplayName("Debtor items")]
    [Entity("ImportDebtorItem", IsPersistent = false, DisplayGroup = "Debtors")]
    public class DebtorItem : AccountItemBase
    {

        public DebtorItem()
        {
        }


        /// <summary>
        /// Both shown subclasses override Code again with their own field, so for their instances
        /// this field is not reached through the Code property. It is used only by plain DebtorItem
        /// objects.
        /// </summary>
        private string code;


        /// <summary>
        ///     This is a unique identification of the debtor item.
        /// </summary>
        [LanguageDescription("This is a unique identification of the debtor item.")]
        [SystemField]
        [LanguageDisplayName("Code")]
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
        /// ForeignKey("Originator") here passes no index argument, unlike most keys in the sibling
        /// models. It names the Originator property below.
        /// </summary>
        private string debtorCodeOriginator;


        /// <summary>
        ///     This is a unique identification of the debtor (Originator).
        /// </summary>
        [LanguageDescription("This is a unique identification of the debtor (Originator).")]
        [SystemField]
        [ForeignKey("Originator")]
        [LanguageDisplayName("DebtorCodeOriginator")]
        public virtual string DebtorCodeOriginator
        {
            get
            {
                return debtorCodeOriginator;
            }
            set
            {
                debtorCodeOriginator = value;
            }
        }

        private Debtor originator;

        /// <summary>
        ///     This is a unique identification of the debtor (Originator).
        /// </summary>
        public Debtor Originator
        {
            get
            {
                return originator;
            }
            set
            {
                originator = value;
            }
        }


        /// <summary>
        /// The property is named DebtorCode but its LanguageDisplayName is DebtorCodeBuyer, so
        /// searching the code by that label will not find this member; ForeignKey("Debtor") links
        /// it to the property below.
        /// </summary>
        private string debtorCode;


        /// <summary>
        ///     This is a unique identification of the debtor (Buyer).
        /// </summary>
        [LanguageDescription("This is a unique identification of the debtor (Buyer).")]
        [LanguageDisplayName("DebtorCodeBuyer")]
        [SystemField]
        [ForeignKey("Debtor")]
        public virtual string DebtorCode
        {
            get
            {
                return debtorCode;
            }
            set
            {
                debtorCode = value;
            }
        }

        /// <summary>
        /// Buyer and originator can be different Debtor objects or the same one, since nothing here
        /// compares them.
        /// </summary>
        private Debtor debtor;

        /// <summary>
        ///     This is a unique identification of the debtor (Buyer).
        /// </summary>
        public Debtor Debtor
        {
            get
            {
                return debtor;
            }
            set
            {
                debtor = value;
            }
        }



        private string directDebitCustomerName;


        [SystemField]
        [LanguageDescription("")]
        [LanguageDisplayName("")]
        public virtual string DirectDebitCustomerName
        {
            get
            {
                return directDebitCustomerName;
            }
            set
            {
                directDebitCustomerName = value;
            }
        }


        /// <summary>
        /// The direct-debit strings are stored as given, and this class applies no format check to
        /// IBAN or BIC values.
        /// </summary>
        private string directDebitCustomerIBAN;

        [SystemField]
        public virtual string DirectDebitCustomerIBAN
        {
            get
            {
                return directDebitCustomerIBAN;
            }
            set
            {
                directDebitCustomerIBAN = value;
            }
        }

        private string directDebitCustomerBIC;

        [SystemField]
        public virtual string DirectDebitCustomerBIC
        {
            get
            {
                return directDebitCustomerBIC;
            }
            set
            {
                directDebitCustomerBIC = value;
            }
        }

        private string directDebitMandateReference;

        [SystemField]
        public virtual string DirectDebitMandateReference
        {
            get
            {
                return directDebitMandateReference;
            }
            set
            {
                directDebitMandateReference = value;
            }
        }


        /// <summary>
        /// Nullable dates, where null means the value is not set. The two dates are not checked
        /// against each other; for example, a collect date earlier than the mandate date is
        /// accepted.
        /// </summary>
        private DateTime? directDebitMandateDate;

        [SystemField]
        public virtual DateTime? DirectDebitMandateDate
        {
            get
            {
                return directDebitMandateDate;
            }
            set
            {
                directDebitMandateDate = value;
            }
        }

        private DateTime? directDebitCollectDate;

        [SystemField]
        public virtual DateTime? DirectDebitCollectDate
        {
            get
            {
                return directDebitCollectDate;
            }
            set
            {
                directDebitCollectDate = value;
            }
        }
        /// <summary>
        /// A string rather than a number, so whatever reads it has to handle any ordering of
        /// levels.
        /// </summary>
        private string dunningLevel;

        [LanguageDescription("Dunning levels determine which dunning text is selected for the dunning notice.")]
        [LanguageDisplayName("DunningLevel")]
        [SystemField]
        public virtual string DunningLevel
        {
            get
            {
                return dunningLevel;
            }
            set
            {
                dunningLevel = value;
            }
        }

    }
}
