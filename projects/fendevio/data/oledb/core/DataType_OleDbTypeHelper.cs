/*
 * Maps OLE DB type codes to the shared type descriptors held in DataType_OleDbTypeDescrs. All
 * descriptors go into one static dictionary keyed by OleDbType, which is built once when the class
 * is first used. A native DBTYPE code is first split into its ARRAY bit and its element code. The
 * element code is then resolved to an OleDbType, using the column or parameter flags for the
 * character and binary families. Finally the ARRAY bit is put back before the dictionary lookup.
 * Lookups never add entries, and every path that finds nothing returns null.
 */
using fendevio.lib.oledb;
using System;
using System.Collections.Generic;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Finds the type descriptor of DataType_OleDbTypeDescrs for an OleDbType, or for a native
    /// DBTYPE code with the column flags that tell fixed-length, variable-length and long data
    /// apart. An unknown type gives null.
    /// </summary>
    internal static class DataType_OleDbTypeHelper
    {
        #region public methods
        /// <summary>
        /// Direct dictionary lookup, so an OleDbType with no entry, and no array entry for EMPTY or
        /// NULL, gives null instead of throwing.
        /// </summary>
        public static DataType_OleDbTypeDescr GetTypeDescr(OleDbType typeID)
        {
            DataType_OleDbTypeDescr descr;
            if (sm_ByOleDbType.TryGetValue(typeID, out descr))
                return descr;
            return null;
        }

        /// <summary>
        /// STR, WSTR and BYTES (alone or as array elements) take the long type when the column is
        /// ISLONG, the fixed-length type when it is ISFIXEDLENGTH, else the variable-length type.
        /// </summary>
        public static DataType_OleDbTypeDescr GetTypeDescr(DBTypeCode typeID, DBCOLUMNFLAGS flags)
        {
            // The ARRAY bit is split off so the element type can be resolved on its own. It is
            // OR-ed back afterwards, so ARRAY|STR with ISLONG becomes LongVarChar, then
            // ARRAY|LongVarChar, which is the sm_ARRAY_LONGVARCHAR entry.
            int arrayFlag = (int)typeID & (int)DBTypeCode.ARRAY;
            int simpleID = (int)typeID & ~(int)DBTypeCode.ARRAY;

            OleDbType oledbType;
            // The native element code is read as an OleDbType number. Char, WChar and Binary are
            // the OleDbType names of the native STR, WSTR and BYTES codes.
            switch ((OleDbType)simpleID)
            {
                case OleDbType.Char:
                    oledbType = Helper__SelectByLength(flags, OleDbType.Char, OleDbType.VarChar, OleDbType.LongVarChar);
                    break;
                case OleDbType.WChar:
                    oledbType = Helper__SelectByLength(flags, OleDbType.WChar, OleDbType.VarWChar, OleDbType.LongVarWChar);
                    break;
                case OleDbType.Binary:
                    oledbType = Helper__SelectByLength(flags, OleDbType.Binary, OleDbType.VarBinary, OleDbType.LongVarBinary);
                    break;
                // These numbers exist only as OleDbType values. A native code equal to one of them
                // is rejected here rather than being looked up as if it were valid.
                case OleDbType.VarChar:
                case OleDbType.LongVarChar:
                case OleDbType.VarWChar:
                case OleDbType.LongVarWChar:
                case OleDbType.VarBinary:
                case OleDbType.LongVarBinary:
                    // not native DBTYPE codes
                    return null;
                default:
                    // Any other native code is used unchanged as its OleDbType number.
                    oledbType = (OleDbType)simpleID;
                    break;
            }

            // The lookup can still give null, for example for ARRAY|EMPTY, which has no entry in
            // the table.
            return GetTypeDescr((OleDbType)((int)oledbType | arrayFlag));
        }

        /// <summary>
        /// A parameter has no fixed-length flag: STR, WSTR and BYTES take the long type when the
        /// parameter is ISLONG, else the variable-length type.
        /// </summary>
        public static DataType_OleDbTypeDescr GetTypeDescr(DBTypeCode typeID, DBPARAMFLAGS flags)
        {
            // The column flags start from zero and only ISLONG is carried over. Without
            // ISFIXEDLENGTH, a parameter of type STR resolves to VarChar.
            DBCOLUMNFLAGS columnFlags = 0;
            if ((flags & DBPARAMFLAGS.ISLONG) != 0)
                columnFlags |= DBCOLUMNFLAGS.ISLONG;
            return GetTypeDescr(typeID, columnFlags);
        }

        public static bool IsArray(OleDbType typeID)
        {
            // True when the ARRAY bit is set, whatever the element type.
            return ((int)typeID & (int)DBTypeCode.ARRAY) != 0;
        }

        /// <summary>
        /// The type without the array flag: the element type of an array type.
        /// </summary>
        public static OleDbType GetSimpleTypeID(OleDbType typeID)
        {
            return (OleDbType)((int)typeID & ~(int)DBTypeCode.ARRAY);
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// ISLONG is tested first, so a column flagged both ISLONG and ISFIXEDLENGTH gets the long
        /// type. With neither flag the variable-length type is returned.
        /// </summary>
        private static OleDbType Helper__SelectByLength(DBCOLUMNFLAGS flags, OleDbType fixedType, OleDbType varType, OleDbType longType)
        {
            if ((flags & DBCOLUMNFLAGS.ISLONG) != 0)
                return longType;
            if ((flags & DBCOLUMNFLAGS.ISFIXEDLENGTH) != 0)
                return fixedType;
            return varType;
        }

        private static Dictionary<OleDbType, DataType_OleDbTypeDescr> Helper__BuildMap(DataType_OleDbTypeDescr[] descrs)
        {
            // The capacity is the array length, an upper bound, because duplicate keys are
            // skipped.
            var map = new Dictionary<OleDbType, DataType_OleDbTypeDescr>(descrs.Length);
            // the first entry of an OleDbType wins (DBTimeStamp: DateTime before DateTime2)
            foreach (DataType_OleDbTypeDescr descr in descrs)
            {
                // Dictionary.Add throws on a duplicate key, so this check is what lets two
                // descriptors share one OleDbType.
                if (!map.ContainsKey(descr.OleDbType))
                    map.Add(descr.OleDbType, descr);
            }
            return map;
        }
        #endregion private methods

        #region private readonly data
        /// <summary>
        /// The order of this list matters, because the first entry of an OleDbType wins.
        /// sm_DBTIMESTAMP_DateTime therefore comes before sm_DBTIMESTAMP_DateTime2.
        /// </summary>
        private static readonly Dictionary<OleDbType, DataType_OleDbTypeDescr> sm_ByOleDbType = Helper__BuildMap(new DataType_OleDbTypeDescr[]
        {
            DataType_OleDbTypeDescrs.sm_EMPTY, DataType_OleDbTypeDescrs.sm_NULL, DataType_OleDbTypeDescrs.sm_I2,
            DataType_OleDbTypeDescrs.sm_I4, DataType_OleDbTypeDescrs.sm_R4, DataType_OleDbTypeDescrs.sm_R8,
            DataType_OleDbTypeDescrs.sm_CY, DataType_OleDbTypeDescrs.sm_DATE, DataType_OleDbTypeDescrs.sm_BSTR,
            DataType_OleDbTypeDescrs.sm_IDISPATCH, DataType_OleDbTypeDescrs.sm_ERROR, DataType_OleDbTypeDescrs.sm_BOOL,
            DataType_OleDbTypeDescrs.sm_VARIANT, DataType_OleDbTypeDescrs.sm_IUNKNOWN, DataType_OleDbTypeDescrs.sm_DECIMAL,
            DataType_OleDbTypeDescrs.sm_I1, DataType_OleDbTypeDescrs.sm_UI1, DataType_OleDbTypeDescrs.sm_UI2,
            DataType_OleDbTypeDescrs.sm_UI4, DataType_OleDbTypeDescrs.sm_I8, DataType_OleDbTypeDescrs.sm_UI8,
            DataType_OleDbTypeDescrs.sm_FILETIME, DataType_OleDbTypeDescrs.sm_GUID, DataType_OleDbTypeDescrs.sm_BINARY,
            DataType_OleDbTypeDescrs.sm_CHAR, DataType_OleDbTypeDescrs.sm_WCHAR, DataType_OleDbTypeDescrs.sm_NUMERIC,
            DataType_OleDbTypeDescrs.sm_DBDATE, DataType_OleDbTypeDescrs.sm_DBTIME, DataType_OleDbTypeDescrs.sm_DBTIMESTAMP_DateTime,
            DataType_OleDbTypeDescrs.sm_DBTIMESTAMP_DateTime2, DataType_OleDbTypeDescrs.sm_PROPVARIANT, DataType_OleDbTypeDescrs.sm_VARNUMERIC,
            DataType_OleDbTypeDescrs.sm_XML, DataType_OleDbTypeDescrs.sm_DBTIME2, DataType_OleDbTypeDescrs.sm_DBTIMESTAMPOFFSET,
            DataType_OleDbTypeDescrs.sm_VARCHAR, DataType_OleDbTypeDescrs.sm_LONGVARCHAR, DataType_OleDbTypeDescrs.sm_VARWCHAR,
            DataType_OleDbTypeDescrs.sm_LONGVARWCHAR, DataType_OleDbTypeDescrs.sm_VARBINARY, DataType_OleDbTypeDescrs.sm_LONGVARBINARY,

            DataType_OleDbTypeDescrs.sm_ARRAY_I2, DataType_OleDbTypeDescrs.sm_ARRAY_I4, DataType_OleDbTypeDescrs.sm_ARRAY_R4,
            DataType_OleDbTypeDescrs.sm_ARRAY_R8, DataType_OleDbTypeDescrs.sm_ARRAY_CY, DataType_OleDbTypeDescrs.sm_ARRAY_DATE,
            DataType_OleDbTypeDescrs.sm_ARRAY_BSTR, DataType_OleDbTypeDescrs.sm_ARRAY_IDISPATCH, DataType_OleDbTypeDescrs.sm_ARRAY_ERROR,
            DataType_OleDbTypeDescrs.sm_ARRAY_BOOL, DataType_OleDbTypeDescrs.sm_ARRAY_VARIANT, DataType_OleDbTypeDescrs.sm_ARRAY_IUNKNOWN,
            DataType_OleDbTypeDescrs.sm_ARRAY_DECIMAL, DataType_OleDbTypeDescrs.sm_ARRAY_I1, DataType_OleDbTypeDescrs.sm_ARRAY_UI1,
            DataType_OleDbTypeDescrs.sm_ARRAY_UI2, DataType_OleDbTypeDescrs.sm_ARRAY_UI4, DataType_OleDbTypeDescrs.sm_ARRAY_I8,
            DataType_OleDbTypeDescrs.sm_ARRAY_UI8, DataType_OleDbTypeDescrs.sm_ARRAY_FILETIME, DataType_OleDbTypeDescrs.sm_ARRAY_GUID,
            DataType_OleDbTypeDescrs.sm_ARRAY_BINARY, DataType_OleDbTypeDescrs.sm_ARRAY_CHAR, DataType_OleDbTypeDescrs.sm_ARRAY_WCHAR,
            DataType_OleDbTypeDescrs.sm_ARRAY_NUMERIC, DataType_OleDbTypeDescrs.sm_ARRAY_DBDATE, DataType_OleDbTypeDescrs.sm_ARRAY_DBTIME,
            DataType_OleDbTypeDescrs.sm_ARRAY_DBTIMESTAMP, DataType_OleDbTypeDescrs.sm_ARRAY_PROPVARIANT, DataType_OleDbTypeDescrs.sm_ARRAY_VARNUMERIC,
            DataType_OleDbTypeDescrs.sm_ARRAY_XML, DataType_OleDbTypeDescrs.sm_ARRAY_DBTIME2, DataType_OleDbTypeDescrs.sm_ARRAY_DBTIMESTAMPOFFSET,
            DataType_OleDbTypeDescrs.sm_ARRAY_VARCHAR, DataType_OleDbTypeDescrs.sm_ARRAY_LONGVARCHAR, DataType_OleDbTypeDescrs.sm_ARRAY_VARWCHAR,
            DataType_OleDbTypeDescrs.sm_ARRAY_LONGVARWCHAR, DataType_OleDbTypeDescrs.sm_ARRAY_VARBINARY, DataType_OleDbTypeDescrs.sm_ARRAY_LONGVARBINARY,
        });
        #endregion private readonly data
    }
}
