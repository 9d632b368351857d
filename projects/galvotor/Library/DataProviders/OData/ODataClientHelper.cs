/*
 * Turns one connection string into ready ODataClient objects. The constructor parses the string
 * once, and GetClient builds a new client on each call, with the credentials, timeout and
 * BeforeRequest hook. The hook runs on every request: it appends UrlExtension to the query and,
 * for OAuth, adds a Bearer header from GetToken. GetToken first reuses _token, then tries a token
 * the DataProviderContext gives for OffsiteKeyId, and only then posts to the token endpoint,
 * passing the new token back to the context.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using galvotor.Library.DataProviders.OData.Objects;
using Newtonsoft.Json.Linq;
using Simple.OData.Client;

namespace galvotor.Library.DataProviders.OData
{
    /// <summary>
    /// Builds OData clients for one connection string: the service address, the credentials of
    /// the authentication method (an OAuth access token is asked for once and kept through the
    /// DataProviderContext) and the extra query parameters of UrlExtension on every request.
    /// </summary>
    public class ODataClientHelper
    {
        private readonly ODataConnectionObject _connectionObject;
        /// <summary>
        /// A null or empty value makes GetToken look the token up again.
        /// </summary>
        private string _token;

        public ODataClientHelper(string connectionString)
        {
            var builder = new ODataConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            _connectionObject = builder.GetConnectionObject();
        }

        public ODataConnectionObject ConnectionObject => _connectionObject;

        /// <summary>Forgets the OAuth access token, so the next request asks for a new one.</summary>
        public void ResetToken()
        {
            _token = null;
            // The context is told as well. Without that, GetToken could get the same token back
            // through OAuthCurrentToken.
            DataProviderContext.Instance.OAuthResetToken?.Invoke(ConnectionObject.OffsiteKeyId);
        }

        public ODataClient GetClient()
        {
            // Server must hold an absolute address; new Uri throws on a relative or null value.
            var settings = new ODataClientSettings(new Uri(ConnectionObject.Server), GetCredentials());
            settings.RequestTimeout = TimeSpan.FromSeconds(ConnectionObject.RequestTimeOutSecs);
            settings.BeforeRequest = BeforeRequest;
            return new ODataClient(settings);
        }

        /// <summary>The metadata document ($metadata) of the service.</summary>
        public string GetMetadataFromOdataDataSource()
        {
            // The call blocks on the async request, so a failure arrives wrapped in an
            // AggregateException.
            return GetClient().GetMetadataAsStringAsync().Result;
        }

        /// <summary>The schema (tables and columns) that the metadata describes, read as the connection's OData version.</summary>
        public IDataProviderSchema GetODataDataProviderSchema(string metadata, IDataProviderDatabase database)
        {
            IDataProviderSchema schema;
            // Every version other than V3 is read with the V4 schema reader.
            if (ConnectionObject.Version == ODataVersion.V3)
                schema = new V3.ODataDataProviderSchema(metadata);
            else
                schema = new V4.ODataDataProviderSchema(metadata);
            schema.Database = database;
            return schema;
        }

        private ICredentials GetCredentials()
        {
            switch (ConnectionObject.AuthenticationMethod)
            {
                case AuthenticationMethod.DefaultCredentials:
                    return CredentialCache.DefaultCredentials;
                case AuthenticationMethod.NetworkCredentials:
                    return new NetworkCredential(ConnectionObject.Username, ConnectionObject.Password, ConnectionObject.Domain);
                case AuthenticationMethod.OAuth:
                    // OAuth sends no credentials. It authenticates through the Bearer header that
                    // BeforeRequest adds.
                    return null;
                default:
                    // Any other AuthenticationMethod value falls back to the default network
                    // credentials.
                    return CredentialCache.DefaultNetworkCredentials;
            }
        }

        private void BeforeRequest(HttpRequestMessage request)
        {
            if (!string.IsNullOrWhiteSpace(ConnectionObject.UrlExtension))
            {
                var uri = new UriBuilder(request.RequestUri);
                // uri.Query includes its leading '?', so it is trimmed before the join. With
                // UrlExtension "?a=1" and the request query "?$top=10", the new query is
                // "$top=10&a=1".
                var extension = ConnectionObject.UrlExtension.TrimStart('?', '&');
                uri.Query = string.IsNullOrEmpty(uri.Query) ? extension : uri.Query.TrimStart('?') + "&" + extension;
                request.RequestUri = uri.Uri;
            }

            if (ConnectionObject.AuthenticationMethod == AuthenticationMethod.OAuth)
            {
                // GetToken runs for each request, but after the first token it returns the cached
                // _token.
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", GetToken());
            }
        }

        private string GetToken()
        {
            var context = DataProviderContext.Instance;
            // The context handler may be missing; then _token stays empty and a new token is
            // requested.
            if (string.IsNullOrEmpty(_token))
                _token = context.OAuthCurrentToken?.Invoke(ConnectionObject.OffsiteKeyId);
            if (!string.IsNullOrEmpty(_token))
                return _token;

            var form = new Dictionary<string, string>
            {
                ["client_id"] = ConnectionObject.OAuthClientId,
                ["client_secret"] = ConnectionObject.OAuthClientSecret,
            };
            // The client credentials grant needs no user. Any other grant type goes through the
            // authorization code flow.
            if (ConnectionObject.OAuthGrantType == OAuthGrantType.GrantTypeClientCredentials)
            {
                form["grant_type"] = "client_credentials";
            }
            else
            {
                // The authorization code comes from the user, who signs in on the authorization page.
                if (context.HasNoUI != null && context.HasNoUI())
                    throw new Exception("The OAuth authorization code can only be asked for with a user interface.");
                // If the configured URL already has a '?', the parameters are joined with '&'
                // instead. Each value is escaped, and scope is added only when it is set.
                var authorizationUrl = ConnectionObject.OAuthAuthorizationURL
                    + (ConnectionObject.OAuthAuthorizationURL.Contains("?") ? "&" : "?")
                    + "response_type=code&client_id=" + Uri.EscapeDataString(ConnectionObject.OAuthClientId ?? "")
                    + "&redirect_uri=" + Uri.EscapeDataString(ConnectionObject.OAuthRedirectUrl ?? "")
                    + (string.IsNullOrEmpty(ConnectionObject.OAuthScope) ? "" : "&scope=" + Uri.EscapeDataString(ConnectionObject.OAuthScope));
                form["grant_type"] = "authorization_code";
                // The dialog returns the code that the redirect carries after the user signs in.
                form["code"] = context.OAuthShowAuthorizationDialog(authorizationUrl, ConnectionObject.OAuthRedirectUrl, "OData");
                // The token request repeats the redirect_uri sent on the authorization page, as
                // the OAuth code flow requires.
                form["redirect_uri"] = ConnectionObject.OAuthRedirectUrl;
            }
            if (!string.IsNullOrEmpty(ConnectionObject.OAuthResourceUrl))
                form["resource"] = ConnectionObject.OAuthResourceUrl;
            if (!string.IsNullOrEmpty(ConnectionObject.OAuthScope))
                form["scope"] = ConnectionObject.OAuthScope;

            // The POST blocks with .Result, like the other calls here.
            using (var client = new HttpClient())
            using (var response = client.PostAsync(ConnectionObject.OAuthAccessTokenURL, new FormUrlEncodedContent(form)).Result)
            {
                var body = response.Content.ReadAsStringAsync().Result;
                // A failed status throws an exception that carries the status code and the
                // response body.
                if (!response.IsSuccessStatusCode)
                    throw new Exception("The OAuth access token request failed with " + (int)response.StatusCode + ": " + body);
                // If the answer has no access_token, the cast gives null, and the next request
                // asks for a token again.
                _token = (string)JObject.Parse(body)["access_token"];
            }
            // The new token goes to the context with the OffsiteKeyId, the same key that
            // OAuthCurrentToken is asked with.
            context.OAuthTokenUpdated?.Invoke(ConnectionObject.OffsiteKeyId, _token);
            return _token;
        }
    }
}
