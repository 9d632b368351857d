/*
 * Holds the criteria for a company identification search in the corporate rating area: name,
 * several identifiers, phone and address parts, country, search type and a result limit. Most
 * string properties sit on private backing fields with plain get and set, while the rest are
 * auto-properties, and none of them transform the values passed through. Attributes drive
 * labelling and validation: LanguageDisplayName supplies the label text, IsHidden marks values
 * kept out of view, Key marks both Id and Identifier, and Required marks CountryId. Instances are
 * filled from the general identification objects by Converter.Convert.
 */
using galvotor.Library.Attributes.UI;
using galvotor.Library.Identification.Objects;
using galvotor.Library.Language.Objects.Attributes;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Library.Identification.CorporateRating.Objects
{
    public class CompanyIdentificationSearch
    {
        private string city;
        private string countryIso;
        /// <summary>
        /// Each new instance starts with its own random Guid, so an object built with the
        /// parameterless constructor begins with a non-empty Id. Converter overwrites it with the
        /// source Id when one is given.
        /// </summary>
        private System.Guid id = System.Guid.NewGuid();
        private string name;
        private string phonenumber;
        private string postalcode;
        private string referenceNumber;
        private string region;
        private string registrationNumber;
        private string street;
        private string vatnumber;

        public CompanyIdentificationSearch()
        {
        }

        [Key]
        [IsHidden]
        public System.Guid Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        [LanguageDisplayName("Name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [LanguageDisplayName("Identifier")]
        [Key]
        public string Identifier { get; set; }

        [LanguageDisplayName("Reference number")]
        public string ReferenceNumber
        {
            get { return this.referenceNumber; }
            set { this.referenceNumber = value; }
        }

        [LanguageDisplayName("Registration number")]
        public string RegistrationNumber
        {
            get { return this.registrationNumber; }
            set { this.registrationNumber = value; }
        }

        [LanguageDisplayName("Vat number")]
        public string VatNumber
        {
            get { return this.vatnumber; }
            set { this.vatnumber = value; }
        }

        public bool HasAddress { get; set; }

        [LanguageDisplayName("Phone number")]
        public string PhoneNumber
        {
            get { return this.phonenumber; }
            set { this.phonenumber = value; }
        }

        [LanguageDisplayName("Street")]
        public string Street
        {
            get { return this.street; }
            set { this.street = value; }
        }

        [LanguageDisplayName("House number")]
        public string HouseNumber { get; set; }

        [LanguageDisplayName("City")]
        public string City
        {
            get { return this.city; }
            set { this.city = value; }
        }

        [LanguageDisplayName("Postal code")]
        public string PostalCode
        {
            get { return this.postalcode; }
            set { this.postalcode = value; }
        }

        [LanguageDisplayName("Region")]
        public string Region
        {
            get { return this.region; }
            set { this.region = value; }
        }

        /// <summary>
        /// Nullable so that an unset country can be represented, while Required makes
        /// data-annotations validation reject an instance whose CountryId is null.
        /// </summary>
        [Required]
        [LanguageDisplayName("Country")]
        public System.Guid? CountryId { get; set; }

        [LanguageDisplayName("Country Iso code")]
        public string CountryIso
        {
            get { return this.countryIso; }
            set { this.countryIso = value; }
        }

        [LanguageDisplayName("Search type")]
        public CompanyIdentificationSearchTypeEnum CompanyIdentificationSearchType { get; set; }

        /// <summary>
        /// Converter never copies this flag, so converted searches start with it false.
        /// </summary>
        [IsHidden]
        public bool HasChangedData { get; set; }

        [IsHidden]
        public string Blob { get; set; }

        /// <summary>
        /// Nullable, so null means no result count was given, which is distinct from an explicit
        /// number.
        /// </summary>
        [LanguageDisplayName("Number of results")]
        public int? NumberResults { get; set; }
    }
}
