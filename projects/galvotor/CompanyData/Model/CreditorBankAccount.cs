using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// A <see cref="CreditorBankAccount"/> can be used in administration of a <see cref="Creditor"/>. A <see cref="Creditor"/> 
    /// can be related to several <see cref="CreditorBankAccount"/> instances. Bank accounts can be credit or debit. 
    /// When a <see cref="Creditor"/> has issued a credit ante an credit bank account of the <see cref="CreditorBankAccount"/> 
    /// can be used to process payment for the <see cref="CreditorBankAccount"/> entity.
    /// </summary>
    [LanguageDisplayName("Creditor bank accounts")]
    [LanguageDescription("Bank account from a creditor")]
    [Entity("ImportCreditorBankAccount", IsPersistent = false, DisplayGroup = "Creditors")]
    public class CreditorBankAccount : BankAccount
    {
        #region attributes
        private string _code;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public CreditorBankAccount()
            : base()
        { }
        #endregion

        #region properties
        /// <summary>
        /// Overrides the base Code to attach the primary key and display attributes for this
        /// entity.
        /// </summary>
        [PrimaryKey(0)]
        [SystemField]
        [LanguageDisplayName("Code")]
        [LanguageDescription("The code of the bank account from the related creditor")]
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
        #endregion
    }
}
