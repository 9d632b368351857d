using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Foreign key info - defines a foreign key constraint
    /// </summary>
    public class ForeignKeyInfo : KeyInfo
    {
        /// <summary>
        /// Set by the constructor; only the name and type are filled in, the display name stays
        /// null.
        /// </summary>
        private NavigationMember _navigationMember;
        private System.Collections.Generic.IList<OrmField> _navigationKeyFields;
        private Type _myType;
        private string _myField;
        private bool _isCollection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationMemberName">The name of the property in the type declaring the key</param>
        /// <param name="navigationMemberType">The type of the property in the type declaring the key</param>
        public ForeignKeyInfo(string navigationMemberName, Type navigationMemberType)
        {
            // NavigationMember setters are internal, so it is built here instead of by callers.
            NavigationMember member = new NavigationMember();
            member.SetName(navigationMemberName);
            member.SetType(navigationMemberType);
            this.NavigationMember = member;
        }

        /// <summary>
        /// The navigation member on the ORM type that this constraint navigates via, that is to say that returns the actual constraint
        /// </summary>
        public NavigationMember NavigationMember 
        {
            get { return _navigationMember; }
            set { _navigationMember = value; }
        }

        /// <summary>
        /// The fields that must match on this types properties
        /// </summary>
        public System.Collections.Generic.IList<OrmField> NavigationKeyFields
        {
            // Null until assigned; the constructor does not create this list.
            get { return _navigationKeyFields; }
            set { _navigationKeyFields = value; }
        }

        /// <summary>
        /// This type
        /// </summary>
        public Type MyType 
        {
            get { return _myType; }
            set { _myType = value; }
        }

        /// <summary>
        /// The non-relational property on the given ORM type that should be mapped to a table
        /// </summary>
        public string MyField
        {
            get { return _myField; }
            set { _myField = value; }
        }

        /// <summary>
        /// Indicates whether or not this ForeignKeyInfo is a collection.
        /// </summary>
        public bool IsCollection
        {
            get { return _isCollection; }
            set { _isCollection = value; }
        }

        /// <summary>
        /// True for a key whose navigation member references a single instance, that is every key
        /// that is not a collection.
        /// </summary>
        public bool IsReferenced
        {
            get { return !_isCollection; }
        }
    }
}
