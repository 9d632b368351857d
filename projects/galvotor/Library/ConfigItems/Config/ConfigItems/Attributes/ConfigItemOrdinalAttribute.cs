/*
 * Attribute that attaches an integer ordinal to a program element; it only stores the number given
 * to its constructor, with no range check.
 */
using System;

namespace galvotor.Library.ConfigItems.Config.ConfigItems.Attributes {
    public class ConfigItemOrdinalAttribute : Attribute {
        private int _Ordinal;
        public ConfigItemOrdinalAttribute(int ordinal) {
            Ordinal = ordinal;
        }

        public int Ordinal {
            get {
                return _Ordinal;
            }
            set {
                _Ordinal = value;
            }
        }
    }
}
