using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Library.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest
{
    /// <summary>
    /// Shared REST plumbing of the downloaders: URL building, running a request (with a second try
    /// after authorizing when the service answers 401), error checks, logging, and writing a
    /// downloaded page into the reader's source file.
    /// </summary>
    internal static class RestHelper
    {
        /// <summary>
        /// Attempts of RetryRestCall for answers that may pass on a later try (429, 5xx, no answer).
        /// </summary>
        private const int MaxAttempts = 3;

        /// <summary>
        /// Joins a base address and a relative path with exactly one '/'; e.g. "https://h/api/" and
        /// "/items" give "https://h/api/items".
        /// </summary>
        public static string CombineUrl(string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return baseUrl;
            }
            return (baseUrl ?? string.Empty).TrimEnd('/') + "/" + path.TrimStart('/');
        }

        public static string CreateResourceUrl(string serviceUrl, string operation)
        {
            return CombineUrl(serviceUrl, operation);
        }

        public static string AppendRestPath(string url, string path)
        {
            return CombineUrl(url, path);
        }

        /// <summary>
        /// Resolves the operation against the service address; an operation that is an absolute URL
        /// is used as it is.
        /// </summary>
        public static string GetUriFromAddressOperation(string address, string operation)
        {
            if (Uri.TryCreate(operation, UriKind.Absolute, out Uri absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
            {
                return absolute.ToString();
            }
            return CombineUrl(address, operation);
        }

        /// <summary>
        /// Runs the request once; when the service answers 401 and an authorize action is given, it
        /// authorizes the request and runs it again. The callback runs after the request.
        /// </summary>
        public static IRestResponse Execute(RestClient client, RestRequest request, Action callback, IDefinitionSource source, Action<RestRequest> authorize)
        {
            IRestResponse response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.Unauthorized && authorize != null)
            {
                Logger.Instance.Debug("Unauthorized, authorizing and repeating the request to " + client.BaseUrl);
                authorize(request);
                response = client.Execute(request);
            }
            callback?.Invoke();
            return response;
        }

        /// <summary>
        /// Like Execute, but repeats the request up to three times in all while the service gives
        /// no answer, answers 429 or a 5xx status, waiting as a Retry-After header says (else one
        /// second, doubled each time).
        /// </summary>
        public static IRestResponse RetryRestCall(RestClient client, RestRequest request, Action callback, IDefinitionSource source, Action<RestRequest> authorize)
        {
            IRestResponse response = null;
            TimeSpan wait = TimeSpan.FromSeconds(1);
            for (int attempt = 1; attempt <= MaxAttempts; attempt++)
            {
                response = Execute(client, request, callback, source, authorize);
                int status = (int)response.StatusCode;
                bool transient = response.ResponseStatus != ResponseStatus.Completed || status == 429 || status >= 500;
                if (!transient || attempt == MaxAttempts)
                {
                    break;
                }
                string retryAfter = response.Headers?.FirstOrDefault(h => string.Equals(h.Name, "Retry-After", StringComparison.OrdinalIgnoreCase))?.Value?.ToString();
                TimeSpan pause = int.TryParse(retryAfter, out int seconds) ? TimeSpan.FromSeconds(seconds) : wait;
                Logger.Instance.Info(string.Format("Request to {0} failed ({1} {2}), retry {3} in {4} s", client.BaseUrl, status, response.ErrorMessage, attempt, pause.TotalSeconds));
                Thread.Sleep(pause);
                wait = TimeSpan.FromTicks(wait.Ticks * 2);
            }
            return response;
        }

        public static void LogResponse(IRestResponse response)
        {
            if (response == null)
            {
                Logger.Instance.Debug("No response");
                return;
            }
            Logger.Instance.Debug(string.Format("Response {0} from {1}: {2} ({3}), {4} characters",
                response.Request?.Method, response.ResponseUri, (int)response.StatusCode, response.StatusDescription, response.Content?.Length ?? 0));
        }

        /// <summary>
        /// Throws when there is no response or it is not successful; the message holds the address,
        /// the status, the transport error and the body the service returned.
        /// </summary>
        public static void CheckForErrors(RestClient client, IRestResponse response)
        {
            if (response != null && response.IsSuccessful)
            {
                return;
            }
            string message = string.Format("The Rest API call to '{0}' returned an error.", response?.ResponseUri ?? client.BaseUrl);
            if (response == null)
            {
                message += Environment.NewLine + "No response.";
                throw new XmlGenericDataProviderException(message);
            }
            message += Environment.NewLine + string.Format("StatusCode= {0} ({1}), StatusDescription= {2}", (int)response.StatusCode, response.StatusCode, response.StatusDescription);
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                message += Environment.NewLine + "Error: " + response.ErrorMessage;
            }
            if (!string.IsNullOrEmpty(response.Content))
            {
                message += Environment.NewLine + "Content: " + response.Content;
            }
            Logger.Instance.Error(message);
            throw new XmlGenericDataProviderException(message, response.ErrorException);
        }

        /// <summary>
        /// Writes one downloaded page into the definition's source file, where the reader loads it
        /// from. For JSON the items of a top-level array are written comma-separated, the form the
        /// reader turns into one record per item. Returns false when there is no content.
        /// </summary>
        public static bool ProcessResultContentForXmlFile(XmlFileDefinition fileDefinition, string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return false;
            }
            string text = content;
            if (fileDefinition.FileType == XmlFileDefinition.XmlFileTypeEnum.XmlJson)
            {
                JToken token = JToken.Parse(content);
                if (token is JArray array)
                {
                    text = string.Join(",", array.Select(item => item.ToString(Formatting.None)));
                }
            }
            File.WriteAllText(fileDefinition.SourceFile, text);
            return true;
        }
    }
}
