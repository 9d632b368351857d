/*
 * Holds the settings for one download: an operation name, a filter string, a download type and
 * paging options. XmlHelper serializes these settings to XML so they can be kept as text. Paging
 * is on by default with 100 items per page. The nested ContentData and DataObject classes hold
 * lists of JSON objects, and each constructor creates its list, so a new instance never starts
 * with null.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace galvotor.Library.DataProviders.Xml.Generic.Modes.AbasErp
{
    public class AbasErpDownloadDefinition
    {
        private string _operation;
        private string _filters;
        private AbasErpDownloadType _downloadType;

        /// <summary>
        /// PageSize is not range-checked, so zero or negative values pass through exactly as set.
        /// </summary>
        private bool _usePaging = true;
        private int _pageSize = 100;

        public const string FilePathPrefix = "file://";

        public AbasErpDownloadDefinition()
        {
        }

        public string SerializeToDownloadDefinitionText()
        {
            return XmlHelper.Serialize(this);
        }

        public string Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        public string Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        public bool UsePaging
        {
            get { return _usePaging; }
            set { _usePaging = value; }
        }
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public AbasErpDownloadType DownloadType
        {
            get { return _downloadType; }
            set { _downloadType = value; }
        }

        /// <summary>
        /// Every branch, the default included, returns ".json", so any DownloadType value gives the
        /// same extension.
        /// </summary>
        public string GetFileExtension()
        {
            switch(DownloadType)
            {
                case AbasErpDownloadType.Get:
                    return ".json";
                case AbasErpDownloadType.Post:
                    return ".json";
                default:
                    return ".json";
            }
        }

        #region "Subclasses"

        public class ContentData
        {
            private List<DataObject> _dataObject;

            public ContentData()
            {
                // Creating the list here lets a new instance be filled at once; the public setter
                // can still replace it with null.
                dataObjects = new List<DataObject>();
            }

            public List<DataObject> dataObjects
            {
                get { return _dataObject; }
                set { _dataObject = value; }
            }
        }

        public class DataObject
        {
            private List<JObject> _dataObject;

            public DataObject()
            {
                dataObject = new List<JObject>();
            }

            public List<JObject> dataObject
            {
                get { return _dataObject; }
                set { _dataObject = value; }
            }
        }

        #endregion
    }
}
