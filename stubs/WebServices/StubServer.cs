// Local stand-in of the web services the data providers call (not the vendors' services): a small
// HTTP/1.1 server on 127.0.0.1, plain or over TLS with the self-signed certificate localhost.pfx.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace galvotor.Stubs.WebServices
{
    /// <summary>One HTTP request as the server received it.</summary>
    public sealed class StubRequest
    {
        public string Method { get; internal set; }
        /// <summary>Path and query as sent, e.g. "/odata/Products?$top=2".</summary>
        public string RawUrl { get; internal set; }
        public string Path => RawUrl.Split('?')[0];
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body { get; internal set; }

        /// <summary>The query arguments, unescaped.</summary>
        public Dictionary<string, string> Query
        {
            get
            {
                var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                var i = RawUrl.IndexOf('?');
                if (i < 0) return result;
                foreach (var part in RawUrl.Substring(i + 1).Split('&'))
                {
                    if (part.Length == 0) continue;
                    var eq = part.IndexOf('=');
                    var key = Uri.UnescapeDataString((eq < 0 ? part : part.Substring(0, eq)).Replace('+', ' '));
                    result[key] = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                }
                return result;
            }
        }

        public string Header(string name) => Headers.TryGetValue(name, out var value) ? value : null;
    }

    /// <summary>The answer to a request.</summary>
    public sealed class StubResponse
    {
        public int Status { get; set; } = 200;
        public string ContentType { get; set; } = "text/plain; charset=utf-8";
        public string Body { get; set; } = "";
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public static StubResponse Text(int status, string body, string contentType = "text/plain; charset=utf-8")
            => new StubResponse { Status = status, Body = body, ContentType = contentType };
    }

    /// <summary>
    /// Serves the registered services, chosen by the longest matching path prefix; every request is
    /// kept in <see cref="Requests"/>. Each connection carries one request ("Connection: close").
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly X509Certificate2 _certificate;
        private readonly List<KeyValuePair<string, Func<StubRequest, StubResponse>>> _routes = new List<KeyValuePair<string, Func<StubRequest, StubResponse>>>();
        private readonly Thread _thread;
        private volatile bool _stopped;

        public StubServer(bool useTls)
        {
            if (useTls)
                _certificate = LoadCertificate();
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _thread = new Thread(AcceptLoop) { IsBackground = true, Name = "StubServer:" + Port };
            _thread.Start();
        }

        public int Port { get; }

        /// <summary>"127.0.0.1:port", the host part of the addresses.</summary>
        public string HostAndPort => "127.0.0.1:" + Port;

        public string BaseUrl => (_certificate != null ? "https://" : "http://") + HostAndPort;

        /// <summary>The certificate that the server shows over TLS (null without TLS).</summary>
        public X509Certificate2 Certificate => _certificate;

        public ConcurrentQueue<StubRequest> Requests { get; } = new ConcurrentQueue<StubRequest>();

        public void Map(string pathPrefix, Func<StubRequest, StubResponse> handler)
        {
            lock (_routes)
                _routes.Add(new KeyValuePair<string, Func<StubRequest, StubResponse>>(pathPrefix, handler));
        }

        public static X509Certificate2 LoadCertificate()
        {
            using (var stream = typeof(StubServer).Assembly.GetManifestResourceStream("localhost.pfx"))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new X509Certificate2(memory.ToArray(), "stub", X509KeyStorageFlags.Exportable);
            }
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (_certificate != null)
                    {
                        var ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    using (stream)
                    {
                        var request = ReadRequest(stream);
                        if (request == null) return;
                        Requests.Enqueue(request);
                        StubResponse response;
                        try { response = Dispatch(request); }
                        catch (Exception ex) { response = StubResponse.Text(500, ex.ToString()); }
                        WriteResponse(stream, response);
                    }
                }
            }
            catch (Exception)
            {
                // A client that goes away mid-request ends only its own connection.
            }
        }

        private StubResponse Dispatch(StubRequest request)
        {
            Func<StubRequest, StubResponse> handler = null;
            lock (_routes)
                handler = _routes.Where(r => request.Path.StartsWith(r.Key, StringComparison.OrdinalIgnoreCase))
                                 .OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
            return handler == null ? StubResponse.Text(404, "No service at " + request.Path) : handler(request);
        }

        private static string ReadLine(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n') break;
                if (b != '\r') bytes.Add((byte)b);
            }
            if (b < 0 && bytes.Count == 0) return null;
            return Encoding.ASCII.GetString(bytes.ToArray());
        }

        private static StubRequest ReadRequest(Stream stream)
        {
            var first = ReadLine(stream);
            if (string.IsNullOrEmpty(first)) return null;
            var parts = first.Split(' ');
            var request = new StubRequest { Method = parts[0], RawUrl = parts[1] };
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                var colon = line.IndexOf(':');
                // A repeated header field keeps only its last value here, while HTTP/1.1 treats
                // repeated fields as one comma-separated list.
                if (colon > 0) request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            if (string.Equals(request.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }
            var body = new MemoryStream();
            if (int.TryParse(request.Header("Content-Length"), out var length))
            {
                var buffer = new byte[length];
                var read = 0;
                while (read < length)
                {
                    var n = stream.Read(buffer, read, length - read);
                    if (n <= 0) break;
                    read += n;
                }
                body.Write(buffer, 0, read);
            }
            else if (string.Equals(request.Header("Transfer-Encoding"), "chunked", StringComparison.OrdinalIgnoreCase))
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0)
                {
                    var buffer = new byte[size];
                    var read = 0;
                    while (read < size) read += stream.Read(buffer, read, size - read);
                    body.Write(buffer, 0, size);
                    ReadLine(stream);
                }
                ReadLine(stream);
            }
            request.Body = Encoding.UTF8.GetString(body.ToArray());
            return request;
        }

        private static void WriteResponse(Stream stream, StubResponse response)
        {
            var body = Encoding.UTF8.GetBytes(response.Body ?? "");
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(response.Status).Append(' ').Append(Reason(response.Status)).Append("\r\n");
            head.Append("Content-Type: ").Append(response.ContentType).Append("\r\n");
            foreach (var header in response.Headers)
                head.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
            head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            head.Append("Connection: close\r\n\r\n");
            var headBytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(headBytes, 0, headBytes.Length);
            // The body is written for every method, HEAD included, while HTTP/1.1 answers HEAD
            // with the header only.
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 404: return "Not Found";
                case 500: return "Internal Server Error";
                // Codes not listed get the reason phrase "Status", not their standard phrase such
                // as "Forbidden" for 403.
                default: return "Status";
            }
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
        }
    }
}
