/*
 * Builds lazy, paged GET downloads for the economic web service. Download stores the config and
 * the definition source, then hands back CreatePageEnumerable, which calls AddAuthHeaders for each
 * request and ReadPaging for each response. The fields isLoaded, lastPageItemCount, pageNumber and
 * paging hold state between pages, and nothing here resets them when Download is called again on
 * the same instance. EconomicDownloader reads the public pageNumber for file numbering and paging
 * for status text.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Web;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Economic;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Economic;

internal sealed partial class EconomicPager
{
    private bool isLoaded;

    private long lastPageItemCount;

    /// <summary>
    /// Starts at 0 and rises by one after each page is parsed. It carries over into later Download
    /// calls on the same pager.
    /// </summary>
    public int pageNumber;

    /// <summary>
    /// Stays null until the first page is parsed, so callers reach it through null-conditional
    /// access.
    /// </summary>
    public EconomicPaging paging;

    private EconomicConfig config;

    private IDefinitionSource context;

    public EconomicPager()
    {
    }

    public IEnumerable<string> Download(EconomicConfig parameter, EconomicDownloadType downloadType, Action increaseProgress, int pageSize, IDefinitionSource connectionObject)
    {
        // The config is stored before the enumerable is returned, because AddAuthHeaders reads it
        // on every request. No request is sent until the caller iterates.
        config = parameter;
        context = connectionObject;
        return CreatePageEnumerable(config.ResourceUrl, config.Filter, downloadType, increaseProgress, pageSize);
    }

    /// <summary>
    /// Sets the two auth headers according to application type. For the galvotor and custom-app types
    /// with an empty AccessId, no headers are added and there is no error.
    /// </summary>
    private void AddAuthHeaders(RestRequest request)
    {
        switch (config.ApplicationType)
        {
            case XmlGenericConnectionObject.EconomicApplicationTypeEnum.Demo:
                // Demo sends the same fixed value in both headers.
                request.AddHeader(StringResources.GetString(-373314938), StringResources.GetString(-373314895));
                request.AddHeader(StringResources.GetString(-373314908), StringResources.GetString(-373314895));
                return;
            case XmlGenericConnectionObject.EconomicApplicationTypeEnum.galvotor:
                if (!string.IsNullOrEmpty(config.AccessId))
                {
                    request.AddHeader(StringResources.GetString(-373314938), StringResources.GetString(-373314984));
                    request.AddHeader(StringResources.GetString(-373314908), config.AccessId ?? string.Empty);
                    return;
                }
                // Leaving the switch here sends the request with no auth headers.
                break;
            case XmlGenericConnectionObject.EconomicApplicationTypeEnum.UseCustomApp:
                if (!string.IsNullOrEmpty(config.AccessId))
                {
                    // A custom app sends its client secret in the first header and its AccessId in
                    // the second.
                    request.AddHeader(StringResources.GetString(-373314938), config.ClientSecret);
                    request.AddHeader(StringResources.GetString(-373314908), config.AccessId ?? string.Empty);
                    return;
                }
                break;
            // An unknown application type throws, so any new enum value needs a case here.
            default:
                throw new NotImplementedException(StringResources.GetString(-373315049) + config.ApplicationType);
        }
    }

    /// <summary>
    /// Reads paging metadata from the response. The limit comes from the next link's query when
    /// there is one, and otherwise from a fixed default.
    /// </summary>
    private void ReadPaging(JToken token)
    {
        string nextUrl = token.SelectToken(StringResources.GetString(-373315012))?.ToString();
        string limitText;
        string offsetText = token.SelectToken(StringResources.GetString(-373315025))?.ToString();
        string totalText = token.SelectToken(StringResources.GetString(-373314593))?.ToString();
        string indexText = token.SelectToken(StringResources.GetString(-373314610))?.ToString();
        // This default holds only when there is no next link. If the link's query lacks the
        // parameter, Get returns null and int.Parse throws.
        limitText = StringResources.GetString(-373314576);
        if (nextUrl != null)
        {
            // A relative or malformed next link makes the Uri constructor throw.
            Uri uri = new Uri(nextUrl);
            limitText = HttpUtility.ParseQueryString(uri.Query).Get(StringResources.GetString(-373314568));
        }
        // The object is assigned before parsing, so a later int.Parse failure leaves paging with
        // only some values set.
        paging = new EconomicPaging();
        // int.Parse throws when offset, total or index is missing, because null passes straight
        // through.
        paging.Limit = int.Parse(limitText);
        paging.Offset = int.Parse(offsetText);
        paging.TotalPages = int.Parse(totalText);
        paging.PageIndex = int.Parse(indexText);
    }

    public sealed partial class EconomicPaging
    {
        private int? offset;

        private int? limit;

        private int? totalPages;

        private int? pageIndex;

        private string nextUrl;

        public EconomicPaging()
        {
        }

        public int? Offset { get => offset; set => offset = value; }
        public int? Limit { get => limit; set => limit = value; }
        public int? TotalPages { get => totalPages; set => totalPages = value; }
        public int? PageIndex { get => pageIndex; set => pageIndex = value; }

        /// <summary>
        /// Unset values print as empty. For example, PageIndex 2, TotalPages 5, Limit 100 and
        /// Offset 200 give "Page 2 of 5 (100 per page from 200): ".
        /// </summary>
        public string GetStatusText()
        {
            return string.Format("Page {0} of {1} ({2} per page from {3}): ", pageIndex, totalPages, limit, offset);
        }
    }
}
