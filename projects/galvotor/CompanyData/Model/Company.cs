/*
 * Holds one company record as a flat set of string fields plus four related objects. Each related
 * object is reached through a code field tagged as a foreign key and a separate object property.
 * The attributes attach entity, display-name and description metadata, while the class itself only
 * stores values and checks nothing. Code overrides the abstract key declared in CompanyTableBase,
 * which supplies the shared origin and audit fields. Code fields and their objects are set
 * independently, so nothing here keeps a code and its object in agreement.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// The entity name given to the attribute, ImportCompany, differs from the class name, so the
    /// type is known under both spellings.
    /// </summary>
    [LanguageDescription("Company details")]
    [LanguageDisplayName("Company information")]
    [Entity("ImportCompany", IsPersistent = false, DisplayGroup = "General")]
    public class Company : CompanyTableBase
    {
        #region Constructors

        /// <summary>
        /// Empty constructor, so every field starts null, including each related object except
        /// BankAccount1, which is created on its first read.
        /// </summary>
        public Company() : base()
        { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Backing field for the override of the base's abstract Code, because the base class has
        /// no storage of its own for the key.
        /// </summary>
        private string _code;

        /// <summary>
        /// Repeats primary-key position 0 from the base declaration, so the concrete override
        /// carries the key tag as well.
        /// </summary>
        [PrimaryKeyAttribute(0)]
        [SystemField]
        [LanguageDisplayName("Code")]
        [LanguageDescription("Code")]
        public override string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _name;

        [SystemField]
        [LanguageDisplayNameAttribute("Name")]
        [LanguageDescriptionAttribute("This is the name of the company.")]
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _description;

        [SystemField]
        [LanguageDisplayName("Description")]
        [LanguageDescription("Description of company")]
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// CurrencyBCCode and CurrencyBC are stored separately: setting the code does not load or
        /// replace the Currency object, and setting the object does not update the code.
        /// </summary>
        private string _currencybccode;
        /// <summary>
        /// The foreign-key attribute names the CurrencyBC property at position 0, pairing this code
        /// with that object in the metadata.
        /// </summary>
        [SystemField]
        [ForeignKeyAttribute("CurrencyBC", 0)]
        [LanguageDisplayName("CurrencyBCCode")]
        [LanguageDescription("Code of base currency of company")]
        public string CurrencyBCCode
        {
            get { return _currencybccode; }
            set { _currencybccode = value; }
        }

        /// <summary>
        /// Null until assigned, because unlike BankAccount1 no instance is created on read.
        /// </summary>
        private Currency _currencybc;
        public Currency CurrencyBC
        {
            get { return _currencybc; }
            set { _currencybc = value; }
        }


        /// <summary>
        /// The field names carry a unit prefix that the public properties drop, and the pair
        /// follows the same code-plus-object pattern as the currency.
        /// </summary>
        private string _unitdefaultfinancialyearcode;
        [SystemField]
        [ForeignKeyAttribute("DefaultFinancialYear")]
        [LanguageDisplayName("DefaultFinancialYearCode")]
        [LanguageDescription("Code of default financial year of company")]
        public string DefaultFinancialYearCode
        {
            get { return _unitdefaultfinancialyearcode; }
            set { _unitdefaultfinancialyearcode = value; }
        }

        private FinancialYear _unitdefaultfinancialyear;
        public FinancialYear DefaultFinancialYear
        {
            get { return _unitdefaultfinancialyear; }
            set { _unitdefaultfinancialyear = value; }
        }


        /// <summary>
        /// Visit and postal addresses are two separate CompanyAddress slots, each with its own
        /// code, so a company can point at two different address records or at the same one twice.
        /// </summary>
        private string _addressvisitcode;
        [SystemField]
        [ForeignKeyAttribute("AddressVisit", 0)]
        [LanguageDisplayName("AddressVisitCode")]
        [LanguageDescription("AddressVisit code")]
        public virtual string AddressVisitCode
        {
            get { return _addressvisitcode; }
            set { _addressvisitcode = value; }
        }

        private CompanyAddress _addressvisit;
        public  CompanyAddress AddressVisit
        {
            get { return _addressvisit; }
            set { _addressvisit = value; }
        }

        private string _addresspostalcode;
        [SystemField]
        [ForeignKeyAttribute("AddressPostal", 0)]
        [LanguageDisplayName("AddressPostalCode")]
        [LanguageDescription("AddressPostal code")]
        public virtual string AddressPostalCode
        {
            get { return _addresspostalcode; }
            set { _addresspostalcode = value; }
        }

        private CompanyAddress _addresspostal;
        public  CompanyAddress AddressPostal
        {
            get { return _addresspostal; }
            set { _addresspostal = value; }
        }

        /// <summary>
        /// Telephone1, Telephone2, Telephone, Fax1 and Fax are independent free-text fields;
        /// nothing ties the numbered ones to the unnumbered ones or checks their format.
        /// </summary>
        private string _telephone1;

        [SystemField]
        [LanguageDisplayName("Telephone1")]
        [LanguageDescription("Telephone1")]
        public virtual string Telephone1
        {
            get { return _telephone1; }
            set { _telephone1 = value; }
        }

        private string _telephone2;

        [SystemField]
        [LanguageDisplayName("Telephone2")]
        [LanguageDescription("Telephone2")]
        public virtual string Telephone2
        {
            get { return _telephone2; }
            set { _telephone2 = value; }
        }

        private string _url;

        [SystemField]
        [LanguageDisplayName("Url")]
        [LanguageDescription("Url")]
        public virtual string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        private string _email1;

        [SystemField]
        [LanguageDisplayName("Email1")]
        [LanguageDescription("Email1")]
        public virtual string Email1
        {
            get { return _email1; }
            set { _email1 = value; }
        }

        private string _fax1;

        [SystemField]
        [LanguageDisplayName("Fax1")]
        [LanguageDescription("Fax1")]
        public virtual string Fax1
        {
            get { return _fax1; }
            set { _fax1 = value; }
        }
        /// <summary>
        /// The backing fields from here keep upper-case spelling, so CocNumber reads and writes
        /// _COCNumber.
        /// </summary>
        private string _VATNumber;
        [SystemField]
        [LanguageDisplayName("VATNumber")]
        [LanguageDescription("VAT number")]
        public virtual string VATNumber
        {
            get { return _VATNumber; }
            set { _VATNumber = value; }
        }

        private string _COCNumber;
        [SystemField]
        [LanguageDisplayName("CocNumber")]
        [LanguageDescription("Chambre of commerce")]
        public virtual string CocNumber
        {
            get { return _COCNumber; }
            set { _COCNumber = value; }
        }

        /// <summary>
        /// The foreign-key attribute points at BankAccount1, and reading that property never
        /// changes this code.
        /// </summary>
        private string _bankaccount1code;
        [SystemField]
        [ForeignKeyAttribute("BankAccount1", 0)]
        public string BankAccount1Code
        {
            get { return _bankaccount1code; }
            set { _bankaccount1code = value; }
        }

        private BankAccount _bankaccount1;
        public  BankAccount BankAccount1
        {
            // On a read while the field is null, a new empty BankAccount is created and stored, so
            // the getter never returns null. After a caller sets null, the next read gets a fresh
            // empty instance. Merely reading leaves an object in place that BankAccount1Code does
            // not refer to.
            get { return _bankaccount1 ?? (_bankaccount1 = new BankAccount()); }
            set {_bankaccount1 = value; }
        }

        private string _telephone;

        [SystemField]
        [LanguageDisplayName("Telephone")]
        [LanguageDescription("Telephone")]
        public virtual string Telephone
        {
            get { return _telephone; }
            set { _telephone = value; }
        }

        private string _fax;

        [SystemField]
        [LanguageDisplayName("Fax")]
        [LanguageDescription("Fax")]
        public virtual string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        /// <summary>
        /// The remaining identifiers are plain strings tagged only as system fields, without the
        /// display-name or description attributes used above.
        /// </summary>
        private string _dunsnumber;
        [SystemField]
        public string DunsNumber
        {
            get { return _dunsnumber; }
            set { _dunsnumber = value; }
        }

        private string _atradiusbuyernumber;
        [SystemField]
        public string AtradiusBuyerNumber
        {
            get { return _atradiusbuyernumber; }
            set { _atradiusbuyernumber = value; }
        }

        private string _fiscalcode;
        [SystemField]
        public string FiscalCode
        {
            get { return _fiscalcode; }
            set { _fiscalcode = value; }
        }

        private string _siretnumber;
        [SystemField]
        public string SiretNumber
        {
            get { return _siretnumber; }
            set { _siretnumber = value; }
        }


        #endregion Properties
    }
}
