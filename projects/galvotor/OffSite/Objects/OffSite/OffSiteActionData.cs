/*
 * Defines a persisted record of data tied to a session action: a type id, a string value, a
 * context and a ParentId. It has a GUID string key but, unlike the synchronized tables, no
 * timestamps and no IsDeleted flag.
 */
using System;

using System.Runtime.Serialization;
using galvotor.Library.Orm;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("OffSiteActionData", IsPersistent = true)]
    [DataContract]
    public class OffSiteActionData : IOfflineBaseClass, IOffSiteActionData
    {
        /// <summary>
        /// These fields are internal, so code in the same assembly can read or set the raw values
        /// without going through the virtual TypeId and Value properties, which a subclass may
        /// override.
        /// </summary>
        internal string _TypeId;
        internal string _Value;
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteActionData()
        {
        }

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
        public virtual string TypeId
        {
            get
            {
                return _TypeId;
            }
            set
            {
                _TypeId = value;
            }
        }

        [SystemField]
        [DataMember]
        public string SessionActionId { get; set; }

        [SystemField]
        [DataMember]
        public string ParentId { get; set; }

        [SystemField]
        [DataMember]
        public virtual string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        [SystemField]
        [DataMember]
        public string Context { get; set; }

        /// <summary>
        /// Has no DataMember or SystemField, so it is not serialized. It defaults to false.
        /// </summary>
        public bool AllreadyExistsInDb { get; set; }
    }
}
