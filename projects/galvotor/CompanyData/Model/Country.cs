/*
 * Describes a country for import: a code that serves as primary key, a description and a
 * two-letter ISO code used for mapping. The Entity attribute registers it as ImportCountry with
 * IsPersistent set to false under the General display group, and each property simply stores and
 * returns its own field.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.CompanyData.Model
{
    [LanguageDescription("Country")]
    [Entity("ImportCountry", IsPersistent = false, DisplayGroup = "General")]
    [LanguageDisplayName("Countries")]
    public class Country : CompanyTableBase
    {
        #region attributes
        private string _code;
        private string _description;
        private string _isoCode2;
        #endregion

        #region constructor

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public Country()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Identifies country
        /// </summary>
        [LanguageDescription("This field identifies a country")]
        [LanguageDisplayName("Country code")]
        [PrimaryKey(0)]
        [SystemField]
        public override string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Description of the country
        /// </summary>
        [LanguageDescription("Description of a country")]
        [LanguageDisplayName("Country description")]
        [SystemField]
        public virtual string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// Automap country with iso code 2 characters of the country
        /// </summary>
        [LanguageDescription("ISO code of the country for automapping to ISO country")]
        [SystemField, LanguageDisplayName("Country ISO code")]
        public virtual string IsoCode2
        {
            // Stored as given; the setter does not check that the value is two characters long,
            // upper case or a known ISO code.
            get { return _isoCode2; }
            set
            {
                _isoCode2 = value;
            }
        }
        #endregion
    }
}
