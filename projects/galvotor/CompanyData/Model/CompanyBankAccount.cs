/*
 * Gives BankAccount a concrete stored Code marked as primary key position 0, so company bank
 * account rows carry their own key; the empty constructor only calls the base one.
 */
using galvotor;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    [LanguageDisplayName("Company bank accounts")]
    [LanguageDescription("Bank account from a company")]
    [Entity("ImportCompanyBankAccount", IsPersistent = false, DisplayGroup = "Company")]
    public class CompanyBankAccount : BankAccount
    {
        public CompanyBankAccount() : base()
        { }

        private string _code;
        [LanguageDisplayName("Code")]
        [LanguageDescription("The code of the bank account from the related company")]
        [PrimaryKeyAttribute(0)]
        [SystemField]
        public override string Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}
