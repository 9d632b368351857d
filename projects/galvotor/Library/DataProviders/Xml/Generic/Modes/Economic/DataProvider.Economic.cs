/*
 * Holds the settings for one Economic download: an operation, a filter string, a page size and a
 * download type. It can turn itself into text through XmlHelper.Serialize. There is no AddFilter
 * here, so Filters is only ever assigned whole. GetFileExtension gives the file suffix for the
 * chosen download type.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Economic
{
    public class EconomicDownloadDefinition
    {
        private string operation;
        private string filters;
        /// <summary>
        /// No initializer, so PageSize stays 0 until a caller sets it, unlike the definitions that
        /// default to 100.
        /// </summary>
        private int pageSize;
        private EconomicDownloadType downloadType;

        // Methods

        public EconomicDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            // The whole current object is serialized; set every property first, because the
            // returned text is fixed at this point.
            var economicDownloadDefinition = this;
            return XmlHelper.Serialize<EconomicDownloadDefinition>(economicDownloadDefinition);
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

        public EconomicDownloadType DownloadType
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
                case EconomicDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }
    }
}
