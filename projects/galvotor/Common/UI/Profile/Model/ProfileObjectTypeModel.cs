/*
 * Plain data holder that pairs a profile Type with its display name, for the list of types offered
 * when editing a profile.
 */
using System;

namespace galvotor.Common.UI.Profile.Model
{
    public class ProfileObjectTypeModel
    {
        private string _displayName;
        private Type _type;

        public ProfileObjectTypeModel() { }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
