/*
 * Describes a financial period as an import record with a code, a description, start and end
 * dates, a status and a link to the financial year that holds it. The Entity attribute registers
 * it as ImportFinancialPeriod in the General group with persistence switched off. The properties
 * are plain field-backed accessors, so dates may be null, and no member checks their order or ties
 * the period to its year's dates.
 */
namespace galvotor.CompanyData.Model
{
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Orm.TypeInfo;
    using System;

    [Entity("ImportFinancialPeriod", DisplayGroup = "General", IsPersistent=false)]
    [LanguageDisplayName("Financial periods")]
    [LanguageDescription("Financial period details")]
    public class FinancialPeriod : CompanyTableBase
    {
        /// <summary>
        /// No constructor is declared, so the compiler's default one leaves all these fields null.
        /// </summary>
        private string fieldCode;
        private string fieldDescription;
        private DateTime? fieldStartDate;
        private DateTime? fieldEndDate;
        private string fieldStatusCode;
        private string fieldFinancialYearCode;
        private FinancialYear fieldFinancialYear;

        

        /// <summary>
        /// Overrides the base Code and carries PrimaryKey(0); this class never checks uniqueness,
        /// and null is accepted.
        /// </summary>
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique technical identification of the financial period.")]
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
        [LanguageDescription("This is a description of the financial period.")]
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

        /// <summary>
        /// Nothing checks that StartDate is on or before EndDate, so a start later than the end is
        /// stored as given.
        /// </summary>
        [LanguageDisplayName("StartDate")]
        [LanguageDescription("This is a start date of the financial period.")]
        [SystemField]
        public virtual DateTime? StartDate
        {
            get
            {
                return fieldStartDate;
            }

            set
            {
                fieldStartDate = value;
            }
        }

        [LanguageDisplayName("EndDate")]
        [LanguageDescription("This is the end date of the financial period.The end data still fall under the financial period.")]
        [SystemField]
        public virtual DateTime? EndDate
        {
            get
            {
                return fieldEndDate;
            }

            set
            {
                fieldEndDate = value;
            }
        }

        /// <summary>
        /// The display name is Status while the property is StatusCode. The value is a plain
        /// string, with no fixed set of allowed codes here.
        /// </summary>
        [LanguageDisplayName("Status")]
        [LanguageDescription("This indicates the status of the period, for example open or closed.")]
        [SystemField]
        public virtual string StatusCode
        {
            get
            {
                return fieldStatusCode;
            }

            set
            {
                fieldStatusCode = value;
            }
        }

        /// <summary>
        /// ForeignKey names the FinancialYear property and, unlike the keys in the debtor classes,
        /// passes a second argument of 0. Setting this code neither loads nor clears that object.
        /// </summary>
        [LanguageDisplayName("FinancialYearCode")]
        [LanguageDescription("This is a reference to the financial year that holds the financial period.")]
        [ForeignKey("FinancialYear", 0)]
        [SystemField]
        public virtual string FinancialYearCode
        {
            get
            {
                return fieldFinancialYearCode;
            }

            set
            {
                fieldFinancialYearCode = value;
            }
        }

        /// <summary>
        /// Object counterpart of FinancialYearCode. It has no attributes of its own and stays null
        /// until a caller assigns it, whatever the code holds.
        /// </summary>
        public FinancialYear FinancialYear
        {
            get
            {
                return fieldFinancialYear;
            }

            set
            {
                fieldFinancialYear = value;
            }
        }
    }
}
