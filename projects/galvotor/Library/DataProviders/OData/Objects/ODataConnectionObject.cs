/*
 * Holds the settings for an OData connection as a flat property bag and ties it to a generic
 * connection-string builder. Each setting is a private field with a default value and a
 * pass-through property. The attributes supply the display name, description and category shown to
 * a user, and the DataMember name under which the value is serialized. No property validates its
 * value or reacts to other settings, so range checks and dependencies between settings, such as
 * the metadata file path only being required for File, must be handled by whatever reads this
 * object.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.OData.Objects
{
	/// <summary>
	/// Binds the generic base builder to ODataConnectionObject; the empty constructor adds nothing,
	/// so all builder behaviour comes from BaseDbConnectionStringBuilder.
	/// </summary>
	public class ODataConnectionStringBuilder : BaseDbConnectionStringBuilder<ODataConnectionObject>
	{
		public ODataConnectionStringBuilder()
		{
		}
	}


	/// <summary>
	/// The constructor is empty; every default below comes from a field initializer, and those run
	/// before the constructor body.
	/// </summary>
	public class ODataConnectionObject
	{
		public ODataConnectionObject()
		{
        }

	    /// <summary>
	    /// Defaults to the public Northwind sample service, so a new object already has an endpoint
	    /// filled in.
	    /// </summary>
	    private String server = @"https://services.odata.org/V3/Northwind/Northwind.svc";

        /// <summary>
        /// The numeric prefixes in Category and DisplayName are there so that a name-sorted display
        /// lists groups and fields in their numbered order.
        /// </summary>
        [DisplayName("1. Server")]
	    [Description("The base URI of the OData webservice.")]
	    [DataMember(Name = "Server")]
        [Category("1.Server/Host")]
        public String Server
	    {
	        get => server;
            set => server = value;
	    }

	    /// <summary>
	    /// The initializer matters: ODataVersion has no member equal to 0, so without it a new
	    /// object would hold the unnamed value 0 instead of V3 or V4.
	    /// </summary>
	    private ODataVersion version = ODataVersion.V4;

	    [DataMember(Name = "Version")]
	    [DisplayName("2. Version")]
        [Category("1.Server/Host")]
        [Description("OData Provider Version")]
        public ODataVersion Version
	    {
	        get => version;
            set => version = value;
	    }

	    /// <summary>
	    /// Starts null and is kept exactly as entered; nothing here adds or checks a leading '?' or
	    /// '&amp;'.
	    /// </summary>
	    private String urlExtension;

        [DisplayName("3. Url Extension")]
	    [Description("Add extra query parameters to server url.")]
        [Category("1.Server/Host")]
	    [DataMember(Name = "UrlExtension")]
        public String UrlExtension
	    {
	        get => urlExtension;
            set => urlExtension = value;
	    }

	    /// <summary>
	    /// With no initializer this starts at 0, which is DefaultNetworkCredentials.
	    /// </summary>
	    private AuthenticationMethod authenticationMethod;

	    [DataMember(Name = "AuthenticationMethod")]
	    [DisplayName("5. AuthenticationMethod")]
	    [Description("")]
        [Category("2.Authentication")]
        public AuthenticationMethod AuthenticationMethod
	    {
	        get => authenticationMethod;
            set => authenticationMethod = value;
	    }

	    /// <summary>
	    /// The credential fields start null, and nothing in this class ties them to the chosen
	    /// AuthenticationMethod.
	    /// </summary>
	    private string domain;

        [DisplayName("6. Domain")]
	    [Description("")]
	    [DataMember(Name = "Domain")]
        [Category("2.Authentication")]
        public string Domain
	    {
	        get => domain;
            set => domain = value;
	    }

	    private string username;

        [DisplayName("7. Username")]
	    [Description("")]
	    [DataMember(Name = "Username")]
        [Category("2.Authentication")]
        public string Username
	    {
	        get => username;
            set => username = value;
	    }

	    /// <summary>
	    /// PasswordPropertyText asks an editor to mask the value on screen; the field itself is an
	    /// ordinary string.
	    /// </summary>
	    private string password;

        [DisplayName("8. Password")]
	    [Description("")]
	    [DataMember(Name = "Password")]
        [Category("2.Authentication")]
	    [PasswordPropertyText(true)]
        public string Password
	    {
	        get => password;
            set => password = value;
	    }

	    /// <summary>
	    /// Defaults to false, so a new object has paging enabled as the description explains, with
	    /// requests split by $skip and $top.
	    /// </summary>
	    private Boolean pagingNotSupported;

	    [DataMember(Name = "PagingNotSupported")]
	    [DisplayName("Paging not supported")]
        [Description("The default setting retrieving data. When Paging is not supported, the data is retrieved in a single call without paging. Otherwise, it will be imported with paging (usein $skip and $top). This default setting can be overruled by the query e.g. for odata via a parameter &$no_paging=true ofr &$no_paging=false.")]
        [Category("9.Advanced settings")]
        public Boolean PagingNotSupported
	    {
	        get => pagingNotSupported;
            set => pagingNotSupported = value;
	    }

	    /// <summary>
	    /// Rows per page default to 500; zero or negative values are accepted without a check.
	    /// </summary>
	    private int pageSize = 500;

        [DisplayName("Page Size")]
	    [Description("Page Buffer Size")]
	    [DataMember(Name = "PageSize")]
        [Category("9.Advanced settings")]
        public int PageSize
	    {
	        get => pageSize;
	        set => pageSize = value;
        }

	    /// <summary>
	    /// A whole number of seconds, defaulting to 90; like PageSize, it is not range-checked.
	    /// </summary>
	    private Int32 requestTimeOutSecs = 90;

        [DisplayName("Request time out (secs)")]
	    [Description("Request time out in seconds")]
	    [DataMember(Name = "RequestTimeOutSecs")]
        [Category("9.Advanced settings")]
        public int RequestTimeOutSecs
	    {
	        get => requestTimeOutSecs;
            set => requestTimeOutSecs = value;
	    }

	    /// <summary>
	    /// Each new instance creates a fresh GUID string in the default hyphenated format, so
	    /// separately built objects get distinct ids; the setter lets a stored id replace the
	    /// generated one.
	    /// </summary>
	    private string offsiteKeyId = Guid.NewGuid().ToString();

        [DisplayName("OffsiteKeyId")]
	    [Description("This is the unique identifier that can be used by the data provider to store additional data in the offsite key store. ")]
	    [DataMember(Name = "OffsiteKeyId")]
        [Category("9.Advanced settings")]
        public string OffsiteKeyId
	    {
	        get => offsiteKeyId;
            set => offsiteKeyId = value;
	    }

        /// <summary>
        /// With no initializer this starts at 0, which is UseDefault.
        /// </summary>
        private MetaDataLocationEnum metaDataLocation;
	    [DisplayName("Metadata location")]
	    [Description("This specifies the location of the metadata.")]
	    [DataMember(Name = "MetaDataLocation")]
        [Category("9.Advanced settings")]
        public MetaDataLocationEnum MetaDataLocation
	    {
	        get => metaDataLocation;
            set => metaDataLocation = value;
	    }

	    /// <summary>
	    /// Starts null; the description says it is needed only when MetaDataLocation is File, but
	    /// this class does not enforce that.
	    /// </summary>
	    private string metaDataLocationFilePath;

        [DisplayName("Metadata location File: filepath")]
	    [Description("This is path to the file that contains the metadata. This location is only required when MetaDataLocation is set to File.")]
	    [DataMember(Name = "MetaDataLocationFile_FilePath")]
	    [Category("9.Advanced settings")]
        public string MetaDataLocationFile_FilePath
	    {
	        get => metaDataLocationFilePath;
            set => metaDataLocationFilePath = value;
	    }

	    /// <summary>
	    /// Defaults to true, so by the description a new client is created for every page request
	    /// unless this is turned off.
	    /// </summary>
	    private Boolean resetClientOnEveryRequest = true;

        [DisplayName("Reset Client On Every Request")]
	    [Description("Every time Data will be requested (new page) a new client is created.")]
	    [DataMember(Name = "ResetClientOnEveryRequest")]
        [Category("9.Advanced settings")]
        public Boolean ResetClientOnEveryRequest
	    {
	        get => resetClientOnEveryRequest;
            set => resetClientOnEveryRequest = value;
	    }

	    /// <summary>
	    /// Starts at 0, meaning no wait between requests until a value is set; negative values are
	    /// not rejected here.
	    /// </summary>
	    private int milliSecondsToWaitBetweenRequests;

        [DisplayName("Milliseconds To Wait Between Requests")]
	    [Description("Milliseconds To Wait Between Requests")]
	    [DataMember(Name = "MilliSecondsToWaitBetweenRequests")]
        [Category("9.Advanced settings")]
        public int MilliSecondsToWaitBetweenRequests
	    {
	        get => milliSecondsToWaitBetweenRequests;
            set => milliSecondsToWaitBetweenRequests = value;
	    }

	    /// <summary>
	    /// The client ID is masked like the secret below, since both carry PasswordPropertyText.
	    /// </summary>
	    private string oAuthClientId;

        [DisplayName("2A.1a. OAuth Client ID")]
	    [Description("The is the identifier of the client application.")]
	    [DataMember(Name = "OAuthClientId")]
        [Category("2A.OAuth")]
        [PasswordPropertyText(true)]
        public string OAuthClientId
	    {
	        get => oAuthClientId;
            set => oAuthClientId = value;
	    }

	    private string oAuthClientSecret;

        [DisplayName("2A.1b. OAuth Client Secret")]
	    [Description("This is the password/secret for the Client ID.")]
	    [DataMember(Name = "OAuthClientSecret")]
        [Category("2A.OAuth")]
        [PasswordPropertyText(true)]
        public string OAuthClientSecret
	    {
	        get => oAuthClientSecret;
            set => oAuthClientSecret = value;
	    }

	    /// <summary>
	    /// The OAuth URLs, redirect and scope all start null and are stored as plain strings, with
	    /// no check that they parse as URIs.
	    /// </summary>
	    private string oAuthResourceUrl;

        [DisplayName("2A.2a  Resource URL")]
	    [Description("This is the URL to the resource that needs to be accessed.")]
	    [DataMember(Name = "OAuthResourceUrl")]
        [Category("2A.OAuth")]
        public string OAuthResourceUrl
	    {
	        get => oAuthResourceUrl;
            set => oAuthResourceUrl = value;
	    }

	    private String oAuthAuthorizationUrl;

        [DisplayName("2A.2b OAuth Authorization URL")]
	    [Description("This is the URL to the authorization server and is used to request authorization e.g. retrieve an authorization code.")]
	    [DataMember(Name = "OAuthAuthorizationURL")]
        [Category("2A.OAuth")]
        public String OAuthAuthorizationURL
	    {
	        get => oAuthAuthorizationUrl;
            set => oAuthAuthorizationUrl = value;
	    }

	    private String oAuthAccessTokenUrl;

        [DisplayName("2A.2c Access Token URL")]
	    [Description("This is the URL to the authentication server and is used to request access e.g. retrieve an access token.")]
	    [DataMember(Name = "OAuthAccessTokenURL")]
        [Category("2A.OAuth")]
        public String OAuthAccessTokenURL
	    {
	        get => oAuthAccessTokenUrl;
            set => oAuthAccessTokenUrl = value;
	    }

	    private String oAuthRedirectUrl;

        [DisplayName("2A.2d. Redirect URL")]
	    [Description("This is part of the authorization flow. It is the URL to the where the authorization server needs to redirect when the user has been successfully authorized and granted an authorization code or access token. This server will normally receive the authorization code.")]
	    [DataMember(Name = "OAuthRedirectUrl")]
        [Category("2A.OAuth")]
        public String OAuthRedirectUrl
	    {
	        get => oAuthRedirectUrl;
            set => oAuthRedirectUrl = value;
	    }

	    private string oAuthScope;

        [DisplayName("2A.2e. Scope")]
	    [Description("This is part of the authorization flow. Scope is a mechanism in OAuth 2.0 to limit an application's access to a user's account. An application can request one or more scopes, this information is then presented to the user in the consent screen, and the access token issued to the application will be limited to the scopes granted.")]
	    [DataMember(Name = "OAuthScope")]
        [Category("2A.OAuth")]
        public string OAuthScope
	    {
	        get => oAuthScope;
            set => oAuthScope = value;
	    }

	    /// <summary>
	    /// With no initializer this starts at 0, which is GrantTypeAuthorizationCode.
	    /// </summary>
	    private OAuthGrantType oAuthGrantType;

        [DisplayName("2A.2f.OAuth Grant Type")]
	    [Description("The OAuth framework specifies several grant types for different use cases.")]
	    [DataMember(Name = "OAuthGrantType")]
        [Category("2A.OAuth")]
        public OAuthGrantType OAuthGrantType
	    {
	        get => oAuthGrantType;
            set => oAuthGrantType = value;
	    }
    }
}
