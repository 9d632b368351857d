using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// When applied to a type extending Entity from galvotor.Library.Orm.Interfaces or galvotor.Library.Orm.Interfaces.GuidEntity will specify table name to use for persistence
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : OrmTypeInfoAttribute
    {
        /// <summary>
        /// Set only through the constructor; there is no public setter.
        /// </summary>
        private string _TableName;
        private string _DisplayGroup;
        private bool _IsPersistent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tableName">The name of the table</param>
        public EntityAttribute(string tableName) : this(null, tableName) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ormTypeName">The orm type name to use for type</param>
        /// <param name="tableName">The name of the table</param>
        public EntityAttribute(string ormTypeName, string tableName) : base(ormTypeName) 
        {
            // Table name may be null; EntityAttributeHelper then falls back to the type name.
            SetTableName(tableName);
            // Defaults are an empty display group and not persistent unless set as a named
            // argument.
            DisplayGroup = string.Empty;
            IsPersistent = false;
        }

        /// <summary>
        /// The name of the table that this attribute describes
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
        }
        
        /// <summary>
        /// Sets the table name
        /// </summary>
        /// <param name="value">The name of the table</param>
        private void SetTableName(string value)
        {
            _TableName = value;
        }

        /// <summary>
        /// The group that this entity belongs to, used when grouping types or in UI
        /// </summary>
        public string DisplayGroup
        {
            get { return _DisplayGroup; }
            set { _DisplayGroup = value; }
        }

        /// <summary>
        /// Indicates whether or not the type will be persisted
        /// </summary>
        public bool IsPersistent
        {
            get { return _IsPersistent; }
            set { _IsPersistent = value; }
        }
    }
}
