/*
 * Data-transfer classes for a company returned by corporate rating lookups. The base class holds
 * identity, address, registration, contact and classification fields, each tagged with a
 * display-name key for labels. The search-result subclass adds a score and the id of the search
 * that produced the row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using galvotor.Library.Attributes.UI;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.SynchronizationObjects.Enums;

namespace galvotor.Library.Identification.CorporateRating.Objects
{
    public class dtoCrCompany
    {
        /// <summary>
        /// Id is the data-annotations key; like SearchId it is also marked hidden.
        /// </summary>
        [LanguageDisplayName("Id")]
        [Key]
        [IsHidden]
        public Guid Id { get; set; }

        [LanguageDisplayName("Name")]
        public string Name { get; set; }

        [LanguageDisplayName("Street")]
        public string Street { get; set; }

        [LanguageDisplayName("HouseNumber")]
        public string HouseNumber { get; set; }

        /// <summary>
        /// The label key "Postal code" differs from the property name ZipCode.
        /// </summary>
        [LanguageDisplayName("Postal code")]
        public string ZipCode { get; set; }

        [LanguageDisplayName("Place")]
        public string Place { get; set; }

        [LanguageDisplayName("County")]
        public string County { get; set; }

        [LanguageDisplayName("Country code")]
        public string ISOCountryCode { get; set; }

        [LanguageDisplayName("Registration number")]
        public string RegistrationNumber { get; set; }

        [LanguageDisplayName("Vat number")]
        public string VATNumber { get; set; }

        [LanguageDisplayName("Phone number")]
        public string PhoneNumber { get; set; }

        [LanguageDisplayName("Fax number")]
        public string FaxNumber { get; set; }

        [LanguageDisplayName("Email")]
        public string Email { get; set; }

        /// <summary>
        /// Both type fields are nullable enums, so an unknown office or company type stays null
        /// rather than taking the enum's default member.
        /// </summary>
        [LanguageDisplayName("Office type")]
        public OfficeTypeEnum? OfficeType { get; set; }

        [LanguageDisplayName("Company type")]
        public CompanyTypeEnum? CompanyType { get; set; }

        [LanguageDisplayName("Creditsafe Id")]
        public string CreditsafeId { get; set; }

    }

    /// <summary>
    /// Inheriting dtoCrCompany lets a search result be passed wherever a plain company is expected.
    /// </summary>
    public class dtoCrCompanySearchResult : dtoCrCompany
    {
        /// <summary>
        /// Nullable, so a result may arrive without any score.
        /// </summary>
        [LanguageDisplayName("Score")]
        public double? Score { get; set; }

        /// <summary>
        /// Links each result row back to the search that returned it.
        /// </summary>
        [IsHidden]
        public Guid SearchId { get; set; }
    }
}
