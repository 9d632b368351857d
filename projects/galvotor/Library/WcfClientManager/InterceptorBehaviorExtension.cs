using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace galvotor.Library.WcfClientManager
{
    /// <summary>
    /// Endpoint behavior of every portal client (also usable as a behavior extension in a .config
    /// file): it adds the interceptor that carries the portal's session cookie (Globals.Cookie)
    /// from reply to request, and that makes each call without the caller's SynchronizationContext.
    /// </summary>
    public class InterceptorBehaviorExtension : BehaviorExtensionElement, IEndpointBehavior
    {
        public override Type BehaviorType
        {
            get { return typeof(InterceptorBehaviorExtension); }
        }

        protected override object CreateBehavior()
        {
            return new InterceptorBehaviorExtension();
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new CookieInterceptor());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        /// Sends Globals.Cookie as the Cookie header of each HTTP request and keeps a Set-Cookie
        /// header of a reply in Globals.Cookie. Non-HTTP bindings carry no such headers and are
        /// left as they are.
        /// Mono's HTTP transport continues on the SynchronizationContext of the thread that starts
        /// the request: on a UI thread (a window was made on it), which waits in this very call,
        /// that continuation never runs, the reply is left unread and the call hangs. So the
        /// request goes out without it, and the reply puts it back (after a failed call the thread
        /// has none until the next control made on it installs one).
        /// </summary>
        private sealed class CookieInterceptor : IClientMessageInspector
        {
            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                string cookie = Globals.Cookie;
                if (!string.IsNullOrEmpty(cookie))
                {
                    object property;
                    HttpRequestMessageProperty httpRequest;
                    if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                    {
                        httpRequest = (HttpRequestMessageProperty)property;
                    }
                    else
                    {
                        httpRequest = new HttpRequestMessageProperty();
                        request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
                    }
                    httpRequest.Headers["Cookie"] = cookie;
                }
                SynchronizationContext context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                return context;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                SynchronizationContext.SetSynchronizationContext((SynchronizationContext)correlationState);
                object property;
                if (reply != null && reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property))
                {
                    string setCookie = ((HttpResponseMessageProperty)property).Headers["Set-Cookie"];
                    if (!string.IsNullOrEmpty(setCookie))
                    {
                        Globals.Cookie = setCookie;
                    }
                }
            }
        }
    }
}
