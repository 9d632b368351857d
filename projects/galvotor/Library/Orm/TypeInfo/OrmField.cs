using System;
using System.Reflection;
using galvotor.Library.Language;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// An equivalent of Reflections FieldInfo or PropertyInfo but without implementing these, thus avoiding subtle problems with implezenting classes
    /// </summary>
    public abstract class OrmField : FieldBase
    {
        /// <summary>
        /// Set only internally; OrmTypeName and GetProperty use it without a null check.
        /// </summary>
        private OrmTypeInfo _ormTypeInfo;
        private Type _type;
        private bool _isManuallyEntered;
        private bool _isNonVolatile;
        /// <summary>
        /// Cached after the first GetProperty call.
        /// </summary>
        private PropertyInfo _property;

        protected OrmField()
        {
        }

        /// <summary>
        /// The information object defining the orm type containing this OrmField
        /// </summary>
        public OrmTypeInfo OrmTypeInfo
        {
            get { return _ormTypeInfo; }
        }
        
        internal void SetOrmTypeInfo(OrmTypeInfo value)
        {
            _ormTypeInfo = value;
        }

        /// <summary>
        /// The type of the column if this OrmField represents a column - can be string, int, long, bool, DateTime, etc
        /// </summary>
        public virtual Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The name always comes from the owning type info, so a field cannot carry its own type
        /// name.
        /// </summary>
        public override string OrmTypeName
        {
            get { return OrmTypeInfo.OrmTypeName; }
            // Setting this always throws; set the name on the OrmTypeInfo instead.
            set { throw new NotImplementedException(JavaChars.DoNotChangeValueHere); }
        }

        /// <summary>
        /// Indicates wether or not the values in the field is manually entered - only applicable for columns
        /// </summary>
        public bool IsManuallyEntered
        {
            get { return _isManuallyEntered; }
            set { _isManuallyEntered = value; }
        }

        /// <summary>
        /// Indicates wether or not the values are supposed to be logged in action log, speaking of use - everything that is related to tracking
        /// </summary>
        public bool IsNonVolatile
        {
            get { return _isNonVolatile; }
            set { _isNonVolatile = value; }
        }

        /// <summary>
        /// The lookup uses FieldName on the actual type. It gives null when the member is a field
        /// rather than a property, and a null result is looked up again on every call.
        /// </summary>
        public PropertyInfo GetProperty()
        {
            if (_property == null)
            {
                _property = OrmTypeInfo.ActualType.GetProperty(this.FieldName);
            }
            
            return _property;
        }

        /// <summary>
        /// The public instance property or field named FieldName on the actual type, or null.
        /// </summary>
        public MemberInfo ActualMember
        {
            get { return MemberHelper.GetMemberInfoByName(OrmTypeInfo.ActualType, this.FieldName); }
        }
    }
}
