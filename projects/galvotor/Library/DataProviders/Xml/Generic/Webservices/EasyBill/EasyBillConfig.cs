/*
 * Settings for one connection: a service URL, a bearer token or API key, and an authentication
 * type. The authentication type is public to read but can only be changed through
 * SetAuthenticationType.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill
{
    public class EasyBillConfig
    {
        #region Init

        private string serviceURL;
        private XmlGenericConnectionObject.EasyBillAuthenticationTypeEnum authenticationType;
        private string bearerToken_ApiKey;

        #endregion
        #region Constructor

        public EasyBillConfig()
        {

        }
        #endregion
        #region Properties

        public string ServiceUrl { get => serviceURL; set => serviceURL = value; }
        public XmlGenericConnectionObject.EasyBillAuthenticationTypeEnum EasyBill_AuthenticationType
        {
            get => authenticationType;
        }

        /// <summary>
        /// Internal, so only code in the same assembly can change the authentication type. Until it
        /// is called, EasyBill_AuthenticationType returns the enum's default (zero) value.
        /// </summary>
        internal void SetAuthenticationType(XmlGenericConnectionObject.EasyBillAuthenticationTypeEnum value)
        {
            authenticationType = value;
        }

        public string BearerToken_ApiKey
        {
            get => bearerToken_ApiKey;
            set => bearerToken_ApiKey = value;
        }

        #endregion
    }
}
