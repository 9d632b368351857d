/*
 * Models a debtor account as the hub of a group of debtor entities. It carries code strings that
 * key into the address, contact, account manager, bank account and rating tables, with a
 * navigation property beside each such code, plus collections of the debtor's items, invoices and
 * ledger lines. Each code/object pair is two independent fields, so setting a code does not load
 * or change the matching object, and the reverse holds too. The collections start as null because
 * the empty constructor assigns nothing, so code that reads them must check for null first.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;
using System.Collections.Generic;

namespace galvotor.CompanyData.Model
{
	[LanguageDescription("Debtor account")]
	[LanguageDisplayName("Debtor master data")]
	[Entity("ImportDebtor", IsPersistent = false,
		DisplayGroup = "Debtors" // This is an argument for a display attribute
		)]
	public class Debtor : AccountBase
	{
		public Debtor()
		{
		}
		/// <summary>
		/// Code is the primary key and also carries the foreign key to CorporateRating, so the
		/// rating is found by the debtor's own code; there is no separate rating code field.
		/// </summary>
		string _Code;
		[LanguageDescription("This is a unique identification of the debtor.")]
		[LanguageDisplayName("Code")]
		[SystemField]
		[PrimaryKey(1)]
		[ForeignKey(TableName = "CorporateRating")]
		public override string Code
		{
			get
			{
				return this._Code;
			}
			set
			{
				this._Code = value;
			}
		}

		/// <summary>
		/// Unlike the other navigation properties in this class, this one is virtual, so a subclass
		/// can override it.
		/// </summary>
		DebtorCorporateRating _CorporateRating;

		public virtual DebtorCorporateRating CorporateRating
		{
			get
			{
				return this._CorporateRating;
			}
			set
			{
				this._CorporateRating = value;
			}
		}
		/// <summary>
		/// Holds the main debtor's code as plain text. No foreign key attribute is attached, so
		/// nothing here links it to another Debtor object.
		/// </summary>
		string _ParentCode;
		/// <summary>
		/// This is a reference to the parent of the debtor [main debtor code].
		/// </summary>
		[LanguageDescription("This is a reference to the parent of the debtor [main debtor code].")]
		[LanguageDisplayName("ParentCode")]
		[SystemField]
		public virtual string ParentCode
		{
			get
			{
				return this._ParentCode;
			}
			set
			{
				this._ParentCode = value;
			}
		}


		/// <summary>
		/// Each collection names Debtor as the property on the item type that points back here. The
		/// field stays null until something assigns a list.
		/// </summary>
		IList<DebtorItem> _DebtorItems;

		[CollectionForeignKey(PropertyName = "Debtor")]
		public IList<DebtorItem> DebtorItems
		{
			get
			{
				return this._DebtorItems;
			}
			set
			{
				this._DebtorItems = value;
			}
		}

		/// <summary>
		/// Open and closed items are kept in lists separate from DebtorItems, and nothing here
		/// derives one list from another.
		/// </summary>
		IList<DebtorOpenItem> _DebtorOpenItems;
		[CollectionForeignKey(PropertyName = "Debtor")]
		public IList<DebtorOpenItem> DebtorOpenItems
		{
			get
			{
				return this._DebtorOpenItems;
			}
			set
			{
				this._DebtorOpenItems = value;
			}
		}

		IList<DebtorClosedItem> _DebtorClosedItems;
		[CollectionForeignKey(PropertyName = "Debtor")]
		public IList<DebtorClosedItem> DebtorClosedItems
		{
			get
			{
				return this._DebtorClosedItems;
			}
			set
			{
				this._DebtorClosedItems = value;
			}
		}


		/// <summary>
		/// Ledger lines sit beside the debtor-specific item lists and, like them, point back
		/// through a Debtor property on the line type.
		/// </summary>
		IList<GLTransactionLine> _GLTransactionLines;
		[CollectionForeignKey(PropertyName = "Debtor")]
		public IList<GLTransactionLine> GLTransactionLines
		{
			get
			{
				return this._GLTransactionLines;
			}
			set
			{
				this._GLTransactionLines = value;
			}
		}

		IList<DebtorInvoice> _DebtorInvoices;
		[CollectionForeignKey(PropertyName = "Debtor")]
		public IList<DebtorInvoice> DebtorInvoices
		{
			get
			{
				return this._DebtorInvoices;
			}
			set
			{
				this._DebtorInvoices = value;
			}
		}

		/// <summary>
		/// Each address role pairs a code that carries a foreign key with a DebtorAddress
		/// reference. The TableName text matches the reference property's name, as it does for
		/// every foreign key in this class.
		/// </summary>
		string _AddressInvoiceCode;

		[ForeignKey(TableName = "AddressInvoice", ForeignKeyNumber = 1)]
		[SystemField]
		public virtual string AddressInvoiceCode
		{
			get
			{
				return this._AddressInvoiceCode;
			}
			set
			{
				this._AddressInvoiceCode = value;
			}
		}
		/// <summary>
		/// The five DebtorAddress references may point to the same address or to different ones;
		/// nothing here checks for duplicates.
		/// </summary>
		DebtorAddress _AddressInvoice;
		public DebtorAddress AddressInvoice
		{
			get
			{
				return this._AddressInvoice;
			}
			set
			{
				this._AddressInvoice = value;
			}
		}

		string _AddressPostalCode;

		[SystemField]
		[ForeignKey(TableName = "AddressPostal", ForeignKeyNumber = 1)]
		public virtual string AddressPostalCode
		{
			get
			{
				return this._AddressPostalCode;
			}
			set
			{
				this._AddressPostalCode = value;
			}
		}
		DebtorAddress _AddressPostal;
		public DebtorAddress AddressPostal
		{
			get
			{
				return this._AddressPostal;
			}
			set
			{
				this._AddressPostal = value;
			}
		}


		string _AddressDeliveryCode;

		[SystemField]
		[ForeignKey(TableName = "AddressDelivery", ForeignKeyNumber = 1)]
		public virtual string AddressDeliveryCode
		{
			get
			{
				return this._AddressDeliveryCode;
			}
			set
			{
				this._AddressDeliveryCode = value;
			}
		}
		DebtorAddress _AddressDelivery;
		public DebtorAddress AddressDelivery
		{
			get
			{
				return this._AddressDelivery;
			}
			set
			{
				this._AddressDelivery = value;
			}
		}

		string _AddressVisitCode;

		[SystemField]
		[ForeignKey(TableName = "AddressVisit", ForeignKeyNumber = 1)]
		public virtual string AddressVisitCode
		{
			get
			{
				return this._AddressVisitCode;
			}
			set
			{
				this._AddressVisitCode = value;
			}
		}

		DebtorAddress _AddressVisit;
		public DebtorAddress AddressVisit
		{
			get
			{
				return this._AddressVisit;
			}
			set
			{
				this._AddressVisit = value;
			}
		}

		string _AddressLegalCode;

		[SystemField]
		[ForeignKey(TableName = "AddressLegal", ForeignKeyNumber = 1)]
		public virtual string AddressLegalCode
		{
			get
			{
				return this._AddressLegalCode;
			}
			set
			{
				this._AddressLegalCode = value;
			}
		}

		DebtorAddress _AddressLegal;
		public DebtorAddress AddressLegal
		{
			get
			{
				return this._AddressLegal;
			}
			set
			{
				this._AddressLegal = value;
			}
		}

		/// <summary>
		/// The two contact slots follow the same pattern as the addresses, each with its own code
		/// and DebtorContact reference.
		/// </summary>
		string _Contact1Code;

		[ForeignKey(TableName = "Contact1", ForeignKeyNumber = 1)]
		[SystemField]
		[LanguageDisplayName("Contact1Code")]
		[LanguageDescription("Contact1Code")]
		public virtual string Contact1Code
		{
			get
			{
				return this._Contact1Code;
			}
			set
			{
				this._Contact1Code = value;
			}
		}
		DebtorContact _Contact1;
		public DebtorContact Contact1
		{
			get
			{
				return this._Contact1;
			}
			set
			{
				this._Contact1 = value;
			}
		}

		string _Contact2Code;

		[LanguageDisplayName("Contact2Code")]
		[LanguageDescription("Contact2Code")]
		[ForeignKey(TableName = "Contact2", ForeignKeyNumber = 1)]
		[SystemField]
		public virtual string Contact2Code
		{
			get
			{
				return this._Contact2Code;
			}
			set
			{
				this._Contact2Code = value;
			}
		}
		DebtorContact _Contact2;
		public DebtorContact Contact2
		{
			get
			{
				return this._Contact2;
			}
			set
			{
				this._Contact2 = value;
			}
		}

		/// <summary>
		/// Links to DebtorAccountManager through this code. The manager's own language link lives
		/// on that entity, not here.
		/// </summary>
		string _AccountManagerCode;

		[LanguageDisplayName("AccountManagerCode")]
		[LanguageDescription("This code refers to the unique identifier of the DebtorAccountManager.")]
		[ForeignKey(TableName = "AccountManager", ForeignKeyNumber = 1)]
		[SystemField]
		public virtual string AccountManagerCode
		{
			get
			{
				return this._AccountManagerCode;
			}
			set
			{
				this._AccountManagerCode = value;
			}
		}
		DebtorAccountManager _AccountManager;
		public DebtorAccountManager AccountManager
		{
			get
			{
				return this._AccountManager;
			}
			set
			{
				this._AccountManager = value;
			}
		}

		/// <summary>
		/// Links to a single DebtorBankAccount. This code is not virtual, so subclasses cannot
		/// override it the way they can the other codes.
		/// </summary>
		string _BankAccount1Code;
		[ForeignKey(TableName = "BankAccount1", ForeignKeyNumber = 1)]
		[SystemField]
		public string BankAccount1Code
		{
			get
			{
				return this._BankAccount1Code;
			}
			set
			{
				this._BankAccount1Code = value;
			}
		}

		DebtorBankAccount _BankAccount1;
		public DebtorBankAccount BankAccount1
		{
			get
			{
				return this._BankAccount1;
			}
			set
			{
				this._BankAccount1 = value;
			}
		}

		/// <summary>
		/// The three buying group fields are plain strings with no key or link attribute and are
		/// stored as given.
		/// </summary>
		string _DebtorCodeOriginalOfBuyingGroup;
		[LanguageDisplayName("DebtorCodeOriginalOfBuyingGroup")]
		[LanguageDescription("Debtor CodeOriginal Of Buying Group")]
		[SystemField]
		public virtual string DebtorCodeOriginalOfBuyingGroup
		{
			get
			{
				return this._DebtorCodeOriginalOfBuyingGroup;
			}
			set
			{
				this._DebtorCodeOriginalOfBuyingGroup = value;
			}
		}

		string _MemberNumberAtBuyingGroup;
		[LanguageDescription("Member Number At Buying Group")]
		[SystemField]
		[LanguageDisplayName("MemberNumberAtBuyingGroup")]
		public virtual string MemberNumberAtBuyingGroup
		{
			get
			{
				return this._MemberNumberAtBuyingGroup;
			}
			set
			{
				this._MemberNumberAtBuyingGroup = value;
			}
		}

		string _BuyingGroupName;
		[LanguageDisplayName("Buying group name")]
		[LanguageDescription("Buying Group name")]
		[SystemField]
		public virtual string BuyingGroupName
		{
			get
			{
				return this._BuyingGroupName;
			}
			set
			{
				this._BuyingGroupName = value;
			}
		}

	}
}
