using galvotor.Library.Language.Objects;
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    /// <summary>
    /// Holds information about a Property in the ORM type currently described via OriginalTypeInfo
    /// </summary>
    public class NavigationMember
    {
        /// <summary>
        /// Set only through the internal setters, so only this assembly can fill in a navigation
        /// member.
        /// </summary>
        private string _name;
        private ILocalizedString _displayName;
        private Type _type;

        /// <summary>
        /// Parameterless constructor. To be used immediately after construction by setting Name, Type and DisplayName, which should be done ad-hoc.
        /// </summary>
        public NavigationMember()
        {
        }

        /// <summary>
        /// Property for defining / accessing the name of the navigation member
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Internal so outside code cannot rename a member after construction.
        /// </summary>
        internal void SetName(string value)
        {
            _name = value;
        }

        /// <summary>
        /// Property for defining / accessing the display name of the navigation member
        /// </summary>
        public ILocalizedString DisplayName
        {
            get { return _displayName; }
        }

        internal void SetDisplayName(ILocalizedString value)
        {
            _displayName = value;
        }

        /// <summary>
        /// Sets a fixed, untranslated display name.
        /// </summary>
        internal void SetDisplayName(string value)
        {
            _displayName = new LocalizedString(value);
        }

        /// <summary>
        /// Property for defining / accessing the type of the navigation member
        /// </summary>
        public Type Type
        {
            get { return _type; }
        }

        internal void SetType(Type value)
        {
            _type = value;
        }
    }
}
