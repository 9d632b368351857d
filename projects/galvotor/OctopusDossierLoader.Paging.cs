/*
 * Fetches a resource from a REST endpoint after getting an access token. The access token is
 * requested only when the field holding it is blank, then kept for later passes. When the
 * definition names a dossier, a dossier token is also requested and the path gets a dossier
 * segment followed by ResourceName. Otherwise a fixed path is used. The service URL has its
 * trailing slashes trimmed before the path is added. The request carries the matching token header
 * and any request body, and the response body is yielded unchanged.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Octopus;

internal sealed partial class OctopusDossierLoader
{
    private IEnumerable<string> EnumerateResources(OctopusConfig config, OctopusDownloadDefinition definition, Action callback)
    {
        do
        {
            string content = null;
            string url = config.WebserviceUrl;
            this.currentPage = this.currentPage + 1;
            if (this.pagingLoaded)
            {
                if (this.paging != null && this.currentPage > this.paging.GetPageCount())
                {
                    this.hasMorePages = false;
                    yield break;
                }

                throw new NotImplementedException(StringResources.GetString(-373314786));
            }

            // IsNullOrWhiteSpace means an empty or blank token is also replaced by a new request.
            if (string.IsNullOrWhiteSpace(this.accessToken))
            {
                this.accessToken = this.RequestAccessToken(config);
            }

            bool forDossier = false;
            // A null DossierId sends the access token under one header name. Any other value
            // fetches a dossier token on this pass and sends it under a different header name.
            if (definition.DossierId == null)
            {
                forDossier = false;
                url = url.TrimEnd('/') + StringResources.GetString(-373319512);
            }
            else
            {
                forDossier = true;
                this.dossierToken = this.RequestDossierToken(config, this.accessToken, definition.DossierId);
                url = url.TrimEnd('/') + StringResources.GetString(-373313136) + definition.ResourceName;
            }

            RestClient client = new RestClient(url);
            RestRequest request = new RestRequest();
            if (definition.RequestType == OctopusRequestType.Post)
            {
                request.Method = Method.POST;
            }
            else
            {
                request.Method = Method.GET;
            }

            request.AddHeader(StringResources.GetString(-373315805), StringResources.GetString(-373315372));
            if (forDossier)
            {
                request.AddHeader(StringResources.GetString(-373319592), this.dossierToken);
            }
            else
            {
                request.AddHeader(StringResources.GetString(-373319561), this.accessToken);
            }

            if (!string.IsNullOrEmpty(definition.RequestBody))
            {
                request.AddParameter(StringResources.GetString(-373315372), definition.RequestBody, ParameterType.RequestBody);
            }

            IRestResponse response = RestHelper.Execute(client, request, callback, this.context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);

            content = response.Content;
            // ApplyPaging runs before pagingLoaded is set, and both happen before the yield, so
            // they hold even if the caller stops after this page.
            this.ApplyPaging(null);
            this.pagingLoaded = true;
            yield return content;
        }
        while (this.hasMorePages);
    }
}
