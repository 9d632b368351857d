/*
 * Fetches pages from a REST endpoint. A subscription key is sent as a default client header. When
 * DataProviderContext holds an OAuth token for this connection, an authorization header built from
 * it is added. The fields pageNumber, isAuthorized, paging and usePaging keep their values across
 * passes. The page-count check runs only after isAuthorized is set and never in single-page mode,
 * where the URL carries a skip offset derived from pageNumber instead. Post requests send
 * requestText as a JSON body. An empty JSON result ends the sequence.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart;

internal sealed partial class SnelStartPager
{
    private IEnumerable<string> CreatePageEnumerable(string url, string requestText, SnelStartDownloadType downloadType, Action callback, bool singlePage)
    {
        do
        {
            string content = null;
            string requestUrl = url;
            this.pageNumber = this.pageNumber + 1;
            if (this.isAuthorized && !singlePage && this.paging != null)
            {
                if (this.pageNumber > this.paging.GetPageCount())
                {
                    this.usePaging = false;
                    yield break;
                }
            }

            if (singlePage)
            {
                // Pages are 300 items apart, and pageNumber has already been raised. If it starts
                // at 0, the first pass gets pageNumber 1 and skip 0, and pageNumber 3 gives skip
                // 600.
                int skip = (this.pageNumber - 1) * 300;
                // Without requestText, or when it is the Post body, the skip part follows url
                // directly. Otherwise requestText comes first and a different joiner precedes the skip.
                if (string.IsNullOrEmpty(requestText) || downloadType == SnelStartDownloadType.Post)
                {
                    requestUrl = string.Concat(url, StringResources.GetString(-373319326), skip.ToString(), StringResources.GetString(-373319404));
                }
                else
                {
                    requestUrl = string.Concat(url, requestText, StringResources.GetString(-373319420), skip.ToString(), StringResources.GetString(-373319404));
                }
            }
            else
            {
                // Outside single-page mode no skip is added. Get appends requestText to url, while
                // Post uses url alone.
                requestUrl = downloadType == SnelStartDownloadType.Post ? url : string.Concat(url, requestText);
            }

            RestClient client = new RestClient(requestUrl);
            RestRequest request = new RestRequest();
            client.DefaultParameters.Clear();
            RestClientExtensions.AddDefaultHeader(client, StringResources.GetString(-373319370), this.credentials.GetSubscriptionKey());

            // The token is looked up under the connection string id joined with a resource string.
            // If no token is found, no authorization header is added before Execute, which is also
            // given AuthorizeRequest.
            string token = DataProviderContext.Instance.OAuthCurrentToken(this.credentials.GetConnectionstringId() + StringResources.GetString(-373318954));
            if (!string.IsNullOrEmpty(token))
            {
                request.AddHeader(StringResources.GetString(-373315377), StringResources.GetString(-373315182) + token);
            }

            if (downloadType == SnelStartDownloadType.Post)
            {
                request.Method = Method.POST;
                request.RequestFormat = DataFormat.Json;
                // requestText becomes the JSON body here and is left out of the url built above.
                request.AddParameter(StringResources.GetString(-373314303), requestText, ParameterType.RequestBody);
            }
            else
            {
                request.Method = Method.GET;
            }

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, this.AuthorizeRequest);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            this.isAuthorized = true;
            this.ApplyPagingDefaults(null);
            // Single-page mode clears usePaging after ApplyPagingDefaults, so the loop ends after
            // this pass whatever the defaults set.
            if (singlePage)
            {
                this.usePaging = false;
            }

            content = response.Content;
            JToken parsed = JToken.Parse(content);
            // An empty array, an empty object or a plain JSON value ends the sequence without
            // yielding anything.
            if (!parsed.HasValues)
            {
                yield break;
            }

            if (parsed is JArray)
            {
                yield return content;
            }
            else if (parsed is JObject)
            {
                JObject json = JObject.Parse(content);
                yield return json.ToString();
            }
        }
        while (this.usePaging);
    }
}
