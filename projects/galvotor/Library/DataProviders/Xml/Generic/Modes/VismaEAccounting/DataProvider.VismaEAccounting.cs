/*
 * Holds the settings for one VismaEAccounting download: an operation, a filter string, a page size
 * and a download type. It turns itself into text through XmlHelper.Serialize. There is no
 * AddFilter, so Filters is assigned whole. GetFileExtension gives the suffix for the download
 * type.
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

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting
{
    public class VismaEAccountingDownloadDefinition
    {
        private string operation;
        private string filters;
        /// <summary>
        /// Starts at 100, so PageSize is 100 until a caller changes it.
        /// </summary>
        private int pageSize = 100;
        private VismaEAccountingDownloadType downloadType;

        // Methods

        public VismaEAccountingDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var vismaEAccountingDownloadDefinition = this;
            return XmlHelper.Serialize<VismaEAccountingDownloadDefinition>(vismaEAccountingDownloadDefinition);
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

        public VismaEAccountingDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Get and the default case both return ".json", so no download type changes the suffix.
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case VismaEAccountingDownloadType.Get:
                    return ".json";
                default:
                    return ".json";
            }
        }

    }
}
