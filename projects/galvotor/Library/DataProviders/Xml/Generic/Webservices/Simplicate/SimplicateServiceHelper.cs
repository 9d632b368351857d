using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Simplicate
{
    /// <summary>
    /// One GET on the resource address, authenticated with the key pair in the
    /// Authentication-Key and Authentication-Secret headers.
    /// </summary>
    public class SimplicateServiceHelper
    {
        /// <summary>
        /// Returns the raw response body; a failed call throws from RestHelper.CheckForErrors.
        /// </summary>
        public string GetData(SimplicateConfig simplicateConfig)
        {
            var restClient = new RestClient(simplicateConfig.ServiceUrl);
            var restRequest = new RestRequest(Method.GET);

            restRequest.AddHeader("Accept", "application/json");
            restRequest.AddHeader("Authentication-Key", simplicateConfig.ApiKey ?? string.Empty);
            restRequest.AddHeader("Authentication-Secret", simplicateConfig.ApiSecret ?? string.Empty);

            IRestResponse restResponse = restClient.Execute(restRequest);

            RestHelper.LogResponse(restResponse);
            RestHelper.CheckForErrors(restClient, restResponse);

            return restResponse.Content;
        }
    }
}
