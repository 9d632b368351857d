/*
 * Sets up a download from the financials REST service and manages its rate-limit settings.
 * StartDownload saves the config and context, copies the webservice URL and access token into a
 * private ConnectionSettings, and returns the iterator built from the config's resource URL and
 * filter. InitializeThrottle swaps in a fresh RateLimitSettings, whose Describe method produces a
 * short retry and delay text.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.ExactFinancialsRest;
using Newtonsoft.Json.Linq;

internal sealed partial class ExactFinancialsDownloader
{
    public string currentFileName = string.Empty;
    private bool isSyncing;
    public int pageCounter;
    private bool isDownloading;
    public RateLimitSettings throttle;
    private ExactFinancialsRestConfig config;
    private ConnectionSettings credentials;
    private IDefinitionSource downloadContext;

    /// <summary>
    /// Keeps the config and download context for the iterator; the webservice URL and the access
    /// token go into the connection settings.
    /// </summary>
    public IEnumerable<string> StartDownload(ExactFinancialsRestConfig exactFinancialsRestConfig, ExactFinancialsRestDownloadType downloadType, Action callBackAction, bool paging, IDefinitionSource definitionSource)
    {
        config = exactFinancialsRestConfig;
        // A new ConnectionSettings is created on every call, so no URL or token from an earlier
        // call is carried over.
        credentials = new ConnectionSettings();
        credentials.WebserviceUrl = exactFinancialsRestConfig.WebserviceUrl;
        credentials.AccessToken = exactFinancialsRestConfig.AccessToken;
        downloadContext = definitionSource;
        // The iterator is lazy, so nothing is requested until the caller enumerates it.
        return CreateDownloadIterator(config.ResourceUrl, config.Filter, downloadType, callBackAction, paging);
    }

    /// <summary>
    /// Resets sync state and sets every throttle value to 1; the JSON argument is not read.
    /// </summary>
    private void InitializeThrottle(JObject jObject)
    {
        isSyncing = false;
        // The old settings object is replaced rather than updated, so any values set before this
        // call are dropped; code holding the old instance keeps its values.
        throttle = new RateLimitSettings();
        throttle.DelayMs = 1;

        throttle.MaxRetries = 1;
        throttle.MaxConcurrency = 1;

        throttle.TimeoutSeconds = 1;
    }

    private sealed class ConnectionSettings
    {
        private string webserviceUrl;
        private string resourceUrl;
        private string accessToken;

        public string WebserviceUrl { get => webserviceUrl; set => webserviceUrl = value; }
        public string AccessToken { get => accessToken; set => accessToken = value; }

        /// <summary>
        /// Reads the same field as the AccessToken property.
        /// </summary>
        public string GetAccessToken() { return accessToken; }
    }

    public sealed class RateLimitSettings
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

        public string Describe()
        {
            // A non-null label takes precedence; otherwise unset values format as empty text, so
            // retries 3 with no delay gives "Retries 3, delay  ms: ".
            return label ?? string.Format("Retries {0}, delay {1} ms: ", maxRetries, delayMs);
        }
    }
}
