/*
 * Carries one debtor transaction as an import record: identifiers, dates, base and foreign
 * currency amounts, journal and offset ledger references, three discount tiers and a dunning
 * level. The Entity attribute registers it as ImportDebtorTransaction in the Debtors group with
 * persistence switched off, and each property's language attributes give its display name and
 * description. References come in pairs, where a string code marked with ForeignKey names a
 * sibling object property, and the class never synchronises the two halves of a pair. No member
 * validates or derives anything, so every value, null included, is stored and returned exactly as
 * set.
 */
namespace galvotor.CompanyData.Model
{
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Orm.TypeInfo;
    using System;

    [Entity("ImportDebtorTransaction", DisplayGroup = "Debtors", IsPersistent=false)]
    [LanguageDisplayName("Debtor transactions")]
    [LanguageDescription("Transaction of a debtor")]
    public class DebtorTransaction : CompanyTableBase
    {
        private string fieldCode;
        private string fieldDebtorCode;
        /// <summary>
        /// Object half of the DebtorCode pair. Assigning one never changes the other, so code that
        /// reads both must cope with a code whose object is null or refers to a different debtor.
        /// </summary>
        private Debtor fieldDebtor;
        private string fieldEntryNumber;
        /// <summary>
        /// Dates and amounts are nullable, so an absent value stays null rather than becoming a
        /// default such as zero or DateTime.MinValue.
        /// </summary>
        private DateTime? fieldEntryDate;
        private DateTime? fieldDueDate;
        /// <summary>
        /// BC fields hold base currency figures and FC fields hold foreign currency figures,
        /// matched by BCCurrencyCode and FCCurrencyCode. No member converts between them or checks
        /// that a pair agrees.
        /// </summary>
        private decimal? fieldAmountBC;
        private decimal? fieldAmountFC;
        private decimal? fieldVatAmountBC;
        private decimal? fieldVatAmountFC;
        private decimal? fieldDeductionsAmountBC;
        private decimal? fieldDeductionsAmountFC;
        private string fieldFCCurrencyCode;
        private Currency fieldFCCurrency;
        private string fieldBCCurrencyCode;
        private Currency fieldBCCurrency;
        private string fieldTransactionTypeCode;
        private string fieldDescription;
        private string fieldJournalCode;
        private Journal fieldJournal;
        private string fieldOffsetLedgerCode;
        private GLAccount fieldOffsetLedger;
        private string fieldOffsetLedgerDescription;
        private string fieldOffsetBankAccountDescription;
        /// <summary>
        /// Three discount tiers, each a percentage with a day count, kept as six independent
        /// nullable fields.
        /// </summary>
        private decimal? fieldDiscount1Perc;
        private int? fieldDiscount1Days;
        private decimal? fieldDiscount2Perc;
        private int? fieldDiscount2Days;
        private decimal? fieldDiscount3Perc;
        private int? fieldDiscount3Days;
        private string fieldDunningLevel;


        /// <summary>
        /// Leaves every field at its default, so all references and nullable values start as null.
        /// </summary>
        public DebtorTransaction()
        {
        }

        /// <summary>
        /// Overrides the base Code and carries PrimaryKey(0); the setter accepts null or a repeated
        /// value, since this class never checks uniqueness.
        /// </summary>
        [PrimaryKey(0)]
        [LanguageDisplayName("Code")]
        [LanguageDescription("Unique identification of the debtor transaction.")]
        [SystemField]
        public override string Code
        {
            get
            {
                return fieldCode;
            }
            set
            {
                fieldCode = value;
            }
        }


        /// <summary>
        /// The ForeignKey argument matches the Debtor property below, which ties the code to the
        /// object in metadata. The setter does not look up or clear the Debtor object.
        /// </summary>
        [ForeignKey("Debtor")]
        [LanguageDisplayName("DebtorCode")]
        [LanguageDescription("Unique identification of the debtor.")]
        [SystemField]
        public virtual string DebtorCode
        {
            get
            {
                return fieldDebtorCode;
            }

            set
            {
                fieldDebtorCode = value;
            }
        }


        /// <summary>
        /// Unlike its code counterpart, this property has no language or SystemField attributes and
        /// is not virtual.
        /// </summary>
        public Debtor Debtor
        {
            get
            {
                return fieldDebtor;
            }

            set
            {
                fieldDebtor = value;
            }
        }


        /// <summary>
        /// Free-form string; nothing here parses it or checks that it is unique across
        /// transactions.
        /// </summary>
        [LanguageDisplayName("EntryNumber")]
        [LanguageDescription("Identifcation of the transaction.")]
        [SystemField]
        public virtual string EntryNumber
        {
            get
            {
                return fieldEntryNumber;
            }

            set
            {
                fieldEntryNumber = value;
            }
        }


        [LanguageDisplayName("EntryDate")]
        [LanguageDescription("Date of the transaction.")]
        [SystemField]
        public virtual DateTime? EntryDate
        {
            get
            {
                return fieldEntryDate;
            }

            set
            {
                fieldEntryDate = value;
            }
        }


