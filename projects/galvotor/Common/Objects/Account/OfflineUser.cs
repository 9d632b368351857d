/*
 * Persisted, data-contract user row with an Id key, name, full name, password hash, server
 * timestamp and delete flag. Unlike entities whose delete flag has a backing field, IsDeleted here
 * is an auto-property defaulting to false.
 */
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;
using galvotor.Library.Attributes;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Common.Objects.Account
{
    [DataContract]

    [Entity("OfflineUser", IsPersistent = true)]
    public class OfflineUser : IOfflineBaseSynchronizedTable
    {
        #region Members

        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineUser()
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
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public string Name { get; set; }

        [DataMember]
        [SystemField]
        public string FullName { get; set; }

        [SystemField]
        [DataMember]
        public string PasswordHash { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }


        /// <summary>
        /// This property has neither DataMember nor SystemField, so the data-contract serializer
        /// skips it. It stays null until a caller records a time.
        /// </summary>
        public DateTimeOffset? LastTimeErrorMailSentForNoUI { get; set; }
        #endregion
    }
}
