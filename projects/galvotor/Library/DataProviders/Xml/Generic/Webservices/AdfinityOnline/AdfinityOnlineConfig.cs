/*
 * Settings holder for one web service connection: API and resource URLs, a database name, an
 * environment number, user credentials and a filter, all plain strings with no checks.
 */
namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.AdfinityOnline
{
    public class AdfinityOnlineConfig
    {
        #region Init

        private string apiURL;
        private string adfinityDatabase;
        /// <summary>
        /// Kept as a string, so the environment number is neither parsed nor range-checked here.
        /// </summary>
        private string adfinityEnvirmentNumber;
        private string userName;
        private string password;
        private string filter;
        private string resourceURL;
        #endregion
        #region Constructor

        /// <summary>
        /// Empty constructor, so every setting stays null until its property is set.
        /// </summary>
        public AdfinityOnlineConfig()
        {

        }
        #endregion
        #region Properties

        public string ApiURL { get => apiURL; set => apiURL = value; }
        public string AdfinityDatabase { get => adfinityDatabase; set => adfinityDatabase = value; }
        public string AdfinityEnvirmentNumber { get => adfinityEnvirmentNumber; set => adfinityEnvirmentNumber = value; }
        public string UserName { get => userName; set => userName = value; }
        public string Password { get => password; set => password = value; }
        public string Filter { get => filter; set => filter = value; }
        /// <summary>
        /// ResourceUrl reads and writes the field resourceURL; the casing differs between the two
        /// names.
        /// </summary>
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }

        #endregion
    }
}
