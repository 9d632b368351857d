#region Using


using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

#endregion

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Metadata for the BankAccount Table.
	/// This information can be used to create the database structure according the metadata defined here.
	/// Use the context menu on the Database display to create a new model.
    /// </summary>
    [LanguageDescription("Bank account"), LanguageDisplayName("Bank accounts"), Entity("ImportBank", IsPersistent = false, DisplayGroup="Bank")]
	public class BankAccount : CompanyTableBase
    {
#region Database meta data
#region Property variables
		/// <summary>
		/// Backing field for Code, the primary key at position 0, so each account needs a distinct
		/// code.
		/// </summary>
		private string _code;
		private string _description;
		private string _accountNumber;
		private string _bankName;
		private string _bankCity;
		private string _currencyCode;
		private string _accountTypeCode;
		private string _accountHolderName;
		private string _iban;
		private string _bban;
		/// <summary>
		/// The field name differs in casing from the other fields. The property PostbankNumber is
		/// what the mapping layer sees.
		/// </summary>
		private string _PostbankNumber;
		private string _bic;
		private string _cab;
		private string _abi;
#endregion

#region Associations
		/// <summary>
		/// Holds the loaded Currency. It is kept independently of _currencyCode, and no setter here
		/// syncs the two.
		/// </summary>
		private Currency currencyCurrency;
#endregion
#endregion

#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public BankAccount()
		{
        } // BankAccount
#endregion

#region Properties
		/// <summary>
		/// Code
		/// </summary>
		[PrimaryKey(0)]
		[LanguageDescription("Code"), LanguageDisplayName("Code")]
		[SystemField()]
		public override string Code
		{
			get { return _code; }
			set { _code = value; }
		} // Code
		
		/// <summary>
		/// Description
		/// </summary>
		[LanguageDescription("Description"), LanguageDisplayName("Description")]
		[SystemField()]
		public virtual string Description
		{
			get { return _description; }
			set { _description = value; }
		} // Description
		
		/// <summary>
		/// Account number
		/// </summary>
		[LanguageDescription("Account number"), LanguageDisplayName("Account number")]
		[SystemField()]
		public virtual string AccountNumber
		{
			get { return _accountNumber; }
			set { _accountNumber = value; }
		} // AccountNumber
		
		/// <summary>
		/// Bank name
		/// </summary>
		[LanguageDescription("Bank name"), LanguageDisplayName("BankName")]
		[SystemField()]
		public virtual string BankName
		{
			get { return _bankName; }
			set { _bankName = value; }
		} // BankName
		
		/// <summary>
		/// Bank city
		/// </summary>
		[LanguageDescription("Bank city"), LanguageDisplayName("BankCity")]
		[SystemField()]
		public virtual string BankCity
		{
			get { return _bankCity; }
			set { _bankCity = value; }
		} // BankCity

		/// <summary>
		/// Currency code
		/// </summary>
		[LanguageDescription("Currency code"), LanguageDisplayName("CurrencyCode"), ForeignKey("Currency", 0)]
		[SystemField()]
		public virtual string CurrencyCode
		{
			// Foreign key to Currency, key position 0. Setting it does not change the Currency
			// property.
			get { return _currencyCode; }
			set { _currencyCode = value; }
		} // CurrencyCode

		/// <summary>
		/// Currency
		/// </summary>
		public Currency Currency
		{
			get { return currencyCurrency; }
			set { currencyCurrency = value; }
		} // Currency
		
		/// <summary>
		/// AccountTypeCode
		/// </summary>
		[LanguageDescription("A code that identifies the bank account type as used in the source package e.g. cheque, cash, ."), LanguageDisplayName("Account type code")]
		[SystemField()]
		public virtual string AccountTypeCode
		{
			get { return _accountTypeCode; }
			set { _accountTypeCode = value; }
		} // AccountTypeCode
		
		/// <summary>
		/// Name of the entity that holds the account
		/// </summary>
		[LanguageDescription("Name of the entity that holds the account"), LanguageDisplayName("Account holder name")]
		[SystemField()]
		public virtual string AccountHolderName
		{
			get { return _accountHolderName; }
			set { _accountHolderName = value; }
		} // AccountHolderName

		/// <summary>
		/// IBAN is the International Bank Account Number.
		/// </summary>
		[LanguageDescription("IBAN is the International Bank Account Number."), LanguageDisplayName("IBAN")]
		[SystemField()]
		public virtual string IBAN
		{
			// Stored as given, with no check digit validation and no removal of spaces. IBAN, BBAN
			// and AccountNumber are not derived from each other.
			get { return _iban; }
			set { _iban = value; }
		} // IBAN

		/// <summary>
		/// BBAN is the Basic Bank Account Number consists of the bank's sort code and the customer's account number. In the UK the BBAN structure is mandated but there is no BBAN structure mandated in Germany so each bank decides its own BBAN structure.
		/// </summary>
		[LanguageDisplayName("BBAN")]
		[SystemField()]
		public virtual string BBAN
		{
			get { return _bban; }
			set { _bban = value; }
		} // BBAN

		/// <summary>
		/// PostbankNumber
		/// </summary>
		[SystemField()]
		public virtual string PostbankNumber
		{
			// Has no language attributes, so unlike most fields no display name or description is
			// declared for the mapping layer.
			get { return _PostbankNumber; }
			set { _PostbankNumber = value; }
		} // PostbankNumber

		/// <summary>
		/// BIC (Bank Identifier Code) is the SWIFT Address assigned to a bank in order to send automated payments quickly and accurately to the banks concerned.
		/// </summary>
		[LanguageDescription("BIC (Bank Identifier Code) is the SWIFT Address assigned to a bank in order to send automated payments quickly and accurately to the banks concerned.")]
		[LanguageDisplayName("BIC")]
		[SystemField()]
		public virtual string BIC
		{
			// Stored as given; its length and format are not checked.
			get { return _bic; }
			set { _bic = value; }
		} // BIC

		/// <summary>
		/// CAB code is CAB Code (Codice di Avviamento Bancario) is a number comprises of (5) digits and representing the specific branch of the bank identified by the ABI. The combination of the ABI and CAB are used for domestic money transfers or payments.
		/// </summary>
		[LanguageDescription("CAB code is CAB Code (Codice di Avviamento Bancario) is a number comprises of (5) digits and representing the specific branch of the bank identified by the ABI. The combination of the ABI and CAB are used for domestic money transfers or payments.")]
		[LanguageDisplayName("CAB")]
		[SystemField()]
		public virtual string CAB
		{
			// CAB and ABI are strings so that leading zeros survive. For example, "01234" held as
			// a number would become 1234.
			get { return _cab; }
			set { _cab = value; }
		} // CAB

		/// <summary>
		/// ABI code is ABI Code is a number to uniquely identify bank or lending institution in Italy. The code comprises of five (5) digits and it start with zero (0). The code is assigned by Associazione Bancaria Italiana (Italian Banking Association).
		/// </summary>
		[LanguageDescription("ABI code is ABI Code is a number to uniquely identify bank or lending institution in Italy. The code comprises of five (5) digits and it start with zero (0). The code is assigned by Associazione Bancaria Italiana (Italian Banking Association).")]
		[LanguageDisplayName("ABI")]
		[SystemField()]
		public virtual string ABI
		{
			get { return _abi; }
			set { _abi = value; }
		} // ABI
#endregion
    } // BankAccount
} // galvotor.CompanyData.Model
