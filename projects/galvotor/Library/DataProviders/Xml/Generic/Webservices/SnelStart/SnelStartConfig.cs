namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.SnelStart
{
    /// <summary>
    /// Settings for the SnelStart B2B API: the API and client activation addresses, the id the
    /// client key is stored under, the subscription key, a filter and the resource URL.
    /// </summary>
    public class SnelStartConfig
    {
        #region Init

        private string apiURL;
        private string authUrl;
        private string offSiteKeyId;
        private string subscriptionKey;
        private string filter;
        private string resourceURL;
        #endregion
        #region Properties

        public string ApiURL { get => apiURL; set => apiURL = value; }
        public string AuthUrl { get => authUrl; set => authUrl = value; }
        public string OffSiteKeyId { get => offSiteKeyId; set => offSiteKeyId = value; }
        public string SubscriptionKey { get => subscriptionKey; set => subscriptionKey = value; }
        public string Filter { get => filter; set => filter = value; }
        public string ResourceUrl { get => resourceURL; set => resourceURL = value; }

        #endregion
    }

    /// <summary>
    /// Answer of the token request; the lower-case name is the JSON name.
    /// </summary>
    public class AccessToken
    {
        public string access_token { get; set; }
    }
}
