/*
 * Orders and looks up OLE DB property descriptors by name, using ordinal comparison that ignores
 * case. Every overload funnels into the string-to-string Compare, so a descriptor's
 * name_lower_case matches a caller's name in any casing.
 */
using fendevio.lib;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core {
    internal class Core_PropertyComparer_ByName : 
        IComparer2<TDBPropertyInfo, string> // TDBPropertyInfo :: string
    {
        private static readonly System.StringComparer sm_str_cmp = System.StringComparer.OrdinalIgnoreCase;

        public Core_PropertyComparer_ByName() {
        }

        public int Compare(TDBPropertyInfo x1, TDBPropertyInfo x2) {
            // A reference-equal pair counts as equal without reading either name.
            if (x1 == x2) {
                return 0;
            }

            return Compare(x1.name_lower_case, x2.name_lower_case);// by "name_lower_case"
        }

        public int Compare(TDBPropertyInfo x, string name) {
            return Compare(x.name_lower_case, name);
        }

        public int Compare(string name, TDBPropertyInfo x) {
            return Compare(name, x.name_lower_case);
        }

        public int Compare(string name1, string name2) {
            return sm_str_cmp.Compare(name1, name2);
        }
    }
}
