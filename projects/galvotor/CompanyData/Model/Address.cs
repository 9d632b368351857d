/*
 * Holds one address record as plain get/set properties over private fields, with attributes that
 * the ORM and language layers read. Code is primary key position 0, every column property is
 * tagged SystemField, and CountryCode is a foreign key at position 0 into Country. No property
 * validates, trims or derives anything: each getter returns its field and each setter stores the
 * value as given. The Country property carries no attributes and is kept apart from CountryCode,
 * so code that loads or assigns the related object must keep both in step.
 */
#region Using

using System;

using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Orm.TypeInfo;

#endregion

namespace galvotor.CompanyData.Model
{
	/// <summary>
	/// Inherits from CompanyTableBase, whose Code member is overridden below so that the
	/// primary-key attribute sits on this class's own property.
	/// </summary>
	public class Address : CompanyTableBase
	{
#region Database meta data
#region Member variables
		/// <summary>
		/// Backing field for Code; it stays null until assigned, and as primary key position 0 it
		/// is the value that identifies the record.
		/// </summary>
		private string _code;
		private string _addressTypeCode;
		private string _addressTypeDescription;
		/// <summary>
		/// The ten free-form address lines sit beside the structured street, city and zip fields
		/// below; nothing in this class fills one set from the other.
		/// </summary>
		private string _addressLine1;
		private string _addressLine2;
		private string _addressLine3;
		private string _addressLine4;
		private string _addressLine5;
		private string _addressLine6;
		private string _addressLine7;
		private string _addressLine8;
		private string _addressLine9;
		private string _addressLine10;
		private string _streetName;
		/// <summary>
		/// Nullable, so an address without a house number keeps null rather than defaulting to 0.
		/// </summary>
		private int? _streetHouseNumber;
		private string _streetHouseNumberAddition;
		/// <summary>
		/// Stored as its own value rather than built from street name, number and addition, so
		/// changing any of those leaves this field unchanged.
		/// </summary>
		private string _streetHouseNumberAndAddition;
		private string _building;
		private string _name1;
		private string _name2;
		private string _postboxNumber;
		private string _district;
		private string _city;
		private string _zipCode;
		private string _county;
		private string _stateCode;
		private string _countryName;
		private string _countryCode;
		/// <summary>
		/// Holds the related Country object; it is a separate field from _countryCode and is not
		/// filled by assigning the code.
		/// </summary>
		private Country countryCountry;
#endregion
#endregion

#region Constructors
		/// <summary>
		/// Sets nothing, so every string field, the nullable house number and the Country reference
		/// start out null until a caller or the ORM assigns them.
		/// </summary>
		public Address()
		{
		} // Address
#endregion

#region Properties
		/// <summary>
		/// This is a unique identification of the record as it's identified in the source.
		/// </summary>
		[LanguageDescription("This is a unique identification of the record as it's identified in the source.")]
		[LanguageDisplayName("Code")]
		[PrimaryKey(0)]
		[SystemField()]
		public override string Code
		{
			// Returns the key exactly as stored; null when no key has been assigned yet.
			get { return _code; }
			set { _code = value; }
		} // Code

		/// <summary>
		/// TypeCode
		/// </summary>
		[LanguageDisplayName("AddressTypeCode"), LanguageDescription("The description of the related address-type.")]
		[SystemField()]
		public virtual string AddressTypeCode
		{
			get { return _addressTypeCode; }
			set { _addressTypeCode = value; }
		} // AddressTypeCode

		/// <summary>
		/// The description of the related address-type.
		/// </summary>
		[LanguageDescription("The description of the related address-type.")]
		[LanguageDisplayName("AddressTypeDescription")]
		[SystemField()]
		public virtual string AddressTypeDescription
		{
			get { return _addressTypeDescription; }
			set { _addressTypeDescription = value; }
		} // AddressTypeDescription

		/// <summary>
		/// AddressLine1
		/// </summary>
		[LanguageDescription("AddressLine1"), LanguageDisplayName("AddressLine1")]
		[SystemField()]
		public virtual string AddressLine1
		{
			// Each of AddressLine1 through AddressLine10 reads and writes only its own field, with
			// no trimming, length check or shifting of empty lines.
			get { return _addressLine1; }
			set { _addressLine1 = value; }
		} // AddressLine1

