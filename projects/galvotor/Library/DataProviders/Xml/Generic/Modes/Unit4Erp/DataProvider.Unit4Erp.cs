/*
 * Holds the settings for one Unit4Erp download: an operation, a comma-joined filter list and a
 * download type. It serializes itself to text through XmlHelper.Serialize. AddFilter appends
 * filters, and GetFileExtension supplies the file suffix for the download type.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Unit4Erp
{
    public class Unit4ErpDownloadDefinition
    {
        private string operation;
        private string filters;
        private Unit4ErpDownloadType downloadType;

        // Methods

        public Unit4ErpDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var unit4ErpDownloadDefinition = this;
            return XmlHelper.Serialize<Unit4ErpDownloadDefinition>(unit4ErpDownloadDefinition);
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

        public Unit4ErpDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Every download type, Get included, returns ".json".
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case Unit4ErpDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Concatenates with a comma between entries and none before the first. For example, with
        /// Filters null, adding "k" then "m" gives "k,m". A whitespace-only Filters is treated as
        /// empty, yet its whitespace stays before the new entry.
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
