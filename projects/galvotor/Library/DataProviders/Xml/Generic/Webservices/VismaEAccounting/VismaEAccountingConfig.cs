using System;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.VismaEAccounting
{
    /// <summary>
    /// This class contains the config settings for the ERP using VismaEAccounting's APIs.
    /// </summary>
    public class VismaEAccountingConfig
    {
        /// <summary>
        /// Every setting is a plain field behind a get/set pair with no validation, so unset
        /// strings stay null.
        /// </summary>
        private string _authUrl;
        private string _tokenUrl;
        private string _clientId;
        private string _clientSecret;
        private string _scope;
        private string _redirectUrl;
        /// <summary>
        /// Resource and ResourceUrl are stored separately. This class never combines them or checks
        /// that they agree.
        /// </summary>
        private string _resource;
        private string _filter;
        private string _resourceUrl;
        private string _offSiteKeyId;
        /// <summary>
        /// PageSize is a plain int, so it is 0 until set. Nothing here enforces a positive value,
        /// so callers that page with it must handle 0 or negative values themselves.
        /// </summary>
        private int _pageSize;
        /// <summary>
        /// The Authorization URL
        /// </summary>
        public string AuthUrl
        {
            get { return _authUrl; }
            set { _authUrl = value; }
        }
        /// <summary>
        /// The token URL
        /// </summary>
        public string TokenUrl
        {
            get { return _tokenUrl; }
            set { _tokenUrl = value; }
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
        /// The client Secret
        /// </summary>
        public string ClientSecret
        {
            get { return _clientSecret; }
            set { _clientSecret = value; }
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
        /// The redirect URL
        /// </summary>
        public string RedirectUrl
        {
            get { return _redirectUrl; }
            set { _redirectUrl = value; }
        }
        /// <summary>
        /// The resource to be called
        /// </summary>
        public string Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }
        /// <summary>
        /// The filter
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
        /// The offsiteKey
        /// </summary>
        public String OffSiteKeyId
        {
            get { return _offSiteKeyId; }
            set { _offSiteKeyId = value; }
        }
        /// <summary>
        /// Page size
        /// </summary>
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }
    }
}
