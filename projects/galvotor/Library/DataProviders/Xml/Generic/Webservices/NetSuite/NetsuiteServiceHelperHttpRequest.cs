using System;
using System.Security.Cryptography;
using System.Text;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.NetSuite
{
    /// <summary>
    /// One SOAP request to NetSuite: the operation, the body, the title of the file it yields and the
    /// token-based account it is signed with.
    /// </summary>
    public class NetsuiteServiceHelperHttpRequest
    {
        public string SoapAction { get; set; }
        public string RequestBody { get; set; }
        public string FileTitle { get; set; }
        public NetsuiteTokenBasedAccountInfo AccountInfo { get; set; }

        /// <summary>
        /// A copy to change for a follow-up page; the account info is shared.
        /// </summary>
        public NetsuiteServiceHelperHttpRequest Clone()
        {
            return (NetsuiteServiceHelperHttpRequest)MemberwiseClone();
        }

        /// <summary>
        /// Token-based authentication (TBA) of one integration and token; the lower-case names follow
        /// the tokenPassport elements.
        /// </summary>
        public class NetsuiteTokenBasedAccountInfo
        {
            public string account { get; set; }
            public string consumerKey { get; set; }
            public string consumerSecret { get; set; }
            public string token { get; set; }
            public string tokenSecret { get; set; }
            public XmlGenericConnectionObject.NetSuiteSignatureMethodEnum signatureMethod { get; set; }

            /// <summary>
            /// The tokenPassport header: account, keys, a fresh nonce and timestamp, and the signature
            /// of "account&amp;consumerKey&amp;token&amp;nonce&amp;timestamp" keyed with
            /// "consumerSecret&amp;tokenSecret".
            /// </summary>
            public string CreateTokenPassport()
            {
                string nonce = Guid.NewGuid().ToString("N");
                string timestamp = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
                string baseString = string.Join("&", account, consumerKey, token, nonce, timestamp);
                byte[] key = Encoding.UTF8.GetBytes(consumerSecret + "&" + tokenSecret);
                string algorithm;
                byte[] hash;
                if (signatureMethod == XmlGenericConnectionObject.NetSuiteSignatureMethodEnum.HMAC_SHA256)
                {
                    algorithm = "HMAC-SHA256";
                    using (var hmac = new HMACSHA256(key)) { hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)); }
                }
                else
                {
                    algorithm = "HMAC-SHA1";
                    using (var hmac = new HMACSHA1(key)) { hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)); }
                }
                const string core = "urn:core_2020_2.platform.webservices.netsuite.com";
                return "<tokenPassport xmlns=\"urn:messages_2020_2.platform.webservices.netsuite.com\">"
                    + Element("account", core, account) + Element("consumerKey", core, consumerKey) + Element("token", core, token)
                    + Element("nonce", core, nonce) + Element("timestamp", core, timestamp)
                    + "<signature xmlns=\"" + core + "\" algorithm=\"" + algorithm + "\">" + Convert.ToBase64String(hash) + "</signature>"
                    + "</tokenPassport>";
            }

            private static string Element(string name, string ns, string value)
            {
                return "<" + name + " xmlns=\"" + ns + "\">" + System.Security.SecurityElement.Escape(value ?? string.Empty) + "</" + name + ">";
            }
        }

        /// <summary>
        /// Paging data of a search answer.
        /// </summary>
        public class NetsuiteSearchResult
        {
            public int totalRecords { get; set; }
            public int totalPages { get; set; }
            public int pageIndex { get; set; }
            public string searchId { get; set; }
        }
    }
}
