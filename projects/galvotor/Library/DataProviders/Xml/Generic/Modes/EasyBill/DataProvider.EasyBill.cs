/*
 * Describes one EasyBill download as an operation, a comma-joined filter list and a download type.
 * It returns its own serialized text through XmlHelper.Serialize. GetFileExtension maps the
 * download type to a file suffix, and AddFilter grows Filters one entry at a time.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataReaders.Xml.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill
{
    public class EasyBillDownloadDefinition
    {
        private string operation;
        private string filters;
        private EasyBillDownloadType downloadType;

        // Methods

        public EasyBillDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var easyBillDownloadDefinition = this;
            return XmlHelper.Serialize<EasyBillDownloadDefinition>(easyBillDownloadDefinition);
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

        public EasyBillDownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        /// <summary>
        /// Only DownloadDataInBase64String gets a different suffix, the two-part ".zip.base64";
        /// List and every other value fall to ".json".
        /// </summary>
        public string GetFileExtension()
        {
            switch (DownloadType)
            {
                case EasyBillDownloadType.List:
                    return ".json";
                case EasyBillDownloadType.DownloadDataInBase64String:
                    return ".zip.base64";
                default:
                    return ".json";
            }
        }

        /// <summary>
        /// Joins filters with commas and puts no comma before the first one. For example, with
        /// Filters null, AddFilter("x") then AddFilter("y") leaves "x,y". If Filters holds only
        /// whitespace, the new filter is appended after that whitespace.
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
