/*
 * Talks to the Octopus REST service. Enumerate clears the stored access token, keeps the
 * definition source and hands the config and download definition to EnumerateResources.
 * RequestAccessToken posts the configured user and password, with a software house header, to
 * obtain an access token. RequestDossierToken then uses that token to request a token for one
 * dossier. Both requests are logged and checked through RestHelper before the JSON body is read.
 * ApplyPaging and OctopusPaging hold a fixed single-page state.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Octopus;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;

internal sealed partial class OctopusDossierLoader
{
    private bool hasMorePages;
    public int currentPage;
    private bool pagingLoaded;
    public OctopusPaging paging;
    private IDefinitionSource context;
    private string accessToken = string.Empty;
    private string dossierToken = string.Empty;

    /// <summary>
    /// Clears any access token left from an earlier run, so each enumeration starts without one.
    /// </summary>
    public IEnumerable<string> Enumerate(OctopusConfig config, OctopusDownloadDefinition downloadDefinition, Action action, IDefinitionSource source)
    {
        accessToken = string.Empty;
        context = source;
        return EnumerateResources(config, downloadDefinition, action);
    }

    public string RequestAccessToken(OctopusConfig config)
    {
        string token = null;
        // The token endpoint path comes from a resource string appended directly to the service
        // URL, without the AppendRestPath joining used for the dossier request.
        string url = config.WebserviceUrl + StringResources.GetString(-373319557);

        var credentials = new Credentials();
        credentials.user = config.User;
        credentials.password = config.Password;

        // A new RestClient is created per request, bound to the full token URL.
        RestClient client = new RestClient(url);
        RestRequest request = new RestRequest();
        request.Method = Method.POST;
        request.AddHeader("Content-Type", StringResources.GetString(-373315372));
        request.AddHeader(StringResources.GetString(-373315559), StringResources.GetString(-373315372));
        request.AddHeader(StringResources.GetString(-373319659), config.SoftwareHouseUuid);
        // The user and password travel in the JSON body, not in a header.
        request.AddJsonBody(credentials);

        IRestResponse response = client.Execute(request);

        RestHelper.LogResponse(response);
        RestHelper.CheckForErrors(client, response);

        // When the response is not successful and the error check does not throw, null is returned
        // instead of a token.
        if (response.IsSuccessful)
        {
            token = JsonConvert.DeserializeObject<AccessToken>(response.Content).token;
        }

        return token;
    }

    public string RequestDossierToken(OctopusConfig config, string accessToken, string dossierId)
    {
        string token = null;

        // The dossier id is inserted between two resource path segments, and the combined path is
        // joined to the service URL by AppendRestPath.
        RestClient client = new RestClient(RestHelper.AppendRestPath(config.WebserviceUrl, StringResources.GetString(-373319667) + dossierId + StringResources.GetString(-373319645)));
        RestRequest request = new RestRequest();
        request.Method = Method.POST;
        request.AddHeader("Content-Type", StringResources.GetString(-373315372));
        request.AddHeader(StringResources.GetString(-373315559), StringResources.GetString(-373315372));
        // Pass the value returned by RequestAccessToken; this method does not request one itself.
        request.AddHeader(StringResources.GetString(-373319561), accessToken);

        IRestResponse response = client.Execute(request);

        RestHelper.LogResponse(response);
        RestHelper.CheckForErrors(client, response);

        if (response.IsSuccessful)
        {
            // Returns the Dossiertoken field of the response JSON, or null on an unsuccessful
            // response.
            token = JsonConvert.DeserializeObject<DossierToken>(response.Content).Dossiertoken;
        }

        return token;
    }

    private static void ThrowIfFailed(RestClient client, IRestResponse response)
    {
        if (response == null || !response.IsSuccessful)
        {
            string errMessage = String.Format("The Rest API call to '{0}' retured an error.", client.BaseUrl);

            if (response == null)
            {
                errMessage += Environment.NewLine + "No connection build.";
            }
            else
            {
                var errorObject = JsonConvert.DeserializeObject<ErrorObject>(response.Content);

                if (errorObject == null)
                {
                    errMessage += Environment.NewLine + "No error JSON returned.";
                }
                else
                {
                    errMessage += Environment.NewLine + String.Format("StatusCode= {0}, StatusDescription= {1}", response.StatusCode, response.StatusDescription);
                    if (errorObject.ErrorMessage != null)
                    {
                        errMessage += Environment.NewLine + "errorObject.ErrorMessage: " + errorObject.ErrorMessage + ".";
                    }
                    if (errorObject.technicalInfo != null)
                    {
                        errMessage += Environment.NewLine + "errorObject.ErrorMessage: " + errorObject.technicalInfo + ".";
                    }

                    errMessage += Environment.NewLine + "Full return message: " + response.Content + ".";
                }
            }
            throw new Exception(errMessage);
        }
    }

    private void ApplyPaging(JObject jObject)
    {
        // The argument is ignored; each call sets one page of one item and stops paging.
        hasMorePages = false;
        paging = new OctopusPaging();
        paging.Page = 1;
        paging.Pages = 1;
        paging.Limit = 1;
        paging.Total = 1;
    }

    public sealed class OctopusPaging
    {
        public int? Pages { get; set; }
        public int? Page { get; set; }
        public int? Limit { get; set; }
        public int? Total { get; set; }
        public string DossierKey { get; set; }

        /// <summary>
        /// An unknown page count counts as 0, so paging stops.
        /// </summary>
        public int GetPageCount()
        {
            return Pages.GetValueOrDefault();
        }
    }
}
