using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Defines a contact of a <see cref="Creditor"/>.The person is related to one <see cref="Creditor"/>. 
    /// A <see cref="Creditor"/> can be related to several <see cref="CreditorContact"/> instances. 
    /// </summary>
    [LanguageDescription("Contact of a creditor")]
    [LanguageDisplayName("Creditor contacts")]
    [Entity("ImportCreditorContact", IsPersistent = false, DisplayGroup = "Creditors")]
    public class CreditorContact : ContactBase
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
        public CreditorContact()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// The code of the contact, a contact is unambiquely identified by its parent <see cref="Creditor"/> instance 
        /// and its contact code. 
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("The code of the contact of the related creditor")]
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
        /// Identifying the <see cref="Creditor"/> that is the parent of the contact, a contact is unambiquely
        /// identified by its parent <see cref="Creditor"/> instance and it's contact code. 
        /// </summary>
        [LanguageDescription("This is a unique identification of the creditor.")]
        [LanguageDisplayName("CreditorCode")]
        [SystemField]
        [ForeignKey("Creditor")]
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
