using System;
using System.Collections;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using galvotor.Library.WcfClientManager.DownloadService;
using galvotor.Library.WcfClientManager.Helpers;
using galvotor.Library.WebEnvironment;
using galvotor.Library.Proxies;
using LanguageService = galvotor.Library.WcfClientManager.LanguageService;
using DownloadRestService = galvotor.Library.WcfClientManager.DownloadRestService;

namespace galvotor.Library.WcfClientManager
{
    /// <summary>
    /// Manager class to wrap the creation and caching of web service proxies
    /// </summary>
    public static class ProxyManager
    {
        private static readonly Hashtable ChannelStore = new Hashtable();
        private static readonly Hashtable ProxyCache = new Hashtable();
        private static readonly Hashtable DnsCache = new Hashtable();

        /// <summary>
        /// Clears the proxy and channel cache.
        /// </summary>
        public static void ClearCache()
        {
            // Each cache is cleared under its own lock. Factories and proxies that callers still
            // hold stay usable, but later calls build new ones.
            lock (ChannelStore)
            {
                ChannelStore.Clear();
            }
            lock (ProxyCache)
            {
                ProxyCache.Clear();
            }
            lock (DnsCache)
            {
                DnsCache.Clear();
            }
        }

        /// <summary>
        /// Gets a proxy service instance from a specific endpoint
        /// </summary>
        public static ProxyBase<SystemService.ISystemService> GetSystemService(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            return GetProxy<SystemService.ISystemService>(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding);
        }

        public static ProxyBase<SynchronizationService.ISynchronizationService> GetSynchronizationService(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            return GetProxy<SynchronizationService.ISynchronizationService>(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding);
        }

        /// <summary>
        /// Gets a proxy service instance from a specific endpoint
        /// </summary>
        public static ProxyBase<LanguageService.ILanguageService> GetLanguageService(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            return GetProxy<LanguageService.ILanguageService>(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding);
        }

        /// <summary>
        /// Gets a proxy service instance from a specific endpoint
        /// </summary>
        public static ProxyBase<DownloadService.IDownloadService> GetDownloadService(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            return GetProxy<DownloadService.IDownloadService>(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding);
        }

        /// <summary>
        /// Gets a proxy service instance from a specific endpoint
        /// </summary>
        public static ProxyBase<DownloadRestService.IDownloadRestService> GetDownloadRestService(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null)
        {
            return GetProxy<DownloadRestService.IDownloadRestService>(useCachedProxy, portalApiLocation, portalApiPort, portalApiBinding, true);
        }

        /// <summary>
        /// Gets a proxy service instance from a specific endpoint
        /// </summary>
        public static ProxyBase<T> GetProxy<T>(bool useCachedProxy = true, string portalApiLocation = null, string portalApiPort = null, string portalApiBinding = null, bool forLargeFiles = false)
        {
            Type type = typeof(T);
 
            // if caching is enabled then look for cached service and return it
            lock (ProxyCache)
            if (useCachedProxy && !ProxyCache.ContainsKey(type))
            {
                try
                {
                    // Like ChannelStore and DnsCache, this check-then-add runs under a lock, so
                    // two first calls for the same type at once add the proxy only once.
                    ProxyCache.Add(type, GetProxyInternal<T>(portalApiLocation, portalApiPort, portalApiBinding, true, forLargeFiles));
                }
                catch (Exception ex)
                {
                    throw new Exception("Error creating proxy caused by previous: " + ex.Message, ex);
                }
            }

            // get the proxy based on the users caching preference
            ProxyBase<T> proxy = (useCachedProxy ? (ProxyBase<T>)ProxyCache[type] : GetProxyInternal<T>(portalApiLocation, portalApiPort, portalApiBinding, useCachedProxy, forLargeFiles));

            // close the proxies channel before returning (only an opened one: on Mono, aborting a
            // channel disposes the shared channel factory); the cached proxy is shared, so its
            // channel, which another thread may be calling, is kept: InnerChannel renews it once
            // it is closed or faulted
            if (!useCachedProxy)
            {
                proxy.Close();

                // recreate the proxies channel
                proxy.SetChannel();
            }

            // return the created proxy
            return proxy;
        }