        /// <summary>
        /// Nothing compares DueDate with EntryDate, so a due date before the entry date, or one
        /// with no entry date at all, is kept as given.
        /// </summary>
        [LanguageDisplayName("DueDate")]
        [LanguageDescription("Due date.")]
        [SystemField]
        public virtual DateTime? DueDate
        {
            get
            {
                return fieldDueDate;
            }

            set
            {
                fieldDueDate = value;
            }
        }


        /// <summary>
        /// AmountBC and AmountFC are independent. For example, setting AmountFC to 100 leaves
        /// AmountBC null until it is set too, and no exchange rate is applied.
        /// </summary>
        [LanguageDisplayName("AmountBC")]
        [LanguageDescription("Amount of the transaction in base currency.")]
        [SystemField]
        public virtual decimal? AmountBC
        {
            get
            {
                return fieldAmountBC;
            }

            set
            {
                fieldAmountBC = value;
            }
        }


        [LanguageDisplayName("AmountFC")]
        [LanguageDescription("Amount of the transaction in foreign currency.")]
        [SystemField]
        public virtual decimal? AmountFC
        {
            get
            {
                return fieldAmountFC;
            }

            set
            {
                fieldAmountFC = value;
            }
        }


        /// <summary>
        /// VAT figures sit beside the gross amounts, with no check that the VAT is smaller than
        /// AmountBC or AmountFC or part of either.
        /// </summary>
        [LanguageDisplayName("VatAmountBC")]
        [LanguageDescription("VAT Amount of the transaction in base currency.")]
        [SystemField]
        public virtual decimal? VatAmountBC
        {
            get
            {
                return fieldVatAmountBC;
            }

            set
            {
                fieldVatAmountBC = value;
            }
        }


        [LanguageDisplayName("VatAmountFC")]
        [LanguageDescription("VAT Amount of the transaction in foreign currency.")]
        [SystemField]
        public virtual decimal? VatAmountFC
        {
            get
            {
                return fieldVatAmountFC;
            }

            set
            {
                fieldVatAmountFC = value;
            }
        }


        /// <summary>
        /// Deductions are stored as given; no member subtracts them from the amounts or
        /// recalculates a net figure.
        /// </summary>
        [LanguageDisplayName("DeductionsAmountBC")]
        [LanguageDescription("Deductions Amount of the transaction in base currency.")]
        [SystemField]
        public virtual decimal? DeductionsAmountBC
        {
            get
            {
                return fieldDeductionsAmountBC;
            }

            set
            {
                fieldDeductionsAmountBC = value;
            }
        }


        [LanguageDisplayName("DeductionsAmountFC")]
        [LanguageDescription("Deductions Amount of the transaction in foreign currency.")]
        [SystemField]
        public virtual decimal? DeductionsAmountFC
        {
            get
            {
                return fieldDeductionsAmountFC;
            }

            set
            {
                fieldDeductionsAmountFC = value;
            }
        }


        /// <summary>
        /// Names the FCCurrency property as its counterpart. A code for one currency alongside an
        /// FCCurrency object for another is accepted, since neither setter reads the other field.
        /// </summary>
        [LanguageDisplayName("FCCurrencyCode")]
        [LanguageDescription("Reference to the currency (object) that identifies the curerency code of the foreign currency amounts of the corresponding transaction.")]
        [SystemField]
        [ForeignKey("FCCurrency")]
        public virtual string FCCurrencyCode
        {
            get
            {
                return fieldFCCurrencyCode;
            }

            set
            {
                fieldFCCurrencyCode = value;
            }
        }


        public Currency FCCurrency
        {
            get
            {
                return fieldFCCurrency;
            }

            set
            {
                fieldFCCurrency = value;
            }
        }


        /// <summary>
        /// Pairs with BCCurrency in the same way that FCCurrencyCode pairs with FCCurrency. The BC
        /// and FC codes may hold the same value, and nothing requires them to differ.
        /// </summary>
        [LanguageDisplayName("BCCurrencyCode")]
        [LanguageDescription("Reference to the currency (object) that identifies the curerency code of the base currency amounts of the corresponding transaction.")]
        [SystemField]
        [ForeignKey("BCCurrency")]
        public virtual string BCCurrencyCode
        {
            get
            {
                return fieldBCCurrencyCode;
            }

            set
            {
                fieldBCCurrencyCode = value;
            }
        }


        public Currency BCCurrency
        {
            get
            {
                return fieldBCCurrency;
            }

            set
            {
                fieldBCCurrency = value;
            }
        }


        /// <summary>
        /// Kept as a plain string, with no foreign key and no list of allowed values in this class.
        /// </summary>
        [LanguageDisplayName("TransactionTypeCode")]
        [LanguageDescription("Identifier for the type of transaction.")]
        [SystemField]
        public virtual string TransactionTypeCode
        {
            get
            {
                return fieldTransactionTypeCode;
            }

            set
            {
                fieldTransactionTypeCode = value;
            }
        }


