/*
 * Holds the settings for one OData connection: the endpoint, the authentication scheme, and the
 * credentials for each scheme (user name and password, an API key, or one custom header name and
 * value). The connection string builder fills this object by reflection from a parsed string and
 * reads it back when writing a string. Because of that, its property names are what the lookup
 * matches against. Every string field except EndPoint starts empty rather than null.
 */
using System.ComponentModel;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public class ODataSAPS4HanaCloudConnectionObject
    {
        public ODataSAPS4HanaCloudConnectionObject()
        {

        }

        private string _EndPoint;
        /// <summary>
        /// A key absent from a parsed connection string leaves this default in place, so the scheme
        /// falls back to Basic.
        /// </summary>
        private string _AuthenticationType = "Basic";
        private string _APIKey = string.Empty;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        private string _CustomHeader1Key = string.Empty;
        private string _CustomHeader1Value = string.Empty;

        public string EndPoint
        {
            set { this._EndPoint = value; }
            get { return this._EndPoint; }
        }

        public string AuthenticationType
        {
            set { this._AuthenticationType = value; }
            get { return this._AuthenticationType; }
        }

        /// <summary>
        /// Marks the value as secret, so property grids show it masked.
        /// </summary>
        [PasswordPropertyText(true)]
        public string APIKey
        {
            set { this._APIKey = value; }
            get { return this._APIKey; }
        }

        public string UserName
        {
            set { this._UserName = value; }
            get { return this._UserName; }
        }

        [PasswordPropertyText(true)]
        public string Password
        {
            set { this._Password = value; }
            get { return this._Password; }
        }

        public string CustomHeader1Key
        {
            set { this._CustomHeader1Key = value; }
            get { return this._CustomHeader1Key; }
        }

        public string CustomHeader1Value
        {
            set { this._CustomHeader1Value = value; }
            get { return this._CustomHeader1Value; }
        }
    }
}
