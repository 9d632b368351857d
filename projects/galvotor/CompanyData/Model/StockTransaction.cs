/*
 * Declares three non-persistent entity classes whose public properties each wrap a private backing
 * field with no logic in the getter or setter. StockTransaction and TaxCode derive from
 * CompanyTableBase and override its Code property, while TempCrDownload stands alone. The
 * attributes on each class and property carry all the metadata: entity name, primary key, foreign
 * key links, import flags, display names and descriptions. Any behaviour therefore comes from
 * whatever code reads those attributes. Each foreign key appears as a code string paired with an
 * object property, stored in separate fields, so assigning one never changes the other.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    #region StockTransactions
    /// <summary>
    /// Holds one stock movement or value change, registered under the entity name
    /// ImportStockTransaction in the Stock display group. Every property is a reference type or a
    /// nullable value, so a field never set keeps null rather than a zero, false or default date.
    /// </summary>
    [Entity("ImportStockTransaction", IsPersistent = false, DisplayGroup = "Stock")]
    [LanguageDisplayName("Stock transaction")]
    [LanguageDescription("A stock transaction is an entry of a stock movement or value change related to stock")]
    public class StockTransaction : CompanyTableBase
    {
        /// <summary>
        /// Backing store for the overridden key; the class never assigns it, so it stays null until
        /// a caller or loader sets it.
        /// </summary>
        private string _Code;
        private string _StockCode;
        /// <summary>
        /// Holds the linked Stock object apart from _StockCode; nothing in this class fills one
        /// from the other.
        /// </summary>
        private Stock _Stock;
        private string _Group_BatchCode;
        private string _TransactionTypeCode;
        private DateTime? _TransactionDate;
        private string _ArticleCode;
        private string _ArticleDescription;
        private string _ArticleGroupCode;
        /// <summary>
        /// Null means no quantity was supplied, which differs from a movement of zero.
        /// </summary>
        private decimal? _Quantity;
        private string _UnitOfMeasurement;
        /// <summary>
        /// The three LCM amounts are kept exactly as given; nothing here multiplies Quantity by the
        /// unit value or converts FC into BC.
        /// </summary>
        private decimal? _LCMUnitValueFC;
        private decimal? _LCMTotalValueFC;
        private decimal? _LCMTotalValueBC;
        private string _FCCurrencyCode;
        private Currency _FCCurrency;
        private DateTime? _AgeDate;
        private string _ArticleLocationCode;
        private string _ArticleLocationCountryCode;
        private Country _ArticleLocationCountry;
        private string _MainLocation;
        private string _SubLocation;
        private string _BatchCode;
        private bool? _IsPreSold;
        private string _ArticleTypeCode;
        private decimal? _TotalDutiesAmountFC;
        private DateTime? _BestBeforeDate;
        private string _StorageMedium;
        private string _ArticleCategory;
        public StockTransaction() : base() { }
        /// <summary>
        /// This key is one of five properties in the class marked AlwaysImport, together with
        /// TransactionDate, ArticleCode, FCCurrencyCode and ArticleLocationCode.
        /// </summary>
        [SystemField]
        [LanguageDescription("This is a unique identification of the stock transaction")]
        [PrimaryKey(0)]
        [AlwaysImport]
        [LanguageDisplayName("Code")]
        public override string Code { get { return _Code; } set { _Code = value; } }
        /// <summary>
        /// The ForeignKey names the Stock property below as its target. The string and the object
        /// are independent values, so code that changes one should set the other to match.
        /// </summary>
        [LanguageDescription("This is a unique identification of the stock. It refers to a stock record.")]
        [LanguageDisplayName("Stock code")]
        [SystemField]
        [ForeignKey("Stock")]
        public virtual string StockCode { get { return _StockCode; } set { _StockCode = value; } }
        /// <summary>
        /// Has no attributes of its own; it is the navigation side named by the ForeignKey on
        /// StockCode.
        /// </summary>
        public virtual Stock Stock { get { return _Stock; } set { _Stock = value; } }
        /// <summary>
        /// Kept separate from BatchCode further down, and neither value is derived from the other.
        /// </summary>
        [LanguageDescription("This is a grouping identifier for the batches logic e.g serial number, lot number, batch number.")]
        [SystemField]
        [LanguageDisplayName("Group: Batch code")]
        public virtual string Group_BatchCode { get { return _Group_BatchCode; } set { _Group_BatchCode = value; } }
        [SystemField]
        [LanguageDisplayName("Transaction type code")]
        [LanguageDescription("This is a code that identrifies to type of the transaction in the source.")]
        public virtual string TransactionTypeCode { get { return _TransactionTypeCode; } set { _TransactionTypeCode = value; } }
        /// <summary>
        /// Nullable even though it is marked AlwaysImport, so a record can still reach this class
        /// without a date.
        /// </summary>
        [LanguageDescription("This the date of the transaction.")]
        [SystemField]
        [AlwaysImport]
        [LanguageDisplayName("Transaction date")]
        public virtual DateTime? TransactionDate { get { return _TransactionDate; } set { _TransactionDate = value; } }
        [SystemField]
        [LanguageDisplayName("Article code")]
        [LanguageDescription("This is a identification of an article. It normally refers to a base table with article master data.")]
        [AlwaysImport]
        public virtual string ArticleCode { get { return _ArticleCode; } set { _ArticleCode = value; } }
        [LanguageDescription("This is a description of the article.")]
        [LanguageDisplayName("Article description")]
        [SystemField]
        public virtual string ArticleDescription { get { return _ArticleDescription; } set { _ArticleDescription = value; } }
        [LanguageDisplayName("Article group code")]
        [SystemField]
        [LanguageDescription("This is a code or description of the group that the article belongs to.")]
        public virtual string ArticleGroupCode { get { return _ArticleGroupCode; } set { _ArticleGroupCode = value; } }
        [LanguageDisplayName("Quantity")]
        [SystemField]
        [LanguageDescription("This is the quantity of the change in stock. The quantity should be in units of the unit of measurement.")]
        public virtual decimal? Quantity { get { return _Quantity; } set { _Quantity = value; } }
        [LanguageDisplayName("Unit of measurement")]
        [SystemField]
        [LanguageDescription("This is the unit of measurement of the quantity of the stock transaction.")]
        public virtual string UnitOfMeasurement { get { return _UnitOfMeasurement; } set { _UnitOfMeasurement = value; } }
        [SystemField]
        [LanguageDescription("This is the unit value e.g. the Lower of Cost or Market (LCM) price per unit. It holds the value of Cost or market value (LCM) per unit of this article. Inventory value is estimated on the minimum of Cost and Market value. Market Value = current cost of replacement.")]
        [LanguageDisplayName("LCM Unit value (FC)")]
        public virtual decimal? LCMUnitValueFC { get { return _LCMUnitValueFC; } set { _LCMUnitValueFC = value; } }
        /// <summary>
        /// The setter does not enforce the formula in the description. With Quantity 4 and
        /// LCMUnitValueFC 2.50 the expected total is 10.00, yet any value, null included, is
        /// accepted as given.
        /// </summary>
        [LanguageDescription("This is the total stock value in foreign currency. It contains the LCM total value of the article stock in foreign currency. The following formula must be valid: LCMTotalValueFC  = Quantity  x  LCMUnitValueFC")]
        [LanguageDisplayName("LCM total value (FC)")]
        [SystemField]
        public virtual decimal? LCMTotalValueFC { get { return _LCMTotalValueFC; } set { _LCMTotalValueFC = value; } }
        /// <summary>
        /// The class has no currency code for the base-currency amount; only the FC amounts are
        /// paired with FCCurrencyCode.
        /// </summary>
        [LanguageDisplayName("LCM total value (BC)")]
        [LanguageDescription("This is the total stock value in base currency.")]
        [SystemField]
        public virtual decimal? LCMTotalValueBC { get { return _LCMTotalValueBC; } set { _LCMTotalValueBC = value; } }
        /// <summary>
        /// Paired with FCCurrency below in the same way as StockCode and Stock: two separate fields
        /// that must be kept in step by hand.
        /// </summary>
        [ForeignKey("FCCurrency")]
        [LanguageDescription("Code of foreign currency")]
        [AlwaysImport]
        [SystemField]
        [LanguageDisplayName("FC currency code")]
        public virtual string FCCurrencyCode { get { return _FCCurrencyCode; } set { _FCCurrencyCode = value; } }
        public virtual Currency FCCurrency { get { return _FCCurrency; } set { _FCCurrency = value; } }
        [LanguageDescription("This is the date that should be used to calculate the age of the stock.")]
        [LanguageDisplayName("Age date")]
        [SystemField]
        public virtual DateTime? AgeDate { get { return _AgeDate; } set { _AgeDate = value; } }
        /// <summary>
        /// Since this code may combine several locations, MainLocation, SubLocation and BatchCode
        /// are stored beside it and are never split out of it here.
        /// </summary>
        [LanguageDisplayName("Article location code")]
        [LanguageDescription("This is a code that identifies the location of the stock. It's a virtual code and can be a combination of locations e.g. warehouse, sub location, batch number.")]
        [SystemField]
        [AlwaysImport]
        public virtual string ArticleLocationCode { get { return _ArticleLocationCode; } set { _ArticleLocationCode = value; } }
        [ForeignKey("ArticleLocationCountry")]
        [LanguageDisplayName("Article location country code")]
        [LanguageDescription("This is the code that identifies the country of the location of the stock. The code is a code from the source.")]
        [SystemField]
        public virtual string ArticleLocationCountryCode { get { return _ArticleLocationCountryCode; } set { _ArticleLocationCountryCode = value; } }
        /// <summary>
        /// Unlike Stock and FCCurrency, this navigation property is not virtual, so a subclass
        /// cannot override it.
        /// </summary>
        public Country ArticleLocationCountry{ get { return _ArticleLocationCountry; } set { _ArticleLocationCountry = value; } }
        [LanguageDescription("This is a code that identifies the main location of the stock.")]
        [LanguageDisplayName("Main location")]
        [SystemField]
        public virtual string MainLocation { get { return _MainLocation; } set { _MainLocation = value; } }
        [SystemField]
        [LanguageDisplayName("SubLocation")]
        [LanguageDescription("This is a code that identifies the sub location of the stock.")]
        public virtual string SubLocation { get { return _SubLocation; } set { _SubLocation = value; } }
        [LanguageDescription("This is a code that identifies a batch.")]
        [LanguageDisplayName("BatchCode")]
        [SystemField]
        public virtual string BatchCode { get { return _BatchCode; } set { _BatchCode = value; } }
        /// <summary>
        /// Three states: null means unknown, which differs from an explicit false.
        /// </summary>
        [LanguageDescription("This indicates the transaction is related to a pre-sold values.")]
        [SystemField]
        [LanguageDisplayName("IsPreSold")]
        public virtual bool? IsPreSold { get { return _IsPreSold; } set { _IsPreSold = value; } }
        [LanguageDisplayName("Article type code")]
        [SystemField]
        [LanguageDescription("This is a code that identifies the type of the stock e.g. Unclassified, Materials, Intermediate, Finished product.")]
        public virtual string ArticleTypeCode { get { return _ArticleTypeCode; } set { _ArticleTypeCode = value; } }
        /// <summary>
        /// Stored as a separate figure; the class does not subtract it from LCMTotalValueFC or any
        /// other value.
        /// </summary>
        [LanguageDisplayName("Total duties amount (FC)")]
        [LanguageDescription("This is the amount in foreign currency by which the value must be reduced because of payable duties.")]
        [SystemField]
        public virtual decimal? TotalDutiesAmountFC { get { return _TotalDutiesAmountFC; } set { _TotalDutiesAmountFC = value; } }
        /// <summary>
        /// Independent of AgeDate; neither date is computed from the other or from TransactionDate.
        /// </summary>
        [LanguageDisplayName("Best before date")]
        [SystemField]
        [LanguageDescription("This date contains the expiry date i.c. the utmost date until which the article is usable.")]
        public virtual DateTime? BestBeforeDate { get { return _BestBeforeDate; } set { _BestBeforeDate = value; } }
        [SystemField]
        [LanguageDescription("This is a code or description that determines the material(s) used to package the article.")]
        [LanguageDisplayName("Storage medium")]
        public virtual string StorageMedium { get { return _StorageMedium; } set { _StorageMedium = value; } }
        [LanguageDescription("This is a code or description that contains extra information about category classification of the article.")]
        [SystemField]
        [LanguageDisplayName("Article category")]
        public virtual string ArticleCategory { get { return _ArticleCategory; } set { _ArticleCategory = value; } }
    }
    /// <summary>
    /// Holds a tax code with its rate and two general ledger accounts, registered as ImportTaxCode
    /// in the General display group, with the same flat field-and-property layout as
    /// StockTransaction.
    /// </summary>
    [Entity("ImportTaxCode", IsPersistent = false, DisplayGroup = "General")]
    [LanguageDisplayName("Tax codes")]
    [LanguageDescription("Tax code")]
    public class TaxCode : CompanyTableBase
    {
        private string _Code;
        private string _Description;
        /// <summary>
        /// Nullable with no range or scale check, so a missing rate stays null instead of becoming
        /// 0.
        /// </summary>
        private decimal? _TaxRate;
        private string _SalesGLAccountCode;
        private GLAccount _SalesGLAccount;
        private string _PurchasesGLAccountCode;
        private GLAccount _PurchasesGLAccount;
        public TaxCode() : base() { }
        /// <summary>
        /// Unlike StockTransaction.Code, this key carries no AlwaysImport attribute.
        /// </summary>
        [LanguageDescription("Code")]
        [SystemField]
        [PrimaryKey(0)]
        [LanguageDisplayName("Code")]
        public override string Code { get { return _Code; } set { _Code = value; } }
        [SystemField]
        [LanguageDescription("Description")]
        [LanguageDisplayName("Description")]
        public virtual string Description { get { return _Description; } set { _Description = value; } }
        [SystemField]
        [LanguageDescription("TaxRate")]
        [LanguageDisplayName("TaxRate")]
        public virtual decimal? TaxRate { get { return _TaxRate; } set { _TaxRate = value; } }
        /// <summary>
        /// Both account keys pass 0 as a second ForeignKey argument, which the foreign keys in
        /// StockTransaction do not. Each points at its own GLAccount property, so sales and
        /// purchases can reference different accounts.
        /// </summary>
        [LanguageDisplayName("SalesGLAccountCode")]
        [SystemField]
        [ForeignKey("SalesGLAccount", 0)]
        [LanguageDescription("SalesGLAccountCode")]
        public virtual string SalesGLAccountCode { get { return _SalesGLAccountCode; } set { _SalesGLAccountCode = value; } }
        /// <summary>
        /// Set independently of SalesGLAccountCode; reading it does not look anything up from the
        /// code.
        /// </summary>
        public GLAccount SalesGLAccount { get { return _SalesGLAccount; } set { _SalesGLAccount = value; } }
        [ForeignKey("PurchasesGLAccount", 0)]
        [LanguageDescription("PurchasesGLAccountCode")]
        [SystemField]
        [LanguageDisplayName("PurchasesGLAccountCode")]
        public virtual string PurchasesGLAccountCode { get { return _PurchasesGLAccountCode; } set { _PurchasesGLAccountCode = value; } }
        /// <summary>
        /// Not virtual, like SalesGLAccount, unlike the navigation properties Stock and FCCurrency.
        /// </summary>
        public GLAccount PurchasesGLAccount { get { return _PurchasesGLAccount; } set { _PurchasesGLAccount = value; } }
    }
    #endregion
    #region TempModel
    /// <summary>
    /// Registered as TempCrDownload in the Temp data group. It does not derive from
    /// CompanyTableBase, so its Code is an ordinary property rather than an override, and base()
    /// here runs the object constructor. All three properties carry NecessaryForRetrieval and
    /// SystemField, with no display names or descriptions.
    /// </summary>
    [Entity("TempCrDownload", IsPersistent = false, DisplayGroup = "Temp data")]
    public class TempCrDownload
    {
        private string _Code;
        /// <summary>
        /// A plain int rather than a nullable one, so it reads 0 until assigned, and an unset value
        /// cannot be told apart from an explicit 0.
        /// </summary>
        private int _TypeEnum;
        private string _MatchId;
        public TempCrDownload() : base() { }
        /// <summary>
        /// Primary key at position 0, like the other two entities; being a plain string it stays
        /// null until a caller sets it.
        /// </summary>
        [PrimaryKey(0)]
        [NecessaryForRetrieval]
        [SystemField]
        public string Code { get{ return _Code; } set{ _Code = value; } }
        [SystemField]
        [NecessaryForRetrieval]
        public int TypeEnum { get{ return _TypeEnum; } set{ _TypeEnum = value; } }
        [NecessaryForRetrieval]
        [SystemField]
        public string MatchId { get{ return _MatchId; } set{ _MatchId = value; } }
    }
    #endregion
}
