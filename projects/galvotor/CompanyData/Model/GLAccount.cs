using galvotor.Library.Language.Objects.Attributes;
using System.Collections.Generic;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model {

    /// <summary>
    /// Import entity for ledger account master data. IsPersistent is false on the entity attribute,
    /// and the display group "General Ledger" gathers it with the balance and class entities. Code
    /// is the primary key, so two rows with the same code name the same account.
    /// </summary>
    [LanguageDescriptionAttribute("A GL account represents an account in the general ledger. This contains the master data.")]
    [EntityAttribute("ImportGLAccount", IsPersistent = false, DisplayGroup = "General Ledger")]
    [LanguageDisplayNameAttribute("General ledger accounts")]
    public class GLAccount : CompanyTableBase {

        #region constructors and destructors

        /// <summary>
        /// Parameterless constructor; every property keeps its default until set, so the
        /// collections and references start as null.
        /// </summary>
        public GLAccount() { }

        #endregion constructors and destructors

        #region methods

        #endregion methods

        #region properties

        /// <summary>
        /// This is a unique identification of the ledger account.
        /// </summary>
        [PrimaryKeyAttribute(0)]
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("This is a unique identification of the ledger account.")]
        [LanguageDisplayName("Code")]
        public override string Code { get; set; }

        /// <summary>
        /// This is the name or description of the ledger account.
        /// </summary>
        [SystemFieldAttribute]
        [LanguageDisplayName("Description")]
        [LanguageDescriptionAttribute("This is the name or description of the ledger account.")]
        public virtual string Description { get; set; }

        /// <summary>
        /// Reference to an account class object representing for the default Chart of Accounts (COA).
        /// </summary>
        [LanguageDisplayNameAttribute("DefaultAccountClassCode")]
        [ForeignKeyAttribute("DefaultAccountClass", 0)]
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("Reference to an account class object representing for the default Chart of Accounts (COA).")]
        public virtual string DefaultAccountClassCode { get; set; }

        /// <summary>
        /// Navigation object for DefaultAccountClassCode, bound through the ForeignKeyAttribute
        /// named "DefaultAccountClass" on the code property. It has no attributes of its own, so it
        /// carries no display name or description, and renaming it means renaming that attribute
        /// argument too.
        /// </summary>
        public GLAccountClass DefaultAccountClass { get; set; }

        /// <summary>
        /// Contains the collection of Account Balances of for this ledger account.
        /// </summary>
        [LanguageDisplayNameAttribute("AccountBalances")]
        [CollectionForeignKeyAttribute("GLAccount")]
        [LanguageDescriptionAttribute("Contains the collection of Account Balances of for this ledger account.")]
        public IList<GLAccountBalance> AccountBalances { get; set; }

        /// <summary>
        /// This is the type of the account as it appears in the financial accounting software. This code can be used for mapping to a system table, like: (general, costturnover, creditors, debtors,stock,tunover , none) --> should be mapping
        /// </summary>
        [LanguageDisplayName("TypeCode")]
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("This is the type of the account as it appears in the financial accounting software. This code can be used for mapping to a system table, like: (general, costturnover, creditors, debtors,stock,tunover , none) --> should be mapping")]
        public virtual string TypeCode { get; set; }

        /// <summary>
        /// This is the description of the type from the account as it appears in the financial accounting software. This may be the name of an enumeration or likewise.
        /// </summary>
        [SystemFieldAttribute]
        [LanguageDisplayName("TypeDescription")]
        [LanguageDescriptionAttribute("This is the description of the type from the account as it appears in the financial accounting software. This may be the name of an enumeration or likewise.")]
        public virtual string TypeDescription { get; set; }

        /// <summary>
        /// BalanceOrProfitLossIndicatorCode true if balance sheet account
        /// </summary>
        [SystemFieldAttribute]
        [LanguageDisplayName("BalanceOrProfitLossIndicatorCode")]
        [LanguageDescriptionAttribute("BalanceOrProfitLossIndicatorCode true if balance sheet account")]
        public virtual bool BalanceOrProfitLossIndicatorCode { get; set; }

        /// <summary>
        /// DebitOrCredit true if default debit
        /// </summary>
        [LanguageDescriptionAttribute("DebitOrCredit true if default debit")]
        [SystemFieldAttribute]
        [LanguageDisplayName("DebitOrCredit")]
        public virtual bool DebitOrCredit { get; set; }

        /// <summary>
        /// This is a numeric value indicating the sort index of the class for displaying.
        /// </summary>
        [LanguageDescriptionAttribute("This is a numeric value indicating the sort index of the class for displaying.")]
        [LanguageDisplayNameAttribute("SortOrder")]
        [SystemFieldAttribute]
        public virtual long? SortOrder { get; set; }

        /// <summary>
        /// This is a status code of the account as it appears in the financial accounting software.
        /// </summary>
        [LanguageDescriptionAttribute("This is a status code of the account as it appears in the financial accounting software.")]
        [SystemFieldAttribute]
        [LanguageDisplayName("AccountStatusCode")]
        public virtual string AccountStatusCode { get; set; }

        #endregion properties

    }

}
