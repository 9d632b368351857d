/*
 * Walks a GET list endpoint page by page, sending authHeader with each request. From each JSON
 * object response it yields only the value of one named property. The first pass uses url as
 * given. Once pagingLoaded is true, later passes stop after paging.pages or request
 * AppendPageParameter(url). The loop repeats while hasMorePages is true.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;

internal sealed partial class EasyBillPager
{
    private IEnumerable<string> EnumerateList(string url, string authHeader, Action callback)
    {
        do
        {
            string content = null;
            string requestUrl = url;
            this.pageIndex = this.pageIndex + 1;
            if (this.pagingLoaded)
            {
                if (this.paging != null && this.pageIndex > this.paging.pages)
                {
                    this.hasMorePages = false;
                    yield break;
                }

                requestUrl = this.AppendPageParameter(url);
            }

            RestClient client = new RestClient(requestUrl);
            RestRequest request = new RestRequest(Method.GET);
            request.AddHeader(StringResources.GetString(-373315805), StringResources.GetString(-373315372));
            request.AddHeader(StringResources.GetString(-373315559), StringResources.GetString(-373315532));
            request.AddHeader(StringResources.GetString(-373315377), authHeader);

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            content = response.Content;
            JObject json = JObject.Parse(content);
            // A response without the property yields nothing and skips ApplyPaging, so
            // hasMorePages keeps its earlier value for the loop test.
            if (json.ContainsKey(StringResources.GetString(-373315108)))
            {
                content = json.GetValue(StringResources.GetString(-373315108)).ToString();
                this.ApplyPaging(json);
                yield return content;
            }
        }
        while (this.hasMorePages);
    }
}
