/*
 * Two-step REST access. GetToken posts client and user credentials to the token URL and returns a
 * token object, then GetData sends a GET to the service URL with that token in a header and
 * returns the raw response body. Both calls send the same two header pairs from the string
 * resource table, and both pass every response through RestHelper for logging and error checking
 * before reading it. The class keeps no state, so callers hold on to the token and pass it to each
 * GetData call.
 */
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using Newtonsoft.Json;
using RestSharp;
using System.Text;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EtzTimesheetz
{
    public class EtzTimeSheetzServiceHelper
    {
        public EtzTimeSheetzServiceHelper()
        {
        }

        public EtzTimesheetzToken GetToken(EtzTimesheetzConfig etzTimesheetzConfig)
        {
            // Created up front so that a failed call still returns a non-null token, with valid
            // false and every other field null.
            EtzTimesheetzToken tk = new EtzTimesheetzToken();

            var restClient = new RestClient(etzTimesheetzConfig.TokenUrl);

            var restRequest = new RestRequest();
            restRequest.Method = Method.POST;

            #region Headers

            restRequest.AddHeader(global::StringResources.GetString(-373315805), global::StringResources.GetString(-373315372));
            restRequest.AddHeader(global::StringResources.GetString(-373315559), global::StringResources.GetString(-373315532));


            #endregion

            #region Parameters

            // For a POST, RestSharp sends these GetOrPost parameters in the form-encoded request
            // body.
            restRequest.AddParameter(global::StringResources.GetString(-373314584), etzTimesheetzConfig.ClientId);
            restRequest.AddParameter(global::StringResources.GetString(-373314664), etzTimesheetzConfig.ClientSecret);
            restRequest.AddParameter(global::StringResources.GetString(-373314636), etzTimesheetzConfig.GrantType);
            restRequest.AddParameter(global::StringResources.GetString(-373314651), etzTimesheetzConfig.Username);
            restRequest.AddParameter(global::StringResources.GetString(-373314732), etzTimesheetzConfig.Password);

            #endregion

            IRestResponse restResponse = restClient.Execute(restRequest);

            RestHelper.LogResponse(restResponse);
            // Logging and the error check run before the body is read, for failed responses too.
            RestHelper.CheckForErrors(restClient, restResponse);

            if (restResponse.IsSuccessful)
            {
                tk = JsonConvert.DeserializeObject<EtzTimesheetzToken>(restResponse.Content);

                // Overwrites any valid value that came in the body. The token counts as valid only
                // when token_type is not null, empty or whitespace, even if the call itself
                // succeeded.
                tk.valid = !string.IsNullOrWhiteSpace(tk.token_type);

            }
            else
            {
                tk.valid = false;
            }


            return tk;
        }

        public string GetData(EtzTimesheetzConfig etzTimesheetzConfig, EtzTimesheetzToken etzTimesheetzToken)
        {
            var restClient = new RestClient(etzTimesheetzConfig.ServiceUrl);

            var restRequest = new RestRequest();
            restRequest.Method = Method.GET;

            #region Headers

            restRequest.AddHeader(global::StringResources.GetString(-373315805), global::StringResources.GetString(-373315372));
            restRequest.AddHeader(global::StringResources.GetString(-373315559), global::StringResources.GetString(-373315532));

            // The header value is token_type, then a separator from the string resource table,
            // then access_token. A null field concatenates as empty, and the token's valid flag is
            // not checked here.
            restRequest.AddHeader(global::StringResources.GetString(-373315377), etzTimesheetzToken.token_type + global::StringResources.GetString(-373313242) + etzTimesheetzToken.access_token);

            #endregion

            IRestResponse restResponse = restClient.Execute(restRequest);

            RestHelper.LogResponse(restResponse);
            RestHelper.CheckForErrors(restClient, restResponse);

            // The body is returned whether or not the request succeeded, so an error body comes
            // back looking like data. The caller must rely on the earlier error check or inspect
            // the text itself.
            return restResponse.Content;
        }

    }
}
