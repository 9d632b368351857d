/*
 * Holds the settings for one Logic4 download: an operation, a comma-joined filter list and a
 * download type. It can serialize itself to text through XmlHelper.Serialize. AddFilter grows the
 * filter list, and GetFileExtension maps the download type to a file suffix.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Logic4
{
    public class Logic4DownloadDefinition
    {
        private string operation;
        private string filters;
        private Logic4DownloadType downloadType;

        // Methods

        public Logic4DownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var logic4DownloadDefinition = this;
            return XmlHelper.Serialize<Logic4DownloadDefinition>(logic4DownloadDefinition);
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

        public Logic4DownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Both the Get case and the default return ".json", so every download type currently gets
        /// that suffix.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case Logic4DownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Puts a comma between filters but not before the first. For example, with Filters null,
        /// AddFilter("p") gives "p" and a following AddFilter("q") gives "p,q". Filters of only
        /// whitespace counts as empty, and that whitespace stays before the new filter.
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
