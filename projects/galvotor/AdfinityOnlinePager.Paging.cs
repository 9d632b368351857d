/*
 * Lazily fetches JSON pages from a REST endpoint in an iterator loop that makes one request per
 * pass. The fields pageIndex, pagingLoaded, paging and hasMorePages keep their values between
 * passes. Each pass builds the URL from url, an optional page parameter and query, and sends it
 * with credential and authorization headers through RestHelper. It yields the body unless the
 * parsed JSON is empty, which ends the sequence. ApplyPaging and the single-page flag decide
 * hasMorePages, which the loop tests.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline;

internal sealed partial class AdfinityOnlinePager
{
    private IEnumerable<string> EnumerateResources(string url, string query, AdfinityOnlineDownloadType downloadType, Action callback, bool singlePage, int pageNumber)
    {
        do
        {
            string content = null;
            string requestUrl = url;
            int page = pageNumber;
            // The counter is raised before the check. With paging.pages = 3, the fourth pass stops
            // without sending a request. This holds in single-page mode too, whose URL does not
            // change from pass to pass, so a further pass would only fetch the same page again.
            this.pageIndex = this.pageIndex + 1;
            if (this.pagingLoaded && this.paging != null)
            {
                if (this.pageIndex > this.paging.pages)
                {
                    this.hasMorePages = false;
                    yield break;
                }
            }

            // The first resource string is used as the separator unless url already contains it,
            // in which case the second is used. Once a page parameter has been appended, query is
            // always joined with the second string.
            string separator = url.Contains(StringResources.GetString(-373312660)) ? StringResources.GetString(-373312620) : StringResources.GetString(-373312660);
            if (singlePage)
            {
                requestUrl = string.Concat(requestUrl, separator, StringResources.GetString(-373315518), page.ToString());
                separator = StringResources.GetString(-373312620);
            }

            if (!string.IsNullOrEmpty(query))
            {
                requestUrl = string.Concat(requestUrl, separator, query);
            }

            RestClient client = new RestClient(requestUrl);
            RestRequest request = new RestRequest();
            client.DefaultParameters.Clear();
            request.AddHeader(StringResources.GetString(-373315468), this.credentials.UserName);
            request.AddHeader(StringResources.GetString(-373315476), this.credentials.Password);
            request.AddHeader(StringResources.GetString(-373315805), StringResources.GetString(-373315372));
            request.AddHeader(StringResources.GetString(-373315377), string.Format(StringResources.GetString(-373315333), this.authHeader));

            if (downloadType == AdfinityOnlineDownloadType.Post)
            {
                request.Method = Method.POST;
            }
            else if (downloadType == AdfinityOnlineDownloadType.Get)
            {
                request.Method = Method.GET;
            }

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            // pagingLoaded is set only after a response has been read, so the page-count check at
            // the top of the loop is skipped on the first pass.
            this.pagingLoaded = true;
            this.ApplyPaging(null);
            if (singlePage)
            {
                this.hasMorePages = false;
            }

            content = response.Content;
            JToken token = JToken.Parse(content);
            // HasValues is false for an empty array, an empty object and a plain JSON value, so
            // any of these ends the sequence without yielding.
            if (!token.HasValues)
            {
                yield break;
            }

            if (token is JArray)
            {
                yield return content;
            }
            else if (token is JObject)
            {
                // An object body is parsed again and rewritten with JObject.ToString. The yielded
                // text is therefore Newtonsoft's indented form, not the raw response.
                JObject json = JObject.Parse(content);
                yield return json.ToString();
            }
        }
        while (this.hasMorePages);
    }
}
