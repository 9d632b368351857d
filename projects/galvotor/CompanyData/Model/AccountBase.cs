namespace galvotor.CompanyData.Model
{
    using galvotor.Library.Language.Objects.Attributes;
    using galvotor.Library.Orm.TypeInfo;
    using System;

    /// <summary>
    /// base object to keep account data
    /// </summary>
    public abstract class AccountBase : CompanyTableBase
    {
        /// <summary>
        /// returns the account code
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Code")]
        [LanguageDescription("This is a unique identification of the account.")]
        public abstract override string Code { get; set; }


        /// <summary>
        /// Secondary lookup code. Unlike Code, it is not described as unique.
        /// </summary>
        [LanguageDisplayName("SearchCode")]
        [SystemField]
        [LanguageDescription("This is a code that can be used for searching")]
        public virtual string SearchCode { get; set; }

        /// <summary>
        /// returns the name of the Account
        /// </summary>
        [SystemField]
        [LanguageDescription("This is the name of the Account.")]
        [LanguageDisplayName("Name")]
        public virtual string Name { get; set; }

        /// <summary>
        /// returns the name2 of the Account
        /// </summary>
        [SystemField]
        [LanguageDescription("This is a line 2 of name of the Account.")]
        [LanguageDisplayName("Name2")]
        public virtual string Name2 { get; set; }
        
        /// <summary>
        /// returns the fax1
        /// </summary>
        [SystemField]
        [LanguageDescription("Fax1")]
        [LanguageDisplayName("Fax1")]
        public virtual string Fax1 { get; set; }

        /// <summary>
        /// returns the fax2
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Fax2")]
        [LanguageDescription("Fax2")]
        public virtual string Fax2 { get; set; }

        /// <summary>
        /// returns the Telephone
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Telephone1")]
        [LanguageDescription("Telephone1")]
        public virtual string Telephone1 { get; set; }

        /// <summary>
        /// returns the mobile
        /// </summary>
        [SystemField]
        [LanguageDescription("Mobile")]
        [LanguageDisplayName("Mobile")]
        public virtual string Mobile { get; set; }

        /// <summary>
        /// returns the Telephone2
        /// </summary>
        [SystemField]
        [LanguageDescription("Telephone2")]
        [LanguageDisplayName("Telephone2")]
        public virtual string Telephone2 { get; set; }
        
        /// <summary>
        /// returns the url
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Url")]
        [LanguageDescription("Url")]
        public virtual string Url { get; set; }

        /// <summary>
        /// returns the url2
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Url2")]
        [LanguageDescription("Url2")]
        public virtual string Url2 { get; set; }
        
        /// <summary>
        /// returns the email1
        /// </summary>
        [SystemField]
        [LanguageDescription("Email1")]
        [LanguageDisplayName("Email1")]
        public virtual string Email1 { get; set; }

        /// <summary>
        /// returns the email2
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Email2")]
        [LanguageDescription("Email2.")]
        public virtual string Email2 { get; set; }
        
        /// <summary>
        /// returns the payment condition code
        /// </summary>
        [SystemField]
        [ForeignKey("PaymentCondition")]
        [LanguageDisplayName("PaymentConditionCode")]
        [LanguageDescription("Payment condition code")]
        public virtual string PaymentConditionCode { get; set; }
        /// <summary>
        /// Navigation property for PaymentConditionCode. The ForeignKey attribute on the code
        /// refers to it by name, so the two must be renamed together. Unlike the code, it is not
        /// virtual and carries no SystemField attribute, so it is handled differently from the
        /// stored code column.
        /// </summary>
        public PaymentCondition PaymentCondition { get; set; }

        /// <summary>
        /// Gets or sets the payment method code.
        /// </summary>
        /// <value>
        /// The payment method code.
        /// </value>
        [SystemField]
        [ForeignKey("PaymentMethod")]
        [LanguageDisplayName("PaymentMethodCode")]
        [LanguageDescription("Default payment method for account")]
        public virtual string PaymentMethodCode { get; set; }
        /// <summary>
        /// Navigation property matched by name from the ForeignKey attribute on PaymentMethodCode.
        /// Keep the names in step, and keep in mind that setting the code alone does not change
        /// this object, or the other way round.
        /// </summary>
        public PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// reference to the language code
        /// </summary>
        [SystemField]
        [ForeignKey("Language")]
        [LanguageDisplayName("Language Code")]
        [LanguageDescription("Language Code.")]
        public virtual string LanguageCode { get; set; }
        /// <summary>
        /// Navigation property resolved through the ForeignKey attribute on LanguageCode. The
        /// attribute's string has to equal this property name exactly.
        /// </summary>
        public Language Language { get; set; }

        /// <summary>
        /// returns the optional currency code
        /// </summary>
        [SystemField]
        [ForeignKey("Currency")]
        [LanguageDisplayName("CurrencyCode")]
        [LanguageDescription("CurrencyCode.")]
        public virtual string CurrencyCode { get; set; }
        /// <summary>
        /// Navigation property for CurrencyCode, linked by the ForeignKey attribute's string value.
        /// It is separate from CreditLimitInsuredCurrency, which has its own code.
        /// </summary>
        public Currency Currency { get; set; }

        /// <summary>
        /// Gets or sets the default GL account code.
        /// </summary>
        /// <value>
        /// The default GL account code.
        /// </value>
        [SystemField]
        [ForeignKey("DefaultGLAccount")]
        public virtual string DefaultGLAccountCode { get; set; }
        /// <summary>
        /// Navigation property for DefaultGLAccountCode, linked by name. Neither this property nor
        /// its code has display-name or description attributes, unlike most fields in this class.
        /// </summary>
        public GLAccount DefaultGLAccount { get; set; }

        /// <summary>
        /// Gets or sets the default tax code code.
        /// </summary>
        /// <value>
        /// The default tax code code.
        /// </value>
        [ForeignKey("DefaultTaxCode")]
        [SystemField]
        [LanguageDisplayName("Default TAX-code code")]
        public virtual string DefaultTaxCodeCode { get; set; }

        /// <summary>
        /// Gets or sets the default tax code.
        /// </summary>
        /// <value>
        /// The default tax code.
        /// </value>
        [LanguageDisplayName("Default TAX-code")]
        public TaxCode DefaultTaxCode { get; set; }

        /// <summary>
        /// returns the VAT applicable for this account
        /// </summary>
        [SystemField]
        [LanguageDescription("Indicates if VAT applies for this account.")]
        [LanguageDisplayName("VatApplicable")]
        public virtual bool? VatApplicable { get; set; }

        /// <summary>
        /// returns the vat code
        /// </summary>
        [SystemField]
        [LanguageDisplayName("VatRegistrationNumber")]
        [LanguageDescription("VAT registration number")]
        public virtual string VatRegistrationNumber { get; set; }

        /// <summary>
        /// returns the coc number
        /// </summary>
        [SystemField]
        [LanguageDescription("Chamber of Commerce number.")]
        [LanguageDisplayName("COCNumber")]
        public virtual string COCNumber { get; set; }

        /// <summary>
        /// returns the Atradius Buyer Number
        /// </summary>
        [SystemField]
        [LanguageDescription("Atradius Buyer Number.")]
        [LanguageDisplayName("AtradiusBuyerNumber")]
        public virtual string AtradiusBuyerNumber { get; set; }

        /// <summary>
        /// returns the Fiscal code
        /// </summary>
        [SystemField]
        [LanguageDisplayName("FiscalCode")]
        [LanguageDescription("Fiscal code.")]
        public virtual string FiscalCode { get; set; }

        /// <summary>
        /// returns the siret number, for France
        /// </summary>
        [SystemField]
        [LanguageDescription("SIRET")]
        [LanguageDisplayName("SIRET")]
        public virtual string SIRET { get; set; }

        /// <summary>
        /// returns the NAF code, for France
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CodeNAF")]
        [LanguageDescription("NAF code of company")]
        public virtual string CodeNAF { get; set; }

        /// <summary>
        /// Gets or sets the GLN code.
        /// </summary>
        /// <value>
        /// Global Location Number (GLN/EAN).
        /// </value>
        /// <remarks>
        /// Global location number: Thirteen-digit number used to identify
        /// physical locations or legal entities where business is conducted.
        /// </remarks>

        [SystemField]
        [LanguageDescription("GLN is the Global Location Number (aka EAN). It can be to uniquely identify a party and is part of the GS1 systems of standards, see http://www.gs1.org/gln.")]
        [LanguageDisplayName("GLN")]
        public virtual string GLN { get; set; }

        /// <summary>
        /// Gets or sets the DUNS number.
        /// </summary>
        /// <value>
        /// The D-U-N-S number.
        /// </value>
        /// <remarks>
        /// Provided by Dun &amp; Bradstreet to identify
        /// companies. It is a nine-digit sequence with no intelligence or
        /// country code, and with check digit.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This contains the D‑U‑N‑S Number and is provided by Dun & Bradstreet to identify a party.")]
        [LanguageDisplayName("DunsNumber")]
        public virtual string DunsNumber { get; set; }

        /// <summary>
        /// Gets or sets the euler hermes number.
        /// </summary>
        /// <value>
        /// The euler hermes number.
        /// </value>
        /// <remarks>
        /// This number is assigned by Euler Hermes
        /// insurance and is used to identify a party.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This contains number the Euler Hermes number ")]
        [LanguageDisplayName("EulerHermesNumber")]
        public virtual string EulerHermesNumber { get; set; }

        /// <summary>
        /// Gets or sets the coface number.
        /// </summary>
        /// <value>
        /// The coface number.
        /// </value>
        /// <remarks>
        /// This number is assigned by Coface
        /// insurance and is used to identify a party.
        /// </remarks>

        [SystemField]
        [LanguageDisplayName("CofaceNumber")]
        [LanguageDescription("This contains the Coface number and is used to identify a party.")]
        public virtual string CofaceNumber { get; set; }

        /// <summary>
        /// Gets or sets the other insurer reference number.
        /// </summary>
        /// <value>
        /// The other insurer reference number.
        /// </value>
        /// <remarks>
        /// This number is assigned by an insurer other than Euler Hermes or Coface
        /// insurance and is used to identify a party.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This contains the Euler Hermes number and is used to identify a party.")]
        [LanguageDisplayName("OtherInsurerReferenceNumber")]
        public virtual string OtherInsurerReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the crefo number.
        /// </summary>
        /// <value>
        /// The crefo number.
        /// </value>
        /// <remarks>
        /// This number is assigned by Creditreform
        /// to identify a party.
        /// </remarks>

        [SystemField]
        [LanguageDescription("The crefo number is a unique identification number for companies in Germany, Austria and Luxembourg. It's a ten-digit number from Creditreform - the 'CrefoNummer'.")]
        [LanguageDisplayName("CrefoNumber")]
        public virtual string CrefoNumber { get; set; }

        // Contact and Credit Information

        /// <summary>
        /// Gets or sets the name of the contact.
        /// </summary>
        /// <value>
        /// The name of the contact.
        /// </value>
        /// <remarks>
        /// Attribute only exists if it is needed by
        /// a message option or a plugin, such as collection management,
        /// and has been imported.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This is the name of a contact linked to this account. Normally, it's a fullname and imported from the debtors/creditors table.")]
        [LanguageDisplayName("ContactName")]
        public virtual string ContactName { get; set; }

        /// <summary>
        /// Gets or sets the credit limit.
        /// </summary>
        /// <value>
        /// The credit limit.
        /// </value>
        /// <remarks>
        /// Attribute only exists if it is needed by
        /// a message option or a plugin, such as collection management,
        /// and has been imported.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This is the credit limit")]
        [LanguageDisplayName("CreditLimit")]
        public virtual decimal? CreditLimit { get; set; }

        /// <summary>
        /// Gets or sets the customer group.
        /// </summary>
        /// <value>
        /// The customer group.
        /// </value>
        /// <remarks>
        /// Attribute only exists if it is needed by
        /// a message option or a plugin, such as collection management,
        /// and has been imported.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This is a custom reference that identifies the group of a customer")]
        [LanguageDisplayName("CustomerGroup")]
        public virtual string CustomerGroup { get; set; }

        /// <summary>
        /// Free-form status code with no foreign key, so any value is accepted here.
        /// </summary>
        [SystemField]
        [LanguageDescription("This is a custom code that identifies the status of a party")]
        [LanguageDisplayName("StatusCode")]
        public virtual string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the industry.
        /// </summary>
        /// <value>
        /// The industry.
        /// </value>
        /// <remarks>
        /// Attribute only exists if it is needed by
        /// a message option or a plugin, such as collection management,
        /// and has been imported.
        /// </remarks>

        [LanguageDisplayName("Industry")]
        [SystemField]
        [LanguageDescription("This is a custom reference that identifies the industry of a party")]
        public virtual string Industry { get; set; }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>
        /// The remarks.
        /// </value>
        /// <remarks>
        /// Attribute only exists if it is needed by
        /// a message option or a plugin, such as collection management,
        /// and has been imported.
        /// </remarks>

        [SystemField]
        [LanguageDescription("This contains any remarks about a party")]
        [LanguageDisplayName("Remarks")]
        public virtual string Remarks { get; set; }

        #region TRADE CREDIT INSURANCE
        
        /// <summary>
        /// Nullable so that "no insured limit known" stays distinct from an insured limit of zero.
        /// The amount is in CreditLimitInsuredCurrencyCode, not necessarily the account's
        /// CurrencyCode.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CreditLimitInsured")]
        [LanguageDescription("This contains the amount of the credit limit")]
        public virtual decimal? CreditLimitInsured { get; set; }
        

        /// <summary>
        /// Code of the currency in which CreditLimitInsured is expressed. It links to
        /// CreditLimitInsuredCurrency through the ForeignKey attribute.
        /// </summary>
        [ForeignKey("CreditLimitInsuredCurrency")]
        [LanguageDisplayName("CreditLimitInsuredCurrencyCode")]
        [LanguageDescription("This contains currency code of the amount of the credit limit")]
        [SystemField]
        public virtual string CreditLimitInsuredCurrencyCode { get; set; }
        /// <summary>
        /// The ForeignKey attribute on CreditLimitInsuredCurrencyCode names this property by its
        /// string value, so renaming it without changing that string breaks the link. This currency
        /// can differ from the account's own Currency, because the insured amount is stated in its
        /// own currency.
        /// </summary>
        public Currency CreditLimitInsuredCurrency { get; set; }

        /// <summary>
        /// Start of the insured limit's validity. Null means no start date was given. Nothing in
        /// this class checks that it falls on or before CreditLimitInsuredValidTo.
        /// </summary>
        [SystemField]
        [LanguageDescription("This is the starting date on which the insured credit limit becomes valid.")]
        [LanguageDisplayName("CreditLimitInsuredValidFrom")]
        public virtual DateTime? CreditLimitInsuredValidFrom { get; set; }

        /// <summary>
        /// End of the insured limit's validity. Null means no end date was given. It is not
        /// validated against CreditLimitInsuredValidFrom here.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CreditLimitInsuredValidTo")]
        [LanguageDescription("This is the ending date on which the insured credit limit expires.")]
        public virtual DateTime? CreditLimitInsuredValidTo { get; set; }

        /// <summary>
        /// Custom type code with no foreign key, so its values are not checked against a table.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CreditLimitInsuredTypeCode")]
        [LanguageDescription("This is a custom code that identifies the type insured credit limit")]
        public virtual string CreditLimitInsuredTypeCode { get; set; }

        /// <summary>
        /// Insurer name stored as free text. It is not linked to the per-insurer number fields
        /// above.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CreditLimitInsuredInsurerName")]
        [LanguageDescription("This is the name of the credit insurer that covers the insured amount")]
        public virtual string CreditLimitInsuredInsurerName { get; set; }

        /// <summary>
        /// Policy number of the cover behind CreditLimitInsured, stored as free text.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("CreditLimitInsuredPolicyNumber")]
        [LanguageDescription("This is the policy number of the credit insurance that covers the insured amount")]
        public virtual string CreditLimitInsuredPolicyNumber { get; set; }

        /// <summary>
        /// A temporary insured amount kept alongside CreditLimitInsured rather than replacing it.
        /// It is nullable so that a missing value stays distinct from zero, and it has no currency
        /// field of its own.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("TemporaryCreditLimitInsuredAmount")]
        [LanguageDescription("This contains the amount of the temporary insured credit limit")]
        public virtual decimal? TemporaryCreditLimitInsuredAmount { get; set; }

        /// <summary>
        /// Start of the temporary insured limit's validity. It is independent of
        /// CreditLimitInsuredValidFrom, and null when not set.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("TemporaryCreditLimitInsuredValidFrom")]
        [LanguageDescription("This is the starting date on which the temporary insured credit limit becomes valid.")]
        public virtual DateTime? TemporaryCreditLimitInsuredValidFrom { get; set; }

        /// <summary>
        /// End of the temporary insured limit's validity. Null when not set, and no ordering
        /// against its start date is enforced here.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("TemporaryCreditLimitInsuredValidTo")]
        [LanguageDescription("This is the ending date on which the temporary insured credit limit expires.")]
        public virtual DateTime? TemporaryCreditLimitInsuredValidTo { get; set; }

        /// <summary>
        /// Code of an entry in the sales representatives table. It has no ForeignKey attribute
        /// here, so no navigation property is loaded for it.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("SalesRepCode")]
        [LanguageDescription("Contains a identifier in the Sales representatives table (could be linked to Person - often this field refers to a Employee from the company and is mostly used for Credit Management Export Plugins)")]
        public virtual string SalesRepresentativeCode { get; set; }

        /// <summary>
        /// Free-text name that is not linked to SalesRepresentativeCode.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Account manager name")]
        [LanguageDescription("Contains the name of the account manager")]
        public virtual string AccountManagerName { get; set; }

        /// <summary>
        /// Nullable so that an unknown intercompany status stays distinct from false.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("IsIntercompany")]
        [LanguageDescription("Contains a indicator is account is intercompany")]
        public virtual bool? IsIntercompany { get; set; }

        /// <summary>
        /// Nullable flag. Per its description the default is company, so null should be read as not
        /// individual. The personal fields below (names, birth data, gender) apply to individuals.
        /// </summary>
        [SystemField]
        [LanguageDescription("Contains a indicator is account is an individual or a company - default is company")]
        [LanguageDisplayName("IsIndividual")]
        public virtual bool? IsIndividual { get; set; }

        /// <summary>
        /// String counterpart to PartyType. Both can be set independently.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("PartyTypeCode")]
        [LanguageDescription("PartyTypeCode")]
        public virtual string PartyTypeCode { get; set; }

        /// <summary>
        /// Stored as a nullable int rather than an enum, so the allowed values are not fixed by
        /// this class. It sits beside PartyTypeCode, a string, and nothing here keeps the two
        /// consistent.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("PartyType")]
        [LanguageDescription("Type of party (e.g. Organization ore Person)")]
        public virtual int? PartyType { get; set; }

        /// <summary>
        /// Free-form code with no foreign key, so it is not validated here.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("LegalEntityTypeCode")]
        [LanguageDescription("Legal entity type code)")]
        public virtual string LegalEntityTypeCode { get; set; }

        /// <summary>
        /// Title placed before the name, for individuals.
        /// </summary>
        [SystemField]
        [LanguageDescription("Title of person showing before the name e.g. drs, Msc, dr.")]
        [LanguageDisplayName("Title 1")]
        public virtual string Title1 { get; set; }

        /// <summary>
        /// Personal name part, meaningful when IsIndividual is true. Name and Name2 remain the
        /// account's display name.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("First name")]
        [LanguageDescription("First name")]
        public virtual string FirstName { get; set; }

        /// <summary>
        /// Initials are stored separately and are not derived from FirstName.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Initials")]
        [LanguageDescription("Initials")]
        public virtual string Initials { get; set; }

        /// <summary>
        /// Personal surname, independent of Name.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Last name")]
        [LanguageDescription("Last name")]
        public virtual string LastName { get; set; }

        /// <summary>
        /// Middle name, set separately from FirstName and LastName.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Middle name")]
        [LanguageDescription("Middle name")]
        public virtual string MiddleName { get; set; }

        /// <summary>
        /// Birth or maiden name, kept separate from LastName.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Birth name")]
        [LanguageDescription("Birth name / maiden name")]
        public virtual string BirthName { get; set; }

        /// <summary>
        /// Date of birth. Nullable, so null means unknown.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("Date of birth")]
        [LanguageDescription("Date of brth")]
        public virtual DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Place of birth, stored as free text.
        /// </summary>
        [SystemField]
        [LanguageDescription("Place of birth")]
        [LanguageDisplayName("Place of birth")]
        public virtual string PlaceOfBirth { get; set; }

        /// <summary>
        /// Free-text job description of the individual.
        /// </summary>
        [SystemField]
        [LanguageDisplayName("JobDescription")]
        [LanguageDescription("Job description")]
        public virtual string JobDescription { get; set; }

        /// <summary>
        /// Gender stored as a code string with no foreign key, so its values are not restricted
        /// here.
        /// </summary>
        [SystemField]
        [LanguageDescription("Gender code")]
        [LanguageDisplayName("Gender code")]
        public virtual string GenderCode { get; set; }
        #endregion
    }
}
