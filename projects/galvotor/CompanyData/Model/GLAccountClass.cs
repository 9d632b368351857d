using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.CompanyData.Model {

    /// <summary>
    /// Import entity for a ledger account class. Classes form a tree through
    /// ParentAccountClassCode; a null parent code marks a root. Nothing in this class stops a class
    /// from naming itself or a descendant as its parent.
    /// </summary>
    [LanguageDescriptionAttribute("GL/ account class")]
    [EntityAttribute("ImportGLAccountClass", IsPersistent = false, DisplayGroup = "General Ledger")]
    [LanguageDisplayNameAttribute("General ledger classes")]
    public class GLAccountClass : CompanyTableBase {

        #region constructors and destructors

        /// <summary>
        /// Parameterless constructor; ParentAccountClass stays null until set.
        /// </summary>
        public GLAccountClass() { }

        #endregion constructors and destructors

        #region methods

        #endregion methods

        #region properties

        /// <summary>
        /// This is a unique (technical) identification of the ledger account class.
        /// </summary>
        [SystemFieldAttribute]
        [LanguageDescriptionAttribute("This is a unique (technical) identification of the ledger account class.")]
        [PrimaryKeyAttribute(0)]
        [LanguageDisplayName("Code")]
        public override string Code { get; set; }

        /// <summary>
        /// This is the description of the ledger account class.
        /// </summary>
        [LanguageDisplayName("Description")]
        [LanguageDescriptionAttribute("This is the description of the ledger account class.")]
        [SystemFieldAttribute]
        public virtual string Description { get; set; }

        /// <summary>
        /// This is the parent account class code that the ledger account class belongs to.
        /// </summary>
        [LanguageDescriptionAttribute("This is the parent account class code that the ledger account class belongs to.")]
        [SystemFieldAttribute]
        [ForeignKeyAttribute("ParentAccountClass", 0)]
        [LanguageDisplayName("ParentAccountClassCode")]
        public virtual string ParentAccountClassCode { get; set; }

        /// <summary>
        /// Navigation object for ParentAccountClassCode, bound by the ForeignKeyAttribute named
        /// "ParentAccountClass", so a rename must update that argument.
        /// </summary>
        public GLAccountClass ParentAccountClass { get; set; }

        /// <summary>
        /// This is a numeric value indicating the sort index of the class for displaying.
        /// </summary>
        [LanguageDisplayName("SortOrder")]
        [LanguageDescriptionAttribute("This is a numeric value indicating the sort index of the class for displaying.")]
        [SystemFieldAttribute]
        public virtual long? SortOrder { get; set; }

        #endregion properties

    }

}
