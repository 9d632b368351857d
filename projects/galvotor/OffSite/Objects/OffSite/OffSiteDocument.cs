using System;
using System.Xml.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Enums;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    /// <summary>
    /// Persisted record for a document; DocumentType says how DocumentId is to be read.
    /// </summary>
    [Entity("OffSiteDocument", IsPersistent = true)]
    [DataContract]
    public class OffSiteDocument : IOfflineBaseSynchronizedTable
    {
        /// <summary>
        /// A fresh GUID string is assigned on construction; setting Id afterwards replaces it, for
        /// example when loading a record from the hub.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        private bool _IsDeleted;
        public OffSiteDocument()
        {

        }


        [DataMember]
        [SystemField]
        [PrimaryKey(0)]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }




        /// <summary>
        /// The File name with extension.
        /// </summary>
        [DataMember]
        [SystemField]
        public string FileName { get; set; }




        /// <summary>
        /// The OffSite file path is used for quick access to documents
        /// stored in the OffSite Framework Environment.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ExternalFilePath { get; set; }




        /// <summary>
        /// The Document Type identifies the usage or scope that the Document represents.
        /// </summary>
        [DataMember]
        [SystemField]
        public OffSiteDocumentTypeEnum DocumentType { get; set; }


        /// <summary>
        /// The DocumentId is arbitrary and can represent anything context the OffSiteDocumentTypeEnum is used for.
        /// </summary>
        [DataMember]
        [SystemField]
        public string DocumentId { get; set; }




        /// <summary>
        /// Together with ReferenceId, names the object this document is attached to.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ReferenceTypeDescriptor { get; set; }



        [DataMember]
        [SystemField]
        public string ReferenceId { get; set; }



        /// <summary>
        /// Stored and synchronized flag marking the document as requested.
        /// </summary>
        [DataMember]
        [SystemField]
        public bool RequestDocument { get; set; }



        /// <summary>
        /// Could be the ProductId, could be nothing, could be any other context.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContextId { get; set; }



        /// <summary>
        /// When the documents signature was created.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset CreatedOn { get; set; }



        /// <summary>
        /// Time the hub recorded the document; kept separate from CreatedOn, which tracks signature
        /// creation.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }





        /// <summary>
        /// Soft delete flag that travels with synchronization instead of removing the row.
        /// </summary>
        [DataMember]
        [SystemField]
        public new bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                _IsDeleted = value;
            }
        }


    }
}
