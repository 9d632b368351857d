using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace galvotor.Library.WcfClientManager
{
    /// <summary>
    /// Endpoint behavior of every portal client (also usable as a behavior extension in a .config
    /// file): it adds the interceptor that carries the portal's session cookie (Globals.Cookie)
    /// from reply to request.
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
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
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
