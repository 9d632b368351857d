using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.TypeInfo.TagTypes;
using System;

namespace galvotor.Library.Orm.Interfaces
{
    /// <summary>
    /// A base class for db entities thats use guid based primary keys generated locally.
    /// </summary>
    public abstract class OfflineGuidPrimaryKey
    {
        /// <summary>
        /// Each instance gets a new GUID string at construction, so keys exist before anything is
        /// saved. Loading an existing row overwrites it through the setter.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        /// <summary>
        /// Constructor
        /// </summary>
        protected OfflineGuidPrimaryKey() { }

        /// <summary>
        /// Primary key with order 0.
        /// </summary>
        [PrimaryKey(0)]
        [SystemField]
        [TagIsInternalSystemField]
        public virtual string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// A deletion mark only; nothing here removes the object.
        /// </summary>
        bool _IsDeleted;

        /// <summary>
        /// Indicates whether or not this object have been marked as deleted.
        /// </summary>
        [SystemField]
        [TagIsInternalSystemField]
        public bool IsDeleted
        {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }
    }
}
