/*
 * Fetches response bodies page by page in an iterator. Every request carries a NetworkCredential
 * and a Basic-style authorization header, both built from the settings' user name and password.
 * The fields pageNumber, isCompleted, paging and usePaging keep their values across passes. The
 * first pass requests url as given. Later passes stop once pageNumber exceeds paging's page count;
 * otherwise they request AppendPageParameter(url). Each completed request yields its body
 * unchanged, and the loop continues while usePaging holds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp;

internal sealed partial class BasicAuthLoader
{
    private IEnumerable<string> CreatePageEnumerable(string url, string requestBody, Unit4ErpDownloadType downloadType, Action callback)
    {
        do
        {
            string content = null;
            string requestUrl = url;
            this.pageNumber = this.pageNumber + 1;
            if (this.isCompleted)
            {
                if (this.paging != null && this.pageNumber > this.paging.GetPageCount())
                {
                    this.usePaging = false;
                    yield break;
                }

                requestUrl = this.AppendPageParameter(url);
            }

            RestClient client = new RestClient(requestUrl);
            RestRequest request = new RestRequest();
            NetworkCredential credential = new NetworkCredential(this.settings.GetUserName(), this.settings.GetPassword());
            request.Credentials = credential;
            request.AddHeader(StringResources.GetString(-373315805), StringResources.GetString(-373315372));
            request.AddHeader(StringResources.GetString(-373315559), StringResources.GetString(-373315372));
            // User name and password are joined by a resource string, turned into bytes with
            // Encoding.ASCII and Base64-encoded. Another resource string is then put in front of
            // the result to form the header value.
            string encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(this.settings.GetUserName() + StringResources.GetString(-373318482) + this.settings.GetPassword()));
            request.AddHeader(StringResources.GetString(-373315377), StringResources.GetString(-373318570) + encoded);

            if (downloadType == Unit4ErpDownloadType.Post)
            {
                request.Method = Method.POST;
                request.RequestFormat = DataFormat.Json;
                request.AddParameter(StringResources.GetString(-373314303), requestBody, ParameterType.RequestBody);
            }
            else
            {
                request.Method = Method.GET;
            }

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            content = response.Content;
            this.ApplyPagingDefaults(null);
            // isCompleted is set after the first response is read, so the page-count check and
            // AppendPageParameter apply from the second pass on.
            this.isCompleted = true;
            yield return content;
        }
        while (this.usePaging);
    }
}
