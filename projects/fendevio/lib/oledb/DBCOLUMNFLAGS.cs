using System;

namespace fendevio.lib.oledb
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
    // flags are bits representing certain column properties
    // defines column behaviors and functions
    [FlagsAttribute]
    public enum DBCOLUMNFLAGS : UInt32
    {
        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
        // No columns properties are supported
        NONE = 0x00000000,

        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
        // The column is a bookmark column and identifies the current row within the rowset.
        // Matches the bookmark of DBPROP_BOOKMARKS.
        ISBOOKMARK = 0x00000001,

        /// <summary>
        /// These are independent bits; ISNULLABLE and MAYBENULL are distinct flags.
        /// </summary>
        MAYDEFER = 0x00000002,
        WRITE = 0x00000004,
        WRITEUNKNOWN = 0x00000008,
        ISFIXEDLENGTH = 0x00000010,
        ISNULLABLE = 0x00000020,
        MAYBENULL = 0x00000040,
        ISLONG = 0x00000080,
        ISROWID = 0x00000100,
        ISROWVER = 0x00000200,


        CACHEDEFERRED = 0x00001000,

        ISCHAPTER = 0x00002000,


        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
        // indicates that the numeric scale, if any, returned for this column should be regarded as a negative number. 
        // This flag is meaningful only if the DBTYPE_NUMERIC type indicator is used for the column.
        SCALEISNEGATIVE = 0x00004000,

        /// <summary>
        /// Bit held back for system use.
        /// </summary>
        RESERVED = 0x00008000,

        ISROWURL = 0x00010000,
        ISDEFAULTSTREAM = 0x00020000,
        ISCOLLECTION = 0x00040000,

        // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
        // The column contains a sub-object of type DBTYPE_IUNKNOWN, which represents an IUnknown interface of a non-row object, a stream (an object that supports either the IStream or ISequentialStream interface), a row, or a rowset.
        ISSTREAM = 0x00080000,

        ISROWSET = 0x00100000,
        ISROW = 0x00200000,
        ROWSPECIFICCOLUMN = 0x00400000,

        /// <summary>
        /// High bits from a provider extension. The UInt32 base type is needed to hold 0x80000000.
        /// </summary>
        SS_ISVARIABLESCALE = 0x40000000,
        SS_ISCOLUMNSET = 0x80000000,
        DBCOLUMNFLAGS_WRITE = WRITE, DBCOLUMNFLAGS_WRITEUNKNOWN = WRITEUNKNOWN, DBCOLUMNFLAGS_ISNULLABLE = ISNULLABLE, DBCOLUMNFLAGS_MAYBENULL = MAYBENULL,
        DBCOLUMNFLAGS_ISLONG = ISLONG, DBCOLUMNFLAGS_ISROWID = ISROWID, DBCOLUMNFLAGS_ISROWVER = ISROWVER
    }
}
