using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;
using galvotor.Library.Attributes;
using System.ComponentModel.DataAnnotations;
using galvotor.Library;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A logo file record referenced by themes through the SmallLogoFileId, LargeLogoFileId and
    /// PrintLogoFileId fields.
    /// </summary>
    [DataContract]
    public class OfflineThemeFile : IOfflineBaseSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// New files get a GUID key; theme references must use this value.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineThemeFile()
        {
        }

        #endregion

        #region Public Properties

        [DataMember]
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


        #endregion

        #region Datarow Helper Properties

        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        public String FileName { get; set; }

        [DataMember]
        public String MimeType { get; set; }

        /// <summary>
        /// Hash of the file, stored as text next to its name and MIME type.
        /// </summary>
        [DataMember]
        public String Hash { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }
        #endregion
    }
}
