/*
 * Pages through an OData query over HTTP and returns each page's raw JSON text. RetrieveData
 * builds one URL per page and passes it to RequestData. RequestData sends the GET with the
 * authentication header picked by the constructor settings and returns the body. RetrieveData then
 * reads the "__count" total from that body to decide whether to ask for another page. Pages are
 * fetched lazily, one per step of the caller's enumeration.
 */
using galvotor.Library.BaseObjects;
using galvotor.Library.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace galvotor.Webservices.SAP.S4HANACloud
{
    public class ServiceHelper
    {
        public enum AuthenticationTypeEnum
        {
            BasicAuthentication = 1,
            APIKey = 2,
            CustomHeaderAuthentication1 = 3
        }

        private AuthenticationTypeEnum authenticationType;
        private Library.ConfigItems.Config.ConfigItems.EncryptedStringConfigItem encryptedApiKey;
        private string apiKey;
        private string userName;
        private string password;
        private string customHeaderKey;
        private string customHeaderValue;

        /// <summary>
        /// Sets only the encrypted key, which RequestData reads when the type is APIKey and apiKey
        /// is blank.
        /// </summary>
        public ServiceHelper(Library.ConfigItems.Config.ConfigItems.EncryptedStringConfigItem eAPIKey)
        {
            this.encryptedApiKey = eAPIKey;
        }

        /// <summary>
        /// All values are stored as given; which of them RequestData reads depends on
        /// authenticationType.
        /// </summary>
        public ServiceHelper(AuthenticationTypeEnum authenticationType, string apiKey, string userName, string password, string customHeader1Key, string customHeader1Value)
        {
            this.authenticationType = authenticationType;
            this.apiKey = apiKey;
            this.userName = userName;
            this.password = password;
            this.customHeaderKey = customHeader1Key;
            this.customHeaderValue = customHeader1Value;
        }

        /// <summary>
        /// The iterator runs lazily, so no request is made until the caller enumerates. A pageSize
        /// of 0 sends one request without $top/$skip and then stops. Otherwise the loop runs until
        /// nextSkip reaches __count: with pageSize 100 and a count of 250 it asks for skip 0, 100
        /// and 200, then stops at 300.
        /// </summary>
        public IEnumerable<string> RetrieveData(string queryEndpoint, int pageSize, string odataFunction, string odataSelect, string odataFilter = "", bool writeDebugResultToDisk = false, DirectoryInfo writeDebugResultToDiskBasePath = null)
        {
            string currentResult = "";
            string filename = "";
            string tmpURL = "";
            string odataPagingExpression = "";

            ManageProgress.SetCurrentAction(string.Format("     Retrieving data {0} ...", pageSize));
            int totalItemCount = 0;
            int nextSkip = 0;
            do
            {
                if (pageSize != 0)
                {
                    odataPagingExpression = string.Format("$top={0}&$skip={1}&", pageSize, nextSkip);
                }

                // odataSelect and odataFilter are given without their leading "$". For example,
                // endpoint "E", function "F", page 50, skip 0 and select "select=Id" give
                // "E/F?$top=50&$skip=0&$inlinecount=allpages&$select=Id".
                tmpURL = string.Format("{0}{1}?{2}$inlinecount=allpages&${3}{4}{5}", AppendTrailingSlash(queryEndpoint), odataFunction, odataPagingExpression, odataSelect, string.IsNullOrWhiteSpace(odataFilter) ? "" : "&$", odataFilter);

                if (writeDebugResultToDisk)
                {
                    // The base path must be non-null here. Slashes in the function name become '-'
                    // so the name does not create subfolders, and the zero-padded skip plus a
                    // millisecond timestamp keep each page's file distinct.
                    filename = Path.Combine(writeDebugResultToDiskBasePath.FullName, "SAPS4HANACloud_" + odataFunction.Replace('/', '-') + "_" + nextSkip.ToString("00000") + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff") + ".json");
                }
                else
                {
                    filename = "";
                }

                currentResult = RequestData(tmpURL, writeDebugResultToDisk, filename);

                // The total is read again from every page; it depends on the $inlinecount=allpages
                // set in the URL.
                totalItemCount = JsonConverter.DeserializeObject<JSonResponse>(currentResult).d.__count;

                nextSkip += pageSize;
                ManageProgress.SetCurrentAction(string.Format("     Retrieving data {0} ... {1}", nextSkip, totalItemCount));

                yield return currentResult;
            }
            while (pageSize > 0 && totalItemCount > nextSkip);
        }

        /// <summary>
        /// For example, "E" becomes "E/", while "E/" is left as it is.
        /// </summary>
        private string AppendTrailingSlash(string d)
        {
            if (!d.EndsWith("/"))
            {
                d = d + "/";
            }

            return d;
        }

        public string RequestData(string queryURL, bool writeDebugResultToDisk = false, string writeDebugResultToDiskFileName = "")
        {
            string result = null;

            // The handler unpacks gzip- or deflate-compressed bodies before ReadAsStringAsync
            // reads them.
            HttpClientHandler httpClientHandler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };
            string tmpAPIKey = null;
            string base64Authorization = null;

            if (authenticationType == AuthenticationTypeEnum.APIKey)
            {
                if (!string.IsNullOrWhiteSpace(apiKey))
                {
                    tmpAPIKey = apiKey;
                }
                else
                {
                    tmpAPIKey = encryptedApiKey.DecryptedValue;
                }
            }
            else if (authenticationType == AuthenticationTypeEnum.BasicAuthentication)
            {
                if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(password))
                {
                    // Builds the Basic credential by Base64-encoding "user:password" as ISO-8859-1
                    // bytes.
                    base64Authorization = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(userName + ":" + password));
                }
            }

            // A new client is made for each call and disposed afterwards. Its twelve-hour timeout
            // allows for slow, large pages.
            using (HttpClient client = new HttpClient(httpClientHandler) { Timeout = new TimeSpan(12, 0, 0) })
            {
                if (authenticationType == AuthenticationTypeEnum.APIKey)
                {
                    client.DefaultRequestHeaders.Add("APIKey", tmpAPIKey);
                }
                else if (authenticationType == AuthenticationTypeEnum.BasicAuthentication)
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Basic " + base64Authorization);
                }
                else if (authenticationType == AuthenticationTypeEnum.CustomHeaderAuthentication1)
                {
                    client.DefaultRequestHeaders.Add(customHeaderKey, customHeaderValue);
                }

                client.DefaultRequestHeaders.Add("Accept", "application/json");

                // Blocks synchronously on .Result, so the calling thread waits for the whole
                // response.
                Task<HttpResponseMessage> tmpRequest = client.GetAsync(queryURL);
                if (tmpRequest.Result.Content != null)
                {
                    result = tmpRequest.Result.Content.ReadAsStringAsync().Result;

                    if (writeDebugResultToDisk)
                    {
                        // The body is written before the status check, so error replies are saved
                        // to disk too.
                        File.WriteAllText(writeDebugResultToDiskFileName, result);
                    }
                }

                int requestStatusCode = (int)tmpRequest.Result.StatusCode;

                // Only 200 counts as success; any other status, even another 2xx, throws with the
                // response body included.
                if (requestStatusCode != (int)HttpStatusCode.OK)
                {
                    throw new Exception(string.Format("Calling webservice on {0} resulted in error {1}, response was {2}", tmpRequest.Result.RequestMessage.RequestUri.AbsoluteUri, tmpRequest.Result.StatusCode, result));
                }
            }
            return result;
        }
    }
}
