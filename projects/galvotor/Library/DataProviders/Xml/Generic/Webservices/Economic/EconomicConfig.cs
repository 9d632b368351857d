/*
 * Connection settings held as plain strings: REST and authorization URLs, client secret, access
 * id, filter and resource URL, plus an application type enum. Nothing here validates or combines
 * them.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Economic
{
    public class EconomicConfig
    {
        #region Init

        private string restURL;
        private string oAuth2URL;
        /// <summary>
        /// Enum field, so ApplicationType returns the enum's default (zero) value until it is set.
        /// </summary>
        private XmlGenericConnectionObject.EconomicApplicationTypeEnum application_Type;
        private string clientSecret;
        private string accessId;
        private string filter;
        private string resourceURL;
        #endregion
        #region Constructor

        public EconomicConfig()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        /// WebserviceUrl reads and writes the field restURL.
        /// </summary>
        public string WebserviceUrl { get => restURL; set => restURL = value; }
        /// <summary>
        /// AuthorizationUrl reads and writes the field oAuth2URL.
        /// </summary>
        public string AuthorizationUrl { get => oAuth2URL; set => oAuth2URL = value; }
        public XmlGenericConnectionObject.EconomicApplicationTypeEnum ApplicationType
        {
            get => application_Type;
            set => application_Type = value;

        }
        public string ClientSecret { get => clientSecret; set => clientSecret = value; }
        public string AccessId { get => accessId; set => accessId = value; }
        public string Filter { get => filter; set => filter = value; }
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }

        #endregion
    }
}
