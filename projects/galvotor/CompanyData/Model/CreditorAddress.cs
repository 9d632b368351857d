using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// The <see cref="CreditorAddress"/> defines the physical address of a <see cref="Creditor"/>. Several addresses
    /// can be defined for another <see cref="CreditorAddress"/>. The role of the <see cref="CreditorAddress"/> in the 
    /// <see cref="Creditor"/> entity instance
    /// determines the purpose of an address.
    /// Information of the <see cref="CreditorAddress"/> instance can be used for administrative purposes e.g. postal mail
    /// with accompanying documents.
    /// </summary>
    [LanguageDescription("Address of a creditor")]
    [Entity("ImportCreditorAddress", IsPersistent = false, DisplayGroup = "Creditors")]
    [LanguageDisplayName("Creditor addresses")]
    public class CreditorAddress : Address
    {
        #region attributes
        private string _code;
        private string _creditorCode;
        private Creditor _creditor;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public CreditorAddress()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// The code of the address, a address is unambiquely identified by its parent <see cref="Creditor"/> instance 
        /// and its address code. 
        /// </summary>
        [LanguageDescription("The code of the address of the related Creditor")]
        [LanguageDisplayName("Code")]
        [PrimaryKey(0)]
        [SystemField]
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
        /// <summary>
        /// Identifying the <see cref="Creditor"/> that is the parent of the address, an address is unambiquely
        /// identified by its parent <see cref="Creditor"/> instance and it's address code. 
        /// </summary>
        [LanguageDisplayName("CreditorCode")]
        [SystemField]
        [ForeignKey("Creditor")]
        [LanguageDescription("This is a unique identification of the creditor.")]
        public virtual string CreditorCode
        {
            get
            {
                return _creditorCode;
            }
            set
            {
                _creditorCode = value;
            }
        }
        public Creditor Creditor
        {
            get
            {
                return _creditor;
            }
            set
            {
                _creditor = value;
            }
        }
        #endregion
    }
}
