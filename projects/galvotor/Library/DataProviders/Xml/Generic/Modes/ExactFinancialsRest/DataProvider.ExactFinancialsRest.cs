/*
 * Holds the settings for one ExactFinancialsRest download: an operation, a comma-joined filter
 * list, a paging flag and a download type. SerializeToDownloadDefinitionText hands the whole
 * object to XmlHelper.Serialize and returns the text. AddFilter appends filters one at a time.
 * GetFileExtension picks the output suffix from DownloadType.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest
{
    public class ExactFinancialsRestDownloadDefinition
    {
        private string operation;
        private string filters;
        /// <summary>
        /// Defaults to false, so paging is off unless UsePaging is set.
        /// </summary>
        private bool usePaging;
        private ExactFinancialsRestDownloadType downloadType;

        // Methods

        public ExactFinancialsRestDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var exactFinancialsRestDownloadDefinition = this;
            return XmlHelper.Serialize<ExactFinancialsRestDownloadDefinition>(exactFinancialsRestDownloadDefinition);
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

        public ExactFinancialsRestDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Get and every other download type return ".json"; the Get case only makes that mapping
        /// visible.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case ExactFinancialsRestDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Appends with a comma separator, except when Filters has no visible text. For example,
        /// starting from null, adding "a" and then "b" yields "a,b". Whitespace-only Filters is
        /// treated as empty, but its whitespace is kept ahead of the new filter.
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
