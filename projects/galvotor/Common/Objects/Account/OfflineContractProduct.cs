/*
 * Describes one stored link between a contract and a product, with a description and a sort
 * position. Every property carries both DataMember and SystemField, so the same object serves as a
 * serialised data contract and as a table row.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A product of a contract; its version is the OfflineProductVersion with the same ProductId
    /// and the contract's Version.
    /// </summary>
    [DataContract]
    [Entity("OfflineContractProduct", IsPersistent = true)]
    public class OfflineContractProduct : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        /// <summary>
        /// Starts as a new GUID string, so every new object already has its own key before it is
        /// stored. A key read back from storage or the wire replaces it through the Id setter.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineContractProduct()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This is the only PrimaryKey in the class, so Id alone tells the rows apart.
        /// </summary>
        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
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

        [DataMember]
        [SystemField]
        public string ContractId { get; set; }

        [DataMember]
        [SystemField]
        public string ProductId { get; set; }

        [DataMember]
        [SystemField]
        public string Description { get; set; }

        [DataMember]
        [SystemField]
        public int SortOrder { get; set; }

        #endregion

        #region Datarow Helper Properties

        /// <summary>
        /// Kept separate from LocalTimeStamp, so one row can hold both a server time and a time
        /// from this machine.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }

        #endregion
    }
}
