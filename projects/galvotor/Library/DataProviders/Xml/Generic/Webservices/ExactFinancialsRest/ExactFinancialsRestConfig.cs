/*
 * Connection settings held as four plain strings: web service URL, filter, access token and
 * resource URL.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.ExactFinancialsRest
{
    public class ExactFinancialsRestConfig
    {
        #region Init

        private string esoftRESTURL;
        private string filter;
        private string accessToken;
        private string resourceURL;
        #endregion
        #region Constructor

        public ExactFinancialsRestConfig()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        /// WebserviceUrl reads and writes the field esoftRESTURL.
        /// </summary>
        public string WebserviceUrl { get => esoftRESTURL; set => esoftRESTURL = value; }
        public string Filter { get => filter; set => filter = value; }
        public string AccessToken { get => accessToken; set => accessToken = value; }
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }

        #endregion
    }
}
