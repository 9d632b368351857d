using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model {
    /// <summary>
    /// Import entity for the balance of one ledger account on the import date. Amounts are nullable
    /// decimals in base currency, so a missing amount stays null and is not read as zero.
    /// TotalAmountBC is kept as its own field and is not computed from the debit and credit totals
    /// in this class.
    /// </summary>
    [LanguageDisplayNameAttribute("General ledger balances")]
    [EntityAttribute("ImportGLAccountBalance", IsPersistent = false, DisplayGroup = "General Ledger")]
    [LanguageDescriptionAttribute("Balance of general ledger account on import date - normally the sum of all GL transactions on a specific GL Account up-to current date")]
    public class GLAccountBalance : CompanyTableBase {

        #region constructors and destructors

        /// <summary>
        /// Parameterless constructor; GLAccount and all amounts stay null until set.
        /// </summary>
        public GLAccountBalance() { }

        #endregion constructors and destructors

        #region methods

        #endregion methods

        #region properties

        /// <summary>
        /// This is a unique (technical) identification of the GL-account balance.
        /// </summary>
        [PrimaryKeyAttribute(0)]
        [LanguageDescriptionAttribute("This is a unique (technical) identification of the GL-account balance.")]
        [LanguageDisplayNameAttribute("Code")]
        [SystemFieldAttribute]
        public override string Code { get; set; }

        /// <summary>
        /// This is a foreign identification of the ledger account.
        /// </summary>
        [ForeignKeyAttribute("GLAccount", 0)]
        [LanguageDisplayNameAttribute("GL Account Code")]
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("This is a foreign identification of the ledger account.")]
        public virtual string GLAccountCode { get; set; }

        /// <summary>
        /// Navigation object for GLAccountCode, bound by the ForeignKeyAttribute named "GLAccount".
        /// The same name appears in CollectionForeignKeyAttribute on GLAccount.AccountBalances, so
        /// both must change together. GLAccountCodeOriginal and GLAccountDescription let a balance
        /// stand alone when this reference is null.
        /// </summary>
        public GLAccount GLAccount { get; set; }

        /// <summary>
        /// This is an identification for the GL-account record used from the origin or from functional point of view. This field may be seen as redundant, but is added so the GL-account import is not required.
        /// </summary>
        [LanguageDescriptionAttribute("This is an identification for the GL-account record used from the origin or from functional point of view. This field may be seen as redundant, but is added so the GL-account import is not required.")]
        [LanguageDisplayName("GL Account Code Original")]
        [SystemFieldAttribute]
        public virtual string GLAccountCodeOriginal { get; set; }

        /// <summary>
        /// This is the name or description of the ledger account. This field may be seen as redundant, but is added so the GL-account import is not required.
        /// </summary>
        [LanguageDescriptionAttribute("This is the name or description of the ledger account. This field may be seen as redundant, but is added so the GL-account import is not required.")]
        [LanguageDisplayNameAttribute("GL Account Description")]
        [SystemFieldAttribute]
        public virtual string GLAccountDescription { get; set; }

        /// <summary>
        /// The total transaction amount in base currency for the current account on import date.
        /// </summary>
        [LanguageDescriptionAttribute("The total transaction amount in base currency for the current account on import date.")]
        [LanguageDisplayName("TotalAmountBC")]
        [SystemFieldAttribute]
        public virtual decimal? TotalAmountBC { get; set; }

        /// <summary>
        /// The total debit transaction amount in base currency for the current account on import date.
        /// </summary>
        [SystemFieldAttribute]
        [LanguageDisplayName("TotalAmountDebitBC")]
        [LanguageDescriptionAttribute("The total debit transaction amount in base currency for the current account on import date.")]
        public virtual decimal? TotalAmountDebitBC { get; set; }

        /// <summary>
        /// The total credit transaction amount in base currency for the current account on import date.
        /// </summary>
        [LanguageDisplayName("TotalAmountCreditBC")]
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("The total credit transaction amount in base currency for the current account on import date.")]
        public virtual decimal? TotalAmountCreditBC { get; set; }

        #endregion properties

    }

}
