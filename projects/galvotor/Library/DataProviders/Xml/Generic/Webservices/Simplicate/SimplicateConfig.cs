namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Simplicate
{
    /// <summary>
    /// Settings for one Simplicate request: the full resource address and the API key pair.
    /// </summary>
    public class SimplicateConfig
    {
        #region Init

        private string serviceURL;
        private string apiKey;
        private string apiSecret;
        #endregion
        #region Properties

        public string ServiceUrl { get => serviceURL; set => serviceURL = value; }
        public string ApiKey { get => apiKey; set => apiKey = value; }
        public string ApiSecret { get => apiSecret; set => apiSecret = value; }

        #endregion
    }
}
