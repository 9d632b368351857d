namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// This class contains the config settings for the ERP using Xero's APIs.
    /// </summary>
    public class XeroConfig
    {
        /// <summary>
        /// Every setting is plain storage with no validation. Unset values stay null.
        /// </summary>
        private string _authUrl;
        private string _filter;
        private string _resourceUrl;
        private string _offSiteKeyId;
        private string _scope;
        private string _clientId;
        private string _clientSecret;
        private string _redirectUrl;
        private string _accessTokenUrl;
        private string _resource;
        private string _tenantUrl;

        /// <summary>
        /// The Authorization URL
        /// </summary>
        public string AuthUrl
        {
            get { return _authUrl; }
            set { _authUrl = value; }
        }

        /// <summary>
        /// the filter
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
        /// <summary>
        /// The Resource URL
        /// </summary>
        public string ResourceUrl
        {
            get { return _resourceUrl; }
            set { _resourceUrl = value; }
        }
        /// <summary>
        /// The offsite Key ID
        /// </summary>
        public string OffSiteKeyId
        {
            get { return _offSiteKeyId; }
            set { _offSiteKeyId = value; }
        }
        /// <summary>
        /// The scope
        /// </summary>
        public string Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }
        /// <summary>
        /// The client ID
        /// </summary>
        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }
        /// <summary>
        /// The Client Secret
        /// </summary>
        public string ClientSecret
        {
            get { return _clientSecret; }
            set { _clientSecret = value; }
        }
        /// <summary>
        /// The redirect URL
        /// </summary>
        public string RedirectUrl
        {
            get { return _redirectUrl; }
            set { _redirectUrl = value; }
        }
        /// <summary>
        /// AccessTokenUrl is held apart from AuthUrl. This class never derives one from the other.
        /// </summary>
        public string AccessTokenUrl
        {
            get { return _accessTokenUrl; }
            set { _accessTokenUrl = value; }
        }
        /// <summary>
        /// Resource is stored apart from ResourceUrl and is not joined to it here.
        /// </summary>
        public string Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }
        /// <summary>
        /// TenantUrl is kept as given. The tenant list itself travels on XeroOAuth2Token, not on
        /// this config.
        /// </summary>
        public string TenantUrl
        {
            get { return _tenantUrl; }
            set { _tenantUrl = value; }
        }
    }
}
