/*
 * Holds the data for one company identification search record: a score, identifiers, registration
 * and VAT numbers, a phone number, address parts, country, search type, an extra string and a
 * result count. Every property is a plain get/set over its own private field, with no validation,
 * defaults or cross-field logic. Attributes carry the behaviour: most properties pass a label
 * string to LanguageDisplayNameAttribute, Identifier is the data-annotations key, CountryId is
 * required and Blob is marked hidden. Callers fill the fields in any order.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace galvotor.Library.Identification.Objects
{
    public class CompanyIdentificationSearch
    {
        /// <summary>
        /// Nullable, so a record can exist without a score; nothing here computes or ranges it.
        /// </summary>
        double? score;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Score")]
        public double? Score
        {
            get { return score; }
            set { score = value; }
        }

        /// <summary>
        /// Id carries no Key attribute; the data-annotations key is Identifier instead.
        /// </summary>
        Guid? id;
        public Guid? Id
        {
            get { return id; }
            set { id = value; }
        }

        string name;
        /// <summary>
        /// The blank line that follows does not detach this attribute; it still applies to Name.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Name")]

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        string identifier;
        /// <summary>
        /// With [Key], Identifier rather than Id identifies the record to
        /// System.ComponentModel.DataAnnotations consumers.
        /// </summary>
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Identifier")]
        [Key]
        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        string referenceNumber;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Reference number")]
        public string ReferenceNumber
        {
            get { return referenceNumber; }
            set { referenceNumber = value; }
        }

        string registrationNumber;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Registration number")]
        public string RegistrationNumber
        {
            get { return registrationNumber; }
            set { registrationNumber = value; }
        }

        string vatNumber;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Vat number")]
        public string VatNumber
        {
            get { return vatNumber; }
            set { vatNumber = value; }
        }


        /// <summary>
        /// Independent flag: filling or clearing the address fields below does not change it, so
        /// callers must keep it consistent.
        /// </summary>
        bool hasAddress;
        public bool HasAddress
        {
            get { return hasAddress; }
            set { hasAddress = value; }
        }
        string phoneNumber;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Phone number")]
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { phoneNumber = value; }
        }
        string street;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Street")]
        public string Street
        {
            get { return street; }
            set { street = value; }
        }

        string houseNumber;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("House number")]
        public string HouseNumber
        {
            get { return houseNumber; }
            set { houseNumber = value; }
        }

        string city;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("City")]
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        string postalCode;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Postal code")]
        public string PostalCode
        {
            get { return postalCode; }
            set { postalCode = value; }
        }

        string region;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Region")]
        public string Region
        {
            get { return region; }
            set { region = value; }
        }

        /// <summary>
        /// [Required] only fails validation when CountryId is null; the setter itself still accepts
        /// null.
        /// </summary>
        Guid? countryId;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Country")]
        [Required]
        public Guid? CountryId
        {
            get { return countryId; }
            set { countryId = value; }
        }

        /// <summary>
        /// Not kept in step with CountryId; both can be set to mismatching values.
        /// </summary>
        string countryIso;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Country Iso code")]
        public string CountryIso
        {
            get { return countryIso; }
            set { countryIso = value; }
        }


        /// <summary>
        /// Non-nullable, so an unset instance reports the enum's first member, galvotor.
        /// </summary>
        CompanyIdentificationSearchTypeEnum companyIdentificationSearchType;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Search type")]
        public CompanyIdentificationSearchTypeEnum CompanyIdentificationSearchType
        {
            get { return companyIdentificationSearchType; }
            set { companyIdentificationSearchType = value; }
        }

        string blob;
        /// <summary>
        /// Unlike most properties here, Blob has no display label and is marked with
        /// IsHiddenAttribute instead.
        /// </summary>
        [galvotor.Library.Attributes.UI.IsHiddenAttribute()]
        public string Blob
        {
            get { return blob; }
            set { blob = value; }
        }
        /// <summary>
        /// Null means no count was set, which is distinct from zero results.
        /// </summary>
        int? numberResults;
        [galvotor.Library.Language.Objects.Attributes.LanguageDisplayNameAttribute("Number of results")]
        public int? NumberResults
        {
            get { return numberResults; }
            set { numberResults = value; }
        }
    }
}
