/*
 * Managed description of one parameter's binding information; IsEqual compares all six fields.
 */
namespace fendevio.lib.oledb {
    public sealed class TDBParamBindInfo {
        public string
            Name,
            TypeName;
        public nuint
            Size;
        public DBPARAMFLAGS
            Flags;
        public byte
            bPrecision,
            bScale;
        /// <summary>
        /// Strings compare ordinally, so a difference in case is unequal and two nulls match. x
        /// must not be null, because its fields are read directly.
        /// </summary>
        public bool IsEqual(TDBParamBindInfo x) {
            if(string.CompareOrdinal(x.Name,Name) != 0) {
                return(false);
            }
            if(string.CompareOrdinal(x.TypeName,TypeName) != 0) {
                return(false);
            }
            if(x.Size != Size) {
                return(false);
            }
            if(x.Flags != Flags) {
                return(false);
            }
            if(x.bPrecision != bPrecision) {
                return(false);
            }
            if(x.bScale != bScale) {
                return(false);
            }
            return(true);
        }
    }
}
