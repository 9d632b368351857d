/*
 * Holds the settings for one XML data provider as a flat set of properties. Mode picks the kind of
 * source, File and the advanced and rate-limit settings sit beside it, and each later group holds
 * the URLs, keys and credentials for one mode. Every property is a plain get/set over its own
 * backing field, so nothing is validated, trimmed or checked against Mode, and switching Mode
 * leaves the values of other groups in place. Field initializers supply the defaults a new
 * instance starts with, while fields without one start as null, or as member 0 for enums.
 * System.ComponentModel attributes decide how a property grid groups, orders, labels, describes
 * and masks each value, and each DataMember name fixes the key the value is stored under.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using galvotor.Library.DataReaders.Xml.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic
{
    /// <summary>
    /// Has only the implicit parameterless constructor, which runs every field initializer below.
    /// Each new instance therefore gets the per-mode default URLs and three freshly generated
    /// offsite key ids.
    /// </summary>
    public class XmlGenericConnectionObject
    {
	    /// <summary>
	    /// Member values matter: File is 0, NetSuite_SavedSearch is set to 3, and every later
	    /// member counts up by one from there, so EtzTimesheetz is 4, Xero_OAuth2 is 10 and
	    /// AcumaticaERP is 20. No member has the value 1 or 2. Inserting a member in the middle
	    /// shifts the number of every member after it, which matters wherever a mode is kept or
	    /// compared as a number.
	    /// </summary>
	    public enum XmlGenericMode
    	    {
    		    /// <summary>
    		    /// Member 0, so it is also what Mode holds when nothing sets it.
    		    /// </summary>
    		    File,
    		    /// <summary>
    		    /// The explicit 3 sets the numbering for the rest; the members below take 4, 5, 6
    		    /// and so on, in the order written.
    		    /// </summary>
    		    NetSuite_SavedSearch = 3,
                    EtzTimesheetz,
                    Simplicate,
                    EasyBill,
                    Logic4,
                    Unit4Erp,
                    SnelStart,
                    Xero_OAuth2,
			GastonSoftware,
			Octopus,
			ExactFinancialsRest,
			Economic,
			Inventive,
			AdfinityOnline,
			AbasErp,
			VismaEAccounting,
			/// <summary>
			/// Modes the reader knows but has no download handler for; they read the File as in
			/// File mode.
			/// </summary>
			VismaEAccountingJWT,
			/// <summary>
			/// Last member, with value 20; a member appended after it gets 21 without disturbing
			/// the existing numbers.
			/// </summary>
			AcumaticaERP,
	    
	    }

        /// <summary>
        /// The category "0. Connection" starts with a digit, so a grid that orders categories
        /// alphabetically shows it ahead of "Advanced settings" and the per-service groups. Within
        /// it, "0. Mode" sorts before "1. File".
        /// </summary>
        [Category("0. Connection")]
        [DataMember(Name = "Mode")]
        [DisplayName("0. Mode")]
        [Description("The Mode specifies the main type of the DataProvider")]
        public XmlGenericMode Mode { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so code reading File on a fresh instance can
        /// call string methods on it. The setter does not check its input, so assigning null still
        /// stores null.
        /// </summary>
        string file = string.Empty;

        /// <summary>
        /// The description ties File's meaning to Mode, but the two properties are independent
        /// here: setting one never changes the other.
        /// </summary>
        [Category("0. Connection")]
        [DisplayName("1. File")]
        [DataMember(Name = "File")]
        [Description("The File specifies the location of the File that contains the XML document. The usage "
                     + "of the File may depend on the Mode.")]
        public string File
        {
            get { return file; }
            set { file = value; }
        }

    
        /// <summary>
        /// Null means no page size was given, and the nullable type lets a consumer tell that apart
        /// from an explicit 0. There is no range check, so zero or negative values are stored as
        /// given.
        /// </summary>
        int? pageSize;

        [Category("Advanced settings")]
        [DisplayName("PageSize")]
        [DataMember(Name = "PageSize")]
        [Description("The page size contains the maximum number of objects in one list. The usage "
                     + "of this setting depends on the Mode. This could mean it has no effet.")]
        public int? PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        

        /// <summary>
        /// Both save-copy switches are nullable bools with no initializer, so they start as null
        /// rather than false. A consumer must decide what null means; GetValueOrDefault() on a null
        /// value yields false.
        /// </summary>
        bool? enableSaveCopyDownloadFiles;

        [Category("Advanced settings")]
        [DisplayName("Enable save copy of download files")]
        [DataMember(Name = "EnableSaveCopyDownloadFiles")]
        [Description("If this is set, the data reader will save a copy the downloaded file(s).")]
        public bool? EnableSaveCopyDownloadFiles
        {
            get { return enableSaveCopyDownloadFiles; }
            set { enableSaveCopyDownloadFiles = value; }
        }

        bool? enableSaveCopyOfBase64BlobDataAsPdf;

        [Category("Advanced settings")]
        [DisplayName("Enable save copy of Base64_BlobData as Pdf")]
        [DataMember(Name = "EnableSaveCopyOfBase64BlobDataAsPdf")]
        [Description("If this is set, the data reader will save a copy the Base64_BlobData file as '.pdf'.")]
        public bool? EnableSaveCopyOfBase64BlobDataAsPdf
        {
            get { return enableSaveCopyOfBase64BlobDataAsPdf; }
            set { enableSaveCopyOfBase64BlobDataAsPdf = value; }
        }

	    /// <summary>
	    /// A plain int defaulting to 0, meaning no wait. Unlike PageSize it is not nullable, so it
	    /// always holds a number, and the setter stores negatives unchanged.
	    /// </summary>
	    int millisecondsToWaitBetweenRequests = 0;

	    [Category("Advanced settings")]
	    [DisplayName("Milliseconds to wait between requests")]
	    [DataMember(Name = "MilliSecondsToWaitBetweenRequests")]
	    [Description("Specifies the time to wait between requests in milliseconds.")]
	    public int MilliSecondsToWaitBetweenRequests
	    {
		    get { return millisecondsToWaitBetweenRequests; }
		    set { millisecondsToWaitBetweenRequests = value; }
	    }
	    
        /// <summary>
        /// Two members, None (0) and UseRateLimitter (1). The on/off switch below is held as a
        /// nullable bool, RateLimitter_Enabled, not as this enum.
        /// </summary>
        public enum RateLimitterEnum
        {
            None,
            UseRateLimitter
        }

        /// <summary>
        /// Initialized to false, so a fresh instance reports false rather than null; null appears
        /// only if something assigns it explicitly.
        /// </summary>
        bool? rateLimitter_Enabled = false;

        /// <summary>
        /// Together with RateLimitter_Occurences and RateLimitter_TimeSpanUnit this forms one rate.
        /// With the defaults the three read as off, 60 occurrences per Minute, which averages one
        /// per second.
        /// </summary>
        [Category("Rate limitter")]
        [DisplayName("RateLimitter: Enabled")]
        [DataMember(Name = "RateLimitter_Enabled")]
        [Description("Specifies if the rate limitter should be used. This implementation depends on the Mode.")]
        public bool? RateLimitter_Enabled
        {
            get { return rateLimitter_Enabled; }
            set { rateLimitter_Enabled = value; }
        }

        /// <summary>
        /// Defaults to 60. The property is named Occurences, but the DataMember key is
        /// RateLimitter_Count, matching this field. Renaming the property leaves stored data
        /// matching, while changing the key would not.
        /// </summary>
        int? rateLimitter_Count = 60;

        [Category("Rate limitter")]
        [DisplayName("RateLimitter: Occurences per unit")]
        [DataMember(Name = "RateLimitter_Count")]
        [Description("Specifices the maximum number of occurences per time span unit e.g. for 10 requests "
                     + "per minute you specify 10.")]
        public int? RateLimitter_Occurences
        {
            get { return rateLimitter_Count; }
            set { rateLimitter_Count = value; }
        }

        /// <summary>
        /// Minute is member 0 and also the explicit default. For example, Occurences 10 with Second
        /// means 10 per second, while 10 with Minute means 10 per minute, a sixtieth of that rate.
        /// </summary>
        TimeSpanUnitEnum rateLimitter_TimeSpanUnit = TimeSpanUnitEnum.Minute;

        [Category("Rate limitter")]
        [DisplayName("RateLimitter: Time span unit")]
        [DataMember(Name = "RateLimitter_TimeSpanUnit")]
        [Description("Specifices the unit of the time span. e.g. for 10 requests per minute you specify 'Minute'.")]
        public TimeSpanUnitEnum RateLimitter_TimeSpanUnit
        {
            get { return rateLimitter_TimeSpanUnit; }
            set { rateLimitter_TimeSpanUnit = value; }
        }

        /// <summary>
        /// Declared below the property that uses it, which C# allows; Minute is 0 and Second is 1.
        /// </summary>
        public enum TimeSpanUnitEnum
        {
            Minute,
            Second
        }
        

        /// <summary>
        /// The NetSuite strings have no initializer and start as null, unlike File, so consumers
        /// must allow for both null and empty text.
        /// </summary>
        string netsuite_ServiceUrl;

        /// <summary>
        /// The prefixes in DisplayName order this group in an alphabetically sorted grid: "1." then
        /// "2." then "3a." through "3e.". This keeps the URL and account above the key, secret and
        /// token values.
        /// </summary>
        [Category("Netsuite connection")]
        [DisplayName("1. Service Url")]
        [DataMember(Name = "Netsuite_ServiceUrl")]
        [Description("The is the service Url from Netsuite e.g. https://webservices.netsuite.com/services/NetSuitePort_2020_2.")]
        public string Netsuite_ServiceUrl
        {
            get { return netsuite_ServiceUrl; }
            set { netsuite_ServiceUrl = value; }
        }

        string netsuite_Account;

        [Category("Netsuite connection")]
        [DisplayName("2. Account")]
        [DataMember(Name = "Netsuite_Account")]
        [Description("The is the account from Netsuite and is required for accessing the webservice.")]
        public string Netsuite_Account
        {
            get { return netsuite_Account; }
            set { netsuite_Account = value; }
        }

        string netsuite_ConsumerKey;

        [Category("Netsuite connection")]
        [DisplayName("3a. Netsuite_ConsumerKey")]
        [DataMember(Name = "Netsuite_ConsumerKey")]
        [Description("This the consumer key and is required to authenticate.")]
        public string Netsuite_ConsumerKey
        {
            get { return netsuite_ConsumerKey; }
            set { netsuite_ConsumerKey = value; }
        }

        string netsuite_ConsumerSecret;

        /// <summary>
        /// PasswordPropertyText(true) only makes a property grid show the text masked; the field
        /// holds and returns the value unchanged.
        /// </summary>
        [Category("Netsuite connection")]
        [DisplayName("3b. Consumer secret")]
        [DataMember(Name = "Netsuite_ConsumerSecret")]
        [PasswordPropertyText(true)]
        [Description("This the consumer secret and is required to authenticate.")]
        public string Netsuite_ConsumerSecret
        {
            get { return netsuite_ConsumerSecret; }
            set { netsuite_ConsumerSecret = value; }
        }

        string netsuite_TokenId;

        [Category("Netsuite connection")]
        [DisplayName("3c. Token id")]
        [DataMember(Name = "Netsuite_TokenId")]
        [Description("The is id of the token required to authenticate.")]
        public string Netsuite_TokenId
        {
            get { return netsuite_TokenId; }
            set { netsuite_TokenId = value; }
        }

        string netsuite_TokenSecret;

        [Category("Netsuite connection")]
        [DisplayName("3d. Token secret")]
        [DataMember(Name = "Netsuite_TokenSecret")]
        [PasswordPropertyText(true)]
        [Description("The is secret of the token and is required to authenticate.")]
        public string Netsuite_TokenSecret
        {
            get { return netsuite_TokenSecret; }
            set { netsuite_TokenSecret = value; }
        }

        /// <summary>
        /// Defaults to HMAC_SHA1 (member 0), and HMAC_SHA256 is 1. Because the type is nullable, it
        /// reads null only after an explicit assignment of null.
        /// </summary>
        NetSuiteSignatureMethodEnum? netsuite_SignatureMethod = NetSuiteSignatureMethodEnum.HMAC_SHA1;

        /// <summary>
        /// Stored under the key Netsuite_EncryptionMethod, which differs from the property name, so
        /// stored data matches on that key whatever the property is called.
        /// </summary>
        [Category("Netsuite connection")]
        [DisplayName("3e. Encryption method")]
        [DataMember(Name = "Netsuite_EncryptionMethod")]
        [Description("This is the encryption method used to authenticate.")]
        public NetSuiteSignatureMethodEnum? Netsuite_SignatureMethod
        {
            get { return netsuite_SignatureMethod; }
            set { netsuite_SignatureMethod = value; }
        }

	/// <summary>
	/// A nested public enum, so code outside this class refers to it as
	/// XmlGenericConnectionObject.NetSuiteSignatureMethodEnum.
	/// </summary>
	public enum NetSuiteSignatureMethodEnum
	{
		HMAC_SHA1,
		HMAC_SHA256
	}

        /// <summary>
        /// All seven Etz Timesheetz strings start as null. Grant type, user name and password are
        /// free text and are not checked against one another.
        /// </summary>
        string etzTimesheetz_ServiceUrl;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1. Service Url")]
        [DataMember(Name = "EtzTimesheetz_ServiceUrl")]
        [Description("The service Url for Etz Timesheetz e.g. https://api.timesheetz.net/V2/.")]
        public string EtzTimesheetz_ServiceUrl
        {
            get { return etzTimesheetz_ServiceUrl; }
            set { etzTimesheetz_ServiceUrl = value; }
        }

        /// <summary>
        /// The token Url and the values at "1b." to "1f." describe a token request kept apart from
        /// the service Url. In the grid "1." sorts before "1a.", so the service Url shows first.
        /// </summary>
        string etzTimesheetz_Token_Url;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1a. Token Url")]
        [DataMember(Name = "EtzTimesheetz_Token_Url")]
        [Description("The token Url for Etz Timesheetz e.g. https://www.goowid.com/connect/token.")]
        public string EtzTimesheetz_Token_Url
        {
            get { return etzTimesheetz_Token_Url; }
            set { etzTimesheetz_Token_Url = value; }
        }

        string etzTimesheetz_Token_ClientId;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1b. Token request client_id")]
        [DataMember(Name = "EtzTimesheetz_Token_ClientId")]
        [Description("The client id for requesting the token e.g. timesheetz_api_production.")]
        public string EtzTimesheetz_Token_ClientId
        {
            get { return etzTimesheetz_Token_ClientId; }
            set { etzTimesheetz_Token_ClientId = value; }
        }

        string etzTimesheetz_Token_ClientSecret;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1c. Token request client_secret")]
        [DataMember(Name = "EtzTimesheetz_Token_ClientSecret")]
        [PasswordPropertyText(true)]
        [Description("The client secret for requesting the token.")]
        public string EtzTimesheetz_Token_ClientSecret
        {
            get { return etzTimesheetz_Token_ClientSecret; }
            set { etzTimesheetz_Token_ClientSecret = value; }
        }

        string etzTimesheetz_Token_GrantType;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1d. Token request grant_type")]
        [DataMember(Name = "EtzTimesheetz_Token_GrantType")]
        [Description("The grant_type for requesting the token e.g. password.")]
        public string EtzTimesheetz_Token_GrantType
        {
            get { return etzTimesheetz_Token_GrantType; }
            set { etzTimesheetz_Token_GrantType = value; }
        }

        string etzTimesheetz_Token_UserName;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1e. Token request username")]
        [DataMember(Name = "EtzTimesheetz_Token_UserName")]
        [Description("The username for requesting the token")]
        public string EtzTimesheetz_Token_UserName
        {
            get { return etzTimesheetz_Token_UserName; }
            set { etzTimesheetz_Token_UserName = value; }
        }

        string etzTimesheetz_Token_Password;

        [Category("Etz Timesheetz connection")]
        [DisplayName("1f. Token request password")]
        [DataMember(Name = "EtzTimesheetz_Token_Password")]
        [PasswordPropertyText(true)]
        [Description("The password for requesting the token")]
        public string EtzTimesheetz_Token_Password
        {
            get { return etzTimesheetz_Token_Password; }
            set { etzTimesheetz_Token_Password = value; }
        }

        /// <summary>
        /// Starts as null; unlike EasyBill or Logic4, this group has no default base URL.
        /// </summary>
        string simplicate_ServiceUrl;

        [Category("Simplicate connection")]
        [DisplayName("1. Service Url")]
        [DataMember(Name = "Simplicate_ServiceUrl")]
        [Description("The is the service Url from Simplicate e.g. https://{domain}.simplicate.nl/api/v2")]
        public string Simplicate_ServiceUrl
        {
            get { return simplicate_ServiceUrl; }
            set { simplicate_ServiceUrl = value; }
        }


        string simplicate_ApiKey;

        /// <summary>
        /// PasswordPropertyText(false) behaves like leaving the attribute off, so the key shows in
        /// clear text in the grid while the secret below is masked.
        /// </summary>
        [Category("Simplicate connection")]
        [DisplayName("3a. API key")]
        [DataMember(Name = "Simplicate_ApiKey")]
        [Description("This the API key that is required to authenticate.")]
        [PasswordPropertyText(false)]
        public string Simplicate_ApiKey
        {
            get { return simplicate_ApiKey; }
            set { simplicate_ApiKey = value; }
        }

        string simplicate_ApiSecret;

        [Category("Simplicate connection")]
        [DisplayName("3b. API secret")]
        [DataMember(Name = "Simplicate_ApiSecret")]
        [Description("This the API secret that is required to authenticate.")]
        [PasswordPropertyText(true)]
        public string Simplicate_ApiSecret
        {
            get { return simplicate_ApiSecret; }
            set { simplicate_ApiSecret = value; }
        }

	    /// <summary>
	    /// Unlike the NetSuite group, this field starts with a non-empty base URL; in this group
	    /// only the API key starts as null.
	    /// </summary>
	    string easyBill_ServiceUrl = "https://api.easybill.de/rest/v1";

        [Category("EasyBill connection")]
        [DisplayName("EasyBill: 1. Service Url")]
        [DataMember(Name = "EasyBill_ServiceUrl")]
        [Description("The service Url specifies the location of the EasyBill REST API e.g. https://api.easybill.de/rest/v1")]
        public string EasyBill_ServiceUrl
        {
            get { return easyBill_ServiceUrl; }
            set { easyBill_ServiceUrl = value; }
        }

        /// <summary>
        /// The enum has no member 0, so this initializer is what gives the field a named value;
        /// default(EasyBillAuthenticationTypeEnum) would be 0, which no member names.
        /// </summary>
        EasyBillAuthenticationTypeEnum easyBill_AuthenticationType = EasyBillAuthenticationTypeEnum.BearerToken;

        [Category("EasyBill connection")]
        [DisplayName("EasyBill: 2. Authentication type")]
        [DataMember(Name = "EasyBill_AuthenticationType")]
        [Description("Specify the type of authentication that should be used.")]
        public EasyBillAuthenticationTypeEnum EasyBill_AuthenticationType
        {
            get { return easyBill_AuthenticationType; }
            set { easyBill_AuthenticationType = value; }
        }

        public enum EasyBillAuthenticationTypeEnum
        {
            /// <summary>
            /// Explicitly 1, leaving 0 without a name.
            /// </summary>
            BearerToken = 1
        }

        string easyBill_BearerToken_ApiKey;

        [Category("EasyBill connection")]
        [DisplayName("EasyBill: 2a1. BearerToken: API Key")]
        [DataMember(Name = "EasyBill_BearerToken_ApiKey")]
        [Description("The API Key that is required to authenticate when using Basic authentication.")]
        [PasswordPropertyText(true)]
        public string EasyBill_BearerToken_ApiKey
        {
            get { return easyBill_BearerToken_ApiKey; }
            set { easyBill_BearerToken_ApiKey = value; }
        }

	    /// <summary>
	    /// Starts with a default base URL; the rest of the Logic4 group mixes null keys with id
	    /// defaults of "1" and "0", held as strings.
	    /// </summary>
	    string logic4_ServiceUrl = "https://api-v2.logic4.nl";

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 1. Service Url")]
        [DataMember(Name = "Logic4_ServiceUrl")]
        [Description("The service Url specifies the location of the Logic4 API e.g. https://api-v2.logic4.nl")]
        public string Logic4_ServiceUrl
        {
            get { return logic4_ServiceUrl; }
            set { logic4_ServiceUrl = value; }
        }
        
        /// <summary>
        /// Starts as null and is masked in the grid.
        /// </summary>
        string logic4_CompanyKey;

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2a1. CompanyKey")]
        [DataMember(Name = "Logic4_CompanyKey")]
        [Description("The key that is determines for which company requests are made.")]
        [PasswordPropertyText(true)]
        public string Logic4_CompanyKey
        {
            get { return logic4_CompanyKey; }
            set { logic4_CompanyKey = value; }
        }

        /// <summary>
        /// UseGalvotor is the default, so PublicKey and SecretKey are only needed after switching to
        /// UseCustomDevelopersAccount.
        /// </summary>
        Logic4DevelopersAccountEnum logic4_DevelopersAccount = Logic4DevelopersAccountEnum.UseGalvotor;

        /// <summary>
        /// The display prefixes order the group as 2a1, 2b, 2b1, 2b2, 2c1, 2d1, so the account
        /// choice appears directly above the two custom keys.
        /// </summary>
        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2b. Developer's account")]
        [DataMember(Name = "Logic4_DevelopersAccount")]
        [Description("The developer's account determines the keyset for PublicKey and SecretKey. The default value to use the account of d-basics.")]
        public Logic4DevelopersAccountEnum Logic4_DevelopersAccount
        {
            get { return logic4_DevelopersAccount; }
            set { logic4_DevelopersAccount = value; }
        }

        /// <summary>
        /// Starts as null, like SecretKey; the setter stores whatever it is given, including null
        /// or empty text.
        /// </summary>
        string logic4_PublicKey;

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2b1. PublicKey (custom)")]
        [DataMember(Name = "Logic4_PublicKey")]
        [Description("The public key of the developers account that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string Logic4_PublicKey
        {
            get { return logic4_PublicKey; }
            set { logic4_PublicKey = value; }
        }

        string logic4_SecretKey;

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2b2. SecretKey (custom)")]
        [DataMember(Name = "Logic4_SecretKey")]
        [Description("The secret key of the developers account that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string Logic4_SecretKey
        {
            get { return logic4_SecretKey; }
            set { logic4_SecretKey = value; }
        }

	    /// <summary>
	    /// Kept as a string, not a number, so nothing stops non-numeric input. Code that needs an
	    /// integer must parse it itself; int.Parse on the default "1" yields 1.
	    /// </summary>
	    string logic4_AdministrationId = "1";

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2c1. AdministrationId")]
        [DataMember(Name = "Logic4_AdministrationId")]
        [Description("The id of the administration when a company has multiple administrations. The default number is 1.")]
        [PasswordPropertyText(false)]
        public string Logic4_AdministrationId
        {
            get { return logic4_AdministrationId; }
            set { logic4_AdministrationId = value; }
        }

	    /// <summary>
	    /// Also a string, defaulting to "0". PasswordPropertyText(false) keeps both ids readable in
	    /// the grid.
	    /// </summary>
	    string logic4_UserId = "0";

        [Category("Logic4 connection")]
        [DisplayName("Logic4: 2d1. UserId")]
        [DataMember(Name = "Logic4_UserId")]
		[PasswordPropertyText(false)]
        [Description("The id of the user that is used for connect to the API. " +
                     "It's advised to create a separate user for API's. When the user is unknown the value 0 should be used.")]
        public string Logic4_UserId
        {
            get { return logic4_UserId; }
            set { logic4_UserId = value; }
        }

	    /// <summary>
	    /// A single member with value 1, so 0 is not a named value of this type.
	    /// </summary>
	    public enum Logic4AuthenticationTypeEnum
	    {
		    BearerToken = 1
	    }

	    /// <summary>
	    /// UseGalvotor is 0 and UseCustomDevelopersAccount is 1.
	    /// </summary>
	    public enum Logic4DevelopersAccountEnum
	    {
		    UseGalvotor,
		    UseCustomDevelopersAccount
	    }

	    /// <summary>
	    /// Starts as an empty string rather than null; no default URL is given for this group.
	    /// </summary>
	    string unit4Erp_ServiceUrl = string.Empty;

        [Category("Unit4Erp connection")]
        [DisplayName("Unit4Erp: 1. Service Url")]
        [DataMember(Name = "Unit4Erp_ServiceUrl")]
        [Description("The service Url specifies the location of the Unit4Erp lLoud API e.g. https://ubw-preview.unit4cloud.com/{your_location}_webapi/v1 or https://ubw.unit4cloud.com/{your_location}_webapi/v1")]
        public string Unit4Erp_ServiceUrl
        {
            get { return unit4Erp_ServiceUrl; }
            set { unit4Erp_ServiceUrl = value; }
        }

	    /// <summary>
	    /// As with EasyBill, the enum's only member is 1, so the initializer is what keeps the
	    /// field on a named value.
	    /// </summary>
	    Unit4ErpAuthenticationTypeEnum unit4Erp_AuthenticationType = Unit4ErpAuthenticationTypeEnum.BasicAuthenticationWithUserNameAndPassword;

        [Category("Unit4Erp connection")]
        [DisplayName("Unit4Erp: 2. Authentication type")]
        [DataMember(Name = "Unit4Erp_AuthenticationType")]
        [Description("The type of authentication that is used for the connection")]
        public Unit4ErpAuthenticationTypeEnum Unit4Erp_AuthenticationType
        {
            get { return unit4Erp_AuthenticationType; }
            set { unit4Erp_AuthenticationType = value; }
        }

	    /// <summary>
	    /// Starts as null; the user name is shown in clear text while the password below is masked.
	    /// </summary>
	    string unit4Erp_UserName;

        [Category("Unit4Erp connection")]
        [DisplayName("Unit4Erp: 2b1. User name")]
        [DataMember(Name = "Unit4Erp_UserName")]
        [Description("The username of the account that is used for the connection.")]
        public string Unit4Erp_UserName
        {
            get { return unit4Erp_UserName; }
            set { unit4Erp_UserName = value; }
        }

	    /// <summary>
	    /// Stored under Unit4Erp_Password and masked in the grid; starts as null.
	    /// </summary>
	    string unit4Erp_Password;

        [Category("Unit4Erp connection")]
        [DisplayName("Unit4Erp: 2b2. SecretKey (custom)")]
        [DataMember(Name = "Unit4Erp_Password")]
        [Description("The password of the account that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string Unit4Erp_Password
        {
            get { return unit4Erp_Password; }
            set { unit4Erp_Password = value; }
        }

	    public enum Unit4ErpAuthenticationTypeEnum
	    {
		    BasicAuthenticationWithUserNameAndPassword = 1
	    }

	    /// <summary>
	    /// Starts with a default base URL.
	    /// </summary>
	    string snelStart_ServiceUrl = "https://b2bapi.snelstart.nl/v2";

        /// <summary>
        /// Stored under the key SnelStart_ServiceUrll, with two l's at the end. Stored data matches
        /// on that exact key, so the key has to stay as written for saved values to load back into
        /// this property.
        /// </summary>
        [Category("SnelStart connection")]
        [DisplayName("SnelStart: 1. Service Url")]
        [DataMember(Name = "SnelStart_ServiceUrll")]
        [Description("The service Url specifies the location of the SnelStart API e.g. https://b2bapi.snelstart.nl/v2")]
        public string SnelStart_ServiceUrl
        {
            get { return snelStart_ServiceUrl; }
            set { snelStart_ServiceUrl = value; }
        }

	    /// <summary>
	    /// Starts with a default authorization page address; it is separate from the service Url
	    /// above and is not derived from it.
	    /// </summary>
	    string snelStart_AuthUrl = "https://www.snelstart.nl/couplings/activate/galvotor";

        [Category("SnelStart connection")]
        [DisplayName("SnelStart: 2. Auth Url")]
        [DataMember(Name = "SnelStart_AuthUrl")]
        [Description("The auth Url specifies the location of the client auth page e.g. https://web.snelstart.nl/couplings/activate/galvotortest")]
        public string SnelStart_AuthUrl
        {
            get { return snelStart_AuthUrl; }
            set { snelStart_AuthUrl = value; }
        }
        
        /// <summary>
        /// Each new instance gets a fresh random GUID string, in the 36-character hyphenated form
        /// that Guid.ToString() produces. Two instances share it only if one is assigned from the
        /// other or from stored data, so the id stays the same across runs only when it is read
        /// back through the setter.
        /// </summary>
        string snelStart_OffSiteKeyId = Guid.NewGuid().ToString();

        [Category("SnelStart connection")]
		[DisplayName("SnelStart: 3. Offsite key id")] 
        [DataMember(Name = "SnelStart_OffSiteKeyId")]
        [Description("The id used for storing the client key")]
        public string SnelStart_OffSiteKeyId
        {
            get { return snelStart_OffSiteKeyId; }
            set { snelStart_OffSiteKeyId = value; }
        }

	    /// <summary>
	    /// Xero holds four endpoint defaults (auth, access token, resource and tenant) plus a
	    /// redirect default, while Client Id and Client secret start as null.
	    /// </summary>
	    string xero_AuthUrl = "https://login.xero.com/identity/connect/authorize";

        [Category("Xero connection")]
        [DisplayName("Xero: 1. Auth Url")]
        [DataMember(Name = "Xero_AuthUrl")]
        [Description("The auth Url specifies the location of the client authentication page e.g. " +
                     "https://login.xero.com/identity/connect/authorize")]
        public string Xero_AuthUrl
        {
            get { return xero_AuthUrl; }
            set { xero_AuthUrl = value; }
        }
        
        /// <summary>
        /// Generated the same way as the SnelStart key id, so each new object has a different value
        /// until a stored one is assigned.
        /// </summary>
        string xero_OffSiteKeyId = Guid.NewGuid().ToString();

        [Category("Xero connection")]
		[DisplayName("Xero: 2. Offsite key id")] 
        [DataMember(Name = "Xero_OffSiteKeyId")]
        [Description("The id used for storing the client key")]
        public string Xero_OffSiteKeyId
        {
            get { return xero_OffSiteKeyId; }
            set { xero_OffSiteKeyId = value; }
        }

        /// <summary>
        /// Masked in the grid even though it is an id, like the client secret below.
        /// </summary>
        string xero_ClientId;

        [Category("Xero connection")]
		[DisplayName("Xero: 3. Client Id")] 
        [DataMember(Name = "Xero_ClientId")]
        [PasswordPropertyText(true)]
        [Description("The client ID to use")]
        public string Xero_ClientId
        {
            get { return xero_ClientId; }
            set { xero_ClientId = value; }
        }

        string xero_ClientSecret;

        [Category("Xero connection")]
		[DisplayName("Xero: 4. Client secret")] 
        [DataMember(Name = "Xero_ClientSecret")]
        [PasswordPropertyText(true)]
        [Description("The client secret to use")]
        public string Xero_ClientSecret
        {
            get { return xero_ClientSecret; }
            set { xero_ClientSecret = value; }
        }

	    /// <summary>
	    /// Starts with the same value as VismaEAccounting_RedirectUrl; the two fields are separate,
	    /// so changing one leaves the other as it was.
	    /// </summary>
	    string xero_RedirectUrl = "http://localhost:1236/authresult/callback";

        [Category("Xero connection")]
        [DisplayName("Xero: 5. Redirect Url")]
        [DataMember(Name = "Xero_RedirectUrl")]
        [Description("The Url to redirect to after authentication")]
        public string Xero_RedirectUrl
        {
            get { return xero_RedirectUrl; }
            set { xero_RedirectUrl = value; }
        }

	    string xero_AccessTokenUrl = "https://identity.xero.com/connect/token";

        [Category("Xero connection")]
        [DisplayName("Xero: 6. Access Token Url")]
        [DataMember(Name = "Xero_AccessTokenUrl")]
        [Description("The Url to use for retrieving the access token")]
        public string Xero_AccessTokenUrl
        {
            get { return xero_AccessTokenUrl; }
            set { xero_AccessTokenUrl = value; }
        }

		string xero_Resource = "https://api.xero.com/api.xro/2.0";

        [Category("Xero connection")]
        [DisplayName("Xero: 7. Resource")]
        [DataMember(Name = "Xero_Resource")]
        [Description("The resource to use")]
        public string Xero_Resource
        {
            get { return xero_Resource; }
            set { xero_Resource = value; }
        }

	    string xero_TenantUrl = "https://api.xero.com/connections";

        [Category("Xero connection")]
        [DisplayName("Xero: 8. Tenant Url")]
        [DataMember(Name = "Xero_TenantUrl")]
        [Description("The tenant Id to use")]
        public string Xero_TenantUrl
        {
            get { return xero_TenantUrl; }
            set { xero_TenantUrl = value; }
        }
	    
	/// <summary>
	/// The three GastonSoftware values start as empty strings rather than null, unlike most
	/// credential groups in this class.
	/// </summary>
	string gastonSoftware_WebserviceUrl = string.Empty;

        [Category("Gaston Software connection")]
        [DisplayName("GastonSoftware: 1. Webservice Url")]
        [DataMember(Name = "GastonSoftware_WebserviceUrl")]
        [Description("The webservice Url specifies the location of the webservice e.g. https://gastontennant.dotcube.com/gaston/dotcube_cgi")]
        public string GastonSoftware_WebserviceUrl
        {
            get { return gastonSoftware_WebserviceUrl; }
            set { gastonSoftware_WebserviceUrl = value; }
        }

	string gastonSoftware_Token = string.Empty;

        [Category("Gaston Software connection")]
        [DisplayName("GastonSoftware: 2. Token")]
        [DataMember(Name = "GastonSoftware_Token")]
        [Description("The token to use")]
        [PasswordPropertyText(true)]
        public string GastonSoftware_Token
        {
            get { return gastonSoftware_Token; }
            set { gastonSoftware_Token = value; }
        }

	string gastonSoftware_AuthenticationKey = string.Empty;

        [Category("Gaston Software connection")]
        [DisplayName("GastonSoftware: 3. Authentication key")]
        [DataMember(Name = "GastonSoftware_AuthenticationKey")]
        [Description("The authentication key to use")]
		[PasswordPropertyText(true)]
        public string GastonSoftware_AuthenticationKey
        {
            get { return gastonSoftware_AuthenticationKey; }
            set { gastonSoftware_AuthenticationKey = value; }
        }

	/// <summary>
	/// Starts with a default base URL.
	/// </summary>
	string octopus_WebserviceUrl = "https://service.inaras.be/octopus-rest-api/v1";

        [Category("Octopus connection")]
        [DisplayName("Octopus: 1. Webservice Url")]
        [DataMember(Name = "Octopus_WebserviceUrl")]
        [Description("The webservice Url specifies the location of the webservice e.g. https://service.inaras.be/octopus-rest-api/v1")]
        public string Octopus_WebserviceUrl
        {
            get { return octopus_WebserviceUrl; }
            set { octopus_WebserviceUrl = value; }
        }

	/// <summary>
	/// UseGalvotor is the only account choice and is also the default.
	/// </summary>
	OctopusSoftwareHouseAccountEnum octopus_SoftwareHouseAccount = OctopusSoftwareHouseAccountEnum.UseGalvotor;

        [Category("Octopus connection")]
        [DisplayName("Octopus: 2. Software House account")]
        [DataMember(Name = "Octopus_SoftwareHouseAccount")]
        [Description("Specify the software house account that should be used.")]
        public OctopusSoftwareHouseAccountEnum Octopus_SoftwareHouseAccount
        {
            get { return octopus_SoftwareHouseAccount; }
            set { octopus_SoftwareHouseAccount = value; }
        }
	/// <summary>
	/// UseGalvotor is 0, so an instance that was never set still holds a valid member.
	/// </summary>
	public enum OctopusSoftwareHouseAccountEnum
        {
            UseGalvotor
        }

	/// <summary>
	/// Basic is member 0 and the only member, so the initializer and the enum default give the same
	/// value.
	/// </summary>
	OctopusAuthenticationTypeEnum octopus_AuthenticationType = OctopusAuthenticationTypeEnum.Basic;

        [Category("Octopus connection")]
        [DisplayName("Octopus: 3. Authentication type")]
        [DataMember(Name = "Octopus_AuthenticationType")]
        [Description("Specify the type of authentication that should be used.")]
        public OctopusAuthenticationTypeEnum Octopus_AuthenticationType
        {
            get { return octopus_AuthenticationType; }
            set { octopus_AuthenticationType = value; }
        }
	    public enum OctopusAuthenticationTypeEnum
        {
            Basic
        }

	string octopus_UserName;

        /// <summary>
        /// Stored under the key "Octopus", not a name matching the property; stored data matches on
        /// that key.
        /// </summary>
        [Category("Octopus connection")]
        [DisplayName("Octopus: 3a. Basic authentication Username")]
        [DataMember(Name = "Octopus")]
        [Description("The username of the account that is used for the connection.")]
        public string Octopus_UserName
        {
            get { return octopus_UserName; }
            set { octopus_UserName = value; }
        }

	string octopus_Password;

        [Category("Octopus connection")]
        [DisplayName("Octopus: 3b. Basic authentication Password")]
        [DataMember(Name = "Octopus_Password")]
        [Description("The password of the account that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string Octopus_Password
        {
            get { return octopus_Password; }
            set { octopus_Password = value; }
        }

	/// <summary>
	/// Starts with a default base URL; a setter call replaces the whole text.
	/// </summary>
	string exactFinancialsRest_WebserviceUrl = "https://start.exactonline.nl/api/v1";

        [Category("Exact Financials Rest connection")]
        [DisplayName("Exact Financials Rest: 1. Webservice Url")]
        [DataMember(Name = "ExactFinancialsRest_WebserviceUrl")]
        [Description("The webservice Url specifies the location of the rest webservice e.g. https://lt-19-311.exactsoftware.com:8445/web/rest")]
        public string ExactFinancialsRest_WebserviceUrl
        {
            get { return exactFinancialsRest_WebserviceUrl; }
            set { exactFinancialsRest_WebserviceUrl = value; }
        }

	/// <summary>
	/// AccessToken is member 0 and the only choice.
	/// </summary>
	ExactFinancialsRestAuthenticationTypeEnum exactFinancialsRest_AuthenticationType = ExactFinancialsRestAuthenticationTypeEnum.AccessToken;

        [Category("Exact Financials Rest connection")]
        [DisplayName("Exact Financials Rest: 3. Authentication type")]
        [DataMember(Name = "ExactFinancialsRest_AuthenticationType")]
        [Description("Specify the type of authentication that should be used.")]
        public ExactFinancialsRestAuthenticationTypeEnum ExactFinancialsRest_AuthenticationType
        {
            get { return exactFinancialsRest_AuthenticationType; }
            set { exactFinancialsRest_AuthenticationType = value; }
        }
        public enum ExactFinancialsRestAuthenticationTypeEnum
        {
            AccessToken
        }

	/// <summary>
	/// Starts as null and is masked in the grid.
	/// </summary>
	string exactFinancialsRest_AccessToken;

        [Category("Exact Financials Rest connection")]
        [DisplayName("Exact Financials Rest:3b. Access Token")]
        [DataMember(Name = "ExactFinancialsRest_AccessToken")]
        [Description("The access token that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string ExactFinancialsRest_AccessToken
        {
            get { return exactFinancialsRest_AccessToken; }
            set { exactFinancialsRest_AccessToken = value; }
        }

	/// <summary>
	/// The default ends in a slash and is kept exactly as given; nothing here adds or strips it.
	/// </summary>
	string economic_WebserviceUrl = "https://restapi.e-conomic.com/";

        [Category("E-conomic connection")]
        [DisplayName("E-conomic Rest: 1. Webservice Url")]
        [DataMember(Name = "Economic_WebserviceUrl")]
        [Description("The webservice Url specifies the location of the rest webservice e.g. https://restapi.e-conomic.com/")]
        public string Economic_WebserviceUrl
        {
            get { return economic_WebserviceUrl; }
            set { economic_WebserviceUrl = value; }
        }
    
            /// <summary>
            /// A compile-time constant, not an instance property: it has no DataMember and does not
            /// appear in the grid. Callers compile its value into their own code, so changing it
            /// requires rebuilding every assembly that reads it.
            /// </summary>
            public const string Economic_AppPublicToken_GalvoTorCreditline = "YOUR_ECONOMIC_APP_PUBLIC_TOKEN";

    /// <summary>
    /// The second Economic URL, beside the webservice URL; it starts with a default value and is
    /// set on its own.
    /// </summary>
    string economic_AuthorizationUrl = "https://secure.e-conomic.com/secure/api1/requestaccess.aspx";

        [Category("E-conomic connection")]
        [DisplayName("E-conomic Rest: 1a. Economic Authorization Url")]
        [DataMember(Name = "Economic_AuthorizationUrl")]
        [Description("The Economic Authorization Url specifies the location of the authorization page e.g. " +
	                "https://secure.e-conomic.com/secure/api1/requestaccess.aspx")]
        public string Economic_AuthorizationUrl
        {
            get { return economic_AuthorizationUrl; }
            set { economic_AuthorizationUrl = value; }
        }

	/// <summary>
	/// The default is the galvotor member, not Demo. Demo has value 0, galvotor 1 and UseCustomApp 2.
	/// </summary>
	EconomicApplicationTypeEnum economic_ApplicationType = EconomicApplicationTypeEnum.galvotor;

        /// <summary>
        /// The prefixes "2.", "2a." and "2b." keep the application type directly above the two
        /// custom-app values in the grid.
        /// </summary>
        [Category("E-conomic connection")]
        [DisplayName("E-conomic: 2. Application type")]
        [DataMember(Name = "Economic_ApplicationType")]
        [Description("Specify the type of application that should be used.")]
        public EconomicApplicationTypeEnum Economic_ApplicationType
        {
            get { return economic_ApplicationType; }
            set { economic_ApplicationType = value; }
        }
    	public enum EconomicApplicationTypeEnum
        {
            /// <summary>
            /// GalvoTor demo application
            /// </summary>
            Demo,

            /// <summary>
            /// D-Basics Credit Line App
            /// </summary>
            galvotor,
            UseCustomApp
        }

	/// <summary>
	/// Both custom-app values start as null; only the secret is masked, so the client id shows in
	/// clear text.
	/// </summary>
	string economic_CustomApp_AppClientId;

        [Category("E-conomic connection")]
        [DisplayName("E-conomic: 2a. CustomApp.Client_id")]
        [DataMember(Name = "Economic_CustomApp_AppClientId")]
        [Description("The client id of the custom app (also known as 'appPublickToken'.")]
        public string Economic_CustomApp_AppClientId
        {
            get { return economic_CustomApp_AppClientId; }
            set { economic_CustomApp_AppClientId = value; }
        }

	string economic_CustomApp_AppClientSecret;

        [Category("E-conomic connection")]
        [DisplayName("E-conomic: 2b. CustomApp.Client_secret")]
        [DataMember(Name = "Economic_CustomApp_AppClientSecret")]
        [Description("The client secret of the custom app.")]
        [PasswordPropertyText(true)]
        public string Economic_CustomApp_AppClientSecret
        {
            get { return economic_CustomApp_AppClientSecret; }
            set { economic_CustomApp_AppClientSecret = value; }
        }

	/// <summary>
	/// Starts as null and is masked in the grid.
	/// </summary>
	string economic_AppAccessId;

        [Category("E-conomic connection")]
        [DisplayName("E-conomic: 3. App Access ID")]
        [DataMember(Name = "Economic_AppAccessId")]
        [Description("The access id that grants the app for the connection (aka 'X-AgreementGrantToken'). " +
                     "The app should show up under the apps (e.g. https://secure.e-conomic.com/settings/extensions/apps)")]
        [PasswordPropertyText(true)]
        public string Economic_AppAccessId
        {
            get { return economic_AppAccessId; }
            set { economic_AppAccessId = value; }
        }

	string inventive_WebserviceUrl = "https://<subdomain>.inventive.nl/api/v1/";

        [Category("Inventive connection")]
        [DisplayName("Inventive: 1. Webservice Url")]
        [DataMember(Name = "Inventive_WebserviceUrl")]
        [Description("The webservice Url specifies the location of the webservice e.g. " +
                     "https://<subdomain>.inventive.nl/api/v1/")]
        public string Inventive_WebserviceUrl
        {
            get { return inventive_WebserviceUrl; }
            set { inventive_WebserviceUrl = value; }
        }

	/// <summary>
	/// Starts as null and is masked in the grid.
	/// </summary>
	string inventive_AccessToken;

        [Category("Inventive connection")]
        [DisplayName("Inventive: 2a. Access token")]
        [DataMember(Name = "Inventive_AccessToken")]
        [Description("The access token that can be used to access the resources.")]
        [PasswordPropertyText(true)]
        public string Inventive_AccessToken
        {
            get { return inventive_AccessToken; }
            set { inventive_AccessToken = value; }
        }

	/// <summary>
	/// The fields in this group are marked private explicitly, which is the same access the
	/// unmarked fields above already have.
	/// </summary>
	private string adfinityOnline_WebserviceUrl = string.Empty;

	/// <summary>
	/// Stored under AdfinityOnline_WebServiceUrl with a capital S, while the property uses a
	/// lower-case s; stored data matches the key, not the property name.
	/// </summary>
	[Category("AdfinityOnline connection")]
	[DisplayName("AdfinityOnline: 1. Service Url")]
	[DataMember(Name = "AdfinityOnline_WebServiceUrl")]
	[Description(
		"The service Url specifies the location of the AdfinityOnline API e.g. https://tools.adfinity.be/EASIMaster/adfinity/api/rest/")]
	public string AdfinityOnline_WebserviceUrl
	{
		get { return adfinityOnline_WebserviceUrl; }
		set { adfinityOnline_WebserviceUrl = value; }
	}

	private string adfinityOnline_DatabaseName = string.Empty;

	[Category("AdfinityOnline connection")]
	[DisplayName("AdfinityOnline: 2. Database name")]
	[DataMember(Name = "AdfinityOnline_DatabaseName")]
	[Description("The Database name specifies the name of the Database e.g. SAMPLE_COMPANY")]
	public string AdfinityOnline_DatabaseName
	{
		get { return adfinityOnline_DatabaseName; }
		set { adfinityOnline_DatabaseName = value; }
	}

	/// <summary>
	/// Held as text, so leading zeros and letters in an environment number survive unchanged: "007"
	/// stays "007", where an int would become 7.
	/// </summary>
	private string adfinityOnline_EnvironmentNumber = string.Empty;

	[Category("AdfinityOnline connection")]
	[DisplayName("AdfinityOnline: 3. Environment number")]
	[DataMember(Name = "AdfinityOnline_EnvironmentNumber")]
	[Description("The Environment number specifies the number of the Environment e.g. 001001l")]
	public string AdfinityOnline_EnvironmentNumber
	{
		get { return adfinityOnline_EnvironmentNumber; }
		set { adfinityOnline_EnvironmentNumber = value; }
	}

	private string adfinityOnline_UserName;

	[Category("AdfinityOnline connection")]
	[DisplayName("AdfinityOnline: 4a. Basic authentication Username")]
	[DataMember(Name = "AdfinityOnline_UserName")]
	[Description("The username of the account that is used for the connection.")]
	public string AdfinityOnline_UserName
	{
		get { return adfinityOnline_UserName; }
		set { adfinityOnline_UserName = value; }
	}

	private string adfinityOnline_Password;

	[Category("AdfinityOnline connection")]
	[DisplayName("AdfinityOnline: 4b. Basic authentication Password")]
	[DataMember(Name = "AdfinityOnline_Password")]
	[Description("The password of the account that is used for the connection.")]
	[PasswordPropertyText(true)]
	public string AdfinityOnline_Password
	{
		get { return adfinityOnline_Password; }
		set { adfinityOnline_Password = value; }
	}

	/// <summary>
	/// Stored under a key with a capital S, as in the AdfinityOnline group; starts as an empty
	/// string.
	/// </summary>
	private string abasErp_WebserviceUrl = string.Empty;

        [Category("AbasErp connection")]
        [DisplayName("AbasErp: 1a. Service Url")]
        [DataMember(Name = "AbasErp_WebServiceUrl")]
        [Description("The service Url specifies the location of the AbasErp API e.g. https://localhost/")]
		public string AbasErp_WebserviceUrl
        {
            get { return abasErp_WebserviceUrl; }
            set { abasErp_WebserviceUrl = value; }
        }

		/// <summary>
		/// Starts as an empty string and is kept apart from the webservice URL; nothing in this
		/// class joins the two.
		/// </summary>
		string abasErp_ConnectionName = string.Empty;

        [Category("AbasErp connection")]
        [DisplayName("AbasErp: 1b. Connection name")]
        [DataMember(Name = "AbasErp_ConnectionName")]
        [Description("The connection name part of the service Url e.g. erp")]
        public string AbasErp_ConnectionName
        {
            get { return abasErp_ConnectionName; }
            set { abasErp_ConnectionName = value; }
        }

		string abasErp_UserName;

        [Category("AbasErp connection")]
        [DisplayName("AbasErp: 2a. Basic authentication Username")]
        [DataMember(Name = "AbasErp_UserName")]
        [Description("The username of the account that is used for the connection.")]
        public string AbasErp_UserName
        {
            get { return abasErp_UserName; }
            set { abasErp_UserName = value; }
        }

		string abasErp_Password;

        [Category("AbasErp connection")]
        [DisplayName("AbasErp: 2b. Basic authentication Password")]
        [DataMember(Name = "AbasErp_Password")]
        [Description("The password of the account that is used for the connection.")]
        [PasswordPropertyText(true)]
        public string AbasErp_Password
        {
            get { return abasErp_Password; }
            set { abasErp_Password = value; }
        }

		/// <summary>
		/// The Visma group starts with defaults for the auth, token and service URLs, the redirect
		/// URL and the scopes; only the client id and secret start as null.
		/// </summary>
		private string vismaEAccounting_AuthUrl = "https://identity.vismaonline.com/connect/authorize";

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 1a. Auth Url")]
		[DataMember(Name = "VismaEAccounting_AuthUrl")]
		[Description("The auth Url specifies the location of the client authentication page e.g. https://identity.vismaonline.com/connect/authorize")]
		public string VismaEAccounting_AuthUrl
		{
			get { return vismaEAccounting_AuthUrl; }
			set { vismaEAccounting_AuthUrl = value; }
		}

		private string vismaEAccounting_TokenUrl = "https://identity.vismaonline.com/connect/token";

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 1b. Token Url")]
		[DataMember(Name = "VismaEAccounting_TokenUrl")]
		[Description("The Url to use for retrieving the access token e.g. https://identity.vismaonline.com/connect/token")]
		public string VismaEAccounting_TokenUrl
		{
			get { return vismaEAccounting_TokenUrl; }
			set { vismaEAccounting_TokenUrl = value; }
		}

		private string vismaEAccounting_ClientId;

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 2a. Client Id")]
		[DataMember(Name = "VismaEAccounting_ClientId")]
		[Description("The client ID to use")]
		[PasswordPropertyText(true)]
		public string VismaEAccounting_ClientId
		{
			get { return vismaEAccounting_ClientId; }
			set { vismaEAccounting_ClientId = value; }
		}

		private string vismaEAccounting_ClientSecret;

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 2b. Client secret")]
		[DataMember(Name = "VismaEAccounting_ClientSecret")]
		[Description("The client secret to use")]
		[PasswordPropertyText(true)]
		public string VismaEAccounting_ClientSecret
		{
			get { return vismaEAccounting_ClientSecret; }
			set { vismaEAccounting_ClientSecret = value; }
		}

		/// <summary>
		/// Starts with the same value as Xero_RedirectUrl; the fields are independent.
		/// </summary>
		private string vismaEAccounting_RedirectUrl = "http://localhost:1236/authresult/callback";

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 3. Redirect Url")]
		[DataMember(Name = "VismaEAccounting_RedirectUrl")]
		[Description("The Url to redirect to after authentication")]
		public string VismaEAccounting_RedirectUrl
		{
			get { return vismaEAccounting_RedirectUrl; }
			set { vismaEAccounting_RedirectUrl = value; }
		}

		/// <summary>
		/// One space-separated string, the form OAuth 2.0 uses for its scope parameter. The default
		/// lists five scopes, and the setter replaces the whole list rather than adding to it.
		/// </summary>
		private string vismaEAccounting_Scopes = "ea:api ea:sales ea:purchase ea:accounting_readonly offline_access";

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 4. Scopes")]
		[DataMember(Name = "VismaEAccounting_Scopes")]
		[Description("The scopes to use")]
		public string VismaEAccounting_Scopes
		{
			get { return vismaEAccounting_Scopes; }
			set { vismaEAccounting_Scopes = value; }
		}

		/// <summary>
		/// The default ends with a slash, like the Economic webservice URL, and is kept as given.
		/// </summary>
		private string vismaEAccounting_WebServiceUrl = "https://eaccountingapi.vismaonline.com/";

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 5. Service Url")]
		[DataMember(Name = "VismaEAccounting_WebServiceUrl")]
		[Description("The service Url specifies the location of the Visma API e.g. https://eaccountingapi.vismaonline.com/")]
		public string VismaEAccounting_WebServiceUrl
		{
			get { return vismaEAccounting_WebServiceUrl; }
			set { vismaEAccounting_WebServiceUrl = value; }
		}

		/// <summary>
		/// The third per-instance GUID id, created the same way as the SnelStart and Xero ones; on
		/// a new object all three differ from each other.
		/// </summary>
		private string vismaEAccounting_OffSiteKeyId = Guid.NewGuid().ToString();

		[Category("VismaEAccounting connection")]
		[DisplayName("VismaEAccounting: 6. Offsite key id")]
		[DataMember(Name = "VismaEAccounting_OffSiteKeyId")]
		[Description("The id used for storing the client key")]
		public string VismaEAccounting_OffSiteKeyId
		{
			get { return vismaEAccounting_OffSiteKeyId; }
			set { vismaEAccounting_OffSiteKeyId = value; }
		}
    }//EOC
}//EOF
