using System;
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Shared storage for field metadata. FieldType can only be set by subclasses.
    /// </summary>
    public abstract class FieldBase : IField
    {
        private FieldType _fieldType;
        private ILocalizedString _displayName;
        private ILocalizedString _description;
        private string _fieldName;
        private string _ormTypeName;
        private Dictionary<Type, object> _tags;

        protected FieldBase()
        {
        }

        #region IField Members
        /// <summary>
        /// The FieldType of this field, may either be System or Business.
        /// </summary>
        public virtual FieldType FieldType
        {
            get { return _fieldType; }
            protected set { _fieldType = value; }
        }

        /// <summary>
        /// The localized/language-dependent display name
        /// </summary>
        public virtual ILocalizedString DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// The localized/language-dependent description.
        /// </summary>
        public virtual ILocalizedString Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Allows for overriding the identifier.
        /// </summary>
        public virtual string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
        
        /// <summary>
        /// For instance Orm type name for OrmField.
        /// </summary>
        public virtual string OrmTypeName
        {
            get { return _ormTypeName; }
            set { _ormTypeName = value; }
        }

        /// <summary>
        /// Optional container for simple metadata tags. To have actual meaning, they must be handled by a container, a singular tag might not have any implications at all.
        /// </summary>
        public Dictionary<Type, object> Tags
        {
            // Created on first access, so Tags never returns null and HasTag works on a new field.
            get
            {
                if (_tags == null)
                {
                    _tags = new Dictionary<Type, object>();
                }
                return _tags;
            }
        }

        /// <summary>
        /// Indicates whether or not the tags contain the specified type.
        /// </summary>
        /// <param name="tagType">The type of the tag.</param>
        /// <returns>true if the tag type exists, false otherwise.</returns>
        public bool HasTag(Type tagType)
        {
            // Checks only whether the tag type is present, not its value; a tag stored with a null
            // value still counts.
            return Tags.ContainsKey(tagType);
        }
        #endregion
    }
}
