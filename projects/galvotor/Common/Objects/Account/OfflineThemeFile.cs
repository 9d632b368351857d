/*
 * Describes one file attached to a theme: file name, MIME and content types, hash, theme-file
 * type, the owning theme's id, a local name and path, and the service id kept as text. Like
 * OfflineTheme, it has no Entity attribute. Every property except the computed FileId is a
 * DataMember, so both the service id text and the delete flag are serialized.
 */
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
    [DataContract]
    public class OfflineThemeFile : IOfflineBaseSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// Inside this class the simple name Guid resolves to the string property, not the type.
        /// That is why the type is written as System.Guid here and in FileId.
        /// </summary>
        string _Id = System.Guid.NewGuid().ToString();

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

        [DataMember]
        public String Hash { get; set; }

        /// <summary>
        /// Id of the file on the service, as text.
        /// </summary>
        [DataMember]
        public String Guid { get; set; }

        /// <summary>
        /// The service file id (Guid) as a Guid (Guid.Empty when it is not one).
        /// </summary>
        public System.Guid FileId
        {
            get
            {
                System.Guid fileId;
                // TryParse returns false for null, empty or malformed text, and the result then
                // falls back to System.Guid.Empty. For example, Guid = "abc" gives Empty, while a
                // valid hyphenated Guid string gives that Guid. The value is recomputed on every
                // read.
                return System.Guid.TryParse(Guid, out fileId) ? fileId : System.Guid.Empty;
            }
        }

        /// <summary>
        /// Id of the theme the file belongs to.
        /// </summary>
        [DataMember]
        public String ThemeId { get; set; }

        [DataMember]
        public ThemeFileTypeEnum ThemeFileType { get; set; }

        [DataMember]
        public String ContentType { get; set; }

        /// <summary>
        /// LocalFileName and LocalFilePath are stored separately. Nothing here derives one from the
        /// other or checks that the path exists.
        /// </summary>
        [DataMember]
        public String LocalFileName { get; set; }

        [DataMember]
        public String LocalFilePath { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }
        #endregion
    }
}
