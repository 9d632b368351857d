using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Primitive type information about the type.
    /// </summary>
    public class OriginalTypeInfo
    {
        /// <summary>
        /// Filled in by this assembly; the entity values have only internal setters.
        /// </summary>
        private Type _type;
        private string _ormTypeName;
        private bool _IsEntity;
        private string _EntityDisplayGroup;
        private bool _EntityIsPersistent;
        private string _EntityTableName;

        public OriginalTypeInfo() { }

        /// <summary>
        /// The CLR type.
        /// </summary>
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The logical ORM type name.
        /// </summary>
        public string OrmTypeName
        {
            get { return _ormTypeName; }
            set { _ormTypeName = value; }
        }

        /// <summary>
        /// Indicates whether or not the type has an EntityAttribute declared.
        /// </summary>
        public bool IsEntity
        {
            get { return _IsEntity; }
        }

        /// <summary>
        /// The entity values are set only internally, so outside code reads them but cannot change
        /// them.
        /// </summary>
        internal void SetIsEntity(bool value)
        {
            _IsEntity = value;
        }

        /// <summary>
        /// The display group of the EntityAttribute.
        /// </summary>
        public string EntityDisplayGroup
        {
            get { return _EntityDisplayGroup; }
        }

        internal void SetEntityDisplayGroup(string value)
        {
            _EntityDisplayGroup = value;
        }
        
        /// <summary>
        /// Indicates wether or not the EntityAttribute is persistent.
        /// </summary>
        public bool EntityIsPersistent
        {
            get { return _EntityIsPersistent; }
        }

        internal void SetEntityIsPersistent(bool value)
        {
            _EntityIsPersistent = value;
        }

        /// <summary>
        /// The table name of the EntityAttribute.
        /// </summary>
        public string EntityTableName
        {
            get { return _EntityTableName; }
        }

        internal void SetEntityTableName(string value)
        {
            _EntityTableName = value;
        }
    }
}
