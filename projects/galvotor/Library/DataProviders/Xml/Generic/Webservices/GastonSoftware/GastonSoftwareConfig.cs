/*
 * Connection settings held as three plain strings: web service URL, token and authentication key,
 * all null until set.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.GastonSoftware
{
    public class GastonSoftwareConfig
    {
        #region Init

        private string esoftRESTURL;
        private string token;
        private string authenticationKey;
        #endregion
        #region Constructor

        public GastonSoftwareConfig()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        /// WebserviceUrl reads and writes the field esoftRESTURL.
        /// </summary>
        public string WebserviceUrl { get => esoftRESTURL; set => esoftRESTURL = value; }
        public string Token { get => token; set => token = value; }
        public string AuthenticationKey { get => authenticationKey; set => authenticationKey = value; }

        #endregion
    }
}
