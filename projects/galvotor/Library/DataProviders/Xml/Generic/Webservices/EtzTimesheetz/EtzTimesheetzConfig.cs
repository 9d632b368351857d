/*
 * Connection settings read by EtzTimeSheetzServiceHelper. TokenUrl, ClientId, ClientSecret,
 * GrantType, Username and Password feed GetToken, and ServiceUrl is the target of GetData.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EtzTimesheetz
{
    public class EtzTimesheetzConfig
    {
        #region Init

        private string _serviceURL;
        private string _tokenURL;
        private string _clientId;
        private string _clientSecret;
        private string _grantType;
        private string _username;
        private string _password;
        /// <summary>
        /// MirrorPath is not read by EtzTimeSheetzServiceHelper; like the other settings it is a
        /// plain string, null until set.
        /// </summary>
        private string _mirrorPath;

        #endregion

        #region Constructor
        /// <summary>
        /// Empty constructor, so every setting starts null.
        /// </summary>
        public EtzTimesheetzConfig()
        {
        }
        #endregion
        #region Properties

        public string ServiceUrl { get => _serviceURL; set => _serviceURL = value; }
        public string TokenUrl { get => _tokenURL; set => _tokenURL = value; }
        public string ClientId { get => _clientId; set => _clientId = value; }
        public string ClientSecret { get => _clientSecret; set => _clientSecret = value; }
        public string GrantType { get => _grantType; set => _grantType = value; }
        public string Username { get => _username; set => _username = value; }
        public string Password { get => _password; set => _password = value; }
        public string MirrorPath { get => _mirrorPath; set => _mirrorPath = value; }

        #endregion
    }
}
