/*
 * Attribute that attaches a group name to a program element; the constructor stores the given
 * string unchanged, even when it is null or empty.
 */
using System;

namespace galvotor.Library.ConfigItems.Config.ConfigItems.Attributes {
    public class GroupConfigItemAttribute : Attribute {
        private string _GroupName;

        public GroupConfigItemAttribute(string groupName) {
            GroupName = groupName;
        }

        public string GroupName {
            get {
                return _GroupName;
            }
            set {
                _GroupName = value;
            }
        }
    }
}
