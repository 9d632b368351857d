/*
 * Posts a body built from the download definition and the configuration to a web-service URL and
 * yields the response text. Before yielding, the text is rewritten with a regular expression and
 * checked by ThrowIfXmlError. The token is appended to the URL only when one is configured. After
 * each response, ResetPaging runs and isPaging is set, so later passes compare PageIndex with
 * Paging's page count. The loop repeats while hasMorePages is true.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.GastonSoftware;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.GastonSoftware;

internal sealed partial class GastonSoftwarePager
{
    private IEnumerable<string> CreatePageEnumerable(GastonSoftwareConfig config, GastonSoftwareDownloadDefinition definition, Action progress)
    {
        do
        {
            string url = config.WebserviceUrl;
            // PageIndex is incremented before the comparison, so with a page count of 1 the second
            // pass stops without sending a request.
            PageIndex = PageIndex + 1;
            if (isPaging)
            {
                if (Paging != null && PageIndex > Paging.GetPageCount())
                {
                    hasMorePages = false;
                    yield break;
                }
                throw new NotImplementedException(StringResources.GetString(-373314786));
            }
            string separator = StringResources.GetString(-373312660);
            if (!string.IsNullOrEmpty(config.Token))
            {
                url = url + separator + StringResources.GetString(-373314768) + config.Token;
            }
            // The body is concatenated from fixed pieces around the definition's request type, the
            // configuration's authentication key and the definition's filters, in that order.
            string body = string.Concat(new string[] { StringResources.GetString(-373314779), definition.RequestType, StringResources.GetString(-373314332), config.AuthenticationKey, StringResources.GetString(-373314420), definition.Filters, StringResources.GetString(-373314390) });
            var client = new RestClient(url);
            var request = new RestRequest(Method.POST);
            request.AddHeader(StringResources.GetString(-373315559), StringResources.GetString(-373314489));
            // The same resource string serves as the header value above and as this body
            // parameter's name.
            request.AddParameter(StringResources.GetString(-373314489), body, ParameterType.RequestBody);
            IRestResponse response = RestHelper.RetryRestCall(client, request, progress, context, null);
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);
            // Matches of errorMatcher are replaced before the XML error check, so the yielded
            // result is the rewritten text.
            string result = errorMatcher.Replace(response.Content, StringResources.GetString(-373314447));
            ThrowIfXmlError(result);
            ResetPaging(null);
            isPaging = true;
            yield return result;
        } while (hasMorePages);
    }
}
