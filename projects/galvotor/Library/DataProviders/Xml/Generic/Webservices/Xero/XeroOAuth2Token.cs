using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
{
    /// <summary>
    /// This class contains the OAuth2 token for the API.
    /// </summary>
    public class XeroOAuth2Token
    {
        /// <summary>
        /// Tenants is null until assigned and may hold several entries, so callers choose which
        /// tenant to use.
        /// </summary>
        private List<Tenant> _tenants;
        private string _accessToken;
        private string _refreshToken;
        private string _idToken;
        /// <summary>
        /// Expiry here is an absolute UTC time, unlike a seconds count. An unset DateTime is
        /// DateTime.MinValue, so an unset token reads as long expired.
        /// </summary>
        private DateTime _expiresAtUTC;

        /// <summary>
        /// The Tenant
        /// </summary>
        public List<Tenant> Tenants
        {
            get { return _tenants; }
            set { _tenants = value; }
        }
        /// <summary>
        /// The access token
        /// </summary>
        public String access_token
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }
        /// <summary>
        /// The refresh token
        /// </summary>
        public String refresh_token
        {
            get { return _refreshToken; }
            set { _refreshToken = value; }
        }
        /// <summary>
        /// The id-token
        /// </summary>
        public String id_token
        {
            get { return _idToken; }
            set { _idToken = value; }
        }
        /// <summary>
        /// The expiry time in UTC
        /// </summary>
        public DateTime ExpiresAtUtc
        {
            get { return _expiresAtUTC; }
            set { _expiresAtUTC = value; }
        }

    }
}
