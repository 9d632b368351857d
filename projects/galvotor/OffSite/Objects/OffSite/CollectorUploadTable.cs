/*
 * A persistent, data-contract entity row recording an upload: the contract id, an upload type, a
 * version number, a content string and a creation time. Every member is marked as a system field.
 */
using System;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;
using galvotor.Library.SynchronizationObjects.Enums;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("CollectorUploadTable", IsPersistent = true)]
    [DataContract]
    public class CollectorUploadTable : IOfflineBaseClass
    {
        #region Constructors 

        public CollectorUploadTable()
        {

        }
        #endregion
         

        #region Private Declarations

        /// <summary>
        /// Each new instance gets a fresh GUID string as its key, so rows built in code are unique
        /// without any caller input.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        /// <summary>
        /// PrimaryKey(0) marks Id as the first, and here the only, key column.
        /// </summary>
        [SystemField]
        [PrimaryKey(0)]
        [DataMember]
        public string Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        [SystemField]
        [DataMember]
        public string ContractId { get; set; }

        [DataMember]
        [SystemField]
        public CollectorUploadTableTypeEnum UploadType { get; set; }

        [SystemField]
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        [SystemField]
        public string Content { get; set; }

        /// <summary>
        /// There is no default, so CreatedOn stays DateTime.MinValue unless the caller sets it.
        /// </summary>
        [DataMember]
        [SystemField] 
        public DateTime CreatedOn { get; set; }
        #endregion
    }
}
