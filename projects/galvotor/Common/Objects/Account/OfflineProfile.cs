/*
 * Holds one user profile as a database row: the settings as text, the type to read them into, and
 * the context the profile belongs to. Id starts as a new GUID string. The time stamps and the
 * delete flag sit beside the data in the same row.
 */
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A user profile stored in the account database: the profile object as JSON (Content) with
    /// its ORM type descriptor (ProfileObjectType).
    /// </summary>
    [DataContract]
    [Entity("OfflineProfile", IsPersistent = true)]
    public class OfflineProfile : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        /// <summary>
        /// Gives each new profile a distinct key before it is stored; a stored key replaces it
        /// through the setter.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineProfile()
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
        /// ContextType tells what kind of thing ContextId names, so the owner of a profile is given
        /// by the pair.
        /// </summary>
        [DataMember]
        [SystemField]
        public ProfileContextTypeEnum ContextType { get; set; }

        [DataMember]
        [SystemField]
        public string ContextId { get; set; }

        [DataMember]
        [SystemField]
        public string DisplayName { get; set; }

        /// <summary>
        /// Content holds only the settings text, so the type to read it back into comes from this
        /// column; the two must be changed together.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ProfileObjectType { get; set; }

        [DataMember]
        [SystemField]
        public string Content { get; set; }

        #endregion

        #region Datarow Helper Properties

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Kept apart from ServerTimeStamp, so a row can carry both the server's time and this
        /// machine's time.
        /// </summary>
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
