using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A role a user can hold in a contract (see OfflineUserContractRole), synchronised from the
    /// cloud service.
    /// </summary>
    [DataContract]
    [Entity("OfflineRole", IsPersistent = true)]
    public class OfflineRole : IOfflineBaseSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineRole()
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

        /// <summary>
        /// Role name, compared with the names in RoleConstants.
        /// </summary>
        [DataMember]
        [SystemField]
        public string Name { get; set; }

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
