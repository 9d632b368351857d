/*
 * Adds to Address only a stored primary key at position 0, giving the company's visit and postal
 * slots a concrete type; Code overrides the base member with its own backing field.
 */
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;


namespace galvotor.CompanyData.Model
{
    [LanguageDescription("Address of a Company")]
    [LanguageDisplayName("Company address")]
    [Entity("ImportCompanyAddress", IsPersistent = false, DisplayGroup = "General")]
    public class CompanyAddress : Address
    {
        public CompanyAddress() : base()
        { }

        private string _code;
        [PrimaryKeyAttribute(0)]
        [SystemField]
        [LanguageDisplayName("Code")]
        [LanguageDescription("The code of the address of the related Company")]
        public override string Code
        {
            get { return _code; }
            set { _code = value; }
        }

    }
}
