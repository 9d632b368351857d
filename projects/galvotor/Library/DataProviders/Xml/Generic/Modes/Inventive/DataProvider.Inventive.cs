/*
 * Holds the settings for one Inventive download: an operation, a filter string, a page size and a
 * download type. It turns itself into text through XmlHelper.Serialize. There is no AddFilter, so
 * Filters is set in one assignment. GetFileExtension supplies the output suffix.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive
{
    public class InventiveDownloadDefinition
    {
        private string operation;
        private string filters;
        /// <summary>
        /// Left uninitialized, so a new definition has PageSize 0 until a caller assigns one.
        /// </summary>
        private int pageSize;
        private InventiveDownloadType downloadType;

        // Methods

        public InventiveDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            // Serializes the instance as it stands now; properties set after this call are not in
            // the returned text.
            var inventiveDownloadDefinition = this;
            return XmlHelper.Serialize<InventiveDownloadDefinition>(inventiveDownloadDefinition);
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

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public InventiveDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// All download types give ".json". Get is listed only for clarity.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case InventiveDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

    }

}