		/// <summary>
		/// AddressLine2
		/// </summary>
		[LanguageDescription("AddressLine2"), LanguageDisplayName("AddressLine2")]
		[SystemField()]
		public virtual string AddressLine2
		{
			get { return _addressLine2; }
			set { _addressLine2 = value; }
		} // AddressLine2

		/// <summary>
		/// AddressLine3
		/// </summary>
		[LanguageDescription("AddressLine3"), LanguageDisplayName("AddressLine3")]
		[SystemField()]
		public virtual string AddressLine3
		{
			get { return _addressLine3; }
			set { _addressLine3 = value; }
		} // AddressLine3

		/// <summary>
		/// AddressLine4
		/// </summary>
		[LanguageDescription("AddressLine4"), LanguageDisplayName("AddressLine4")]
		[SystemField()]
		public virtual string AddressLine4
		{
			get { return _addressLine4; }
			set { _addressLine4 = value; }
		} // AddressLine4

		/// <summary>
		/// AddressLine5
		/// </summary>
		[LanguageDescription("AddressLine5"), LanguageDisplayName("AddressLine5")]
		[SystemField()]
		public virtual string AddressLine5
		{
			get { return _addressLine5; }
			set { _addressLine5 = value; }
		} // AddressLine5

		/// <summary>
		/// AddressLine6
		/// </summary>
		[LanguageDescription("AddressLine6"), LanguageDisplayName("AddressLine6")]
		[SystemField()]
		public virtual string AddressLine6
		{
			get { return _addressLine6; }
			set { _addressLine6 = value; }
		} // AddressLine6

		/// <summary>
		/// AddressLine7
		/// </summary>
		[LanguageDescription("AddressLine7"), LanguageDisplayName("AddressLine7")]
		[SystemField()]
		public virtual string AddressLine7
		{
			get { return _addressLine7; }
			set { _addressLine7 = value; }
		} // AddressLine7

		/// <summary>
		/// AddressLine8
		/// </summary>
		[LanguageDescription("AddressLine8"), LanguageDisplayName("AddressLine8")]
		[SystemField()]
		public virtual string AddressLine8
		{
			get { return _addressLine8; }
			set { _addressLine8 = value; }
		} // AddressLine8

		/// <summary>
		/// AddressLine9
		/// </summary>
		[LanguageDescription("AddressLine9"), LanguageDisplayName("AddressLine9")]
		[SystemField()]
		public virtual string AddressLine9
		{
			get { return _addressLine9; }
			set { _addressLine9 = value; }
		} // AddressLine9

		/// <summary>
		/// AddressLine10
		/// </summary>
		[LanguageDescription("AddressLine10"), LanguageDisplayName("AddressLine10")]
		[SystemField()]
		public virtual string AddressLine10
		{
			get { return _addressLine10; }
			set { _addressLine10 = value; }
		} // AddressLine10

		/// <summary>
		/// The name of the street.
		/// </summary>
		[LanguageDescription("The name of the street.")]
		[LanguageDisplayName("StreetName")]
		[SystemField()]
		public virtual string StreetName
		{
			get { return _streetName; }
			set { _streetName = value; }
		} // StreetName

		/// <summary>
		/// Number of street, or PO box
		/// </summary>
		[LanguageDescription("Number of street, or PO box")]
		[LanguageDisplayName("StreetHouseNumber")]
		[SystemField()]
		public virtual int? StreetHouseNumber
		{
			// Returns null when no number was set; a house number such as 12 with suffix "A" is
			// split across this property and StreetHouseNumberAddition.
			get { return _streetHouseNumber; }
			set { _streetHouseNumber = value; }
		} // StreetHouseNumber

		/// <summary>
		/// Additional house number
		/// </summary>
		[LanguageDescription("Additional house number")]
		[LanguageDisplayName("StreetHouseNumberAddition")]
		[SystemField()]
		public virtual string StreetHouseNumberAddition
		{
			get { return _streetHouseNumberAddition; }
			set { _streetHouseNumberAddition = value; }
		} // StreetHouseNumberAddition

