/*
 * Holds the connection settings for an AbasErp web service (API URL, user name, password, filter
 * and resource URL) in AbasErpConfig, and one page of a list result in AbasErpList. AbasErpList
 * keeps paging numbers as nullable ints and the items as a single text value. PagingTitle turns
 * those numbers into a one-line range label.
 */
using System.Diagnostics.Contracts;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataReaders.Xml.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.AbasErp
{
    public class AbasErpConfig
    {
        private string apiURL;
        private string userName;
        private string password;
        private string filter;
        private string resourceUrl;

        // Methods

        public AbasErpConfig()
        {
        }

        public string ApiURL
        {
            get { return apiURL; }
            set { apiURL = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public string ResourceUrl
        {
            get { return resourceUrl; }
            set { resourceUrl = value; }
        }
    }

    public class AbasErpList
    {
        private int? pageNumber;
        private int? pageCount;
        private int? pageLimit;
        private int? totalCount;
        private string itemsText;

        // Methods
        
        public AbasErpList()
        {
        }

        /// <summary>
        /// Lower-case public names expose the differently named private fields; all four are
        /// nullable.
        /// </summary>
        public int? page { get { return pageNumber; } set { pageNumber = value; } }
        public int? pages { get { return pageCount; } set { pageCount = value; } }
        public int? limit { get { return pageLimit; } set { pageLimit = value; } }
        public int? total { get { return totalCount; } set { totalCount = value; } }

        /// <summary>
        /// Shows the first and last row numbers of the current page and the total. For example,
        /// page 2 with limit 50 and total 120 gives (2-1)*50+1 = 51 and 2*50 = 100, so "51-100 van
        /// de 120 records getoond." If page or limit is null, the lifted arithmetic yields null and
        /// string.Format prints that slot as empty.
        /// </summary>
        public string PagingTitle()
        {
            return string.Format("{0}-{1} van de {2} records getoond.", (page - 1) * limit + 1, page * limit, total);
        }

        /// <summary>
        /// The items are held as one unparsed string, not as a typed collection.
        /// </summary>
        public string items
        {
            get { return itemsText; }
            set { itemsText = value; }
        }

    }
}
