/*
 * Holds one contact row for a debtor as a plain data object built on ContactBase. Code carries the
 * primary key, while DebtorCode and Debtor are two views of the owning debtor: the first as a
 * foreign-key string whose attribute names the Debtor property, the second as the referenced
 * object.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Language.Objects;

namespace galvotor.CompanyData.Model
{
    /// <summary>
    /// Contact of a debtor
    /// </summary>
    [LanguageDescription("Contact of a debtor")]
    [LanguageDisplayName("Debtor contacts")]
    [Entity("ImportDebtorContact", IsPersistent = false, DisplayGroup = "Debtors")]
    public class DebtorContact : ContactBase
    {

        public DebtorContact()
        {
        }


        /// <summary>
        /// Backing field for the overridden Code. It starts null, and the setter stores any value
        /// without checks.
        /// </summary>
        private string code;


        /// <summary>
        ///     The code of the contact of the related debtor
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("The code of the contact of the related debtor")]       
        [SystemField]
        [PrimaryKey(0)]
        public override string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }


        private string debtorCode;


        /// <summary>
        ///     This is a unique identification of the debtor.
        /// </summary>
        [LanguageDisplayName("DebtorCode")]
        [LanguageDescription("This is a unique identification of the debtor.")]
        [ForeignKey("Debtor")]               
        [SystemField]
        public virtual string DebtorCode
        {
            get
            {
                return debtorCode;
            }
            set
            {
                debtorCode = value;
            }
        }

        /// <summary>
        /// Setting this object does not change DebtorCode, and setting DebtorCode does not change
        /// it, so whoever fills the contact keeps the two in step.
        /// </summary>
        private Debtor debtor;


        public Debtor Debtor
        {
            get
            {
                return debtor;
            }
            set
            {
                debtor = value;
            }
        }
    }
}
