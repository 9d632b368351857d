/*
 * Holds a file title, an operation and a request body for one Netsuite download, and returns its
 * own serialized text through XmlHelper.Serialize. It has no filter list, paging or file-extension
 * logic; the request body is kept as a single string.
 */
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Validation;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Netsuite
{
    public class NetsuiteDownloadDefinition
    {
        private string fileTitle;
        private string operation;
        /// <summary>
        /// Kept as raw text; nothing here parses or checks it before serialization.
        /// </summary>
        private string requestBody;

        public NetsuiteDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            var netsuiteDownloadWorkOrderDefinition = this;
            return XmlHelper.Serialize<NetsuiteDownloadDefinition>(netsuiteDownloadWorkOrderDefinition);
        }

        public string FileTitle
        {
            get { return fileTitle; }
            set { fileTitle = value; }
        }

        public string Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public string RequestBody
        {
            get { return requestBody; }
            set { requestBody = value; }
        }
    }

}
