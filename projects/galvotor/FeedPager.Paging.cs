/*
 * Lazily pages through a JSON REST resource and yields the response bodies. Each pass rebuilds the
 * URL from the base URL and query and advances currentPage. Once hasPagingInfo is set, it either
 * stops past Paging's page count or asks BuildPagedUrl for the page URL. Requests carry a fixed
 * header plus a bearer token and are retried with AttachAccessToken as the delegate. A body is
 * yielded only when it holds the expected element, which is then passed to ReadPagingInfo. The
 * loop repeats while hasMorePages is true, and this method itself only ever sets that field to
 * false.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json.Linq;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting;

internal sealed partial class FeedPager
{
    /// <summary>
    /// url is reset to the base URL on every pass before the query is appended. The
    /// separator check uses the base URL.
    /// </summary>
    private IEnumerable<string> CreatePageEnumerator(string url, string query, string resource, VismaEAccountingDownloadType downloadType, Action progress)
    {
        string baseUrl = url;
        do
        {
            url = baseUrl;
            if (!string.IsNullOrEmpty(query))
            {
                string separator = url.Contains(StringResources.GetString(-373312660)) ? StringResources.GetString(-373312620) : StringResources.GetString(-373312660);
                url = url + separator + query;
            }
            string requestUrl = url;
            currentPage = currentPage + 1;
            if (hasPagingInfo)
            {
                // currentPage is incremented before this check, so with a page count of 3 the
                // fourth pass ends the sequence without sending a request.
                if (Paging != null && currentPage > Paging.GetPageCount())
                {
                    hasMorePages = false;
                    yield break;
                }
                requestUrl = BuildPagedUrl(url);
            }
            var client = new RestClient(requestUrl);
            var request = new RestRequest(Method.GET);
            request.AddHeader(StringResources.GetString(-373315805), StringResources.GetString(-373315372));
            request.AddHeader("Authorization", "Bearer " + authSettings.GetAccessToken());
            IRestResponse response = RestHelper.RetryRestCall(client, request, progress, downloadContext, AttachAccessToken);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);
            string content = response.Content;
            JObject json = JObject.Parse(content);
            // A body without this element is not yielded, but the loop still goes on to the next
            // page while hasMorePages is true.
            if (json.ContainsKey(StringResources.GetString(-373318565)))
            {
                ReadPagingInfo(json);
                yield return content;
            }
        } while (hasMorePages);
    }
}
