/*
 * Persisted link row that assigns a role to a user within a contract. Each side is held only as a
 * string id, with no navigation objects or foreign-key attributes. Every property is both
 * DataMember and SystemField, and Id defaults to a new Guid string.
 */
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    [Entity("OfflineUserContractRole", IsPersistent = true)]
    [DataContract]
    public class OfflineUserContractRole : IOfflineBaseSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineUserContractRole()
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

        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public string UserId { get; set; }

        /// <summary>
        /// Related contract unique id - taken from public session cache
        /// </summary>
        [SystemField]
        [DataMember]
        public string ContractId { get; set; }
        /// <summary>
        /// UserId, ContractId and RoleId accept any string, including null. Nothing here prevents
        /// two rows with different Ids from linking the same user, contract and role.
        /// </summary>
        [SystemField]
        [DataMember]
        public string RoleId { get; set; }
        [SystemField]
        [DataMember]
        public bool IsDeleted { get; set; }
        #endregion
    }
}
