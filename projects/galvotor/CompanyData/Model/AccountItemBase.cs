/*
 * An abstract base record for account items that carries the invoice, currency amount, payment,
 * discount and document-retrieval fields its subclasses share. It derives from CompanyTableBase
 * and implements IFileReferenceField. Each field is an auto-property tagged with attributes for
 * display names and descriptions. The attributes also mark system fields, foreign keys, values to
 * always import, and values needed for retrieval. Each related record is linked by a string code
 * tagged ForeignKey with the name of a companion object property. That object property is a
 * separate, untagged auto-property, so setting one never updates the other here.
 */
using System;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Common.Objects;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model{
	/// <summary>
	/// The <c>Base class of all account items: (AccountItem; VATItem, etc)</c>
	/// </summary>
	public abstract class AccountItemBase: CompanyTableBase, IFileReferenceField{
			
		/// <summary>
		/// Declared abstract override, so the base class already has a Code member and every
		/// concrete subclass must supply its own storage for it.
		/// </summary>
		[SystemFieldAttribute]
		[LanguageDisplayName("Code")]
		[LanguageDescriptionAttribute("This is a unique identification of the account item.")]
		public abstract override string Code {get; set;}
		
		/// <summary>
		/// Holds only the key. The ForeignKey argument names the Journal property below, which is
		/// where the loaded record itself lives.
		/// </summary>
		[SystemField]
		[ForeignKey("Journal")]
		[LanguageDisplayName("JournalCode")]
		[LanguageDescriptionAttribute("The code of the journal where the item was posted.")]
		public virtual string JournalCode { get; set; }
		
		/// <summary>
		/// Not virtual and carries no SystemField tag, unlike the code properties. It is a plain
		/// holder that this class never fills or syncs with JournalCode.
		/// </summary>
		public Journal Journal { get; set; }
		
		[SystemFieldAttribute]
		[LanguageDisplayName("InvoiceNumber")]
		[LanguageDescriptionAttribute("This is a external identification of the account item.")]
		public virtual string InvoiceNumber { get; set; }
		
		/// <summary>
		/// Stored independently of ReferenceInvoiceDate below. Either can be set while the other
		/// stays null.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("Reference invoice number")]
		[LanguageDescriptionAttribute("This is a reference to the invoice number that an item may relate to e.g if the item is a credit note, then this item can be filled with the corresponding invoice number (Original invoice number of the credit note.)  ")]
		public virtual string ReferenceInvoiceNumber { get; set; }

		[SystemField]
		[LanguageDisplayName("Reference invoice date")]
		[LanguageDescriptionAttribute("This is a reference to the invoice date that an item may relate to e.g if the item is a credit note, then this item can be filled with the corresponding invoice date (Original invoice date of the credit note.)  ")]
		public virtual DateTime? ReferenceInvoiceDate{ get; set; }
		
		
		/// <summary>
		/// The dates are nullable, so null means no date was given rather than a default date.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("InvoiceDate")]
		[LanguageDescriptionAttribute("InvoiceDate.")]
		public virtual DateTime? InvoiceDate { get; set; }
		
		[SystemField]
		[LanguageDisplayName("DueDate")]
		[LanguageDescriptionAttribute("DueDate.")]
		public virtual DateTime? DueDate { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Description")]
		[LanguageDescriptionAttribute("Description.")]
		public virtual string Description { get; set; }
		
		/// <summary>
		/// A free string with no ForeignKey tag, so no related record is linked for it here.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("TransactionTypeCode")]
		[LanguageDescriptionAttribute("This is the type of the item e.g. invoice, payment, adjustment")]
		public virtual string TransactionTypeCode { get; set; }
		
		/// <summary>
		/// FC fields are the foreign-currency set. They mirror the BC fields further down, and each
		/// set names its own currency through a code plus Currency object pair.
		/// </summary>
		[SystemField]
		[AlwaysImport]
		[ForeignKey("FCCurrency")]
		[LanguageDisplayName("FCCurrencyCode")]
		[LanguageDescriptionAttribute("Code of foreign currency")]
		public virtual string FCCurrencyCode { get; set; }
		
		public Currency FCCurrency { get; set; }
		
		/// <summary>
		/// The amounts are nullable decimals, so an unset amount (null) stays distinct from a real
		/// zero.
		/// </summary>
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("InvoiceNetAmountFC")]
		[LanguageDescriptionAttribute("Invoice net amount")]
		public virtual decimal? InvoiceNetAmountFC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("InvoiceDiscountAmountFC")]
		[LanguageDescriptionAttribute("Subtotal invoice allowance(-) and line charge(+)")]
		public virtual decimal? InvoiceDiscountAmountFC { get; set; }
		
		/// <summary>
		/// The display name differs from the property name. Nothing in this class computes this
		/// value from InvoiceNetAmountFC and InvoiceDiscountAmountFC; it is stored as given.
		/// </summary>
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("NetAmountPlusInvoiceALCFC")]
		[LanguageDescriptionAttribute("Net amount with invoice allowances/charges")]
		public virtual decimal? InvoiceNetAmountFCWithInvoiceDiscountAmountFC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("OriginalAmountFC")]
		[LanguageDescriptionAttribute("OriginalAmountFC.")]
		public virtual decimal? OriginalAmountFC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("OpenAmountFC")]
		[LanguageDescriptionAttribute("OpenAmountFC.")]
		public virtual decimal? OpenAmountFC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("VATAmountFC")]
		[LanguageDescriptionAttribute("VATAmountFC.")]
		public virtual decimal? VATAmountFC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("BlockedAmountFC")]
		[LanguageDescriptionAttribute("BlockedAmountFC")]
		public virtual decimal? BlockedAmountFC { get; set; }
		
		/// <summary>
		/// The base-currency key. BCCurrency below is its companion object, in the same way that
		/// FCCurrencyCode pairs with FCCurrency.
		/// </summary>
		[SystemField]
		[AlwaysImport]
		[ForeignKey("BCCurrency")]
		[LanguageDisplayName("BCCurrencyCode")]
		[LanguageDescriptionAttribute("Code of base currency")]
		public virtual string BCCurrencyCode { get; set; }
		public Currency BCCurrency { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("OriginalAmountBC")]
		[LanguageDescriptionAttribute("OriginalAmountBC.")]
		public virtual decimal? OriginalAmountBC { get; set; }
		
		/// <summary>
		/// Unlike OpenAmountFC, this field carries no AlwaysImport tag. The same holds for
		/// BlockedAmountBC against BlockedAmountFC.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("OpenAmountBC")]
		[LanguageDescriptionAttribute("OpenAmountBC.")]
		public virtual decimal? OpenAmountBC { get; set; }
		
		[SystemField]
		[AlwaysImport]
		[LanguageDisplayName("VATAmountBC")]
		[LanguageDescriptionAttribute("VATAmountBC.")]
		public virtual decimal? VATAmountBC { get; set; }
		
		[SystemField]
		[LanguageDisplayName("BlockedAmountBC")]
		[LanguageDescriptionAttribute("BlockedAmountBC")]
		public virtual decimal? BlockedAmountBC { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Payment reference")]
		[LanguageDescriptionAttribute("Payment reference contains a structured text that payers should use when an invoice is paid")]
		public virtual string PaymentReference { get; set; }
		
		[SystemField]
		[LanguageDisplayName("OrderNumber")]
		[LanguageDescriptionAttribute("OrderNumber")]
		public virtual string OrderNumber { get; set; }
		
		[SystemField]
		[LanguageDisplayName("ClosedDate")]
		[LanguageDescriptionAttribute("The date the post is closed .")]
		public virtual DateTime? ClosedDate { get; set; }
		
		/// <summary>
		/// Going by its description, items that share a value here belong to one clearing set. This
		/// class keeps the value as a plain string and does nothing to make it unique.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("ClearingIdentifier")]
		[LanguageDescriptionAttribute("Identifier by which the clearing set, i.e. the set of invoices, payment and credit documents to which the current document belongs, is known in the Administrator. E.g. if a sale document is paid by a certain payment document, these two documents are in the same clearing set. Clearing identifier must be unique for each clearing set.")]
		public virtual string ClearingIdentifier { get; set; }
		
		/// <summary>
		/// This ForeignKey tag passes an extra argument of 0, as the PaymentMethod key below also
		/// does. The Journal, currency and TaxCode keys do not.
		/// </summary>
		[SystemField]
		[ForeignKey("PaymentCondition", 0)]
		[LanguageDisplayName("PaymentConditionCode")]
		[LanguageDescriptionAttribute("PaymentConditionCode")]
		public virtual string PaymentConditionCode { get; set; }
		
		public PaymentCondition PaymentCondition { get; set; }
		
		[SystemField]
		[ForeignKey("PaymentMethod", 0)]
		[LanguageDisplayName("PaymentMethodCode")]
		[LanguageDescriptionAttribute("PaymentMethodCode")]
		public virtual string PaymentMethodCode { get; set; }
		
		public PaymentMethod PaymentMethod { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Status")]
		[LanguageDescriptionAttribute("Status of the document in the System of the client.")]
		public virtual string Status { get; set; }
		
		/// <summary>
		/// A non-nullable bool, so a new item starts as false rather than unknown.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("Dispute")]
		[LanguageDescriptionAttribute("Dispute indicator")]
		public virtual bool Dispute { get; set; }
		
		/// <summary>
		/// The three discount tiers each pair a percentage with a day count. The two values in a
		/// pair are separate nullable fields, so one can be set without the other.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("Discount1Perc")]
		[LanguageDescriptionAttribute("Discount1Perc")]
		public virtual decimal? Discount1Perc { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Discount1Days")]
		[LanguageDescriptionAttribute("Discount1Days")]
		public virtual int? Discount1Days { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Discount2Perc")]
		[LanguageDescriptionAttribute("Discount2Perc")]
		public virtual decimal? Discount2Perc { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Discount2Days")]
		[LanguageDescriptionAttribute("Discount2Days")]
		public virtual int? Discount2Days { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Discount3Perc")]
		[LanguageDescriptionAttribute("Discount3Perc")]
		public virtual decimal? Discount3Perc { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Discount3Days")]
		[LanguageDescriptionAttribute("Discount3Days")]
		public virtual int? Discount3Days { get; set; }
		
		[SystemField]
		[LanguageDisplayName("Comments")]
		[LanguageDescriptionAttribute("Comments")]
		public virtual string Comments { get; set; }
		
		
		/// <summary>
		/// The four NecessaryForRetrieval fields that start here are the ones tagged as needed when
		/// documents are retrieved.
		/// </summary>
		[SystemField]
		[LanguageDisplayName("Documents reference code")]
		[NecessaryForRetrieval]
		[LanguageDescriptionAttribute("Reference to an identifier for retrieval of documents.")]
		public virtual string DocumentsReferenceCode { get; set; }
		
		[NecessaryForRetrieval]
		[SystemField]
		[LanguageDisplayName("Actual delivery date/time")]
		[LanguageDescriptionAttribute("Date/time on which goods or consignment are delivered at their destination.")]
		public virtual DateTime? ActualDeliveryDate { get; set; }
		
		/// <summary>
		/// Per its description, one string holds several file references separated by semicolons,
		/// each including its path.
		/// </summary>
		[SystemField]
		[NecessaryForRetrieval]
		[AlwaysImport]
		[LanguageDisplayName("File reference")]
		[LanguageDescriptionAttribute("A reference to physical documents ; separated, including path.")]
		public virtual string DocumentsFilesReferences { get; set; }
		
		[SystemField]
		[NecessaryForRetrieval]
		[AlwaysImport]
		[LanguageDisplayName("Match code")]
		[LanguageDescriptionAttribute("A code which can be used in the open items matching.")]
		public virtual string MatchCode { get; set; }
		
		
		/// <summary>
		/// The key for the TaxCode record below, following the same code plus object pattern as the
		/// other foreign keys.
		/// </summary>
		[SystemField]
		[ForeignKey("TaxCode")]
		[LanguageDisplayName("TAX-code code")]
		[LanguageDescriptionAttribute("Unique identification of the TaxCode record")]
		public virtual string TaxCodeCode { get; set; }
		
		/// <summary>
		/// Unlike the other companion objects, this one has display and description attributes of
		/// its own. It is still not tagged as a system field.
		/// </summary>
		[LanguageDisplayName("TAX-code")]
		[LanguageDescriptionAttribute("TaxCode record")]
		public TaxCode TaxCode { get; set; }
		
	}
}
