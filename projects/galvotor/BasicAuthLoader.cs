/*
 * Holds the state for a paged Unit4 ERP download that authenticates with a user name and password.
 * Download stores the config and the definition source, copies URL and credentials into a nested
 * Unit4Connection, and returns the page sequence from CreatePageEnumerable. Paging state is shared
 * through pageNumber, paging and usePaging, which AppendPageParameter and ApplyPagingDefaults read
 * or reset.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.Unit4Erp;

internal sealed partial class BasicAuthLoader
{
    private bool usePaging;

    /// <summary>
    /// The current page; AppendPageParameter writes this value into the request URL.
    /// </summary>
    public int pageNumber;

    private bool isCompleted;

    public Unit4Paging paging;

    private Unit4ErpConfig config;

    private Unit4Connection settings;

    private IDefinitionSource context;

    public BasicAuthLoader()
    {
    }

    public IEnumerable<string> Download(Unit4ErpConfig parameter, Unit4ErpDownloadType downloadType, Action increaseProgress, IDefinitionSource connectionObject)
    {
        config = parameter;
        settings = new Unit4Connection();
        settings.SetApiUrl(parameter.ApiURL);
        settings.SetUserName(parameter.UserName);
        settings.SetPassword(parameter.Password);
        context = connectionObject;
        // The sequence is built from the stored config, so Download must set config and settings
        // before any page is requested.
        return CreatePageEnumerable(config.ResourceUrl, config.PostContent, downloadType, increaseProgress);
    }

    private void ConfigureClient(RestClient client, Unit4ErpDownloadType downloadType)
    {
    }

    /// <summary>
    /// Picks '&amp;' when the URL already has a query string, e.g. "items" gets "?" but
    /// "items?top=5" gets "&amp;", then appends the formatted page parameter.
    /// </summary>
    private string AppendPageParameter(string url)
    {
        string separator = url.Contains("?") ? "&" : "?";
        return url + separator + string.Format(StringResources.GetString(-373315196), pageNumber);
    }

    /// <summary>
    /// Turns paging off and sets every paging value to 1, so the download is treated as a single
    /// page and progress reads "Page 1 of 1: ".
    /// </summary>
    private void ApplyPagingDefaults(JObject jObject)
    {
        usePaging = false;
        paging = new Unit4Paging();
        paging.PageLimit = 1;
        paging.PageSize = 1;
        paging.PageIndex = 1;
        paging.PageCount = 1;
    }

    private sealed partial class Unit4Connection
    {
        private string apiUrl;

        private string userName;

        private string password;

        public Unit4Connection()
        {
        }

        public void SetApiUrl(string value) { apiUrl = value; }
        public void SetUserName(string value) { userName = value; }
        public void SetPassword(string value) { password = value; }
        public string GetUserName() { return userName; }
        public string GetPassword() { return password; }
    }

    public sealed partial class Unit4Paging
    {
        private int? pageSize;

        private int? pageLimit;

        private int? pageIndex;

        private int? pageCount;

        private string nextLink;

        public Unit4Paging()
        {
        }

        public int? PageSize { get => pageSize; set => pageSize = value; }
        public int? PageLimit { get => pageLimit; set => pageLimit = value; }
        public int? PageIndex { get => pageIndex; set => pageIndex = value; }
        public int? PageCount { get => pageCount; set => pageCount = value; }

        /// <summary>
        /// An unknown page count counts as 0, so paging stops.
        /// </summary>
        public int GetPageCount() { return pageCount.GetValueOrDefault(); }

        /// <summary>
        /// Formats the current position, e.g. index 2 of 5 gives "Page 2 of 5: "; a null value
        /// prints as empty text.
        /// </summary>
        public string CreateProgressMessageText()
        {
            return string.Format("Page {0} of {1}: ", pageIndex, pageCount);
        }
    }
}
