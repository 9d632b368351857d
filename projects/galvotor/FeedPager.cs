/*
 * Downloads a paged feed from a web service and keeps an OAuth 2 token for it. DownloadPages
 * stores the configuration, copies the credentials into AuthSettings, builds the client-credential
 * header and returns the page enumerator. AttachAccessToken runs per request: it either refreshes
 * the stored token or, when there is none or the refresh grant is rejected, sends the user through
 * a browser authorization to get a code, then puts a bearer header on the request. ReadPagingInfo
 * reads each response's pagination block into Paging and sets the flags that decide whether
 * another page is fetched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using galvotor.Library.CallLimiters;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.VismaEAccounting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using JsonConverter = galvotor.Library.Converters.JsonConverter;
using Method = RestSharp.Method;

internal sealed partial class FeedPager
{
    /// <summary>
    /// Set only by ReadPagingInfo: true while the last parsed page number is below the total page
    /// count.
    /// </summary>
    private bool hasMorePages;
    /// <summary>
    /// Page number that BuildPagedUrl writes into the next request URL.
    /// </summary>
    public int currentPage;
    /// <summary>
    /// Starts true in DownloadPages and becomes false only when a pagination block is present but
    /// cannot be parsed.
    /// </summary>
    private bool hasPagingInfo;
    public PagingInfo Paging;
    private VismaEAccountingConfig config;
    private AuthSettings authSettings;
    private IDefinitionSource downloadContext;
    private string basicAuthHeader;

    /// <summary>
    /// Every field used by the token and URL helpers is set here, so this must run before
    /// AttachAccessToken, BuildAuthorizationUrl or BuildPagedUrl. AccessToken starts as null for
    /// each download.
    /// </summary>
    public IEnumerable<string> DownloadPages(VismaEAccountingConfig config, string key, VismaEAccountingDownloadType pageMode, Action progressCallback, IDefinitionSource context)
    {
        this.config = config;
        authSettings = new AuthSettings
        {
            AuthUrl = config.AuthUrl,
            Scope = config.Scope,
            ClientId = config.ClientId,
            ClientSecret = config.ClientSecret,
            RedirectUrl = config.RedirectUrl,
            TokenUrl = config.TokenUrl,
            Resource = config.Resource,
            OffSiteKeyId = config.OffSiteKeyId,
            PageSize = config.PageSize,
            AccessToken = null
        };
        downloadContext = context;
        // The client id and secret are put into a format string, encoded as ASCII and then as
        // Base64. Both token requests send this value as their Authorization header.
        basicAuthHeader = Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format(StringResources.GetString(-373315504), authSettings.ClientId, authSettings.ClientSecret)));
        hasPagingInfo = true;
        // The filter is read through this.config because the parameter of the same name hides the
        // field.
        return CreatePageEnumerator(config.ResourceUrl, this.config.Filter, key, pageMode, progressCallback);
    }

    public void AttachAccessToken(RestRequest request)
    {
        // Get new token if the current one has expired, and we can make a new one.
        var accessToken = DataProviderContext.Instance.OAuthCurrentToken(authSettings.OffSiteKeyId + "/access-token");
        string jsonData;

        // No stored value means no refresh is possible, so a full interactive authorization is the
        // only way forward.
        if (string.IsNullOrEmpty(accessToken))
        {
            // Have to get the token.
            if (DataProviderContext.Instance.HasNoUI())
            {
                throw new Exception("No current OAuth token. Cannot authenticate with the OAuth server. Cannot start UI. No UI option specified.");
            }
            // AuthorizeUser opens the browser and returns the code the user enters.
            // RequestAccessToken exchanges that code for the token JSON.
            jsonData = RequestAccessToken(AuthorizeUser());

            authSettings.ResetTokensExpired();
        }
        else
        {
            var client = new RestClient(authSettings.TokenUrl);
            var tokenRequest = new RestRequest
            {
                Method = Method.POST
            };

            var postData = new List<string>
            {
                "grant_type=refresh_token",
                $"refresh_token={accessToken}",
                $"redirect_uri={new Uri(authSettings.RedirectUrl).ToString()}"
            };

            tokenRequest.AddHeader("Accept", "application/json");
            tokenRequest.AddHeader("Authorization", string.Format(StringResources.GetString(-373315333), basicAuthHeader));
            tokenRequest.AddHeader("Cache-Control", "no-cache");
            // The grant fields are joined into one form-encoded body, for example
            // "grant_type=refresh_token&refresh_token=...&redirect_uri=...". The redirect URI goes
            // through Uri.ToString without any escaping.
            tokenRequest.AddParameter("application/x-www-form-urlencoded", string.Join("&", postData), ParameterType.RequestBody);

            var tokenResponse = client.Execute(tokenRequest);
            if (tokenResponse.StatusCode == HttpStatusCode.OK)
            {
                jsonData = tokenResponse.Content;
            }
            else
            {
                // An answer other than 200 is read as a JSON object so its "error" field can be
                // checked.
                var errorToken = (JObject)JsonConvert.DeserializeObject(tokenResponse.Content);
                var error = errorToken["error"].Value<string>();
                // Only a 400 answer with invalid_grant, meaning the refresh token is no longer
                // accepted, falls back to interactive authorization. Any other failure throws.
                if (tokenResponse.StatusCode == HttpStatusCode.BadRequest && error == "invalid_grant")
                {
                    jsonData = RequestAccessToken(AuthorizeUser());
                    authSettings.ResetTokensExpired();
                }
                else
                {
                    // Something went wrong.
                    throw new Exception($"Refresh token failed. Got status={tokenResponse.StatusCode}, Content={tokenResponse.Content}");
                }
            }
        }

        // We have a token, either by refreshing the current, or by retrieving a new one. 
        try
        {
            // Both branches leave token JSON in jsonData. The access token is used on this
            // request, and the refresh token is stored for the next call.
            var eccount = JsonConverter.DeserializeObject<VismaEAccountingOAuth2Token>(jsonData);

            authSettings.AccessToken = eccount.access_token;
            DataProviderContext.Instance.OAuthTokenUpdated(authSettings.OffSiteKeyId + "/access-token", eccount.refresh_token);
        }
        catch (Exception e)
        {
            throw new Exception("Unable to deserialize OAuth2 token. Original data: " + e.Message);
        }

        // Must refresh the headers on the request.
        request.Parameters.RemoveAll(p => p.Name == "Content-Type");
        request.AddHeader("Accept", "application/json");
        // The Authorization value is a fixed resource prefix followed by the current access token.
        request.AddHeader("Authorization", StringResources.GetString(-373315182) + authSettings.AccessToken);
    }

    /// <summary>
    /// Exchanges an authorization code (content) for token JSON using the same Basic-style header
    /// as the refresh path. Any status other than 200 throws with the status and body.
    /// </summary>
    public string RequestAccessToken(string content)
    {
        var client = new RestClient(authSettings.TokenUrl);
        var tokenRequest = new RestRequest
        {
            Method = Method.POST
        };

        var postData = new List<string>
        {
            $"grant_type=authorization_code",
            $"code={content}",
            $"redirect_uri={new Uri(authSettings.RedirectUrl)}"
        };

        tokenRequest.AddHeader("Accept", "application/json");
        tokenRequest.AddHeader("Authorization", string.Format(StringResources.GetString(-373315333), basicAuthHeader));
        tokenRequest.AddHeader("Cache-Control", "no-cache");
        tokenRequest.AddParameter("application/x-www-form-urlencoded", string.Join("&", postData), ParameterType.RequestBody);

        var tokenResponse = client.Execute(tokenRequest);

        if (tokenResponse.StatusCode == HttpStatusCode.OK)
        {
            return tokenResponse.Content;
        }
        else
        {
            throw new Exception($"Error retrieving access token. Result was: {tokenResponse.StatusCode} / {tokenResponse.Content}");
        }
    }

    private string AuthorizeUser()
    {
        // A new GUID, formatted with a resource format, becomes the OAuth state value for this
        // authorization.
        var dialogId = Guid.NewGuid().ToString(StringResources.GetString(-373313896));

        // This check repeats the one in AttachAccessToken, so the method also fails on its own
        // when no UI is allowed.
        if (DataProviderContext.Instance.HasNoUI())
        {
            throw new Exception("No current OAuth token. Cannot authenticate with the OAuth server. Cannot start UI. No UI option specified.");
        }

        // Process.Start is handed the authorization URL so the system opens it in a browser.
        Process.Start(BuildAuthorizationUrl(dialogId));

        // Blocks until the user pastes the code from the redirect. The returned text is used as
        // the code grant as-is.
        return DataProviderContext.Instance.OAuthShowAuthorizationDialog("Waiting for authorization, enter code from response/url", "Waiting...", string.Empty);
    }

    public string BuildAuthorizationUrl(string customState)
    {
        // Only redirect_uri is URL-encoded here. JoinQueryString adds the other values verbatim.
        var parameters = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("client_id",  authSettings.ClientId),
            new KeyValuePair<string, string>("redirect_uri",  HttpUtility.UrlEncode(authSettings.RedirectUrl)),
            new KeyValuePair<string, string>("scope",  authSettings.Scope),
            new KeyValuePair<string, string>("state",  customState),
            new KeyValuePair<string, string>("response_type",  "code"),
            new KeyValuePair<string, string>("access_type",  "offline"),
            new KeyValuePair<string, string>("approval_prompt",  "force")
        };

        return config.AuthUrl + "?" + JoinQueryString(parameters);
    }

    private static string JoinQueryString(List<KeyValuePair<string, string>> parts)
    {
        // Each pair becomes "key=value" and the pairs are joined with "&", for example
        // "client_id=a&response_type=code".
        var arguments = parts.Select(p => $"{p.Key}={p.Value}");
        return string.Join("&", arguments);
    }

    private static RateGate CreateRateGate()
    {
        // Built with a count of 595 per one-minute window.
        return new RateGate(595, TimeSpan.FromMinutes(1));
    }

    /// <summary>
    /// Append the page info to URL
    /// Returns a new URL (doesn't modify input)
    /// </summary>
    private string BuildPagedUrl(string url)
    {
        // Picks the separator from the input: "items" gets "?", while "items?x=1" gets "&". The
        // page parameters then follow.
        var separator = url.Contains("?") ? "&" : "?";
        return url + separator + String.Format(StringResources.GetString(-373317852), currentPage, authSettings.PageSize);
    }

    private void ReadPagingInfo(JObject dataResult)
    {
        // With no pagination block, Paging and both flags keep their previous values.
        if (dataResult.ContainsKey(StringResources.GetString(-373325626)))
        {
            try
            {
                // Cleared first so that a parse failure below cannot leave an earlier true value
                // behind.
                hasMorePages = false;
                JToken pagination = dataResult[StringResources.GetString(-373325626)];

                Paging = new PagingInfo();
                // A missing field gives null to int.Parse, which throws. The catch below then
                // treats the whole block as unusable.
                Paging.PerPage = int.Parse(pagination?.SelectToken(StringResources.GetString(-373325619))?.ToString());
                Paging.PageNumber = int.Parse(pagination?.SelectToken(StringResources.GetString(-373325598))?.ToString());
                Paging.TotalPages = int.Parse(pagination?.SelectToken(StringResources.GetString(-373325680))?.ToString());
                Paging.TotalItems = int.Parse(pagination?.SelectToken(StringResources.GetString(-373325693))?.ToString());

                // For example, page 2 of 5 sets hasMorePages, while page 5 of 5 leaves it false
                // and paging stops.
                if (Paging.PageNumber < Paging.TotalPages)
                    hasMorePages = true;

                hasPagingInfo = true;
            }
            catch (Exception)
            {
                // On any parse error all paging state is dropped, so no further page is requested
                // from this data.
                Paging = null;
                hasMorePages = false;
                hasPagingInfo = false;
            }
        }
    }

    private sealed partial class AuthSettings
    {
        private string authUrl;
        private string scope;
        private string clientId;
        private string clientSecret;
        private string redirectUrl;
        private string tokenUrl;
        private string resource;
        private string offSiteKeyId;
        private int pageSize;
        private string accessToken;

        public string AuthUrl { get => authUrl; set => authUrl = value; }
        public string Scope { get => scope; set => scope = value; }
        public string ClientId { get => clientId; set => clientId = value; }
        public string ClientSecret { get => clientSecret; set => clientSecret = value; }
        public string RedirectUrl { get => redirectUrl; set => redirectUrl = value; }
        public string TokenUrl { get => tokenUrl; set => tokenUrl = value; }
        public string Resource { get => resource; set => resource = value; }
        public string OffSiteKeyId { get => offSiteKeyId; set => offSiteKeyId = value; }
        public int PageSize { get => pageSize; set => pageSize = value; }
        /// <summary>
        /// Null until AttachAccessToken stores a token parsed from a token answer.
        /// </summary>
        public string AccessToken { get => accessToken; set => accessToken = value; }

        public string GetAccessToken()
        {
            return accessToken;
        }

        /// <summary>
        /// Drops the access token held so far; the one from the new token answer replaces it.
        /// </summary>
        public void ResetTokensExpired()
        {
            accessToken = null;
        }
    }

    public sealed partial class PagingInfo
    {
        private int? pageNumber;
        private int? perPage;
        private int? totalPages;
        private int? totalItems;
        private string pageCursor;

        public int? PageNumber { get => pageNumber; set => pageNumber = value; }
        public int? PerPage { get => perPage; set => perPage = value; }
        public int? TotalPages { get => totalPages; set => totalPages = value; }
        public int? TotalItems { get => totalItems; set => totalItems = value; }

        /// <summary>
        /// An unknown page count counts as 0, so paging stops.
        /// </summary>
        public int GetPageCount()
        {
            return totalPages.GetValueOrDefault();
        }

        public string PagingTitle()
        {
            // Null values format as empty text, for example "Page  of  ( items): ".
            return string.Format("Page {0} of {1} ({2} items): ", pageNumber, totalPages, totalItems);
        }
    }
}
