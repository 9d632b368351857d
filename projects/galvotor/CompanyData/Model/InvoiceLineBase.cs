/*
 * Holds the shared fields of an invoice line: quantity, monetary amounts, order and delivery
 * references, prices, item identification and tax category. Every member is a plain property over
 * a private backing field with no validation or calculation, so each value is stored exactly as a
 * caller sets it. Most properties are virtual and most carry attributes giving a display name and
 * description text. The tax category is held twice, as a code string and as a TaxCode object, and
 * the two are set separately.
 */
using System;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Abstract, so only derived line types are created; unlike InvoiceTaxLineBase it declares no
    /// Code override or primary key of its own.
    /// </summary>
    public abstract class InvoiceLineBase : CompanyTableBase
    {
        /// <summary>
        /// Protected and empty, so every field starts as null until a subclass or caller sets it.
        /// </summary>
        protected InvoiceLineBase() { }
        /// <summary>
        /// Kept as text, so line numbers compare as strings: "10" sorts before "2".
        /// </summary>
        private string _LineNumber;
        [SystemField, LanguageDisplayName("Line number"), LanguageDescription("Line number")]
        public virtual string LineNumber { get => _LineNumber; set => _LineNumber = value; }

        private string _Note;
        [SystemField, LanguageDisplayName("Note"), LanguageDescription("Note")]
        public virtual string Note { get => _Note; set => _Note = value; }

        /// <summary>
        /// Nullable, so a line with no quantity given (null) is kept distinct from a quantity of 0.
        /// </summary>
        private decimal? _Quantity;
        [SystemField, LanguageDisplayName("Quantity"), LanguageDescription("Quantity")]
        public virtual decimal? Quantity { get => _Quantity; set => _Quantity = value; }

        private string _QuantityUnitCode;
        [SystemField, LanguageDisplayName("QuantityUnitCode"), LanguageDescription("Quantity unit code")]
        public virtual string QuantityUnitCode { get => _QuantityUnitCode; set => _QuantityUnitCode = value; }

        /// <summary>
        /// The amounts from here to LineTotalAmountFC are independent stored values; setting one
        /// never updates another, so code that changes the net amount must also set the combined
        /// and total fields itself.
        /// </summary>
        private decimal? _LineNetAmountFC;
        [SystemField, LanguageDisplayName("NetAmount"), LanguageDescription("Net amount without taxes and Allowances/Charges")]
        public virtual decimal? LineNetAmountFC { get => _LineNetAmountFC; set => _LineNetAmountFC = value; }

        /// <summary>
        /// Its description gives the sign rule: allowances are negative and charges positive, so an
        /// allowance of 10 is stored as -10.
        /// </summary>
        private decimal? _LineDiscountAmountFC;
        [SystemField, LanguageDisplayName("DiscountAmount"), LanguageDescription("Subtotal line allowance(-) and line charge(+)")]
        public virtual decimal? LineDiscountAmountFC { get => _LineDiscountAmountFC; set => _LineDiscountAmountFC = value; }

        /// <summary>
        /// By its description this is the net amount with line allowances/charges applied, e.g. net
        /// 100 with a line amount of -10 would be 90, but nothing here computes or checks that sum.
        /// </summary>
        private decimal? _LineNetAmountFCWithLineDiscountAmountFC;
        [SystemField, LanguageDisplayName("NetAmountPlusLineALC"), LanguageDescription("Net amount with line allowances/charges")]
        public virtual decimal? LineNetAmountFCWithLineDiscountAmountFC { get => _LineNetAmountFCWithLineDiscountAmountFC; set => _LineNetAmountFCWithLineDiscountAmountFC = value; }

        private decimal? _LineInvoiceDiscountAmountFC;
        [SystemField, LanguageDisplayName("InvoiceDiscountAmount"), LanguageDescription("Subtotal invoice allowance(-) and line charge(+)")]
        public virtual decimal? LineInvoiceDiscountAmountFC { get => _LineInvoiceDiscountAmountFC; set => _LineInvoiceDiscountAmountFC = value; }

        /// <summary>
        /// Likewise not derived here: continuing the example, an invoice-level -5 on that line
        /// gives 85 only if the caller stores 85.
        /// </summary>
        private decimal? _LineNetAmountFCWithLineAndInvoiceDiscountAmountFC;
        [SystemField, LanguageDisplayName("NetAmountPlusLineAndInvoiceALC"), LanguageDescription("Net amount with line and invoice allowances/charges")]
        public virtual decimal? LineNetAmountFCWithLineAndInvoiceDiscountAmountFC { get => _LineNetAmountFCWithLineAndInvoiceDiscountAmountFC; set => _LineNetAmountFCWithLineAndInvoiceDiscountAmountFC = value; }

        private decimal? _LineVATAmountFC;
        [SystemField,LanguageDisplayName("VATAmount"), LanguageDescription("Amount tax/vat")]
        public virtual decimal? LineVATAmountFC { get => _LineVATAmountFC; set => _LineVATAmountFC = value; }

        /// <summary>
        /// Described as including VAT; it equals the net plus LineVATAmountFC only when the caller
        /// sets it that way.
        /// </summary>
        private decimal? _LineTotalAmountFC;
        [SystemField,LanguageDisplayName("Amount"), LanguageDescription("Total amount including VAT")]
        public virtual decimal? LineTotalAmountFC { get => _LineTotalAmountFC; set => _LineTotalAmountFC = value; }


        /// <summary>
        /// The only scalar property here not declared virtual, so subclasses cannot override it.
        /// </summary>
        private DateTime? _SalesOrderDate;
        [SystemField, LanguageDisplayName("Sales order date"), LanguageDescription("Sales order date")]
        public DateTime? SalesOrderDate { get => _SalesOrderDate; set => _SalesOrderDate = value; }

        private string _SalesOrderCode;
        [SystemField, LanguageDisplayName("Sales order code"), LanguageDescription("Sales order code or number")]
        public virtual string SalesOrderCode { get => _SalesOrderCode; set => _SalesOrderCode = value; }

        private string _PurchaseOrderCode;
        [SystemField, LanguageDisplayName("Purchase order code"), LanguageDescription("Purchase order code or number")]
        public virtual string PurchaseOrderCode { get => _PurchaseOrderCode; set => _PurchaseOrderCode = value; }

        private string _DeliveryNoteNumber;
        [SystemField, LanguageDisplayName("Delivery note number"), LanguageDescription("Delivery note number of packing slip number")]
        public virtual string DeliveryNoteNumber { get => _DeliveryNoteNumber; set => _DeliveryNoteNumber = value; }

        private DateTime? _DeliveryNoteDate;
        [SystemField, LanguageDisplayName("Delivery note date"), LanguageDescription("Delivery note date")]
        public virtual DateTime? DeliveryNoteDate { get => _DeliveryNoteDate; set => _DeliveryNoteDate = value; }

        private DateTime? _DeliveryDate;
        [SystemField, LanguageDisplayName("Delivery date"), LanguageDescription("Delivery date")]
        public virtual DateTime? DeliveryDate { get => _DeliveryDate; set => _DeliveryDate = value; }


        /// <summary>
        /// Both prices are stored separately and are not tied to TaxRate; changing the rate leaves
        /// them unchanged.
        /// </summary>
        private decimal? _PriceExclusiveVat;
        [SystemField, LanguageDisplayName("Price exclusive vat"), LanguageDescription("PriceExclusiveVat")]
        public virtual decimal? PriceExclusiveVat { get => _PriceExclusiveVat; set => _PriceExclusiveVat = value; }

        private decimal? _PriceInclusiveVat;
        [SystemField, LanguageDisplayName("Price inclusive vat"), LanguageDescription("PriceInclusiveVat")]
        public virtual decimal? PriceInclusiveVat { get => _PriceInclusiveVat; set => _PriceInclusiveVat = value; }

        private string _PriceUnitCode;
        [SystemField, LanguageDisplayName("Price Unit code"), LanguageDescription("Price Unit code")]
        public virtual string PriceUnitCode { get => _PriceUnitCode; set => _PriceUnitCode = value; }

        /// <summary>
        /// Held as a string rather than a number, so any arithmetic needs parsing first and a
        /// non-numeric value is not rejected here.
        /// </summary>
        private string _PriceUnitFactor;
        [SystemField, LanguageDisplayName("Price Unit factor"), LanguageDescription("Price Unit factor")]
        public virtual string PriceUnitFactor { get => _PriceUnitFactor; set => _PriceUnitFactor = value; }


        private string _ItemCode;
        [SystemField, LanguageDisplayName("Item code"), LanguageDescription("Item code")]
        public virtual string ItemCode { get => _ItemCode; set => _ItemCode = value; }


        private string _ItemDescription;
        [SystemField, LanguageDisplayName("Item description"), LanguageDescription("Item description")]
        public virtual string ItemDescription { get => _ItemDescription; set => _ItemDescription = value; }


        private string _ProjectCode;
        [SystemField, LanguageDisplayName("Project code/number"), LanguageDescription("Project code/number")]
        public virtual string ProjectCode { get => _ProjectCode; set => _ProjectCode = value; }


        private string _ItemGTIN;
        [SystemField, LanguageDisplayName("ItemGTIN"), LanguageDescription("Item GTIN is the Global Trade Item Number (aka EAN). It can be used by a company to uniquely identify all of its trade items. GS1 defines trade items as products or services that are priced, ordered or invoiced at any point in the supply chain, see http://www.gs1.org/gtin.")]
        public virtual string ItemGTIN { get => _ItemGTIN; set => _ItemGTIN = value; }

        private string _ItemIntraStatNumber;
        [SystemField, LanguageDisplayName("Item intrastat number"), LanguageDescription("Item intrastat number")]
        public virtual string ItemIntraStatNumber { get => _ItemIntraStatNumber; set => _ItemIntraStatNumber = value; }


        private string _ItemSerialNumber;
        [SystemField, LanguageDisplayName("Item serial number"), LanguageDescription("Item serial number")]
        public virtual string ItemSerialNumber { get => _ItemSerialNumber; set => _ItemSerialNumber = value; }


        private string _ItemProductGroupCode;
        [SystemField, LanguageDisplayName("Item product group code"), LanguageDescription("Item product group code")]
        public virtual string ItemProductGroupCode { get => _ItemProductGroupCode; set => _ItemProductGroupCode = value; }


        private string _ItemProductGroupName;
        [SystemField, LanguageDisplayName("Item product group name"), LanguageDescription("Item product group name")]
        public virtual string ItemProductGroupName { get => _ItemProductGroupName; set => _ItemProductGroupName = value; }

        /// <summary>
        /// The ForeignKey attribute names "TaxCode", the object property below; their setters are
        /// independent, so assigning a TaxCode object does not change this code string, nor the
        /// reverse.
        /// </summary>
        private string _TaxCodeCode;
        [SystemField, LanguageDisplayName("Tax category"), LanguageDescription("Tax category code"), ForeignKey("TaxCode")]
        public virtual string TaxCodeCode { get => _TaxCodeCode; set => _TaxCodeCode = value; }

        /// <summary>
        /// Carries no attributes and is not virtual, unlike the scalar fields around it.
        /// </summary>
        private TaxCode _TaxCode;
        public TaxCode TaxCode { get => _TaxCode; set => _TaxCode = value; }

        /// <summary>
        /// A separate value from the TaxCode object and not filled from it here, so the two can
        /// disagree.
        /// </summary>
        private decimal? _TaxRate;
        [SystemField, LanguageDisplayName("Tax rate"), LanguageDescription("Tax rate")]
        public virtual decimal? TaxRate { get => _TaxRate; set => _TaxRate = value; }
    }
}
