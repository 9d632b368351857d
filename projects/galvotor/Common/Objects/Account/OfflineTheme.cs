/*
 * Carries one synchronized theme: a string Id, a name, extra settings, content, and three logo
 * slots. Each logo slot holds both a file id string and an OfflineThemeFile object. The class has
 * no Entity attribute. Every property except the computed ThemeId is a DataMember, so
 * serialization carries the logos in both forms along with the timestamp and the delete flag.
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
    public class OfflineTheme : IOfflineBaseSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineTheme()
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

        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// The theme's Id as a Guid (Guid.Empty when Id is not one).
        /// </summary>
        public Guid ThemeId
        {
            get
            {
                Guid themeId;
                // Id is parsed on every read rather than cached, so ThemeId follows later changes
                // to Id. The default Guid-string Id parses back to the same Guid. A null or
                // non-Guid Id such as "blue" yields Guid.Empty instead of throwing.
                return Guid.TryParse(Id, out themeId) ? themeId : Guid.Empty;
            }
        }

        [DataMember]
        public String AdditionalSettings { get; set; }

        #endregion

        #region Datarow Helper Properties

        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }



        /// <summary>
        /// Each logo is held twice, as an id string and as a virtual navigation object. The two are
        /// set independently, and nothing here keeps them matching.
        /// </summary>
        [DataMember]
        public String SmallLogoFileId { get; set; }

        [DataMember]
        public virtual OfflineThemeFile SmallLogoFile { get; set; }

        [DataMember]
        public String LargeLogoFileId { get; set; }

        [DataMember]
        public virtual OfflineThemeFile LargeLogoFile { get; set; }

        [DataMember]
        public String PrintLogoFileId { get; set; }

        [DataMember]
        public virtual OfflineThemeFile PrintLogoFile { get; set; }

        [DataMember]
        public String Content { get; set; }
        #endregion
    }
}
