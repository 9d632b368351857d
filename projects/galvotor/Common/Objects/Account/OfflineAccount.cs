using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// The account the local account database belongs to, synchronised from the cloud service;
    /// the database holds one row.
    /// </summary>
    [DataContract]
    [Entity("OfflineAccount", IsPersistent = true)]
    public class OfflineAccount : IOfflineBaseSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineAccount()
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
        public string Name { get; set; }

        /// <summary>
        /// Lowest program version the account accepts.
        /// </summary>
        [DataMember]
        [SystemField]
        public long MinimalVersion { get; set; }

        /// <summary>
        /// When this client last received the account from the service (UTC).
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset? LastOnline { get; set; }

        #endregion

        #region Datarow Helper Properties

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }

        #endregion
    }
}
