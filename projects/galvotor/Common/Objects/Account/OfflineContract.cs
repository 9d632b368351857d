using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A contract of the account, synchronised from the cloud service; the program starts the
    /// contract's product in the contract's version.
    /// </summary>
    [DataContract]
    [Entity("OfflineContract", IsPersistent = true)]
    public class OfflineContract : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineContract()
        {
        }

        #endregion

        #region Public Properties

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
        public string ContractNumber { get; set; }

        [DataMember]
        [SystemField]
        public string Description { get; set; }

        /// <summary>
        /// Main product of the contract (an OfflineContractProduct/OfflineProductVersion ProductId).
        /// </summary>
        [DataMember]
        [SystemField]
        public string ProductId { get; set; }

        /// <summary>
        /// Version of the product versions the contract runs with.
        /// </summary>
        [DataMember]
        [SystemField]
        public long Version { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset? StartDate { get; set; }

        /// <summary>
        /// A contract past its end date cannot be started; null means no end.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// OfflineCompany id of the contract owner.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContractOwnerId { get; set; }

        /// <summary>
        /// OfflineCompany id of the partner.
        /// </summary>
        [DataMember]
        [SystemField]
        public string PartnerId { get; set; }

        /// <summary>
        /// Id of the contract database registered with the service.
        /// </summary>
        [DataMember]
        [SystemField]
        public string DatabaseId { get; set; }

        [DataMember]
        [SystemField]
        public string PrivateKeyHash { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDisabled { get; set; }

        [DataMember]
        [SystemField]
        public bool IsCorporateRatingEnabled { get; set; }

        /// <summary>
        /// Company ids separated by ';'.
        /// </summary>
        [DataMember]
        [SystemField]
        public string CorporateRatingRelatedCompanyIds { get; set; }

        [DataMember]
        [SystemField]
        public MigrationEnum? ToMigrate { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset? MigratedOn { get; set; }

        [DataMember]
        [SystemField]
        public PlatformEnum Platform { get; set; }

        [DataMember]
        [SystemField]
        public ContractStatusEnum Status { get; set; }

        #endregion

        #region Datarow Helper Properties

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
