using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RestSharp;
using galvotor.Library.Logging;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Economic;

internal sealed partial class EconomicPager
{
    /// <summary>
    /// lastPageItemCount holds the item count of the last page. The loop always runs once, then stops after
    /// a page with zero items, and that empty page is still yielded.
    /// </summary>
    private IEnumerable<string> CreatePageEnumerable(string url, string filter, EconomicDownloadType downloadType, Action callback, int pageSize)
    {
        while (!this.isLoaded || this.lastPageItemCount != 0L)
        {
            string content = null;
            // The filter (a query, e.g. "?filter=...") follows the url, and the separator changes
            // when a filter is set.
            string separator = StringResources.GetString(-373312660);
            if (!string.IsNullOrWhiteSpace(filter))
            {
                separator = StringResources.GetString(-373312620);
            }

            // pageNumber and pageSize are formatted into the url, and pageNumber rises by one
            // after each page.
            string requestUrl = string.Concat(url, filter, separator, string.Format(StringResources.GetString(-373315273), this.pageNumber, pageSize));

            RestClient client = new RestClient(requestUrl);
            RestRequest request = new RestRequest();
            client.DefaultParameters.Clear();
            this.AddAuthHeaders(request);
            request.Method = Method.GET;
            Logger.Instance.Debug(string.Format(StringResources.GetString(-373314860), client.BaseUrl));

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            content = response.Content;
            // Reset first, so a failure while reading the count leaves 0 instead of the previous
            // page's value.
            this.lastPageItemCount = 0L;
            this.lastPageItemCount = JToken.Parse(content)[StringResources.GetString(-373314824)].ToList().Count;
            JToken pagination = JObject.Parse(content)[StringResources.GetString(-373314839)];
            this.ReadPaging(pagination);
            this.pageNumber = this.pageNumber + 1;
            this.isLoaded = true;
            yield return content;
        }
    }
}
