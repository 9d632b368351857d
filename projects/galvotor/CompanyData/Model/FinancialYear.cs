/*
 * Describes a financial year as an import record with only a code and a description, registered by
 * the Entity attribute as ImportFinancialYear in the General group with persistence switched off;
 * FinancialPeriod refers to it through FinancialYearCode.
 */
namespace galvotor.CompanyData.Model
{
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Orm.TypeInfo;

    [Entity("ImportFinancialYear", DisplayGroup = "General", IsPersistent=false)]
    [LanguageDisplayName("Financial years")]
    [LanguageDescription("Financial year details")]
    public class FinancialYear : CompanyTableBase
    {
        private string fieldCode;
        private string fieldDescription;
        
        /// <summary>
        /// Overrides the base Code and carries PrimaryKey(0); this is the value that a
        /// FinancialPeriod's FinancialYearCode refers to through its foreign key.
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique technical identification of the financial year.")]
        [PrimaryKey(0)]
        [SystemField]
        public override string Code
        {
            get
            {
                return fieldCode;
            }

            set
            {
                fieldCode = value;
            }
        }


        [LanguageDisplayName("Description")]
        [LanguageDescription("This is a description for the financial year.")]
        [SystemField]
        public virtual string Description
        {
            get
            {
                return fieldDescription;
            }

            set
            {
                fieldDescription = value;
            }
        }
    }
}
