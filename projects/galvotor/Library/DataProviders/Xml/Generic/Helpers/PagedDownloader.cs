using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AbasErp;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.AbasErp;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Helpers
{
    /// <summary>
    /// Abas ERP REST access with basic authentication. With paging, each page asks for pageSize
    /// objects from offset PageSize * pageSize; a page with fewer objects is the last. Each call of
    /// EnumerateDownloads continues where the previous one stopped, so a Download call reads the
    /// next page.
    /// </summary>
    internal class PagedDownloader
    {
        /// <summary>
        /// Number of pages read so far; the next page starts at PageSize * page size.
        /// </summary>
        public int PageSize;
        public AbasErpList Counters;
        private bool completed;
        private IDefinitionSource context;

        public IEnumerable<string> EnumerateDownloads(AbasErpConfig config, AbasErpDownloadType downloadType, Action progress, bool usePaging, int pageSize, IDefinitionSource source)
        {
            context = source;
            return CreatePageEnumerable(config, downloadType, progress, usePaging, pageSize);
        }

        private IEnumerable<string> CreatePageEnumerable(AbasErpConfig config, AbasErpDownloadType downloadType, Action progress, bool usePaging, int pageSize)
        {
            if (completed)
            {
                yield break;
            }

            string url = config.ResourceUrl;
            if (downloadType == AbasErpDownloadType.Get && !string.IsNullOrWhiteSpace(config.Filter))
            {
                url = url + (url.Contains("?") ? "&" : "?") + config.Filter.TrimStart('?', '&');
            }
            if (usePaging)
            {
                url = url + (url.Contains("?") ? "&" : "?") + string.Format("offset={0}&limit={1}", PageSize * pageSize, pageSize);
            }

            RestClient client = new RestClient(url);
            RestRequest request = new RestRequest(downloadType == AbasErpDownloadType.Post ? Method.POST : Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddHeader("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(config.UserName + ":" + config.Password)));
            if (downloadType == AbasErpDownloadType.Post && !string.IsNullOrWhiteSpace(config.Filter))
            {
                request.AddParameter("application/json", config.Filter, ParameterType.RequestBody);
            }

            IRestResponse response = RestHelper.Execute(client, request, progress, context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            int count = 0;
            try
            {
                count = JObject.Parse(response.Content).SelectToken("content.data.erpDataObjects")?.Count() ?? 0;
            }
            catch (Exception)
            {
                // A body that is not the object list ends the paging after this page.
                count = 0;
            }

            PageSize = PageSize + 1;
            Counters = new AbasErpList { page = PageSize, limit = pageSize, total = (PageSize - 1) * pageSize + count };
            completed = !usePaging || count < pageSize;
            yield return response.Content;
        }
    }
}