        /// <summary>
        /// Returns a proxy to a WCF service (T), configured as per the configuration file (or overriden settings)
        /// </summary>
        internal static ProxyBase<T> GetProxyInternal<T>(string portalApiLocation, string portalApiPort, string portalApiBinding, bool useStoredChannel, bool forLargeFiles)
        {
            Type type = typeof(T);
            ChannelFactory channelFactory;
            lock (ChannelStore)
            {
                // if caching is enabled then look for cached service and return it
                if (ChannelStore.ContainsKey(type))
                {
                    channelFactory = (ChannelFactory)ChannelStore[type];
                }
                else
                {
                    // The factory is cached per contract type, together with its binding settings
                    // and the forLargeFiles choice from the first call. A later call for the same
                    // type with a different forLargeFiles value, or after the configured binding
                    // changes, reuses the old factory until ClearCache runs.
                    channelFactory = GetChannelFactory<T>(forLargeFiles);
                    // This runs only when the factory is first created, so the interceptor
                    // behavior is added to each cached factory once. If GetChannelFactory returns
                    // null for an unrecognised binding, this line throws.
                    channelFactory.Endpoint.Behaviors.Add(new InterceptorBehaviorExtension());
                    ChannelStore.Add(type, channelFactory);
                }
            }

            // create endpoint based on the configuration settings or overriden values (based on whether
            // any of the overriden values is specified)
            EndpointAddress endPointAddress = null;

            string location = ConfigurationHelper.GetKey(ConfigurationKey.PortalApiLocation, GalvotorPortalSettings.PortalApiLocation);
            string port = ConfigurationHelper.GetKey(ConfigurationKey.PortalApiPort, GalvotorPortalSettings.PortalApiPort);
            string binding = ConfigurationHelper.GetKey(ConfigurationKey.PortalApiBinding, GalvotorPortalSettings.PortalApiBinding);

            // If any single override is given, all three configured values are replaced, and the
            // overrides that were left out become null. For example, passing only a port leaves
            // location and binding null, and binding.ToUpper() below then throws.
            if (!string.IsNullOrEmpty(portalApiLocation) || !string.IsNullOrEmpty(portalApiPort) ||
                !string.IsNullOrEmpty(portalApiLocation) || !string.IsNullOrEmpty(portalApiBinding))
            {
                location = portalApiLocation;
                port = portalApiPort;
                binding = portalApiBinding;
            }

            string portalService = typeof(T).Name + ".svc";
            // The address binding comes from the override, and so does the factory's when it
            // differs from the configured one (below). For a binding other than NETTCP, HTTP or
            // HTTPS, endPointAddress stays null.
            switch (binding.ToUpper())
            {
                case ("NETTCP"):
                    // The service path is the contract interface name plus ".svc", so a contract
                    // named ISystemService maps to "ISystemService.svc".
                    endPointAddress = new EndpointAddress(string.Format("net.tcp://" + location + ":{0}/{1}", port, portalService));
                    break;
                case ("HTTP"):
                case ("HTTPS"):
                    endPointAddress = new EndpointAddress(string.Format("{2}://" + location + ":{0}/{1}", port, portalService, binding));
                    break;
            }

            // an override binding other than the configured one takes a factory of its own binding
            if (!string.Equals(binding, ConfigurationHelper.GetKey(ConfigurationKey.PortalApiBinding, GalvotorPortalSettings.PortalApiBinding), StringComparison.OrdinalIgnoreCase))
            {
                channelFactory = GetChannelFactory<T>(forLargeFiles, binding);
                channelFactory.Endpoint.Behaviors.Add(new InterceptorBehaviorExtension());
            }

            // create the proxy based on the created endpoint and stored channel factory
            return new ProxyBase<T>((ChannelFactory<T>)channelFactory, endPointAddress);
        }

        private static string GetHostAddress(string host)
        {
            lock (DnsCache)
            {
                if (!DnsCache.ContainsKey(host))
                {
                    // Only the first resolved address is cached, and it is kept until ClearCache
                    // runs. If the host resolves to no addresses, AddressList[0] throws.
                    IPHostEntry ip = Dns.GetHostEntry(host);
                    DnsCache.Add(host, ip.AddressList[0].ToString());
                }
                return DnsCache[host].ToString();
            }
        }

