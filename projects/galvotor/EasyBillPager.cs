/*
 * Downloads data from the EasyBill web service for the configured download type. Enumerate stores
 * the definition source and builds the authorization value. It then either streams a list through
 * EnumerateList or fetches one download as a Base64 string with a single retry; any other type
 * throws. ApplyPaging reads the page counters from a JSON response into paging and decides through
 * hasMorePages whether to continue. AppendPageParameter adds the current pageIndex to a request
 * URL.
 */
using System;
using System.Net;
using Newtonsoft.Json.Linq;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill;
using static galvotor.Library.DataProviders.Xml.Generic.XmlGenericConnectionObject;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill;
using System.Collections.Generic;
using galvotor.Library.Logging;

internal sealed partial class EasyBillPager
{
    private bool hasMorePages = false;
    public int pageIndex = 0;
    public EasyBillList paging = null;
    private bool pagingLoaded = false;
    private IDefinitionSource context = null;

    public IEnumerable<string> Enumerate(EasyBillConfig config, EasyBillDownloadType easyBillDownloadType, Action action, IDefinitionSource source)
    {
        context = source;

        string data = BuildAuthHeader(config);

        Logger.Instance.Info("Webservice URL: " + config.ServiceUrl);

        switch (easyBillDownloadType)
        {
            case EasyBillDownloadType.List:
                return EnumerateList(config.ServiceUrl, data, action);
            case EasyBillDownloadType.DownloadDataInBase64String:
                return DownloadBase64WithRetry(config.ServiceUrl, data, action).AsEnumerable();
            default:
                throw new NotImplementedException(StringResources.GetString(-373315136));
        }
    }

    private static string BuildAuthHeader(EasyBillConfig config)
    {
        string data = string.Empty;

        XmlGenericConnectionObject.EasyBillAuthenticationTypeEnum authType = config.EasyBill_AuthenticationType;

        // Only the bearer-token type yields a value, as "bearertoken=" followed by the API key.
        // Any other type leaves the empty string, which is still sent as the Authorization header.
        if (authType == EasyBillAuthenticationTypeEnum.BearerToken)
        {
            data = "bearertoken=" + config.BearerToken_ApiKey;
        }

        return data;
    }

    private string AppendPageParameter(string url)
    {
        // Example with pageIndex 2: "documents" becomes "documents?page=2", while
        // "documents?type=x" becomes "documents?type=x&page=2".
        string separator = url.Contains("?") ? "&" : "?";

        return url + separator + string.Format("page={0}", pageIndex);
    }

    private void ApplyPaging(JObject jObject)
    {
        // Responses without a "pages" key leave paging, hasMorePages and pagingLoaded as they
        // were.
        if (jObject.ContainsKey("pages"))
        {
            try
            {
                hasMorePages = true;
                paging = new EasyBillList();
                paging.pages = int.Parse((jObject.GetValue("pages")).ToString());
                paging.page = int.Parse((jObject.GetValue("page")).ToString());
                paging.limit = int.Parse((jObject.GetValue("limit")).ToString());
                paging.total = int.Parse((jObject.GetValue("total")).ToString());
                // Paging stops once the requested index passes the last page. With pages 3,
                // pageIndex 4 sets hasMorePages false, while pageIndex 3 keeps it true.
                if (pageIndex > paging.pages)
                {
                    hasMorePages = false;
                }
                pagingLoaded = true;
            }
            catch (Exception)
            {
                paging = null;
                hasMorePages = false;
            }
        }
    }

    private string DownloadBase64WithRetry(string url, string data, Action action)
    {
        string result = string.Empty;

        {
            WebClient client = new WebClient();

            client.Headers.Add("Content-Type", "application/json");
            client.Headers.Add("Authorization", data);

            int tryNo = 0;
            bool shouldRetry = false;
            // With one allowed retry the download runs at most twice: the first failure logs
            // "Retrying 1" and loops, and the second failure is rethrown.
            int totRetries = 1;

            do
            {
                try
                {
                    result = Convert.ToBase64String(client.DownloadData(url));
                    shouldRetry = false;
                }
                catch (Exception err)
                {
                    Logger.Instance.Error("Error in EasyBill Api " + err.Message);
                    if (tryNo >= totRetries)
                    {
                        shouldRetry = false;
                        throw err;
                    }
                    else
                    {
                        shouldRetry = true;
                        tryNo++;
                        Logger.Instance.Error(string.Format("Retrying {0}  ...", tryNo));
                    }
                }

            } while (shouldRetry);

        }

        return result;
    }
}
