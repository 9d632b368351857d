/*
 * Holds a request type and a filter string for one GastonSoftware download. It can serialize
 * itself to text through XmlHelper.Serialize. Unlike the sibling definitions, it has no
 * download-type enum and no AddFilter, so Filters is assigned as a whole string.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.GastonSoftware
{
    public class GastonSoftwareDownloadDefinition
    {
        private string requestType;
        private string filters;

        // Methods

        public GastonSoftwareDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var gastonSoftwareDownloadDefinition = this;
            return XmlHelper.Serialize<GastonSoftwareDownloadDefinition>(gastonSoftwareDownloadDefinition);
        }

        public string RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }

        public string Filters
        {
            get { return filters; }
            set { filters = value; }
        }

        /// <summary>
        /// Returns ".json" whatever RequestType holds; there is no case to pick between.
        /// </summary>
        public string GetFileExtension()
        {
            return ".json";
        }
    }
}
