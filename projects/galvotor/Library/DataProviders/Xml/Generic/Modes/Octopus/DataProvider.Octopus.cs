/*
 * Holds the request type, resource name, dossier id and request body for one Octopus request. It
 * has no serialization or file-extension method, so callers read the four properties directly.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataReaders.Xml.Generic;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Deserializers;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.Octopus
{
    public class OctopusDownloadDefinition
    {
        private OctopusRequestType requestType;
        private string resource;
        private string dossierId;
        private string requestBody;

        // Methods

        public OctopusDownloadDefinition()
        {
            // A string field already starts null, so this only makes explicit that a new
            // definition has no body until one is assigned.
            this.RequestBody = null;
        }

        public OctopusRequestType RequestType
        {
            get { return requestType; }
            set { requestType = value; }
        }

        /// <summary>
        /// The public name ResourceName is backed by the field named resource.
        /// </summary>
        public string ResourceName
        {
            get { return resource; }
            set { resource = value; }
        }

        public string DossierId
        {
            get { return dossierId; }
            set { dossierId= value; }
        }

        public string RequestBody
        {
            get { return requestBody; }
            set { requestBody = value; }
        }

    }

}
