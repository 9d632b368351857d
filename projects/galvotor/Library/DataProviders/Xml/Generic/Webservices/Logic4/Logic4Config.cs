/*
 * Connection settings for one service: public, company and secret keys, an administration id, a
 * user bearer value, API and resource URLs, a numeric user id and post content. None of these are
 * checked or combined here.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Logic4
{
    public class Logic4Config
    {
        #region Init

        private string publicKey;
        private string companyKey;
        private string secretKey;
        private string adminstrationID;
        private string userBearer;
        private string apiURL;
        /// <summary>
        /// An int, so UserId reads 0 when never set, while the string settings read null.
        /// </summary>
        private int user_ID;
        private string post_Content;
        private string resourceURL;
        #endregion
        #region Constructor

        public Logic4Config()
        {
        }
        #endregion
        #region Properties

        public string PublicKey { get => publicKey; set => publicKey = value; }
        public string CompanyKey { get => companyKey; set => companyKey = value; }
        public string SecretKey { get => secretKey; set => secretKey = value; }
        public string AdminstrationId { get => adminstrationID; set => adminstrationID = value; }
        public string UserBearer { get => userBearer; set => userBearer = value; }
        public string ApiURL { get => apiURL; set => apiURL = value; }
        public int UserId { get => user_ID; set => user_ID = value; }
        /// <summary>
        /// A plain string; nothing here checks its format or content.
        /// </summary>
        public string PostContent { get => post_Content; set => post_Content = value; }

        /// <summary>
        /// ResourceUrl reads and writes the field resourceURL.
        /// </summary>
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }

        #endregion
    }
}