        private static ChannelFactory GetChannelFactory<T>(bool isLargeFileOperation, string overrideBinding = null)
        {
            // Binding
            Binding binding = null;
            var configBinding = overrideBinding ?? ConfigurationHelper.GetKey(ConfigurationKey.PortalApiBinding, GalvotorPortalSettings.PortalApiBinding);

            var proxySettings = Proxies.ProxyManager.GetGalvotorProxySettings();
            Uri proxyAddress = null;
            // An explicit proxy URI is used only when the default system proxy is turned off and a
            // host and port are set. Otherwise ProxyAddress stays null.
            if (!proxySettings.Item2.UseDefaultProxy && !string.IsNullOrEmpty(proxySettings.Item2.HostAndPort))
            {
                proxyAddress = new Uri(proxySettings.Item2.HostAndPort);
            }

            switch (configBinding.ToUpper())
            {
                case ("HTTP"):
                    // create a basic http binding
                    binding = new BasicHttpBinding
                    {
                        // Max size 2 GB
                        MaxReceivedMessageSize = Int32.MaxValue,
                        MaxBufferPoolSize = Int32.MaxValue,
                        MaxBufferSize = Int32.MaxValue,
                        // Timeout normal operations after 10 min
                        ReceiveTimeout = new TimeSpan(0, 10, 0),
                        SendTimeout = new TimeSpan(0, 10, 0),
                        // set proxy settings
                        BypassProxyOnLocal = proxySettings.Item2.ByPassForLocal,
                        UseDefaultWebProxy = proxySettings.Item2.UseDefaultProxy,
                        ProxyAddress = proxyAddress
                    };
                    // File operations need special treatment (8 hours)
                    if (isLargeFileOperation)
                    {
                        ((BasicHttpBinding)binding).MaxReceivedMessageSize = Int32.MaxValue;
                        ((BasicHttpBinding)binding).ReceiveTimeout = new TimeSpan(8, 0, 0);
                        ((BasicHttpBinding)binding).SendTimeout = new TimeSpan(8, 0, 0);
                        ((BasicHttpBinding)binding).MaxBufferSize = 67108864;
                        ((BasicHttpBinding)binding).TransferMode = TransferMode.Streamed;
                    }

                    // When default credentials are off, the proxy expects Basic authentication.
                    // The user name and password are set on the factory in
                    // ApplyContextToChannelFactory.
                    if (proxySettings.Item2.UseDefaultCredentials == false)
                    {
                        ((BasicHttpBinding)binding).Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                    }  
                    break;
                case ("HTTPS"):
                    // create a basic http binding
                    binding = new BasicHttpBinding
                    {
                        // Max size 2 GB
                        MaxReceivedMessageSize = Int32.MaxValue,
                        MaxBufferPoolSize = Int32.MaxValue,
                        MaxBufferSize = Int32.MaxValue,
                        // Secure
                        Security = { Mode = BasicHttpSecurityMode.Transport },
                        // Timeout normal operations after 10 min
                        ReceiveTimeout = new TimeSpan(0, 10, 0),
                        SendTimeout = new TimeSpan(0, 10, 0),
                        // set proxy settings
                        BypassProxyOnLocal = proxySettings.Item2.ByPassForLocal,
                        UseDefaultWebProxy = proxySettings.Item2.UseDefaultProxy,
                        ProxyAddress = proxyAddress
                    };
                    // File operations need special treatment (8 hours)
                    if (isLargeFileOperation)
                    {
                        ((BasicHttpBinding)binding).MaxReceivedMessageSize = Int32.MaxValue;
                        ((BasicHttpBinding)binding).ReceiveTimeout = new TimeSpan(8, 0, 0);
                        ((BasicHttpBinding)binding).SendTimeout = new TimeSpan(8, 0, 0);
                        ((BasicHttpBinding)binding).MaxBufferSize = 67108864;
                        ((BasicHttpBinding)binding).TransferMode = TransferMode.Streamed;
                    }

                    if (proxySettings.Item2.UseDefaultCredentials == false)
                    {
                        ((BasicHttpBinding)binding).Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                    }
                    break;
                case ("NETTCP"):
                    // create a basic tcp binding
                    binding = new NetTcpBinding();
                    {
                        // Timeout normal operations after 10 min
                        ((NetTcpBinding)binding).ReceiveTimeout = new TimeSpan(0, 10, 0);
                        ((NetTcpBinding)binding).SendTimeout = new TimeSpan(0, 10, 0);
                    }
                    // File operations need special treatment (8 hours)
                    if (isLargeFileOperation)
                    {
                        ((NetTcpBinding)binding).MaxReceivedMessageSize = Int32.MaxValue;
                        ((NetTcpBinding)binding).ReceiveTimeout = new TimeSpan(8, 0, 0);
                        ((NetTcpBinding)binding).SendTimeout = new TimeSpan(8, 0, 0);
                        ((NetTcpBinding)binding).MaxBufferSize = 67108864;
                        ((NetTcpBinding)binding).TransferMode = TransferMode.Streamed;
                    }
                    break;
            }

            // return a channel factory based on the created binding
            if (binding != null)
            {
                var cf =  new ChannelFactory<T>(binding);
                ApplyContextToChannelFactory(cf);
                return cf;
            }
            // A binding name other than HTTP, HTTPS or NETTCP produces no factory.
            return null;
        }

        /// <summary>
        /// Applies the given galvotor context to the channel factory
        /// </summary>
        /// <param name="factory">The channel factory on which the context should be applied.</param>
        public static void ApplyContextToChannelFactory(ChannelFactory factory)
        {
            // The settings are read before the null check, so this lookup runs even when the
            // factory argument is invalid.
            var credential = Proxies.ProxyManager.GetGalvotorProxySettings();

            if (factory == null) throw new ArgumentException("The channel to apply the galvotor context to was null.");

            if (credential.Item2.UseDefaultCredentials == false)
            {
                // Set user name and password
                var userNameCredential = factory.Endpoint.Behaviors.Find<ClientCredentials>();
                userNameCredential.UserName.UserName = credential.Item2.UserName;
                userNameCredential.UserName.Password = credential.Item2.PassWord;
            }
            else
            {
                // With default credentials on, the ClientCredentials behavior is removed from the
                // endpoint entirely, rather than being left with empty values.
                var credentials = factory.Endpoint.Behaviors.Find<ClientCredentials>();
                factory.Endpoint.Behaviors.Remove(credentials);
            }

            foreach (OperationDescription op in factory.Endpoint.Contract.Operations)
            {
                // The default serializer behavior is swapped for InterceptorOperationBehavior on
                // each operation. This must happen before any channel is opened, because the
                // description is fixed once the factory opens.
                op.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                op.Behaviors.Add(new InterceptorOperationBehavior(op));
            }
        }
    }
}
