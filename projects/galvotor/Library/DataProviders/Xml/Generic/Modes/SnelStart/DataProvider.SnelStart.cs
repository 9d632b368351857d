/*
 * Holds the settings for one SnelStart download: an operation, a comma-joined filter list, an
 * OData paging flag and a download type. SerializeToDownloadDefinitionText passes the whole object
 * to XmlHelper.Serialize. AddFilter accumulates filters one at a time. GetFileExtension picks the
 * output suffix from DownloadType.
 */
using System.Diagnostics.Contracts;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataReaders.Xml.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.SnelStart
{
    public class SnelStartDownloadDefinition
    {
        private string operation;
        private string filters;
        /// <summary>
        /// Defaults to false, so OData paging stays off unless UseOdataPaging is set.
        /// </summary>
        private bool useOdataPaging;
        private SnelStartDownloadType downloadType;

        // Methods

        public SnelStartDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var snelStartDownloadDefinition = this;
            return XmlHelper.Serialize<SnelStartDownloadDefinition>(snelStartDownloadDefinition);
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

        public bool UseOdataPaging
        {
            get { return useOdataPaging; }
            set { useOdataPaging = value; }
        }

        public SnelStartDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Get and all other types map to ".json"; the switch currently has a single result.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case SnelStartDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Adds a leading comma only when Filters already has visible text. For example, starting
        /// from null, AddFilter("a") gives "a", then AddFilter("b") gives "a,b". Whitespace-only
        /// Filters is treated as empty but kept in front of the new filter.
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
