/*
 * Lazily downloads pages from a JSON REST API and yields either the raw body or an extracted part
 * of it. Each pass builds the URL and sends a GET with a bearer token and an optional tenant
 * header. In single-page mode the URL gets a page number from pageCounter, and one kind of base
 * URL is swapped for credentials.TenantUrl. Total-count and rate-limit headers are logged and the
 * response is checked for errors. The body is then reduced to the property named by jsonstep with
 * a capitalized first letter, or turned into an aged receivables report list for one endpoint.
 * isSyncing, pageCounter, throttle and isDownloading carry state between passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Logging;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using galvotor.Library.DataProviders.Xml.Generic.Helpers.Rest;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Xero;

internal sealed partial class XeroPager
{
    private IEnumerable<string> CreateDownloadIterator(string baseUrl, string query, string tenantId, XeroDownloadType downloadType, Action progress, string jsonstep, bool singlePage)
    {
        do
        {
            string urlstring = baseUrl + query;
            // pageCounter serves both as the page number for single-page queries and as the counter
            // checked against the throttle's request limit.
            pageCounter = pageCounter + 1;
            // With a request limit of 60 the 61st pass ends the sequence with isSyncing cleared;
            // single-page runs skip this check.
            if (!singlePage && throttle != null && pageCounter > throttle.GetRequestLimit())
            {
                isSyncing = false;
                yield break;
            }
            if (singlePage)
            {
                // The joining text differs by whether query is empty: with a query the page number
                // follows it, otherwise it follows the base URL directly.
                if (!String.IsNullOrEmpty(query))
                    urlstring = baseUrl + query + StringResources.GetString(-373325761) + pageCounter.ToString();
                else
                    urlstring = baseUrl + StringResources.GetString(-373325792) + pageCounter.ToString();
            }
            // For base URLs with this ending, the URL built above, page number included, is
            // replaced by the tenant URL from the credentials.
            if (baseUrl.EndsWith(StringResources.GetString(-373325355)))
            {
                urlstring = credentials.TenantUrl;
            }
            var client = new RestClient(urlstring);
            var request = new RestRequest();
            client.DefaultParameters.Clear();
            var accesstoken = credentials.AccessToken;
            if (!String.IsNullOrEmpty(accesstoken))
            {
                request.AddHeader("Authorization", "Bearer " + accesstoken);
            }
            if (!String.IsNullOrEmpty(tenantId))
                request.AddHeader("xero-tenant-id", tenantId);
            request.Method = Method.GET;
            // AuthorizeRequest runs once before the call and is also passed to RetryRestCall as
            // its delegate, on top of the bearer header set above.
            AuthorizeRequest(request);
            IRestResponse response = RestHelper.RetryRestCall(client, request, progress, downloadContext, AuthorizeRequest);
            // The header scan is skipped for a null response, while logging and error checking
            // below still receive it.
            if (response != null)
            {
                // A missing header or a null Headers collection gives null; the info line is
                // logged if at least one value is present, with absent ones shown as 0.
                var totalNumberHeader = response.Headers?.Where(x => x.Name == "X-Total").Select(x => x.Value).FirstOrDefault()?.ToString().ToNullableInt();
                var restRateLimitMinute = response.Headers?.Where(x => x.Name == "X-Rate-Limit-minute").Select(x => x.Value).FirstOrDefault()?.ToString().ToNullableInt();
                var restRateLimitDay = response.Headers?.Where(x => x.Name == "X-Rate-Limit-day").Select(x => x.Value).FirstOrDefault()?.ToString().ToNullableInt();

                if (totalNumberHeader != null || restRateLimitMinute != null || restRateLimitDay != null)
                {
                    var info = string.Format(StringResources.GetString(-373325316), totalNumberHeader ?? 0, restRateLimitMinute ?? 0, restRateLimitDay ?? 0);
                    Logger.Instance.Info(info);
                }
            }
            //check for errors
            RestHelper.LogResponse(response);
            RestHelper.CheckForErrors(client, response);
            isDownloading = true;
            InitializeThrottle(null);
            // Clearing isSyncing in single-page mode makes the do-while stop after this page is
            // yielded.
            if (singlePage)
                isSyncing = false;

            string returnValue = response.Content;
            // For this base URL ending, jsonstep is replaced with a fixed property name before
            // capitalization.
            if (baseUrl.EndsWith(StringResources.GetString(-373325504)))
            {
                jsonstep = StringResources.GetString(-373325469);
            }
            // The property name is jsonstep with its first character upper-cased, e.g. invoices
            // becomes Invoices; an empty jsonstep throws here.
            string firstCharUpperStep = jsonstep[0].ToString();
            string firstCharUpperStepFixed = firstCharUpperStep.ToUpper() + jsonstep.Substring(1);
            // For tenant-URL requests the raw body is yielded before the JSON extraction below.
            if (baseUrl.EndsWith(StringResources.GetString(-373325355)))
            {
                yield return returnValue;
            }
            JObject objXObj = JObject.Parse(returnValue);
            // When the property is absent, the unmodified body is yielded.
            if (objXObj.ContainsKey(firstCharUpperStepFixed))
            {
                if (baseUrl.EndsWith(StringResources.GetString(-373325504)))
                {
                    // For the report endpoint the parsed JSON and the query yield a list of report
                    // objects, which is serialized back to a JSON string.
                    List<NewAgedReceivablesReport> report = ParseAgedReceivablesReport(query, objXObj);
                    returnValue = JsonConvert.SerializeObject(report);
                }
                else
                {
                    returnValue = objXObj.GetValue(firstCharUpperStepFixed).ToString();
                }
            }
            yield return returnValue;
        } while (isSyncing);
    }
}
