/*
 * Prepares an Adfinity Online download. Enumerate copies the connection settings into a
 * credentials object, builds a Base64 authorization value from the user name and password, and
 * remembers the definition source. It then hands the resource URL and filter to EnumerateResources
 * and returns that method's strings to the caller. ApplyPaging records a fixed single-page state,
 * so this pager never reports further pages.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Webservices.AdfinityOnline;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline;
using System.Text;

internal sealed partial class AdfinityOnlinePager
{
    private bool hasMorePages;
    public int pageIndex;
    private bool pagingLoaded;
    public AdfinityOnlineList paging;
    private AdfinityOnlineConfig config;
    private AdfinityOnlineCredentials credentials;
    private string authHeader;
    private IDefinitionSource context;

    public IEnumerable<string> Enumerate(AdfinityOnlineConfig config, AdfinityOnlineDownloadType downloadType, Action action, bool pagingMode, int startPage, IDefinitionSource source)
    {
        this.config = config;
        credentials = new AdfinityOnlineCredentials();
        credentials.ApiUrl = config.ApiURL;
        credentials.Database = config.AdfinityDatabase;
        credentials.EnvironmentNumber = config.AdfinityEnvirmentNumber;
        credentials.UserName = config.UserName;
        credentials.Password = config.Password;
        context = source;

        // The user name and password are placed into a resource format string, then encoded as
        // UTF-8 and converted to Base64.
        authHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format(StringResources.GetString(-373315504), this.config.UserName, this.config.Password)));

        return EnumerateResources(this.config.ResourceUrl, this.config.Filter, downloadType, action, pagingMode, startPage);
    }

    private void ApplyPaging(JObject jObject)
    {
        // The JSON argument is ignored; every call resets to one page of one item, with
        // hasMorePages false.
        hasMorePages = false;
        paging = new AdfinityOnlineList();
        paging.pages = 1;
        paging.page = 1;
        paging.limit = 1;
        paging.total = 1;
    }

    private sealed class AdfinityOnlineCredentials
    {
        public string ApiUrl { get; set; }
        public string Database { get; set; }
        public string EnvironmentNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
