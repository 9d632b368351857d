/*
 * Holds the settings for one Xero download: an operation, a comma-joined filter list, a tenant id,
 * a paging flag, a refresh token and a download type. SerializeToDownloadDefinitionText hands the
 * whole object, refresh token included, to XmlHelper.Serialize and returns the text. AddFilter
 * grows the filter list one entry at a time. GetFileExtension picks the output suffix.
 */
using System.Diagnostics.Contracts;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataReaders.Xml.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Xero
{
    public class XeroDownloadDefinition
    {
        private string operation;
        private string filters;
        private string tenantid;
        private bool usePaging;
        /// <summary>
        /// Kept as an ordinary read/write property of the object that
        /// SerializeToDownloadDefinitionText passes to the serializer.
        /// </summary>
        private string refreshToken;
        private XeroDownloadType downloadType;

        // Methods

        public XeroDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var xeroDownloadDefinition = this;
            return XmlHelper.Serialize<XeroDownloadDefinition>(xeroDownloadDefinition);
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

        public string TenantId
        {
            get { return tenantid; }
            set { tenantid = value; }
        }

        public bool UsePaging
        {
            get { return usePaging; }
            set { usePaging = value; }
        }
        
        public string RefreshToken
        {
            get { return refreshToken; }
            set { refreshToken = value; }
        }

        public XeroDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Get and every other download type return ".json".
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case XeroDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Joins filters with commas and puts none before the first. For example, with Filters
        /// null, AddFilter("a") then AddFilter("b") leaves "a,b". If Filters holds only whitespace,
        /// it counts as empty, but the whitespace is kept ahead of the new filter.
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
