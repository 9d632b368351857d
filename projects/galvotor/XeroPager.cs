/*
 * Handles the Xero side of a download. It copies a XeroConfig into private credentials, obtains
 * OAuth access tokens for outgoing requests and turns aged-receivables report JSON into
 * NewAgedReceivablesReport rows. StartDownload must run first, because it sets config and
 * credentials, which AuthorizeRequest, BuildAuthorizationUrl and the token methods read.
 * AuthorizeRequest refreshes with a stored refresh token when one exists and otherwise falls back
 * to an interactive code flow: ObtainAuthorizationCode opens the browser, and
 * ExchangeAuthorizationCode trades the entered code for tokens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Web;
using galvotor.Library.CallLimiters;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Xero;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

internal sealed partial class XeroPager
{
    public string lastSourceFile = string.Empty;
    private bool isSyncing;
    public int pageCounter;
    private bool isDownloading;
    public ThrottleSettings throttle;
    private XeroConfig config;
    /// <summary>
    /// Rebuilt by every StartDownload with AccessToken cleared; AuthorizeRequest reads client, URL
    /// and key settings from it and stores each new access token in it.
    /// </summary>
    private XeroCredentials credentials;
    private IDefinitionSource downloadContext;


    /// <summary>
    /// Must run before AuthorizeRequest or BuildAuthorizationUrl, since it sets config and
    /// credentials; the returned sequence comes from CreateDownloadIterator with the resource URL
    /// and the config's filter.
    /// </summary>
    public IEnumerable<string> StartDownload(XeroConfig xeroConfig, string useLimit, XeroDownloadType downloadType, Action callBackAction,
     string xeroId,
     bool paging,
     IDefinitionSource definitionSource)
    {
        config = xeroConfig;
        credentials = new XeroCredentials();
        credentials.AuthUrl = xeroConfig.AuthUrl;
        credentials.OffSiteKeyId = xeroConfig.OffSiteKeyId;
        credentials.Scope = xeroConfig.Scope;
        credentials.ClientId = xeroConfig.ClientId;
        credentials.ClientSecret = xeroConfig.ClientSecret;
        credentials.RedirectUrl = xeroConfig.RedirectUrl;
        credentials.AccessTokenUrl = xeroConfig.AccessTokenUrl;
        credentials.Resource = xeroConfig.Resource;
        credentials.TenantUrl = xeroConfig.TenantUrl;
        credentials.AccessToken = null;
        downloadContext = definitionSource;
        return CreateDownloadIterator(xeroConfig.ResourceUrl, useLimit, config.Filter, downloadType, callBackAction, xeroId, paging);
    }

    /// <summary>
    /// Produces one NewAgedReceivablesReport per non-summary row, picking the field layout from the
    /// row's cell count; summary rows are skipped and an unknown count throws.
    /// </summary>
    private static System.Collections.Generic.List<NewAgedReceivablesReport> ParseAgedReceivablesReport(string xeroId, JObject result)
    {
        var agedReceivablesReport = new List<NewAgedReceivablesReport>();

        var debtor = result.SelectTokens(StringResources.GetString(-373325547)).Where(x => x.ToString().Contains("Header"));
        var rowsHeader = new AgedReceivablesReportRow();
        // Only the first token whose JSON text contains "Header" is used, via the break; with no
        // match rowsHeader stays a new, empty row.
        foreach (var debtorName in debtor)
        {
            rowsHeader = JsonConvert.DeserializeObject<AgedReceivablesReportRow>(debtorName.ToString());
            break;
        }


        var rows = result.SelectTokens(StringResources.GetString(-373325558)).Where(x => x.ToString().Contains("Row"));

        foreach (var row in rows)
        {
            var rowString = row.ToString();
            // The account id is the element after "accountId" once xeroId is split on '=' and '&':
            // "accountId=42&page=1" becomes [accountId, 42, page, 1], IndexOf returns 0 and
            // accountId is "42".
            var list = xeroId.Split('=', '&').ToList();
            var indexOf = list.IndexOf("accountId");

            string accountId = list[indexOf + 1];

            var agedReceivablesReportRows = JsonConvert.DeserializeObject<AgedReceivablesReportRow>(rowString);
            //If not summary
            if (agedReceivablesReportRows.RowType != "Summary")
            {
                TransactionType transactionType;
                // The transaction type comes from the first two characters of the second cell,
                // checked only when the value is longer than two: "SI-100" is an Invoice, "CN-7" a
                // CreditNote, "INV1" Unknown, and a bare "SI" Unknown.
                if (agedReceivablesReportRows.Cells[1].Value.Length > 2)
                {
                    switch (agedReceivablesReportRows.Cells[1].Value.Substring(0, 2))
                    {
                        case "SI":
                            transactionType = TransactionType.Invoice;
                            break;
                        case "CN":
                            transactionType = TransactionType.CreditNote;
                            break;
                        default:
                            transactionType = TransactionType.Unknown;
                            break;
                    }
                }
                else
                {
                    transactionType = TransactionType.Unknown;
                }


                if (agedReceivablesReportRows.Cells.Count == 13)
                {
                    var newAgedReceivablesReport = new NewAgedReceivablesReport(
                            accountId,
                            transactionType,
                            agedReceivablesReportRows.Cells[0].Attributes[0].Value,
                            RowInfoType.WithForeignCurrency,
                            agedReceivablesReportRows.RowType,
                            agedReceivablesReportRows.Cells[0].Value,
                            agedReceivablesReportRows.Cells[1].Value,
                            agedReceivablesReportRows.Cells[2].Value,
                            agedReceivablesReportRows.Cells[3].Value,
                            agedReceivablesReportRows.Cells[4].Value,
                            agedReceivablesReportRows.Cells[5].Value,
                            agedReceivablesReportRows.Cells[6].Value,
                            agedReceivablesReportRows.Cells[7].Value,
                            agedReceivablesReportRows.Cells[8].Value,
                            agedReceivablesReportRows.Cells[9].Value,
                            agedReceivablesReportRows.Cells[10].Value,
                            agedReceivablesReportRows.Cells[11].Value,
                            agedReceivablesReportRows.Cells[12].Value
                        )
                        ;
                    agedReceivablesReport.Add(newAgedReceivablesReport);
                }
                else if (agedReceivablesReportRows.Cells.Count == 8)
                {
                    // The eight-cell layout fills the currency slots with empty strings: cells 5,
                    // 6 and 7 land where the 13-cell layout puts cells 6, 8 and 10, and the last
                    // two slots stay empty.
                    var newAgedReceivablesReport = new NewAgedReceivablesReport(
                        accountId,
                        transactionType,
                        agedReceivablesReportRows.Cells[0].Attributes[0].Value,
                        RowInfoType.WithoutForeignCurrency,
                        agedReceivablesReportRows.RowType,
                        agedReceivablesReportRows.Cells[0].Value,
                        agedReceivablesReportRows.Cells[1].Value,
                        agedReceivablesReportRows.Cells[2].Value,
                        agedReceivablesReportRows.Cells[3].Value,
                        agedReceivablesReportRows.Cells[4].Value,
                        string.Empty,
                        agedReceivablesReportRows.Cells[5].Value,
                        string.Empty,
                        agedReceivablesReportRows.Cells[6].Value,
                        string.Empty,
                        agedReceivablesReportRows.Cells[7].Value,
                        string.Empty,
                        string.Empty
                    );
                    agedReceivablesReport.Add(newAgedReceivablesReport);
                }
                else if (agedReceivablesReportRows.Cells.Count == 9)
                {
                    // For nine cells a currency code is cut from the last three characters of the
                    // header's fifth cell when that text is longer than three: "Total USD" gives
                    // "USD", while plain "USD" gives an empty code. The code fills the slots left
                    // empty in the eight-cell case, and cell 8 takes the last slot.
                    var currencyCode = string.Empty;
                    if (rowsHeader.Cells[4].Value.ToString().Length > 3)
                        currencyCode = rowsHeader.Cells[4].Value.ToString()
                            .Substring(rowsHeader.Cells[4].Value.ToString().Length - 3);

                    var newAgedReceivablesReport = new NewAgedReceivablesReport(
                        accountId, transactionType,
                        agedReceivablesReportRows.Cells[0].Attributes[0].Value,
                        RowInfoType.WithoutForeignCurrency,
                        agedReceivablesReportRows.RowType,
                        agedReceivablesReportRows.Cells[0].Value,
                        agedReceivablesReportRows.Cells[1].Value,
                        agedReceivablesReportRows.Cells[2].Value,
                        agedReceivablesReportRows.Cells[3].Value,
                        agedReceivablesReportRows.Cells[4].Value,
                        currencyCode,
                        agedReceivablesReportRows.Cells[5].Value,
                        currencyCode,
                        agedReceivablesReportRows.Cells[6].Value,
                        currencyCode,
                        agedReceivablesReportRows.Cells[7].Value,
                        currencyCode,
                        agedReceivablesReportRows.Cells[8].Value
                    );
                    agedReceivablesReport.Add(newAgedReceivablesReport);
                }
                else
                    throw new Exception(
                        $"Dont know how to handle {agedReceivablesReportRows.Cells.Count} cells in {rowString}");
            }
        }

        // Reached only if every non-summary row had 13, 8 or 9 cells; any other count throws with
        // the count and row JSON, so no partial list comes back.
        return agedReceivablesReport;
    }

    /// <summary>
    /// Fetches a new access token on every call, by refresh token when one is stored or by the
    /// interactive code flow otherwise, then sets it as a Bearer header on r.
    /// </summary>
    public void AuthorizeRequest(RestRequest r)
    {
        string tokenResponse;
        // Refresh tokens are stored under OffSiteKeyId plus "+refresh_token"; the new one is
        // written back under the same key below.
        var xeroCurrentToken = DataProviderContext.Instance.OAuthCurrentToken(credentials.OffSiteKeyId + "+refresh_token");

        if (string.IsNullOrEmpty(xeroCurrentToken))
        {
            // With nothing stored, only the interactive flow can get a token, and that needs a UI.
            if (DataProviderContext.Instance.HasNoUI())
                throw new Exception("Can't get access token and unable to show window for get authorization");

            tokenResponse = ExchangeAuthorizationCode(ObtainAuthorizationCode());
        }
        else
        {
            var client = new RestClient(credentials.AccessTokenUrl);

            var request = new RestRequest
            {
                Method = Method.POST
            };

            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddHeader("Accept-Encoding", "application/json");
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("refresh_token", xeroCurrentToken);

            request.AddParameter("client_id", credentials.ClientId);
            request.AddParameter("client_secret", credentials.ClientSecret);

            var response = client.Execute(request);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                tokenResponse = response.Content;
            }
            else
            {
                // On failure the body is parsed as JSON to read its "error" field; JObject.Parse
                // throws if the body is not JSON.
                var responseReasonPhrase = JObject.Parse(response.Content).Value<string>("error");

                // A 400 with invalid_grant means the stored refresh token was refused, so the user
                // authorizes again; any other failure throws with status and body.
                if (response.StatusCode == HttpStatusCode.BadRequest && responseReasonPhrase == "invalid_grant")
                {
                    tokenResponse = ExchangeAuthorizationCode(ObtainAuthorizationCode());
                }
                else
                {
                    throw new Exception($"Cant get response error {response.StatusCode} message {response.Content}");
                }
            }
        }

        try
        {
            // Both routes yield the same token JSON; the refresh token in it replaces the stored
            // one, so the next call refreshes with the newest token.
            var x = galvotor.Library.Converters.JsonConverter.DeserializeObject<XeroOAuth2Token>(tokenResponse);
            credentials.AccessToken = x.access_token;

            DataProviderContext.Instance.OAuthTokenUpdated(credentials.OffSiteKeyId + "+refresh_token", x.refresh_token);
        }
        catch (Exception e)
        {
            throw new Exception("Could not get access token" + e.Message);
        }

        // Removing earlier Authorization parameters first means calling this again on the same
        // request replaces the header rather than adding a second one.
        r.Parameters.RemoveAll(x => x.Name == "Authorization");
        r.AddHeader("content-type", "application/x-www-form-urlencoded");
        r.AddHeader("Authorization", "Bearer " + credentials.AccessToken);
    }

    /// <summary>
    /// Trades an authorization code for token JSON at AccessTokenUrl, sending the redirect URI,
    /// client id and secret; any status other than 200 throws with status and body.
    /// </summary>
    public string ExchangeAuthorizationCode(string s)
    {
        var client = new RestClient(credentials.AccessTokenUrl);

        var request = new RestRequest
        {
            Method = Method.POST
        };
        request.AddHeader("Accept-Encoding", "application/json");
        request.AddParameter("grant_type", "authorization_code");
        // new Uri throws if RedirectUrl is null or not an absolute URI, before any request is
        // sent.
        request.AddParameter("redirect_uri", new Uri(credentials.RedirectUrl));
        request.AddParameter("client_id", credentials.ClientId);
        request.AddParameter("client_secret", credentials.ClientSecret);
        request.AddParameter("code", s);

        var response = client.Execute(request);

        if (response.StatusCode != HttpStatusCode.OK)
            throw new Exception($"{response.StatusCode} : {response.Content}");
        return response.Content;
    }


    private static RateGate CreateRateGate()
    {
        return new RateGate(59, TimeSpan.FromMinutes(1));
    }


    /// <summary>
    /// Checks for a UI, opens the authorization URL, then asks the user through a dialog for the
    /// code and returns it as entered, for ExchangeAuthorizationCode to consume.
    /// </summary>
    private string ObtainAuthorizationCode()
    {
        // Format "N" gives 32 hex digits with no hyphens, sent as the state value.
        string state = System.Guid.NewGuid().ToString("N");
        if (DataProviderContext.Instance.HasNoUI())
            throw new Exception("Unable to show browser for get authorization");

        Process.Start(BuildAuthorizationUrl(state));

        return DataProviderContext.Instance.OAuthShowAuthorizationDialog("Xero Autorisation",
            "Pleae enter anthorization code", string.Empty);
    }


    /// <summary>
    /// Appends five query parameters to config.AuthUrl; only redirect_uri is URL-encoded here and
    /// the rest go in as given, e.g.
    /// ?client_id=abc&amp;response_type=code&amp;state=...&amp;scope=...&amp;redirect_uri=...
    /// </summary>
    public string BuildAuthorizationUrl(string state)
    {
        var values = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("client_id", this.credentials.ClientId),
            new KeyValuePair<string, string>("response_type", "code"),
            new KeyValuePair<string, string>("state", state),
            new KeyValuePair<string, string>("scope", this.credentials.Scope),
            new KeyValuePair<string, string>("redirect_uri", HttpUtility.UrlEncode(credentials.RedirectUrl)),
        };

        return config.AuthUrl + "?" + BuildQueryString(values);
    }

    /// <summary>
    /// Joins key=value pairs with '&amp;' in list order and adds no encoding: (a, 1) and (b, 2)
    /// give "a=1&amp;b=2".
    /// </summary>
    private static string BuildQueryString(List<KeyValuePair<string, string>> values)
    {
        var s = values.Select(x => x.Key + "=" + x.Value);

        return string.Join("&", s);
    }

    /// <summary>
    /// Replaces throttle with settings of 1 for delay, retries, concurrency and timeout, and clears
    /// isSyncing.
    /// </summary>
    private void InitializeThrottle(JObject jObject)
    {
        isSyncing = false;
        throttle = new ThrottleSettings();
        throttle.DelayMs = 1;
        throttle.MaxRetries = 1;
        throttle.MaxConcurrency = 1;
        throttle.TimeoutSeconds = 1;
    }

    /// <summary>
    /// Property bag for the OAuth settings copied from XeroConfig, plus the current access token.
    /// </summary>
    private sealed class XeroCredentials
    {
        private string authUrl;
        private string offSiteKeyId;
        private string scope;
        private string clientId;
        private string clientSecret;
        private string redirectUrl;
        private string accessTokenUrl;
        private string resource;
        private string tenantUrl;
        private string accessToken;
        private string tokenCache;

        public string AuthUrl { get => authUrl; set => authUrl = value; }
        public string OffSiteKeyId { get => offSiteKeyId; set => offSiteKeyId = value; }
        public string Scope { get => scope; set => scope = value; }
        public string ClientId { get => clientId; set => clientId = value; }
        public string ClientSecret { get => clientSecret; set => clientSecret = value; }
        public string RedirectUrl { get => redirectUrl; set => redirectUrl = value; }
        public string AccessTokenUrl { get => accessTokenUrl; set => accessTokenUrl = value; }
        public string Resource { get => resource; set => resource = value; }
        public string TenantUrl { get => tenantUrl; set => tenantUrl = value; }
        public string AccessToken { get => accessToken; set => accessToken = value; }
    }

    public sealed class ThrottleSettings
    {
        private int? maxRetries;
        private int? delayMs;
        private int? maxConcurrency;
        private int? timeoutSeconds;
        private string label;

        public int? MaxRetries { get => maxRetries; set => maxRetries = value; }
        public int? DelayMs { get => delayMs; set => delayMs = value; }
        public int? MaxConcurrency { get => maxConcurrency; set => maxConcurrency = value; }
        public int? TimeoutSeconds { get => timeoutSeconds; set => timeoutSeconds = value; }

        /// <summary>
        /// Number of requests a multi-page run may make; unknown counts as 0.
        /// </summary>
        public int GetRequestLimit()
        {
            return maxRetries.GetValueOrDefault();
        }

        /// <summary>
        /// Returns label when set; otherwise it formats the retry count and delay, with null values
        /// printing as empty, so after InitializeThrottle the title reads "Requests 1, delay 1 ms:
        /// ".
        /// </summary>
        public string GetTitle()
        {
            return label ?? string.Format("Requests {0}, delay {1} ms: ", maxRetries, delayMs);
        }
    }
}
