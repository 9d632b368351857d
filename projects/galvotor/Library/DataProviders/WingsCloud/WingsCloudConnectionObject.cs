/*
 * Holds the five string settings of a WingsCloud connection (endpoint, root path, user name,
 * password and company id), which WingsCloudConnectionStringBuilder fills from and writes back to
 * a connection string. The builder finds each property by its name, so a property's name is also
 * its key in the connection string, and renaming one breaks strings already saved. The attributes
 * group, order and label the properties for a property grid. The accessors do no checks, so null
 * or empty values are kept as given.
 */
using System;
using System.ComponentModel;

namespace galvotor.Library.DataProviders.WingsCloud
{
    /// <summary>
    /// Object that holds the different properties that can be specifies in the connectionstring
    /// </summary>
    public class WingsCloudConnectionObject
    {
        /// <summary>
        /// All fields start as null and stay null when the connection string has no key for them.
        /// </summary>
        private string endpoint;
        private string rootPath;
        private string username;
        private string password;
        private string dossierID;
        [Category("1. Connection")]
        [DisplayName("1.1 Endpoint WingsCloud Soap webservice")]
        [Description("Enter the URL of the soap webservice e.g. https://online.wingscloud.eu:8080/soap ")]
        public string Endpoint
        {
            get { return endpoint; }
            set { endpoint = value; }
        }
        [Description("Enter rootpath that should be used in the connection. It looks like:  \\\\wings-db-01\\wingsdata\\My Wings. \nThis is also used as the path to store SQL query results.")]
        [Category("1. Connection")]
        [DisplayName("1.2 RootPath/Home directory")]
        public string RootPath
        {
            get { return rootPath; }
            set { rootPath = value; }
        }
        [Category("2. Authentication")]
        [Description("Enter the username that should be used to Login to the webservice.")]
        [DisplayName("2.1 User name")]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// Masking applies only to display; SetConnectionObject still writes the password as plain
        /// text into the connection string.
        /// </summary>
        [PasswordPropertyText(true)]
        [DisplayName("2.2 Password")]
        [Description("Enter the password that should be used to Login to the webservice.")]
        [Category("2. Authentication")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// Kept as text with no numeric check, so any string is accepted here.
        /// </summary>
        [DisplayName("3.1 Company id(/DossierID)")]
        [Category("3. Company")]
        [Description("Enter the ID of the company that should be used in queries. This ID is the Internal number.")]
        public string DossierID
        {
            get { return dossierID; }
            set { dossierID = value; }
        }
    }
}
