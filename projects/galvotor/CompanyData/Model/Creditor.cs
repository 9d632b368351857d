/*
 * Models an imported creditor account with links to its corporate rating, open items, five role
 * addresses, two contacts and one bank account. Most links come as a pair: a string code property
 * marked with ForeignKey that names the matching object property, plus that object property, held
 * in separate fields that nothing here keeps in step. Open items hang off the creditor through a
 * list marked with CollectionForeignKey. All properties are plain field accessors, so null codes,
 * null objects and a null list are returned exactly as stored.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using System.Collections.Generic;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Defines a creditor occuring in financial transactions.
    /// </summary>
    [LanguageDescription("Creditor account")]
    [Entity("ImportCreditor", IsPersistent = false, DisplayGroup = "Creditors")]
    [LanguageDisplayName("Creditor master data")]
    public class Creditor : AccountBase
    {
        #region attributes
        private string _code;
        /// <summary>
        /// Unlike the other links, the rating has no code field of its own; Code's ForeignKey
        /// attribute names CorporateRating, so the creditor's own code is the key to its rating.
        /// </summary>
        private CreditorCorporateRating _corporateRating;
        private string _parentCode;
        /// <summary>
        /// Stays null until assigned, since the constructor creates no list; callers must check for
        /// null or assign a list before adding items.
        /// </summary>
        private IList<CreditorOpenItem> _creditorOpenItems;
        /// <summary>
        /// Each address role has its own code and object fields, so one address may fill several
        /// roles when the same code is set in more than one of them.
        /// </summary>
        private string _addressInvoiceCode;
        private CreditorAddress _addressInvoice;
        private string _addressPostalCode;
        private CreditorAddress _addressPostal;
        private string _addressDeliveryCode;
        private CreditorAddress _addressDelivery;
        private string _addressVisitCode;
        private CreditorAddress _addressVisit;
        private string _addressLegalCode;
        private CreditorAddress _addressLegal;
        private string _contact1Code;
        private CreditorContact _contact1;
        private string _contact2Code;
        private CreditorContact _contact2;
        private string _bankAccount1Code;
        private CreditorBankAccount _bankAccount1;
        private string _creditorTypeCode;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public Creditor()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Code carries both PrimaryKey and a ForeignKey to CorporateRating with no position
        /// argument, so changing the creditor code also changes which rating it refers to.
        /// </summary>
        [PrimaryKey(0)]
        [SystemField]
        [LanguageDisplayName("Code")]
        [ForeignKey("CorporateRating")]
        [LanguageDescription("This is a unique identification of the creditor.")]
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
        public virtual CreditorCorporateRating CorporateRating
        {
            get
            {
                return _corporateRating;
            }
            set
            {
                _corporateRating = value;
            }
        }
        /// <summary>
        /// ParentCode is plain text with no ForeignKey attribute and no matching object property;
        /// nothing here checks that it names an existing creditor or differs from Code.
        /// </summary>
        [LanguageDisplayName("ParentCode")]
        [SystemField]
        [LanguageDescription("This is a reference to the parent of the creditor [main creditor code].")]
        public virtual string ParentCode
        {
            get
            {
                return _parentCode;
            }
            set
            {
                _parentCode = value;
            }
        }
        /// <summary>
        /// The CollectionForeignKey attribute names Creditor as the link for the items in this
        /// list; the property has no SystemField or display attributes, and the list is stored and
        /// returned as assigned.
        /// </summary>
        [CollectionForeignKey("Creditor")]
        public IList<CreditorOpenItem> CreditorOpenItems
        {
            get
            {
                return _creditorOpenItems;
            }
            set
            {
                _creditorOpenItems = value;
            }
        }
        /// <summary>
        /// The <see cref="CreditorAddress"/> address of the related <see cref="Creditor"/> 
        /// instance to be used for invoice communication.
        /// </summary>
        [ForeignKey("AddressInvoice", 0)]
        [SystemField]
        public virtual string AddressInvoiceCode
        {
            get
            {
                return _addressInvoiceCode;
            }
            set
            {
                _addressInvoiceCode = value;
            }
        }
        public CreditorAddress AddressInvoice
        {
            get
            {
                return _addressInvoice;
            }
            set
            {
                _addressInvoice = value;
            }
        }
        /// <summary>
        /// Same pattern as AddressInvoiceCode: the code is marked with ForeignKey naming
        /// AddressPostal, and the code and the object are set independently of each other.
        /// </summary>
        [ForeignKey("AddressPostal", 0)]
        [SystemField]
        public virtual string AddressPostalCode
        {
            get
            {
                return _addressPostalCode;
            }
            set
            {
                _addressPostalCode = value;
            }
        }
        public CreditorAddress AddressPostal
        {
            get
            {
                return _addressPostal;
            }
            set
            {
                _addressPostal = value;
            }
        }
        [ForeignKey("AddressDelivery", 0)]
        [SystemField]
        public virtual string AddressDeliveryCode
        {
            get
            {
                return _addressDeliveryCode;
            }
            set
            {
                _addressDeliveryCode = value;
            }
        }
        public CreditorAddress AddressDelivery
        {
            get
            {
                return _addressDelivery;
            }
            set
            {
                _addressDelivery = value;
            }
        }
        [ForeignKey("AddressVisit", 0)]
        [SystemField]
        public virtual string AddressVisitCode
        {
            get
            {
                return _addressVisitCode;
            }
            set
            {
                _addressVisitCode = value;
            }
        }
        public CreditorAddress AddressVisit
        {
            get
            {
                return _addressVisit;
            }
            set
            {
                _addressVisit = value;
            }
        }
        [ForeignKey("AddressLegal", 0)]
        [SystemField]
        public virtual string AddressLegalCode
        {
            get
            {
                return _addressLegalCode;
            }
            set
            {
                _addressLegalCode = value;
            }
        }
        public CreditorAddress AddressLegal
        {
            get
            {
                return _addressLegal;
            }
            set
            {
                _addressLegal = value;
            }
        }
        /// <summary>
        /// Contact1Code and Contact2Code select two separate CreditorContact records; setting a
        /// code neither loads nor clears Contact1 or Contact2.
        /// </summary>
        [LanguageDisplayName("Contact1Code")]
        [SystemField]
        [ForeignKey("Contact1", 0)]
        [LanguageDescription("Contact1Code")]
        public virtual string Contact1Code
        {
            get
            {
                return _contact1Code;
            }
            set
            {
                _contact1Code = value;
            }
        }
        public CreditorContact Contact1
        {
            get
            {
                return _contact1;
            }
            set
            {
                _contact1 = value;
            }
        }
        [SystemField]
        [ForeignKey("Contact2", 0)]
        [LanguageDisplayName("Contact2Code")]
        [LanguageDescription("Contact2Code")]
        public virtual string Contact2Code
        {
            get
            {
                return _contact2Code;
            }
            set
            {
                _contact2Code = value;
            }
        }
        public CreditorContact Contact2
        {
            get
            {
                return _contact2;
            }
            set
            {
                _contact2 = value;
            }
        }
        /// <summary>
        /// The only bank account link on the creditor, so just one account can be referenced here;
        /// as with the other pairs, BankAccount1 is not updated when this code changes.
        /// </summary>
        [ForeignKey("BankAccount1", 0)]
        [SystemField]
        public string BankAccount1Code
        {
            get
            {
                return _bankAccount1Code;
            }
            set
            {
                _bankAccount1Code = value;
            }
        }
        public CreditorBankAccount BankAccount1
        {
            get
            {
                return _bankAccount1;
            }
            set
            {
                _bankAccount1 = value;
            }
        }
        /// <summary>
        /// Creditor type code contains a code that determine the type of the creditor. This can be used for mapping
        /// a Creditor to a type.
        /// </summary>
        [LanguageDisplayName("CreditorTypeCode")]
        [SystemField]
        [LanguageDescription("Creditor type code contains a code that determine the type of the creditor. This can be used for mapping a Creditor to a type.")]
        public virtual string CreditorTypeCode
        {
            get { return _creditorTypeCode; }
            set { _creditorTypeCode = value; }
        }
        #endregion
    }
}
