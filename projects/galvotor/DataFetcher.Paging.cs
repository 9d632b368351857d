/*
 * Lazily downloads a paged JSON feed and yields each raw response body. Each pass builds a URL
 * from the base URL, the filter and a formatted paging fragment, then sends an authorized GET with
 * retries and checks the response. It then counts the items in one element of the body and hands
 * the body to ParseCounters. The loop condition reads the fields active and lastPageItemCount, so
 * the first page is always fetched and later pages only while the previous page held items. These
 * fields and PageSize are not reset here, so a new enumeration picks up their current values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json.Linq;
using galvotor.Library.Logging;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive;

internal sealed partial class DataFetcher
{
    private IEnumerable<string> CreateDownloadEnumerable(string baseUrl, string filter, InventiveDownloadType downloadType, Action progress, int batchSize)
    {
        while (!active || lastPageItemCount != 0L)
        {
            // One of two separators is chosen by whether the filter has any non-whitespace text.
            string separator = StringResources.GetString(-373312660);
            if (!string.IsNullOrWhiteSpace(filter))
            {
                separator = StringResources.GetString(-373312620);
            }
            // The format receives PageSize * batchSize and batchSize, so the first argument steps
            // by batchSize per page: with batchSize 100 and PageSize starting at 1 it runs 100,
            // 200, 300.
            string url = baseUrl + filter + separator + string.Format(StringResources.GetString(-373314091), PageSize * batchSize, batchSize);
            var client = new RestClient(url);
            var request = new RestRequest();
            client.DefaultParameters.Clear();
            AddAuthorization(request);
            request.Method = Method.GET;
            Logger.Instance.Debug(string.Format(StringResources.GetString(-373314104), client.BaseUrl));
            // No retry delegate is passed here; the response is logged and checked for errors
            // before its content is read.
            IRestResponse response = RestHelper.RetryRestCall(client, request, progress, context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);
            string content = response.Content;
            lastPageItemCount = 0L;
            try
            {
                // lastPageItemCount holds the number of items returned. A missing or non-array element
                // throws, and the error is rethrown with the original exception attached.
                lastPageItemCount = JToken.Parse(content)[StringResources.GetString(-373314152)].ToList().Count;
            }
            catch (Exception ex)
            {
                throw new NotImplementedException(StringResources.GetString(-373314161), ex);
            }
            JObject json = JObject.Parse(content);
            // ParseCounters works on a second parse of the same body.
            ParseCounters(json);
            // Setting active after the first page makes the item count decide the loop, so an
            // empty page is still yielded and then ends the sequence.
            PageSize = PageSize + 1;
            active = true;
            yield return content;
        }
    }
}
