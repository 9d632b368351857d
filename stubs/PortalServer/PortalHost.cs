// Stand-in of the vendor's portal: hosts its four services with BasicHttpBinding on 127.0.0.1 at the
// addresses the program's ProxyManager builds, http://127.0.0.1:<port>/<interface>.svc, over one
// store. Used by Program and, in-process, by test fixtures. Each answer closes its connection: under Mono
// a kept-alive connection was sometimes left unread by the HttpListener, and a later request hung.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using PortalServer.Services;
using PortalServer.Store;
using Dl = galvotor.Library.WcfClientManager.DownloadService;
using Lang = galvotor.Library.WcfClientManager.LanguageService;
using Sync = galvotor.Library.WcfClientManager.SynchronizationService;
using Sys = galvotor.Library.WcfClientManager.SystemService;

namespace PortalServer
{
    public class PortalHost
    {
        public const string Host = "127.0.0.1";

        readonly List<ServiceHost> hosts = new List<ServiceHost>();

        public int Port { get; private set; }
        public PortalStore Store { get; private set; }

        /// <summary>Opens the store in the folder (seeding it when it holds none) and starts the services.</summary>
        public void Start(int port, string dataFolder)
        {
            Port = port;
            Store = new PortalStore(dataFolder);
            Open<Sys.ISystemService>(new SystemService(Store));
            Open<Sync.ISynchronizationService>(new SynchronizationService(Store));
            Open<Dl.IDownloadService>(new DownloadService(Store));
            Open<Lang.ILanguageService>(new LanguageService(Store));
        }

        public string Address<T>()
        {
            return "http://" + Host + ":" + Port + "/" + typeof(T).Name + ".svc";
        }

        void Open<T>(object service)
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                ReceiveTimeout = TimeSpan.FromMinutes(10),
                SendTimeout = TimeSpan.FromMinutes(10)
            };
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(T), binding, Address<T>()).Behaviors.Add(new CloseConnection());
            host.Open();
            hosts.Add(host);
        }

        public void Stop()
        {
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }
            hosts.Clear();
        }

        /// <summary>Adds "Connection: close" to every answer.</summary>
        sealed class CloseConnection : IEndpointBehavior, IDispatchMessageInspector
        {
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
            }
            public void Validate(ServiceEndpoint endpoint) { }

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                var property = new HttpResponseMessageProperty();
                property.Headers["Connection"] = "close";
                reply.Properties[HttpResponseMessageProperty.Name] = property;
            }
        }
    }
}
