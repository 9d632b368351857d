/*
 * Managed copy of one column's OLE DB column information, filled by
 * TDBColumnInfo_Buffer.GetValues.
 */
namespace fendevio.lib.oledb {
    public sealed class TDBColumnInfo {
        public string
            Name;
        public nuint
            iOrdinal;
        public DBCOLUMNFLAGS
            Flags;
        public nuint
            Size;
        public DBTypeCode
            DataTypeID;
        public byte
            bPrecision,
            bScale;
        public tagDBID
            columnid;
    }
}