		/// <summary>
		/// Street with house number and addition
		/// </summary>
		[LanguageDescription("Street with house number and addition")]
		[LanguageDisplayName("StreetHouseNumberAndAddition")]
		[SystemField()]
		public virtual string StreetHouseNumberAndAddition
		{
			// Set independently of StreetName, StreetHouseNumber and StreetHouseNumberAddition;
			// with those at "Main", 12 and "A", this still holds whatever was last assigned to it.
			get { return _streetHouseNumberAndAddition; }
			set { _streetHouseNumberAndAddition = value; }
		} // StreetHouseNumberAndAddition

		/// <summary>
		/// House or building
		/// </summary>
		[LanguageDescription("House or building")]
		[LanguageDisplayName("Building")]
		[SystemField()]
		public virtual string Building
		{
			get { return _building; }
			set { _building = value; }
		} // Building

		/// <summary>
		/// First part of the name.
		/// </summary>
		[LanguageDescription("First part of the name.")]
		[LanguageDisplayName("Name")]
		[SystemField()]
		public virtual string Name1
		{
			// Name1 and Name2 are stored as two separate parts; neither setter joins or splits
			// names.
			get { return _name1; }
			set { _name1 = value; }
		} // Name1

		/// <summary>
		/// Second part of the name.
		/// </summary>
		[LanguageDescription("Second part of the name.")]
		[LanguageDisplayName("Name2")]
		[SystemField()]
		public virtual string Name2
		{
			get { return _name2; }
			set { _name2 = value; }
		} // Name2

		/// <summary>
		/// Postbox number.
		/// </summary>
		[LanguageDescription("Postbox number.")]
		[LanguageDisplayName("Postbox number")]
		[SystemField()]
		public virtual string PostboxNumber
		{
			// Kept as a string apart from StreetHouseNumber, so a postbox address can leave the
			// street fields null.
			get { return _postboxNumber; }
			set { _postboxNumber = value; }
		} // PostboxNumber

		/// <summary>
		/// District.
		/// </summary>
		[SystemField()]
		public virtual string District
		{
			get { return _district; }
			set { _district = value; }
		} // District

		/// <summary>
		/// City of the address
		/// </summary>
		[LanguageDescription("City of the address")]
		[LanguageDisplayName("Place")]
		[SystemField()]
		public virtual string City
		{
			get { return _city; }
			set { _city = value; }
		} // City

		/// <summary>
		/// ZIP code
		/// </summary>
		[LanguageDescription("ZIP code")]
		[LanguageDisplayName("ZIP code")]
		[SystemField()]
		public virtual string ZipCode
		{
			// A string rather than a number, so leading zeros and letters in a zip code are kept
			// as given.
			get { return _zipCode; }
			set { _zipCode = value; }
		} // ZipCode

		/// <summary>
		/// County.
		/// </summary>
		[LanguageDescription("County.")]
		[LanguageDisplayName("County")]
		[SystemField()]
		public virtual string County
		{
			get { return _county; }
			set { _county = value; }
		} // County

		/// <summary>
		/// StateCode
		/// </summary>
		[LanguageDescription("StateCode"), LanguageDisplayName("StateCode")]
		[SystemField()]
		public virtual string StateCode
		{
			// Unlike CountryCode, StateCode has no ForeignKey attribute, so it is a plain code
			// value with no declared link to another table.
			get { return _stateCode; }
			set { _stateCode = value; }
		} // StateCode

		/// <summary>
		/// Country
		/// </summary>
		[LanguageDescription("Country"), LanguageDisplayName("Country")]
		[SystemField()]
		public virtual string CountryName
		{
			// Stored text that is independent of CountryCode and the Country object, so the three
			// can disagree if only one of them is set.
			get { return _countryName; }
			set { _countryName = value; }
		} // CountryName

		/// <summary>
		/// CountryCode.
		/// </summary>
		[LanguageDescription("CountryCode."), LanguageDisplayName("CountryCode")]
		[ForeignKey("Country", 0)]
		[SystemField()]
		public virtual string CountryCode
		{
			// This string is the foreign-key value matched against Country's key position 0; the
			// setter does not touch the Country property below.
			get { return _countryCode; }
			set { _countryCode = value; }
		} // CountryCode

		/// <summary>
		/// Navigation property with no SystemField or key attribute, unlike the column properties;
		/// whoever assigns a Country object should also set CountryCode, because neither setter
		/// updates the other.
		/// </summary>
		public Country Country
		{
			get { return countryCountry; }
			set { countryCountry = value; }
		} // Country
#endregion
	} // Address
}
