using System;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.VismaEAccounting
{
    /// <summary>
    /// This class contains the OAuth2 token for the API.
    /// </summary>
    public class VismaEAccountingOAuth2Token
    {
        /// <summary>
        /// The property names keep the lower-case underscore form of the OAuth2 token response
        /// fields.
        /// </summary>
        private string _accessToken;
        /// <summary>
        /// expires_in is a lifetime in seconds counted from when the token was issued, not a point
        /// in time. It is 0 while unset.
        /// </summary>
        private int _expiresIn;
        private string _tokenType;
        private string _refreshToken;

        /// <summary>
        /// The access token
        /// </summary>
        public String access_token
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }
        /// <summary>
        /// The expires_in seconds
        /// </summary>
        public int expires_in
        {
            get { return _expiresIn; }
            set { _expiresIn = value; }
        }
        /// <summary>
        /// Token type
        /// </summary>
        public String token_type
        {
            get { return _tokenType; }
            set { _tokenType = value; }
        }
        /// <summary>
        /// Refresh token
        /// </summary>
        public String refresh_token
        {
            get { return _refreshToken; }
            set { _refreshToken = value; }
        }

    }
}
