/*
 * Holds the state for a paged SnelStart download and authorizes its requests with OAuth tokens
 * stored per connection id. Download saves the config, copies its settings into
 * SnelStartCredentials and returns the page sequence from CreatePageEnumerable. AuthorizeRequest
 * looks up a stored code under "<id>.RefreshToken"; when none is stored it opens the authorization
 * page and asks the user for the code. It then exchanges the code at the token endpoint, stores
 * the access token under "<id>.OAuthToken" and sets the Bearer header from that stored value.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using galvotor.Library.Converters;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.SnelStart;
using galvotor.Library.Logging;

internal sealed partial class SnelStartPager
{
	public string baseUrl = string.Empty;

	public SnelStartPager()
	{
	}

	public IEnumerable<string> Download(SnelStartConfig parameter, SnelStartDownloadType downloadDefinition, Action increaseProgress, bool usePaging, IDefinitionSource connectionObject)
	{
		this.config = parameter;
		credentials = new SnelStartCredentials();
		credentials.SetApiUrl(parameter.ApiURL);
		credentials.SetSubscriptionKey(parameter.SubscriptionKey);
		credentials.SetAuthUrl(parameter.AuthUrl);
		credentials.SetConnectionstringId(parameter.OffSiteKeyId);
		context = connectionObject;
		// The sequence reads the stored config and credentials, so both must be set before pages
		// are requested.
		return this.CreatePageEnumerable(this.config.ResourceUrl, this.config.Filter, downloadDefinition, increaseProgress, usePaging);
	}

	public void AuthorizeRequest(RestRequest request)
	{
		DataProviderContext.Instance.OAuthCurrentToken(credentials.GetConnectionstringId() + ".OAuthToken");
		string authorizationUrl;
		// The value kept under the RefreshToken key is what is later posted as the "code" form
		// field.
		string authorizationCode = DataProviderContext.Instance.OAuthCurrentToken(credentials.GetConnectionstringId() + ".RefreshToken");
		if (string.IsNullOrEmpty(authorizationCode))
		{
			// Without a UI no code can be entered, so the call fails instead of prompting.
			if (DataProviderContext.Instance.HasNoUI())
			{
				throw new Exception("Authorize interactivly before using.");
			}
			authorizationUrl = credentials.GetAuthUrl();
			// A new GUID without hyphens gives a 32-character hex challenge for each prompt.
			string codeChallenge = Guid.NewGuid().ToString().Replace("-", string.Empty);
			// Adds the challenge only if the URL does not already carry one, compared
			// case-insensitively; a null URL is left alone here.
			if (authorizationUrl != null && !authorizationUrl.ToLowerInvariant().Contains("code_challenge"))
			{
				authorizationUrl += (authorizationUrl.Contains("?") ? "&" : "?") + "code_challenge=" + codeChallenge;
			}

			// The Base64 value can contain '+', '/' and '=', which is why it is URL-encoded below.
			string state = Convert.ToBase64String(Encoding.UTF8.GetBytes(StringResources.GetString(-373319145)));

			List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("response_type", "code"),
				new KeyValuePair<string, string>("code_challenge", codeChallenge),
				new KeyValuePair<string, string>("state", HttpUtility.UrlEncode(state))
			};
			var urlManually = StringResources.GetString(-373318733) + BuildQueryString(parameters);
			// If the configured URL is null, the null-conditional check yields "?", so the result
			// is "?" followed by the extra query text.
			authorizationUrl = authorizationUrl + (authorizationUrl?.Contains("?") == true ? "&" : "?") + urlManually;

			// Only absolute http or https URLs are opened in the browser; otherwise the dialog
			// still appears, but no page is launched.
			if (Uri.TryCreate(authorizationUrl, UriKind.Absolute, out Uri authorizationUri)
				&& (authorizationUri.Scheme == Uri.UriSchemeHttp || authorizationUri.Scheme == Uri.UriSchemeHttps))
			{
				Process.Start(authorizationUrl);
			}
			authorizationCode = DataProviderContext.Instance.OAuthShowAuthorizationDialog("TODO: SNOWMAN", "HERE IS THE REACT WINDOW TODO", string.Empty);

			// Stores the entered code so later calls skip the prompt while it is kept.
			DataProviderContext.Instance.OAuthTokenUpdated(credentials.GetConnectionstringId() + ".RefreshToken", authorizationCode);
		}

		var formContent = new Dictionary<string, string>
		{
			{ StringResources.GetString(-373314636), "code" },
			{ "code", authorizationCode }
		};

		var tokenUrl = new Uri(StringResources.GetString(-373318868));

		var client = new HttpClient();

		// Blocks on the POST and on reading its body, so this method runs synchronously.
		var token = client.PostAsync(tokenUrl, new FormUrlEncodedContent(formContent)).Result;
		var accessToken = JsonConverter.DeserializeObject<AccessToken>(token.Content.ReadAsStringAsync().Result);

		DataProviderContext.Instance.OAuthTokenUpdated(credentials.GetConnectionstringId() + ".OAuthToken", accessToken.access_token);
		// A response without an access token clears the stored code, so the next call prompts the
		// user again.
		if (accessToken.access_token == null)
		{
			DataProviderContext.Instance.OAuthTokenUpdated(credentials.GetConnectionstringId() + ".RefreshToken", null);
		}

		// The header uses the value read back from the token store rather than the local response.
		var storedAccessToken = DataProviderContext.Instance.OAuthCurrentToken(credentials.GetConnectionstringId() + ".OAuthToken");
		// Logs only the token length, e.g. a 40-character token logs "AccessToken: 40 characters".
		if (string.IsNullOrWhiteSpace(storedAccessToken) || storedAccessToken.Length < 8)
		{
			Logger.Instance.Info("AccessToken: is NULL or has a length < 8");
		}
		else
		{
			Logger.Instance.Info("AccessToken: " + storedAccessToken.Length + " characters");
		}

		// Removes any earlier Authorization parameter so repeated calls on the same request do not
		// send two headers.
		request.Parameters.RemoveAll(x => x.Name == "Authorization");
		request.AddHeader("Authorization", "Bearer " + storedAccessToken);
	}

	/// <summary>
	/// Turns paging off and sets every paging value to 1, so the download counts as a single page.
	/// </summary>
	private void ApplyPagingDefaults(JObject jObject)
	{
		this.usePaging = false;
		this.paging = new SnelStartPaging();
		this.paging.PageLimit = 1;
		this.paging.PageSize = 1;
		this.paging.PageIndex = 1;
		this.paging.PageCount = 1;
	}

	/// <summary>
	/// Joins pairs without encoding them, e.g. ("a","1") and ("b","x") give "a=1&amp;b=x"; an empty
	/// list gives an empty string.
	/// </summary>
	public static string BuildQueryString(List<KeyValuePair<string, string>> parameters)
	{
		IEnumerable<string> enumerable = from i in parameters
			select i.Key + "=" + i.Value;
		return string.Join("&", enumerable);
	}

	private bool usePaging;

	public int pageNumber;

	private bool isAuthorized;

	public SnelStartPaging paging;

	private SnelStartConfig config;

	private SnelStartCredentials credentials;

	private IDefinitionSource context;

	private sealed partial class SnelStartCredentials
	{
		private string apiUrl;

		private string subscriptionKey;

		private string authUrl;

		private string offSiteKeyId;

		public SnelStartCredentials()
		{
		}

		public void SetApiUrl(string value) { apiUrl = value; }
		public void SetSubscriptionKey(string value) { subscriptionKey = value; }
		public void SetAuthUrl(string value) { authUrl = value; }
		/// <summary>
		/// The stored value prefixes the token store keys, so it separates tokens between
		/// connections.
		/// </summary>
		public void SetConnectionstringId(string value) { offSiteKeyId = value; }
		public string GetSubscriptionKey() { return subscriptionKey; }
		public string GetAuthUrl() { return authUrl; }
		public string GetConnectionstringId() { return offSiteKeyId; }
	}

	public sealed partial class SnelStartPaging
	{
		private int? pageSize;

		private int? pageLimit;

		private int? pageIndex;

		private int? pageCount;

		private string nextLink;

		public SnelStartPaging()
		{
		}

		public int? PageSize { get => pageSize; set => pageSize = value; }
		public int? PageLimit { get => pageLimit; set => pageLimit = value; }
		public int? PageIndex { get => pageIndex; set => pageIndex = value; }
		public int? PageCount { get => pageCount; set => pageCount = value; }

		/// <summary>
		/// An unknown page count counts as 0, so paging stops.
		/// </summary>
		public int GetPageCount() { return pageCount.GetValueOrDefault(); }

		/// <summary>
		/// Formats the current position, e.g. index 3 of 4 gives "Page 3 of 4: "; null values print
		/// as empty text.
		/// </summary>
		public string Describe()
		{
			return string.Format("Page {0} of {1}: ", pageIndex, pageCount);
		}
	}
}
