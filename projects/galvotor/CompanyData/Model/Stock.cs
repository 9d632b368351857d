/*
 * Stock holds one imported stock line: the article's identity, its quantity and
 * lower-of-cost-or-market values, where it is stored, and a few free fields. Every property is a
 * plain get/set over a private backing field, with no validation or derivation, so consistency
 * between related values rests entirely on whoever fills the object. Two code/object pairs,
 * FCCurrencyCode with FCCurrency and ArticleLocationCountryCode with ArticleLocationCountry, are
 * linked only by ForeignKey attributes that name the object property. StockTransactions is a child
 * list tied to this line through CollectionForeignKey, and the Entity attribute places the class
 * in the "Stock" display group as a non-persistent import entity.
 */
using System;
using System.Collections.Generic;
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Import-only stock line. The same ArticleCode may appear on several lines, one per storage
    /// location, so uniqueness rests on Code alone.
    /// </summary>
    [LanguageDisplayName("Stock")]
    [LanguageDescription("Stock")]
    [Entity("ImportStock", IsPersistent = false, DisplayGroup = "Stock")]
    public class Stock : CompanyTableBase
    {
        /// <summary>
        /// Backing field for the primary key; it starts null and the setter stores any value,
        /// including null or an empty string.
        /// </summary>
        private string _code;

        /// <summary>
        /// Filled through CollectionForeignKey("Stock"): transactions whose Stock reference points
        /// at this line. It stays null until assigned; nothing here creates an empty list.
        /// </summary>
        private IList<StockTransaction> _stockTransactions;

        private string _articleCode;

        private string _articleDescription;

        private string _articleGroupCode;

        /// <summary>
        /// LCM is the lower of cost and market value per unit, in the line's foreign currency
        /// (FCCurrencyCode).
        /// </summary>
        private decimal? _lcmUnitValueFC;

        /// <summary>
        /// Nullable so that an absent quantity stays distinct from zero; in C# a product with a
        /// null operand is null, so Quantity × LCMUnitValueFC has no value when either side is
        /// missing.
        /// </summary>
        private decimal? _quantity;

        /// <summary>
        /// Quantity carries no unit of its own, so it can only be read together with this string.
        /// </summary>
        private string _unitOfMeasurement;

        /// <summary>
        /// The description requires LCMTotalValueFC = Quantity × LCMUnitValueFC, for example 12 ×
        /// 2.50 = 30.00. No setter computes or checks it, so importers must supply consistent
        /// values.
        /// </summary>
        private decimal? _lcmTotalValueFC;

        /// <summary>
        /// Base-currency total. There is no stored exchange rate here, so it cannot be derived from
        /// the FC fields and must be imported.
        /// </summary>
        private decimal? _lcmTotalValueBC;

        /// <summary>
        /// Raw currency code as imported; the ForeignKey attribute on FCCurrencyCode names
        /// FCCurrency as the property that receives the resolved object.
        /// </summary>
        private string _fcCurrencyCode;

        /// <summary>
        /// Stays null until something assigns a Currency; the getter never looks it up from
        /// _fcCurrencyCode.
        /// </summary>
        private Currency _fcCurrency;

        /// <summary>
        /// Null means no ageing date was supplied.
        /// </summary>
        private DateTime? _ageDate;

        /// <summary>
        /// Plain location text; unlike the country code beside it, the property carries no
        /// ForeignKey attribute, so no location object is resolved from it.
        /// </summary>
        private string _articleLocationCode;

        /// <summary>
        /// Raw country code paired with _articleLocationCountry below, in the same pattern as the
        /// currency code and Currency object.
        /// </summary>
        private string _articleLocationCountryCode;

        private Country _articleLocationCountry;

        /// <summary>
        /// MainLocation and SubLocation are separate strings; nothing here checks that a
        /// sublocation belongs to its main location.
        /// </summary>
        private string _mainLocation;

        private string _subLocation;

        private bool? _isPreSold;

        private string _articleTypeCode;

        /// <summary>
        /// No net value is computed here; a reader wanting the reduced value subtracts it, e.g. a
        /// total of 30.00 with duties of 5.00 gives 25.00.
        /// </summary>
        private decimal? _totalDutiesAmountFC;

        /// <summary>
        /// Independent of AgeDate; no ordering between the two dates is checked.
        /// </summary>
        private DateTime? _bestBeforeDate;

        private string _storageMedium;

        private string _articleCategory;

        private string _freeField1;

        private string _freeField2;

        private string _freeField3;

        /// <summary>
        /// Leaves every field null, StockTransactions included, so callers must check for null
        /// before enumerating that list.
        /// </summary>
        public Stock() { }

        /// <summary>
        /// PrimaryKey(0) makes Code the only key member declared in this class; the property
        /// overrides Code from CompanyTableBase.
        /// </summary>
        [LanguageDescription("This field identifies a item.")]
        [SystemField]
        [LanguageDisplayName("Stock code")]
        [PrimaryKey(0)]
        public override string Code
        {
            get
            {
                return _code;
            }

            // Stores the value as given, without trimming or case normalisation.
            set
            {
                _code = value;
            }
        }

        /// <summary>
        /// The ORM resolves the collection by the child's "Stock" reference, so renaming that
        /// member on StockTransaction breaks the link.
        /// </summary>
        [CollectionForeignKey("Stock")]
        public IList<StockTransaction> StockTransactions
        {
            // Returns the stored list reference itself, so items added through it change this
            // Stock's collection directly.
            get
            {
                return _stockTransactions;
            }

            // Replaces the whole list reference; assigning null makes the property null again.
            set
            {
                _stockTransactions = value;
            }
        }

        /// <summary>
        /// ArticleCode has no ForeignKey attribute, so no article entity is resolved from it.
        /// </summary>
        [LanguageDisplayName("ArticleCode")]
        [LanguageDescription("The article number used in your administration. An article number can occur multiple times in an inventory list, excluding articles per storage location.")]
        [SystemField]
        public virtual string ArticleCode
        {
            get
            {
                return _articleCode;
            }

            set
            {
                _articleCode = value;
            }
        }

        [LanguageDescription("A description of the article.")]
        [SystemField]
        [LanguageDisplayName("ArticleDescription")]
        public virtual string ArticleDescription
        {
            get
            {
                return _articleDescription;
            }

            set
            {
                _articleDescription = value;
            }
        }

        /// <summary>
        /// A plain string with no ForeignKey attribute, so no group entity is looked up from it.
        /// </summary>
        [LanguageDisplayName("ArticleGroupCode")]
        [SystemField]
        [LanguageDescription("A description of the article group to which the article belongs.")]
        public virtual string ArticleGroupCode
        {
            get
            {
                return _articleGroupCode;
            }

            set
            {
                _articleGroupCode = value;
            }
        }

        /// <summary>
        /// Unit value in the currency named by FCCurrencyCode; when that code is null the currency
        /// of this amount is unknown.
        /// </summary>
        [LanguageDisplayName("LCMUnitValueFC")]
        [SystemField]
        [LanguageDescription("Lower of Cost or Market (LCM) price per unit: Holds the value of Cost or market value (LCM) per unit of this article. Inventory value is estimated on the minimum of Cost and Market value. Market Value = current cost of replacement. ")]
        public virtual decimal? LCMUnitValueFC
        {
            get
            {
                return _lcmUnitValueFC;
            }

            set
            {
                _lcmUnitValueFC = value;
            }
        }

        [LanguageDescription("The quantity of this article in stock.")]
        [LanguageDisplayName("Quantity")]
        [SystemField]
        public virtual decimal? Quantity
        {
            get
            {
                return _quantity;
            }

            set
            {
                _quantity = value;
            }
        }

        [LanguageDisplayName("UnitOfMeasurement")]
        [SystemField]
        [LanguageDescription("The unit used to indicate the quantity in stock.")]
        public virtual string UnitOfMeasurement
        {
            get
            {
                return _unitOfMeasurement;
            }

            set
            {
                _unitOfMeasurement = value;
            }
        }

        [LanguageDisplayName("LCMTotalValueFC")]
        [LanguageDescription("LCM total stock value in foreign currency: The LCM total value of the article stock in foreign currency. The following formula must be valid: LCMTotalValueFC  = Quantity  x  LCMUnitValueFC")]
        [SystemField]
        public virtual decimal? LCMTotalValueFC
        {
            // Returns the stored total, never the computed product, so a mismatched imported total
            // is read back unchanged.
            get
            {
                return _lcmTotalValueFC;
            }

            set
            {
                _lcmTotalValueFC = value;
            }
        }

        /// <summary>
        /// No currency code accompanies this total; the base currency is not named anywhere in this
        /// class.
        /// </summary>
        [SystemField]
        [LanguageDescription("LCM total stock value in base currency: The LCM total value of the article stock in base currency.")]
        [LanguageDisplayName("LCMTotalValueBC")]
        public virtual decimal? LCMTotalValueBC
        {
            get
            {
                return _lcmTotalValueBC;
            }

            set
            {
                _lcmTotalValueBC = value;
            }
        }

        /// <summary>
        ///     Child: <c>public Currency FCCurrency { get; set; }</c>
        /// </summary>
        [SystemField]
        [AlwaysImport]
        [LanguageDisplayName("CurrencyCodeFC")]
        [LanguageDescription("Currency: the currency of the inventory article.")]
        [ForeignKey("FCCurrency")]
        public virtual string FCCurrencyCode
        {
            // Returns only the raw code; it does not consult FCCurrency when the code is null.
            get
            {
                return _fcCurrencyCode;
            }

            set
            {
                _fcCurrencyCode = value;
            }
        }

        /// <summary>
        /// Resolved Currency for FCCurrencyCode. Assigning it does not change FCCurrencyCode, so
        /// the code and the object must be kept in step by the caller.
        /// </summary>
        public Currency FCCurrency
        {
            // Returns whatever was last assigned, even if that Currency no longer matches
            // FCCurrencyCode.
            get
            {
                return _fcCurrency;
            }

            set
            {
                _fcCurrency = value;
            }
        }

        /// <summary>
        /// Reference date for stock ageing; this may differ from any transaction date.
        /// </summary>
        [LanguageDisplayName("AgeDate")]
        [SystemField]
        [LanguageDescription("The date that should be used to calculate the age of the stock.")]
        public virtual DateTime? AgeDate
        {
            get
            {
                return _ageDate;
            }

            set
            {
                _ageDate = value;
            }
        }

        [LanguageDisplayName("ArticleLocationCode")]
        [LanguageDescription("Holds the location/place/warehouse where goods are stored.")]
        [SystemField]
        public virtual string ArticleLocationCode
        {
            // Returned exactly as imported; MainLocation and SubLocation are not combined into it.
            get
            {
                return _articleLocationCode;
            }

            set
            {
                _articleLocationCode = value;
            }
        }

        /// <summary>
        ///     Child: <c>public Country ArticleLocationCountry { get; set; }</c>
        /// </summary>
        [LanguageDisplayName("ArticleLocationCountryCode")]
        [ForeignKey("ArticleLocationCountry")]
        [SystemField]
        [AlwaysImport]
        [LanguageDescription("Country code of the storage location. This must be the commonly used ISO-country code.")]
        public virtual string ArticleLocationCountryCode
        {
            get
            {
                return _articleLocationCountryCode;
            }

            // Stores the code without checking it against ISO codes or its length.
            set
            {
                _articleLocationCountryCode = value;
            }
        }

        /// <summary>
        /// Resolved Country for ArticleLocationCountryCode; it is independent of the code field
        /// once set.
        /// </summary>
        public Country ArticleLocationCountry
        {
            // Stays null until assigned; the getter does not resolve it from
            // ArticleLocationCountryCode.
            get
            {
                return _articleLocationCountry;
            }

            set
            {
                _articleLocationCountry = value;
            }
        }

        [LanguageDescription("Main location storage.")]
        [SystemField]
        [LanguageDisplayName("MainLocation")]
        public virtual string MainLocation
        {
            get
            {
                return _mainLocation;
            }

            set
            {
                _mainLocation = value;
            }
        }

        [SystemField]
        [LanguageDescription("Sublocation storage (within the main location).")]
        [LanguageDisplayName("SubLocation")]
        public virtual string SubLocation
        {
            get
            {
                return _subLocation;
            }

            set
            {
                _subLocation = value;
            }
        }

        /// <summary>
        /// A tri-state value: null means not supplied, which is distinct from false.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("PreSold")]
        [LanguageDescription("Presold: Indicates if the article was presold.")]
        public virtual bool? IsPreSold
        {
            get
            {
                // Callers reading this as a plain bool must decide how to treat null, for example
                // with GetValueOrDefault, which turns null into false.
                return _isPreSold;
            }

            set
            {
                _isPreSold = value;
            }
        }

        /// <summary>
        /// The description lists example types, but the property accepts any string; nothing
        /// restricts it to that set.
        /// </summary>
        [SystemField]
        [LanguageDescription("Goods type: Indicates the type of article e.g. Unclassified, Materials, Intermediate, Finished product.")]
        [LanguageDisplayName("ArticleTypeCode")]
        public virtual string ArticleTypeCode
        {
            get
            {
                return _articleTypeCode;
            }

            set
            {
                _articleTypeCode = value;
            }
        }

        /// <summary>
        /// This amount reduces the stock value, in the same foreign currency as LCMTotalValueFC.
        /// </summary>
        [SystemField]
        [LanguageDescription("Amount of duties: The amount in foreign currency by which the value must be reduced because of payable duties.")]
        [LanguageDisplayName("TotalDutiesAmountFC")]
        public virtual decimal? TotalDutiesAmountFC
        {
            // Kept in the same currency as the LCM values, so a base-currency reader has no stored
            // rate to convert it with.
            get
            {
                return _totalDutiesAmountFC;
            }

            set
            {
                _totalDutiesAmountFC = value;
            }
        }

        [LanguageDescription("Expiry date: The utmost date until which the article is usable.")]
        [SystemField]
        [LanguageDisplayName("BestBeforeDate")]
        public virtual DateTime? BestBeforeDate
        {
            // Nullable; null means the article has no expiry date recorded.
            get
            {
                return _bestBeforeDate;
            }

            set
            {
                _bestBeforeDate = value;
            }
        }

        [LanguageDisplayName("StorageMedium")]
        [LanguageDescription("Packaging material: The material(s) used to package the article.")]
        [SystemField]
        public virtual string StorageMedium
        {
            // Free text with no lookup or fixed list of values.
            get
            {
                return _storageMedium;
            }

            set
            {
                _storageMedium = value;
            }
        }

        [LanguageDescription("Article category: Holds extra information about category classification of articles.")]
        [SystemField]
        [LanguageDisplayName("ArticleCategory")]
        public virtual string ArticleCategory
        {
            // Free text like StorageMedium; no category entity is linked.
            get
            {
                return _articleCategory;
            }

            set
            {
                _articleCategory = value;
            }
        }

        /// <summary>
        /// The free fields carry no fixed meaning; their content is whatever the source system
        /// exports.
        /// </summary>
        [SystemField]
        [LanguageDescription("Extra free field 1.")]
        [LanguageDisplayName("Freefield1")]
        public virtual string FreeField1
        {
            get
            {
                return _freeField1;
            }

            set
            {
                _freeField1 = value;
            }
        }

        /// <summary>
        /// Follows the same pattern as FreeField1: a nullable string with no fixed meaning or
        /// validation.
        /// </summary>
        [LanguageDisplayName("Freefield2")]
        [SystemField]
        [LanguageDescription("Extra free field 2.")]
        public virtual string FreeField2
        {
            get
            {
                return _freeField2;
            }

            set
            {
                _freeField2 = value;
            }
        }

        /// <summary>
        /// Same as FreeField1 and FreeField2; a fourth free field would need its own backing field
        /// and the same attributes.
        /// </summary>
        [LanguageDisplayName("Freefield3")]
        [SystemField]
        [LanguageDescription("Extra free field 3.")]
        public virtual string FreeField3
        {
            get
            {
                return _freeField3;
            }

            set
            {
                _freeField3 = value;
            }
        }
    }
}
