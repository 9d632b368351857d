/*
 * Holds one general ledger transaction line as a flat record of strings, nullable decimals and
 * nullable dates, with no behaviour of its own. Every property reads and writes its own backing
 * field directly, so nothing is validated, derived or kept in step inside the class. References to
 * other data come as a code string with a ForeignKey attribute, next to a separate navigation
 * property of the object type, and callers set each one on its own. The Language attributes supply
 * each field's display name and description, and SystemField marks every scalar property but none
 * of the navigation properties.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// The Entity attribute registers the class under the name ImportGLTransactionLine, not
    /// GLTransactionLine, with IsPersistent set to false and display group General Ledger. Metadata
    /// readers use those values, not the class name.
    /// </summary>
    [LanguageDisplayName("General ledger transaction lines")]
    [LanguageDescription("General ledger transaction line")]
    [Entity("ImportGLTransactionLine",IsPersistent=false,DisplayGroup="General Ledger")]
    public class GLTransactionLine : CompanyTableBase
    {

        /// <summary>
        /// The constructor sets nothing, so every field starts at its default of null, including
        /// Code, the amounts and the dates. A new line carries no values until a caller assigns
        /// them.
        /// </summary>
        public GLTransactionLine()
        {

        }

        /// <summary>
        /// Code overrides the base class member and is marked PrimaryKey(0). No member of this
        /// class fills it in, so whoever builds the line must assign a value that is unique among
        /// lines.
        /// </summary>
        string _Code;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique (technical) identification of the line.")]
        [PrimaryKey(0)]
        [SystemField]
        public override string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }



        /// <summary>
        /// The ForeignKey argument "FinancialYear" matches the name of the navigation property
        /// declared just below. The year code and the year object are stored in separate fields.
        /// </summary>
        string _FinancialYearCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [ForeignKey("FinancialYear")]
        [LanguageDisplayName("FinancialYearCode")]
        [LanguageDescription("This is a reference to the financial year (object) in which the corresponding transaction line was booked.")]
        [SystemField]
        public virtual string FinancialYearCode
        {
            get { return _FinancialYearCode; }
            set { _FinancialYearCode = value; }
        }

        /// <summary>
        /// Assigning this object leaves FinancialYearCode untouched, and the reverse is also true.
        /// If a caller sets the object to one year and the code to another, both values are kept as
        /// given. Code that changes one must update the other.
        /// </summary>
        FinancialYear _FinancialYear;
        public FinancialYear FinancialYear
        {
            get { return _FinancialYear; }
            set { _FinancialYear = value; }


        }




        /// <summary>
        /// Same pattern as the financial year pair: the code names the FinancialPeriod property
        /// through ForeignKey, and no setter keeps the code and the object in agreement.
        /// </summary>
        string _FinancialPeriodCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [ForeignKey("FinancialPeriod")]
        [LanguageDisplayName("FinancialPeriodCode")]
        [LanguageDescription("The is a reference to the financial period (object) in which the corresponding transaction line was booked.")]
        [SystemField]
        public virtual string FinancialPeriodCode
        {
            get { return _FinancialPeriodCode; }
            set { _FinancialPeriodCode = value; }
        }


        /// <summary>
        /// Holds the period object on its own. Setting it does not fill FinancialPeriodCode, which
        /// stays null on a new instance until assigned.
        /// </summary>
        FinancialPeriod _FinancialPeriod;
        public FinancialPeriod FinancialPeriod
        {
            get { return _FinancialPeriod; }
            set { _FinancialPeriod = value; }


        }



        /// <summary>
        /// Journal reference code. Like the other ForeignKey codes it is a plain string, with no
        /// check that a journal with this code exists.
        /// </summary>
        string _JournalCode;
        /// <summary>
        /// Technical key.
        /// </summary>
        [ForeignKey("Journal")]
        [LanguageDisplayName("JournalCode")]
        [LanguageDescription("This is a reference to the journal (object) in which the corresponding transaction line was booked.")]
        [SystemField]
        public virtual string JournalCode
        {
            get { return _JournalCode; }
            set { _JournalCode = value; }
        }


        /// <summary>
        /// Journal object paired with JournalCode. The two fields are independent, so setting the
        /// object alone leaves the code null.
        /// </summary>
        Journal _Journal;
        public Journal Journal
        {
            get { return _Journal; }
            set { _Journal = value; }


        }



        /// <summary>
        /// TransactionNumber has no ForeignKey attribute and no companion object, so it is only a
        /// string value. Lines that belong to one transaction are grouped only by sharing the same
        /// string.
        /// </summary>
        string _TransactionNumber;
        /// <summary>
        /// Technical key.
        /// </summary>
        [LanguageDisplayName("TransactionNumber")]
        [LanguageDescription("This is the identifcation of the transaction that the line belong to.")]
        [SystemField]
        public virtual string TransactionNumber
        {
            get { return _TransactionNumber; }
            set { _TransactionNumber = value; }
        }


        /// <summary>
        /// The line number within a transaction is stored as a string. Any sort on this value is
        /// textual, so "10" comes before "2" unless the caller converts to a number first.
        /// </summary>
        string _TransactionLine;
        /// <summary>
        /// Technical key.
        /// </summary>
        [LanguageDisplayName("TransactionLine")]
        [LanguageDescription("This is the line number (of code) that identifies the transaction line within a transaction.")]
        [SystemField]
        public virtual string TransactionLine
        {
            get { return _TransactionLine; }
            set { _TransactionLine = value; }
        }



        /// <summary>
        /// The ForeignKey names the GLAccount property below. The code is a separate string from
        /// the account object, and nothing here checks that the two match.
        /// </summary>
        string _GLAccountCode;
        /// <summary>
        /// A reference to GLAccount object
        /// </summary>
        [ForeignKey("GLAccount", 0)]
        [LanguageDisplayName("GLAccountCode")]
        [LanguageDescription("This is a reference to the GL account (object) of the corresponding transaction line.")]
        [SystemField]
        public virtual string GLAccountCode
        {
            get { return _GLAccountCode; }
            set { _GLAccountCode = value; }
        }


        /// <summary>
        /// Account object for GLAccountCode. It is of the same type as OffsetGLAccount, and the
        /// ForeignKey names on the two code properties tell them apart.
        /// </summary>
        GLAccount _GLAccount;
        public GLAccount GLAccount
        {
            get { return _GLAccount; }
            set { _GLAccount = value; }
        }



        /// <summary>
        /// TransactionDate, PostingDate and DocumentDate are three independent nullable dates. None
        /// is derived from another, and null means the value was not supplied.
        /// </summary>
        DateTime? _TransactionDate;
        [LanguageDisplayName("TransactionDate")]
        [LanguageDescription("This is the date of the transaction line.")]
        [SystemField]
        public virtual DateTime? TransactionDate
        {
            get { return _TransactionDate; }
            set { _TransactionDate = value; }
        }



        /// <summary>
        /// Free text stored exactly as assigned, with no length limit or trimming in this class.
        /// </summary>
        string _Description;
        /// <summary>
        /// A string
        /// </summary>
        [LanguageDisplayName("Description")]
        [LanguageDescription("This is the description of the transaction line.")]
        [SystemField]
        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }





        /// <summary>
        /// The ForeignKey argument is the property name "BCCurrency", not the type name Currency.
        /// This is how the base-currency reference stays distinct from FCCurrency, which has the
        /// same type.
        /// </summary>
        string _BCCurrencyCode;
        /// <summary>
        /// A reference to Currency object
        /// </summary>
        [ForeignKey("BCCurrency", 0)]
        [LanguageDisplayName("BCCurrencyCode")]
        [LanguageDescription("This is a reference to the currency (object) that identifies the curerency code of the base currency amounts of the corresponding transaction line.")]
        [SystemField]
        public virtual string BCCurrencyCode
        {
            get { return _BCCurrencyCode; }
            set { _BCCurrencyCode = value; }
        }


        /// <summary>
        /// Currency object for the base-currency amounts. Setting it does not change
        /// BCCurrencyCode.
        /// </summary>
        Currency _BCCurrency;
        public Currency BCCurrency
        {
            get { return _BCCurrency; }
            set { _BCCurrency = value; }
        }




        /// <summary>
        /// Debit in base currency. It is nullable and has no sign check, so negative correction
        /// amounts, as the description allows, are stored unchanged.
        /// </summary>
        decimal? _DebitAmountBC;
        [LanguageDisplayName("DebitAmountBC")]
        [LanguageDescription("This is a debit amount in base currency of the transaction. This amount may be negative (e.g. in case of corrections)")]
        [SystemField]

        public virtual decimal? DebitAmountBC
        {
            get { return _DebitAmountBC; }
            set { _DebitAmountBC = value; }
        }



        /// <summary>
        /// Credit in base currency. It is nullable and accepts negative values, like the debit.
        /// </summary>
        decimal? _CreditAmountBC;
        [LanguageDisplayName("CreditAmountBC")]
        [LanguageDescription("This is a credit amount in base currency of the transaction. This amount may be negative (e.g. in case of corrections)")]
        [SystemField]
        public virtual decimal? CreditAmountBC
        {
            get { return _CreditAmountBC; }
            set { _CreditAmountBC = value; }
        }


        /// <summary>
        /// AmountBC is its own stored field and is not computed from DebitAmountBC and
        /// CreditAmountBC. For debit 100 and credit 30 the caller must set it to 70. If the caller
        /// computes it with C# lifted subtraction and either side is null, for example 100 minus
        /// null, the result is null.
        /// </summary>
        decimal? _AmountBC;
        /// <summary>
        /// A decimal
        /// </summary>
        [LanguageDisplayName("AmountBC")]
        [LanguageDescription("This is a amount in base currency of the transaction i.e. Debit - Credit.")]
        [SystemField]
        public virtual decimal? AmountBC
        {
            get { return _AmountBC; }
            set { _AmountBC = value; }
        }



        /// <summary>
        /// Foreign-currency reference code. The ForeignKey names the FCCurrency property, which
        /// keeps it apart from BCCurrency even though both hold a Currency.
        /// </summary>
        string _FCCurrencyCode;
        /// <summary>
        /// A reference to Currency object
        /// </summary>
        [ForeignKey("FCCurrency", 0)]
        [LanguageDisplayName("FCCurrencyCode")]
        [LanguageDescription("This is a reference to the currency (object) that identifies the curerency code of the foreign currency amounts of the corresponding transaction line.")]
        [SystemField]
        public virtual string FCCurrencyCode
        {
            get { return _FCCurrencyCode; }
            set { _FCCurrencyCode = value; }
        }


        /// <summary>
        /// Currency object for the foreign-currency amounts. It is stored apart from
        /// FCCurrencyCode.
        /// </summary>
        Currency _FCCurrency;
        public Currency FCCurrency
        {
            get { return _FCCurrency; }
            set { _FCCurrency = value; }
        }


        /// <summary>
        /// Debit in foreign currency. It is nullable and may be negative, the same as the
        /// base-currency debit.
        /// </summary>
        decimal? _DebitAmountFC;
        [LanguageDisplayName("DebitAmountFC")]
        [LanguageDescription("This is a debit amount in foreign currency of the transaction. This amount may be negative (e.g. in case of corrections)")]
        [SystemField]

        public virtual decimal? DebitAmountFC
        {
            get { return _DebitAmountFC; }
            set { _DebitAmountFC = value; }
        }



        /// <summary>
        /// Credit in foreign currency. It is nullable and may be negative.
        /// </summary>
        decimal? _CreditAmountFC;
        [LanguageDisplayName("CreditAmountFC")]
        [LanguageDescription("This is a credit amount in foreign currency of the transaction. This amount may be negative (e.g. in case of corrections)")]
        [SystemField]

        public virtual decimal? CreditAmountFC
        {
            get { return _CreditAmountFC; }
            set { _CreditAmountFC = value; }
        }

        /// <summary>
        /// AmountFC is stored as given and is not derived, in the same way as AmountBC. For foreign
        /// debit 50 and credit 80 the caller sets -30. The class never checks it against the
        /// base-currency amounts.
        /// </summary>
        decimal? _AmountFC;
        /// <summary>
        /// A decimal
        /// </summary>
        [LanguageDisplayName("AmountFC")]
        [LanguageDescription("This is a amount in foreign currency of the transaction i.e. Debit - Credit.")]
        [SystemField]
        public virtual decimal? AmountFC
        {
            get { return _AmountFC; }
            set { _AmountFC = value; }
        }




        /// <summary>
        /// Grouping key for debtor balances. It is a different property from DebtorCode further
        /// down, and nothing in this class keeps the two equal.
        /// </summary>
        string _Group_DebtorCode;
        /// <summary>
        /// A reference to Debtor object
        /// </summary>
        [ForeignKey("Debtor", 0)]
        [LanguageDisplayName("Group: Debtor")]
        [LanguageDescription("This is the reference to the Debtor (object) to calculate the total outstanding balance of a debtor. The sum of the transaction amounts should match to total balance of the Debtor object")]
        [SystemField]
        public virtual string Group_DebtorCode
        {
            get { return _Group_DebtorCode; }
            set { _Group_DebtorCode = value; }
        }


        /// <summary>
        /// Debtor object paired through ForeignKey with Group_DebtorCode. The two are assigned
        /// independently.
        /// </summary>
        Debtor _Debtor;
        public Debtor Debtor
        {
            get { return _Debtor; }
            set { _Debtor = value; }
        }



        /// <summary>
        /// Grouping key for creditor balances. It is separate from the plain CreditorCode property,
        /// which has no ForeignKey.
        /// </summary>
        string _Group_CreditorCode;
        /// <summary>
        /// A reference to Creditor object
        /// </summary>
        [ForeignKey("Creditor", 0)]
        [LanguageDisplayName("Group: Creditor")]
        [LanguageDescription("This is the reference to the Creditor (object) to calculate the total outstanding balance of a creditor. The sum of the transaction amounts should match to total outstanding balance of the Creditor object.")]
        [SystemField]
        public virtual string Group_CreditorCode
        {
            get { return _Group_CreditorCode; }
            set { _Group_CreditorCode = value; }
        }


        /// <summary>
        /// Creditor object for Group_CreditorCode. Setting it does not fill the code.
        /// </summary>
        Creditor _Creditor;
        public Creditor Creditor
        {
            get { return _Creditor; }
            set { _Creditor = value; }
        }





        /// <summary>
        /// This code property is not virtual, while its DebtorOpenItem navigation property is. A
        /// derived class can override the object but not the code.
        /// </summary>
        string _Group_DebtorOpenItemCode;
        /// <summary>
        /// A reference to DebtorOpenItem object
        /// </summary>
        [ForeignKey("DebtorOpenItem", 0)]
        [LanguageDisplayName("Group: DebtorOpenItem")]
        [LanguageDescription("This is the reference to the DebtorOpenItem (object) to calculate the total outstanding balance of a DebtorOpenItem. The sum of the transaction amounts should match to total open amount the DebtorOpenItem object.")]
        [SystemField]
        public string Group_DebtorOpenItemCode
        {
            get { return _Group_DebtorOpenItemCode; }
            set { _Group_DebtorOpenItemCode = value; }
        }


        /// <summary>
        /// Virtual navigation property for the open item. It is paired with
        /// Group_DebtorOpenItemCode, and the two are not synchronised.
        /// </summary>
        DebtorOpenItem _DebtorOpenItem;
        public virtual DebtorOpenItem DebtorOpenItem
        {
            get { return _DebtorOpenItem; }
            set { _DebtorOpenItem = value; }
        }




        /// <summary>
        /// The property name Group_DebtorClosedtemCode is spelled as it stands. Its ForeignKey
        /// argument "DebtorClosedItem" matches the navigation property below, so the pairing does
        /// not depend on this name.
        /// </summary>
        string _Group_DebtorClosedtemCode;
        /// <summary>
        /// A reference to DebtorClosedItem object
        /// </summary>
        [ForeignKey("DebtorClosedItem", 0)]
        [LanguageDisplayName("Group: DebtorClosedItem")]
        [LanguageDescription("This is the reference to the DebtorClosedItem (object) to calculate the total balance of a DebtorClosedItem. The sum of the transaction amounts should match to open balance of the DebtorClosedItem object.")]
        [SystemField]
        public virtual string Group_DebtorClosedtemCode
        {
            get { return _Group_DebtorClosedtemCode; }
            set { _Group_DebtorClosedtemCode = value; }
        }


        /// <summary>
        /// Closed-item object for Group_DebtorClosedtemCode. It is stored in its own field.
        /// </summary>
        DebtorClosedItem _DebtorClosedItem;
        public DebtorClosedItem DebtorClosedItem
        {
            get { return _DebtorClosedItem; }
            set { _DebtorClosedItem = value; }
        }





        /// <summary>
        /// Unlike the other Group_ codes, this one has no ForeignKey attribute and no companion
        /// object property. It is only a string.
        /// </summary>
        string _Group_DebtorInvoiceCode;
        /// <summary>
        /// A reference to DebtorInvoice object
        /// </summary>
        [LanguageDisplayName("Group: DebtorInvoice")]
        [LanguageDescription("This is the reference to the DebtorInvoice (object) to calculate the total amount of a DebtorInvoice. The sum of the transaction amounts should match the original invoice amount of the DebtorInvoice object.")]
        [SystemField]
        public virtual string Group_DebtorInvoiceCode
        {
            get { return _Group_DebtorInvoiceCode; }
            set { _Group_DebtorInvoiceCode = value; }
        }




        /// <summary>
        /// This code property carries no Language attributes. The display name and description for
        /// this pair are on the CreditorOpenItem navigation property instead.
        /// </summary>
        string _Group_CreditorOpenItemCode;
        /// <summary>
        /// A reference to CreditorOpenItem object
        /// </summary>
        [ForeignKey("CreditorOpenItem", 0)]
        [SystemField]
        public virtual string Group_CreditorOpenItemCode
        {
            get { return _Group_CreditorOpenItemCode; }
            set { _Group_CreditorOpenItemCode = value; }
        }


        /// <summary>
        /// The only navigation property with Language attributes. Like every navigation property
        /// here, it has no SystemField attribute.
        /// </summary>
        CreditorOpenItem _CreditorOpenItem;
        [LanguageDisplayName("Group: CreditorOpenItem")]
        [LanguageDescription("This is the reference to the CreditorOpenItem (object) to calculate the total balance of a CreditorOpenItem. The sum of the transaction amounts should match to open balance of the CreditorOpenItem object.")]
        public CreditorOpenItem CreditorOpenItem
        {
            get { return _CreditorOpenItem; }
            set { _CreditorOpenItem = value; }
        }




        /// <summary>
        /// The setter assigns the value with no side effects, even though it uses a block body. The
        /// numbered prefix is part of the name.
        /// </summary>
        string _Group6_DebtorTransactionCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("Group: DebtorTransactionCode")]
        [SystemField]
        public virtual string Group6_DebtorTransactionCode
        {
            get { return _Group6_DebtorTransactionCode; }
            set
            {
                _Group6_DebtorTransactionCode = value;
            }
        }



        /// <summary>
        /// A string key that only stores its value. It has no ForeignKey and no description
        /// attribute.
        /// </summary>
        string _Group7_BankTransactionCodeForDebtor;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("Group: BankTransactionCodeForDebtor")]
        [SystemField]
        public virtual string Group7_BankTransactionCodeForDebtor
        {
            get { return _Group7_BankTransactionCodeForDebtor; }
            set
            {
                _Group7_BankTransactionCodeForDebtor = value;
            }
        }



        /// <summary>
        /// A plain string key for creditor-side bank transactions, with the same shape as the
        /// debtor-side property above.
        /// </summary>
        string _Group10_BankTransactionCodeForCreditor;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("Group: BankTransactionCodeForCreditor")]
        [SystemField]
        public virtual string Group10_BankTransactionCodeForCreditor
        {
            get { return _Group10_BankTransactionCodeForCreditor; }
            set
            {
                _Group10_BankTransactionCodeForCreditor = value;
            }
        }





        /// <summary>
        /// Posting date, nullable and independent of TransactionDate and DocumentDate.
        /// </summary>
        DateTime? _PostingDate;
        /// <summary>
        /// Datum transaction
        /// </summary>
        [LanguageDisplayName("PostingDate")]
        [LanguageDescription("Posting date.")]
        [SystemField]
        public virtual DateTime? PostingDate
        {
            get { return _PostingDate; }
            set { _PostingDate = value; }
        }


        /// <summary>
        /// Document date. It is stored as given and not compared with any other date in this class.
        /// </summary>
        DateTime? _DocumentDate;
        /// <summary>
        /// Datum document
        /// </summary>
        [LanguageDisplayName("DocumentDate")]
        [LanguageDescription("Document date.")]
        [SystemField]
        public virtual DateTime? DocumentDate
        {
            get { return _DocumentDate; }
            set { _DocumentDate = value; }
        }



        /// <summary>
        /// Transaction type identifier. It is a free string with no ForeignKey and no fixed set of
        /// values in this class.
        /// </summary>
        string _TransactionTypeCode;
        [LanguageDisplayName("TransactionTypeCode")]
        [LanguageDescription("Identifier for the type of transaction.")]
        [SystemField]

        public virtual string TransactionTypeCode
        {
            get { return _TransactionTypeCode; }
            set { _TransactionTypeCode = value; }
        }


        /// <summary>
        /// Offset account code. The ForeignKey names OffsetGLAccount, which keeps this reference
        /// apart from GLAccountCode, whose object has the same type.
        /// </summary>
        string _OffsetGLAccountCode;
        /// <summary>
        /// Offset GL account reference
        /// </summary>
        [ForeignKey("OffsetGLAccount", 0)]
        [LanguageDisplayName("OffsetGLAccountCode")]
        [LanguageDescription("The offset GL account is something available and could be referring to the account code of the journal.")]
        [SystemField]
        public virtual string OffsetGLAccountCode
        {
            get { return _OffsetGLAccountCode; }
            set { _OffsetGLAccountCode = value; }
        }


        /// <summary>
        /// Offset account object. Setting it leaves OffsetGLAccountCode unchanged.
        /// </summary>
        GLAccount _OffsetGLAccount;
        public GLAccount OffsetGLAccount
        {
            get { return _OffsetGLAccount; }
            set { _OffsetGLAccount = value; }
        }




        /// <summary>
        /// SystemField is the only attribute on PaymentReference, so it has no display name or
        /// description.
        /// </summary>
        string _PaymentReference;
        /// <summary>
        /// Technical key
        /// </summary>
        [SystemField]
        public virtual string PaymentReference
        {
            get { return _PaymentReference; }
            set
            {
                _PaymentReference = value;
            }
        }




        /// <summary>
        /// Invoice number stored as a string. It has no link to Group_DebtorInvoiceCode or
        /// ExternalInvoiceCode.
        /// </summary>
        string _InvoiceNumber;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("InvoiceNumber")]
        [SystemField]
        public virtual string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set
            {
                _InvoiceNumber = value;
            }
        }






        /// <summary>
        /// A second, separate invoice identifier. The class never compares it with InvoiceNumber.
        /// </summary>
        string _ExternalInvoiceCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("External Invoice code")]
        [SystemField]
        public virtual string ExternalInvoiceCode
        {
            get { return _ExternalInvoiceCode; }
            set
            {
                _ExternalInvoiceCode = value;
            }
        }




        /// <summary>
        /// A plain debtor code with no ForeignKey attribute. It can differ from Group_DebtorCode,
        /// because no setter copies one to the other.
        /// </summary>
        string _DebtorCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("DebtorCode")]
        [SystemField]
        public virtual string DebtorCode
        {
            get { return _DebtorCode; }
            set
            {
                _DebtorCode = value;
            }
        }

        /// <summary>
        /// A plain creditor code, independent of Group_CreditorCode in the same way.
        /// </summary>
        string _CreditorCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("CreditorCode")]
        [SystemField]
        public virtual string CreditorCode
        {
            get { return _CreditorCode; }
            set
            {
                _CreditorCode = value;
            }
        }




        /// <summary>
        /// Own bank account reference, stored as a string with no ForeignKey or companion object.
        /// </summary>
        string _OwnBankAccountCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("OwnBankAccountCode")]
        [LanguageDescription("Refers to the own bank account")]
        [SystemField]
        public virtual string OwnBankAccountCode
        {
            get { return _OwnBankAccountCode; }
            set
            {
                _OwnBankAccountCode = value;
            }
        }




        /// <summary>
        /// Project code. ProjectDescription below is a separate stored string, not looked up from
        /// this code.
        /// </summary>
        string _ProjectCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("ProjectCode")]
        [SystemField]
        public virtual string ProjectCode
        {
            get { return _ProjectCode; }
            set
            {
                _ProjectCode = value;
            }
        }



        /// <summary>
        /// Stored text that stays as assigned even if ProjectCode changes later.
        /// </summary>
        string _ProjectDescription;
        [LanguageDisplayName("ProjectDescription")]
        [SystemField]
        public virtual string ProjectDescription
        {
            get { return _ProjectDescription; }
            set
            {
                _ProjectDescription = value;
            }
        }



        /// <summary>
        /// Cost centre code. CostCenterDescription is stored alongside it, not derived from it.
        /// </summary>
        string _CostCenterCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("CostCenterCode")]
        [SystemField]
        public virtual string CostCenterCode
        {
            get { return _CostCenterCode; }
            set
            {
                _CostCenterCode = value;
            }
        }




        /// <summary>
        /// CostCenterDescription is not virtual, unlike the other description properties in this
        /// class.
        /// </summary>
        string _CostCenterDescription;
        [LanguageDisplayName("CostCenterDescription")]
        [SystemField]
        public string CostCenterDescription
        {
            get { return _CostCenterDescription; }
            set
            {
                _CostCenterDescription = value;
            }
        }








        /// <summary>
        /// Cost type code, paired by name only with CostTypeDescription. No attribute links them.
        /// </summary>
        string _CostTypeCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("CostTypeCode")]
        [SystemField]
        public virtual string CostTypeCode
        {
            get { return _CostTypeCode; }
            set
            {
                _CostTypeCode = value;
            }
        }


        /// <summary>
        /// Cost type description, set independently of CostTypeCode.
        /// </summary>
        string _CostTypeDescription;
        [LanguageDisplayName("CostTypeDescription")]
        [SystemField]
        public virtual string CostTypeDescription
        {
            get { return _CostTypeDescription; }
            set
            {
                _CostTypeDescription = value;
            }
        }






        /// <summary>
        /// VAT code. VATDescription and VATPercentage are separate fields that callers fill in;
        /// none is derived from this code.
        /// </summary>
        string _VATCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("VATCode")]
        [SystemField]
        public virtual string VATCode
        {
            get { return _VATCode; }
            set
            {
                _VATCode = value;
            }
        }


        /// <summary>
        /// VAT description text, stored as assigned.
        /// </summary>
        string _VATDescription;
        [LanguageDisplayName("VATDescription")]
        [SystemField]
        public virtual string VATDescription
        {
            get { return _VATDescription; }
            set
            {
                _VATDescription = value;
            }
        }



        /// <summary>
        /// The percentage has no range check and is never applied to the amounts in this class. For
        /// example, 21 stays 21 and does not change AmountBC.
        /// </summary>
        decimal? _VATPercentage;
        [LanguageDisplayName("VATPercentage")]
        [SystemField]
        public virtual decimal? VATPercentage
        {
            get { return _VATPercentage; }
            set
            {
                _VATPercentage = value;
            }
        }





        /// <summary>
        /// Article code, with ArticleDescription held as its own string.
        /// </summary>
        string _ArticleCode;
        /// <summary>
        /// Technical key
        /// </summary>
        [LanguageDisplayName("ArticleCode")]
        [SystemField]
        public virtual string ArticleCode
        {
            get { return _ArticleCode; }
            set
            {
                _ArticleCode = value;
            }
        }


        /// <summary>
        /// Article description, independent of ArticleCode.
        /// </summary>
        string _ArticleDescription;
        [LanguageDisplayName("ArticleDescription")]
        [SystemField]
        public virtual string ArticleDescription
        {
            get { return _ArticleDescription; }
            set
            {
                _ArticleDescription = value;
            }
        }




        /// <summary>
        /// Nullable quantity. It has no sign or range check and plays no part in the amount fields.
        /// </summary>
        decimal? _Qty;
        [LanguageDisplayName("Qty")]
        [SystemField]
        public virtual decimal? Qty
        {
            get { return _Qty; }
            set
            {
                _Qty = value;
            }
        }



        /// <summary>
        /// Free string indicator with no fixed value set enforced here.
        /// </summary>
        string _GoodsServiceIndicator;
        [LanguageDisplayName("Goods-Service indicator")]
        [SystemField]
        public virtual string GoodsServiceIndicator
        {
            get { return _GoodsServiceIndicator; }
            set
            {
                _GoodsServiceIndicator = value;
            }
        }



        /// <summary>
        /// The display name refers to an ISO code, but the setter accepts any string, including
        /// null or empty.
        /// </summary>
        string _DeliveryCountryCode;
        [LanguageDisplayName("Delivery country ISO-code")]
        [SystemField]
        public virtual string DeliveryCountryCode
        {
            get { return _DeliveryCountryCode; }
            set
            {
                _DeliveryCountryCode = value;
            }
        }

    }
}
