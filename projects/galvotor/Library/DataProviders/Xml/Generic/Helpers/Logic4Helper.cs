using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Logic4;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Logic4;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Helpers
{
    /// <summary>
    /// Logic4 API access: a bearer token from the Logic4 identity server (client credentials made
    /// of the developer keys, the company key and the user id, scoped to the administration), then
    /// one request on the resource. Like the Adfinity and Unit4 loaders it reads a single page:
    /// the first Download call gets the data, the next one ends the reading.
    /// </summary>
    internal class Logic4Helper
    {
        /// <summary>
        /// Token endpoint of the Logic4 identity server.
        /// </summary>
        public const string TokenUrl = "https://idp.logic4server.nl/token";

        public int pageIndex;
        public Logic4Paging paging;
        private bool pagingLoaded;
        private IDefinitionSource context;

        public IEnumerable<string> Enumerate(Logic4Config config, Logic4DownloadType downloadType, Action action, IDefinitionSource source)
        {
            context = source;
            return EnumeratePages(config, downloadType, action);
        }

        private IEnumerable<string> EnumeratePages(Logic4Config config, Logic4DownloadType downloadType, Action callback)
        {
            pageIndex = pageIndex + 1;
            if (pagingLoaded && paging != null && pageIndex > paging.pages.GetValueOrDefault())
            {
                yield break;
            }

            if (string.IsNullOrEmpty(config.UserBearer))
            {
                config.UserBearer = RequestAccessToken(config);
            }

            RestClient client = new RestClient(config.ResourceUrl);
            RestRequest request = new RestRequest(downloadType == Logic4DownloadType.Post ? Method.POST : Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddHeader("Authorization", "Bearer " + config.UserBearer);
            if (downloadType == Logic4DownloadType.Post)
            {
                // The filters of the definition are the JSON body of a Post.
                request.AddParameter("application/json", string.IsNullOrWhiteSpace(config.PostContent) ? "{}" : config.PostContent, ParameterType.RequestBody);
            }

            IRestResponse response = RestHelper.Execute(client, request, callback, context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            // One page, as with the other single-page loaders.
            paging = new Logic4Paging { page = 1, pages = 1, limit = 1, total = 1 };
            pagingLoaded = true;
            yield return response.Content;
        }

        /// <summary>
        /// Client credentials grant; throws when the identity server refuses the keys.
        /// </summary>
        private string RequestAccessToken(Logic4Config config)
        {
            RestClient client = new RestClient(TokenUrl);
            RestRequest request = new RestRequest(Method.POST);
            request.AddParameter("client_id", string.Format("{0} & {1} & {2}", config.PublicKey, config.CompanyKey, config.UserId));
            request.AddParameter("client_secret", config.SecretKey);
            request.AddParameter("scope", "api administration." + config.AdminstrationId);
            request.AddParameter("grant_type", "client_credentials");

            IRestResponse response = client.Execute(request);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            return JObject.Parse(response.Content).Value<string>("access_token");
        }

        public sealed class Logic4Paging
        {
            public int? page { get; set; }
            public int? pages { get; set; }
            public int? limit { get; set; }
            public int? total { get; set; }

            public string PagingTitle()
            {
                return string.Format("Page {0} of {1}: ", page, pages);
            }
        }
    }
}
