/*
 * Connection settings held as four plain strings: web service URL, resource URL, access token and
 * filter, all null until set.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Inventive
{
    public class InventiveConfig
    {
        #region Init

        private string inventiveURL;
        private string resourceURL;
        private string accessToken;
        private string filter;
        #endregion
        #region Constructor

        public InventiveConfig()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        /// WebserviceUrl reads and writes the field inventiveURL.
        /// </summary>
        public string WebserviceUrl { get => inventiveURL; set => inventiveURL = value; }
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }
        public string AccessToken { get => accessToken; set => accessToken = value; }
        public string Filter { get => filter; set => filter = value; }

        #endregion
    }
}
