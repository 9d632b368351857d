/*
 * Lazily fetches one or more pages from a REST endpoint and yields each raw response body. In
 * single-page mode the URL gets a formatted fragment built from currentFileName and a fixed size
 * of 300, and the loop stops after that page. Otherwise the base URL plus query is requested
 * repeatedly while isSyncing stays true. The fields isDownloading, throttle, currentFileName and
 * isSyncing are shared with other members, and InitializeThrottle runs after every checked
 * response.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest;

internal sealed partial class ExactFinancialsDownloader
{
    private IEnumerable<string> CreateDownloadIterator(string baseUrl, string query, ExactFinancialsRestDownloadType downloadType, Action progress, bool singlePage)
    {
        do
        {
            string url;
            pageCounter = pageCounter + 1;
            // Once isDownloading is set, a multi-page run ends before any request if a throttle
            // exists and currentFileName is blank, clearing isSyncing first.
            if (isDownloading && !singlePage && throttle != null && string.IsNullOrWhiteSpace(currentFileName))
            {
                isSyncing = false;
                yield break;
            }
            if (singlePage)
            {
                int pageSize = 300;
                string separator;
                if (string.IsNullOrEmpty(query))
                    separator = StringResources.GetString(-373312660);
                else
                    separator = StringResources.GetString(-373312620);
                url = baseUrl + query + separator + string.Format(StringResources.GetString(-373314745), currentFileName, pageSize);
            }
            else
            {
                url = baseUrl + query;
            }
            var client = new RestClient(url);
            var request = new RestRequest();
            client.DefaultParameters.Clear();
            // The bearer header is added only for a non-empty token, and GetAccessToken is called
            // once for the check and again for the value.
            if (!string.IsNullOrEmpty(credentials.GetAccessToken()))
            {
                request.AddHeader(StringResources.GetString(-373314715), "Bearer " + credentials.GetAccessToken());
            }
            request.Method = Method.GET;
            IRestResponse response = RestHelper.RetryRestCall(client, request, progress, downloadContext, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);
            isDownloading = true;
            InitializeThrottle(null);
            // Clearing isSyncing before the yield lets the do-while exit when the consumer asks
            // for the next item.
            if (singlePage)
                isSyncing = false;
            yield return response.Content;
        } while (isSyncing);
    }
}
