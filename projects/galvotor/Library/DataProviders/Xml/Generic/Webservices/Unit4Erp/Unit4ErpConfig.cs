using System;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Unit4Erp
{
    /// <summary>
    /// This class contains the config settings for the ERP using Unit4's APIs.
    /// </summary>
    public class Unit4ErpConfig
    {
        /// <summary>
        /// Plain storage with no checks: any value, including null, is accepted and returned
        /// unchanged, and unset settings stay null.
        /// </summary>
        private string _apiURL;
        private string _userName;
        private string _password;
        /// <summary>
        /// PostContent is kept as raw text. Nothing in this class builds, encodes or checks it
        /// before it is used.
        /// </summary>
        private string _postContent;
        private string _resourceUrl;

        /// <summary>
        /// the API URL
        /// </summary>
        public String ApiURL
        {
            get { return _apiURL; }
            set { _apiURL = value; }
        }

        /// <summary>
        /// The User Name
        /// </summary>
        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// The password
        /// </summary>
        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// The Post content
        /// </summary>
        public String PostContent
        {
            get { return _postContent; }
            set { _postContent = value; }
        }
        /// <summary>
        /// The ResourceUrl
        /// </summary>
        public String ResourceUrl
        {
            get { return _resourceUrl; }
            set { _resourceUrl = value; }
        }
    }
}
