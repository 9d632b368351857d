using System;
using System.Collections.Generic;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// This class is intended to keep track of type/container specific column definitions (OrmFields).
    /// </summary>
    public class ColumnDefinitionPerTypeAndContainer
    {
        /// <summary>
        /// Groups the OrmFields of one runtime type within one container.
        /// </summary>
        string _Id;
        Type _OrmType;
        OrmTypeInfo _OrmTypeInfo;
        /// <summary>
        /// Starts as an empty list, so callers can add fields without checking for null.
        /// </summary>
        List<OrmField> _OrmFields = new List<OrmField>();
        /// <summary>
        /// False by default, so a new definition is used until it is explicitly disabled.
        /// </summary>
        bool _DoNotUse;

        /// <summary>
        /// The unique identifier.
        /// </summary>
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// The type at runtime, not the type at compile time.
        /// </summary>
        public Type OrmType
        {
            get { return _OrmType; }
            set { _OrmType = value; }
        }

        /// <summary>
        /// Info about the Type.
        /// </summary>
        public OrmTypeInfo OrmTypeInfo
        {
            get { return _OrmTypeInfo; }
            set { _OrmTypeInfo = value; }
        }

        /// <summary>
        /// A list of OrmFields.
        /// </summary>
        public List<OrmField> OrmFields
        {
            get { return _OrmFields; }
            set { _OrmFields = value; }
        }

        /// <summary>
        /// Indicates whether or not this set of OrmFields is to be used. Useful in disabling intermediate results.
        /// </summary>
        public bool DoNotUse 
        {
            get { return _DoNotUse; }
            set { _DoNotUse = value; }
        }
    }
}
