namespace galvotor.Library.Webservices
{
	/// <summary>
	/// Context of a webservice call: the address of the service and the proxy to reach it by
	/// </summary>
	public class WebserviceContext
	{
		/// <summary>
		/// Url of the webservice
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Proxy settings; a new context uses the default proxy
		/// </summary>
		public WebserviceProxy Proxy { get; set; } = new WebserviceProxy();
	}
}
