using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebApiServer
{
    /// <summary>
    /// Stand-in of a paged JSON list API on 127.0.0.1 (e.g. the easyBill REST API the generic
    /// provider's EasyBill mode reads): GET {BaseUrl}/{resource}?pageSize=n[&amp;page=p] answers
    /// {"page":p,"pages":..,"limit":n,"total":..,"&lt;itemsKey&gt;":[..]} with the items of that page.
    /// A request without a header whose value holds the API key gets 401, an unknown resource 404.
    /// </summary>
    public sealed class PagedJsonApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, List<string>> resources = new Dictionary<string, List<string>>();
        private readonly List<string> requests = new List<string>();
        private readonly Thread thread;

        /// <param name="itemsKey">name of the member that holds the page's items</param>
        /// <param name="apiKey">the key a request must carry in one of its header values</param>
        /// <param name="host">address to listen on</param>
        /// <param name="port">port to listen on; 0 picks a free one</param>
        public PagedJsonApiServer(string itemsKey, string apiKey, string host = "127.0.0.1", int port = 0)
        {
            ItemsKey = itemsKey;
            ApiKey = apiKey;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Parse(host), 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = string.Format("http://{0}:{1}/rest/v1", host, port);
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "PagedJsonApiServer" };
            thread.Start();
        }

        public string BaseUrl { get; }
        public string ItemsKey { get; }
        public string ApiKey { get; }

        /// <summary>
        /// Path and query of every request received, in order.
        /// </summary>
        public IList<string> Requests
        {
            get { lock (requests) { return requests.ToList(); } }
        }

        /// <summary>
        /// Serves the given JSON objects under {BaseUrl}/{name}.
        /// </summary>
        public void AddResource(string name, params string[] jsonItems)
        {
            lock (resources) { resources[name] = jsonItems.ToList(); }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, "{\"error\":\"" + e.Message.Replace("\"", "'") + "\"}");
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            lock (requests) { requests.Add(request.Url.PathAndQuery); }

            bool authorized = request.Headers.AllKeys.Any(name => (request.Headers[name] ?? string.Empty).Contains(ApiKey));
            if (!authorized)
            {
                Write(context.Response, 401, "{\"message\":\"Unauthorized\"}");
                return;
            }

            string resource = request.Url.AbsolutePath.TrimEnd('/');
            string prefix = new Uri(BaseUrl).AbsolutePath + "/";
            List<string> items = null;
            if (resource.StartsWith(prefix))
            {
                lock (resources) { resources.TryGetValue(resource.Substring(prefix.Length), out items); }
            }
            if (items == null)
            {
                Write(context.Response, 404, "{\"message\":\"Not found\"}");
                return;
            }

            int limit = int.TryParse(request.QueryString["pageSize"], out int size) && size > 0 ? size : 100;
            int page = int.TryParse(request.QueryString["page"], out int number) && number > 0 ? number : 1;
            int pages = Math.Max(1, (items.Count + limit - 1) / limit);
            string pageItems = string.Join(",", items.Skip((page - 1) * limit).Take(limit));
            Write(context.Response, 200, string.Format("{{\"page\":{0},\"pages\":{1},\"limit\":{2},\"total\":{3},\"{4}\":[{5}]}}",
                page, pages, limit, items.Count, ItemsKey, pageItems));
        }

        private static void Write(HttpListenerResponse response, int status, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