        [LanguageDisplayName("Description")]
        [LanguageDescription("Description of the transaction.")]
        [SystemField]
        public virtual string Description
        {
            get
            {
                return fieldDescription;
            }

            set
            {
                fieldDescription = value;
            }
        }


        /// <summary>
        /// The code is tied by name to the Journal property, and the object stays null until a
        /// caller assigns it.
        /// </summary>
        [LanguageDisplayName("JournalCode")]
        [LanguageDescription("The code of the journal where the item was posted.")]
        [SystemField]
        [ForeignKey("Journal")]
        public virtual string JournalCode
        {
            get
            {
                return fieldJournalCode;
            }

            set
            {
                fieldJournalCode = value;
            }
        }


        public Journal Journal
        {
            get
            {
                return fieldJournal;
            }

            set
            {
                fieldJournal = value;
            }
        }


        /// <summary>
        /// Refers to the OffsetLedger property, which is typed GLAccount, so the offset ledger is a
        /// general ledger account reference.
        /// </summary>
        [LanguageDisplayName("OffsetLedgerCode")]
        [LanguageDescription("Identifier of the offset ledger.")]
        [SystemField]
        [ForeignKey("OffsetLedger")]
        public virtual string OffsetLedgerCode
        {
            get
            {
                return fieldOffsetLedgerCode;
            }

            set
            {
                fieldOffsetLedgerCode = value;
            }
        }


        public GLAccount OffsetLedger
        {
            get
            {
                return fieldOffsetLedger;
            }

            set
            {
                fieldOffsetLedger = value;
            }
        }


        /// <summary>
        /// Both descriptions are free text and are not taken from OffsetLedger, so they can differ
        /// from what that account object holds.
        /// </summary>
        [LanguageDisplayName("OffsetLedgerDescription")]
        [LanguageDescription("Description of the offset ledger.")]
        [SystemField]
        public virtual string OffsetLedgerDescription
        {
            get
            {
                return fieldOffsetLedgerDescription;
            }

            set
            {
                fieldOffsetLedgerDescription = value;
            }
        }


        [LanguageDisplayName("OffsetBankAccountDescription")]
        [LanguageDescription("Description of the offset bank account.")]
        [SystemField]
        public virtual string OffsetBankAccountDescription
        {
            get
            {
                return fieldOffsetBankAccountDescription;
            }

            set
            {
                fieldOffsetBankAccountDescription = value;
            }
        }


        /// <summary>
        /// Discount1Perc and Discount1Days form the first tier; a percentage without its day count,
        /// or the reverse, is accepted.
        /// </summary>
        [LanguageDisplayName("Discount1Perc")]
        [LanguageDescription("Discount1Perc")]
        [SystemField]
        public virtual decimal? Discount1Perc
        {
            get
            {
                return fieldDiscount1Perc;
            }

            set
            {
                fieldDiscount1Perc = value;
            }
        }


        [LanguageDisplayName("Discount1Days")]
        [LanguageDescription("Discount1Days")]
        [SystemField]
        public virtual int? Discount1Days
        {
            get
            {
                return fieldDiscount1Days;
            }

            set
            {
                fieldDiscount1Days = value;
            }
        }


        /// <summary>
        /// Second tier, under the same rules as the first; no ordering of day counts or percentages
        /// between tiers is enforced.
        /// </summary>
        [LanguageDisplayName("Discount2Perc")]
        [LanguageDescription("Discount2Perc")]
        [SystemField]
        public virtual decimal? Discount2Perc
        {
            get
            {
                return fieldDiscount2Perc;
            }

            set
            {
                fieldDiscount2Perc = value;
            }
        }


        [LanguageDisplayName("Discount2Days")]
        [LanguageDescription("Discount2Days")]
        [SystemField]
        public virtual int? Discount2Days
        {
            get
            {
                return fieldDiscount2Days;
            }

            set
            {
                fieldDiscount2Days = value;
            }
        }


        /// <summary>
        /// Third tier. Like the other two it is independent of the amounts, so no discounted total
        /// is ever computed here.
        /// </summary>
        [LanguageDisplayName("Discount3Perc")]
        [LanguageDescription("Discount3Perc")]
        [SystemField]
        public virtual decimal? Discount3Perc
        {
            get
            {
                return fieldDiscount3Perc;
            }

            set
            {
                fieldDiscount3Perc = value;
            }
        }


        [LanguageDisplayName("Discount3Days")]
        [LanguageDescription("Discount3Days")]
        [SystemField]
        public virtual int? Discount3Days
        {
            get
            {
                return fieldDiscount3Days;
            }

            set
            {
                fieldDiscount3Days = value;
            }
        }


        /// <summary>
        /// Stored as a string rather than a number, and nothing limits it to a known set of levels.
        /// </summary>
        [LanguageDisplayName("DunningLevel")]
        [LanguageDescription("Dunning levels determine which dunning text is selected for the dunning notice.")]
        [SystemField]
        public virtual string DunningLevel
        {
            get
            {
                return fieldDunningLevel;
            }

            set
            {
                fieldDunningLevel = value;
            }
        }
    }
}
