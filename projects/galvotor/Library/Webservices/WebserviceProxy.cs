using System;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace galvotor.Library.Webservices
{
	/// <summary>
	/// Proxy for web services
	/// </summary>
	public class WebserviceProxy
	{
		/// <summary>
		/// Defaults: use the system proxy, no local bypass, and the caller's own credentials, so a
		/// new instance leaves client settings as the platform gives them.
		/// </summary>
		private bool _useDefaultProxy = true;
		private bool _byPassOnLocal = false;
		private string _address;
		private bool _useDefaultCredentials = true;
		private string _username;
		private string _password;

		/// <summary>
		/// Constructor
		/// </summary>
		public WebserviceProxy()
		{

		}

		/// <summary>
		/// Use default with proxy
		/// </summary>
		public bool UseDefaultProxy
		{
			get
			{
				return this._useDefaultProxy;
			}

			set
			{
				this._useDefaultProxy = value;
			}
		}

		/// <summary>
		/// Bypass on local
		/// </summary>
		public bool ByPassOnLocal
		{
			get
			{
				return this._byPassOnLocal;
			}

			set
			{
				this._byPassOnLocal = value;
			}
		}

		/// <summary>
		/// Address when using proxy
		/// </summary>
		public string Address
		{
			get
			{
				return this._address;
			}

			set
			{
				this._address = value;
			}
		}

		/// <summary>
		/// Use current credential
		/// </summary>
		public bool UseDefaultCredentials
		{
			get
			{
				return this._useDefaultCredentials;
			}

			set
			{
				this._useDefaultCredentials = value;
			}
		}

		/// <summary>
		/// Username if credential is used
		/// </summary>
		public string Username
		{
			get
			{
				return this._username;
			}

			set
			{
				this._username = value;
			}
		}

		/// <summary>
		/// Password if credential is used
		/// </summary>
		public string Password
		{
			get
			{
				return this._password;
			}

			set
			{
				this._password = value;
			}
		}

		/// <summary>
		/// Create a credential
		/// </summary>
		/// <returns>Credential</returns>
		public NetworkCredential CreateCredential()
		{
			// Username and Password are passed as they stand; null values are not checked here.
			return new NetworkCredential(this.Username, this.Password);
		}

		/// <summary>
		/// Create a web proxy
		/// </summary>
		/// <returns>Web proxy</returns>
		public WebProxy CreateWebProxy()
		{
			// An empty or null address yields no proxy, so callers must handle a null return.
			if (string.IsNullOrEmpty(this.Address) == true)
			{
				return null;
			}

			return new WebProxy(this.Address, this.ByPassOnLocal);
		}

		/// <summary>
		/// Create web proxy with credential
		/// </summary>
		/// <returns>Web proxy</returns>
		public WebProxy CreateWebProxyWithCredential()
		{
			if (string.IsNullOrEmpty(this.Address) == true)
			{
				return null;
			}

			return new WebProxy(this.Address, this.ByPassOnLocal) { Credentials = this.CreateCredential() };
		}

		/// <summary>
		/// Set proxy in a service client
		/// </summary>
		/// <typeparam name="TChannel">Channel class</typeparam>
		/// <param name="client">Client</param>
		public void SetProxySettings<TChannel>(System.ServiceModel.ClientBase<TChannel> client)
			where TChannel : class
		{
			// Only BasicHttpBinding and CustomBinding endpoints are changed; any other binding
			// leaves the client untouched.
			if (client.Endpoint.Binding is BasicHttpBinding binding)
			{
				// Set the proxy address based on the parameter
				if (!string.IsNullOrWhiteSpace(this.Address))
				{
					// When the default proxy is not used
					if (!this.UseDefaultProxy)
					{
						// A non-blank address is applied only when the default proxy is off; with
						// the default proxy on, the address is ignored.
						binding.ProxyAddress = new Uri(this.Address);
					}
				}
				else if (!this.UseDefaultProxy)
				{
					// With no address and the default proxy off, any earlier proxy address is
					// cleared so the binding goes direct.
					binding.ProxyAddress = null;
				}

				binding.UseDefaultWebProxy = this.UseDefaultProxy;
				binding.BypassProxyOnLocal = this.ByPassOnLocal;

				if (!this.UseDefaultCredentials)
				{
					// Explicit proxy login switches the binding to transport security with Basic
					// proxy authentication and no client authentication.
					binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
					binding.Security.Mode = BasicHttpSecurityMode.Transport;
					binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;

					// Each early return below leaves the binding settings already applied but
					// skips the remaining credential copies.
					if (client.ClientCredentials == null)
					{
						return;
					}

					client.ClientCredentials.UserName.UserName = this.Username;
					client.ClientCredentials.UserName.Password = this.Password;

					if (client.ChannelFactory == null)
					{
						return;
					}

					// The credentials are also written to the factory's endpoint behavior, which
					// is where the channel reads them once the factory exists.
					ClientCredentials credentials = client.ChannelFactory.Endpoint.Behaviors.Find<ClientCredentials>();

					if (credentials == null)
					{
						return;
					}

					// Set credentials
					credentials.UserName.UserName = this.Username;
					credentials.UserName.Password = this.Password;
				}
			}
			else if (client.Endpoint.Binding is System.ServiceModel.Channels.CustomBinding customBinding)
			{
				this.SetCustomProxyCredential(client.ClientCredentials, client.ChannelFactory, customBinding);
			}
		}

		/// <summary>
		/// Set custom proxy credentials
		/// </summary>
		/// <param name="clientCredentials">Client credentials</param>
		/// <param name="factory">Channel factory</param>
		/// <param name="customBinding">Custom binding</param>
		/// <returns>True when successful</returns>
		private bool SetCustomProxyCredential(System.ServiceModel.Description.ClientCredentials clientCredentials, ChannelFactory factory, System.ServiceModel.Channels.CustomBinding customBinding)
		{
			// Stays false unless at least one binding element exposes all four proxy properties.
			bool returnValue = false;

			BindingElementCollection elementCollection = customBinding.Elements;

			foreach (BindingElement element in elementCollection)
			{
				Type baseType = element.GetType();

				// Properties are found by name, so any transport element with ProxyAddress,
				// UseDefaultWebProxy, BypassProxyOnLocal and ProxyAuthenticationScheme is handled,
				// whatever its type.
				PropertyInfo proxyAddressPropInfo = baseType.GetProperty("ProxyAddress");
				PropertyInfo useDefaultPropInfo = baseType.GetProperty("UseDefaultWebProxy");
				PropertyInfo ignorePropInfo = baseType.GetProperty("BypassProxyOnLocal");
				PropertyInfo authenticationPropInfo = baseType.GetProperty("ProxyAuthenticationScheme");
				PropertyInfo securityPropInfo = baseType.GetProperty("Security");

				if (proxyAddressPropInfo == null || useDefaultPropInfo == null || ignorePropInfo == null || authenticationPropInfo == null)
				{
					continue;
				}

				// Set the proxy address based on the parameter
				if (!string.IsNullOrWhiteSpace(this.Address))
				{
					// When the default proxy is not used
					if (!this.UseDefaultProxy)
					{
						proxyAddressPropInfo.SetValue(element, new Uri(this.Address));
					}
				}
				else if (!this.UseDefaultProxy)
				{
					proxyAddressPropInfo.SetValue(element, null);
				}

				useDefaultPropInfo.SetValue(element, this.UseDefaultProxy);
				ignorePropInfo.SetValue(element, this.ByPassOnLocal);

				if (!this.UseDefaultCredentials)
				{
					if (securityPropInfo != null)
					{
						// The Security object is read and then changed in place, so its type must
						// expose Transport and Mode for the settings to apply.
						object security = securityPropInfo.GetValue(element);
						Type securityType = securityPropInfo.PropertyType;
						PropertyInfo securityPropertyTransport = securityType.GetProperty("Transport");
						PropertyInfo modePropertyMode = securityType.GetProperty("Mode");

						if (securityPropertyTransport != null && modePropertyMode != null)
						{
							object securityTransport = securityPropertyTransport.GetValue(security);
							Type transportType = securityPropertyTransport.PropertyType;

							PropertyInfo propertyClientCredentialType = transportType.GetProperty("ClientCredentialType");
							PropertyInfo propertyProxyCredentialType = transportType.GetProperty("ProxyCredentialType");

							if (propertyClientCredentialType != null && propertyProxyCredentialType != null)
							{
								propertyClientCredentialType.SetValue(securityTransport, HttpClientCredentialType.None);
								modePropertyMode.SetValue(security, BasicHttpSecurityMode.Transport);
								propertyProxyCredentialType.SetValue(securityTransport, HttpProxyCredentialType.Basic);
							}
						}
					}

					// Without client credentials this element keeps its proxy settings, but the
					// authentication scheme and user name are not set.
					if (clientCredentials == null)
					{
						continue;
					}

					// Basic proxy authentication matches the Basic proxy credential type set in the
					// security block above.
					authenticationPropInfo.SetValue(element, AuthenticationSchemes.Basic);
					clientCredentials.UserName.UserName = this.Username;
					clientCredentials.UserName.Password = this.Password;

					if (factory != null)
					{
						ClientCredentials credentials = factory.Endpoint.Behaviors.Find<ClientCredentials>();

						if (credentials != null)
						{
							// Set credentials
							credentials.UserName.UserName = this.Username;
							credentials.UserName.Password = this.Password;
						}
					}
				}

				// Success is counted per element, even when the credential step was skipped for
				// it.
				returnValue = true;
			}

			return returnValue;
		}

	}
}
