/*
 * Token shape that GetToken fills from the token endpoint's JSON. Json.NET binds these lowercase,
 * underscored property names to the matching keys by name.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EtzTimesheetz
{
    public class EtzTimesheetzToken
    {

        #region Init
        private string _access_token;
        private string _expires_in;
        private string _token_type;
        private string _scope;
        private bool _valid;
        #endregion

        #region Constructor

        public EtzTimesheetzToken()
        {

        }
        #endregion

        #region Properties
        public string access_token { get => _access_token; set => _access_token = value; }
        /// <summary>
        /// A string, so the lifetime must be parsed before it can be used as a number.
        /// </summary>
        public string expires_in { get => _expires_in; set => _expires_in = value; }
        public string token_type { get => _token_type; set => _token_type = value; }
        public string scope { get => _scope; set => _scope = value; }
        /// <summary>
        /// Set by GetToken after deserializing, so it reflects the token_type check rather than the
        /// body.
        /// </summary>
        public bool valid { get => _valid; set => _valid = value; }
        #endregion
    }
}
