using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;
using Newtonsoft.Json.Linq;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Inventive;

/// <summary>
/// Api Wrapper for inventive
/// </summary>
internal sealed partial class DataFetcher
{
    /// <summary>
    /// This flag is read after each page. When it is false, paging stops after the first successful
    /// page.
    /// </summary>
    private bool active;
    private long lastPageItemCount;

    /// <summary>
    /// Page size
    /// </summary>
    public int PageSize;
    /// <summary>
    /// Replaced with a new instance on every successfully parsed page, so it always reflects the
    /// most recent response.
    /// </summary>
    public DownloadCounters Counters;
    private InventiveConfig config;
    private IDefinitionSource context;

    /// <summary>
    /// Stores the configuration and callback, then returns a lazy sequence. No request is sent
    /// until the caller starts enumerating.
    /// </summary>
    public IEnumerable<string> EnumerateDownloads(InventiveConfig invConfig, InventiveDownloadType inventiveDownloadType, Action onAfterDownload, int batchSize, IDefinitionSource definitionSource)
    {
        //Initialize configuration
        config = invConfig;
        context = definitionSource;
        return CreateDownloadEnumerable(config.ResourceUrl, config.Filter, inventiveDownloadType, onAfterDownload, batchSize);
    }

#if false // A repeat: the CreateDownloadEnumerable that is built is in DataFetcher.Paging.cs.
    /// <summary>
    /// Loop downloading of images metadata
    /// </summary>
    /// <param name="resource">resource endpoint</param>
    /// <param name="filter">Search filter</param>
    /// <param name="inventiveDownloadType">inventive Download Mode</param>
    /// <param name="onAfterDownload">On Download Close</param>
    /// <param name="maxErrorRetryCount">Max Retry count</param>
    /// <returns></returns>
    private IEnumerable<string> CreateDownloadEnumerable(string resource, string filter, InventiveDownloadType inventiveDownloadType, Action onAfterDownload, int maxErrorRetryCount)
    {
        // Counts failed responses over the whole download. It is never reset after a success, so
        // maxErrorRetryCount caps total failures, not consecutive ones.
        var errorCounter = 0;

        // The yield break at the end means this outer body runs at most once.
        while (errorCounter < maxErrorRetryCount)
        {
            var client = new RestClient(resource);
            // The proxy is built from the resource URL itself, and local addresses still go
            // through it.
            client.Proxy = new WebProxy(config.ResourceUrl, true)
            {
                BypassProxyOnLocal = false
            };

            var request = new RestRequest($"{config.ApiEndpoint}");

            AddAuthorization(request);

            request.AddQueryParameter("term", filter);
            request.AddQueryParameter("pageSize", PageSize.ToString());
            request.AddQueryParameter("isDownload", "true");
            request.AddQueryParameter("hasLabel", "true");
            request.AddQueryParameter("placeholders", "true");
            request.AddQueryParameter("tags", "true");

            request.AddQueryParameter("isLocked", "false");

            // Every request is fixed to image type 2, downloadable, labelled, unlocked items with
            // placeholders and tags.
            request.AddQueryParameter("imageType", "2");

            // The same request object is sent on each pass. Non-OK responses are retried
            // immediately with no delay.
            while (errorCounter < maxErrorRetryCount)
            {
                var response = client.Execute(request);

                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    errorCounter += 1;
                    continue;
                }
                else
                {
                    // The callback runs before parsing, so it fires even if the content then fails
                    // to parse.
                    onAfterDownload?.Invoke();

                    // Throws if the content is not valid JSON.
                    JObject rss = JObject.Parse(response.Content);

                    ParseCounters(rss);

                    // Each page's raw JSON is handed to the caller. Counters are updated before
                    // the page is yielded.
                    yield return response.Content;


                    if (!active)
                        break;
                }
            }

            yield break;
        }
    }
#endif

    private void AddAuthorization(RestRequest request)
    {
        request.AddHeader("AccessToken", "Bearer " + config.AccessToken);
    }

    private void ParseCounters(JToken token)
    {
        // Missing "PageSize", "Pages" or "Count" tokens give null strings, and int.Parse then
        // throws.
        string pageSize = token.SelectToken("PageSize")?.ToString();
        string pages = token.SelectToken("Pages")?.ToString();
        string count = token.SelectToken("Count")?.ToString();
        Counters = new DownloadCounters();
        Counters.SetPageSize(int.Parse(pageSize));
        Counters.SetTotalPages(int.Parse(pages));
        Counters.SetTotalItems(int.Parse(count));

        int? totalPages = Counters.GetTotalPages();
        // The zero check prevents division by zero.
        if (totalPages.HasValue && totalPages.Value != 0)
        {
            int value = Counters.GetTotalItems().GetValueOrDefault();
            Counters.SetPageSize(value / Counters.GetTotalPages().GetValueOrDefault());
        }

        totalPages = Counters.GetTotalPages();
        if (totalPages.HasValue && totalPages.Value != 0)
        {
            int items = Counters.GetTotalItems().GetValueOrDefault();
            // The page index is set to total items divided by total pages. For example, 250 items
            // over 5 pages gives 50.
            Counters.SetPageIndex(items / Counters.GetTotalPages().GetValueOrDefault());
        }
    }

    public sealed partial class DownloadCounters
    {
        private int? pageSize;
        private int? pageIndex;
        private int? totalPages;
        private int? totalItems;
        private string continuationToken;

        public void SetPageSize(int? value) { pageSize = value; }
        public void SetPageIndex(int? value) { pageIndex = value; }
        public void SetTotalPages(int? value) { totalPages = value; }
        public void SetTotalItems(int? value) { totalItems = value; }
        public int? GetTotalPages() { return totalPages; }
        public int? GetTotalItems() { return totalItems; }

        public string CreateProgressMessageText()
        {
            return string.Format("{0} of {1} items, {2} pages: ", pageIndex, totalItems, totalPages);
        }
    }
}
