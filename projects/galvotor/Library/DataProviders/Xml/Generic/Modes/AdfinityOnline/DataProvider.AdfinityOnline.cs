/*
 * Holds the settings for one AdfinityOnline download: an operation, a comma-joined filter list, a
 * paging flag with a page size, and a download type. SerializeToDownloadDefinitionText passes the
 * whole object to XmlHelper.Serialize and returns the resulting text, so it reflects whatever the
 * properties hold at the time of the call. AddFilter builds Filters up one entry at a time.
 * GetFileExtension picks the file suffix from DownloadType.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline
{
    public class AdfinityOnlineDownloadDefinition
    {
        private string operation;
        private string filters;
        private bool usePaging;
        /// <summary>
        /// Starts at 100, so a definition that never sets PageSize still carries a page size of
        /// 100.
        /// </summary>
        private int pageSize = 100;
        private AdfinityOnlineDownloadType downloadType;

        // Methods

        public AdfinityOnlineDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            // The live instance is passed, not a snapshot, so later property changes show up only
            // in a later call.
            var adfinityOnlineDownloadDefinition = this;
            return XmlHelper.Serialize<AdfinityOnlineDownloadDefinition>(adfinityOnlineDownloadDefinition);
        }

        public string Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public string Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        public bool UsePaging
        {
            get { return usePaging; }
            set { usePaging = value; }
        }

        public int PageSize
        {

            get { return pageSize; }
            set { pageSize = value; }
        }

        public AdfinityOnlineDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Every download type, including ones added later, currently maps to ".json". The
        /// Get case only makes that mapping explicit.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case AdfinityOnlineDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Adds a comma before the new filter only when Filters already has visible text. For
        /// example, with Filters null, AddFilter("a") gives "a", because concatenating onto null
        /// treats it as empty; then AddFilter("b") gives "a,b". A Filters of only spaces counts as
        /// empty, but its spaces stay in front of the new filter.
        /// </summary>
        public void AddFilter(string filter)
        {
            if (string.IsNullOrWhiteSpace(Filters))
            {
                Filters += filter;
            }
            else
            {
                Filters += "," + filter;
            }

        }

    }

}
