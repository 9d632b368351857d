/*
 * Holds one stock item as an entity class: a primary-key code, descriptions, posting group codes,
 * unit, pricing, vendor and tax fields. Every property is a plain get/set over its own backing
 * field, with no validation and no logic between fields. For example, TaxRate is not derived from
 * TaxCode, and UnitPrice is not checked against UnitSellCost. The class is marked obsolete in
 * favour of Stock, and like the payment classes its Entity attribute sets IsPersistent = false.
 */
using System;
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Because the error flag is false, code that uses StockItem gets a compiler warning rather
    /// than an error, so it still builds.
    /// </summary>
    [Obsolete("Use Stock instead!", false)]
    [LanguageDisplayName("StockItem (TODO)")]
    [LanguageDescription("Stock Item")]
    [Entity("ImportStockItem", IsPersistent = false, DisplayGroup = "Stock")]
    public class StockItem : CompanyTableBase
    {
        private string _code;

        private string _description;

        private string _inventoryPostingGroupCode;

        private string _genericProductPostingGroupCode;

        private string _searchDescription;

        private string _unitOfMeasurement;

        /// <summary>
        /// Money and rate values are nullable decimals, so a missing value stays null instead of
        /// becoming 0.
        /// </summary>
        private decimal? _unitPrice;

        private decimal? _unitSellCost;

        /// <summary>
        /// VendorCode and VendorStockItemCode are plain strings with no ForeignKey attribute,
        /// unlike PaymentCondition.PaymentMethodCode.
        /// </summary>
        private string _vendorCode;

        private string _vendorStockItemCode;

        /// <summary>
        /// TaxCode and TaxRate are stored independently, so changing one does not change the other.
        /// </summary>
        private string _taxCode;

        private decimal? _taxRate;

        public StockItem() { }

        [PrimaryKey(0)]
        [LanguageDescription("This field identifies a item")]
        [SystemField]
        [LanguageDisplayName("Stock Item code")]
        public override string Code
        {
            get
            {
                return _code;
            }

            set
            {
                _code = value;
            }
        }

        [LanguageDescription("Description of the Item")]
        [LanguageDisplayName("Stock Item description")]
        [SystemField]
        public virtual string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// From here on, the properties carry only SystemField, without the display name and
        /// description attributes that Code and Description have.
        /// </summary>
        [SystemField]
        public virtual string InventoryPostingGroupCode
        {
            get
            {
                return _inventoryPostingGroupCode;
            }

            set
            {
                _inventoryPostingGroupCode = value;
            }
        }

        [SystemField]
        public virtual string GenericProductPostingGroupcode
        {
            get
            {
                return _genericProductPostingGroupCode;
            }

            set
            {
                _genericProductPostingGroupCode = value;
            }
        }

        [SystemField]
        public virtual string SearchDescription
        {
            get
            {
                return _searchDescription;
            }

            set
            {
                _searchDescription = value;
            }
        }

        [SystemField]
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

        [SystemField]
        public virtual decimal? UnitPrice
        {
            get
            {
                return _unitPrice;
            }

            set
            {
                _unitPrice = value;
            }
        }

        [SystemField]
        public virtual decimal? UnitSellCost
        {
            get
            {
                return _unitSellCost;
            }

            set
            {
                _unitSellCost = value;
            }
        }

        [SystemField]
        public virtual string VendorCode
        {
            get
            {
                return _vendorCode;
            }

            set
            {
                _vendorCode = value;
            }
        }

        [SystemField]
        public virtual string VendorStockItemCode
        {
            get
            {
                return _vendorStockItemCode;
            }

            set
            {
                _vendorStockItemCode = value;
            }
        }

        [SystemField]
        public virtual string TaxCode
        {
            get
            {
                return _taxCode;
            }

            set
            {
                _taxCode = value;
            }
        }

        /// <summary>
        /// An item with no rate set returns null rather than 0, and arithmetic on that null also
        /// yields null through C#'s lifted operators.
        /// </summary>
        [SystemField]
        public virtual decimal? TaxRate
        {
            get
            {
                return _taxRate;
            }

            set
            {
                _taxRate = value;
            }
        }
    }
}
